<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_TA_UI_Report_LeaveApplication_Angler" MasterPageFile="~/Reports/TA_Page_Template_Rpt.master" %>
<%@ Register Src="~/UserControls/TA_uc_OrganizationLevels.ascx" TagName="TA_uc_OrganizationLevels" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPHRpt" runat="server">
  <h3><asp:Label ID="lblLeaveReport" runat="server" /></h3><asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:PlaceHolder ID="PlaceHolderLeaveApplication" runat="server"><uc1:TA_uc_OrganizationLevels ID="ucOrganizationLevel" runat="server" /></asp:PlaceHolder>
  <div id="divEmployeeDetails" runat="server">
    <p><asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" MaxLength="100" />
      <asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" MaxLength="50" /></p>
    <p><asp:Label ID="lblEmpCategory" runat="server" /> <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
      <asp:Label ID="lblEmpType" runat="server" /> <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList></p>
    <p><asp:Label ID="lblDesignation" runat="server" /> <asp:DropDownList ID="ddlDesignation" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
      <asp:Label ID="lblGender" runat="server" /> <asp:DropDownList ID="ddlGender" runat="server"><asp:ListItem Value="Both" /><asp:ListItem Value="Male" /><asp:ListItem Value="Female" /></asp:DropDownList></p>
  </div>
  <p><asp:Label ID="lblEmpSwipe" runat="server" /> <asp:TextBox ID="txtSwipeCard" runat="server" MaxLength="50" /></p>
  <div id="divReportType" runat="server"><asp:Label ID="lblReportType" runat="server" /> <asp:RadioButton ID="rbtnDetails" runat="server" GroupName="ReportType" Checked="true" /> <asp:RadioButton ID="rbtnSummary" runat="server" GroupName="ReportType" /></div>
  <div id="trTime" runat="server">
    <p><asp:Label ID="lblTimePeriod" runat="server" /> <asp:Label ID="lblFrom" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" MaxLength="11" />
      <asp:Label ID="lblTo" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" MaxLength="11" />
      <asp:RequiredFieldValidator ID="reqFromDate" runat="server" ControlToValidate="txtFromDate" Display="None" /> <asp:RequiredFieldValidator ID="reqToDate" runat="server" ControlToValidate="txtToDate" Display="None" />
      <asp:CustomValidator ID="cus_FromDate" runat="server" ControlToValidate="txtFromDate" OnServerValidate="ValidateFromDate" Display="None" /> <asp:CustomValidator ID="cus_ToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="ValidateToDate" Display="None" /> <asp:CustomValidator ID="cus_ComToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="CompareDate" Display="None" /></p>
  </div>
  <p><asp:Label ID="lblLeaveType" runat="server" /> <asp:DropDownList ID="ddlLeaveType" runat="server" /></p>
  <p><asp:Label ID="lblStatus" runat="server" /> <asp:DropDownList ID="ddlLeaveStatus" runat="server"><asp:ListItem Value="All" /><asp:ListItem Value="Approved" /><asp:ListItem Value="Forwarded" /><asp:ListItem Value="Pending" /><asp:ListItem Value="Rejected" /></asp:DropDownList></p>
  <div id="ckStatus" runat="server"><asp:CheckBox ID="cbAll" runat="server" /> <asp:CheckBox ID="CbApproved" runat="server" /> <asp:CheckBox ID="CBForwarded" runat="server" /> <asp:CheckBox ID="CBPending" runat="server" />
    <asp:CheckBox ID="CBRejected" runat="server" /> <asp:CheckBox ID="CBResend" runat="server" /> <asp:CheckBox ID="CBReply" runat="server" /> <asp:CheckBox ID="CBCanceled" runat="server" /></div>
  <p><asp:RadioButton ID="rdoall" runat="server" GroupName="Planned" Checked="true" Text="All" /> <asp:RadioButton ID="rdoUnplanned" runat="server" GroupName="Planned" Text="Unplanned" />
    <asp:RadioButton ID="rbtNormalReport" runat="server" Checked="true" Visible="false" /></p>
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
</asp:Content>
