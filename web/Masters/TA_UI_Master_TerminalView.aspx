<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_TerminalView" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title></title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" />
  <link id="stylefontawesome" runat="server" rel="stylesheet" />
  <link id="styleAdminLTE" runat="server" rel="stylesheet" />
  <link id="stylecustom" runat="server" rel="stylesheet" />
  <link id="stylefonts" runat="server" rel="stylesheet" />
</head>
<body>
<form id="form1" runat="server">
<div id="htmTerminal" runat="server">
  <asp:Label ID="lbl_TerminalMaster" runat="server" />
  <asp:Label ID="lbl_TerminalId" runat="server" /> <asp:Label ID="lbl_TerReaderID" runat="server" />
  <asp:Label ID="lbl_TerminalName1" runat="server" /> <asp:Label ID="lbl_TerminalName" runat="server" />
  <asp:Label ID="lbl_TerminalDescription1" runat="server" /> <asp:Label ID="lbl_TerminalDescription" runat="server" />
  <asp:Label ID="lbl_RawDataFormat1" runat="server" /> <asp:Label ID="lbl_RawDataFormat" runat="server" />
  <asp:Label ID="lbl_DeleteStatus_Main" runat="server" /> <asp:Label ID="lbl_DeleteStatus" runat="server" />
  <asp:Button ID="btn_modify" runat="server" OnClick="btn_modify_Click" />
  <asp:Button ID="btn_delete" runat="server" OnClick="btn_delete_Click" />
  <asp:Button ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:Button ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:Button ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" />
</div>
</form>
</body>
</html>
