/*
 * Drives the organization level pages through a logged-in SiteClient, then calls the business
 * classes directly, checking both against rows it writes itself with Db.Scalar. Every test builds
 * its own units and levels with Unit and Level, named by NewName so that the tag-based delete in
 * Dispose, which also runs from the constructor, removes them before and after. The page tests
 * pull form names and postback targets out of the returned HTML with Field, Link and Target and
 * post them back, so they depend on how the markup names its controls. The seeded levels 1, 2 and
 * 3 are expected to exist as Company, Branch and Department.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The organization levels and their units, through the running site, then the rules of their business methods.</summary>
public class OrganizationLevelUnitTests : IDisposable
{
    // Every unit and level these tests type in starts with the tag; each test clears them before and after (other pages count the levels).
    const string Tag = "G01t ";

    /// <summary>
    /// xUnit builds a new instance for each test, so this cleanup runs before every test as well as
    /// after it, and removes what a crashed earlier run left.
    /// </summary>
    public OrganizationLevelUnitTests() => Dispose();

    /// <summary>
    /// Both deletes match the tag's text with a LIKE prefix, so rows not named through NewName are
    /// left alone; the pattern has to change together with Tag.
    /// </summary>
    public void Dispose() => Db.Scalar("delete from TA_Tbl_OrgLevel where Level_Name like 'G01t %'; delete from TA_Tbl_Level where Level_Name like 'G01t %'");

    /// <summary>
    /// The tag plus the first eight hex digits of a fresh GUID, e.g. "G01t 3f2a9c1b", so a Contains
    /// check on a page cannot hit another test's row.
    /// </summary>
    static string NewName() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>A unit at a level (1 Company, 2 Branch, 3 Department of the seed) under a parent unit.</summary>
    static int Unit(string name, int level, int parent = 0, string description = "typed by a test") =>
        Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id, Description) values(@N, @L, @P, @D); select last_insert_id()",
            ("@N", name), ("@L", level), ("@P", parent), ("@D", description)));

    /// <summary>A level under the lowest seeded level (Department).</summary>
    static int Level(string name) =>
        Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Level(Level_Name, Parent_Level_Id) values(@N, 3); select last_insert_id()", ("@N", name)));

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        // Each test gets its own client and session, and disposes it with using.
        web.Login("admin", "admin");
        return web;
    }

    /// <summary>The form name of the control whose name ends with this id.</summary>
    static string Field(SiteClient web, string id) => Regex.Match(web.Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Groups[1].Value;

    /// <summary>The postback target of the link button with this id.</summary>
    static string Link(SiteClient web, string id) => Regex.Match(web.Html, "ctl00\\$[\\w$]*\\$" + id + "(?=[&'\"])").Value;

    /// <summary>The postback target of a link button with this id in the grid row that shows the text.</summary>
    static string Target(SiteClient web, string id, string rowText)
    {
        // Splits the HTML into innermost rows (the tempered dot refuses to cross another <tr>) and
        // keeps the first that contains the text; First throws when no row shows it, so the test
        // fails here.
        string row = Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(rowText)).Value;
        // Accepts the quotes both raw and HTML-encoded as &#39;, and takes the first postback in
        // that row whose target ends with the id.
        return Regex.Match(row, "__doPostBack\\((?:'|&#39;)([^'&]*" + id + ")(?:'|&#39;)").Groups[1].Value;
    }

    [Fact]
    public void TheLevelTreeShowsATypedLevelLinkedToItsDetails()
    {
        string name = NewName();
        int level = Level(name);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_OrganisationLevels.aspx");
            Assert.Contains("Organization Levels", web.Html);
            // The level's link must carry its own id as tid and show its name as the link text,
            // e.g. ?tid=7" ...>G01t 1a2b3c4d.
            Assert.Matches("TA_UI_Master_LevelDetails.aspx\\?tid=" + level + "\"[^>]*>" + name, web.Html);
            Assert.Matches("TA_UI_Master_LevelDetails.aspx\\?tid=1\"[^>]*>Company", web.Html);
        }
    }

    [Fact]
    public void TheLevelDetailsListTheUnitsDeleteAFreeOneAndRefuseOneInUse()
    {
        string company = NewName(), free = NewName(), taken = NewName();
        int companyId = Unit(company, 1);
        Unit(free, 2, companyId, "free branch");
        int takenId = Unit(taken, 2, companyId);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_LevelDetails.aspx?tid=2");
            Assert.Contains("Branch Details", web.Html);
            Assert.Contains(free, web.Html);
            Assert.Contains("free branch", web.Html);
            // For tid=2 the page writes totLevels 1 and the ids and names of levels 1 and 2 only.
            Assert.Contains("var totLevels =1;var levelArray=new Array(1,2); var levelNameArray = new Array('Company','Branch');", web.Html);
            // Both targets are read from this one page before anything changes; the later posts
            // reuse them after the page is fetched again.
            string takenTarget = Target(web, "btnDelete", taken), freeTarget = Target(web, "btnDelete", free);
            // The department goes under the taken branch only after the page was read, so that
            // branch is in use by the time its delete arrives.
            Unit(NewName(), 3, takenId);
            web.PostBack(eventTarget: takenTarget);
            Assert.Contains("alert('This record cannot be deleted: it is already in use.')", web.Html);
            // Fetching the page again gives a fresh view state for the second postback.
            web.Get("Masters/TA_UI_Master_LevelDetails.aspx?tid=2");
            web.PostBack(eventTarget: freeTarget);
            Assert.Contains("alert('Level deleted successfully')", web.Html);
            web.Get("Masters/TA_UI_Master_LevelDetails.aspx?tid=2");
            Assert.DoesNotContain(free, web.Html);
            Assert.Contains(taken, web.Html);
        }
    }

    [Fact]
    public void ModifyingAUnitShowsTheChangeInTheListAndRefusesASiblingsName()
    {
        string company = NewName(), branch = NewName(), sibling = NewName(), renamed = NewName();
        int companyId = Unit(company, 1);
        int branchId = Unit(branch, 2, companyId);
        Unit(sibling, 2, companyId);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_LevelDetails.aspx?tid=2");
            // Edit redirects to the modify page, which the next line checks by URL.
            web.PostBack(eventTarget: Target(web, "EditLinkButton", branch));
            Assert.Contains("TA_UI_Master_LevelChildModify.aspx", web.Url.ToString());
            Assert.Contains("value=\"" + branch + "\"", web.Html);
            // The script's orgArray holds the parent company's id followed by 0.
            Assert.Contains("var orgArray=new Array( " + companyId + ",0)", web.Html);
            // Kept so the modify page can be reopened after the save sends the browser back to the
            // list.
            string page = web.Url.PathAndQuery;
            // Renaming to a sibling's name under the same company must be refused.
            web.PostBack(fields: new Dictionary<string, string> { { Field(web, "txtLevelName"), sibling } }, eventTarget: Link(web, "btn_save"));
            Assert.Contains("alert('Level name already exists')", web.Html);
            // This post is built from the refused page's own HTML, so it carries that page's view
            // state.
            web.PostBack(fields: new Dictionary<string, string> { { Field(web, "txtLevelName"), renamed }, { Field(web, "txtCity"), "Typed city" } }, eventTarget: Link(web, "btn_save"));
            Assert.Contains("alert('Level saved successfully');location.replace('TA_UI_Master_LevelDetails.aspx?tid=2", web.Html);
            web.Get("Masters/TA_UI_Master_LevelDetails.aspx?tid=2");
            Assert.Contains(renamed, web.Html);
            // The old name must no longer appear anywhere on the list.
            Assert.DoesNotContain(branch, web.Html);
            web.Get(page);
            Assert.Contains("value=\"Typed city\"", web.Html);
        }
    }

    [Fact]
    public void TheLevelChildPageListsTheNextLevelsUnitsAndItsListsFollowTheChosenUnit()
    {
        string company = NewName(), branch = NewName();
        int companyId = Unit(company, 1);
        int branchId = Unit(branch, 2, companyId);
        using (var web = LoggedIn())
        {
            // tid=1 opens the Company page, which lists the units of the next level down, so the
            // branch shows there.
            web.Get("Masters/TA_UI_Master_LevelChild.aspx?tid=1");
            Assert.Contains("Company Details", web.Html);
            Assert.Contains(branch, web.Html);
            // The first drop-down of ucOrganizationLevel; choosing the company posts back with the
            // select itself as the target, as an auto-postback would.
            string first = Field(web, "ucOrganizationLevel$1");
            Assert.Contains("<option value=\"" + companyId + "\">" + company + "</option>", web.Html);
            web.PostBack(fields: new Dictionary<string, string> { { first, companyId.ToString() } }, eventTarget: first);
            // Cuts out only the second select, so the option check cannot match the first list or
            // the grid.
            string second = Regex.Match(web.Html, "<select[^>]*name=\"[^\"]*ucOrganizationLevel\\$2\".*?</select>", RegexOptions.Singleline).Value;
            Assert.Contains("<option value=\"" + branchId + "\">" + branch + "</option>", second);
        }
    }

    [Fact]
    public void ModifyingALevelShowsItsNewNameOnItsDetails()
    {
        int level = Level(NewName());
        string renamed = NewName();
        using (var web = LoggedIn())
        {
            // The modify URL has no id; the test relies on the details page just opened to choose
            // the level the modify page edits.
            web.Get("Masters/TA_UI_Master_LevelDetails.aspx?tid=" + level);
            web.Get("Masters/TA_UI_Master_LevelModify.aspx");
            // This page saves through a submit button rather than a postback target.
            web.PostBack(fields: new Dictionary<string, string> { { Field(web, "txtLevelName"), renamed }, { Field(web, "txtDescription"), "Typed description" } }, submitButton: Field(web, "btn_save"));
            Assert.Contains("TA_UI_Master_LevelDetails.aspx", web.Url.ToString());
            Assert.Contains(renamed + " Details", web.Html);
            web.Get("Masters/TA_UI_Master_LevelModify.aspx");
            Assert.Contains("Typed description", web.Html);
        }
    }

    [Fact]
    public void TheLevelsPageAndItsFilterGiveTheLevelsToTheScript()
    {
        string name = NewName();
        Level(name);
        using (var web = LoggedIn())
        {
            web.Get("Masters/levels.aspx");
            // Counted after Level ran, so the total includes the typed level.
            int count = Convert.ToInt32(Db.Scalar("select count(*) from TA_Tbl_Level"));
            // StartsWith: the page's answer begins with the script and nothing before it.
            Assert.StartsWith("<script> var totLevels =" + count + ";", web.Html);
            Assert.Contains("var totLevels =" + count + ";var levelArray=new Array(1,2,3,", web.Html);
            // The typed level comes last, after the three seeded names.
            Assert.Contains("'Company','Branch','Department','" + name + "'); chckLevel1_getOrg(0,0,'Select');", web.Html);
        }
    }

    [Fact]
    public void TheUnitsListHoldsTheLiveUnitsTheRightsAllow()
    {
        // a is a company, and b and gone are both branches under it.
        int a = Unit(NewName(), 1), b = Unit(NewName(), 2, a), gone = Unit(NewName(), 2, a);
        var units = new org_levelsEventData();
        // A temporary delete keeps the row but hides it from the lists; Restore brings it back and
        // PermanentDelete removes it, as the checks below trace.
        units.DelLevel(gone, "D", "TemporaryDelete");
        var levels = new cls_master_levels();
        // An Administrator with rights "0" sees every live unit; the id and ParentId columns carry
        // the tree.
        DataTable all = levels.getOrgLevelUpdated(0, "0", 0, "Administrator").Tables[0];
        Assert.Contains(all.Rows.Cast<DataRow>(), r => Convert.ToInt32(r["id"]) == b && Convert.ToInt32(r["ParentId"]) == a);
        Assert.DoesNotContain(all.Rows.Cast<DataRow>(), r => Convert.ToInt32(r["id"]) == gone);
        // A Group user sees only the listed units: the unknown id 77777 adds nothing, and a's
        // branches are not included when the first argument is 0.
        DataTable some = levels.getOrgLevelUpdated(0, a + ",77777", 0, "Group").Tables[0];
        Assert.Equal(new[] { a }, some.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["id"])).ToArray());
        // Asking for level 2 under a gives only b, because gone is still temporarily deleted.
        Assert.Single(levels.getOrgLevelUpdated(a, "", 2, "Group").Tables[0].Rows);
        units.DelLevel(gone, "D", "Restore");
        Assert.Equal(2, levels.getOrgLevelUpdated(a, "", 0, "Group").Tables[0].Rows.Count);
        units.DelLevel(gone, "D", "PermanentDelete");
        // selectOrgDetails takes a short, so the id is cast; after PermanentDelete no row is left.
        Assert.Empty(units.selectOrgDetails((short)gone).Tables[0].Rows);
    }

    [Fact]
    public void AUnitsParentMustStandAtTheLevelAboveAndItsNameBeFreeUnderIt()
    {
        string name = NewName();
        int company = Unit(NewName(), 1), branch = Unit(name, 2, company), other = Unit(NewName(), 1);
        var units = new org_levelsEventData();
        // SelectMinLevel answers with a Result column, 1 when the parent suits the level and 0
        // otherwise.
        Func<short, short, int> result = (level, parent) => Convert.ToInt32(units.SelectMinLevel(level, parent).Tables[0].Rows[0]["Result"]);
        // Traced: a branch (level 2) under the company is allowed; under a branch or with no
        // parent it is not; a company (level 1) needs parent 0 and cannot sit under another
        // company.
        Assert.Equal(1, result(2, (short)company));
        Assert.Equal(0, result(2, (short)branch));
        Assert.Equal(0, result(2, 0));
        Assert.Equal(1, result(1, 0));
        Assert.Equal(0, result(1, (short)company));
        // Gives 1 when the name is already taken under the parent; passing the branch's own id as
        // the third argument excludes it, and the same name under another company is free.
        Assert.Equal(1, units.CheckLevelNameUpdate((short)company, 0, 0, name));
        Assert.Equal(0, units.CheckLevelNameUpdate((short)company, 0, (short)branch, name));
        Assert.Equal(0, units.CheckLevelNameUpdate((short)other, 0, 0, name));
    }

    [Fact]
    public void AUnitWithLiveUnitsUnderItIsInUse()
    {
        int company = Unit(NewName(), 1), branch = Unit(NewName(), 2, company);
        var units = new org_levelsEventData();
        // checkFlag is 1 while a unit has a live unit under it.
        Func<int, int> flag = id => Convert.ToInt32(units.CheckForDel(id, "C", "").Tables[0].Rows[0]["checkFlag"]);
        Assert.Equal(1, flag(company));
        Assert.Equal(0, flag(branch));
        // A temporarily deleted child no longer counts, so the company becomes deletable.
        units.DelLevel(branch, "D", "TemporaryDelete");
        Assert.Equal(0, flag(company));
    }

    [Fact]
    public void TheLevelAndUnitChainsRunFromTheTopDown()
    {
        var common = new cls_Common();
        // The chain is requested by one call and read by the next, on the same object and in that
        // order.
        common.GetParentLevels_FromLevelID(3);
        Assert.Equal(new[] { "Company", "Branch", "Department" }, common.GetParentLevels().Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["LevelName"]).ToArray());
        common.GetParentLevels_FromLevelID(0);
        // Level 0 gives an empty chain.
        Assert.Empty(common.GetParentLevels().Tables[0].Rows);
        int lowest = Level(NewName());
        var levels = new cls_master_levels();
        // The test expects getMaxLevel to equal the id just inserted, which holds while that is
        // the latest level row.
        Assert.Equal(lowest, levels.getMaxLevel());
        Assert.Equal(Convert.ToInt32(Db.Scalar("select count(*) from TA_Tbl_Level")), levels.getNoLevel());

        int company = Unit(NewName(), 1), branch = Unit(NewName(), 2, company), department = Unit(NewName(), 3, branch);
        var units = new org_levelsEventData();
        // The same two-call pattern for units; the ids come back company, branch, department.
        units.GetOrgParentLevels_FromID(department);
        Assert.Equal(new[] { company, branch, department }, units.GetOrgParentLevels().Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["Id"])).ToArray());
        // The email scheduler's variant returns a DataTable whose first column holds the same ids
        // in the same order.
        Assert.Equal(new[] { company, branch, department }, common.GetParentLevelIdsForEmailScheduler(department).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])).ToArray());
        // GetLevelId gives the unit's level type, 3 for the department, and 0 for id 0.
        Assert.Equal(3, units.GetLevelId(department));
        Assert.Equal(0, units.GetLevelId(0));
        // getPrevLevelCount counts the levels above: two above Department, none above Company.
        Assert.Equal(2, units.getPrevLevelCount(3));
        Assert.Equal(0, units.getPrevLevelCount(1));
    }

    [Fact]
    public void TheUsersHighestUnitIsOnlyNamedWhenTheRightsAreLimited()
    {
        var units = new org_levelsEventData();
        // With an Administrator's unlimited rights, MaxLevel is DBNull.
        Assert.Equal(DBNull.Value, units.SelectMaxUserLevel("0", "Administrator", 0).Tables[0].Rows[0]["MaxLevel"]);
        int a = Unit(NewName(), 1), b = Unit(NewName(), 1);
        // With a Group rights list, the answer names one of the listed units; the list gives b
        // first, and b is expected.
        Assert.Equal(b, Convert.ToInt32(units.SelectMaxUserLevel(b + "," + a, "Group", 0).Tables[0].Rows[0]["MaxLevel"]));
    }
}
