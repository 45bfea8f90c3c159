<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_LeavePermission" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:Label ID="lblFilter" runat="server" />
  <table>
    <tr id="trEmployeeDetails" runat="server"><td><asp:Label ID="lbl_EmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" /></td>
      <td><asp:Label ID="lbl_EmployeeName" runat="server" /> <asp:TextBox ID="txt_EmpName" runat="server" /></td></tr>
    <tr id="trSwipeCardNo" runat="server"><td><asp:Label ID="lblEmpSwipe" runat="server" /> <asp:TextBox ID="txtSwipeCard" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblTimePeriod" runat="server" /> <asp:Label ID="lblPermissionStartDate" runat="server" /> <asp:TextBox ID="txtPermissionStartDate" runat="server" />
      <asp:Label ID="lblPermissionEndDate" runat="server" /> <asp:TextBox ID="txtPermissionEndDate" runat="server" /></td></tr>
  </table>
  <asp:Button ID="btn_Search" runat="server" OnClick="btn_Search_Click" /> <asp:Button ID="btn_Clear" runat="server" OnClick="btn_Clear_Click" /> <asp:Button ID="btn_Add" runat="server" OnClick="btn_Add_Click" />
  <asp:Label ID="lbl_Error" runat="server" />
  <dx:ASPxGridView ID="grv_Permission" runat="server" KeyFieldName="Permission_Id" OnHtmlRowCreated="grv_Permission_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn FieldName="Permission_Id" Visible="false" />
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="AppDate" runat="server" Text='<%# Eval("ApplicationDate", "{0:dd-MMM-yyyy}") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" />
      <dx:GridViewDataTextColumn FieldName="EmployeeName" />
      <dx:GridViewDataTextColumn FieldName="levelName" />
      <dx:GridViewDataTextColumn FieldName="Duration" />
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lbl_Status" runat="server" Text='<%# Eval("Status") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Reason" />
      <dx:GridViewDataTextColumn FieldName="Remarks" />
      <dx:GridViewDataTextColumn FieldName="Permission_FromTime" Visible="false" />
      <dx:GridViewDataTextColumn FieldName="Permission_ToTime" Visible="false" />
      <dx:GridViewDataTextColumn><DataItemTemplate><a href='TA_UI_Transactions_LeavePermissionView.aspx?Permission_Id=<%# Eval("Permission_Id") %>'>View</a>
        <a href='TA_UI_Transactions_LeavePermissionModify.aspx?Permission_Id=<%# Eval("Permission_Id") %>'>Modify</a></DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="PermissionEventData" SelectMethod="SelectPermissionList">
    <SelectParameters><asp:SessionParameter Name="employeeId" SessionField="EmpAutoId" Type="Int32" /><asp:Parameter Name="all" DefaultValue="false" Type="Boolean" />
      <asp:ControlParameter Name="code" ControlID="txtEmployeeId" Type="String" ConvertEmptyStringToNull="false" /><asp:ControlParameter Name="name" ControlID="txt_EmpName" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="swipeCard" ControlID="txtSwipeCard" Type="String" ConvertEmptyStringToNull="false" /><asp:ControlParameter Name="fromDate" ControlID="txtPermissionStartDate" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="toDate" ControlID="txtPermissionEndDate" Type="String" ConvertEmptyStringToNull="false" /><asp:SessionParameter Name="dateFormat" SessionField="MDateFormat" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
  <asp:ObjectDataSource ID="ObjectDataSource2" runat="server" TypeName="PermissionEventData" SelectMethod="SelectPermissionList">
    <SelectParameters><asp:SessionParameter Name="employeeId" SessionField="EmpAutoId" Type="Int32" /><asp:Parameter Name="all" DefaultValue="true" Type="Boolean" />
      <asp:ControlParameter Name="code" ControlID="txtEmployeeId" Type="String" ConvertEmptyStringToNull="false" /><asp:ControlParameter Name="name" ControlID="txt_EmpName" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="swipeCard" ControlID="txtSwipeCard" Type="String" ConvertEmptyStringToNull="false" /><asp:ControlParameter Name="fromDate" ControlID="txtPermissionStartDate" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="toDate" ControlID="txtPermissionEndDate" Type="String" ConvertEmptyStringToNull="false" /><asp:SessionParameter Name="dateFormat" SessionField="MDateFormat" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>
