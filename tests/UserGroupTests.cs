/*
 * Exercises user groups end to end. Through the running site it adds, searches, renames and
 * deletes groups, ticks rights and checks the menu they give, and changes and resets passwords. It
 * then calls the data classes directly to test how rights spread to parent rows, group use counts,
 * password checks, employee lookups and unit lists. Helpers insert groups, employees with logins,
 * units and pages straight into the tables. Each of these rows carries a name prefix or a page id
 * in the range that Dispose deletes before and after every test. Web tests sign in as a fresh
 * manager and post back by control id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>User groups, their rights and the menu they give, change and reset password, through the running site, then the business rules.</summary>
public class UserGroupTests : IDisposable
{
    // Groups "G35t ...", employees "G35T..." with their logins "g35t...", units "G35t ..." and page rows 93500-93599 belong to these tests.
    public UserGroupTests()
    {
        // Cleaning first means rows left by an aborted run cannot disturb the counts or name
        // lookups in this test.
        Dispose();
    }

    public void Dispose()
    {
        // Rights and level rights are deleted through a join with their group before the groups
        // themselves. Once a group row is gone, its rights can no longer be reached by the name
        // prefix. Pages and their rights go by the reserved id range.
        Db.Scalar("delete r from TA_Tbl_UserRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName like 'G35t %'; " +
            "delete l from TA_Tbl_LevelRights l join TA_Tbl_UserGroup g on g.UserGroup_Id=l.UserGroup_Id where g.GroupName like 'G35t %'; " +
            "delete from TA_Tbl_UserGroup where GroupName like 'G35t %'; delete from TA_Tbl_Login where Login_Name like 'g35t%'; " +
            "delete from TA_Tbl_Employee where Employee_Code_Id like 'G35T%'; delete from TA_Tbl_OrgLevel where Level_Name like 'G35t %'; " +
            "delete from TA_Tbl_Page where Page_Id between 93500 and 93599; delete from TA_Tbl_UserRights where Page_Id between 93500 and 93599");
    }

    /// <summary>
    /// Six hex characters of a new GUID make each name distinct, and the prefix keeps the row
    /// within Dispose's reach.
    /// </summary>
    static string NewName(string what) => "G35t " + what + " " + Guid.NewGuid().ToString("N").Substring(0, 6);

    /// <summary>A user group with every right on the pages given.</summary>
    static int Group(string name, params int[] pages)
    {
        // The batch returns the new row's id from last_insert_id().
        int id = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_UserGroup(GroupName) values(@N); select last_insert_id()", ("@N", name)));
        // Each page listed gets one row with all four rights set to 1. With no pages, the group
        // has no rights rows.
        foreach (int page in pages)
            Db.Scalar("insert into TA_Tbl_UserRights(UserGroup_Id, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv) values(@G, @P, 1, 1, 1, 1)", ("@G", id), ("@P", page));
        return id;
    }

    static int GroupId(string name) => Convert.ToInt32(Db.Scalar("select UserGroup_Id from TA_Tbl_UserGroup where GroupName=@N", ("@N", name)));

    /// <summary>A new employee (code) with a login (the code in lower case) in the group.</summary>
    static (string login, string code, int id) User(int group, string password, string email = "g35t@example.com", int? unit = null)
    {
        // The upper-case code starts with G35T, and its lower-case login starts with g35t, so
        // Dispose finds both.
        string code = "G35T" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
        // The code fills both the employee code and the name. A missing unit is written as DBNull,
        // leaving the employee without a level.
        int id = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Email_Id, Level_Id) values(@C, @C, @E, @U); select last_insert_id()",
            ("@C", code), ("@E", email), ("@U", (object)unit ?? DBNull.Value)));
        // The stored password is the Index.PasswordHash of the plain text, so tests sign in with
        // the plain text.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values(@L, @P, @E, @G)",
            ("@L", code.ToLowerInvariant()), ("@P", Index.PasswordHash(password)), ("@E", id), ("@G", group));
        // Tests use the login to sign in, the code for lookups by employee code, and the id for
        // direct data-class calls.
        return (code.ToLowerInvariant(), code, id);
    }

    /// <summary>
    /// Adds a unit of level type 1 under the given parent, with 0 meaning a top unit, optionally
    /// marked deleted, and returns its id.
    /// </summary>
    static int Unit(string name, int parent = 0, int deleted = 0) =>
        Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type, Is_Deleted) values(@P, @N, 1, @D); select last_insert_id()",
            ("@P", parent), ("@N", name), ("@D", deleted)));

    /// <summary>Signed in as a new user whose group manages the user groups and resets passwords (the group page asks for the view right on 228 too).</summary>
    static SiteClient Manager()
    {
        var web = new SiteClient();
        // Each call makes a new group and user, so every manager session starts with fresh rights
        // and its own cookies.
        web.Login(User(Group(NewName("managers"), 1, 21, 228, 5, 54, 55), "manage1").login, "manage1");
        return web;
    }

    /// <summary>
    /// Finds a control's posted name inside a postback call. The quotes may be raw, &amp;#39; or
    /// &amp;quot;, and the id must follow a $. Returns "" when no such call is on the page.
    /// </summary>
    static string Target(SiteClient web, string id) =>
        Regex.Match(web.Html, "Post[Bb]ack(?:Options)?\\((?:'|&#39;|&quot;)([^'&]*\\$" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;

    /// <summary>The grid row of the user groups list that shows the text.</summary>
    static string Row(SiteClient web, string text) =>
        Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().Select(m => m.Value).FirstOrDefault(r => r.Contains(text)) ?? "";

    /// <summary>
    /// Hrefs are read raw from the HTML, so entities such as &amp;amp; in the query are decoded
    /// before the request.
    /// </summary>
    static void Open(SiteClient web, string folder, string link) => web.Get(folder + "/" + System.Net.WebUtility.HtmlDecode(link));

    static void FromMenu(SiteClient web, string entry)
    {
        // Pages are reached by the link that the user's rights put in the landing page's menu.
        web.Get("landing.aspx");
        var href = Regex.Match(web.Html, "<li id='" + entry + "'><a href='([^']*)'").Groups[1].Value;
        // The href is resolved against the landing page's URL, and the leading slash is trimmed so
        // the path stays relative to the client's base address.
        web.Get(new Uri(web.Url, href).PathAndQuery.TrimStart('/'));
    }

    static string[] MenuEntries(SiteClient web)
    {
        web.Get("landing.aspx");
        // Only the main menu's list is taken, bounded by the span that follows it, so links
        // elsewhere on the page are not counted.
        string menu = Regex.Match(web.Html, "<ul id=\"ctl00_MainMenu\">(.*?)</ul>\\s*<span id=\"ctl00_lbl_OT_Comp\"", RegexOptions.Singleline).Groups[1].Value;
        return Regex.Matches(menu, "<li id='([^']+)'").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
    }

    /// <summary>The form name of a right's box on the rights page, on the row of a page.</summary>
    static string Box(SiteClient web, string right, int page)
    {
        // The grid shows each page id in a label whose id ends in a suffix of digits and
        // underscores. That suffix, joined to the right's name, finds the box on the same row. For
        // a page not on the grid, both matches fail and "" results.
        string row = Regex.Match(web.Html, "lblPageid([\\d_]+)\">" + page + "</span>").Groups[1].Value;
        return Regex.Match(web.Html, "name=\"([^\"]*chbconfig" + right + row + ")\"").Groups[1].Value;
    }

    static bool LogsIn(string login, string password)
    {
        using (var web = new SiteClient())
        {
            web.Login(login, password);
            // A sign-in counts only when the redirects end on TA_UI_Valid.aspx; any other final
            // page counts as refused.
            return web.Url.AbsolutePath.EndsWith("/TA_UI_Valid.aspx");
        }
    }

    [Fact]
    public void AGroupAddedAndGivenSomeRightsShowsItsUsersExactlyThosePagesInTheMenu()
    {
        string name = NewName("clerks");
        using (var web = Manager())
        {
            FromMenu(web, "Menu_Masters_UserGroups");
            Assert.EndsWith("/Masters/TA_UI_Master_groupView.aspx", web.Url.AbsolutePath);
            // Posting the add button's event leads to the add page, as the next assertion checks.
            web.PostBack(eventTarget: Target(web, "btn_add"));
            Assert.EndsWith("/Masters/TA_UI_Master_groupAdd.aspx", web.Url.AbsolutePath);
            web.PostBack(fields: Fields(web, "txt_groupName", name), eventTarget: Target(web, "btn_save"));
            Assert.Contains("alert('Saved successfully.');location.replace('TA_UI_Master_groupView.aspx');", web.Html);
            web.Get("Masters/TA_UI_Master_groupView.aspx");
            // The new group's row holds the link to its rights page, with its gid in the query.
            Open(web, "Masters", Regex.Match(Row(web, name), "href='(TA_UI_Master_UserGroups_AddRights.aspx[^']*)'").Groups[1].Value);
            Assert.Contains(">" + name + "</span>", web.Html);
            // A new group has no rights rows, so no box is ticked.
            Assert.DoesNotMatch("chbconfig[^>]*checked", web.Html);
            // Only View on page 226 and Modify on page 54 are ticked. FormValues leaves every
            // unticked box out of the post.
            web.PostBack(fields: new Dictionary<string, string> { { Box(web, "View", 226), "on" }, { Box(web, "Modify", 54), "on" } }, eventTarget: Target(web, "btn_save"));
            Assert.Contains("alert('The module rights will take effect the next time the users log in.');location.replace('TA_UI_Master_groupView.aspx');", web.Html);
            // Opened again, the page ticks what was saved.
            Open(web, "Masters", "TA_UI_Master_UserGroups_AddRights.aspx?gid=" + GroupId(name));
            // Exactly the two saved boxes come back ticked.
            Assert.Equal(2, Regex.Matches(web.Html, "chbconfig[^>]*checked").Count);
            Assert.Matches("name=\"" + Regex.Escape(Box(web, "View", 226)) + "\" checked", web.Html);
        }
        var clerk = User(GroupId(name), "clerk1");
        using (var web = new SiteClient())
        {
            web.Login(clerk.login, "clerk1");
            // The whole menu of a user in the new group is compared, order included: the entries
            // those two rights open plus change password.
            Assert.Equal(new[] { "Menu_Masters", "Menu_StateList", "Menu_System_Settings", "Menu_ChangePassword" }, MenuEntries(web));
        }
    }

    [Fact]
    public void APageWithoutARightsRowIsShownUntickedAndSavingGrantsItNothing()
    {
        // The group has a rights row for page 54 only, so page 226 has none.
        int group = Group(NewName("partial"), 54);
        using (var web = Manager())
        {
            Open(web, "Masters", "TA_UI_Master_UserGroups_AddRights.aspx?gid=" + group);
            Assert.Matches("name=\"" + Regex.Escape(Box(web, "View", 54)) + "\" checked", web.Html);
            string view226 = Box(web, "View", 226);
            Assert.NotEqual("", view226);
            // Without a row, page 226's View box is shown but unticked.
            Assert.DoesNotMatch("name=\"" + Regex.Escape(view226) + "\" checked", web.Html);
            // Saving without changes is expected to write no view right for page 226 and to keep
            // page 54's rights, as checked after the session.
            web.PostBack(eventTarget: Target(web, "btn_save"));
            Assert.Contains("alert('The module rights will take effect the next time the users log in.');location.replace('TA_UI_Master_groupView.aspx');", web.Html);
        }
        Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_UserRights where UserGroup_Id=@G and Page_Id=226 and viewPrv=1", ("@G", group))));
        // Rights joins the add, modify, delete and view flags, so "1111" means all four are still
        // set.
        Assert.Equal("1111", Rights(group, 54));
    }

    [Fact]
    public void TheGroupListSearchesAndTheGroupPageRenamesAGroupAndSetsItsFlags()
    {
        string oldName = NewName("old"), newName = NewName("renamed");
        int group = Group(oldName);
        using (var web = Manager())
        {
            web.Get("Masters/TA_UI_Master_groupView.aspx");
            // A search term of only a space is refused with an alert.
            web.PostBack(fields: Fields(web, "txt_GroupName", " "), eventTarget: Target(web, "btn_Search"));
            Assert.Contains("alert('Please type the group name to search.')", web.Html);
            // Dropping the first four characters leaves " old " plus the random part, which must
            // still find exactly one group, so the search matches part of a name.
            web.PostBack(fields: Fields(web, "txt_GroupName", oldName.Substring(4)), eventTarget: Target(web, "btn_Search"));
            Assert.Single(Regex.Matches(web.Html, "TA_UI_Master_groupEdit.aspx").Cast<Match>());
            Open(web, "Masters", Regex.Match(Row(web, oldName), "href='(TA_UI_Master_groupEdit.aspx[^']*)'").Groups[1].Value);
            // The edit page fills the name box with the current name.
            Assert.Equal(oldName, SiteClient.FormValues(web.Html)[Field(web, "txt_groupName")]);
            // Renames the group, sets the individual users radio to Yes and ticks special rights.
            web.PostBack(fields: Fields(web, "txt_groupName", newName, "rbtnIndUsers", "Yes", "cbSpecialRights", "on"), eventTarget: Target(web, "btn_save"));
            Assert.Contains("alert('Saved successfully.');location.replace('TA_UI_Master_groupView.aspx');", web.Html);
            web.Get("Masters/TA_UI_Master_groupView.aspx");
            Assert.DoesNotContain(oldName, web.Html);
            // The edit link's query carries the flags: the two set by the edit are True, and
            // ReportsBasedOn stays False.
            Assert.Contains("gid=" + group + "&amp;IndUsers=True&amp;hasSpecialRights=True&amp;ReportsBasedOn=False", Row(web, newName));
        }
    }

    [Fact]
    public void ChangePasswordRefusesAWrongOldPasswordThenTheNewOneLogsIn()
    {
        var user = User(Group(NewName("staff"), 5, 54), "first1");
        using (var web = new SiteClient())
        {
            web.Login(user.login, "first1");
            FromMenu(web, "Menu_ChangePassword");
            Assert.EndsWith("/System_ChangePassword.aspx", web.Url.AbsolutePath);
            // A wrong old password is refused with an alert.
            web.PostBack(fields: Fields(web, "txt_OldPassword", "wrong", "txt_NewPassword", "second2", "txt_ConfirmPassword", "second2"), eventTarget: Target(web, "btn_Add"));
            Assert.Contains("alert('The old password is incorrect.');", web.Html);
            web.PostBack(fields: Fields(web, "txt_OldPassword", "first1", "txt_NewPassword", "second2", "txt_ConfirmPassword", "second2"), eventTarget: Target(web, "btn_Add"));
            Assert.Contains("alert('The password has been changed successfully.');", web.Html);
        }
        // Fresh clients confirm the old password no longer signs in and the new one does.
        Assert.False(LogsIn(user.login, "first1"));
        Assert.True(LogsIn(user.login, "second2"));
    }

    [Fact]
    public void ResetPasswordSetsTheDefaultPasswordAndMailsTheEmployeeButRefusesAnUnknownCode()
    {
        var staff = User(Group(NewName("staff")), "mine12", "g35t.reset@example.com");
        // Mail files written from this moment, less two seconds, count as this test's.
        DateTime start = DateTime.Now.AddSeconds(-2);
        using (var web = Manager())
        {
            FromMenu(web, "Menu_ResetPassword");
            Assert.EndsWith("/System_ResetPassword.aspx", web.Url.AbsolutePath);
            // A code that matches no employee is refused with an alert.
            web.PostBack(fields: Fields(web, "txt_EmployeeId", "G35TNOBODY"), eventTarget: Target(web, "btn_Reset1"));
            Assert.Contains("alert('Invalid employee ID.')", web.Html);
            web.PostBack(fields: Fields(web, "txt_EmployeeId", staff.code), eventTarget: Target(web, "btn_Reset1"));
            Assert.Contains("alert('The password has been reset and the employee has been informed by e-mail.')", web.Html);
        }
        Assert.Equal("<ENCRYPTED_DEFAULT_PASSWORD>", Db.Scalar("select Password from TA_Tbl_Login where Login_Name=@L", ("@L", staff.login)));
        Assert.False(LogsIn(staff.login, "mine12"));
        // Mails are files in a folder four levels above the test binaries. One written since start
        // must hold the employee's address and the reset subject.
        string mails = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.run/mail");
        Assert.Contains(Directory.GetFiles(mails).Where(f => File.GetLastWriteTime(f) >= start).Select(File.ReadAllText),
            m => m.Contains("g35t.reset@example.com") && m.Contains("Subject: Reset Password"));
    }

    [Fact]
    public void TheResetPasswordSearchListsTheEmployeesOfTheChosenUnit()
    {
        int unit = Unit(NewName("unit"));
        var staff = User(Group(NewName("staff")), "pw1234", unit: unit);
        using (var web = Manager())
        {
            web.Get("System%20Settings/System_ResetPassword.aspx");
            Assert.Contains("return ResetPasswordSearch();", web.Html);
            // The popup is told through its Txt query value which text box to fill.
            web.Get("System%20Settings/Resetpassword_Popup.aspx?Txt=ctl00_BodyContentPH_txt_EmployeeId");
            // butGo is posted by its plain name. Before any unit is chosen, the popup offers all
            // organisation levels.
            web.PostBack(eventTarget: "butGo");
            Assert.Contains("Select all organization levels", web.Html);
            // The unit list's answer keeps the chosen unit, as the filter's script asks it.
            web.Get("Masters/TA_UI_Master_getOrg.aspx?level=" + unit + "&ses=0&ctr=1");
            // Opened again after the unit request, the popup searches within that unit.
            web.Get("System%20Settings/Resetpassword_Popup.aspx?Txt=ctl00_BodyContentPH_txt_EmployeeId");
            web.PostBack(eventTarget: "butGo");
            // The employee of the chosen unit is listed with a ticked radio whose value is the
            // employee code.
            Assert.Matches("<input value=\"" + staff.code + "\"[^>]*type=\"radio\"[^>]*checked", web.Html);
            Assert.Contains("<td>" + staff.code + "</td>", web.Html);
            // Hidden fields carry the target box's id and the chosen code back to the calling
            // page.
            Assert.Equal("ctl00_BodyContentPH_txt_EmployeeId", SiteClient.FormValues(web.Html)["hdnTxtField"]);
            Assert.Equal(staff.code, SiteClient.FormValues(web.Html)["hdnEmployeeCodeId"]);
        }
    }

    [Fact]
    public void AGroupIsDeletedWithItsRightsButAGroupInUseIsRefused()
    {
        string freeName = NewName("free"), usedName = NewName("used");
        int free = Group(freeName, 21), used = Group(usedName);
        User(used, "pw1234");
        using (var web = Manager())
        {
            web.Get("Masters/TA_UI_Master_groupView.aspx");
            // Only the unused group's row offers Delete.
            Assert.Contains(">Delete</span>", Row(web, freeName));
            Assert.DoesNotContain(">Delete</span>", Row(web, usedName));
            // The used group's row has no Delete link, so its delete page is requested directly,
            // and it refuses.
            web.Get("Masters/TA_UI_Master_usergroups_del.aspx?gid=" + used);
            Assert.Contains("alert('Cannot Delete this Record, It is Already mapped with Employee');history.go(-1)", web.Html);
            web.Get("Masters/TA_UI_Master_usergroups_del.aspx?gid=" + free);
            Assert.Contains("alert('User Group Deleted Successfully.');location.replace('TA_UI_Master_groupView.aspx');", web.Html);
            web.Get("Masters/TA_UI_Master_groupView.aspx");
            Assert.DoesNotContain(freeName, web.Html);
            Assert.Contains(usedName, web.Html);
        }
        // Deleting the free group also removed its rights row for page 21.
        Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_UserRights where UserGroup_Id=@G", ("@G", free))));
    }

    /// <summary>
    /// Adds a page row with the given id, parent, path and order; 0 as parent makes a module. Every
    /// test page gets the same display name.
    /// </summary>
    static void Page(int id, int parent, string path, int order) =>
        Db.Scalar("insert into TA_Tbl_Page(Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) values(@I, @P, 'Dashboard', @Path, @O)", ("@I", id), ("@P", parent), ("@Path", path), ("@O", order));

    /// <summary>
    /// Joins the add, modify, delete and view flags into four digits, for example "0101" for modify
    /// and view. Gives "" when the group has no row for the page.
    /// </summary>
    static string Rights(int group, int page) =>
        Convert.ToString(Db.Scalar("select concat(addPrv, modifyPrv, deletePrv, viewPrv) from TA_Tbl_UserRights where UserGroup_Id=@G and Page_Id=@P", ("@G", group), ("@P", page)));

    [Fact]
    public void WithTwelveModulesTheRightsPageTicksAndSavesEachPagesOwnBoxes()
    {
        // Four modules after the seed's eight: the twelfth's row (11, 0) and the Masters' eleventh page (1, 10) once had the same box names.
        for (int m = 0; m < 4; m++) Page(93500 + m, 0, "m" + m + ".aspx", 900 + m);
        // Only the twelfth module, 93503, gets rights.
        int group = Group(NewName("many"), 93503);
        using (var web = Manager())
        {
            Open(web, "Masters", "TA_UI_Master_UserGroups_AddRights.aspx?gid=" + group);
            Assert.Matches("name=\"" + Regex.Escape(Box(web, "View", 93503)) + "\" checked", web.Html);
            // Four ticked boxes means the four rights of page 93503 and no box of any other row.
            Assert.Equal(4, Regex.Matches(web.Html, "chbconfig[^>]*checked").Count);
            // Saving untouched is expected to keep page 93503's rights and give no other page any.
            web.PostBack(eventTarget: Target(web, "btn_save"));
            Assert.Contains("location.replace('TA_UI_Master_groupView.aspx');", web.Html);
        }
        Assert.Equal("1111", Rights(group, 93503));
        // Exactly one of the group's rows has any right set.
        Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_UserRights where UserGroup_Id=@G and addPrv+modifyPrv+deletePrv+viewPrv>0", ("@G", group))));
    }

    [Fact]
    public void TheRightsPageListsTheModulesAndTheirPagesAtAnyDepth()
    {
        // Module 93500 > heading 93501 > pages 93502, 93503; page 93504 under the module; 93505 a module without pages.
        Page(93500, 0, "", 900); Page(93501, 93500, "", 2); Page(93502, 93501, "a.aspx", 2); Page(93503, 93501, "b.aspx", 1); Page(93504, 93500, "c.aspx", 1); Page(93505, 0, "", 901);
        // userRightsEventData is called directly, without the site, on the page rows just added.
        var rights = new userRightsEventData();
        // GetPageName with "" lists the modules: 93500, which has pages below, and the seeded 179,
        // but not 93505, which has no page.
        var modules = rights.GetPageName("").Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["pageId"])).ToList();
        Assert.Contains(93500, modules);
        Assert.DoesNotContain(93505, modules);
        Assert.Contains(179, modules);
        var pages = rights.GetChildMenus(93500).Tables[0].Rows.Cast<DataRow>().Select(r => r["pageid"] + ">" + r["parentid"] + ":" + r["ReportMenus"]);
        // Pages at every depth under the module come with their direct parent, in the order 93504,
        // 93503, 93502.
        Assert.Equal(new[] { "93504>93500:0", "93503>93501:0", "93502>93501:0" }, pages);
        // Every page under module 3 is flagged as a report menu.
        Assert.All(rights.GetChildMenus(3).Tables[0].Rows.Cast<DataRow>(), r => Assert.Equal(1L, Convert.ToInt64(r["ReportMenus"])));
    }

    [Fact]
    public void RightsOnAPageAreGivenToTheRowsAboveItUntilNoPageUnderThemHasAny()
    {
        Page(93500, 0, "", 900); Page(93501, 93500, "", 1); Page(93502, 93501, "a.aspx", 1); Page(93503, 93501, "b.aspx", 2);
        int group = Group(NewName("rights"));
        var rights = new userRightsEventData();
        // The four flags follow the add, modify, delete, view order of Rights, and the last
        // argument is 1 in every call. Page 93502 gets modify and view.
        rights.insertUserRights(group, 93502, 93501, 0, 1, 0, 1, 1);
        rights.insertUserRights(group, 93503, 93501, 1, 0, 0, 0, 1);
        Assert.Equal("0101", Rights(group, 93502));
        // The heading and module take the union of their pages' rights: 0101 from 93502 with 1000
        // from 93503 gives 1101.
        Assert.Equal("1101", Rights(group, 93501));
        Assert.Equal("1101", Rights(group, 93500));
        // getUserRights returns the flags as booleans.
        var row = rights.getUserRights(group).Tables[0].Select("pageId=93502")[0];
        Assert.True((bool)row["viewPrv"]);
        Assert.False((bool)row["addPrv"]);
        // Clearing both pages leaves no right under the module, so its row drops to 0000.
        rights.insertUserRights(group, 93502, 93501, 0, 0, 0, 0, 1);
        rights.insertUserRights(group, 93503, 93501, 0, 0, 0, 0, 1);
        Assert.Equal("0000", Rights(group, 93500));
        // Page 0 gets no row at all.
        rights.insertUserRights(group, 0, 0, 1, 1, 1, 1, 1);
        Assert.Equal("", Rights(group, 0));
    }

    [Fact]
    public void AGroupIsInUseWhileALoginOrAnEmployeeHasItAndItsDeleteTakesItsRights()
    {
        int group = Group(NewName("use"), 21);
        var rights = new userRightsEventData();
        // CheckUserGroupForDel with "C" returns the use count in recCount.
        Func<long> uses = () => Convert.ToInt64(rights.CheckUserGroupForDel(group, "C").Tables[0].Rows[0]["recCount"]);
        Assert.Equal(0L, uses());
        // An employee whose UserGroup_Ids list contains the group among others counts as one use.
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, UserGroup_Ids) values('G35TUSE', 'G35T', @G)", ("@G", "1, " + group));
        Assert.Equal(1L, uses());
        // The login that User adds is the second use.
        User(group, "pw1234");
        Assert.Equal(2L, uses());
        // A level rights row is added so the delete can be seen to remove it too.
        Db.Scalar("replace into TA_Tbl_LevelRights(UserGroup_Id, LevelId) values(@G, '1')", ("@G", group));
        rights.DelUserGroup(group, "D");
        // After DelUserGroup with "D", no group, rights or level rights row remains.
        Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select (select count(*) from TA_Tbl_UserGroup where UserGroup_Id=@G) + (select count(*) from TA_Tbl_UserRights where UserGroup_Id=@G) + " +
            "(select count(*) from TA_Tbl_LevelRights where UserGroup_Id=@G)", ("@G", group))));
    }

    [Fact]
    public void AGroupIsAddedAndChangedWithItsNameUnquoted()
    {
        var rights = new userRightsEventData();
        // The name is passed with a doubled quote and read back with a single one.
        string name = NewName("o''brien");
        // "I" inserts with id 0, and "U" below updates the given id.
        rights.insertUserGroup("I", 0, name, 0, 1, 0, "1", DateTime.Now, 0, 1);
        int group = GroupId(name.Replace("''", "'"));
        Assert.Equal(name.Replace("''", "'"), rights.selectUserGroupName(group));
        rights.insertUserGroup("U", group, name + "x", 0, 0, 1, "1", DateTime.Now, 1, 0);
        var row = rights.SelectUserGroups(name.Replace("''", "'") + "x").Tables[0].Rows.Cast<DataRow>().Single();
        // After the update, the four flags read back as False, True, True, False.
        Assert.Equal("False|True|True|False", row["IndividualUsers"] + "|" + row["HasSpecialRights"] + "|" + row["ReportsBasedOn"] + "|" + row["AllowLeaveApprovalPastEntry"]);
    }

    [Fact]
    public void APasswordIsCheckedAndChangedOnlyForTheEmployeesLogins()
    {
        int group = Group(NewName("pw"));
        var one = User(group, "old123");
        var other = User(group, "old123");
        var common = new cls_Common();
        // CheckPassword takes an employee id and a hash and returns 1 on a match, 0 otherwise.
        Assert.Equal(1, common.CheckPassword(one.id.ToString(), Index.PasswordHash("old123")));
        Assert.Equal(0, common.CheckPassword(one.id.ToString(), Index.PasswordHash("wrong")));
        common.UpdatePassword(one.id.ToString(), Index.PasswordHash("new123"));
        Assert.Equal(1, common.CheckPassword(one.id.ToString(), Index.PasswordHash("new123")));
        // The other employee with the same old password is unchanged, so the update reaches only
        // the given employee's logins.
        Assert.Equal(1, common.CheckPassword(other.id.ToString(), Index.PasswordHash("old123")));
    }

    [Fact]
    public void AResetFindsOnlyALiveEmployeeAndTheEmployeeLookupKeepsToTheUsersScope()
    {
        int group = Group(NewName("scope"));
        int unit = Unit(NewName("unit")), sub = Unit(NewName("sub"), unit), other = Unit(NewName("other"));
        var inSub = User(group, "pw1234", unit: sub);
        var elsewhere = User(group, "pw1234", unit: other);
        var reset = new ResetPwd();
        // ResetPassword returns 1 for a live employee's code, and 0 for an unknown or deleted one.
        Assert.Equal(1, reset.ResetPassword(inSub.code, "x"));
        Assert.Equal(0, reset.ResetPassword("G35TNOBODY", "x"));
        Db.Scalar("update TA_Tbl_Employee set Is_Deleted=1 where Employee_Auto_Id=@E", ("@E", elsewhere.id));
        Assert.Equal(0, reset.ResetPassword(elsewhere.code, "x"));
        // Restored so that the lookups below test scope rather than deletion.
        Db.Scalar("update TA_Tbl_Employee set Is_Deleted=0 where Employee_Auto_Id=@E", ("@E", elsewhere.id));

        var lookup = new ManualEntryEventData();
        string groupName = NewName("scope");
        // Counts the rows SelectEmpName returns for a code, a level list, a parent unit and a
        // group name, always as inSub's employee.
        Func<string, string, int, string, int> found = (code, levels, parent, user) => lookup.SelectEmpName(inSub.id, code, user, "1", levels, parent, "").Tables[0].Rows.Count;
        // Under the parent unit, the subunit's employee is found and the other unit's employee is
        // not.
        Assert.Equal(1, found(inSub.code, "", unit, groupName));
        Assert.Equal(0, found(elsewhere.code, "", unit, groupName));
        // Limiting to the other unit's levels hides inSub.
        Assert.Equal(0, found(inSub.code, other.ToString(), 0, groupName));
        // With no group name, levels or parent, the code is still found.
        Assert.Equal(inSub.code, lookup.SelectEmpName(inSub.id, inSub.code, "", "1", "", 0, "").Tables[0].Rows[0]["Employee_Code_Id"]);
        // Once a group of that name exists with IndividualUsers set, a lookup with no parent finds
        // inSub but not the employee elsewhere.
        Group(groupName);
        Db.Scalar("update TA_Tbl_UserGroup set IndividualUsers=1 where GroupName=@N", ("@N", groupName));
        Assert.Equal(0, found(elsewhere.code, "", 0, groupName));
        Assert.Equal(1, found(inSub.code, "", 0, groupName));
    }

    [Fact]
    public void TheUnitListHoldsTheLiveUnitsUnderAUnitWithinTheLevelRights()
    {
        int unit = Unit(NewName("unit")), sub = Unit(NewName("sub"), unit), gone = Unit(NewName("gone"), unit, 1), subsub = Unit(NewName("subsub"), sub);
        var common = new Rpt_Common();
        // getNodes lists a unit and its live descendants at any depth, comma-separated. With "0"
        // the unit itself is included, and the deleted child is left out.
        Assert.Equal(unit + "," + sub + "," + subsub, common.getNodes(unit, "0"));
        Assert.Equal(sub + "," + subsub, common.getNodes(sub, ""));
        // A list of levels limits the result to the units in it: of unit, subsub and gone, only
        // the live ones remain. A space after a comma is accepted.
        Assert.Equal(unit + "," + subsub, common.getNodes(unit, unit + ", " + subsub + "," + gone));
        // A deleted unit yields "".
        Assert.Equal("", common.getNodes(gone, "0"));
        var staff = User(Group(NewName("staff")), "pw1234", unit: subsub);
        // An employee of the deepest unit is found through the top unit's node list.
        Assert.Equal(staff.code, new ShiftAllocationEvendata().SelectEmployee(1, common.getNodes(unit, "0"), "", "1", unit).Tables[0].Rows[0]["Employee_Code_Id"]);
    }

    [Fact]
    public void NoResetMailGoesWithoutAMailTextForTheModuleOrAnAddress()
    {
        int group = Group(NewName("mail"));
        var mailed = User(group, "pw1234", "g35t.mail@example.com");
        var without = User(group, "pw1234", "");
        var mail = new Email_Triggering();
        // The result is -1 when the module has no mail text and 0 when the employee has no
        // address.
        Assert.Equal(-1, mail.PassingEmpDetailsAndModuleForEmailTriggering("G35tNoSuchModule", mailed.code));
        Assert.Equal(0, mail.PassingEmpDetailsAndModuleForEmailTriggering("ResetPassword", without.code));
    }
}
