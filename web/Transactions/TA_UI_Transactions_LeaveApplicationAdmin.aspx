<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_LeaveApplicationAdmin" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:HiddenField ID="Hidden1" runat="server" />
  <table>
    <tr id="trEmployeeDetails" runat="server"><td><asp:Label ID="lbl_EmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" /></td>
      <td><asp:Label ID="lbl_EmployeeName" runat="server" /> <asp:TextBox ID="txt_EmpName" runat="server" /></td></tr>
    <tr id="trSwipeCardNo" runat="server"><td><asp:Label ID="lblEmpSwipe" runat="server" /> <asp:TextBox ID="txtSwipeCard" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblTimePeriod" runat="server" /> <asp:Label ID="lblLeaveStartDate" runat="server" /> <asp:TextBox ID="txtLeaveStartDate" runat="server" />
      <asp:Label ID="lblLeaveEndDate" runat="server" /> <asp:TextBox ID="txtLeaveEndDate" runat="server" /></td></tr>
  </table>
  <asp:Button ID="btn_Search" runat="server" OnClick="btn_Search_Click" /> <asp:Button ID="btn_Clear" runat="server" OnClick="btn_Clear_Click" /> <asp:Button ID="btn_Add" runat="server" OnClick="btn_Add_Click" />
  <asp:Label ID="lbl_Error" runat="server" />
  <asp:GridView ID="grv_LeaveApplication" runat="server" AutoGenerateColumns="false" OnRowDataBound="grv_LeaveApplication_RowDataBound">
    <Columns>
      <asp:BoundField DataField="Employee_Code_Id" />
      <asp:TemplateField><ItemTemplate><asp:Label ID="AppDate1" runat="server" Text='<%# Eval("ApplicationDate") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="EmployeeName" />
      <asp:BoundField DataField="levelName" />
      <asp:TemplateField><ItemTemplate><asp:Label ID="lbl_Duration" runat="server" Text='<%# Eval("Duration") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="LeaveType" />
      <asp:BoundField DataField="Status" />
      <asp:BoundField DataField="Reason" />
      <asp:BoundField DataField="Remarks" />
    </Columns>
  </asp:GridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="LeaveApplicationEventData" SelectMethod="SelectLeaveApplicationAdminList">
    <SelectParameters><asp:SessionParameter Name="employeeId" SessionField="EmpAutoId" Type="Int32" /><asp:Parameter Name="all" DefaultValue="false" Type="Boolean" />
      <asp:ControlParameter Name="code" ControlID="txtEmployeeId" Type="String" ConvertEmptyStringToNull="false" /><asp:ControlParameter Name="name" ControlID="txt_EmpName" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="swipeCard" ControlID="txtSwipeCard" Type="String" ConvertEmptyStringToNull="false" /><asp:ControlParameter Name="fromDate" ControlID="txtLeaveStartDate" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="toDate" ControlID="txtLeaveEndDate" Type="String" ConvertEmptyStringToNull="false" /><asp:SessionParameter Name="dateFormat" SessionField="MDateFormat" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
  <asp:ObjectDataSource ID="ObjectDataSource2" runat="server" TypeName="LeaveApplicationEventData" SelectMethod="SelectLeaveApplicationAdminList">
    <SelectParameters><asp:SessionParameter Name="employeeId" SessionField="EmpAutoId" Type="Int32" /><asp:Parameter Name="all" DefaultValue="true" Type="Boolean" />
      <asp:ControlParameter Name="code" ControlID="txtEmployeeId" Type="String" ConvertEmptyStringToNull="false" /><asp:ControlParameter Name="name" ControlID="txt_EmpName" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="swipeCard" ControlID="txtSwipeCard" Type="String" ConvertEmptyStringToNull="false" /><asp:ControlParameter Name="fromDate" ControlID="txtLeaveStartDate" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="toDate" ControlID="txtLeaveEndDate" Type="String" ConvertEmptyStringToNull="false" /><asp:SessionParameter Name="dateFormat" SessionField="MDateFormat" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>
