<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_Settings_SystemSetting_MailConfiguration" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/Sms.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <p><asp:Label ID="lblMailId" runat="server" /> * <asp:TextBox ID="txtMailId" runat="server" MaxLength="200" />
    <asp:RegularExpressionValidator ID="RegVtxtMailId" runat="server" ControlToValidate="txtMailId" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*" Display="Dynamic" /></p>
  <p><asp:Label ID="lblServerIP" runat="server" /> * <asp:TextBox ID="txtIPAddress" runat="server" MaxLength="200" /></p>
  <p><asp:Label ID="lblSMTPPort" runat="server" /> * <asp:TextBox ID="txtSMTPPort" runat="server" MaxLength="10" /></p>
  <p><asp:Label ID="lblSSLEnable" runat="server" /> <asp:RadioButton ID="rbtnSSLYes" runat="server" GroupName="SSL" /> <asp:RadioButton ID="rbtnSSLNo" runat="server" GroupName="SSL" /></p>
  <p><asp:Label ID="lblAuthentication" runat="server" />
    <asp:RadioButton ID="rbtnAuthenticationYes" runat="server" GroupName="Authentication" onclick="AuthenticateUserEnableDisable(1)" />
    <asp:RadioButton ID="rbtnAuthenticationNo" runat="server" GroupName="Authentication" onclick="AuthenticateUserEnableDisable(0)" /></p>
  <p><asp:Label ID="lblUserName" runat="server" /> <asp:TextBox ID="txtUserName" runat="server" MaxLength="200" /></p>
  <p><asp:Label ID="lblPassword" runat="server" /> <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" MaxLength="100" /></p>
  <asp:LinkButton ID="btn_Add" runat="server" OnClick="btn_Add_Click" OnClientClick="return MailConfigCheck();" />
</asp:Content>
