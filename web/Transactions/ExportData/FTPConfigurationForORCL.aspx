<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_ExportData_FTPConfigurationForORCL" MasterPageFile="~/TA_Popup_MasterPage.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <p>Address * <asp:TextBox ID="txtAddress" runat="server" MaxLength="300" /></p>
  <p>User name <asp:TextBox ID="txtUserName" runat="server" MaxLength="100" /></p>
  <p>Password <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" MaxLength="100" /></p>
  <p>Port <asp:TextBox ID="txtPort" runat="server" MaxLength="10" /></p>
  <asp:LinkButton ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
</asp:Content>
