/*
 * Drives the shift pattern and shift roster pages of the running site as g09admin, then calls
 * ShiftPatternEventData, ShiftRoasterEventData and ShiftAllocationEvendata directly. The
 * constructor adds the login to the administrator group and builds a fresh company with three
 * shifts: night and morning belong to that company, and day is common to all units. Patterns are
 * saved through InsertShiftPattern and rosters through a direct insert. The helpers read control
 * names, postback targets, alerts and plain text out of the returned HTML, so the tests don't rely
 * on the exact naming-container prefixes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Shift patterns and rosters through the running site, then the rules of their business methods.</summary>
public class ShiftPatternTests : IDisposable
{
    // What the tests type in starts with the tag (companies, shifts, patterns, rosters); each test first clears what earlier runs left.
    const string Tag = "G09t ";
    /// <summary>
    /// night (22:00 to 07:00) runs past morning's 06:00 start, which the overlap tests rely on.
    /// </summary>
    readonly int company, night, morning, day;

    public ShiftPatternTests()
    {
        // insert ignore skips the login without an error when it collides with an existing key.
        // Tagged rows are cleared here rather than in Dispose, so what a failed test leaves stays
        // until the next test starts.
        Db.Scalar(
            "insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g09admin', @Pw, 1, @G); " +
            "delete from TA_Tbl_ShiftRoaster where ShiftRoaster_Name like 'G09t %'; delete from TA_Tbl_ShiftPattern where Pattern_Name like 'G09t %'; " +
            "delete from TA_Tbl_Shift where Shift_Name like 'G09t %'; delete from TA_Tbl_OrgLevel where Level_Name like 'G09t %'", ("@Pw", Index.PasswordHash("admin")), ("@G", Db.AdministratorGroup()));
        company = Company();
        night = Shift("22:00", "07:00", company);
        morning = Shift("06:00", "14:00", company);
        day = Shift("09:00", "17:00", 0);
    }

    /// <summary>
    /// Removes only the logins and the tagged groups with their rights and level rights; patterns,
    /// rosters, shifts and units are left to the next constructor.
    /// </summary>
    public void Dispose() => Db.Scalar("delete from TA_Tbl_Login where Login_Name in ('g09admin', 'g09unit'); " +
        "delete r from TA_Tbl_UserRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName like 'G09t %'; " +
        "delete r from TA_Tbl_LevelRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName like 'G09t %'; delete from TA_Tbl_UserGroup where GroupName like 'G09t %'");

    /// <summary>
    /// The tag plus the first 8 hex digits of a new Guid: unique within a run and matched by the
    /// cleanup's like 'G09t %'.
    /// </summary>
    static string NewName() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// A top-level unit (level type 1, parent 0) with a fresh name; returns its id.
    /// </summary>
    static int Company() =>
        Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values(@N, 1, 0); select last_insert_id()", ("@N", NewName())));

    /// <summary>A shift of a company (0: of every unit); its short name is its id.</summary>
    static int Shift(string start, string end, int levelId) =>
        Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime, Level_Id) values(@N, '', @S, @E, @L); " +
            "update TA_Tbl_Shift set Shift_ShortName=concat('G09s', Shift_Id) where Shift_Id=last_insert_id(); select last_insert_id()",
            ("@N", NewName()), ("@S", start), ("@E", end), ("@L", levelId)));

    /// <summary>
    /// Saves a pattern for the test company with one entry of dayShifts per day, -1 for an off day.
    /// The id is read as the highest pattern id, which is this row while tests run one at a time.
    /// </summary>
    int Pattern(string name, params int[] dayShifts)
    {
        new ShiftPatternEventData().InsertShiftPattern(company, name, dayShifts, 1);
        return Convert.ToInt32(Db.Scalar("select max(ShiftPattern_Id) from TA_Tbl_ShiftPattern"));
    }

    /// <summary>
    /// Stores one or two patterns; with a single pattern Pattern2 is 0, and entries past the second
    /// are not stored.
    /// </summary>
    int Roster(string name, params int[] patterns) =>
        Convert.ToInt32(Db.Scalar("insert into TA_Tbl_ShiftRoaster(ShiftRoaster_Name, NumberOfPatterns, Pattern1, Pattern2, Level_Id) values(@N, @C, @P1, @P2, @L); select last_insert_id()",
            ("@N", name), ("@C", patterns.Length), ("@P1", patterns[0]), ("@P2", patterns.Length > 1 ? patterns[1] : 0), ("@L", company)));

    /// <summary>Logged in as an administrator of the tests' own.</summary>
    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g09admin", "admin");
        return web;
    }

    /// <summary>
    /// Finds the full name attribute of a control whose name ends with the id after any prefix
    /// ending in $, so txt_PatternName matches a$b$txt_PatternName. Gives an empty string when the
    /// page has no such control.
    /// </summary>
    static string Field(SiteClient web, string id) => Regex.Match(web.Html, "name=\"((?:[^\"]*\\$)?" + Regex.Escape(id) + ")\"").Groups[1].Value;

    static Dictionary<string, string> Fields(SiteClient web, params object[] idValues)
    {
        var fields = new Dictionary<string, string>();
        // idValues alternates id and value; each id is turned into its control's full name and
        // each value into text.
        for (int i = 0; i < idValues.Length; i += 2) fields[Field(web, (string)idValues[i])] = Convert.ToString(idValues[i + 1]);
        return fields;
    }

    /// <summary>The postback target of a link button, in the grid row that shows the text when one is given.</summary>
    static string Target(SiteClient web, string id, string rowText = null)
    {
        // With rowText, the search is narrowed to the first table row that contains it; the
        // tempered pattern keeps a match from running into the next <tr>. First throws when no row
        // holds the text.
        string html = rowText == null ? web.Html : Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(rowText)).Value;
        // Takes the name from a PostBack or Postback call whose quote is written raw, as &#39; or
        // as &quot;, because the call sits inside HTML attributes. Gives an empty string when the
        // control isn't rendered.
        return Regex.Match(html, "Post[Bb]ack\\((?:'|&#39;|&quot;)((?:[^'&]*\\$)?" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;
    }

    /// <summary>
    /// Joins, with |, the text of every alert('...') on the page in page order; an empty string
    /// means no alert.
    /// </summary>
    static string Alerts(SiteClient web) => string.Join("|", Regex.Matches(web.Html, "alert\\('([^']*)'").Cast<Match>().Select(m => m.Groups[1].Value));

    /// <summary>
    /// Replaces scripts and tags with spaces and squeezes whitespace, so assertions can match label
    /// and value sequences such as Day 1 G09s12 Day 2 Off.
    /// </summary>
    static string Text(SiteClient web) => Regex.Replace(Regex.Replace(web.Html, "<script.*?</script>|<[^>]+>", " ", RegexOptions.Singleline), "\\s+", " ");

    static void OpenList(SiteClient web)
    {
        web.Get("landing.aspx");
        // The list is opened through the Menu_ShiftPattern link of the landing page, resolved
        // against its URL and passed on relative to the site root.
        web.Get(new Uri(web.Url, Regex.Match(web.Html, "<li id='Menu_ShiftPattern'><a href='([^']*)'").Groups[1].Value).PathAndQuery.TrimStart('/'));
        Assert.EndsWith("/Masters/TA_UI_Master_ShiftPattern.aspx", web.Url.AbsolutePath);
    }

    [Fact]
    public void TheAddPageAddsAPatternThatTheListShowsAndRefusesANameTheCompanyHas()
    {
        string name = NewName();
        using (var web = LoggedIn())
        {
            OpenList(web);
            web.PostBack(eventTarget: Target(web, "btn_Add"));
            Assert.EndsWith("/Masters/TA_UI_Master_ShiftPatternAdd.aspx", web.Url.AbsolutePath);
            // The same name is saved twice: the first round saves and the second is refused. Each
            // round reloads the add page, posts company, name and 2 days through butSelect to
            // build the day lists, then puts night on day 1 and -1 on day 2 and saves.
            for (int round = 0; round < 2; round++)
            {
                web.Get("Masters/TA_UI_Master_ShiftPatternAdd.aspx");
                web.PostBack(null, Fields(web, "ddlCompany", company, "txt_PatternName", name, "ddl_NoDays", 2), Target(web, "butSelect"));
                web.PostBack(null, Fields(web, "ddl_Pattern1", night, "ddl_Pattern2", -1), Target(web, "btn_Add"));
                Assert.Equal(round == 0 ? "Shift pattern saved successfully." : "A shift pattern with this name already exists.", Alerts(web));
            }
            OpenList(web);
            // The list's text shows the name followed by its number of days, 2.
            Assert.Contains(name + " 2 ", Text(web));
        }
        // Exactly one row exists afterwards, with night on day 1 and -1 on day 2.
        Assert.Equal(1L, Db.Scalar("select count(*) from TA_Tbl_ShiftPattern where Pattern_Name=@N and Day1_Shift=@S and Day2_Shift=-1", ("@N", name), ("@S", night)));
    }

    [Fact]
    public void TheListDeletesAFreePatternAndRefusesToChangeOneInARoster()
    {
        string free = NewName(), used = NewName();
        Pattern(free, day);
        // Putting used into a roster is what locks it, and the row assertion below expects
        // disabled controls for it.
        Roster(NewName(), Pattern(used, night));
        using (var web = LoggedIn())
        {
            OpenList(web);
            Assert.Contains("class=\"aspNetDisabled\"", Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(used)).Value);
            // The edit postback of the used row is raised directly, and the server answers with
            // the refusal.
            web.PostBack(eventTarget: Target(web, "EditLinkButton", used));
            Assert.Equal("This shift pattern is used in a shift roster and cannot be modified.", Alerts(web));
            web.PostBack(eventTarget: Target(web, "btnDelete", free));
            Assert.Equal("Shift pattern deleted successfully.", Alerts(web));
            OpenList(web);
            Assert.DoesNotContain(free, web.Html);
            Assert.Contains(used, web.Html);
        }
    }

    [Fact]
    public void TheModifyPageRenamesAPatternAndRefusesDaysWithoutAShift()
    {
        string name = NewName();
        Pattern(name, night, day);
        using (var web = LoggedIn())
        {
            OpenList(web);
            web.PostBack(eventTarget: Target(web, "EditLinkButton", name));
            Assert.EndsWith("/Masters/TA_UI_Master_ShiftPatternModify.aspx", web.Url.AbsolutePath);
            // Raising the day count from 2 to 3 adds a day with no shift, so the save is refused.
            // The page is then reloaded from its URL to drop that change before renaming.
            web.PostBack(null, Fields(web, "ddl_NoDays", 3), Field(web, "ddl_NoDays"));
            web.PostBack(eventTarget: Target(web, "btn_Modify"));
            Assert.Equal("Select a shift or Off for every day.", Alerts(web));
            web.Get(web.Url.PathAndQuery.TrimStart('/'));
            web.PostBack(null, Fields(web, "lblPattern_Name", name + " renamed"), Target(web, "btn_Modify"));
            Assert.Equal("Shift pattern saved successfully.", Alerts(web));
            OpenList(web);
            // The renamed pattern keeps its 2 days.
            Assert.Contains(name + " renamed 2 ", Text(web));
        }
    }

    [Fact]
    public void TheModifyPagesServerKeepsADaysNewShiftForTheSave()
    {
        int id = Pattern(NewName(), night, day);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_ShiftPatternModify.aspx?PatternId=" + id + "&companyId=" + company);
            // ShiftPatternServer gets day 2's new shift and answers with an empty body. The save
            // that follows posts no fields and still stores morning on day 2, so the choice is
            // kept between the two requests.
            Assert.Equal("", web.Fetch("Masters/ShiftPatternServer.aspx?ddlno=2&newvalue=" + morning));
            web.PostBack(eventTarget: Target(web, "btn_Modify"));
            Assert.Equal("Shift pattern saved successfully.", Alerts(web));
            web.Get("Masters/TA_UI_Master_ShiftPatternView.aspx?PatternId=" + id);
            // Short names are G09s followed by the shift id, so the view reads Day 1 G09s<night>
            // Day 2 G09s<morning>.
            Assert.Contains("Day 1 G09s" + night + " Day 2 G09s" + morning + " ", Text(web));
        }
    }

    [Fact]
    public void TheViewPageShowsThePatternsDaysAndDeletesItUnlessARosterHasIt()
    {
        string name = NewName();
        // free has night and then an off day (-1); used goes into a roster, so only free can be
        // deleted.
        int free = Pattern(name, night, -1), used = Pattern(NewName(), day);
        Roster(NewName(), used);
        using (var web = LoggedIn())
        {
            OpenList(web);
            // The view link is found in the list by the pattern id and opened relative to Masters.
            web.Get("Masters/" + Regex.Match(web.Html, "href='(TA_UI_Master_ShiftPatternView.aspx\\?PatternId=" + free + ")'").Groups[1].Value);
            Assert.Contains("Pattern name : " + name + " Number of days : 2 Day 1 G09s" + night + " Day 2 Off ", Text(web));
            web.PostBack(eventTarget: Target(web, "btn_Delete"));
            Assert.Equal("Shift pattern deleted successfully.", Alerts(web));
            web.Get("Masters/TA_UI_Master_ShiftPatternView.aspx?PatternId=" + used);
            web.PostBack(eventTarget: Target(web, "btn_Delete"));
            Assert.Equal("This shift pattern is used in a shift roster and cannot be deleted.", Alerts(web));
            OpenList(web);
            // The deleted pattern stays in the list, with Yes before its name in the text.
            Assert.Contains("Yes " + name, Text(web));
        }
    }

    [Fact]
    public void ThePatternRemoteTellsTheFirstOverlapOfConsecutiveDays()
    {
        using (var web = LoggedIn())
        {
            // Shift ids are joined by *. Morning (ends 14:00), then night (starts 22:00), then off
            // gives Success.
            Assert.Equal("Success", web.Get("Masters/ShiftPatternRemote.aspx?shiftValue=" + morning + "*" + night + "*-1*"));
            var names = Db.Scalar("select group_concat(Shift_Name order by Shift_Id) from TA_Tbl_Shift where Shift_Id in (@N, @M)", ("@N", night), ("@M", morning)).ToString().Split(',');
            // With day, night and morning, day ends before night starts, but night (ends 07:00)
            // runs past morning's 06:00 start, so that pair is named. group_concat gives the names
            // in Shift_Id order, night then morning, the order the constructor made them.
            Assert.Equal("Shift Overlapping for " + names[0] + " And " + names[1], web.Get("Masters/ShiftPatternRemote.aspx?shiftValue=" + day + "*" + night + "*" + morning));
        }
    }

    [Fact]
    public void ThePatternNameCheckAnswersWithAnEmptyBody()
    {
        using (var web = LoggedIn())
        {
            // The check returns an empty body and status OK for a name no pattern has.
            Assert.Equal("", web.Get("Masters/AjaxPatternNameValid.aspx?PatternName=" + Uri.EscapeDataString(NewName()) + "&AutoID=1"));
            Assert.Equal(System.Net.HttpStatusCode.OK, web.Status);
        }
    }

    [Fact]
    public void TheRosterViewShowsItsPatternsAndDeletesIt()
    {
        string first = NewName(), second = NewName(), name = NewName();
        int roster = Roster(name, Pattern(first, night), Pattern(second, day));
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_ShiftRoasterView.aspx?RoasterId=" + roster + "&Nodays=2");
            Assert.Contains("Roster name : " + name + " Number of patterns : 2 Shift pattern 1 " + first + " Shift pattern 2 " + second + " ", Text(web));
            web.PostBack(eventTarget: Target(web, "btn_Delete"));
            Assert.Equal("Shift roster deleted successfully.", Alerts(web));
            web.Get("Masters/TA_UI_Master_ShiftRoasterView.aspx?RoasterId=" + roster + "&Nodays=2");
            // After the delete the view no longer renders its delete button, so Target finds no
            // postback and returns empty.
            Assert.Empty(Target(web, "btn_Delete"));
        }
        // The roster row stays in the table with IsDeleted set to 1 rather than being removed.
        Assert.Equal(1, Convert.ToInt32(Db.Scalar("select IsDeleted from TA_Tbl_ShiftRoaster where ShiftRoaster_Id=@Id", ("@Id", roster))));
    }

    [Fact]
    public void TheRosterModifyPageRenamesARosterAndRefusesAnotherRostersName()
    {
        string name = NewName(), other = NewName();
        int pattern = Pattern(NewName(), day), roster = Roster(name, pattern);
        // Two rosters share one pattern: renaming the first to the second's name is refused, and a
        // new name is saved.
        Roster(other, pattern);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_ShiftRoasterView.aspx?RoasterId=" + roster + "&Nodays=1");
            web.PostBack(eventTarget: Target(web, "btn_Modify"));
            Assert.EndsWith("/Masters/TA_UI_Master_ShiftRoasterModify.aspx", web.Url.AbsolutePath);
            web.PostBack(null, Fields(web, "txt_RoasterName", other), Target(web, "btn_Save"));
            Assert.Equal("A shift roster with this name already exists.", Alerts(web));
            web.PostBack(null, Fields(web, "txt_RoasterName", name + " renamed"), Target(web, "btn_Save"));
            Assert.Equal("Shift roster saved successfully.", Alerts(web));
            web.Get("Masters/TA_UI_Master_ShiftRoasterView.aspx?RoasterId=" + roster + "&Nodays=1");
            Assert.Contains("Roster name : " + name + " renamed ", Text(web));
        }
    }

    [Fact]
    public void TheRosterModifyPagesServerKeepsAPatternsNewChoiceForTheSave()
    {
        string first = NewName(), second = NewName();
        int roster = Roster(NewName(), Pattern(first, day), Pattern(NewName(), night)), replacement = Pattern(second, morning);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_ShiftRoasterModify.aspx?Id=" + roster + "&Nodays=2&companyId=" + company);
            // ShiftRoasterServer gets pattern 2's new choice with an empty answer; the save that
            // follows posts no fields, and the view then shows the replacement as pattern 2.
            Assert.Equal("", web.Fetch("Masters/ShiftRoasterServer.aspx?ddlno=2&newvalue=" + replacement));
            web.PostBack(eventTarget: Target(web, "btn_Save"));
            Assert.Equal("Shift roster saved successfully.", Alerts(web));
            web.Get("Masters/TA_UI_Master_ShiftRoasterView.aspx?RoasterId=" + roster + "&Nodays=2");
            Assert.Contains("Shift pattern 1 " + first + " Shift pattern 2 " + second + " ", Text(web));
        }
    }

    [Fact]
    public void TheRosterModifyPageOpensOnlyARosterOfACompanyTheLevelRightsAllow()
    {
        // roster belongs to the test company and mine to other, the only company whose level
        // rights the g09unit group gets.
        int roster = Roster(NewName(), Pattern(NewName(), day)), other = Company();
        int mine = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_ShiftRoaster(ShiftRoaster_Name, NumberOfPatterns, Pattern1, Level_Id) values(@N, 1, 0, @L); select last_insert_id()", ("@N", NewName()), ("@L", other)));
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g09unit', @Pw, 1, 1)", ("@Pw", Index.PasswordHash("admin")));
        Db.OrdinaryGroup(NewName(), "g09unit");
        Db.Scalar("insert into TA_Tbl_LevelRights(UserGroup_Id, LevelId) select UserGroup_Id, @L from TA_Tbl_Login where Login_Name='g09unit'", ("@L", other.ToString()));
        using (var web = new SiteClient())
        {
            web.Login("g09unit", "admin");
            web.Get("landing.aspx");
            web.Get("Masters/TA_UI_Master_ShiftRoasterModify.aspx?Id=" + mine + "&Nodays=1&companyId=" + other);
            Assert.EndsWith("/Masters/TA_UI_Master_ShiftRoasterModify.aspx", web.Url.AbsolutePath);
            // The test company's roster is sent to the masters landing page, even when companyId
            // names the allowed company, so the check doesn't rest on the query's companyId alone.
            web.Get("Masters/TA_UI_Master_ShiftRoasterModify.aspx?Id=" + roster + "&Nodays=1&companyId=" + company);
            Assert.EndsWith("/Masters/MasterLandingPage.aspx", web.Url.AbsolutePath);
            web.Get("Masters/TA_UI_Master_ShiftRoasterModify.aspx?Id=" + roster + "&Nodays=1&companyId=" + other);
            Assert.EndsWith("/Masters/MasterLandingPage.aspx", web.Url.AbsolutePath);
        }
    }

    [Fact]
    public void TheRosterRemoteTellsWhenAPatternsLastShiftOverlapsTheNextOnesFirst()
    {
        // endsAtNight ends with night (to 07:00) and startsInTheMorning begins with morning
        // (06:00), so they overlap in that order; free (day only) followed by endsAtNight doesn't.
        int endsAtNight = Pattern(NewName(), day, night), startsInTheMorning = Pattern(NewName(), morning, day), free = Pattern(NewName(), day);
        using (var web = LoggedIn())
        {
            // The rost values A and B are the names given back in the message.
            Assert.Equal("Success", web.Get("Masters/ShiftRosterRemote.aspx?shiftPatternValue=" + free + "*" + endsAtNight + "&rost=A*B"));
            Assert.Equal("Shift Overlapping for A And B", web.Get("Masters/ShiftRosterRemote.aspx?shiftPatternValue=" + endsAtNight + "*" + startsInTheMorning + "&rost=A*B"));
        }
    }

    /// <summary>
    /// Reads ShiftOverLapping from the first row for a shift followed by another on the next day.
    /// </summary>
    static int Overlap(int first, int second) => Convert.ToInt32(new ShiftPatternEventData().CheckShiftOverLapping(first, second).Tables[0].Rows[0]["ShiftOverLapping"]);

    [Fact]
    public void AShiftOverlapsTheNextDaysOnlyWhenItRunsPastItsStart()
    {
        // Night, ending at 07:00, runs past morning's 06:00 start, which gives 1. Night followed
        // by itself or by day (09:00), and morning followed by night, give 0, as do -1 (off) or 0
        // on either side. A shift from 08:00 to 23:00 ends the same day, so 00:00 next doesn't
        // overlap; one from 20:00 to 08:00 runs a minute past 07:59 and does.
        Assert.Equal(1, Overlap(night, morning));
        Assert.Equal(0, Overlap(night, night));
        Assert.Equal(0, Overlap(night, day));
        Assert.Equal(0, Overlap(morning, night));
        Assert.Equal(0, Overlap(-1, morning));
        Assert.Equal(0, Overlap(night, 0));
        Assert.Equal(0, Overlap(Shift("08:00", "23:00", 0), Shift("00:00", "08:00", 0)));
        Assert.Equal(1, Overlap(Shift("20:00", "08:00", 0), Shift("07:59", "09:00", 0)));
    }

    [Fact]
    public void APatternNameCountsAmongTheCompanysLivePatternsOnly()
    {
        var patterns = new ShiftPatternEventData();
        string name = NewName();
        int id = Pattern(name, day), other = Company();
        // The name check ignores surrounding spaces, leaves out the pattern whose id is given (0
        // leaves out none), and counts only that company's live patterns.
        Assert.Equal(1, patterns.CheckPatternName(company, name, 0));
        Assert.Equal(1, patterns.CheckPatternName(company, " " + name + " ", 0));
        Assert.Equal(0, patterns.CheckPatternName(company, name, id));
        Assert.Equal(0, patterns.CheckPatternName(other, name, 0));
        patterns.DeleteShiftPattern(id);
        Assert.Equal(0, patterns.CheckPatternName(company, name, 0));
        // After the delete the restore check gives 0; once a live pattern takes the same name it
        // gives 1.
        Assert.Equal(0, patterns.CheckShiftPattern_Restore(id));
        Pattern(name, night);
        Assert.Equal(1, patterns.CheckShiftPattern_Restore(id));
    }

    [Fact]
    public void ACompanysPatternsOfferItsOwnAndTheCommonLiveShifts()
    {
        // other is a shift of a second company and gone a deleted shift of the test company; only
        // the company's own live shifts and the common ones such as day may be offered.
        int other = Shift("10:00", "18:00", Company()), gone = Shift("10:00", "18:00", company);
        Db.Scalar("update TA_Tbl_Shift set Isdeleted=1 where Shift_Id=@Id", ("@Id", gone));
        var offered = new ShiftPatternEventData().SelectShiftForShiftPattern(company).Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["Shift_Id"])).ToList();
        Assert.Contains(night, offered);
        Assert.Contains(day, offered);
        Assert.DoesNotContain(other, offered);
        Assert.DoesNotContain(gone, offered);
    }

    [Fact]
    public void APatternsDaysComeInOrderWithOffNamed()
    {
        int id = Pattern(NewName(), morning, -1, night);
        // The days come back in day order as id:name, with -1 named Off.
        var days = new ShiftAllocationEvendata().SelectShiftPattern_ShiftAllocDetails(id).Tables[0].Rows.Cast<DataRow>().Select(r => r["id"] + ":" + r["name"]);
        Assert.Equal(new[] { morning + ":G09s" + morning, "-1:Off", night + ":G09s" + night }, days);
        // Day columns that the pattern doesn't use are stored as 0, so Day4 plus Day31 is 0.
        Assert.Equal(0L, Db.Scalar("select Day4_Shift + Day31_Shift from TA_Tbl_ShiftPattern where ShiftPattern_Id=@Id", ("@Id", id)));
    }

    [Fact]
    public void ARosterNameIsCheckedAsTypedAndARosterIsRestoredOnlyWithoutANamesake()
    {
        var rosters = new ShiftRoasterEventData();
        // The name holds an apostrophe and is passed with it doubled; the check still matches the
        // stored name, which has a single apostrophe.
        string name = NewName() + " O'Neil";
        int pattern = Pattern(NewName(), day), first = Roster(name, pattern), second = Roster(NewName(), pattern);
        // Checked against second, first's name counts; against first's own id it doesn't; after
        // first is deleted it no longer counts.
        Assert.Equal(1, rosters.CheckShiftRoasterNameUpdate(company, name.Replace("'", "''"), second));
        Assert.Equal(0, rosters.CheckShiftRoasterNameUpdate(company, name.Replace("'", "''"), first));
        rosters.DeleteShiftRoaster(first.ToString(), false);
        Assert.Equal(0, rosters.CheckShiftRoasterNameUpdate(company, name.Replace("'", "''"), second));
        rosters.UpdateShiftRoaster(company, second, name.Replace("'", "''"), 1, pattern, 0, 0, 0, 0, 0, 0, 0, 0, 0, "1");
        // Once second takes the name, restoring first answers Exists. After second is deleted too,
        // it answers Restored, and first keeps its own name.
        Assert.Equal("Exists", rosters.RestoreShiftRoaster(first.ToString()).Tables[0].Rows[0][0]);
        rosters.DeleteShiftRoaster(second.ToString(), true);
        Assert.Equal("Restored", rosters.RestoreShiftRoaster(first.ToString()).Tables[0].Rows[0][0]);
        Assert.Equal(name, rosters.GetShiftRoasterDetailsById(first).Tables[0].Rows[0]["ShiftRoaster_Name"]);
    }
}
