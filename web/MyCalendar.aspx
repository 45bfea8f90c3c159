<%@ Page Language="C#" AutoEventWireup="true" Inherits="MyCalendar" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="js/MyCalendar.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <ul><li id="liUserMycalendar" runat="server" ClientIDMode="Static"><asp:Label ID="lblIndividual" runat="server" /></li><li id="liTeamcalendar" runat="server" ClientIDMode="Static" Visible="false"><asp:Label ID="lblTeam" runat="server" /> <asp:Label ID="lbl_TotEmployee" runat="server" ClientIDMode="Static" /></li></ul>
  <div id="tab1" runat="server" ClientIDMode="Static">
    <p><asp:Label ID="lblPresent" runat="server" /> <asp:Label ID="lblLeave" runat="server" /> <asp:Label ID="lblHoliday" runat="server" /> <asp:Label ID="lblWeeklyOff" runat="server" /> <asp:Label ID="lblAbsent" runat="server" /> <asp:Label ID="lblcombination" runat="server" /> <asp:Label ID="lblEHlegend" runat="server" /> <asp:Label ID="lblHw" runat="server" /> <asp:Label ID="lblEHrs" runat="server" /></p>
    <div id="divCalendar"></div><div id="divMyEvents"></div>
    <p><asp:Label ID="lbl_ShiftDate" runat="server" Text="Date" /> <asp:Label ID="txt_ShiftDate" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_ShiftDetails" runat="server" Text="Shift" /> <asp:Label ID="txt_ShiftDetails" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_ShiftDefineHrs" runat="server" Text="Shift hours" /> <asp:Label ID="lbl_ShiftDefineHours" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_FirstIntime" runat="server" Text="First in" /> <asp:Label ID="txt_FirstIntime" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_LastOuttime" runat="server" Text="Last out" /> <asp:Label ID="txt_LastOuttime" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_WorkHours" runat="server" Text="Hours worked" /> <asp:Label ID="txt_WorkHours" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_LateHours" runat="server" Text="Late in" /> <asp:Label ID="txt_LateHours" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_EarlyExitHours" runat="server" Text="Early out" /> <asp:Label ID="txt_EarlyExitHours" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_Lunchhours" runat="server" Text="Lunch" /> <asp:Label ID="txt_Lunchhours" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_BrackHrs" runat="server" Text="Break" /> <asp:Label ID="txt_BrackHrs" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_Attendancedetails" runat="server" Text="Attendance" /> <asp:Label ID="txt_Attendancedetails" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_Month" runat="server" Text="Month" /> <asp:Label ID="txt_MonthName" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_Present" runat="server" Text="Present" /> <asp:Label ID="txt_Present" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_AbsentDays" runat="server" Text="Absent" /> <asp:Label ID="txt_AbsentDays" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lblLeaveDays" runat="server" Text="Leave" /> <asp:Label ID="txt_LeaveDays" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_Holidays" runat="server" Text="Holidays" /> <asp:Label ID="txt_Holidays" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_WeeklyOffDays" runat="server" Text="Weekly off" /> <asp:Label ID="txt_WeeklyOffDays" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_MonthDaysCount" runat="server" Text="Days" /> <asp:Label ID="lblTotaldays" runat="server" ClientIDMode="Static" /></p>
    <asp:HiddenField ID="lbldate" runat="server" ClientIDMode="Static" />
    <asp:RadioButton ID="rbtLeaveApplication" runat="server" Text="Leave" GroupName="Apply" /><asp:RadioButton ID="rbtPermissionApplication" runat="server" Text="Permission" GroupName="Apply" /><asp:RadioButton ID="rbtOnduty" runat="server" Text="On duty" GroupName="Apply" />
    <asp:Button ID="btnApply" runat="server" Text="Apply" OnClick="btnApply_Click" />
  </div>
  <div id="tab2" runat="server" ClientIDMode="Static">
    <div id="divTeam"></div>
    <p><asp:Label ID="lbl_PresentEmployee" runat="server" Text="Present" /> <asp:Label ID="txt_PresentEmployee" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_AbsentEmployee" runat="server" Text="Absent" /> <asp:Label ID="txt_AbsentEmployee" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_LeaveEmployee" runat="server" Text="On leave" /> <asp:Label ID="txt_LeaveEmployee" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_Punctuality" runat="server" Text="Punctual" /> <asp:Label ID="txt_Punctuality" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_LateEntry" runat="server" Text="Late" /> <asp:Label ID="txt_LateEntry" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_TotalPresent" runat="server" Text="Total present" /> <asp:Label ID="txt_TotalPresent" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_TotalAbsent" runat="server" Text="Total absent" /> <asp:Label ID="txt_TotalAbsent" runat="server" ClientIDMode="Static" /></p>
    <p><asp:Label ID="lbl_TotalLeave" runat="server" Text="Total leave" /> <asp:Label ID="txt_TotalLeave" runat="server" ClientIDMode="Static" /></p>
  </div>
</asp:Content>
