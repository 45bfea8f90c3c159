<%@ Page Language="C#" AutoEventWireup="true" Inherits="TA_UI_Database_Configuration" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Database Configuration</title></head>
<body>
<form id="form1" runat="server">
  <img id="IMG2" runat="server" alt="" />
  <p>Server <asp:TextBox ID="txtServerName" runat="server" /> Database <asp:TextBox ID="txtDatabaseName" runat="server" /></p>
  <p>Database user <asp:TextBox ID="txtDBUserName" runat="server" /> Password <asp:TextBox ID="txtDBPassword" runat="server" TextMode="Password" /></p>
  <p>Administrator <asp:TextBox ID="txtTCUserName" runat="server" /> Password <asp:TextBox ID="txtTCPassword" runat="server" TextMode="Password" /></p>
  <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /> <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</form>
</body>
</html>
