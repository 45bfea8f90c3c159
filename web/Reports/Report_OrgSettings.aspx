<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_Report_OrgSettings" MasterPageFile="~/Reports/TA_Page_Template_Rpt.master" %>
<%@ Register Src="~/UserControls/TA_uc_ReportFilter.ascx" TagPrefix="uc" TagName="ReportFilter" %>
<asp:Content ContentPlaceHolderID="BodyContentPHRpt" runat="server">
<uc:ReportFilter ID="TA_uc_ReportFilter1" runat="server" />
<asp:TreeView ID="tvLevel" runat="server" />
</asp:Content>
