<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_GradeView" %>
<!DOCTYPE html>
<html id="htmlGradeView" runat="server">
<head runat="server">
  <title>Grade</title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" />
  <link id="stylefontawesome" runat="server" rel="stylesheet" />
  <link id="styleAdminLTE" runat="server" rel="stylesheet" />
  <link id="stylecustom" runat="server" rel="stylesheet" />
  <link id="stylefonts" runat="server" rel="stylesheet" />
</head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="lbl_HeaderGrade" runat="server" /></h3>
  <p><asp:Label ID="lbl_GradeName1" runat="server" />: <asp:Label ID="lbl_GradeName" runat="server" /></p>
  <p><asp:Label ID="lbl_GradeLevel1" runat="server" />: <asp:Label ID="lbl_GradeLevel" runat="server" /></p>
  <p><asp:Label ID="lbl_DeleteStatus_Main" runat="server" /> <asp:Label ID="lbl_DeleteStatus" runat="server" /></p>
  <asp:LinkButton ID="btn_Modify" runat="server" OnClick="btn_Modify_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
</form>
</body>
</html>
