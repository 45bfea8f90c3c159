/*
 * Seeds a company with an approval setting, a boss employee of it who signs in as j03t, and a
 * leave type tied to the boss through a leave policy. The first test gives the boss a clerk with a
 * pending leave and reads the notifications endpoint. The second puts a permission on the start
 * date and checks that a leave over it is refused and nothing is stored. Clear runs before and
 * after each test and deletes child rows through joins before their parents, including any J03t
 * user group and its rights.
 */
using System;
using System.Collections.Generic;
using Xunit;
using static SiteClient;

/// <summary>A sanctioning user's notifications count the applications waiting for the user; a leave over a day with a permission is refused.</summary>
public class NotificationLeaveTests : IDisposable
{
    /// <summary>
    /// Ids set once by the constructor and shared by the tests.
    /// </summary>
    readonly int company, employee, leaveType;
    // Today and tomorrow (today twice on the year's last day): the leave page refuses past dates.
    readonly DateTime from = DateTime.Today, to = DateTime.Today.Month == 12 && DateTime.Today.Day == 31 ? DateTime.Today : DateTime.Today.AddDays(1);

    public NotificationLeaveTests()
    {
        Clear();
        // The company is a top-level org level (parent 0, type 1), and it gets an approval setting
        // of 0.
        company = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, 'J03t company', 1)");
        Db.Scalar("insert into TA_Tbl_ApprovalSettings(CompanyId, Approval) values(@C, 0)", ("@C", company));
        employee = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id) values('J03tBOSS', 'J03t Boss', @L)", ("@L", company));
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('j03t', @P, @E, 1)", ("@P", Index.PasswordHash("j03t")), ("@E", employee));
        leaveType = Insert("insert into TA_Tbl_LeaveType(LeaveType) values('J03t casual')");
        int policy = Insert("insert into TA_Tbl_LeavePolicy(PolicyName) values('J03t policy')");
        // The policy's row ties the leave type to the policy, and the policy is then assigned to
        // the boss.
        Db.Scalar("insert into TA_Tbl_LeavePolicyDetails(Policy_Id, LeaveType_Id, MaxDays_applicable, MaxDays_avail, MinDays_avail, Spells) values(@P, @T, 12, 3, 0, 2); " +
            "insert into TA_Tbl_EmpLeavePolicy(Employee_Auto_Id, Policy_Id) values(@E, @P)", ("@P", policy), ("@T", leaveType), ("@E", employee));
    }

    public void Dispose() => Clear();

    /// <summary>
    /// Leave applications, permissions and policy assignments are deleted through their employees
    /// before the employees. Policy details go before policies, settings before org levels, and
    /// rights before groups.
    /// </summary>
    static void Clear() =>
        Db.Scalar("delete a from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where e.Employee_Code_Id like 'J03t%'; " +
            "delete p from TA_Tbl_LeavePermission p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Code_Id like 'J03t%'; " +
            "delete p from TA_Tbl_EmpLeavePolicy p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Code_Id like 'J03t%'; " +
            "delete d from TA_Tbl_LeavePolicyDetails d join TA_Tbl_LeavePolicy p on p.Policy_Id=d.Policy_Id where p.PolicyName like 'J03t%'; " +
            "delete from TA_Tbl_LeavePolicy where PolicyName like 'J03t%'; delete from TA_Tbl_LeaveType where LeaveType like 'J03t%'; " +
            "delete s from TA_Tbl_ApprovalSettings s join TA_Tbl_OrgLevel l on l.Level_Id=s.CompanyId where l.Level_Name like 'J03t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'J03t%'; " +
            "delete from TA_Tbl_Employee where Employee_Code_Id like 'J03t%'; delete from TA_Tbl_Login where Login_Name='j03t'; " +
            "delete r from TA_Tbl_UserRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName like 'J03t%'; delete from TA_Tbl_UserGroup where GroupName like 'J03t%'");

    /// <summary>
    /// Appending "select last_insert_id()" returns the inserted row's auto id from the same call.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("j03t", "j03t");
        return web;
    }

    [Fact]
    public void APendingLeaveShowsInTheSanctioningUsersNotifications()
    {
        // A clerk of the boss's company who reports to the boss.
        int clerk = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Reporting_To) values('J03tCLERK', 'J03t Clerk', @L, @B)", ("@L", company), ("@B", employee));
        // One pending one-day leave of the clerk, with its start, end and application dates all
        // set to today.
        Db.Scalar("insert into TA_Tbl_LeaveApplication(Employee_Auto_Id, LeaveType_Id, From_Date, To_Date, No_Of_Days, Application_Date, Type_Of_Leave, Leave_Status) " +
            "values(@E, @T, @D, @D, 1, @D, 'Leave', 'Pending')", ("@E", clerk), ("@T", leaveType), ("@D", from));
        // The group name carries the tag so that Clear removes it and its rights.
        Db.OrdinaryGroup("J03t sanctioners", "j03t");
        using (var web = LoggedIn())
        {
            // The notification answer is read as plain text.
            string answer = web.Fetch("MasterFile/GetNotification.aspx?IsFrom=Notification");
            Assert.Contains("Leave Application", answer);
            Assert.Contains("Transactions/TA_UI_Transactions_LeaveSanctionView.aspx?LevelId=", answer);
            Assert.Contains("Pending : 1</a>", answer);
            // After trimming, the answer must end with "~1", the single pending application.
            Assert.EndsWith("~1", answer.Trim());
        }
    }

    [Fact]
    public void ALeaveOverADayWithAPermissionIsRefused()
    {
        // A one-hour permission of the boss from 10:00 to 11:00 on the leave's start date.
        Db.Scalar("insert into TA_Tbl_LeavePermission(Employee_Auto_Id, Permission_Date, Permission_AppliedDate, Permission_FromTime, Permission_ToTime, Permission_Hours) " +
            "values(@E, @D, now(), @D + interval 10 hour, @D + interval 11 hour, '01:00')", ("@E", employee), ("@D", from));
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_LeaveApplicationAdd.aspx");
            var fields = new Dictionary<string, string>();
            // Field turns each id into the control's full name. The days applied are 1 when both
            // dates are today (on the year's last day) and 2 otherwise.
            foreach (var (id, value) in new[] { ("hdnEmployeeId", employee.ToString()), ("ddl_Type", "Leave"), ("hdnTxtLeaveTypeId", leaveType.ToString()),
                ("txtFromDate", D(from)), ("txtToDate", D(to)), ("ddl_SessionFrom", "First half"), ("ddl_SessionTo", "Second half"),
                ("hdnNumberofDaysApplied", to == from ? "1" : "2"), ("hdnleaveRemaining", "10"), ("txtReason", "J03t trip") })
                fields[Field(web, id)] = value;
            web.PostBack(fields: fields, submitButton: Field(web, "btnAdd"));
            // The page must refuse the leave with the permission message.
            Assert.Contains("alert('A permission is applied for these dates.')", web.Html);
        }
        // No leave application was stored for the boss.
        Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_LeaveApplication where Employee_Auto_Id=@E", ("@E", employee))));
    }

    /// <summary>
    /// Formats dates as dd-MMM-yyyy with the invariant culture, so the month abbreviation does not
    /// depend on the machine's culture.
    /// </summary>
    static string D(DateTime date) => date.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
}
