/*
 * Builds fresh fixtures for each test: a unit G18t Co, an employee who joined on the first day of
 * the highest active year setting, a leave type, and a policy granting 12 days with borrowing
 * allowed. The first group of tests logs in as g18t and drives the group policy page, its picker
 * popup and the leave answer pages. The second group calls LeaveApplicationEventData and
 * GroupPolicyAllocationEventData directly. All dates are taken relative to the year's From_Date,
 * read through From. The employee gets the policy only when a test calls GivePolicy, so answers
 * can be checked both before and after.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>The group leave policy page and its employee picker, and the leave answers of the leave application page, through the running site, then their rules.</summary>
public class GroupLeavePolicyTests
{
    /// <summary>
    /// These are the auto ids of the rows the constructor inserts, kept so tests can pass them to
    /// pages and queries.
    /// </summary>
    readonly int unit, employee, type, policy, year;

    public GroupLeavePolicyTests()
    {
        // Removes rows left by earlier runs, children first: group and employee policy links, then
        // policy details, then policies, leave types, employees and units, so no row still points
        // at a deleted parent.
        Db.Scalar("delete g from TA_Tbl_GroupPolicyEmployee g join TA_Tbl_Employee e on e.Employee_Auto_Id=g.Employee_Auto_Id where e.Employee_Name like 'G18t%'; " +
            "delete p from TA_Tbl_EmpLeavePolicy p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Name like 'G18t%'; " +
            "delete d from TA_Tbl_LeavePolicyDetails d join TA_Tbl_LeavePolicy p on p.Policy_Id=d.Policy_Id where p.PolicyName like 'G18t%'; " +
            "delete from TA_Tbl_LeavePolicy where PolicyName like 'G18t%'; delete from TA_Tbl_LeaveType where LeaveType like 'G18t%'; " +
            "delete from TA_Tbl_Employee where Employee_Name like 'G18t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'G18t%'");
        // This is the highest active year setting. The employee's joining date and every policy
        // date are taken from this year's range.
        year = Convert.ToInt32(Db.Scalar("select max(YearSettings_Id) from TA_Tbl_YearSettings where Is_Active=1"));
        unit = Insert("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values('G18t Co', 1, 0)");
        // A random six-character suffix keeps the code unique per run, and the policy name reuses
        // it so two test instances never share a policy.
        string code = "G18t" + Guid.NewGuid().ToString("N").Substring(0, 6);
        employee = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Date_Of_Joining) values(@C, 'G18t Emp', @L, (select From_Date from TA_Tbl_YearSettings where YearSettings_Id=@Y))",
            ("@C", code), ("@L", unit), ("@Y", year));
        type = Insert("insert into TA_Tbl_LeaveType(LeaveType) values('G18t Casual')");
        policy = Insert("insert into TA_Tbl_LeavePolicy(PolicyName) values(@N)", ("@N", "G18t" + code));
        Db.Scalar("insert into TA_Tbl_LeavePolicyDetails(Policy_Id, LeaveType_Id, MaxDays_applicable, Borrow_FromNextYear) values(@P, @T, 12, 1)", ("@P", policy), ("@T", type));
    }

    /// <summary>
    /// Appends last_insert_id() to the statement, so the same call returns the new auto id,
    /// converted to int.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    static SiteClient LoggedIn()
    {
        // insert ignore lets every test call this while the g18t row stays from earlier calls,
        // since no test deletes it.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g18t', 'ISMvKXpXpadDiUoOSoAfww==', 1, 1)");
        var web = new SiteClient();
        web.Login("g18t", "admin");
        return web;
    }

    /// <summary>
    /// Finds the postback target that ends in id inside a __doPostBack call, whether its quotes are
    /// written plainly or as &amp;#39;.
    /// </summary>
    static string Target(SiteClient web, string id) => Regex.Match(web.Html, "__doPostBack\\((?:'|&#39;)([^'&]*" + id + ")(?:'|&#39;)").Groups[1].Value;

    DateTime From => Convert.ToDateTime(Db.Scalar("select From_Date from TA_Tbl_YearSettings where YearSettings_Id=@Y", ("@Y", year)));
    /// <summary>
    /// The invariant culture keeps the month abbreviations in English whatever the machine's
    /// culture is.
    /// </summary>
    static string D(DateTime d) => d.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// Links the employee to the policy for exactly the year's From_Date to To_Date, so any date
    /// outside that range falls outside the policy.
    /// </summary>
    void GivePolicy() => Db.Scalar("insert into TA_Tbl_EmpLeavePolicy(Employee_Auto_Id, Policy_Id, From_Date, To_Date) select @E, @P, From_Date, To_Date from TA_Tbl_YearSettings where YearSettings_Id=@Y",
        ("@E", employee), ("@P", policy), ("@Y", year));

    // ---- Through the running site ----

    [Fact]
    public void PickedEmployeesGetTheGroupPolicy()
    {
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_GroupLeavePolicy.aspx");
            web.Get("Transactions/TA_UI_Transactions_GroupLeavePolicy_Popup.aspx");
            // Fetching getOrg with the unit's level chooses that unit for the session. The popup's
            // Go and the employee list depend on that choice, as TheEmployeeListNeedsAChosenUnit
            // shows.
            web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + unit + "&ses=0&ctr=1");
            web.PostBack(null, new Dictionary<string, string> { ["ddlLeavePolicy"] = policy.ToString() }, null, "butGo");
            Assert.Contains("G18t Emp", web.Html);
            // The picker's checkbox name ends in deletethis. Ticking it and pressing btn_done1
            // hands the employee back, and the main page must then list G18t Emp before the save.
            string box = Regex.Match(web.Html, "name=\"([^\"]*deletethis)\"").Groups[1].Value;
            web.PostBack(null, new Dictionary<string, string> { [box] = "on" }, null, "btn_done1");
            web.Get("Transactions/TA_UI_Transactions_GroupLeavePolicy.aspx");
            Assert.Contains("G18t Emp", web.Html);
            web.PostBack(null, null, null, Field(web, "btn_Save"));
            Assert.Contains("Leave policy assigned successfully", web.Html);
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_EmpLeavePolicy where Employee_Auto_Id=@E and Policy_Id=@P", ("@E", employee), ("@P", policy))));
        }
    }

    [Fact]
    public void SavingWithNoEmployeePickedIsRefused()
    {
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_GroupLeavePolicy.aspx");
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "ddl_LeavePolicy")] = policy.ToString() }, null, Field(web, "btn_Save"));
            Assert.Contains("Click the Add button to select employees", web.Html);
        }
    }

    [Fact]
    public void TheLeaveAnswersFollowThePolicy()
    {
        GivePolicy();
        using (var web = LoggedIn())
        {
            // Days three and four after the year's start lie inside both the year and the policy's
            // range.
            string q = "EmpId=" + employee + "&ApplicationYearsetting=" + year + "&LeaveFromDate=" + D(From.AddDays(3)) + "&LeaveToDate=" + D(From.AddDays(4));
            Assert.Contains("<LeaveType>G18t Casual</LeaveType>", web.Fetch("Transactions/AjaxLeaveOptions.aspx?leaveSource=Leave&" + q));
            // A range starting three days before the year's start crosses the policy's From_Date,
            // so the answer is CrossLeavePolicy instead of the options.
            Assert.Equal("CrossLeavePolicy", web.Fetch("Transactions/AjaxLeaveOptions.aspx?leaveSource=Leave&EmpId=" + employee + "&LeaveFromDate=" + D(From.AddDays(-3)) + "&LeaveToDate=" + D(From.AddDays(4))));
            Assert.Equal("Fail", web.Fetch("Transactions/AjaxLeaveOptions.aspx?leaveSource=LOP&" + q));
            string rq = "EmpId=" + employee + "&leaveTypeId=" + type + "&LeaveFromDate=" + D(From.AddDays(3)) + "&LeaveToDate=" + D(From.AddDays(4)) + "&ApplicationYear=" + year;
            // With nothing availed, the remaining count is the policy's full 12 days, written with
            // two decimals.
            Assert.Contains("<RemainingNoOfLeaves>12.00</RemainingNoOfLeaves>", web.Fetch("Transactions/AjaxRemainingNoOfLeaves.aspx?" + rq));
            Assert.Contains("<RemainingNoOfLeaves>12.00</RemainingNoOfLeaves>", web.Fetch("Transactions/AjaxRemainingNoOfEncashmentDays.aspx?EmpId=" + employee + "&leaveTypeId=" + type));
            // Once all 12 days are availed none remain, and because the policy sets
            // Borrow_FromNextYear the page answers BorrowExist instead of a count.
            Db.Scalar("replace into TA_Tbl_EmpLeaveBalance(Employee_Auto_Id, LeaveType_Id, YearSettings_Id, NoOffLeaveAvailed) values(@E, @T, @Y, 12)", ("@E", employee), ("@T", type), ("@Y", year));
            Assert.Equal("BorrowExist", web.Fetch("Transactions/AjaxRemainingNoOfLeaves.aspx?" + rq));
            // The LOP days page must answer with nothing but whitespace for this employee.
            Assert.Equal("Fail", web.Fetch("Transactions/AjaxRemainingNoOfLOPDays.aspx?" + rq).Trim() == "" ? "Fail" : "x");
            Assert.Contains("<CompOffDays>0</CompOffDays>", web.Fetch("Transactions/AjaxLeaveCompOff.aspx?leaveSource=CompOff&EmpId=" + employee + "&ApplicationYearsetting=" + year + "&ToDate=" + D(From)));
            // The balance row is removed here because the class has no teardown that covers it.
            Db.Scalar("delete from TA_Tbl_EmpLeaveBalance where Employee_Auto_Id=@E", ("@E", employee));
        }
    }

    [Fact]
    public void TheDayCountChecksYearPolicyAndShift()
    {
        using (var web = LoggedIn())
        {
            string q(DateTime f, DateTime t) => "Transactions/NumberofDaysCount.aspx?FromDate=" + D(f) + "&ToDate=" + D(t) + "&Fromsession=First%20half&Tosession=Second%20half&LeaveTypeId=" + type +
                "&EmployeeId=" + employee + "&leavetypename=Leave&ApplicationYear=" + year;
            // Days before the year's start give InvalidYear. The same in-year days give
            // NoLeavePolicyDates before GivePolicy and ShiftNotAllocated after it, since the
            // employee was given no shift.
            Assert.Equal("InvalidYear", web.Fetch(q(From.AddDays(-2), From.AddDays(-1))));
            Assert.Equal("NoLeavePolicyDates", web.Fetch(q(From.AddDays(3), From.AddDays(4))));
            GivePolicy();
            Assert.Equal("ShiftNotAllocated", web.Fetch(q(From.AddDays(3), From.AddDays(4))));
        }
    }

    [Fact]
    public void TheEmployeeListNeedsAChosenUnit()
    {
        using (var web = LoggedIn())
        {
            Assert.Equal("Fail", web.Fetch("Transactions/AjaxEmployeeForLeaveApplication.aspx"));
            web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + unit + "&ses=0&ctr=1");
            Assert.Contains("G18t Emp", web.Fetch("Transactions/AjaxEmployeeForLeaveApplication.aspx"));
        }
    }

    [Fact]
    public void TheBonusLeavePageLeadsToTheAllocationWhereAQuotaIsSetAndOneBelowTheDaysTakenIsRefused()
    {
        string code = Convert.ToString(Db.Scalar("select Employee_Code_Id from TA_Tbl_Employee where Employee_Auto_Id=@E", ("@E", employee)));
        // One processed day marked BL, three days into the year, makes the employee's bonus leave
        // taken equal 1. The date is written dd/MM/yyyy like the other processed days.
        Db.Scalar("delete from TA_Tbl_BonusLeave where Employee_Auto_Id=@E; insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, LeaveType) values(@C, @D, 'BL')",
            ("@E", employee), ("@C", code), ("@D", From.AddDays(3).ToString("dd/MM/yyyy")));
        try
        {
            using (var web = LoggedIn())
            {
                web.Get("Transactions/TA_UI_Transactions_BonusLeaveList.aspx");
                Assert.Contains("Bonus Leave Approval", web.Html);
                web.Get("Transactions/" + Regex.Match(web.Html, "href=\"(TA_UI_Transactions_BonusLeaveAllocation.aspx)\"").Groups[1].Value);
                web.PostBack(eventTarget: Target(web, "btn_View"));
                // View before any company is chosen must give this alert. The second View, after
                // getOrg, must list the employee with quota 0 and taken 1.
                Assert.Contains("alert('Please select a company')", web.Html);
                web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + unit + "&ses=0&ctr=1");
                web.PostBack(eventTarget: Target(web, "btn_View"));
                Assert.Matches(code + "</span></td><td>G18t Emp</td><td>G18t Co</td><td>[^<]*<input[^>]*value=\"0\"[^>]*/></td><td><span[^>]*>1</span>", web.Html);
                var quota = new Dictionary<string, string> { [Field(web, "txt_BonusLeaveQuota")] = "0" };
                // A quota of 0 is below the one day taken and is refused; the later quota of 5 is
                // accepted and stored.
                web.PostBack(null, quota, Target(web, "btn_Save"));
                Assert.Contains("alert('The bonus leave quota should not be less than the bonus leave taken.')", web.Html);
                quota[Field(web, "txt_BonusLeaveQuota")] = "5";
                web.PostBack(null, quota, Target(web, "btn_Save"));
                Assert.Contains("alert('Bonus leave has been successfully allocated.')", web.Html);
            }
            Assert.Equal(5, Convert.ToInt32(Db.Scalar("select BonusLeaveQuota from TA_Tbl_BonusLeave where Employee_Auto_Id=@E and YearSettings_Id=@Y", ("@E", employee), ("@Y", year))));
            // After allocation no processed row is left for the code.
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_ProcessedData where Employee_Code_Id=@C", ("@C", code))));
        }
        finally
        {
            // This runs even when an assertion fails, because these tables are outside the
            // constructor's clean-up.
            Db.Scalar("delete from TA_Tbl_BonusLeave where Employee_Auto_Id=@E; delete from TA_Tbl_ProcessedData where Employee_Code_Id=@C", ("@E", employee), ("@C", code));
        }
    }

    // ---- Rules ----

    [Fact]
    public void ARestrictedHolidayCountsAgainstTheYearsMost()
    {
        var leave = new LeaveApplicationEventData();
        // Adds a holiday of type Y on the year's first day; its new id is then looked for in the
        // restricted holiday list.
        int holiday = Insert("insert into TA_Tbl_Holiday(Holiday_Type, Holiday_FromDate, Holiday_ToDate, Holiday_Description, YearSettings_Id) select 'Y', From_Date, From_Date, 'G18t RH', YearSettings_Id from TA_Tbl_YearSettings where YearSettings_Id=@Y", ("@Y", year));
        try
        {
            // The holiday id is compared against the LeaveType_Id column that Ids reads. Once the
            // employee has taken the holiday it must drop out of the list, and the taken count
            // must be 1.
            Assert.Contains(holiday, Ids(leave.GetRestrictedHoliday("Y", -1, "Administrator", unit, year, 0, employee)));
            Db.Scalar("insert into TA_Tbl_LeaveRestrictedHoliday values(@E, @H)", ("@E", employee), ("@H", holiday));
            Assert.DoesNotContain(holiday, Ids(leave.GetRestrictedHoliday("Y", -1, "Administrator", unit, year, 0, employee)));
            Assert.Equal(1L, Convert.ToInt64(leave.GetNumberOfHolidaysTaken(employee, holiday, year).Tables[0].Rows[0]["HolidaysTaken"]));
        }
        finally { Db.Scalar("delete from TA_Tbl_LeaveRestrictedHoliday where Holiday_Id=@H; delete from TA_Tbl_Holiday where Holiday_Id=@H", ("@H", holiday)); }
    }

    static List<int> Ids(System.Data.DataSet ds)
    {
        var ids = new List<int>();
        foreach (System.Data.DataRow r in ds.Tables[0].Rows) ids.Add(Convert.ToInt32(r["LeaveType_Id"]));
        return ids;
    }

    [Fact]
    public void ALeaveTypeIsOpenOnlyAfterItsDaysFromJoining()
    {
        GivePolicy();
        // With ApplicableAfterDays set to 30 and joining on From_Date, day 10 gives N and day 30
        // gives Y, so the 30th day after joining already counts.
        Db.Scalar("update TA_Tbl_LeavePolicyDetails set ApplicableAfterDays=30 where Policy_Id=@P", ("@P", policy));
        var leave = new LeaveApplicationEventData();
        Assert.Equal("N", leave.GetApplicableAfterDays(employee, type, From.AddDays(10).ToString("yyyy-MM-dd")).Tables[0].Rows[0][0]);
        Assert.Equal("Y", leave.GetApplicableAfterDays(employee, type, From.AddDays(30).ToString("yyyy-MM-dd")).Tables[0].Rows[0][0]);
        // A range that starts the day before the year's start answers wrong.
        Assert.Equal("wrong", leave.GetGivenDatesExistsYearsettings(From.AddDays(-1).ToString("yyyy-MM-dd"), From.ToString("yyyy-MM-dd"), year).Tables[0].Rows[0][0]);
    }

    [Fact]
    public void PickingAnEmployeeTwiceKeepsOneRow()
    {
        var group = new GroupPolicyAllocationEventData();
        // Rows under key 999018 are deleted both first and last, so every run starts with none.
        group.DeleteEmpNameGroupPolicy(999018);
        group.InsertEmpDetails(employee, "c", "G18t Emp", 999018, "2026/01/01", unit);
        group.InsertEmpDetails(employee, "c", "G18t Emp", 999018, "2026/01/01", unit);
        // Inserting the same employee twice under one key must leave a single row.
        Assert.Single(group.SelectEmployeeDetails(999018).Tables[0].Rows);
        // This check answers empty while the employee has no policy, and Exists once GivePolicy
        // has added one.
        Assert.Equal("", group.dsSelectPolicyAllocatedEmployeeDetails(employee));
        GivePolicy();
        Assert.Equal("Exists", group.dsSelectPolicyAllocatedEmployeeDetails(employee));
        group.DeleteEmpNameGroupPolicy(999018);
    }
}
