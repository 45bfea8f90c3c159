/*
 * Exercises the report viewer page over HTTP and the GetReports data methods directly, both
 * against one shared database. Each test seeds its own tagged employees, units, shifts, punches
 * and holidays through the static helpers. It then does one of two things: as a signed-in
 * SiteClient it requests the viewer with filter query parameters, or it calls a GetReports method
 * with positional filter arguments. The constructor adds a login row and clears leftovers before
 * any test body runs. Dispose clears again and removes the login, so tagged rows only exist while
 * a test runs.
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The report viewer through the running site (a report's data for the filters a report page passes), then the rules of its business methods.</summary>
public class ReportViewerTests : IDisposable
{
    // What the tests put in starts with the tag (employee codes and cards, units, shifts, terminals, holidays, groups); each test first clears what earlier runs left.
    const string Tag = "G40t";
    /// <summary>
    /// Every viewer request starts from this query, which fixes the parent level to 0 and the
    /// gender to Both. Tests append ReportName and that report's own filters after the trailing
    /// ampersand.
    /// </summary>
    const string Viewer = "Reports/TA_UI_Report_ReportViewer.aspx?ParentLevelId=0&Gender=Both&";
    /// <summary>
    /// xunit builds a new class instance for each test, so each test gets its own GetReports.
    /// </summary>
    readonly GetReports reports = new GetReports();

    public ReportViewerTests()
    {
        // insert ignore keeps the constructor from failing when a login of that name is still
        // present. The password is stored as Index.PasswordHash of the plain text, so LoggedIn can
        // sign in with "admin".
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g40admin', @Pw, 1, 1)", ("@Pw", Index.PasswordHash("admin")));
        // Runs after the login insert and before the test body, so every test starts without
        // tagged rows from an earlier, possibly aborted, run.
        Clean();
    }

    public void Dispose()
    {
        // Removes this test's tagged rows first, then the login the constructor added.
        Clean();
        Db.Scalar("delete from TA_Tbl_Login where Login_Name='g40admin'");
    }

    /// <summary>
    /// Allocations and leave policies are found by joining to the tagged employee, so they must be
    /// deleted before the employees. If the employee delete moved earlier, those joins would match
    /// nothing and leave rows behind. The like patterns spell out Tag's text, so changing Tag means
    /// changing them too.
    /// </summary>
    static void Clean() => Db.Scalar(
        "delete a from TA_Tbl_PermanentShiftAllocation a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.EmployeeId where e.Employee_Code_Id like 'G40t%'; " +
        "delete a from TA_Tbl_TemporaryShiftAllocation a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.EmployeeId where e.Employee_Code_Id like 'G40t%'; " +
        "delete p from TA_Tbl_EmpLeavePolicy p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Code_Id like 'G40t%'; " +
        "delete from TA_Tbl_RawData where SwipeCardNo like 'G40t%'; delete from TA_Tbl_Terminal where Terminal_ReaderID like 'G40t%'; " +
        "delete from TA_Tbl_Employee where Employee_Code_Id like 'G40t%'; delete from TA_Tbl_Shift where Shift_Name like 'G40t%'; " +
        "delete from TA_Tbl_Holiday where Holiday_Description like 'G40t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'G40t%'; " +
        "delete r from TA_Tbl_LevelRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName like 'G40t%'; delete from TA_Tbl_UserGroup where GroupName like 'G40t%'");

    /// <summary>
    /// The tag plus the first 8 hex digits of a new GUID, 12 characters in all. Every call gives a
    /// distinct value that Clean's patterns match.
    /// </summary>
    static string NewCode() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// Appends a select of last_insert_id to the same batch, so Db.Scalar returns the auto id of
    /// the row just inserted.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// A unit of level type 1 under the given parent (0 for a top unit). It is named by a fresh
    /// code so Clean deletes it.
    /// </summary>
    static int Unit(int parent = 0) => Insert("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values(@N, 1, @P)", ("@N", NewCode()), ("@P", parent));

    /// <summary>An employee whose code, name and card are the code given.</summary>
    static int Employee(string code, int unit = 0, string gender = "Male", int active = 1, string card = null, string passport = null, string visa = null) =>
        Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Employee_LastName, Level_Id, Gender, Is_Active, SwipeCardNo, Passport_No, Passport_ExpiryDate, Visa_No, Visa_ExpiryDate) " +
            "values(@C, @C, 'Report', @U, @G, @A, @Card, 'P1', @P, 'V1', @V)", ("@C", code), ("@U", unit), ("@G", gender), ("@A", active), ("@Card", card), ("@P", passport), ("@V", visa));

    /// <summary>
    /// The start and end times are fixed. The name is fresh for cleanup, and the caller chooses the
    /// short name so it can look for that text in the output.
    /// </summary>
    static int Shift(string shortName) => Insert("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime) values(@N, @S, '09:00', '17:00')", ("@N", NewCode()), ("@S", shortName));

    /// <summary>
    /// The day number is spliced into the column name, so day 5 writes Day5Shift. When the insert
    /// hits a duplicate key, only that day's column is overwritten, and the other days already set
    /// in the row stay.
    /// </summary>
    static void Allocate(string table, int employee, int year, int month, int day, int shift) =>
        Db.Scalar("insert into " + table + "(EmployeeId, Year, Month, Day" + day + "Shift) values(@E, @Y, @M, @S) on duplicate key update Day" + day + "Shift=@S",
            ("@E", employee), ("@Y", year), ("@M", month), ("@S", shift));

    /// <summary>
    /// A new client signed in with the constructor's login; the caller owns it and disposes it.
    /// </summary>
    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g40admin", "admin");
        return web;
    }

    /// <summary>The viewer's row of a report table that holds the text.</summary>
    static string Row(SiteClient web, string text) => Regex.Matches(web.Html, "<tr>(?:(?!<tr>).)*?</tr>", RegexOptions.Singleline).Cast<Match>().Select(m => m.Value).FirstOrDefault(r => r.Contains(text)) ?? "";

    [Fact]
    public void EmployeeReport_ShowsTheEmployeesOfTheFilter_AlsoAfterAPostBack()
    {
        // Both employees exist, but only mine is passed as empid, so other must not appear
        // anywhere on the page.
        string mine = NewCode(), other = NewCode();
        Employee(mine);
        Employee(other);
        using (var web = LoggedIn())
        {
            web.Get(Viewer + "ReportName=EmployeeDetails&EmpStatus=All&empid=" + mine);
            Assert.Contains("Employee Report", web.Html);
            // Employee stores the code as the first name and 'Report' as the last name, so the row
            // reads the code followed by " Report".
            Assert.Contains(mine + " Report", Row(web, mine));
            Assert.DoesNotContain(other, web.Html);
            // Posting back through btnNext must render the same employee's row again. This shows
            // the filter holds beyond the first request's query string.
            web.PostBack(null, null, submitButton: "btnNext");
            Assert.Contains(mine + " Report", Row(web, mine));
        }
    }

    [Fact]
    public void ShiftReport_ShowsEachEmployeesShiftOnTheDay()
    {
        // NewCode is the 4-character tag plus 8 hex digits, so Substring(4, 6) takes 6 of the hex
        // digits. The short name is unique and carries no tag.
        string withShift = NewCode(), without = NewCode(), shortName = NewCode().Substring(4, 6);
        int employee = Employee(withShift);
        Employee(without);
        // Only withShift gets a permanent allocation, on day 5 of month 3. The other employee has
        // no row for that month.
        Allocate("TA_Tbl_PermanentShiftAllocation", employee, 2091, 3, 5, Shift(shortName));
        using (var web = LoggedIn())
        {
            // dtFrom names the allocation's day, and empid carries both codes separated by a
            // comma.
            web.Get(Viewer + "ReportName=Shift&shft=0&dtFrom=05-Mar-2091&empid=" + withShift + "," + without);
            Assert.Contains(shortName, Row(web, withShift));
            // An employee with no allocation on the day still gets a row, reading "Not Allocated".
            Assert.Contains("Not Allocated", Row(web, without));
        }
    }

    [Fact]
    public void RawDataReport_ShowsThePunches_AndItsExportAnswersWithThem()
    {
        string code = NewCode();
        // The card number equals the code, so the punch below belongs to this employee through
        // SwipeCardNo.
        Employee(code, card: code);
        // Using the code as the reader id lets Clean remove the terminal.
        int terminal = Insert("insert into TA_Tbl_Terminal(Terminal_ReaderID, Terminal_Name) values(@R, 'G40t gate')", ("@R", code));
        Db.Scalar("insert into TA_Tbl_RawData(Terminal_Id, SwipeCardNo, PunchTime, PunchValue) values(@T, @C, '2091-03-05 08:59:00', 'IN')", ("@T", terminal), ("@C", code));
        // RawDataDashboard=1 and ProcessType=0 select the raw punch view. The date range covers
        // the punch's day.
        string query = Viewer + "ReportName=RawData&RawDataDashboard=1&ProcessType=0&dtFrom=01-Mar-2091&dtTo=05-Mar-2091&empid=" + code;
        using (var web = LoggedIn())
        {
            web.Get(query);
            Assert.Contains("08:59:00", Row(web, code));
            Assert.Contains("G40t gate", Row(web, code));
            // With isPDFExcel=Excel the answer carries no __VIEWSTATE, so it is not the viewer's
            // form page. It still holds the same row, with the terminal name.
            web.Get(query + "&isPDFExcel=Excel");
            Assert.DoesNotContain("__VIEWSTATE", web.Html);
            Assert.Contains("G40t gate", Row(web, code));
        }
    }

    [Fact]
    public void ReportWithoutRows_SaysThereIsNoRecord()
    {
        string code = NewCode();
        // Only the passport has an expiry, in month 3.
        Employee(code, passport: "2091-03-05");
        using (var web = LoggedIn())
        {
            web.Get(Viewer + "ReportName=DocumentExpiry&dtFrom=01-Apr-2091&dtTo=30-Apr-2091&empid=" + code);
            // A range without rows makes the page answer with a script that shows an alert and
            // closes the window.
            Assert.Contains("alert('There is no record.');window.close();", web.Html);
            // The same report over month 3 covers the passport's expiry day, so a Passport row
            // appears.
            web.Get(Viewer + "ReportName=DocumentExpiry&dtFrom=01-Mar-2091&dtTo=31-Mar-2091&empid=" + code);
            Assert.Contains("Passport", Row(web, code));
        }
    }

    [Fact]
    public void Dates_AreReadInTheDisplayFormatOrAsIsoDates()
    {
        // RptDate reads both the display format and ISO dates as the same day.
        Assert.Equal(new DateTime(2091, 3, 5), GetReports.RptDate("05-Mar-2091"));
        Assert.Equal(new DateTime(2091, 3, 5), GetReports.RptDate("2091-03-05"));
        // Text it can't read gives null instead of throwing.
        Assert.Null(GetReports.RptDate("not a date"));
        // Without a from date, GetDateMonth's table has no rows.
        Assert.Empty(reports.GetDateMonth("", "").Rows.Cast<DataRow>());
        var header = reports.GetDateMonth("2091-03-05", "");
        // The first row holds the from date in display format and the to date as an empty string.
        Assert.Equal(new object[] { "05-Mar-2091", "" }, header.Rows[0].ItemArray);
        // GetDateMonthYear needs both dates; with the to date empty it gives no rows.
        Assert.Empty(reports.GetDateMonthYear("2091-03-05", "").Rows.Cast<DataRow>());
        // The second row splits the to date into year, month and day: 2091, 3 and 31.
        Assert.Equal(new object[] { 2091, 3, 31 }, reports.GetDateMonthYear("05-Mar-2091", "31-Mar-2091").Rows[1].ItemArray);
    }

    [Fact]
    public void WorkingDays_AreTheMonthsDaysLessItsLiveHolidays()
    {
        // Both holidays share one fresh description so Clean removes them. The second is marked
        // Is_Deleted=1.
        Db.Scalar("insert into TA_Tbl_Holiday(Holiday_Type, Holiday_FromDate, Holiday_ToDate, Holiday_Description, YearSettings_Id) values('G', '2091-02-10', '2091-02-11', @N, 0); " +
            "insert into TA_Tbl_Holiday(Holiday_Type, Holiday_FromDate, Holiday_ToDate, Holiday_Description, YearSettings_Id, Is_Deleted) values('G', '2091-02-20', '2091-02-20', @N, 0, 1)", ("@N", NewCode()));
        // February of 2091 has 28 days, since 2091 isn't divisible by 4. The live holiday spans
        // the 10th and 11th, so 28 − 2 = 26. Counting the deleted holiday on the 20th would give
        // 25.
        Assert.Equal(26, Convert.ToInt32(reports.SelectTotalWorkingDays("2", "2091").Tables[0].Rows[0]["TotalWokingDays"]));
        // The month is also accepted by its English name.
        Assert.Equal(26, Convert.ToInt32(reports.SelectTotalWorkingDays("February", "2091").Tables[0].Rows[0]["TotalWokingDays"]));
        // March has 31 days and no tagged holiday, so all 31 count.
        Assert.Equal(31, Convert.ToInt32(reports.SelectTotalWorkingDays("3", "2091").Tables[0].Rows[0]["TotalWokingDays"]));
        // Month 13 gives a table without rows rather than an error.
        Assert.Empty(reports.SelectTotalWorkingDays("13", "2091").Tables[0].Rows.Cast<DataRow>());
    }

    /// <summary>
    /// Passes through only the filters these tests vary, with empty strings and zeros for the rest,
    /// in SelectEmployee's parameter order.
    /// </summary>
    DataSet Employees(string codes, string name = "", string levels = "", short parent = 0, string group = "", string gender = "Both", string status = "All", string swipe = "", int self = 0) =>
        reports.SelectEmployee("", "", codes, 0, name, levels, 0, 0, status, group, "", swipe, "", parent, 0, gender, self);

    /// <summary>
    /// Sorted, so the comparisons don't depend on the order the rows come back in.
    /// </summary>
    static string[] Codes(DataSet ds) => ds.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["Employee_Code_Id"])).OrderBy(c => c).ToArray();

    [Fact]
    public void EmployeeFilter_KeepsToUnitsRightsStatusCardGenderNameAndReporting()
    {
        // child sits below parent.
        int parent = Unit(), child = Unit(parent);
        string a = NewCode(), b = NewCode(), both = a + "," + b;
        // a is a female, active employee in the child unit, with a card.
        int first = Employee(a, child, "Female", 1, a);
        // b is a male, inactive employee in the parent unit, with no card.
        int second = Employee(b, parent, "Male", 0);
        // b reports to a.
        Db.Scalar("update TA_Tbl_Employee set Reporting_To=@A where Employee_Auto_Id=@B", ("@A", first), ("@B", second));
        string[] sorted = new[] { a, b }.OrderBy(c => c).ToArray();
        // The parent filter also takes units below it, so both employees match. The child filter
        // takes only a.
        Assert.Equal(sorted, Codes(Employees(both, parent: (short)parent)));
        Assert.Equal(new[] { a }, Codes(Employees(both, parent: (short)child)));
        // A unit id that doesn't exist in the list is ignored; only a, in the child unit, matches.
        Assert.Equal(new[] { a }, Codes(Employees(both, levels: child + "," + (child + 100000))));
        Assert.Equal(new[] { a }, Codes(Employees(both, gender: "Female")));
        Assert.Equal(new[] { a }, Codes(Employees(both, status: "Active")));
        // NotExists keeps the employees without a card, so only b.
        Assert.Equal(new[] { b }, Codes(Employees(both, swipe: "NotExists")));
        // b's code without its tag, then " rep", matches b's first name, a space and the start of
        // the last name 'Report', despite the case difference. a's hex digits differ, so a doesn't
        // match.
        Assert.Equal(new[] { b }, Codes(Employees(both, name: b.Substring(4) + " rep")));
        // Given b, who has nobody reporting to them, only b comes back.
        Assert.Equal(new[] { b }, Codes(Employees(both, self: second)));
        // Given a, both come back: a itself and b, who reports to a.
        Assert.Equal(sorted, Codes(Employees(both, self: first)));
        string group = NewCode();
        int groupId = Insert("insert into TA_Tbl_UserGroup(GroupName) values(@G)", ("@G", group));
        // The new group holds rights on the child unit only, so the group filter leaves a.
        Db.Scalar("insert into TA_Tbl_LevelRights(UserGroup_Id, LevelId) values(@G, @L)", ("@G", groupId), ("@L", child.ToString()));
        Assert.Equal(new[] { a }, Codes(Employees(both, group: group)));
    }

    [Fact]
    public void DocumentExpiry_ListsThePassportsAndVisasThatExpireBetweenTheDates()
    {
        string code = NewCode();
        // The passport expires in month 3 and the visa in month 6.
        Employee(code, passport: "2091-03-05", visa: "2091-06-01");
        Func<string, string, string[]> documents = (from, to) => reports.SelectDocumentExpiry(from, to, code, 0, "", "", 0, 0, "", "", "", 0, 0, "Both", 0)
            .Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["Document"])).ToArray();
        // A bounded range over month 3 holds only the passport.
        Assert.Equal(new[] { "Passport" }, documents("01-Mar-2091", "31-Mar-2091"));
        // An empty to date leaves the range open-ended, so both documents are listed, passport
        // first.
        Assert.Equal(new[] { "Passport", "Visa" }, documents("01-Mar-2091", ""));
        // From day 6 the passport's day 5 is already past, leaving the visa.
        Assert.Equal(new[] { "Visa" }, documents("06-Mar-2091", ""));
    }

    [Fact]
    public void LeavePolicyNotAllocated_LeavesOutWhoHasAPolicyOverTheDates()
    {
        string with = NewCode(), without = NewCode(), inactive = NewCode();
        int employee = Employee(with);
        Employee(without);
        Employee(inactive, active: 0);
        // The policy covers the whole of 2091.
        Db.Scalar("insert into TA_Tbl_EmpLeavePolicy(Employee_Auto_Id, Policy_Id, From_Date, To_Date) values(@E, 1, '2091-01-01', '2091-12-31')", ("@E", employee));
        Func<string, string, string[]> missing = (from, to) => Codes(reports.LeavePolicyNotAllocationReport(from, to, "", "", with + "," + without + "," + inactive, 0, 0, "", "", "", 0, 0, "Both", 0));
        // December to January only partly overlaps the policy, yet with is still left out.
        // inactive is never listed.
        Assert.Equal(new[] { without }, missing("01-Dec-2091", "31-Jan-2092"));
        // A range wholly after the policy lists with again, next to without.
        Assert.Equal(new[] { with, without }.OrderBy(c => c).ToArray(), missing("01-Jan-2092", "31-Jan-2092"));
    }

    [Fact]
    public void ShiftAllocations_TheTemporaryOneAndOffsCount_DaysWithoutAreListed()
    {
        string code = NewCode();
        int employee = Employee(code), shift = Shift("G40s");
        Allocate("TA_Tbl_PermanentShiftAllocation", employee, 2091, 3, 1, shift);
        // A temporary allocation of -1 on day 2, in its own table.
        Allocate("TA_Tbl_TemporaryShiftAllocation", employee, 2091, 3, 2, -1);
        // Day 1 counts as allocated through the permanent table.
        Assert.Equal(1, reports.SelectShiftNotAllocatedEmployees("Day1Shift", employee, 2091, 3));
        // Day 2 counts through the temporary table, so -1 is a value that counts.
        Assert.Equal(1, reports.SelectShiftNotAllocatedEmployees("Day2Shift", employee, 2091, 3));
        // Day 3 has no allocation in either table.
        Assert.Equal(0, reports.SelectShiftNotAllocatedEmployees("Day3Shift", employee, 2091, 3));
        // Text beyond a day column's name gives 0 instead of widening the match.
        Assert.Equal(0, reports.SelectShiftNotAllocatedEmployees("Day1Shift or 1=1", employee, 2091, 3));
        var days = reports.SelectNotAllocationReport("01-Mar-2091", "04-Mar-2091", "", "", code, 0, 0, "", "", "", 0, 0, "Both", 0).Tables[0].Rows.Cast<DataRow>()
            .Select(r => Convert.ToDateTime(r["NotAllocatedDate"]).Day).ToArray();
        // Of days 1 to 4, only 3 and 4 lack an allocation in both tables.
        Assert.Equal(new[] { 3, 4 }, days);
        // Without dates the report has no rows.
        Assert.Empty(reports.SelectNotAllocationReport("", "", "", "", code, 0, 0, "", "", "", 0, 0, "Both", 0).Tables[0].Rows.Cast<DataRow>());
        var onDay = reports.SelectPermanentShiftReport("01-Mar-2091", "", code, "", 0, 0, "", "", "", 0, 0, "Both", 0, 0).Tables[0];
        // On day 1 the report names the permanent shift by its short name.
        Assert.Equal("G40s", onDay.Rows[0]["Shift_ShortName"]);
        // A shift filter for an id other than the allocated one leaves nothing.
        Assert.Empty(reports.SelectPermanentShiftReport("01-Mar-2091", "", code, "", 0, 0, "", "", "", 0, 0, "Both", shift + 1, 0).Tables[0].Rows.Cast<DataRow>());
    }

    [Fact]
    public void RawData_TakesTheWholeToDay_AndProcessedPunchesAreNoneYet()
    {
        string code = NewCode();
        Employee(code, card: code);
        // Terminal 0. One punch is late on day 5; the other is at midnight, the start of day 6.
        Db.Scalar("insert into TA_Tbl_RawData(Terminal_Id, SwipeCardNo, PunchTime) values(0, @C, '2091-03-05 23:30:00'), (0, @C, '2091-03-06 00:00:00')", ("@C", code));
        // A to date of day 5 takes that whole day up to, but not including, the next midnight, so
        // only the 23:30 punch is counted.
        Assert.Single(reports.RawData("05-Mar-2091", "05-Mar-2091", code, "", "", 0, 0, 0, 0, "Both", 0, 0).Tables[0].Rows.Cast<DataRow>());
        // The dashboard, given only a from date, lists both punches.
        Assert.Equal(2, reports.RawDataDashBoard("05-Mar-2091", "", code, "", "", 0, 0, 0, 0, "Both", 0).Tables[0].Rows.Count);
        // Passing 1 instead of 0 in the argument after the gender returns no rows for the same
        // employee.
        Assert.Empty(reports.RawData("05-Mar-2091", "06-Mar-2091", code, "", "", 0, 0, 0, 0, "Both", 1, 0).Tables[0].Rows.Cast<DataRow>());
    }
}
