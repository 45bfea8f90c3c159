/*
 * Runs the permission bulk sanction pages of both flows and the leave and permission daily report
 * in the running site, then calls the business classes behind them directly. Each test clears
 * leftovers and builds a fresh company whose approval settings turn sanction on and hold a
 * daily-report mail address. It adds an approver who is also the login, and an applicant who
 * reports to that approver and is sanctioned by them. Apply writes a pending permission through
 * PermissionEventData for the pages to list, sanction or report, and Status reads the outcome
 * back. Every row carries a "G24t" name, code or prefix so that Clear can find it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>Permission bulk sanction (both flows) and the leave and permission daily report through the running site, then the rules of their business methods.</summary>
public class PermissionBulkReportTests : IDisposable
{
    readonly PermissionEventData permission = new PermissionEventData();
    readonly GetReports reports = new GetReports();
    readonly int company, approver, applicant;
    /// <summary>
    /// Fixed once per test, three days ahead. Every permission is in the future, and all windows
    /// are built around this same date.
    /// </summary>
    readonly DateTime day = DateTime.Today.AddDays(3);

    public PermissionBulkReportTests()
    {
        // Clearing first removes rows that an interrupted run left behind.
        Clear();
        string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
        // A company; the approver (the test's login) is the applicant's reporting and sanctioning authority.
        company = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, @N, 1)", ("@N", "G24t company " + tag));
        // Sanction and approval are turned on for the company. The mail address stored here is
        // what the daily report grid shows and mails to.
        Db.Scalar("insert into TA_Tbl_ApprovalSettings(CompanyId, PermissionSanction, Approval, ToMail_DailyReport) values(@C, 1, 1, 'g24t.boss@example.test')", ("@C", company));
        approver = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id) values(@C, 'G24t', @L)", ("@C", "G24a" + tag), ("@L", company));
        applicant = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Employee_LastName, Level_Id, Reporting_To, Leave_Sanc_Authority) values(@C, 'G24t', 'Applicant', @L, @A, @A)",
            ("@C", "G24e" + tag), ("@L", company), ("@A", approver));
        // The login belongs to the approver, in group 1.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g24t', @P, @E, 1)", ("@P", Index.PasswordHash("admin")), ("@E", approver));
    }

    public void Dispose() => Clear();

    /// <summary>
    /// Conversations and permissions are found through joins on employees, settings through the org
    /// level, and rights through the group. Each is deleted before the row it joins to.
    /// </summary>
    static void Clear() =>
        Db.Scalar("delete c from TA_Tbl_PermissionConversation c join TA_Tbl_LeavePermission p on p.Permission_Id=c.Permission_Id join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Name='G24t'; " +
            "delete p from TA_Tbl_LeavePermission p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Name='G24t'; " +
            "delete a from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where e.Employee_Name='G24t'; " +
            "delete s from TA_Tbl_ApprovalSettings s join TA_Tbl_OrgLevel l on l.Level_Id=s.CompanyId where l.Level_Name like 'G24t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'G24t%'; " +
            "delete from TA_Tbl_Employee where Employee_Name='G24t'; delete from TA_Tbl_Login where Login_Name='g24t'; " +
            "delete r from TA_Tbl_UserRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName='G24t group'; delete from TA_Tbl_UserGroup where GroupName='G24t group'");

    // The ordinary path (the pages take other branches for SuperAdmin and special rights): the login in a group of group 1's rights without either.
    static void OrdinaryGroup() => Db.OrdinaryGroup("G24t group", "g24t");

    /// <summary>
    /// Appends the last-insert-id select so the new row's id comes back.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// Fails unless the table holds exactly one row, then returns it.
    /// </summary>
    static System.Data.DataRow One(System.Data.DataTable table) { Assert.Equal(1, table.Rows.Count); return table.Rows[0]; }

    /// <summary>
    /// Invariant culture keeps English month abbreviations whatever the machine's culture, which is
    /// the form the pages show and read.
    /// </summary>
    static string D(DateTime date) => date.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

    // A permission of the applicant on the day, 13:00–14:30.
    int Apply(string reason = "G24t dentist", DateTime? on = null)
    {
        // The "01:30" passed along agrees with the 13:00–14:30 span. The id is read from the first
        // returned table.
        string d = (on ?? day).ToString("yyyy-MM-dd");
        return Convert.ToInt32(permission.InsertPermissionHours(applicant, d, 1, d + " 13:00", d + " 14:30", reason, approver.ToString(), "", "Pending", "", "01:30").Tables[0].Rows[0]["Permission_Id"]);
    }

    SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g24t", "admin");
        // Choosing the company in the organization filter stores it in the session, where the
        // pages take their unit from.
        web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
        return web;
    }

    string Status(int id) => Convert.ToString(Db.Scalar("select Permission_Status from TA_Tbl_LeavePermission where Permission_Id=@Id", ("@Id", id)));

    /// <summary>
    /// A window from the day before to the day after the permission, with the card, name and code
    /// filters empty.
    /// </summary>
    string Query(string status) => "?LevelId=" + company + "&Status=" + status + "&From_Date=" + D(day.AddDays(-1)) + "&To_Date=" + D(day.AddDays(1)) + "&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=";

    // The jobs, through the site.

    [Fact]
    public void TheBulkSanctionPageSanctionsTheCheckedPermissions()
    {
        int id = Apply();
        // The group is changed before login so the session picks up the ordinary rights.
        OrdinaryGroup();
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_PermissionBulkSanction.aspx" + Query("Pending"));
            Assert.Contains("G24t Applicant", web.Html);
            Assert.Contains("value='" + id + "'", web.Html);
            // Saving with nothing checked only alerts, and the permission stays Pending.
            web.PostBack(eventTarget: "ctl00$BodyContentPH$btnSave");
            Assert.Contains("alert('Please select any one", web.Html);
            Assert.Equal("Pending", Status(id));
            // The approver is both authorities: one step approves.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "hdnSelectRow")] = id.ToString() }, eventTarget: "ctl00$BodyContentPH$btnSave");
            Assert.Contains("alert('Permission application", web.Html);
        }
        // Because the approver holds both authorities, the single save has moved the permission to
        // Approved.
        Assert.Equal("Approved", Status(id));
    }

    [Fact]
    public void TheOtherFlowsBulkPageAsksRemarksThenSendsOn()
    {
        int id = Apply();
        using (var web = LoggedIn())
        {
            // With no dates the page lists the active year's permissions.
            web.Get("Transactions/TA_UI_Transactions_PermissionBulkSanction_Angler.aspx?LevelId=" + company + "&Status=Pending");
            Assert.Contains("G24t dentist", web.Html);
            web.Get("Transactions/TA_UI_Transactions_PermissionBulkSanction_Angler.aspx" + Query("Pending"));
            Assert.Contains("G24t Applicant", web.Html);
            Assert.Contains("G24t dentist", web.Html);
            // The checked permission ids travel in hdnSelectRow.
            var chosen = new Dictionary<string, string> { [Field(web, "hdnSelectRow")] = id.ToString() };
            // Without remarks the approval is refused and the status is left unchanged.
            web.PostBack(fields: chosen, eventTarget: "ctl00$BodyContentPH$btnApprove");
            Assert.Contains("Remarks is required", web.Html);
            Assert.Equal("Pending", Status(id));
            chosen[Field(web, "txtRemarks")] = "G24t fine";
            web.PostBack(fields: chosen, eventTarget: "ctl00$BodyContentPH$btnApprove");
            Assert.Contains("alert('Permission Application saved", web.Html);
        }
        // A pending permission is forwarded first; the comment is kept.
        Assert.Equal("Forwarded", Status(id));
        Assert.Equal("G24t fine", Convert.ToString(Db.Scalar("select Comments from TA_Tbl_PermissionConversation where Permission_Id=@Id", ("@Id", id))));
    }

    [Fact]
    public void TheDailyReportShowsTheDaysPermissionsAndMailsThem()
    {
        Apply("G24t bank visit");
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_LeavePermissionDailyReport.aspx");
            // The day after the permission has nothing to report.
            var fields = new Dictionary<string, string> { [Field(web, "txtFromDate")] = D(day.AddDays(1)) };
            web.PostBack(fields: fields, eventTarget: "ctl00$BodyContentPHRpt$btn_View");
            Assert.Contains("There is no record", web.Html);
            fields[Field(web, "txtFromDate")] = D(day);
            // With the permission's day and the approver as reporting person, View moves on to the
            // grid page.
            fields[Field(web, "ddl_ReportingToNew")] = approver.ToString();
            web.PostBack(fields: fields, eventTarget: "ctl00$BodyContentPHRpt$btn_View");
            Assert.Contains("TA_UI_LeavePermissionDailyReportGrid.aspx", web.Url.ToString());
            Assert.Contains("G24t bank visit", web.Html);
            // The grid shows the company's daily-report address from its approval settings.
            Assert.Contains("g24t.boss@example.test", web.Html);
            web.PostBack(eventTarget: "ctl00$BodyContentPHRpt$btnSendMail");
            Assert.Contains("alert('Email Sent Successfully')", web.Html);
        }
    }

    // The rules of the business methods.

    [Fact]
    public void TheDailyReportSplitsPlannedFromUnplannedAndLeavesOutRejected()
    {
        // Three permissions on the same day: a planned one, one rejected next, and one then marked
        // unplanned.
        int planned = Apply("G24t planned");
        int rejected = Apply("G24t rejected");
        permission.UpdatePermissionSanction(rejected, "Rejected", "", approver);
        Db.Scalar("update TA_Tbl_LeavePermission set UnPlanned=1 where Permission_Id=@Id", ("@Id", Apply("G24t late")));
        string d = day.ToString("yyyy-MM-dd"), levels = company.ToString();
        // "P" returns only the planned permission; the rejected one is left out. "U" returns only
        // the unplanned one.
        var p = reports.SelectLeavePermissionDailyReport_Permission_Angler(d, levels, "P", 0, 0, 0, 0, "").Tables["Table"];
        Assert.Equal("G24t planned", One(p)["Reason"]);
        Assert.Equal("G24t late", One(reports.SelectLeavePermissionDailyReport_Permission_Angler(d, levels, "U", 0, 0, 0, 0, "").Tables["Table"])["Reason"]);
        // Another day, another unit, or a reporting person who is not the applicant's: nothing.
        Assert.Empty(reports.SelectLeavePermissionDailyReport_Permission_Angler(day.AddDays(1).ToString("yyyy-MM-dd"), levels, "P", 0, 0, 0, 0, "").Tables["Table"].Rows);
        Assert.Empty(reports.SelectLeavePermissionDailyReport_Permission_Angler(d, (company + 100000).ToString(), "P", 0, 0, 0, 0, "").Tables["Table"].Rows);
        Assert.Empty(reports.SelectLeavePermissionDailyReport_Permission_Angler(d, levels, "P", 0, applicant, 0, 0, "").Tables["Table"].Rows);
        // With no unit given but the approver in the three id arguments, the planned permission is
        // found exactly once.
        Assert.Single(reports.SelectLeavePermissionDailyReport_Permission_Angler(d, "", "P", approver, approver, approver, 0, "").Tables["Table"].Rows);
    }

    [Fact]
    public void TheDailyReportListsLeavesCoveringTheDayByWhenTheyWereApplied()
    {
        string sql = "insert into TA_Tbl_LeaveApplication(Employee_Auto_Id, LeaveType_Id, From_Date, To_Date, No_Of_Days, Application_Date, Reason, Leave_Status) values(@E, 0, @F, @T, 2, @A, @R, @S)";
        // The trip covers the day before through the day and was applied today, which makes it
        // planned.
        Db.Scalar(sql, ("@E", applicant), ("@F", day.AddDays(-1)), ("@T", day), ("@A", DateTime.Today), ("@R", "G24t trip"), ("@S", "Approved"));
        // This leave is applied on the day itself, so only the "U" call should return it.
        Db.Scalar(sql, ("@E", applicant), ("@F", day), ("@T", day), ("@A", day), ("@R", "G24t sick"), ("@S", "Pending"));
        // A cancelled leave is expected in neither list.
        Db.Scalar(sql, ("@E", applicant), ("@F", day), ("@T", day), ("@A", DateTime.Today), ("@R", "G24t cancelled"), ("@S", "Cancelled"));
        string d = day.ToString("yyyy-MM-dd");
        Assert.Equal("G24t trip", One(reports.SelectLeavePermissionDailyReport_Leaves_Angler(d, company.ToString(), "P", 0, 0, 0, 0, "").Tables["Table"])["Reason"]);
        Assert.Equal("G24t sick", One(reports.SelectLeavePermissionDailyReport_Leaves_Angler(d, company.ToString(), "U", 0, 0, 0, 0, "").Tables["Table"])["Reason"]);
    }

    [Fact]
    public void TheBulkListsGiveTheAppliedDateAsTextAndTheAuthorityPickersStartUnselected()
    {
        int id = Apply();
        // This flow takes DateTime bounds, where the other flow takes date strings.
        var list = new PermissionEventData_Angler().GetPermissionSanctionDetails(approver, company.ToString(), "Pending", day, day, "", "", "", "", 0);
        var row = One(list);
        // The applied date comes back as dd-MMM-yyyy text, not as a date value.
        Assert.Equal(D(DateTime.Today), row["Permission_AppliedDate"]);
        Assert.Equal(id, Convert.ToInt32(row["Permission_Id"]));
        Assert.Equal("G24t dentist", row["Permission_Reason"]);
        // The applicant is nobody's authority, so listing with the applicant as sanctioner returns
        // nothing.
        Assert.Empty(new PermissionEventData_Angler().GetPermissionSanctionDetails(applicant, company.ToString(), "Pending", day, day, "", "", "", "", 0).Rows);
        Assert.Equal(1, Convert.ToInt32(new PermissionEventData_Angler().CheckSanctioningPerson(approver).Tables[0].Rows[0][0]));
        var people = new EmployeeEventData().SelectReportingPerson_Angler().Tables[0];
        // The first row is the "-Select-" placeholder, so the pickers start unselected; the
        // approver is among the rows after it.
        Assert.Equal("-Select-", people.Rows[0]["employee_id"]);
        Assert.Contains(people.Select(), r => Convert.ToString(r["employee_id"]) == approver.ToString());
    }
}
