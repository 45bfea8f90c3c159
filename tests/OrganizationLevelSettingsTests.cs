/*
 * Drives the organization levels (rows in TA_Tbl_Level) and the units placed at those levels (rows
 * in TA_Tbl_OrgLevel) two ways: over HTTP through SiteClient, and by calling the business classes
 * directly. Helpers insert levels, units and user groups straight into the database and return
 * each new id. The page tests then sign in as admin, request pages, read the returned HTML with
 * regular expressions and post back with scraped control names, so names and ids flow from the
 * inserts into the assertions. User controls have no page of their own, so Hosted writes a
 * temporary host page into the site for the length of one test. Every created name carries the
 * tag, which lets the constructor and Dispose delete the rows before and after each test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The level settings, a unit's view, level rights, the level controls and the answers to the level scripts, through the running site, then the rules of their business methods.</summary>
public class OrganizationLevelSettingsTests : IDisposable
{
    // Every level, unit and user group these tests type in starts with the tag; each test clears them before and after (other pages count the levels).
    const string Tag = "G02t ";

    /// <summary>
    /// xUnit builds a new instance for every test, so calling the cleanup here too removes rows
    /// that an aborted earlier run left behind, before they can break a name check or a count.
    /// </summary>
    public OrganizationLevelSettingsTests() => Dispose();

    /// <summary>
    /// The login goes first. The rights rows are found through a subquery on the tagged groups, so
    /// they must be deleted while those groups still exist. Units are removed before levels. The
    /// 'G02t %' pattern includes the space that ends Tag.
    /// </summary>
    public void Dispose() => Db.Scalar("delete from TA_Tbl_Login where Login_Name='g02t'; delete from TA_Tbl_UserRights where UserGroup_Id in (select UserGroup_Id from TA_Tbl_UserGroup where GroupName like 'G02t %'); " +
        "delete from TA_Tbl_LevelRights where UserGroup_Id in (select UserGroup_Id from TA_Tbl_UserGroup where GroupName like 'G02t %'); " +
        "delete from TA_Tbl_UserGroup where GroupName like 'G02t %'; delete from TA_Tbl_OrgLevel where Level_Name like 'G02t %'; delete from TA_Tbl_Level where Level_Name like 'G02t %'");

    /// <summary>
    /// Tag plus the first 8 hex digits of a new GUID, such as "G02t 3f9a1c0b". The result is unique
    /// on each call, so the pages' "name already exists" rules never trip across tests.
    /// </summary>
    static string NewName() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>A unit at a level (1 Company, 2 Branch, 3 Department of the seed) under a parent unit.</summary>
    static int Unit(string name, int level, int parent = 0) =>
        Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id, Description, City) values(@N, @L, @P, 'typed by a test', 'Typed city'); select last_insert_id()",
            ("@N", name), ("@L", level), ("@P", parent)));

    /// <summary>A level under a level (3: Department, the lowest of the seed).</summary>
    static int Level(string name, int parent = 3) =>
        Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Level(Level_Name, Parent_Level_Id) values(@N, @P); select last_insert_id()", ("@N", name), ("@P", parent)));

    /// <summary>
    /// Adds a user group with a fresh tagged name, which Dispose later finds by the tag, and
    /// returns its id.
    /// </summary>
    static int Group() => Convert.ToInt32(Db.Scalar("insert into TA_Tbl_UserGroup(GroupName) values(@N); select last_insert_id()", ("@N", NewName())));

    /// <summary>
    /// Each call opens its own session, so tests never share cookies.
    /// </summary>
    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("admin", "admin");
        return web;
    }

    /// <summary>
    /// Returns the text inside each alert('...') in the last page, in page order. For example,
    /// alert('Level deleted successfully') yields "Level deleted successfully". The pattern stops
    /// at the first apostrophe.
    /// </summary>
    static string[] Alerts(SiteClient web) => Regex.Matches(web.Html, "alert\\('([^']*)'\\)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();

    /// <summary>The grid row (tr) that shows the text.</summary>
    static string Row(SiteClient web, string text) =>
        Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().Select(m => m.Value).FirstOrDefault(r => r.Contains(text)) ?? "";

    /// <summary>The postback target of the link button with this id in the row.</summary>
    static string Target(string row, string id) => Regex.Match(row, "__doPostBack\\(&#39;([^&]*" + id + ")&#39;").Groups[1].Value;

    /// <summary>Opens a page that hosts a user control (the page is written into the site for the test, and removed after).</summary>
    static void Hosted(SiteClient web, string control, string init, string query, Action test)
    {
        // Walks up from the test binary's folder until a folder holds web/UserControls, which
        // marks the site root. If the walk reaches the drive root first, GetDirectoryName returns
        // null and the next Path.Combine throws.
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "web", "UserControls"))) dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
        // A random 6-hex-digit suffix keeps host pages from different tests apart, because each
        // test writes and deletes its own file.
        string name = "G02tHost" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".aspx", file = Path.Combine(dir, "web", name);
        // The control is registered as uc:C with ID "uc", so its child controls post under names
        // like "uc$1". The init code runs in Page_Init, before the control loads, which lets a
        // test put values into Session for the control to read (as the filter test does). The page
        // also carries a ScriptManager.
        File.WriteAllText(file, "<%@ Page Language=\"C#\" %>\n<%@ Register Src=\"~/UserControls/" + control + ".ascx\" TagName=\"C\" TagPrefix=\"uc\" %>\n" +
            "<script runat=\"server\">void Page_Init(object s, EventArgs e) { " + init + " }</script>\n" +
            "<html><body><form id=\"form1\" runat=\"server\"><asp:ScriptManager ID=\"sm\" runat=\"server\" /><uc:C ID=\"uc\" runat=\"server\" /></form></body></html>");
        // The finally block removes the page even when an assertion inside the test fails.
        try { web.Get(name + query); test(); }
        finally { File.Delete(file); }
    }

    /// <summary>
    /// The answer page returns only the level's name as the whole body, with no markup around it.
    /// </summary>
    [Fact]
    public void TheLevelNameAnswerGivesATypedLevelsName()
    {
        string name = NewName();
        int level = Level(name);
        using (var web = LoggedIn())
        {
            web.Get("Masters/LevelName_Remote.aspx?Level_Id=" + level);
            Assert.Equal(name, web.Html);
        }
    }

    [Fact]
    public void TheLevelListsOfALevelsUnitsPageGetTheUnitsUnderTheChosenUnitFromGetOrg()
    {
        // A company at level 1 and a branch under it at level 2.
        string company = NewName(), branch = NewName();
        int companyId = Unit(company, 1), branchId = Unit(branch, 2, companyId);
        using (var web = LoggedIn())
        {
            // The page's script asks getOrg for the top units, then for the units under the unit chosen in each list.
            web.Get("Masters/TA_UI_Master_LevelDetails.aspx?tid=3");
            // The page's start-up script asks getOrg for the top units first (level 0, list 0).
            Assert.Contains("chckLevel1_getOrg(0,0,'Select');", web.Html);
            // level=0 asks for the top units, so the new company appears and its branch does not.
            web.Get("Masters/TA_UI_Master_getOrg.aspx?level=0&ses=0&ctr=0");
            Assert.Matches("<id>" + companyId + "</id>\\s*<name>" + company + "</name>", web.Html);
            Assert.DoesNotContain(branch, web.Html);
            // Passing the company's id as level returns the units under it in a NewDataSet XML
            // document: the branch, but not the company itself.
            web.Get("Masters/TA_UI_Master_getOrg.aspx?level=" + companyId + "&ses=0&ctr=1");
            Assert.StartsWith("<NewDataSet>", web.Html);
            Assert.Contains("<name>" + branch + "</name>", web.Html);
            Assert.DoesNotContain(company, web.Html);
            Assert.Contains("<id>" + branchId + "</id>", web.Html);
        }
    }

    [Fact]
    public void GetLevelAnswersTheLiveUnitsUnderAUnit()
    {
        int companyId = Unit(NewName(), 1);
        string branch = NewName(), gone = NewName();
        Unit(branch, 2, companyId);
        // DelLevel with "D" and "TemporaryDelete" marks the unit as deleted without removing the
        // row (the view test below sees Is_Deleted become 1), so getLevel must leave it out.
        new org_levelsEventData().DelLevel(Unit(gone, 2, companyId), "D", "TemporaryDelete");
        using (var web = LoggedIn())
        {
            web.Get("Masters/getLevel.aspx?level=" + companyId);
            Assert.StartsWith("<NewDataSet>", web.Html);
            Assert.Contains("<name>" + branch + "</name>", web.Html);
            Assert.DoesNotContain(gone, web.Html);
        }
    }

    [Fact]
    public void TheMandatoryLevelListsFillTheNextListWithTheChosenUnitsUnits()
    {
        string company = NewName(), branch = NewName();
        int companyId = Unit(company, 1), branchId = Unit(branch, 2, companyId);
        using (var web = LoggedIn())
            Hosted(web, "TA_uc_OrganizationLevels_Mandatory", "", "", () =>
            {
                // The first list is posted as uc$1 and carries the Man-dat class.
                Assert.Matches("<select name=\"uc\\$1\"[^>]*class=\"form-control select2 Man-dat\">", web.Html);
                Assert.Contains("<option value=\"" + companyId + "\" title=\"" + company + "\">" + company + "</option>", web.Html);
                // Posting with uc$1 as the event target acts like the list's change event,
                // choosing the company.
                web.PostBack(fields: new Dictionary<string, string> { { "uc$1", companyId.ToString() } }, eventTarget: "uc$1");
                // Only the markup of the second list is taken, so the branch's name is checked
                // where it belongs and not anywhere on the page.
                string second = Regex.Match(web.Html, "<select name=\"uc\\$2\".*?</select>", RegexOptions.Singleline).Value;
                Assert.Contains("<option value=\"" + branchId + "\" title=\"" + branch + "\">" + branch + "</option>", second);
                // After each partial refresh, the control writes a call that sets the lists up
                // again.
                Assert.Contains("LoadDropdownScript();", web.Html);
                // Going back to "-Select-" must empty the next list again.
                web.PostBack(fields: new Dictionary<string, string> { { "uc$1", "-Select-" } }, eventTarget: "uc$1");
                Assert.DoesNotContain(branch, Regex.Match(web.Html, "<select name=\"uc\\$2\".*?</select>", RegexOptions.Singleline).Value);
            });
    }

    [Fact]
    public void TheModifyLevelFilterStartsTheListsAtTheUnitBeingModified()
    {
        int companyId = Unit(NewName(), 1), branchId = Unit(NewName(), 2, companyId);
        using (var web = LoggedIn())
            Hosted(web, "TA_uc_OrgLevel_Filter_Modify", "Session[\"parentLevelId_modify\"] = Request.QueryString[\"unit\"];", "?unit=" + branchId, () =>
            {
                Assert.Contains("<div id=\"divOrgLevels\"></div>", web.Html);
                // orgArray holds the chain of units from the top down to the unit being modified,
                // ending with 0. Here that is company, branch, 0.
                Assert.Contains("var orgArray=new Array( " + companyId + "," + branchId + ",0); var OrgDesignationId=0;", web.Html);
                // The level names come from the seed's three levels, and the lists start filling
                // from the top with getOrg(0,0,...).
                Assert.Contains("var levelNameArray = new Array('Company','Branch','Department'); chckLevel1_getOrg(0,0,'Select');", web.Html);
            });
    }

    [Fact]
    public void AUnitsViewShowsItsDetailsAndDeletesAFreeUnitButNotOneInUse()
    {
        string company = NewName(), branch = NewName();
        int companyId = Unit(company, 1), branchId = Unit(branch, 2, companyId);
        using (var web = LoggedIn())
        {
            // The company has a branch under it, so its delete link is rendered disabled.
            web.Get("Masters/TA_UI_Master_LevelChildView.aspx?tid=1&chID=" + companyId);
            Assert.Matches("<a id=\"btn_delete\" class=\"aspNetDisabled\"", web.Html);
            web.Get("Masters/TA_UI_Master_LevelChildView.aspx?tid=2&chID=" + branchId);
            // The heading is the level's name followed by " - View", taken from tid.
            Assert.Contains("Branch - View", web.Html);
            // The parent unit is shown as a label above the unit's own name.
            Assert.Contains("<label class='form-control'>" + company + "</label>", web.Html);
            Assert.Contains("<span id=\"lblLevelName\">" + branch + "</span>", web.Html);
            Assert.Contains("<span id=\"lblCity\">Typed city</span>", web.Html);
            // The branch has nothing under it, so posting back to btn_delete deletes it. The
            // delete is soft: the row stays with Is_Deleted set to 1, and the page returns to the
            // details page of level 2.
            web.PostBack(eventTarget: "btn_delete");
            Assert.Contains("Level deleted successfully", Alerts(web));
            Assert.Contains("location.href='TA_UI_Master_LevelDetails.aspx?tid=2", web.Html);
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("select Is_Deleted from TA_Tbl_OrgLevel where Level_Id=@Id", ("@Id", branchId))));
        }
    }

    [Fact]
    public void AUnitsViewShowsTheLevelAndUnitNamesAsTyped()
    {
        // The company's name as an employee import keeps it, the branch's as the add page keeps "R&D" (HTML-encoded).
        string tag = NewName(), company = tag + " <North>", branch = NewName() + " R&amp;D";
        // Builds the chain company (level 1), branch (2), department (3), and then a shop at the
        // new level placed under Department. Each inner Unit call supplies the parent id for the
        // call outside it.
        int level = Level(tag + " <shops>"), companyId = Unit(company, 1), shopId = Unit(NewName(), level, Unit(NewName(), 3, Unit(branch, 2, companyId)));
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_LevelChildView.aspx?tid=1&chID=" + companyId);
            // The raw "<North>" is HTML-encoded once on the way out.
            Assert.Contains("<span id=\"lblLevelName\">" + tag + " &lt;North&gt;</span>", web.Html);
            web.Get("Masters/TA_UI_Master_LevelChildView.aspx?tid=" + level + "&chID=" + shopId);
            Assert.Contains(tag + " &lt;shops&gt; - View", web.Html);
            Assert.Contains("<label class='form-control'>" + tag + " &lt;North&gt;</label>", web.Html);
            // The branch name was stored already encoded as "R&amp;D", and the view prints it as
            // stored, without encoding it a second time.
            Assert.Contains("<label class='form-control'>" + branch + "</label>", web.Html);
        }
    }

    [Fact]
    public void TheLevelRightsOfAGroupKeepTheTickedUnitAndTheUnitsAboveIt()
    {
        int group = Group();
        string company = NewName(), branch = NewName();
        int companyId = Unit(company, 1), branchId = Unit(branch, 2, companyId);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_LevelRights.aspx?gid=" + group);
            Assert.Contains("Level-wise Rights", web.Html);
            // The tree renders each unit as an unnamed-looking check box directly followed by a
            // link holding its name, so the box's posted name is read from the box just before the
            // branch's link.
            string box = Regex.Match(web.Html, "<input name=\"([^\"]*)\" type=\"checkbox\" /><a[^>]*>&nbsp;" + branch + "<").Groups[1].Value;
            Assert.NotEqual("", box);
            // Ticks only the branch. "on" is the value a browser posts for a ticked check box.
            web.PostBack(fields: new Dictionary<string, string> { { box, "on" } }, eventTarget: "ctl00$BodyContentPH$btn_save");
            Assert.Contains("Level-wise rights saved successfully", Alerts(web));
            // The group's rights are stored as one comma-separated LevelId string. It holds the
            // company as well as the ticked branch, because the unit above the ticked one is added
            // too. The ids are sorted because the stored order is not what is being tested.
            Assert.Equal(new[] { companyId, branchId }, Convert.ToString(Db.Scalar("select LevelId from TA_Tbl_LevelRights where UserGroup_Id=@G", ("@G", group))).Split(',').Select(int.Parse).OrderBy(i => i));
            // Opening the page again shows both boxes as checked, read back from the saved string.
            web.Get("Masters/TA_UI_Master_LevelRights.aspx?gid=" + group);
            Assert.Matches("type=\"checkbox\" checked=\"checked\" /><a[^>]*>&nbsp;" + company + "<", web.Html);
            Assert.Matches("type=\"checkbox\" checked=\"checked\" /><a[^>]*>&nbsp;" + branch + "<", web.Html);
        }
    }

    [Fact]
    public void ALevelAddedUnderTheLowestLevelShowsInTheLevelList()
    {
        // The apostrophe checks that a quote in a name survives both the save and the list.
        string name = Tag + "O'Neil " + Guid.NewGuid().ToString("N").Substring(0, 6);
        using (var web = LoggedIn())
        {
            web.Get("Organization Settings/Organization_LevelDetails.aspx?tid=3");
            Assert.Contains("Department Details", web.Html);
            // The add button sends the browser on to the add page, and the new URL is checked.
            web.PostBack(eventTarget: "ctl00$BodyContentPH$butAdd");
            Assert.Contains("Organization_levelAdd.aspx", web.Url.ToString());
            web.PostBack(fields: new Dictionary<string, string> { { "ctl00$BodyContentPH$txtLevelName", name } }, eventTarget: "ctl00$BodyContentPH$btnAdd");
            Assert.Contains("Level settings saved successfully", Alerts(web));
            web.Get("Organization Settings/Organization_levels.aspx");
            // The list shows the name with its quote HTML-encoded as &#39;, followed by the parent
            // level id 3.
            Assert.Contains("<td>" + name.Replace("'", "&#39;") + "</td><td>3</td>", web.Html);
        }
    }

    [Fact]
    public void TheLevelDetailsWithATidThatIsNoNumberStillHideTheAddButtonFromAGroupWithoutTheAddRight()
    {
        int group = Group();
        // The group gets a row for page 47 with only viewPrv set, and a login that uses it, with
        // the password stored through the site's own hash method.
        Db.Scalar("insert into TA_Tbl_UserRights(UserGroup_Id, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv) values(@G, 47, 0, 0, 0, 1); " +
            "insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g02t', @P, 1, @G)", ("@G", group), ("@P", Index.PasswordHash("g02t")));
        using (var web = new SiteClient())
        {
            web.Login("g02t", "g02t");
            // tid that is not a number must neither raise an error page nor show the add button to
            // a group without the add right.
            web.Get("Organization Settings/Organization_LevelDetails.aspx?tid=abc");
            Assert.DoesNotContain("Exception", web.Html);
            Assert.DoesNotContain("butAdd", web.Html);
        }
    }

    [Fact]
    public void TheLevelListRenamesALevelAndRefusesATakenName()
    {
        string name = NewName(), renamed = NewName();
        int level = Level(name);
        using (var web = LoggedIn())
        {
            web.Get("Organization Settings/Organization_levels.aspx");
            // Each grid row carries an "EDITn" command argument for its row index. It is read from
            // the row that shows the name.
            string edit = Regex.Match(Row(web, name), "&#39;(EDIT\\d+)&#39;").Groups[1].Value;
            web.PostBack(eventTarget: "ctl00$BodyContentPH$grvLevel", eventArgument: edit);
            // In edit mode, the row's text box is found by its current value, and its posted name
            // is kept for both update attempts.
            string editor = Regex.Match(web.Html, "<input type=\"text\" value=\"" + name + "\" name=\"([^\"]*)\"").Groups[1].Value;
            // "Company" is a seed level name, so the update is refused.
            web.PostBack(fields: new Dictionary<string, string> { { editor, "Company" } }, eventTarget: "ctl00$BodyContentPH$grvLevel", eventArgument: "UPDATE");
            Assert.Contains("Level name already exists", Alerts(web));
            // Edit mode is opened again before the second attempt.
            web.PostBack(eventTarget: "ctl00$BodyContentPH$grvLevel", eventArgument: edit);
            web.PostBack(fields: new Dictionary<string, string> { { editor, renamed } }, eventTarget: "ctl00$BodyContentPH$grvLevel", eventArgument: "UPDATE");
            Assert.Contains("Level settings saved successfully", Alerts(web));
            // The grid's row reads id, new name, and parent level 3, and the old name is gone.
            Assert.Contains("<td>" + level + "</td><td>" + renamed + "</td><td>3</td>", web.Html);
            Assert.DoesNotContain(name, web.Html);
        }
    }

    [Fact]
    public void TheLevelListAndTheLevelDetailsDeleteAFreeLevelButKeepOneInUse()
    {
        string free = NewName(), used = NewName(), child = NewName();
        int freeId = Level(free);
        using (var web = LoggedIn())
        {
            web.Get("Organization Settings/Organization_levels.aspx");
            // The delete link of the free level's row is posted to directly.
            web.PostBack(eventTarget: Target(Row(web, free), "btnDelete"));
            Assert.Contains("Level settings deleted successfully", Alerts(web));
            web.Get("Organization Settings/Organization_levels.aspx");
            Assert.DoesNotContain(free, web.Html);

            int usedId = Level(used);
            // A unit placed at the level makes it in use.
            Unit(NewName(), usedId);
            web.Get("Organization Settings/Organization_levels.aspx");
            // The bulk delete button takes the chosen level id from the hidden hdnSelectRow field.
            // The level in use must survive it.
            web.PostBack(fields: new Dictionary<string, string> { { "ctl00$BodyContentPH$hdnSelectRow", usedId.ToString() } }, eventTarget: "ctl00$BodyContentPH$btn_Delete");
            web.Get("Organization Settings/Organization_levels.aspx");
            Assert.Contains(used, web.Html);

            // A child level under the level in use is listed on that level's details page, where
            // it can be deleted on its own.
            Level(child, usedId);
            web.Get("Organization Settings/Organization_LevelDetails.aspx?tid=" + usedId);
            Assert.Contains(used + " Details", web.Html);
            Assert.Contains("<td>" + child + "</td>", web.Html);
            web.PostBack(eventTarget: Target(Row(web, child), "btnDelete"));
            Assert.DoesNotContain(child, web.Html);
            // The child level's row is removed from the table, not only hidden.
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from TA_Tbl_Level where Level_Name=@N", ("@N", child))));
        }
    }

    [Fact]
    public void ANewLevelNeedsAFreeNameAndAKnownParentWithoutALevelUnderIt()
    {
        var levels = new levelsEventData();
        // insertNewLevel returns a recCount in its first row: 0 means saved, and anything above 0
        // means refused.
        Func<string, int, int> add = (text, parent) => Convert.ToInt32(levels.insertNewLevel(text, parent, "1").Tables[0].Rows[0]["recCount"]);
        string name = NewName();
        // The add page doubles the quotes.
        Assert.Equal(0, add(name.Replace(" ", " O''"), 3));
        // The level just added is now the lowest, sitting under Department.
        int lowest = Convert.ToInt32(Db.Scalar("select Level_Id from TA_Tbl_Level where Level_Name=@N", ("@N", name.Replace(" ", " O'"))));
        // Refused because Department (3) now has a level under it.
        Assert.True(add(NewName(), 3) > 0);
        // Refused because "Branch" is a taken name.
        Assert.True(add("Branch", lowest) > 0);
        // Refused: parent 0 and an unknown parent id both count as unknown.
        Assert.True(add(NewName(), 0) > 0);
        Assert.True(add(NewName(), 999999) > 0);
        // Refused: a name of spaces only.
        Assert.True(add("  ", lowest) > 0);
        // A free name under the lowest level, which has nothing under it yet, is saved.
        Assert.Equal(0, add(NewName(), lowest));
        // The column names of selectChildLevels are fixed, and the pages read them by name.
        Assert.Equal(new[] { "levelIds", "levelName", "parentlevelid", "description" }, levels.selectChildLevels(lowest).Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        Assert.Single(levels.selectChildLevels(lowest).Rows);
        // Parent 0 has no children, so selectChildLevels returns no rows.
        Assert.Empty(levels.selectChildLevels(0).Rows);
    }

    [Fact]
    public void ALevelIsRenamedOnlyToAFreeName()
    {
        var levels = new levelsEventData();
        int level = Level(NewName());
        // UpdateLevel answers with a single cell: "1" means refused and "0" means renamed.
        Func<string, string> rename = name => Convert.ToString(levels.UpdateLevel(level, name).Tables[0].Rows[0][0]);
        // Refused: "Branch" is taken, and a blank name is refused too.
        Assert.Equal("1", rename("Branch"));
        Assert.Equal("1", rename(" "));
        string renamed = NewName();
        // Accepted, and the spaces around the name are trimmed before it is stored.
        Assert.Equal("0", rename(" " + renamed + " "));
        Assert.Equal(renamed, levels.selectLevelDetails(level).Tables[0].Rows[0]["levelName"]);
        // A second reader, cls_Common, sees the same new name.
        Assert.Equal(renamed, new cls_Common().GetOrgLevel_FromLevelID(level).Tables[0].Rows[0]["levelName"]);
        // Id 0 matches nothing, so selectLevelDetails returns no rows.
        Assert.Empty(levels.selectLevelDetails(0).Tables[0].Rows);
    }

    [Fact]
    public void OnlyFreeLevelsAreDeletedTheLowestFirst()
    {
        var levels = new levelsEventData();
        // True when the level's row is still in the table.
        Func<int, bool> exists = id => Convert.ToInt32(Db.Scalar("select count(*) from TA_Tbl_Level where Level_Id=@Id", ("@Id", id))) == 1;
        int upper = Level(NewName()), lower = Level(NewName(), upper);
        // DelLev takes a comma-separated list of ids and a mode. With a level still under it, the
        // upper level is kept.
        levels.DelLev(upper.ToString(), "D");
        Assert.True(exists(upper));
        // With mode "X" nothing is deleted.
        levels.DelLev(lower + "," + upper, "X");
        Assert.True(exists(lower));
        int unit = Unit(NewName(), lower);
        // A unit at the lower level keeps both levels, since the upper one still has the lower
        // under it.
        levels.DelLev(upper + "," + lower, "D");
        Assert.True(exists(upper) && exists(lower));
        Db.Scalar("delete from TA_Tbl_OrgLevel where Level_Id=@Id", ("@Id", unit));
        // With the unit gone, both are deleted even though the upper level is listed first and a
        // space follows the comma.
        levels.DelLev(upper + ", " + lower, "D");
        Assert.False(exists(upper) || exists(lower));
    }

    [Fact]
    public void AGroupsLevelRightsComeAsAListThenAsARowForEachLiveUnit()
    {
        var rights = new userRightsEventData();
        int group = Group(), other = Group();
        int a = Unit(NewName(), 1), b = Unit(NewName(), 2, a), gone = Unit(NewName(), 2, a);
        new org_levelsEventData().DelLevel(gone, "D", "TemporaryDelete");
        // The insert expects a table with exactly these columns: GroupId, LevelId as a string, and
        // emp_id.
        var table = new DataTable();
        table.Columns.Add("GroupId", typeof(int));
        table.Columns.Add("LevelId", typeof(string));
        table.Columns.Add("emp_id", typeof(string));
        foreach (int id in new[] { a, b, gone }) table.Rows.Add(group, id.ToString(), "1");
        // One row for each unit, including the one marked deleted.
        rights.InsertInto_TATblLevelRights(table);
        string[] rows = rights.SelectLevelRights(group).Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["LevelId"]).ToArray();
        // The first row holds the whole list as it was stored, deleted unit included.
        Assert.Equal(a + "," + b + "," + gone, rows[0]);
        // Every following row is one live unit. The soft-deleted unit is left out, and the order
        // is not relied on.
        Assert.Equal(new[] { a, b }, rows.Skip(1).Select(int.Parse).OrderBy(i => i));
        // Another group sees no rows at all.
        Assert.Empty(rights.SelectLevelRights(other).Tables[0].Rows);
        table.Clear();
        table.Rows.Add(group, b.ToString(), "1");
        // Saving again replaces the group's list instead of adding to it, so only b remains.
        rights.InsertInto_TATblLevelRights(table);
        Assert.Equal(b.ToString(), rights.SelectLevelRights(group).Tables[0].Rows[0]["LevelId"]);
        rights.DeleteLevelWiseRights(group);
        Assert.Empty(rights.SelectLevelRights(group).Tables[0].Rows);
        // Group 1 is named SuperAdmin in the seed.
        Assert.Equal("SuperAdmin", rights.getUserGroupNameById(1).Tables[0].Rows[0]["groupName"]);
    }

    [Fact]
    public void AUnitsDetailsTellWhetherItIsDeleted()
    {
        var units = new org_levelsEventData();
        int unit = Unit(NewName(), 1);
        // selectOrgDetails takes a short, so the id is narrowed with a cast.
        Assert.False(Convert.ToBoolean(units.selectOrgDetails((short)unit).Tables[0].Rows[0]["Isdeleted"]));
        units.DelLevel(unit, "D", "TemporaryDelete");
        Assert.True(Convert.ToBoolean(units.selectOrgDetails((short)unit).Tables[0].Rows[0]["Isdeleted"]));
    }
}
