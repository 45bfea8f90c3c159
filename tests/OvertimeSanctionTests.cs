/*
 * Tests overtime sanction and the approvals page, each first through the running site with
 * SiteClient and then through the business methods directly. Each class builds its own company,
 * approval settings, employees and processed or request rows with Db in its constructor. It calls
 * Dispose first to clear leftovers, and Dispose removes them again by their G30t or G30a tags.
 * Logging in also opens the org page for the test company before any transaction page. The page
 * tests find form field names by regex over the returned HTML, post them back, and then read the
 * resulting status straight from the tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The overtime sanction page and its two popups through the running site, then the rules of their business methods.</summary>
public class OvertimeSanctionTests : IDisposable
{
    /// <summary>
    /// Auto ids of the test employee and of the company level whose approval settings turn overtime
    /// approval on.
    /// </summary>
    readonly int employee, company;
    readonly string code;
    /// <summary>
    /// Yesterday, except on the first day of the year, where it stays today; every processed row
    /// and popup range defaults to it.
    /// </summary>
    static readonly DateTime Day = DateTime.Today.AddDays(DateTime.Today.DayOfYear > 1 ? -1 : 0);
    /// <summary>
    /// Dates go to the popups as day, three-letter month and year; the invariant culture keeps the
    /// month names English on any machine.
    /// </summary>
    static string D(DateTime d) => d.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);

    public OvertimeSanctionTests()
    {
        // Dispose runs first to clear what an earlier run left under the same tags.
        Dispose();
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g30admin', @P, 1, 1)", ("@P", Index.PasswordHash("admin")));
        code = "G30t" + Guid.NewGuid().ToString("N").Substring(0, 6);
        // A top-level company (parent 0); its id is read back through last_insert_id in the same
        // batch.
        company = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values('G30t Co', 1, 0); select last_insert_id()"));
        Db.Scalar("insert into TA_Tbl_ApprovalSettings(CompanyId, OTApproval, Approval) values(@L, 1, 1)", ("@L", company));
        // The employee is eligible for overtime and not for comp-off; the comp-off test switches
        // these flags.
        employee = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Is_Active, SwipeCardNo, Level_Id, OT_Eligible, CompOff_Eligible) " +
            "values(@C, 'G30t Person', 1, @C, @L, 1, 0); select last_insert_id()", ("@C", code), ("@L", company)));
    }

    /// <summary>
    /// Approval settings are found through the company's name, so they must be deleted before the
    /// org level row itself.
    /// </summary>
    public void Dispose() => Db.Scalar("delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'G30t%'; delete from TA_Tbl_Employee where Employee_Code_Id like 'G30t%'; " +
        "delete from TA_Tbl_ApprovalSettings where CompanyId in (select Level_Id from TA_Tbl_OrgLevel where Level_Name='G30t Co'); delete from TA_Tbl_OrgLevel where Level_Name='G30t Co'; " +
        "delete from TA_Tbl_Login where Login_Name='g30admin'");

    /// <summary>
    /// Inserts a processed day that carries only NormOT, stored as dd/MM/yyyy, on Day unless
    /// another day is given, and returns its Process_Rec_ID.
    /// </summary>
    int Processed(string normOT, DateTime? day = null) => Convert.ToInt32(Db.Scalar("insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, NormOT) values(@C, @D, @N); select last_insert_id()",
        ("@C", code), ("@D", (day ?? Day).ToString("dd/MM/yyyy")), ("@N", normOT)));

    /// <summary>
    /// Reads the status straight from the table, so the assertions do not depend on what the page
    /// shows.
    /// </summary>
    string Status(int id) => Convert.ToString(Db.Scalar("select OverTimeStatus from TA_Tbl_ProcessedData where Process_Rec_ID=@I", ("@I", id)));

    SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g30admin", "admin");
        // Opens the org page for the test company right after login, before any transaction page
        // is requested.
        web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
        return web;
    }

    /// <summary>
    /// Returns the full posted name of the first input whose name ends in "$" plus the id, or ""
    /// when there is none; in a grid this is the first row's control.
    /// </summary>
    static string Field(SiteClient web, string id) => Regex.Match(web.Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Groups[1].Value;

    /// <summary>
    /// Event target of the first Update link; in the page's HTML the link's quotes appear as
    /// &amp;#39;.
    /// </summary>
    static string Update(SiteClient web) => Regex.Match(web.Html, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">Update<").Groups[1].Value;

    /// <summary>
    /// All alert messages of the page are joined by "|", so one Contains checks any of them.
    /// </summary>
    static string Alerts(SiteClient web) => string.Join("|", Regex.Matches(web.Html, "alert\\('([^']*)'").Cast<Match>().Select(m => m.Groups[1].Value));

    /// <summary>
    /// Builds the popup URL for the test employee, with Day as both ends of the range and the given
    /// sanction type and status.
    /// </summary>
    string Popup(string page, string type, string status = "Pending") => "Transactions/PopUp/" + page + "?EmpId=" + code + "&EmpName=&EmpCategory=0&EmpType=0&FromDate=" + D(Day) +
        "&ToDate=" + D(Day) + "&Status=" + status + "&SanctionType=" + type + "&SwipeCard=";

    [Fact]
    public void SanctionPageOffersTheFiltersAndOpensThePopup()
    {
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_OverTimeSanction.aspx");
            Assert.Contains("Overtime Sanction", web.Html);
            Assert.Contains("OpenOTSanction()", web.Html);
            Assert.NotEmpty(Field(web, "ddlOTStatus"));
            Assert.NotEmpty(Field(web, "txtFromDate"));
        }
    }

    [Fact]
    public void OvertimePopupListsTheDayAndApprovesTheTicked()
    {
        // NormOT 2:30, which the popup shows as 02:30.
        int id = Processed("2:30");
        using (var web = LoggedIn())
        {
            web.Get(Popup("EmployeeOTSanction.aspx", "OverTime"));
            Assert.Contains(code, web.Html);
            Assert.Contains("02:30", web.Html);
            // Approving with nothing ticked is refused with an alert.
            web.PostBack(null, null, "btn_Approved");
            Assert.Contains("select a record", Alerts(web));
            // Ticking the row posts back with the checkbox as event target; a second post then
            // approves it.
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "deletethis")] = "on" }, Field(web, "deletethis"));
            web.PostBack(null, null, "btn_Approved");
            Assert.Contains("saved", Alerts(web), StringComparison.OrdinalIgnoreCase);
            Assert.Equal("Approved", Status(id));
        }
    }

    [Fact]
    public void SanctionedHoursMayNotExceedTheComputedOnes()
    {
        int id = Processed("2:30");
        using (var web = LoggedIn())
        {
            web.Get(Popup("EmployeeOTSanction.aspx", "OverTime"));
            // Edit$0 puts the first grid row into edit mode, which brings up the txtHoursOT box
            // and the Update link.
            web.PostBack(null, null, "grv_EmployeeOTSanction", null, "Edit$0");
            // 03:00 is more than the 02:30 computed, so it is refused.
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "txtHoursOT")] = "03:00" }, Update(web));
            Assert.Contains("cannot be more than the actual hours", Alerts(web));
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "txtHoursOT")] = "01:15" }, Update(web));
            // The sanctioned hours replace NormOT, while ActNormOT keeps the computed 02:30 and
            // the grid shows both.
            Assert.Equal("01:15", Db.Scalar("select NormOT from TA_Tbl_ProcessedData where Process_Rec_ID=@I", ("@I", id)));
            Assert.Equal("02:30", Db.Scalar("select ActNormOT from TA_Tbl_ProcessedData where Process_Rec_ID=@I", ("@I", id)));
            Assert.Contains("01:15", web.Html);
            Assert.Contains("02:30", web.Html);
        }
    }

    [Fact]
    public void OvertimeOrCompOffPopupSavesTheChoiceAndRefusesNeither()
    {
        // The employee is now eligible for comp-off only.
        Db.Scalar("update TA_Tbl_Employee set OT_Eligible=0, CompOff_Eligible=1 where Employee_Auto_Id=@E", ("@E", employee));
        int id = Processed("1:45");
        using (var web = LoggedIn())
        {
            web.Get(Popup("EmployeeOTCompOffSanction.aspx", "OTCompOff"));
            Assert.Contains("01:45", web.Html);
            // A ticked row with neither overtime nor comp-off chosen is refused, and its status
            // stays Pending.
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "chkChecked")] = "on" }, "btn_Approved");
            Assert.Contains("Tick overtime or comp-off", Alerts(web));
            Assert.Equal("Pending", Status(id));
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "chkChecked")] = "on", [Field(web, "chkCompOffSelection")] = "on" }, "btn_Approved");
            Assert.Contains("saved", Alerts(web), StringComparison.OrdinalIgnoreCase);
            Assert.Equal("Approved", Status(id));
            // OTSelection 0 and CompOffSelection 1 record that the hours were taken as comp-off.
            Assert.Equal("0 1", Db.Scalar("select concat(OTSelection, ' ', CompOffSelection) from TA_Tbl_ProcessedData where Process_Rec_ID=@I", ("@I", id)));
        }
    }

    /// <summary>
    /// Lists the employee's days from the day before Day through Day, as seen by the given user
    /// group and employee id, filtered by status and sanction type, for the test company.
    /// </summary>
    DataTable List(string type, string group = "SuperAdmin", int me = 1, string status = "All") =>
        new OTEventData().SelectOverTimeEmployee(me, Day.AddDays(-1).ToString("yyyy-MM-dd"), Day.ToString("yyyy-MM-dd"), code, "", "", 0, 0, group, "", status, "", company, type).Tables[0];

    [Fact]
    public void ListsFollowEligibilityStatusAndTheSanctioningAuthority()
    {
        // A zero-overtime day the day before, which the lists leave out.
        Processed("0", Day.AddDays(-1));
        Processed("1:05");
        Assert.Single(List("OverTime").Rows.Cast<DataRow>());
        Assert.Equal("01:05", List("OverTime").Rows[0]["HrsOT"]);
        // The employee is not comp-off eligible, so it is absent from the comp-off list.
        Assert.Empty(List("CompOff").Rows.Cast<DataRow>().Where(r => r["Employee_Code_Id"].ToString() == code));
        // A Users-group caller sees the day only as the employee's Leave_Sanc_Authority: id 1 sees
        // nothing, and id 7 sees it once that column is set to 7.
        Assert.Empty(List("OverTime", "Users", 1).Rows.Cast<DataRow>());
        Db.Scalar("update TA_Tbl_Employee set Leave_Sanc_Authority=7 where Employee_Auto_Id=@E", ("@E", employee));
        Assert.Single(List("OverTime", "Users", 7).Rows.Cast<DataRow>());
        // Nothing has been approved yet.
        Assert.Empty(List("OverTime", status: "Approved").Rows.Cast<DataRow>());
    }

    [Fact]
    public void StatusChangesSkipApprovedAndRejectedDays()
    {
        int pending = Processed("2:00"), approved = Processed("2:00", Day.AddDays(-1));
        Db.Scalar("update TA_Tbl_ProcessedData set OverTimeStatus='Approved' where Process_Rec_ID=@I", ("@I", approved));
        // The status change takes its ids as the XML of a DataTable named Table with one
        // Process_Rec_ID column and one row per day.
        var table = new DataTable("Table");
        table.Columns.Add("Process_Rec_ID", typeof(int));
        table.Rows.Add(pending); table.Rows.Add(approved);
        var xml = new System.IO.StringWriter();
        table.WriteXml(xml);
        // The call rejects both listed days, yet the approved one must keep its status.
        new OTEventData().UpdateEmployeeOTStatus("", "Rejected", "1/1/2011", xml.ToString(), 0);
        Assert.Equal("Rejected", Status(pending));
        Assert.Equal("Approved", Status(approved));
    }
}

/// <summary>The approvals page (leave, permission, on-duty and exemption requests to sanction, linking their sanction pages) through the site, then its business rules.</summary>
public class ApprovalsTests : IDisposable
{
    readonly LeaveApplicationEventData leave = new LeaveApplicationEventData();
    readonly GetReports reports = new GetReports();
    readonly int company, approver, applicant, leaveType;
    /// <summary>
    /// Six hex digits follow G30a; the approver's code is the same code with "a" appended.
    /// </summary>
    readonly string code = "G30a" + Guid.NewGuid().ToString("N").Substring(0, 6);
    /// <summary>
    /// Three days ahead: the day of the leave, permission and on-duty requests.
    /// </summary>
    readonly DateTime day = DateTime.Today.AddDays(3);

    public ApprovalsTests()
    {
        // Dispose runs first to clear rows left by an earlier run.
        Dispose();
        company = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, 'G30a Co', 1)");
        // Turns LeaveSanction approval on for the test company.
        Db.Scalar("insert into TA_Tbl_ApprovalSettings(CompanyId, LeaveSanction, Approval) values(@C, 1, 1)", ("@C", company));
        approver = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id) values(@C, 'G30a', @L)", ("@C", code + "a"), ("@L", company));
        // The applicant reports to the approver, who is also its leave sanction authority; its
        // first and last names form "G30a Applicant" on the page.
        applicant = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Employee_LastName, SwipeCardNo, Level_Id, Reporting_To, Leave_Sanc_Authority) values(@C, 'G30a', 'Applicant', @C, @L, @A, @A)",
            ("@C", code), ("@L", company), ("@A", approver));
        // The approver logs in as g30appr in group 1.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g30appr', @P, @E, 1)", ("@P", Index.PasswordHash("admin")), ("@E", approver));
        leaveType = Insert("insert into TA_Tbl_LeaveType(LeaveType) values('G30a casual')");
    }

    /// <summary>
    /// Everything is found through the shared employee name G30a, so rows reached by a join on
    /// TA_Tbl_Employee go before the employees. Conversations are removed after their leave
    /// application, and the left join finds them by matching no application.
    /// </summary>
    public void Dispose() => Db.Scalar("delete a from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where e.Employee_Name='G30a'; " +
        "delete c from TA_Tbl_LeaveConversation c left join TA_Tbl_LeaveApplication a on a.LeaveApp_Id=c.LeaveApp_Id where a.LeaveApp_Id is null; " +
        "delete p from TA_Tbl_LeavePermission p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Name='G30a'; " +
        "delete o from TA_Tbl_OnDutyEntry o join TA_Tbl_Employee e on e.Employee_Auto_Id=o.Employee_Auto_Id where e.Employee_Name='G30a'; " +
        "delete m from TA_Tbl_ManualTimeEntry m join TA_Tbl_Employee e on e.Employee_Auto_Id=m.Employee_Auto_Id where e.Employee_Name='G30a'; " +
        "delete r from TA_Tbl_LateInReason r join TA_Tbl_Employee e on e.Employee_Auto_Id=r.Employee_Auto_Id where e.Employee_Name='G30a'; " +
        "delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'G30a%'; delete from TA_Tbl_LeaveType where LeaveType='G30a casual'; " +
        "delete s from TA_Tbl_ApprovalSettings s join TA_Tbl_OrgLevel l on l.Level_Id=s.CompanyId where l.Level_Name='G30a Co'; delete from TA_Tbl_OrgLevel where Level_Name='G30a Co'; " +
        "delete from TA_Tbl_Employee where Employee_Name='G30a'; delete from TA_Tbl_Login where Login_Name='g30appr'");

    /// <summary>
    /// Runs the insert and returns its new auto id from the same batch.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    static string Field(SiteClient web, string id) => Regex.Match(web.Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Groups[1].Value;

    /// <summary>
    /// A one-day leave on day, applied for today, with half-day markers for its start and end;
    /// returns the new LeaveApplicationId.
    /// </summary>
    int ApplyLeave() => Convert.ToInt32(leave.InsertLeaveApplication(applicant, DateTime.Today.ToShortDateString(), leaveType, "Leave", day.ToShortDateString(), day.ToShortDateString(),
        "First half", "Second half", 1, "G30a wedding", 0, "1", "1", "", 0, "").Tables[0].Rows[0]["LeaveApplicationId"]);

    // A late day of the applicant (processed yesterday, 25 minutes late) with the reason given for it.
    int LateRequest(string status = "Pending")
    {
        // Yesterday's processed row, with an in time 25 minutes late.
        int id = Insert("insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, InTime, LateIn) values(@C, @D, '09:25', '00:25')", ("@C", code), ("@D", DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy")));
        // The reason row is tied to the processed row by its id and carries the given status.
        reports.ReasonEntry_LateIn(id, "G30a bus late", applicant, status);
        return id;
    }

    SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g30appr", "admin");
        web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
        // Ends on the sanctions page, whose fields View and the tests look up.
        web.Get("Transactions/TA_UI_Transaction_Sanctions.aspx");
        return web;
    }

    // Shows the requests of a kind (radio button) and status.
    static void View(SiteClient web, string kind, string status) =>
        web.PostBack(fields: new Dictionary<string, string> { [Field(web, "Sanction")] = kind, [Field(web, "ddlStatus")] = status }, eventTarget: "ctl00$BodyContentPH$btn_View");

    [Fact]
    public void LeaveApplicationsListWithTheirSanctionPage()
    {
        int id = ApplyLeave();
        using (var web = LoggedIn())
        {
            View(web, "rbLeaveApplication", "All");
            // Link to the leave's sanction page with its id and status; the "&amp;" is there
            // because the link is HTML-encoded.
            Assert.Contains("TA_UI_Transactions_LeaveSanctionModify.aspx?LeaveApplication_Id=" + id + "&amp;Status=Pending", web.Html);
            Assert.Contains("G30a Applicant", web.Html);
            // Nothing rejected: the page says so.
            View(web, "rbLeaveApplication", "Rejected");
            Assert.Contains("There is no record", web.Html);
        }
    }

    [Fact]
    public void PendingLeaveIsForwardedInBulk()
    {
        int id = ApplyLeave();
        using (var web = LoggedIn())
        {
            View(web, "rbLeaveApplication", "Pending");
            // The pending list gives the leave a chkSelect box carrying its id.
            Assert.Contains("name=\"chkSelect\" value='" + id + "'", web.Html);
           
            // The chosen ids travel in hdnSelectRow, and the save button forwards them.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "hdnSelectRow")] = id.ToString() }, eventTarget: "ctl00$BodyContentPH$btnSaveLeaveSanction");
            // The page answers with a return to the sanctions page for leave.
            Assert.Contains("TA_UI_Transaction_Sanctions.aspx?Type=Leave", web.Html);
        }
        // Read straight from the table after the client is disposed.
        Assert.Equal("Forwarded", Db.Scalar("select Leave_Status from TA_Tbl_LeaveApplication where LeaveApp_Id=@I", ("@I", id)));
    }

    [Fact]
    public void PermissionsAndOnDutyListWithTheirSanctionPages()
    {
        string d = day.ToString("yyyy-MM-dd");
        // A one-and-a-half-hour permission on day with the approver as authority; its new id is
        // read from the returned table.
        int permission = Convert.ToInt32(new PermissionEventData().InsertPermissionHours(applicant, d, 1, d + " 13:00", d + " 14:30", "G30a dentist", approver.ToString(), "", "Pending", "", "01:30").Tables[0].Rows[0]["Permission_Id"]);
        // An on-duty entry from 10:00 to 16:00 on day; its id comes back in the first column.
        int onDuty = Convert.ToInt32(new ManualEntryEventData().InsertOnDutyEntryForTable("I", 0, code, DateTime.Today, 1, 1, d, "10:00", d, "16:00", "G30a visit", "Pending", 1, "", "").Tables[0].Rows[0][0]);
        using (var web = LoggedIn())
        {
            View(web, "rbPermission", "Pending");
            Assert.Contains("TA_UI_Transactions_PermissionSanctionModify.aspx?Permission_Id=" + permission, web.Html);
            View(web, "rbOnduty", "All");
            Assert.Contains("TA_UI_Transactions_OnDutySanctionModify.aspx?ODID=" + onDuty, web.Html);
        }
    }

    [Fact]
    public void ExemptionRequestIsForwardedThenRejected()
    {
        int id = LateRequest();
        using (var web = LoggedIn())
        {
            View(web, "rdbLateEntry", "Pending");
            Assert.Contains("G30a bus late", web.Html);
            // Forwards the request through lnkbtnLateSave, with the row id in hdnSelectRow.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "hdnSelectRow")] = id.ToString() }, eventTarget: "ctl00$BodyContentPH$lnkbtnLateSave");
            Assert.Contains("Exemption request application saved Successfully", web.Html);
            Assert.Equal("Forwarded", Db.Scalar("select Status from TA_Tbl_LateInReason where Process_Rec_ID=@I", ("@I", id)));
            // Reloads the sanctions page before switching the view to forwarded requests.
            web.Get("Transactions/TA_UI_Transaction_Sanctions.aspx");
            View(web, "rdbLateEntry", "Forwarded");
            // Rejects the request that was just forwarded.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "hdnSelectRow")] = id.ToString() }, eventTarget: "ctl00$BodyContentPH$lnkbtnReject");
        }
        Assert.Equal("Rejected", Db.Scalar("select Status from TA_Tbl_LateInReason where Process_Rec_ID=@I", ("@I", id)));
    }

    // The rules of the business methods.

    [Fact]
    public void AuthoritiesOfAnEmployee()
    {
        // Both authority columns of the applicant hold the approver's id.
        var row = leave.GetReportingToSanctionAuthorityforID(applicant).Tables[0].Rows[0];
        Assert.Equal(approver, Convert.ToInt32(row["Reporting_To"]));
        Assert.Equal(approver, Convert.ToInt32(row["Leave_Sanc_Authority"]));
        // The approver, inserted without a Reporting_To, reads back 0.
        Assert.Equal(0, Convert.ToInt32(leave.GetReportingToSanctionAuthorityforID(approver).Tables[0].Rows[0]["Reporting_To"]));
    }

    [Fact]
    public void ExemptionRequestReadsItsDayAndKeepsTheSanction()
    {
        int id = LateRequest();
        var row = reports.GetExemptionRequestUsingID(id).Tables[0].Rows[0];
        Assert.Equal(applicant, Convert.ToInt32(row["Employee_Id"]));
        Assert.Equal("00:25", row["LateIn"]);
        Assert.Equal("Pending", row["status"]);
        // Process is the date of the processed row, which is yesterday.
        Assert.Equal(DateTime.Today.AddDays(-1), Convert.ToDateTime(row["Process"]));
        reports.UpdateStatus_ExemptionRequest(id, "Approved", "G30a fine", approver);
        // Status, remarks and modifier are stored together on the reason row.
        Assert.Equal("Approved|G30a fine|" + approver, Db.Scalar("select concat(Status,'|',Remarks,'|',Modified_By) from TA_Tbl_LateInReason where Process_Rec_ID=@I", ("@I", id)));
        // An unknown id gives an empty table, not an error.
        Assert.Empty(reports.GetExemptionRequestUsingID(-1).Tables[0].Rows);
    }
}
