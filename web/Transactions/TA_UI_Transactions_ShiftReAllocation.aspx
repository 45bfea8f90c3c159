<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_ShiftReAllocation" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Src="~/UserControls/TA_uc_OrganizationLevels.ascx" TagName="TA_uc_OrganizationLevels" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lblShiftReAllocationReport" runat="server" /></h3><asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" /><asp:HiddenField ID="Hidden2" runat="server" /><asp:HiddenField ID="hiddenTime" runat="server" />
  <asp:Label ID="lblFilter" runat="server" /> <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /> <asp:Label ID="lbl_Mandatory" runat="server" />
  <asp:UpdatePanel ID="upOrgLevel" runat="server"><ContentTemplate><uc1:TA_uc_OrganizationLevels ID="ucOrganizationLevel" runat="server" /></ContentTemplate></asp:UpdatePanel>
  <p><asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" MaxLength="100" />
    <asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" MaxLength="50" />
    <asp:DropDownList ID="ddlEmpCatagory" runat="server" Visible="false" /><asp:DropDownList ID="ddlEmpType" runat="server" Visible="false" /></p>
  <p><asp:Label ID="lblTimePeriod" runat="server" /> <asp:Label ID="lblFrom" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" MaxLength="11" />
    <asp:CustomValidator ID="cus_FromDate" runat="server" ControlToValidate="txtFromDate" OnServerValidate="ValidateFromDate" Display="None" />
    <asp:Label ID="lblTo" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" MaxLength="11" />
    <asp:CustomValidator ID="cus_ToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="ValidateToDate" Display="None" />
    <asp:CustomValidator ID="cus_ComToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="CompareDate" Display="None" /></p>
  <p><asp:Label ID="lblCurrentShift" runat="server" /> <asp:DropDownList ID="ddlCurrentShift" runat="server" /></p>
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" /> <asp:Label ID="lblLoading" runat="server" style="display:none" />
  <div id="divGrid" runat="server" style="display:none">
    <asp:GridView ID="grdEmployeeDetails" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="50"
      OnSorting="grdEmployeeDetails_Sorting" OnPageIndexChanging="grdEmployeeDetails_PageIndexChanging">
      <Columns>
        <asp:TemplateField>
          <HeaderTemplate><asp:CheckBox ID="checkall" runat="server" AutoPostBack="true" OnCheckedChanged="grv_CheckAll_CheckedChanged" /></HeaderTemplate>
          <ItemTemplate><asp:CheckBox ID="grv_Check" runat="server" AutoPostBack="true" OnCheckedChanged="grv_Check_CheckedChanged" Checked='<%# Convert.ToString(Eval("SelectedRecords")) == "1" %>' />
            <asp:Label ID="lblEmployeeAutoID" runat="server" Text='<%# Eval("EmployeeAutoID") %>' style="display:none" /></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="EmployeeAutoID" Visible="false" />
        <asp:BoundField DataField="Employee_Code_Id" SortExpression="Employee_Code_Id" />
        <asp:BoundField DataField="EmpName" SortExpression="EmpName" />
      </Columns>
    </asp:GridView>
    <p><asp:Label ID="lblPreviousShift" runat="server" /> <asp:Label ID="lblPreviousShiftName" runat="server" /><asp:HiddenField ID="hdnPreviousShiftId" runat="server" />
      <asp:Label ID="lblSelectedDateRange" runat="server" /> <asp:Label ID="lblSelecteddate" runat="server" />
      <asp:HiddenField ID="hdnSelectedFromDate" runat="server" /><asp:HiddenField ID="hdnSelectedToDate" runat="server" /></p>
    <p><asp:Label ID="lblShiftToTransfer" runat="server" /> <asp:DropDownList ID="ddlShiftToBeChanged" runat="server" /></p>
    <asp:LinkButton ID="btnSave" runat="server" OnClick="btnSave_Click" CausesValidation="false" /> <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
  </div>
</asp:Content>
