<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_Master_PunchTypes_View" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title></title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" />
  <link id="stylefontawesome" runat="server" rel="stylesheet" />
  <link id="styleAdminLTE" runat="server" rel="stylesheet" />
  <link id="stylecustom" runat="server" rel="stylesheet" />
  <link id="stylefonts" runat="server" rel="stylesheet" />
</head>
<body>
<form id="form1" runat="server">
  <div id="htmlPunchType" runat="server">
    <asp:Label ID="lbl_Header" runat="server" />
    <asp:Label ID="lbl_TerminalId_Main" runat="server" /> <asp:Label ID="lbl_TerminalId" runat="server" />
    <asp:Label ID="lbl_PunchType_Main" runat="server" /> <asp:Label ID="lbl_PunchType" runat="server" />
    <asp:Label ID="lbl_Value_Main" runat="server" /> <asp:Label ID="lbl_Value" runat="server" />
    <asp:Label ID="lbl_DeleteStatus_Main" runat="server" /> <asp:Label ID="lbl_DeleteStatus" runat="server" />
    <asp:LinkButton ID="btn_Modify" runat="server" OnClick="btn_Modify_Click" />
    <asp:LinkButton ID="btn_delete" runat="server" OnClick="btn_delete_Click" />
    <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
    <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
    <asp:LinkButton ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" />
  </div>
</form>
</body>
</html>
