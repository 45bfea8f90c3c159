<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_TA_UI_LeavePermissionDailyReport" MasterPageFile="~/Reports/TA_Page_Template_Rpt.master" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevelFilter_Updated.ascx" TagPrefix="uc1" TagName="OrgLevelFilter" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPHRpt" runat="server">
  <div id="conHeader" runat="server"><h3><asp:Label ID="lblShiftReport" runat="server" /></h3><asp:SiteMapPath ID="site" runat="server" /></div>
  <asp:HiddenField ID="Hidden1" runat="server" /><asp:HiddenField ID="hdnReportFilters" runat="server" /><asp:HiddenField ID="hdnReportType1" runat="server" /><asp:HiddenField ID="hdnCompanyId1" runat="server" />
  <asp:Button ID="IDTest1" runat="server" OnClick="IDTest1_Click" CausesValidation="false" />
  <asp:Label ID="lblFilter" runat="server" />
  <div id="Modifylevel" runat="server"></div>
  <uc1:OrgLevelFilter ID="TA_uc_OrgLevel_Filter1" runat="server" />
  <div id="TimePeriod" runat="server"><asp:Label ID="lblTimePeriod" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" MaxLength="11" />
    <asp:RequiredFieldValidator ID="reqFromDate" runat="server" ControlToValidate="txtFromDate" Display="None" /></div>
  <asp:PlaceHolder ID="PlaceHolderShift" runat="server">
    <p><asp:Label ID="lbl_ReportingTo" runat="server" /> <asp:DropDownList ID="ddl_ReportingToNew" runat="server" />
      <asp:Label ID="lbl_LeaveSanctioninguthority" runat="server" /> <asp:DropDownList ID="ddl_LeaveSancAuthorityNew" runat="server" /></p>
  </asp:PlaceHolder>
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
  <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Visible="false" /> <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Visible="false" CausesValidation="false" />
</asp:Content>
