/*
 * Exercises three site pages against rows the tests write straight into the database: the
 * temporary week-off list, the year setting page and the raw data report. The constructor clears
 * leftovers and then adds a login, a unit and one employee whose code, name and card are the same
 * tagged value; Dispose clears the same rows again. Punch adds a raw punch and then stamps the
 * status onto that card's processed row for the day. Each test signs in through LoggedIn and then
 * checks the returned HTML or reads the database.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>The temporary week-off list, the year settings' shift carry and the raw data report read the processed attendance and the shift allocations
/// through the running site.</summary>
public class ProcessedDataTests : IDisposable
{
    // Employees, cards, units, shifts and reasons start with the tag; punches and week-offs are in March 1997; the year made is six years ahead.
    const string Tag = "J03t";
    /// <summary>
    /// Prefix of the report page's control names; the raw data test joins it to a field id to build
    /// each posted name.
    /// </summary>
    const string P = "ctl00$BodyContentPHRpt$";
    /// <summary>
    /// Clear deletes inactive year settings of this year and every shift allocation of this year,
    /// so a later run starts with none for it.
    /// </summary>
    static readonly int NewYear = DateTime.Today.Year + 6;
    /// <summary>
    /// The tag plus the first eight hex digits of a new Guid, so each test instance gets its own
    /// employee, and Clear's 'J03t%' patterns still match it.
    /// </summary>
    readonly string code = Tag + Guid.NewGuid().ToString("N").Substring(0, 8);
    readonly int unit, employee;

    public ProcessedDataTests()
    {
        // Clearing first lets the inserts below succeed even when an interrupted run left rows
        // behind.
        Clear();
        // The stored password is Index.PasswordHash of the same text, so LoggedIn can sign in with
        // "j03t" twice.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('j03t', @P, 1, 1)", ("@P", Index.PasswordHash("j03t")));
        unit = Insert("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values('J03t unit', 1, 0)");
        employee = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Gender, Is_Active, SwipeCardNo) values(@C, @C, @U, 'Male', 1, @C)", ("@C", code), ("@U", unit));
    }

    public void Dispose() => Clear();

    /// <summary>
    /// Week-off level rows are found through their week-off's reason, so they are deleted before
    /// the week-offs; allocations are found through employee codes, so they go before the
    /// employees.
    /// </summary>
    static void Clear() => Db.Scalar("delete from TA_Tbl_Login where Login_Name='j03t'; " +
        "delete from TA_Tbl_PermanentShiftAllocation where Year=@Y or EmployeeId in (select Employee_Auto_Id from TA_Tbl_Employee where Employee_Code_Id like 'J03t%'); " +
        "delete from TA_Tbl_YearSettings where Is_Active=0 and year(From_Date)=@Y; delete from TA_Tbl_Shift where Shift_Name like 'J03t%'; " +
        "delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'J03t%'; delete from TA_Tbl_RawData where SwipeCardNo like 'J03t%'; " +
        "delete from TA_Tbl_Temporary_WeeklyOff_Levels where TempWeekday_Id in (select TempWeekday_Id from TA_Tbl_Temporary_WeeklyOff where Reason like 'J03t%'); " +
        "delete from TA_Tbl_Temporary_WeeklyOff where Reason like 'J03t%'; delete from TA_Tbl_Employee where Employee_Code_Id like 'J03t%'; " +
        "delete from TA_Tbl_OrgLevel where Level_Name like 'J03t%'", ("@Y", NewYear));

    /// <summary>
    /// Appends select last_insert_id() so the same call returns the new row's auto id, which
    /// depends on both statements running in the one Db.Scalar call.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("j03t", "j03t");
        web.Get("landing.aspx");
        return web;
    }

    /// <summary>
    /// Finds a postback target ending in the id, whether written as __doPostBack with a plain or
    /// encoded quote or as WebForm_DoPostback with &amp;quot;; returns "" when nothing matches.
    /// </summary>
    static string Target(SiteClient web, string id) =>
        Regex.Match(web.Html, "(?:__doPostBack\\((?:'|&#39;)|WebForm_DoPostback\\(&quot;)([^'&]*" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;

    /// <summary>The employee's punch (its card's processed day created by the raw data trigger), the day processed with the code given ('' not processed).</summary>
    void Punch(string at, string attendance)
    {
        // Date is compared as text, so the punch time is formatted day first: 1997-03-05 09:00
        // matches '05/03/1997'. The update changes nothing if no processed row exists yet for that
        // card and day.
        Db.Scalar("insert into TA_Tbl_RawData(Terminal_Id, SwipeCardNo, PunchTime) values(0, @C, @T); update TA_Tbl_ProcessedData set LeaveType=@L where Employee_Code_Id=@C and `Date`=date_format(@T, '%d/%m/%Y')",
            ("@C", code), ("@T", DateTime.Parse(at)), ("@L", attendance));
    }

    [Fact]
    public void ATemporaryWeekOffWithProcessedDaysCannotBeTicked()
    {
        // The fifth is marked P; the sixth keeps an empty status, which stands for not processed.
        Punch("1997-03-05 09:00", "P");
        Punch("1997-03-06 09:00", "");
        int processed = Insert("insert into TA_Tbl_Temporary_WeeklyOff(Temporary_FromDate, Temporary_ToDate, Closing_Time, Reason) values('1997-03-05', '1997-03-05', '06:00 PM', 'J03t done')");
        int open = Insert("insert into TA_Tbl_Temporary_WeeklyOff(Temporary_FromDate, Temporary_ToDate, Closing_Time, Reason) values('1997-03-06', '1997-03-06', '06:00 PM', 'J03t open')");
        Db.Scalar("insert into TA_Tbl_Temporary_WeeklyOff_Levels(TempWeekday_Id, LevelId) values(@A, @U), (@B, @U)", ("@A", processed), ("@B", open), ("@U", unit));
        using (var web = LoggedIn())
        {
            web.Get("Organization Settings/Organization_Tempweekdaylist.aspx");
            // Returns the whole input tag of the checkbox whose value is the week-off id, or "" if
            // the list has none.
            string box(int id) => Regex.Match(web.Html, "<input[^>]*type=\"checkbox\"[^>]*value=\"" + id + "\"[^>]*>").Value;
            Assert.Contains("disabled", box(processed));
            // Without this check, an absent box would be "" and the DoesNotContain below would
            // pass anyway.
            Assert.NotEqual("", box(open));
            Assert.DoesNotContain("disabled", box(open));
        }
    }

    [Fact]
    public void ANewYearSettingCarriesTheEmployeesShiftAllocation()
    {
        int shift = Insert("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime) values('J03t day', 'J03t', '09:00', '17:00')");
        // Day10 holds the shift and Day11 holds -1 in January of this year; the test checks that
        // the same two values appear in the new year's allocation.
        Db.Scalar("insert into TA_Tbl_PermanentShiftAllocation(EmployeeId, Year, Month, Day10Shift, Day11Shift) values(@E, @Y, 1, @S, -1)", ("@E", employee), ("@Y", DateTime.Today.Year), ("@S", shift));
        using (var web = LoggedIn())
        {
            web.Get("Organization Settings/Organization_YearSetting.aspx");
            // Asks for January to December of NewYear with chkShift and ChbSunday ticked.
            web.PostBack(null, Fields(web, "ddlStartMonth", "1", "ddlStartYear", NewYear.ToString(), "ddlEndMonth", "12", "ddlEndYear", NewYear.ToString(), "chkShift", "on", "ChbSunday", "on"),
                Target(web, "btn_Add"));
            Assert.Contains("alert('Year setting saved successfully.", web.Html);
        }
        // Steps back from 31 December to the last Sunday of the year; that Sunday is on or after
        // the 25th, so the Saturday before it is still in December.
        DateTime sunday = new DateTime(NewYear, 12, 31);
        while (sunday.DayOfWeek != DayOfWeek.Sunday) sunday = sunday.AddDays(-1);
        // Reads the Day{n}Shift column of December in NewYear for the employee; a missing row
        // gives "".
        string day(DateTime d) => Convert.ToString(Db.Scalar("select Day" + d.Day + "Shift from TA_Tbl_PermanentShiftAllocation where EmployeeId=@E and Year=@Y and Month=12",
            ("@E", employee), ("@Y", NewYear)));
        Assert.Equal("-1", day(sunday));
        Assert.Equal(shift.ToString(), day(sunday.AddDays(-1)));
    }

    [Fact]
    public void TheRawDataReportsProcessedChoiceListsOnlyProcessedPunches()
    {
        // 08:59 lies on a processed day and 10:01 on an unprocessed one, so the report must show
        // only the first time.
        Punch("1997-03-05 08:59", "P");
        Punch("1997-03-06 10:01", "");
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_RawData.aspx");
            // rblProcessType 1 picks processed punches, and btn_View is posted as the event
            // target.
            web.PostBack(null, new Dictionary<string, string> { [P + "txtEmployeeId"] = code, [P + "txtFromDate"] = "01-Mar-1997", [P + "txtToDate"] = "31-Mar-1997", [P + "rblProcessType"] = "1" },
                P + "btn_View");
            // Takes the viewer address from the window.open script and removes its script escapes
            // before it is requested.
            string url = Regex.Unescape(Regex.Match(web.Html, "window\\.open\\('(TA_UI_Report_ReportViewer\\.aspx\\?[^']*)'").Groups[1].Value);
            Assert.Contains("ProcessType=1", url);
            web.Get("Reports/" + url);
            Assert.Contains("08:59:00", web.Html);
            Assert.DoesNotContain("10:01:00", web.Html);
        }
    }
}
