<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_ReligionModify" %>
<!DOCTYPE html>
<html id="htmlReligin" runat="server">
<head id="Head1" runat="server">
  <title>Religion</title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" /><link id="stylefontawesome" runat="server" rel="stylesheet" /><link id="styleAdminLTE" runat="server" rel="stylesheet" /><link id="stylecustom" runat="server" rel="stylesheet" /><link id="stylefonts" runat="server" rel="stylesheet" />
</head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <p><asp:Label ID="lbl_Religion" runat="server" />: <asp:Label ID="lbl_Religionname" runat="server" /></p>
  <p><asp:Label ID="lbl_Des" runat="server" />: <asp:Label ID="lbl_ReligionDescription" runat="server" /></p>
  <p><asp:Label ID="lbl_Status" runat="server" /> <asp:Label ID="lbl_RecordStatus" runat="server" /></p>
  <asp:Button ID="btn_Modify" runat="server" OnClick="btn_Modify_Click" />
  <asp:Button ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:Button ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:Button ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
</form>
</body>
</html>
