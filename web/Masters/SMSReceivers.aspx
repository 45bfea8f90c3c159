<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_SMSReceivers" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Receivers</title><script type="text/javascript" src="../js/Sms.js"></script></head>
<body>
<form id="form1" runat="server">
  <asp:HiddenField ID="hdnfldUsergroup" runat="server" />
  <asp:Label ID="lblUsergroup" runat="server" />
  <asp:CheckBox ID="cbAll" runat="server" onclick="SmsAll(this)" />
  <asp:CheckBoxList ID="chklstuserGroup" runat="server" />
  <asp:LinkButton ID="btn_Ok" runat="server" OnClick="btn_Ok_Click" />
</form>
</body>
</html>
