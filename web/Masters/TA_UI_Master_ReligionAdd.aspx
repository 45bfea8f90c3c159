<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_ReligionAdd" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/Common.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <p><asp:Label ID="lbl_ReligionName" runat="server" /> *
    <asp:TextBox ID="txt_ReligionName" runat="server" MaxLength="100" />
    <asp:RequiredFieldValidator ID="Req_Religion" runat="server" ControlToValidate="txt_ReligionName" Display="Dynamic" Text="*" /></p>
  <p><asp:Label ID="lbl_ReligionDescription" runat="server" /> *
    <asp:TextBox ID="txt_ReligionDescription" runat="server" MaxLength="250" />
    <asp:RequiredFieldValidator ID="Req_Description" runat="server" ControlToValidate="txt_ReligionDescription" Display="Dynamic" Text="*" /></p>
  <asp:ValidationSummary ID="Val_Religion" runat="server" />
  <p><asp:Label ID="lbl_Man" runat="server" /></p>
  <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
  <asp:LinkButton ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" CausesValidation="false" />
</asp:Content>
