<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_ShiftRoasterView" %>
<!DOCTYPE html>
<html id="htmlShiftRoaster" runat="server">
<head runat="server">
  <title>Shift roster</title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" /><link id="stylefontawesome" runat="server" rel="stylesheet" /><link id="styleAdminLTE" runat="server" rel="stylesheet" /><link id="stylecustom" runat="server" rel="stylesheet" /><link id="stylefonts" runat="server" rel="stylesheet" />
</head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <p><asp:Label ID="lbl_OrganizationLevel" runat="server" />: <asp:Label ID="lbl_OrgLevel" runat="server" /></p>
  <p><asp:Label ID="lbl_RoasterName" runat="server" />: <asp:Label ID="lblRoasterName" runat="server" /></p>
  <p><asp:Label ID="lbl_Nopatterns" runat="server" />: <asp:Label ID="lbl_Patterns" runat="server" /></p>
  <p><asp:Label ID="lblDeleted" runat="server" /> <asp:Label ID="lblDeletedData" runat="server" /></p>
  <asp:Panel ID="tbl_ShiftRoaster" runat="server" />
  <asp:LinkButton ID="btn_Modify" runat="server" OnClick="btn_Modify_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:LinkButton ID="btn_Back" runat="server" OnClick="btn_Back_Click" />
</form>
</body>
</html>
