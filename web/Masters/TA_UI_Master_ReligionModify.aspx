<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_ReligionEdit" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/Common.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderReligion" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <p><asp:Label ID="lbl_Religion" runat="server" /> *
    <asp:TextBox ID="txt_religion" runat="server" MaxLength="100" />
    <asp:RequiredFieldValidator ID="Req_Religion" runat="server" ControlToValidate="txt_religion" Display="Dynamic" Text="*" /></p>
  <p><asp:Label ID="lbl_Des" runat="server" /> *
    <asp:TextBox ID="txt_ReliguionDesc" runat="server" MaxLength="250" />
    <asp:RequiredFieldValidator ID="Req_Desc" runat="server" ControlToValidate="txt_ReliguionDesc" Display="Dynamic" Text="*" /></p>
  <asp:ValidationSummary ID="Val_Leave" runat="server" />
  <p><asp:Label ID="lbl_Man" runat="server" /></p>
  <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
  <asp:LinkButton ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" CausesValidation="false" />
</asp:Content>
