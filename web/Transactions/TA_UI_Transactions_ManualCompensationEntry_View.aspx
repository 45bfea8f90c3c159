<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_ManualCompensationEntry_View" %>
<!DOCTYPE html>
<html id="htmlLeaveView" runat="server">
<head id="Head1" runat="server">
  <title><asp:Label ID="Label1" runat="server" /></title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" /><link id="stylefontawesome" runat="server" rel="stylesheet" /><link id="styleAdminLTE" runat="server" rel="stylesheet" />
  <link id="stylecustom" runat="server" rel="stylesheet" /><link id="stylefonts" runat="server" rel="stylesheet" />
</head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="lbl_HeaderLeaveApplication" runat="server" /></h3>
  <div><asp:Label ID="lblEmployeeIDLabel" runat="server" /> <asp:Label ID="lbl_EmployeeID" runat="server" /> <asp:Label ID="lbl_CompOffID" runat="server" /></div>
  <div><asp:Label ID="lblEmployeeNameLabel" runat="server" /> <asp:Label ID="lbl_EmployeeName" runat="server" /></div>
  <div><asp:Label ID="lblLeaveApplicationDate" runat="server" /> <asp:Label ID="lbl_LeaveApplicationDate" runat="server" /></div>
  <div><asp:Label ID="lblFromDateLabel" runat="server" /> <asp:Label ID="lblFromDate" runat="server" /></div>
  <div><asp:Label ID="lbl_DayWorked" runat="server" /> <asp:Label ID="lblType" runat="server" /></div>
  <div><asp:Label ID="lbl_InTime" runat="server" /> <asp:Label ID="lblIntime" runat="server" /> <asp:Label ID="lbl_outTime" runat="server" /> <asp:Label ID="lblOuttime" runat="server" /></div>
  <div><asp:Label ID="lbl_WorkedHrs" runat="server" /> <asp:Label ID="lblWorkedHrs" runat="server" /></div>
  <div><asp:Label ID="Label8" runat="server" /> <asp:Label ID="lblStatus" runat="server" /></div>
  <div><asp:Label ID="Label3" runat="server" /> <asp:Label ID="lblReason" runat="server" /></div>
  <asp:Button ID="btnEdit" runat="server" OnClick="btnEdit_Click" /><asp:Button ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" /><asp:Button ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
</form>
</body>
</html>
