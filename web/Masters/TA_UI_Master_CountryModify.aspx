<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_CountryModify" MasterPageFile="~/TA_Popup_MasterPage.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderCountry" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <p><asp:Label ID="lbl_CountryName" runat="server" /> *
    <asp:TextBox ID="txt_CountryName" runat="server" MaxLength="100" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_CountryName" Display="Dynamic" Text="*" /></p>
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
  <p><asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /></p>
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
</asp:Content>
