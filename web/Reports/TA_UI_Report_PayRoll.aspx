<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_TA_UI_Report_PayRoll" MasterPageFile="~/Reports/TA_Page_Template_Rpt.master" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Src="~/UserControls/TA_uc_OrganizationLevels.ascx" TagName="TA_uc_OrganizationLevels" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPHRpt" runat="server">
  <h3><asp:Label ID="lblPayrollReport" runat="server" /></h3><asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lblFilter" runat="server" /> <asp:Label ID="lbl_Mandatory" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" /><asp:HiddenField ID="Hidden2" runat="server" /><asp:HiddenField ID="hdnReportFilters" runat="server" />
  <asp:HiddenField ID="hdnReportType1" runat="server" /><asp:HiddenField ID="hdnCompanyId1" runat="server" />
  <asp:UpdatePanel ID="upOrgLevel" runat="server"><ContentTemplate><uc1:TA_uc_OrganizationLevels ID="ucOrganizationLevel" runat="server" /></ContentTemplate></asp:UpdatePanel>
  <p><asp:Label ID="lblEmpSwipe" runat="server" /> <asp:TextBox ID="txtSwipeCard" runat="server" MaxLength="50" />
    <ajax:AutoCompleteExtender ID="acSwipeCardNo" runat="server" TargetControlID="txtSwipeCard" ServicePath="~/AutoCompleteExtender.asmx" ServiceMethod="GetCardNoForReports" /></p>
  <asp:PlaceHolder ID="PlaceHolderPayRoll" runat="server">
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
  <p><asp:Label ID="lblDuration" runat="server" /> <asp:DropDownList ID="ddlDuration" runat="server" /></p>
  <p><asp:RadioButton ID="rbtNormalReport" runat="server" GroupName="ReportType" Checked="true" /> <asp:RadioButton ID="rbtGraphReport" runat="server" GroupName="ReportType" /></p>
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
  <asp:Button ID="IDTest1" runat="server" Style="display:none" />
</asp:Content>
