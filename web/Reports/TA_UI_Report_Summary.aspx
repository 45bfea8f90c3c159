<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_TA_UI_Report_Summary" MasterPageFile="~/Reports/TA_Page_Template_Rpt.master" %>
<%@ Register Src="~/UserControls/TA_uc_OrganizationLevels.ascx" TagName="TA_uc_OrganizationLevels" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPHRpt" runat="server">
  <div id="conHeader" runat="server"><h3><asp:Label ID="lblSummary" runat="server" /></h3><asp:SiteMapPath ID="site" runat="server" /></div>
  <asp:HiddenField ID="Hidden1" runat="server" /><asp:HiddenField ID="hdnReportFilters" runat="server" /><asp:HiddenField ID="hdnCompanyId1" runat="server" />
  <asp:Label ID="lblFilter" runat="server" />
  <asp:PlaceHolder ID="PlaceHolderSecretariatSummary" runat="server"><uc1:TA_uc_OrganizationLevels ID="ucOrganizationLevel" runat="server" /></asp:PlaceHolder>
  <p><asp:Label ID="lblDate" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" MaxLength="11" />
    <asp:CustomValidator ID="cus_FromDate" runat="server" ControlToValidate="txtFromDate" OnServerValidate="ValidateFromDate" Display="None" /></p>
  <p><asp:Label ID="lblShift" runat="server" /> <asp:DropDownList ID="ddlShift" runat="server" /></p>
  <p><asp:Label ID="lblReportType" runat="server" /> <asp:RadioButton ID="rbtnSummary" runat="server" GroupName="ReportType" Checked="true" /> <asp:RadioButton ID="rbtnDetails" runat="server" GroupName="ReportType" /></p>
  <p><asp:RadioButton ID="rbtNormalReport" runat="server" GroupName="ReportView" Checked="true" /> <asp:RadioButton ID="rbtGraphReport" runat="server" GroupName="ReportView" /></p>
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowSummary="false" />
  <div id="trView" runat="server"><asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" /> <asp:LinkButton ID="btn_Export" runat="server" OnClick="btn_Export_Click" /></div>
  <div id="trSave" runat="server" visible="false"><asp:LinkButton ID="btnSave" runat="server" OnClick="btnSave_Click" /> <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" CausesValidation="false" /></div>
</asp:Content>
