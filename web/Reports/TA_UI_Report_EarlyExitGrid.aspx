<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_TA_UI_Report_EarlyExitGrid" MasterPageFile="~/Reports/TA_Page_Template_Rpt.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPHRpt" runat="server">
  <h3><asp:Label ID="lblEarlyOut" runat="server" /></h3><asp:SiteMapPath ID="site" runat="server" />
  <dx:ASPxGridView ID="grv_Earlyout" runat="server" DataSourceID="odsEarlyOut" KeyFieldName="Process_Rec_ID" OnHtmlRowCreated="grv_Earlyout_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" />
      <dx:GridViewDataTextColumn FieldName="Employee_Name" />
      <dx:GridViewDataTextColumn FieldName="LevelName" />
      <dx:GridViewDataTextColumn FieldName="Designation" />
      <dx:GridViewDataTextColumn FieldName="Gender" />
      <dx:GridViewDataTextColumn FieldName="Date" />
      <dx:GridViewDataTextColumn FieldName="OutTime" />
      <dx:GridViewDataTextColumn FieldName="EarlyOut" />
      <dx:GridViewDataTextColumn FieldName="Reason" />
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="odsEarlyOut" runat="server" TypeName="GetReports" SelectMethod="SelectEarlyOutReportNew">
    <SelectParameters>
      <asp:QueryStringParameter Name="dtFrom" QueryStringField="From" Type="String" />
      <asp:QueryStringParameter Name="dtTo" QueryStringField="To" Type="String" />
      <asp:QueryStringParameter Name="empId" QueryStringField="EmpID" Type="String" />
      <asp:QueryStringParameter Name="shft" QueryStringField="Shift" Type="Int32" DefaultValue="0" />
      <asp:QueryStringParameter Name="employeeName" QueryStringField="EmpName" Type="String" />
      <asp:Parameter Name="level" Type="String" DefaultValue="" />
      <asp:QueryStringParameter Name="category" QueryStringField="employeeCategory" Type="Int32" DefaultValue="0" />
      <asp:QueryStringParameter Name="type" QueryStringField="employeeType" Type="Int32" DefaultValue="0" />
      <asp:QueryStringParameter Name="userGroupName" QueryStringField="userGroupName" Type="String" />
      <asp:QueryStringParameter Name="gradeLevel" QueryStringField="gradeLevel" Type="String" />
      <asp:QueryStringParameter Name="swipeCard" QueryStringField="SwipeCard" Type="String" />
      <asp:QueryStringParameter Name="parentLevelId" QueryStringField="ParentLevelId" Type="Int32" DefaultValue="0" />
      <asp:QueryStringParameter Name="designation" QueryStringField="Designation" Type="Int32" DefaultValue="0" />
      <asp:QueryStringParameter Name="gender" QueryStringField="Gender" Type="String" />
      <asp:Parameter Name="mode" Type="Int32" DefaultValue="1" />
      <asp:QueryStringParameter Name="minHours" QueryStringField="MinExceptHours" Type="String" />
      <asp:SessionParameter Name="empAutoId" SessionField="EmpAutoID" Type="Int32" DefaultValue="0" />
    </SelectParameters>
  </asp:ObjectDataSource>
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" /> <asp:LinkButton ID="btnBack" runat="server" OnClientClick="history.back(); return false;" />
</asp:Content>
