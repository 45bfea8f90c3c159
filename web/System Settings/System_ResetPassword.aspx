<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_Settings_System_ResetPassword" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/UserGroups.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lblResetPassword" runat="server" /> <asp:Label ID="lblMandatory" runat="server" />
  <asp:Label ID="lbl_EmpId" runat="server" /> <asp:TextBox ID="txt_EmployeeId" runat="server" MaxLength="50" />
  <asp:LinkButton ID="btn_Search" runat="server" OnClientClick="return ResetPasswordSearch();" CausesValidation="false" />
  <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_EmployeeId" Display="Dynamic" />
  <asp:LinkButton ID="btn_Reset1" runat="server" OnClick="btn_Reset1_Click" />
</asp:Content>
