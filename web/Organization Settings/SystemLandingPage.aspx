<%@ Page Language="C#" AutoEventWireup="true" Inherits="Base.BasePage" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Src="~/UserControls/TA_uc_SystemLeft.ascx" TagPrefix="uc" TagName="SystemLeft" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server"><uc:SystemLeft ID="TA_uc_SystemLeft1" runat="server" /></asp:Content>
