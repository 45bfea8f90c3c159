<%@ Page Language="C#" AutoEventWireup="true" Inherits="Landing" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Time and Attendance</title><script type="text/javascript" src="js/Common.js"></script></head>
<body>
<form id="form1" runat="server">
  <div id="trLanding" runat="server">
    <asp:Label ID="lblDemo" runat="server" />
    <asp:HiddenField ID="hfLogout" runat="server" />
    <asp:HiddenField ID="Hidden1" runat="server" />
  </div>
</form>
</body>
</html>
