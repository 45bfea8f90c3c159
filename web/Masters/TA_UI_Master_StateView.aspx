<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_StateView" %>
<!DOCTYPE html>
<html id="htmlState" runat="server">
<head id="Head1" runat="server">
  <title>State</title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" /><link id="stylefontawesome" runat="server" rel="stylesheet" /><link id="styleAdminLTE" runat="server" rel="stylesheet" /><link id="stylecustom" runat="server" rel="stylesheet" /><link id="stylefonts" runat="server" rel="stylesheet" />
</head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="lbl_HeaderState" runat="server" /></h3>
  <p><asp:Label ID="lbl_CountryName" runat="server" />: <asp:Label ID="lbl_Country" runat="server" /></p>
  <p><asp:Label ID="lbl_StateName" runat="server" />: <asp:Label ID="lbl_State" runat="server" /></p>
  <p><asp:Label ID="lbl_DeleteStatus_Main" runat="server" /> <asp:Label ID="lbl_DeleteStatus" runat="server" /></p>
  <asp:Button ID="btn_Modify" runat="server" OnClick="btn_Modify_Click" />
  <asp:Button ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:Button ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:Button ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:Button ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
</form>
</body>
</html>
