<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_MonthClosurePreview" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lblMonthClosure" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lblEmployeeId" runat="server" /><asp:TextBox ID="txtEmployeeId" runat="server" />
  <asp:Label ID="lblEmployeeName" runat="server" /><asp:TextBox ID="txtEmployeeName" runat="server" />
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
  <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" />
  <asp:GridView ID="grvPayrollProcessDetails" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true"
    OnPageIndexChanging="grvPayrollProcessDetails_PageIndexChanging" OnPageIndexChanged="grvPayrollProcessDetails_PageIndexChanged" OnSorting="grvPayrollProcessDetails_Sorting">
    <Columns><asp:BoundField DataField="Employee_Code_Id" SortExpression="Employee_Code_Id" /><asp:BoundField DataField="Employee_Name" SortExpression="Employee_Name" /><asp:BoundField DataField="HoursWorked" SortExpression="HoursWorked" /><asp:BoundField DataField="NormalOT" SortExpression="NormalOT" /><asp:BoundField DataField="WeekOffOT" SortExpression="WeekOffOT" /><asp:BoundField DataField="HolidayOT" SortExpression="HolidayOT" /><asp:BoundField DataField="LateInHours" SortExpression="LateInHours" /><asp:BoundField DataField="EarlyOutHours" SortExpression="EarlyOutHours" /><asp:BoundField DataField="PresentDays" SortExpression="PresentDays" /><asp:BoundField DataField="LeaveDays" SortExpression="LeaveDays" /><asp:BoundField DataField="Holidays" SortExpression="Holidays" /><asp:BoundField DataField="AbsentDays" SortExpression="AbsentDays" /><asp:BoundField DataField="LOPDays" SortExpression="LOPDays" /><asp:BoundField DataField="PermissionHours" SortExpression="PermissionHours" /></Columns>
    <EmptyDataTemplate><asp:Label ID="lblEmpty" runat="server" OnLoad="GetEmptyText" /></EmptyDataTemplate>
  </asp:GridView>
</asp:Content>
