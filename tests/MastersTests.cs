/*
 * Drives the running site through SiteClient against the live database to check four masters
 * pages: adding a terminal data type and then an employee with a card, the data type list's Edit
 * link, level details opened one after another, and deleting a shift. The constructor first runs
 * Dispose, so rows left by an earlier run cannot clash, and then inserts the h08t login that
 * LoggedIn signs in with. Each test seeds its rows straight into the tables through Insert and
 * then works the pages with Get, PostBack and Fetch. Control names come from Target and Field, and
 * messages are read with Alert.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using NPOI.XSSF.UserModel;
using Xunit;
using static SiteClient;

/// <summary>Masters faults found by use: the employee add with a terminal database's card table, the data type list's Edit, the level details one after another, the shift list.</summary>
public class MastersTests : IDisposable
{
    // Every name and code these tests type starts with the tag; the terminal's card table is H08tCards (made on this machine's database by the first card).
    const string Tag = "H08t", CardTable = "H08tCards";
    /// <summary>
    /// The workbook has a fixed name in the temp folder, so each run overwrites it. Its path is
    /// what the data type page gets as the server name.
    /// </summary>
    static readonly string Workbook = Path.Combine(Path.GetTempPath(), "H08t-terminal.xlsx");

    public MastersTests()
    {
        // Cleanup runs before the test as well as after, so a run that stopped before its Dispose
        // leaves nothing behind that would clash with this one.
        Dispose();
        // The password is stored as Index.PasswordHash of the same text that LoggedIn types.
        // "insert ignore" keeps this from failing when the row is already there.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('h08t', @P, 1, 1)", ("@P", Index.PasswordHash("admin")));
    }

    /// <summary>
    /// Family rows are deleted before the employees because they are found through a subquery on
    /// those employees. Every other table is cleared by the tag prefix, the card table is dropped,
    /// and the login goes last.
    /// </summary>
    public void Dispose() => Db.Scalar("delete from TA_Tbl_EmployeeFamily where Employee_Auto_Id in (select Employee_Auto_Id from TA_Tbl_Employee where Employee_Code_Id like 'H08t%'); " +
        "delete from TA_Tbl_Employee where Employee_Code_Id like 'H08t%'; delete from TA_Tbl_Title where TitleName like 'H08t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'H08t%'; " +
        "delete from TA_Tbl_EmployeeType where TypeName like 'H08t%'; delete from TA_Tbl_EmployeeCategory where CategoryName like 'H08t%'; " +
        "delete from TA_Tbl_TerminalDatatype where Raw_Data_Format like 'H08t%'; delete from TA_Tbl_Shift where Shift_Name like 'H08t%'; " +
        "delete from TA_Tbl_Level where Level_Name like 'H08t%'; drop table if exists " + CardTable + "; delete from TA_Tbl_Login where Login_Name='h08t'");

    /// <summary>
    /// The tag followed by the first eight hex digits of a new Guid, which gives a 12-character
    /// name. It is unique across runs and still matched by Dispose's "H08t%" patterns.
    /// </summary>
    static string NewName() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// Appending "select last_insert_id()" lets the one Scalar call return the auto id of the row
    /// it just inserted.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("h08t", "admin");
        return web;
    }

    /// <summary>The postback target of a link button with this id, in the grid row that shows the text (or anywhere).</summary>
    static string Target(SiteClient web, string id, string rowText = null)
    {
        // With rowText given, the search is narrowed to the first table row that contains it. The
        // pattern runs from a <tr up to the nearest </tr> without passing another <tr. First
        // throws if no row holds the text.
        string html = rowText == null ? web.Html
            : Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(rowText)).Value;
        // Captures the whole control name ending in id from a __doPostBack call, whether its
        // quotes are literal or encoded as &#39;. With no match the result is an empty string.
        return Regex.Match(html, "__doPostBack\\((?:'|&#39;)([^'&]*" + id + ")(?:'|&#39;)").Groups[1].Value;
    }

    /// <summary>
    /// Returns the whole first alert(...) or ShowOffical(...) call with a single-quoted argument.
    /// The result is empty when the page has none.
    /// </summary>
    static string Alert(SiteClient web) => Regex.Match(web.Html, "(alert|ShowOffical)\\('[^']*'\\)").Value;

    [Fact]
    public void AnEmployeeAddedWithACardWhileATerminalDatabaseIsLiveKeepsItsFamilyAndTheCardReachesTheTerminal()
    {
        // The terminal's database as a workbook (the OLE DB stand-in's tables are its sheets), typed into the data type add page.
        var book = new XSSFWorkbook();
        // The sheet carries the card table's name and only a header row, so the count at the end
        // of the test sees just the rows the employee save adds.
        var header = book.CreateSheet(CardTable).CreateRow(0);
        string[] columns = { "ReaderNo", "CardNo", "PunchTime", "PunchType", "Flag" };
        for (int i = 0; i < columns.Length; i++) header.CreateCell(i).SetCellValue(columns[i]);
        // The workbook is written and its file closed before the data type page is posted with its
        // path.
        using (var file = File.Create(Workbook)) book.Write(file);
        // The company is a top-level org level (parent 0, type 1), and the title belongs to it.
        // The category and type ids become the employee's drop-down values.
        int company = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, @N, 1)", ("@N", NewName())),
            title = Insert("insert into TA_Tbl_Title(TitleName, CompanyId) values(@N, @C)", ("@N", NewName()), ("@C", company)),
            category = Insert("insert into TA_Tbl_EmployeeCategory(CategoryName) values(@N)", ("@N", NewName())),
            type = Insert("insert into TA_Tbl_EmployeeType(TypeName) values(@N)", ("@N", NewName()));
        string code = NewName();
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_TerminalDatatypeAdd.aspx");
            // The pairs are control ids and values for a database-type data type whose table and
            // column names match the workbook's sheet and header. The event target is the page's
            // save link button.
            web.PostBack(fields: Fields(web, "ddlBrandType", "1", "txtRawDataFormat", NewName(), "ddlFileType", "RDBMS", "txtServerName", Workbook, "txtDBName", "cards",
                "txtDBUserName", "reader", "txtDBPassword", "secret", "txtTableName", CardTable, "txtRDBMSReaderNo", "ReaderNo", "txtRDBMSCardNo", "CardNo",
                "DBDate", "rbtDateTime", "txtRDBMSDateTime", "PunchTime", "txt_RDBMSDateTimeFormat", "yyyy-MM-dd HH:mm", "txtRDBMSType", "PunchType", "txt_FlagField", "Flag"),
                eventTarget: Target(web, "btnSave"));
            Assert.Contains("alert('Terminal data type saved successfully.')", web.Html);

            web.Get("Masters/TA_UI_Master_EmployeeAdd.aspx");
            // The name of the first level drop-down is posted back as the event target with the
            // company chosen. This happens before the title request and the save.
            string level = Field(web, "ucOrganizationLevel\\$1");
            web.PostBack(fields: new Dictionary<string, string> { { level, company.ToString() } }, eventTarget: level);
            // The title's page is requested with the title id and emp=1. Its answer is not
            // checked.
            web.Fetch("Masters/AuthorityRemote.aspx?ID=" + title + "&emp=1");
            // hid_Children and hid_Spouse each hold one member as "name,date", matching counts of
            // 1. The card number is "C" plus the code.
            var fields = Fields(web, "txt_EmpFirstName", code, "txt_EmpID", code, "txt_doj", "01-Jan-2026", "ddlEmpCatagory", category.ToString(), "ddlEmpType", type.ToString(),
                "txt_SwipeCardNo", "C" + code, "txt_ChildrenNo", "1", "hid_Children", "Kim Child,05-Apr-2015", "txt_SpouseNo", "1", "hid_Spouse", "Sara Wife,02-Feb-1992");
            // The upload field is sent with an empty file name and no bytes.
            var photo = new Dictionary<string, (string, byte[])> { { Field(web, "fup_Photo"), ("", new byte[0]) } };
            // The save is sent as a submit button with the fields and the empty photo.
            web.PostBack(fields: fields, submitButton: Field(web, "ButSave"), files: photo);
            Assert.Equal("alert('The employee information was saved successfully')", Alert(web));
        }
        // group_concat is ordered by Name, so the expected string does not depend on the order the
        // family rows were inserted.
        Assert.Equal("Kim Child,Sara Wife", Db.Scalar("select group_concat(f.Name order by f.Name) from TA_Tbl_EmployeeFamily f join TA_Tbl_Employee e on e.Employee_Auto_Id=f.Employee_Auto_Id " +
            "where e.Employee_Code_Id=@C", ("@C", code)));
        // Exactly one row holding the employee's card number in the terminal's table shows the
        // card was written there once.
        Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from " + CardTable + " where CardNo=@C", ("@C", "C" + code))));
    }

    [Fact]
    public void TheDataTypeListsEditOpensTheModifyPageOfADataTypeWhoseEncryptedIdHoldsSlashes()
    {
        // The first free id whose encrypted form holds "//" (and so "/"), e.g. 9 or 25.
        int id = Enumerable.Range(1, 100000).First(i => Cryptographys.Cryptography.Encrypt(i.ToString(), "ENCRYPTION_KEY_PLACEHOLDER").Contains("//") &&
            Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_TerminalDatatype where TerminalDatatype_ID=@I", ("@I", i))) == 0);
        string name = NewName();
        // The data type is inserted under that chosen id as a delimiter type that is not deleted,
        // so the list shows it. Both of its paths sit under the temp folder with the unique name
        // appended.
        Db.Scalar("insert into TA_Tbl_TerminalDatatype(TerminalDatatype_ID, Raw_Data_Format, FileType, BrandId, File_SourcePath, File_BackupPath, File_BackupType, Delimiter_NoOfFields, " +
            "Delimiter_Delimiter, Delimiter_ReaderNo, Delimiter_CardNo, Delimiter_DateTimeBit, Delimiter_DateTime, DateTimeFormat, Delimiter_Type, IsDeleted) " +
            "values(@I, @N, 'Delimiter', 1, @P, @P, 'MF', 4, ',', 'Field1', 'Field2', 1, 'Field3', 'yyyy-MM-dd HH:mm', 'Field4', 0)", ("@I", id), ("@N", name), ("@P", Path.GetTempPath() + name));
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_TerminalDatatype.aspx");
            // Picks the Edit link button in the grid row that shows this data type's name.
            web.PostBack(eventTarget: Target(web, "EditLinkButton", name));
            // After the postback the client's final URL must be the modify page, and that page
            // must show the name as element text.
            Assert.Contains("TA_UI_Master_TerminalDatatypeModify.aspx", web.Url.AbsolutePath);
            Assert.Contains(">" + name + "<", web.Html);
        }
    }

    [Fact]
    public void TheDetailsOfOneLevelThenAnothersOpenInTurn()
    {
        // Each level has a level under it: the grid is bound with the rows of the level opened before, then with the new one's.
        string first = NewName(), second = NewName();
        // The levels form a chain: the first sits under the existing level 3, the second under the
        // first, and the third under the second. Each opened level therefore has one child link to
        // check.
        int firstId = Insert("insert into TA_Tbl_Level(Level_Name, Parent_Level_Id) values(@N, 3)", ("@N", first)),
            secondId = Insert("insert into TA_Tbl_Level(Level_Name, Parent_Level_Id) values(@N, @P)", ("@N", second), ("@P", firstId)),
            thirdId = Insert("insert into TA_Tbl_Level(Level_Name, Parent_Level_Id) values(@N, @P)", ("@N", NewName()), ("@P", secondId));
        using (var web = LoggedIn())
        {
            // Both levels are opened in one session, so the second page is built after the first
            // one's.
            web.Get("Organization Settings/Organization_LevelDetails.aspx?tid=" + firstId);
            Assert.Contains(first + " Details", web.Html);
            // The first level's page must link to its child, the second level, by id.
            Assert.Contains("href=\"Organization_LevelDetails.aspx?tid=" + secondId + "\"", web.Html);
            web.Get("Organization Settings/Organization_LevelDetails.aspx?tid=" + secondId);
            Assert.Contains(second + " Details", web.Html);
            // The second page must list its own child, the third level, rather than rows left from
            // the first level.
            Assert.Contains("href=\"Organization_LevelDetails.aspx?tid=" + thirdId + "\"", web.Html);
        }
    }

    [Fact]
    public void AShiftDeletedFromItsViewNoLongerShowsInTheShiftList()
    {
        // A fresh top-level company is created to own the shift.
        int company = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, @N, 1)", ("@N", NewName()));
        string name = NewName();
        // The shift is saved through ShiftEvenData with a unique name and a short name of "H8"
        // plus six hex digits. The id it returns opens the view page.
        int id = new ShiftEvenData().SaveShift(company, 0, name, "H8" + Guid.NewGuid().ToString("N").Substring(0, 6), "",
            new[] { "09:00", "17:00", "09:00", "13:00", "13:30", "17:00", "", "", "", "", "", "" }, "00:10", "00:10", "00:00", "00:00", 0, "07:30", "04:00", "03:30", "1", 0, 1, 0);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_ShiftDetails.aspx");
            // Checking that the shift is listed before the delete means the final DoesNotContain
            // proves the delete, not a shift that never showed.
            Assert.Contains(name, web.Html);
            web.Get("Masters/TA_UI_Master_ShiftView.aspx?ShiftId=" + id);
            // The view page's delete button is submitted.
            web.PostBack(submitButton: Field(web, "btn_Delete"));
            Assert.Contains("alert('Shift deleted successfully.'", web.Html);
            web.Get("Masters/TA_UI_Master_ShiftDetails.aspx");
            Assert.DoesNotContain(name, web.Html);
        }
    }
}
