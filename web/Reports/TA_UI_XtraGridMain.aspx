<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_TA_UI_XtraGridMain" MasterPageFile="~/Reports/TA_Page_Template_Rpt.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPHRpt" runat="server">
  <h3><asp:Label ID="lbl_XtraGrid" runat="server" /></h3><asp:SiteMapPath ID="site" runat="server" />
  <ul>
    <li><a href="TA_UI_Report_RawData.aspx"><asp:Label ID="lbl_AllSwipes" runat="server" /></a></li>
    <li><a href="TA_UI_Report_EmployeeInOut.aspx"><asp:Label ID="lbl_Attendance" runat="server" /></a></li>
    <li><a href="TA_UI_XGReportEmployeeDetail.aspx"><asp:Label ID="lbl_EmployeeDetail" runat="server" /></a></li>
  </ul>
</asp:Content>
