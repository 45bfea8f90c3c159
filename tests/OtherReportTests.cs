/*
 * Tests the overtime, shift, summary, schedule and system log reports against the database and the
 * running site, and then calls the GetReports methods directly. The constructor clears the
 * G44t-tagged rows, makes sure the g44admin login exists and inserts a fresh shift. Dispose clears
 * the same rows and removes both test logins. Each test creates employees with Employee() and
 * processed days with Day(), which ties every day to that shift. The test then either posts a
 * report page and follows the window.open URL the page answers with, or checks the rows a
 * GetReports method returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The overtime, shift, schedule, summary, graphical and system log reports through the running site, then the rules of their business methods.</summary>
public class OtherReportTests : IDisposable
{
    // Employees, cards and the shift start with the tag; their processed days are in May 1999 (no other test's).
    const string P = "ctl00$BodyContentPHRpt$";
    /// <summary>
    /// The business object whose Select methods the rule tests call without going through the site.
    /// </summary>
    readonly GetReports reports = new GetReports();
    /// <summary>
    /// Id of the G44tShift row inserted by this instance's constructor; Day writes it into every
    /// processed row, and the summary tests filter by it.
    /// </summary>
    readonly int shift;

    public OtherReportTests()
    {
        // With insert ignore, an existing g44admin row is left untouched; the password is stored
        // through the site's hash so LoggedIn can sign in with "admin".
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g44admin', @Pw, 1, 1)", ("@Pw", Index.PasswordHash("admin")));
        // Runs before the shift insert so that rows left behind when an earlier run stopped before
        // Dispose are removed first.
        Clean();
        // The insert and last_insert_id run in one batch, so the scalar returned is the new
        // shift's auto id.
        shift = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime) values('G44tShift','G44tS','09:00','17:00'); select last_insert_id()"));
    }

    public void Dispose()
    {
        Clean();
        // g44admin is removed only here; Clean removes only g44tlog, so the constructor's insert
        // ignore still finds or adds the admin login.
        Db.Scalar("delete from TA_Tbl_Login where Login_Name in ('g44admin','g44tlog')");
    }

    /// <summary>
    /// The allocation rows are found through a join on the tagged employees, so they must be
    /// deleted before the employees. Otherwise nothing would tie them to the G44t prefix any more.
    /// </summary>
    static void Clean() => Db.Scalar("delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'G44t%'; " +
        "delete a from TA_Tbl_PermanentShiftAllocation a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.EmployeeId where e.Employee_Code_Id like 'G44t%'; " +
        "delete a from TA_Tbl_TemporaryShiftAllocation a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.EmployeeId where e.Employee_Code_Id like 'G44t%'; " +
        "delete from TA_Tbl_Login where Login_Name='g44tlog'; delete from TA_Tbl_Employee where Employee_Code_Id like 'G44t%'; delete from TA_Tbl_Shift where Shift_Name='G44tShift'");

    /// <summary>An employee whose code, name and card are the same new code.</summary>
    static string Employee()
    {
        // "G44t" followed by the first eight hex digits of a new GUID, such as G44t1a2b3c4d; the
        // prefix is what Clean matches with like 'G44t%'.
        string code = "G44t" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Gender, Is_Active, SwipeCardNo) values(@C, @C, 0, 'Male', 1, @C)", ("@C", code));
        return code;
    }

    static int AutoId(string code) => Convert.ToInt32(Db.Scalar("select Employee_Auto_Id from TA_Tbl_Employee where Employee_Code_Id=@C", ("@C", code)));

    /// <summary>A processed day ("dd/MM/yyyy") of the employee; more: "column=value" pairs.</summary>
    void Day(string code, string date, string inTime, params string[] more)
    {
        // Each extra argument is split on '=', so "OutTime=19:30" becomes column OutTime with
        // value 19:30.
        var cols = more.Select(m => m.Split('=')).ToArray();
        var args = new List<(string, object)> { ("@C", code), ("@D", date), ("@I", inTime), ("@S", shift) };
        // The values become parameters @V0, @V1 and so on in argument order, while the column
        // names go into the SQL text as written.
        for (int i = 0; i < cols.Length; i++) args.Add(("@V" + i, cols[i][1]));
        // For example, the arguments "OutTime=19:30" and "HrsOT=2:30" add the columns OutTime and
        // HrsOT and the values @V0 and @V1 after the four fixed columns.
        Db.Scalar("insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, InTime, Shift_Id" + string.Concat(cols.Select(c => ", " + c[0])) + ") values(@C, @D, @I, @S" +
            string.Concat(cols.Select((c, i) => ", @V" + i)) + ")", args.ToArray());
    }

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g44admin", "admin");
        return web;
    }

    /// <summary>
    /// Takes the URL of the first window.open('...') in the page and undoes regex escapes in it;
    /// with no such script the result is an empty string.
    /// </summary>
    static string Opened(SiteClient web) => Regex.Unescape(Regex.Match(web.Html, "window\\.open\\('([^']*)'").Groups[1].Value);

    /// <summary>
    /// Splits the page into &lt;tr&gt;…&lt;/tr&gt; blocks that hold no nested &lt;tr&gt; and
    /// returns the first block containing the text, or "" so that Assert.Contains fails with a
    /// message rather than on a null.
    /// </summary>
    static string Row(string html, string text) => Regex.Matches(html, "<tr>(?:(?!<tr>).)*?</tr>", RegexOptions.Singleline).Cast<Match>().Select(m => m.Value).FirstOrDefault(r => r.Contains(text)) ?? "";

    [Fact]
    public void OverTimeReport_ShowsTheOverTimeOfTheEmployeeTyped()
    {
        string code = Employee();
        // Overtime of 2:30, approved, on a day inside the period the test posts.
        Day(code, "04/05/1999", "09:00", "OutTime=19:30", "HrsOT=2:30", "OverTimeStatus=Approved");
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_OverTime.aspx");
            // The report page answers the view button with a script that opens the viewer; Opened
            // reads that URL.
            web.PostBack(null, new Dictionary<string, string> { [P + "txtEmployeeId"] = code, [P + "txtFromDate"] = "01-May-1999", [P + "txtToDate"] = "31-May-1999", [P + "ddlShift"] = "0" }, P + "btn_View");
            string url = Opened(web);
            Assert.Contains("ReportName=OverTime", url);
            // The viewer URL is relative to the Reports folder.
            web.Get("Reports/" + url);
            Assert.Contains("2:30", Row(web.Html, code));
        }
    }

    [Fact]
    public void OverTimeReport_ForAMailScheduleLoadsTheFiltersItSavedIntoTheSameBoxes()
    {
        using (var web = LoggedIn())
        {
            // With Source=Email the page stores the filters for a mail schedule instead of opening
            // the report.
            web.Get("Reports/TA_UI_Report_OverTime.aspx?Source=Email");
            // SiteClient.Fields maps the short control ids to the page's full field names.
            web.PostBack(null, SiteClient.Fields(web, "txtEmployeeId", "G44tE1", "txtEmployeeName", "Ann Lee", "txtSwipeCard", "C44", "ddlShift", shift.ToString(), "ddlGender", "Female", "ddlOTStatus", "Pending"), P + "btnSave");
            // Opening the page afresh shows that the saved values come back from storage and not
            // from the posted form.
            web.Get("Reports/TA_UI_Report_OverTime.aspx?Source=Email");
            var values = SiteClient.FormValues(web.Html);
            Assert.Equal("G44tE1|Ann Lee|" + shift + "|Female|Pending",
                string.Join("|", new[] { "txtEmployeeId", "txtEmployeeName", "ddlShift", "ddlGender", "ddlOTStatus" }.Select(id => values[SiteClient.Field(web, id)])));
        }
    }

    [Fact]
    public void ShiftReport_NearestShiftOpensTheDaysShift_AndADayWithoutOneSaysSo()
    {
        string code = Employee();
        // A single processed day; the second post asks for the next day, which has no processed
        // row.
        Day(code, "05/05/1999", "08:55");
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_Shift.aspx");
            var fields = new Dictionary<string, string> { [P + "txtEmployeeId"] = code, [P + "txtFromDate"] = "05-May-1999", [P + "rbReportType"] = "1", [P + "ddlShift"] = "0" };
            web.PostBack(null, fields, P + "btn_View");
            Assert.Contains("ReportName=NearestShift", Opened(web));
            fields[P + "txtFromDate"] = "06-May-1999";
            web.PostBack(null, fields, P + "btn_View");
            Assert.Contains("alert('There is no record", web.Html);
        }
    }

    [Fact]
    public void SummaryReport_OpensTheDaysSummary_AndItsGraphGetsTheCounts()
    {
        string code = Employee();
        // A LateIn value makes this day count as late in the summary.
        Day(code, "07/05/1999", "09:10", "LateIn=0:10");
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_Summary.aspx");
            web.PostBack(null, new Dictionary<string, string> { [P + "txtFromDate"] = "07-May-1999", [P + "ddlShift"] = shift.ToString() }, P + "btn_View");
            string url = Opened(web);
            Assert.Contains("ReportName=SummaryReport", url);
            web.Get("Reports/" + url);
            // The viewer shows the shift's short name.
            Assert.Contains("G44tS", web.Html);
            web.Get("Reports/TA_UI_Report_Summary.aspx");
            // The same filters with ReportView set to the graph option open the graphical viewer
            // instead.
            web.PostBack(null, new Dictionary<string, string> { [P + "txtFromDate"] = "07-May-1999", [P + "ddlShift"] = shift.ToString(), [P + "ReportView"] = "rbtGraphReport" }, P + "btn_View");
            url = Opened(web);
            Assert.Contains("TA_UI_Report_Graphical_View.aspx?ReportName=SummaryReport", url);
            web.Get("Reports/" + url);
            // The graphical viewer page fetches its data through a script call carrying the report
            // name and the day.
            Assert.Contains("ajaxGetGraphicalReport('SummaryReport','07-May-1999'", web.Html);
            web.Get("Reports/GetGraphicalReportData.aspx?ReportName=SummaryReport&EmpName=&dtFrom=07-May-1999&dtTo=&shft=" + shift);
            // Only the test's employee has a day on that date in the test shift, so Total, Present
            // and Late are each 1; Late comes from the LateIn value.
            Assert.Equal("[{\"Name\":\"\",\"Total\":1,\"Present\":1,\"Absent\":0,\"Leave\":0,\"Late\":1,\"Early\":0}]", web.Html.Trim());
        }
    }

    [Fact]
    public void SystemLogReport_ShowsTheLoginOfTheEmployeeTyped()
    {
        string code = Employee();
        // The login row's last login falls inside the posted period and is linked to the new
        // employee through its auto id.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id, Last_Login_Time) values('g44tlog', 'x', @A, 1, '1999-05-10 08:00:00')", ("@A", AutoId(code)));
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_SystemLogDetails.aspx");
            web.PostBack(null, new Dictionary<string, string> { [P + "txtEmployeeId"] = code, [P + "txtFromDate"] = "01-May-1999", [P + "txtToDate"] = "31-May-1999" }, P + "btn_View");
            string url = Opened(web);
            Assert.Contains("ReportName=systemlogs", url);
            web.Get("Reports/" + url);
            Assert.Contains("g44tlog", Row(web.Html, code));
        }
    }

    [Fact]
    public void EmployeeSchedule_OpensTheViewer_AndNoScheduleSaysSo()
    {
        string code = Employee();
        // A permanent allocation only for the 12th of the month; the second post asks for the
        // 13th, which has none.
        Db.Scalar("insert into TA_Tbl_PermanentShiftAllocation(EmployeeId, Year, Month, Day12Shift) values(@A, 1999, 5, @S)", ("@A", AutoId(code)), ("@S", shift));
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_EmployeeSchedule.aspx");
            var fields = new Dictionary<string, string> { [P + "txtEmployeeName"] = code, [P + "txtFromDate"] = "12-May-1999", [P + "txtToDate"] = "12-May-1999" };
            web.PostBack(null, fields, null, P + "btn_View");
            Assert.Contains("window.open('TA_UI_Report_ReportViewer.aspx?ReportName=EmployeeSchedule')", web.Html);
            // Both date boxes move to the 13th, a day with no allocated shift, so the page alerts
            // instead of opening the viewer.
            fields[P + "txtFromDate"] = fields[P + "txtToDate"] = "13-May-1999";
            web.PostBack(null, fields, null, P + "btn_View");
            Assert.Contains("alert('There is no record", web.Html);
        }
    }

    [Fact]
    public void OverTime_KeepsToTheStatusAndHowItWasTaken()
    {
        // Employee a's overtime is approved and taken as overtime. Employee b's is pending and
        // taken as comp off, and b has a second day without overtime.
        string a = Employee(), b = Employee();
        Day(a, "17/05/1999", "09:00", "HrsOT=1:15", "OverTimeStatus=Approved", "OTSelection=1");
        Day(b, "17/05/1999", "09:00", "HrsOT=0:45", "OTMins=120", "OverTimeStatus=Pending", "CompOffSelection=1");
        Day(b, "18/05/1999", "09:00", "HrsOT=0");
        // The status and overtime-type filters are the only arguments that vary; each row becomes
        // "code overtime", sorted so the order of the assertions does not matter.
        Func<string, string, string[]> ot = (status, type) => reports.SelectOverTime("01-May-1999", "31-May-1999", a + "," + b, 0, "", "", 0, 0, "", "", status, "", 0, 0, "Both", type, 0)
            .Tables[0].Rows.Cast<DataRow>().Select(r => r["Employee_Code_Id"] + " " + r["OverTime"]).OrderBy(s => s).ToArray();
        // b appears once, with 2:00 (its OTMins of 120) rather than its HrsOT of 0:45; the
        // zero-overtime day gives no row.
        Assert.Equal(new[] { a + " 1:15", b + " 2:00" }.OrderBy(s => s), ot("All", ""));
        Assert.Equal(new[] { a + " 1:15" }, ot("Approved", ""));
        Assert.Equal(new[] { a + " 1:15" }, ot("All", "OverTime"));
        Assert.Equal(new[] { b + " 2:00" }, ot("All", "CompOff"));
        // The comp-off query with status All returns one row for each of the two employees.
        Assert.Equal(2, reports.SelectOverTimeCompOff("01-May-1999", "31-May-1999", a + "," + b, 0, "", "", 0, 0, "", "", "All", "", 0, 0, "Both", 0).Tables[0].Rows.Count);
        Assert.Empty(ot("Rejected", "").AsEnumerable());
    }

    [Fact]
    public void Summary_CountsPresentAbsentLeaveLateAndEarlyOfTheDay()
    {
        // Four employees on one day: one present, one with no in time (absent), one with no in
        // time and a CL leave, and one late by 20 minutes who left 30 minutes early.
        foreach (var d in new[] { new[] { "09:00" }, new[] { "" }, new[] { "", "LeaveType=CL" }, new[] { "09:20", "LateIn=0:20", "EarlyOut=0:30" } })
            Day(Employee(), "20/05/1999", d[0], d.Skip(1).ToArray());
        var ds = reports.SelectSummaryReport("20-May-1999", "", 0, 0, 1, 0);
        var row = ds.Tables[0].Rows[0];
        // The expected counts are Total 4, Present 2 (the two with in times), Absent 1, Leave 1,
        // Late 1 and Early 1.
        Assert.Equal(new long[] { 4, 2, 1, 1, 1, 1 }, new[] { "Total", "Present", "Absent", "Leave", "Late", "Early" }.Select(c => Convert.ToInt64(row[c])).ToArray());
        // The second table carries the shift's short name.
        Assert.Equal("G44tS", ds.Tables[1].Rows[0]["Shift"]);
        Assert.Equal(4, Convert.ToInt32(reports.SelectSummaryReportCount("20-May-1999", "", 0).Tables[0].Rows[0]["ReportCount"]));
        // A day with no processed rows gives no summary row.
        Assert.Equal(0, reports.SelectSummaryReport("21-May-1999", "", 0, shift, 0, 0).Tables[0].Rows.Count);
        // A text that is not a date gives an empty table rather than an exception.
        Assert.Equal(0, reports.SelectSummaryReport("not a date", "", 0, 0, 0, 0).Tables[0].Rows.Count);
    }

    [Fact]
    public void Schedule_TakesTheTemporaryShiftOverThePermanentOne_AndShowsOffDays()
    {
        string code = Employee();
        int id = AutoId(code);
        // Permanent June allocation: the test shift on the 3rd and 4th and -1 on the 5th. The
        // temporary allocation puts -1 on the 4th.
        Db.Scalar("insert into TA_Tbl_PermanentShiftAllocation(EmployeeId, Year, Month, Day3Shift, Day4Shift, Day5Shift) values(@A, 1999, 6, @S, @S, -1); " +
            "insert into TA_Tbl_TemporaryShiftAllocation(EmployeeId, Year, Month, Day4Shift) values(@A, 1999, 6, -1)", ("@A", id), ("@S", shift));
        var days = reports.SelectEmpSchedule("01-Jun-1999", "30-Jun-1999", "", 1, code, 0).Tables[0].Rows.Cast<DataRow>()
            .Select(r => Convert.ToDateTime(r["ScheduleDate"]).Day + " " + r["Shift"]).ToArray();
        // Only the allocated days come back. On the 4th the temporary -1 outweighs the permanent
        // shift, and -1 shows as Off.
        Assert.Equal(new[] { "3 G44tS", "4 Off", "5 Off" }, days);
    }

    [Fact]
    public void SystemLogs_DetailsListEachLogin_SummaryOneRowAnEmployee_OutsideThePeriodNone()
    {
        string code = Employee();
        // One login row, with its login early in May and its logout on the last day of May.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id, Last_Login_Time, Last_Logout_Time) values('g44tlog', 'x', @A, 1, '1999-05-10 08:00:00', '1999-05-31 18:00:00')", ("@A", AutoId(code)));
        // The last argument picks the mode: 0 lists details and 1 gives one summary row for each
        // employee.
        Func<string, string, int, DataTable> logs = (from, to, mode) => reports.SelectSystemLogsDetail(from, to, code, "", "", 0, 0, "", "", 0, 0, "Both", 0, mode).Tables[0];
        Assert.Equal("g44tlog", logs("01-May-1999", "10-May-1999", 0).Rows[0]["Login_Name"]);
        // A period that holds only the logout day still returns the login row.
        Assert.Equal(1, logs("31-May-1999", "31-May-1999", 0).Rows.Count);
        Assert.Equal(1L, Convert.ToInt64(logs("01-May-1999", "31-May-1999", 1).Rows[0]["Logins"]));
        // A period after both times returns nothing.
        Assert.Equal(0, logs("01-Jun-1999", "30-Jun-1999", 0).Rows.Count);
    }
}
