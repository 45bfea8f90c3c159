/*
 * Drives the site, signed in as a test login, through the profile, help, calendar, notification,
 * dashboard-rights and dashboard pages. It then calls the dashboard, rights and employee business
 * methods directly and checks the tables they return. The constructor first clears every row whose
 * text starts with G34t. It then creates one employee with a swipe card, plus a login in group 1.
 * Dispose clears the same rows again, so each test starts from and leaves no tagged rows. Rows
 * that tests add later must carry the same prefix for Clear to find them, and the shift test
 * removes its own rows because Clear has no pattern for them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>The user's profile, help, calendar and its data page, notifications, dashboard rights and the user dashboard through the running site,
/// then the rules of their business methods.</summary>
public class UserDashboardTests : IDisposable
{
    const string Tag = "G34t";
    /// <summary>
    /// Auto id of the employee made in the constructor; tests pass it as a number or a string to
    /// the business methods and scope their database checks by it.
    /// </summary>
    readonly int employee;

    public UserDashboardTests()
    {
        // Clearing first means tagged rows left behind by an interrupted run cannot collide with
        // the fixed code, card and login name inserted next.
        Clear();
        // The swipe card number matters because the punches later inserted into TA_Tbl_RawData are
        // tied to the employee only through it.
        employee = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, SwipeCardNo) values('G34tME', 'G34t Person', 'G34tCARD')");
        // The login stores the hash from Index.PasswordHash of the same text LoggedIn signs in
        // with, and puts the user in group 1.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g34t', @P, @E, 1)", ("@P", Index.PasswordHash("g34t")), ("@E", employee));
    }

    public void Dispose() => Clear();

    static void Clear()
    {
        // Children are deleted before their parents (logins, punches, leave, family rows before
        // employees; holiday levels before holidays; dashboard rights before groups) so the joins
        // still find the tagged parents; everything is matched by a like 'G34t%' prefix.
        Db.Scalar("delete from TA_Tbl_Login where Login_Name='g34t'; " +
            "delete r from TA_Tbl_RawData r where r.SwipeCardNo like 'G34t%'; " +
            "delete l from TA_Tbl_LeaveApplication l join TA_Tbl_Employee e on e.Employee_Auto_Id=l.Employee_Auto_Id where e.Employee_Code_Id like 'G34t%'; " +
            "delete f from TA_Tbl_EmployeeFamily f join TA_Tbl_Employee e on e.Employee_Auto_Id=f.Employee_Auto_Id where e.Employee_Code_Id like 'G34t%'; " +
            "delete from TA_Tbl_Employee where Employee_Code_Id like 'G34t%'; delete from TA_Tbl_LeaveType where LeaveType like 'G34t%'; " +
            "delete hl from TA_Tbl_Holiday_Levels hl join TA_Tbl_Holiday h on h.Holiday_Id=hl.Holiday_Id where h.Holiday_Description like 'G34t%'; " +
            "delete from TA_Tbl_Holiday where Holiday_Description like 'G34t%'; delete from TA_Tbl_HelpContent where Help_Title like 'G34t%'; " +
            "delete from TA_Tbl_NewsEvents where NewsEventTitle like 'G34t%'; " +
            "delete r from TA_Tbl_DashboardRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName like 'G34t%'; " +
            "delete from TA_Tbl_UserGroup where GroupName like 'G34t%'");
    }

    /// <summary>
    /// Appends last_insert_id() to the same call, so the value read back is the key of the row this
    /// insert made, converted to int.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// Each call opens a separate client session signed in as the constructor's login; callers
    /// dispose it through using.
    /// </summary>
    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g34t", "g34t");
        return web;
    }

    /// <summary>
    /// Finds the full postback target whose name ends with id, in either the __doPostBack('...')
    /// form or the WebForm_DoPostback(&amp;quot;...) form, with quotes possibly HTML-encoded; it
    /// returns an empty string when no call matches.
    /// </summary>
    static string Target(SiteClient web, string id) =>
        Regex.Match(web.Html, "(?:__doPostBack\\((?:'|&#39;)|WebForm_DoPostback\\(&quot;)([^'&]*" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;

    /// <summary>
    /// Every call adds another leave type named G34t Casual and returns its id; Clear removes them
    /// all by name.
    /// </summary>
    int LeaveType() => Insert("insert into TA_Tbl_LeaveType(LeaveType) values('G34t Casual')");

    /// <summary>
    /// First day of the month that is months away from the current one; AddMonths wraps the year,
    /// so MonthStart(-1) in January gives December 1 of the previous year.
    /// </summary>
    static DateTime MonthStart(int months) => new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(months);

    [Fact]
    public void ProfileSavesTheUsersOwnDetails()
    {
        using (var web = LoggedIn())
        {
            web.Get("Masters/UserProfile.aspx");
            Assert.Contains("G34t Person", web.Html);
            // Posts the form through the save button: the first name carries an apostrophe to
            // check quoting, hid_Spouse carries one spouse as name,date, and fup_Photo is sent
            // with an empty name and no bytes.
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "txt_FirstName")] = "G34t O'Neil", [Field(web, "txt_MobileNo")] = "98765", [Field(web, "Marital")] = "rbtn_Married",
                [Field(web, "txt_SpouseNo")] = "1", [Field(web, "hid_Spouse")] = "G34t Spouse,01-Jan-1990" }, Target(web, "btn_Save"),
                files: new Dictionary<string, (string, byte[])> { [Field(web, "fup_Photo")] = ("", new byte[0]) });
            Assert.Contains("The employee information was saved successfully", web.Html);
            web.Get("Masters/UserProfile.aspx");
            // The apostrophe saved above comes back HTML-encoded as &#39; inside the input's
            // value.
            Assert.Contains("value=\"G34t O&#39;Neil\"", web.Html);
            Assert.Contains("value=\"98765\"", web.Html);
            // Relation S is the spouse row built from the hid_Spouse value.
            Assert.Equal("G34t Spouse", Db.Scalar("select Name from TA_Tbl_EmployeeFamily where Employee_Auto_Id=@E and Relation='S'", ("@E", employee)));
        }
    }

    [Fact]
    public void HelpShowsTheTopicsInOrder()
    {
        // The topic titled second is inserted first but has the higher Help_Order, so the page's
        // order comes from Help_Order and not from insert order; the bold markup checks that
        // content is written out unescaped.
        Db.Scalar("insert into TA_Tbl_HelpContent(Help_Title, Help_Content, Help_Order) values('G34t second', '<b>two</b>', 999), ('G34t first', 'one', 998)");
        using (var web = LoggedIn())
        {
            web.Get("Help/Help.aspx");
            int first = web.Html.IndexOf("G34t first"), second = web.Html.IndexOf("G34t second");
            // first > 0 also proves both titles were found, since IndexOf returns -1 on a miss.
            Assert.True(first > 0 && second > first);
            Assert.Contains("<b>two</b>", web.Html);
        }
    }

    [Fact]
    public void CalendarShowsHolidaysLeaveAndTheMonthsDays()
    {
        // The first of this month, or the first of last month when today is the 1st, so the
        // holiday always falls before today.
        var day = DateTime.Today.Day > 1 ? MonthStart(0) : MonthStart(-1);
        Db.Scalar("insert into TA_Tbl_Holiday(Holiday_Type, Holiday_FromDate, Holiday_ToDate, Holiday_Description, YearSettings_Id) values('G', @D, @D, 'G34t Founders day', 1)",
            ("@D", day));
        using (var web = LoggedIn())
        {
            web.Get("MyCalendar.aspx");
            Assert.Contains("G34t Founders day", web.Html);
            // The page calls its calendar script with today's date in yyyy-MM-dd form.
            Assert.Contains("ajaxGetmyCalendar('" + DateTime.Today.ToString("yyyy-MM-dd") + "')", web.Html);
            // The data page answers #-separated parts: the first holds comma-separated fields for
            // every day of the month, and the second ends with the month's name and year.
            var answer = web.Fetch("GetMyCalendarData.aspx?ShiftDate=" + day.ToString("yyyy-MM-dd"));
            var parts = answer.Split('#');
            Assert.StartsWith(day.ToString("yyyy-MM-dd") + ",", parts[0]);
            // Field index 8 of the first day, which is the holiday's date, carries the mark H.
            Assert.Equal("H", parts[0].Split(',')[8]);
            // Each day contributes eleven fields, so a 30-day month gives 330 comma-separated
            // values.
            Assert.Equal(DateTime.DaysInMonth(day.Year, day.Month) * 11, parts[0].Split(',').Length);
            // The invariant culture keeps the month name in English whatever the machine's
            // culture.
            Assert.EndsWith(day.ToString("MMMM yyyy", System.Globalization.CultureInfo.InvariantCulture), parts[1]);
        }
    }

    [Fact]
    public void NotificationPageAnswersNewsAndNewsContent()
    {
        int news = Insert("insert into TA_Tbl_NewsEvents(NewsEventTitle, NewsEventDescription, Left_News) values('G34t Canteen opens', 'On the ground floor', 1)");
        using (var web = LoggedIn())
        {
            // IsFrom=News lists titles; IsFrom=NewsContent with NewsID answers the bold title, two
            // breaks, then the description.
            Assert.Contains("G34t Canteen opens", web.Fetch("MasterFile/GetNotification.aspx?IsFrom=News"));
            Assert.Contains("<b>G34t Canteen opens</b><br><br>On the ground floor", web.Fetch("MasterFile/GetNotification.aspx?IsFrom=NewsContent&NewsID=" + news));
            // SuperAdmin (the login's group) is shown no pending or forwarded applications ("*No").
            Assert.DoesNotContain("<li", web.Fetch("MasterFile/GetNotification.aspx?IsFrom=Notification"));
        }
    }

    [Fact]
    public void DashboardRightsSaveTheTickedItemsAndRefuseNoDisplay()
    {
        int group = Insert("insert into TA_Tbl_UserGroup(GroupName) values('G34t viewers')");
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_DashboardRights.aspx?gId=" + group);
            Assert.Contains("G34t viewers", web.Html);
            // The first box of the attendance list, with the $ of the control's full name written
            // escaped.
            var present = Field(web, "chklstAttendance\\$0");
            // Ticking an attendance item without any display option is refused, and the count
            // below confirms that nothing was written for the group.
            web.PostBack(null, new Dictionary<string, string> { [present] = "1" }, Target(web, "btn_save"));
            Assert.Contains("Select at least one display option", web.Html);
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_DashboardRights where UserGroup_Id=@G", ("@G", group))));

            // Reloads the page for fresh form state before posting again.
            web.Get("Masters/TA_UI_Master_DashboardRights.aspx?gId=" + group);
            // With chkbxGrid ticked as well, the save succeeds, and reopening shows only item 0
            // and the grid box checked.
            web.PostBack(null, new Dictionary<string, string> { [present] = "1", [Field(web, "chkbxGrid")] = "on" }, Target(web, "btn_save"));
            Assert.Contains("Dashboard rights saved successfully", web.Html);
            web.Get("Masters/TA_UI_Master_DashboardRights.aspx?gId=" + group);
            Assert.Matches("<input[^>]*chklstAttendance_0[^>]*checked", web.Html);
            Assert.DoesNotMatch("<input[^>]*chklstAttendance_1[^>]*checked", web.Html);
            Assert.Matches("<input[^>]*chkbxGrid[^>]*checked", web.Html);
        }
    }

    [Fact]
    public void UserDashboardAndEmployeePanelOpen()
    {
        using (var web = LoggedIn())
        {
            web.Get("UserDashboard.aspx");
            // Seven panels on the user dashboard each carry the Present / Absent caption.
            Assert.Equal(7, Regex.Matches(web.Html, "Present / Absent").Count);
            web.Get("EmployeePanel.aspx");
            Assert.Contains("Masters/UserProfile.aspx", web.Html);
        }
    }

    [Fact]
    public void DayMarksFollowLeaveHolidayPunchesAndTheDate()
    {
        // Last month lies fully in the past, so every day gets a mark instead of an empty one.
        var month = MonthStart(-1);
        int type = LeaveType();
        // Leave on day 2 (AddDays(1)); a holiday on days 2-3; a restricted holiday of type Y on
        // day 5; punches at 09:15 and 17:45 on day 4.
        Db.Scalar("insert into TA_Tbl_LeaveApplication(Employee_Auto_Id, LeaveType_Id, From_Date, To_Date) values(@E, @T, @D, @D); " +
            "insert into TA_Tbl_Holiday(Holiday_Type, Holiday_FromDate, Holiday_ToDate, Holiday_Description, YearSettings_Id) values('G', @D, @H, 'G34t holiday', 1), ('Y', @R, @R, 'G34t restricted', 1); " +
            "insert into TA_Tbl_RawData(Terminal_Id, SwipeCardNo, PunchTime) values(1, 'G34tCARD', @In), (1, 'G34tCARD', @Out)",
            ("@E", employee), ("@T", type), ("@D", month.AddDays(1)), ("@H", month.AddDays(2)), ("@R", month.AddDays(4)),
            ("@In", month.AddDays(3).AddHours(9).AddMinutes(15)), ("@Out", month.AddDays(3).AddHours(17).AddMinutes(45)));
        // Table 0 holds one row per day of the month and table 1 a summary row.
        var ds = new Dashboard().GetMyCalendarDataforIndividual(month.ToString("yyyy-MM-dd"), employee.ToString());
        // Row index d - 1 is day d of the month.
        Func<int, DataRow> dayRow = d => ds.Tables[0].Rows[d - 1];
        Assert.Equal("L", dayRow(2)["AttendanceData"]);      // leave wins over the holiday of the same day
        Assert.Equal("H", dayRow(3)["AttendanceData"]);
        Assert.Equal("P", dayRow(4)["AttendanceData"]);
        Assert.Equal("09:15", dayRow(4)["InTime"]);
        // 17:45 minus 09:15 gives 08:30 worked.
        Assert.Equal("08:30", dayRow(4)["hrsWork"]);
        Assert.Equal("A", dayRow(5)["AttendanceData"]);      // a restricted holiday is no day off
        var sum = ds.Tables[1].Rows[0];
        // One present (day 4), one leave (day 2) and one holiday (day 3 only, since day 2 counts
        // as leave).
        Assert.Equal(new[] { "1", "1", "1" }, new[] { sum["Present"], sum["Leave"], sum["Holiday"] }.Select(Convert.ToString));
        // The absent total equals the number of day rows marked A.
        Assert.Equal(ds.Tables[0].Select("AttendanceData='A'").Length.ToString(), Convert.ToString(sum["Absent"]));

        // Next month's days lie in the future and all get an empty mark.
        var future = new Dashboard().GetMyCalendarDataforIndividual(MonthStart(1).ToString("yyyy-MM-dd"), employee.ToString());
        Assert.All(future.Tables[0].Rows.Cast<DataRow>(), r => Assert.Equal("", r["AttendanceData"]));
    }

    [Fact]
    public void LateAndEarlyComeFromTheAllocatedShift()
    {
        var month = MonthStart(-1);
        // A 09:00 to 18:00 shift; Clear does not match shift rows, hence the finally below.
        int shift = Insert("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime, Shift_TotalWorkingHours) values('G34t Day', 'G34tD', '09:00', '18:00', '09:00')");
        try
        {
            // Day4Shift allocates the shift to day 4 of last month, and the punches at 09:20 and
            // 17:00 fall on that day (AddDays(3)).
            Db.Scalar("insert into TA_Tbl_PermanentShiftAllocation(EmployeeId, Year, Month, Day4Shift) values(@E, @Y, @M, @S); " +
                "insert into TA_Tbl_RawData(Terminal_Id, SwipeCardNo, PunchTime) values(1, 'G34tCARD', @In), (1, 'G34tCARD', @Out)",
                ("@E", employee), ("@Y", month.Year), ("@M", month.Month), ("@S", shift), ("@In", month.AddDays(3).AddHours(9).AddMinutes(20)), ("@Out", month.AddDays(3).AddHours(17)));
            // Rows[3] is day 4.
            var row = new Dashboard().GetMyCalendarDataforIndividual(month.ToString("yyyy-MM-dd"), employee.ToString()).Tables[0].Rows[3];
            Assert.Equal("G34t Day", row["ShiftName"]);
            // 09:20 against a 09:00 start is 00:20 late; 17:00 against an 18:00 end is 01:00
            // early.
            Assert.Equal("00:20", row["LateIn"]);
            Assert.Equal("01:00", row["EarlyOut"]);
        }
        finally
        {
            // Runs even when an assertion fails, so the shift and its allocation never outlive the
            // test.
            Db.Scalar("delete from TA_Tbl_PermanentShiftAllocation where EmployeeId=@E; delete from TA_Tbl_Shift where Shift_Id=@S", ("@E", employee), ("@S", shift));
        }
    }

    [Fact]
    public void TeamIsWhoReportsToTheUser()
    {
        var dash = new Dashboard();
        // With nobody reporting to the employee, the sanction query returns no rows.
        Assert.Equal(0, dash.GetIsSanctionUser(employee.ToString()).Tables[0].Rows.Count);
        // Leave_Sanc_Authority set to the employee's id makes the new member report to them.
        int member = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Leave_Sanc_Authority) values('G34tM2', 'G34t Member', @E)", ("@E", employee));
        Db.Scalar("insert into TA_Tbl_LeaveApplication(Employee_Auto_Id, LeaveType_Id, From_Date, To_Date) values(@M, @T, curdate(), curdate())", ("@M", member), ("@T", LeaveType()));
        // One row once a member reports to the employee and has a leave application for today.
        Assert.Equal(1, dash.GetIsSanctionUser(employee.ToString()).Tables[0].Rows.Count);
        // The team calendar's first cell starts with the member's name and a ~ for the manager;
        // for the member, who has no reports, the cell is empty.
        Assert.StartsWith("G34t Member~", Convert.ToString(dash.GetMyCalendarDataTeam("Administrator", employee.ToString()).Tables[0].Rows[0][0]));
        Assert.Equal("", Convert.ToString(dash.GetMyCalendarDataTeam("Administrator", member.ToString()).Tables[0].Rows[0][0]));
    }

    [Fact]
    public void DashboardRightsAreKeptPerGroupAndItem()
    {
        int group = Insert("insert into TA_Tbl_UserGroup(GroupName) values('G34t rights')");
        var rights = new userRightsEventData();
        // Table 3 holds the group's saved display options and is empty before any save.
        Assert.Equal(0, rights.SelectDashboardRights(group).Tables[3].Rows.Count);
        // Two saves for the same group and item 12; the assertions read the values left by the
        // second, so it replaces the first instead of adding a row.
        rights.InsertDashboardRightDetails("G34t rights", 12, 1, 0, 0, 1, 1);
        rights.InsertDashboardRightDetails("G34t rights", 12, 0, 0, 1, 1, 0);
        var ds = rights.SelectDashboardRights(group);
        Assert.Equal("0", Convert.ToString(ds.Tables[2].Select("DataId=12")[0]["ViewPrev"]));
        Assert.Equal(new[] { "0", "0", "1" }, ds.Tables[3].Rows[0].ItemArray.Select(Convert.ToString).ToArray());
        // Table 0 holds eight rows, and table 4 gives the group's name.
        Assert.Equal(8, ds.Tables[0].Rows.Count);
        Assert.Equal("G34t rights", ds.Tables[4].Rows[0]["groupName"]);
    }

    [Fact]
    public void ProfileUpdateKeepsQuotesAndAPhotoOfNoneClearsIt()
    {
        // The name is passed with a doubled quote and stored with one; a null photo leaves Photo
        // as DBNull.
        new EmployeeEventData().UpdateEmployeeProfile(employee, "G34t D''Souza", "", "", "", "", "O+", "1990-02-03", "", "", "", "Single", 0, 0, null);
        var row = new EmployeeEventData().Select_EmployeeDetailsbyId(employee).Tables[0].Rows[0];
        Assert.Equal("G34t D'Souza", row["Employee_FirstName"]);
        // The yyyy-MM-dd text is stored as a date.
        Assert.Equal(new DateTime(1990, 2, 3), Convert.ToDateTime(row["DateofBirth"]));
        Assert.Equal(DBNull.Value, row["Photo"]);
    }

    [Fact]
    public void DashboardOpensInTheUnlicensedLandingState()
    {
        // A group without dashboard display (the login turns the dashboard's counts on for a group whose dashboard rights display it).
        Db.Scalar("update TA_Tbl_Login set UserGroup_Id=@G where Login_Name='g34t'", ("@G", Insert("insert into TA_Tbl_UserGroup(GroupName) values('G34t landing')")));
        using (var web = LoggedIn())
        {
            web.Get("DashBoard.aspx");
            // The landing state shows Demo Version and renders no present-count label.
            Assert.Contains("Demo Version", web.Html);
            Assert.DoesNotContain("lblCountPresent", web.Html);
        }
    }

    [Fact]
    public void DeviationDashboardListsTheEmployeesAndWhoIsExpected()
    {
        using (var web = LoggedIn())
        {
            web.Get("Dashboard_Quavilor.aspx");
            Assert.Matches("G34tME</td><td>G34t Person</td><td>Active", web.Html);
            // Reads the number after ExpectedValue"> in the page; a punch by the employee now
            // lowers it by exactly one.
            int expected = int.Parse(Regex.Match(web.Html, "ExpectedValue\">(\\d+)").Groups[1].Value);
            Db.Scalar("insert into TA_Tbl_RawData(Terminal_Id, SwipeCardNo, PunchTime) values(1, 'G34tCARD', now())");
            web.Get("Dashboard_Quavilor.aspx");
            Assert.Equal(expected - 1, int.Parse(Regex.Match(web.Html, "ExpectedValue\">(\\d+)").Groups[1].Value));
        }
    }

    [Fact]
    public void DayCountsTakePunchesLeaveAndHolidays()
    {
        var day = DateTime.Today.AddDays(-1);
        var dash = new Dashboard();
        // Counts are read before the inserts, so the assertions compare differences and other data
        // in the database does not matter.
        var before = dash.GetDashboardCounts(day, 0).Tables[0].Rows[0];
        int onLeave = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name) values('G34tL', 'G34t Leave')");
        // The new employee is on leave for yesterday, while the constructor's employee punches at
        // 09:00 that day.
        Db.Scalar("insert into TA_Tbl_LeaveApplication(Employee_Auto_Id, LeaveType_Id, From_Date, To_Date) values(@E, @T, @D, @D); " +
            "insert into TA_Tbl_RawData(Terminal_Id, SwipeCardNo, PunchTime) values(1, 'G34tCARD', @P)", ("@E", onLeave), ("@T", LeaveType()), ("@D", day), ("@P", day.AddHours(9)));
        var after = dash.GetDashboardCounts(day, 0).Tables[0].Rows[0];
        // Reads a count column of a row as a long.
        Func<DataRow, string, long> n = (r, c) => Convert.ToInt64(r[c]);
        Assert.Equal(n(before, "Present") + 1, n(after, "Present"));
        Assert.Equal(n(before, "LeaveTaken") + 1, n(after, "LeaveTaken"));
        Assert.Equal(n(before, "Absent") - 1, n(after, "Absent"));     // the employee made in the constructor punched; the new one is on leave
        Assert.Equal(n(before, "TotalEmployee") + 1, n(after, "TotalEmployee"));
        // Three days ahead, nobody is counted absent.
        var future = dash.GetDashboardCounts(DateTime.Today.AddDays(3), 0).Tables[0].Rows[0];
        Assert.Equal(0L, n(future, "Absent"));
    }

    [Fact]
    public void DeviationDataMarksEachDayAndListsBlockedEmployees()
    {
        var day = DateTime.Today.AddDays(-2);
        Db.Scalar("insert into TA_Tbl_RawData(Terminal_Id, SwipeCardNo, PunchTime) values(1, 'G34tCARD', @In), (1, 'G34tCARD', @Out); " +
            "insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Is_Active) values('G34tB', 'G34t Blocked', 0)", ("@In", day.AddHours(8)), ("@Out", day.AddHours(16)));
        // Mode A over two days for the code G34tME, with the day before yesterday punched from
        // 08:00 to 16:00.
        var ds = new Dashboard().GetDashboardData_Quavilor("A", day.ToString("yyyy-MM-dd"), day.AddDays(1).ToString("yyyy-MM-dd"), "G34tME", "1", "Administrator", 1, 1, 1, 1, 1, 0, day.Year);
        // The punched day is P with its in and out times; the next day has no punches and is A
        // with empty times.
        Assert.Equal(new[] { "P|08:00|16:00", "A||" }, ds.Tables[0].Rows.Cast<DataRow>().Select(r => r["Status"] + "|" + r["InTime"] + "|" + r["OutTime"]).ToArray());
        // Table 2 holds one row for each of the two days.
        Assert.Equal(2, ds.Tables[2].Rows.Count);
        // Mode BE with the code of an employee whose Is_Active is 0 gives Blocked in table 1.
        Assert.Equal("Blocked", new Dashboard().GetDashboardData_Quavilor("BE", "", "", "G34tB", "1", "", 1, 1, 1, 1, 1, 0, day.Year).Tables[1].Rows[0]["Status"]);
    }

    [Fact]
    public void DeviationDataGivesADayAfterTodayNoStatus()
    {
        // A week that ends after today: today the employee who has not punched is absent, tomorrow is neither present nor absent.
        var ds = new Dashboard().GetDashboardData_Quavilor("WD", DateTime.Today.ToString("yyyy-MM-dd"), DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"), "G34tME", "1", "Administrator", 1, 1, 1, 1, 1, 1, DateTime.Today.Year);
        // Today is A and tomorrow has an empty status.
        Assert.Equal(new[] { "A", "" }, ds.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["Status"])).ToArray());
        // Table 2's per-day counts: today one absent and none present, tomorrow zero of each.
        Assert.Equal(new[] { "1|0", "0|0" }, ds.Tables[2].Rows.Cast<DataRow>().Select(r => r["Absent"] + "|" + r["Present"]).ToArray());
    }
}
