/*
 * Integration tests for attendance processing, month closure and year closure. They seed rows
 * straight into the MySQL tables, drive the running site's pages through a logged-in SiteClient,
 * and then check both the rendered HTML and the rows those pages wrote. Every seeded employee,
 * card and company carries a G32 prefix plus a random six-character tag. That lets the constructor
 * and Dispose delete them by pattern before and after each test. Several tests also call the
 * business classes (NonProcessed, MonthClosureEventData) directly to pin the rules behind the
 * pages.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Data processing, non-processed data, month and year closure through the running site; then the rules of their business methods.</summary>
public class ProcessingTests : IDisposable
{
    // Employees are coded "G32..." with cards "G32c...", companies named "G32t..."; each test clears what earlier runs left.
    public ProcessingTests()
    {
        // Clearing first matters because Dispose is not reached when a run is killed mid-test, so
        // leftover G32 rows would otherwise break the Single and count assertions.
        Dispose();
        // Insert ignore keeps an existing g32admin row instead of failing on the duplicate. The
        // stored value is Index.PasswordHash of "admin", matching the password every Login call
        // below sends.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g32admin', @P, 1, 1)", ("@P", Index.PasswordHash("admin")));
        // The data process reads shift 1 (live): 09:00-17:00, 8 hours, grace 10 minutes.
        Db.Scalar("insert into TA_Tbl_Shift(Shift_Id, Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime, Shift_GraceInTime, Shift_GraceOutTime, Shift_TotalWorkingHours, Isdeleted) " +
            "values(1, 'G32 general', 'G32', '09:00', '17:00', '10', '10', '08:00', 0) on duplicate key update Shift_StartTime='09:00', Shift_EndTime='17:00', Shift_GraceInTime='10', " +
            "Shift_GraceOutTime='10', Shift_TotalWorkingHours='08:00', Isdeleted=0, Shift_MinTimeOT=null, Shift_MaxTimeOT=null, Shift_WeekOff_OverTime=null, Shift_HoliDay_OverTime=null");
    }

    /// <summary>
    /// Payroll summary and daily rows are removed before their month closures, and closures before
    /// the companies, because each delete finds its rows through a subquery on the table deleted
    /// after it. User rights go before their group for the same reason.
    /// </summary>
    public void Dispose() => Db.Scalar(
        "delete from TA_Tbl_Holiday where Holiday_Description='G32 holiday'; delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'G32c%'; delete from TA_Tbl_RawData where SwipeCardNo like 'G32c%'; " +
        "delete from TA_Tbl_PayrollSummary where MonthClosure_Id in (select MonthClosure_Id from TA_Tbl_MonthClosure where OrgLevel_Id in (select Level_Id from TA_Tbl_OrgLevel where Level_Name like 'G32t%')); " +
        "delete from TA_Tbl_PayrollDaily where MonthClosure_Id in (select MonthClosure_Id from TA_Tbl_MonthClosure where OrgLevel_Id in (select Level_Id from TA_Tbl_OrgLevel where Level_Name like 'G32t%')); " +
        "delete from TA_Tbl_MonthClosure where OrgLevel_Id in (select Level_Id from TA_Tbl_OrgLevel where Level_Name like 'G32t%'); " +
        "delete from TA_Tbl_TempShiftAllocation where EmployeeId like 'G32%'; delete from TA_Tbl_YearClosure where LeaveType_Id=999 and YearSettings_Id=999; delete from TA_Tbl_Employee where Employee_Code_Id like 'G32%'; delete from TA_Tbl_OrgLevel where Level_Name like 'G32t%'; delete from TA_Tbl_Login where Login_Name in ('g32admin', 'g32view'); " +
        "delete r from TA_Tbl_UserRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName='G32t viewers'; delete from TA_Tbl_UserGroup where GroupName='G32t viewers'");

    /// <summary>
    /// The first six hex digits of a new GUID give each test its own names, so tests in one run do
    /// not collide on employee codes or cards.
    /// </summary>
    static string Tag() => Guid.NewGuid().ToString("N").Substring(0, 6);

    /// <summary>
    /// Creates an active employee whose code is "G32"+tag and whose swipe card is "G32c"+tag. The
    /// code is returned and the card comes back through the out parameter. The card prefix is what
    /// ProcessedData and RawData rows are matched and deleted by.
    /// </summary>
    static string Employee(out string card)
    {
        string tag = Tag();
        card = "G32c" + tag;
        // The code doubles as the name, so seeing the code in a page also shows the employee's row
        // was rendered.
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, SwipeCardNo, Is_Active) values(@C, @C, @S, 1)", ("@C", "G32" + tag), ("@S", card));
        return "G32" + tag;
    }

    /// <summary>
    /// Terminal 0 and a parsed local timestamp. Tests expect the resulting processed rows to carry
    /// the card number in Employee_Code_Id.
    /// </summary>
    static void Punch(string card, string at) => Db.Scalar("insert into TA_Tbl_RawData(Terminal_Id, SwipeCardNo, PunchTime) values(0, @S, @T)", ("@S", card), ("@T", DateTime.Parse(at)));

    /// <summary>
    /// Reads one column of the processed row for a card and a dd/MM/yyyy date as a string; a
    /// missing row or null value converts to an empty string. The column name is concatenated into
    /// the SQL, so callers pass only literal column names.
    /// </summary>
    static string Processed(string card, string date, string column) =>
        Convert.ToString(Db.Scalar("select " + column + " from TA_Tbl_ProcessedData where Employee_Code_Id=@S and `Date`=@D", ("@S", card), ("@D", date)));

    /// <summary>
    /// Each call returns a fresh client already logged in as g32admin. Callers dispose it with
    /// using.
    /// </summary>
    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g32admin", "admin");
        return web;
    }

    /// <summary>
    /// Finds the posted name of a control: either the bare id or the id after a naming-container
    /// path ending in '$', such as ctl00$BodyContentPH$btn_Submit. With no match it yields an empty
    /// string, which the postback then sends as a field named "".
    /// </summary>
    static string Field(SiteClient web, string id) => Regex.Match(web.Html, "name=\"((?:[^\"]*\\$)?" + Regex.Escape(id) + ")\"").Groups[1].Value;

    [Fact]
    public void DataProcessTurnsPunchesIntoTheDaysAttendance()
    {
        // A second employee with no punches that day is created so the absent case can be checked.
        Employee(out string card);
        Employee(out string absent);
        // Shift 1 runs 09:00-17:00 with 8 hours. These three punches give first in 09:30 and last
        // out 16:00, and the noon punch must not count as either.
        Punch(card, "2026-03-10 09:30:00");
        Punch(card, "2026-03-10 12:00:00");
        Punch(card, "2026-03-10 16:00:00");
        // A one-day holiday on 9 March, so punches that day count as holiday overtime instead of
        // normal attendance.
        Db.Scalar("insert into TA_Tbl_Holiday(Holiday_Type, Holiday_FromDate, Holiday_ToDate, Holiday_Description, YearSettings_Id) values('G', '2026-03-09', '2026-03-09', 'G32 holiday', 0)");
        Punch(card, "2026-03-09 10:00:00");
        Punch(card, "2026-03-09 14:15:00");
        // A three-day holiday from 17 to 19 March. The punch on the 18th checks that a day inside
        // the range counts, not only the From date.
        Db.Scalar("insert into TA_Tbl_Holiday(Holiday_Type, Holiday_FromDate, Holiday_ToDate, Holiday_Description, YearSettings_Id) values('G', '2026-03-17', '2026-03-19', 'G32 holiday', 0)");
        Punch(card, "2026-03-18 09:00:00");
        Punch(card, "2026-03-18 13:45:00");
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_DataProcess.aspx");
            // Submitting the data process page with its default fields is what turns the raw
            // punches above into processed rows.
            web.PostBack(submitButton: Field(web, "btn_Submit"));
            Assert.Contains("Datas has been Processed", web.Html);
        }
        Assert.Equal("P", Processed(card, "10/03/2026", "LeaveType"));
        Assert.Equal("09:30", Processed(card, "10/03/2026", "InTime"));
        Assert.Equal("16:00", Processed(card, "10/03/2026", "OutTime"));
        // 09:30 to 16:00 gives 6:30 worked. LateIn is 00:30:00 against the 09:00 start, past the
        // 10-minute grace. EarlyOut is 01:00 against 17:00, and HrsLess is 8:00 - 6:30 = 1:30. The
        // differing formats (two-digit hours, seconds, no leading zero) are what the process
        // writes.
        Assert.Equal("06:30", Processed(card, "10/03/2026", "HrsWork"));
        Assert.Equal("00:30:00", Processed(card, "10/03/2026", "LateIn"));
        Assert.Equal("01:00", Processed(card, "10/03/2026", "EarlyOut"));
        Assert.Equal("1:30", Processed(card, "10/03/2026", "HrsLess"));
        // An active employee with no punch on a processed day is marked absent.
        Assert.Equal("A", Processed(absent, "10/03/2026", "LeaveType"));
        // On the holiday, 10:00 to 14:15 gives 4:15 of holiday overtime, and no lateness is
        // charged.
        Assert.Equal("4:15", Processed(card, "09/03/2026", "HolOT"));
        Assert.Equal("0", Processed(card, "09/03/2026", "LateIn"));
        // The 18th falls inside the 17-19 holiday, so 09:00 to 13:45 gives 4:45 holiday overtime.
        Assert.Equal("4:45", Processed(card, "18/03/2026", "HolOT"));
    }

    [Fact]
    public void NonProcessedDataListsTheDaysOpenPunches()
    {
        string code = Employee(out string card);
        Punch(card, "2026-03-11 08:55:00");
        // A punch from a card with no employee behind it, sharing the G32c prefix so it is still
        // cleared by Dispose.
        Punch("G32c" + Tag(), "2026-03-11 09:05:00");
        using (var web = LoggedIn())
        {
            // The page takes the day as a dd/MM/yyyy query value, while the direct call below
            // takes yyyy-MM-dd.
            web.Get("Transactions/TA_UI_Transaction_NonProcessedData.aspx?Fromdate=11/03/2026");
            Assert.Contains(code, web.Html);
        }
        var ds = new NonProcessed().SelectNonProcessedData("2026-03-11");
        // Table 2 of the result lists the employee with open punches once by code. Table 0 holds
        // exactly one of the two G32c punches of that day.
        Assert.Single(ds.Tables[2].Select("Employee_Code_Id='" + code + "'"));
        Assert.Single(ds.Tables[0].Select("SwipeCardNo like 'G32c%'"));
        // Giving the day a leave type marks it processed. Table 3 must then drop the card, so only
        // rows with no leave type count as open.
        Db.Scalar("update TA_Tbl_ProcessedData set LeaveType='P' where Employee_Code_Id=@S", ("@S", card));
        Assert.Empty(new NonProcessed().SelectNonProcessedData("2026-03-11").Tables[3].Select("SwipeCardNo='" + card + "'"));
    }

    [Fact]
    public void RawPunchesKeepTheFirstInAndLastOut()
    {
        Employee(out string card);
        // Punches are inserted out of order; the noon punch comes first.
        Punch(card, "2026-03-12 12:00:00");
        Punch(card, "2026-03-12 08:00:00");
        Punch(card, "2026-03-12 18:15:00");
        // No page is called, yet the processed row already holds 08:00 as earliest in and 18:15 as
        // latest out, whatever order the punches were inserted in.
        Assert.Equal("08:00", Processed(card, "12/03/2026", "InTime"));
        Assert.Equal("18:15", Processed(card, "12/03/2026", "OutTime"));
        // A day built only from raw punches has an empty leave type until a data process sets it.
        Assert.Equal("", Processed(card, "12/03/2026", "LeaveType"));
    }

    [Fact]
    public void MonthClosureAddedShowsInTheListAndAnOverlapIsRefused()
    {
        // A fresh company (level type 1, no parent). The multi-statement query returns its new id
        // through last_insert_id.
        int company = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values(@N, 1, 0); select last_insert_id()", ("@N", "G32t" + Tag())));
        using (var web = LoggedIn())
        {
            // The same January 2026 period is saved twice. The first round must succeed and the
            // second must be refused as overlapping.
            for (int round = 0; round < 2; round++)
            {
                web.Get("Transactions/TA_UI_Transactions_MonthClosureAdd.aspx");
                // Dates go in dd-MMM-yyyy form, and the list page later shows the end date the
                // same way.
                web.PostBack(fields: new Dictionary<string, string> { [Field(web, "ddlCompany")] = company.ToString(), [Field(web, "ddl_Month")] = "01",
                    [Field(web, "ddl_Year")] = "2026", [Field(web, "txt_StartDate")] = "01-Jan-2026", [Field(web, "txt_EndDate")] = "31-Jan-2026" }, submitButton: Field(web, "btn_Save"));
                Assert.Contains(round == 0 ? "Month closure added successfully" : "A month closure already covers this period", web.Html);
            }
            web.Get("Transactions/TA_UI_Transactions_MonthClosure.aspx");
            Assert.Contains("January 2026", web.Html);
            Assert.Contains("31-Jan-2026", web.Html);
        }
        var closures = new MonthClosureEventData();
        // CheckMonthClosure_Insert returns 1 when the range overlaps an existing closure of the
        // company: 15 Jan-10 Feb overlaps 1-31 Jan. It returns 0 for February, which touches
        // nothing.
        Assert.Equal(1, closures.CheckMonthClosure_Insert(company, "2026-01-15", "2026-02-10"));
        Assert.Equal(0, closures.CheckMonthClosure_Insert(company, "2026-02-01", "2026-02-28"));
    }

    [Fact]
    public void MonthClosurePreviewShowsTheProcessedDaysOfTheClosure()
    {
        // Builds a company, an employee in it, and a February 2026 closure with no closing date.
        int company = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values(@N, 1, 0); select last_insert_id()", ("@N", "G32t" + Tag())));
        string code = Employee(out string card);
        Db.Scalar("update TA_Tbl_Employee set Level_Id=@L where Employee_Code_Id=@C", ("@L", company), ("@C", code));
        int closure = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_MonthClosure(OrgLevel_Id, MonthClosure_Month, MonthClosure_Year, MonthClosure_StartDate, MonthClosure_EndDate) " +
            "values(@C, 'February', 2026, '2026-02-01', '2026-02-28'); select last_insert_id()", ("@C", company)));
        // Two February days and one in March. The March row (04/03) lies outside the closure and
        // must not be counted.
        Db.Scalar("insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, HrsWork, NormOT, LateIn, LeaveType) values(@S, '02/02/2026', '08:30', '1:15', '00:20:00', 'P'), " +
            "(@S, '03/02/2026', '0', '0', '0', 'A'), (@S, '04/03/2026', '09:00', '0', '0', 'P')", ("@S", card));
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_MonthClosurePreview.aspx?MonthClose_Id=" + closure);
            // Preview data appears only after the View button posts back.
            web.PostBack(eventTarget: "ctl00$BodyContentPH$btn_View");
            Assert.Contains(code, web.Html);
        }
        // The empty third argument is passed as is; the first row is taken as the employee's only
        // row.
        var row = new MonthClosureEventData().SelectTempPayrollDetails(closure, code, "").Tables[0].Rows[0];
        // Hours are turned into decimals: 08:30 gives 8.5, NormOT 1:15 gives 1.25, and LateIn
        // 00:20:00 gives 20/60, shown as 0.33.
        Assert.Equal(8.5m, Convert.ToDecimal(row["HoursWorked"]));
        Assert.Equal(1.25m, Convert.ToDecimal(row["NormalOT"]));
        Assert.Equal(0.33m, Convert.ToDecimal(row["LateInHours"]));
        // Of the two February days, the 'P' day counts as present and the 'A' day as absent.
        Assert.Equal(1, Convert.ToInt32(row["PresentDays"]));
        Assert.Equal(1, Convert.ToInt32(row["AbsentDays"]));
    }

    [Fact]
    public void MonthClosureViewProcessesThePayrollOnceAndSendsOpenDaysToTheDiscrepancies()
    {
        int company = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values(@N, 1, 0); select last_insert_id()", ("@N", "G32t" + Tag())));
        string code = Employee(out string card);
        Db.Scalar("update TA_Tbl_Employee set Level_Id=@L where Employee_Code_Id=@C", ("@L", company), ("@C", code));
        // Unlike the preview test, this closure has a closing date set.
        int closure = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_MonthClosure(OrgLevel_Id, MonthClosure_Month, MonthClosure_Year, MonthClosure_StartDate, MonthClosure_EndDate, MonthClosure_ClosingDate) " +
            "values(@C, 'February', 2026, '2026-02-01', '2026-02-28', '2026-02-28'); select last_insert_id()", ("@C", company)));
        // The 05/02 row has an empty leave type, an open day, which must stop payroll processing.
        Db.Scalar("insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, InTime, OutTime, HrsWork, NormOT, LeaveType) values(@S, '02/02/2026', '09:00', '18:30', '09:30', '1:30', 'P'), " +
            "(@S, '03/02/2026', '0', '0', '0', '0', 'A'), (@S, '05/02/2026', '10:00', '10:00', '', '0', '')", ("@S", card));
        string page = "Transactions/TA_UI_Transactions_MonthClosureView.aspx?MonthClose_Id=" + closure;
        using (var web = LoggedIn())
        {
            web.Get(page);
            Assert.Contains("February", web.Html);
            // With the open day present, saving sends the user to the payroll process grid
            // (checked in URL or HTML), and the process flag stays 0.
            web.PostBack(eventTarget: "ctl00$BodyContentPH$btn_Save");
            Assert.Contains("PayrollProcessGrid.aspx", web.Url.ToString() + web.Html);
            Assert.Equal(0, new MonthClosureEventData().CheckMonthClosureProcessFlag(closure));
            // Deleting the open day clears the way for the payroll to be processed.
            Db.Scalar("delete from TA_Tbl_ProcessedData where Employee_Code_Id=@S and LeaveType=''", ("@S", card));
            web.Get(page);
            web.PostBack(eventTarget: "ctl00$BodyContentPH$btn_Save");
            Assert.Contains("The data has been processed for payroll", web.Html);
            // A second save on the same closure is refused, so the payroll is written once.
            web.PostBack(eventTarget: "ctl00$BodyContentPH$btn_Save");
            Assert.Contains("The data has already been processed", web.Html);
            web.PostBack(eventTarget: "ctl00$BodyContentPH$btn_View");
            Assert.Contains(code, web.Html);
        }
        Assert.Equal(1, new MonthClosureEventData().CheckMonthClosureProcessFlag(closure));
        // The summary holds 1 present day, 09:30 as 9.5 worked hours, and 1:30 as 90 normal OT
        // minutes.
        Assert.Equal(1m, Convert.ToDecimal(Db.Scalar("select PresentDays from TA_Tbl_PayrollSummary where MonthClosure_Id=@M", ("@M", closure))));
        Assert.Equal(9.5m, Convert.ToDecimal(Db.Scalar("select WorkedHours from TA_Tbl_PayrollSummary where MonthClosure_Id=@M", ("@M", closure))));
        Assert.Equal(90, Convert.ToInt32(Db.Scalar("select NormOTMins from TA_Tbl_PayrollSummary where MonthClosure_Id=@M", ("@M", closure))));
        // Two daily rows remain after the open day was deleted: the present and the absent day.
        Assert.Equal(2L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_PayrollDaily where MonthClosure_Id=@M", ("@M", closure))));
        // The closure id goes in as a string. After the call the closure's payroll summary rows
        // are gone.
        new MonthClosureEventData().DeleteMonthCloureDetails(closure.ToString(), 1);
        Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_PayrollSummary where MonthClosure_Id=@M", ("@M", closure))));
    }

    [Fact]
    public void MonthClosureViewDeletesAClosureOnlyForAGroupWithTheDeleteRight()
    {
        int company = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values(@N, 1, 0); select last_insert_id()", ("@N", "G32t" + Tag())));
        // A closing date is set here too, as in the payroll test.
        int closure = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_MonthClosure(OrgLevel_Id, MonthClosure_Month, MonthClosure_Year, MonthClosure_StartDate, MonthClosure_EndDate, MonthClosure_ClosingDate) " +
            "values(@C, 'February', 2026, '2026-02-01', '2026-02-28', '2026-02-28'); select last_insert_id()", ("@C", company)));
        // A group with only view rights on page 27 and a g32view login in it. It has no delete
        // right, so the delete must be refused.
        Db.Scalar("insert into TA_Tbl_UserGroup(GroupName) values('G32t viewers'); insert into TA_Tbl_UserRights(UserGroup_Id, Page_Id, viewPrv) values(last_insert_id(), 27, 1); " +
            "insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) select 'g32view', @P, 1, UserGroup_Id from TA_Tbl_UserGroup where GroupName='G32t viewers'", ("@P", Index.PasswordHash("admin")));
        // Counts the closure row, to check that it survives the refused delete and is gone after
        // the allowed one.
        Func<long> closures = () => Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_MonthClosure where MonthClosure_Id=@M", ("@M", closure)));
        string page = "Transactions/TA_UI_Transactions_MonthClosureView.aspx?MonthClose_Id=" + closure;
        using (var web = new SiteClient())
        {
            web.Login("g32view", "admin");
            web.Get(page);
            web.PostBack(eventTarget: "ctl00$BodyContentPH$btn_Delete");
            // The refusal comes back as a script alert in the page, not as an error status.
            Assert.Contains("alert('You do not have sufficient rights. Contact the administrator.')", web.Html);
        }
        Assert.Equal(1L, closures());
        using (var web = LoggedIn())
        {
            web.Get(page);
            web.PostBack(eventTarget: "ctl00$BodyContentPH$btn_Delete");
            Assert.Contains("Month closure data has been deleted successfully", web.Html);
        }
        Assert.Equal(0L, closures());
    }

    [Fact]
    public void DataReprocessingRebuildsTheChosenEmployeesDaysFromTheirPunches()
    {
        string code = Employee(out string card);
        // The employee's numeric id, which the temporary selection table needs.
        int emp = Convert.ToInt32(Db.Scalar("select Employee_Auto_Id from TA_Tbl_Employee where Employee_Code_Id=@C", ("@C", code)));
        // Tomorrow's date, built from today's. Punches are written as yyyy-MM-dd and processed
        // rows are looked up as dd/MM/yyyy.
        DateTime day = DateTime.Today.AddDays(1);
        Punch(card, day.ToString("yyyy-MM-dd") + " 09:00:00");
        Punch(card, day.ToString("yyyy-MM-dd") + " 17:00:00");
        string date = day.ToString("dd/MM/yyyy");
        // Corrupts the processed row so the test can see reprocessing rebuild it from the punches.
        Db.Scalar("update TA_Tbl_ProcessedData set InTime='07:00', HrsWork='10:00', LeaveType='P' where Employee_Code_Id=@S", ("@S", card));
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transaction_DataReprocessing.aspx");
            // Saving with no employee selected only prompts to add employees.
            web.PostBack(submitButton: Field(web, "btn_Save"));
            Assert.Contains("Click the Add button to select employees", web.Html);
            // The selection table is keyed by the logged-in user's employee id. The row inserted
            // next is what the grid shows for this login.
            int login = Convert.ToInt32(Db.Scalar("select Employee_Auto_Id from TA_Tbl_Login where Login_Name='g32admin'"));
            Db.Scalar("insert into TA_Tbl_TempShiftAllocation(EmpID, EmployeeId, EmployeeName, LoginEmployeeId) values(@E, @C, @C, @L)", ("@E", emp), ("@C", code), ("@L", login));
            // A paging postback reloads the grid so the inserted selection appears.
            web.PostBack(eventTarget: "ctl00$BodyContentPH$grv_Employees", eventArgument: "Page$1");
            Assert.Contains(code, web.Html);
            // The date fields take dd-MMM-yyyy with invariant month names, so the month parses the
            // same whatever the machine's culture.
            string d = day.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "txt_StartDate")] = d, [Field(web, "txt_ToDate")] = d }, submitButton: Field(web, "btn_Save"));
            Assert.Contains("Data reprocessing saved successfully", web.Html);
        }
        // Reprocessing restores 09:00 from the punch. The leave type goes back to empty, as for
        // any day built from punches alone.
        Assert.Equal("09:00", Processed(card, date, "InTime"));
        Assert.Equal("", Processed(card, date, "LeaveType"));
    }

    [Fact]
    public void YearClosurePagesOpenAndListTheCategoriesToChooseFrom()
    {
        // A tagged category, removed in finally because Dispose does not clear categories.
        string category = "G32cat" + Tag();
        Db.Scalar("insert into TA_Tbl_EmployeeCategory(CategoryName) values(@N)", ("@N", category));
        try
        {
            using (var web = LoggedIn())
            {
                web.Get("Transactions/TA_UI_Transactions_YearClosure.aspx");
                Assert.Contains("Year closure", web.Html);
                // The add button redirects to the add page, checked through the final URL.
                web.PostBack(eventTarget: "ctl00$BodyContentPH$btn_add");
                Assert.Contains("TA_UI_Transactions_YearClosureAdd.aspx", web.Url.ToString());
                web.Get("Transactions/TA_UI_Transaction_YearClosure_Modify.aspx");
                Assert.Contains("Year closure modify", web.Html);
                // The modify page lists employee categories to choose from, including the one just
                // inserted.
                Assert.Contains(category, web.Html);
            }
        }
        finally { Db.Scalar("delete from TA_Tbl_EmployeeCategory where CategoryName=@N", ("@N", category)); }
    }

    [Fact]
    public void YearClosureModifyChangesTheCarriedDaysAndRefusesTooMuchEncashment()
    {
        string code = Employee(out string card);
        // Leave type and year settings 999 mark this row for Dispose. Carry 2, quota 10, borrow 0,
        // taken 3, encashment 1.
        Db.Scalar("insert into TA_Tbl_YearClosure(Employee_Auto_Id, LeaveType_Id, YearSettings_Id, Carry_PrevYear, Current_Quota, Borrow_NextYear, Leave_Taken, Encashment) " +
            "select Employee_Auto_Id, 999, 999, 2, 10, 0, 3, 1 from TA_Tbl_Employee where Employee_Code_Id=@C", ("@C", code));
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_YearClosureModify.aspx");
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "txtEmployeeId")] = code }, eventTarget: "ctl00$BodyContentPH$btn_View");
            Assert.Contains(code, web.Html);
            // Opens row 0 of the grid for editing.
            web.PostBack(eventTarget: "ctl00$BodyContentPH$grv_YearClosure", eventArgument: "Edit$0");
            // The target is the update link inside the first data row's container (ctl02). It
            // saves the edited carry days of 5.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "txt_Carry_PrevYear")] = "5" }, eventTarget: "ctl00$BodyContentPH$grv_YearClosure$ctl02$ctl00");
            // Available leaves are recomputed as carry + quota + borrow - taken - encashment: 5 +
            // 10 + 0 - 3 - 1 = 11.
            Assert.Equal(11m, Convert.ToDecimal(Db.Scalar("select Available_Leaves from TA_Tbl_YearClosure y join TA_Tbl_Employee e on e.Employee_Auto_Id=y.Employee_Auto_Id where e.Employee_Code_Id=@C", ("@C", code))));
            // Encashment is raised to 50 in the table, beyond what the row can give.
            Db.Scalar("update TA_Tbl_YearClosure y join TA_Tbl_Employee e on e.Employee_Auto_Id=y.Employee_Auto_Id set y.Encashment=50 where e.Employee_Code_Id=@C", ("@C", code));
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "txtEmployeeId")] = code }, eventTarget: "ctl00$BodyContentPH$btn_View");
            web.PostBack(eventTarget: "ctl00$BodyContentPH$grv_YearClosure", eventArgument: "Edit$0");
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "txt_Carry_PrevYear")] = "5" }, eventTarget: "ctl00$BodyContentPH$grv_YearClosure$ctl02$ctl00");
            // The limit in the message is the available days before encashment: 5 + 10 + 0 - 3 =
            // 12. 50 exceeds it, so the save is refused.
            Assert.Contains("Encashment days should not be greater than calculated available leaves (12)", web.Html);
        }
    }

    /// <summary>A company with a new employee in it, and a successive year after the active one.</summary>
    void YearClosureCompany(out int company, out int emp, out int year, out int next)
    {
        // Builds a tagged company, an employee in it, the newest active year settings, and a new
        // inactive year right after it.
        company = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values(@N, 1, 0); select last_insert_id()", ("@N", "G32t" + Tag())));
        string code = Employee(out string card);
        // The update puts the employee in the company, and the select in the same batch supplies
        // the auto id.
        emp = Convert.ToInt32(Db.Scalar("update TA_Tbl_Employee set Level_Id=@L where Employee_Code_Id=@C; select Employee_Auto_Id from TA_Tbl_Employee where Employee_Code_Id=@C", ("@L", company), ("@C", code)));
        // The newest active year by id. The test fails if no active year exists.
        year = Convert.ToInt32(Db.Scalar("select YearSettings_Id from TA_Tbl_YearSettings where Is_Active=1 order by YearSettings_Id desc limit 1"));
        // The next year starts the day after the active year ends and runs one year from that end
        // date. It is inserted inactive and deleted in each caller's finally.
        next = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_YearSettings(From_Date, To_Date, Is_Active) select To_Date + interval 1 day, To_Date + interval 1 year, 0 " +
            "from TA_Tbl_YearSettings where YearSettings_Id=@Y; select last_insert_id()", ("@Y", year)));
    }

    /// <summary>Saves the company's year closure into the successive year from the year closure page.</summary>
    static void CloseYear(SiteClient web, int company, int next)
    {
        // Loads the page fresh so the form carries current view state before the company and
        // successive year are posted.
        web.Get("Transactions/TA_UI_Transactions_YearClosureAdd.aspx");
        web.PostBack(fields: new Dictionary<string, string> { [Field(web, "ddlCompany")] = company.ToString(), [Field(web, "ddl_SuccessiveYear")] = next.ToString() },
            eventTarget: "ctl00$BodyContentPH$btn_Save");
    }

    [Fact]
    public void YearClosureAddClosesTheYearAndCarriesTheDaysLeftOnce()
    {
        YearClosureCompany(out int company, out int emp, out int year, out int next);
        // Each year-closure test makes its own leave type and policy and deletes them in finally,
        // since Dispose does not cover those tables.
        int type = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_LeaveType(LeaveType) values('G32 leave'); select last_insert_id()"));
        int policy = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_LeavePolicy(PolicyName) values('G32 policy'); select last_insert_id()"));
        // The policy grants 12 days a year with carry allowed. The employee holds it for the
        // active year with 10 days, and 3 days were approved at the start of that year.
        Db.Scalar("insert into TA_Tbl_LeavePolicyDetails(Policy_Id, LeaveType_Id, MaxDays_applicable, Carry_ToNextYear) values(@P, @T, 12, 1); " +
            "insert into TA_Tbl_EmpLeavePolicy(Employee_Auto_Id, Policy_Id, From_Date, To_Date) select @E, @P, From_Date, To_Date from TA_Tbl_YearSettings where YearSettings_Id=@Y; " +
            "insert into TA_Tbl_EmpLeavePolicyDetails(Emp_LeavePolicy_Id, Employee_Auto_Id, Policy_Id, LeaveType_Id, No_Of_Days) values(last_insert_id(), @E, @P, @T, 10); " +
            "insert into TA_Tbl_LeaveApplication(Employee_Auto_Id, LeaveType_Id, From_Date, To_Date, No_Of_Days, Leave_Status) select @E, @T, From_Date, From_Date + interval 2 day, 3, 'Approved' " +
            "from TA_Tbl_YearSettings where YearSettings_Id=@Y", ("@P", policy), ("@T", type), ("@E", emp), ("@Y", year));
        try
        {
            using (var web = LoggedIn())
            {
                // Closing twice checks that the second attempt is refused instead of writing a
                // second closure.
                for (int round = 0; round < 2; round++)
                {
                    CloseYear(web, company, next);
                    Assert.Contains(round == 0 ? "Year closed successfully" : "The year closure already exists", web.Html);
                }
            }
            Func<string, int, decimal> closure = (column, y) => Convert.ToDecimal(Db.Scalar("select " + column + " from TA_Tbl_YearClosure where Employee_Auto_Id=@E and LeaveType_Id=@T and YearSettings_Id=@Y",
                ("@E", emp), ("@T", type), ("@Y", y)));
            // The closed year keeps 10 - 3 = 7 available days and is marked closed. The next year
            // carries those 7 and gets the policy's 12 as its quota.
            Assert.Equal(7m, closure("Available_Leaves", year));
            Assert.Equal(1m, closure("Is_Closed", year));
            Assert.Equal(7m, closure("Carry_PrevYear", next));
            Assert.Equal(12m, closure("Current_Quota", next));
            // Exactly one policy detail row exists for the next year, so the refused second round
            // added nothing. The join matches the policy to the year by start date.
            Assert.Equal(1L, Db.Scalar("select count(*) from TA_Tbl_EmpLeavePolicyDetails d join TA_Tbl_EmpLeavePolicy p on p.Emp_LeavePolicy_Id=d.Emp_LeavePolicy_Id and p.Employee_Auto_Id=d.Employee_Auto_Id " +
                "join TA_Tbl_YearSettings y on y.From_Date=p.From_Date where d.Employee_Auto_Id=@E and y.YearSettings_Id=@N", ("@E", emp), ("@N", next)));
        }
        finally
        {
            // Dispose does not reach these leave and policy tables or the added year, so they are
            // removed here even when an assertion fails.
            Db.Scalar("delete from TA_Tbl_YearClosure where LeaveType_Id=@T; delete from TA_Tbl_EmpLeaveBalance where LeaveType_Id=@T; delete from TA_Tbl_LeaveApplication where LeaveType_Id=@T; " +
                "delete from TA_Tbl_EmpLeavePolicyDetails where Employee_Auto_Id=@E; delete from TA_Tbl_EmpLeavePolicy where Employee_Auto_Id=@E; delete from TA_Tbl_LeavePolicyDetails where Policy_Id=@P; " +
                "delete from TA_Tbl_LeavePolicy where Policy_Id=@P; delete from TA_Tbl_LeaveType where LeaveType_Id=@T; delete from TA_Tbl_YearSettings where YearSettings_Id=@N",
                ("@T", type), ("@E", emp), ("@P", policy), ("@N", next));
        }
    }

    [Fact]
    public void YearClosureAddAsksForTheSuccessiveYearWhileSelectIsChosen()
    {
        int company = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values(@N, 1, 0); select last_insert_id()", ("@N", "G32t" + Tag())));
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_YearClosureAdd.aspx");
            // Save is posted with a company but no successive year, so the default select entry is
            // still chosen.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "ddlCompany")] = company.ToString() }, eventTarget: "ctl00$BodyContentPH$btn_Save");
            // The message must sit inside the lbl_Error element, not merely appear somewhere in
            // the page.
            Assert.Matches("lbl_Error\"[^>]*>Select the successive year<", web.Html);
        }
    }

    [Fact]
    public void YearClosureAddCarriesNoDaysForAPolicyThatDoesNotCarry()
    {
        YearClosureCompany(out int company, out int emp, out int year, out int next);
        int type = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_LeaveType(LeaveType) values('G32 leave'); select last_insert_id()"));
        int policy = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_LeavePolicy(PolicyName) values('G32 policy'); select last_insert_id()"));
        // Twelve days a year, at most five kept, none carried to the next year.
        Db.Scalar("insert into TA_Tbl_LeavePolicyDetails(Policy_Id, LeaveType_Id, MaxDays_applicable, MaxDays_Acc, Carry_ToNextYear) values(@P, @T, 12, 5, 0); " +
            "insert into TA_Tbl_EmpLeavePolicy(Employee_Auto_Id, Policy_Id, From_Date, To_Date) select @E, @P, From_Date, To_Date from TA_Tbl_YearSettings where YearSettings_Id=@Y; " +
            "insert into TA_Tbl_EmpLeavePolicyDetails(Emp_LeavePolicy_Id, Employee_Auto_Id, Policy_Id, LeaveType_Id, No_Of_Days) values(last_insert_id(), @E, @P, @T, 10)",
            ("@P", policy), ("@T", type), ("@E", emp), ("@Y", year));
        try
        {
            using (var web = LoggedIn())
            {
                CloseYear(web, company, next);
                Assert.Contains("Year closed successfully", web.Html);
            }
            Func<string, decimal> closure = column => Convert.ToDecimal(Db.Scalar("select " + column + " from TA_Tbl_YearClosure where Employee_Auto_Id=@E and LeaveType_Id=@T and YearSettings_Id=@Y",
                ("@E", emp), ("@T", type), ("@Y", next)));
            // The next year starts with no carried days and the full 12-day quota.
            Assert.Equal(0m, closure("Carry_PrevYear"));
            Assert.Equal(12m, closure("Current_Quota"));
        }
        finally
        {
            Db.Scalar("delete from TA_Tbl_YearClosure where LeaveType_Id=@T; delete from TA_Tbl_EmpLeaveBalance where LeaveType_Id=@T; " +
                "delete from TA_Tbl_EmpLeavePolicyDetails where Employee_Auto_Id=@E; delete from TA_Tbl_EmpLeavePolicy where Employee_Auto_Id=@E; delete from TA_Tbl_LeavePolicyDetails where Policy_Id=@P; " +
                "delete from TA_Tbl_LeavePolicy where Policy_Id=@P; delete from TA_Tbl_LeaveType where LeaveType_Id=@T; delete from TA_Tbl_YearSettings where YearSettings_Id=@N",
                ("@T", type), ("@E", emp), ("@P", policy), ("@N", next));
        }
    }

    [Fact]
    public void YearClosureAddKeepsTheSuccessiveYearPolicyOfAnEmployeeWithNoLeaveTypeToClose()
    {
        YearClosureCompany(out int company, out int emp, out int year, out int next);
        int type = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_LeaveType(LeaveType) values('G32 leave'); select last_insert_id()"));
        int dropped = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_LeaveType(LeaveType) values('G32 dropped'); select last_insert_id()"));
        int policy = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_LeavePolicy(PolicyName) values('G32 policy'); select last_insert_id()"));
        // The employee holds the policy this year and the next with days of a leave type the policy no longer has.
        Db.Scalar("insert into TA_Tbl_LeavePolicyDetails(Policy_Id, LeaveType_Id, MaxDays_applicable, Carry_ToNextYear) values(@P, @T, 12, 1); " +
            "insert into TA_Tbl_EmpLeavePolicy(Employee_Auto_Id, Policy_Id, From_Date, To_Date) select @E, @P, From_Date, To_Date from TA_Tbl_YearSettings where YearSettings_Id=@Y; " +
            "insert into TA_Tbl_EmpLeavePolicyDetails(Emp_LeavePolicy_Id, Employee_Auto_Id, Policy_Id, LeaveType_Id, No_Of_Days) values(last_insert_id(), @E, @P, @D, 10); " +
            "insert into TA_Tbl_EmpLeavePolicy(Employee_Auto_Id, Policy_Id, From_Date, To_Date) select @E, @P, From_Date, To_Date from TA_Tbl_YearSettings where YearSettings_Id=@N; " +
            "insert into TA_Tbl_EmpLeavePolicyDetails(Emp_LeavePolicy_Id, Employee_Auto_Id, Policy_Id, LeaveType_Id, No_Of_Days) values(last_insert_id(), @E, @P, @D, 10)",
            ("@P", policy), ("@T", type), ("@D", dropped), ("@E", emp), ("@Y", year), ("@N", next));
        try
        {
            using (var web = LoggedIn())
            {
                CloseYear(web, company, next);
                // With nothing to close, the page reports missing leave details instead of closing
                // the year.
                Assert.Contains("The selected level does not have leave details", web.Html);
            }
            // The employee's policy already set for the next year must survive the refused
            // closure; one row is expected there.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("select count(*) from TA_Tbl_EmpLeavePolicy p join TA_Tbl_YearSettings y on y.YearSettings_Id=@N where p.Employee_Auto_Id=@E and p.From_Date=y.From_Date",
                ("@E", emp), ("@N", next))));
        }
        finally
        {
            // Cleans up both leave types and every closure, policy and detail row of the employee,
            // plus the added year.
            Db.Scalar("delete from TA_Tbl_YearClosure where Employee_Auto_Id=@E; delete from TA_Tbl_EmpLeavePolicyDetails where Employee_Auto_Id=@E; delete from TA_Tbl_EmpLeavePolicy where Employee_Auto_Id=@E; " +
                "delete from TA_Tbl_LeavePolicyDetails where Policy_Id=@P; delete from TA_Tbl_LeavePolicy where Policy_Id=@P; delete from TA_Tbl_LeaveType where LeaveType_Id in (@T, @D); " +
                "delete from TA_Tbl_YearSettings where YearSettings_Id=@N", ("@T", type), ("@D", dropped), ("@E", emp), ("@P", policy), ("@N", next));
        }
    }
}
