<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_Settings_SystemSetting_ViewLicenseInfo" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <p><asp:Label ID="lblVT" runat="server" />: <asp:Label ID="lblVersionType" runat="server" /></p>
  <p><asp:Label ID="lblNoConcurrentUser" runat="server" /> <asp:TextBox ID="txtNoConcurrentUser" runat="server" ReadOnly="true" /></p>
  <p><asp:Label ID="lblNoemployee" runat="server" /> <asp:TextBox ID="txtNoEmployee" runat="server" ReadOnly="true" /></p>
  <p><asp:Label ID="lblNoOfTerminal" runat="server" /> <asp:TextBox ID="txtNoOfTerminal" runat="server" ReadOnly="true" /></p>
  <p><asp:Label ID="lblLicGenDate" runat="server" /> <asp:TextBox ID="txtLicGenDate" runat="server" ReadOnly="true" /></p>
  <p><asp:Label ID="lblExpiryDate" runat="server" /> <asp:TextBox ID="txtExpiryDate" runat="server" ReadOnly="true" /></p>
  <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" CausesValidation="false" />
</asp:Content>
