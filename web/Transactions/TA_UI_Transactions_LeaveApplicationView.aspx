<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_LeaveApplicationView" %>
<!DOCTYPE html>
<html id="htmlLeaveView" runat="server">
<head runat="server"><title>Leave application</title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" /><link id="stylefontawesome" runat="server" rel="stylesheet" /><link id="styleAdminLTE" runat="server" rel="stylesheet" />
  <link id="stylecustom" runat="server" rel="stylesheet" /><link id="stylefonts" runat="server" rel="stylesheet" />
  <script type="text/javascript" src="../js/Common.js"></script></head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="lbl_HeaderLeaveApplication" runat="server" /></h3>
  <table>
    <tr><td><asp:Label ID="lbl_EmployeeID1" runat="server" /></td><td><asp:Label ID="lbl_EmployeeID" runat="server" /></td>
      <td><asp:Label ID="lbl_EmployeeName1" runat="server" /></td><td><asp:Label ID="lbl_EmployeeName" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lbl_LeaveApplicationDate1" runat="server" /></td><td><asp:Label ID="lbl_LeaveApplicationDate" runat="server" /></td>
      <td><asp:Label ID="lbl_LeaveRestrictedHoliday" runat="server" /></td><td><asp:Label ID="lblType" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lbl_LeaveType" runat="server" /></td><td><asp:Label ID="lblLeaveType" runat="server" /></td>
      <td><asp:Label ID="lbl_Numberofdaysapplied" runat="server" /></td><td><asp:Label ID="lblNumberofdaysapplied" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lbl_From" runat="server" /></td><td><asp:Label ID="lblFromDate" runat="server" /></td>
      <td><asp:Label ID="lbl_To" runat="server" /></td><td><asp:Label ID="lblToDate" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lbl_FromSession" runat="server" /></td><td><asp:Label ID="lblSessionFrom" runat="server" /></td>
      <td><asp:Label ID="lbl_ToSession" runat="server" /></td><td><asp:Label ID="lblSessionTo" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lbl_Reason" runat="server" /></td><td colspan="3"><asp:Label ID="lblReason" runat="server" /></td></tr>
  </table>
  <div id="divLeaveConversation" runat="server"></div>
  <asp:Button ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" /> <asp:Button ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
</form>
</body>
</html>
