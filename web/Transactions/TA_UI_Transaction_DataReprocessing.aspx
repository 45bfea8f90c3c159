<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transaction_DataReprocessing" MasterPageFile="~/Transactions/Transaction.master" EnableEventValidation="false" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript" src="../js/ShiftAllocation.js"></script>
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lblLoading" runat="server" style="display:none" /><asp:HiddenField ID="Hidden1" runat="server" />
  <asp:Label ID="lblError" runat="server" />
  <asp:Label ID="lblSelectEmployee" runat="server" /> <asp:Button ID="btn_Add" runat="server" OnClientClick="OpenEmployees('');return false;" CausesValidation="false" />
  <asp:Label ID="lbl_SelectedEmployees" runat="server" />
  <asp:GridView ID="grv_Employees" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="grv_Employees_PageIndexChanging" OnRowDeleting="grv_Employees_RowDeleting" OnRowDataBound="grv_Employees_RowDataBound">
    <Columns>
      <asp:CommandField ShowDeleteButton="true" ButtonType="Link" DeleteText="Delete" />
      <asp:TemplateField><ItemTemplate><asp:Label ID="lbl_EmpAutoId" runat="server" Text='<%# Eval("EmpID") %>' style="display:none" /><asp:Label ID="lbl_LoginEmployeeId" runat="server" Text='<%# Eval("LoginEmployeeId") %>' style="display:none" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="EmployeeId" />
      <asp:BoundField DataField="EmployeeName" />
    </Columns>
  </asp:GridView>
  <asp:Label ID="lbl_ScheduleFrom" runat="server" /> <asp:TextBox ID="txt_StartDate" runat="server" /> <asp:CustomValidator ID="CustomValidator1" runat="server" OnServerValidate="CheckStartDate" Display="Dynamic" />
  <asp:Label ID="lbl_ScheduleTo" runat="server" /> <asp:TextBox ID="txt_ToDate" runat="server" /> <asp:CustomValidator ID="CustomValidator3" runat="server" OnServerValidate="CheckToDate" Display="Dynamic" />
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:Button ID="btn_Save" runat="server" OnClick="btn_Save_Click" />
  <asp:Button ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
</asp:Content>
