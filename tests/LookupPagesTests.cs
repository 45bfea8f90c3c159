/*
 * Exercises the country, state, city and designation pages of the running site. Records are
 * written straight into the lookup, title, grade and org level tables, and the tests then open
 * list, view, add and modify pages as a logged-in client, checking alert texts and rendered rows.
 * ModifyFromView is the shared path for every modify page: it opens the modify page from the
 * view's button, tries a taken name and then a free one, and reads the view back. FollowRowLink
 * finds a list row by its text and opens its link. Target and Alert read postback names and alert
 * messages out of the HTML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>The city, country and designation lists and the state add, state, city, country and designation modify pages, through the running site.</summary>
public class LookupPagesTests : IDisposable
{
    /// <summary>
    /// Dispose runs first so that rows left by an earlier run cannot collide with this test's
    /// names. It also removes the account, so the insert then creates it afresh.
    /// </summary>
    public LookupPagesTests()
    {
        Dispose();
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('h03geoadmin', @P, 1, 1)", ("@P", Index.PasswordHash("admin")));
    }

    /// <summary>
    /// Every pattern includes the space after H03g that NewName puts in, so only these tests' rows
    /// match.
    /// </summary>
    public void Dispose() => Db.Scalar("delete from TA_Tbl_Lookup where Lookup_Name like 'H03g %'; delete from TA_Tbl_Title where TitleName like 'H03g %'; " +
        "delete from TA_Tbl_Grade where Grade_Name like 'H03g %'; delete from TA_Tbl_OrgLevel where Level_Name like 'H03g %'; delete from TA_Tbl_Login where Login_Name='h03geoadmin'");

    /// <summary>
    /// Gives names like H03g followed by a space and eight hex digits from a new GUID.
    /// </summary>
    static string NewName() => "H03g " + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// Appends select last_insert_id() to the batch, so the returned scalar is the key of the
    /// single row just inserted.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// Types as these tests use them: 1 is a country with no parent, 2 a state under a country, and
    /// 3 a city under a state. A null parent boxes to null, which the ?? replaces with
    /// DBNull.Value.
    /// </summary>
    static int Lookup(int type, string name, int? parent) =>
        Insert("insert into TA_Tbl_Lookup(Lookup_Type, Lookup_Name, Parent_Id) values(@T, @N, @P)", ("@T", type), ("@N", name), ("@P", (object)parent ?? DBNull.Value));

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("h03geoadmin", "admin");
        return web;
    }

    /// <summary>
    /// Reads the control name passed to a Postback or PostBack call, quoted by ', &amp;#39; or
    /// &amp;quot;. The name may not contain ' or &amp;, and the id is not escaped.
    /// </summary>
    static string Target(SiteClient web, string id) => Regex.Match(web.Html, "Post[Bb]ack\\((?:'|&#39;|&quot;)([^'&]*" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;

    /// <summary>
    /// Returns the text of the first alert('…') call, or the empty string when the page raised
    /// none.
    /// </summary>
    static string Alert(SiteClient web) => Regex.Match(web.Html, "alert\\('([^']*)'\\)").Groups[1].Value;

    /// <summary>Opens the link of the list row that shows the text, to the page named.</summary>
    static void FollowRowLink(SiteClient web, string rowText, string page)
    {
        // The tempered pattern stops each match before the next <tr>, so rows are taken one at a
        // time. First throws when no row holds the text, which fails the test there.
        string row = Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(rowText)).Value;
        // The row's href is relative to the Masters folder, so the prefix is added. Only a link to
        // the named page that carries a query string matches.
        web.Get("Masters/" + Regex.Match(row, "href='(" + page + "\\?[^']*)'").Groups[1].Value);
    }

    /// <summary>Saves the modify page (opened from the view's Modify) twice: a name that is taken is refused, the new one saved; the view then shows the new one.</summary>
    static void ModifyFromView(SiteClient web, string view, string modifyPage, string nameBox, string taken, string renamed, string refusal, string saved, params string[] more)
    {
        // The view's Modify button is pressed as a submit button. The assert that follows proves
        // the view redirected to the modify page.
        web.Get(view);
        web.PostBack(submitButton: "btn_Modify");
        Assert.EndsWith("/Masters/" + modifyPage, web.Url.AbsolutePath);
        // The modify URL and its query are kept, so each attempt starts from a freshly loaded page
        // rather than the page the last save returned.
        string modify = web.Url.PathAndQuery.TrimStart('/');
        foreach (var name in new[] { taken, renamed })
        {
            web.Get(modify);
            // more holds extra pairs of field id and value, such as ddl_State followed by a state
            // id. They are appended after the name box pair in both attempts.
            web.PostBack(fields: Fields(web, new[] { nameBox, name }.Concat(more).ToArray()), eventTarget: Target(web, "btn_add"));
            // The first pass uses the taken name and must raise refusal; the second must raise
            // saved.
            Assert.Equal(name == taken ? refusal : saved, Alert(web));
        }
        // The view is reloaded to prove that the new name reached the stored row, matched as a
        // whole cell text between > and <.
        web.Get(view);
        Assert.Contains(">" + renamed + "<", web.Html);
    }

    [Fact]
    public void TheStateAddPageSavesAStateIntoTheStateListAndRefusesItTwice()
    {
        string country = NewName(), state = NewName();
        // A country with no parent, chosen below in ddl_Country.
        int countryId = Lookup(1, country, null);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_StateList.aspx");
            // The list's add button is pressed through its postback name and must redirect to the
            // add page.
            web.PostBack(eventTarget: Target(web, "btn_add"));
            Assert.EndsWith("/Masters/TA_UI_Master_StateAdd.aspx", web.Url.AbsolutePath);
            // The same country and state name are posted twice. The first pass expects the saved
            // message, and the second expects the refusal for a state already declared.
            for (int i = 0; i < 2; i++)
            {
                web.Get("Masters/TA_UI_Master_StateAdd.aspx");
                web.PostBack(fields: Fields(web, "ddl_Country", countryId.ToString(), "txt_StateName", state), eventTarget: Target(web, "btn_add"));
                Assert.Equal(i == 0 ? "State saved successfully." : "This state is already declared for the country.", Alert(web));
            }
            web.Get("Masters/TA_UI_Master_StateList.aspx");
            // The list row must show the state cell immediately followed by a cell holding its
            // country's name.
            Assert.Matches(Regex.Escape(state) + "</td><td[^>]*>" + Regex.Escape(country), web.Html);
        }
    }

    [Fact]
    public void TheStateModifyPageRenamesAStateAsItsViewShowsAndRefusesASiblingsName()
    {
        int country = Lookup(1, NewName(), null);
        // The sibling shares the country, so renaming the state to its name must be refused.
        string sibling = NewName();
        Lookup(2, sibling, country);
        int id = Lookup(2, NewName(), country);
        using (var web = LoggedIn())
            ModifyFromView(web, "Masters/TA_UI_Master_StateView.aspx?ID=" + id, "TA_UI_Master_StateModify.aspx", "txt_StateName", sibling, NewName(),
                "This state is already declared for the country.", "State saved successfully.");
    }

    [Fact]
    public void TheCityListLinksACityToItsViewAndTheModifyPageMovesItToAnotherStateRefusingATakenName()
    {
        string city = NewName(), taken = NewName(), renamed = NewName(), other = NewName();
        // The city starts under an unnamed state. otherState, whose name is other, already holds a
        // city called taken.
        int country = Lookup(1, NewName(), null), otherState = Lookup(2, other, country), id = Lookup(3, city, Lookup(2, NewName(), country));
        Lookup(3, taken, otherState);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_CityList.aspx");
            FollowRowLink(web, city, "TA_UI_Master_CityView.aspx");
            Assert.Contains(">" + city + "<", web.Html);
            // The extra pairs post otherState both in the dropdown and in the hidden field, moving
            // the city there while trying taken and then renamed.
            ModifyFromView(web, "Masters/TA_UI_Master_CityView.aspx?ID=" + id, "TA_UI_Master_CityModify.aspx", "txt_CityName", taken, renamed,
                "This city is already declared for the state.", "City saved successfully.", "ddl_State", otherState.ToString(), "hdf_state", otherState.ToString());
            // The last view also shows the new state's name, proving that the move was saved.
            Assert.Contains(">" + other + "<", web.Html);
        }
    }

    [Fact]
    public void TheCountryListLinksACountryToItsViewAndTheModifyPageRenamesItRefusingATakenName()
    {
        string country = NewName(), taken = NewName();
        int id = Lookup(1, country, null);
        // A second country holds the name that the rename tries first.
        Lookup(1, taken, null);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_CountryList.aspx");
            FollowRowLink(web, country, "TA_UI_Master_CountryView.aspx");
            Assert.Contains(">" + country + "<", web.Html);
            ModifyFromView(web, "Masters/TA_UI_Master_CountryView.aspx?ID=" + id, "TA_UI_Master_CountryModify.aspx", "txt_CountryName", taken, NewName(),
                "This country is already declared.", "Country saved successfully.");
        }
    }

    [Fact]
    public void TheDesignationListFromTheMenuLinksADesignationToItsViewAndTheModifyPageRenamesItRefusingATakenName()
    {
        // The company and grade are tagged, so Dispose removes them with the designations.
        int company = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, @N, 1)", ("@N", NewName()));
        int grade = Insert("insert into TA_Tbl_Grade(Grade_Name, Grade_Level) values(@N, 2)", ("@N", NewName()));
        string title = NewName(), taken = NewName();
        // The taken designation shares its company and grade with the one being renamed.
        Insert("insert into TA_Tbl_Title(TitleName, CompanyId, Grade_Id) values(@N, @C, @G)", ("@N", taken), ("@C", company), ("@G", grade));
        int id = Insert("insert into TA_Tbl_Title(TitleName, CompanyId, Grade_Id) values(@N, @C, @G)", ("@N", title), ("@C", company), ("@G", grade));
        using (var web = LoggedIn())
        {
            web.Get("landing.aspx");
            // The menu anchor may carry other attributes before href. The path it points to is
            // resolved against the landing page.
            web.Get(new Uri(web.Url, Regex.Match(web.Html, "<li id='Menu_Designation'><a[^>]* href='([^']*)'").Groups[1].Value).PathAndQuery.TrimStart('/'));
            Assert.EndsWith("/Masters/TA_UI_Master_TitleFirstList.aspx", web.Url.AbsolutePath);
            FollowRowLink(web, title, "TA_UI_Master_TitleFirstView.aspx");
            Assert.Contains(">" + title + "<", web.Html);
            // The description pair is posted with both attempts and is checked on the view after
            // the rename.
            ModifyFromView(web, "Masters/TA_UI_Master_TitleFirstView.aspx?TitleId=" + id, "TA_UI_Master_TitleFirstModify.aspx", "txt_TitleName", taken, NewName(),
                "The designation name already exists.", "Designation saved successfully.", "txt_TitleDesc", "Changed in the modify page");
            Assert.Contains(">Changed in the modify page<", web.Html);
        }
    }

    [Fact]
    public void ForSuperAdminTheCityListShowsADeletedCityRestoresItAndDeletesItForGood()
    {
        string city = NewName();
        int id = Lookup(3, city, Lookup(2, NewName(), Lookup(1, NewName(), null)));
        // The city is flagged deleted directly before the list opens.
        Db.Scalar("update TA_Tbl_Lookup set Is_Deleted=1 where Lookup_Id=@I", ("@I", id));
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_CityList.aspx");
            // The list still shows the deleted city to this account.
            Assert.Contains(city, web.Html);
            // hdnSelectRow carries the id that the restore acts on.
            web.PostBack(fields: Fields(web, "hdnSelectRow", id.ToString()), eventTarget: Target(web, "btn_Restore"));
            Assert.Equal("City restored successfully.", Alert(web));
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("select Is_Deleted from TA_Tbl_Lookup where Lookup_Id=@I", ("@I", id))));
            // The list is loaded again, so the permanent delete posts from a fresh page.
            web.Get("Masters/TA_UI_Master_CityList.aspx");
            web.PostBack(fields: Fields(web, "hdnSelectRow", id.ToString()), eventTarget: Target(web, "btn_PermanentDelete"));
            Assert.Equal("City deleted successfully.", Alert(web));
            // A count of 0 shows the row is gone, not just flagged.
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from TA_Tbl_Lookup where Lookup_Id=@I", ("@I", id))));
        }
    }
}
