/*
 * Drives leave sanctioning, encashment and the leave reports end to end through a logged-in
 * SiteClient, then calls the report and leave data classes directly to check their rules. The
 * constructor builds a fresh fixture for each test: a company level, an approver, and an applicant
 * who reports to that approver and is sanctioned by them. It also adds a login for each of the
 * two, a leave type, and a policy that gives the applicant 10 days with encashment allowed. Every
 * row is marked by the employee name G21t or a G21t name prefix, and Clear deletes by that mark
 * before the fixture is built and again on Dispose. Tests add applications with Apply, post forms
 * with field names built from P and R, and read outcomes straight from the database.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Bulk approval of leave (both flows), encashment and its change, the leave application and leave analysis reports, through the running site; then their rules.</summary>
public class LeaveBulkApprovalTests : IDisposable
{
    /// <summary>
    /// Prefixes of the ASP.NET control names on ordinary pages (P) and report pages (R); posted
    /// field names and event targets are the prefix plus the control id, such as P + "btnSave".
    /// </summary>
    const string P = "ctl00$BodyContentPH$", R = "ctl00$BodyContentPHRpt$";
    /// <summary>
    /// Used directly, outside the site, to read the applicant's remaining balance and to book
    /// encashment days against it.
    /// </summary>
    readonly LeaveApplicationEventData leave = new LeaveApplicationEventData();
    /// <summary>
    /// Auto ids of the rows the constructor inserts; applications, logins and filters all refer to
    /// them.
    /// </summary>
    readonly int company, approver, applicant, leaveType;
    /// <summary>
    /// The applicant's employee code, which pages and reports are checked to show and report forms
    /// are searched by.
    /// </summary>
    readonly string code;
    /// <summary>
    /// A two-day leave starting three days ahead; Filter widens it by a day on each side so these
    /// applications fall inside the listed range.
    /// </summary>
    readonly DateTime from = DateTime.Today.AddDays(3), to = DateTime.Today.AddDays(4);

    public LeaveBulkApprovalTests()
    {
        // Clear runs first so rows left by an earlier run that stopped before Dispose cannot show
        // up in this test's lists or counts.
        Clear();
        // Six hex characters of a new GUID keep the employee code and the names unique to this
        // instance.
        string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
        code = "G21e" + tag;
        company = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, @N, 1)", ("@N", "G21t company " + tag));
        approver = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id) values(@C, 'G21t', @L)", ("@C", "G21a" + tag), ("@L", company));
        applicant = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Employee_LastName, Level_Id, Reporting_To, Leave_Sanc_Authority) values(@C, 'G21t', 'Applicant', @L, @A, @A)",
            ("@C", code), ("@L", company), ("@A", approver));
        // Both logins use the hash of "admin" and group 1: g21t belongs to the approver (bound
        // through @E) and g21e to the applicant (bound through @A).
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g21t', @P, @E, 1), ('g21e', @P, @A, 1)",
            ("@P", Index.PasswordHash("admin")), ("@E", approver), ("@A", applicant));
        leaveType = Insert("insert into TA_Tbl_LeaveType(LeaveType) values(@N)", ("@N", "G21t earned " + tag));
        int policy = Insert("insert into TA_Tbl_LeavePolicy(PolicyName) values(@N)", ("@N", "G21t policy " + tag));
        // MaxDays_applicable 10 is the balance behind the later figures: cashing 2 days leaves
        // 8.00 and cashing 3 leaves 7.00. Encashment 1 is what lets the encashment page accept the
        // leave type.
        Db.Scalar("insert into TA_Tbl_LeavePolicyDetails(Policy_Id, LeaveType_Id, MaxDays_applicable, Encashment) values(@P, @T, 10, 1); " +
            "insert into TA_Tbl_EmpLeavePolicy(Employee_Auto_Id, Policy_Id) values(@E, @P)", ("@P", policy), ("@T", leaveType), ("@E", applicant));
    }

    public void Dispose() => Clear();

    /// <summary>
    /// Child rows are deleted through joins on the G21t employee before the employees themselves,
    /// because those joins find their rows through the employee name. Policy details go before
    /// policies, and the rights of the G21t group go before the group.
    /// </summary>
    static void Clear() =>
        Db.Scalar("delete a from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where e.Employee_Name='G21t'; " +
            "delete b from TA_Tbl_EmpLeaveBalance b join TA_Tbl_Employee e on e.Employee_Auto_Id=b.Employee_Auto_Id where e.Employee_Name='G21t'; " +
            "delete x from TA_Tbl_Encashment x join TA_Tbl_Employee e on e.Employee_Auto_Id=x.Employee_Auto_Id where e.Employee_Name='G21t'; " +
            "delete p from TA_Tbl_EmpLeavePolicy p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Name='G21t'; " +
            "delete d from TA_Tbl_LeavePolicyDetails d join TA_Tbl_LeavePolicy p on p.Policy_Id=d.Policy_Id where p.PolicyName like 'G21t%'; delete from TA_Tbl_LeavePolicy where PolicyName like 'G21t%'; " +
            "delete from TA_Tbl_LeaveType where LeaveType like 'G21t%'; delete from TA_Tbl_LeaveAnalysisNotes where Notes like 'G21t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'G21t%'; " +
            "delete from TA_Tbl_Employee where Employee_Name='G21t'; delete from TA_Tbl_Login where Login_Name in ('g21t','g21e'); " +
            "delete r from TA_Tbl_UserRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName='G21t group'; delete from TA_Tbl_UserGroup where GroupName='G21t group'");

    // The ordinary path (the pages take other branches for SuperAdmin and special rights): the login in a group of group 1's rights without either.
    static void OrdinaryGroup(string login) => Db.OrdinaryGroup("G21t group", login);

    /// <summary>
    /// Appends select last_insert_id() to the same batch, so the scalar returned is the auto id of
    /// the row just inserted.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// Formats as day, three-letter English month and four-digit year joined by hyphens. The
    /// invariant culture keeps the month name the same on any machine.
    /// </summary>
    static string D(DateTime date) => date.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>An application of the applicant, applied on the day given (today when none), for from–to.</summary>
    int Apply(DateTime start, DateTime end, DateTime? applied = null, string status = "Pending")
    {
        // No_Of_Days counts both ends: start equal to end gives 1 day, and end one day later gives
        // 2. The insert is a select with an aggregate, so it always yields one row and takes the
        // highest active YearSettings_Id.
        return Insert("insert into TA_Tbl_LeaveApplication(Employee_Auto_Id, LeaveType_Id, From_Date, To_Date, No_Of_Days, Application_Date, Leave_Status, Reason, YearSettings_Id) " +
            "select @E, @T, @F, @To, @N, @A, @S, 'G21t', max(YearSettings_Id) from TA_Tbl_YearSettings where Is_Active=1",
            ("@E", applicant), ("@T", leaveType), ("@F", start), ("@To", end), ("@N", (end - start).TotalDays + 1), ("@A", applied ?? DateTime.Today), ("@S", status));
    }

    /// <summary>
    /// Defaults to the approver's login. Pages in the tests are opened only after the org page has
    /// been fetched with the test company's level id.
    /// </summary>
    SiteClient LoggedIn(string user = "g21t")
    {
        var web = new SiteClient();
        web.Login(user, "admin");
        // Passes ses=0 and ctr=1 along with the company's level id.
        web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
        return web;
    }

    /// <summary>
    /// Reads the stored status rather than the page, so a post that shows a message but saves
    /// nothing still fails the assertion.
    /// </summary>
    string Status(int id) => Convert.ToString(Db.Scalar("select Leave_Status from TA_Tbl_LeaveApplication where LeaveApp_Id=@Id", ("@Id", id)));

    /// <summary>
    /// Status=All lists applications in every state; one test swaps it for Status=Pending.
    /// </summary>
    string Filter => "?LevelId=" + company + "&Status=All&From_Date=" + D(from.AddDays(-1)) + "&To_Date=" + D(to.AddDays(1));

    // The jobs, through the site.

    [Fact]
    public void BulkApproval_ListsTheApplicationsAndSanctionsTheOnesTicked()
    {
        // A pending application, which is the state the bulk page sanctions from.
        int id = Apply(from, to);
        // Moves g21t out of group 1 so the page runs its branch for logins without SuperAdmin or
        // special rights.
        OrdinaryGroup("g21t");
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_LeaveSanctionViewForBulkApproval.aspx" + Filter);
            Assert.Contains("G21t Applicant", web.Html);
            // Nothing ticked: the page asks for one.
            web.PostBack(fields: new Dictionary<string, string> { [P + "hdnSelectRow"] = "" }, eventTarget: P + "btnSave");
            // The page names the applicant before any post, and an empty selection draws the alert
            // instead of saving.
            Assert.Contains("alert('Please select any one leave application", web.Html);
            // hdnSelectRow carries the ticked application ids; several are joined by commas, as in
            // the borrowed-leave test.
            web.PostBack(fields: new Dictionary<string, string> { [P + "hdnSelectRow"] = id.ToString() }, eventTarget: P + "btnSave");
            // The login is the applicant's reporting and sanctioning authority: approved at once.
            Assert.Equal("Approved", Status(id));
        }
    }

    [Fact]
    public void BulkApproval_SaysNoMailFailedWhenTheMailWentOut()
    {
        int id = Apply(from, to);
        // Gives the applicant an email address so saving goes through the mail step before its
        // message is shown.
        Db.Scalar("update TA_Tbl_Employee set Email_Id='g21t.applicant@example.test' where Employee_Auto_Id=@E", ("@E", applicant));
        OrdinaryGroup("g21t");
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_LeaveSanctionViewForBulkApproval.aspx" + Filter);
            web.PostBack(fields: new Dictionary<string, string> { [P + "hdnSelectRow"] = id.ToString() }, eventTarget: P + "btnSave");
            // The saved message must appear, and the wording the page uses for a failed mail must
            // not.
            Assert.Contains("alert('Leave sanction saved.')", web.Html);
            Assert.DoesNotContain("the email was not sent", web.Html);
        }
    }

    [Fact]
    public void BulkApproval_GoesOnPastABorrowedLeaveItRefuses()
    {
        // Two applications for the same days; only the first is then marked as borrowed.
        int borrowed = Apply(from, to), plain = Apply(from, to);
        Db.Scalar("update TA_Tbl_LeaveApplication set Borrow_Leave=1 where LeaveApp_Id=@Id", ("@Id", borrowed));
        OrdinaryGroup("g21t");
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_LeaveSanctionViewForBulkApproval.aspx" + Filter);
            // The borrowed id is listed first, so the plain one is sanctioned only if the loop
            // carries on after the refusal.
            web.PostBack(fields: new Dictionary<string, string> { [P + "hdnSelectRow"] = borrowed + "," + plain }, eventTarget: P + "btnSave");
        }
        // The year's quota is not used up: the borrowed one is refused, the next one is still sanctioned.
        Assert.Equal("Pending", Status(borrowed));
        Assert.Equal("Approved", Status(plain));
    }

    [Fact]
    public void BulkApprovalOfTheOtherFlow_OpensAgainWithTheStatusKeptInTheSession()
    {
        // No OrdinaryGroup call in this flow's tests, so g21t keeps group 1's rights.
        Apply(from, to);
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_LeaveSanctionViewForBulkApproval_Angler.aspx" + Filter);
            // The second request has no query string, so the applicant can be listed only from the
            // filter the first request left in the session.
            web.Get("Transactions/TA_UI_Transactions_LeaveSanctionViewForBulkApproval_Angler.aspx");
            Assert.Contains("G21t Applicant", web.Html);
        }
    }

    [Fact]
    public void BulkApprovalOfTheOtherFlow_ListsTheApplicationsToSanction()
    {
        Apply(from, to);
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_LeaveSanctionViewForBulkApproval_Angler.aspx" + Filter);
            Assert.Contains("G21t Applicant", web.Html);
            // The listing carries the laSelect markup next to the applicant's name.
            Assert.Contains("laSelect", web.Html);
        }
    }

    [Fact]
    public void BulkApprovalOfTheOtherFlow_ApprovesTheTickedApplications()
    {
        int id = Apply(from, to);
        using (var web = LoggedIn())
        {
            // Filters on Pending and checks that the approve button is rendered before it is
            // posted.
            web.Get("Transactions/TA_UI_Transactions_LeaveSanctionViewForBulkApproval_Angler.aspx" + Filter.Replace("Status=All", "Status=Pending"));
            Assert.Contains(P + "btnApprove", web.Html);
            // Approve sends a pending application on (Forwarded), and approves a forwarded one.
            var fields = new Dictionary<string, string> { [P + "hdnSelectRow"] = id.ToString(), [P + "txtRemarks"] = "G21t fine" };
            // The same fields, remarks included, are posted twice; the stored status moves one
            // step each time.
            web.PostBack(fields: fields, eventTarget: P + "btnApprove");
            Assert.Equal("Forwarded", Status(id));
            web.PostBack(fields: fields, eventTarget: P + "btnApprove");
            Assert.Equal("Approved", Status(id));
        }
    }

    [Fact]
    public void Encashment_CashesDaysOfTheBalanceAndRefusesMoreThanLeft()
    {
        // Runs as g21e, the applicant's own login, moved into the ordinary group.
        OrdinaryGroup("g21e");
        using (var web = LoggedIn("g21e"))
        {
            web.Get("Transactions/TA_UI_Transaction_Encashment.aspx");
            Assert.Contains(code, web.Html);
            // The leave type goes both in the drop-down and in the hidden hdnLeaveTypeId field.
            // Asking for 11 days against a balance of 10 is refused.
            var fields = new Dictionary<string, string> { [P + "ddl_Leavetype"] = leaveType.ToString(), [P + "hdnLeaveTypeId"] = leaveType.ToString(), [P + "txt_Numberofdays"] = "11", [P + "txtReason"] = "G21t cash" };
            web.PostBack(fields: fields, eventTarget: P + "btn_Save");
            Assert.Contains("lesser than the remaining leaves", web.Html);
            // Reloads the page so the second post starts from fresh form state rather than from
            // the refused one.
            web.Get("Transactions/TA_UI_Transaction_Encashment.aspx");
            fields[P + "txt_Numberofdays"] = "2";
            web.PostBack(fields: fields, eventTarget: P + "btn_Save");
            Assert.Contains("Encashment saved successfully", web.Html);
        }
        // One encashment row of 2 days, and the balance falls from 10 to 8.00.
        Assert.Equal(2m, Convert.ToDecimal(Db.Scalar("select No_Of_Days from TA_Tbl_Encashment where Employee_Auto_Id=@E", ("@E", applicant))));
        Assert.Equal("8.00", Convert.ToString(leave.GetRemainingNumberOfLeave(applicant.ToString(), leaveType).Tables[0].Rows[0]["RemainingNoOfLeaves"]));
    }

    [Fact]
    public void EncashmentModify_ChangesTheDaysAndTheBalance()
    {
        // Sets up the state the encashment page would leave behind: a 2-day encashment row, with 2
        // days booked off the balance (10 down to 8).
        new EncashmentEventData().InsertEncashmentDetails(applicant, leaveType, 2, "G21t cash");
        leave.updateYearclosureEncashment(applicant.ToString(), 2, leaveType);
        int id = Convert.ToInt32(Db.Scalar("select Encashment_Id from TA_Tbl_Encashment where Employee_Auto_Id=@E", ("@E", applicant)));
        // The modify page takes all of its starting values from this query string, including the
        // old NoOfDays of 2.
        string link = "Transactions/TA_UI_Transaction_EncashmentModify.aspx?EmployeeId=" + applicant + "&LeaveTypeId=" + leaveType + "&LeaveTypeName=Earned&EmployeeCodeId=" + code +
            "&EmployeeName=G21t&NoOfDays=2&EncashmentId=" + id + "&Reason=G21t";
        using (var web = LoggedIn())
        {
            web.Get(link);
            // Spaces are stripped before searching, so the policy's 10 days match as a cell value
            // whatever the padding.
            Assert.Contains(">10<", web.Html.Replace(" ", ""));
            web.PostBack(fields: new Dictionary<string, string> { [P + "txt_Numberofdays"] = "3" }, eventTarget: P + "btn_Save");
            Assert.Contains("updated successfully", web.Html);
            // The same link opened again (it still says 2 days) and saved with the 3 days stored changes nothing.
            web.Get(link);
            Assert.Contains(">10<", web.Html.Replace(" ", ""));
            // The link still says 2 days while 3 are stored. The final checks show that this
            // second save took no further day: 3 days are stored and 7.00 remain, which is 10
            // minus 3.
            web.PostBack(fields: new Dictionary<string, string> { [P + "txt_Numberofdays"] = "3" }, eventTarget: P + "btn_Save");
            Assert.Contains("updated successfully", web.Html);
        }
        Assert.Equal(3m, Convert.ToDecimal(Db.Scalar("select No_Of_Days from TA_Tbl_Encashment where Encashment_Id=@Id", ("@Id", id))));
        Assert.Equal("7.00", Convert.ToString(leave.GetRemainingNumberOfLeave(applicant.ToString(), leaveType).Tables[0].Rows[0]["RemainingNoOfLeaves"]));
    }

    /// <summary>
    /// Report pages answer with a script that opens the viewer in a new window. This pulls the
    /// viewer URL out of that window.open call, undoes any escaping with Regex.Unescape, fetches it
    /// under Reports/ and returns its HTML.
    /// </summary>
    static string Viewer(SiteClient web)
    {
        string url = Regex.Match(web.Html, "window\\.open\\('(TA_UI_Report_ReportViewer\\.aspx\\?[^']*)'").Groups[1].Value;
        // When no viewer is opened, the failure message carries the page's first alert call to
        // show why.
        Assert.True(url != "", "no report opened: " + Regex.Match(web.Html, "alert\\([^)]*\\)").Value);
        web.Get("Reports/" + Regex.Unescape(url));
        return web.Html;
    }

    [Fact]
    public void LeaveApplicationReport_ShowsTheEmployeesLeaves()
    {
        DateTime day = DateTime.Today.AddDays(-5);
        // An approved 2-day leave taken five days ago and applied three days before it started, so
        // it lies inside the report's range from the day before it up to today.
        Apply(day, day.AddDays(1), day.AddDays(-3), "Approved");
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_LeaveApplication_Angler.aspx");
            web.PostBack(fields: new Dictionary<string, string> { [R + "txtEmployeeId"] = code, [R + "txtFromDate"] = D(day.AddDays(-1)), [R + "txtToDate"] = D(DateTime.Today) }, eventTarget: R + "btn_View");
            string html = Viewer(web);
            Assert.Contains(code, html);
            Assert.Contains("G21t earned", html);
        }
    }

    [Fact]
    public void LeaveAnalysisReport_ShowsTheLeavesByIntimationAndKeepsNotes()
    {
        DateTime day = DateTime.Today.AddDays(-5);
        // A one-day leave applied on the day it starts, so it counts as with intimation.
        Apply(day, day, day, "Approved");
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_LeaveAnalysis.aspx");
            web.PostBack(fields: new Dictionary<string, string> { [R + "txtEmployeeId"] = code, [R + "txtFromDate"] = D(day.AddDays(-1)), [R + "txtToDate"] = D(DateTime.Today) }, eventTarget: R + "btn_View");
            Assert.Contains(code, Viewer(web));
            web.Get("Reports/TA_UI_Report_LeaveAnalysis.aspx");
            // Saves a note with today as its entry date. Clear removes notes starting with G21t,
            // so this one is gone after the test.
            web.PostBack(fields: new Dictionary<string, string> { [R + "txtEntryDate"] = D(DateTime.Today), [R + "txtRemarks"] = "G21t note" }, eventTarget: R + "btnSave");
            web.Get("Reports/TA_UI_Report_LeaveAnalysis.aspx");
            Assert.Contains("G21t note", web.Html);
        }
    }

    // The rules.

    [Fact]
    public void Intimation_PlannedBeforeTheFirstDay_WithIntimationOnIt_WithoutAfterIt()
    {
        DateTime day = new DateTime(2026, 3, 10);
        // The first argument is the day applied and the second the leave's first day: a day
        // earlier gives Planned, the same day WI, and later WOI.
        Assert.Equal("Planned", GetReports.LeaveIntimation(day.AddDays(-1), day));
        Assert.Equal("WI", GetReports.LeaveIntimation(day, day));
        Assert.Equal("WOI", GetReports.LeaveIntimation(day.AddDays(2), day));
    }

    [Fact]
    public void LeaveAnalysis_CountsOnlyTheKindsChosenAndLeavesOutRejected()
    {
        DateTime day = new DateTime(2001, 3, 10);
        // A fixed day in a past year keeps these leaves clear of the current year's data and makes
        // the expected LeaveDate text fixed.
        Apply(day, day.AddDays(1), day.AddDays(-2), "Approved");   // planned, 2 days
        Apply(day.AddDays(5), day.AddDays(5), day.AddDays(6), "Approved");   // without intimation
        Apply(day.AddDays(8), day.AddDays(8), day.AddDays(8), "Rejected");
        var reports = new GetReports();
        // The four empty strings leave the other filters open. The three kind arguments name the
        // kinds counted, and passing all three counts every kind.
        var all = reports.SelectLeaveAnalysis("2001-03-01", "2001-03-31", code, "", "", "", "", "Planned", "WI", "WOI", 0).Tables[0];
        Assert.Single(all.Rows);
        // Two planned days and one day without intimation; the rejected day adds to no column.
        Assert.Equal(2.0, Convert.ToDouble(all.Rows[0]["Planned"]));
        Assert.Equal(1.0, Convert.ToDouble(all.Rows[0]["WOI"]));
        Assert.Equal(0.0, Convert.ToDouble(all.Rows[0]["WI"]));
        // Spells are joined by commas, a multi-day spell appears as first and last day joined by
        // To, and the leave type appears cut to its first nine characters.
        Assert.Equal("10/03/2001 To 11/03/2001 G21t earn,15/03/2001 G21t earn", Convert.ToString(all.Rows[0]["LeaveDate"]));
        // With only WI chosen the employee has no matching leave, so no row is returned at all
        // rather than a row of zeros.
        Assert.Empty(reports.SelectLeaveAnalysis("2001-03-01", "2001-03-31", code, "", "", "", "", "", "WI", "", 0).Tables[0].Rows);
    }

    [Fact]
    public void LeaveReport_FiltersByStatusAndUnplanned()
    {
        DateTime day = new DateTime(2001, 3, 10);
        Apply(day, day, day.AddDays(-2), "Approved");
        Apply(day.AddDays(3), day.AddDays(3), day.AddDays(3), "Pending");
        var reports = new GetReports();
        // count(status, unplanned) runs the report for the test employee over the whole month. The
        // status argument takes several values as one string with quote, comma, quote between
        // them.
        Func<string, int, int> count = (status, unplanned) => reports.SelectLeave_Angler("2001-03-01", "2001-03-31", code, 0, "", "", "All", status, 0, 0, "", "", "", 0, unplanned, 0, 0, "").Tables[0].Rows.Count;
        // Both leaves are counted with no status filter: the approved one applied two days ahead
        // and the pending one applied on its day.
        Assert.Equal(2, count("", 0));
        Assert.Equal(1, count("Approved','Rejected", 0));
        // The unplanned flag keeps only the pending leave applied on its own day; adding the
        // Approved filter then leaves nothing.
        Assert.Equal(1, count("", 1));
        Assert.Equal(0, count("Approved", 1));
        // Passing the leave type id in place of All still finds the pending leave.
        Assert.Equal(1, reports.SelectLeave_Angler("2001-03-01", "2001-03-31", code, 0, "", "", leaveType.ToString(), "Pending", 0, 0, "", "", "", 0, 0, 0, 0, "").Tables[0].Rows.Count);
    }

    [Fact]
    public void EncashmentBooking_TakesDaysOffTheBalanceAndGivesThemBackButNotBelowNothing()
    {
        Func<string> left = () => Convert.ToString(leave.GetRemainingNumberOfLeave(applicant.ToString(), leaveType).Tables[0].Rows[0]["RemainingNoOfLeaves"]);
        // A positive count books days off the balance (10 − 3 = 7) and a negative one gives them
        // back. After −1, 2 days stay booked (8 left). A further −5 would leave −3 booked, which
        // is held at 0, so all 10 are left.
        leave.updateYearclosureEncashment(applicant.ToString(), 3, leaveType);
        Assert.Equal("7.00", left());
        leave.updateYearclosureEncashment(applicant.ToString(), -1, leaveType);
        Assert.Equal("8.00", left());
        leave.updateYearclosureEncashment(applicant.ToString(), -5, leaveType);
        Assert.Equal("10.00", left());
    }

    [Fact]
    public void AnglerApplication_TellsPlannedFromUnplannedAndTheDaysAvailed()
    {
        DateTime day = new DateTime(2001, 3, 10);
        // An approved 2-day leave, applied the day before it began, in the same month as the new
        // application and five days before it.
        Apply(day.AddDays(-5), day.AddDays(-4), day.AddDays(-6), "Approved");
        // A pending one-day leave applied on its own first day.
        int id = Apply(day, day, day);
        var row = new LeaveApplicationEventData_Angler().GetLeaveApplicationByLeaveApplicationId(id).Rows[0];
        // An application made on the leave's own day comes back as UP-WI. LeaveAvailedMonth counts
        // the month's earlier 2 approved days, and LeaveFrom is text in year-month-day form.
        Assert.Equal("UP-WI", row["IntimationType"]);
        Assert.Equal(2.0, Convert.ToDouble(row["LeaveAvailedMonth"]));
        Assert.Equal("2001-03-10", row["LeaveFrom"]);
        // The year's summary equals the 2 approved days, not 3, so the pending day is not counted.
        Assert.Equal(2.0, new LeaveApplicationEventData_Angler().GetLeaveSummary(new DateTime(2001, 1, 1), new DateTime(2001, 12, 31), applicant));
    }
}
