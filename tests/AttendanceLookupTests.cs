/*
 * Checks the punch type, attendance code and overtime type pages through the running site, then
 * checks their data-layer classes directly. Page tests go through SiteClient: they sign in, get a
 * page, post back to a link button's target (with form fields where needed), and look for the
 * alert script or the grid row text that comes back. Business-rule tests call PunchTypesEventdata,
 * AttandanceCodeEventData, OverTimeCodeEventData and ShiftEvenData and read their DataSets or
 * return codes. All tests share one database through Db, and every row they create carries the
 * G05t tag, so the constructor can remove leftovers before each test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>Punch types, attendance codes and overtime types, through the running site, then their business rules.</summary>
public class AttendanceLookupTests
{
    // Every name these tests type starts with the tag; each test first clears what earlier runs left.
    const string Tag = "G05t";

    /// <summary>
    /// xUnit creates a new instance for every test, so this cleanup runs before each one. Punch
    /// types and raw data of tagged terminals are deleted before the terminals, and user rights
    /// before their groups, so no row is left pointing at a removed one. The 'G05t%' patterns
    /// repeat Tag by hand, so changing Tag means changing them too.
    /// </summary>
    public AttendanceLookupTests()
    {
        Db.Scalar("delete p from TA_Tbl_PunchTypes p join TA_Tbl_Terminal t on t.Terminal_Id=p.Terminal_Id where t.Terminal_ReaderID like 'G05t%'; " +
            "delete r from TA_Tbl_RawData r join TA_Tbl_Terminal t on t.Terminal_Id=r.Terminal_Id where t.Terminal_ReaderID like 'G05t%'; " +
            "delete from TA_Tbl_Terminal where Terminal_ReaderID like 'G05t%'; delete from TA_Tbl_AttandanceCode where AttandanceCode like 'G05t%'; " +
            "delete from TA_Tbl_OverTimeType where OtType like 'G05t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'G05t%'; " +
            "delete r from TA_Tbl_UserRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName like 'G05t%'; delete from TA_Tbl_UserGroup where GroupName like 'G05t%'");
    }

    /// <summary>
    /// Adds the first 8 hex digits of a GUID in "N" form (32 digits, no hyphens), e.g. "G05t" +
    /// "3f9a0c1b", so repeated runs don't collide and the constructor still finds every name by its
    /// prefix.
    /// </summary>
    static string NewName() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// Appends last_insert_id() to the same Scalar call, so the id is read on the connection that
    /// did the insert and comes back as the new row's auto-increment key.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// A top-level org level (Parent_Id 0) that serves as the tests' company; deleted sets
    /// Is_Deleted so the company list tests can check that it is left out.
    /// </summary>
    static int Company(bool deleted = false) =>
        Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type, Is_Deleted) values(0, @N, 1, @D)", ("@N", NewName()), ("@D", deleted ? 1 : 0));

    /// <summary>
    /// The reader ID is the only value set and carries the tag, which is how the constructor finds
    /// the terminal's punch types and raw data.
    /// </summary>
    static int Terminal() => Insert("insert into TA_Tbl_Terminal(Terminal_ReaderID) values(@N)", ("@N", NewName()));

    /// <summary>A punch type typed in as the (missing) add page would save it.</summary>
    static int PunchType(int terminal, string type, string value)
    {
        // Mode 'I' with id 0 inserts; the business-rule tests show a return of 0 means saved and 1
        // means the terminal already has the value. That call gives back no id, so the newest id
        // is read back as the terminal's highest PunchType_Id.
        Assert.Equal(0, new PunchTypesEventdata().Update_PunchTypeDetails('I', 0, terminal, type, value, 1));
        return Convert.ToInt32(Db.Scalar("select max(PunchType_Id) from TA_Tbl_PunchTypes where Terminal_Id=@T", ("@T", terminal)));
    }

    /// <summary>
    /// A punch type counts as in use once its own terminal has a raw punch carrying its value, as
    /// APunchTypeIsInUseOnlyWhenItsTerminalRecordedItsValue shows; the card number and time don't
    /// matter to these tests.
    /// </summary>
    static void RawPunch(int terminal, string value) =>
        Db.Scalar("insert into TA_Tbl_RawData(Terminal_Id, SwipeCardNo, PunchTime, PunchValue) values(@T, '1', now(), @V)", ("@T", terminal), ("@V", value));

    /// <summary>
    /// Inserts straight into the table, past the data layer's duplicate check, so a test can set up
    /// a deleted twin or the same code in another company.
    /// </summary>
    static int AttandanceCode(string code, string value, int company, bool deleted = false) =>
        Insert("insert into TA_Tbl_AttandanceCode(AttandanceCode, AttandanceValue, CompanyID, IsDeleted) values(@C, @V, @Co, @D)",
            ("@C", code), ("@V", value), ("@Co", company), ("@D", deleted ? 1 : 0));

    static int OtType(string name, string value, int company) =>
        Insert("insert into TA_Tbl_OverTimeType(OtType, OtValue, CompanyID) values(@N, @V, @C)", ("@N", name), ("@V", value), ("@C", company));

    /// <summary>Signs in as an administrator of its own (the newest login of a name wins, so other tests' admin logins don't end this session),
    /// in the Administrator group: the lists show SuperAdmin (group 1) the deleted rows too.</summary>
    static SiteClient LoggedIn()
    {
        // The upsert resets the group on every run, so an earlier change to this login's group
        // doesn't carry over. Login then types "admin" against the stored Password value.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g05t', 'ISMvKXpXpadDiUoOSoAfww==', 1, @G) on duplicate key update UserGroup_Id=@G",
            ("@G", Db.AdministratorGroup()));
        var web = new SiteClient();
        web.Login("g05t", "admin");
        return web;
    }

    /// <summary>The postback target of a link button with this id (plain, or with its validation), in the grid row that shows the text (or anywhere).</summary>
    static string Target(SiteClient web, string id, string rowText = null)
    {
        // With Singleline, the dot crosses newlines; the (?!<tr) guard stops a match at the next
        // row's start, so each match is one row. First throws when no row shows rowText, which
        // fails the test.
        string html = rowText == null ? web.Html
            : Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(rowText)).Value;
        // Accepts the quote plain, as &#39; or as &quot;, and captures the full posted name ending
        // in id, e.g. __doPostBack('ctl00$cph$gv$ctl03$btnDelete','') gives
        // ctl00$cph$gv$ctl03$btnDelete. With no match, Groups[1].Value is "", which
        // TheOvertimeTypeListOffersNoDeleteToAGroupWithoutTheDeleteRight relies on.
        return Regex.Match(html, "(?:__doPostBack\\((?:'|&#39;)|WebForm_DoPostback\\(&quot;)([^'&]*" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;
    }

    /// <summary>The text of a grid row that shows the text.</summary>
    static string Row(SiteClient web, string text) =>
        Regex.Replace(Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(text)).Value, "<[^>]*>", " ");

    // ---- Through the running site ----

    [Fact]
    public void ThePunchTypeListShowsItsPunchTypesDeletesAFreeOneAndRefusesOneInUse()
    {
        int terminal = Terminal();
        // The reader ID was generated by Terminal, so it is read back to check the grid's terminal
        // column.
        string reader = Convert.ToString(Db.Scalar("select Terminal_ReaderID from TA_Tbl_Terminal where Terminal_Id=@T", ("@T", terminal)));
        PunchType(terminal, "Lunch In", "41");
        PunchType(terminal, "Lunch Out", "42");
        // Only the value 42 is recorded, so Lunch Out is in use and Lunch In is free.
        RawPunch(terminal, "42");
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_PunchTypes_List.aspx");
            Assert.Contains("41", Row(web, "Lunch In"));
            Assert.Contains(reader, Row(web, "Lunch In"));
            // A refused delete answers with an alert, so the list is fetched again before each
            // later postback; that gives Target a freshly rendered grid to read from.
            web.PostBack(eventTarget: Target(web, "btnDelete", "Lunch Out"));
            Assert.Contains("alert('The punch type is in use and cannot be deleted.')", web.Html);
            web.Get("Masters/TA_UI_Master_PunchTypes_List.aspx");
            // Editing is refused for an in-use punch type just as deleting is.
            web.PostBack(eventTarget: Target(web, "EditLinkButton", "Lunch Out"));
            Assert.Contains("alert('The punch type is in use and cannot be modified.')", web.Html);
            web.Get("Masters/TA_UI_Master_PunchTypes_List.aspx");
            web.PostBack(eventTarget: Target(web, "btnDelete", "Lunch In"));
            Assert.Contains("alert('Punch type deleted successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_PunchTypes_List.aspx");
            // Only the free punch type is gone; the refused one remains.
            Assert.DoesNotContain("Lunch In", web.Html);
            Assert.Contains("Lunch Out", web.Html);
        }
    }

    [Fact]
    public void ThePunchTypeViewShowsOneDeletesItAndLocksOneInUse()
    {
        int terminal = Terminal();
        int free = PunchType(terminal, "Official In", "51"), used = PunchType(terminal, "Official Out", "52");
        RawPunch(terminal, "52");
        using (var web = LoggedIn())
        {
            // One in use shows its Modify and Delete without their postback.
            web.Get("Masters/TA_UI_Master_PunchTypes_View.aspx?PunchType_Id=" + used);
            Assert.Contains("Official Out", web.Html);
            Assert.Contains("id=\"btn_Modify\"", web.Html);
            // The encoded quote (&#39;) is the form the rendered page uses inside its onclick
            // attribute.
            Assert.DoesNotContain("__doPostBack(&#39;btn_Modify", web.Html);
            Assert.DoesNotContain("__doPostBack(&#39;btn_delete", web.Html);
            web.Get("Masters/TA_UI_Master_PunchTypes_View.aspx?PunchType_Id=" + free);
            Assert.Matches("id=\"lbl_Value\">51<", web.Html);
            // The view page's delete button is posted by its plain id, with no grid row prefix.
            web.PostBack(eventTarget: "btn_delete");
            Assert.Contains("alert('Punch type deleted successfully.');location.href='TA_UI_Master_PunchTypes_List.aspx'", web.Html);
            web.Get("Masters/TA_UI_Master_PunchTypes_List.aspx");
            Assert.DoesNotContain("Official In", web.Html);
        }
    }

    [Fact]
    public void ThePunchTypeModifyPageSavesAChangeAndRefusesADuplicateValue()
    {
        int terminal = Terminal();
        int id = PunchType(terminal, "In Duty", "61");
        PunchType(terminal, "Out Duty", "62");
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_PunchTypes_Modify.aspx?PunchType_Id=" + id);
            // 62 already belongs to Out Duty on the same terminal, so the change is refused even
            // though the type name is new.
            web.PostBack(fields: Fields(web, "ddl_PunchTypes", "Shift In", "txt_Value", "62"), eventTarget: Target(web, "btn_add"));
            Assert.Contains("alert('This terminal already has a punch type with this value.')", web.Html);
            // This post is made from the page that came back after the refusal, so the modify form
            // is still open; 63 is free on the terminal and the save goes through.
            web.PostBack(fields: Fields(web, "ddl_PunchTypes", "Shift In", "txt_Value", "63"), eventTarget: Target(web, "btn_add"));
            Assert.Contains("alert('Punch type modified successfully.');location.replace('TA_UI_Master_PunchTypes_List.aspx')", web.Html);
            web.Get("Masters/TA_UI_Master_PunchTypes_List.aspx");
            Assert.Contains("63", Row(web, "Shift In"));
            // The row was changed in place rather than added, so the old type name no longer
            // shows.
            Assert.DoesNotContain("In Duty", web.Html);
        }
    }

    [Fact]
    public void TheAttendanceCodeListShowsItsCodesAndDeletesOne()
    {
        int company = Company();
        string kept = NewName(), gone = NewName();
        AttandanceCode(kept, "Present", company);
        AttandanceCode(gone, "Absent", company);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_AttandanceCode.aspx");
            Assert.Contains("Present", Row(web, kept));
            Assert.Contains("Absent", Row(web, gone));
            // The delete link is taken from the row that shows the code to be removed, so the
            // other code's row is left alone.
            web.PostBack(eventTarget: Target(web, "btnDelete", gone));
            Assert.Contains("alert('Attendance code deleted successfully.');location.replace('TA_UI_Master_AttandanceCode.aspx')", web.Html);
            web.Get("Masters/TA_UI_Master_AttandanceCode.aspx");
            Assert.DoesNotContain(gone, web.Html);
            Assert.Contains(kept, web.Html);
        }
    }

    [Fact]
    public void TheAttendanceCodeModifyPageSavesAChangeAndRefusesADuplicate()
    {
        int company = Company();
        string code = NewName(), other = NewName(), changed = NewName();
        int id = AttandanceCode(code, "Absent", company);
        AttandanceCode(other, "Present", company);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_AttandanceCodeModify.aspx?Id=" + id);
            Assert.Matches("value=\"" + code + "\"", web.Html);
            // other is a live code of the same company, so renaming to it is refused.
            web.PostBack(fields: Fields(web, "txt_AttandanceCode", other), eventTarget: Target(web, "btn_add"));
            Assert.Contains("alert('The attendance code already exists for this company.')", web.Html);
            // The code and its value both change in one save; the list then shows the new value
            // under the new code.
            web.PostBack(fields: Fields(web, "txt_AttandanceCode", changed, "ddlAttandance", "Leave"), eventTarget: Target(web, "btn_add"));
            Assert.Contains("alert('Attendance code modified successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_AttandanceCode.aspx");
            Assert.Contains("Leave", Row(web, changed));
            Assert.DoesNotContain(code, web.Html);
        }
    }

    [Fact]
    public void TheOvertimeTypeListShowsItsTypesAndDeletesTheTickedOnes()
    {
        int company = Company();
        string kept = NewName(), gone = NewName();
        OtType(kept, "Holiday", company);
        int id = OtType(gone, "WeeklyOff", company);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_OverTimeType.aspx");
            // The stored value WeeklyOff is shown with a space, so the check looks for "Weekly
            // Off".
            Assert.Contains("Weekly Off", Row(web, gone));
            // The ticked rows travel in the hidden field hdnSelectRow, here one id; btn_Delete
            // removes the rows it lists.
            web.PostBack(fields: Fields(web, "hdnSelectRow", id.ToString()), eventTarget: Target(web, "btn_Delete"));
            Assert.Contains("alert('Overtime type deleted successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_OverTimeType.aspx");
            Assert.DoesNotContain(gone, web.Html);
            Assert.Contains("Holiday", Row(web, kept));
        }
    }

    [Fact]
    public void TheOvertimeTypeListOffersNoDeleteToAGroupWithoutTheDeleteRight()
    {
        // This login is separate from LoggedIn's, so changing its rights doesn't touch the
        // administrator session other tests use.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g05tv', 'ISMvKXpXpadDiUoOSoAfww==', 1, 1) on duplicate key update UserGroup_Id=1");
        Db.OrdinaryGroup("G05t group", "g05tv");
        // Turns off deletePrv in the group's rights row for Page_Id 100, leaving its other rights
        // as they are.
        Db.Scalar("update TA_Tbl_UserRights r join TA_Tbl_Login l on l.UserGroup_Id=r.UserGroup_Id set r.deletePrv=0 where l.Login_Name='g05tv' and r.Page_Id=100");
        using (var web = new SiteClient())
        {
            web.Login("g05tv", "admin");
            web.Get("Masters/TA_UI_Master_OverTimeType.aspx");
            // The add button still has its postback target, so the page did render for this group;
            // only the delete target is missing.
            Assert.NotEqual("", Target(web, "btn_add"));
            Assert.Equal("", Target(web, "btn_Delete"));
        }
    }

    [Fact]
    public void TheOvertimeTypeAddPageSavesATypeAndRefusesADuplicate()
    {
        int company = Company();
        string name = NewName();
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_OverTimeTypeAdd.aspx");
            var fields = Fields(web, "ddlCompany", company.ToString(), "ddlOt", "WorkingDay", "txt_OverTimeType", name);
            web.PostBack(fields: fields, eventTarget: Target(web, "btn_add"));
            // A successful save redirects back to the list through location.replace.
            Assert.Contains("alert('Overtime type saved successfully.');location.replace('TA_UI_Master_OverTimeType.aspx')", web.Html);
            web.Get("Masters/TA_UI_Master_OverTimeTypeAdd.aspx");
            // Same name in the same company with a different value is still refused: uniqueness is
            // on the name alone within the company.
            web.PostBack(fields: Fields(web, "ddlCompany", company.ToString(), "ddlOt", "Holiday", "txt_OverTimeType", name), eventTarget: Target(web, "btn_add"));
            Assert.Contains("alert('The overtime type already exists for this company.')", web.Html);
            web.Get("Masters/TA_UI_Master_OverTimeType.aspx");
            // The refused add left the first row untouched, so it still shows Working Day.
            Assert.Contains("Working Day", Row(web, name));
        }
    }

    [Fact]
    public void TheOvertimeTypeModifyPageSavesAChangeAndRefusesADuplicate()
    {
        int company = Company();
        string name = NewName(), other = NewName(), changed = NewName();
        int id = OtType(name, "WorkingDay", company);
        OtType(other, "Holiday", company);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_OverTimeTypeModify.aspx?Id=" + id);
            Assert.Contains("value=\"" + name + "\"", web.Html);
            // The post sends only txt_OverTimeType, so it is other's name that makes the save
            // fail.
            web.PostBack(fields: Fields(web, "txt_OverTimeType", other), eventTarget: Target(web, "btn_add"));
            Assert.Contains("alert('The overtime type already exists for this company.')", web.Html);
            // The name and the value change together; the list shows the value with its space,
            // under the new name.
            web.PostBack(fields: Fields(web, "txt_OverTimeType", changed, "ddlOt", "WeeklyOff"), eventTarget: Target(web, "btn_add"));
            Assert.Contains("alert('Overtime type modified successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_OverTimeType.aspx");
            Assert.Contains("Weekly Off", Row(web, changed));
            Assert.DoesNotContain(name, web.Html);
        }
    }

    [Fact]
    public void ThePunchTypeListsSyncTakesTheNewPunchTypesOfTheAccessControlDatabase()
    {
        int terminal = Terminal();
        string reader = Convert.ToString(Db.Scalar("select Terminal_ReaderID from TA_Tbl_Terminal where Terminal_Id=@T", ("@T", terminal)));
        PunchType(terminal, "In", "71");
        // The access-control database (an RDBMS terminal data type of brand 3) is, here, a table of the test database.
        string connection = Encryption.Encrypt(Db.ConnectionString, "");
        // Three rows: 72 is new for the reader, 71 it already has, and 73 belongs to a reader no
        // terminal has. The datatype row points the sync at this table's reader and value columns.
        Db.Scalar("create table if not exists PunchTypes(nReaderIdn varchar(50), PunchValue varchar(50)); delete from PunchTypes; " +
            "insert into PunchTypes values(@R, '72'), (@R, '71'), ('G05t-unknown', '73'); " +
            "insert into TA_Tbl_TerminalDatatype(FileType, BrandId, ConnectionString, TableName, RDBMS_ReaderNo, RDBMS_Type) values('RDBMS', 3, @C, 'PunchTypes', 'nReaderIdn', 'PunchValue')", ("@R", reader), ("@C", connection));
        // The table and the datatype row carry no tag, so the constructor wouldn't remove them;
        // finally drops them even when an assertion fails.
        try
        {
            using (var web = LoggedIn())
            {
                web.Get("Masters/TA_UI_Master_PunchTypes_List.aspx");
                web.PostBack(eventTarget: Target(web, "btnsync"));
                Assert.Contains("alert('Punch types synchronized successfully.');location.replace('TA_UI_Master_PunchTypes_List.aspx')", web.Html);
                web.Get("Masters/TA_UI_Master_PunchTypes_List.aspx");
                var rows = Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>()
                    .Select(m => Regex.Replace(m.Value, "<[^>]*>", " ")).Where(r => r.Contains(reader)).ToList();
                // The new value comes in; a value the terminal already has and an unknown reader's don't.
                Assert.Equal(2, rows.Count);
                // The spaces around 72 match it only as a whole cell, since Row-style text puts a
                // space where each tag was.
                Assert.Contains(rows, r => r.Contains(" 72 "));
            }
        }
        finally
        {
            Db.Scalar("drop table PunchTypes; delete from TA_Tbl_TerminalDatatype where ConnectionString=@C", ("@C", connection));
        }
    }

    // ---- Business rules ----

    [Fact]
    public void APunchTypesValueIsUniqueAmongTheLiveOnesOfItsTerminal()
    {
        var punch = new PunchTypesEventdata();
        int terminal = Terminal(), other = Terminal();
        int id = PunchType(terminal, "In", "1");
        // Return 1: the same value is taken by a live punch type of the same terminal, even though
        // the type name differs.
        Assert.Equal(1, punch.Update_PunchTypeDetails('I', 0, terminal, "Out", "1", 1));
        // Return 0: values are checked per terminal, so another terminal may reuse 1.
        Assert.Equal(0, punch.Update_PunchTypeDetails('I', 0, other, "Out", "1", 1));
        // Return 0: an update is not checked against its own row, so keeping the value is allowed.
        Assert.Equal(0, punch.Update_PunchTypeDetails('U', id, terminal, "Break In", "1", 1));
        punch.DeletePunchTypes("TemporaryDelete", id.ToString(), 1);
        // After the temporary delete the value is free again, since only live punch types count.
        Assert.Equal(0, punch.Update_PunchTypeDetails('I', 0, terminal, "Out", "1", 1));
        // The deleted one now has a live twin: it may not come back.
        Assert.Equal(1, punch.CheckRestorePunchTypes(id));
    }

    [Fact]
    public void DeletingAPunchTypeHidesItExceptFromSuperAdminRestoringBringsItBackAndPermanentDeleteRemovesIt()
    {
        var punch = new PunchTypesEventdata();
        int a = PunchType(Terminal(), "In", "1"), b = PunchType(Terminal(), "Out", "2");
        // DeletePunchTypes takes a mode and a comma-separated list of ids, so one call deletes
        // both.
        punch.DeletePunchTypes("TemporaryDelete", a + "," + b, 1);
        // A temporary delete is soft: Administrator gets no row, while SuperAdmin still sees it
        // with IsDeleted set.
        Assert.Empty(punch.Select_PunchTypeDetailsById(a, "Administrator").Tables[0].Rows);
        Assert.Equal(true, punch.Select_PunchTypeDetailsById(a, "SuperAdmin").Tables[0].Rows[0]["IsDeleted"]);
        // 0 here means no live punch type of the terminal holds the value, so the restore may go
        // ahead.
        Assert.Equal(0, punch.CheckRestorePunchTypes(a));
        punch.DeletePunchTypes("Restore", a.ToString(), 1);
        Assert.Equal("In", punch.Select_PunchTypeDetailsById(a, "Administrator").Tables[0].Rows[0]["PunchType"]);
        // b was only soft-deleted until now; a permanent delete removes it even from SuperAdmin's
        // view.
        punch.DeletePunchTypes("PermanentDelete", a + "," + b, 1);
        Assert.Empty(punch.Select_PunchTypeDetailsById(b, "SuperAdmin").Tables[0].Rows);
    }

    [Fact]
    public void APunchTypeIsInUseOnlyWhenItsTerminalRecordedItsValue()
    {
        var punch = new PunchTypesEventdata();
        int terminal = Terminal(), other = Terminal();
        int id = PunchType(terminal, "In", "5");
        // Neither punch counts: one has the right value on another terminal, the other the wrong
        // value on the right terminal.
        RawPunch(other, "5");
        RawPunch(terminal, "6");
        Assert.Equal(0, punch.CheckPunchTypes_Delete(id));
        RawPunch(terminal, "5");
        RawPunch(terminal, "5");
        // The check returns the number of matching raw punches, not a flag: two punches give 2.
        Assert.Equal(2, punch.CheckPunchTypes_Delete(id));
    }

    [Fact]
    public void AnAttendanceCodeIsUniqueWithinItsCompanyAndARestoreChecksTheRecordsOwnCode()
    {
        var codes = new AttandanceCodeEventData();
        int company = Company(), other = Company();
        string code = NewName();
        int live = AttandanceCode(code, "Present", company);
        int deleted = AttandanceCode(code, "Absent", company, deleted: true);
        int elsewhere = AttandanceCode(code, "Leave", other);
        // Every check returns a one-row DataSet whose RecCount column holds the number of clashing
        // live records.
        Func<DataSet, int> count = ds => Convert.ToInt32(ds.Tables[0].Rows[0]["RecCount"]);
        // Inserting the live code again in the same company clashes with it.
        Assert.Equal(1, count(codes.CheckAttandance(0, code, "Absent", company, "I")));
        // Updating the live record with its own code doesn't count as a clash with itself.
        Assert.Equal(0, count(codes.CheckAttandance(live, code, "Absent", company, "U")));
        // The check uses the company it is given: elsewhere's own company is other, but asking for
        // company finds the live twin there.
        Assert.Equal(1, count(codes.CheckAttandance(elsewhere, code, "Leave", company, "U")));
        // With code, value and company left empty, the check reads the record's own code and
        // company; the live twin makes it 1.
        Assert.Equal(1, count(codes.CheckAttandance(deleted, "", "", 0, "U")));
        codes.PremanentDeleteAttandance(live.ToString(), 1);
        // Once the live twin is gone permanently, the deleted record may come back.
        Assert.Equal(0, count(codes.CheckAttandance(deleted, "", "", 0, "U")));
        codes.RestoreAttandance(deleted, 1);
        // The restored record is found again by the same call that returned no row for it while it
        // was deleted.
        Assert.Equal("Absent", codes.SelectAttandanceByID(deleted, "No", "", "", 0).Tables[0].Rows[0]["AttandanceValue"]);
    }

    [Fact]
    public void ADeletedAttendanceCodeIsLeftOutOfTheListAndTheModifyPageButNotForSuperAdmin()
    {
        var codes = new AttandanceCodeEventData();
        string code = NewName();
        int id = AttandanceCode(code, "Present", Company());
        codes.DeleteAttandance(id.ToString(), 1);
        // A delete here is soft: the by-id lookup (the modify page's) gives no row.
        Assert.Empty(codes.SelectAttandanceByID(id, "No", "", "", 0).Tables[0].Rows);
        Assert.DoesNotContain(codes.SelectAttandance("Administrator").Tables[0].Rows.Cast<DataRow>(), r => (string)r["AttandanceCode"] == code);
        // The soft-deleted code still appears for SuperAdmin, so the row was kept.
        Assert.Contains(codes.SelectAttandance("SuperAdmin").Tables[0].Rows.Cast<DataRow>(), r => (string)r["AttandanceCode"] == code);
    }

    [Fact]
    public void AnOvertimeTypeIsUniqueWithinItsCompanyAndKeepsItsQuotesPlain()
    {
        var types = new OverTimeCodeEventData();
        int company = Company(), other = Company();
        // The apostrophe checks quoting, e.g. "G05t1a2b3c4d's".
        string name = NewName() + "'s";
        // The caller passes the quote doubled; the lookup by plain name on 733 shows that a single
        // quote is what gets stored.
        types.InsertOtType(name.Replace("'", "''"), "Holiday", company, 1);
        int id = Convert.ToInt32(Db.Scalar("select OtTypeID from TA_Tbl_OverTimeType where OtType=@N", ("@N", name)));
        Func<DataSet, int> count = ds => Convert.ToInt32(ds.Tables[0].Rows[0]["RecCount"]);
        // Given the doubled name, the check finds the stored type in the same company.
        Assert.Equal(1, count(types.CheckOtType(name.Replace("'", "''"), "WorkingDay", company, 0, "I")));
        // The same name is free in another company.
        Assert.Equal(0, count(types.CheckOtType(name, "WorkingDay", other, 0, "I")));
        // An update of the type itself is not counted as a duplicate.
        Assert.Equal(0, count(types.CheckOtType(name, "WorkingDay", company, id, "U")));
        types.DeleteOtType(id, 1);
        // A deleted type doesn't block a new one with the same name.
        Assert.Equal(0, count(types.CheckOtType(name, "WorkingDay", company, 0, "I")));
        Assert.Empty(types.SelectOtTypeByID(id, "No", "", "", 0).Tables[0].Rows);
        types.RestoreOtType(id, 1);
        // After the restore the name reads back with its single quote, unchanged by the round
        // trip.
        Assert.Equal(name, types.SelectOtTypeByID(id, "No", "", "", 0).Tables[0].Rows[0]["OtType"]);
    }

    [Fact]
    public void TheCompanyListHoldsTheLiveCompaniesTheLevelRightsAllow()
    {
        var shifts = new ShiftEvenData();
        int a = Company(), b = Company(), deleted = Company(deleted: true);
        // Collects the CompanyId column of the company list for a given rights string.
        Func<string, List<int>> ids = rights => shifts.SelectCompany("Administrator", rights, 0).Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["CompanyId"])).ToList();
        // "0" as the rights string gives every live company, so both new companies appear.
        Assert.Contains(a, ids("0"));
        Assert.Contains(b, ids("0"));
        // A company marked Is_Deleted is left out even when every company is allowed.
        Assert.DoesNotContain(deleted, ids("0"));
        // A list of ids narrows the result to those companies that are live: with a=10 and
        // deleted=12, "10,12" gives [10].
        Assert.Equal(new List<int> { a }, ids(a + "," + deleted));
    }
}
