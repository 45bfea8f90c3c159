/*
 * Builds daily email schedules for two reports, then checks them from the schedule list and the
 * report viewer. For each schedule, an employee is chosen on the report page opened with
 * Source=Email, and the filters and report type that page hands back in script are saved on the
 * schedule page. The late-entry schedule's preview PDF and the viewer's rendering of the monthly
 * attendance schedule must both contain the seeded employee. The constructor seeds a login, a
 * shift, the employee and today's processed attendance so the period has data; Clear removes it
 * all by prefix.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>A schedule of a report whose filters are chosen on the report's own page, previewed from the schedule list and opened in the viewer.</summary>
public class ReportPageEmailScheduleTests : IDisposable
{
    const string Tag = "J02t";
    /// <summary>
    /// Per-instance code used as employee code, card number and shift name, so each test instance
    /// has its own data.
    /// </summary>
    readonly string code = Tag + Guid.NewGuid().ToString("N").Substring(0, 6);

    public ReportPageEmailScheduleTests()
    {
        // Clearing first removes rows that an interrupted run left behind.
        Clear();
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('j02t', @P, 1, 1)", ("@P", Index.PasswordHash("j02t")));
        // Today (the daily schedule's period): in at 09:30 on a 09:00 shift.
        int shift = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime, Shift_TotalWorkingHours) values(@C, 'J02', '09:00', '17:00', '08:00'); select last_insert_id()", ("@C", code)));
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, SwipeCardNo, Is_Active) values(@C, @C, @C, 1)", ("@C", code));
        // The date is stored as day/month/four-digit-year text; LateIn 00:30:00 is the 09:30
        // arrival less the 09:00 shift start.
        Db.Scalar("insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, Shift_Id, InTime, OutTime, HrsWork, LateIn, EarlyOut, HrsLess, LeaveType) values(@C, @D, @S, '09:30', '17:00', '07:30', '00:30:00', '0', '0', 'P')",
            ("@C", code), ("@D", DateTime.Today.ToString("dd/MM/yyyy")), ("@S", shift));
    }

    public void Dispose() => Clear();

    /// <summary>
    /// Mail ids, templates and filters are deleted through a join to their schedule before the
    /// schedule rows themselves, then the processed data, employee and shift.
    /// </summary>
    static void Clear() =>
        Db.Scalar("delete from TA_Tbl_Login where Login_Name='j02t'; " +
            "delete m from TA_Tbl_EmailScheduleMailIds m join TA_Tbl_EmailSchedule s on s.ScheduleId=m.ScheduleId where s.ScheduleName like 'J02t%'; " +
            "delete t from TA_Tbl_EmailScheduleTemplate t join TA_Tbl_EmailSchedule s on s.ScheduleId=t.ScheduleId where s.ScheduleName like 'J02t%'; " +
            "delete f from TA_Tbl_EmailScheduleFilters f join TA_Tbl_EmailSchedule s on s.ScheduleId=f.ScheduleId where s.ScheduleName like 'J02t%'; " +
            "delete from TA_Tbl_EmailSchedule where ScheduleName like 'J02t%'; delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'J02t%'; " +
            "delete from TA_Tbl_Employee where Employee_Code_Id like 'J02t%'; delete from TA_Tbl_Shift where Shift_Name like 'J02t%'");

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("j02t", "j02t");
        return web;
    }

    /// <summary>Chooses the employee on the report page opened by the schedule page (its Save hands the filters back), then saves a daily
    /// schedule of the report (menu row) with those filters; the schedule's id.</summary>
    int Schedule(SiteClient web, string page, int report)
    {
        web.Get("Reports/" + page + "?Source=Email");
        web.PostBack(fields: Fields(web, "txtEmployeeId", code), eventTarget: "ctl00$BodyContentPHRpt$btnSave");
        // Reads the value the response's script assigns to the schedule page's hidden field with
        // the given id, undoing backslash escapes; an empty string when no such assignment
        // appears.
        Func<string, string> handed = box => Regex.Unescape(Regex.Match(web.Html, "'ctl00_BodyContentPH_" + box + "'\\)\\.value='([^']*)'").Groups[1].Value);
        string filters = handed("hdnFilters"), type = handed("hdnReportType"), name = Tag + " " + Guid.NewGuid().ToString("N").Substring(0, 6);
        Assert.Contains(code, filters);
        web.Get("Masters/TA_UI_EmailSchedule.aspx");
        // Posts the handed filters and report type back as hidden fields, so the saved schedule
        // keeps the same employee filter.
        web.PostBack(fields: Fields(web, "txtScheduleName", name, "ddlReportName", report.ToString(), "txtTimeToSend", "08:30:00", "txtApprovalTO", "boss@example.com",
            "txtApprovalCC", "", "txtSubject", "Report", "editor", "Please find the report.", "hdnFilters", filters, "hdnReportType", type, "hdnCompanyId", "0"),
            eventTarget: "ctl00$BodyContentPH$btnSave");
        // The name is fresh per call, so looking it up by name finds only this schedule.
        return Convert.ToInt32(Db.Scalar("select ScheduleId from TA_Tbl_EmailSchedule where ScheduleName=@N", ("@N", name)));
    }

    [Fact]
    public void ThePreviewOfALateEntrySchedulesShowsTheLateEmployeeOfThePeriod()
    {
        using (var web = LoggedIn())
        {
            int id = Schedule(web, "TA_UI_Report_LateInstance.aspx", 37);
            web.Get("Masters/TA_UI_EmailScheduleList.aspx");
            // Cuts the page from this schedule's row onward, so the first lbPreview target found
            // after it belongs to this schedule.
            string row = web.Html.Substring(web.Html.IndexOf("ScheduleId=" + id + "'"));
            web.PostBack(eventTarget: Regex.Match(row, "__doPostBack\\((?:'|&#39;)([^'&]*lbPreview)").Groups[1].Value);
            // The preview is expected to open a generated PDF under EmailReports; that file is
            // then fetched and must contain the employee code.
            string file = Regex.Match(web.Html, "window.open\\('([^']*EmailReports/Report_Late_Entry\\.pdf)'").Groups[1].Value;
            Assert.NotEqual("", file);
            Assert.Contains(code, web.Fetch(file));
        }
    }

    [Fact]
    public void TheViewerOpensAMonthlyAttendanceScheduleWithTheEmployeesDaysOfThePeriod()
    {
        using (var web = LoggedIn())
        {
            int id = Schedule(web, "TA_UI_Report_MonthlyAttendance.aspx", 40);
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            // The viewer takes the schedule id and both dates encrypted and URL-escaped; both
            // dates are today, so the period covers the seeded row.
            web.Get("Reports/TA_UI_Report_ReportViewer.aspx?ScheduleId=" + Uri.EscapeDataString(Encryption.Encrypt(id.ToString(), "")) +
                "&FromDate=" + Uri.EscapeDataString(Encryption.Encrypt(today, "")) + "&ToDate=" + Uri.EscapeDataString(Encryption.Encrypt(today, "")));
            Assert.Contains(code, web.Html);
            // 09:30 is the seeded in time.
            Assert.Contains("09:30", web.Html);
        }
    }
}
