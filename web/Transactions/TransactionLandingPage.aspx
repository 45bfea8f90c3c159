<%@ Page Language="C#" AutoEventWireup="true" Inherits="Base.BasePage" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Src="~/UserControls/TA_uc_TransactionLeft.ascx" TagPrefix="uc" TagName="TransactionLeft" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server"><uc:TransactionLeft ID="TA_uc_TransactionLeft1" runat="server" /></asp:Content>
