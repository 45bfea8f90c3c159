/*
 * Drives the running site through SiteClient to check that records added through add pages, or
 * written straight into the database, appear in their list pages, and that each list row's link
 * opens a working view or modify page. Every test builds its own uniquely named rows with the
 * tagged helpers, logs in as the account the constructor creates, and then walks menu links,
 * postbacks and script redirects as a browser would. Follow, Link and FromMenu pull hrefs out of
 * the returned HTML with regular expressions. Each hop must answer OK without landing on the error
 * page. Clear runs before and after each test to remove everything carrying the tag.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>The list and section pages that the built pages return to, through the running site.</summary>
public class ListAndSectionPagesTests : IDisposable
{
    // What the tests make is named with the tag; each test first clears what earlier runs left.
    const string Tag = "H02t";

    /// <summary>
    /// xUnit builds a new instance per test, so this runs before every test. Leftovers are cleared
    /// first, and insert ignore keeps an account already left by an earlier run from failing the
    /// insert, since Clear does not remove it.
    /// </summary>
    public ListAndSectionPagesTests()
    {
        Clear();
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('h02t', @P, 1, 1)", ("@P", Index.PasswordHash("admin")));
    }

    public void Dispose()
    {
        // Undoes the constructor's work: tagged rows first, then the test account.
        Clear();
        Db.Scalar("delete from TA_Tbl_Login where Login_Name='h02t'");
    }

    static void Clear()
    {
        // This subquery finds the tagged companies and is reused in both CC group deletes. The org
        // levels themselves must therefore go last, or those deletes would find no companies.
        const string mine = "(select Level_Id from TA_Tbl_OrgLevel where Level_Name like 'H02t%')";
        // Child rows go before their parents: terminal links before entrances, and planned CC rows
        // before their groups. The like patterns match every name NewName makes.
        Db.Scalar("delete et from TA_Tbl_EntranceTerminal et join TA_Tbl_Entrance e on e.Entrance_Id=et.Entrance_Id where e.Entrance_Name like 'H02t%'; " +
            "delete from TA_Tbl_Entrance where Entrance_Name like 'H02t%'; delete from TA_Tbl_Terminal where Terminal_ReaderID like 'H02t%'; " +
            "delete from TA_Tbl_TerminalDatatype where Raw_Data_Format like 'H02t%'; " +
            "delete c from TA_Tbl_CCGroup_Planned c join TA_Tbl_CCGroup g on g.CCGroupID=c.CCGroupID where g.LevelID in " + mine + "; " +
            "delete from TA_Tbl_CCGroup where LevelID in " + mine + "; delete from TA_Tbl_Title where TitleName like 'H02t%'; " +
            "delete from TA_Tbl_ShiftRoaster where ShiftRoaster_Name like 'H02t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'H02t%'");
    }

    /// <summary>
    /// The tag plus the first eight hex digits of a new GUID. Repeated calls within one test give
    /// distinct names that Clear still matches.
    /// </summary>
    static string NewName() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// Appends select last_insert_id() to the same batch, so the scalar returned is the generated
    /// key of this insert, converted to int. It is meant for a single-row insert.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    static int Company() => Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, @N, 1)", ("@N", NewName()));

    static int Terminal() => Insert("insert into TA_Tbl_Terminal(Terminal_ReaderID, Terminal_Name, TerminalDatatype_ID) values(@R, @N, @T)", ("@R", NewName()), ("@N", NewName()),
        ("@T", Insert("insert into TA_Tbl_TerminalDatatype(Raw_Data_Format, FileType) values(@N, 'Delimiter')", ("@N", NewName()))));

    static SiteClient LoggedIn()
    {
        // Each test opens a fresh client logged in as the constructor's account and disposes it
        // through using.
        var web = new SiteClient();
        web.Login("h02t", "admin");
        return web;
    }

    /// <summary>Opens the menu entry's page from the landing page's menu.</summary>
    static void FromMenu(SiteClient web, string entry)
    {
        // The menu is read from the landing page, so the list is reached through the same link a
        // user clicks.
        web.Get("landing.aspx");
        // The anchor must follow the li directly and use single-quoted attributes. Any other
        // markup leaves the group empty, and the next assert fails.
        var href = Regex.Match(web.Html, "<li id='" + entry + "'><a href='([^']*)'").Groups[1].Value;
        Assert.NotEqual("", href);
        Follow(web, href);
    }

    /// <summary>Opens a link of the last page, as the browser resolves it.</summary>
    static void Follow(SiteClient web, string href)
    {
        // The href is HTML-decoded first, so &amp; becomes &, and is then resolved against the
        // current URL. For example, TA_UI_Master_Entrance.aspx seen from a page under Masters
        // becomes Masters/TA_UI_Master_Entrance.aspx once the leading slash is trimmed.
        web.Get(new Uri(web.Url, System.Net.WebUtility.HtmlDecode(href)).PathAndQuery.TrimStart('/'));
        Assert.Equal(System.Net.HttpStatusCode.OK, web.Status);
        // %20 is turned back into a space, so a redirect to a path containing Error Page written
        // with %20 is still caught.
        Assert.DoesNotContain("Error Page", web.Url.AbsolutePath.Replace("%20", " "));
    }

    /// <summary>The href of the last page's link that starts so.</summary>
    static string Link(SiteClient web, string start)
    {
        // The pattern allows any text before and after start inside the quoted value, so the first
        // href that contains it anywhere is returned. Both quote styles are accepted.
        var href = Regex.Match(web.Html, "href=[\"']([^\"']*" + Regex.Escape(start) + "[^\"']*)[\"']").Groups[1].Value;
        Assert.NotEqual("", href);
        return href;
    }

    /// <summary>
    /// Finds the full postback name ending in $ plus the id, followed by a quote, a
    /// backslash-escaped quote, &amp;#39; or &amp;quot;. With no match it returns the empty string.
    /// </summary>
    static string Target(SiteClient web, string id) => Regex.Match(web.Html, "([\\w$]*\\$" + id + ")(?:\\\\?(?:'|&#39;|&quot;)|\")").Groups[1].Value;

    [Fact]
    public void AnEntranceAddedShowsInTheEntranceListWhoseLinkOpensItsView()
    {
        int company = Company(), terminal = Terminal();
        string name = NewName();
        using (var web = LoggedIn())
        {
            FromMenu(web, "Menu_Entrance");
            Follow(web, Link(web, "TA_UI_Master_EntranceAdd.aspx"));
            // Requested on the same client before the postbacks, with the new company's id as
            // level, so the save that follows comes after it.
            web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
            // Posting with the count dropdown as event target comes first. Only the second post
            // fills ddl_InTerminal1 and ddl_OutTerminal1, one of each, matching the counts of 1
            // chosen here.
            web.PostBack(fields: Fields(web, "ddl_NoOfINTerminals", "1", "ddl_NoOfOUTTerminals", "1"), eventTarget: Field(web, "ddl_NoOfINTerminals"));
            web.PostBack(fields: Fields(web, "txt_EntranceName", name, "ddl_InTerminal1", terminal.ToString(), "ddl_OutTerminal1", terminal.ToString()), eventTarget: Target(web, "btn_save"));
            // The save answers with a script that replaces the location rather than an HTTP
            // redirect, so the test checks the script and then follows the list itself.
            Assert.Contains("location.replace('TA_UI_Master_Entrance.aspx')", web.Html);
            Follow(web, "TA_UI_Master_Entrance.aspx");
            Assert.Contains(name, web.Html);
            // The new entrance's id is read from the database by its unique name to build the
            // exact link the list should carry.
            int id = Convert.ToInt32(Db.Scalar("select Entrance_Id from TA_Tbl_Entrance where Entrance_Name=@N", ("@N", name)));
            Assert.Contains("'TA_UI_Master_EntranceView.aspx?Entrance_Id=" + id + "'", web.Html);
            Follow(web, "TA_UI_Master_EntranceView.aspx?Entrance_Id=" + id);
            Assert.Contains(">" + name + "<", web.Html);
        }
    }

    [Fact]
    public void ACCGroupAddedShowsInTheCCGroupListWhoseLinkOpensItsModifyPage()
    {
        int company = Company();
        string designationName = NewName();
        int designation = Insert("insert into TA_Tbl_Title(TitleName, CompanyId) values(@N, @C)", ("@N", designationName), ("@C", company));
        using (var web = LoggedIn())
        {
            FromMenu(web, "Menu_CCMailGroup");
            Follow(web, Link(web, "Organization_CCMailGroupAdd.aspx"));
            // Choosing the organization posts back before the save, and the designation posted
            // next belongs to that company.
            web.PostBack(fields: Fields(web, "ddlOrganization", company.ToString()), eventTarget: Field(web, "ddlOrganization"));
            web.PostBack(fields: Fields(web, "ddlDesination", designation.ToString()), eventTarget: Target(web, "btnSave"));
            Assert.Contains("location.href='Organization_CCMailGroup.aspx'", web.Html);
            Follow(web, "Organization_CCMailGroup.aspx");
            Assert.Contains(designationName, web.Html);
            // The company is new, so the only CC group on its level is the one just saved.
            int id = Convert.ToInt32(Db.Scalar("select CCGroupID from TA_Tbl_CCGroup where LevelID=@L", ("@L", company)));
            Assert.Contains("'Organization_CCMailGroupModify.aspx?CCGroupId=" + id + "'", web.Html);
            Follow(web, "Organization_CCMailGroupModify.aspx?CCGroupId=" + id);
            Assert.Contains(">" + designationName + "<", web.Html);
        }
    }

    [Fact]
    public void AShiftRosterShowsInTheRosterListWhoseLinkOpensItsView()
    {
        // No part adds rosters: this one is written as the roster modify page saves one.
        string name = NewName();
        // Company() runs inline, and its id becomes the roster's level.
        int roster = Insert("insert into TA_Tbl_ShiftRoaster(ShiftRoaster_Name, NumberOfPatterns, Level_Id) values(@N, 1, @L)", ("@N", name), ("@L", Company()));
        using (var web = LoggedIn())
        {
            FromMenu(web, "Masters_ShiftRoster");
            Assert.Contains(name, web.Html);
            // Inside the HTML the list writes the ampersand as &amp;, while the request below uses
            // a plain &.
            Assert.Contains("'TA_UI_Master_ShiftRoasterView.aspx?RoasterId=" + roster + "&amp;Nodays=1'", web.Html);
            Follow(web, "TA_UI_Master_ShiftRoasterView.aspx?RoasterId=" + roster + "&Nodays=1");
            Assert.Contains(name, web.Html);
        }
    }

    [Fact]
    public void TheSectionPagesLinkPagesThatOpen()
    {
        using (var web = LoggedIn())
        {
            // Each section page is paired with the pages it must link to. The page path keeps %20
            // as it stands in the URL.
            foreach (var (page, links) in new[] {
                ("Masters/TA_UI_Master_TerminalList.aspx", new[] { "TA_UI_Master_Terminal.aspx", "TA_UI_Master_TerminalDatatype.aspx" }),
                ("Masters/TA_UI_EmailConfiguration.aspx", new[] { "TA_UI_EmailScheduleList.aspx", "SystemSetting_MailConfiguration.aspx", "SMS_Configuration.aspx" }),
                ("System%20Settings/System_LicenseManager.aspx", new[] { "SystemSetting_ViewLicenseInfo.aspx", "SystemSetting_LicenseRequest.aspx", "SystemSetting_LicenseUpdater.aspx" }) })
                foreach (var link in links)
                {
                    // The section page is reloaded for every link, because Follow leaves the
                    // client on the linked page.
                    web.Get(page);
                    Follow(web, Link(web, link));
                    // Checks that the request ended on the linked page itself and not wherever a
                    // redirect might have sent it.
                    Assert.EndsWith(link, web.Url.AbsolutePath);
                }
        }
    }
}
