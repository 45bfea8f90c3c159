<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_TA_UI_Report_EmployeeSchedule" MasterPageFile="~/Reports/TA_Page_Template_Rpt.master" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevel_Filter.ascx" TagName="TA_uc_OrgLevel_Filter" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPHRpt" runat="server">
  <uc1:TA_uc_OrgLevel_Filter ID="TA_uc_OrgLevel_Filter1" runat="server" />
  <p><asp:TextBox ID="txtEmployeeName" runat="server" MaxLength="100" /></p>
  <p><asp:TextBox ID="txtFromDate" runat="server" MaxLength="11" /> <asp:TextBox ID="txtToDate" runat="server" MaxLength="11" />
    <asp:RequiredFieldValidator ID="reqFromDate" runat="server" ControlToValidate="txtFromDate" Display="None" /> <asp:RequiredFieldValidator ID="reqToDate" runat="server" ControlToValidate="txtToDate" Display="None" />
    <asp:CustomValidator ID="cus_FromDate" runat="server" ControlToValidate="txtFromDate" OnServerValidate="ValidateFromDate" Display="None" /> <asp:CustomValidator ID="cus_ToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="ValidateToDate" Display="None" /> <asp:CustomValidator ID="cus_ComToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="CompareDate" Display="None" /></p>
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
  <p><asp:Button ID="btn_View" runat="server" OnClick="btn_View_Click" /></p>
</asp:Content>
