/*
 * Each test builds a fresh company whose leave, permission, manual and on-duty entries need
 * sanction, an approver employee who is also the login, an applicant who reports to the approver,
 * and a 09:00 to 18:00 shift. Clear removes them before and after through their fixed H04t names.
 * Applications go in through the data classes; then the test signs in, selects the company through
 * getOrg, and walks the filter, list, view, modify and sanction pages. Results are read from the
 * redirected URL, the page's alerts and the database rows. Control names for posted fields are
 * looked up in each page, so they follow its markup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>The list and sanction pages that built pages send the user to: the leave and permission sanction lists under the filters' addresses, the manual
/// time entry list, the on-duty list, modify and sanction pages, through the running site.</summary>
public class TransactionPagesTests : IDisposable
{
    /// <summary>
    /// Set once per test by the constructor; code is the applicant's employee code, typed into the
    /// pages' employee boxes.
    /// </summary>
    readonly int company, approver, applicant, shift;
    readonly string code;
    /// <summary>
    /// Two days after the day the class is first used, so every application in these tests lies in
    /// the future.
    /// </summary>
    static readonly DateTime Day = DateTime.Today.AddDays(2);
    /// <summary>
    /// Keeps month abbreviations in English whatever culture the machine runs under.
    /// </summary>
    static readonly System.Globalization.CultureInfo Invariant = System.Globalization.CultureInfo.InvariantCulture;

    public TransactionPagesTests()
    {
        Clear();
        // The codes get a fresh suffix on each run, but Clear finds the employees by the shared
        // name 'H04t', not by code.
        string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
        code = "H04e" + tag;
        // A company whose applications need sanction; the approver (the test's login) is the applicant's reporting and sanctioning authority.
        company = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, 'H04t company', 1)");
        // Every sanction flag is 1, so each kind of application waits for sanction and appears on
        // the sanction pages.
        Db.Scalar("insert into TA_Tbl_ApprovalSettings(CompanyId, LeaveSanction, PermissionSanction, ManualEntry, ODEntry, Approval) values(@C, 1, 1, 1, 1, 1)", ("@C", company));
        approver = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Is_Active) values(@C, 'H04t', @L, 1)", ("@C", "H04a" + tag), ("@L", company));
        applicant = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Employee_LastName, Level_Id, Reporting_To, Leave_Sanc_Authority, Is_Active) values(@C, 'H04t', 'Applicant', @L, @A, @A, 1)",
            ("@C", code), ("@L", company), ("@A", approver));
        // The login is tied to the approver, so the pages show what the approver has to sanction.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('h04t', @P, @E, 1)", ("@P", Index.PasswordHash("admin")), ("@E", approver));
        // The shift's midpoint, 13:30, is where its halves meet when on-duty days are split into
        // sessions.
        shift = Insert("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime, Level_Id) values('H04t day', 'H04t', '09:00', '18:00', @L)", ("@L", company));
    }

    public void Dispose() => Clear();

    /// <summary>
    /// Each child table is cleared through a join to the tagged employees before those employees
    /// are deleted; punch types and entrance links go before their terminal and entrance, the
    /// approval settings before the org level, and the login last.
    /// </summary>
    static void Clear() =>
        Db.Scalar("delete c from TA_Tbl_LeaveConversation c join TA_Tbl_LeaveApplication a on a.LeaveApp_Id=c.LeaveApp_Id join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where e.Employee_Name='H04t'; " +
            "delete a from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where e.Employee_Name='H04t'; " +
            "delete p from TA_Tbl_LeavePermission p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Name='H04t'; " +
            "delete o from TA_Tbl_OnDutyEntry o join TA_Tbl_Employee e on e.Employee_Auto_Id=o.Employee_Auto_Id where e.Employee_Name='H04t'; " +
            "delete m from TA_Tbl_ManualTimeEntry m join TA_Tbl_Employee e on e.Employee_Auto_Id=m.Employee_Auto_Id where e.Employee_Name='H04t'; " +
            "delete p from TA_Tbl_PermanentShiftAllocation p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.EmployeeId where e.Employee_Name='H04t'; " +
            "delete from TA_Tbl_PunchTypes where Terminal_Id in (select Terminal_Id from TA_Tbl_Terminal where Terminal_ReaderID='H04T'); " +
            "delete from TA_Tbl_EntranceTerminal where Entrance_Id in (select Entrance_Id from TA_Tbl_Entrance where Entrance_Name='H04t Entrance'); " +
            "delete from TA_Tbl_Entrance where Entrance_Name='H04t Entrance'; delete from TA_Tbl_Terminal where Terminal_ReaderID='H04T'; " +
            "delete from TA_Tbl_LeaveType where LeaveType='H04t casual'; delete from TA_Tbl_Shift where Shift_Name='H04t day'; " +
            "delete s from TA_Tbl_ApprovalSettings s join TA_Tbl_OrgLevel l on l.Level_Id=s.CompanyId where l.Level_Name='H04t company'; delete from TA_Tbl_OrgLevel where Level_Name='H04t company'; " +
            "delete from TA_Tbl_Employee where Employee_Name='H04t'; delete from TA_Tbl_Login where Login_Name='h04t'");

    /// <summary>
    /// Reads last_insert_id() in the same command, so the new row's id comes back.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// Day, short English month name and year, the form the pages' date boxes take; the modify test
    /// finds it as a prefilled value.
    /// </summary>
    static string D(DateTime date) => date.ToString("dd-MMM-yyyy", Invariant);

    /// <summary>
    /// Joins every alert text on the page with "|", so one message can be found among several; a
    /// page without alerts gives an empty string.
    /// </summary>
    static string Alerts(SiteClient web) => string.Join("|", Regex.Matches(web.Html, "alert\\('([^']*)'").Cast<Match>().Select(m => m.Groups[1].Value));

    SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("h04t", "admin");
        // The organization filter keeps the chosen company as the session's parent level.
        web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
        return web;
    }

    /// <summary>
    /// One row per employee and month holds one shift column per day, named from the day, so the
    /// 10th writes Day10Shift; on a second call for the same month, the duplicate key updates just
    /// that column.
    /// </summary>
    void Allocate(DateTime day, int shiftId) =>
        Db.Scalar("insert into TA_Tbl_PermanentShiftAllocation(EmployeeId, Year, Month, Day" + day.Day + "Shift) values(@E, @Y, @M, @S) on duplicate key update Day" + day.Day + "Shift=@S",
            ("@E", applicant), ("@Y", day.Year), ("@M", day.Month), ("@S", shiftId));

    // A one-day on-duty application of the applicant with its day, as the add page saves them.
    int OnDuty(string reason)
    {
        // Two calls are needed: the first saves the application and returns its id in the first
        // cell of its first table, and the second saves the day detail linked to that id.
        var data = new ManualEntryEventData();
        string day = Day.ToString("yyyy-MM-dd");
        int id = Convert.ToInt32(data.InsertOnDutyEntryForTable("I", 0, code, DateTime.Today, 1, 1, day, "10:00", day, "16:00", reason, "Pending", 1, "", "").Tables[0].Rows[0][0]);
        // In at 10:00 with punch value "1" and out at 16:00 with "2", both on Day, with status
        // Pending.
        data.InsertOnDutyEntry(code, DateTime.Today, day, "10:00", "1", day, "16:00", "2", 0, 0, reason, 0, "Pending", 1, "", 1, "1", day, id);
        return id;
    }

    [Fact]
    public void LeaveSanctionFilterChoicesListTheirApplications()
    {
        int type = Insert("insert into TA_Tbl_LeaveType(LeaveType) values('H04t casual')");
        // A one-day leave on Day, from its first half to its second half.
        new LeaveApplicationEventData().InsertLeaveApplication(applicant, DateTime.Today.ToShortDateString(), type, "Leave", Day.ToShortDateString(), Day.ToShortDateString(),
            "First half", "Second half", 1, "H04t wedding", 0, "1", "1", "", 0, "");
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_LeaveSanction.aspx");
            // A status of All with a date range covering Day must reach the applicant's leave.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "ddlStatus")] = "All", [Field(web, "txtFromDate")] = D(Day), [Field(web, "txtToDate")] = D(Day) },
                eventTarget: "ctl00$BodyContentPH$btn_View");
            // The filter answers by redirecting to the list page, and that redirect is the URL
            // checked here.
            Assert.EndsWith("/TA_UI_Transactions_LeaveSanctionView.aspx", web.Url.AbsolutePath);
            Assert.Contains("H04t Applicant</a>", web.Html);
        }
        using (var web = LoggedIn())
        {
            // The two-level filter's default: Pending and Forwarded.
            web.Get("Transactions/TA_UI_Transactions_LeaveSanction_Angler.aspx");
            web.PostBack(eventTarget: "ctl00$BodyContentPH$btn_View");
            // The URL is unescaped because the comma between the statuses arrives encoded.
            Assert.Contains("TA_UI_Transactions_LeaveSanctionView.aspx?LevelId=" + company + "&Status=Pending,Forwarded", Uri.UnescapeDataString(web.Url.ToString()));
            Assert.Contains("H04t Applicant</a>", web.Html);
        }
    }

    [Fact]
    public void TwoLevelPermissionFilterListsThePermissionsOfEveryStatus()
    {
        string d = Day.ToString("yyyy-MM-dd");
        // A permission from 13:00 to 14:30, so its duration is 01:30.
        new PermissionEventData().InsertPermissionHours(applicant, d, 1, d + " 13:00", d + " 14:30", "H04t dentist", approver.ToString(), "", "Pending", "", "01:30");
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_PermissionSanction_Angler.aspx");
            web.PostBack(eventTarget: "ctl00$BodyContentPH$btn_View");
            // With nothing chosen, the two-level permission filter asks for all six statuses.
            Assert.Contains("TA_UI_Transactions_PermissionSanctionView_Angler.aspx?LevelId=" + company + "&Status=Approved,Pending,Resend,Forwarded,Rejected,Reply", Uri.UnescapeDataString(web.Url.ToString()));
            Assert.Contains("H04t Applicant</a>", web.Html);
        }
    }

    [Fact]
    public void ManualEntryAddedThroughTheAddPageShowsInTheListAndOpensItsView()
    {
        // One terminal serves as both the in and the out terminal of a one-slot entrance, with
        // punch values 1 and 2 that match the hidden fields posted below.
        int terminal = Insert("insert into TA_Tbl_Terminal(Terminal_ReaderID, Terminal_Name) values('H04T', 'H04t Terminal')");
        int entrance = Insert("insert into TA_Tbl_Entrance(Entrance_Name, NoOfInTerminals, NoOfOutTerminals) values('H04t Entrance', 1, 1)");
        Db.Scalar("insert into TA_Tbl_EntranceTerminal values(@E, 'In', 1, @T), (@E, 'Out', 1, @T); insert into TA_Tbl_PunchTypes(Terminal_Id, PunchType, `Value`) values(@T, 'In', '1'), (@T, 'Out', '2')",
            ("@E", entrance), ("@T", terminal));
        // Yesterday, or today on the first of the month, so the day always stays in the current
        // month; on the 15th, for example, it is the 14th.
        DateTime day = DateTime.Today.AddDays(DateTime.Today.Day > 1 ? -1 : 0);
        Allocate(day, shift);
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_ManualTimeEntry.aspx");
            // The add page is reached through the list's own link, so the test fails if the list
            // stops offering it.
            string add = Regex.Match(web.Html, "href=\"(TA_UI_Transactions_ManualTimeEntryModify\\.aspx)\"").Groups[1].Value;
            Assert.NotEqual("", add);
            web.Get("Transactions/" + add);
            // The hidden terminal and punch-type fields are filled directly with the values the
            // page's script would otherwise set.
            var f = new Dictionary<string, string> { [Field(web, "txt_EmployeeId")] = code, [Field(web, "txt_InDate")] = D(day), [Field(web, "txt_ShiftIn")] = "09:00",
                [Field(web, "txt_OutDate")] = D(day), [Field(web, "txt_ShiftOut")] = "17:00", [Field(web, "txt_Reason")] = "H04t forgot card",
                [Field(web, "hdn_InTerminal")] = terminal.ToString(), [Field(web, "hdn_OutTerminal")] = terminal.ToString(), [Field(web, "hdn_InPunchType")] = "1", [Field(web, "hdn_OutPunchType")] = "2" };
            web.PostBack(null, f, "ctl00$BodyContentPH$btn_Add");
            // A successful save answers with a script that replaces the page with the list.
            Assert.Contains("location.replace('TA_UI_Transactions_ManualTimeEntry.aspx')", web.Html);
            // The applicant's highest manual entry id is the entry just saved.
            int id = Convert.ToInt32(Db.Scalar("select max(ManualTimeEntry_Id) from TA_Tbl_ManualTimeEntry where Employee_Auto_Id=@E", ("@E", applicant)));
            web.Get("Transactions/TA_UI_Transactions_ManualTimeEntry.aspx");
            Assert.Contains(code, web.Html);
            Assert.Contains("TA_UI_Transactions_ManualTimeEntryModify.aspx?MID=" + id, web.Html);
            // The view is opened through the link the list renders for this entry.
            web.Get("Transactions/" + Regex.Match(web.Html, "href=\"(Transaction_ManualTimeEntryView\\.aspx\\?MID=" + id + ")\"").Groups[1].Value);
            Assert.Contains("H04t forgot card", web.Html);
            Assert.Contains("Pending", web.Html);
        }
    }

    [Fact]
    public void OnDutyListOpensTheViewWhoseModifySavesTheChange()
    {
        int id = OnDuty("H04t client visit");
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_OnDutyList.aspx");
            Assert.Contains(code, web.Html);
            web.Get("Transactions/" + Regex.Match(web.Html, "href=\"(TA_UI_Transactions_OnDutyEntryView\\.aspx\\?MID=" + id + ")\"").Groups[1].Value);
            // The view's modify control fires a postback whose target is the plain id btn_Modify.
            web.PostBack(eventTarget: Regex.Match(web.Html, "__doPostBack\\((?:'|&#39;)(btn_Modify)").Groups[1].Value);
            Assert.EndsWith("/TA_UI_Transactions_OnDutyEntryModify.aspx", web.Url.AbsolutePath);
            // The modify page comes up with the application's day already filled in.
            Assert.Contains("value=\"" + D(Day) + "\"", web.Html);
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "txt_ShiftIn")] = "11:00", [Field(web, "txt_ShiftOut")] = "15:30", [Field(web, "txt_Reason")] = "H04t later visit" },
                submitButton: Field(web, "btn_Add"));
            Assert.Contains("Saved successfully", Alerts(web));
            web.Get("Transactions/TA_UI_Transactions_OnDutyEntryView.aspx?MID=" + id);
            Assert.Contains("H04t later visit", web.Html);
            Assert.Contains("11:00:00 AM", web.Html);
            // Modifying keeps the application Pending.
            Assert.Equal("Pending", Db.Scalar("select Onduty_Status from TA_Tbl_OnDutyEntry where Onduty_Id=@I", ("@I", id)));
            // Only one live manual entry is linked to the application, and its out time follows
            // the change to 15:30.
            Assert.Equal("03:30:00 PM", Db.Scalar("select group_concat(ManualTimeEntry_OutTime) from TA_Tbl_ManualTimeEntry where Onduty_Id=@I and IsDeleted=0", ("@I", id)));
        }
    }

    [Fact]
    public void OnDutyModifyOverSeveralDaysTakesEachShiftDayFromItsSessions()
    {
        int id = OnDuty("H04t fair");
        // The 10th of the month after Day's month, so all three days are real dates in the future.
        DateTime first = new DateTime(Day.Year, Day.Month, 1).AddMonths(1).AddDays(9);
        Allocate(first, shift);
        // The middle day is stored as -1, the day the save is expected to leave out as a weekly
        // off.
        Allocate(first.AddDays(1), -1);
        Allocate(first.AddDays(2), shift);
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_OnDutyEntryModify.aspx?MID=" + id);
            // Switching to several days is a postback fired by the radio button, which brings up
            // the fields for a date range and sessions.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "Day")] = "rbSingleDayNo" }, eventTarget: "ctl00$BodyContentPH$rbSingleDayNo");
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "txt_InDate")] = D(first), [Field(web, "txt_OutDate")] = D(first.AddDays(2)),
                [Field(web, "ddl_SessionFrom")] = "Second half", [Field(web, "ddl_SessionTo")] = "First half", [Field(web, "Week")] = "rbExcludingWeeklyOff" }, submitButton: Field(web, "btn_Add"));
            Assert.Contains("Saved successfully", Alerts(web));
        }
        // The weekly off between is left out; the first day starts at the second half, the last ends with the first.
        Assert.Equal(first.ToString("yyyy-MM-dd") + " 01:30:00 PM-06:00:00 PM," + first.AddDays(2).ToString("yyyy-MM-dd") + " 09:00:00 AM-01:30:00 PM",
            Db.Scalar("select group_concat(concat(date_format(ManualTimeEntry_InDate,'%Y-%m-%d'),' ',ManualTimeEntry_InTime,'-',ManualTimeEntry_OutTime) order by ManualTimeEntry_InDate) " +
                "from TA_Tbl_ManualTimeEntry where Onduty_Id=@I and IsDeleted=0", ("@I", id)));
        // The application, first saved as a single day, is expected to carry type 2 once it spans
        // several days.
        Assert.Equal(2, Convert.ToInt32(Db.Scalar("select Onduty_Type from TA_Tbl_OnDutyEntry where Onduty_Id=@I", ("@I", id))));
    }

    [Fact]
    public void OnDutySanctionFilterOpensTheSanctionList()
    {
        OnDuty("H04t client visit");
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_OnDutySanction.aspx");
            // Filters on the applicant's code and Pending, which the application saved above
            // matches.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "txtEmployeeId")] = code, [Field(web, "ddlStatus")] = "Pending" }, eventTarget: "ctl00$BodyContentPH$btn_View");
            Assert.EndsWith("/TA_UI_Transactions_OnDutySanctionView.aspx", web.Url.AbsolutePath);
            Assert.Contains("H04t client visit", web.Html);
        }
    }
}
