/*
 * Exercises the discrepancy workflow against a live database and the running site. The constructor
 * clears leftovers and then seeds a login, a company with an approval settings row, a 09:00 to
 * 17:00 shift, one active employee whose code doubles as the swipe card number, and In and Out
 * punch types on one terminal. Each test writes processed rows, and sometimes raw punches. It then
 * drives pages through a logged-in SiteClient or calls DiscrepancyEventData directly, and checks
 * the HTML, the alert texts or the table rows. Page helpers read field names and postback targets
 * from the page last fetched, so they must run in the order LoggedIn, View, SaveOut.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The discrepancy list (view and save), its popup and check answer, the exemption request approval, then the rules of their business methods.</summary>
public class DiscrepancyTests : IDisposable
{
    /// <summary>
    /// Business layer called directly by the tests that bypass the site.
    /// </summary>
    readonly DiscrepancyEventData data = new DiscrepancyEventData();
    /// <summary>
    /// Auto ids the database assigns in the constructor; every seeded row and assertion is tied to
    /// them.
    /// </summary>
    readonly int employee, company, shift;
    /// <summary>
    /// Terminal shared by the seeded punch types and the raw punches; Dispose repeats the same
    /// literal, so both must change together.
    /// </summary>
    const int Terminal = 931031;
    /// <summary>
    /// The prefix plus six random hex characters keeps each run's employee distinct while still
    /// matching the cleanup pattern G31t%.
    /// </summary>
    readonly string code;
    /// <summary>
    /// Two days back, so this day and the earlier ones the tests use all lie in the past; it is
    /// computed once per process, so a run crossing midnight keeps one fixed day.
    /// </summary>
    static readonly DateTime Day = DateTime.Today.AddDays(-2);
    /// <summary>
    /// Day-first format used for the processed Date column and for the popup's clkDate query value.
    /// </summary>
    static string Dmy(DateTime d) => d.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
    /// <summary>
    /// Day, three-letter month, four-digit year: the form the list page's date boxes take and its
    /// grid shows.
    /// </summary>
    static string Shown(DateTime d) => d.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);

    public DiscrepancyTests()
    {
        // Removes rows left by a run that failed before its own cleanup, so the inserts below
        // neither collide nor double up.
        Dispose();
        // insert ignore keeps an existing login; the stored password is Index.PasswordHash of the
        // same text that LoggedIn sends.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g31admin', @P, 1, 1)", ("@P", Index.PasswordHash("admin")));
        code = "G31t" + Guid.NewGuid().ToString("N").Substring(0, 6);
        // Putting select last_insert_id() in the same batch makes Db.Scalar return the new auto
        // id.
        company = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values('G31t Co', 1, 0); select last_insert_id()"));
        // Approval settings row for the new company; the save test expects manual entries created
        // under it to be stored as Approved.
        Db.Scalar("insert into TA_Tbl_ApprovalSettings(CompanyId, ManualEntry) values(@L, 0)", ("@L", company));
        shift = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime) values('G31t shift', 'G31', '09:00', '17:00'); select last_insert_id()"));
        // Active employee placed under the company that LoggedIn selects for the session.
        employee = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Is_Active, Level_Id) values(@C, 'G31t Person', 1, @L); select last_insert_id()",
            ("@C", code), ("@L", company)));
        // Setting the swipe card number to the employee code is what ties RawIn's punches to this
        // employee.
        Db.Scalar("update TA_Tbl_Employee set SwipeCardNo=@C where Employee_Auto_Id=@E", ("@C", code), ("@E", employee));
        // One punch type per direction on the terminal; CheckPunchTypeForDiscrepancy looks up the
        // opposite direction here.
        Db.Scalar("insert into TA_Tbl_PunchTypes(Terminal_Id, PunchType, `Value`) values(@T, 'In', 'I'), (@T, 'Out', 'O')", ("@T", Terminal));
    }

    /// <summary>
    /// Child rows (late-in reasons, manual entries) are deleted through joins on the employee
    /// before the employees, and approval settings before the company they point at. Everything is
    /// found by prefix, by the terminal literal or by fixed names, never by instance fields, so
    /// this runs safely from the constructor too.
    /// </summary>
    public void Dispose() => Db.Scalar("delete r from TA_Tbl_LateInReason r join TA_Tbl_Employee e on e.Employee_Auto_Id=r.Employee_Auto_Id where e.Employee_Code_Id like 'G31t%'; " +
        "delete m from TA_Tbl_ManualTimeEntry m join TA_Tbl_Employee e on e.Employee_Auto_Id=m.Employee_Auto_Id where e.Employee_Code_Id like 'G31t%'; " +
        "delete from TA_Tbl_RawData where SwipeCardNo like 'G31t%'; delete from TA_Tbl_PunchTypes where Terminal_Id=931031; delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'G31t%'; delete from TA_Tbl_Employee where Employee_Code_Id like 'G31t%'; delete from TA_Tbl_Shift where Shift_Name='G31t shift'; " +
        "delete from TA_Tbl_ApprovalSettings where CompanyId in (select Level_Id from TA_Tbl_OrgLevel where Level_Name='G31t Co'); delete from TA_Tbl_OrgLevel where Level_Name='G31t Co'; " +
        "delete from TA_Tbl_Login where Login_Name='g31admin'");

    // The employee's raw in punch on the test terminal.
    void RawIn(DateTime day, string time) => Db.Scalar("insert into TA_Tbl_RawData(Terminal_Id, SwipeCardNo, PunchTime, PunchValue) values(@T, @C, @P, 'I')",
        ("@T", Terminal), ("@C", code), ("@P", day.ToString("yyyy-MM-dd") + " " + time));

    // A processed day of the test employee with the given punches (over the row that a raw punch's trigger made).
    int Processed(DateTime day, string inTime, string outTime, string lateIn = "0") =>
        Convert.ToInt32(Db.Scalar("insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, Shift_Id, InTime, OutTime, LateIn) values(@C, @D, @S, @I, @O, @L) " +
            "on duplicate key update Shift_Id=@S, InTime=@I, OutTime=@O, LateIn=@L; select Process_Rec_ID from TA_Tbl_ProcessedData where Employee_Code_Id=@C and `Date`=@D",
            ("@C", code), ("@D", Dmy(day)), ("@S", shift), ("@I", inTime), ("@O", outTime), ("@L", lateIn)));

    /// <summary>
    /// Logs in as the seeded admin, then fetches the org-level page with the company id so the
    /// session works under the test company before any page is used.
    /// </summary>
    SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g31admin", "admin");
        web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
        return web;
    }

    /// <summary>
    /// Returns the full posted name of the control whose name ends in "$" plus the id, for example
    /// the whole "ctl00$Body$txtReason" for txtReason; returns an empty string when the page has no
    /// such field.
    /// </summary>
    static string Field(SiteClient web, string id) => Regex.Match(web.Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Groups[1].Value;

    /// <summary>
    /// Reads the event target from a __doPostBack or WebForm_DoPostback call, accepting plain,
    /// &amp;#39; or &amp;quot; quotes. The id is inserted unescaped, so it acts as part of the
    /// pattern.
    /// </summary>
    static string Target(SiteClient web, string id) =>
        Regex.Match(web.Html, "(?:__doPostBack|WebForm_DoPostback)\\((?:'|&#39;|&quot;)((?:[^'&]*\\$)?" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;

    /// <summary>
    /// Joins every alert('...') message in the page with '|', so a test can look for one message
    /// among several; a message containing an apostrophe is cut at it.
    /// </summary>
    static string Alerts(SiteClient web) => string.Join("|", Regex.Matches(web.Html, "alert\\('([^']*)'").Cast<Match>().Select(m => m.Groups[1].Value));

    /// <summary>
    /// Opens the discrepancy list and posts View with both dates set to Day and the employee code
    /// as the filter.
    /// </summary>
    void View(SiteClient web)
    {
        web.Get("Transactions/TA_UI_Transactions_DiscrepancyList.aspx");
        var f = new Dictionary<string, string> { [Field(web, "txtFromDate")] = Shown(Day), [Field(web, "txtToDate")] = Shown(Day), [Field(web, "txtEmployeeId")] = code };
        web.PostBack(null, f, Target(web, "btn_View"));
    }

    // Ticks the first row, types its out time (hh:mm:ss tt, as the page checks it under the seed's time format) and reason, and saves.
    void SaveOut(SiteClient web, string outTime)
    {
        // The field names come from the list HTML that View left in web, so SaveOut only works
        // right after View on the same client.
        var f = new Dictionary<string, string> { [Field(web, "deletethis")] = "on", [Field(web, "txtOutTime")] = outTime, [Field(web, "txtReason")] = "G31t forgot to punch" };
        web.PostBack(null, f, Target(web, "btnSave"));
    }

    /// <summary>
    /// Day has an in time but no out, and the day before has both; only Day may be listed, with the
    /// in time shown in 12-hour form.
    /// </summary>
    [Fact]
    public void ListShowsTheDayWithAMissingPunchOnly()
    {
        Processed(Day, "09:00:00", "");
        Processed(Day.AddDays(-1), "09:00:00", "17:00:00");
        using (var web = LoggedIn())
        {
            View(web);
            Assert.Contains(code, web.Html);
            Assert.Contains("09:00:00 AM", web.Html);
            Assert.Contains(Shown(Day), web.Html);
            Assert.DoesNotContain(Shown(Day.AddDays(-1)), web.Html);
        }
    }

    /// <summary>
    /// The raw in punch supplies the terminal whose Out type the save uses. The stored row must
    /// carry Day's date, the out time as typed, the Out punch type, Approved status and the reason.
    /// </summary>
    [Fact]
    public void SaveEntersTheMissingOutPunchAsAManualEntry()
    {
        RawIn(Day, "09:00:00");
        Processed(Day, "09:00:00", "");
        using (var web = LoggedIn())
        {
            View(web);
            SaveOut(web, "06:00:00 PM");
            Assert.Contains("saved successfully", Alerts(web));
            var row = Db.Scalar("select concat(ManualTimeEntry_Date,'|',ManualTimeEntry_OutTime,'|',ManualTimeEntry_OutPunchType,'|',ManualTimeEntry_Status,'|',ManualTimeEntry_Reason) from TA_Tbl_ManualTimeEntry where Employee_Auto_Id=@E", ("@E", employee));
            Assert.Equal(Day.ToString("yyyy-MM-dd") + "|06:00:00 PM|Out|Approved|G31t forgot to punch", row);
        }
    }

    /// <summary>
    /// An out at 08:00 AM precedes the 09:00 in, so the save is refused with an alert and no manual
    /// entry row is written.
    /// </summary>
    [Fact]
    public void SaveRefusesAnOutPunchBeforeTheInPunch()
    {
        RawIn(Day, "09:00:00");
        Processed(Day, "09:00:00", "");
        using (var web = LoggedIn())
        {
            View(web);
            SaveOut(web, "08:00:00 AM");
            Assert.Contains("greater than out date and time", Alerts(web));
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_ManualTimeEntry where Employee_Auto_Id=@E", ("@E", employee))));
        }
    }

    /// <summary>
    /// Only an out time is present, so the popup for Day reports a missing in punch. The day before
    /// has no processed row and gets the no-record alert, compared without regard to case.
    /// </summary>
    [Fact]
    public void PopupShowsTheDiscrepancyOfTheDay()
    {
        Processed(Day, "", "17:30:00");
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transaction_Discrepancy.aspx?clkEmpId=" + code + "&clkDate=" + Dmy(Day));
            Assert.Contains("G31t Person", web.Html);
            Assert.Contains("Missing in punch", web.Html);
            web.Get("Transactions/TA_UI_Transaction_Discrepancy.aspx?clkEmpId=" + code + "&clkDate=" + Dmy(Day.AddDays(-1)));
            Assert.Contains("There is no record", Alerts(web), StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// The remote page answers Success when out follows in on the same day, and a message starting
    /// with the given text when out (08:00) precedes in (09:00).
    /// </summary>
    [Fact]
    public void RemoteAnswersWhetherInIsAfterOut()
    {
        using (var web = LoggedIn())
        {
            string d = Shown(Day);
            Assert.Equal("Success", web.Fetch("Transactions/DiscrepancyRemote.aspx?inDate=" + d + "&inTime=09:00&outDate=" + d + "&outTime=17:00"));
            Assert.StartsWith("InDate and Time is greater than OutDate and Time", web.Fetch("Transactions/DiscrepancyRemote.aspx?inDate=" + d + "&inTime=09:00&outDate=" + d + "&outTime=08:00"));
        }
    }

    /// <summary>
    /// A late day (in at 09:40, LateIn 40) has a reason row. Posting both the hidden status and the
    /// radio choice with remarks must show the success text and write Approved and the remarks to
    /// that row.
    /// </summary>
    [Fact]
    public void ExemptionRequestIsApprovedWithTheRemarks()
    {
        int id = Processed(Day, "09:40:00", "17:00:00", "40");
        Db.Scalar("insert into TA_Tbl_LateInReason(Process_Rec_ID, Employee_Auto_Id, Reason) values(@P, @E, 'G31t bus was late')", ("@P", id), ("@E", employee));
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_ExemptionRequestApproval.aspx?Process_Rec_ID=" + id);
            Assert.Contains("G31t bus was late", web.Html);
            Assert.Contains("09:40:00", web.Html);
            var f = new Dictionary<string, string> { [Field(web, "hfstatus")] = "Approved", [Field(web, "Status")] = "rbApproved", [Field(web, "txtRemarks")] = "G31t excused" };
            web.PostBack(null, f, Target(web, "btn_Save"));
            Assert.Contains("Exemption request application saved Successfully", web.Html);
            Assert.Equal("Approved|G31t excused", Db.Scalar("select concat(Status,'|',Remarks) from TA_Tbl_LateInReason where Process_Rec_ID=@P", ("@P", id)));
        }
    }

    [Fact]
    public void ListAndAbsentRecordsSplitTheDaysByTheirPunches()
    {
        int outMissing = Processed(Day, "09:00:00", ""), inMissing = Processed(Day.AddDays(-1), "", "17:00:00");
        int none = Processed(Day.AddDays(-2), "", ""); Processed(Day.AddDays(-3), "09:00:00", "17:00:00");
        string from = Day.AddDays(-3).ToString("yyyy-MM-dd"), to = Day.ToString("yyyy-MM-dd");
        var list = data.SelectDiscrepancyList(from, to, code, 0, "", "0", 0, 0, "Administrator", "", "", 0, company, 1).Tables[0];
        // Sorting both sides makes the check independent of the order in which the list returns
        // rows.
        Assert.Equal(new[] { inMissing + "I", outMissing + "O" }.OrderBy(s => s), list.Rows.Cast<DataRow>().Select(r => r["CLK_ID"] + "" + r["DiscrepancyType"]).OrderBy(s => s).ToArray());
        var absent = data.SelectAbsentRecords(from, to, code, 0, "", "0", 0, 0, "Administrator", "", "", 0, company).Tables[0];
        Assert.Equal(none, Convert.ToInt32(absent.Rows.Cast<DataRow>().Single()["CLK_ID"]));
        Assert.Empty(data.SelectDiscrepancyList(from, to, code, 0, "", "0", 0, 0, "Administrator", "", "", 0, company + 100000, 1).Tables[0].Rows);
    }

    /// <summary>
    /// Unlike the save test, no raw in punch exists here, and the save is refused with the alert
    /// asking for an OUT punch type.
    /// </summary>
    [Fact]
    public void SaveRefusesAPunchWhoseTerminalHasNoOtherDirection()
    {
        Processed(Day, "09:00:00", "");
        using (var web = LoggedIn())
        {
            View(web);
            SaveOut(web, "06:00:00 PM");
            Assert.Contains("OUT punch type should be created", Alerts(web));
        }
    }

    [Fact]
    public void PunchTypeOfTheOtherDirectionComesFromTheTerminal()
    {
        // The name of the terminal's other direction comes back; a type that is neither In nor
        // Out, or a terminal without types, gives an empty string.
        Assert.Equal("Out", data.CheckPunchTypeForDiscrepancy(Terminal.ToString(), "In"));
        Assert.Equal("In", data.CheckPunchTypeForDiscrepancy(Terminal.ToString(), "Out"));
        Assert.Equal("", data.CheckPunchTypeForDiscrepancy(Terminal.ToString(), "Shift In"));
        Assert.Equal("", data.CheckPunchTypeForDiscrepancy("931032", "In"));
        RawIn(Day, "09:00:00");
        Processed(Day, "09:00:00", "");
        // With a raw punch present, the list row reports that punch's terminal and type even with
        // the user group empty and company 0.
        var row = data.SelectDiscrepancyList(Day.ToString("yyyy-MM-dd"), Day.ToString("yyyy-MM-dd"), code, 0, "", "0", 0, 0, "", "", "", 0, 0, 1).Tables[0].Rows[0];
        Assert.Equal(Terminal + "|In", row["InReaderID"] + "|" + row["InPunchType"]);
    }

    /// <summary>
    /// CheckManualEntry counts the employee's entries at a date and time: a Rejected out entry is
    /// not counted, while a Pending in entry is. Dates go in month-first here.
    /// </summary>
    [Fact]
    public void ManualEntryChecksCountTheDayButNotRejectedEntries()
    {
        var manual = new ManualEntryEventData();
        string d = Day.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
        Assert.Equal(0, manual.CheckManualEntry(code, d, "09:00:00 AM", "", ""));
        data.InsertDiscrepancy(code, "", "", "", 0, d, "06:00:00 PM", "", 0, 1, "Rejected", "G31t first");
        Assert.Equal(0, manual.CheckManualEntry(code, "", "", d, "06:00:00 PM"));
        data.InsertDiscrepancy(code, d, "09:00:00 AM", "", 0, "", "", "", 0, 1, "Pending", "G31t second");
        Assert.Equal(1, manual.CheckManualEntry(code, d, "09:00:00 AM", "", ""));
        // The stored date is the day itself, although it was passed as month-first text.
        Assert.Equal(Day.Date, Convert.ToDateTime(Db.Scalar("select ManualTimeEntry_Date from TA_Tbl_ManualTimeEntry where ManualTimeEntry_Reason='G31t first'")));
        // The permission check still returns 0 for the same in time that CheckManualEntry counted
        // as 1.
        Assert.Equal(0, manual.CheckPermissionForManualEntry(code, d, "09:00:00 AM", "", ""));
    }
}
