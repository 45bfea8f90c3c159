/*
 * Tests the main master page and the shell helpers behind it. The site is driven through
 * SiteClient after signing in as f2t, while cls_Common, Cls_CheckUser, GetReports and
 * EmployeeEventData are called directly against the database. Each test inserts its own rows with
 * Db.Scalar, finds them again by fixed ids or by an F2t prefix, and removes them afterwards. The
 * assembly attributes at the top make every test class run one at a time and in name order through
 * ByNameOrderer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

// The tests sign in as the administrator, and a newer login of a user ends the older session's pages (the masters' single-login check): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
// Test classes and their tests run in the order of their names: xunit's default order follows hashes that change with the checkout's path.
[assembly: TestCollectionOrderer("ByNameOrderer", "Tests")]
[assembly: TestCaseOrderer("ByNameOrderer", "Tests")]

/// <summary>Orders the test classes (collections) and the tests of each by name.</summary>
public class ByNameOrderer : ITestCollectionOrderer, ITestCaseOrderer
{
    /// <summary>
    /// Ordinal comparison gives the same order on every machine and culture.
    /// </summary>
    public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections) => testCollections.OrderBy(c => c.DisplayName, StringComparer.Ordinal);

    /// <summary>
    /// Test cases are sorted the same way within each class; OrderBy is stable, so cases with equal
    /// display names keep their incoming order.
    /// </summary>
    public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase => testCases.OrderBy(c => c.DisplayName, StringComparer.Ordinal);
}

/// <summary>The main master page (header, menu from the page rows, footer) around the landing page, its links and logout, and the menu and rights rules.</summary>
public class ShellTests : IDisposable
{
    // Page rows 9900-9999, group 99 and the administrator's second login f2t (password admin: other sessions signing in as
    // admin don't end its pages) belong to these tests; each test clears them before and after.
    public ShellTests()
    {
        Dispose();
        // Group 1 is the group that Page gives its view rights to, so the f2t login sees the pages
        // the tests add.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('f2t', 'ISMvKXpXpadDiUoOSoAfww==', 1, 1)");
    }

    public void Dispose()
    {
        // Rights are deleted both by the page range and by group 99, which also removes the rights
        // row that the rights test gives group 99. News is matched by the F2t title prefix because
        // its ids differ per run.
        Db.Scalar("delete from TA_Tbl_Page where Page_Id between 9900 and 9999; delete from TA_Tbl_UserRights where Page_Id between 9900 and 9999 or UserGroup_Id=99; " +
            "delete from TA_Tbl_UserGroup where UserGroup_Id=99; delete from TA_Tbl_NewsEvents where NewsEventTitle like 'F2t %'; delete from TA_Tbl_Login where Login_Name='f2t'");
    }

    static void Page(int id, int parent, string path, string edition = null, int? rightsOfGroup1 = 1) =>
        Db.Scalar("insert into TA_Tbl_Page(Page_Id, Parent_Id, Display_Name, Page_Path, Edition, Page_Order) values(@I, @P, 'Dashboard', @Path, @E, @I); " +
            "insert into TA_Tbl_UserRights(UserGroup_Id, Page_Id, viewPrv) select 1, @I, 1 from dual where @R=1",
            ("@I", id), ("@P", parent), ("@Path", path), ("@E", (object)edition ?? DBNull.Value), ("@R", rightsOfGroup1 ?? 0));

    /// <summary>
    /// Signs in as f2t and opens landing.aspx; the caller owns the returned client and disposes it.
    /// </summary>
    static SiteClient Landing()
    {
        var web = new SiteClient();
        web.Login("f2t", "admin");
        web.Get("landing.aspx");
        return web;
    }

    [Fact]
    public void AfterLoginTheLandingPageShowsHeaderMenuFromThePageRowsAndFooter()
    {
        // The page sits under parent 1, and the menu assertion below shows it in the Masters
        // branch; the f2t=1 query lets its link be picked out.
        Page(9901, 1, "../landing.aspx?f2t=1");
        using (var web = Landing())
        {
            Assert.EndsWith("/landing.aspx", web.Url.AbsolutePath);
            Assert.Contains("<span id=\"ctl00_lbl_user\" title=\"Administrator\">Administrator</span>", web.Html);
            // The main menu is cut out between its ul and the span that follows, because the menu
            // holds nested ul elements and a lazy match on </ul> alone would stop at the first
            // inner one.
            string menu = Regex.Match(web.Html, "<ul id=\"ctl00_MainMenu\">(.*?)</ul>\\s*<span id=\"ctl00_lbl_OT_Comp\"", RegexOptions.Singleline).Groups[1].Value;
            Assert.Contains("<li id='Dashboard'><a class='menu-hed' href='../landing.aspx' id='179' title='The start page '>", menu);
            Assert.Matches("<li id='Menu_Masters'>.*<span>Masters</span>.*<ul class='treeview-menu'>.*href='../landing.aspx\\?f2t=1' id='9901'", menu);
            Assert.Contains("<span>System Settings</span>", menu);
            Assert.Contains("id=\"ctl00_TA_uc_HeaderMain1_div_Banner\"", web.Html);
            Assert.Contains("Copyright. All rights reserved.", web.Html);
            Assert.Matches("id=\"ctl00_BodyContentPH_Hidden1\"[^>]*value=\"dd-MMM-yyyy\"", web.Html);
        }
    }

    [Fact]
    public void AMenuLinkOpensItsPage()
    {
        using (var web = Landing())
        {
            // The href is taken from the rendered menu and resolved against the current URL, so
            // the test follows whatever relative path the menu writes.
            string href = Regex.Match(web.Html, "<li id='Dashboard'><a class='menu-hed' href='([^']*)'").Groups[1].Value;
            web.Get(new Uri(web.Url, href).ToString());
            Assert.EndsWith("/landing.aspx", web.Url.AbsolutePath);
            // The reached page again renders the main menu starting with the Dashboard item.
            Assert.Contains("<ul id=\"ctl00_MainMenu\"><li id='Dashboard'>", web.Html);
        }
    }

    [Fact]
    public void ARootPageShowsTheMainMenuControlWhoseSubPageLinksOpen()
    {
        // The page sits under parent 2, and its f2t=2 query lets its link in the tab menu be
        // picked out.
        Page(9902, 2, "../landing.aspx?f2t=2");
        using (var web = Landing())
        {
            web.Get("LicenseUpdater.aspx");
            // The control ids carry no ctl00_ prefix, so this menu is rendered outside the master
            // page's naming container.
            string menu = Regex.Match(web.Html, "<div id=\"TA_uc_MainMenuMain1_divMenu\">(.*?)</div>", RegexOptions.Singleline).Groups[1].Value;
            Assert.StartsWith("<ul class='tabs'><li class='hasmore'><a href='../landing.aspx' title='Dashboard '>", menu);
            string href = Regex.Match(menu, "<a href='([^']*f2t=2)'").Groups[1].Value;
            // The control writes the page path after a leading slash; when resolved, the ..
            // segment at the root is dropped, so the link still opens landing.aspx.
            Assert.Equal("/../landing.aspx?f2t=2", href);
            web.Get(new Uri(web.Url, href).ToString());
            Assert.EndsWith("/landing.aspx", web.Url.AbsolutePath);
        }
    }

    [Fact]
    public void LogoutReturnsToTheLoginAndEndsTheSession()
    {
        using (var web = Landing())
        {
            // Logout is raised as a postback whose event target is the link button's unique name.
            web.PostBack(eventTarget: "ctl00$lbtn_logout");
            Assert.EndsWith("/Index.aspx", web.Url.AbsolutePath);
            Assert.Contains("txtUserName", web.Html);
            // The same client asks for the landing page again and gets the expiry message instead
            // of the page.
            web.Get("landing.aspx");
            Assert.Contains("Session expired,Please login again!!", web.Html);
        }
    }

    [Fact]
    public void ALaterLoginOfTheSameUserSendsTheOlderSessionToTheLogin()
    {
        using (var older = Landing())
        using (var newer = Landing())
        {
            // After the second sign-in as f2t, the older client's next request lands on
            // index.aspx, compared without regard to case, while the newer one still opens the
            // landing page.
            older.Get("landing.aspx");
            Assert.EndsWith("/index.aspx", older.Url.AbsolutePath, StringComparison.OrdinalIgnoreCase);
            newer.Get("landing.aspx");
            Assert.EndsWith("/landing.aspx", newer.Url.AbsolutePath);
        }
    }

    [Fact]
    public void TheMenuHoldsThePagesTheGroupHasARightOnInItsEditionAndOrder()
    {
        // Four pages go under parent 9900: b is limited to Standard and Express, a has no edition,
        // c is Enterprise only, and d has no right for group 1. Page order equals the id, so the
        // order is a (9901), b (9902), c (9903). An empty edition gives all three; Standard drops
        // c; Enterprise drops b; d never appears.
        Page(9902, 9900, "b.aspx", "Standard,Express");
        Page(9901, 9900, "a.aspx");
        Page(9903, 9900, "c.aspx", "Enterprise");
        Page(9904, 9900, "d.aspx", null, null);
        var common = new cls_Common();
        Func<string, string> paths = v => string.Join(",", common.getUserMenu(9900, 1, v).Tables[0].Rows.Cast<DataRow>().Select(r => r["path"]));
        Assert.Equal("a.aspx,b.aspx,c.aspx", paths(""));
        Assert.Equal("a.aspx,b.aspx", paths("Standard"));
        Assert.Equal("a.aspx,c.aspx", paths("Enterprise"));
        // Group 99 has no rights on these pages, so its menu has no rows.
        Assert.Empty(common.getUserMenu(9900, 99, "").Tables[0].Rows);
    }

    [Fact]
    public void TheReportMenuListsThePagesThatHoldAThirdLevel()
    {
        // Page 9901 under parent 1 has no path of its own and holds page 9902 one level down. The
        // ReportsMenu call must list 9901 in ParentIdForSubMenu, and the call with 9901 as text
        // returns r.aspx as its first row.
        Page(9901, 1, "");
        Page(9902, 9901, "r.aspx");
        var common = new cls_Common();
        Assert.Contains(common.getReportMenu("ReportsMenu", 1).Tables[0].Rows.Cast<DataRow>(), r => Convert.ToInt32(r["ParentIdForSubMenu"]) == 9901);
        Assert.Equal("r.aspx", common.getReportMenu("9901", 1, "").Tables[0].Rows[0]["path"]);
    }

    [Fact]
    public void CheckRightsGivesTheGroupsRowOnlyWhenItHoldsTheNamedRight()
    {
        // Group 99 gets modify and view but not add or delete on page 9901, and IndividualUsers
        // set to 1.
        Db.Scalar("insert into TA_Tbl_UserGroup(UserGroup_Id, GroupName, IndividualUsers) values(99, 'F2t group', 1); " +
            "insert into TA_Tbl_UserRights(UserGroup_Id, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv) values(99, 9901, 0, 1, 0, 1)");
        var user = new Cls_CheckUser();
        // An empty right name returns the group's row for the page whatever its flags are. A named
        // right returns the row only when that flag is 1, so ViewPrv gives one row and addPrv
        // none. A page without a row for the group gives none.
        DataTable all = user.checkRights(9901, 99, "").Tables[0];
        Assert.Equal(1, Convert.ToInt32(all.Rows[0]["ModifyPrv"]));
        Assert.Equal(0, Convert.ToInt32(all.Rows[0]["addPrv"]));
        Assert.Single(user.checkRights(9901, 99, "ViewPrv").Tables[0].Rows);
        Assert.Empty(user.checkRights(9901, 99, "addPrv").Tables[0].Rows);
        Assert.Empty(user.checkRights(9902, 99, "").Tables[0].Rows);
        Assert.Equal(1, user.CheckIndividualUser("F2t group"));
        Assert.Equal(0, user.CheckIndividualUser("Administrator"));
        // An unknown group name gives 0, the same as a group whose flag is off, rather than an
        // error.
        Assert.Equal(0, user.CheckIndividualUser("no such group"));
    }

    [Fact]
    public void TheNewsBannerHoldsTheActiveNewsOfItsSideForToday()
    {
        // Four rows are added: left and active for today only; right and active with no dates;
        // left but inactive; left and active with a range long past. Only the first may reach the
        // left banner and only the second the right one, so null dates don't exclude a row, while
        // a past range or an inactive flag does.
        Db.Scalar("insert into TA_Tbl_NewsEvents(NewsEventTitle, NewsEventDescription, NewsEventActive, Left_News, Right_News, NewsEventFromDate, NewsEventToDate) values " +
            "('F2t left', 'd', 1, 1, 0, curdate(), curdate()), ('F2t right', 'd', 1, 0, 1, null, null), ('F2t off', 'd', 0, 1, 0, null, null), ('F2t past', 'd', 1, 1, 0, '2000-01-01', '2000-01-02')");
        // Only titles starting with F2t are kept, so the assertions hold whatever other news the
        // database has.
        Func<string, string> titles = side => string.Join(",", new cls_Common().getNewsBanner(side).Tables[0].Rows.Cast<DataRow>()
            .Select(r => (string)r["NewsEventTitle"]).Where(t => t.StartsWith("F2t ")));
        Assert.Equal("F2t left", titles("LeftNewsEvent"));
        Assert.Equal("F2t right", titles("RightNewsEvent"));
    }

    [Fact]
    public void TheHeaderAndTheNewsAnswerShowTheNewsTextAsTyped()
    {
        // The first news as typed, the second as the news pages store it (HTML-encoded).
        int news = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_NewsEvents(NewsEventTitle, NewsEventDescription, NewsEventActive, Left_News, Right_News) values " +
            "('F2t Canteen <new menu>', 'Tea & <b>snacks</b>', 1, 1, 0); select last_insert_id(); " +
            "insert into TA_Tbl_NewsEvents(NewsEventTitle, NewsEventDescription, NewsEventActive, Left_News, Right_News) values ('F2t R&amp;D day', 'Lab &lt;open&gt;', 1, 0, 1)"));
        using (var web = Landing())
        {
            // Both title and description are HTML-encoded on output. Raw text such as Tea &
            // <b>snacks</b> becomes Tea &amp; &lt;b&gt;snacks&lt;/b&gt;, while text stored already
            // encoded, such as R&amp;D, shows once and is not encoded again.
            Assert.Contains("<b>F2t Canteen &lt;new menu&gt;</b><br><br>Tea &amp; &lt;b&gt;snacks&lt;/b&gt;<br><br>", web.Html);
            Assert.Contains("<b>F2t R&amp;D day</b><br><br>Lab &lt;open&gt;<br><br>", web.Html);
            // The notification answer for the first news id gives the same encoded text as the
            // header.
            Assert.Contains("<b>F2t Canteen &lt;new menu&gt;</b><br><br>Tea &amp; &lt;b&gt;snacks&lt;/b&gt;<br><br>", web.Fetch("MasterFile/GetNotification.aspx?IsFrom=NewsContent&NewsID=" + news));
        }
    }

    /// <summary>
    /// Adds an organization unit with its parent (0 at the top), level type and deleted flag, and
    /// returns its new id.
    /// </summary>
    static int Unit(string name, int parent, int level, int deleted = 0) =>
        Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Parent_Id, Level_Type, Is_Deleted) values(@N, @P, @L, @D); select last_insert_id()",
            ("@N", name), ("@P", parent), ("@L", level), ("@D", deleted)));

    /// <summary>
    /// Dispose doesn't touch units or titles, so the tests that add them call this before they
    /// start and again in finally.
    /// </summary>
    static void DropUnits() => Db.Scalar("delete from TA_Tbl_OrgLevel where Level_Name like 'F2t %'; delete from TA_Tbl_Title where TitleName like 'F2t %'");

    [Fact]
    public void ALeftMenuLinkOpensItsPage()
    {
        using (var web = Landing())
        {
            // The Organization Settings Report link is read from the report left menu and followed
            // back to its own page, and the tvLevel control shows that the page rendered.
            web.Get("Reports/Report_OrgSettings.aspx");
            string menu = Regex.Match(web.Html, "<div id=\"ctl00_TA_uc_RptLeft1_mnu\">(.*?)</div>", RegexOptions.Singleline).Groups[1].Value;
            string href = Regex.Match(menu, "<a class='leftMenu' href='([^']+)' title='Organization Settings Report '>").Groups[1].Value;
            Assert.Contains("<a class='leftMenu' href='../Reports/TA_UI_Report_RawData.aspx'", menu);
            web.Get(new Uri(web.Url, href).ToString());
            Assert.EndsWith("/Reports/Report_OrgSettings.aspx", web.Url.AbsolutePath);
            Assert.Contains("id=\"ctl00_BodyContentPHRpt_tvLevel\"", web.Html);
        }
    }

    [Fact]
    public void TheReportFilterListsTheOrganizationLevelsItReads()
    {
        DropUnits();
        try
        {
            // A live company with a live branch under it, and a deleted top-level unit that must
            // appear nowhere on the page.
            int company = Unit("F2t Company", 0, 1), branch = Unit("F2t Branch", company, 2);
            Unit("F2t Gone", 0, 1, 1);
            using (var web = Landing())
            {
                web.Get("Reports/Report_OrgSettings.aspx");
                // These are the unique names of the filter's two dropdowns, used both to find each
                // select and as the postback's field and event target.
                string first = "ctl00$BodyContentPHRpt$TA_uc_ReportFilter1$1", second = "ctl00$BodyContentPHRpt$TA_uc_ReportFilter1$2";
                // Cuts the whole select element out by its name attribute; the name is escaped
                // because it holds $ signs.
                Func<string, string> list = name => Regex.Match(web.Html, "(?s)<select name=\"" + Regex.Escape(name) + "\".*?</select>").Value;
                Assert.Contains("<td class='td'>Company : </td>", web.Html);
                Assert.Contains("<td class='td'>Branch : </td>", web.Html);
                Assert.Contains("<option value=\"" + company + "\" title=\"F2t Company\">F2t Company</option>", list(first));
                // Before a company is chosen, the second list holds none of the test's units.
                Assert.DoesNotContain("F2t", list(second));
                Assert.DoesNotContain("F2t Gone", web.Html);
                // Before the filter loads it, the branch already shows elsewhere on the page as
                // link text.
                Assert.Contains(">F2t Branch</a>", web.Html);
                // Choosing the company posts back with the first list as event target, which fills
                // the second list with that company's branch.
                web.PostBack(fields: new System.Collections.Generic.Dictionary<string, string> { { first, company.ToString() } }, eventTarget: first);
                Assert.Contains("<option value=\"" + branch + "\" title=\"F2t Branch\">F2t Branch</option>", list(second));
            }
        }
        finally { DropUnits(); }
    }

    [Fact]
    public void DateConvertionReadsTheDisplayFormatAndLeavesOtherTextAsItIs()
    {
        var common = new cls_Common();
        // Text in the given format is trimmed and turned into yyyy-MM-dd. In dd/MM/yyyy the first
        // part is the day, so both inputs give the same result. A day that doesn't exist, such as
        // 31-Feb, comes back unchanged, and so does an empty string.
        Assert.Equal("2026-02-05", common.DateConvertion("dd-MMM-yyyy", " 05-Feb-2026 "));
        Assert.Equal("2026-02-05", common.DateConvertion("dd/MM/yyyy", "05/02/2026"));
        Assert.Equal("31-Feb-2026", common.DateConvertion("dd-MMM-yyyy", "31-Feb-2026"));
        Assert.Equal("", common.DateConvertion("dd-MMM-yyyy", ""));
        Assert.Equal(DateTime.Today.ToString("yyyy-MM-01"), common.CurrentMonthStartDate());
    }

    [Fact]
    public void TheOrganizationTreeHoldsLiveUnitsAndTheDesignationsComeOnceEach()
    {
        DropUnits();
        try
        {
            // A live top-level unit with a deleted child: the tree must return only the live one,
            // with parent 0.
            int live = Unit("F2t Live", 0, 1);
            Unit("F2t Gone", live, 2, 1);
            // F2t Clerk exists for companies 1 and 2, and F2t Old is marked deleted, so the common
            // list must hold F2t Clerk once and not F2t Old.
            Db.Scalar("insert into TA_Tbl_Title(TitleName, CompanyId) values('F2t Clerk', 1), ('F2t Clerk', 2), ('F2t Old', 1); update TA_Tbl_Title set Is_Deleted=1 where TitleName='F2t Old'");
            var units = new GetReports().SelectLevelDetails().Tables[0].Rows.Cast<DataRow>().Where(r => ((string)r["Name"]).StartsWith("F2t ")).ToList();
            Assert.Equal(live, Convert.ToInt32(Assert.Single(units)["id"]));
            Assert.Equal(0, Convert.ToInt32(units[0]["parentid"]));
            var titles = new EmployeeEventData().select_CommonDesignation().Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["TitleName"]).Where(t => t.StartsWith("F2t ")).ToList();
            Assert.Equal(new[] { "F2t Clerk" }, titles);
        }
        finally { DropUnits(); }
    }
}
