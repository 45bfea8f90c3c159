/*
 * Runs the permission sanction pages of both flows in the running site: the filter pages, the
 * list, and the sanction pages. It then calls the business methods behind them. Each test clears
 * old "G23t" rows and builds a company with sanction turned on, an approver who is the login, and
 * an applicant who reports to and is sanctioned by that approver. The login sits in the group
 * returned by Db.AdministratorGroup. One test adds an unrelated employee with login "g23u" in an
 * ordinary group, which Clear also removes. Apply writes a pending permission two days ahead, and
 * Status reads back its state after each page action.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>Permission sanction through the running site (the filter pages send on, the list shows the permissions to sanction, the sanction pages approve and reject), then the rules of the business methods.</summary>
public class PermissionSanctionTests : IDisposable
{
    readonly PermissionEventData permission = new PermissionEventData();
    readonly int company, approver, applicant;
    /// <summary>
    /// The day is fixed once per test, two days ahead, so the permission lies in the future.
    /// </summary>
    readonly DateTime day = DateTime.Today.AddDays(2);

    public PermissionSanctionTests()
    {
        Clear();
        string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
        // A company whose permissions need sanction; the approver (the test's login) is the applicant's reporting and sanctioning authority.
        company = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, @N, 1)", ("@N", "G23t company " + tag));
        // Permission sanction and approval are both turned on for the company.
        Db.Scalar("insert into TA_Tbl_ApprovalSettings(CompanyId, PermissionSanction, Approval) values(@C, 1, 1)", ("@C", company));
        approver = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id) values(@C, 'G23t', @L)", ("@C", "G23a" + tag), ("@L", company));
        applicant = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Employee_LastName, Level_Id, Reporting_To, Leave_Sanc_Authority) values(@C, 'G23t', 'Applicant', @L, @A, @A)",
            ("@C", "G23e" + tag), ("@L", company), ("@A", approver));
        // The approver logs in as "g23t" in the administrator group.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g23t', @P, @E, @G)", ("@P", Index.PasswordHash("admin")), ("@E", approver), ("@G", Db.AdministratorGroup()));
    }

    public void Dispose() => Clear();

    /// <summary>
    /// Conversations and permissions go through joins on employees, settings through the org level,
    /// and rights through the group. Each is deleted before the row it joins to.
    /// </summary>
    static void Clear() =>
        Db.Scalar("delete c from TA_Tbl_PermissionConversation c join TA_Tbl_LeavePermission p on p.Permission_Id=c.Permission_Id join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Name='G23t'; " +
            "delete p from TA_Tbl_LeavePermission p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Name='G23t'; " +
            "delete s from TA_Tbl_ApprovalSettings s join TA_Tbl_OrgLevel l on l.Level_Id=s.CompanyId where l.Level_Name like 'G23t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'G23t%'; " +
            "delete from TA_Tbl_Employee where Employee_Name='G23t'; delete from TA_Tbl_Login where Login_Name in ('g23t', 'g23u'); " +
            "delete r from TA_Tbl_UserRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName='G23t ordinary'; delete from TA_Tbl_UserGroup where GroupName='G23t ordinary'");

    /// <summary>
    /// Appends the last-insert-id select so the new row's id comes back.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// Invariant culture keeps English month abbreviations, the form the pages show and read.
    /// </summary>
    static string D(DateTime date) => date.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

    // A permission of the applicant on the day, 13:00–14:30.
    int Apply(string reason = "G23t dentist", DateTime? on = null)
    {
        // The "01:30" agrees with the 13:00–14:30 span. The id is read from the first returned
        // table.
        string d = (on ?? day).ToString("yyyy-MM-dd");
        return Convert.ToInt32(permission.InsertPermissionHours(applicant, d, 1, d + " 13:00", d + " 14:30", reason, approver.ToString(), "", "Pending", "", "01:30").Tables[0].Rows[0]["Permission_Id"]);
    }

    SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g23t", "admin");
        // The organization filter keeps the chosen company as the session's parent level.
        web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
        return web;
    }

    /// <summary>
    /// Reads back the permission's current state after each page action.
    /// </summary>
    string Status(int id) => Convert.ToString(Db.Scalar("select Permission_Status from TA_Tbl_LeavePermission where Permission_Id=@Id", ("@Id", id)));

    // The jobs, through the site.

    [Fact]
    public void TheFilterPageSendsOnToTheListOfTheCompanysPermissions()
    {
        Apply();
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_PermissionSanction.aspx");
            // Status "All" over a window from the day before to the day after the permission.
            var fields = new Dictionary<string, string> { [Field(web, "ddlStatus")] = "All", [Field(web, "txtFromDate")] = D(day.AddDays(-1)), [Field(web, "txtToDate")] = D(day.AddDays(1)) };
            web.PostBack(fields: fields, eventTarget: "ctl00$BodyContentPH$btn_View");
            // The query string is unescaped before matching, since the redirect may arrive
            // percent-encoded.
            Assert.Contains("TA_UI_Transactions_PermissionSanctionView.aspx?LevelId=" + company + "&Status=All", Uri.UnescapeDataString(web.Url.ToString()));
            Assert.Contains("G23t Applicant", web.Html);
            // Nothing rejected in the period: the page says so.
            web.Get("Transactions/TA_UI_Transactions_PermissionSanction.aspx");
            // The same window for "Rejected" holds nothing, so the filter page alerts instead of
            // moving on.
            fields[Field(web, "ddlStatus")] = "Rejected";
            web.PostBack(fields: fields, eventTarget: "ctl00$BodyContentPH$btn_View");
            Assert.Contains("alert('There is no record", web.Html);
        }
    }

    [Fact]
    public void TheOtherFlowsFilterPageSendsTheCheckedStatuses()
    {
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_PermissionSanction_Angler.aspx");
            // The checked statuses are sent on joined by a comma, Approved before Rejected.
            var fields = new Dictionary<string, string> { [Field(web, "CbApproved")] = "on", [Field(web, "CBRejected")] = "on" };
            web.PostBack(fields: fields, eventTarget: "ctl00$BodyContentPH$btn_View");
            Assert.Contains("TA_UI_Transactions_PermissionSanctionView_Angler.aspx?LevelId=" + company + "&Status=Approved,Rejected", Uri.UnescapeDataString(web.Url.ToString()));
        }
    }

    [Fact]
    public void TheListShowsThePermissionsToSanctionOfTheStatus()
    {
        int id = Apply();
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_PermissionSanctionView.aspx?LevelId=" + company + "&Status=Pending&From_Date=" + D(day) + "&To_Date=" + D(day));
            // The applicant's name links to the modify page with the id, unit and status. The HTML
            // encodes the joining ampersands as &amp;.
            Assert.Contains("TA_UI_Transactions_PermissionSanctionModify.aspx?Permission_Id=" + id + "&amp;LevelId=" + company + "&amp;Status=Pending'>G23t Applicant</a>", web.Html);
            // The from date and time are joined by &nbsp; and followed by " To ".
            Assert.Contains(D(day) + "&nbsp;13:00 To ", web.Html);
        }
        using (var web = LoggedIn())
        {
            // An Approved list over the same day leaves out the pending permission.
            web.Get("Transactions/TA_UI_Transactions_PermissionSanctionView.aspx?LevelId=" + company + "&Status=Approved&From_Date=" + D(day) + "&To_Date=" + D(day));
            Assert.DoesNotContain("G23t Applicant", web.Html);
        }
    }

    [Fact]
    public void TheSanctionPageApprovesThePermission()
    {
        int id = Apply();
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_PermissionSanctionModify.aspx?Permission_Id=" + id + "&Status=Pending&LevelId=" + company);
            Assert.Contains("G23t dentist", web.Html);
            Assert.Contains(D(day) + " 13:00", web.Html);
            Assert.Contains(D(day) + " 14:30", web.Html);
            // The Status radio group posts the chosen button's name as its value.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "Status")] = "rbApproved", [Field(web, "txtRemarks")] = "G23t fine" }, eventTarget: "ctl00$BodyContentPH$btn_Save");
            Assert.Contains("alert('Permission sanction saved", web.Html);
        }
        Assert.Equal("Approved", Status(id));
        // The remarks are kept both on the permission and in its conversation.
        Assert.Equal("G23t fine", Db.Scalar("select Remarks from TA_Tbl_LeavePermission where Permission_Id=@Id", ("@Id", id)));
        Assert.Equal("G23t fine", Db.Scalar("select Comments from TA_Tbl_PermissionConversation where Permission_Id=@Id", ("@Id", id)));
    }

    [Fact]
    public void KeepingTheStatusItHasIsRefused()
    {
        int id = Apply();
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_PermissionSanctionModify.aspx?Permission_Id=" + id + "&Status=Pending&LevelId=" + company);
            // Choosing the status the permission already has is refused, and nothing is saved.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "Status")] = "rbPending" }, eventTarget: "ctl00$BodyContentPH$btn_Save");
            Assert.Contains("alert('Select any other option", web.Html);
        }
        Assert.Equal("Pending", Status(id));
    }

    [Fact]
    public void TheOtherFlowsSanctionPageRejectsWithRemarksOnly()
    {
        int id = Apply();
        using (var web = LoggedIn())
        {
            string page = "Transactions/TA_UI_Transactions_PermissionSanctionModify_Angler.aspx?Permission_Id=" + id + "&LevelId=" + company + "&Status=Pending";
            web.Get(page);
            Assert.Contains("G23t dentist", web.Html);
            Assert.Contains("01:30", web.Html);
            // Rejecting without remarks is refused and leaves the permission Pending.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "Status")] = "rbRejected" }, eventTarget: "ctl00$BodyContentPH$btn_Save");
            Assert.Contains("Remarks is required", web.Html);
            Assert.Equal("Pending", Status(id));
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "Status")] = "rbRejected", [Field(web, "txtRemarks")] = "G23t no cover" }, eventTarget: "ctl00$BodyContentPH$btn_Save");
            Assert.Contains("alert('Permission Application saved", web.Html);
        }
        Assert.Equal("Rejected", Status(id));
    }

    [Fact]
    public void TheOtherFlowsSanctionPageLetsNoUnrelatedOrdinaryUserRejectIt()
    {
        int id = Apply();
        // This employee is neither the applicant's reporting authority nor the sanctioning one,
        // and logs in through an ordinary group.
        int other = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id) values(@C, 'G23t', @L)", ("@C", "G23u" + Guid.NewGuid().ToString("N").Substring(0, 6)), ("@L", company));
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g23u', @P, @E, 1)", ("@P", Index.PasswordHash("admin")), ("@E", other));
        Db.OrdinaryGroup("G23t ordinary", "g23u");
        using (var web = new SiteClient())
        {
            web.Login("g23u", "admin");
            web.Get("Transactions/TA_UI_Transactions_PermissionSanctionModify_Angler.aspx?Permission_Id=" + id + "&LevelId=" + company + "&Status=Pending");
            // The unrelated user can open and read the request, but the save is refused with a
            // rights message and the status stays Pending.
            Assert.Contains("G23t dentist", web.Html);
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "Status")] = "rbRejected", [Field(web, "txtRemarks")] = "G23t not mine" }, eventTarget: "ctl00$BodyContentPH$btn_Save");
            Assert.Contains("You do not have rights to access this Permission Request!", web.Html);
        }
        Assert.Equal("Pending", Status(id));
    }

    // The rules of the business methods.

    [Fact]
    public void TheListHoldsOnlyWhatTheAuthoritySanctionsInTheUnitsStatusesAndPeriod()
    {
        int id = Apply();
        string d = day.ToString("yyyy-MM-dd");
        // Both date forms are accepted, yyyy-MM-dd and dd-MMM-yyyy. The name filter "G23t App"
        // matches the start of "G23t Applicant".
        Assert.Single(permission.GetPermissionSanctionDetails(approver, company.ToString(), "Pending", d, d, "", "", "", "Administrator", 0, 0, 0).Rows);
        Assert.Single(permission.GetPermissionSanctionDetails(approver, company.ToString(), "Approved,Pending", D(day), D(day), "", "G23t App", "", "", 0, 0, 0).Rows);
        // The applicant sanctions nothing, so even "All" comes back empty.
        Assert.Empty(permission.GetPermissionSanctionDetails(applicant, company.ToString(), "All", d, d, "", "", "", "", 0, 0, 0).Rows);
        // A window starting the day after the permission, with no end date, finds nothing.
        Assert.Empty(permission.GetPermissionSanctionDetails(approver, company.ToString(), "All", day.AddDays(1).ToString("yyyy-MM-dd"), "", "", "", "", "", 0, 0, 0).Rows);
        // A level id other than the company's finds nothing, even through the SuperAdmin variant.
        Assert.Empty(permission.GetPermissionSanctionDetailsForSuperAdmin(0, (company + 100000).ToString(), "All", "", "", "", "", "", "", 0, 0, 0).Rows);
        // The filter page counts by the status's shown text: "Reject" reads "Rejected".
        permission.UpdatePermissionSanction(id, "Rejected", "", approver);
        // After the reject, "Reject" finds the permission, and the row carries its unit as
        // LevelId.
        var row = permission.GetPermissionSanctionDetailsForSuperAdmin(0, company.ToString(), "Reject", "", "", "", "", "", "SuperAdmin", 0, 0, 0).Rows[0];
        Assert.Equal(id, Convert.ToInt32(row["Permission_Id"]));
        Assert.Equal(company, Convert.ToInt32(row["LevelId"]));
    }

    [Fact]
    public void TheSanctionPagesReadTheTimesInTheirOwnForms()
    {
        int id = Apply();
        var row = permission.GetPermissionByPermissionId(id).Rows[0];
        // This flow reads the from time as 24-hour text with seconds.
        Assert.Equal(day.ToString("yyyy-MM-dd") + " 13:00:00", row["Permission_FromTime"]);
        Assert.Equal(applicant, Convert.ToInt32(row["Employee_Id"]));
        // The name column begins with the company's name; its first 12 characters come before the
        // tag.
        Assert.Equal("G23t company", Convert.ToString(row["name"]).Substring(0, 12));
        // The other flow's page splits date, time and AM/PM.
        var other = new PermissionEventData_Angler().GetPermissionByPermissionId(id).Rows[0];
        // The 14:30 end time comes back as 02:30:00 PM.
        Assert.Equal(day.ToString("yyyy-MM-dd") + " 02:30:00 PM", other["Permission_ToTime"]);
        Assert.Equal(false, other["IsDeleted"]);
        // The permission's authorities are looked up through its applicant, and both are the
        // approver.
        var authorities = new LeaveApplicationEventData().SelectReportingToSanctionAuthorityForPermission(id).Tables[0].Rows[0];
        Assert.Equal(approver, Convert.ToInt32(authorities["Reporting_To"]));
        Assert.Equal(approver, Convert.ToInt32(authorities["Leave_Sanc_Authority"]));
    }
}
