<%@ Page Language="C#" AutoEventWireup="true" Inherits="Base.BasePage" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Src="~/UserControls/TA_uc_Left.ascx" TagPrefix="uc" TagName="Left" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server"><uc:Left ID="TA_uc_Left1" runat="server" /></asp:Content>
