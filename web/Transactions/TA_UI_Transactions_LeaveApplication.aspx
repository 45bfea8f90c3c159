<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_LeaveApplication" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" /><asp:HiddenField ID="Hidden2" runat="server" />
  <asp:Label ID="lblFilter" runat="server" />
  <table>
    <tr id="trEmployeeDetails" runat="server"><td><asp:Label ID="lbl_EmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" /></td>
      <td><asp:Label ID="lbl_EmployeeName" runat="server" /> <asp:TextBox ID="txt_EmpName" runat="server" /></td></tr>
    <tr id="trSwipeCardNo" runat="server"><td><asp:Label ID="lblEmpSwipe" runat="server" /> <asp:TextBox ID="txtSwipeCard" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblTimePeriod" runat="server" /> <asp:Label ID="lblLeaveStartDate" runat="server" /> <asp:TextBox ID="txtLeaveStartDate" runat="server" />
      <asp:Label ID="lblLeaveEndDate" runat="server" /> <asp:TextBox ID="txtLeaveEndDate" runat="server" /></td></tr>
  </table>
  <asp:Button ID="btn_Search" runat="server" OnClick="btn_Search_Click" /> <asp:Button ID="btn_Clear" runat="server" OnClick="btn_Clear_Click" /> <asp:Button ID="btn_Add" runat="server" OnClick="btn_Add_Click" />
  <asp:Label ID="lbl_Error" runat="server" />
  <asp:Label ID="lblDataView" runat="server" />
  <dx:ASPxGridView ID="grv_LeaveApplication" runat="server" KeyFieldName="LeaveApplication_Id" OnHtmlRowCreated="grv_LeaveApplication_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn FieldName="LeaveApplication_Id" Visible="false" />
      <dx:GridViewDataTextColumn FieldName="ApplicationDate" />
      <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" />
      <dx:GridViewDataTextColumn FieldName="EmployeeName" />
      <dx:GridViewDataTextColumn FieldName="levelName" />
      <dx:GridViewDataTextColumn FieldName="Duration" />
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lbl_LeaveType" runat="server" Text='<%# Eval("LeaveType") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lbl_Status" runat="server" Text='<%# Eval("Status") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Reason" />
      <dx:GridViewDataTextColumn FieldName="Remarks" />
      <dx:GridViewDataTextColumn><DataItemTemplate><a href='TA_UI_Transactions_LeaveApplicationView.aspx?LeaveApplication_Id=<%# Eval("LeaveApplication_Id") %>'>View</a></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><a href='TA_UI_Transactions_MultipleLeaveApplicationView.aspx?LeaveApplication_Id=<%# Eval("LeaveApplication_Id") %>'>View</a></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:LinkButton ID="btn_delete" runat="server" Text="Delete" OnClick="btn_delete_Click_1" CommandName='<%# Eval("LeaveApplication_Id") %>'
        ValidationGroup='<%# Eval("Employee_Code_Id") %>' CommandArgument='<%# Eval("EmployeeName") %>' OnClientClick="return confirm('Delete this leave application?');" /></DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="LeaveApplicationEventData" SelectMethod="SelectLeaveApplicationList">
    <SelectParameters><asp:SessionParameter Name="employeeId" SessionField="EmpAutoId" Type="Int32" /><asp:Parameter Name="all" DefaultValue="false" Type="Boolean" />
      <asp:ControlParameter Name="code" ControlID="txtEmployeeId" Type="String" ConvertEmptyStringToNull="false" /><asp:ControlParameter Name="name" ControlID="txt_EmpName" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="swipeCard" ControlID="txtSwipeCard" Type="String" ConvertEmptyStringToNull="false" /><asp:ControlParameter Name="fromDate" ControlID="txtLeaveStartDate" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="toDate" ControlID="txtLeaveEndDate" Type="String" ConvertEmptyStringToNull="false" /><asp:SessionParameter Name="dateFormat" SessionField="MDateFormat" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
  <asp:ObjectDataSource ID="ObjectDataSource2" runat="server" TypeName="LeaveApplicationEventData" SelectMethod="SelectLeaveApplicationList">
    <SelectParameters><asp:SessionParameter Name="employeeId" SessionField="EmpAutoId" Type="Int32" /><asp:Parameter Name="all" DefaultValue="true" Type="Boolean" />
      <asp:ControlParameter Name="code" ControlID="txtEmployeeId" Type="String" ConvertEmptyStringToNull="false" /><asp:ControlParameter Name="name" ControlID="txt_EmpName" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="swipeCard" ControlID="txtSwipeCard" Type="String" ConvertEmptyStringToNull="false" /><asp:ControlParameter Name="fromDate" ControlID="txtLeaveStartDate" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="toDate" ControlID="txtLeaveEndDate" Type="String" ConvertEmptyStringToNull="false" /><asp:SessionParameter Name="dateFormat" SessionField="MDateFormat" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
  <asp:ObjectDataSource ID="ObjectDataSource3" runat="server" TypeName="LeaveApplicationEventData" SelectMethod="SelectLeaveApplicationList">
    <SelectParameters><asp:SessionParameter Name="employeeId" SessionField="EmpAutoId" Type="Int32" /><asp:Parameter Name="all" DefaultValue="false" Type="Boolean" />
      <asp:ControlParameter Name="code" ControlID="txtEmployeeId" Type="String" ConvertEmptyStringToNull="false" /><asp:ControlParameter Name="name" ControlID="txt_EmpName" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="swipeCard" ControlID="txtSwipeCard" Type="String" ConvertEmptyStringToNull="false" /><asp:ControlParameter Name="fromDate" ControlID="txtLeaveStartDate" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="toDate" ControlID="txtLeaveEndDate" Type="String" ConvertEmptyStringToNull="false" /><asp:SessionParameter Name="dateFormat" SessionField="MDateFormat" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
  <asp:ObjectDataSource ID="ObjectDataSource4" runat="server" TypeName="LeaveApplicationEventData" SelectMethod="SelectLeaveApplicationList">
    <SelectParameters><asp:SessionParameter Name="employeeId" SessionField="EmpAutoId" Type="Int32" /><asp:Parameter Name="all" DefaultValue="true" Type="Boolean" />
      <asp:ControlParameter Name="code" ControlID="txtEmployeeId" Type="String" ConvertEmptyStringToNull="false" /><asp:ControlParameter Name="name" ControlID="txt_EmpName" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="swipeCard" ControlID="txtSwipeCard" Type="String" ConvertEmptyStringToNull="false" /><asp:ControlParameter Name="fromDate" ControlID="txtLeaveStartDate" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="toDate" ControlID="txtLeaveEndDate" Type="String" ConvertEmptyStringToNull="false" /><asp:SessionParameter Name="dateFormat" SessionField="MDateFormat" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>
