/*
 * Checks email schedules: the period a preview covers for monthly and weekly schedules, and the
 * detailed attendance a viewer opens from a schedule. Clear runs before and after each test and
 * removes every K02t row: login, schedules with their children, processed data, employee and
 * shift. Schedule chooses the employee on a report page opened for email, takes the filters its
 * Save writes into script, and saves a schedule with them. The tests add one late day with LateOn
 * and look for it in the previewed or viewed report.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>A monthly schedule's preview over the previous month's chosen days, a weekly one's over last week's; the viewer's detailed attendance by schedule.</summary>
public class MonthlyEmailScheduleTests : IDisposable
{
    /// <summary>
    /// Prefix of every name and code Clear deletes by.
    /// </summary>
    const string Tag = "K02t";
    /// <summary>
    /// One unique value serves as shift name, employee code and name, and card number.
    /// </summary>
    readonly string code = Tag + Guid.NewGuid().ToString("N").Substring(0, 6);
    readonly int shift;

    public MonthlyEmailScheduleTests()
    {
        Clear();
        // A plain insert that relies on Clear having removed any earlier k02t login.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('k02t', @P, 1, 1)", ("@P", Index.PasswordHash("k02t")));
        shift = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime, Shift_TotalWorkingHours) values(@C, 'K02', '09:00', '17:00', '08:00'); select last_insert_id()", ("@C", code)));
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, SwipeCardNo, Is_Active) values(@C, @C, @C, 1)", ("@C", code));
    }

    public void Dispose() => Clear();

    /// <summary>
    /// Removes schedule mail ids, templates and filters before their schedules.
    /// </summary>
    static void Clear() =>
        Db.Scalar("delete from TA_Tbl_Login where Login_Name='k02t'; " +
            "delete m from TA_Tbl_EmailScheduleMailIds m join TA_Tbl_EmailSchedule s on s.ScheduleId=m.ScheduleId where s.ScheduleName like 'K02t%'; " +
            "delete t from TA_Tbl_EmailScheduleTemplate t join TA_Tbl_EmailSchedule s on s.ScheduleId=t.ScheduleId where s.ScheduleName like 'K02t%'; " +
            "delete f from TA_Tbl_EmailScheduleFilters f join TA_Tbl_EmailSchedule s on s.ScheduleId=f.ScheduleId where s.ScheduleName like 'K02t%'; " +
            "delete from TA_Tbl_EmailSchedule where ScheduleName like 'K02t%'; delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'K02t%'; " +
            "delete from TA_Tbl_Employee where Employee_Code_Id like 'K02t%'; delete from TA_Tbl_Shift where Shift_Name like 'K02t%'");

    /// <summary>A late day of the employee: in at 09:30 on the 09:00 shift.</summary>
    void LateOn(DateTime day) =>
        Db.Scalar("insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, Shift_Id, InTime, OutTime, HrsWork, LateIn, EarlyOut, HrsLess, LeaveType) values(@C, @D, @S, '09:30', '17:00', '07:30', '00:30:00', '0', '0', 'P')",
            ("@C", code), ("@D", day.ToString("dd/MM/yyyy")), ("@S", shift));

    /// <summary>Chooses the employee on the report page opened by the schedule page, then saves a schedule of the report (menu row) with the
    /// filters its Save hands back, and the page's other fields; the schedule's id.</summary>
    int Schedule(SiteClient web, string page, string employeeBox, int report, params string[] more)
    {
        web.Get("Reports/" + page + "?Source=Email");
        // The report page's own Save posts the chosen employee; its reply carries the filters in
        // script.
        web.PostBack(fields: Fields(web, employeeBox, code), eventTarget: "ctl00$BodyContentPHRpt$btnSave");
        // Reads the value a script assigns to the element ctl00_BodyContentPH_ + box, with escapes
        // undone.
        Func<string, string> handed = box => Regex.Unescape(Regex.Match(web.Html, "'ctl00_BodyContentPH_" + box + "'\\)\\.value='([^']*)'").Groups[1].Value);
        // The random suffix lets the lookup by name below find just this schedule.
        string filters = handed("hdnFilters"), type = handed("hdnReportType"), name = Tag + " " + Guid.NewGuid().ToString("N").Substring(0, 6);
        Assert.Contains(code, filters);
        web.Get("Masters/TA_UI_EmailSchedule.aspx");
        var fields = Fields(web, "txtScheduleName", name, "ddlReportName", report.ToString(), "txtTimeToSend", "08:30:00", "txtApprovalTO", "boss@example.com",
            "txtApprovalCC", "", "txtSubject", "Report", "editor", "Please find the report.", "hdnFilters", filters, "hdnReportType", type, "hdnCompanyId", "0");
        // Extra fields, such as frequency, override the defaults above.
        foreach (var f in Fields(web, more)) fields[f.Key] = f.Value;
        web.PostBack(fields: fields, eventTarget: "ctl00$BodyContentPH$btnSave");
        return Convert.ToInt32(Db.Scalar("select ScheduleId from TA_Tbl_EmailSchedule where ScheduleName=@N", ("@N", name)));
    }

    /// <summary>Saves a late entry schedule of the employee with the given frequency fields, as k02t, and previews it from the schedule list;
    /// the report that the preview opens.</summary>
    string PreviewedLateEntries(params string[] frequency)
    {
        using (var web = new SiteClient())
        {
            web.Login("k02t", "k02t");
            // Report 37 is saved with the late instance page's employee box.
            int id = Schedule(web, "TA_UI_Report_LateInstance.aspx", "txtEmployeeId", 37, frequency);
            web.Get("Masters/TA_UI_EmailScheduleList.aspx");
            // Cuts the page from this schedule's link onward, so the first preview link matched
            // below is the one in this schedule's row.
            string row = web.Html.Substring(web.Html.IndexOf("ScheduleId=" + id + "'"));
            web.PostBack(eventTarget: Regex.Match(row, "__doPostBack\\((?:'|&#39;)([^'&]*lbPreview)").Groups[1].Value);
            // Without a match, file is empty and the assertion fails.
            string file = Regex.Match(web.Html, "window.open\\('([^']*EmailReports/Report_Late_Entry\\.pdf)'").Groups[1].Value;
            Assert.NotEqual("", file);
            return web.Fetch(file);
        }
    }

    [Fact]
    public void AMonthlySchedulesPreviewCoversThePreviousMonthsChosenDays()
    {
        // The previous month, whose 10th to 30th the schedule covers.
        DateTime month = DateTime.Today.AddMonths(-1);
        // The 15th falls inside the 10th to 30th.
        LateOn(new DateTime(month.Year, month.Month, 15));
        string report = PreviewedLateEntries("Frequency", "rbMonthly", "ddlDateFrom", "10", "ddlDateTo", "30");
        Assert.Contains(code, report);
        Assert.Contains(new DateTime(month.Year, month.Month, 10).ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture), report);
        // The period ends on the 30th (a February's last day in a February).
        Assert.Contains(new DateTime(month.Year, month.Month, Math.Min(30, DateTime.DaysInMonth(month.Year, month.Month))).ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture), report);
    }

    [Fact]
    public void AWeeklySchedulesPreviewFromSundayToSaturdayStartsOnLastWeeksSunday()
    {
        // The Sunday that ends last week, a week taken from Monday.
        DateTime sunday = DateTime.Today.AddDays(-1 - ((int)DateTime.Today.DayOfWeek + 6) % 7);
        // Days since Monday are (DayOfWeek + 6) % 7; one more step back gives the Sunday before
        // this week's Monday. On a Wednesday (3) that is 2 + 1 = 3 days back, on a Monday 1 day
        // back, and on a Sunday 7.
        LateOn(sunday);
        // Days 1 to 7, the Sunday to Saturday of the test name.
        string report = PreviewedLateEntries("Frequency", "rbWeekly", "ddlDayFrom", "1", "ddlDayTo", "7");
        Assert.Contains(code, report);
        Assert.Contains(sunday.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture), report);
    }

    [Fact]
    public void TheViewerOpensADetailedAttendanceScheduleWithTheEmployeesDay()
    {
        LateOn(DateTime.Today);
        using (var web = new SiteClient())
        {
            web.Login("k02t", "k02t");
            // Report 30 is saved with the detailed attendance page's employee box.
            int id = Schedule(web, "TA_UI_Report_DetailAttendance.aspx", "txtEmpId", 30);
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            // The viewer takes the schedule id and both dates encrypted and then URL-escaped; both
            // dates are today.
            web.Get("Reports/TA_UI_Report_ReportViewer.aspx?ScheduleId=" + Uri.EscapeDataString(Encryption.Encrypt(id.ToString(), "")) +
                "&FromDate=" + Uri.EscapeDataString(Encryption.Encrypt(today, "")) + "&ToDate=" + Uri.EscapeDataString(Encryption.Encrypt(today, "")));
            Assert.Contains(code, web.Html);
            // HrsWork 07:30 appears as decimal hours: 7 hours and 30 minutes is 7.50.
            Assert.Contains("<td>7.50</td>", web.Html);
        }
    }
}
