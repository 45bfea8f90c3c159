/*
 * Exercises leave applications in two ways: through the running site with a SiteClient logged in
 * as a seeded employee, and by calling LeaveApplicationEventData, LeaveApplicationEventData_Angler
 * and EmployeeEventData directly. The constructor clears leftovers, then seeds a company with
 * approval set to 0, an employee in it with a login, a leave type, and a policy whose detail row
 * gives that type 12 applicable days and 3 at a time. It then links the employee to that policy.
 * Every seeded name starts with G19t, so Clear, which also runs in Dispose, finds the rows again
 * by name. Site tests post through Apply and read results from the returned HTML and the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>Leave applications through the running site (an employee with a policy applies; refused ones show their message), then the rules of the business methods.</summary>
public class LeaveApplicationTests : IDisposable
{
    /// <summary>
    /// One instance serves every direct-call test; the tests pass it the ids held in the fields
    /// below rather than relying on any state of its own.
    /// </summary>
    readonly LeaveApplicationEventData leave = new LeaveApplicationEventData();
    /// <summary>
    /// Filled in the constructor from the ids of the rows it inserts, so each test instance works
    /// on its own company, employee, type and policy.
    /// </summary>
    readonly int employee, leaveType, policy, company;
    // Today and tomorrow (today twice on the year's last day): the page refuses past dates.
    readonly DateTime from = DateTime.Today, to = DateTime.Today.Month == 12 && DateTime.Today.Day == 31 ? DateTime.Today : DateTime.Today.AddDays(1);

    public LeaveApplicationTests()
    {
        Clear();
        // Six hex digits from a fresh GUID keep names unique between runs; the quota test's
        // pattern [0-9a-f]{6} relies on this shape.
        string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
        // The employee of a company of its own, whose approval settings ask no approval; the test's login is the employee's.
        company = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, @N, 1)", ("@N", "G19t company " + tag));
        // Approval 0 for the seeded company is what lets the first site test expect the
        // application to come back Approved with its days booked.
        Db.Scalar("insert into TA_Tbl_ApprovalSettings(CompanyId, Approval) values(@C, 0)", ("@C", company));
        employee = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Employee_LastName, Level_Id) values(@C, 'G19t', @C, @L)", ("@C", "G19t" + tag), ("@L", company));
        // LoggedIn signs in with this login name and the password hashed here, so the two must
        // change together.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g19t', @P, @E, 1)", ("@P", Index.PasswordHash("admin")), ("@E", employee));
        leaveType = Insert("insert into TA_Tbl_LeaveType(LeaveType) values(@N)", ("@N", "G19t casual " + tag));
        policy = Insert("insert into TA_Tbl_LeavePolicy(PolicyName) values(@N)", ("@N", "G19t policy " + tag));
        // Both inserts go in one batch sharing @P; the detail row's MaxDays_avail of 3 is the
        // limit the four-day test exceeds and the policy-row test reads back.
        Db.Scalar("insert into TA_Tbl_LeavePolicyDetails(Policy_Id, LeaveType_Id, MaxDays_applicable, MaxDays_avail, MinDays_avail, Spells) values(@P, @T, 12, 3, 0, 2); " +
            "insert into TA_Tbl_EmpLeavePolicy(Employee_Auto_Id, Policy_Id) values(@E, @P)", ("@P", policy), ("@T", leaveType), ("@E", employee));
    }

    public void Dispose() => Clear();

    /// <summary>
    /// Rows that point at the employee, policy, org level or group are deleted first, each found
    /// through a join on its parent's name, because once the parent row is gone the join can no
    /// longer find them.
    /// </summary>
    static void Clear() =>
        Db.Scalar("delete a from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where e.Employee_Name='G19t'; " +
            "delete b from TA_Tbl_EmpLeaveBalance b join TA_Tbl_Employee e on e.Employee_Auto_Id=b.Employee_Auto_Id where e.Employee_Name='G19t'; " +
            "delete r from TA_Tbl_LeaveRestrictedHoliday r join TA_Tbl_Employee e on e.Employee_Auto_Id=r.Employee_Auto_Id where e.Employee_Name='G19t'; " +
            "delete p from TA_Tbl_EmpLeavePolicy p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Name='G19t'; " +
            "delete d from TA_Tbl_LeavePolicyDetails d join TA_Tbl_LeavePolicy p on p.Policy_Id=d.Policy_Id where p.PolicyName like 'G19t%'; " +
            "delete from TA_Tbl_LeavePolicy where PolicyName like 'G19t%'; delete from TA_Tbl_LeaveType where LeaveType like 'G19t%'; " +
            "delete s from TA_Tbl_ApprovalSettings s join TA_Tbl_OrgLevel l on l.Level_Id=s.CompanyId where l.Level_Name like 'G19t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'G19t%'; " +
            "delete from TA_Tbl_Employee where Employee_Name='G19t'; delete from TA_Tbl_Login where Login_Name='g19t'; " +
            "delete r from TA_Tbl_UserRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName='G19t group'; delete from TA_Tbl_UserGroup where GroupName='G19t group'");

    /// <summary>
    /// Appending select last_insert_id() to the same batch makes the scalar returned the id of the
    /// row just inserted; with more than one insert in the sql, only the last one's id would be
    /// returned.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// Formats as, for example, 01-Jun-1997; invariant culture keeps the month abbreviation English
    /// whatever the machine's culture.
    /// </summary>
    static string D(DateTime date) => date.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>Opens the add page and saves an application of the leave type (from today to tomorrow unless told) as the page's script would fill it (days applied, days remaining).</summary>
    string Apply(SiteClient web, double days, double remaining, string sessionFrom = "First half", string sessionTo = "Second half", DateTime? until = null)
    {
        // The page is fetched first so Field can read the rendered control names and the postback
        // carries this page's form state.
        web.Get("Transactions/TA_UI_Transactions_LeaveApplicationAdd.aspx");
        var fields = new Dictionary<string, string>();
        // The hidden day and balance fields take the caller's numbers as given, so tests can post
        // values that disagree with the dates and show what the server computes or checks for
        // itself.
        foreach (var (id, value) in new[] { ("hdnEmployeeId", employee.ToString()), ("ddl_Type", "Leave"), ("hdnTxtLeaveTypeId", leaveType.ToString()),
            ("txtFromDate", D(from)), ("txtToDate", D(until ?? to)), ("ddl_SessionFrom", sessionFrom), ("ddl_SessionTo", sessionTo),
            ("hdnNumberofDaysApplied", days.ToString(System.Globalization.CultureInfo.InvariantCulture)), ("hdnleaveRemaining", remaining.ToString(System.Globalization.CultureInfo.InvariantCulture)), ("txtReason", "G19t family visit") })
            fields[Field(web, id)] = value;
        // The application is sent by pressing btnAdd rather than by an event target.
        return web.PostBack(fields: fields, submitButton: Field(web, "btnAdd"));
    }

    /// <summary>
    /// Returns the client still open; each caller owns it and disposes it in its using block.
    /// </summary>
    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g19t", "admin");
        return web;
    }

    /// <summary>
    /// Only rows with Is_Deleted=0 count, so after a delete from the site the count drops to 0 even
    /// if the row itself remains.
    /// </summary>
    int Count() => Convert.ToInt32(Db.Scalar("select count(*) from TA_Tbl_LeaveApplication where Employee_Auto_Id=@E and Is_Deleted=0", ("@E", employee)));

    // The jobs, through the site.

    [Fact]
    public void AnEmployeeWithAPolicyAppliesForLeave()
    {
        using (var web = LoggedIn())
        {
            // Two days applied against a shown balance of 10.
            Apply(web, 2, 10);
            Assert.Contains("alert('Leave application saved", web.Html);
            Assert.Contains("location.replace('TA_UI_Transactions_LeaveApplication.aspx')", web.Html);
            web.Get("Transactions/TA_UI_Transactions_LeaveApplication.aspx");
            Assert.Contains("G19t family visit", web.Html);
            Assert.Contains("Leave / G19t casual", web.Html);
            // The list shows the range followed by the day count in parentheses.
            Assert.Contains(D(from) + " - " + D(to) + " (2)", web.Html);
        }
        Assert.Equal(1, Count());
        Assert.Equal("G19t family visit", Db.Scalar("select Reason from TA_Tbl_LeaveApplication where Employee_Auto_Id=@E", ("@E", employee)));
        // No approval flow is installed: the application is approved at once and its days are booked on the balance.
        Assert.Equal("Approved", Db.Scalar("select Leave_Status from TA_Tbl_LeaveApplication where Employee_Auto_Id=@E", ("@E", employee)));
        // Compared as the decimal 2, matching the value Db.Scalar returns for this column.
        Assert.Equal(2m, Db.Scalar("select NoOffLeaveAvailed from TA_Tbl_EmpLeaveBalance where Employee_Auto_Id=@E and LeaveType_Id=@T", ("@E", employee), ("@T", leaveType)));
    }

    [Fact]
    public void AnApplicationDeletedFromTheListLeavesItAndGivesTheDaysBack()
    {
        using (var web = LoggedIn())
        {
            Apply(web, 2, 10);
            web.Get("Transactions/TA_UI_Transactions_LeaveApplication.aspx");
            // The delete target is taken from the list's postback link, whether the quotes are
            // rendered as &#39; or plain; Skip(1) drops the whole-match group and the first
            // successful group gives the control name.
            string delete = Regex.Match(web.Html, "__doPostBack\\(&#39;([^&]*btn_delete)&#39;|__doPostBack\\('([^']*btn_delete)'").Groups.Cast<Group>().Skip(1).First(g => g.Success).Value;
            web.PostBack(eventTarget: delete);
            Assert.Contains("alert('Leave application deleted.')", web.Html);
            web.Get("Transactions/TA_UI_Transactions_LeaveApplication.aspx");
            Assert.DoesNotContain("G19t family visit", web.Html);
        }
        Assert.Equal(0, Count());
        // Deleting gives the two booked days back, leaving 0 availed.
        Assert.Equal(0m, Db.Scalar("select NoOffLeaveAvailed from TA_Tbl_EmpLeaveBalance where Employee_Auto_Id=@E and LeaveType_Id=@T", ("@E", employee), ("@T", leaveType)));
    }

    [Fact]
    public void TheQuotaWindowShowsWhatRemains()
    {
        using (var web = LoggedIn())
        {
            Apply(web, 2, 10);
            // The pop-up needs the id of the active year setting.
            int year = Convert.ToInt32(Db.Scalar("select YearSettings_Id from TA_Tbl_YearSettings where Is_Active=1"));
            web.Get("Transactions/PopUp/EmployeeLeaveQuota.aspx?EmpId=" + employee + "&ApplicationYearsetting=" + year + "&ToDate=" + D(to));
            // 12 days a year, 2 availed.
            Assert.Matches("G19t casual [0-9a-f]{6}</td><td>10</td>", web.Html);
            Assert.Contains("Balance leave details", web.Html);
            // The leave availed in the year, with its total.
            string code = Convert.ToString(Db.Scalar("select Employee_Code_Id from TA_Tbl_Employee where Employee_Auto_Id=@E", ("@E", employee)));
            web.Get("Transactions/PopUp/LeaveAvailedQuota.aspx?EmployeeId=" + code);
            Assert.Contains(D(from), web.Html);
            // The availed-days label total is 2, the days of the one application.
            Assert.Matches("lblNumeberofDaysinYear[^\"]*\">2</span>", web.Html);
        }
    }

    [Fact]
    public void AnIndividualUserIsToldTheLeaveTypesAndBalancesOfTheirOwnEmployeeOnly()
    {
        // A colleague under the same policy, which holds the dates; the login's group is one of individual users, who apply for themselves.
        int other = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id) values(@C, 'G19t', @L)", ("@C", "G19tO" + employee), ("@L", company));
        // The update dates every link to the policy, the seeded employee's included, from the day
        // before from to the day after to, so the policy covers the applied dates.
        Db.Scalar("insert into TA_Tbl_EmpLeavePolicy(Employee_Auto_Id, Policy_Id) values(@E, @P); update TA_Tbl_EmpLeavePolicy set From_Date=@F, To_Date=@T where Policy_Id=@P",
            ("@E", other), ("@P", policy), ("@F", from.AddDays(-1)), ("@T", to.AddDays(1)));
        Db.OrdinaryGroup("G19t group", "g19t");
        // The group's IndividualUsers flag is what restricts the login to its own employee in the
        // calls below.
        Db.Scalar("update TA_Tbl_UserGroup set IndividualUsers=1 where GroupName='G19t group'");
        int year = Convert.ToInt32(Db.Scalar("select YearSettings_Id from TA_Tbl_YearSettings where Is_Active=1"));
        string options = "Transactions/AjaxLeaveOptions.aspx?leaveSource=Leave&ApplicationYearsetting=" + year + "&LeaveFromDate=" + D(from) + "&LeaveToDate=" + D(to) + "&EmpId=";
        string compOff = "Transactions/AjaxLeaveCompOff.aspx?leaveSource=CompOff&ApplicationYearsetting=" + year + "&ToDate=" + D(to) + "&EmpId=";
        string remaining = "Transactions/AjaxRemainingNoOfLeaves.aspx?leaveTypeId=" + leaveType + "&ApplicationYear=" + year + "&LeaveFromDate=" + D(from) + "&LeaveToDate=" + D(to) + "&EmpId=";
        string quota = "Transactions/PopUp/EmployeeLeaveQuota.aspx?ApplicationYearsetting=" + year + "&ToDate=" + D(to) + "&EmpId=";
        using (var web = LoggedIn())
        {
            // Each page is asked twice, once for the login's own employee and once for the
            // colleague; only the own employee gets data.
            Assert.Contains("G19t casual", web.Fetch(options + employee));
            Assert.Contains("<CompOffDays>0</CompOffDays>", web.Fetch(compOff + employee));
            // Nothing is booked yet, so the full 12 days remain.
            Assert.Contains("<RemainingNoOfLeaves>12", web.Fetch(remaining + employee));
            Assert.Contains("G19t casual", web.Get(quota + employee));
            // The Ajax pages answer a foreign employee with the bare text Fail; the quota page
            // just leaves the leave type out.
            Assert.Equal("Fail", web.Fetch(options + other));
            Assert.Equal("Fail", web.Fetch(compOff + other));
            Assert.Equal("Fail", web.Fetch(remaining + other));
            Assert.DoesNotContain("G19t casual", web.Get(quota + other));
        }
    }

    [Fact]
    public void TheViewOpenedFromTheListShowsTheApplicationAndItsComments()
    {
        using (var web = LoggedIn())
        {
            Apply(web, 2, 10);
            // Only one application exists for the employee, so this select finds the one just
            // saved.
            int id = Convert.ToInt32(Db.Scalar("select LeaveApp_Id from TA_Tbl_LeaveApplication where Employee_Auto_Id=@E", ("@E", employee)));
            Db.Scalar("insert into TA_Tbl_LeaveConversation(LeaveApp_Id, Emp_Id, Comments, TimeStamp) values(@Id, @E, 'G19t enjoy', now())", ("@Id", id), ("@E", employee));
            web.Get("Transactions/TA_UI_Transactions_LeaveApplication.aspx");
            Assert.Contains("TA_UI_Transactions_LeaveApplicationView.aspx?LeaveApplication_Id=" + id, web.Html);
            // The view opens only from a page of the site (it reads the referrer).
            var http = (System.Net.Http.HttpClient)typeof(SiteClient).GetField("http", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(web);
            http.DefaultRequestHeaders.Referrer = new Uri(SiteClient.Base, "Transactions/TA_UI_Transactions_LeaveApplication.aspx");
            web.Get("Transactions/TA_UI_Transactions_LeaveApplicationView.aspx?LeaveApplication_Id=" + id);
            Assert.Contains("G19t family visit", web.Html);
            Assert.Contains(D(from), web.Html);
            Assert.Contains("G19t enjoy", web.Html);
            Assert.Contains("G19t casual", web.Html);
            // Deleting from the view gives the same confirmation as deleting from the list, and
            // Count then finds no live application.
            web.PostBack(submitButton: Field(web, "btn_Delete"));
            Assert.Contains("Leave application deleted.", web.Html);
        }
        Assert.Equal(0, Count());
        Db.Scalar("delete from TA_Tbl_LeaveConversation where Comments='G19t enjoy'");
    }

    [Fact]
    public void AnApplicationCancelledFromTheMultipleLeaveViewGivesTheDaysBackAndIsMailed()
    {
        // The employee and the authority (reporting and sanctioning) have mail ids: the cancellation goes to the authority.
        int boss = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Email_Id) values(@C, 'G19t', 'g19tboss@localhost')", ("@C", "G19tB" + employee));
        Db.Scalar("update TA_Tbl_Employee set Email_Id='g19t@localhost', Reporting_To=@B, Leave_Sanc_Authority=@B where Employee_Auto_Id=@E", ("@B", boss), ("@E", employee));
        // Two seconds before now, so a mail file written right at the start still counts as
        // written by this test.
        DateTime start = DateTime.Now.AddSeconds(-2);
        using (var web = LoggedIn())
        {
            Apply(web, 2, 10);
            int id = Convert.ToInt32(Db.Scalar("select LeaveApp_Id from TA_Tbl_LeaveApplication where Employee_Auto_Id=@E", ("@E", employee)));
            // The comment is stored under the authority's id, and the view is expected to show it.
            Db.Scalar("insert into TA_Tbl_LeaveConversation(LeaveApp_Id, Emp_Id, Comments, TimeStamp) values(@Id, @B, 'G19t approved, enjoy', now())", ("@Id", id), ("@B", boss));
            // The list links here only when the payroll page (185) is installed; the page itself opens from any page of the site (it reads the referrer).
            var http = (System.Net.Http.HttpClient)typeof(SiteClient).GetField("http", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(web);
            http.DefaultRequestHeaders.Referrer = new Uri(SiteClient.Base, "Transactions/TA_UI_Transactions_LeaveApplication.aspx");
            web.Get("Transactions/TA_UI_Transactions_MultipleLeaveApplicationView.aspx?LeaveApplication_Id=" + id);
            Assert.Contains("G19t family visit", web.Html);
            Assert.Contains("G19t casual", web.Html);
            Assert.Contains(D(from), web.Html);
            Assert.Contains("G19t approved, enjoy", web.Html);
            // A cancellation needs its reason.
            web.PostBack(submitButton: Field(web, "btn_Delete"));
            Assert.Contains("alert('Enter Reason')", web.Html);
            // The second press carries the reason, which the first lacked.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "txtReasonForCancel")] = "G19t plans changed" }, submitButton: Field(web, "btn_Delete"));
            Assert.Contains("alert('Leave Application Cancelled')", web.Html);
            web.Get("Transactions/TA_UI_Transactions_LeaveApplication.aspx");
            // Either order is accepted, since the list may show the status before or after the
            // reason.
            Assert.Matches("G19t family visit[\\s\\S]*Cancelled|Cancelled[\\s\\S]*G19t family visit", web.Html);
        }
        // Cancelling sets the status to Cancelled and gives the days back, leaving 0 availed.
        Assert.Equal("Cancelled", Db.Scalar("select Leave_Status from TA_Tbl_LeaveApplication where Employee_Auto_Id=@E", ("@E", employee)));
        Assert.Equal(0m, Db.Scalar("select NoOffLeaveAvailed from TA_Tbl_EmpLeaveBalance where Employee_Auto_Id=@E and LeaveType_Id=@T", ("@E", employee), ("@T", leaveType)));
        // Mail is read as files from .run/mail under the project folder: the first file written
        // since start that names the authority's address and the word Cancelled.
        string mail = System.IO.Directory.GetFiles(Project(".run/mail")).Where(f => System.IO.File.GetLastWriteTime(f) >= start).Select(System.IO.File.ReadAllText)
            .FirstOrDefault(m => m.Contains("g19tboss@localhost") && m.Contains("Cancelled"));
        Assert.NotNull(mail);
        Db.Scalar("delete from TA_Tbl_LeaveConversation where Comments='G19t approved, enjoy'");
    }

    /// <summary>
    /// Walks up from the test binary's folder to the first folder holding start.sh and joins the
    /// path to it; it throws DirectoryNotFoundException naming the path if none is found.
    /// </summary>
    static string Project(string path)
    {
        for (var dir = new System.IO.DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            if (System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "start.sh"))) return System.IO.Path.Combine(dir.FullName, path);
        throw new System.IO.DirectoryNotFoundException(path);
    }

    [Fact]
    public void TheSuperAdministratorsListShowsEveryonesApplications()
    {
        using (var web = LoggedIn())
            Apply(web, 2, 10);
        // Only a group named SuperAdmin opens the page; others go to the list.
        int group = Insert("insert into TA_Tbl_UserGroup(GroupName) values('SuperAdmin')");
        try
        {
            // Gives the new group every right on page 22 and moves the login into it; the next
            // LoggedIn then signs in as a member.
            Db.Scalar("insert into TA_Tbl_UserRights(UserGroup_Id, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv) values(@G, 22, 1, 1, 1, 1); update TA_Tbl_Login set UserGroup_Id=@G where Login_Name='g19t'", ("@G", group));
            using (var web = LoggedIn())
            {
                web.Get("Transactions/TA_UI_Transactions_LeaveApplicationAdmin.aspx");
                Assert.Contains("G19t family visit", web.Html);
                Assert.Contains(D(from) + "&nbsp; To &nbsp;" + D(to), web.Html);
            }
        }
        finally
        {
            // The login is deleted along with the group, which is why the last block below expects
            // to end up on the login page.
            Db.Scalar("delete from TA_Tbl_Login where Login_Name='g19t'; delete from TA_Tbl_UserRights where UserGroup_Id=@G; delete from TA_Tbl_UserGroup where UserGroup_Id=@G", ("@G", group));
        }
        using (var web = LoggedIn())
        {
            // The URL and the HTML are both searched, lowercased, so either a redirect to the
            // login page or a login form satisfies the check.
            Assert.Contains("login", web.Url.ToString().ToLower() + web.Html.ToLower());
        }
    }

    [Fact]
    public void MoreDaysThanTheBalanceIsRefused()
    {
        // 11 of the 12 days are booked after the page showed the balance: the page still holds the 12 it showed.
        leave.UpdateYearClosureByLeaveSanction(11, leaveType, employee, "A", 1, Convert.ToInt32(Db.Scalar("select YearSettings_Id from TA_Tbl_YearSettings where Is_Active=1")));
        using (var web = LoggedIn())
        {
            Apply(web, 2, 12);
            Assert.Contains("alert('The number of days applied is more than the remaining leave.')", web.Html);
        }
        Assert.Equal(0, Count());
    }

    [Fact]
    public void AnOverlappingApplicationIsRefused()
    {
        using (var web = LoggedIn())
        {
            Apply(web, 2, 10);
            // The same dates again; the first application stays the only live one.
            Apply(web, 2, 8);
            Assert.Contains("alert('Leave is already applied for these dates.')", web.Html);
        }
        Assert.Equal(1, Count());
    }

    [Fact]
    public void MoreDaysThanThePolicyAllowsAtATimeIsRefused()
    {
        // Four days, while the days field still holds the two counted for the first to date.
        using (var web = LoggedIn())
        {
            // From today through today plus three covers four days, over the policy's 3 at a time,
            // although 2 is posted as the day count.
            Apply(web, 2, 10, until: from.AddDays(3));
            Assert.Contains("alert('The number of days exceeds the maximum days that can be availed at a time.')", web.Html);
        }
        Assert.Equal(0, Count());
    }

    [Fact]
    public void TheDaysBookedAreCountedFromTheDatesAndSessions()
    {
        // From the second half of today to the end of tomorrow, while the days field still holds the two counted for the first session.
        using (var web = LoggedIn())
            Apply(web, 2, 10, sessionFrom: "Second half");
        // The server counts half of today plus all of tomorrow, 0.5 + 1 = 1.5, in place of the 2
        // posted, and both the balance and the application hold that figure.
        Assert.Equal(1.5m, Db.Scalar("select NoOffLeaveAvailed from TA_Tbl_EmpLeaveBalance where Employee_Auto_Id=@E and LeaveType_Id=@T", ("@E", employee), ("@T", leaveType)));
        Assert.Equal(1.5m, Convert.ToDecimal(Db.Scalar("select No_Of_Days from TA_Tbl_LeaveApplication where Employee_Auto_Id=@E and Is_Deleted=0", ("@E", employee))));
    }

    // The rules of the business methods.

    string Day(DateTime d) => d.ToShortDateString();

    [Fact]
    public void OverlapAndHalfDaysOfTheOtherHalfAreTold()
    {
        // A half-day, first half only, today.
        leave.InsertLeaveApplication(employee, Day(from), leaveType, "Leave", Day(from), Day(from), "First half", "First half", 0.5m, "", 0, "1", "1", "", 0, "");
        Assert.Equal(1, leave.CheckLeaveApplication(employee, Day(from), Day(from)));
        // The other half of the same day is free (0); the same half, or a range from today's first
        // half to tomorrow's second half, clashes (1). Dates three and two days back do not
        // overlap at all.
        Assert.Equal(0, leave.CheckHalfDayLeave(employee, Day(from), Day(from), "Second half", "Second half"));
        Assert.Equal(1, leave.CheckHalfDayLeave(employee, Day(from), Day(from), "First half", "First half"));
        Assert.Equal(1, leave.CheckHalfDayLeave(employee, Day(from), Day(to), "First half", "Second half"));
        Assert.Equal(0, leave.CheckLeaveApplication(employee, Day(from.AddDays(-3)), Day(from.AddDays(-2))));
    }

    [Fact]
    public void ANewApplicationIsPendingUnlessApprovedAndCountsAsASpell()
    {
        // The empty string, in the position where the restricted-holiday call passes Approved,
        // leaves the new application Pending.
        var row = leave.InsertLeaveApplication(employee, Day(from), leaveType, "Leave", Day(from), Day(to), "First half", "Second half", 2, "", 0, "1", "1", "", 0, "").Tables[0].Rows[0];
        Assert.Equal("Pending", row["LeaveApplicationStatus"]);
        Assert.Equal(1, Convert.ToInt32(leave.GetSpellCountByLeaveType(employee, leaveType).Tables[0].Rows[0]["SpellCount"]));
        Assert.StartsWith("G19t casual", Convert.ToString(leave.GetLeaveApplicationByLeaveApplicationId(Convert.ToInt32(row["LeaveApplicationId"])).Rows[0]["LeaveType"]));
        // A rejected application is no longer in force.
        Db.Scalar("update TA_Tbl_LeaveApplication set Leave_Status='Rejected' where LeaveApp_Id=@Id", ("@Id", row["LeaveApplicationId"]));
        Assert.Equal(0, leave.CheckLeaveApplication(employee, Day(from), Day(to)));
        Assert.Equal(0, Convert.ToInt32(leave.GetSpellCountByLeaveType(employee, leaveType).Tables[0].Rows[0]["SpellCount"]));
    }

    [Fact]
    public void ARestrictedHolidayIsNotedAsTaken()
    {
        // Type id 77 is used before and after the insert, so the check turns from 0 to 1 only
        // because of this application.
        Assert.Equal(0, leave.CheckLeaveApplicationRestrictedHolidays(employee, 77));
        leave.InsertLeaveApplication(employee, Day(from), 77, "Restricted Holiday", Day(from), Day(from), "First half", "Second half", 1, "", 0, "1", "1", "Approved", 0, "");
        Assert.Equal(1, leave.CheckLeaveApplicationRestrictedHolidays(employee, 77));
    }

    [Fact]
    public void ALineIsCancelledOnlyForItsOwnPeriodAndCommentsTellWhoMadeThem()
    {
        var angler = new LeaveApplicationEventData_Angler();
        int id = Convert.ToInt32(leave.InsertLeaveApplication(employee, Day(from), leaveType, "Leave", Day(from), Day(to), "First half", "Second half", 2, "", 0, "1", "1", "", 0, "").Tables[0].Rows[0]["LeaveApplicationId"]);
        Db.Scalar("insert into TA_Tbl_LeaveConversation(LeaveApp_Id, Emp_Id, Comments, TimeStamp) values(@Id, @E, 'G19t mine', now())", ("@Id", id), ("@E", employee));
        // The employee's own comment comes back with CommentsBy 0.
        Assert.Equal(0, Convert.ToInt32(angler.GetLeaveConversation(id).Tables[0].Rows[0]["CommentsBy"]));
        Db.Scalar("delete from TA_Tbl_LeaveConversation where Comments='G19t mine'");
        var app = angler.SelectLeaveApplication(id);
        Assert.Equal("Pending", app.Tables[1].Rows[0]["Status"]);
        Assert.Equal("P", app.Tables[0].Rows[0]["Intimationtype"]);
        // Another period: nothing is cancelled.
        Assert.Equal(1, Convert.ToInt32(angler.Delete_LeaveApplication(id, 1, from.AddDays(-5), from.AddDays(-4), "", "", "I").Tables[0].Rows[0]["LeaveCount"]));
        Assert.Equal(0, Convert.ToInt32(angler.Delete_LeaveApplication(id, 1, from, to, "First half", "Second half", "I").Tables[0].Rows[0]["LeaveCount"]));
        Assert.Equal("True", angler.SelectLeaveApplicationWithCancellation(id).Tables[0].Rows[0]["IsDeleted"]);
        Assert.Equal(0, leave.CheckLeaveApplication(employee, Day(from), Day(to)));
    }

    [Fact]
    public void ThePolicyRowIsThatOfTheEmployeesPolicyAndLeaveType()
    {
        // Exactly one detail row comes back for the employee's policy and this type, and a type id
        // no policy holds gives none.
        var rows = leave.GetLeavePolicyDetailsLeaveApplication(employee, leaveType, from, to).Tables[0].Rows;
        Assert.Single(rows);
        Assert.Equal(3.0, Convert.ToDouble(rows[0]["MaxDays_Avail"]));
        Assert.Empty(leave.GetLeavePolicyDetailsLeaveApplication(employee, leaveType + 100000, from, to).Tables[0].Rows);
    }

    [Fact]
    public void BookingAndRevokingMoveTheDaysAvailed()
    {
        short year = Convert.ToInt16(Db.Scalar("select YearSettings_Id from TA_Tbl_YearSettings where Is_Active=1"));
        // The expected balance of 0.5 is 2.5 + 1 − 3 from the A, AB and R calls; after RB with 5
        // the test expects 0, not 0.5 − 5.
        leave.UpdateYearClosureByLeaveSanction(2.5, leaveType, employee, "A", 1, year);
        leave.UpdateYearClosureByLeaveSanction(1, leaveType, employee, "AB", 1, year);
        leave.UpdateYearClosureByLeaveSanction(3, leaveType, employee, "R", 1, year);
        Assert.Equal(0.5m, Db.Scalar("select NoOffLeaveAvailed from TA_Tbl_EmpLeaveBalance where Employee_Auto_Id=@E and LeaveType_Id=@T", ("@E", employee), ("@T", leaveType)));
        leave.UpdateYearClosureByLeaveSanction(5, leaveType, employee, "RB", 1, year);
        Assert.Equal(0m, Db.Scalar("select NoOffLeaveAvailed from TA_Tbl_EmpLeaveBalance where Employee_Auto_Id=@E and LeaveType_Id=@T", ("@E", employee), ("@T", leaveType)));
    }

    [Fact]
    public void DatesInTwoYearsAskForSeparateApplications()
    {
        var ee = new EmployeeEventData();
        // Today and tomorrow fall in the active year, so its id is the one returned.
        var year = ee.GetYearSettingsId(Day(from), Day(to)).Tables[0];
        Assert.Equal(Convert.ToString(Db.Scalar("select YearSettings_Id from TA_Tbl_YearSettings where Is_Active=1")), Convert.ToString(year.Rows[0][0]));
        DateTime end = Convert.ToDateTime(Db.Scalar("select To_Date from TA_Tbl_YearSettings where Is_Active=1"));
        // The branch depends on whether a year setting starts after the active one ends: with
        // none, dates past the end find no year; with one, a range across the end returns the row
        // Apply Induvial records.
        if (Convert.ToInt32(Db.Scalar("select count(*) from TA_Tbl_YearSettings where @D between From_Date and To_Date", ("@D", end.AddDays(1)))) == 0)
            Assert.Empty(ee.GetYearSettingsId(Day(end.AddDays(1)), Day(end.AddDays(2))).Tables[0].Rows);
        else
            Assert.Equal("Apply Induvial records", ee.GetYearSettingsId(Day(end), Day(end.AddDays(1))).Tables[0].Rows[0][0]);
    }
}
