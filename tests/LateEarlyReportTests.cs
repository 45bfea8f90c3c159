/*
 * Logs in as g43admin and checks the late, early exit, less hours, total hours and deviation
 * reports in two ways. Some tests go through the running site's filter pages and viewers; others
 * call GetReports methods directly on seeded rows. Each test makes its own employee with Employee
 * and its processed days with Day, all under codes starting G43t. Clean runs both in the
 * constructor and in Dispose. Each test therefore starts without rows from an earlier or aborted
 * run, with ReportsBasedOn back to False.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Late, early, hours and deviation reports through the running site, then the rules of their business methods.</summary>
public class LateEarlyReportTests : IDisposable
{
    // Employees are coded "G43t..." (the card is the code), shifts named "G43t..."; each test first clears what earlier runs left.
    readonly GetReports reports = new GetReports();

    public LateEarlyReportTests()
    {
        // The password is stored as Index.PasswordHash("admin"), and insert ignore leaves an
        // existing g43admin row in place.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g43admin', @P, 1, 1)", ("@P", Index.PasswordHash("admin")));
        Clean();
    }

    public void Dispose()
    {
        Clean();
        Db.Scalar("delete from TA_Tbl_Login where Login_Name='g43admin'");
    }

    /// <summary>
    /// Late reasons are deleted through their join first, while their processed rows still exist,
    /// and then employees and shifts go. Resetting ReportsBasedOn undoes what
    /// ReportsGoByReporting_OnlyWhenTheSettingSaysSo sets.
    /// </summary>
    static void Clean() => Db.Scalar("delete r from TA_Tbl_LateInReason r join TA_Tbl_ProcessedData p on p.Process_Rec_ID=r.Process_Rec_ID where p.Employee_Code_Id like 'G43t%'; " +
        "delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'G43t%'; delete from TA_Tbl_Employee where Employee_Code_Id like 'G43t%'; delete from TA_Tbl_Shift where Shift_Name like 'G43t%'; " +
        "update TA_Tbl_Settings set Setting_Value='False' where Setting_Name='ReportsBasedOn'");

    /// <summary>
    /// Eight hex characters from a new Guid make each code unique, while the G43t prefix keeps it
    /// inside Clean's pattern.
    /// </summary>
    static string NewCode() => "G43t" + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>An employee (code, name and card the same) and a 09:00-17:00 shift of eight hours; the shift's id.</summary>
    static string Employee(out int shift, string reportingTo = null)
    {
        string code = NewCode();
        // The shift is named after the code, so Clean's G43t pattern removes it too.
        shift = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime, Shift_TotalWorkingHours) values(@C, 'G43', '09:00', '17:00', '08:00'); select last_insert_id()", ("@C", code)));
        // reportingTo defaults to null, so the employee reports to no one unless a caller passes a
        // value.
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, SwipeCardNo, Is_Active, Reporting_To) values(@C, @C, @C, 1, @R)", ("@C", code), ("@R", reportingTo));
        return code;
    }

    /// <summary>A processed day (date dd/MM/yyyy) of the employee's card.</summary>
    static void Day(string code, int shift, string date, string inTime, string outTime, string worked, string lateIn = "0", string earlyOut = "0", string less = "0") =>
        Db.Scalar("insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, Shift_Id, InTime, OutTime, HrsWork, LateIn, EarlyOut, HrsLess, LeaveType) values(@C, @D, @S, @I, @O, @W, @L, @E, @H, 'P')",
            ("@C", code), ("@D", date), ("@S", shift), ("@I", inTime), ("@O", outTime), ("@W", worked), ("@L", lateIn), ("@E", earlyOut), ("@H", less));

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g43admin", "admin");
        web.Get("DashBoard.aspx");
        return web;
    }

    /// <summary>
    /// Matches a name attribute that equals id or ends in $id, so controls are found with or
    /// without a container prefix. An id that is not on the page gives the empty string.
    /// </summary>
    static string Field(SiteClient web, string id) => Regex.Match(web.Html, "name=\"((?:[^\"]*\\$)?" + Regex.Escape(id) + ")\"").Groups[1].Value;

    /// <summary>The postback target of a link button.</summary>
    static string Link(SiteClient web, string id) => Regex.Match(web.Html, "(ctl00\\$[^&\"']*\\$" + Regex.Escape(id) + ")&").Groups[1].Value;

    /// <summary>Posts the filter page's employee and dates with the View link.</summary>
    static void View(SiteClient web, string page, string code, string from, string to, string idBox = "txtEmployeeId", Dictionary<string, string> more = null)
    {
        web.Get("Reports/" + page);
        var fields = new Dictionary<string, string> { [Field(web, idBox)] = code, [Field(web, "txtFromDate")] = from, [Field(web, "txtToDate")] = to };
        // Extra fields are keyed by id and turned into full names the same way. more may be null.
        foreach (var kv in more ?? new Dictionary<string, string>()) fields[Field(web, kv.Key)] = kv.Value;
        web.PostBack(fields: fields, eventTarget: Link(web, "btn_View"));
    }

    /// <summary>The viewer address that the page's script opens, from the Reports folder.</summary>
    static string Opened(SiteClient web)
    {
        var m = Regex.Match(web.Html, "window.open\\('([^']*)'");
        Assert.True(m.Success, "no window opened");
        return "Reports/" + Regex.Unescape(m.Groups[1].Value.Replace("\\u0026", "&"));
    }

    [Fact]
    public void LateInstance_LateEntriesOpenTheLateInGridWithTheLateDays()
    {
        string code = Employee(out int shift);
        // Only the first day has LateIn set, so the grid must show it with 00:30 and must leave
        // out the on-time second day. March has no days and gives the no-record text.
        Day(code, shift, "04/02/2025", "09:30", "17:00", "07:30", lateIn: "00:30:00");
        Day(code, shift, "05/02/2025", "09:00", "17:00", "08:00");
        using (var web = LoggedIn())
        {
            View(web, "TA_UI_Report_LateInstance.aspx", code, "01-Feb-2025", "28-Feb-2025");
            Assert.Contains("TA_UI_Report_LateInGrid.aspx", web.Url.ToString());
            Assert.Contains("04-Feb-2025", web.Html);
            Assert.DoesNotContain("05-Feb-2025", web.Html);
            Assert.Contains("00:30", web.Html);
            View(web, "TA_UI_Report_LateInstance.aspx", code, "01-Mar-2025", "31-Mar-2025");
            Assert.Contains("There is no record", web.Html);
        }
    }

    [Fact]
    public void LateInGrid_ReasonGivenShowsInTheListAndAnEmptyOneIsRefused()
    {
        string code = Employee(out int shift);
        Day(code, shift, "04/02/2025", "09:45", "17:00", "07:15", lateIn: "00:45:00");
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_LateInGrid.aspx?EmpID=" + code + "&SwipeCard=" + code + "&From=2025-02-01&To=2025-02-28&ParentLevelId=0&Designation=0&Gender=Both");
            Assert.Contains("00:45", web.Html);
            // Edit opens the row. An empty reason must be refused, and a filled one must be saved,
            // shown in the list, and stored in TA_Tbl_LateInReason against that processed row.
            web.PostBack(eventTarget: Link(web, "lnkbtnEdit"));
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "txtReason")] = "" }, eventTarget: Link(web, "lnkbtnUpdate"));
            Assert.Contains("Fill reason and then click save button", web.Html);
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "txtReason")] = "Bus was late" }, eventTarget: Link(web, "lnkbtnUpdate"));
            Assert.Contains("Exemption request has been saved successfully", web.Html);
            Assert.Contains("Bus was late", web.Html);
            Assert.Equal("Bus was late", Db.Scalar("select r.Reason from TA_Tbl_LateInReason r join TA_Tbl_ProcessedData p on p.Process_Rec_ID=r.Process_Rec_ID where p.Employee_Code_Id=@C", ("@C", code)));
        }
    }

    [Fact]
    public void EarlyExitGrid_ShowsTheDaysLeftEarly()
    {
        string code = Employee(out int shift);
        Day(code, shift, "06/02/2025", "09:00", "16:00", "07:00", earlyOut: "01:00");
        Day(code, shift, "07/02/2025", "09:00", "17:00", "08:00");
        using (var web = LoggedIn())
        {
            // The grid is opened straight from its query string, skipping the filter page. Only
            // the day with EarlyOut set is listed, with its 16:00 exit.
            web.Get("Reports/TA_UI_Report_EarlyExitGrid.aspx?EmpID=" + code + "&SwipeCard=" + code + "&From=2025-02-01&To=2025-02-28&ParentLevelId=0&Gender=Both");
            Assert.Contains("06-Feb-2025", web.Html);
            Assert.Contains("16:00", web.Html);
            Assert.DoesNotContain("07-Feb-2025", web.Html);
        }
    }

    [Fact]
    public void LessHoursWorked_OpensTheViewerWithTheShortDays()
    {
        string code = Employee(out int shift);
        // less is stored as 1:30 without a leading zero, while the viewer must show 01:30.
        Day(code, shift, "04/02/2025", "09:00", "15:30", "06:30", less: "1:30");
        using (var web = LoggedIn())
        {
            View(web, "TA_UI_Report_LessHoursWorked.aspx", code, "01-Feb-2025", "28-Feb-2025");
            string viewer = Opened(web);
            Assert.Contains("ReportName=LessHoursWorked", viewer);
            web.Get(viewer);
            Assert.Contains(code, web.Html);
            Assert.Contains("01:30", web.Html);
        }
    }

    [Fact]
    public void TotalHoursList_OpensTheViewerOrSaysThereIsNoRecord()
    {
        string code = Employee(out int shift);
        Day(code, shift, "04/02/2025", "09:20", "17:00", "07:40", lateIn: "00:20:00");
        using (var web = LoggedIn())
        {
            // This page names its employee box txtEmpId instead of the default.
            View(web, "TA_UI_Report_TotalHoursList.aspx", code, "01-Feb-2025", "28-Feb-2025", "txtEmpId");
            Assert.Contains("ReportName=TotalLateHoursList", Opened(web));
            View(web, "TA_UI_Report_TotalHoursList.aspx", code, "01-Mar-2025", "31-Mar-2025", "txtEmpId");
            Assert.Contains("alert('There is no record.')", web.Html);
        }
    }

    [Fact]
    public void DeviatedWorkHours_RefusesAFromDateThatIsNoMonday_AndTheViewerShowsTheWeeksDeviation()
    {
        string code = Employee(out int shift);
        // A ten-hour Monday against the eight-hour shift gives a weekly deviation of 02:00. A From
        // date one day later, not a Monday, is refused first.
        Day(code, shift, "03/02/2025", "09:00", "19:00", "10:00");
        using (var web = LoggedIn())
        {
            View(web, "TA_UI_Report_DeviatedWorkHours.aspx", code, "04-Feb-2025", "08-Feb-2025");
            Assert.Contains("Select Monday in From Date", web.Html);
            View(web, "TA_UI_Report_DeviatedWorkHours.aspx", code, "03-Feb-2025", "08-Feb-2025");
            web.Get(Opened(web));
            Assert.Contains(code, web.Html);
            Assert.Contains("02:00", web.Html);
        }
    }

    [Fact]
    public void DailyDeviation_OpensTheViewerWithEachDaysDeviation()
    {
        string code = Employee(out int shift);
        // Seven hours worked against eight gives a daily deviation of -01:00.
        Day(code, shift, "04/02/2025", "09:00", "16:00", "07:00");
        using (var web = LoggedIn())
        {
            View(web, "TA_UI_Report_DailyDeviation.aspx", code, "01-Feb-2025", "28-Feb-2025");
            string viewer = Opened(web);
            Assert.Contains("ReportName=DailyDeviation", viewer);
            web.Get(viewer);
            Assert.Contains(code, web.Html);
            Assert.Contains("-01:00", web.Html);
        }
    }

    [Fact]
    public void Minimums_AreReadAsHoursAndMinutesOrAsHours()
    {
        // 01:30 is read as hours:minutes and 1.5 as decimal hours, both giving 90 minutes. Empty
        // or unreadable text gives 0.
        Assert.Equal(90, GetReports.HoursTextToMinutes("01:30"));
        Assert.Equal(90, GetReports.HoursTextToMinutes("1.5"));
        Assert.Equal(0, GetReports.HoursTextToMinutes(""));
        Assert.Equal(0, GetReports.HoursTextToMinutes("soon"));
    }

    [Fact]
    public void LateInstances_KeepTheMinimumLateTimeAndTheMinimumNumberOfDays()
    {
        string code = Employee(out int shift);
        Day(code, shift, "03/02/2025", "09:10", "17:00", "07:50", lateIn: "00:10:00");
        Day(code, shift, "04/02/2025", "09:40", "17:00", "07:20", lateIn: "00:40:00");
        // The two days are 10 and 40 minutes late. A minimum late time of 00:30 keeps only the
        // 40-minute day. A minimum of 2 days keeps both rows, since the employee has 2 late days,
        // and 3 removes them. An empty time or 0 days sets no minimum.
        Func<string, int, DataTable> late = (min, days) => reports.SelectLateInstanceReport(code, "", "2025-02-01", "2025-02-28", "", 0, 0, 0, "Administrator", "", code, 0, 0, "Both", 0, 1, min, days, "").Tables[0];
        Assert.Equal(2, late("", 0).Rows.Count);
        Assert.Equal("00:40", late("00:30", 0).Rows[0]["LateIn"]);
        Assert.Single(late("00:30", 0).Rows.Cast<DataRow>());
        Assert.Equal(2, late("", 2).Rows.Count);
        Assert.Empty(late("", 3).Rows.Cast<DataRow>());
        // No returned row belongs to another employee, so the code filter holds.
        Assert.Empty(late("", 0).Select("Employee_Code_Id<>'" + code + "'"));
    }

    [Fact]
    public void ReportsGoByReporting_OnlyWhenTheSettingSaysSo()
    {
        string code = Employee(out int shift);
        Day(code, shift, "04/02/2025", "09:00", "16:30", "07:30", earlyOut: "00:30");
        // With ReportsBasedOn False the early day is listed. Set to True, the same call returns no
        // rows for this employee, who was created with no Reporting_To.
        Func<int> rows = () => reports.SelectEarlyOutReportNew("2025-02-01", "2025-02-28", code, 0, "", "", 0, 0, "Administrator", "", code, 0, 0, "Both", 1, "", 999999).Tables[0].Rows.Count;
        Assert.Equal(1, rows());
        Db.Scalar("update TA_Tbl_Settings set Setting_Value='True' where Setting_Name='ReportsBasedOn'");
        Assert.Equal(0, rows());
    }

    [Fact]
    public void LessHours_SummaryAddsTheDaysUpPerEmployee_AndTotalLateCountsEarlyExitsOnlyWithoutBreakLate()
    {
        string code = Employee(out int shift);
        Day(code, shift, "03/02/2025", "09:30", "17:00", "07:30", lateIn: "00:30:00", less: "0:30");
        Day(code, shift, "04/02/2025", "09:00", "16:00", "07:00", earlyOut: "01:00", less: "1:00");
        // Summary mode s folds both days into one row: 2 days, and 0:30 + 1:00 = 01:30. Mode D
        // returns one row per day.
        var summary = reports.SelectLessHoursWorkedReport(code, "2025-02-01", "2025-02-28", "", 0, 0, 0, "Administrator", "", "", 0, 0, "Both", "s", 0).Tables[0];
        Assert.Equal(2L, Convert.ToInt64(summary.Rows[0]["Days"]));
        Assert.Equal("01:30", summary.Rows[0]["HrsLess"]);
        Assert.Equal(2, reports.SelectLessHoursWorkedReport(code, "2025-02-01", "2025-02-28", "", 0, 0, 0, "Administrator", "", "", 0, 0, "Both", "D", 0).Tables[0].Rows.Count);
        Func<string, string, DataTable> total = (breakLate, min) => reports.SelectTotalHrsList_Angler(min, "2025-02-01", "2025-02-28", code, "", "", 0, 0, "Administrator", "", 0, breakLate, 0, 0, "Both").Tables[0];
        // With breakLate 0, both the 30-minute late start and the 60-minute early exit count,
        // giving 01:30. With 1, only the 00:30 remains, and a minimum of 01:00 then drops the
        // employee.
        Assert.Equal("01:30", total("0", "").Rows[0]["TotalLateHours"]);
        Assert.Equal("00:30", total("1", "").Rows[0]["TotalLateHours"]);
        Assert.Empty(total("1", "01:00").Rows.Cast<DataRow>());
    }

    [Fact]
    public void WeeklyDeviation_ReportTypeOneKeepsOnlyEmployeesWithADeviation()
    {
        string even = Employee(out int shift), over = Employee(out int shift2);
        Day(even, shift, "03/02/2025", "09:00", "17:00", "08:00");
        Day(over, shift2, "10/02/2025", "09:00", "18:00", "09:00");
        // The range covers two week columns. The even employee works exactly the eight-hour
        // target, so the deviation is 00:00, and type 1 drops them. The over employee works only
        // in week two. Week one, with no processed day, has target 00:00, and nine hours against
        // 08:00 gives week two a deviation of 01:00.
        Func<string, int, DataTable> weeks = (code, type) => reports.SelectMonthlyDeviationHrs(code, "", "2025-02-03", "2025-02-15", "", 0, 0, "Administrator", "", "", 0, type, 0).Tables[0];
        Assert.Equal("00:00", weeks(even, 0).Rows[0]["DeviationHours_Week1"]);
        Assert.Empty(weeks(even, 1).Rows.Cast<DataRow>());
        var row = weeks(over, 1).Rows[0];
        Assert.Equal("00:00", row["TargetWorkHours_Week1"]);
        Assert.Equal("08:00", row["TargetWorkHours_Week2"]);
        Assert.Equal("01:00", row["DeviationHours_Week2"]);
    }
}
