/*
 * Creates terminals, data types, companies and entrances straight in the database under names that
 * begin with the tag. It then drives the site's terminal and entrance pages through a SiteClient
 * signed in as its own administrator, and afterwards checks the data classes' duplicate, in-use,
 * offer and licence rules directly. The constructor and Dispose both run Clear, so each test
 * starts and ends without any tagged rows. Terminal always makes its own data type, and Entrance
 * saves through EntranceEventData, so the terminal links are written the same way the pages write
 * them. Page tests find postback targets in the returned HTML, so they follow the markup the pages
 * render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>Terminals and entrances, through the running site, then their business rules.</summary>
public class TerminalTests : IDisposable
{
    // Every name these tests type starts with the tag; each test first clears what earlier runs left.
    const string Tag = "G12t";

    /// <summary>
    /// Runs before every test, so rows left by an aborted earlier run cannot make a duplicate check
    /// or a list assertion fail.
    /// </summary>
    public TerminalTests() => Clear();

    static void Clear()
    {
        // Child rows go first: entrance-terminal links are found through their entrance's tagged
        // name, because they carry no name of their own, and employee entrances go before
        // terminals and terminals before data types. Every pattern repeats Tag, so changing Tag
        // means changing this text too.
        Db.Scalar("delete et from TA_Tbl_EntranceTerminal et join TA_Tbl_Entrance e on e.Entrance_Id=et.Entrance_Id where e.Entrance_Name like 'G12t%'; " +
            "delete from TA_Tbl_Entrance where Entrance_Name like 'G12t%'; delete from TA_Tbl_EmployeeEntrance where Terminal_ReaderID like 'G12t%'; " +
            "delete from TA_Tbl_Terminal where Terminal_ReaderID like 'G12t%'; delete from TA_Tbl_TerminalDatatype where Raw_Data_Format like 'G12t%'; " +
            "delete from TA_Tbl_OrgLevel where Level_Name like 'G12t%'");
    }

    /// <summary>Removes the test's own login and what it typed, so that no later page meets an entrance of it.</summary>
    public void Dispose()
    {
        // Only Dispose removes the login; LoggedIn inserts it with insert ignore, so a login left
        // behind is reused rather than failing the insert.
        Db.Scalar("delete from TA_Tbl_Login where Login_Name='g12t'");
        Clear();
    }

    /// <summary>
    /// Gives the tag plus the first 8 hex digits of a new GUID, a 12-character name that Clear's
    /// pattern always matches and that is different on each call.
    /// </summary>
    static string NewName() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// Reads last_insert_id() in the same command as the insert, so the id returned is the one of
    /// the row just added.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// Each data type gets its own tagged Raw_Data_Format, which is what lets Clear find it again.
    /// </summary>
    static int DataType() => Insert("insert into TA_Tbl_TerminalDatatype(Raw_Data_Format, FileType) values(@N, 'Delimiter')", ("@N", NewName()));

    /// <summary>
    /// The reader ID and name default to fresh tagged names; the deleted flag becomes IsDeleted 1
    /// or 0, which lets rule tests build a soft-deleted terminal directly.
    /// </summary>
    static int Terminal(string reader = null, string name = null, bool deleted = false) =>
        Insert("insert into TA_Tbl_Terminal(Terminal_ReaderID, Terminal_Name, TerminalDatatype_ID, IsDeleted) values(@R, @N, @T, @D)",
            ("@R", reader ?? NewName()), ("@N", name ?? NewName()), ("@T", DataType()), ("@D", deleted ? 1 : 0));

    /// <summary>
    /// Tests that let Terminal choose the reader ID only know the numeric id, so they read the ID
    /// back here to find it in page HTML or in employee entrance rows.
    /// </summary>
    static string Reader(int terminal) => Convert.ToString(Db.Scalar("select Terminal_ReaderID from TA_Tbl_Terminal where Terminal_Id=@T", ("@T", terminal)));

    /// <summary>
    /// A top-level organization level (parent 0) that entrances are saved under.
    /// </summary>
    static int Company() => Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, @N, 1)", ("@N", NewName()));

    /// <summary>
    /// The terminal arguments are comma-separated terminal ids, which is the form the entrance data
    /// class takes.
    /// </summary>
    static int Entrance(string name, int level, string inTerminals, string outTerminals)
    {
        // Mode 'I' with id 0 inserts a new entrance.
        new EntranceEventData().InsertEntranceDetails('I', 0, name, "", level, 1, 1, inTerminals, outTerminals, 1);
        // Takes the highest id with the name, so when a name is reused after a soft delete, this
        // returns the new entrance.
        return Convert.ToInt32(Db.Scalar("select max(Entrance_Id) from TA_Tbl_Entrance where Entrance_Name=@N", ("@N", name)));
    }

    /// <summary>Signs in as an administrator of its own (the newest login of a name ends its other sessions).</summary>
    static SiteClient LoggedIn()
    {
        // The test signs in with the password "admin", so the stored hash has to be one the site's
        // login accepts for it.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g12t', 'ISMvKXpXpadDiUoOSoAfww==', 1, 1)");
        var web = new SiteClient();
        web.Login("g12t", "admin");
        return web;
    }

    /// <summary>
    /// Returns the postback event target whose control id ends with the given id, or an empty
    /// string when the page has no such postback.
    /// </summary>
    static string Target(SiteClient web, string id, string rowText = null)
    {
        // When a row text is given, the search is limited to the first table row containing it;
        // the pattern stops each match before any nested "<tr", so one match is one row. First
        // throws when no row contains the text.
        string html = rowText == null ? web.Html
            : Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(rowText)).Value;
        // Accepts the target quoted with a plain quote, with &#39; or with &quot;. For example,
        // "__doPostBack('ctl00$grid$ctl02$btnDelete'" with id "btnDelete" gives
        // "ctl00$grid$ctl02$btnDelete". A target holding a quote or an ampersand before the id is
        // never matched.
        return Regex.Match(html, "(?:__doPostBack\\((?:'|&#39;)|WebForm_DoPostback\\(&quot;)([^'&]*" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;
    }

    // ---- Through the running site ----

    [Fact]
    public void TheTerminalAddPageSavesATerminalThatTheListShowsAndRefusesADuplicate()
    {
        // The reader ID and name are generated before the page is opened, so the list assertions
        // can look for exactly these values.
        string reader = NewName(), name = NewName();
        int type = DataType();
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_TerminalAdd.aspx");
            // Posts the filled form and fires btn_save through its postback target, as a click
            // would.
            web.PostBack(fields: Fields(web, "txt_TerId", reader, "txt_TerminalName", name, "txt_TerminalDescription", "Gate", "ddl_DataFormat", type.ToString()), eventTarget: Target(web, "btn_save"));
            Assert.Contains("alert('Terminal saved successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_Terminal.aspx");
            Assert.Contains(reader, web.Html);
            Assert.Contains(name, web.Html);
            web.Get("Masters/TA_UI_Master_TerminalAdd.aspx");
            // Reuses the same name with a new reader ID; the check refuses a clash on either one.
            web.PostBack(fields: Fields(web, "txt_TerId", NewName(), "txt_TerminalName", name, "ddl_DataFormat", type.ToString()), eventTarget: Target(web, "btn_save"));
            Assert.Contains("alert('The terminal ID or name already exists.')", web.Html);
            // Posted on the page the refused save returned; "-Select-" is the dropdown's unchosen
            // value, and it is refused before the duplicate check would matter.
            web.PostBack(fields: Fields(web, "txt_TerId", NewName(), "txt_TerminalName", NewName(), "ddl_DataFormat", "-Select-"), eventTarget: Target(web, "btn_save"));
            Assert.Contains("alert('Please select the raw data format.')", web.Html);
        }
    }

    [Fact]
    public void TheTerminalModifyPageSavesAChangeThatTheListShows()
    {
        // The second terminal exists only so its reader ID can be typed into the first one.
        int terminal = Terminal(), other = Terminal();
        string newName = NewName();
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_TerminalModify.aspx?Terminal_Id=" + terminal);
            Assert.Contains(Reader(terminal), web.Html);
            // Only the name field is overridden; the other fields keep the values the page loaded.
            web.PostBack(fields: Fields(web, "txt_TerminalName", newName), eventTarget: Target(web, "btn_modify"));
            Assert.Contains("alert('Terminal modified successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_Terminal.aspx");
            Assert.Contains(newName, web.Html);
            web.Get("Masters/TA_UI_Master_TerminalModify.aspx?Terminal_Id=" + terminal);
            // The page is loaded again so the rename above is not reposted together with the
            // clashing reader ID.
            web.PostBack(fields: Fields(web, "txt_TerId", Reader(other)), eventTarget: Target(web, "btn_modify"));
            Assert.Contains("alert('The terminal ID or name already exists.')", web.Html);
        }
    }

    [Fact]
    public void TheTerminalViewShowsATerminalAndDeletesIt()
    {
        int terminal = Terminal();
        string reader = Reader(terminal);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_TerminalView.aspx?Terminal_Id=" + terminal);
            Assert.Contains(Reader(terminal), web.Html);
            // The view's delete is a plain submit button, so it is posted by name and needs no
            // event target.
            web.PostBack(submitButton: "btn_delete");
            Assert.Contains("alert('Terminal deleted successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_Terminal.aspx");
            // The administrator's group (SuperAdmin) still lists a deleted terminal, marked deleted.
            Assert.Matches("color:Red;\">Yes</span></td><td><input[^>]*/></td><td>" + reader + "<", web.Html);
        }
    }

    [Fact]
    public void TheTerminalListDeletesAFreeTerminalAndLocksOneInAnEntrance()
    {
        // Only the terminal linked to an entrance is expected to lose its delete link.
        int free = Terminal(), used = Terminal();
        string freeReader = Reader(free);
        Entrance(NewName(), Company(), used.ToString(), "");
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_Terminal.aspx");
            // An empty target means the used terminal's row renders no delete postback at all.
            Assert.Equal("", Target(web, "btnDelete", Reader(used)));
            // The delete link is taken from the free terminal's own row, so the right row is
            // deleted even when the list holds many.
            web.PostBack(eventTarget: Target(web, "btnDelete", Reader(free)));
            Assert.Contains("alert('Terminal deleted successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_Terminal.aspx");
            Assert.DoesNotContain(freeReader, web.Html);
            Assert.Contains(Reader(used), web.Html);
        }
    }

    [Fact]
    public void TheEntranceAddPageSavesAnEntranceThatItsViewShowsAndRefusesADuplicate()
    {
        int company = Company(), inTerminal = Terminal(), outTerminal = Terminal();
        string name = NewName();
        using (var web = LoggedIn())
        {
            // The getOrg request picks the company for the session, and the add page saves the
            // entrance under that company.
            web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
            web.Get("Masters/TA_UI_Master_EntranceAdd.aspx");
            // Changing the terminal counts is a postback fired by the dropdown itself; only after
            // it does the page render ddl_InTerminal1 and ddl_OutTerminal1 for the save.
            web.PostBack(fields: Fields(web, "ddl_NoOfINTerminals", "1", "ddl_NoOfOUTTerminals", "1"), eventTarget: Field(web, "ddl_NoOfINTerminals"));
            web.PostBack(fields: Fields(web, "txt_EntranceName", name, "txt_EntranceDescription", "Main door", "ddl_InTerminal1", inTerminal.ToString(), "ddl_OutTerminal1", outTerminal.ToString()),
                eventTarget: Target(web, "btn_save"));
            Assert.Contains("alert('Entrance saved successfully.')", web.Html);
            // The entrance id is read from the database because the page answers only with an
            // alert.
            int id = Convert.ToInt32(Db.Scalar("select Entrance_Id from TA_Tbl_Entrance where Entrance_Name=@N", ("@N", name)));
            web.Get("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=" + id);
            Assert.Contains(name, web.Html);
            // The view shows each chosen terminal's reader ID in bold.
            Assert.Contains("<b>" + Reader(inTerminal) + "</b>", web.Html);
            Assert.Contains("<b>" + Reader(outTerminal) + "</b>", web.Html);
            web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
            web.Get("Masters/TA_UI_Master_EntranceAdd.aspx");
            // Same name under the same company, selected again through getOrg just above, so the
            // per-level duplicate check refuses it.
            web.PostBack(fields: Fields(web, "txt_EntranceName", name), eventTarget: Target(web, "btn_save"));
            Assert.Contains("alert('The entrance name already exists in this organization level.')", web.Html);
            web.Get("Masters/TA_UI_Master_EntranceAdd.aspx");
            // Loaded without a fresh getOrg call, and the test expects this refusal even for a new
            // name.
            web.PostBack(fields: Fields(web, "txt_EntranceName", NewName()), eventTarget: Target(web, "btn_save"));
            Assert.Contains("alert('Select all organization levels')", web.Html);
        }
    }

    [Fact]
    public void TheEntranceModifyPageSavesAChangeThatItsViewShows()
    {
        int company = Company(), first = Terminal(), second = Terminal();
        // The first terminal fills both the in and the out slot.
        int id = Entrance(NewName(), company, first.ToString(), first.ToString());
        string newName = NewName();
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_EntranceModify.aspx?Entrance_Id=" + id);
            // The modify page preselects the saved terminal in its dropdown.
            Assert.Contains("selected=\"selected\" value=\"" + first + "\"", web.Html);
            // The page's script tells the entrance remote each terminal chosen; it answers nothing.
            Assert.Equal("", web.Fetch("Masters/EntranceServer.aspx?type=In&ddlno=1&newvalue=" + second).Trim());
            web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
            // Replaces only the first in-terminal; the out slot keeps the first terminal.
            web.PostBack(fields: Fields(web, "txt_EntranceName", newName, "ddl_InTerminal1", second.ToString()), eventTarget: Target(web, "btn_save"));
            Assert.Contains("alert('Entrance modified successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=" + id);
            Assert.Contains(newName, web.Html);
            Assert.Contains("<b>" + Reader(second) + "</b>", web.Html);
        }
    }

    [Fact]
    public void TheEntranceViewDeletesAFreeEntranceAndRefusesOneInUse()
    {
        // Two entrances under one company, each with its own terminal, so only one of them can be
        // in use.
        int company = Company(), terminal = Terminal(), used = Terminal();
        int free = Entrance(NewName(), company, terminal.ToString(), ""), inUse = Entrance(NewName(), company, used.ToString(), "");
        // An employee entrance row refers to the terminal by reader ID, not by id, and it is this
        // row that makes inUse count as used.
        Db.Scalar("insert into TA_Tbl_EmployeeEntrance(Employee_Code_Id, Terminal_ReaderID) values(@C, @R)", ("@C", NewName()), ("@R", Reader(used)));
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=" + inUse);
            // The disabled check is read from the delete input's own tag, not from the whole page.
            Assert.Contains("disabled", Regex.Match(web.Html, "<input[^>]*btn_delete[^>]*>").Value);
            web.Get("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=" + free);
            web.PostBack(submitButton: "btn_delete");
            Assert.Contains("alert('Entrance deleted successfully.')", web.Html);
            // The deletion is soft: the row stays and IsDeleted becomes 1.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("select IsDeleted from TA_Tbl_Entrance where Entrance_Id=@I", ("@I", free))));
        }
    }

    // ---- Business rules ----

    [Fact]
    public void ATerminalDuplicatesALiveOneByReaderIdOrNameButNotItself()
    {
        var data = new TerminalEventData();
        string reader = NewName(), name = NewName();
        int terminal = Terminal(reader, name);
        // A soft-deleted terminal sits beside the live one, so the checks below run against a
        // table that holds both.
        Terminal(NewName() + "x", NewName() + "x", deleted: true);
        // A clash on the reader ID alone, or on the name alone, returns 1.
        Assert.Equal(1, data.Check_duplicateTerminal(reader, NewName()));
        Assert.Equal(1, data.Check_duplicateTerminal(NewName(), name));
        Assert.Equal(0, data.Check_duplicateTerminal(NewName(), NewName()));
        // The update check leaves out the terminal being edited, so saving it unchanged is not a
        // duplicate.
        Assert.Equal(0, data.Check_duplicateTerminalupdate(terminal, reader, name));
        data.DeleteTerminals(terminal.ToString(), 1);
        // Once the terminal is soft-deleted, its reader ID and name are free again.
        Assert.Equal(0, data.Check_duplicateTerminal(reader, name));
        Terminal(reader);
        // A new live terminal now holds the deleted one's reader ID, so the restore check returns
        // 1 for it.
        Assert.Equal(1, data.CheckRestoreTerminal(terminal));
    }

    [Fact]
    public void ATerminalIsInUseWhileALiveEntranceOrAnEmployeeHasIt()
    {
        var data = new TerminalEventData();
        int terminal = Terminal(), company = Company();
        // A new terminal has no mappings.
        Assert.Equal(0, data.GetTerminalMappingCount(terminal));
        int entrance = Entrance(NewName(), company, terminal.ToString(), "");
        Assert.Equal(1, data.GetTerminalMappingCount(terminal));
        // A temporary delete of the entrance stops its terminal from counting as mapped.
        new EntranceEventData().deleteEntrances("TemporaryDelete", entrance.ToString(), 1);
        Assert.Equal(0, data.GetTerminalMappingCount(terminal));
        // An employee entrance row keyed by the reader ID counts as a mapping on its own, without
        // any entrance.
        Db.Scalar("insert into TA_Tbl_EmployeeEntrance(Employee_Code_Id, Terminal_ReaderID) values(@C, @R)", ("@C", NewName()), ("@R", Reader(terminal)));
        Assert.Equal(1, data.GetTerminalMappingCount(terminal));
    }

    [Fact]
    public void AnEntranceOffersOnlyTerminalsNoOtherLiveEntranceHas()
    {
        var data = new TerminalEventData();
        int free = Terminal(), taken = Terminal(), deleted = Terminal(deleted: true);
        int entrance = Entrance(NewName(), Company(), taken.ToString(), "");
        // Gives the Terminal_Id column of the first table the offer query returns.
        Func<string, int, int[]> offered = (mode, id) => data.SelectTerminalDetailsForEntrance(mode, id).Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt32(r["Terminal_Id"])).ToArray();
        // Mode "I" with id 0 is a new entrance: it is offered free live terminals, and neither
        // terminals another live entrance holds nor deleted ones.
        Assert.Contains(free, offered("I", 0));
        Assert.DoesNotContain(taken, offered("I", 0));
        Assert.DoesNotContain(deleted, offered("I", 0));
        // Mode "U" with an entrance id also offers that entrance's own terminals, so the modify
        // page can show its current choice.
        Assert.Contains(taken, offered("U", entrance));
    }

    [Fact]
    public void AnEntranceKeepsItsChosenTerminalsInOrderAndItsNameOncePerUnit()
    {
        var data = new EntranceEventData();
        int company = Company(), other = Company(), a = Terminal(), b = Terminal();
        string name = NewName();
        // "-Select-" stands for an unchosen slot; it is skipped and the chosen terminals keep
        // their slot order, so b comes before a.
        int id = Entrance(name, company, b + ",-Select-," + a, "");
        var readers = data.SelectEntranceINOUTDetailsByIDview(id, "In").Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt32(r["Reader_Id"])).ToArray();
        Assert.Equal(new[] { b, a }, readers);
        // The name is a duplicate only within the same company; under another company it is free.
        Assert.Equal(1, data.CheckEntrance_Insert(name, company));
        Assert.Equal(0, data.CheckEntrance_Insert(name, other));
        // The update check leaves out the entrance itself.
        Assert.Equal(0, data.CheckEntrance_Update(id, name, company));
        // Mode 'U' rewrites the terminal lists, so afterwards the in side holds a alone and b
        // moves to the out side.
        data.InsertEntranceDetails('U', id, name, "", company, 1, 1, a.ToString(), b.ToString(), 1);
        Assert.Equal(a, Convert.ToInt32(data.SelectEntranceINOUTDetailsByIDview(id, "In").Tables[0].Rows.Cast<System.Data.DataRow>().Single()["Reader_Id"]));
        data.deleteEntrances("TemporaryDelete", id.ToString(), 1);
        // A new live entrance with the same name and company, made after the temporary delete,
        // blocks restoring the old one, so the restore check returns 1.
        Entrance(name, company, "", "");
        Assert.Equal(1, data.CheckRestoreEntrance(id));
    }

    [Fact]
    public void TheLicenceCountLimitsTheLiveTerminals()
    {
        // Counts the terminals that count against the licence at the moment.
        int live = new TerminalDatatypeEventData().intTerminalCreationCount();
        // With, say, 5 live terminals, passing 6 lets creation through, while passing 5 refuses
        // both creation and restore.
        Assert.True(new DemoVersion().DVCheckTerminalCreation("License", live + 1));
        Assert.False(new DemoVersion().DVCheckTerminalCreation("License", live));
        Assert.False(new DemoVersion().RestoreCheckTerminalCreation("License", live));
    }
}
