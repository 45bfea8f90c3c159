/*
 * Tests leave sanction both through the site's filter, list and sanction pages, in two page sets,
 * and directly through LeaveApplicationEventData and LeaveApplicationEventData_Angler. The
 * constructor clears 'G20t' rows, then builds a company whose leave needs sanction, an approver
 * whom the test login belongs to, an applicant who reports to the approver, and a leave type.
 * Apply inserts a pending application through the business method, and LoggedIn signs in as the
 * approver with the company chosen in the session. Clear runs before and after each test.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>Leave sanction through the running site (the filter pages send on to the list, the list shows the applications to sanction, the sanction page approves), then the rules of the business methods.</summary>
public class LeaveSanctionTests : IDisposable
{
    /// <summary>
    /// One business-method instance shared by Apply and the rule tests.
    /// </summary>
    readonly LeaveApplicationEventData leave = new LeaveApplicationEventData();
    readonly int company, approver, applicant, leaveType;
    /// <summary>
    /// Three and four days ahead: a two-day leave that starts in the future, so the past-day rule
    /// doesn't block it.
    /// </summary>
    readonly DateTime from = DateTime.Today.AddDays(3), to = DateTime.Today.AddDays(4);

    public LeaveSanctionTests()
    {
        // Rows left by an earlier, interrupted run are removed first.
        Clear();
        string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
        // A company whose leave needs sanction; the approver (the test's login) is the applicant's reporting and sanctioning authority.
        company = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, @N, 1)", ("@N", "G20t company " + tag));
        // LeaveSanction 1 and Approval 1: this company's applications wait for a sanction.
        Db.Scalar("insert into TA_Tbl_ApprovalSettings(CompanyId, LeaveSanction, Approval) values(@C, 1, 1)", ("@C", company));
        approver = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id) values(@C, 'G20t', @L)", ("@C", "G20a" + tag), ("@L", company));
        // The approver is both the applicant's reporting authority and leave sanctioning
        // authority.
        applicant = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Employee_LastName, Level_Id, Reporting_To, Leave_Sanc_Authority) values(@C, 'G20t', 'Applicant', @L, @A, @A)",
            ("@C", "G20e" + tag), ("@L", company), ("@A", approver));
        // The login belongs to the approver and sits in the group that Db.AdministratorGroup
        // returns.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g20t', @P, @E, @G)", ("@P", Index.PasswordHash("admin")), ("@E", approver), ("@G", Db.AdministratorGroup()));
        leaveType = Insert("insert into TA_Tbl_LeaveType(LeaveType) values(@N)", ("@N", "G20t casual " + tag));
    }

    public void Dispose() => Clear();

    /// <summary>
    /// Notes and conversations are deleted before their applications, balances before employees,
    /// settings before their unit, and the login last.
    /// </summary>
    static void Clear() =>
        Db.Scalar("delete n from TA_Tbl_LeavePrivateNotes n join TA_Tbl_LeaveApplication a on a.LeaveApp_Id=n.LeaveApp_Id join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where e.Employee_Name='G20t'; " +
            "delete c from TA_Tbl_LeaveConversation c join TA_Tbl_LeaveApplication a on a.LeaveApp_Id=c.LeaveApp_Id join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where e.Employee_Name='G20t'; " +
            "delete a from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where e.Employee_Name='G20t'; " +
            "delete b from TA_Tbl_EmpLeaveBalance b join TA_Tbl_Employee e on e.Employee_Auto_Id=b.Employee_Auto_Id where e.Employee_Name='G20t'; " +
            "delete from TA_Tbl_LeaveType where LeaveType like 'G20t%'; " +
            "delete s from TA_Tbl_ApprovalSettings s join TA_Tbl_OrgLevel l on l.Level_Id=s.CompanyId where l.Level_Name like 'G20t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'G20t%'; " +
            "delete from TA_Tbl_Employee where Employee_Name='G20t'; delete from TA_Tbl_Login where Login_Name='g20t'");

    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    static string D(DateTime date) => date.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// Without a start the application runs from "from" to "to" for 2 days; with a start it covers
    /// that single day for 1. Returns the LeaveApplicationId in the first row of the first table
    /// returned.
    /// </summary>
    int Apply(string reason = "G20t wedding", DateTime? start = null)
    {
        // Dates are passed as text in the current culture's short form.
        string day = (start ?? from).ToShortDateString(), end = (start ?? to).ToShortDateString();
        return Convert.ToInt32(leave.InsertLeaveApplication(applicant, DateTime.Today.ToShortDateString(), leaveType, "Leave", day, end, "First half", "Second half", start == null ? 2 : 1, reason, 0, "1", "1", "", 0, "")
            .Tables[0].Rows[0]["LeaveApplicationId"]);
    }

    SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g20t", "admin");
        // The organization filter keeps the chosen company as the session's parent level.
        web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
        return web;
    }

    string Status(int id) => Convert.ToString(Db.Scalar("select Leave_Status from TA_Tbl_LeaveApplication where LeaveApp_Id=@Id", ("@Id", id)));

    // The jobs, through the site.

    [Fact]
    public void TheFilterPageSendsOnToTheListOfTheCompanysApplications()
    {
        Apply();
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_LeaveSanction.aspx");
            // The period reaches one day either side of the application.
            var fields = new Dictionary<string, string> { [Field(web, "ddlStatus")] = "All", [Field(web, "txtFromDate")] = D(from.AddDays(-1)), [Field(web, "txtToDate")] = D(to.AddDays(1)) };
            web.PostBack(fields: fields, eventTarget: "ctl00$BodyContentPH$btn_View");
            // The address is unescaped before comparing, so an encoded redirect still matches.
            Assert.Contains("TA_UI_Transactions_LeaveSanctionView.aspx?LevelId=" + company + "&Status=All", Uri.UnescapeDataString(web.Url.ToString()));
            // Nothing rejected in the period: the page says so.
            web.Get("Transactions/TA_UI_Transactions_LeaveSanction.aspx");
            // Same period with only Rejected, which matches nothing.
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
            web.Get("Transactions/TA_UI_Transactions_LeaveSanction_Angler.aspx");
            Assert.Contains("<option value=\"Pending\">Pending</option>", web.Html);
            // Pending and Forwarded start checked for an authority with applicants.
            var fields = new Dictionary<string, string> { [Field(web, "CbApproved")] = "on", [Field(web, "CBRejected")] = "on" };
            web.PostBack(fields: fields, eventTarget: "ctl00$BodyContentPH$btn_View");
            Assert.Contains("TA_UI_Transactions_LeaveSanctionView.aspx?LevelId=" + company + "&Status=Approved,Pending,Forwarded,Rejected", Uri.UnescapeDataString(web.Url.ToString()));
        }
    }

    [Fact]
    public void TheListShowsTheApplicationsToSanctionOfTheStatus()
    {
        int id = Apply();
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_LeaveSanctionView_Angler.aspx?LevelId=" + company + "&Status=Pending&From_Date=" + D(from) + "&To_Date=" + D(to));
            // The link text joins the applicant's first and last names and leads to that
            // application's sanction page.
            Assert.Contains("TA_UI_Transactions_LeaveSanctionModify_Angler.aspx?LeaveApplication_Id=" + id + "'>G20t Applicant</a>", web.Html);
            Assert.Contains(D(from) + " - " + D(to), web.Html);
        }
        // A fresh session asks for Approved, where the pending application must not appear.
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_LeaveSanctionView_Angler.aspx?LevelId=" + company + "&Status=Approved&From_Date=" + D(from) + "&To_Date=" + D(to));
            Assert.DoesNotContain("G20t Applicant", web.Html);
        }
    }

    [Fact]
    public void TheSanctionPageApprovesAndBooksTheDays()
    {
        int id = Apply();
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_LeaveSanctionModify.aspx?LeaveApplication_Id=" + id + "&Status=Pending&LevelId=" + company);
            Assert.Contains("G20t wedding", web.Html);
            Assert.Contains(D(from), web.Html);
            // The "Status" radio group is set to its Approved option, with remarks.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "Status")] = "rbApproved", [Field(web, "txtRemarks")] = "G20t enjoy" }, eventTarget: "ctl00$BodyContentPH$btn_Save");
            Assert.Contains("alert('Leave sanction saved", web.Html);
            // After saving, the page sends the browser on to the sanctions list.
            Assert.Contains("location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Leave')", web.Html);
        }
        Assert.Equal("Approved", Status(id));
        // Approval books the two days in the applicant's balance.
        Assert.Equal(2m, Db.Scalar("select NoOffLeaveAvailed from TA_Tbl_EmpLeaveBalance where Employee_Auto_Id=@E and LeaveType_Id=@T", ("@E", applicant), ("@T", leaveType)));
        // The remarks are stored as the application's conversation comment.
        Assert.Equal("G20t enjoy", Db.Scalar("select Comments from TA_Tbl_LeaveConversation where LeaveApp_Id=@Id", ("@Id", id)));
    }

    [Fact]
    public void KeepingTheStatusItHasIsRefused()
    {
        int id = Apply();
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_LeaveSanctionModify.aspx?LeaveApplication_Id=" + id + "&Status=Pending&LevelId=" + company);
            // Choosing Pending again is the same status the application already has.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "Status")] = "rbPending" }, eventTarget: "ctl00$BodyContentPH$btn_Save");
            Assert.Contains("alert('Select any other option", web.Html);
        }
        Assert.Equal("Pending", Status(id));
    }

    [Fact]
    public void TheOtherFlowsSanctionPageOpensFromTheListAndApproves()
    {
        int id = Apply();
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_LeaveSanctionView_Angler.aspx?LevelId=" + company + "&Status=Pending&From_Date=" + D(from) + "&To_Date=" + D(to));
            // The sanction page is opened through the link the list shows, as a user would.
            web.Get("Transactions/" + Regex.Match(web.Html, "href='(TA_UI_Transactions_LeaveSanctionModify_Angler.aspx\\?LeaveApplication_Id=" + id + ")'").Groups[1].Value);
            Assert.Contains("G20t wedding", web.Html);
            // Uses the current culture here, unlike D.
            Assert.Contains(from.ToString("dd-MMM-yyyy"), web.Html);
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "Status")] = "rbApproved", [Field(web, "txtRemarks")] = "G20t approved" }, eventTarget: "ctl00$BodyContentPH$btn_Save");
            Assert.Contains("alert('Leave Application saved", web.Html);
            Assert.Equal("Approved", Status(id));
            web.Get("Transactions/TA_UI_Transactions_LeaveSanctionView_Angler.aspx?LevelId=" + company + "&Status=Approved&From_Date=" + D(from) + "&To_Date=" + D(to));
            Assert.Contains("LeaveApplication_Id=" + id + "'>G20t Applicant</a>", web.Html);
        }
        Assert.Equal("G20t approved", Db.Scalar("select Comments from TA_Tbl_LeaveConversation where LeaveApp_Id=@Id", ("@Id", id)));
    }

    [Fact]
    public void ThePlannedLeaveOfPastDaysIsNotApprovedWithoutTheGroupsRight()
    {
        // A one-day leave two days ago; the application date is then moved five days back, so it
        // was planned before the leave started.
        int id = Apply("G20t past", DateTime.Today.AddDays(-2));
        Db.Scalar("update TA_Tbl_LeaveApplication set Application_Date=@D where LeaveApp_Id=@Id", ("@D", DateTime.Today.AddDays(-5)), ("@Id", id));
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_LeaveSanctionModify_Angler.aspx?LeaveApplication_Id=" + id);
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "Status")] = "rbApproved", [Field(web, "txtRemarks")] = "G20t late" }, eventTarget: "ctl00$BodyContentPH$btn_Save");
            Assert.Contains("Leave Approvals should not be done for past days", web.Html);
        }
        Assert.Equal("Pending", Status(id));
    }

    // The rules of the business methods.

    [Fact]
    public void PrivateNotesAreKeptNewestFirstAndLeaveTheStatus()
    {
        // Private notes are added twice; the asserts below show they go to their own table, not
        // into the status.
        int id = Apply();
        var angler = new LeaveApplicationEventData_Angler();
        angler.UpdateLeaveApplicationPrivateNotes(id, "", approver, "G20t first", approver, "a@x.org", "");
        angler.UpdateLeaveApplicationPrivateNotes(id, "", approver, "G20t second", approver, "b@x.org", "c@x.org");
        var notes = angler.GetLeavePrivateNotes(id).Tables[0];
        Assert.Equal(2, notes.Rows.Count);
        // The newest note comes first, with its own cc value and the approver as author.
        Assert.Equal("G20t second|c@x.org|" + approver, notes.Rows[0]["Notes"] + "|" + notes.Rows[0]["CcMailIds"] + "|" + notes.Rows[0]["NotesBy"]);
        Assert.Equal("Pending", Status(id));
    }

    [Fact]
    public void TheIntimationIsPlannedBeforeTheFirstDayWithIntimationOnItWithoutAfter()
    {
        int id = Apply();
        var angler = new LeaveApplicationEventData_Angler();
        // The lambda reads the row again on each call, so every update below is seen.
        Func<string> intimation = () => Convert.ToString(angler.GetLeaveApplicationByLeaveApplicationId(id).Rows[0]["IntimationType"]);
        // Applied today for a leave starting in three days gives "P"; applied on the first day
        // gives "UP-WI", a day after gives "UP-WOI".
        Assert.Equal("P", intimation());
        Db.Scalar("update TA_Tbl_LeaveApplication set Application_Date=From_Date where LeaveApp_Id=@Id", ("@Id", id));
        Assert.Equal("UP-WI", intimation());
        Db.Scalar("update TA_Tbl_LeaveApplication set Application_Date=From_Date + interval 1 day where LeaveApp_Id=@Id", ("@Id", id));
        Assert.Equal("UP-WOI", intimation());
    }

    [Fact]
    public void TheListHoldsOnlyWhatTheAuthoritySanctionsInTheUnitsStatusesAndPeriod()
    {
        int id = Apply();
        DateTime? f = from, t = to;
        // The approver, the company, Pending and the application's period match one row.
        Assert.Single(leave.GetLeaveSanctionDetails(approver, company.ToString(), "Pending", from, to, "", "", "", "Administrator", 0, 0, 0).Rows);
        // The _Angler method takes statuses as a quoted list fragment and dates as text.
        Assert.Single(new LeaveApplicationEventData_Angler().GetLeaveSanctionDetails(approver, company.ToString(), "Approved','Pending", D(from), D(to), "", "G20t", "", "", 0).Rows);
        // The applicant sanctions nobody, so even "All" returns nothing.
        Assert.Empty(leave.GetLeaveSanctionDetails(applicant, company.ToString(), "All", from, to, "", "", "", "", 0, 0, 0).Rows);
        // Neither Approved nor Rejected matches a pending application.
        Assert.Empty(leave.GetLeaveSanctionDetails(approver, company.ToString(), "Approved,Rejected", from, to, "", "", "", "", 0, 0, 0).Rows);
        // A period after the leave excludes it.
        Assert.Empty(leave.GetLeaveSanctionDetails(approver, company.ToString(), "All", to.AddDays(1), to.AddDays(5), "", "", "", "", 0, 0, 0).Rows);
        // An id 100000 above the company matches no unit.
        Assert.Empty(leave.GetLeaveSanctionDetailsForSuperAdmin(0, (company + 100000).ToString(), "All", "", "", "", "", "", "", 0, 0, 0).Rows);
        var row = leave.GetLeaveSanctionDetailsForSuperAdmin(0, company.ToString(), "All", "", "", "", "", "", "SuperAdmin", 0, 0, 0).Rows[0];
        Assert.Equal(id, Convert.ToInt32(row["LeaveApplication_Id"]));
        // Duration joins both dates in day/month/year form.
        Assert.Equal(from.ToString("dd/MM/yyyy") + " - " + to.ToString("dd/MM/yyyy"), row["Duration"]);
    }

    [Fact]
    public void ASanctionKeepsItsRemarksAndOnlyRemarksMadeAComment()
    {
        int id = Apply();
        // The sanction stores the status and remarks on the application itself.
        leave.UpdateLeaveApplicationSanction(id, "Rejected", "G20t no cover", approver);
        leave.UpdateLeaveApplicationConversation(id, "Rejected", approver, "", approver);
        Assert.Equal("Rejected", Status(id));
        Assert.Equal("G20t no cover", Db.Scalar("select Remarks from TA_Tbl_LeaveApplication where LeaveApp_Id=@Id", ("@Id", id)));
        // A conversation update with empty comments adds no conversation row.
        Assert.Equal(0L, Db.Scalar("select count(*) from TA_Tbl_LeaveConversation where LeaveApp_Id=@Id", ("@Id", id)));
        var authorities = leave.SelectReportingToSanctionAuthority(id).Tables[0].Rows[0];
        Assert.Equal(approver, Convert.ToInt32(authorities["Reporting_To"]));
        Assert.Equal(approver, Convert.ToInt32(authorities["Leave_Sanc_Authority"]));
    }

    [Fact]
    public void ApplicationsStillToSanctionBeforeABorrowedPeriodAreCounted()
    {
        // A pending one-day leave tomorrow, before the later date checked next.
        Apply("G20t earlier", DateTime.Today.AddDays(1));
        string later = from.AddDays(10).ToShortDateString();
        // Ten days after "from", one application is still waiting to be sanctioned before it.
        Assert.Equal(1, leave.CheckLeaveExistsBeforeBorrow(later, later, leaveType, applicant));
        // Nothing lies before today.
        Assert.Equal(0, leave.CheckLeaveExistsBeforeBorrow(DateTime.Today.ToShortDateString(), DateTime.Today.ToShortDateString(), leaveType, applicant));
        Db.Scalar("update TA_Tbl_LeaveApplication set Leave_Status='Approved' where Employee_Auto_Id=@E", ("@E", applicant));
        // Once approved, the earlier application no longer counts.
        Assert.Equal(0, leave.CheckLeaveExistsBeforeBorrow(later, later, leaveType, applicant));
    }
}
