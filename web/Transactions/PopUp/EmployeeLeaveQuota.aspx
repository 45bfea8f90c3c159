<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_PopUp_EmployeeLeaveQuota" %>
<!DOCTYPE html>
<html id="htmlEmpLeavePop" runat="server">
<head runat="server"><title>Leave quota</title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" /><link id="stylefontawesome" runat="server" rel="stylesheet" /><link id="styleAdminLTE" runat="server" rel="stylesheet" />
  <link id="stylecustom" runat="server" rel="stylesheet" /><link id="stylefonts" runat="server" rel="stylesheet" /></head>
<body>
<form id="aspnetForm" runat="server">
  <h4><asp:Label ID="lblbalance" runat="server" /></h4>
  <asp:Label ID="lblLeave" runat="server" />
  <asp:GridView ID="grvLeaveQuota" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" OnPageIndexChanging="grvLeaveQuota_PageIndexChanging" OnSorting="grvLeaveQuota_Sorting">
    <Columns><asp:BoundField DataField="LeaveType" SortExpression="LeaveType" /><asp:BoundField DataField="NumberOfDays" SortExpression="NumberOfDays" /></Columns>
  </asp:GridView>
  <asp:Label ID="lblLOPLeave" runat="server" />
  <asp:GridView ID="grvLOPLeave" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" OnPageIndexChanging="grvLOPLeave_PageIndexChanging" OnSorting="grvLOPLeave_Sorting">
    <Columns><asp:BoundField DataField="LeaveType" SortExpression="LeaveType" /><asp:BoundField DataField="NumberOfDays" SortExpression="NumberOfDays" /></Columns>
  </asp:GridView>
  <h4><asp:Label ID="lblOtherDetails" runat="server" /></h4>
  <p><asp:Label ID="lblRestrictedHoliday" runat="server" />: <asp:Label ID="lblRestrictedHolidayData" runat="server" /></p>
  <p><asp:Label ID="lblCompOff" runat="server" />: <asp:Label ID="lblCompensationOffData" runat="server" /></p>
</form>
</body>
</html>
