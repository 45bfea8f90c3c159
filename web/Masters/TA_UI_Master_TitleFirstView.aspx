<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_Master_TitleFirstView" %>
<!DOCTYPE html>
<html id="htmlTitle" runat="server">
<head id="Head1" runat="server">
  <title>Designation</title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" />
  <link id="stylefontawesome" runat="server" rel="stylesheet" />
  <link id="styleAdminLTE" runat="server" rel="stylesheet" />
  <link id="stylecustom" runat="server" rel="stylesheet" />
  <link id="stylefonts" runat="server" rel="stylesheet" />
</head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="lbl_HeaderDesignation" runat="server" /></h3>
  <p><asp:Label ID="lbl_OrganizationLevel" runat="server" />: <asp:Label ID="lbl_OrgLevel" runat="server" /></p>
  <p><asp:Label ID="lbl_DesignationName" runat="server" />: <asp:Label ID="lbl_TitleName" runat="server" /></p>
  <p><asp:Label ID="lbl_DesignationDescription" runat="server" />: <asp:Label ID="lbl_TitleDesc" runat="server" /></p>
  <div id="trStatus" runat="server"><asp:Label ID="lbl_GradeName" runat="server" />: <asp:Label ID="lbl_Grade" runat="server" /></div>
  <p><asp:Label ID="lbl_LeavePolicy" runat="server" />: <asp:Label ID="lbl_Policy" runat="server" /></p>
  <p><asp:Label ID="lbl_DeleteStatus_Main" runat="server" /> <asp:Label ID="lbl_DeleteStatus" runat="server" /></p>
  <asp:Button ID="btn_Modify" runat="server" OnClick="btn_Modify_Click" />
  <asp:Button ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:Button ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:Button ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:Button ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" />
</form>
</body>
</html>
