/*
 * Integration tests that drive the running site through SiteClient and then call the data classes
 * directly to check their business rules. On the site side, a test logs in, loads a page and finds
 * the server-side names of fields and link buttons with regular expressions over the HTML. It then
 * posts the form back and compares the text of the page's alert() calls. Because xUnit builds a
 * new instance for every test, the constructor runs before each one: it clears rows carrying the
 * tag and resets the active year's holiday limits, then reads the active year's id and date range.
 * Static helpers insert units, holidays, temporary weekdays and weekly offs straight into the
 * database and return their ids, so a test can arrange data without going through the pages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The year and holiday tests change the active year and the holiday settings: they run alone, after the others.</summary>
[CollectionDefinition("YearHoliday", DisableParallelization = true)]
public class YearHolidayCollection { }

/// <summary>Year settings, holidays, temporary weekdays and additional weekly offs through the running site, then the rules of their business methods.</summary>
[Collection("YearHoliday")]
public class YearHolidayTests
{
    // What the tests type in starts with the tag (holiday descriptions, reasons, units, shifts); each test first clears what earlier runs left.
    const string Tag = "G10t ";
    /// <summary>
    /// Static and read once, so every test in a run uses the same day even if the run crosses
    /// midnight.
    /// </summary>
    static readonly DateTime Today = DateTime.Today;
    /// <summary>
    /// Set in the constructor from the active year. Tests place their holidays and weekdays at
    /// offsets from yearStart so the dates always fall inside that year.
    /// </summary>
    readonly DateTime yearStart, yearEnd;
    /// <summary>
    /// Id of the year that is active when the test starts. The year tests compare against it and
    /// restore it.
    /// </summary>
    readonly int yearId;

    /// <summary>
    /// Runs before every test and first undoes what earlier runs left behind.
    /// </summary>
    public YearHolidayTests()
    {
        // Child rows go before their parents: restricted-holiday takings and holiday levels before
        // holidays, and weekday levels and shifts before weekdays. Without this order the parent
        // rows could still be referenced. Only inactive years starting eight or more years ahead
        // are removed, which covers every year the tests create (+8, +9, +20, +21) and never the
        // active one. The last statement puts the active year's limits back to 300 global and 5
        // yearly days. This keeps limits saved by an earlier settings test from refusing the
        // holidays later tests insert.
        Db.Scalar(
            "replace into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g10admin', 'ISMvKXpXpadDiUoOSoAfww==', 1, @G); " +
            "delete from TA_Tbl_LeaveRestrictedHoliday where Holiday_Id in (select Holiday_Id from TA_Tbl_Holiday where Holiday_Description like 'G10t %'); " +
            "delete from TA_Tbl_Holiday_Levels where Holiday_Id in (select Holiday_Id from TA_Tbl_Holiday where Holiday_Description like 'G10t %'); " +
            "delete from TA_Tbl_Holiday where Holiday_Description like 'G10t %'; " +
            "delete from TA_Tbl_Temporary_WeeklyOff_Levels where TempWeekday_Id in (select TempWeekday_Id from TA_Tbl_Temporary_WeeklyOff where Reason like 'G10t %'); " +
            "delete from TA_Tbl_Temporary_WeeklyOff_Shifts where TempWeekday_Id in (select TempWeekday_Id from TA_Tbl_Temporary_WeeklyOff where Reason like 'G10t %'); " +
            "delete from TA_Tbl_Temporary_WeeklyOff where Reason like 'G10t %'; " +
            "delete from TA_Tbl_Additional_WeeklyOff where LevelId in (select Level_Id from TA_Tbl_OrgLevel where Level_Name like 'G10t %'); " +
            "delete from TA_Tbl_Shift where Shift_Name like 'G10t %'; delete from TA_Tbl_OrgLevel where Level_Name like 'G10t %'; " +
            "delete from TA_Tbl_HolidaySettings where YearSettings_Id in (select YearSettings_Id from TA_Tbl_YearSettings where Is_Active=0 and year(From_Date)>=year(curdate())+8); " +
            "delete from TA_Tbl_YearSettings where Is_Active=0 and year(From_Date)>=year(curdate())+8; " +
            "replace into TA_Tbl_HolidaySettings(YearSettings_Id, Global_Maxdays, Yearly_Maxdays) select YearSettings_Id, 300, 5 from TA_Tbl_YearSettings where Is_Active=1", ("@G", Db.AdministratorGroup()));
        // Rows[0] throws when no year is active, so every test needs one active year to exist.
        DataRow year = new YearSettingsEventData().GetActiveYearSettings().Tables[0].Rows[0];
        yearId = Convert.ToInt32(year["YearSettings_Id"]);
        // The year's bounds come from a second call, whose row exposes FromDate and ToDate.
        DataRow dates = new cls_Common().GetYearsetting().Tables[0].Rows[0];
        yearStart = (DateTime)dates["FromDate"];
        yearEnd = (DateTime)dates["ToDate"];
    }

    /// <summary>
    /// The tag plus the first 8 of the 32 hex digits of a new GUID. Names are unique within a run
    /// and still match the constructor's like patterns.
    /// </summary>
    static string NewName() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// The day-month-year form the pages display and accept. The fifth of March shows as 05-Mar
    /// followed by the four-digit year, with English month names whatever the machine's culture.
    /// </summary>
    static string Shown(DateTime date) => date.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);

    /// <summary>
    /// Year-month-day text, the form the data classes take for their date arguments.
    /// </summary>
    static string Sql(DateTime date) => date.ToString("yyyy-MM-dd");

    /// <summary>A company (organization unit at level 1).</summary>
    static int Unit(string name) =>
        Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values(@N, 1, 0); select last_insert_id()", ("@N", name)));

    /// <summary>Logged in as an administrator of the tests' own, then on the landing page, which keeps the units in the session.</summary>
    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        // The login the constructor writes on every run, in the administrator group.
        web.Login("g10admin", "admin");
        // The site keeps the units in the session here. Pages with a unit tree are loaded only
        // after this request.
        web.Get("landing.aspx");
        // The caller owns the client and disposes it with using.
        return web;
    }

    /// <summary>
    /// Finds the full name attribute that ends in "$" plus the id, which is the name the server
    /// expects as a form key. When nothing matches, the group is empty and the result is an empty
    /// string.
    /// </summary>
    static string Field(SiteClient web, string id) => Regex.Match(web.Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Groups[1].Value;

    /// <summary>The postback target of a link button, in the grid row that shows the text when one is given.</summary>
    static string Target(SiteClient web, string id, string rowText = null)
    {
        // With a row text, the HTML is split into tr elements and the first one containing the
        // text is searched. Singleline lets the match span line breaks, and the (?!<tr) guard
        // keeps one match from running into the next row. First throws when no row holds the text.
        string html = rowText == null ? web.Html : Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(rowText)).Value;
        // Accepts both postback script forms, with the quote written plain, as &#39; or as &quot;.
        // Returns an empty string when the link is absent, which the delete test relies on.
        return Regex.Match(html, "(?:__doPostBack|WebForm_DoPostback)\\((?:'|&#39;|&quot;)([^'&]*\\$" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;
    }

    /// <summary>The check box of a unit in a tree.</summary>
    static string Box(SiteClient web, string unit) =>
        Regex.Match(web.Html, "name=\"([^\"]*_cs_\\d+)\" type=\"checkbox\"[^>]*/><(?:a|span)[^>]*>" + Regex.Escape(unit) + "<").Groups[1].Value;

    /// <summary>
    /// All alert texts joined with "|". A page with exactly one alert equals its message, and any
    /// second alert makes an equality check fail.
    /// </summary>
    static string Alerts(SiteClient web) => string.Join("|", Regex.Matches(web.Html, "alert\\('([^']*)'").Cast<Match>().Select(m => m.Groups[1].Value));

    /// <summary>
    /// Takes id and value in pairs. An odd count makes idValues[i + 1] throw.
    /// </summary>
    static Dictionary<string, string> Fields(SiteClient web, params string[] idValues)
    {
        var fields = new Dictionary<string, string>();
        for (int i = 0; i < idValues.Length; i += 2)
            fields[idValues[i].Contains("_cs_") ? idValues[i] : Field(web, idValues[i])] = idValues[i + 1];
        return fields;
    }

    /// <summary>
    /// Inserts without going through the page's checks and returns the id InsertHoliday gives back.
    /// "G" and "Y" are the type codes the tests use. The default levels "0" is how the tests make a
    /// holiday for the whole organization, as the clash test shows.
    /// </summary>
    static int Holiday(string type, DateTime from, DateTime to, string description, int yearSettingsId, string levels = "0") =>
        new HolidayEventData().InsertHoliday(type, Sql(from), Sql(to), description, yearSettingsId.ToString(), "1", levels);

    /// <summary>
    /// One TA_Tbl_Holiday_Levels element per unit, so Levels(5, 7) lists LevelId 5 and then 7. With
    /// no units the result is an empty DocumentElement.
    /// </summary>
    static string Levels(params int[] units) => "<DocumentElement>" + string.Concat(units.Select(u => "<TA_Tbl_Holiday_Levels><LevelId>" + u + "</LevelId></TA_Tbl_Holiday_Levels>")) + "</DocumentElement>";

    /// <summary>
    /// A one-day entry, since from and to are the same day.
    /// </summary>
    static int Weekday(DateTime from, string reason, params int[] units)
    {
        new TempWeekdayEvendata().InsertWeekday(Sql(from), Sql(from), "06:00 PM", reason, 1, Levels(units), 0, "");
        // The insert returns no id, so it is read back as the highest id carrying the reason. The
        // reason comes from NewName, so it points to this entry.
        return Convert.ToInt32(Db.Scalar("select max(TempWeekday_Id) from TA_Tbl_Temporary_WeeklyOff where Reason=@R", ("@R", reason)));
    }

    /// <summary>
    /// Saturday of the second week unless told otherwise.
    /// </summary>
    static int WeeklyOff(int unit, string day = "Saturday", string week = "Second Week")
    {
        new userRightsEventData().InsertAddWeeklyOff(day, week, 1, Levels(unit), 0);
        // The unit is a fresh one from Unit, so the highest id for it is the row just inserted.
        return Convert.ToInt32(Db.Scalar("select max(Addl_WeeklyOff_Id) from TA_Tbl_Additional_WeeklyOff where LevelId=@L", ("@L", unit)));
    }

    [Fact]
    public void TheYearPageListsACreatedYearRefusesAnOverlapAndDeletesIt()
    {
        // Eight years ahead cannot clash with the active year, and the constructor removes it on
        // the next run if the delete step fails.
        int y = Today.Year + 8;
        using (var web = LoggedIn())
        {
            web.Get("Organization Settings/Organization_YearSetting.aspx");
            web.PostBack(null, Fields(web, "ddlStartMonth", "1", "ddlStartYear", y.ToString(), "ddlEndMonth", "12", "ddlEndYear", y.ToString()), Target(web, "btn_Add"));
            Assert.Equal("Year setting saved successfully.", Alerts(web));
            web.Get("Organization Settings/Organization_YearSetting.aspx");
            // The new year's id is read from the option whose text spells out its months.
            string id = Regex.Match(web.Html, "<option value=\"(\\d+)\"[^>]*>January " + y + " - December " + y + "<").Groups[1].Value;
            Assert.NotEqual("", id);
            // June of y to May of y+1 shares five months with the year just saved.
            web.PostBack(null, Fields(web, "ddlStartMonth", "6", "ddlStartYear", y.ToString(), "ddlEndMonth", "5", "ddlEndYear", (y + 1).ToString()), Target(web, "btn_Add"));
            Assert.Equal("The year overlaps a year that already exists.", Alerts(web));
            web.Get("Organization Settings/Organization_YearSetting.aspx");
            // The active year is refused before the created one is deleted.
            web.PostBack(null, Fields(web, "lst_Currentyear", yearId.ToString()), Target(web, "btn_DeleteYear"));
            Assert.Equal("The current year cannot be deleted.", Alerts(web));
            web.Get("Organization Settings/Organization_YearSetting.aspx");
            web.PostBack(null, Fields(web, "lst_Currentyear", id), Target(web, "btn_DeleteYear"));
            Assert.Equal("Year setting deleted successfully.", Alerts(web));
            web.Get("Organization Settings/Organization_YearSetting.aspx");
            Assert.DoesNotContain("January " + y + " - December " + y, web.Html);
        }
    }

    [Fact]
    public void AYearSetAsCurrentBecomesTheActiveYear()
    {
        // Nine years ahead keeps it apart from the year the previous test creates.
        int y = Today.Year + 9;
        var years = new YearSettingsEventData();
        int id = years.InsertYearsettingDetails("January", y, "December", y, "1/1/" + y, "12/31/" + y, "1");
        // The finally block restores the active year even when an assertion fails. Otherwise every
        // later test would run against the wrong year.
        try
        {
            using (var web = LoggedIn())
            {
                web.Get("Organization Settings/Organization_YearSetting.aspx");
                web.PostBack(null, Fields(web, "lst_Currentyear", id.ToString()), Target(web, "btn_SetCurrentyear"));
                Assert.Equal("The current year has been changed.", Alerts(web));
                web.Get("Organization Settings/Organization_YearSetting.aspx");
                Assert.Contains("Year : January " + y + " - December " + y, web.Html);
            }
        }
        finally
        {
            // The active year is switched back first, because the active year cannot be deleted.
            years.UpdateYearSettingId(yearId);
            years.DeleteYearSettingYearSetting(id);
        }
        Assert.Equal(yearId, Convert.ToInt32(years.GetActiveYearSettings().Tables[0].Rows[0]["YearSettings_Id"]));
    }

    [Fact]
    public void TheHolidaySettingsShowWhatWasSavedAndRefuseAMaximumBelowTheDefinedHolidays()
    {
        using (var web = LoggedIn())
        {
            web.Get("Organization Settings/Organization_HolidaySetting.aspx");
            // Saves 250 global and 4 yearly days. The constructor resets them before the next
            // test.
            web.PostBack(null, Fields(web, "txt_GolbalHoliday", "250", "txt_YearlyHoliday", "4"), Target(web, "btn_Add"));
            Assert.Equal("Holiday settings saved successfully.", Alerts(web));
            web.Get("Organization Settings/Organization_HolidaySetting.aspx");
            // The value attribute comes before the name in the rendered input, which is why the
            // pattern runs from value to id.
            Assert.Matches("value=\"250\"[^>]*txt_GolbalHoliday", web.Html);
            Assert.Matches("value=\"4\"[^>]*txt_YearlyHoliday", web.Html);
            // The count is in days. The holiday inserted next runs from yearStart to two days
            // later, so it adds 3.
            int defined = new HolidaySettingsEventData().GetNumberofGlobalHolidays() + 3;
            Holiday("G", yearStart, yearStart.AddDays(2), NewName(), yearId);
            web.Get("Organization Settings/Organization_HolidaySetting.aspx");
            Assert.Contains("lbl_GlobalHoliday\">" + defined + "<", web.Html);
            // One below the defined days must be refused, with the message written into the page
            // rather than an alert.
            web.PostBack(null, Fields(web, "txt_GolbalHoliday", (defined - 1).ToString()), Target(web, "btn_Add"));
            Assert.Contains("The max. number of global holidays cannot be less than the number of defined global holidays.", web.Html);
        }
    }

    [Fact]
    public void AnAddedHolidayShowsInTheListAndAClashOrADateOutsideTheYearIsRefused()
    {
        string name = NewName();
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_HolidayAdd.aspx");
            // The same field set is posted three times, changing only the dates before the last
            // post.
            var holiday = Fields(web, "ddl_Holidaytype", "Global Holiday", "txt_HFromDate", Shown(Today), "txt_HToDate", Shown(Today), "txt_HDescription", name);
            web.PostBack(null, holiday, Target(web, "btn_save"));
            Assert.Equal("Holiday saved successfully.", Alerts(web));
            web.Get("Masters/TA_UI_Master_Holiday.aspx");
            // The list shows the date cell directly followed by the description cell.
            Assert.Matches(Shown(Today) + "</td><td[^>]*>" + name, web.Html);
            web.Get("Masters/TA_UI_Master_HolidayAdd.aspx");
            // The same dates again now clash with the holiday just saved.
            web.PostBack(null, holiday, Target(web, "btn_save"));
            Assert.Equal("A holiday has been declared already on these dates.", Alerts(web));
            web.Get("Masters/TA_UI_Master_HolidayAdd.aspx");
            // Both dates move to the day after the year ends. The keys are resolved again on the
            // page just loaded.
            holiday[Field(web, "txt_HFromDate")] = holiday[Field(web, "txt_HToDate")] = Shown(yearEnd.AddDays(1));
            web.PostBack(null, holiday, Target(web, "btn_save"));
            Assert.Equal("Select dates within the current year.", Alerts(web));
        }
    }

    [Fact]
    public void AModifiedHolidayShowsItsNewDescriptionInTheList()
    {
        string name = NewName(), changed = NewName();
        int unit = Unit(NewName());
        // A restricted holiday tied to a fresh unit, entered without the page.
        Holiday("Y", Today, Today, name, yearId, Levels(unit));
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_Holiday.aspx");
            // Clicks the edit link in the row showing the old description.
            web.PostBack(eventTarget: Target(web, "EditLinkButton", name));
            // The form comes back filled with the current description.
            Assert.Contains("value=\"" + name + "\"", web.Html);
            web.PostBack(null, Fields(web, "txt_HDescription", changed), Target(web, "btn_modify"));
            Assert.Equal("Holiday modified successfully.", Alerts(web));
            web.Get("Masters/TA_UI_Master_Holiday.aspx");
            Assert.Contains(changed, web.Html);
            Assert.DoesNotContain(name, web.Html);
        }
    }

    [Fact]
    public void TheHolidayListDeletesAHolidayButNotOneAnEmployeeTook()
    {
        string free = NewName(), taken = NewName();
        Holiday("Y", yearStart.AddDays(3), yearStart.AddDays(3), free, yearId);
        int takenId = Holiday("Y", yearStart.AddDays(4), yearStart.AddDays(4), taken, yearId);
        // Records that employee 1 took this holiday, which must take away its delete link.
        Db.Scalar("insert into TA_Tbl_LeaveRestrictedHoliday(Employee_Auto_Id, Holiday_Id) values(1, @H)", ("@H", takenId));
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_Holiday.aspx");
            // An empty target means the taken holiday's row has no delete link at all.
            Assert.Equal("", Target(web, "btnDelete", taken));
            web.PostBack(eventTarget: Target(web, "btnDelete", free));
            Assert.Equal("Holiday deleted successfully.", Alerts(web));
            web.Get("Masters/TA_UI_Master_Holiday.aspx");
            Assert.DoesNotContain(free, web.Html);
            Assert.Contains(taken, web.Html);
        }
    }

    [Fact]
    public void ATemporaryWeekdayForAUnitShowsInTheListAndIsRefusedOnAGlobalHolidayOrTwice()
    {
        string unitName = NewName(), reason = NewName();
        int unit = Unit(unitName);
        // A global holiday for the whole organization on the first day of the range posted below.
        int holiday = Holiday("G", Today, Today, NewName(), yearId);
        using (var web = LoggedIn())
        {
            web.Get("Organization Settings/Organization_TemporaryWeekday.aspx");
            // The unit's tree check box is ticked, and the range runs from today to tomorrow.
            var weekday = Fields(web, Box(web, unitName), "on", "txtWeekFromDate", Shown(Today), "txtWeekToDate", Shown(Today.AddDays(1)), "txt_closingtime", "06:00 PM", "txt_Reason", reason);
            web.PostBack(null, weekday, Target(web, "btn_Save"));
            Assert.Equal("A global holiday falls on this date.", Alerts(web));
            // Removes the clashing holiday for good, so the same form can now be saved.
            new HolidayEventData().DeleteHolidayDetails(holiday.ToString(), "PermanentDelete", 1);
            web.Get("Organization Settings/Organization_TemporaryWeekday.aspx");
            web.PostBack(null, weekday, Target(web, "btn_Save"));
            Assert.Equal("Temporary weekday saved successfully.", Alerts(web));
            object id = Db.Scalar("select TempWeekday_Id from TA_Tbl_Temporary_WeeklyOff where Reason=@R", ("@R", reason));
            // The stored end date must be tomorrow, which shows the range was kept and not cut to
            // one day.
            Assert.Equal(Today.AddDays(1), Convert.ToDateTime(Db.Scalar("select Temporary_ToDate from TA_Tbl_Temporary_WeeklyOff where Reason=@R", ("@R", reason))));
            web.Get("Organization Settings/Organization_Tempweekdaylist.aspx");
            Assert.Contains("Organization_TemporaryWeekday.aspx?TempWeekDayId=" + id + "'>" + Shown(Today), web.Html);
            web.Get("Organization Settings/Organization_TemporaryWeekday.aspx");
            // The same unit and dates again clash with the entry just saved.
            web.PostBack(null, weekday, Target(web, "btn_Save"));
            Assert.Equal("A temporary weekday already exists on this date for a selected organization unit.", Alerts(web));
        }
    }

    [Fact]
    public void TheTemporaryWeekdayListFiltersByDateAndDeletesTheTickedEntries()
    {
        int unit = Unit(NewName());
        // Entries on days 10 and 20 of the year for the same unit.
        int early = Weekday(yearStart.AddDays(10), NewName(), unit), late = Weekday(yearStart.AddDays(20), NewName(), unit);
        using (var web = LoggedIn())
        {
            web.Get("Organization Settings/Organization_Tempweekdaylist.aspx");
            // A search from day 5 to day 15 must show only the day-10 entry.
            web.PostBack(null, Fields(web, "txtStartDate", Shown(yearStart.AddDays(5)), "txtEndDate", Shown(yearStart.AddDays(15))), Target(web, "btn_Search"));
            Assert.Contains("TempWeekDayId=" + early + "'", web.Html);
            Assert.DoesNotContain("TempWeekDayId=" + late + "'", web.Html);
            // The hidden field carries the ids of the ticked rows; here it holds only the early
            // entry.
            web.PostBack(null, Fields(web, "hdnSelectRow", early.ToString()), Target(web, "btn_Delete"));
            Assert.Equal("Temporary weekday deleted successfully.", Alerts(web));
            web.Get("Organization Settings/Organization_Tempweekdaylist.aspx");
            Assert.DoesNotContain("TempWeekDayId=" + early + "'", web.Html);
            Assert.Contains("TempWeekDayId=" + late + "'", web.Html);
        }
    }

    [Fact]
    public void AnAdditionalWeeklyOffForAUnitShowsInTheListAndIsRefusedTwice()
    {
        string unitName = NewName();
        Unit(unitName);
        using (var web = LoggedIn())
        {
            web.Get("Organization Settings/Organization_AddlWeekoff_Add.aspx");
            // A Saturday off in the second week for the freshly created unit.
            var weeklyOff = Fields(web, Box(web, unitName), "on", "ddl_Day", "Saturday", "ddl_Week", "Second Week");
            web.PostBack(null, weeklyOff, Target(web, "btn_Save"));
            Assert.Equal("Additional weekly off saved successfully.", Alerts(web));
            web.Get("Organization Settings/Organization_AddlWeekoff.aspx");
            Assert.Matches(unitName + "</a></td><td>Saturday</td><td>Second Week</td>", web.Html);
            web.Get("Organization Settings/Organization_AddlWeekoff_Add.aspx");
            // The same unit, day and week a second time must be refused.
            web.PostBack(null, weeklyOff, Target(web, "btn_Save"));
            Assert.Equal("A selected organization unit already has an additional weekly off on this day and week.", Alerts(web));
        }
    }

    [Fact]
    public void TheWeeklyOffViewShowsTheEntryAndDeletesIt()
    {
        string unitName = NewName();
        // Friday of the fourth week, so the view's text differs from the default Saturday.
        int id = WeeklyOff(Unit(unitName), "Friday", "Fourth Week");
        using (var web = LoggedIn())
        {
            web.Get("Organization Settings/Organization_AddlWeekoffView.aspx?AddlWeekoff_Id=" + id);
            // The view shows the unit, then labelled day and week values in spans.
            Assert.Matches(unitName + "</span>[^<]*<span[^>]*>[^<]*</span>: <span[^>]*>Friday</span>[^<]*<span[^>]*>[^<]*</span>: <span[^>]*>Fourth Week<", web.Html);
            web.PostBack(eventTarget: Target(web, "btn_Delete"));
            Assert.Equal("Deleted successfully.", Alerts(web));
            web.Get("Organization Settings/Organization_AddlWeekoff.aspx");
            Assert.DoesNotContain(unitName, web.Html);
        }
    }

    [Fact]
    public void AModifiedWeeklyOffShowsItsNewDayOnItsView()
    {
        int unit = Unit(NewName());
        int id = WeeklyOff(unit);
        using (var web = LoggedIn())
        {
            web.Get("Organization Settings/Organization_AddlWeekoff_Modify.aspx?AddlWeekoff_Id=" + id);
            // The modify page's script lists the entry's unit followed by 0.
            Assert.Contains("var orgArray=new Array( " + unit + ",0)", web.Html);
            // Requested with the entry's unit between the two loads of the modify page. The save
            // is posted only after it.
            web.Get("Masters/TA_UI_Master_getOrg.aspx?level=" + unit + "&ses=0&ctr=1");
            web.Get("Organization Settings/Organization_AddlWeekoff_Modify.aspx?AddlWeekoff_Id=" + id);
            // Only the day changes, from Saturday to Sunday.
            web.PostBack(null, Fields(web, "ddl_Day", "Sunday"), Target(web, "btn_Save"));
            Assert.Equal("Additional weekly off saved successfully.", Alerts(web));
            web.Get("Organization Settings/Organization_AddlWeekoffView.aspx?AddlWeekoff_Id=" + id);
            Assert.Matches(">Sunday</span>", web.Html);
        }
    }

    [Fact]
    public void OverlappingYearsAreCountedAndOnlyAnInactiveYearIsDeleted()
    {
        var years = new YearSettingsEventData();
        int y = Today.Year + 20;
        // April of y to March of y+1, twenty years ahead so no other test's year overlaps it.
        int id = years.InsertYearsettingDetails("April", y, "March", y + 1, "4/1/" + y, "3/31/" + (y + 1), "1");
        // A newly inserted year starts inactive.
        Assert.Equal(0, Convert.ToInt32(Db.Scalar("select Is_Active from TA_Tbl_YearSettings where YearSettings_Id=@Id", ("@Id", id))));
        // March of y+1 to February of y+2 shares March of y+1 with the inserted year, so the check
        // finds 1.
        Assert.Equal(1, years.CheckYearSettingExists("3/1/" + (y + 1), "2/28/" + (y + 2), 'P', 0));
        // Starting in April of y+1, the range begins the day after the inserted year ends, so
        // there is no overlap.
        Assert.Equal(0, years.CheckYearSettingExists("4/1/" + (y + 1), "3/31/" + (y + 2), 'P', 0));
        // The same range as the inserted year is no overlap when that year's own id is excluded.
        Assert.Equal(0, years.CheckYearSettingExists("4/1/" + y, "3/31/" + (y + 1), 'P', id));
        // With 'A' the check finds 1 for the active year and 0 for an inactive one.
        Assert.Equal(1, years.CheckYearSettingExists("", "", 'A', yearId));
        Assert.Equal(0, years.CheckYearSettingExists("", "", 'A', id));
        // Deleting the active year must leave it in place, while the inactive year is removed.
        years.DeleteYearSettingYearSetting(yearId);
        years.DeleteYearSettingYearSetting(id);
        Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from TA_Tbl_YearSettings where YearSettings_Id=@Id", ("@Id", id))));
        Assert.Equal(1, Convert.ToInt32(Db.Scalar("select count(*) from TA_Tbl_YearSettings where YearSettings_Id=@Id", ("@Id", yearId))));
    }

    [Fact]
    public void CopiedHolidaysMoveIntoTheNewYearAndThoseBeyondItStayBehind()
    {
        var years = new YearSettingsEventData();
        int y = Today.Year + 21, unit = Unit(NewName());
        // The source is a full year and the target only January to June of the next year.
        int from = years.InsertYearsettingDetails("January", y, "December", y, "1/1/" + y, "12/31/" + y, "1");
        int to = years.InsertYearsettingDetails("January", y + 1, "June", y + 1, "1/1/" + (y + 1), "6/30/" + (y + 1), "1");
        // Limits of 20 and 2 for the source year, which the copy must carry over.
        new HolidaySettingsEventData().InsertHolidaySettings(20, 2, from);
        string spring = NewName(), autumn = NewName();
        // A two-day holiday in March tied to the unit, which falls inside the target's months one
        // year on.
        Holiday("G", new DateTime(y, 3, 10), new DateTime(y, 3, 11), spring, from, Levels(unit));
        // An October holiday, whose day one year on lies after the target year's June end.
        Holiday("Y", new DateTime(y, 10, 5), new DateTime(y, 10, 5), autumn, from);
        // Copies the source year's holidays and settings into the target year.
        years.AutoInsertHoliday(from, to);
        // The copy is found by the target year's id and the description, joined to its unit row.
        DataRow copy = DataAccessLayer.DBHelper.ExecuteDataTable("select h.Holiday_FromDate, h.Holiday_ToDate, l.LevelId from TA_Tbl_Holiday h join TA_Tbl_Holiday_Levels l on l.Holiday_Id=h.Holiday_Id " +
            "where h.YearSettings_Id=@Y and h.Holiday_Description=@D", "@Y", to, "@D", spring).Rows[0];
        // The copy keeps the month and day but moves one year on.
        Assert.Equal(new DateTime(y + 1, 3, 10), copy["Holiday_FromDate"]);
        Assert.Equal(new DateTime(y + 1, 3, 11), copy["Holiday_ToDate"]);
        Assert.Equal(unit, Convert.ToInt32(copy["LevelId"]));
        // The October holiday has no counterpart in the target year because its shifted day lies
        // past June.
        Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from TA_Tbl_Holiday where YearSettings_Id=@Y and Holiday_Description=@D", ("@Y", to), ("@D", autumn))));
        Assert.Equal(20, Convert.ToInt32(Db.Scalar("select Global_Maxdays from TA_Tbl_HolidaySettings where YearSettings_Id=@Y", ("@Y", to))));
        // A holiday in the active year, which the next call must not remove.
        int active = Holiday("Y", yearStart, yearStart, NewName(), yearId);
        years.DeleteShiftHolidayYearSetting(yearId);
        // The target year's holidays go, while the active year's holiday stays.
        years.DeleteShiftHolidayYearSetting(to);
        Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from TA_Tbl_Holiday where YearSettings_Id=@Y", ("@Y", to))));
        Assert.Equal(1, Convert.ToInt32(Db.Scalar("select count(*) from TA_Tbl_Holiday where Holiday_Id=@H", ("@H", active))));
        // Clears the source year's holidays. The two years themselves are far enough ahead for the
        // constructor's cleanup.
        years.DeleteShiftHolidayYearSetting(from);
    }

    [Fact]
    public void AHolidayForTheWholeOrganizationClashesWithEveryUnitAndAUnitsHolidayOnlyWithItsOwn()
    {
        var holidays = new HolidayEventData();
        int a = Unit(NewName()), b = Unit(NewName());
        DateTime day = yearStart.AddDays(30);
        // A restricted holiday for unit a on day and the day after.
        int ofA = Holiday("Y", day, day.AddDays(1), NewName(), yearId, Levels(a));
        // A range from day+1 to day+3 meets a's holiday on day+1 for unit a, but not for unit b.
        Assert.Equal(1, holidays.checkHoliday("G", Sql(day.AddDays(1)), Sql(day.AddDays(3)), "x", a));
        Assert.Equal(0, holidays.checkHoliday("G", Sql(day.AddDays(1)), Sql(day.AddDays(3)), "x", b));
        // Unit 0 stands for the whole organization and clashes with a's holiday.
        Assert.Equal(1, holidays.checkHoliday("G", Sql(day), Sql(day), "x", 0));
        // Day+2 to day+3 starts after a's holiday ends, so there is no clash.
        Assert.Equal(0, holidays.checkHoliday("G", Sql(day.AddDays(2)), Sql(day.AddDays(3)), "x", a));
        // The update check excludes the holiday's own id, so its own dates do not clash.
        Assert.Equal(0, holidays.checkHolidayUp(ofA, "Y", Sql(day), Sql(day), "x", a));
        // A global holiday for the whole organization, which clashes with every unit, b included.
        Holiday("G", day.AddDays(5), day.AddDays(5), NewName(), yearId);
        Assert.Equal(1, holidays.checkHoliday("Y", Sql(day.AddDays(5)), Sql(day.AddDays(5)), "x", b));
    }

    [Fact]
    public void HolidayDaysCountTheLiveHolidaysOfATypeInTheActiveYear()
    {
        var holidays = new HolidayEventData();
        // Counts before any insert, since other rows of the active year may exist.
        int global = holidays.HoildayCount("G"), restricted = holidays.HoildayCount("Y");
        // Three days, from day 40 to day 42.
        int three = Holiday("G", yearStart.AddDays(40), yearStart.AddDays(42), NewName(), yearId);
        int deleted = Holiday("G", yearStart.AddDays(50), yearStart.AddDays(50), NewName(), yearId);
        // A temporary delete keeps the row but must take its day out of the count.
        holidays.DeleteHolidayDetails(deleted.ToString(), "TemporaryDelete", 1);
        Assert.Equal(global + 3, holidays.HoildayCount("G"));
        // Leaving out the three-day holiday, as an update of it would, returns the count to where
        // it started.
        Assert.Equal(global, holidays.HoildayCountUpdate(three, "G"));
        Assert.Equal(restricted, holidays.HoildayCount("Y"));
        // The settings class counts the same global holiday days.
        Assert.Equal(global + 3, new HolidaySettingsEventData().GetNumberofGlobalHolidays());
    }

    [Fact]
    public void ADeletedHolidayIsRestoredOnlyWhenNoLiveHolidayTakesItsDates()
    {
        var holidays = new HolidayEventData();
        int unit = Unit(NewName());
        DateTime day = yearStart.AddDays(60);
        int deleted = Holiday("Y", day, day, NewName(), yearId, Levels(unit));
        // Deleted only for now, so it can be restored later.
        holidays.DeleteHolidayDetails(deleted.ToString(), "TemporaryDelete", 1);
        // No live holiday holds its date yet, so restoring raises no clash.
        Assert.Equal(0, holidays.checkHolidayRestore(deleted, "", "", "", ""));
        // A live global holiday for the whole organization on the same day makes the restore
        // clash.
        int live = Holiday("G", day, day, NewName(), yearId);
        Assert.Equal(1, holidays.checkHolidayRestore(deleted, "", "", "", ""));
        holidays.DeleteHolidayDetails(live.ToString(), "PermanentDelete", 1);
        // With the live holiday gone, the restore goes ahead.
        holidays.DeleteHolidayDetails(deleted.ToString(), "Restore", 1);
        DataRow row = holidays.GetHolidayDetailsByHolidayID(deleted).Tables[0].Rows[0];
        // The stored code comes back as its label and the date in the displayed form.
        Assert.Equal("Restricted Holiday", row["Holiday_Type"]);
        Assert.Equal(Shown(day), row["Holiday_FromDate"]);
        Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from TA_Tbl_Holiday where Holiday_Id=@H", ("@H", live))));
    }

    [Fact]
    public void TheMostRestrictedHolidaysOneEmployeeTookAreCounted()
    {
        // The largest number of restricted holidays any one employee took before this test.
        int before = new HolidaySettingsEventData().GetNumberOfRestrictedHolidaysCount();
        // An employee id the tests treat as having taken nothing yet.
        const int emp = 900001;
        foreach (int days in new[] { 70, 71, 72 })
        {
            int id = Holiday("Y", yearStart.AddDays(days), yearStart.AddDays(days), NewName(), yearId);
            Db.Scalar("insert into TA_Tbl_LeaveRestrictedHoliday(Employee_Auto_Id, Holiday_Id) values(@E, @H)", ("@E", emp), ("@H", id));
        }
        // This employee now has 3. The count is the maximum over employees, so it rises to 3 only
        // if no one had more.
        Assert.Equal(Math.Max(before, 3), new HolidaySettingsEventData().GetNumberOfRestrictedHolidaysCount());
        // The last holiday of the loop was taken by this employee alone.
        Assert.Equal(1, new HolidayEventData().GetRestrictedHolidayCount(Convert.ToInt32(Db.Scalar("select max(Holiday_Id) from TA_Tbl_LeaveRestrictedHoliday where Employee_Auto_Id=@E", ("@E", emp)))));
    }

    [Fact]
    public void TemporaryWeekdaysClashWithGlobalHolidaysAndWithEntriesOfTheSameUnit()
    {
        var weekdays = new TempWeekdayEvendata();
        int a = Unit(NewName()), b = Unit(NewName());
        DateTime day = yearStart.AddDays(80);
        // A one-day entry for unit a on day 80.
        int entry = Weekday(day, NewName(), a);
        // The same day clashes for unit a and not for unit b.
        Assert.Equal(1, weekdays.CheckTempWeekDay_Insert(Sql(day), Sql(day), Levels(a), "", ""));
        Assert.Equal(0, weekdays.CheckTempWeekDay_Insert(Sql(day), Sql(day), Levels(b), "", ""));
        // No holiday lies on that day yet, so no clash.
        Assert.Equal(0, weekdays.CheckTempWeekDayHoliday_Insert(0, Sql(day), Sql(day), "I", a.ToString()));
        Holiday("Y", day, day, NewName(), yearId);
        Holiday("G", day, day, NewName(), yearId, Levels(b));
        // Restoring a's entry ignores the restricted holiday and b's global one, so it returns 0.
        Assert.Equal(0, weekdays.CheckTempWeekDayHoliday_Insert(entry, "", "", "R", ""));
        // For units a and b together, b's global holiday clashes.
        Assert.Equal(1, weekdays.CheckTempWeekDayHoliday_Insert(0, Sql(day), Sql(day), "I", a + "," + b));
        weekdays.TemporaryDeleteTempWeekday(entry.ToString(), 1);
        // Right after the temporary delete, nothing else for unit a holds that day.
        Assert.Equal(0, weekdays.CheckRestoreWeekdate(entry));
        // A new live entry for a on the same day makes restoring the deleted one clash.
        Weekday(day, NewName(), a);
        Assert.Equal(1, weekdays.CheckRestoreWeekdate(entry));
        // Day and the day after now hold both holidays and temporary weekdays, and the check
        // returns 1.
        Assert.Equal(1, new HolidayEventData().checkHolidayTempWeekDay(Sql(day), Sql(day.AddDays(1))));
    }

    [Fact]
    public void AShiftRunningPastMidnightEndsOnTheNextDayAndOnlyTheUnitsShiftsLoad()
    {
        int a = Unit(NewName()), b = Unit(NewName());
        // A night shift for a whose end is earlier than its start, and a day shift for b.
        Db.Scalar("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime, Level_Id) values('G10t night', 'G10N', '22:00', '06:00', @A), ('G10t day', 'G10D', '09:00', '17:00', @B)",
            ("@A", a), ("@B", b));
        DataRow night = new TempWeekdayEvendata().LoadShiftByLevels(a.ToString()).Tables[0].Select("Shift_ShortName='G10N'").Single();
        // The start keeps the base day.
        Assert.Equal(new DateTime(1900, 1, 1, 22, 0, 0), night["Shift_StartTime"]);
        // The end is earlier than the start, so it lands on the next day.
        Assert.Equal(new DateTime(1900, 1, 2, 6, 0, 0), night["Shift_EndTime"]);
        // Loading a's shifts must not bring b's day shift.
        Assert.Empty(new TempWeekdayEvendata().LoadShiftByLevels(a.ToString()).Tables[0].Select("Shift_ShortName='G10D'"));
    }

    [Fact]
    public void AnAdditionalWeeklyOffIsRefusedForALiveOrADeletedEntryOfTheSameUnitDayAndWeek()
    {
        var rights = new userRightsEventData();
        var weeklyOffs = new AddlWeekOffEventData();
        int a = Unit(NewName()), b = Unit(NewName());
        // Saturday of the second week for unit a.
        int id = WeeklyOff(a);
        // Units b and a together clash through a, and the whole insert is refused.
        Assert.Equal("Exists", rights.InsertAddWeeklyOff("Saturday", "Second Week", 1, Levels(b, a), 0).Tables[0].Rows[0][0]);
        // Not even b's row is written.
        Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from TA_Tbl_Additional_WeeklyOff where LevelId=@B", ("@B", b))));
        weeklyOffs.TemporaryDelete_AddlWeekoffInView(id, 1);
        // The deleted entry still blocks the same unit, day and week, and the call returns "0".
        Assert.Equal("0", rights.InsertAddWeeklyOff("Saturday", "Second Week", 1, Levels(a), 0).Tables[0].Rows[0][0]);
        // The third week is free and the insert returns "1".
        Assert.Equal("1", rights.InsertAddWeeklyOff("Saturday", "Third Week", 1, Levels(a), 0).Tables[0].Rows[0][0]);
        int other = WeeklyOff(b);
        // Moves b's entry onto a's Saturday of the second week.
        weeklyOffs.Update_AddlWeekoffDetails(other, a, "Saturday", "Second Week", 1);
        // That live entry now blocks restoring the deleted one.
        Assert.Equal(1, weeklyOffs.CheckRestoreAddlWeekoff(id, "Saturday", "Second Week", "V"));
        // The update check excludes the entry's own id, so its own values do not clash.
        Assert.Equal(0, weeklyOffs.CheckAddlWeekoff_Update(other, a, "Saturday", "Second Week"));
        // The third week clashes with a's entry saved a few lines above.
        Assert.Equal(1, weeklyOffs.CheckAddlWeekoff_Update(other, a, "Saturday", "Third Week"));
    }
}
