/*
 * Exercises leave, permission, compensation-off and on-duty behaviour of the running site against
 * a live database, each test driving a page or an Ajax answer and then checking the rows it leaves
 * behind. The constructor runs Dispose first, then builds a login, a company whose approval
 * setting is 0, an employee in that company, a leave type and a policy that ties them together,
 * and reads the active year. Every row it creates can be found again by an 'H06t' name, which is
 * how Dispose removes them. Tests share LoggedIn, ApplyForTheEmployee and Availed, and each test
 * opens its own client session.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>Leave, permission and on-duty faults found by use, each through the page that shows it.</summary>
public class LeaveFaultsTests : IDisposable
{
    /// <summary>
    /// Ids of the rows the constructor creates; year is the active YearSettings row, which keys the
    /// balance that Availed reads.
    /// </summary>
    readonly int employee, leaveType, company, year;
    /// <summary>
    /// "H06t" plus six hex characters of a fresh Guid, so the Ajax employee list can be searched
    /// for exactly this employee.
    /// </summary>
    readonly string code;
    // Today and tomorrow (today twice on the year's last day): the add page refuses past dates.
    readonly DateTime from = DateTime.Today, to = DateTime.Today.Month == 12 && DateTime.Today.Day == 31 ? DateTime.Today : DateTime.Today.AddDays(1);

    public LeaveFaultsTests()
    {
        // Rows left by an interrupted earlier run are removed before new ones are inserted, so
        // lookups by the 'H06t' name find only this run's rows.
        Dispose();
        string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
        code = "H06t" + tag;
        // The administrator's own login; an employee of a company of its own that asks no approval, with a leave policy.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('h06t', @P, 1, 1)", ("@P", Index.PasswordHash("admin")));
        // Parent_Id 0 and Level_Type 1 make a top-level unit; it serves as the company that the
        // add page's employee list is filtered on.
        company = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, @N, 1)", ("@N", "H06t company " + tag));
        Db.Scalar("insert into TA_Tbl_ApprovalSettings(CompanyId, Approval) values(@C, 0)", ("@C", company));
        employee = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Employee_LastName, Level_Id) values(@C, 'H06t', @C, @L)", ("@C", code), ("@L", company));
        leaveType = Insert("insert into TA_Tbl_LeaveType(LeaveType) values(@N)", ("@N", "H06t casual " + tag));
        int policy = Insert("insert into TA_Tbl_LeavePolicy(PolicyName) values(@N)", ("@N", "H06t policy " + tag));
        // Both statements go in one call and share @P: 12 applicable days, at most 3 and at least
        // 0 per spell, 2 spells.
        Db.Scalar("insert into TA_Tbl_LeavePolicyDetails(Policy_Id, LeaveType_Id, MaxDays_applicable, MaxDays_avail, MinDays_avail, Spells) values(@P, @T, 12, 3, 0, 2); " +
            "insert into TA_Tbl_EmpLeavePolicy(Employee_Auto_Id, Policy_Id) values(@E, @P)", ("@P", policy), ("@T", leaveType), ("@E", employee));
        // The year marked active; the balance checks in Availed are keyed to it.
        year = Convert.ToInt32(Db.Scalar("select YearSettings_Id from TA_Tbl_YearSettings where Is_Active=1"));
    }

    /// <summary>
    /// Children go before parents: applications, balances, compensations, shift allocations and
    /// policy links are deleted through joins on the 'H06t' employee before that employee. Policy
    /// details go before policies, approval settings before their unit, punch types and entrance
    /// links before their terminal and entrance, and the login last.
    /// </summary>
    public void Dispose() =>
        Db.Scalar("delete a from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where e.Employee_Name='H06t'; " +
            "delete b from TA_Tbl_EmpLeaveBalance b join TA_Tbl_Employee e on e.Employee_Auto_Id=b.Employee_Auto_Id where e.Employee_Name='H06t'; " +
            "delete c from TA_Tbl_Compensation c join TA_Tbl_Employee e on e.Employee_Auto_Id=c.Employee_Auto_Id where e.Employee_Name='H06t'; " +
            "delete p from TA_Tbl_PermanentShiftAllocation p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.EmployeeId where e.Employee_Name='H06t'; delete from TA_Tbl_Shift where Shift_Name='H06t day'; " +
            "delete p from TA_Tbl_EmpLeavePolicy p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Name='H06t'; " +
            "delete d from TA_Tbl_LeavePolicyDetails d join TA_Tbl_LeavePolicy p on p.Policy_Id=d.Policy_Id where p.PolicyName like 'H06t%'; " +
            "delete from TA_Tbl_LeavePolicy where PolicyName like 'H06t%'; delete from TA_Tbl_LeaveType where LeaveType like 'H06t%'; " +
            "delete s from TA_Tbl_ApprovalSettings s join TA_Tbl_OrgLevel l on l.Level_Id=s.CompanyId where l.Level_Name like 'H06t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'H06t%'; " +
            "delete from TA_Tbl_PunchTypes where Terminal_Id in (select Terminal_Id from TA_Tbl_Terminal where Terminal_ReaderID='H06T'); " +
            "delete from TA_Tbl_EntranceTerminal where Entrance_Id in (select Entrance_Id from TA_Tbl_Entrance where Entrance_Name='0H06t Entrance'); " +
            "delete from TA_Tbl_Entrance where Entrance_Name='0H06t Entrance'; delete from TA_Tbl_Terminal where Terminal_ReaderID='H06T'; " +
            "delete from TA_Tbl_Employee where Employee_Name='H06t'; delete from TA_Tbl_Login where Login_Name='h06t'");

    /// <summary>
    /// Appends last_insert_id() to the insert, so the same call returns the new row's auto id.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// Day, three-letter English month and four-digit year; the invariant culture keeps the month
    /// name independent of the machine's language.
    /// </summary>
    static string D(DateTime date) => date.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("h06t", "admin");
        // The view opens only from a page of the site (it reads the referrer).
        var http = (System.Net.Http.HttpClient)typeof(SiteClient).GetField("http", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(web);
        http.DefaultRequestHeaders.Referrer = new Uri(SiteClient.Base, "Transactions/TA_UI_Transactions_LeaveApplication.aspx");
        return web;
    }

    /// <summary>The administrator picks the employee in the add page's list (the employees of the chosen unit) and saves two days of leave for them, as the page's script fills it.</summary>
    string ApplyForTheEmployee(SiteClient web)
    {
        // Fetching the organization page with this company's level makes it the session's chosen
        // unit, which the add page's employee list draws on.
        web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
        web.Get("Transactions/TA_UI_Transactions_LeaveApplicationAdd.aspx");
        // The employee drop-down with its change handler shows that the page offers an
        // administrator a choice of employee.
        Assert.Contains("<select id=\"ddlEmployee\" onchange=\"EmployeeChosen(this);\">", web.Html);
        // The Ajax answer is XML; the regex takes the Employee_Auto_Id directly followed by this
        // test's employee code, the value the page's script would put in hdnEmployeeId.
        string picked = Regex.Match(web.Fetch("Transactions/AjaxEmployeeForLeaveApplication.aspx"), "<Employee_Auto_Id>(\\d+)</Employee_Auto_Id>\\s*<Employee_Code_Id>" + code).Groups[1].Value;
        var fields = new Dictionary<string, string>();
        // Field turns each control id into its posted name. The values mirror the script: First
        // half to Second half over two days gives 2 applied, and 12 remaining matches the policy's
        // applicable days.
        foreach (var (id, value) in new[] { ("hdnEmployeeId", picked), ("ddl_Type", "Leave"), ("hdnTxtLeaveTypeId", leaveType.ToString()), ("txtFromDate", D(from)), ("txtToDate", D(to)),
            ("ddl_SessionFrom", "First half"), ("ddl_SessionTo", "Second half"), ("hdnNumberofDaysApplied", "2"), ("hdnleaveRemaining", "12"), ("txtReason", "H06t family visit") })
            fields[Field(web, id)] = value;
        return web.PostBack(fields: fields, submitButton: Field(web, "btnAdd"));
    }

    /// <summary>
    /// Days booked for this employee, leave type and active year; returned as object so the tests
    /// can compare it with a decimal.
    /// </summary>
    object Availed() => Db.Scalar("select NoOffLeaveAvailed from TA_Tbl_EmpLeaveBalance where Employee_Auto_Id=@E and LeaveType_Id=@T and YearSettings_Id=@Y", ("@E", employee), ("@T", leaveType), ("@Y", year));

    [Fact]
    public void AnAdministratorSavesALeaveForTheEmployeeChosenInTheList()
    {
        using (var web = LoggedIn())
        {
            ApplyForTheEmployee(web);
            Assert.Contains("alert('Leave application saved", web.Html);
        }
        Assert.Equal("H06t family visit", Db.Scalar("select Reason from TA_Tbl_LeaveApplication where Employee_Auto_Id=@E and Is_Deleted=0", ("@E", employee)));
        // The two days of the saved application are booked as availed in the year's balance.
        Assert.Equal(2m, Availed());
    }

    [Fact]
    public void DeletingFromTheViewGivesTheDaysBackToTheYearsBalance()
    {
        using (var web = LoggedIn())
        {
            ApplyForTheEmployee(web);
            // Only one application exists for this employee, the one just saved.
            int id = Convert.ToInt32(Db.Scalar("select LeaveApp_Id from TA_Tbl_LeaveApplication where Employee_Auto_Id=@E", ("@E", employee)));
            web.Get("Transactions/TA_UI_Transactions_LeaveApplicationView.aspx?LeaveApplication_Id=" + id);
            // The view page opens only because LoggedIn set the referrer; its delete button is
            // posted back.
            web.PostBack(submitButton: Field(web, "btn_Delete"));
            Assert.Contains("Leave application deleted.", web.Html);
        }
        // After the delete the year's balance is back to 0 availed days.
        Assert.Equal(0m, Availed());
    }

    [Fact]
    public void TheCompOffAnswerCountsTheApprovedUnusedEntriesUpToTheDate()
    {
        // Approved and unused (counted), approved after the date, availed, deleted, pending (not counted).
        foreach (var (day, status, availed, deleted) in new[] { (-3, "Approved", 0, 0), (5, "Approved", 0, 0), (-4, "Approved", 1, 0), (-5, "Approved", 0, 1), (-6, "Pending", 0, 0) })
            Db.Scalar("insert into TA_Tbl_Compensation(Employee_Auto_Id, Application_Date, Duty_Date, Comp_Status, Availed, IsDeleted) values(@E, @A, @D, @S, @V, @X)",
                ("@E", employee), ("@A", from), ("@D", from.AddDays(day)), ("@S", status), ("@V", availed), ("@X", deleted));
        using (var web = LoggedIn())
            Assert.Contains("<CompOffDays>1</CompOffDays>", web.Fetch("Transactions/AjaxLeaveCompOff.aspx?leaveSource=CompOff&EmpId=" + employee + "&ApplicationYearsetting=" + year + "&ToDate=" + D(from)));
    }

    [Fact]
    public void ThePermissionHoursAnswerCountsADayAboveTwelve()
    {
        // The 20th of this month, with a day shift allocated.
        var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 20);
        // A 09:00 to 18:00 shift belonging to the test company.
        int shift = Insert("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime, Level_Id) values('H06t day', 'H06t', '09:00', '18:00', @L)", ("@L", company));
        // The shift goes in the Day20Shift column for the year and month of the chosen day.
        Db.Scalar("insert into TA_Tbl_PermanentShiftAllocation(EmployeeId, Year, Month, Day20Shift) values(@E, @Y, @M, @S)", ("@E", employee), ("@Y", day.Year), ("@M", day.Month), ("@S", shift));
        using (var web = LoggedIn())
            Assert.StartsWith("01:30,", web.Fetch("Transactions/NumberofHoursCount.aspx?EmpID=" + employee + "&PermissionDate=" + D(day) +
                "&FromTime=" + Uri.EscapeDataString(D(day) + " 10:00") + "&EndTime=" + Uri.EscapeDataString(D(day) + " 11:30")).Trim());
    }

    [Fact]
    public void TheOnDutyAddPageOpensWithAPunchTypePresent()
    {
        // An entrance first in name order, whose terminal has punch types.
        int terminal = Insert("insert into TA_Tbl_Terminal(Terminal_ReaderID, Terminal_Name) values('H06T', 'H06t Terminal')");
        int entrance = Insert("insert into TA_Tbl_Entrance(Entrance_Name, NoOfInTerminals, NoOfOutTerminals) values('0H06t Entrance', 1, 1)");
        // EntranceTerminal is inserted without a column list, so the values follow the table's
        // column order; one In and one Out link point to the same terminal.
        Db.Scalar("insert into TA_Tbl_EntranceTerminal values(@E, 'In', 1, @T), (@E, 'Out', 1, @T); insert into TA_Tbl_PunchTypes(Terminal_Id, PunchType, `Value`) values(@T, 'In', '1'), (@T, 'Out', '2')",
            ("@E", entrance), ("@T", terminal));
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_OnDutyAdd.aspx");
            // The final address must not contain "Error", so the page loaded where it was asked
            // for.
            Assert.DoesNotContain("Error", web.Url.ToString());
            Assert.Contains("onchange=\"GetEmployeeName(this);\"", web.Html);
            int id = Convert.ToInt32(Db.Scalar("select PunchType_Id from TA_Tbl_PunchTypes where Terminal_Id=@T and PunchType='In'", ("@T", terminal)));
            // The 'In' punch type of this terminal is the one selected by default.
            Assert.Contains("<option selected=\"selected\" value=\"" + id + "\">In</option>", web.Html);
        }
    }
}
