/*
 * Tests comp-off credit entries and nearby attendance screens end to end against a MySQL database
 * and the running site. Each test seeds rows for one employee under a new company, then either
 * drives the site through a signed-in SiteClient or calls data classes such as
 * ManualEntryEventData, GetReports and SwipesHandlingEventData directly. Against the site, it
 * reads field names and postback targets out of the returned HTML and then checks alerts, page
 * text or the rows left behind. The constructor calls Dispose before seeding, so rows from a run
 * that stopped midway are gone first. Rows the constructor and helpers add carry the "G27t"
 * prefix, terminal 9027 or one of four fixed login names so Dispose can find them; shifts,
 * terminals and allocations are removed in the tests' own finally blocks. xUnit builds a new
 * instance per test, so each test starts from one employee with processed days for today and
 * yesterday.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Compensation (comp-off credit) entries add, edit, view, list and delete, its popup and name answer through the running site, then their rules.</summary>
public class CompensationTests : IDisposable
{
    /// <summary>
    /// Auto ids of the employee and the org level created in the constructor; tests use them for
    /// Db.Scalar parameters and compare them with ids the site and data classes return.
    /// </summary>
    readonly int employee, company;
    readonly string code;
    /// <summary>
    /// Read once when the class loads, so every test in a run uses the same two dates even if the
    /// run crosses midnight.
    /// </summary>
    static readonly DateTime Today = DateTime.Today, Yesterday = DateTime.Today.AddDays(-1);
    /// <summary>
    /// Formats a date as two-digit day, English month abbreviation and four-digit year, e.g. 5
    /// March 2024 gives "05-Mar-2024". The invariant culture keeps the month name in English on any
    /// machine. This is the form the tests type into date boxes and search for in pages.
    /// </summary>
    static string Shown(DateTime d) => d.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);

    public CompensationTests()
    {
        // Clears leftovers first, so earlier rows cannot add to the counts the tests assert or
        // make the duty-date checks refuse an entry.
        Dispose();
        // insert ignore lets this run when the shared admin login already exists. That login
        // belongs to employee auto id 1 and group 1, not to the test employee. Its password is the
        // hash Index.PasswordHash gives for "admin", the password LoggedIn signs in with.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g27admin', @P, 1, 1)", ("@P", Index.PasswordHash("admin")));
        // The new level's id comes from last_insert_id in the same batch, so it is the id of this
        // insert.
        company = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values('G27t Co', 1, 0); select last_insert_id()"));
        // Six hex digits of a new Guid make a fresh code on every run while still matching the
        // 'G27t%' patterns in Dispose.
        code = "G27t" + Guid.NewGuid().ToString("N").Substring(0, 6);
        // CompOff_Eligible=1 lets the employee appear in the compensation popup;
        // PopupListsEligibleEmployeesAndAnswerGivesTheName sets it to 0 to hide him.
        employee = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Is_Active, Level_Id, CompOff_Eligible) values(@C, 'G27t Person', 1, @L, 1); select last_insert_id()",
            ("@C", code), ("@L", company)));
        // Turns comp-off requests on for the company with a half-day threshold of '01:00', turns
        // manual entry on with Approval 0, and gives the employee a leave policy row.
        // DayDetailsTellTheKindOfDayAndWhetherHalfADayIsReached shows how these are used: 02:00 of
        // overtime is "Reached" against 01:00, 00:30 is "Not Reached", and removing the policy row
        // gives "LeavePolicyNotAssign".
        Db.Scalar("insert into TA_Tbl_ShiftSettings(CompanyId, isRequestingforCompOff, HalfDayCompOff) values(@L, 1, '01:00'); insert into TA_Tbl_ApprovalSettings(CompanyId, ManualEntry, Approval) values(@L, 1, 0); " +
            "insert into TA_Tbl_EmpLeavePolicy(Employee_Auto_Id, Policy_Id) values(@E, 0)", ("@L", company), ("@E", employee));
        // Today has 02:00 of normal overtime, which the add tests expect to see as "02:00" and as
        // 120 extra minutes; yesterday has 03:00.
        Processed(Today, "02:00");
        Processed(Yesterday, "03:00");
    }

    /// <summary>
    /// Deletes child rows before the rows they join to. Attendance, manual, compensation and policy
    /// rows go before the employees they are matched through, and company settings go before the
    /// org level, found by its name because its id may come from an earlier run. Serves as xUnit's
    /// per-test cleanup and as the first step of the constructor.
    /// </summary>
    public void Dispose() => Db.Scalar("delete from TA_Tbl_RawData where SwipeCardNo like 'G27t%'; delete from TA_Tbl_PunchTypes where Terminal_Id=9027; delete a from TA_Tbl_AttendanceEntry a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where e.Employee_Code_Id like 'G27t%'; " +
        "delete m from TA_Tbl_ManualTimeEntry m join TA_Tbl_Employee e on e.Employee_Auto_Id=m.Employee_Auto_Id where e.Employee_Code_Id like 'G27t%'; " +
        "delete c from TA_Tbl_Compensation c join TA_Tbl_Employee e on e.Employee_Auto_Id=c.Employee_Auto_Id where e.Employee_Code_Id like 'G27t%'; " +
        "delete p from TA_Tbl_EmpLeavePolicy p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Code_Id like 'G27t%'; " +
        "delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'G27t%'; delete from TA_Tbl_Employee where Employee_Code_Id like 'G27t%'; " +
        "delete from TA_Tbl_ShiftSettings where CompanyId in (select Level_Id from TA_Tbl_OrgLevel where Level_Name='G27t Co'); " +
        "delete from TA_Tbl_ApprovalSettings where CompanyId in (select Level_Id from TA_Tbl_OrgLevel where Level_Name='G27t Co'); delete from TA_Tbl_OrgLevel where Level_Name='G27t Co'; " +
        "delete r from TA_Tbl_UserRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName like 'G27t%'; delete from TA_Tbl_UserGroup where GroupName like 'G27t%'; " +
        "delete from TA_Tbl_Login where Login_Name in ('g27admin', 'g27spec', 'g27plain', 'g27self')");

    /// <summary>
    /// ProcessedData is keyed by the employee code and by the date as dd/MM/yyyy text, not by auto
    /// id. In and out are fixed at 09:00 and 19:00, and holiday overtime defaults to "0".
    /// </summary>
    void Processed(DateTime day, string normOt, string holOt = "0") => Db.Scalar("insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, InTime, OutTime, NormOT, HolOT) values(@C, @D, '09:00', '19:00', @N, @H)",
        ("@C", code), ("@D", day.ToString("dd/MM/yyyy")), ("@N", normOt), ("@H", holOt));

    /// <summary>
    /// Inserts an entry directly, bypassing the site's checks. Application and duty date are both
    /// the given day, and WorkedHours '03:00' matches ExtraMins 180 (3 × 60). An availed value of 1
    /// marks the credit as used, which DeleteFromTheListUnlessAvailed relies on. Returns the new
    /// Compensation_Id.
    /// </summary>
    int Entry(DateTime day, string reason, int availed = 0) => Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Compensation(Employee_Auto_Id, Application_Date, Duty_Date, WorkedHours, ExtraMins, Company_Id, DayWorked, Reason, Availed) " +
        "values(@E, @D, @D, '03:00', 180, @L, 'Week Day', @R, @A); select last_insert_id()", ("@E", employee), ("@D", day), ("@L", company), ("@R", reason), ("@A", availed)));

    /// <summary>
    /// Signs in with the shared admin login created in the constructor, not a login tied to the
    /// test employee.
    /// </summary>
    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g27admin", "admin");
        return web;
    }

    /// <summary>
    /// Returns the full name attribute of the control whose name ends in "$" plus id; for a name
    /// like "a$b$txtReason" and id "txtReason" it returns "a$b$txtReason". With no match the group
    /// value is "", which PopupListsEligibleEmployeesAndAnswerGivesTheName checks for.
    /// </summary>
    static string Field(SiteClient web, string id) => Regex.Match(web.Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Groups[1].Value;

    /// <summary>
    /// Returns the event target inside a __doPostBack or WebForm_DoPostback call that ends in "$"
    /// plus id. The quote around the target may be a raw apostrophe, &amp;#39; or &amp;quot;,
    /// depending on how the page encoded the script. Returns "" when no such call is on the page.
    /// </summary>
    static string Target(SiteClient web, string id) =>
        Regex.Match(web.Html, "(?:__doPostBack|WebForm_DoPostback)\\((?:'|&#39;|&quot;)([^'&]*\\$" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;

    /// <summary>
    /// Joins the text of every alert('...') on the page with "|", so one Contains check covers all
    /// of them; a page without alerts gives "".
    /// </summary>
    static string Alerts(SiteClient web) => string.Join("|", Regex.Matches(web.Html, "alert\\('([^']*)'").Cast<Match>().Select(m => m.Groups[1].Value));

    /// <summary>Fills the add page as its script does from the duty date's answer, and saves.</summary>
    string Add(SiteClient web, DateTime day, string reason)
    {
        // The date answer is a comma-separated list, and the indexes below copy its parts into the
        // hidden fields the page script would fill. Parts 7 and 12 are not posted. An answer with
        // fewer than fourteen parts, such as one starting "Invalid Date", makes the indexing throw
        // before anything is posted.
        string[] p = web.Fetch("Transactions/EmployeeNameForCompensationEntry.aspx?Type=date&LevelId=0&EmpId=" + code + "&EmpDate=" + Shown(day)).Split(',');
        // Loaded after the fetch so that web.Html, which Field and Target read, holds the add
        // page.
        web.Get("Transactions/TA_UI_Transactions_ManualCompensationEntry_Add.aspx");
        var f = new Dictionary<string, string> { [Field(web, "txt_EmployeeId")] = code, [Field(web, "txtFromDate")] = Shown(day), [Field(web, "txtReason")] = reason,
            [Field(web, "hdfDayWorked")] = p[0], [Field(web, "hdfInPunchTime")] = p[1], [Field(web, "hdfoutPunchTime")] = p[2], [Field(web, "hdfTotalWorkedHrs")] = p[3],
            [Field(web, "hdnEmployeeName")] = p[4], [Field(web, "hdfProcess_Rec_ID")] = p[5], [Field(web, "hdfEmployee_Id")] = p[6], [Field(web, "hdfOverTimeStatus")] = p[8],
            [Field(web, "hdfTopLevelID")] = p[9], [Field(web, "hdfExtraMins")] = p[10], [Field(web, "hdnDayCompStatus")] = p[11], [Field(web, "hdnLeavePolicyStatus")] = p[13] };
        // Posted as a click on btnAdd. The returned alerts are what callers test for "saved
        // successfully", "already been applied" or "not allowed".
        web.PostBack(null, f, Target(web, "btnAdd"));
        return Alerts(web);
    }

    [Fact]
    public void AddedEntryShowsInTheListAndItsView()
    {
        using (var web = LoggedIn())
        {
            Assert.Contains("saved successfully", Add(web, Today, "G27t worked late"));
            web.Get("Transactions/TA_UI_Transactions_ManualCompensationEntry.aspx");
            // A search by code alone lists the new entry. Its hours show as "02:00", taken from
            // today's processed row rather than a value typed on the page.
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "txtEmployeeId")] = code }, Target(web, "btn_Search"));
            Assert.Contains("G27t worked late", web.Html);
            Assert.Contains("02:00", web.Html);
            // Only one entry exists for the employee at this point; Convert would throw if the
            // select found none.
            int id = Convert.ToInt32(Db.Scalar("select Compensation_Id from TA_Tbl_Compensation where Employee_Auto_Id=@E", ("@E", employee)));
            web.Get("Transactions/TA_UI_Transactions_ManualCompensationEntry_View.aspx?CoffId=" + id);
            Assert.Contains("G27t Person", web.Html);
            // A newly added entry is shown with status "Pending".
            Assert.Contains("Pending", web.Html);
            Assert.Contains(Shown(Today), web.Html);
        }
    }

    [Fact]
    public void SecondEntryForTheDayAndCompanyWithoutRequestsAreRefused()
    {
        using (var web = LoggedIn())
        {
            Assert.Contains("saved successfully", Add(web, Today, "G27t first"));
            // A second entry for the same employee and duty date is refused.
            Assert.Contains("already been applied", Add(web, Today, "G27t second"));
            // With comp-off requests turned off for the company, even yesterday's unused duty date
            // is refused with "not allowed".
            Db.Scalar("update TA_Tbl_ShiftSettings set isRequestingforCompOff=0 where CompanyId=@L", ("@L", company));
            Assert.Contains("not allowed", Add(web, Yesterday, "G27t third"));
            // A count of 1 shows that neither refusal wrote a row.
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_Compensation where Employee_Auto_Id=@E", ("@E", employee))));
        }
    }

    [Fact]
    public void EditChangesTheEntry()
    {
        int id = Entry(Yesterday, "G27t before");
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_ManualCompensationEntry_Edit.aspx?CoffId=" + id);
            Assert.Contains("G27t before", web.Html);
            // Posts only the reason and the hidden values the edit page's script would supply: the
            // company id, "Week Day" and 180 minutes, matching what Entry stored.
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "txtReason")] = "G27t after", [Field(web, "hdfTopLevelID")] = company.ToString(),
                [Field(web, "hdfDayWorked")] = "Week Day", [Field(web, "hdfExtraMins")] = "180" }, Target(web, "btnAdd"));
            Assert.Contains("saved successfully", Alerts(web));
            web.Get("Transactions/TA_UI_Transactions_ManualCompensationEntry_View.aspx?CoffId=" + id);
            Assert.Contains("G27t after", web.Html);
        }
    }

    /// <summary>Signs in a login of the test employee: in the Administrator group (special rights) when group is null, else in a new group of that name with
    /// every page right of group 1, individual users or not.</summary>
    SiteClient LoggedIn(string login, string group, bool individual = false)
    {
        // The login is tied to the test employee and starts in the group Db.AdministratorGroup
        // returns; Db.OrdinaryGroup is called only when a group name is given.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values(@N, @P, @E, @G)",
            ("@N", login), ("@P", Index.PasswordHash("admin")), ("@E", employee), ("@G", Db.AdministratorGroup()));
        if (group != null) Db.OrdinaryGroup(group, login);
        // With individual set to true, the group's login is limited to its own employee's data, as
        // IndividualUserGetsAndSavesOnlyHisOwnDutyDay shows.
        Db.Scalar("update TA_Tbl_UserGroup set IndividualUsers=@I where GroupName=@N", ("@I", individual), ("@N", group ?? ""));
        var web = new SiteClient();
        web.Login(login, "admin");
        return web;
    }

    /// <summary>Opens the entry's edit page, fills it as its script does, and saves.</summary>
    string Edit(SiteClient web, int id, string extraMins = "180")
    {
        // The default of "180" matches Entry's ExtraMins. Callers pass another value to post the
        // minutes the date answer gave.
        web.Get("Transactions/TA_UI_Transactions_ManualCompensationEntry_Edit.aspx?CoffId=" + id);
        web.PostBack(null, new Dictionary<string, string> { [Field(web, "txtReason")] = "G27t edited", [Field(web, "hdfTopLevelID")] = company.ToString(),
            [Field(web, "hdfDayWorked")] = "Week Day", [Field(web, "hdfExtraMins")] = extraMins }, Target(web, "btnAdd"));
        return Alerts(web);
    }

    [Fact]
    public void EditTakesPastDutyDatesFromSpecialRightsAndTodaysFromEveryone()
    {
        // One entry dated yesterday and one dated today, both inserted without the site's checks.
        int past = Entry(Yesterday, "G27t past"), today = Entry(Today, "G27t today");
        // A login in the administrator group may edit an entry with a past duty date.
        using (var web = LoggedIn("g27spec", null))
            Assert.Contains("saved successfully", Edit(web, past));
        // A login in an ordinary group can save today's entry but gets "Past entries are not
        // allowed" for yesterday's.
        using (var web = LoggedIn("g27plain", "G27t plain"))
        {
            Assert.Contains("saved successfully", Edit(web, today));
            Assert.Contains("Past entries are not allowed", Edit(web, past));
        }
    }

    [Fact]
    public void IndividualUserGetsAndSavesOnlyHisOwnDutyDay()
    {
        // A second employee in the same company, with code plus "o" and 04:00 of overtime today.
        // This makes a real answer available for that date, so the "Invalid Date" below comes from
        // the login's limit and not from missing data. The "G27t" prefix lets Dispose remove this
        // employee and his processed row.
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Is_Active, Level_Id, CompOff_Eligible) values(@C, 'G27t Other', 1, @L, 1); " +
            "insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, InTime, OutTime, NormOT) values(@C, @D, '09:00', '19:00', '04:00')", ("@C", code + "o"), ("@L", company), ("@D", Today.ToString("dd/MM/yyyy")));
        string answer = "Transactions/EmployeeNameForCompensationEntry.aspx?Type=date&LevelId=0&EmpDate=" + Shown(Today) + "&EmpId=";
        using (var web = LoggedIn("g27self", "G27t self", true))
        {
            // The login's own employee gets a "Week Day" answer for today.
            Assert.StartsWith("Week Day", web.Fetch(answer + code));
            Assert.StartsWith("Invalid Date", web.Fetch(answer + code + "o"));
            string[] p = web.Fetch(answer + code).Split(',');
            web.Get("Transactions/TA_UI_Transactions_ManualCompensationEntry_Add.aspx");
            // The add page already shows the login's own code, which is why the fields below leave
            // out txt_EmployeeId.
            Assert.Contains(code, web.Html);
            var f = new Dictionary<string, string> { [Field(web, "txtFromDate")] = Shown(Today), [Field(web, "txtReason")] = "G27t own day",
                [Field(web, "hdfDayWorked")] = p[0], [Field(web, "hdfInPunchTime")] = p[1], [Field(web, "hdfoutPunchTime")] = p[2], [Field(web, "hdfTotalWorkedHrs")] = p[3],
                [Field(web, "hdnEmployeeName")] = p[4], [Field(web, "hdfProcess_Rec_ID")] = p[5], [Field(web, "hdfEmployee_Id")] = p[6], [Field(web, "hdfOverTimeStatus")] = p[8],
                [Field(web, "hdfTopLevelID")] = p[9], [Field(web, "hdfExtraMins")] = p[10], [Field(web, "hdnDayCompStatus")] = p[11], [Field(web, "hdnLeavePolicyStatus")] = p[13] };
            web.PostBack(null, f, Target(web, "btnAdd"));
            Assert.Contains("saved successfully", Alerts(web));
            // Today's 02:00 of overtime is stored as WorkedHours '02:00' and ExtraMins 120; the
            // select finds the entry by those values.
            int id = Convert.ToInt32(Db.Scalar("select Compensation_Id from TA_Tbl_Compensation where Employee_Auto_Id=@E and WorkedHours='02:00' and ExtraMins=120", ("@E", employee)));
            // Posts p[10], the minutes the answer gave, so the edit keeps 120 instead of Edit's
            // default of 180.
            Assert.Contains("saved successfully", Edit(web, id, p[10]));
            // The edit keeps both the hours and the minutes and leaves the entry with the same
            // employee.
            Assert.Equal("02:00|120", Db.Scalar("select concat(WorkedHours, '|', ExtraMins) from TA_Tbl_Compensation where Compensation_Id=@I and Employee_Auto_Id=@E", ("@I", id), ("@E", employee)));
        }
    }

    [Fact]
    public void DeleteFromTheListUnlessAvailed()
    {
        // The first entry, dated yesterday, can be deleted; the second, dated today, is marked
        // availed and must survive a delete.
        int id = Entry(Yesterday, "G27t gone"), kept = Entry(Today, "G27t availed", 1);
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_ManualCompensationEntry.aspx");
            // Limiting the search to yesterday leaves only the deletable entry in the list before
            // btn_delete is posted, with no field ticked.
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "txtEmployeeId")] = code, [Field(web, "txtStartDate")] = Shown(Yesterday), [Field(web, "txtEndDate")] = Shown(Yesterday) }, Target(web, "btn_Search"));
            web.PostBack(null, null, Target(web, "btn_delete"));
            Assert.Contains("deleted successfully", Alerts(web));
            // Deletion sets IsDeleted to 1; the row itself stays in the table.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("select IsDeleted from TA_Tbl_Compensation where Compensation_Id=@I", ("@I", id))));
            web.Get("Transactions/TA_UI_Transactions_ManualCompensationEntry.aspx");
            // A search with no dates now lists only the availed entry, because the deleted one is
            // hidden.
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "txtEmployeeId")] = code }, Target(web, "btn_Search"));
            Assert.DoesNotContain("G27t gone", web.Html);
            web.PostBack(null, null, Target(web, "btn_delete"));
            // Deleting the availed entry is refused with "already availed", and its IsDeleted
            // stays 0.
            Assert.Contains("already availed", Alerts(web));
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("select IsDeleted from TA_Tbl_Compensation where Compensation_Id=@I", ("@I", kept))));
        }
    }

    [Fact]
    public void PopupListsEligibleEmployeesAndAnswerGivesTheName()
    {
        using (var web = LoggedIn())
        {
            // The empid answer is the name, the employee auto id and the company id, joined by
            // commas.
            Assert.Equal("G27t Person," + employee + "," + company, web.Fetch("Transactions/EmployeeNameForCompensationEntry.aspx?Type=empid&LevelId=0&EmpId=" + code));
            // Nine days back there is no processed row, so the date answer starts with "Invalid
            // Date".
            Assert.StartsWith("Invalid Date", web.Fetch("Transactions/EmployeeNameForCompensationEntry.aspx?Type=date&LevelId=0&EmpId=" + code + "&EmpDate=" + Shown(Today.AddDays(-9))));
            // Opened before the popup with the test company as its level; after this call the
            // popup's list includes the employee.
            web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
            web.Get("Transactions/PopUp/CompensationEntry.aspx?Txt=txt_EmployeeId");
            // Uses the plain name "butGo" when Field finds no name ending in "$butGo".
            web.PostBack(null, null, null, Field(web, "butGo") == "" ? "butGo" : Field(web, "butGo"));
            Assert.Contains(code, web.Html);
            Db.Scalar("update TA_Tbl_Employee set CompOff_Eligible=0 where Employee_Auto_Id=@E", ("@E", employee));
            web.PostBack(null, null, null, "butGo");
            // Checks only the form in which the code appears inside a span, so the code may still
            // appear elsewhere on the page.
            Assert.DoesNotContain(">" + code + "</span>", web.Html);
        }
    }

    [Fact]
    public void DayDetailsTellTheKindOfDayAndWhetherHalfADayIsReached()
    {
        var entries = new ManualEntryEventData();
        // The data class takes the date as yyyy-MM-dd rather than the dd-MMM-yyyy form the site
        // uses.
        DataRow today = entries.SelectEmployeeShiftDateDetails(code, Today.ToString("yyyy-MM-dd")).Rows[0];
        Assert.Equal("Week Day", today["WeekofftypeNormOt"]);
        // 02:00 of normal overtime gives 2 × 60 = 120 extra minutes.
        Assert.Equal(120, Convert.ToInt32(today["ExtraMins"]));
        // 120 minutes is past the company's HalfDayCompOff of '01:00', so the status is "Reached".
        Assert.Equal("Reached", today["ComStatus"]);
        Assert.Equal(company, Convert.ToInt32(today["TopLevelID"]));
        // An empty status while the employee's leave policy row exists.
        Assert.Equal("", today["LeavePolicyStatus"]);
        DateTime day = Today.AddDays(-2);
        // No normal overtime and 00:30 of holiday overtime: the day is a "Holiday", and 30 minutes
        // falls short of 01:00, so the status is "Not Reached".
        Processed(day, "0", "00:30");
        DataRow holiday = entries.SelectEmployeeShiftDateDetails(code, day.ToString("yyyy-MM-dd")).Rows[0];
        Assert.Equal("Holiday", holiday["WeekofftypeNormOt"]);
        Assert.Equal("Not Reached", holiday["ComStatus"]);
        Db.Scalar("delete from TA_Tbl_EmpLeavePolicy where Employee_Auto_Id=@E", ("@E", employee));
        // Once the policy row is removed, the same day reports "LeavePolicyNotAssign".
        Assert.Equal("LeavePolicyNotAssign", entries.SelectEmployeeShiftDateDetails(code, day.ToString("yyyy-MM-dd")).Rows[0]["LeavePolicyStatus"]);
    }

    [Fact]
    public void RejectedEntryFreesItsDutyDate()
    {
        var ot = new OTEventData();
        string d = Yesterday.ToString("yyyy-MM-dd");
        // Each call tries to insert the same pending entry for yesterday; the first cell of the
        // result is "1" when a row was written and "0" when it was refused.
        Func<string> insert = () => ot.InsertCompoff(0, employee, d, d, "03:00", 180, "Pending", company, "Week Day", "09:00", "19:00", "r", 0, "I").Tables[0].Rows[0][0].ToString();
        Assert.Equal("1", insert());
        Assert.Equal("0", insert());
        // A rejected entry no longer holds its duty date, so the next insert succeeds.
        Db.Scalar("update TA_Tbl_Compensation set Comp_Status='Rejected' where Employee_Auto_Id=@E", ("@E", employee));
        Assert.Equal("1", insert());
        // Returns 1 for the test company, whose settings turn requests on, and 0 for level 0.
        Assert.Equal(1, ot.GetShiftSettingsByComIdForCompOff(company));
        Assert.Equal(0, ot.GetShiftSettingsByComIdForCompOff(0));
    }

    [Fact]
    public void GroupEntryPopupListsTheDaysShiftEmployeesAndHandsThemOn()
    {
        // Shifts are outside Dispose's patterns, so this shift and its allocation are removed in
        // the finally block below.
        int shift = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime, Level_Id) values('G27t day', 'G27', '09:00', '17:00', 0); select last_insert_id()"));
        // The allocation table has one column per day of the month, so the column name is built
        // from yesterday's day, e.g. "Day15Shift" for the 15th.
        Db.Scalar("insert into TA_Tbl_PermanentShiftAllocation(EmployeeId, Year, Month, Day" + Yesterday.Day + "Shift) values(@E, @Y, @M, @S)",
            ("@E", employee), ("@Y", Yesterday.Year), ("@M", Yesterday.Month), ("@S", shift));
        try
        {
            using (var web = LoggedIn())
            {
                web.Get("Transactions/PopUp/ManualGroupEntry.aspx");
                // This popup's controls are posted under their plain names, not through Field.
                web.PostBack(null, new Dictionary<string, string> { ["ddlShift"] = shift.ToString(), ["txt_Date"] = Shown(Yesterday) }, null, "butGo");
                Assert.Contains(code, web.Html);
                // Choosing the employee through hdnId and clicking btn_done1 returns script that
                // touches the opener window's location.
                web.PostBack(null, new Dictionary<string, string> { ["hdnId"] = employee.ToString() }, null, "btn_done1");
                Assert.Contains("opener.location", web.Html);
                web.Get("Transactions/PopUp/ManualGroupEntry.aspx");
                // The allocation row covers only yesterday, so a date two days ahead lists no
                // employee for the shift.
                web.PostBack(null, new Dictionary<string, string> { ["ddlShift"] = shift.ToString(), ["txt_Date"] = Shown(Today.AddDays(2)) }, null, "butGo");
                Assert.DoesNotContain(code, web.Html);
            }
        }
        finally { Db.Scalar("delete from TA_Tbl_PermanentShiftAllocation where EmployeeId=@E; delete from TA_Tbl_Shift where Shift_Id=@S", ("@E", employee), ("@S", shift)); }
    }

    [Fact]
    public void ExportWritesTheFilteredManualEntries()
    {
        Db.Scalar("insert into TA_Tbl_ManualTimeEntry(Employee_Auto_Id, ManualTimeEntry_Date, ManualTimeEntry_InDate, ManualTimeEntry_InTime, ManualTimeEntry_Reason, ManualTimeEntry_Status) " +
            "values(@E, @D, @D, '09:00:00 AM', 'G27t forgot card', 'Pending')", ("@E", employee), ("@D", Yesterday));
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_ManualEntryExport.aspx");
            // Exports pending manual entries for the test employee as CSV; the response body holds
            // the file.
            var f = new Dictionary<string, string> { [Field(web, "txtEmployeeId")] = code, [Field(web, "ddlExport")] = "csv", [Field(web, "ddlManualEntryStatus")] = "Pending" };
            web.PostBack(null, f, Target(web, "btnExport"));
            // The first data row is numbered "1", followed by the code and the name, each quoted.
            Assert.Contains("\"1\",\"" + code + "\",\"G27t Person\"", web.Html);
            Assert.Contains("G27t forgot card", web.Html);
            web.Get("Transactions/TA_UI_Transactions_ManualEntryExport.aspx");
            // The only manual entry is pending, so a filter on "Approved" gives the "There is no
            // record" alert.
            f = new Dictionary<string, string> { [Field(web, "txtEmployeeId")] = code, [Field(web, "ddlManualEntryStatus")] = "Approved" };
            web.PostBack(null, f, Target(web, "btnExport"));
            Assert.Contains("There is no record", Alerts(web));
        }
    }

    [Fact]
    public void ExportQueryFiltersStatusTypeAndDates()
    {
        // Two manual entries: yesterday's is approved, not on duty and not deleted; today's is
        // pending, on duty and deleted.
        Db.Scalar("insert into TA_Tbl_ManualTimeEntry(Employee_Auto_Id, ManualTimeEntry_Date, ManualTimeEntry_Status, IsOnDuty, IsDeleted) values(@E, @Y, 'Approved', 0, 0), (@E, @T, 'Pending', 1, 1)",
            ("@E", employee), ("@Y", Yesterday), ("@T", Today));
        // Varies only the status, the entry type and the from date; the other arguments stay
        // fixed, including the "Administrator" user type.
        Func<string, string, string, DataTable> export = (status, type, from) => new GetReports().SelectManualTimeEntryExport(1, "", code, from, "", "", 0, 0, "Administrator", "0", status, "", 0, 0, type).Tables[0];
        Assert.Equal(15, export("All", "Both", "").Columns.Count);
        Assert.Equal(2, export("All", "Both", "").Rows.Count);
        // The deleted row is reported with status "Deleted", not its stored "Pending".
        Assert.Equal("Deleted", export("Deleted", "Both", "").Rows[0]["Status"]);
        // The row with IsOnDuty 0 is reported as entry type "Manual".
        Assert.Equal("Manual", export("Approved", "Both", "").Rows[0]["Entry Type"]);
        // The only pending row is deleted, so filtering on "Pending" returns nothing.
        Assert.Empty(export("Pending", "Both", "").Rows.Cast<DataRow>());
        Assert.Single(export("All", "OnDuty", "").Rows.Cast<DataRow>());
        // A from date of today leaves only today's row.
        Assert.Single(export("All", "Both", Today.ToString("yyyy-MM-dd")).Rows.Cast<DataRow>());
    }

    /// <summary>
    /// Finds the postback target of the grid's Update link, which is written HTML-encoded with an
    /// empty argument. The link appears only while a row is in edit mode.
    /// </summary>
    static string Update(SiteClient web) => Regex.Match(web.Html, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">Update<").Groups[1].Value;

    [Fact]
    public void AttendanceEntrySavesDaysThatMakeTheMonthAndRefusesOthers()
    {
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_AttendanceEntry.aspx");
            // The grid's postback name is built by swapping btn_View for grv_AttendenceEntry
            // inside the button's target.
            string grid = Target(web, "btn_View").Replace("btn_View", "grv_AttendenceEntry");
            var filter = new Dictionary<string, string> { [Field(web, "txtEmployeeId")] = code, [Field(web, "ddlMonth")] = "3", [Field(web, "ddlYear")] = Today.Year.ToString() };
            web.PostBack(null, filter, Target(web, "btn_View"));
            Assert.Contains(code, web.Html);
            // The event argument "Edit$0" puts the first grid row into edit mode.
            web.PostBack(null, null, grid, null, "Edit$0");
            // 20 present plus 6 other days is 26, short of March's 31 days, so the save is
            // refused.
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "txtPresentDays")] = "20", [Field(web, "txtDifferentdays")] = "6" }, Update(web));
            Assert.Contains("must be 31", Alerts(web));
            web.PostBack(null, null, grid, null, "Edit$0");
            // 25 + 6 = 31 matches March, so the save is accepted.
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "txtPresentDays")] = "25", [Field(web, "txtDifferentdays")] = "6" }, Update(web));
            Assert.Contains("updated successfully", Alerts(web));
            Assert.Equal(25m, Convert.ToDecimal(Db.Scalar("select PresentDays from TA_Tbl_AttendanceEntry where Employee_Auto_Id=@E and `Month`=3", ("@E", employee))));
            // April has 30 days: its days make 30.
            filter[Field(web, "ddlMonth")] = "4";
            web.PostBack(null, filter, Target(web, "btn_View"));
            web.PostBack(null, null, grid, null, "Edit$0");
            // 24 + 6 = 30 matches April's 30 days.
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "txtPresentDays")] = "24", [Field(web, "txtDifferentdays")] = "6" }, Update(web));
            Assert.Contains("updated successfully", Alerts(web));
            Assert.Equal(24m, Convert.ToDecimal(Db.Scalar("select PresentDays from TA_Tbl_AttendanceEntry where Employee_Auto_Id=@E and `Month`=4", ("@E", employee))));
        }
    }

    [Fact]
    public void AttendanceReportKeepsOneRowPerEmployeeMonth()
    {
        var ar = new AttendanceEntry();
        // Reads the first row of the report for the test code, year 2020 and the given month, in
        // "Select" mode with gender "All".
        Func<int, DataRow> row = month => ar.GetAttendanceReport("", "", code, 0, 0, 0, "All", month, 2020, "Administrator", "0", 0, "0", 0, 0, "Select").Tables[0].Rows[0];
        // The report returns a row even before anything is saved for January 2020, with 0 present
        // days.
        Assert.Equal(0m, Convert.ToDecimal(row(1)["PresentDays"]));
        // In "Update" mode the employee id, the present days and the other days are passed in
        // place of the filters. The first cell of this call's result is "0".
        Assert.Equal("0", ar.GetAttendanceReport("", "", "", 0, 0, 0, "", 1, 2020, "", "0", 0, employee.ToString(), 28, 3, "Update").Tables[0].Rows[0][0].ToString());
        ar.GetAttendanceReport("", "", "", 0, 0, 0, "", 1, 2020, "", "0", 0, employee.ToString(), 29, 2, "Update");
        // After the second update the row read back holds that call's 29 present days and 2 other
        // days.
        Assert.Equal(29m, Convert.ToDecimal(row(1)["PresentDays"]));
        Assert.Equal(2m, Convert.ToDecimal(row(1)["OtherDays"]));
        // February is a separate month and still shows 0.
        Assert.Equal(0m, Convert.ToDecimal(row(2)["PresentDays"]));
        // With the gender filter set to "Female" the report returns no row for the test code.
        Assert.Empty(ar.GetAttendanceReport("", "", code, 0, 0, 0, "Female", 1, 2020, "", "0", 0, "0", 0, 0, "Select").Tables[0].Rows.Cast<DataRow>());
    }

    [Fact]
    public void ImportAddsTheFilesEntriesAndRefusesOtherFiles()
    {
        int shift = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime, Level_Id) values('G27t imp', 'G27', '09:00', '17:00', 0); select last_insert_id()"));
        Db.Scalar("insert into TA_Tbl_PermanentShiftAllocation(EmployeeId, Year, Month, Day" + Yesterday.Day + "Shift) values(@E, @Y, @M, @S)", ("@E", employee), ("@Y", Yesterday.Year), ("@M", Yesterday.Month), ("@S", shift));
        int terminal = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Terminal(Terminal_ReaderID, Terminal_Name) values('G27T', 'G27t Terminal'); select last_insert_id()"));
        int entrance = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Entrance(Entrance_Name, NoOfInTerminals, NoOfOutTerminals) values('!G27t Entrance', 1, 1); select last_insert_id()"));
        // Links the new terminal to the entrance as both its in and its out terminal, and maps
        // punch values '1' and '2' to In and Out.
        Db.Scalar("insert into TA_Tbl_EntranceTerminal values(@E, 'In', 1, @T), (@E, 'Out', 1, @T); insert into TA_Tbl_PunchTypes(Terminal_Id, PunchType, `Value`) values(@T, 'In', '1'), (@T, 'Out', '2')",
            ("@E", entrance), ("@T", terminal));
        // The finally block removes the shift, allocation, terminal, entrance and punch types,
        // which Dispose's patterns do not cover.
        try
        {
            using (var web = LoggedIn())
            {
                // Each upload reloads the import page, posts the file under the file field's name
                // with btn_Upload as the target, and returns the alerts.
                Func<string, string, string> upload = (name, body) =>
                {
                    web.Get("Transactions/TA_UI_Transactions_ManualEntryImport.aspx");
                    web.PostBack(null, null, Target(web, "btn_Upload"), null, "", new Dictionary<string, (string, byte[])> { [Field(web, "fp_ManualEntryImport")] = (name, System.Text.Encoding.UTF8.GetBytes(body)) });
                    return Alerts(web);
                };
                // The header row names the nine columns the import reads.
                string head = "Si_No,Employee_Id,In_Date,In_Time,In_PunchType,Out_Date,Out_Time,Out_PunchType,Reason\r\n";
                // A .txt file is refused as "not an Excel" file, even with a valid header.
                Assert.Contains("not an Excel", upload("g27.txt", head));
                // A row with an empty Reason is refused with an alert that names Reason.
                Assert.Contains("Reason", upload("g27.csv", head + "1," + code + "," + Shown(Yesterday) + ",09:00,In," + Shown(Yesterday) + ",17:00,Out,\r\n"));
                string done = upload("g27.csv", head + "1," + code + "," + Shown(Yesterday) + ",09:00,In," + Shown(Yesterday) + ",17:00,Out,G27t imported\r\n");
                Assert.Contains("imported", done);
                // The complete row becomes exactly one manual time entry carrying its reason.
                Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_ManualTimeEntry where Employee_Auto_Id=@E and ManualTimeEntry_Reason='G27t imported'", ("@E", employee))));
            }
        }
        finally
        {
            Db.Scalar("delete from TA_Tbl_PermanentShiftAllocation where EmployeeId=@E; delete from TA_Tbl_Shift where Shift_Id=@S; delete from TA_Tbl_PunchTypes where Terminal_Id=@T; " +
                "delete from TA_Tbl_EntranceTerminal where Entrance_Id=@N; delete from TA_Tbl_Entrance where Entrance_Id=@N; delete from TA_Tbl_Terminal where Terminal_Id=@T",
                ("@E", employee), ("@S", shift), ("@T", terminal), ("@N", entrance));
        }
    }

    /// <summary>Gives the employee a card and a punch at the hour of today on the test terminal; returns its id.</summary>
    int Punch(int hour, string value)
    {
        // Uses the employee code as the swipe card number, so the raw punches link to the employee
        // and match Dispose's 'G27t%' card pattern.
        Db.Scalar("update TA_Tbl_Employee set SwipeCardNo=@C where Employee_Auto_Id=@E", ("@C", code), ("@E", employee));
        // Records the punch on terminal 9027 at the given hour of today; for example, hour 9 gives
        // today at 09:00.
        return Convert.ToInt32(Db.Scalar("insert into TA_Tbl_RawData(Terminal_Id, SwipeCardNo, PunchTime, PunchValue) values(9027, @C, @T, @V); select last_insert_id()",
            ("@C", code), ("@T", Today.AddHours(hour)), ("@V", value)));
    }

    static bool Void(int punch) => Convert.ToBoolean(Db.Scalar("select IsVoid from TA_Tbl_RawData where RawData_Id=@Id", ("@Id", punch)));

    [Fact]
    public void SwipesHandlingIgnoresTickedPunchesAndIncludesAllAgain()
    {
        int first = Punch(9, "I"), second = Punch(18, "O");
        using (var web = LoggedIn())
        {
            string page = "Transactions/TA_UI_Transactions_SwipesHandling.aspx?EmpId=" + code + "&FromDate=" + Shown(Today) + "&ToDate=" + Shown(Today);
            web.Get(page);
            // Until a company is chosen the page only alerts.
            Assert.Contains("alert('Please select a company')", web.Html);
            // After this page is opened with the test company's LevelId, the swipes page below
            // lists the employee's punches.
            web.Get("Transactions/TA_UI_Transactions_ExemptionRequestApproval.aspx?LevelId=" + company);
            web.Get(page);
            Assert.Contains("G27t Person", web.Html);
            Assert.Contains("18:00", web.Html);
            // Voiding with nothing ticked gives the "Please select a record" alert.
            web.PostBack(eventTarget: "btnVoid");
            Assert.Contains("alert('Please select a record')", web.Html);
            // Takes the first checkbox whose name ends in "deletethis"; the result shows it
            // belongs to the 09:00 punch, since only the first punch is voided.
            string tick = Regex.Match(web.Html, "name=\"([^\"]*deletethis)\"").Groups[1].Value;
            web.PostBack(fields: new Dictionary<string, string> { [tick] = "on" }, eventTarget: "btnVoid");
            Assert.Contains("alert('The punches were updated successfully')", web.Html);
            Assert.True(Void(first));
            Assert.False(Void(second));
            web.Get(page);
            // The reloaded page shows the voided punch as "Yes".
            Assert.Contains(">Yes<", web.Html);
            // Ticking the header's checkall box and posting btnUnVoid restores the voided punch.
            web.PostBack(fields: new Dictionary<string, string> { ["grd$ctl01$checkall"] = "on" }, eventTarget: "btnUnVoid");
            Assert.False(Void(first));
        }
    }

    [Fact]
    public void SwipesHandlingOpenedWithoutASessionSaysTheSessionExpired()
    {
        using (var web = new SiteClient())
        {
            web.Get("Transactions/TA_UI_Transactions_SwipesHandling.aspx?EmpId=" + code);
            // A client that never signed in gets the session-expired alert.
            Assert.Contains("alert('Session expired, please log in again.')", web.Html);
        }
    }

    [Fact]
    public void PunchesFilterByVoidFlagAndPunchTypeAndGroupUpdateReadsTheXml()
    {
        // Maps the value 'O' on terminal 9027 to an Out punch type.
        Db.Scalar("insert into TA_Tbl_PunchTypes(Terminal_Id, PunchType, `Value`) values(9027, 'Out', 'O')");
        int first = Punch(9, "I"), second = Punch(18, "O");
        var data = new SwipesHandlingEventData();
        // Selects today's punches for the code, varying the punch kind and the void flag.
        Func<string, string, DataTable> select = (kind, flag) => data.SelectPunches(1, code, "", 0, 0, Today.ToString("yyyy-MM-dd"), Today.ToString("yyyy-MM-dd"), kind, flag, "", "", "Administrator", company).Tables[0];
        DataTable outs = select("Out", "");
        Assert.Equal(second, Convert.ToInt32(outs.Rows.Cast<DataRow>().Single()["Clk_ID"]));
        Assert.Equal("18:00", outs.Rows[0]["OutTime"]);
        // The Out punch fills OutTime and leaves InTime as an empty string.
        Assert.Equal("", outs.Rows[0]["InTime"]);
        Assert.Equal(first, Convert.ToInt32(select("In", "").Rows.Cast<DataRow>().Single()["Clk_ID"]));
        var rows = new System.IO.StringWriter();
        // Writes both selected rows as XML; UpdateSwipes_Group reads that XML and returns 2, one
        // for each row voided.
        select("", "").WriteXml(rows);
        Assert.Equal(2, data.UpdateSwipes_Group("Void", rows.ToString()));
        Assert.Equal(2, select("", "Void").Rows.Count);
        Assert.Equal(0, select("", "UnVoid").Rows.Count);
        // Un-voiding one punch by its id leaves only that punch in the "UnVoid" selection.
        data.UpdateSwipes(second, "UnVoid");
        Assert.Equal(second, Convert.ToInt32(select("", "UnVoid").Rows.Cast<DataRow>().Single()["Clk_ID"]));
    }

    [Fact]
    public void MovementsReportShowsTheTypedEmployeesPunches()
    {
        Punch(9, "I");
        Punch(18, "O");
        // The report page's controls are named here with the container prefix typed out, rather
        // than through Field.
        const string P = "ctl00$BodyContentPHRpt$";
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_MovementsEntry.aspx");
            web.PostBack(null, new Dictionary<string, string> { [P + "txtEmployeeId"] = code, [P + "txtFromDate"] = Shown(Today), [P + "txtToDate"] = Shown(Today) }, P + "btn_View");
            // The View button answers with a window.open script holding the viewer's address; the
            // assert's message shows any alerts if none is found.
            string url = Regex.Match(web.Html, "window\\.open\\('(TA_UI_Report_ReportViewer\\.aspx\\?[^']*)'").Groups[1].Value;
            Assert.True(url != "", "no report opened: " + Alerts(web));
            // Regex.Unescape turns the escapes in the script string back into plain characters
            // before the address is requested.
            web.Get("Reports/" + Regex.Unescape(url));
            Assert.Contains("G27t Person", web.Html);
            Assert.Contains("09:00:00", web.Html);
            Assert.Contains("18:00:00", web.Html);
            web.Get("Reports/TA_UI_Report_MovementsEntry.aspx");
            web.PostBack(null, new Dictionary<string, string> { [P + "txtEmployeeId"] = code, [P + "txtFromDate"] = Shown(Today), [P + "txtToDate"] = Shown(Today) }, P + "btn_Export");
            Assert.Contains("G27t Person", web.Html);
            // The export response is the file body, not an HTML page.
            Assert.DoesNotContain("<!DOCTYPE", web.Html);
        }
    }

    [Fact]
    public void MovementsReportPairsInAndOutAndKeepsFirstAndLastAndOtherPunches()
    {
        Db.Scalar("insert into TA_Tbl_PunchTypes(Terminal_Id, PunchType, `Value`) values(9027, 'In', 'I'), (9027, 'Out', 'O'), (9027, 'Break', 'B')");
        // Five punches: Out at 08:00, In at 09:00, Break at 12:00, In at 13:00 and Out at 18:00;
        // the last one is then voided.
        Punch(8, "O");
        Punch(9, "I");
        Punch(12, "B");
        Punch(13, "I");
        int last = Punch(18, "O");
        Db.Scalar("update TA_Tbl_RawData set IsVoid=1 where RawData_Id=@Id", ("@Id", last));
        var reports = new GetReports();
        string day = Today.ToString("yyyy-MM-dd");
        // Runs the movements report for today, varying the report kind, the punch type and the
        // time window.
        Func<int, string, string, string, DataTable> all = (kind, punchType, from, to) => reports.SelectMovementsEntryReport(code, "", day, day, "", 0, 0, 0, "Administrator", "", code, 0, 0, "Both",
            from, to, kind, punchType, 0, 0).Tables["Table"];
        Func<int, DataTable> matched = kind => reports.SelectMatchedMovementsEntryReport(code, "", day, day, "", 0, 0, 0, "Administrator", "", code, 0, 0, "Both", "12:00:00 AM", "11:59:59 PM", kind, 0, 0).Tables["Table"];
        DataTable rows = all(0, "All", "12:00:00 AM", "11:59:59 PM");
        // All five punches are listed, including the voided one; it comes last, with "Ignored" in
        // Remarks.
        Assert.Equal(5, rows.Rows.Count);
        Assert.Equal("Ignored", rows.Rows[4]["Remarks"]);
        Assert.Equal("18:00:00", rows.Rows[4]["Out Time"]);
        // Only the 09:00 and 13:00 punches are In.
        Assert.Equal(2, all(0, "In", "12:00:00 AM", "11:59:59 PM").Rows.Count);
        // The 08:30 to 13:00 window keeps the 09:00, 12:00 and 13:00 punches.
        Assert.Equal(3, all(0, "All", "08:30", "13:00").Rows.Count);
        DataTable firstLast = all(1, "All", "12:00:00 AM", "11:59:59 PM");
        // Kind 1 gives one row from the first punch to the last: 08:00 to 18:00. The 08:00 Out
        // counts as the first time and the voided 18:00 as the last.
        Assert.Equal("08:00:00|18:00:00", firstLast.Rows.Cast<DataRow>().Single()["InTime"] + "|" + firstLast.Rows[0]["OutTime"]);
        DataTable pairs = matched(2);
        // Kind 2 pairs an In with the next Out, so only 13:00 to 18:00 forms a pair.
        Assert.Equal("13:00:00-18:00:00", string.Join(",", pairs.Rows.Cast<DataRow>().Select(r => r["In Time"] + "-" + r["Out Time"])));
        // Kind 3 lists the punches left without a partner, 08:00 and 09:00; each row fills only
        // one of In Time and Out Time, so joining the two gives one time.
        Assert.Equal("08:00:00,09:00:00", string.Join(",", all(3, "All", "12:00:00 AM", "11:59:59 PM").Rows.Cast<DataRow>().Select(r => Convert.ToString(r["In Time"]) + r["Out Time"])));
        // Kind 4 returns the single Break punch.
        Assert.Equal("Break", matched(4).Rows.Cast<DataRow>().Single()["In Punch Type"]);
    }
}
