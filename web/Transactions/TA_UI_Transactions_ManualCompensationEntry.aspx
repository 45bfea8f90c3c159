<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_ManualCompensationEntry" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" />
  <div id="divAdmin" runat="server">
    <div><asp:Label ID="lbl_EmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" /></div>
    <div><asp:Label ID="lbl_EmployeeName" runat="server" /> <asp:TextBox ID="txt_EmpName" runat="server" /></div>
    <div><asp:TextBox ID="txtSwipeCard" runat="server" /></div>
  </div>
  <div><asp:Label ID="lblTimePeriod" runat="server" /> <asp:Label ID="lblStartDate" runat="server" /> <asp:TextBox ID="txtStartDate" runat="server" />
    <asp:Label ID="lblEndDate" runat="server" /> <asp:TextBox ID="txtEndDate" runat="server" /></div>
  <asp:LinkButton ID="btn_Search" runat="server" OnClick="btn_Search_Click" />
  <asp:LinkButton ID="btn_Clear" runat="server" OnClick="btn_Clear_Click" />
  <asp:LinkButton ID="btn_Add" runat="server" OnClick="btn_Add_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" PostBackUrl="~/Transactions/TA_UI_Transactions_ManualTimeEntryList.aspx" />
  <dx:ASPxGridView ID="gvCompensationList" runat="server" KeyFieldName="Compensation_Id" OnHtmlRowCreated="gvCompensationList_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn FieldName="ApplicationDate" />
      <dx:GridViewDataTextColumn FieldName="Employee_Id" />
      <dx:GridViewDataTextColumn FieldName="Employee_FirstName" />
      <dx:GridViewDataTextColumn FieldName="LevelName" />
      <dx:GridViewDataTextColumn FieldName="FromDate" />
      <dx:GridViewDataTextColumn FieldName="DayWorked" />
      <dx:GridViewDataTextColumn FieldName="WorkedHours" />
      <dx:GridViewDataTextColumn FieldName="Comp_Status" />
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><a href='TA_UI_Transactions_ManualCompensationEntry_View.aspx?CoffId=<%# Eval("Compensation_Id") %>'><%# Eval("Reason") %></a></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><asp:LinkButton ID="EditLinkButton" runat="server" Text="Edit" CommandName='<%# Eval("Compensation_Id") %>' CommandArgument='<%# Eval("Employee_FirstName") %>' ValidationGroup='<%# Eval("Employee_Id") %>' CausesValidation="false" OnClick="EditLinkButton_Click" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><asp:LinkButton ID="btn_delete" runat="server" Text="Delete" CommandName='<%# Eval("Compensation_Id") %>' CommandArgument='<%# Eval("Employee_FirstName") %>' ValidationGroup='<%# Eval("Employee_Id") %>' CausesValidation="false" OnClick="btn_delete_Click_1" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="LeaveApplicationEventData" SelectMethod="SelectCompensationEntries">
    <SelectParameters>
      <asp:Parameter Name="employeeId" DefaultValue="0" Type="Int32" />
      <asp:ControlParameter Name="employeeCode" ControlID="txtEmployeeId" PropertyName="Text" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="employeeName" ControlID="txt_EmpName" PropertyName="Text" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="swipeCard" ControlID="txtSwipeCard" PropertyName="Text" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="fromDate" ControlID="txtStartDate" PropertyName="Text" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="toDate" ControlID="txtEndDate" PropertyName="Text" Type="String" ConvertEmptyStringToNull="false" />
    </SelectParameters>
  </asp:ObjectDataSource>
  <asp:ObjectDataSource ID="ObjectDataSource2" runat="server" TypeName="LeaveApplicationEventData" SelectMethod="SelectCompensationEntries">
    <SelectParameters>
      <asp:SessionParameter Name="employeeId" SessionField="EmpAutoId" Type="Int32" />
      <asp:Parameter Name="employeeCode" DefaultValue="" Type="String" ConvertEmptyStringToNull="false" />
      <asp:Parameter Name="employeeName" DefaultValue="" Type="String" ConvertEmptyStringToNull="false" />
      <asp:Parameter Name="swipeCard" DefaultValue="" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="fromDate" ControlID="txtStartDate" PropertyName="Text" Type="String" ConvertEmptyStringToNull="false" />
      <asp:ControlParameter Name="toDate" ControlID="txtEndDate" PropertyName="Text" Type="String" ConvertEmptyStringToNull="false" />
    </SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>
