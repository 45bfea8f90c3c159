<%@ Page Language="C#" AutoEventWireup="true" Inherits="Index" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Time and Attendance</title></head>
<body>
<form id="form1" runat="server">
  <h1>Time and Attendance</h1>
  <p><asp:Label ID="lblUserName" runat="server" AssociatedControlID="txtUserName" Text="User name" /> <asp:TextBox ID="txtUserName" runat="server" /></p>
  <p><asp:Label ID="lblPassword" runat="server" AssociatedControlID="txtPassword" Text="Password" /> <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
  <p><asp:Button ID="btnLogin" runat="server" Text="Log in" OnClick="btnLogin_Click" /></p>
  <p><asp:Label ID="lblMessage" runat="server" CssClass="error" /></p>
</form>
</body>
</html>
