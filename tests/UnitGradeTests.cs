/*
 * Drives the organization-unit add pages and the grade add, modify and view pages through
 * SiteClient, signed in as a dedicated 'h03uadmin' login. The constructor first calls Dispose to
 * sweep leftover tagged units, grades and the login, then inserts the login again. Each test opens
 * a page, fills in one name box through Save, and compares the joined alert texts the save
 * returns. Unit and branch tests also call getOrg between page loads, because the chosen parent is
 * held on the server side between requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The organization unit add page and the grade add and modify pages, through the running site.</summary>
public class UnitGradeTests : IDisposable
{
    // Every unit and grade these tests type in starts with the tag.
    const string Tag = "H03u ";

    public UnitGradeTests()
    {
        // Running Dispose first removes whatever an aborted run left behind before the login is
        // re-created.
        Dispose();
        // The password is stored as Index.PasswordHash of "admin", the same password LoggedIn
        // signs in with.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('h03uadmin', @P, 1, 1)", ("@P", Index.PasswordHash("admin")));
    }

    public void Dispose() => Db.Scalar("delete from TA_Tbl_OrgLevel where Level_Name like 'H03u %'; delete from TA_Tbl_Grade where Grade_Name like 'H03u %'; delete from TA_Tbl_Login where Login_Name='h03uadmin'");

    /// <summary>
    /// For example "H03u 3f2a9c1b": the tag with its space, then 8 hex digits of a fresh GUID.
    /// </summary>
    static string NewName() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("h03uadmin", "admin");
        return web;
    }

    /// <summary>
    /// Returns the full $-separated control name ending with id, such as a name ending in
    /// "$btn_save", which must be followed by &amp;, ' or "; it is empty when nothing matches.
    /// </summary>
    static string Link(SiteClient web, string id) => Regex.Match(web.Html, "ctl00\\$[\\w$]*\\$" + id + "(?=[&'\"])").Value;

    /// <summary>
    /// Joins every alert text with "|", so one alert compares as its bare message and two alerts
    /// would not equal a single expected message.
    /// </summary>
    static string Alerts(SiteClient web) => string.Join("|", Regex.Matches(web.Html, "alert\\('([^']*)'").Cast<Match>().Select(m => m.Groups[1].Value));

    /// <summary>Types a name into the page's name box and saves.</summary>
    static string Save(SiteClient web, string box, string name, string level = null)
    {
        var f = new Dictionary<string, string> { [SiteClient.Field(web, box)] = name };
        // Only the grade pages have a level box, so unit saves leave it out.
        if (level != null) f[SiteClient.Field(web, "txt_GradeLevel")] = level;
        web.PostBack(fields: f, eventTarget: Link(web, "btn_save"));
        return Alerts(web);
    }

    /// <summary>
    /// The GUID part makes names unique, so the lookup finds exactly the unit the test created.
    /// </summary>
    static int Unit(string name) => Convert.ToInt32(Db.Scalar("select Level_Id from TA_Tbl_OrgLevel where Level_Name=@N", ("@N", name)));

    [Fact]
    public void ACompanyAndABranchUnderItTypedIntoTheAddPageShowInTheirLists()
    {
        string company = NewName(), branch = NewName();
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_LevelDetails.aspx?tid=1");
            web.PostBack(eventTarget: Link(web, "btn_Add"));
            Assert.Contains("TA_UI_Master_LevelChildAdd.aspx?tid=1", web.Url.ToString());
            Assert.Contains("Company - Add", web.Html);
            Assert.Equal("Level saved successfully", Save(web, "txtLevelName", company));
            // The save answers with a redirect script to the company list, so the test checks the
            // script and then opens the list itself.
            Assert.Contains("location.replace('TA_UI_Master_LevelDetails.aspx?tid=1')", web.Html);
            web.Get("Masters/TA_UI_Master_LevelDetails.aspx?tid=1");
            Assert.Contains(company, web.Html);

            // The branch's level list offers the new company (getOrg reads the session's units), and the company chosen there is the branch's parent.
            web.Get("Masters/TA_UI_Master_LevelChildAdd.aspx?tid=2");
            Assert.Contains("var totLevels =1;var levelArray=new Array(1,2); var levelNameArray = new Array('Company','Branch');", web.Html);
            Assert.Contains("<name>" + company + "</name>", web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=0&ses=0&ctr=0"));
            // Picks the new company as the branch's parent for this session, level id and ctr=1,
            // before the branch is saved.
            web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + Unit(company) + "&ses=0&ctr=1");
            Assert.Equal("Level saved successfully", Save(web, "txtLevelName", branch));
            // The saved branch (type 2) must have the chosen company's id as its Parent_Id.
            Assert.Equal(Unit(company), Convert.ToInt32(Db.Scalar("select Parent_Id from TA_Tbl_OrgLevel where Level_Id=@U and Level_Type=2", ("@U", Unit(branch)))));
            web.Get("Masters/TA_UI_Master_LevelDetails.aspx?tid=2");
            Assert.Contains(branch, web.Html);
        }
    }

    [Fact]
    public void TheUnitAddPageRefusesABranchWithoutItsCompanyAndARepeatedName()
    {
        string company = NewName();
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_LevelChildAdd.aspx?tid=1");
            Save(web, "txtLevelName", company);
            web.Get("Masters/TA_UI_Master_LevelChildAdd.aspx?tid=1");
            Assert.Equal("Level name already exists", Save(web, "txtLevelName", company));
            web.Get("Masters/TA_UI_Master_LevelChildAdd.aspx?tid=2");
            // With no company chosen through getOrg, the branch is refused.
            Assert.Equal("Select all organization levels", Save(web, "txtLevelName", NewName()));
            // Only the first company exists, so neither refused save inserted a row.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("select count(*) from TA_Tbl_OrgLevel where Level_Name like 'H03u %'")));
        }
    }

    [Fact]
    public void AGradeTypedIntoTheAddPageShowsInTheGradeListAndItsNameOnlyOnce()
    {
        string name = NewName();
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_GradeList.aspx");
            web.PostBack(eventTarget: Link(web, "btn_add"));
            Assert.Contains("TA_UI_Master_GradeAdd.aspx", web.Url.ToString());
            Assert.Equal("Saved successfully.", Save(web, "txt_GradeName", name, "4"));
            Assert.Contains("location.replace('TA_UI_Master_GradeList.aspx')", web.Html);
            web.Get("Masters/TA_UI_Master_GradeList.aspx");
            Assert.Contains(name, web.Html);
            web.Get("Masters/TA_UI_Master_GradeAdd.aspx");
            // A different level does not help: a grade name may be used only once.
            Assert.Equal("The grade already exists.", Save(web, "txt_GradeName", name, "5"));
        }
    }

    [Fact]
    public void AGradeChangedOnTheModifyPageShowsInTheGradeViewAndMayNotTakeAnotherGradesName()
    {
        string name = NewName(), other = NewName(), renamed = NewName();
        // Seeds the grade directly and reads back its new id for the view and modify URLs.
        int id = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Grade(Grade_Name, Grade_Level) values(@N, 2); select last_insert_id()", ("@N", name)));
        Db.Scalar("insert into TA_Tbl_Grade(Grade_Name, Grade_Level) values(@N, 3)", ("@N", other));
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_GradeView.aspx?Id=" + id);
            web.PostBack(eventTarget: "btn_Modify");
            Assert.Contains("TA_UI_Master_GradeModify.aspx?Id=" + id, web.Url.ToString());
            Assert.Contains("value=\"" + name + "\"", web.Html);
            // The modify page refuses another grade's name and stays open, so the next save is
            // posted from the same page.
            Assert.Equal("The grade already exists.", Save(web, "txt_GradeName", other, "2"));
            Assert.Equal("Saved successfully.", Save(web, "txt_GradeName", renamed, "6"));
            web.Get("Masters/TA_UI_Master_GradeView.aspx?Id=" + id);
            Assert.Contains(">" + renamed + "<", web.Html);
            // The view must show both the new name and the new level 6.
            Assert.Contains("id=\"lbl_GradeLevel\">6<", web.Html);
        }
    }
}
