/*
 * Drives the payroll pages of the running site through SiteClient, then checks the database rows
 * that the pages and the business classes leave behind. Each test builds its own company,
 * employees, a February 2026 month closure and processed days through small insert helpers, so
 * every asserted number follows from those rows alone. The constructor runs Dispose first, then
 * makes sure the admin login that the page tests sign in with exists. Field and Link find the
 * posted names and postback targets of server controls in the returned HTML, so no
 * naming-container prefix is hard-coded.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The payroll discrepancy grid, the reprocess popup, the payroll report and the payslip grid through the running site; then the rules under them.</summary>
public class PayrollTests : IDisposable
{
    // Employees are coded "G33..." with cards "G33c...", companies named "G33t..."; each test clears what earlier runs left.
    public PayrollTests()
    {
        // Clearing before inserting means a run that died midway leaves no stale closures or
        // payslips to change these counts. The insert ignores an existing login instead of failing
        // on it.
        Dispose();
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g33admin', @P, 1, 1)", ("@P", Index.PasswordHash("admin")));
    }

    /// <summary>
    /// Selects the month closure ids of every test company. Dispose deletes the summary and daily
    /// rows through it before the closures and org levels it reads from are removed; in the other
    /// order it would match nothing and leave those rows behind.
    /// </summary>
    const string OfCompanies = "(select MonthClosure_Id from TA_Tbl_MonthClosure where OrgLevel_Id in (select Level_Id from TA_Tbl_OrgLevel where Level_Name like 'G33t%'))";

    /// <summary>
    /// Salary rows go before employees because they are found through the employee table. Processed
    /// and raw rows are matched by the card prefix "G33c", which the "G33%" pattern for employees
    /// and payslips also covers.
    /// </summary>
    public void Dispose() => Db.Scalar(
        "delete from TA_Tbl_PayrollSummary where MonthClosure_Id in " + OfCompanies + "; delete from TA_Tbl_PayrollDaily where MonthClosure_Id in " + OfCompanies + "; " +
        "delete from TA_Tbl_MonthClosure where OrgLevel_Id in (select Level_Id from TA_Tbl_OrgLevel where Level_Name like 'G33t%'); " +
        "delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'G33c%'; delete from TA_Tbl_RawData where SwipeCardNo like 'G33c%'; delete from TA_Tbl_Payslip where Employee_Code_Id like 'G33%'; " +
        "delete from TA_Tbl_EmployeeSalary where Employee_Auto_Id in (select Employee_Auto_Id from TA_Tbl_Employee where Employee_Code_Id like 'G33%'); " +
        "delete from TA_Tbl_Employee where Employee_Code_Id like 'G33%'; delete from TA_Tbl_OrgLevel where Level_Name like 'G33t%'; delete from TA_Tbl_Login where Login_Name='g33admin'");

    /// <summary>
    /// Six hex characters of a fresh GUID keep the codes of repeated runs apart.
    /// </summary>
    static string Tag() => Guid.NewGuid().ToString("N").Substring(0, 6);

    /// <summary>
    /// Db.Scalar returns the value of the trailing select, which is the new level's id. The "G33t"
    /// prefix is what Dispose matches.
    /// </summary>
    static int Company() => Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values(@N, 1, 0); select last_insert_id()", ("@N", "G33t" + Tag())));

    /// <summary>
    /// Returns the code "G33"+tag and hands back the card "G33c"+tag. Processed and raw data are
    /// keyed by the card, not the code.
    /// </summary>
    static string Employee(int company, out string card)
    {
        string tag = Tag();
        card = "G33c" + tag;
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, SwipeCardNo, Is_Active, Level_Id) values(@C, @C, @S, 1, @L)", ("@C", "G33" + tag), ("@S", card), ("@L", company));
        return "G33" + tag;
    }

    /// <summary>
    /// Every closure spans 1–28 February 2026, the period that the page queries and the day rows
    /// use.
    /// </summary>
    static int Closure(int company) => Convert.ToInt32(Db.Scalar("insert into TA_Tbl_MonthClosure(OrgLevel_Id, MonthClosure_Month, MonthClosure_Year, MonthClosure_StartDate, " +
        "MonthClosure_EndDate, MonthClosure_ClosingDate) values(@C, 'February', 2026, '2026-02-01', '2026-02-28', '2026-02-28'); select last_insert_id()", ("@C", company)));

    /// <summary>
    /// Writes one processed day for a card, with fixed 09:00–17:00 punches, the leave type, and the
    /// worked hours as hh:mm text. The date is dd/MM/yyyy text.
    /// </summary>
    static void Day(string card, string date, string leaveType, string hours = "08:00") =>
        Db.Scalar("insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, InTime, OutTime, HrsWork, LeaveType) values(@S, @D, '09:00', '17:00', @H, @T)",
            ("@S", card), ("@D", date), ("@H", hours), ("@T", leaveType));

    /// <summary>
    /// The column name is pasted into the SQL, so only fixed column names from these tests belong
    /// here. When there is no summary row the result is null, which the last test relies on.
    /// </summary>
    static object Summary(int closure, string code, string column) => Db.Scalar("select s." + column + " from TA_Tbl_PayrollSummary s join TA_Tbl_Employee e on e.Employee_Auto_Id=s.Employee_Auto_Id " +
        "where s.MonthClosure_Id=@M and e.Employee_Code_Id=@C", ("@M", closure), ("@C", code));

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g33admin", "admin");
        return web;
    }

    /// <summary>
    /// Matches a name attribute that ends in the id, with an optional "$"-separated container
    /// prefix, and returns the full posted name. It returns an empty string when the control is not
    /// on the page.
    /// </summary>
    static string Field(SiteClient web, string id) => Regex.Match(web.Html, "name=\"((?:[^\"]*\\$)?" + Regex.Escape(id) + ")\"").Groups[1].Value;

    /// <summary>
    /// Does the same for a link's __doPostBack target, whose quotes arrive HTML-encoded as
    /// &amp;#39;.
    /// </summary>
    static string Link(SiteClient web, string id) => Regex.Match(web.Html, "__doPostBack\\(&#39;((?:[^&]*\\$)?" + Regex.Escape(id) + ")&#39;").Groups[1].Value;

    [Fact]
    public void DiscrepancyGridListsOpenDaysAndContinueProcessesThePayroll()
    {
        int company = Company();
        string code = Employee(company, out string card);
        int closure = Closure(company);
        // The 2nd is an ordinary present day. The 5th has no leave type and no hours, which makes
        // it the open day the grid must list, with that day's 10:04 swipe beside it.
        Day(card, "02/02/2026", "P", "09:30");
        Day(card, "05/02/2026", "", "");
        Db.Scalar("insert into TA_Tbl_RawData(Terminal_Id, SwipeCardNo, PunchTime) values(7, @S, '2026-02-05 10:04:00')", ("@S", card));
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_PayrollProcessGrid.aspx?StartDate=2026-02-01&EndDate=2026-02-28&LevelID=" + company + "&MonClosureId=" + closure);
            Assert.Contains(code, web.Html);
            Assert.Contains("05-Feb-2026", web.Html);
            Assert.Contains("10:04", web.Html);
            Assert.DoesNotContain("02-Feb-2026", web.Html);
            // Continue processes the payroll, and the page then links on to this closure's view.
            web.PostBack(eventTarget: Link(web, "btn_IndividualReprocess"));
            Assert.Contains("Payroll has been processed.", web.Html);
            Assert.Contains("TA_UI_Transactions_MonthClosureView.aspx?MonthClose_Id=" + closure, web.Html);
        }
        // The closure is flagged as processed. The 09:30 worked on the 2nd sums to 9.5 hours, and
        // the open 5th adds nothing.
        Assert.Equal(1, new MonthClosureEventData().CheckMonthClosureProcessFlag(closure));
        Assert.Equal(9.5m, Convert.ToDecimal(Summary(closure, code, "WorkedHours")));
    }

    [Fact]
    public void ReprocessPopupListsTheClosuresEmployeesAndReprocessesOnlyThePickedOne()
    {
        int company = Company();
        string first = Employee(company, out string card1), second = Employee(company, out string card2);
        int closure = Closure(company);
        Day(card1, "02/02/2026", "P");
        Day(card2, "02/02/2026", "P");
        // Both employees are processed once at 08:00 and then raised to 10:00, so the later sums
        // show who was reprocessed: only the picked employee's summary should move to 10.
        new MonthClosureEventData().ProcessPayroll(closure, MonthClosureEventData.ClosureNodes(closure));
        Db.Scalar("update TA_Tbl_ProcessedData set HrsWork='10:00' where Employee_Code_Id in (@A, @B)", ("@A", card1), ("@B", card2));
        using (var web = LoggedIn())
        {
            string popup = "Transactions/PayrollReprocessPopup.aspx?MonthCloseID=" + closure + "&LevelId=" + company + "&FromDate=2026-02-01&ToDate=2026-02-28";
            web.Get(popup);
            Assert.Contains(first, web.Html);
            Assert.Contains(second, web.Html);
            // The search posts the second code, and the list narrows to that employee alone.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "txtEmployeeId")] = second }, eventTarget: Link(web, "btnSearch"));
            Assert.Contains(second, web.Html);
            Assert.DoesNotContain(first, web.Html);
            // Reloading the popup drops the search filter before reprocessing.
            web.Get(popup);
            // With no employee picked, the first press does not process. The page answers with its
            // "Selected employees" part, where the pick is made.
            web.PostBack(eventTarget: Link(web, "btn_Reprocess"));
            Assert.Contains("Selected employees", web.Html);
            // Finds the row checkbox whose name ends in deletethis inside the table row holding
            // the first code. The pattern refuses to cross a </tr>, so it cannot take another
            // row's box.
            string box = Regex.Match(web.Html, "name=\"([^\"]*deletethis)\"(?:(?!</tr>).)*>" + first + "<", RegexOptions.Singleline).Groups[1].Value;
            // The checkbox posts back on its own, so it is sent checked, as the event target,
            // before reprocess is pressed again.
            web.PostBack(fields: new Dictionary<string, string> { [box] = "on" }, eventTarget: box);
            web.PostBack(eventTarget: Link(web, "btn_Reprocess"));
            Assert.Contains("Payroll has been processed.", web.Html);
        }
        // The picked first employee now has 10 hours; the second keeps the 8 from the first
        // processing.
        Assert.Equal(10m, Convert.ToDecimal(Summary(closure, first, "WorkedHours")));
        Assert.Equal(8m, Convert.ToDecimal(Summary(closure, second, "WorkedHours")));
    }

    [Fact]
    public void PayrollReportOffersTheClosureAndTheViewerShowsItsPayroll()
    {
        int company = Company();
        string code = Employee(company, out string card);
        int closure = Closure(company);
        // One present day of 07:45 and one absent day of 0 hours. Processing runs first so the
        // report has a summary to show.
        Day(card, "02/02/2026", "P", "07:45");
        Day(card, "03/02/2026", "A", "0");
        new MonthClosureEventData().ProcessPayroll(closure, MonthClosureEventData.ClosureNodes(closure));
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_PayRoll.aspx");
            // The duration dropdown offers the closure by its id.
            Assert.Contains("value=\"" + closure + "\"", web.Html);
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "ddlDuration")] = closure.ToString(), [Field(web, "txtEmployeeId")] = code },
                eventTarget: Link(web, "btn_View"));
            // View answers with a window.open script whose viewer URL is relative to Reports/.
            string viewer = Regex.Match(web.Html, "window.open\\('([^']*)'").Groups[1].Value;
            Assert.Contains("ReportName=MonthClosure", viewer);
            Assert.Contains("MonthClosureId=" + closure, viewer);
            web.Get("Reports/" + viewer);
            Assert.Contains(code, web.Html);
            // The 07:45 shows as 7.75 hours.
            Assert.Contains("7.75", web.Html);
        }
    }

    [Fact]
    public void PayslipGridShowsTheSalaryEarnedAndSavesThePayslip()
    {
        int company = Company();
        string code = Employee(company, out string card);
        // A cost to company of 2800, split into 2000 basic and 800 house rent, with a 150
        // provident fund deduction.
        Db.Scalar("insert into TA_Tbl_EmployeeSalary(Employee_Auto_Id, CostToCompany, BasicSalary, HouseRent_Allowance, ProvidentFund) select Employee_Auto_Id, 2800, 2000, 800, 150 " +
            "from TA_Tbl_Employee where Employee_Code_Id=@C", ("@C", code));
        // Days 1–7 absent and 8–28 present give 21 paid days out of 28.
        for (int d = 1; d <= 28; d++) Day(card, d.ToString("00") + "/02/2026", d <= 7 ? "A" : "P");
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_PayrollGridReport.aspx");
            var filters = new Dictionary<string, string> { [Field(web, "txtEmployeeId")] = code, [Field(web, "txtFromDate")] = "01-Feb-2026", [Field(web, "txtToDate")] = "28-Feb-2026" };
            web.PostBack(fields: filters, eventTarget: Link(web, "lnkbtnGrid"));
            Assert.Contains(code, web.Html);
            // Earnings prorate by 21/28 = 0.75, so 2000 becomes 1500 and 800 becomes 600, 2100 in
            // all. The 150 is taken whole, leaving 1950 net.
            Assert.Contains(">1950<", web.Html);
            web.PostBack(eventTarget: Link(web, "btnSave"));
            Assert.Contains("Payslips saved successfully.", web.Html);
            // Showing the grid again and saving a second time updates the same payslip instead of
            // adding one, and the message switches to updated.
            web.PostBack(fields: filters, eventTarget: Link(web, "lnkbtnGrid"));
            web.PostBack(eventTarget: Link(web, "btnSave"));
            Assert.Contains("Payslips updated successfully.", web.Html);
        }
        Assert.Equal(1950L, Convert.ToInt64(Db.Scalar("select NetSalary from TA_Tbl_Payslip where Employee_Code_Id=@C and PayslipMonth='February' and PayslipYear='2026'", ("@C", code))));
    }

    [Fact]
    public void PayslipGridRaisesTheOtherAllowanceOfTheRowOnTheSecondPageOnce()
    {
        int company = Company();
        string tag = "G33" + Tag();
        // The 21 employees share one tag, so the name filter finds them all and the 21st lands on
        // the grid's second page. Only that employee gets a salary: 1000 basic.
        for (int i = 1; i <= 21; i++)
            Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Is_Active, Level_Id) values(@C, @C, 1, @L)", ("@C", tag + i.ToString("00")), ("@L", company));
        Db.Scalar("insert into TA_Tbl_EmployeeSalary(Employee_Auto_Id, CostToCompany, BasicSalary) select Employee_Auto_Id, 1000, 1000 from TA_Tbl_Employee where Employee_Code_Id=@C", ("@C", tag + "21"));
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_PayrollGridReport.aspx");
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "txtEmployeeName")] = tag, [Field(web, "txtFromDate")] = "01-Feb-2026", [Field(web, "txtToDate")] = "28-Feb-2026" },
                eventTarget: Link(web, "lnkbtnGrid"));
            // Pages the grid through its own postback target with the "Page$2" argument.
            web.PostBack(eventTarget: "ctl00$BodyContentPHRpt$gvData", eventArgument: "Page$2");
            Assert.Contains(tag + "21", web.Html);
            // The allowance box posts back when it changes. Entering 100 and then 300 must leave
            // 300, not the two added together.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "txtOtherAllowance")] = "100" }, eventTarget: Field(web, "txtOtherAllowance"));
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "txtOtherAllowance")] = "300" }, eventTarget: Field(web, "txtOtherAllowance"));
            web.PostBack(eventTarget: Link(web, "btnSave"));
        }
        // concat over a missing row yields null and so an empty string. Getting "0|0|0" therefore
        // also proves that a payslip was saved for a row with no salary.
        Func<string, string> saved = c => Convert.ToString(Db.Scalar("select concat(OA, '|', TotalAdditions, '|', NetSalary) from TA_Tbl_Payslip where Employee_Code_Id=@C and PayslipMonth='February' and PayslipYear='2026'", ("@C", c)));
        // A 300 allowance over 1000 basic gives 1300 additions and, with no deductions, 1300 net.
        // A value of 400 would mean the 100 had been counted as well.
        Assert.Equal("300|1300|1300", saved(tag + "21"));
        Assert.Equal("0|0|0", saved(tag + "01"));
    }

    [Fact]
    public void PayslipProratesEarningsByPaidDaysAndKeepsDeductionsWhole()
    {
        int company = Company();
        string code = Employee(company, out string card);
        // 1000 basic and 500 dearness allowance are earnings; 100 provident fund and 20
        // professional tax are deductions.
        Db.Scalar("insert into TA_Tbl_EmployeeSalary(Employee_Auto_Id, CostToCompany, BasicSalary, Dearness_Allowance, ProvidentFund, Professional_Tax) select Employee_Auto_Id, 1500, 1000, 500, 100, 20 " +
            "from TA_Tbl_Employee where Employee_Code_Id=@C", ("@C", code));
        // The period is 1–10 February: absent on the 1st, LOP on the 2nd, present on the 3rd,
        // weekly off on the 4th. The days with no rows still count as paid.
        Day(card, "01/02/2026", "A");
        Day(card, "02/02/2026", "LOP");
        Day(card, "03/02/2026", "P");
        Day(card, "04/02/2026", "WO");
        // The requested period, not the month, sets the 10 calendar days.
        var row = new GetReports().SelectPayslipRows(code, "", "", 0, "Administrator", 0, 0, 0, "", new DateTime(2026, 2, 1), new DateTime(2026, 2, 10)).Tables[0].Rows[0];
        Assert.Equal(10, Convert.ToInt32(row["Calender_Days"]));
        Assert.Equal(1, Convert.ToInt32(row["Weekly_OFF_Days"]));
        // Paid days are 10 − 2 (absent and LOP) = 8, a ratio of 0.8. Basic 1000 becomes 800 and
        // dearness 500 becomes 400, so additions are 1200. The 120 of deductions stays whole,
        // leaving 1080 net.
        Assert.Equal(800L, Convert.ToInt64(row["BasicSalary"]));
        Assert.Equal(1200L, Convert.ToInt64(row["TotalAdditions"]));
        Assert.Equal(120L, Convert.ToInt64(row["TotalDeduction"]));
        Assert.Equal(1080L, Convert.ToInt64(row["NetSalary"]));
    }

    [Fact]
    public void ReprocessListsOnlyXmlEmployeesAndAnEmptyListMeansEveryone()
    {
        // An empty list element or empty text gives no codes, and processing reads that as
        // everyone.
        Assert.Equal("", MonthClosureEventData.EmployeeCodes("<DocumentElement />"));
        Assert.Equal("", MonthClosureEventData.EmployeeCodes(""));
        // A blank EmployeeId is skipped, and the remaining codes are joined with commas in
        // document order.
        Assert.Equal("A1,B2", MonthClosureEventData.EmployeeCodes("<NewDataSet><ReprocessEmployees><EmployeeId>A1</EmployeeId></ReprocessEmployees>" +
            "<ReprocessEmployees><EmployeeId></EmployeeId></ReprocessEmployees><ReprocessEmployees><EmployeeId>B2</EmployeeId></ReprocessEmployees></NewDataSet>"));
        int company = Company();
        string first = Employee(company, out string card1), second = Employee(company, out string card2);
        int closure = Closure(company);
        Day(card1, "02/02/2026", "P");
        Day(card2, "02/02/2026", "A");
        // "BindGrid" only lists the employees, and both of them appear.
        var listed = new EmployeeEventData().Select_EmployeeDetailsForMonthClosure("2026-02-28", "", "", company, closure, 1, 1, "BindGrid", "", "", "").Tables[0];
        Assert.Equal(2, listed.Rows.Count);
        // "Process" with XML naming only the second employee writes only that summary. The first
        // gets no row (null); the second gets one absent day from its "A".
        new EmployeeEventData().Select_EmployeeDetailsForMonthClosure("2026-02-28", "", "", company, closure, 1, 1, "Process",
            "<NewDataSet><ReprocessEmployees><EmployeeId>" + second + "</EmployeeId></ReprocessEmployees></NewDataSet>", "", "");
        Assert.Null(Summary(closure, first, "PresentDays"));
        Assert.Equal(1m, Convert.ToDecimal(Summary(closure, second, "AbsentDays")));
    }
}
