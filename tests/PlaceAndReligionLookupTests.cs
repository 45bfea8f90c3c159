/*
 * Tests the country, state and city lookups and the religions through the site's pages, then
 * through GenericEventdata and ReligionMaster. As the tests build them, lookups are TA_Tbl_Lookup
 * rows where type 1 is a country with no parent, type 2 is a state under a country, and type 3 is
 * a city under a state, linked through Parent_Id. Each test's constructor deletes the tagged rows
 * left by earlier tests, because there is no Dispose. Helpers insert rows straight into the
 * tables. LoggedIn makes sure an Administrator-group login exists, Target finds link-button
 * postback targets, and FromMenu follows the landing page's menu.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>The state, city, country and religion lookups, through the running site, then their business rules.</summary>
public class PlaceAndReligionLookupTests
{
    // Every name these tests type starts with the tag; each test first clears what earlier runs left.
    const string Tag = "G03t ";

    /// <summary>
    /// xUnit calls this before every test. It also removes the employee a previous test inserted,
    /// because Employee names no cleanup of its own.
    /// </summary>
    public PlaceAndReligionLookupTests()
    {
        Db.Scalar("delete from TA_Tbl_Lookup where Lookup_Name like 'G03t %'; delete from TA_Tbl_Religion where Religion_Name like 'G03t %'; " +
            "delete from TA_Tbl_Employee where Employee_Code_Id='G03t'");
    }

    /// <summary>
    /// This returns the tag plus eight hex characters from a new Guid. The result is unique for the
    /// run and still matched by the "like 'G03t %'" deletes.
    /// </summary>
    static string NewName() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// A null parent is written as DBNull, which is how a top-level country is stored. The new auto
    /// id comes from last_insert_id() in the same batch.
    /// </summary>
    static int Lookup(int type, string name, int? parent) =>
        Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Lookup(Lookup_Type, Lookup_Name, Parent_Id) values(@T, @N, @P); select last_insert_id()",
            ("@T", type), ("@N", name), ("@P", (object)parent ?? DBNull.Value)));

    static int Religion(string name) =>
        Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Religion(Religion_Name, Description) values(@N, 'typed by a test'); select last_insert_id()", ("@N", name)));

    /// <summary>An employee (deleted by the next test) who uses a religion and a state.</summary>
    static void Employee(int religionId, int stateId) =>
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Religion_Id, State_Id) values('G03t', 'G03t employee', @R, @S)", ("@R", religionId), ("@S", stateId));

    /// <summary>Signs in as a login of its own in the Administrator group: the lists show SuperAdmin (group 1) the deleted rows too.</summary>
    static SiteClient LoggedIn()
    {
        // The upsert creates the login once and on later runs only resets its group. That keeps it
        // out of SuperAdmin, whose lists would also show deleted rows. The login uses
        // Employee_Auto_Id 1.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g03t', @P, 1, @G) on duplicate key update UserGroup_Id=@G",
            ("@P", Index.PasswordHash("admin")), ("@G", Db.AdministratorGroup()));
        var web = new SiteClient();
        web.Login("g03t", "admin");
        return web;
    }

    /// <summary>The postback target of a link button with this id, in the grid row that shows the text (or anywhere).</summary>
    static string Target(SiteClient web, string id, string rowText = null)
    {
        // With rowText, the search narrows to the first table row containing that text. The
        // pattern stops at any nested "<tr", and First throws when no row matches.
        string html = rowText == null ? web.Html
            : Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(rowText)).Value;
        // Group 1 is the full control name ending in id, found inside __doPostBack with quotes
        // written plainly or HTML-encoded.
        return Regex.Match(html, "Post[Bb]ack\\((?:'|&#39;|&quot;)([^'&]*" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;
    }

    /// <summary>Opens the page that the landing page's menu entry links to.</summary>
    static void FromMenu(SiteClient web, string entry)
    {
        web.Get("landing.aspx");
        // Group 1 is empty when the entry is missing, and then the landing page is fetched again.
        var href = Regex.Match(web.Html, "<li id='" + entry + "'><a href='([^']*)'").Groups[1].Value;
        // The href is resolved against the current page's address, so relative menu links work.
        // The leading slash is trimmed because Get takes a path relative to the site base.
        web.Get(new Uri(web.Url, href).PathAndQuery.TrimStart('/'));
    }

    [Fact]
    public void TheStateListShowsItsStatesDeletesAFreeOneAndRefusesOneWithCities()
    {
        // This country is the parent of both states below.
        int country = Lookup(1, NewName(), null);
        string free = NewName(), used = NewName();
        Lookup(2, free, country);
        // The "used" state gets a city under it, which makes it undeletable. The "free" state has
        // none.
        Lookup(3, NewName(), Lookup(2, used, country));
        using (var web = LoggedIn())
        {
            FromMenu(web, "Menu_StateList");
            Assert.EndsWith("/Masters/TA_UI_Master_StateList.aspx", web.Url.AbsolutePath);
            Assert.Contains(free, web.Html);
            // The delete link is taken from the used state's own row.
            web.PostBack(eventTarget: Target(web, "btnDelete", used));
            Assert.Contains("alert('This state cannot be deleted: it has cities or is in use.')", web.Html);
            // The list is fetched again after the alert page, so the next postback goes from a
            // fresh copy of the list.
            web.Get("Masters/TA_UI_Master_StateList.aspx");
            web.PostBack(eventTarget: Target(web, "btnDelete", free));
            Assert.Contains("alert('State deleted successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_StateList.aspx");
            // The deleted state is gone, while the refused one stays.
            Assert.DoesNotContain(free, web.Html);
            Assert.Contains(used, web.Html);
        }
    }

    [Fact]
    public void TheStateViewShowsAStateAndItsDeleteTakesItOffTheList()
    {
        string country = NewName(), state = NewName();
        int id = Lookup(2, state, Lookup(1, country, null));
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_StateView.aspx?ID=" + id);
            Assert.Contains(">" + country + "<", web.Html);
            // The country's name appears on the view, so the state's parent is shown.
            web.PostBack(submitButton: "btn_Delete");
            Assert.Contains("alert('State deleted successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_StateList.aspx");
            Assert.DoesNotContain(state, web.Html);
        }
    }

    [Fact]
    public void TheCityViewShowsACityAndItsDeleteTakesItOffItsStatesCities()
    {
        string city = NewName();
        int state = Lookup(2, NewName(), Lookup(1, NewName(), null)), id = Lookup(3, city, state);
        using (var web = LoggedIn())
        {
            // With type=2 the remote page answers a state's cities as XML, each under a Title
            // element.
            web.Get("Masters/Lookup_Remote.aspx?type=2&ID=" + state);
            Assert.Contains("<Title>" + city + "</Title>", web.Html);
            web.Get("Masters/TA_UI_Master_CityView.aspx?ID=" + id);
            Assert.Contains(">" + city + "<", web.Html);
            web.PostBack(submitButton: "btn_Delete");
            Assert.Contains("alert('City deleted successfully.')", web.Html);
            // After the city is deleted, its state's XML no longer names it.
            web.Get("Masters/Lookup_Remote.aspx?type=2&ID=" + state);
            Assert.DoesNotContain(city, web.Html);
        }
    }

    [Fact]
    public void TheCountryViewDeletesAFreeCountryAndKeepsOneWithStates()
    {
        string free = NewName();
        int freeId = Lookup(1, free, null), usedId = Lookup(1, NewName(), null);
        // One state under usedId is enough to block its deletion.
        Lookup(2, NewName(), usedId);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_CountryView.aspx?ID=" + usedId);
            // The view renders the delete button disabled for a country that has states.
            Assert.Matches("name=\"btn_Delete\"[^>]*disabled=\"disabled\"", web.Html);
            // The city add page lists the countries, so it shows whether a country still exists.
            web.Get("Masters/TA_UI_Master_CityAdd.aspx");
            Assert.Contains(">" + free + "<", web.Html);
            web.Get("Masters/TA_UI_Master_CountryView.aspx?ID=" + freeId);
            web.PostBack(submitButton: "btn_Delete");
            Assert.Contains("alert('Country deleted successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_CityAdd.aspx");
            Assert.DoesNotContain(free, web.Html);
        }
    }

    [Fact]
    public void TheStateListsBackLeadsToTheLookupListThatLinksTheStateAndReligionLists()
    {
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_StateList.aspx");
            // The state list's back button is a link button, so it posts back by event target.
            web.PostBack(eventTarget: Target(web, "btn_Cancel"));
            Assert.EndsWith("/Masters/TA_UI_Masters_Generic_List.aspx", web.Url.AbsolutePath);
            Assert.Matches("href=\"TA_UI_Master_StateList.aspx\"><span[^>]*>State</span>", web.Html);
            Assert.Matches("href=\"TA_UI_Master_ReligionList.aspx\"><span[^>]*>Religion</span>", web.Html);
        }
    }

    [Fact]
    public void LookupRemoteAnswersACountrysStatesAsXml()
    {
        string state = NewName();
        int country = Lookup(1, NewName(), null), id = Lookup(2, state, country);
        using (var web = LoggedIn())
        {
            // With type=1 the answer is a country's states, each with its ID and Title.
            web.Get("Masters/Lookup_Remote.aspx?type=1&ID=" + country);
            Assert.StartsWith("<NewDataSet>", web.Html.Trim());
            Assert.Contains("<ID>" + id + "</ID>", web.Html);
            Assert.Contains("<Title>" + state + "</Title>", web.Html);
        }
    }

    [Fact]
    public void TheCityAddPageSavesACityUnderItsStateAndRefusesItTwice()
    {
        string city = NewName();
        int country = Lookup(1, NewName(), null), state = Lookup(2, NewName(), country);
        using (var web = LoggedIn())
        {
            // The same city is posted twice: the first save succeeds and the second is a duplicate
            // under the same state.
            for (int i = 0; i < 2; i++)
            {
                web.Get("Masters/TA_UI_Master_CityAdd.aspx");
                // hdf_state is given the same value as ddl_State, as the page's script would set
                // it when the state list changes.
                web.PostBack(fields: Fields(web, "ddl_Country", country.ToString(), "ddl_State", state.ToString(), "hdf_state", state.ToString(), "txt_CityName", city),
                    eventTarget: Target(web, "btn_add"));
                Assert.Contains(i == 0 ? "alert('City saved successfully.')" : "alert('This city is already declared for the state.')", web.Html);
            }
            web.Get("Masters/Lookup_Remote.aspx?type=2&ID=" + state);
            Assert.Contains("<Title>" + city + "</Title>", web.Html);
        }
    }

    [Fact]
    public void TheReligionAddPageSavesAReligionIntoTheListAndRefusesItTwice()
    {
        string name = NewName();
        using (var web = LoggedIn())
        {
            // The same name is posted twice, so the second save meets the first as a live
            // religion.
            for (int i = 0; i < 2; i++)
            {
                web.Get("Masters/TA_UI_Master_ReligionAdd.aspx");
                web.PostBack(fields: Fields(web, "txt_ReligionName", name, "txt_ReligionDescription", "Typed in the add page"), eventTarget: Target(web, "btn_save"));
                Assert.Contains(i == 0 ? "alert('Religion saved successfully.')" : "alert('This religion already exists.')", web.Html);
            }
            web.Get("Masters/TA_UI_Master_ReligionList.aspx");
            Assert.Contains(name, web.Html);
            Assert.Contains("Typed in the add page", web.Html);
        }
    }

    [Fact]
    public void TheReligionListDeletesAFreeReligionAndRefusesOneInUse()
    {
        string free = NewName(), used = NewName();
        Religion(free);
        // The religion gets an employee, which puts it in use. State 0 is given for the employee.
        Employee(Religion(used), 0);
        using (var web = LoggedIn())
        {
            FromMenu(web, "Menu_ReligionList");
            // The delete link is taken from the in-use religion's row.
            web.PostBack(eventTarget: Target(web, "btnDelete", used));
            Assert.Contains("alert('This record cannot be deleted: it is already in use.')", web.Html);
            web.Get("Masters/TA_UI_Master_ReligionList.aspx");
            web.PostBack(eventTarget: Target(web, "btnDelete", free));
            Assert.Contains("alert('Religion deleted successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_ReligionList.aspx");
            Assert.DoesNotContain(free, web.Html);
            Assert.Contains(used, web.Html);
        }
    }

    [Fact]
    public void TheReligionEditPageRenamesAReligionInTheListAndRefusesATakenName()
    {
        string taken = NewName(), renamed = NewName();
        Religion(taken);
        int id = Religion(NewName());
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_ReligionList.aspx");
            // The edit link of a grid row leads to the modify page.
            web.PostBack(eventTarget: Target(web, "EditLinkButton", taken));
            Assert.Contains("TA_UI_Master_ReligionModify.aspx", web.Url.AbsolutePath);
            // Renaming to the taken name is refused first; then the fresh name is saved.
            foreach (var name in new[] { taken, renamed })
            {
                // The modify page is reloaded for each attempt, so every postback starts from the
                // saved religion.
                web.Get("Masters/TA_UI_Master_ReligionModify.aspx?Id=" + id);
                web.PostBack(fields: Fields(web, "txt_religion", name), eventTarget: Target(web, "btn_save"));
                Assert.Contains(name == taken ? "alert('This religion already exists.')" : "alert('Religion modified successfully.')", web.Html);
            }
            web.Get("Masters/TA_UI_Master_ReligionList.aspx");
            Assert.Contains(renamed, web.Html);
        }
    }

    [Fact]
    public void TheReligionViewDeletesAReligionOffTheList()
    {
        string name = NewName();
        int id = Religion(name);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_ReligionList.aspx");
            // The list links each religion's view by its id.
            Assert.Contains("href='TA_UI_Master_ReligionView.aspx?ReligionId=" + id + "'", web.Html);
            web.Get("Masters/TA_UI_Master_ReligionView.aspx?ReligionId=" + id);
            Assert.Contains(">" + name + "<", web.Html);
            // The view's modify button opens the edit form with the name filled in.
            web.PostBack(submitButton: "btn_Modify");
            Assert.Contains("value=\"" + name + "\"", web.Html);
            web.Get("Masters/TA_UI_Master_ReligionView.aspx?ReligionId=" + id);
            web.PostBack(submitButton: "btn_Delete");
            Assert.Contains("alert('Religion deleted successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_ReligionList.aspx");
            Assert.DoesNotContain(name, web.Html);
        }
    }

    [Fact]
    public void StateAndCityNamesAreCheckedAmongTheLiveOnesOfTheSameParent()
    {
        var generic = new GenericEventdata();
        string name = NewName();
        int country = Lookup(1, NewName(), null), state = Lookup(2, NewName(), country), other = Lookup(2, NewName(), country);
        int city = Lookup(3, name, state);
        // The name in upper case under the same state counts as taken (1), so the check ignores
        // case.
        Assert.Equal(1, generic.CheckStateCityInsertUpdate("I", 0, name.ToUpper(), state, 3));
        // The same name under another state is free (0), so names are compared only under one
        // parent.
        Assert.Equal(0, generic.CheckStateCityInsertUpdate("I", 0, name, other, 3));
        // Modifying the city under its own name finds no clash, because the row itself is left
        // out.
        Assert.Equal(0, generic.CheckStateCityInsertUpdate("M", city, name, state, 3));
        generic.TemporaryDelete_lookupdata(city.ToString(), 1);
        // After a temporary delete the name is free again, because only live rows are compared.
        Assert.Equal(0, generic.CheckStateCityInsertUpdate("I", 0, name, state, 3));
        // A country may be given a name no other live country has.
        Assert.Equal(0, generic.CheckCountryInsertUpdate("M", country, Tag + "x"));
    }

    [Fact]
    public void ALookupIsInUseWhileItHasChildrenOrEmployees()
    {
        var generic = new GenericEventdata();
        int country = Lookup(1, NewName(), null), state = Lookup(2, NewName(), country), city = Lookup(3, NewName(), state);
        // The country counts its one state.
        Assert.Equal(1, generic.CountLookup(country));
        // A city with no children and no employees counts 0.
        Assert.Equal(0, generic.CountLookup(city));
        Employee(0, state);
        // The state counts its city and the employee that names it: 1 + 1 = 2.
        Assert.Equal(2, generic.CountLookup(state));
        // Ids are passed as a comma-separated list, so both rows go in one call.
        generic.PermanentDelete_lookupdata(city + "," + state, 1);
        // With its state permanently gone, the country counts nothing.
        Assert.Equal(0, generic.CountLookup(country));
    }

    [Fact]
    public void DeletedStatesShowOnlyToSuperAdminUntilRestored()
    {
        var generic = new GenericEventdata();
        string a = NewName(), b = NewName();
        int country = Lookup(1, NewName(), null), idA = Lookup(2, a, country), idB = Lookup(2, b, country);
        Func<string, string[]> states = group => generic.GetStates(group).Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["State"]).ToArray();
        // Both states are deleted temporarily, in one comma-separated call.
        generic.TemporaryDelete_lookupdata(idA + "," + idB, 1);
        // Administrator lists leave out the deleted state.
        Assert.DoesNotContain(a, states("Administrator"));
        // SuperAdmin lists still show deleted states.
        Assert.Contains(b, states("SuperAdmin"));
        // By id, a deleted state also returns no row for Administrator.
        Assert.Equal(0, generic.Getstate(idA, "Administrator").Tables[0].Rows.Count);
        // Only a is restored; b stays deleted.
        generic.Restore_lookupdata(idA.ToString(), 1);
        Assert.Contains(a, states("Administrator"));
        Assert.DoesNotContain(b, states("Administrator"));
    }

    [Fact]
    public void ReligionNamesStayUniqueAmongTheLiveReligions()
    {
        var religions = new ReligionMaster();
        string name = NewName(), other = NewName();
        // A successful insert returns the new id as a string.
        int id = Convert.ToInt32(religions.InsertReligionDetails(name, "first"));
        // A duplicate of a live name returns "-1".
        Assert.Equal("-1", religions.InsertReligionDetails(name, "again"));
        int otherId = Convert.ToInt32(religions.InsertReligionDetails(other, "second"));
        // Renaming one religion to another live religion's name returns "-1".
        Assert.Equal("-1", religions.UpdateReligionDetails(name, "taken", otherId));
        // Keeping its own name is allowed and returns its own id.
        Assert.Equal(id.ToString(), religions.UpdateReligionDetails(name, "own name", id));
        religions.Delete_ReligionTypes(id.ToString(), 1);
        // Right after its delete the religion could be restored: the check gives 0.
        Assert.Equal(0, religions.CheckRestoreReligionType((short)id));
        // The deleted religion's name is free again for a new insert.
        int reused = Convert.ToInt32(religions.InsertReligionDetails(name, "name of a deleted one"));
        // Once a live religion holds the name, the check on the deleted one gives 1.
        Assert.Equal(1, religions.CheckRestoreReligionType((short)id));
        // The deleted row is hidden from Administrator but still returned to SuperAdmin.
        Assert.Equal(0, religions.SelectReligionDetailsById(id, "Administrator").Tables[0].Rows.Count);
        Assert.Equal(1, religions.SelectReligionDetailsById(id, "SuperAdmin").Tables[0].Rows.Count);
        Assert.NotEqual(id, reused);
    }

    [Fact]
    public void QuotesThePagesDoubleAreStoredOnce()
    {
        // The name ends in an apostrophe so the quote handling can be seen.
        string name = NewName() + "'s";
        int state = Lookup(2, NewName(), Lookup(1, NewName(), null));
        // The arguments are passed with quotes doubled, the form the pages send.
        new ReligionMaster().InsertReligionDetails(name.Replace("'", "''"), "St. John''s");
        new GenericEventdata().Insertcity(name.Replace("'", "''"), state, 1);
        // The stored text has single quotes, so each doubled quote was stored once.
        Assert.Equal("St. John's", Db.Scalar("select Description from TA_Tbl_Religion where Religion_Name=@N", ("@N", name)));
        // Checking with the doubled name finds the stored city under its state, so the check
        // undoubles the quotes the same way.
        Assert.Equal(1, new GenericEventdata().CheckStateCityInsertUpdate("I", 0, name.Replace("'", "''"), state, 3));
    }
}
