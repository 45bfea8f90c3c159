/*
 * Drives on-duty applications through the running site's add, entry view, sanction, sanction view
 * and bulk approval pages, and then calls ManualEntryEventData directly to check overlap, listing,
 * approval, deletion and shift lookup. The constructor first runs Dispose to clear leftovers, then
 * seeds a login, a company with an approval-settings row and one active employee whose code starts
 * with G25t. Dispose deletes every G25t row, removing child tables before the employee, shift,
 * company and group they point at. Apply writes an application and its manual entry together, and
 * LoggedIn, Field, Target and Alerts turn rendered HTML into postbacks and readable results.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>On-duty entry add, view, sanction view, sanction and bulk approval through the running site, then the rules of their business methods.</summary>
public class OnDutyTests : IDisposable
{
    /// <summary>
    /// One data object is shared by Apply and by the tests that call business methods directly.
    /// </summary>
    readonly ManualEntryEventData data = new ManualEntryEventData();
    /// <summary>
    /// The identity ids of the seeded employee and company, and the employee's typed code, which
    /// every page and data call looks the employee up by.
    /// </summary>
    readonly int employee, company;
    readonly string code;
    /// <summary>
    /// A future day, so that entries made for it never trip the past-date refusal on the add page.
    /// </summary>
    static readonly DateTime Tomorrow = DateTime.Today.AddDays(1);

    public OnDutyTests()
    {
        // Clears rows left by an earlier run that stopped before cleanup, so row counts such as
        // the zero count in the first test start from nothing.
        Dispose();
        // insert ignore keeps any existing g25admin row instead of failing; the password is stored
        // through Index.PasswordHash so that the site's login with "admin" matches it.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g25admin', @P, 1, 1)", ("@P", Index.PasswordHash("admin")));
        // A random six-character suffix keeps each test's employee distinct, while the G25t prefix
        // still matches Dispose's like 'G25t%' filters.
        code = "G25t" + Guid.NewGuid().ToString("N").Substring(0, 6);
        // Both statements run in one call, so the scalar read back is the new unit's id;
        // Level_Type 1 with Parent_Id 0 makes it a top unit.
        company = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values('G25t Co', 1, 0); select last_insert_id()"));
        Db.Scalar("insert into TA_Tbl_ApprovalSettings(CompanyId, ODEntry, Approval) values(@L, 1, 1)", ("@L", company));
        // Leave_Sanc_Authority starts at 1; the bulk approval test sets it to null to show that
        // approval then does not happen.
        employee = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Is_Active, Level_Id, Leave_Sanc_Authority) values(@C, 'G25t Person', 1, @L, 1); select last_insert_id()",
            ("@C", code), ("@L", company)));
    }

    /// <summary>
    /// The order matters: conversations and manual entries are removed before the on-duty entries
    /// and employees they join on, approval settings before their company (found through a
    /// subquery), and user rights before their group.
    /// </summary>
    public void Dispose() => Db.Scalar("delete c from TA_Tbl_OnDutyConversation c join TA_Tbl_OnDutyEntry o on o.Onduty_Id=c.Onduty_Id join TA_Tbl_Employee e on e.Employee_Auto_Id=o.Employee_Auto_Id where e.Employee_Code_Id like 'G25t%'; " +
        "delete o from TA_Tbl_OnDutyEntry o join TA_Tbl_Employee e on e.Employee_Auto_Id=o.Employee_Auto_Id where e.Employee_Code_Id like 'G25t%'; " +
        "delete m from TA_Tbl_ManualTimeEntry m join TA_Tbl_Employee e on e.Employee_Auto_Id=m.Employee_Auto_Id where e.Employee_Code_Id like 'G25t%'; " +
        "delete p from TA_Tbl_PermanentShiftAllocation p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.EmployeeId where e.Employee_Code_Id like 'G25t%'; " +
        "delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'G25t%'; delete from TA_Tbl_Employee where Employee_Code_Id like 'G25t%'; delete from TA_Tbl_Shift where Shift_Name='G25t day'; " +
        "delete from TA_Tbl_ApprovalSettings where CompanyId in (select Level_Id from TA_Tbl_OrgLevel where Level_Name='G25t Co'); delete from TA_Tbl_OrgLevel where Level_Name='G25t Co'; " +
        "delete from TA_Tbl_Login where Login_Name='g25admin'; delete r from TA_Tbl_UserRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName='G25t group'; " +
        "delete from TA_Tbl_UserGroup where GroupName='G25t group'");

    // The ordinary path (the pages skip the past-date check and the bulk actions for SuperAdmin and special rights): the login in a group of group 1's rights without either.
    static void OrdinaryGroup() => Db.OrdinaryGroup("G25t group", "g25admin");

    // A one-day application of the test employee (status as given) with its day as an on-duty manual entry.
    int Apply(string status, string reason = "G25t client visit")
    {
        // The data methods take days in yyyy-MM-dd form here, while the overlap check below uses
        // dd/MM/yyyy.
        string day = Tomorrow.ToString("yyyy-MM-dd");
        // The first cell of the first returned table is taken as the new application's id; the
        // entry runs from 10:00 to 16:00 on tomorrow.
        int id = Convert.ToInt32(data.InsertOnDutyEntryForTable("I", 0, code, DateTime.Today, 1, 1, day, "10:00", day, "16:00", reason, status, 1, "", "").Tables[0].Rows[0][0]);
        // Writes the manual entry for the same day and times, tied to the application by the id
        // passed last; later asserts find it by Onduty_Id.
        data.InsertOnDutyEntry(code, DateTime.Today, day, "10:00", "1", day, "16:00", "2", 0, 0, reason, 0, status, 1, "", 1, "1", day, id);
        return id;
    }

    /// <summary>
    /// Passing a company fetches getOrg for it, which makes it the chosen company for this session;
    /// the sanction view test shows that the list page alerts "select a company" until this fetch.
    /// </summary>
    static SiteClient LoggedIn(int company = 0)
    {
        var web = new SiteClient();
        web.Login("g25admin", "admin");
        if (company != 0) web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
        return web;
    }

    /// <summary>
    /// ASP.NET prefixes posted names with their containers' ids, so this finds the full name that
    /// ends in $id; it gives an empty string when no control matches.
    /// </summary>
    static string Field(SiteClient web, string id) => Regex.Match(web.Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Groups[1].Value;

    /// <summary>
    /// Finds the event target in a __doPostBack or WebForm_DoPostback call, where the quotes may
    /// appear raw or HTML-encoded as &amp;#39; or &amp;quot;.
    /// </summary>
    static string Target(SiteClient web, string id) =>
        Regex.Match(web.Html, "(?:__doPostBack|WebForm_DoPostback)\\((?:'|&#39;|&quot;)((?:[^'&]*\\$)?" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;

    /// <summary>
    /// Joins every alert text with "|", so one Contains check covers a page that raises several
    /// alerts.
    /// </summary>
    static string Alerts(SiteClient web) => string.Join("|", Regex.Matches(web.Html, "alert\\('([^']*)'").Cast<Match>().Select(m => m.Groups[1].Value));

    /// <summary>
    /// Returns the raw column value, which the tests compare with status strings.
    /// </summary>
    static object Status(int id) => Db.Scalar("select Onduty_Status from TA_Tbl_OnDutyEntry where Onduty_Id=@I", ("@I", id));

    // The typed entry; pick: the employee id that the page's script fetches for the typed code leaves in hdnEmployeeId (its mail step reads it).
    string AddPage(SiteClient web, DateTime day, bool pick = false)
    {
        // The employee-name answer is comma separated, and its second field is the id that the
        // page's script would put into hdnEmployeeId.
        string picked = pick ? web.Fetch("Transactions/EmployeeName.aspx?LevelId=0&EmpId=" + code).Split(',')[1] : "";
        web.Get("Transactions/TA_UI_Transactions_OnDutyAdd.aspx");
        // Checks that the code box still calls the script the test imitates; if the page stopped
        // calling it, posting picked would no longer mirror a browser.
        Assert.Contains("onchange=\"GetEmployeeName(this);\"", web.Html);
        // The invariant culture keeps the month abbreviation in English, whatever the culture of
        // the machine running the test.
        var f = new Dictionary<string, string> { [Field(web, "txt_EmployeeId")] = code, [Field(web, "txt_ShiftDate")] = day.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture),
            [Field(web, "txt_ShiftIn")] = "10:00", [Field(web, "txt_ShiftOut")] = "16:00", [Field(web, "txt_Reason")] = "G25t client visit",
            [Field(web, "hdnEmployeeId")] = picked };
        // btn_Add is sent as the submit button; the result is read only from the alerts on the
        // returned page.
        web.PostBack(null, f, null, Field(web, "btn_Add"));
        return Alerts(web);
    }

    [Fact]
    public void AddPageRefusesADayWithoutShiftOrInThePast()
    {
        // Switches the login to the ordinary group, so the page applies its past-date check rather
        // than skipping it.
        OrdinaryGroup();
        using (var web = LoggedIn())
        {
            // No shift is allocated for tomorrow yet, so the add is refused.
            Assert.Contains("No shift has been allocated", AddPage(web, Tomorrow));
            // A day three days back is refused as past.
            Assert.Contains("not allowed for a past date", AddPage(web, DateTime.Today.AddDays(-3)));
            // Neither refused attempt may leave an application behind.
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_OnDutyEntry where Employee_Auto_Id=@E", ("@E", employee))));
        }
    }

    [Fact]
    public void AddPageSavesADayWithinTheAllocatedShiftAndTheSanctionListShowsIt()
    {
        // The shift runs 09:00 to 18:00, so the typed 10:00–16:00 entry falls inside it.
        int shift = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime, Level_Id) values('G25t day', 'G25t', '09:00', '18:00', @L); select last_insert_id()", ("@L", company)));
        // The allocation keeps one column per day of the month, so the column name is built from
        // tomorrow's day number, e.g. Day7Shift for the 7th.
        Db.Scalar("insert into TA_Tbl_PermanentShiftAllocation(EmployeeId, Year, Month, Day" + Tomorrow.Day + "Shift) values(@E, @Y, @M, @S)", ("@E", employee), ("@Y", Tomorrow.Year), ("@M", Tomorrow.Month), ("@S", shift));
        using (var web = LoggedIn(company))
        {
            // pick is set so that the hidden employee id, which the mail step reads, is posted
            // along with the code.
            Assert.Equal("The on duty entry has been added successfully.", AddPage(web, Tomorrow, pick: true));
            Assert.Equal("Pending", Db.Scalar("select Onduty_Status from TA_Tbl_OnDutyEntry where Employee_Auto_Id=@E", ("@E", employee)));
            web.Get("Transactions/TA_UI_Transactions_OnDutySanctionView.aspx?Status=Pending");
            Assert.Contains(code, web.Html);
            Assert.Contains("G25t client visit", web.Html);
        }
    }

    [Fact]
    public void EntryViewShowsTheApplicationAndDeletesIt()
    {
        int id = Apply("Pending");
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_OnDutyEntryView.aspx?MID=" + id);
            Assert.Contains("G25t Person", web.Html);
            Assert.Contains("G25t client visit", web.Html);
            Assert.Contains("10:00:00 AM", web.Html);
            // Delete is a link button, so it is raised through its postback target rather than as
            // a submitted field.
            web.PostBack(null, null, Target(web, "btn_Delete"));
            Assert.Contains("deleted successfully", Alerts(web));
            // Only manual entries with IsDeleted=0 are counted, so the assert holds whether the
            // delete removes the row or flags it.
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_ManualTimeEntry where Onduty_Id=@I and IsDeleted=0", ("@I", id))));
        }
    }

    [Fact]
    public void SanctionViewListsTheApplicationsOfTheStatusAfterACompanyIsChosen()
    {
        Apply("Pending");
        // The different reason tells the rejected application apart in the listed HTML.
        Apply("Rejected", "G25t refused trip");
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_OnDutySanctionView.aspx?Status=Pending");
            Assert.Contains("select a company", Alerts(web));
            web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
            web.Get("Transactions/TA_UI_Transactions_OnDutySanctionView.aspx?Status=Pending");
            Assert.Contains("G25t client visit", web.Html);
            // Only applications with the requested status are listed.
            Assert.DoesNotContain("G25t refused trip", web.Html);
        }
    }

    [Fact]
    public void SanctionApprovesTheApplicationAndKeepsTheComment()
    {
        int id = Apply("Pending");
        using (var web = LoggedIn(company))
        {
            web.Get("Transactions/TA_UI_Transactions_OnDutySanctionModify.aspx?ODID=" + id);
            Assert.Contains("G25t client visit", web.Html);
            // Both the hidden status field and the radio button are set, as the page's script
            // would set them in a browser.
            var f = new Dictionary<string, string> { [Field(web, "hfstatus")] = "Approved", [Field(web, "Status")] = "rbApproved", [Field(web, "txtRemarks")] = "G25t fine" };
            web.PostBack(null, f, null, Field(web, "btn_Save"));
            Assert.Contains("sanction has been saved", Alerts(web));
            Assert.Equal("Approved", Status(id));
            // The sanction also carries over to the linked manual entry.
            Assert.Equal("Approved", Db.Scalar("select ManualTimeEntry_Status from TA_Tbl_ManualTimeEntry where Onduty_Id=@I", ("@I", id)));
            web.Get("Transactions/TA_UI_Transactions_OnDutyEntryView.aspx?MID=" + id);
            // The sanction remark is shown back on the entry view.
            Assert.Contains("G25t fine", web.Html);
        }
    }

    [Fact]
    public void BulkApprovalApprovesTheTickedOnlyForTheirSanctioningAuthority()
    {
        // Both applications are Forwarded, so both appear on the bulk list, but only mine is
        // ticked.
        int mine = Apply("Forwarded"), other = Apply("Forwarded", "G25t other");
        OrdinaryGroup();
        using (var web = LoggedIn(company))
        {
            web.Get("Transactions/TA_UI_Transactions_OnDutySanctionViewForBulkApproval.aspx?Status=Forwarded");
            Assert.Contains("G25t other", web.Html);
            // hdnSelectRow carries the ticked application ids, as the page's script would fill it.
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "hdnSelectRow")] = mine.ToString(), [Field(web, "txtRemarks")] = "G25t ok" }, null, Field(web, "btnApprove"));
            Assert.Contains("Saved successfully", Alerts(web));
            Assert.Equal("Approved", Status(mine));
            Assert.Equal("Forwarded", Status(other));

            // With the employee's sanctioning authority cleared, approving the other application
            // is expected to leave its status unchanged.
            Db.Scalar("update TA_Tbl_Employee set Leave_Sanc_Authority=null where Employee_Auto_Id=@E", ("@E", employee));
            web.Get("Transactions/TA_UI_Transactions_OnDutySanctionViewForBulkApproval.aspx?Status=Forwarded");
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "hdnSelectRow")] = other.ToString(), [Field(web, "txtRemarks")] = "G25t ok" }, null, Field(web, "btnApprove"));
            Assert.Equal("Forwarded", Status(other));
        }
    }

    [Fact]
    public void OverlapCountsLiveOnDutyDaysOnly()
    {
        int id = Apply("Pending");
        string day = Tomorrow.ToString("dd/MM/yyyy");
        // The 15:00–18:00 request overlaps the 10:00–16:00 entry, so one overlapping day is
        // counted; a request starting at 16:00 only touches the end and counts none.
        Assert.Equal(1, data.CheckManualODEntry(code, day, "15:00", day, "18:00"));
        Assert.Equal(0, data.CheckManualODEntry(code, day, "16:00", day, "18:00"));
        // Once rejected, the entry no longer counts toward an overlap.
        data.UpdateOndutyEntrySanction_Approvel(id, "Rejected", "no", 1);
        Assert.Equal(0, data.CheckManualODEntry(code, day, "15:00", day, "18:00"));
    }

    [Fact]
    public void SanctionListFiltersByStatusesAndAuthority()
    {
        Apply("Pending");
        Apply("Forwarded");
        Apply("Approved");
        // Two statuses are passed in one string, joined by a quote, a comma and a quote, and the
        // second assert expects rows of both statuses to match.
        Func<int, string, int> count = (self, status) => data.GetOnDutySanctionForUser(self, "", status, code, "", 0, 0, "", "", "", "", 0).Rows.Count;
        Assert.Equal(3, count(0, "All"));
        Assert.Equal(2, count(0, "Pending','Forwarded"));
        Assert.Equal(3, count(1, "All"));
        // Passing the employee's own id as the user gives no rows.
        Assert.Equal(0, count(employee, "All"));
        // The SuperAdmin listing with tomorrow passed as that argument is expected to return no
        // rows.
        Assert.Equal(0, data.GetOnDutyEntrySanctionForSuperAdmin(0, "", "All", code, "", 0, 0, Tomorrow.ToString("yyyy-MM-dd"), "", "", "", 0).Rows.Count);
    }

    [Fact]
    public void ApprovalDropsTheProcessedDaysAndDeletionHidesTheApplication()
    {
        int id = Apply("Forwarded");
        // A processed row for the application's day, written in dd/MM/yyyy form.
        Db.Scalar("insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`) values(@C, @D)", ("@C", code), ("@D", Tomorrow.ToString("dd/MM/yyyy")));
        data.UpdateOndutyEntrySanction_Approvel(id, "Approved", "ok", 1);
        // Approving the application removes the employee's processed row for that day.
        Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_ProcessedData where Employee_Code_Id=@C", ("@C", code))));
        data.DeleteOndutyEntry(id, 1);
        // After deletion, looking the application up by id returns no rows.
        Assert.Equal(0, data.SelectODEntryById(id).Tables[0].Rows.Count);
    }

    [Fact]
    public void ShiftOfTheDayGivesItsHalvesAndDatesReadInEveryForm()
    {
        // Before any allocation there is no shift for the day.
        Assert.Equal(0, data.SelectShiftIdforOnduty(code, Tomorrow.Year.ToString(), Tomorrow.Month.ToString(), Tomorrow.Day.ToString()).Tables[0].Rows.Count);
        int id = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime, Level_Id) values('G25t day', 'G25t', '09:00', '18:00', @L); select last_insert_id()", ("@L", company)));
        Db.Scalar("insert into TA_Tbl_PermanentShiftAllocation(EmployeeId, Year, Month, Day" + Tomorrow.Day + "Shift) values(@E, @Y, @M, @S)", ("@E", employee), ("@Y", Tomorrow.Year), ("@M", Tomorrow.Month), ("@S", id));
        // The allocated shift is read back with its start time and the end of its first half.
        DataRow shift = data.SelectShiftIdforOnduty(code, Tomorrow.Year.ToString(), Tomorrow.Month.ToString(), Tomorrow.Day.ToString()).Tables[0].Rows[0];
        Assert.Equal(id, Convert.ToInt32(shift["ShiftId"]));
        var start = DateTime.Parse(shift["Shift_StartTime"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
        var half = DateTime.Parse(shift["Shift_FirstHalf_EndTime"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
        // The first half must end after the shift starts.
        Assert.True(half > start);
        // An impossible day in month-first form is expected to be clamped to the last day of that
        // month.
        Assert.Equal(new DateTime(2026, 2, 28), ManualEntryEventData.Day("2/31/2026"));
        // This two-digit slash form is expected to be read day first, and the form on the next
        // line as year-month-day; both give the same day.
        Assert.Equal(new DateTime(2026, 3, 4), ManualEntryEventData.Day("04/03/2026"));
        Assert.Equal(new DateTime(2026, 3, 4), ManualEntryEventData.Day("2026-03-04"));
    }
}
