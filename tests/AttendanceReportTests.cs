/*
 * Drives the attendance report pages through the running site and checks the business methods of
 * GetReports directly. Each test seeds its own rows with Db.Scalar: an admin login, and employees
 * with raw punches in March 2001. A logged-in SiteClient then types the filters, clicks View,
 * follows the report URL that the page's script opens, and looks for the employee's row in the
 * rendered report. The constructor and Dispose both run Clean, so a test starts and ends with no
 * row whose code carries the tag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The attendance report pages through the running site (filters typed in, the report they open), then the rules of their business methods.</summary>
public class AttendanceReportTests : IDisposable
{
    // Employees and cards start with the tag; their punches are in March 2001 (the raw data trigger keeps each day's first in and last out).
    const string Tag = "G42t";
    /// <summary>
    /// Prefix of the posted names of the report pages' controls; each form field below is P plus a
    /// control ID, as in P + "btn_View".
    /// </summary>
    const string P = "ctl00$BodyContentPHRpt$";
    /// <summary>
    /// Used by the tests that call the report methods without the site; MinWorkMinutes is static
    /// and is called on the type instead.
    /// </summary>
    readonly GetReports reports = new GetReports();

    public AttendanceReportTests()
    {
        // The hash comes from Index.PasswordHash, so that LoggedIn's password "admin" matches it.
        // Insert ignore keeps a row left over from an earlier run from failing the set-up.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g42admin', @Pw, 1, 1)", ("@Pw", Index.PasswordHash("admin")));
        // Removes rows that a run which never reached Dispose left behind.
        Clean();
    }

    public void Dispose()
    {
        Clean();
        Db.Scalar("delete from TA_Tbl_Login where Login_Name='g42admin'");
    }

    /// <summary>
    /// All three statements run in one call. The 'G42t%' literal must stay equal to Tag. Raw data
    /// is matched on the card, which Employee sets to the code.
    /// </summary>
    static void Clean() => Db.Scalar("delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'G42t%'; delete from TA_Tbl_RawData where SwipeCardNo like 'G42t%'; " +
        "delete from TA_Tbl_Employee where Employee_Code_Id like 'G42t%'");

    /// <summary>
    /// The Guid's "N" form is 32 hex digits with no hyphens, so a code is the 4-character tag plus
    /// 8 of them, for 12 characters.
    /// </summary>
    static string NewCode() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>An employee whose code, name and card are the code, with punches ("yyyy-MM-dd HH:mm" each).</summary>
    static string Employee(params string[] punches)
    {
        string code = NewCode();
        // The code fills three columns: Employee_Code_Id, Employee_Name and SwipeCardNo. A report
        // row can therefore be found by the code whichever of them it shows.
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Gender, Is_Active, SwipeCardNo) values(@C, @C, 0, 'Male', 1, @C)", ("@C", code));
        // Every punch goes in as an 'IN' on terminal 0. The TA_Tbl_ProcessedData rows that later
        // tests read or update are not inserted here; they come from the trigger named above.
        foreach (string p in punches)
            Db.Scalar("insert into TA_Tbl_RawData(Terminal_Id, SwipeCardNo, PunchTime, PunchValue) values(0, @C, @T, 'IN')", ("@C", code), ("@T", p));
        return code;
    }

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g42admin", "admin");
        return web;
    }

    /// <summary>Opens the report page, types the employee and the period, clicks View and opens the report the page's script opens.</summary>
    static string View(SiteClient web, string page, string employeeField, string code, Dictionary<string, string> more = null, string from = "01-Mar-2001")
    {
        web.Get("Reports/" + page);
        // Dates are typed as dd-MMM-yyyy. The period always ends on 31 March; the start can be
        // moved with from.
        var fields = new Dictionary<string, string> { [P + employeeField] = code, [P + "txtFromDate"] = from, [P + "txtToDate"] = "31-Mar-2001" };
        // Extra fields are added after the defaults, so they can also replace them.
        if (more != null) foreach (var f in more) fields[f.Key] = f.Value;
        web.PostBack(null, fields, P + "btn_View");
        // The report is not in the answer to View. It is in the URL of the window.open call that
        // the page's script writes.
        string url = Regex.Match(web.Html, "window\\.open\\('(TA_UI_Report_ReportViewer\\.aspx\\?[^']*)'").Groups[1].Value;
        // When no URL is found, the page's alert text goes into the failure message to say why.
        Assert.True(url != "", "no report opened: " + Regex.Match(web.Html, "alert\\([^)]*\\)").Value);
        // Regex.Unescape undoes the backslash escapes that the script's string may hold, before
        // the URL is requested.
        url = Regex.Unescape(url);
        // Checks that the typed employee reached the viewer's query string.
        Assert.Contains(code, url);
        web.Get("Reports/" + url);
        return web.Html;
    }

    /// <summary>
    /// The tempered pattern stops a match from running past the next &lt;tr&gt;, so each match is
    /// one row; Singleline lets it cross line breaks. The first row holding the text is returned,
    /// or "" so that the caller's Assert.Contains fails instead of getting null.
    /// </summary>
    static string Row(string html, string text) => Regex.Matches(html, "<tr>(?:(?!<tr>).)*?</tr>", RegexOptions.Singleline).Cast<Match>().Select(m => m.Value).FirstOrDefault(r => r.Contains(text)) ?? "";

    [Fact]
    public void RawDataReport_ShowsThePunchesOfTheEmployeeTyped()
    {
        // The raw data report shows each punch with seconds, so 08:59 appears as 08:59:00.
        string code = Employee("2001-03-05 08:59", "2001-03-05 17:31");
        using (var web = LoggedIn())
            Assert.Contains("08:59:00", Row(View(web, "TA_UI_Report_RawData.aspx", "txtEmployeeId", code), code));
    }

    [Fact]
    public void RawDataReport_OpenedByTheMailScheduleHandsItsFiltersBack()
    {
        // No employee row is needed: the page only hands its filters back.
        string code = NewCode();
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_RawData.aspx?Source=Email");
            Assert.DoesNotContain("TA_uc_MainMenu1", web.Html);
            // On a save, the page writes script that sets the mail schedule page's hidden filter
            // field. The dates left blank come back as the Duration_From and Duration_To
            // placeholders.
            web.PostBack(null, new Dictionary<string, string> { [P + "txtEmployeeId"] = code }, P + "btnSave");
            Assert.Contains("getElementById('ctl00_BodyContentPH_hdnFilters').value='@FromDate= Duration_From ,@ToDate= Duration_To ,@EmployeeId=" + code + ",", web.Html);
        }
    }

    [Fact]
    public void RawDataReport_ShowsThePunchesOfANameWithASpaceBeforeHexLetters()
    {
        string code = Employee("2001-03-05 08:58", "2001-03-05 17:32");
        // The employee ID is left empty, and the employee is found by the name alone, which is the
        // code followed by " Bee".
        Db.Scalar("update TA_Tbl_Employee set Employee_Name=concat(Employee_Code_Id, ' Bee') where Employee_Code_Id=@C", ("@C", code));
        using (var web = LoggedIn())
            Assert.Contains("08:58:00", Row(View(web, "TA_UI_Report_RawData.aspx", "txtEmployeeId", "", new Dictionary<string, string> { [P + "txtEmployeeName"] = code + " Bee" }), code));
    }

    [Fact]
    public void RawDataReport_DetailedPunchesChosenOpenTheDetailedReport()
    {
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_RawData.aspx");
            // The value of the "Detailed Raw Punches" choice is read from the rendered radio list
            // rather than assumed.
            string detailed = Regex.Match(web.Html, "value=\"(\\d)\"[^>]*/><label[^>]*>Detailed Raw Punches<").Groups[1].Value;
            web.PostBack(null, new Dictionary<string, string> { [P + "rblReportType"] = detailed, [P + "txtFromDate"] = "01-Mar-2001", [P + "txtToDate"] = "31-Mar-2001" }, P + "btn_View");
            Assert.Contains("window.open('TA_UI_Report_ReportViewer.aspx?ReportName=RawData&", web.Html);
        }
    }

    [Fact]
    public void RawDataReport_ForAMailScheduleReopensWithTheReportTypeAndGenderItSaved()
    {
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_RawData.aspx?Source=Email");
            string detailed = Regex.Match(web.Html, "value=\"(\\d)\"[^>]*/><label[^>]*>Detailed Raw Punches<").Groups[1].Value;
            web.PostBack(null, new Dictionary<string, string> { [P + "rblReportType"] = detailed, [P + "ddlGender"] = "Female" }, P + "btnSave");
            // The mail schedule page reads a saved report type 0 as the detailed punches.
            Assert.Contains("getElementById('ctl00_BodyContentPH_hdnReportType').value='0'", web.Html);
            // Opening the page again from the mail schedule must show the saved report type and
            // gender as chosen.
            web.Get("Reports/TA_UI_Report_RawData.aspx?Source=Email");
            Assert.Matches("checked=\"checked\"[^>]*/><label[^>]*>Detailed Raw Punches<", web.Html);
            Assert.Equal("Female", SiteClient.FormValues(web.Html)[P + "ddlGender"]);
        }
    }

    [Fact]
    public void MonthlyAttendance_ShowsTheDayPresent()
    {
        string code = Employee("2001-03-06 09:00", "2001-03-06 17:00");
        using (var web = LoggedIn())
        {
            string row = Row(View(web, "TA_UI_Report_MonthlyAttendance.aspx", "txtEmployeeId", code), code);
            Assert.Contains("09:00", row);
            // ">P<" is a cell holding only the present status.
            Assert.Contains(">P<", row);
        }
    }

    [Fact]
    public void DetailedAttendance_ShowsTheHoursOfTheDayUnderItsDate()
    {
        string code = Employee("2001-03-07 08:30", "2001-03-07 17:15");
        using (var web = LoggedIn())
        {
            string html = View(web, "TA_UI_Report_DetailAttendance.aspx", "txtEmpId", code), row = Row(html, code);
            // 08:30 to 17:15 is 8 h 45 min, which is 8.75 hours. On failure the page's body is
            // shown.
            Assert.True(row.Contains("<td>8.75</td>"), html.Substring(Math.Max(0, html.IndexOf("<body"))));
            Assert.Contains("<td>07-Mar-2001</td>", html);
        }
    }

    [Fact]
    public void EmployeeInOut_ShowsTheDaysInAndOut()
    {
        string code = Employee("2001-03-08 07:45", "2001-03-08 16:10");
        using (var web = LoggedIn())
        {
            // Chooses the report type whose value is "1".
            string html = View(web, "TA_UI_Report_EmployeeInOut.aspx", "txtEmployeeId", code, more: new Dictionary<string, string> { [P + "rbReportType"] = "1" });
            Assert.Contains("16:10", html);
        }
    }

    [Fact]
    public void WorkedDays_ShowsTheDaysWorked()
    {
        string code = Employee("2001-03-09 09:00", "2001-03-09 18:00", "2001-03-12 09:00", "2001-03-12 13:00");
        using (var web = LoggedIn())
            {
            // The worked days report starts on a Monday (5 March 2001).
            string row = Row(View(web, "TA_UI_Report_WorkedDays.aspx", "txtEmployeeId", code, from: "05-Mar-2001"), code);
            // The 12th is the last day with punches, and its last out is 13:00. 2 is the count of
            // days with punches: 9 h on the 9th and 4 h on the 12th.
            Assert.Contains("13:00", row);
            Assert.Contains(">2<", row);
        }
    }

    [Fact]
    public void InOutGrid_ListsTheDaysOfTheEmployee_AndItsViewOpensTheReport()
    {
        string code = Employee("2001-03-13 08:05", "2001-03-13 17:55");
        using (var web = LoggedIn())
        {
            // This page takes its filters from the query string, with dates as yyyy-MM-dd.
            web.Get("Reports/TA_UI_Report_InOut_Grid.aspx?ParentLevelId=0&Designation=0&Gender=Both&dtFrom=2001-03-01&dtTo=2001-03-31&empid=" + code);
            string row = Row(web.Html, code);
            Assert.Contains("13-Mar-2001", row);
            Assert.Contains("17:55", row);
            web.PostBack(null, null, P + "btn_View");
            Assert.Contains("ReportName=InOutReport", web.Html);
            // The employee has no punches in April, so the grid shows its empty message.
            web.Get("Reports/TA_UI_Report_InOut_Grid.aspx?ParentLevelId=0&dtFrom=2001-04-01&dtTo=2001-04-30&empid=" + code);
            Assert.Contains("No records found", web.Html);
        }
    }

    [Fact]
    public void ADayBelowTheMinimumWorkHours_IsAbsent_AndALeaveDayKeepsItsCode()
    {
        string code = Employee("2001-03-14 09:00", "2001-03-14 13:30", "2001-03-15 09:00", "2001-03-15 18:00");
        // A leave row goes straight into the processed data, with its date written as dd/MM/yyyy.
        Db.Scalar("insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, LeaveType) values(@C, '16/03/2001', 'CL')", ("@C", code));
        Func<string, string[]> status = min => reports.SelectMonthlyAttendanceReport(min, "2001-03-01", "2001-03-31", "", "", code, 0, 0, "", "", "", 0, 0, "Both", 0, 0, 0, 0)
            .Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["Status"]).ToArray();
        // The 14th has 09:00 to 13:30, which is 270 minutes. With no minimum, both worked days are
        // P and the leave day keeps CL.
        Assert.Equal(new[] { "P", "P", "CL" }, status(""));
        // "8" means 480 minutes, so the 14th's 270 fall short and it becomes A.
        Assert.Equal(new[] { "A", "P", "CL" }, status("8"));
        // "4:30" is exactly 270 minutes, so a day that equals the minimum is still P.
        Assert.Equal(new[] { "P", "P", "CL" }, status("4:30"));
        var totals = reports.SelectMonthlyAttendanceDetailReport("8", "2001-03-01", "2001-03-31", "", "", code, 0, 0, "", "", "", 0, 0, "Both", 0, 0, 0).Tables[0].Rows[0];
        // With the 8-hour minimum: 1 present, 1 absent and 1 leave day. Worked days counts both
        // days with punches, the absent one included. Total hours are 4:30 + 9:00 = 13:30.
        Assert.Equal(new object[] { 1, 1, 1, 2, "13:30" }, new[] { "PresentDays", "AbsentDays", "LeaveDays", "WorkedDays", "TotalHours" }.Select(c => c == "TotalHours" ? totals[c] : (object)Convert.ToInt32(totals[c])).ToArray());
    }

    [Fact]
    public void MinimumWorkHours_AreReadAsHoursOrHoursAndMinutes()
    {
        // 8 hours is 480 minutes. 7.5 hours and " 7:30 " (trimmed) are both 450. Minutes over 59,
        // words and null all give 0, which is the same as no minimum.
        Assert.Equal(480, GetReports.MinWorkMinutes("8"));
        Assert.Equal(450, GetReports.MinWorkMinutes("7.5"));
        Assert.Equal(450, GetReports.MinWorkMinutes(" 7:30 "));
        Assert.Equal(0, GetReports.MinWorkMinutes("7:75"));
        Assert.Equal(0, GetReports.MinWorkMinutes("eight"));
        Assert.Equal(0, GetReports.MinWorkMinutes(null));
    }

    [Fact]
    public void ReportDays_KeepToThePeriodAndTheShift_AndNoDateGivesNoRows()
    {
        string code = Employee("2001-03-20 09:00", "2001-03-21 09:00");
        // Only the 21st is moved to shift 7; the 20th keeps the shift the trigger gave it.
        Db.Scalar("update TA_Tbl_ProcessedData set Shift_Id=7 where Employee_Code_Id=@C and `Date`='21/03/2001'", ("@C", code));
        Func<string, string, int, int> days = (from, to, shift) => reports.EmployeeInOutDetails(code, from, to, "", shift, 0, 0, "", "", "", 0, 0, "Both", 0).Tables[0].Rows.Count;
        // Shift 0 puts no limit on the shift, so both days count.
        Assert.Equal(2, days("01-Mar-2001", "31-Mar-2001", 0));
        Assert.Equal(1, days("21-Mar-2001", "31-Mar-2001", 0));
        // With no end date, only the start day, the 20th, is returned.
        Assert.Equal(1, days("20-Mar-2001", "", 0));
        Assert.Equal(1, days("01-Mar-2001", "31-Mar-2001", 7));
        // With neither date given, no rows are returned.
        Assert.Equal(0, days("", "", 0));
    }

    [Fact]
    public void AMailSchedulesFilters_AreReadBackUnderThePagesNames()
    {
        // The ScheduleId is the highest one plus 1000, so it does not clash with existing
        // schedules, and the second statement reads it back. The filters use the mail page's
        // @Name=value form, with company 9.
        int id = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_EmailScheduleFilters(ScheduleId, Filters, ReportType, CompanyId) select ifnull(max(ScheduleId),0)+1000, " +
            "'@EmployeeName=Ann,@EmployeeId=G42tX,@employeeCategory=2,@employeeType=3,@DesignationID=4,@Gender=Female,@EmpSwipeCard=77', '1', 9 from TA_Tbl_EmailScheduleFilters; " +
            "select max(ScheduleId) from TA_Tbl_EmailScheduleFilters"));
        try
        {
            var ds = reports.GetEmailSchedulerFilterDetails(id);
            var row = ds.Tables[0].Rows[0];
            // @EmployeeId comes back twice, as EmployeeID and as empid, and the company comes back
            // as ParentID.
            Assert.Equal(new[] { "Ann", "G42tX", "G42tX", "2", "3", "4", "Female", "77", "9" },
                new[] { "EmployeeName", "EmployeeID", "empid", "EmployeeCategory", "EmployeeType", "DesignationID", "Gender", "EmpSwipeCard", "ParentID" }.Select(c => (string)row[c]).ToArray());
            Assert.Equal("1", ds.Tables[1].Rows[0]["ReportType"]);
            // An ID that has no schedule gives an empty first table, not an error.
            Assert.Empty(reports.GetEmailSchedulerFilterDetails(-1).Tables[0].Rows.Cast<DataRow>());
        }
        finally { Db.Scalar("delete from TA_Tbl_EmailScheduleFilters where ScheduleId=@Id", ("@Id", id)); }
    }
}
