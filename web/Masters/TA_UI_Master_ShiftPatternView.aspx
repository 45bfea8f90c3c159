<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_ShiftPatternView" %>
<!DOCTYPE html>
<html id="htmlShiftPattern" runat="server">
<head runat="server">
  <title>Shift pattern</title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" /><link id="stylefontawesome" runat="server" rel="stylesheet" /><link id="styleAdminLTE" runat="server" rel="stylesheet" /><link id="stylecustom" runat="server" rel="stylesheet" /><link id="stylefonts" runat="server" rel="stylesheet" />
</head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="lbl_HeaderShiftPattern" runat="server" /></h3>
  <p><asp:Label ID="lbl_OrganizationLevel" runat="server" />: <asp:Label ID="lbl_OrgLevel" runat="server" /></p>
  <p><asp:Label ID="lbl_PatternName" runat="server" />: <asp:Label ID="lblPattern_Name" runat="server" /></p>
  <p><asp:Label ID="lbl_NumberOfDays" runat="server" />: <asp:Label ID="lblNoDays" runat="server" /></p>
  <p><asp:Label ID="lblDeleted" runat="server" /> <asp:Label ID="lblDeletedData" runat="server" /></p>
  <asp:Panel ID="Table1" runat="server" />
  <asp:LinkButton ID="btn_Modify" runat="server" OnClick="btn_Modify_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
</form>
</body>
</html>
