/*
 * Exercises manual time entries through the running site and then through their data classes. The
 * constructor first calls Dispose to clear leftovers, then seeds a login, a uniquely coded
 * employee, one terminal joined to an entrance as both its in and out terminal, and In/Out punch
 * types. The page tests drive SiteClient and check rows with Db.Scalar, while the later tests call
 * ManualEntryEventData and related classes directly. Field and Target read names from whatever
 * page the client fetched last, so each call must follow the Get or PostBack whose form it fills.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Manual time entry add-modify, view, sanction through the running site, then the rules of their business methods.</summary>
public class ManualEntryTests : IDisposable
{
    /// <summary>
    /// Data object for the business method tests; xUnit builds a new test class instance for each
    /// test, so each test gets its own.
    /// </summary>
    readonly ManualEntryEventData entries = new ManualEntryEventData();
    /// <summary>
    /// Ids returned by last_insert_id in the constructor; the tests use them as foreign keys and in
    /// URLs.
    /// </summary>
    readonly int employee, terminal;
    /// <summary>
    /// "G26t" plus six hex characters of a new Guid: the code matches the 'G26t%' patterns in
    /// Dispose and differs on each run.
    /// </summary>
    readonly string code;

    public ManualEntryTests()
    {
        // Clears rows left by a run that stopped before its own cleanup; the login insert is
        // "insert ignore", so an existing g26admin row does not make it fail.
        Dispose();
        // The password is stored as Index.PasswordHash("admin"), so LoggedIn can sign in with the
        // plain "admin".
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g26admin', @P, 1, 1)", ("@P", Index.PasswordHash("admin")));
        code = "G26t" + Guid.NewGuid().ToString("N").Substring(0, 6);
        // The insert and "select last_insert_id()" run as one batch, so the scalar is the new
        // row's id.
        employee = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Is_Active) values(@C, 'G26t Person', 1); select last_insert_id()", ("@C", code)));
        terminal = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Terminal(Terminal_ReaderID, Terminal_Name) values('G26T', 'G26t Terminal'); select last_insert_id()"));
        int entrance = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Entrance(Entrance_Name, NoOfInTerminals, NoOfOutTerminals) values('G26t Entrance', 1, 1); select last_insert_id()"));
        // The entrance terminal rows give no column list and rely on the table's column order.
        // Punch values '1' and '2' are the ones Add posts and PunchTypesFollowTheDirection reads
        // back.
        Db.Scalar("insert into TA_Tbl_EntranceTerminal values(@E, 'In', 1, @T), (@E, 'Out', 1, @T); insert into TA_Tbl_PunchTypes(Terminal_Id, PunchType, `Value`) values(@T, 'In', '1'), (@T, 'Out', '2')",
            ("@E", entrance), ("@T", terminal));
    }

    /// <summary>
    /// Deletes child rows before their parents: entries, allocations and processed data before
    /// employees, punch types and entrance links before terminal and entrance, approval settings
    /// before the org level, and rights before the group. The colleague's code (code + "c") also
    /// starts with G26t, so it is removed too.
    /// </summary>
    public void Dispose() => Db.Scalar("delete m from TA_Tbl_ManualTimeEntry m join TA_Tbl_Employee e on e.Employee_Auto_Id=m.Employee_Auto_Id where e.Employee_Code_Id like 'G26t%'; " +
        "delete p from TA_Tbl_PermanentShiftAllocation p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.EmployeeId where e.Employee_Code_Id like 'G26t%'; " +
        "delete p from TA_Tbl_TemporaryShiftAllocation p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.EmployeeId where e.Employee_Code_Id like 'G26t%'; " +
        "delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'G26t%'; delete from TA_Tbl_Employee where Employee_Code_Id like 'G26t%'; " +
        "delete from TA_Tbl_PunchTypes where Terminal_Id in (select Terminal_Id from TA_Tbl_Terminal where Terminal_ReaderID='G26T'); " +
        "delete from TA_Tbl_EntranceTerminal where Entrance_Id in (select Entrance_Id from TA_Tbl_Entrance where Entrance_Name='G26t Entrance'); " +
        "delete from TA_Tbl_ApprovalSettings where CompanyId in (select Level_Id from TA_Tbl_OrgLevel where Level_Name='G26t Co'); delete from TA_Tbl_OrgLevel where Level_Name='G26t Co'; " +
        "delete from TA_Tbl_Entrance where Entrance_Name='G26t Entrance'; delete from TA_Tbl_Terminal where Terminal_ReaderID='G26T'; delete from TA_Tbl_Login where Login_Name='g26admin'; " +
        "delete r from TA_Tbl_UserRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName='G26t group'; delete from TA_Tbl_UserGroup where GroupName='G26t group'");

    /// <summary>
    /// Yesterday, except on 1 January, when it stays today so the date remains in the current year;
    /// on 5 March, for example, it is 4 March.
    /// </summary>
    static readonly DateTime Day = DateTime.Today.AddDays(DateTime.Today.DayOfYear > 1 ? -1 : 0);

    /// <summary>
    /// Writes one row whose column is built from the day, e.g. day 14 gives Day14Shift. A column
    /// name cannot be a parameter, so the name is concatenated; the permanent table is the default.
    /// </summary>
    void Allocate(DateTime day, int shift, string table = "TA_Tbl_PermanentShiftAllocation") =>
        Db.Scalar("insert into " + table + "(EmployeeId, Year, Month, Day" + day.Day + "Shift) values(@E, @Y, @M, @S)", ("@E", employee), ("@Y", day.Year), ("@M", day.Month), ("@S", shift));

    /// <summary>
    /// Inserts an entry straight into the table for Day, with only an in date, a 12-hour in time
    /// and in punch type '1'; returns the new id.
    /// </summary>
    int Entry(string status, string inTime = "09:00:00 AM") => Convert.ToInt32(Db.Scalar("insert into TA_Tbl_ManualTimeEntry(Employee_Auto_Id, ManualTimeEntry_Date, ManualTimeEntry_InDate, " +
        "ManualTimeEntry_InTime, ManualTimeEntry_InPunchType, ManualTimeEntry_Reason, ManualTimeEntry_Status) values(@E, @D, @D, @T, '1', 'G26t reason', @S); select last_insert_id()",
        ("@E", employee), ("@D", Day), ("@T", inTime), ("@S", status)));

    /// <summary>
    /// Returns a client signed in as g26admin; callers dispose it with using.
    /// </summary>
    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g26admin", "admin");
        return web;
    }

    /// <summary>
    /// Finds the posted name of the control whose name ends in "$" + id, such as a name ending
    /// "$txt_EmployeeId"; yields an empty string when the page has no such control.
    /// </summary>
    static string Field(SiteClient web, string id) => Regex.Match(web.Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Groups[1].Value;

    /// <summary>
    /// Finds the postback target in a __doPostBack or WebForm_DoPostback call, whose quotes may be
    /// plain, &amp;#39; or &amp;quot;; empty when absent.
    /// </summary>
    static string Target(SiteClient web, string id) =>
        Regex.Match(web.Html, "(?:__doPostBack|WebForm_DoPostback)\\((?:'|&#39;|&quot;)([^'&]*\\$" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;

    /// <summary>
    /// Joins the text of every alert('...') on the page with "|", so the tests can assert on a
    /// substring; empty when there are none.
    /// </summary>
    static string Alerts(SiteClient web) => string.Join("|", Regex.Matches(web.Html, "alert\\('([^']*)'").Cast<Match>().Select(m => m.Groups[1].Value));

    /// <summary>
    /// Fills the modify page for an in at 09:00 and an out at 17:00 on Day for the test employee,
    /// then presses Add; returns the alerts shown.
    /// </summary>
    string Add(SiteClient web)
    {
        web.Get("Transactions/TA_UI_Transactions_ManualTimeEntryModify.aspx");
        // Dates go in the page's day, abbreviated English month, year form; the invariant culture
        // keeps the month name in English on any machine.
        string d = Day.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
        var f = new Dictionary<string, string> { [Field(web, "txt_EmployeeId")] = code, [Field(web, "txt_InDate")] = d, [Field(web, "txt_ShiftIn")] = "09:00",
            [Field(web, "txt_OutDate")] = d, [Field(web, "txt_ShiftOut")] = "17:00", [Field(web, "txt_Reason")] = "G26t forgot card",
            [Field(web, "hdn_InTerminal")] = terminal.ToString(), [Field(web, "hdn_OutTerminal")] = terminal.ToString(), [Field(web, "hdn_InPunchType")] = "1", [Field(web, "hdn_OutPunchType")] = "2" };
        // The Get above must come first, because every Field and Target lookup reads that page.
        web.PostBack(null, f, Target(web, "btn_Add"));
        return Alerts(web);
    }

    [Fact]
    public void AddedEntryShowsInItsView()
    {
        // Allocating a shift for Day is what lets the save succeed; without it, Add is refused as
        // in EntryWithoutShiftIsRefusedWithItsMessage.
        Allocate(Day, 1);
        using (var web = LoggedIn())
        {
            Assert.Contains("has been saved successfully", Add(web));
            // The page reports no id, so the newest id for the employee is taken.
            int id = Convert.ToInt32(Db.Scalar("select max(ManualTimeEntry_Id) from TA_Tbl_ManualTimeEntry where Employee_Auto_Id=@E", ("@E", employee)));
            web.Get("Transactions/Transaction_ManualTimeEntryView.aspx?MID=" + id);
            Assert.Contains("G26t Person", web.Html);
            Assert.Contains("G26t forgot card", web.Html);
            Assert.Contains("Pending", web.Html);
            Assert.Contains("G26t Entrance", web.Html);
            // Opening the modify page with the MID loads the entry back into the form, with the
            // employee code as an input value.
            web.Get("Transactions/TA_UI_Transactions_ManualTimeEntryModify.aspx?MID=" + id);
            Assert.Contains("value=\"" + code + "\"", web.Html);
        }
    }

    [Fact]
    public void AnIndividualUserOpensTheirOwnEntriesOnly()
    {
        // The login becomes the employee's, in a group of individual users, whose list holds their own entries; a colleague has an entry too.
        int colleague = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Is_Active) values(@C, 'G26t Colleague', 1); select last_insert_id()", ("@C", code + "c")));
        // Points the login at the test employee, so that employee's entries count as the user's
        // own.
        Db.Scalar("update TA_Tbl_Login set Employee_Auto_Id=@E where Login_Name='g26admin'", ("@E", employee));
        Db.OrdinaryGroup("G26t group", "g26admin");
        // Dispose removes this group and its rights by name.
        Db.Scalar("update TA_Tbl_UserGroup set IndividualUsers=1 where GroupName='G26t group'");
        int own = Entry("Pending");
        // Inserted directly rather than with Entry, because Entry always uses the test employee.
        int other = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_ManualTimeEntry(Employee_Auto_Id, ManualTimeEntry_Date, ManualTimeEntry_InDate, ManualTimeEntry_InTime, ManualTimeEntry_InPunchType, " +
            "ManualTimeEntry_Reason, ManualTimeEntry_Status) values(@E, @D, @D, '09:00:00 AM', '1', 'G26t colleague reason', 'Pending'); select last_insert_id()", ("@E", colleague), ("@D", Day)));
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_ManualTimeEntry.aspx");
            Assert.Contains("Transaction_ManualTimeEntryView.aspx?MID=" + own, web.Html);
            Assert.DoesNotContain("G26t Colleague", web.Html);
            web.Get("Transactions/Transaction_ManualTimeEntryView.aspx?MID=" + own);
            Assert.Contains("G26t reason", web.Html);
            // Opening the colleague's entry by its id must show neither its reason nor its name.
            web.Get("Transactions/Transaction_ManualTimeEntryView.aspx?MID=" + other);
            Assert.DoesNotContain("G26t colleague reason", web.Html);
            Assert.DoesNotContain("G26t Colleague", web.Html);
            web.Get("Transactions/TA_UI_Transactions_ManualTimeEntryModify.aspx?MID=" + other);
            Assert.DoesNotContain("value=\"" + code + "c\"", web.Html);
        }
    }

    [Fact]
    public void EntryWithoutShiftIsRefusedWithItsMessage()
    {
        using (var web = LoggedIn())
        {
            // No Allocate call precedes this, so the save is refused.
            Assert.Contains("no shift has been allocated", Add(web));
            // Confirms the refusal stored nothing.
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_ManualTimeEntry where Employee_Auto_Id=@E", ("@E", employee))));
        }
    }

    [Fact]
    public void SanctionChangesTheStatusUnlessProcessed()
    {
        // Starts as Approved, so the first sanction changes it to Rejected.
        int id = Entry("Approved");
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_ManualTimeEntrySanctionModify.aspx?ManualTimeEntry_Id=" + id);
            Assert.Contains("G26t reason", web.Html);
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "rblStatus")] = "Rejected", [Field(web, "txtRemarks")] = "G26t no" }, Target(web, "btn_Save"));
            Assert.Contains("sanction has been saved", Alerts(web));
            web.Get("Transactions/Transaction_ManualTimeEntryView.aspx?MID=" + id);
            Assert.Contains("Rejected", web.Html);

            int pending = Entry("Pending");
            web.Get("Transactions/TA_UI_Transactions_ManualTimeEntrySanctionModify.aspx?ManualTimeEntry_Id=" + pending);
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "rblStatus")] = "Approved", [Field(web, "txtRemarks")] = "G26t yes" }, Target(web, "btn_Save"));
            Assert.Contains("sanction has been saved", Alerts(web));
            Assert.Equal("Approved", Db.Scalar("select ManualTimeEntry_Status from TA_Tbl_ManualTimeEntry where ManualTimeEntry_Id=@I", ("@I", pending)));

            int processed = Entry("Approved");
            // A processed data row for the code and Day (in dd/MM/yyyy) marks the day as
            // processed. The sanction below is refused, and the status stays Approved.
            Db.Scalar("insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`) values(@C, @D)", ("@C", code), ("@D", Day.ToString("dd/MM/yyyy")));
            web.Get("Transactions/TA_UI_Transactions_ManualTimeEntrySanctionModify.aspx?ManualTimeEntry_Id=" + processed);
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "rblStatus")] = "Rejected" }, Target(web, "btn_Save"));
            Assert.Contains("already been processed", web.Html);
            Assert.Equal("Approved", Db.Scalar("select ManualTimeEntry_Status from TA_Tbl_ManualTimeEntry where ManualTimeEntry_Id=@I", ("@I", processed)));
        }
    }

    [Fact]
    public void SanctionListShowsTheEntryAndApprovesTheTicked()
    {
        // The new top org level stands for the company whose approval settings follow.
        int company = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values('G26t Co', 1, 0); select last_insert_id()"));
        // Gives the employee the new level and Leave_Sanc_Authority, and turns on manual entry
        // approval settings for that level.
        Db.Scalar("update TA_Tbl_Employee set Level_Id=@L, Leave_Sanc_Authority=1 where Employee_Auto_Id=@E; insert into TA_Tbl_ApprovalSettings(CompanyId, ManualEntry, Approval) values(@L, 1, 1)", ("@L", company), ("@E", employee));
        int id = Entry("Pending");
        using (var web = LoggedIn())
        {
            // The org page is fetched for the new company in this session before the sanction page
            // is opened.
            web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
            web.Get("Transactions/TA_UI_Transactions_ManualTimeEntrySanction.aspx");
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "txtEmployeeId")] = code, [Field(web, "ddlStatus")] = "Pending",
                [Field(web, "txtFromDate")] = Day.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture), [Field(web, "txtToDate")] = Day.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture) }, Target(web, "btn_View"));
            // A successful View moves to the approval popup; on failure, the alerts become the
            // assertion message.
            Assert.True(web.Url.AbsolutePath.EndsWith("PopUpManualTimeEntryApproval.aspx"), Alerts(web));
            Assert.Contains("G26t reason", web.Html);
            // Ticking the checkbox posts back with the checkbox itself as target, so the row is
            // selected before Approve.
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "chkSelect")] = "on" }, Field(web, "chkSelect"));
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "txtRemarks")] = "G26t fine" }, Target(web, "btnApproved"));
            Assert.Contains("Saved", Alerts(web), StringComparison.OrdinalIgnoreCase);
            Assert.Equal("Approved", Db.Scalar("select ManualTimeEntry_Status from TA_Tbl_ManualTimeEntry where ManualTimeEntry_Id=@I", ("@I", id)));
        }
        // The ordinary path with no dates: the list takes the whole active year (its month-first bounds).
        Db.OrdinaryGroup("G26t group", "g26admin");
        using (var web = LoggedIn())
        {
            web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
            web.Get("Transactions/TA_UI_Transactions_ManualTimeEntrySanction.aspx");
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "txtEmployeeId")] = code, [Field(web, "ddlStatus")] = "Approved", [Field(web, "txtFromDate")] = "", [Field(web, "txtToDate")] = "" }, Target(web, "btn_View"));
            // The URL is added to the message so a failure shows where the View landed.
            Assert.True(web.Url.AbsolutePath.EndsWith("PopUpManualTimeEntryApproval.aspx"), Alerts(web) + web.Url);
        }
    }

    [Fact]
    public void AnswersGiveTheNameTerminalsPunchTypesAndRouteEmployees()
    {
        // A vehicle, a route using it, and the employee's Bus_Id set to it, so the route popup
        // lists the employee.
        int vehicle = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_TransportVehicle(VehicleNo) values('G26t V'); select last_insert_id()"));
        int route = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_TransportRoute(Route_Name, VehicleID) values('G26t Route', @V); select last_insert_id()", ("@V", vehicle)));
        Db.Scalar("update TA_Tbl_Employee set Bus_Id=@V where Employee_Auto_Id=@E", ("@V", vehicle), ("@E", employee));
        int entrance = Convert.ToInt32(Db.Scalar("select Entrance_Id from TA_Tbl_Entrance where Entrance_Name='G26t Entrance'"));
        using (var web = LoggedIn())
        {
            // The answer is "name,id" for a known code and a fixed text for an unknown one.
            Assert.Equal("G26t Person," + employee, web.Fetch("Transactions/EmployeeName.aspx?LevelId=0&EmpId=" + code));
            Assert.Equal("Invalid EmployeeCode", web.Fetch("Transactions/EmployeeName.aspx?LevelId=0&EmpId=G26tNone"));
            Assert.Contains("<Terminal_Name>G26t Terminal</Terminal_Name>", web.Fetch("Transactions/AjaxManualTimeEntry.aspx?strType=Terminals&TerminalType=O&EntranceId=" + entrance));
            // This call passes the terminal id in the EntranceId parameter; 'O' asks for the out
            // punch type, value 2.
            Assert.Contains("<PunchType_Value>2</PunchType_Value>", web.Fetch("Transactions/AjaxManualTimeEntry.aspx?strType=PunchTypes&TerminalType=O&EntranceId=" + terminal));
            web.Get("Transactions/ManualEntryEmployeePopup.aspx?RouteId=" + route + "&InDate=x");
            Assert.Contains(code, web.Html);
        }
        // Dispose does not remove routes or vehicles, so they are deleted here; a failed assertion
        // above skips this.
        Db.Scalar("delete from TA_Tbl_TransportRoute where Id=@R; delete from TA_Tbl_TransportVehicle where VehicleId=@V", ("@R", route), ("@V", vehicle));
    }

    [Fact]
    public void SameInTimeIsADuplicateOfAnotherLiveEntryOnly()
    {
        int id = Entry("Pending");
        string d = Day.ToString("yyyy-MM-dd");
        // A new entry (id 0) with the same code, day and in time counts as a duplicate, so the
        // check gives 1.
        Assert.Equal(1, entries.CheckManualEntryUpdate(0, code, d, "09:00", "", ""));
        // Passing the entry's own id excludes it from the check.
        Assert.Equal(0, entries.CheckManualEntryUpdate(id, code, d, "09:00", "", ""));
        Assert.Equal(0, entries.CheckManualEntryUpdate(0, code, d, "10:00", "", ""));
        // The OD check does not count this manual entry.
        Assert.Equal(0, entries.CheckManualODEntryUpdate(0, code, d, "09:00", "", ""));
        Db.Scalar("update TA_Tbl_ManualTimeEntry set ManualTimeEntry_Status='Rejected' where ManualTimeEntry_Id=@I", ("@I", id));
        // Once rejected, the entry no longer blocks the same time.
        Assert.Equal(0, entries.CheckManualEntryUpdate(0, code, d, "09:00", "", ""));
    }

    [Fact]
    public void ShiftOfTheDayPrefersTheTemporaryAllocation()
    {
        var shifts = new ShiftExchangeEventData();
        string y = Day.Year.ToString(), m = Day.Month.ToString(), dd = Day.Day.ToString();
        // No allocation gives 0.
        Assert.Equal(0, shifts.SelectShiftId(code, y, m, dd));
        Allocate(Day, 3);
        // A permanent allocation of 3 for the day is found.
        Assert.Equal(3, shifts.SelectShiftId(code, y, m, dd));
        Allocate(Day, 5, "TA_Tbl_TemporaryShiftAllocation");
        // A temporary allocation of 5 for the same day wins over the permanent 3.
        Assert.Equal(5, shifts.SelectShiftId(code, y, m, dd));
    }

    [Fact]
    public void GroupSanctionSkipsProcessedEntriesAndListFiltersByStatus()
    {
        // Two pending entries on Day, at 09:00 and 10:00.
        int a = Entry("Pending"), b = Entry("Pending", "10:00:00 AM");
        var list = entries.GetManualEntrySanctionDetails(0, "", "Pending", code, "", 0, 0, Day, Day, "", "SuperAdmin", 0);
        Assert.Equal(2, list.Rows.Count);
        // Marks Day as processed for the employee.
        Db.Scalar("insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`) values(@C, @D)", ("@C", code), ("@D", Day.ToString("dd/MM/yyyy")));
        // With its in date null, b no longer falls on the processed day.
        Db.Scalar("update TA_Tbl_ManualTimeEntry set ManualTimeEntry_InDate=null where ManualTimeEntry_Id=@I", ("@I", b));
        string xml = "<DocumentElement><Table><ManualTimeEntry_Id>" + a + "</ManualTimeEntry_Id></Table><Table><ManualTimeEntry_Id>" + b + "</ManualTimeEntry_Id></Table></DocumentElement>";
        // Ids are passed as DocumentElement/Table rows; the first row of the first table holds the
        // counts.
        var result = entries.UpdateManualTimeEntrySanction_Group("Approved", "ok", 1, xml).Tables[0].Rows[0];
        // Two rows updated, one counted as processed: a, on the processed day, keeps Pending, and
        // b becomes Approved, as the two lists below confirm.
        Assert.Equal(2, Convert.ToInt32(result["UpdateCount"]));
        Assert.Equal(1, Convert.ToInt32(result["ProcessedDataCount"]));
        Assert.Equal(1, entries.GetManualEntrySanctionDetails(0, "", "Approved", code, "", 0, 0, Day, Day, "", "SuperAdmin", 0).Rows.Count);
        Assert.Equal(1, entries.GetManualEntrySanctionDetails(0, "", "Pending", code, "", 0, 0, Day, Day, "", "SuperAdmin", 0).Rows.Count);
        // With the employee id and no role, "All" lists nothing.
        Assert.Equal(0, entries.GetManualEntrySanctionDetails(employee, "", "All", code, "", 0, 0, Day, Day, "", "", 0).Rows.Count);
    }

    [Fact]
    public void PunchTypesFollowTheDirection()
    {
        var types = new PunchTypesEventdata();
        // "I" returns only the In punch type and "O" only the Out one.
        Assert.Equal(new[] { "In" }, types.Select_PunchTypeDetailsByTerminalId(terminal, "I").Tables[0].Rows.Cast<DataRow>().Select(r => r["PunchType"].ToString()));
        Assert.Equal(new[] { "Out" }, types.Select_PunchTypeDetailsByTerminalId(terminal, "O").Tables[0].Rows.Cast<DataRow>().Select(r => r["PunchType"].ToString()));
    }
}
