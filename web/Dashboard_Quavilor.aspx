<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dashboard_Quavilor" MasterPageFile="~/TimeCheck.master" EnableEventValidation="false" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.XtraCharts.Web" TagPrefix="dxc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <asp:Label ID="lbl_LeaveType" runat="server" />
    <asp:SiteMapPath ID="site" runat="server" />
    <asp:TextBox ID="txtFromdate1" runat="server" />
    <asp:TextBox ID="txtEmployeeID_Daily" runat="server" />
    <asp:LinkButton ID="btnDailyDeviation" runat="server" OnClick="btnDailyDeviation_Click" Text="Search" />
    <asp:LinkButton ID="btnDailyDeviationExport" runat="server" OnClick="btnDailyDeviationExport_Click" Text="Export" />
    <asp:CheckBox ID="chkboxDaily" runat="server" Checked="true" />
    <asp:CheckBox ID="chkboxPresent" runat="server" Checked="true" />
    <asp:CheckBox ID="chkboxWeekly" runat="server" Checked="true" />
    <asp:CheckBox ID="chkboxQuarterly" runat="server" Checked="true" />
    <asp:CheckBox ID="chkboxAbsent" runat="server" Checked="true" />
    <dxc:WebChartControl ID="devBarChart_DailyDeviation" runat="server" />
  </ContentTemplate></asp:UpdatePanel>
  <asp:UpdatePanel ID="UpdatePanel6" runat="server"><ContentTemplate>
    <asp:Label ID="ExpectedValue" runat="server" />
    <asp:LinkButton ID="btnExpectedExport" runat="server" OnClick="btnExpectedExport_Click" Text="Export" />
    <dxc:WebChartControl ID="devxChart_Expected" runat="server" OnCustomDrawSeries="devxChart_Expected_CustomDrawSeries" />
  </ContentTemplate></asp:UpdatePanel>
  <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
    <asp:TextBox ID="txtFromdate2" runat="server" />
    <asp:TextBox ID="txtEmployeeID_Blocked" runat="server" />
    <asp:LinkButton ID="btnBlockedsearch" runat="server" OnClick="btnBlockedsearch_Click" Text="Search" />
    <asp:LinkButton ID="btnBlockedExport" runat="server" OnClick="btnBlockedExport_Click" Text="Export" />
    <asp:GridView ID="grdBlockedEmployees" runat="server" />
  </ContentTemplate></asp:UpdatePanel>
  <asp:UpdatePanel ID="UpdatePanel3" runat="server"><ContentTemplate>
    <asp:TextBox ID="txtFromdate3" runat="server" />
    <asp:TextBox ID="txtEmployeeID_Weekly" runat="server" />
    <asp:TextBox ID="txtFromdate4" runat="server" />
    <asp:LinkButton ID="btnWeekSearch" runat="server" OnClick="btnWeekSearch_Click" Text="Search" />
    <asp:LinkButton ID="btnWeekExport" runat="server" OnClick="btnWeekExport_Click" Text="Export" />
    <asp:HiddenField ID="Hidden1" runat="server" />
    <asp:HiddenField ID="hdnWeeklyPresent" runat="server" />
    <asp:HiddenField ID="hdnWeeklyWeekly60" runat="server" />
    <asp:HiddenField ID="hdnQuarterly" runat="server" />
    <asp:CheckBox ID="chkbox_Weekly_Daily" runat="server" Checked="true" />
    <asp:CheckBox ID="chkbox_Weekly_Present" runat="server" Checked="true" />
    <asp:CheckBox ID="chkbox_Weekly_Absent" runat="server" Checked="true" />
    <asp:CheckBox ID="chkbox_Weekly_Weekly" runat="server" Checked="true" />
    <dxc:WebChartControl ID="devxBarChar_Weekly_DailyDeviation" runat="server" OnCustomDrawSeriesPoint="devxBarChar_Weekly_DailyDeviation_CustomDrawSeriesPoint" />
    <dxc:WebChartControl ID="devxBarChar_Weekly_Present" runat="server" />
    <dxc:WebChartControl ID="devxBarChar_Weekly_Absent" runat="server" />
    <dxc:WebChartControl ID="devxBarChar_Weekly_Weekly" runat="server" />
  </ContentTemplate></asp:UpdatePanel>
  <asp:UpdatePanel ID="UpdatePanel4" runat="server"><ContentTemplate>
    <asp:TextBox ID="TextBox1" runat="server" />
    <asp:DropDownList ID="ddlStartYear" runat="server" />
    <asp:TextBox ID="txtEmployeeID_Monthly" runat="server" />
    <asp:TextBox ID="TextBox2" runat="server" />
    <asp:LinkButton ID="btnMonthSearch" runat="server" OnClick="btnMonthSearch_Click" Text="Search" />
    <asp:LinkButton ID="btnMonthExport" runat="server" OnClick="btnMonthExport_Click" Text="Export" />
    <asp:HiddenField ID="HiddenField1" runat="server" />
    <asp:CheckBox ID="chkboxMonth_Daily" runat="server" Checked="true" />
    <asp:CheckBox ID="chkboxMonth_Present" runat="server" Checked="true" />
    <asp:CheckBox ID="chkboxMonth_Weekly" runat="server" Checked="true" />
    <dxc:WebChartControl ID="devxChar_Monthly_DailyDeviation" runat="server" />
    <dxc:WebChartControl ID="devxChart_Monthly_Present" runat="server" />
    <dxc:WebChartControl ID="devxChart_Monthly_Weekly" runat="server" />
    <asp:CheckBox ID="chkboxMonth_Absent" runat="server" Checked="true" />
    <dxc:WebChartControl ID="devxChart_Monthly_Absent" runat="server" />
  </ContentTemplate></asp:UpdatePanel>
  <asp:UpdatePanel ID="UpdatePanel5" runat="server"><ContentTemplate>
    <asp:Label ID="QuarterValue" runat="server" />
    <asp:LinkButton ID="btnQuarterExport" runat="server" OnClick="btnQuarterExport_Click" Text="Export" />
    <dxc:WebChartControl ID="devChart_Quarterly" runat="server" />
  </ContentTemplate></asp:UpdatePanel>
</asp:Content>
