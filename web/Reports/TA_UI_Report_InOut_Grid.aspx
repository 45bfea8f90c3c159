<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_TA_UI_Report_InOut_Grid" MasterPageFile="~/Reports/TA_Page_Template_Rpt.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPHRpt" runat="server">
  <h3><asp:Label ID="lblEmployeeInOut" runat="server" /></h3>
  <asp:GridView ID="grvEmployeeInOut" runat="server" AutoGenerateColumns="false" AllowSorting="true" AllowPaging="true" PageSize="20"
    OnSorting="grvEmployeeInOut_Sorting" OnPageIndexChanging="grvEmployeeInOut_PageIndexChanging" OnRowDataBound="grvEmployeeInOut_RowDataBound">
    <Columns>
      <asp:BoundField DataField="Employee_Code_Id" SortExpression="Employee_Code_Id" />
      <asp:BoundField DataField="Employee_Name" SortExpression="Employee_Name" />
      <asp:BoundField DataField="Designation" SortExpression="Designation" />
      <asp:BoundField DataField="LevelName" SortExpression="LevelName" />
      <asp:TemplateField SortExpression="Date"><ItemTemplate><asp:Label ID="lblDate" runat="server" Text='<%# Eval("Date") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="InTime" SortExpression="InTime" />
      <asp:BoundField DataField="OutTime" SortExpression="OutTime" />
      <asp:TemplateField SortExpression="Gender"><ItemTemplate><asp:Label ID="lblGender" runat="server" Text='<%# Eval("Gender") %>' /></ItemTemplate></asp:TemplateField>
    </Columns>
    <EmptyDataTemplate><asp:Label ID="lblEmptyGrid" runat="server" OnLoad="GetEmptyText" /></EmptyDataTemplate>
  </asp:GridView>
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" /> <asp:LinkButton ID="btnBack" runat="server" OnClientClick="history.back(); return false;" />
</asp:Content>
