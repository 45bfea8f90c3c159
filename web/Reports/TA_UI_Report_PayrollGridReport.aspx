<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_TA_UI_Report_PayrollGridReport" MasterPageFile="~/Reports/TA_Page_Template_Rpt.master" %>
<%@ Register Src="~/UserControls/TA_uc_OrganizationLevels.ascx" TagName="TA_uc_OrganizationLevels" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPHRpt" runat="server">
  <div id="conHeader" runat="server"><h3><asp:Label ID="lblPayrollGridReport" runat="server" /></h3><asp:SiteMapPath ID="site" runat="server" /></div>
  <asp:HiddenField ID="Hidden1" runat="server" /><asp:HiddenField ID="hdnReportFilters" runat="server" />
  <asp:Label ID="lblFilter" runat="server" />
  <uc1:TA_uc_OrganizationLevels ID="ucOrganizationLevel" runat="server" />
  <asp:PlaceHolder ID="PlaceHolderMonthlyAttendance" runat="server">
    <div id="divEmployeeDetails" runat="server">
      <p><asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" MaxLength="100" />
        <asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" MaxLength="50" /></p>
    </div>
  </asp:PlaceHolder>
  <p><asp:Label ID="lblEmpCategory" runat="server" />
    <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
    <asp:Label ID="lblEmpType" runat="server" />
    <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList></p>
  <p><asp:Label ID="lblDesignation" runat="server" />
    <asp:DropDownList ID="ddlDesignation" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
    <asp:Label ID="lblGender" runat="server" />
    <asp:DropDownList ID="ddlGender" runat="server"><asp:ListItem Value="Both" /><asp:ListItem Value="Male" /><asp:ListItem Value="Female" /></asp:DropDownList></p>
  <div id="divdateTime" runat="server">
    <p><asp:Label ID="lblDateFilter" runat="server" />
      <asp:RadioButton ID="rbCustom" runat="server" GroupName="DateFilter" Checked="true" /> <asp:RadioButton ID="rbThisMonth" runat="server" GroupName="DateFilter" />
      <asp:RadioButton ID="rbpreviousMonth" runat="server" GroupName="DateFilter" /></p>
    <p><asp:Label ID="lblTimePeriod" runat="server" /> <asp:Label ID="lblFrom" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" MaxLength="11" />
      <asp:RequiredFieldValidator ID="reqFromDate" runat="server" ControlToValidate="txtFromDate" Display="None" />
      <asp:CustomValidator ID="cus_FromDate" runat="server" ControlToValidate="txtFromDate" OnServerValidate="ValidateFromDate" Display="None" />
      <asp:Label ID="lblTo" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" MaxLength="11" />
      <asp:RequiredFieldValidator ID="reqToDate" runat="server" ControlToValidate="txtToDate" Display="None" />
      <asp:CustomValidator ID="cus_ToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="ValidateToDate" Display="None" />
      <asp:CustomValidator ID="cus_ComToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="CompareDate" Display="None" /></p>
  </div>
  <div id="trView" runat="server"><asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" /></div>
  <asp:LinkButton ID="lnkbtnGrid" runat="server" OnClick="lnkbtnGrid_Click" Text="Payslips" CausesValidation="false" />
  <asp:LinkButton ID="btn_Export" runat="server" OnClick="btn_Export_Click" />
  <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" OnPageIndexChanging="gvData_PageIndexChanging" OnRowCommand="gvData_RowCommand">
    <Columns>
      <asp:BoundField DataField="Employee_Code_Id" HeaderText="Employee Id" /><asp:BoundField DataField="EmployeeName" HeaderText="Employee Name" />
      <asp:BoundField DataField="Designation" HeaderText="Designation" /><asp:BoundField DataField="Calender_Days" HeaderText="Calendar Days" />
      <asp:BoundField DataField="Present_Days" HeaderText="Present" /><asp:BoundField DataField="Absent_Days" HeaderText="Absent" />
      <asp:BoundField DataField="Leave_Days" HeaderText="Leave" /><asp:BoundField DataField="Weekly_OFF_Days" HeaderText="Weekly Off" />
      <asp:BoundField DataField="Holiday_Days" HeaderText="Holiday" /><asp:BoundField DataField="LossofPay_Days" HeaderText="Loss of Pay" />
      <asp:BoundField DataField="TotalOTHrs" HeaderText="Overtime" /><asp:BoundField DataField="CostToCompany" HeaderText="CTC" />
      <asp:BoundField DataField="BasicSalary" HeaderText="Basic" /><asp:BoundField DataField="Dearness_Allowance" HeaderText="DA" />
      <asp:BoundField DataField="HouseRent_Allowance" HeaderText="HRA" /><asp:BoundField DataField="Conveyance_Allowance" HeaderText="Conveyance" />
      <asp:BoundField DataField="Medical_Allowance" HeaderText="Medical" /><asp:BoundField DataField="Children_Education_Allowance" HeaderText="Children Education" />
      <asp:TemplateField HeaderText="Other Allowance"><ItemTemplate><asp:TextBox ID="txtOtherAllowance" runat="server" Text='<%# Eval("OA") %>' AutoPostBack="true" OnTextChanged="txtOtherAllowance_TextChanged" /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Total Additions"><ItemTemplate><asp:Label ID="lbl_TotalAddition" runat="server" Text='<%# Eval("TotalAdditions") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="EarnedAmount" HeaderText="Earned" /><asp:BoundField DataField="ProvidentFund" HeaderText="PF" />
      <asp:BoundField DataField="ESI" HeaderText="ESI" /><asp:BoundField DataField="Professional_Tax" HeaderText="Professional Tax" />
      <asp:BoundField DataField="TDSAmount" HeaderText="TDS" />
      <asp:TemplateField HeaderText="Loan Due"><ItemTemplate><asp:TextBox ID="txtLoanDueAmount" runat="server" Text='<%# Eval("LoanDueAmount") %>' AutoPostBack="true" OnTextChanged="txtOtherAllowance_TextChanged" /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Total Deduction"><ItemTemplate><asp:Label ID="lbl_Totaldeduction" runat="server" Text='<%# Eval("TotalDeduction") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="NetSalary" HeaderText="Net Salary" />
    </Columns>
  </asp:GridView>
  <div id="trSave" runat="server"><asp:LinkButton ID="btnSave" runat="server" OnClick="btnSave_Click" CausesValidation="false" /> <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" CausesValidation="false" /></div>
</asp:Content>
