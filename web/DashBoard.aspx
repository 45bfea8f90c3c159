<%@ Page Language="C#" AutoEventWireup="true" Inherits="DashBoard" MasterPageFile="~/TimeCheck.master" EnableEventValidation="false" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.XtraCharts.Web" TagPrefix="dxc" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="js/Common.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <div id="News" runat="server">
    <asp:Button ID="btnCloseNews" runat="server" OnClick="btnCloseNews_Click" />
    <asp:Literal ID="litLeftNews" runat="server" />
  </div>
  <iframe id="exportData" runat="server"></iframe>
    <asp:Label ID="lbl_DashHeader" runat="server" />
    <asp:HiddenField ID="Hidden1" runat="server" />
    <asp:HiddenField ID="hdAttendance" runat="server" />
    <asp:HiddenField ID="hdApproval" runat="server" />
    <asp:HiddenField ID="hdException" runat="server" />
  <div id="trFilterShowHide" runat="server">
    <asp:Label ID="lbl_Filter" runat="server" />
  </div>
  <div id="trFiller" runat="server">
  <div id="OrgFilter" runat="server">
    <asp:PlaceHolder ID="PlaceHolderAbsentees" runat="server" />
    <asp:UpdatePanel ID="upOrgLevel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
  </div>
  <div id="divFilter" runat="server">
    <asp:Label ID="lblShiftDate" runat="server" />
    <asp:TextBox ID="txtFrom" runat="server" />
    <asp:TextBox ID="txtTo" runat="server" />
    <asp:Label ID="lbl_ShiftName" runat="server" />
    <asp:DropDownList ID="ddlShift" runat="server" />
    <asp:TextBox ID="txtEmployeeId" runat="server" />
    <asp:DropDownList ID="ddlSession" runat="server" />
    <asp:LinkButton ID="btnGo" runat="server" OnClick="imgbtnSearch_Click" />
  </div>
  </div>
  <div id="trDashboard" runat="server">
    <div id="Att_Chart" runat="server"></div>
    <div id="FBTab3" runat="server"></div>
    <div id="Att_Grid" runat="server"></div>
    <div id="FBTab2" runat="server"></div>
    <div id="Att_Dash" runat="server"></div>
    <div id="FBTab1" runat="server"></div>
    <asp:Label ID="lblAttData" runat="server" />
    <dxc:WebChartControl ID="devPieChartAssign" runat="server" OnCustomDrawSeriesPoint="devPieChartAssign_CustomDrawSeriesPoint" OnObjectSelected="devPieChartAssign_ObjectSelected" />
    <div id="tab3" runat="server"></div>
    <asp:GridView ID="dgrdException" runat="server" AutoGenerateColumns="false" OnRowDataBound="dgrdException_RowDataBound" OnRowDeleting="dgrdException_RowDeleting"><Columns><asp:TemplateField><HeaderTemplate><asp:Label ID="lblHeaderName" runat="server" /> <asp:Label ID="lblHeadCount" runat="server" /></HeaderTemplate><ItemTemplate><asp:ImageButton ID="imgtips" runat="server" /><asp:Label ID="lbltopic" runat="server" Text='<%# Eval("Topic") %>' /> <asp:LinkButton ID="lnkCount" runat="server" CommandName="Delete" Text='<%# Eval("Count") %>' /><asp:HiddenField ID="hdfReportname" runat="server" Value='<%# Eval("ReportName") %>' /><asp:HiddenField ID="hdfCount" runat="server" Value='<%# Eval("Count") %>' /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
    <dxc:WebChartControl ID="devPieChartAdd" runat="server" OnCustomDrawSeriesPoint="devPieChartAdd_CustomDrawSeriesPoint" />
    <div id="tab2" runat="server"></div>
    <asp:Label ID="lblCountPresent" runat="server" />
    <asp:Label ID="lblPresent" runat="server" />
    <a id="A1" runat="server" onserverclick="Present_Click"></a>
    <asp:ImageButton ID="ImgPermissionExcel" runat="server" CommandArgument="MonthlyAttendance" OnClick="ImgAbsentExcel_Click" />
    <asp:ImageButton ID="ImgPermissionPDF" runat="server" CommandArgument="MonthlyAttendance" OnClick="ImgAbsentPDF_Click" />
    <div id="FirstboardPresent" runat="server"></div>
    <asp:Label ID="lblCountAbsent" runat="server" />
    <asp:Label ID="lblAbsent" runat="server" />
    <a id="A2" runat="server" onserverclick="Absent_Click"></a>
    <asp:ImageButton ID="ImgAbsentExcel" runat="server" CommandArgument="Absentees" OnClick="ImgAbsentExcel_Click" />
    <asp:ImageButton ID="ImgAbsentPDF" runat="server" CommandArgument="Absentees" OnClick="ImgAbsentPDF_Click" />
    <div id="FirstboardAbsent" runat="server"></div>
    <asp:Label ID="lblCountLeaveTaken" runat="server" />
    <asp:Label ID="lblAppLeave" runat="server" />
    <a id="A3" runat="server" onserverclick="Leave_Click"></a>
    <asp:ImageButton ID="ImgLeaveExcel" runat="server" CommandArgument="Leave" OnClick="ImgAbsentExcel_Click" />
    <asp:ImageButton ID="ImgLeavePDF" runat="server" CommandArgument="Leave" OnClick="ImgAbsentPDF_Click" />
    <div id="FirstboardLeave" runat="server"></div>
    <asp:Label ID="lblCountOnduty" runat="server" />
    <asp:Label ID="lblAppOnduty" runat="server" />
    <a id="A4" runat="server" onserverclick="OnDutyEntry_Click"></a>
    <asp:ImageButton ID="ImgOndutyExcel" runat="server" CommandArgument="OnDuty" OnClick="ImgAbsentExcel_Click" />
    <asp:ImageButton ID="ImgOndutyPDF" runat="server" CommandArgument="OnDuty" OnClick="ImgAbsentPDF_Click" />
    <div id="FirstboardOnduty" runat="server"></div>
    <asp:Label ID="lblCountPunctuality" runat="server" />
    <asp:Label ID="lblPunctuality" runat="server" />
    <a id="A5" runat="server" onserverclick="Punctuality_Click"></a>
    <asp:ImageButton ID="ImgPunctualityExcel" runat="server" CommandArgument="Punctuality" OnClick="ImgAbsentExcel_Click" />
    <asp:ImageButton ID="ImgPunctualityPDF" runat="server" CommandArgument="Punctuality" OnClick="ImgAbsentPDF_Click" />
    <div id="FirstboardPunctuality" runat="server"></div>
    <asp:Label ID="lblAttendanceSummary" runat="server" />
    <asp:Label ID="lblAttSummary" runat="server" />
    <a id="A6" runat="server" onserverclick="AttendanceSummary_Click"></a>
    <asp:ImageButton ID="imgPresentExcel" runat="server" CommandArgument="AttendanceSummary" OnClick="ImgAbsentExcel_Click" />
    <asp:ImageButton ID="imgPresentPDF" runat="server" CommandArgument="AttendanceSummary" OnClick="ImgAbsentPDF_Click" />
    <div id="FirstboardAttendance" runat="server"></div>
    <div id="tab1" runat="server"></div>
    <div id="AttendanceData" runat="server"></div>
    <div id="App_Chart" runat="server"></div>
    <div id="SBTabl3" runat="server"></div>
    <div id="App_Grid" runat="server"></div>
    <div id="SBTabl2" runat="server"></div>
    <div id="App_Dash" runat="server"></div>
    <div id="SBTabl1" runat="server"></div>
    <asp:Label ID="lblAppData" runat="server" />
    <asp:Label ID="lbl_Leave2" runat="server" />
    <dxc:WebChartControl ID="WebChartControl1" runat="server" OnCustomDrawSeriesPoint="WebChartControl1_CustomDrawSeriesPoint" />
    <div id="SB3rdTabLeave" runat="server"></div>
    <asp:Label ID="lbl_Onduty2" runat="server" />
    <dxc:WebChartControl ID="WebChartControl2" runat="server" OnCustomDrawSeriesPoint="devWebChartOnduty_CustomDrawSeriesPoint" />
    <div id="SB3rdTabOnduty" runat="server"></div>
    <asp:Label ID="lbl_Permission2" runat="server" />
    <dxc:WebChartControl ID="WebChartControl3" runat="server" OnCustomDrawSeriesPoint="devWebChartPermission_CustomDrawSeriesPoint" />
    <div id="SB3rdTabPermission" runat="server"></div>
    <div id="tab6" runat="server"></div>
    <asp:GridView ID="gvBoardDetails" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvBoardDetails_RowDataBound" OnDataBound="OnDataBound"><Columns><asp:TemplateField><HeaderTemplate><asp:Label ID="lblHeaderNameBoard" runat="server" /></HeaderTemplate><ItemTemplate><asp:ImageButton ID="imgbtn" runat="server" /><asp:Label ID="lblHeading" runat="server" Text='<%# Eval("Heading") %>' /></ItemTemplate></asp:TemplateField><asp:TemplateField><HeaderTemplate><asp:Label ID="lblBoardCount1" runat="server" /></HeaderTemplate><ItemTemplate><asp:LinkButton ID="lnkPending" runat="server" CommandName='<%# Eval("Heading") %>' CommandArgument="Pending" Text='<%# Eval("Pending") %>' OnClick="btnBoardApproved_Click" /></ItemTemplate></asp:TemplateField><asp:TemplateField><HeaderTemplate><asp:Label ID="lblBoardCount2" runat="server" /></HeaderTemplate><ItemTemplate><asp:LinkButton ID="lnkForwarded" runat="server" CommandName='<%# Eval("Heading") %>' CommandArgument="Forwarded" Text='<%# Eval("Forwarded") %>' OnClick="btnBoardApproved_Click" /></ItemTemplate></asp:TemplateField><asp:TemplateField><HeaderTemplate><asp:Label ID="lblBoardCount3" runat="server" /></HeaderTemplate><ItemTemplate><asp:LinkButton ID="lnkApproved" runat="server" CommandName='<%# Eval("Heading") %>' CommandArgument="Approved" Text='<%# Eval("Approved") %>' OnClick="btnBoardApproved_Click" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
    <asp:Label ID="lbl_Leave" runat="server" />
    <dxc:WebChartControl ID="devChartLeave" runat="server" OnCustomDrawSeriesPoint="devChartLeave_CustomDrawSeriesPoint" />
    <div id="SBSTabChart1" runat="server"></div>
    <asp:Label ID="lbl_Onduty" runat="server" />
    <dxc:WebChartControl ID="devChartOnduty" runat="server" OnCustomDrawSeriesPoint="devChartOnduty_CustomDrawSeriesPoint" />
    <div id="SBSTabChart2" runat="server"></div>
    <asp:Label ID="lbl_Permission" runat="server" />
    <dxc:WebChartControl ID="devChartPermission" runat="server" OnCustomDrawSeriesPoint="devChartPermission_CustomDrawSeriesPoint" />
    <div id="SBSTabChart3" runat="server"></div>
    <div id="tab5" runat="server"></div>
    <asp:Label ID="lbl_Leave1" runat="server" />
    <asp:Label ID="lbl_Lev_Pending" runat="server" />
    <asp:LinkButton ID="btnLeavePending" runat="server" CommandName="Leave" CommandArgument="Pending" OnClick="btnBoardApproved_Click" />
    <asp:Label ID="lbl_Lev_Forwarded" runat="server" />
    <asp:LinkButton ID="btnLeaveForwarded" runat="server" CommandName="Leave" CommandArgument="Forwarded" OnClick="btnBoardApproved_Click" />
    <asp:Label ID="lbl_Lev_Approved" runat="server" />
    <asp:LinkButton ID="btnLeaveApproved" runat="server" CommandName="Leave" CommandArgument="Approved" OnClick="btnLeaveApproved_Click" />
    <div id="SecondboardLeave" runat="server"></div>
    <asp:Label ID="lbl_Onduty1" runat="server" />
    <asp:Label ID="lbl_OD_Pending" runat="server" />
    <asp:LinkButton ID="btnOndutyPending" runat="server" CommandName="Onduty" CommandArgument="Pending" OnClick="btnBoardApproved_Click" />
    <asp:Label ID="lbl_OD_Forwarded" runat="server" />
    <asp:LinkButton ID="btnOndutyForwarded" runat="server" CommandName="Onduty" CommandArgument="Forwarded" OnClick="btnBoardApproved_Click" />
    <asp:Label ID="lbl_OD_Approved" runat="server" />
    <asp:LinkButton ID="btnOndutyApproved" runat="server" CommandName="Onduty" CommandArgument="Approved" OnClick="btnOndutyApproved_Click" />
    <div id="SecondboardOnDuty" runat="server"></div>
    <asp:Label ID="lbl_Permission1" runat="server" />
    <asp:Label ID="lbl_Per_Pending" runat="server" />
    <asp:LinkButton ID="btnPermissionPending" runat="server" CommandName="Permission" CommandArgument="Pending" OnClick="btnBoardApproved_Click" />
    <asp:Label ID="lbl_Per_Forwarded" runat="server" />
    <asp:LinkButton ID="btnPermissionForwarded" runat="server" CommandName="Permission" CommandArgument="Forwarded" OnClick="btnBoardApproved_Click" />
    <asp:Label ID="lbl_Per_Approved" runat="server" />
    <asp:LinkButton ID="btnPermissionApproved" runat="server" CommandName="Permission" CommandArgument="Approved" OnClick="btnPermissionApproved_Click" />
    <div id="SecondboardPermission" runat="server"></div>
    <div id="tab4" runat="server"></div>
    <div id="ApprovalData" runat="server"></div>
    <div id="Exp_Chart" runat="server"></div>
    <div id="TTab3" runat="server"></div>
    <div id="Exp_Grid" runat="server"></div>
    <div id="TTab2" runat="server"></div>
    <div id="Exp_Dash" runat="server"></div>
    <div id="TTab1" runat="server"></div>
    <asp:Label ID="lblExcData" runat="server" />
    <dxc:WebChartControl ID="devxchartException" runat="server" OnCustomDrawSeriesPoint="devxchartException_CustomDrawSeriesPoint" />
    <div id="tab9" runat="server"></div>
    <asp:GridView ID="dgdLeaveDetails" runat="server" AutoGenerateColumns="false" OnRowDataBound="dgdLeaveDetails_RowDataBound" OnRowDeleting="dgdLeaveDetails_RowDeleting"><Columns><asp:TemplateField><HeaderTemplate><asp:Label ID="lblHeaderNameBoard" runat="server" /></HeaderTemplate><ItemTemplate><asp:ImageButton ID="imgbtn" runat="server" /><asp:Label ID="lbltopic" runat="server" Text='<%# Eval("Topic") %>' /></ItemTemplate></asp:TemplateField><asp:TemplateField><HeaderTemplate><asp:Label ID="lblHeadCount" runat="server" /></HeaderTemplate><ItemTemplate><asp:LinkButton ID="lnkCount" runat="server" CommandName="Delete" Text='<%# Eval("Count") %>' /></ItemTemplate></asp:TemplateField><asp:TemplateField><ItemTemplate><asp:HiddenField ID="hdfLeaveReportname" runat="server" Value='<%# Eval("ReportName") %>' /><asp:HiddenField ID="hdfCount" runat="server" Value='<%# Eval("Count") %>' /></ItemTemplate></asp:TemplateField><asp:TemplateField><ItemTemplate><asp:ImageButton ID="btnImagExcel" runat="server" CommandArgument='<%# Eval("ReportName","{0}").Replace(" Process","ProcessedData") %>' OnClick="ImgAbsentExcel_Click" /></ItemTemplate></asp:TemplateField><asp:TemplateField><ItemTemplate><asp:ImageButton ID="btnimgPDF" runat="server" CommandArgument='<%# Eval("ReportName","{0}").Replace(" Process","ProcessedData") %>' OnClick="ImgAbsentPDF_Click" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
    <dxc:WebChartControl ID="devChartException" runat="server" OnCustomDrawSeriesPoint="devchartException_CustomDrawSeriesPoint" />
    <div id="tab8" runat="server"></div>
    <asp:Label ID="lblCountLateEntry" runat="server" />
    <asp:Label ID="lblLateEntry" runat="server" />
    <a id="A7" runat="server" onserverclick="Late_Click"></a>
    <asp:ImageButton ID="ImgLateExcel" runat="server" CommandArgument="LateEntry" OnClick="ImgAbsentExcel_Click" />
    <asp:ImageButton ID="ImgLatePDF" runat="server" CommandArgument="LateEntry" OnClick="ImgAbsentPDF_Click" />
    <div id="ThirdboardLate" runat="server"></div>
    <asp:Label ID="lblCountEarlyExit" runat="server" />
    <asp:Label ID="lblEarlyExit" runat="server" />
    <a id="A8" runat="server" onserverclick="EarlyExit_Click"></a>
    <asp:ImageButton ID="ImgEarlyExitExcel" runat="server" CommandArgument="EarlyExit" OnClick="ImgAbsentExcel_Click" />
    <asp:ImageButton ID="ImgEarlyExitPDF" runat="server" CommandArgument="EarlyExit" OnClick="ImgAbsentPDF_Click" />
    <div id="ThirdboardEarly" runat="server"></div>
    <asp:Label ID="lblCountLessHoursWorked" runat="server" />
    <asp:Label ID="lblLessWorked" runat="server" />
    <a id="A9" runat="server" onserverclick="LessHoursWorked_Click"></a>
    <asp:ImageButton ID="ImgLessHoursWorkedExcel" runat="server" CommandArgument="LessHoursWorked" OnClick="ImgAbsentExcel_Click" />
    <asp:ImageButton ID="ImgLessHoursWorkedPDF" runat="server" CommandArgument="LessHoursWorked" OnClick="ImgAbsentPDF_Click" />
    <div id="ThirdboardLess" runat="server"></div>
    <asp:Label ID="lblCountOverTime" runat="server" />
    <asp:Label ID="lblAppOverTime" runat="server" />
    <a id="A10" runat="server" onserverclick="OverTime_Click"></a>
    <asp:ImageButton ID="ImgOverTimeExcel" runat="server" CommandArgument="OverTime" OnClick="ImgAbsentExcel_Click" />
    <asp:ImageButton ID="ImgOverTimePDF" runat="server" CommandArgument="OverTime" OnClick="ImgAbsentPDF_Click" />
    <div id="ThirdboardOverTime" runat="server"></div>
    <asp:Label ID="lblCountDiscrepancy" runat="server" />
    <asp:Label ID="lblDiscrepancy" runat="server" />
    <a id="A11" runat="server" onserverclick="Discrepancy_Click"></a>
    <asp:ImageButton ID="ImgDiscrepancyExcel" runat="server" CommandArgument="Discrepancy" OnClick="ImgAbsentExcel_Click" />
    <asp:ImageButton ID="ImgDiscrepancyPDF" runat="server" CommandArgument="Discrepancy" OnClick="ImgAbsentPDF_Click" />
    <div id="ThirdboardDiscrepancy" runat="server"></div>
    <asp:Label ID="lblCountNoProcessRecord" runat="server" />
    <asp:Label ID="lblNonProcess" runat="server" />
    <a id="A12" runat="server" onserverclick="NonProcessRecord_Click"></a>
    <asp:ImageButton ID="ImgNonProcessedRecordExcel" runat="server" CommandArgument="NonProcessedData" OnClick="ImgAbsentExcel_Click" />
    <asp:ImageButton ID="ImgNonProcessedRecordPDF" runat="server" CommandArgument="NonProcessedData" OnClick="ImgAbsentPDF_Click" />
    <div id="ThirdboardNonProcessed" runat="server"></div>
    <div id="tab7" runat="server"></div>
    <div id="ExceptionData" runat="server"></div>
  </div>
  <div id="trLanding" runat="server">
    <asp:Label ID="lblDemo" runat="server" />
    <asp:HiddenField ID="hfLogout" runat="server" />
  </div>
</asp:Content>
