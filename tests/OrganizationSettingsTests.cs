/*
 * Exercises shift, overtime and approval settings, news, the login list and CC mail groups, first
 * through the running site and then through their business classes. The constructor clears tagged
 * leftovers, ensures two logins exist (g11t in the administrator group, g11u in group 1), and adds
 * a company, a designation under it and a user group, whose ids the tests share. Page tests sign
 * in, reach pages by URL or through the landing menu, and post back with Click, which turns short
 * control ids into the posted names and finds a button's postback target. The remote pages answer
 * plain strings that the tests split on '$' and compare by position. The business-rule tests call
 * the data classes directly against the same tagged rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>Shift settings (with the OT round-off remotes, the approval answer, the test mail and the directory check), news, logins and
/// CC mail groups through the running site, then the rules of their business methods.</summary>
public class OrganizationSettingsTests : IDisposable
{
    // What the tests make is named with the tag (companies, designations, user groups, news); each test first clears what earlier runs left.
    const string Tag = "G11t";
    /// <summary>
    /// The ids of the company unit, the designation under it and the user group made for each test.
    /// </summary>
    readonly int company, designation, group;

    public OrganizationSettingsTests()
    {
        // Leftovers from an aborted run would otherwise make a second CC group or settings row for
        // a tagged company.
        Clear();
        // insert ignore keeps logins that already exist. g11t is placed in the administrator group
        // and g11u in group 1.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g11t', 'ISMvKXpXpadDiUoOSoAfww==', 1, @G), " +
            "('g11u', 'ISMvKXpXpadDiUoOSoAfww==', 1, 1)", ("@G", Db.AdministratorGroup()));
        company = Insert("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type) values(@N, 1)", ("@N", NewName("company")));
        // The designation needs the company's id, so the company is inserted first.
        designation = Insert("insert into TA_Tbl_Title(TitleName, CompanyId) values(@N, @C)", ("@N", NewName("designation")), ("@C", company));
        group = Insert("insert into TA_Tbl_UserGroup(GroupName) values(@N)", ("@N", NewName("group")));
    }

    public void Dispose()
    {
        // Removes only this run's rows. The logins are deleted as well.
        Clear();
        Db.Scalar("delete from TA_Tbl_Login where Login_Name in ('g11t', 'g11u')");
    }

    static void Clear()
    {
        // The subquery that finds the tagged companies' ids, reused by every delete below.
        const string mine = "(select Level_Id from TA_Tbl_OrgLevel where Level_Name like 'G11t%')";
        // Child rows are deleted through joins to their parent tables (CC group kinds through
        // TA_Tbl_CCGroup, round-off rows through TA_Tbl_ShiftSettings), so they must go before
        // their parents, which the joins need to find them. Titles, units, groups and news go
        // last.
        Db.Scalar("delete c from TA_Tbl_CCGroup_Planned c join TA_Tbl_CCGroup g on g.CCGroupID=c.CCGroupID where g.LevelID in " + mine + "; " +
            "delete c from TA_Tbl_CCGroup_UnPlanned c join TA_Tbl_CCGroup g on g.CCGroupID=c.CCGroupID where g.LevelID in " + mine + "; " +
            "delete c from TA_Tbl_CCGroup_Others c join TA_Tbl_CCGroup g on g.CCGroupID=c.CCGroupID where g.LevelID in " + mine + "; " +
            "delete c from TA_Tbl_CCGroup_ODApproval c join TA_Tbl_CCGroup g on g.CCGroupID=c.CCGroupID where g.LevelID in " + mine + "; " +
            "delete from TA_Tbl_CCGroup where LevelID in " + mine + "; " +
            "delete r from TA_Tbl_OTRoundoff r join TA_Tbl_ShiftSettings s on s.ShiftSettingId=r.ShiftSettingId where s.CompanyId in " + mine + "; " +
            "delete from TA_Tbl_ShiftSettings where CompanyId in " + mine + "; delete from TA_Tbl_ApprovalSettings where CompanyId in " + mine + "; " +
            "delete from TA_Tbl_Title where TitleName like 'G11t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'G11t%'; " +
            "delete from TA_Tbl_UserGroup where GroupName like 'G11t%'; delete from TA_Tbl_NewsEvents where NewsEventTitle like 'G11t%' or NewsEventDescription like 'G11t%'");
    }

    /// <summary>
    /// For example, "G11t news 1a2b3c". The kind of row sits in the name, and the suffix keeps the
    /// name unique.
    /// </summary>
    static string NewName(string what) => Tag + " " + what + " " + Guid.NewGuid().ToString("N").Substring(0, 6);

    /// <summary>
    /// The select is appended to the insert, so the new row's id comes back as the scalar result.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>Signs in as an administrator of its own (the newest login of a name ends its other sessions).</summary>
    static SiteClient LoggedIn(string login = "g11t")
    {
        var web = new SiteClient();
        web.Login(login, "admin");
        return web;
    }

    /// <summary>
    /// Opens the landing page, reads the href of the menu entry with this li id, and fails if the
    /// entry is absent. It then resolves the link against the current URL and drops the leading
    /// slash, because Get takes paths relative to the site.
    /// </summary>
    static void FromMenu(SiteClient web, string entry)
    {
        web.Get("landing.aspx");
        var href = Regex.Match(web.Html, "<li id='" + entry + "'><a href='([^']*)'").Groups[1].Value;
        Assert.NotEqual("", href);
        web.Get(new Uri(web.Url, href).PathAndQuery.TrimStart('/'));
    }

    /// <summary>
    /// %20 stands for the space in the folder name "Organization Settings".
    /// </summary>
    const string Folder = "Organization%20Settings/";

    /// <summary>The postback target of a link button with this id.</summary>
    static string Target(SiteClient web, string id) => Regex.Match(web.Html, "([\\w$]*\\$" + id + ")(?:\\\\?(?:'|&#39;|&quot;)|\")").Groups[1].Value;

    /// <summary>The name of a check box list's box for a value.</summary>
    static string Box(SiteClient web, string list, object value) =>
        Regex.Match(web.Html, "name=\"([^\"]*\\$" + list + "\\$\\d+)\"[^>]*value=\"" + value + "\"").Groups[1].Value;

    /// <summary>
    /// idValue holds pairs of control and value. A name that already contains '$' is posted as it
    /// is, and a short id is resolved to its full posted name through Field. The postback goes to
    /// the button's target as found in the current page.
    /// </summary>
    static string Click(SiteClient web, string button, params string[] idValue)
    {
        var fields = new Dictionary<string, string>();
        // Example: ("ddlCompany", "12") is posted under the full name of the company list, with
        // the value "12".
        for (int i = 0; i < idValue.Length; i += 2) fields[idValue[i].Contains("$") ? idValue[i] : Field(web, idValue[i])] = idValue[i + 1];
        return web.PostBack(null, fields, Target(web, button));
    }

    /// <summary>
    /// Walks up from the test binary's folder to the first folder holding start.sh and returns path
    /// inside it. If no such folder exists, it throws.
    /// </summary>
    static string Project(string path)
    {
        for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            if (File.Exists(Path.Combine(dir.FullName, "start.sh"))) return Path.Combine(dir.FullName, path);
        throw new DirectoryNotFoundException(path);
    }

    // ---- Through the running site ----

    [Fact]
    public void TheGeneralShiftSettingsAreSavedFromTheMenuAndTheCompanysAnswerShowsThem()
    {
        using (var web = LoggedIn())
        {
            // Before anything is saved for the new company, the answer is the bare word "Fail".
            Assert.Equal("Fail", web.Fetch(Folder + "OTRoundoffModify_Remote.aspx?CompanyID=" + company));
            FromMenu(web, "Menu_ShiftSetting");
            // The IgnoreDuplicates pair selects the "yes" radio button of that group.
            Click(web, "btnSaveShiftSetting", "ddlCompany", company.ToString(), "txtBeforeShiftMax", "02:15", "txtAfterShiftMax", "03:45", "txtTimeInterval", "00:05",
                "txtNoOfSuccessiveDays", "3", "txtNoInstances", "2", "txtNoLeaveDeduction", "0.5", "IgnoreDuplicates", "rbtIgnoreDuplicatesYes");
            Assert.Contains("Shift settings saved successfully.", web.Html);
            // The answer is a list of values separated by '$', and the tests read it by position.
            string[] v = web.Fetch(Folder + "OTRoundoffModify_Remote.aspx?CompanyID=" + company).Split('$');
            // Positions 1 and 2 hold the saved before-shift and after-shift maximums.
            Assert.Equal(new[] { "02:15", "03:45" }, v.Skip(1).Take(2));
            Assert.Equal("1", v[13]);
            Assert.Equal("00:05", v[14]);
            // The values from position 44 to the end are "2", "0.5" and "0".
            Assert.Equal(new[] { "2", "0.5", "0" }, v.Skip(44));
        }
    }

    [Fact]
    public void TheOvertimeSaveKeepsTheRoundOffRowsThatTheRemotesShow()
    {
        using (var web = LoggedIn())
        {
            // The remote returns the HTML of one round-off row, with its control ids numbered by
            // controlID.
            string row = web.Fetch(Folder + "OTRoundoff_Remote.aspx?controlID=3");
            Assert.Contains("ID='txt_From3'", row);
            Assert.Contains("ID='txt_RoundedAs3'", row);
            Assert.Contains("removeRowOT(3,this,'Delete the rows one by one, from the last.')", row);
            web.Get(Folder + "Organization_ShiftSetting.aspx");
            // hdf_OTRoundoff carries the ranges as from,to,roundedAs groups separated by '*'. The
            // 00:30 range is posted before the 00:10 range.
            Click(web, "btn_Add", "ddlCompanyOT", company.ToString(), "txt_OvertmeOnholidays", "2", "OTRoundOff", "rbtnOTEnable", "hdf_OTRoundoff", "00:30,00:59,00:45*00:10,00:29,00:15",
                "txtHalfDayComoff", "04:00", "txtFullDayComoff", "13:00");
            Assert.Contains("Overtime and comp-off settings saved successfully.", web.Html);
            string answer = web.Fetch(Folder + "OTRoundoffModify_Remote.aspx?CompanyID=" + company);
            // After saving, the rows come back ordered by start time: the 00:10 range is row 1,
            // and the 00:30 range, rounded as 00:45, is row 2.
            Assert.True(answer.IndexOf("value ='00:10' ID='txt_From1'") > 0 && answer.IndexOf("value ='00:45' ID='txt_RoundedAs2'") > 0, answer);
            string[] v = answer.Split('$');
            // The posted holiday overtime value 2 sits at position 3, and position 11 holds "1".
            Assert.Equal(new[] { "2", "1" }, new[] { v[3], v[11] });
            // The half-day and full-day comp-off hours sit at positions 22 and 23.
            Assert.Equal(new[] { "04:00", "13:00" }, new[] { v[22], v[23] });
            Assert.Equal("2", v.Last());
        }
    }

    [Fact]
    public void TheApprovalSettingsAreSavedAndAnsweredForTheCompany()
    {
        using (var web = LoggedIn())
        {
            web.Get(Folder + "Organization_ShiftSetting.aspx");
            // Saving without choosing a company is refused with a message.
            Click(web, "btnSaveApprovalSet");
            Assert.Contains("Select a company to save the approval settings.", web.Html);
            Assert.Equal("Fail", web.Fetch(Folder + "GetApprovalDetails.aspx?CompanyID=" + company));
            web.Get(Folder + "Organization_ShiftSetting.aspx");
            // Only the pattern and OT approval groups are set to "yes".
            Click(web, "btnSaveApprovalSet", "ddlApprovalCompany", company.ToString(), "Pattern", "rbtnYesPattern", "OTApproval", "rbtnYesOTApproval");
            Assert.Contains("Approval settings saved successfully.", web.Html);
            // The answer starts with '$' and holds eight flags. Only the first (pattern) and the
            // seventh (OT approval) are true.
            Assert.Equal("$true$false$false$false$false$false$true$false", web.Fetch(Folder + "GetApprovalDetails.aspx?CompanyID=" + company));
        }
    }

    [Fact]
    public void TheTestMailLandsInTheMailSink()
    {
        // Starting a second early keeps a mail file whose timestamp is rounded down from being
        // missed.
        DateTime start = DateTime.Now.AddSeconds(-1);
        string to = "g11t." + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
        using (var web = LoggedIn())
        {
            web.Get(Folder + "Organization_ShiftSetting.aspx");
            // A unique address per run lets the test find its own mail among the files.
            Click(web, "lnkTestEmail", "txtEmailIDTest", to);
            Assert.Contains("alert('Mail Send Successfully')", web.Html);
        }
        // The site writes sent mail as files under .run/mail in the project folder. The test picks
        // the newest file that names the recipient.
        string mail = Directory.GetFiles(Project(".run/mail")).Where(f => File.GetLastWriteTime(f) >= start).Select(File.ReadAllText).FirstOrDefault(m => m.Contains(to));
        Assert.NotNull(mail);
        Assert.Contains("Subject: Test mail", mail);
    }

    [Fact]
    public void TheDirectoryRefusesAUserItDoesNotKnow()
    {
        using (var web = LoggedIn())
        {
            // As the settings page's check sends them: in the posted form, not in the address.
            Assert.Equal("Invalid Credentials", web.PostForm(Folder + "GetApprovalDetails.aspx", "DomainName", "127.0.0.1:10389", "User", "g11t.nobody", "Password", "secret"));
            // My preferences with the directory sign-in on: the check fails, nothing is saved.
            web.Get(Folder + "Organization_ShiftSetting.aspx");
            // rbtDomain "0" turns the directory sign-in on, and the check is made against a
            // directory that does not know the user.
            Click(web, "lnkbtnmyReferences", "rbtDomain", "0", "txt_DomainName", "127.0.0.1:10389", "txt_AdminUserName", "g11t.nobody", "txt_AdminPassword", "secret");
            Assert.Contains("alert('Invalid Credentials')", web.Html);
            // IsDomain still reads "1", so the refused check saved nothing.
            Assert.Equal("1", Convert.ToString(Db.Scalar("select Setting_Value from TA_Tbl_Settings where Setting_Name='IsDomain'")));
        }
        // A user whose group has no right on the settings page gets no directory check.
        Db.Scalar("update TA_Tbl_Login set UserGroup_Id=@G where Login_Name='g11u'", ("@G", group));
        // g11u's group, now the test's fresh group, has no rights.
        using (var web = LoggedIn("g11u"))
            Assert.DoesNotContain("Invalid Credentials", web.PostForm(Folder + "GetApprovalDetails.aspx", "DomainName", "127.0.0.1:10389", "User", "g11t.nobody", "Password", "secret"));
    }

    [Fact]
    public void ANewsAddedShowsInTheListAndAToDateBeforeTheFromDateIsRefused()
    {
        // The date text boxes take dates in the dd-MMM-yyyy form.
        string title = NewName("news"), today = DateTime.Today.ToString("dd-MMM-yyyy");
        using (var web = LoggedIn())
        {
            FromMenu(web, "Menu_NewsEvents");
            Click(web, "btn_add");
            Assert.EndsWith("Organization_News.aspx", web.Url.AbsolutePath);
            // A to-date of yesterday, before the from-date of today, is refused, and nothing is
            // saved.
            Click(web, "btn_save", "txtDate", today, "txtToDate", DateTime.Today.AddDays(-1).ToString("dd-MMM-yyyy"), "txtTitle", title, "txtDescription", "G11t refused");
            Assert.Contains("alert('The from date should not be later than the to date.')", web.Html);
            Click(web, "btn_save", "txtDate", today, "txtToDate", today, "txtTitle", title, "txtDescription", "G11t description");
            Assert.Contains("News saved successfully", web.Html);
            web.Get(Folder + "Organization_NewsView.aspx");
            Assert.Contains(title, web.Html);
            // The refused attempt's description never reaches the list.
            Assert.DoesNotContain("G11t refused", web.Html);
        }
    }

    [Fact]
    public void AChangedNewsShowsTheChangeInTheList()
    {
        // The news is added through the business method, so only the edit page is tested here.
        int id = News(NewName("news"));
        string changed = NewName("changed");
        using (var web = LoggedIn())
        {
            web.Get(Folder + "Organization_NewsEdit.aspx?nId=" + id);
            // Selecting the rbRightNews button moves the news to the right side.
            Click(web, "btn_save", "txtTitle", changed, "Position", "rbRightNews");
            Assert.Contains("News saved successfully.", web.Html);
            web.Get(Folder + "Organization_NewsView.aspx");
            Assert.Contains(changed, web.Html);
            // The position is stored as Right_News = 1.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("select Right_News from TA_Tbl_NewsEvents where NewsEvent_Id=@Id", ("@Id", id))));
        }
    }

    [Fact]
    public void ADeletedNewsLeavesTheList()
    {
        string title = NewName("news");
        int id = News(title);
        using (var web = LoggedIn())
        {
            web.Get(Folder + "Organization_NewsView.aspx");
            Assert.Contains(title, web.Html);
            // The list takes the chosen news id from the hidden hdnSelectRow field.
            Click(web, "btn_Delete", "hdnSelectRow", id.ToString());
            Assert.Contains("News deleted successfully.", web.Html);
            web.Get(Folder + "Organization_NewsView.aspx");
            Assert.DoesNotContain(title, web.Html);
        }
    }

    [Fact]
    public void TheSuperAdminRestoresADeletedNewsFromTheList()
    {
        string title = NewName("news");
        int id = News(title);
        // Soft-deletes the news directly, so that it is in the state the restore expects.
        new NewsEventData().temporaryDeleteNews(id.ToString(), "1");
        // g11u belongs to group 1, the SuperAdmin group, which still sees deleted news and gets
        // the permanent-delete link.
        using (var web = LoggedIn("g11u"))
        {
            web.Get(Folder + "Organization_NewsView.aspx");
            Assert.Contains(title, web.Html);
            Assert.NotEqual("", Target(web, "btn_PermanentDelete"));
            Click(web, "btn_Restore", "hdnSelectRow", id.ToString());
        }
        // Restoring sets Is_Deleted back to 0.
        Assert.Equal(0, Convert.ToInt32(Db.Scalar("select Is_Deleted from TA_Tbl_NewsEvents where NewsEvent_Id=@Id", ("@Id", id))));
    }

    [Fact]
    public void ALoginLoggedOutFromTheListLeavesItAndItsSessionEnds()
    {
        // g11u signs in first, so its session is live when the list logs it out.
        using (var other = LoggedIn("g11u"))
        using (var web = LoggedIn())
        {
            FromMenu(web, "Menu_LoginList");
            // The login list shows names in capitals.
            Assert.Contains(">G11U<", web.Html);
            Click(web, "btn_Logout", "hdnSelectRow", "G11U");
            Assert.Contains("Logged out successfully.", web.Html);
            web.Get(Folder + "LoginList.aspx");
            Assert.DoesNotContain(">G11U<", web.Html);
            Assert.Contains(">G11T<", web.Html);
            other.Get(Folder + "Organization_NewsView.aspx");
            // The ended session is sent back to the sign-in page index.aspx.
            Assert.EndsWith("index.aspx", other.Url.AbsolutePath, StringComparison.OrdinalIgnoreCase);
        }
    }

    [Fact]
    public void ACCGroupAddedShowsOnItsPageAndASecondOneIsRefused()
    {
        using (var web = LoggedIn())
        {
            web.Get(Folder + "Organization_CCMailGroupAdd.aspx");
            // Choosing the organization posts back and fills its designations, so the designation
            // list must contain the new one.
            Click(web, "ddlOrganization", "ddlOrganization", company.ToString());
            Assert.Contains("value=\"" + designation + "\"", web.Html);
            // Ticks the group in the planned and OD approval lists and sets planned to "yes".
            Click(web, "btnSave", "ddlDesination", designation.ToString(), Box(web, "cblPlanned", group), group.ToString(), Box(web, "cblODApproval", group), group.ToString(),
                "Planned", "rbYes_Planned");
            Assert.Contains("CC group saved succesfully", web.Html);
            // One CC group per company, found by its LevelID.
            int id = Convert.ToInt32(Db.Scalar("select CCGroupID from TA_Tbl_CCGroup where LevelID=@L", ("@L", company)));
            web.Get(Folder + "Organization_CCMailGroupModify.aspx?CCGroupId=" + id);
            Assert.Matches("name=\"[^\"]*\\$cblPlanned\\$\\d+\" checked=\"checked\" value=\"" + group + "\"", web.Html);
            Assert.Matches("name=\"[^\"]*\\$cblODApproval\\$\\d+\" checked=\"checked\" value=\"" + group + "\"", web.Html);
            Assert.Contains("value=\"rbYes_Planned\" checked=\"checked\"", web.Html);

            web.Get(Folder + "Organization_CCMailGroupAdd.aspx");
            Click(web, "ddlOrganization", "ddlOrganization", company.ToString());
            // The same company and designation a second time is refused.
            Click(web, "btnSave", "ddlDesination", designation.ToString());
            Assert.Contains("alert('CC group already exists')", web.Html);
        }
    }

    [Fact]
    public void ACCGroupChangedShowsTheChangeAndADeletedOneIsGone()
    {
        var cc = new CCGroupEventData_Angler();
        // Mode "I" inserts the CC group and returns its id.
        int id = cc.InsertUpdateDelete_CCGroup(company, designation, 0, 0, "I");
        cc.InsertInto_TA_Tbl_CCGroup_Planned(Rows("CC_Planned", id, group));
        using (var web = LoggedIn())
        {
            web.Get(Folder + "Organization_CCMailGroupModify.aspx?CCGroupId=" + id);
            Assert.Contains(">" + Db.Scalar("select TitleName from TA_Tbl_Title where TitleId=@Id", ("@Id", designation)) + "<", web.Html);
            // Posting an empty value for the planned box unticks it, while the others box is
            // ticked.
            Click(web, "btnModify", Box(web, "cblPlanned", group), "", Box(web, "cblOthers", group), group.ToString(), "UnPlanned", "rbYes_UnPlanned");
            Assert.Contains("Modified succesfully", web.Html);
            web.Get(Folder + "Organization_CCMailGroupModify.aspx?CCGroupId=" + id);
            Assert.Matches("name=\"[^\"]*\\$cblOthers\\$\\d+\" checked=\"checked\" value=\"" + group + "\"", web.Html);
            Assert.DoesNotMatch("name=\"[^\"]*\\$cblPlanned\\$\\d+\" checked=\"checked\" value=\"" + group + "\"", web.Html);
            Assert.Contains("value=\"rbYes_UnPlanned\" checked=\"checked\"", web.Html);
            Click(web, "btnDelete");
            Assert.Contains("Deleted succesfully", web.Html);
        }
        // After the delete, no CC group remains for the company and designation.
        Assert.Equal(0, cc.CheckCcGroupExists(company, designation));
    }

    // ---- Rules of the business methods ----

    /// <summary>Adds (or with an id changes) a left news of today; its id.</summary>
    static int News(string title, int id = 0)
    {
        // The unique description marker is the only way the test finds the new row's id again.
        string today = DateTime.Today.ToString("yyyy-MM-dd"), marker = NewName("description");
        // "I" inserts a new news item, and "U" with an id updates that item.
        new NewsEventData().insertNews(today, today, title, marker, 1, "", 1, 0, 0, 0, "1", id == 0 ? "I" : "U", id);
        return Convert.ToInt32(Db.Scalar("select NewsEvent_Id from TA_Tbl_NewsEvents where NewsEventDescription=@D", ("@D", marker)));
    }

    /// <summary>
    /// Builds the table the child-row inserts expect: CCGroupID plus one column named for the kind,
    /// with one row per user group.
    /// </summary>
    static DataTable Rows(string column, int ccGroupId, params int[] groups)
    {
        var table = new DataTable();
        table.Columns.Add("CCGroupID", typeof(int));
        table.Columns.Add(column, typeof(int));
        foreach (int g in groups) table.Rows.Add(ccGroupId, g);
        return table;
    }

    /// <summary>
    /// Saves the shift settings of one tab, "Gen" or "OT", with fixed values for every other field,
    /// and returns the settings row's id.
    /// </summary>
    static int Save(string mode, int companyId, string beforeShift, string holidayOT) =>
        new ShiftSettingsEventData().insertShiftSetting(mode, companyId, beforeShift, "03:00", "", "", "", "", "1", holidayOT, "0", "", "", "Holiday", "", 0, 0, 0, 1, 1, "", 0, "00:05",
            0, 0, 0, 0, 0, "04:00", "08:00", 30, 0, 0, 0, 0, false, "00:00", 0, 0, 0, "1", "7", "01:00", "00:10", "00:40", 0, 0, false, 0, 0);

    /// <summary>
    /// Reads one column from the first settings row of the company.
    /// </summary>
    static string Setting(int companyId, string column) =>
        Convert.ToString(new ShiftSettingsEventData().GetShiftSettingsByComId(companyId).Tables[0].Rows[0][column]);

    [Fact]
    public void EachTabOfTheShiftSettingsChangesOnlyItsOwnColumns()
    {
        // The general tab stores the before-shift maximum. Its holiday OT value is also stored,
        // because no row existed before this save.
        int id = Save("Gen", company, "01:00", "1");
        Assert.Equal(new[] { "01:00", "1" }, new[] { Setting(company, "maxHoursBeforeShift"), Setting(company, "HolidayOT") });
        // The OT tab reuses the same row and id. It changes holiday OT but leaves the before-shift
        // maximum alone.
        Assert.Equal(id, Save("OT", company, "05:00", "2"));
        Assert.Equal(new[] { "01:00", "2" }, new[] { Setting(company, "maxHoursBeforeShift"), Setting(company, "HolidayOT") });
        // The general tab then changes the before-shift maximum and keeps the holiday OT value
        // that the OT tab saved.
        Assert.Equal(id, Save("Gen", company, "06:00", "3"));
        Assert.Equal(new[] { "06:00", "2" }, new[] { Setting(company, "maxHoursBeforeShift"), Setting(company, "HolidayOT") });
    }

    [Fact]
    public void TheRoundOffRangesAreListedByStartAndCounted()
    {
        var settings = new ShiftSettingsEventData();
        int id = Save("OT", company, "", "0");
        // The ranges are inserted out of order, the later one first.
        settings.InsertOTRoundoffSetting(id, "01:00", "01:59", 60, 119, "01:30");
        settings.InsertOTRoundoffSetting(id, "00:10", "00:59", 10, 59, "00:30");
        DataTable rows = settings.GetOTRoundoffByShiftSettingId(id).Tables[0];
        // They are listed by start time, so 00:10 comes before 01:00.
        Assert.Equal(new[] { "00:10", "01:00" }, rows.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["StartTime"])));
        // The company's settings answer carries a second table with the count of round-off rows.
        Assert.Equal(2, Convert.ToInt32(settings.GetShiftSettingsByComId(company).Tables[1].Rows[0]["RecordCount"]));
        settings.DeleteOTRoundoffSetting(id);
        Assert.Equal(0, settings.GetOTRoundoffByShiftSettingId(id).Tables[0].Rows.Count);
    }

    [Fact]
    public void ApprovalSettingsKeepOneRowPerCompany()
    {
        var shifts = new ShiftEvenData();
        Assert.Equal(0, shifts.SelectApprovalSettings(company).Tables[0].Rows.Count);
        shifts.InsertUpdateApprovalSettings(company, 1, 1, 1, 1, 1, 1, 1, 1, 1);
        // A second save for the same company updates the one row instead of adding another.
        shifts.InsertUpdateApprovalSettings(company, 0, 1, 0, 0, 0, 0, 1, 0, 1);
        DataTable rows = shifts.SelectApprovalSettings(company).Tables[0];
        Assert.Single(rows.Rows);
        // Pattern, roster and OD entry take the values of the second save.
        Assert.Equal(new[] { false, true, true }, new[] { "Pattern", "Roster", "ODEntry" }.Select(c => Convert.ToBoolean(rows.Rows[0][c])));
    }

    [Fact]
    public void NewsDatesMustLieInAYearSetting()
    {
        var news = new NewsEventData();
        // "1" means the dates lie in a year setting, and "0" means they do not. The year 2999 lies
        // outside every year setting.
        Assert.Equal("1", news.CheckthedateYearSettings(DateTime.Today, DateTime.Today).Tables[0].Rows[0]["RESULT"]);
        Assert.Equal("0", news.CheckthedateYearSettings(DateTime.Today, new DateTime(2999, 1, 1)).Tables[0].Rows[0]["RESULT"]);
    }

    [Fact]
    public void ABannerIsKeptUnderItsIdAndAChangeWithoutAnImageKeepsIt()
    {
        string marker = NewName("banner");
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        var news = new NewsEventData();
        // The uploaded name "holiday.PNG" is stored as the new id plus its extension.
        news.insertNews(today, today, "", marker, 1, "holiday.PNG", 0, 1, 0, 0, "1", "I", 0);
        int id = Convert.ToInt32(Db.Scalar("select NewsEvent_Id from TA_Tbl_NewsEvents where NewsEventDescription=@D", ("@D", marker)));
        Assert.Equal(id + ".PNG", news.getNews(id).Tables[0].Rows[0]["NewsEventImage"]);
        // An update with an empty image name keeps the stored image, while the active and
        // right-side flags change.
        news.insertNews(today, today, "", marker, 0, "", 0, 1, 0, 0, "1", "U", id);
        DataRow row = news.getNews(id).Tables[0].Rows[0];
        Assert.Equal(id + ".PNG", row["NewsEventImage"]);
        Assert.Equal(0, Convert.ToInt32(row["NewsEventActive"]));
        Assert.Equal(1, Convert.ToInt32(row["RightNewsEvent"]));
    }

    [Fact]
    public void TheQuotesTheAddPageDoublesAreSingleAgain()
    {
        // On insert, the doubled encoded quote &#39;&#39; is stored as a single one.
        int added = News("G11t O&#39;&#39;Neil");
        Assert.Equal("G11t O&#39;Neil", new NewsEventData().getNews(added).Tables[0].Rows[0]["NewsEventTitle"]);
        News("G11t O&#39;&#39;Brien", added);
        // On update, the title is stored exactly as sent, with the doubled quote kept.
        Assert.Equal("G11t O&#39;&#39;Brien", new NewsEventData().getNews(added).Tables[0].Rows[0]["NewsEventTitle"]);
    }

    [Fact]
    public void DeletedNewsAreListedForTheSuperAdminOnlyAndLeaveTheHeader()
    {
        string title = NewName("news");
        int id = News(title);
        var news = new NewsEventData();
        // True when the news appears in the list as seen by a user group name.
        Func<string, bool> listed = groupName => news.selectNewsList(groupName, "dd-MMM-yyyy").Tables[0].Rows.Cast<DataRow>().Any(r => Convert.ToInt32(r["NewsEvent_Id"]) == id);
        // True when the news is in the left header banner.
        Func<bool> inHeader = () => new cls_Common().getNewsBanner("LeftNewsEvent").Tables[0].Rows.Cast<DataRow>().Any(r => Convert.ToInt32(r["NewsEvent_Id"]) == id);
        Assert.True(listed("Administrator") && inHeader());
        // A left news item never shows in the right banner.
        Assert.False(new cls_Common().getNewsBanner("RightNewsEvent").Tables[0].Rows.Cast<DataRow>().Any(r => Convert.ToInt32(r["NewsEvent_Id"]) == id));
        // A soft delete hides the news from Administrator and from the header, but SuperAdmin
        // still sees it.
        news.temporaryDeleteNews(id.ToString(), "1");
        Assert.False(listed("Administrator") || inHeader());
        Assert.True(listed("SuperAdmin"));
        news.restoreNews(id.ToString(), "1");
        Assert.True(listed("Administrator"));
        // A permanent delete removes the row.
        news.permanentDeleteNews(id.ToString(), "1");
        Assert.Equal(0, news.getNews(id).Tables[0].Rows.Count);
    }

    [Fact]
    public void CCGroupUserGroupsAreRemovedByKindOrAllWithTheGroup()
    {
        var cc = new CCGroupEventData_Angler();
        // The designations for the company include the new one, and the details' second table
        // lists the user groups.
        Assert.Contains(cc.GetCCGroupDesignation(company).Tables[0].Rows.Cast<DataRow>(), r => Convert.ToInt32(r["DesignationId"]) == designation);
        Assert.Contains(cc.GetCCGroupDetails("Administrator", "0").Tables[1].Rows.Cast<DataRow>(), r => Convert.ToInt32(r["UserGroupId"]) == group);
        // Insert with the flags 1 and 0. The update after it returns the same id and sets the
        // second-level unplanned flag.
        int id = cc.InsertUpdateDelete_CCGroup(company, designation, 1, 0, "I");
        Assert.Equal(1, cc.CheckCcGroupExists(company, designation));
        Assert.Equal(id, cc.InsertUpdateDelete_CCGroup(company, designation, 0, 1, "U"));
        // Two planned user groups (the test's group and group 1) and one in others.
        cc.InsertInto_TA_Tbl_CCGroup_Planned(Rows("CC_Planned", id, group, 1));
        cc.InsertInto_TA_Tbl_CCGroup_Others(Rows("CC_Others", id, group));
        // "P" removes only the planned rows: one group row, zero planned rows and one others row
        // remain in tables 0, 1 and 3.
        cc.delete_CCGroupsInChildTables(id.ToString(), "P");
        DataSet ds = cc.GetCCGroupById(id);
        Assert.Equal(new[] { 1, 0, 1 }, new[] { ds.Tables[0].Rows.Count, ds.Tables[1].Rows.Count, ds.Tables[3].Rows.Count });
        Assert.Equal(1, Convert.ToInt32(ds.Tables[0].Rows[0]["MailTo_SecondLevel_UnPlanned"]));
        // "A" removes every kind of child row and the CC group itself, so tables 0 and 3 come back
        // empty.
        cc.delete_CCGroupsInChildTables(id.ToString(), "A");
        ds = cc.GetCCGroupById(id);
        Assert.Equal(0, ds.Tables[0].Rows.Count + ds.Tables[3].Rows.Count);
    }
}
