<%@ Page Language="C#" AutoEventWireup="true" Inherits="TA_UI_Transactions_GroupLeavePolicy" MasterPageFile="~/Transactions/Transaction.master" Culture="en-US" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript" src="../js/GroupLeavePolicy.js"></script>
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lblLoading" runat="server" style="display:none" />
  <asp:Label ID="lblError" runat="server" /> <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" /><asp:HiddenField ID="hdf_PolVal" runat="server" /><asp:HiddenField ID="PolicyExistsEmployees" runat="server" />
  <p><asp:Label ID="lbl_PolicyName1" runat="server" /> <asp:DropDownList ID="ddl_LeavePolicy" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
    <asp:Label ID="lblLeavePolicy" runat="server" /></p>
  <p><asp:Label ID="lbl_ScheduleFrom" runat="server" /> <asp:TextBox ID="txt_StartDate" runat="server" />
    <asp:Label ID="lbl_ScheduleTo" runat="server" /> <asp:TextBox ID="txt_ToDate" runat="server" /></p>
  <p><asp:Label ID="lblSelectEmployee" runat="server" /> <asp:Button ID="btn_Add" runat="server" OnClientClick="return OpenGroupPolicyPopup();" /></p>
  <div id="myModal" style="display:none"><iframe id="frmGroupPolicy" width="100%" height="500"></iframe></div>
  <asp:Label ID="lbl_SelectedEmployees" runat="server" />
  <asp:GridView ID="grv_Employees" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" OnRowDeleting="grv_Employees_RowDeleting" OnPageIndexChanging="grv_Employees_PageIndexChanging" OnRowDataBound="grv_Employees_RowDataBound">
    <Columns>
      <asp:CommandField ShowDeleteButton="true" ButtonType="Link" />
      <asp:TemplateField><ItemTemplate><asp:Label ID="lbl_EmpAutoId" runat="server" Text='<%# Eval("EmpID") %>' style="display:none" /><asp:Label ID="lbl_LoginEmployeeId" runat="server" Text='<%# Eval("LoginEmployeeId") %>' style="display:none" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="EmployeeId" />
      <asp:BoundField DataField="EmployeeName" />
      <asp:TemplateField><ItemTemplate><asp:Label ID="lbl_EmpDateOfJoining" runat="server" Text='<%# Eval("DateOfJoining") %>' /></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <asp:Button ID="btn_Save" runat="server" OnClick="btn_Save_Click" />
  <asp:Button ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
</asp:Content>
