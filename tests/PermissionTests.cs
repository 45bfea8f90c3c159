/*
 * Tests permission applications through the site and the PermissionEventData rules against the
 * database. The constructor clears the G22t rows and builds an employee in a company of its own
 * with approval turned off. The employee has a boss as reporting and sanctioning authority, a g22t
 * login and a leave policy limiting permissions per month and per application. Site tests sign in
 * with LoggedIn, post the add form with Apply, and check alerts, pages and the rows counted by
 * Live and LastId. The rule tests call the business methods directly with the same employee and
 * day.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>Permission applications through the running site (apply, list, view, modify, delete, the hours answers), then the rules of the business methods.</summary>
public class PermissionTests : IDisposable
{
    /// <summary>
    /// The business object the rule tests call directly.
    /// </summary>
    readonly PermissionEventData permission = new PermissionEventData();
    /// <summary>
    /// Auto ids of the rows the constructor inserts; the policy id links the employee to its
    /// limits.
    /// </summary>
    readonly int employee, company, policy;
    // A day ahead in the active year (the pages refuse past times); on the year's last day, late today.
    readonly DateTime day = DateTime.Today.Month == 12 && DateTime.Today.Day == 31 ? DateTime.Today : DateTime.Today.AddDays(1);
    readonly int fromHour = DateTime.Today.Month == 12 && DateTime.Today.Day == 31 ? 22 : 10;

    public PermissionTests()
    {
        // Clearing first removes rows left when an earlier run stopped before Dispose.
        Clear();
        // Six hex digits that keep this run's company, codes and policy name apart from leftovers.
        string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
        // An employee of a company of its own (no approval asked), with a reporting and a sanctioning authority and a policy of 4 hours a month, 2 permissions, 2 hours each.
        company = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, @N, 1)", ("@N", "G22t company " + tag));
        Db.Scalar("insert into TA_Tbl_ApprovalSettings(CompanyId, Approval) values(@C, 0)", ("@C", company));
        int boss = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id) values(@C, 'G22t', @L)", ("@C", "G22b" + tag), ("@L", company));
        // Reporting_To and Leave_Sanc_Authority both point to the boss; the last name is set to
        // the employee code.
        employee = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Employee_LastName, Level_Id, Reporting_To, Leave_Sanc_Authority) values(@C, 'G22t', @C, @L, @B, @B)",
            ("@C", "G22t" + tag), ("@L", company), ("@B", boss));
        // The login is bound to the employee, so permissions applied through the site belong to
        // it.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g22t', @P, @E, 1)", ("@P", Index.PasswordHash("admin")), ("@E", employee));
        policy = Insert("insert into TA_Tbl_LeavePolicy(PolicyName, Permission_MaxHrs_Month, Permission_MaxInstances_Month, Permission_MaxHrs_Instance) values(@N, '04:00', 2, '02:00')", ("@N", "G22t policy " + tag));
        Db.Scalar("insert into TA_Tbl_EmpLeavePolicy(Employee_Auto_Id, Policy_Id) values(@E, @P)", ("@E", employee), ("@P", policy));
    }

    public void Dispose() => Clear();

    /// <summary>
    /// Child rows go first: permissions, leave applications and policy links are found by joining
    /// on the G22t employee name before the employees are deleted. Approval settings go before
    /// their org level, and user rights before their group.
    /// </summary>
    static void Clear() =>
        Db.Scalar("delete p from TA_Tbl_LeavePermission p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Name='G22t'; " +
            "delete a from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where e.Employee_Name='G22t'; " +
            "delete p from TA_Tbl_EmpLeavePolicy p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Name='G22t'; " +
            "delete from TA_Tbl_LeavePolicy where PolicyName like 'G22t%'; " +
            "delete s from TA_Tbl_ApprovalSettings s join TA_Tbl_OrgLevel l on l.Level_Id=s.CompanyId where l.Level_Name like 'G22t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'G22t%'; " +
            "delete from TA_Tbl_Employee where Employee_Name='G22t'; delete from TA_Tbl_Login where Login_Name='g22t'; " +
            "delete r from TA_Tbl_UserRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName='G22t group'; delete from TA_Tbl_UserGroup where GroupName='G22t group'");

    /// <summary>
    /// Appends last_insert_id to the same batch, so the result is the auto id of the row just
    /// inserted.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// Invariant culture keeps the month as its English three-letter abbreviation whatever the
    /// machine's culture.
    /// </summary>
    static string D(DateTime date) => date.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// T(10, 30) gives the test day followed by " 10:30"; hour and minute are padded to two digits.
    /// </summary>
    string T(int hour, int minute = 0) => D(day) + " " + hour.ToString("00") + ":" + minute.ToString("00");

    // A link button's postback target (it renders no name).
    static string Target(SiteClient web, string id) => Regex.Match(web.Html, "(?:&#39;|&quot;)([^&'\"]*\\$" + id + ")(?:&#39;|&quot;)").Groups[1].Value;

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g22t", "admin");
        // The view and modify pages open only from a page of the site (they read the referrer).
        var http = (System.Net.Http.HttpClient)typeof(SiteClient).GetField("http", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(web);
        http.DefaultRequestHeaders.Referrer = new Uri(SiteClient.Base, "Transactions/TA_UI_Transactions_LeavePermission.aspx");
        return web;
    }

    /// <summary>Saves a permission on the add page as its script fills it (hours applied, hours remaining).</summary>
    string Apply(SiteClient web, int fromH, int fromM, int toH, int toM, string reason = "G22t bank visit")
    {
        web.Get("Transactions/TA_UI_Transactions_LeavePermissionAdd.aspx");
        // This checks that the add form itself was served, and not a redirect, before its field
        // names are read.
        Assert.Contains("onchange=\"GetEmployeeName(this);\"", web.Html);
        // Two times on the same arbitrary day give the applied hours, as the page's script would;
        // 10:00 to 11:30 gives 01:30.
        var hours = new DateTime(1, 1, 1, toH, toM, 0) - new DateTime(1, 1, 1, fromH, fromM, 0);
        var fields = new Dictionary<string, string>();
        // The remaining hours are always posted as 04:00, the policy's monthly hours, as they
        // stand before any permission.
        foreach (var (id, value) in new[] { ("hdnEmployeeId", employee.ToString()), ("TxtPermissionDate", D(day)), ("txt_StartTime", T(fromH, fromM)), ("txt_EndTime", T(toH, toM)),
            ("hdnNoOfHours", hours.ToString("hh\\:mm")), ("hdnRemainNoOfHours", "04:00"), ("txtReason", reason) })
            fields[Field(web, id)] = value;
        // Returns the page that answers the add button's postback.
        return web.PostBack(fields: fields, eventTarget: Target(web, "btn_add"));
    }

    /// <summary>
    /// Only rows not marked deleted count, so a cancelled or deleted permission drops out.
    /// </summary>
    int Live() => Convert.ToInt32(Db.Scalar("select count(*) from TA_Tbl_LeavePermission where Employee_Auto_Id=@E and Is_Deleted=0", ("@E", employee)));

    /// <summary>
    /// The newest permission id of the employee, used to open the view and modify pages.
    /// </summary>
    int LastId() => Convert.ToInt32(Db.Scalar("select max(Permission_Id) from TA_Tbl_LeavePermission where Employee_Auto_Id=@E", ("@E", employee)));

    // The jobs, through the site.

    [Fact]
    public void AnEmployeeAppliesAndTheListShowsIt()
    {
        using (var web = LoggedIn())
        {
            // One and a half hours, within the two hours one permission may take.
            Apply(web, fromHour, 0, fromHour + 1, 30);
            Assert.Contains("alert('Permission application saved');", web.Html);
            web.Get("Transactions/TA_UI_Transactions_LeavePermission.aspx");
            Assert.Contains("G22t bank visit", web.Html);
            // The list shows the start with its date, then "To" and the end time, with &nbsp;
            // turned into spaces first.
            Assert.Contains(T(fromHour) + " To " + (fromHour + 1) + ":30", web.Html.Replace("&nbsp;", " "));
        }
        Assert.Equal(1, Live());
        // No permission sanction is installed: the permission is approved at once.
        Assert.Equal("Approved", Db.Scalar("select Permission_Status from TA_Tbl_LeavePermission where Employee_Auto_Id=@E", ("@E", employee)));
        // The hours are stored as an hh:mm string.
        Assert.Equal("01:30", Db.Scalar("select Permission_Hours from TA_Tbl_LeavePermission where Employee_Auto_Id=@E", ("@E", employee)));
    }

    [Fact]
    public void AnOverlappingPermissionIsRefused()
    {
        using (var web = LoggedIn())
        {
            Apply(web, fromHour, 0, fromHour + 1, 0);
            // Starts half an hour into the first permission, so the two times overlap.
            Apply(web, fromHour, 30, fromHour + 1, 30, "G22t again");
            Assert.Contains("alert('Permission is already applied for this time');", web.Html);
        }
        Assert.Equal(1, Live());
    }

    [Fact]
    public void MoreHoursThanOnePermissionMayTakeAreRefused()
    {
        using (var web = LoggedIn())
        {
            // Three hours is over the policy's two hours for one permission, so nothing is saved.
            Apply(web, fromHour, 0, fromHour + 3, 0);
            Assert.Contains("alert('The maximum hours of one permission are 02:00');", web.Html);
        }
        Assert.Equal(0, Live());
    }

    [Fact]
    public void TheViewShowsThePermissionAndCancelsIt()
    {
        using (var web = LoggedIn())
        {
            Apply(web, fromHour, 0, fromHour + 1, 0);
            web.Get("Transactions/TA_UI_Transactions_LeavePermission.aspx");
            // The list is opened first, as a user would, before the view page of the newest
            // permission.
            web.Get("Transactions/TA_UI_Transactions_LeavePermissionView.aspx?Permission_Id=" + LastId());
            Assert.Contains("G22t bank visit", web.Html);
            Assert.Contains(">Approved<", web.Html);
            Assert.Contains(">01:00<", web.Html);
            // On the view page the delete control is a submit button, so it is posted by name.
            web.PostBack(submitButton: Field(web, "btn_Delete"));
            Assert.Contains("alert('Permission application cancelled", web.Html);
        }
        Assert.Equal(0, Live());
    }

    [Fact]
    public void AnIndividualUserOpensTheirOwnPermissionsOnly()
    {
        using (var web = LoggedIn())
            Apply(web, fromHour, 0, fromHour + 1, 0);
        int own = LastId();
        // A colleague's permission; the login's group becomes one of individual users, whose list holds their own permissions.
        int colleague = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id) values(@C, 'G22t', @L)", ("@C", "G22c" + employee), ("@L", company));
        int other = Insert("insert into TA_Tbl_LeavePermission(Employee_Auto_Id, Permission_Date, Permission_AppliedDate, Permission_FromTime, Permission_ToTime, Permission_Hours, Permission_Reason, Permission_Status) " +
            "select @O, Permission_Date, Permission_AppliedDate, Permission_FromTime, Permission_ToTime, Permission_Hours, 'G22t colleague errand', 'Pending' from TA_Tbl_LeavePermission where Permission_Id=@Id", ("@O", colleague), ("@Id", own));
        // Db.OrdinaryGroup is called with the group name and the g22t login before IndividualUsers
        // is set on that group.
        Db.OrdinaryGroup("G22t group", "g22t");
        Db.Scalar("update TA_Tbl_UserGroup set IndividualUsers=1 where GroupName='G22t group'");
        // A new session signs in after the group change.
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_LeavePermission.aspx");
            Assert.DoesNotContain("G22t colleague errand", web.Html);
            web.Get("Transactions/TA_UI_Transactions_LeavePermissionView.aspx?Permission_Id=" + own);
            Assert.Contains("G22t bank visit", web.Html);
            foreach (var page in new[] { "View", "Modify" })
            {
                web.Get("Transactions/TA_UI_Transactions_LeavePermission" + page + ".aspx?Permission_Id=" + other);
                Assert.DoesNotContain("G22t colleague errand", web.Html);
                // Both pages send the user to the transaction landing page and show nothing of the
                // colleague's permission.
                Assert.EndsWith("TransactionLandingPage.aspx", web.Url.AbsolutePath);
            }
        }
    }

    [Fact]
    public void AnApprovedPermissionCannotBeModifiedButAPendingOneCan()
    {
        using (var web = LoggedIn())
        {
            Apply(web, fromHour, 0, fromHour + 1, 0);
            int id = LastId();
            web.Get("Transactions/TA_UI_Transactions_LeavePermission.aspx");
            web.Get("Transactions/TA_UI_Transactions_LeavePermissionModify.aspx?Permission_Id=" + id);
            // The permission was approved when saved, so the modify page refuses the change.
            web.PostBack(eventTarget: Target(web, "btn_Modify"));
            Assert.Contains("alert('Cannot modify this permission');", web.Html);

            // As if a sanction were pending: the change is saved and shows in the list.
            Db.Scalar("update TA_Tbl_LeavePermission set Permission_Status='Pending' where Permission_Id=@Id", ("@Id", id));
            web.Get("Transactions/TA_UI_Transactions_LeavePermission.aspx");
            web.Get("Transactions/TA_UI_Transactions_LeavePermissionModify.aspx?Permission_Id=" + id);
            Assert.Contains("G22t bank visit", web.Html);
            // The end moves to a quarter to the next hour, so the stored hours become 01:45.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "txt_EndTime")] = T(fromHour + 1, 45), [Field(web, "txtReason")] = "G22t doctor" },
                eventTarget: Target(web, "btn_Modify"));
            Assert.Contains("alert('Permission application saved');", web.Html);
            web.Get("Transactions/TA_UI_Transactions_LeavePermission.aspx");
            Assert.Contains("G22t doctor", web.Html);
        }
        Assert.Equal("01:45", Db.Scalar("select Permission_Hours from TA_Tbl_LeavePermission where Employee_Auto_Id=@E", ("@E", employee)));
    }

    [Fact]
    public void APendingPermissionIsDeletedFromTheModifyPage()
    {
        using (var web = LoggedIn())
        {
            Apply(web, fromHour, 0, fromHour + 1, 0);
            int id = LastId();
            Db.Scalar("update TA_Tbl_LeavePermission set Permission_Status='Pending' where Permission_Id=@Id", ("@Id", id));
            web.Get("Transactions/TA_UI_Transactions_LeavePermission.aspx");
            web.Get("Transactions/TA_UI_Transactions_LeavePermissionModify.aspx?Permission_Id=" + id);
            // On the modify page delete is a link button, so it is posted through its event
            // target.
            web.PostBack(eventTarget: Target(web, "btn_Delete"));
            Assert.Contains("alert('Permission application deleted');", web.Html);
        }
        Assert.Equal(0, Live());
    }

    [Fact]
    public void TheHoursAnswersCountThePermissionAndWhatIsLeft()
    {
        using (var web = LoggedIn())
        {
            // The first value is the hours left this month and the second the policy's monthly
            // hours; with nothing applied both are 04:00.
            Assert.Equal("04:00,04:00", web.Fetch("Transactions/NumberofRemainingHoursCount.aspx?EmpId=" + employee + "&permissionDate=" + D(day)).Trim());
            Apply(web, fromHour, 0, fromHour + 1, 30);
            // After a 1:30 permission, 04:00 minus 1:30 leaves 02:30.
            Assert.Equal("02:30,04:00", web.Fetch("Transactions/NumberofRemainingHoursCount.aspx?EmpId=" + employee + "&permissionDate=" + D(day)).Trim());
            Assert.Equal("InvalidPermissionDate", web.Fetch("Transactions/NumberofHoursCount.aspx?EmpID=" + employee + "&PermissionDate=x&FromTime=&EndTime=").Trim());
            // No shift is allocated to the employee on the day.
            Assert.Equal("ShiftNotAllocated", web.Fetch("Transactions/NumberofHoursCount.aspx?EmpID=" + employee + "&PermissionDate=" + D(day) +
                "&FromTime=" + Uri.EscapeDataString(T(fromHour)) + "&EndTime=" + Uri.EscapeDataString(T(fromHour + 1))).Trim());
        }
    }

    // The rules under the jobs.

    [Fact]
    public void HoursTakenCountOnlyLivePermissionsOfTheMonth()
    {
        // With an empty status argument the row is saved as Pending.
        var ds = permission.InsertPermissionHours(employee, day.ToShortDateString(), 1, day.AddHours(10).ToString(), day.AddHours(11).AddMinutes(15).ToString(), "G22t", "", "", "", "", "1:15:00");
        Assert.Equal("Pending", ds.Tables[0].Rows[0]["Status"]);
        // A rejected permission on the same day and an approved one a month earlier are both left
        // out of the count below.
        permission.InsertPermissionHours(employee, day.ToShortDateString(), 1, day.AddHours(14).ToString(), day.AddHours(14).AddMinutes(30).ToString(), "G22t", "", "", "Rejected", "", "00:30");
        permission.InsertPermissionHours(employee, day.AddMonths(-1).ToShortDateString(), 1, day.AddMonths(-1).AddHours(9).ToString(), day.AddMonths(-1).AddHours(10).ToString(), "G22t", "", "", "Approved", "", "01:00");
        var taken = permission.GetHoursAlreadyTaken(employee, day).Tables[0].Rows[0];
        // Only the pending 1:15 permission of the month counts: one instance, 01:15.
        Assert.Equal(1, taken["InstancesTaken"]);
        Assert.Equal("01:15", taken["HoursTakenInMinutes"]);
        permission.Delete_PermissionApplication(Convert.ToInt32(ds.Tables[0].Rows[0]["Permission_Id"]), employee);
        // After the pending permission is deleted, nothing of the month is left.
        Assert.Equal("00:00", permission.GetHoursAlreadyTaken(employee, day).Tables[0].Rows[0]["HoursTakenInMinutes"]);
    }

    [Fact]
    public void OverlapIsCountedOnlyForTimesThatMeet()
    {
        permission.InsertPermissionHours(employee, day.ToShortDateString(), 1, day.AddHours(10).ToString(), day.AddHours(11).ToString(), "G22t", "", "", "Approved", "", "01:00");
        // Half past ten to twelve overlaps the stored 10:00–11:00 permission.
        Assert.Equal(1, permission.CheckPermissionHours(employee, day.ToShortDateString(), day.AddHours(10.5).ToString(), day.AddHours(12).ToString()));
        // A permission that starts exactly when the stored one ends does not count as overlapping.
        Assert.Equal(0, permission.CheckPermissionHours(employee, day.ToShortDateString(), day.AddHours(11).ToString(), day.AddHours(12).ToString()));
        // The same hours on the day before do not meet the stored permission.
        Assert.Equal(0, permission.CheckPermissionHours(employee, day.AddDays(-1).ToShortDateString(), day.AddDays(-1).AddHours(10).ToString(), day.AddDays(-1).AddHours(11).ToString()));
    }

    [Fact]
    public void LeaveOnTheDayIsFoundByHowItMeetsThePermission()
    {
        // An approved half-day leave of the second half on the permission day.
        Db.Scalar("insert into TA_Tbl_LeaveApplication(Employee_Auto_Id, LeaveType_Id, From_Date, To_Date, No_Of_Days, Session_From, Session_To, Leave_Status) values(@E, 0, @D, @D, 0.5, 'Second half', 'Second half', 'Approved')",
            ("@E", employee), ("@D", day));
        string d = day.ToShortDateString();
        // A second-half leave begins and ends on the day but does not take the whole day.
        Assert.Single(permission.CheckPermissionBeforeAfterWithLeave(d, d, "PermissionBeforeLeave", employee, d).Tables[0].Rows);
        Assert.Single(permission.CheckPermissionBeforeAfterWithLeave(d, d, "PermissionAfterLeave", employee, d).Tables[0].Rows);
        // A second-half leave does not cover the day, so no permission lies on leave.
        Assert.Empty(permission.CheckPermissionBeforeAfterWithLeave(d, d, "PermissionOnLeave", employee, d).Tables[0].Rows);
        Db.Scalar("update TA_Tbl_LeaveApplication set Session_From='First half' where Employee_Auto_Id=@E", ("@E", employee));
        // From the first half to the second half covers the whole day, so the leave is now found.
        Assert.Single(permission.CheckPermissionBeforeAfterWithLeave(d, d, "PermissionOnLeave", employee, d).Tables[0].Rows);
        Db.Scalar("update TA_Tbl_LeaveApplication set Leave_Status='Rejected' where Employee_Auto_Id=@E", ("@E", employee));
        // A rejected leave is no longer found.
        Assert.Empty(permission.CheckPermissionBeforeAfterWithLeave(d, d, "PermissionOnLeave", employee, d).Tables[0].Rows);
    }
}
