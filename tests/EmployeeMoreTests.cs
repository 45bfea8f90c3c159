/*
 * Drives the employee pages of the running site through SiteClient (bulk import, spouse and
 * children answers, the authority answer, flexible timings and the employee history report), then
 * calls ImportData, FlexiEventData and EmployeeEventData directly to pin down their rules. The
 * database is the state all tests share: the constructor clears every G07t-tagged row, empties
 * TA_Tbl_ImportMaster, and inserts the g07admin login in group 1. Each test makes its own units,
 * codes and names with NewCode, so tests do not see each other's rows. Field and Fields read form
 * names out of the page last loaded, so a page must be fetched before its fields are built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;
using Xunit;

/// <summary>The employee import (an uploaded workbook through the OLE DB stand-in), the spouse and children answers, the authority answer,
/// flexible timings (eligibility page, its popup, the level answer) and the employee history report, through the running site; then their business rules.</summary>
public class EmployeeMoreTests : IDisposable
{
    // Every name and code these tests type starts with the tag; each test first clears what earlier runs left.
    const string Tag = "G07t";

    public EmployeeMoreTests()
    {
        // Clearing first removes rows that an earlier run left behind after failing before its own
        // Dispose; "insert ignore" makes MySQL skip the login insert instead of failing if the row
        // is still there.
        Dispose();
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g07admin', @P, 1, 1)", ("@P", Index.PasswordHash("admin")));
    }

    public void Dispose()
    {
        // Shift settings and family rows that point at tagged units and employees are deleted
        // before those units and employees. TA_Tbl_ImportMaster is emptied whole, with no tag
        // filter, so the kept-row counts asserted below start from an empty table.
        Db.Scalar("delete from TA_Tbl_ShiftSettings where CompanyId in (select Level_Id from TA_Tbl_OrgLevel where Level_Name like 'G07t%'); " +
            "delete from TA_Tbl_EmployeeFamily where Employee_Auto_Id in (select Employee_Auto_Id from TA_Tbl_Employee where Employee_Code_Id like 'G07t%'); " +
            "delete from TA_Tbl_Employee where Employee_Code_Id like 'G07t%'; delete from TA_Tbl_Title where TitleName like 'G07t%'; " +
            "delete from TA_Tbl_OrgLevel where Level_Name like 'G07t%'; delete from TA_Tbl_EmployeeType where TypeName like 'G07t%'; " +
            "delete from TA_Tbl_EmployeeCategory where CategoryName like 'G07t%'; delete from TA_Tbl_Grade where Grade_Name like 'G07t%'; " +
            "delete from TA_Tbl_ImportMaster; delete from TA_Tbl_Login where Login_Name='g07admin'");
    }

    /// <summary>
    /// The tag plus the first eight hex digits of a new GUID, e.g. "G07t3f9a1c2b". It is unique on
    /// each call and still matches the 'G07t%' patterns that Dispose deletes.
    /// </summary>
    static string NewCode() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// The insert and last_insert_id run as one command on one connection. This matters because
    /// last_insert_id is per connection and Db.Scalar opens a new connection on each call.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// A parent of 0 makes a top-level unit of type 1; any other parent gives type 2. The name is a
    /// fresh code, so UnitName is needed to refer to the unit by name.
    /// </summary>
    static int Unit(int parent = 0) => Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(@P, @N, @T)", ("@P", parent), ("@N", NewCode()), ("@T", parent == 0 ? 1 : 2));

    static string UnitName(int unit) => Convert.ToString(Db.Scalar("select Level_Name from TA_Tbl_OrgLevel where Level_Id=@U", ("@U", unit)));

    /// <summary>
    /// The code is both the employee's code and name. A unit or category of 0 is written as NULL,
    /// not as id 0.
    /// </summary>
    static int Employee(string code, int unit = 0, int category = 0) =>
        Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Category_Id) values(@C, @C, @U, @Cat)",
            ("@C", code), ("@U", unit == 0 ? (object)DBNull.Value : unit), ("@Cat", category == 0 ? (object)DBNull.Value : category));

    /// <summary>
    /// Convert.ToInt32 turns the null of a missing code into 0, so an absent employee gives 0
    /// rather than an exception.
    /// </summary>
    static int IdOf(string code) => Convert.ToInt32(Db.Scalar("select Employee_Auto_Id from TA_Tbl_Employee where Employee_Code_Id=@C", ("@C", code)));

    /// <summary>
    /// Logs in as the constructor's g07admin, which is in group 1.
    /// </summary>
    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g07admin", "admin");
        return web;
    }

    /// <summary>The form name of the page's control with this id.</summary>
    static string Field(SiteClient web, string id) => Regex.Match(web.Html, "name=\"((?:[^\"]*\\$)?" + Regex.Escape(id) + ")\"").Groups[1].Value;

    /// <summary>
    /// The arguments alternate id and value, e.g. ("rblType", "0") gives one entry keyed by
    /// rblType's full form name. An id the page lacks maps to the key "", and a repeated id keeps
    /// its last value.
    /// </summary>
    static Dictionary<string, string> Fields(SiteClient web, params string[] idValue)
    {
        var fields = new Dictionary<string, string>();
        for (int i = 0; i < idValue.Length; i += 2) fields[Field(web, idValue[i])] = idValue[i + 1];
        return fields;
    }

    /// <summary>The grid row (tr) that shows the text.</summary>
    static string Row(string html, string text) =>
        Regex.Matches(html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().Select(m => m.Value).FirstOrDefault(r => r.Contains(text)) ?? "";

    /// <summary>A workbook (xlsx: true, else xls) with one sheet of rows, the first row the header.</summary>
    static byte[] Workbook(bool xlsx, params string[][] rows)
    {
        // XSSF writes the OOXML .xlsx format and HSSF the older binary .xls format, so the bytes
        // really match the file name given on upload.
        IWorkbook book = xlsx ? (IWorkbook)new NPOI.XSSF.UserModel.XSSFWorkbook() : new NPOI.HSSF.UserModel.HSSFWorkbook();
        ISheet sheet = book.CreateSheet("Employees");
        // Each row is created when its first cell is written and reused for the others; rows may
        // differ in length.
        for (int r = 0; r < rows.Length; r++)
            for (int c = 0; c < rows[r].Length; c++) (sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(c).SetCellValue(rows[r][c]);
        using (var memory = new MemoryStream())
        {
            // The whole workbook is serialised into memory, so the returned bytes are the complete
            // file the upload posts.
            book.Write(memory);
            return memory.ToArray();
        }
    }

    /// <summary>
    /// The simple template's columns in the order the upload rows below fill them: name, card, ID,
    /// email, joining date, designation, company and branch.
    /// </summary>
    static readonly string[] SimpleHeader = { "*Emp_FirstName", "*Card_Number", "*Employee_ID(LoginID)", "Email_Id", "*DateOfJoining", "*Designation", "*Company", "Branch" };

    /// <summary>
    /// Forty columns once split on ';'. The indices used below are 5 DateOfBirth, 8 Email_Id, 13
    /// Gender, 22 Employee_Code, 27 OT_Eligible, 32 Designation, 33 Employee_Type, 36 Card_Number
    /// and 37 Company, followed by Branch and Department.
    /// </summary>
    static readonly string[] AdvancedHeader = ("*Emp_FirstName;Emp_MiddleName;Emp_LastName;Father_Name;Mother_Name;*DateOfBirth;DateOfBirth_Record;Blood_Group;Email_Id;" +
        "*Contact_Address;Permanent_Address;Phone_Number;Mobile_Number;*Gender(Male | Female);Marital_Status(Single | Married);Nationality;Religion(Religion Name);" +
        "Personal_EmailID;Passport_No;Passport_ExpiryDate;Visa_No;Visa_ExpiryDate;*Employee_Code;*DateOfJoining;Qualification_joiningtime;Qualification_Employement;" +
        "CompOff_Eligible(0 | 1);OT_Eligible(0 | 1);Report_Exclude(0 | 1);Employee_Status(0 | 1);IsDeleted(0 | 1);Hostel;*Designation;*Employee_Type;*Employee_Category;" +
        "BasicSalary;Card_Number;*Company;Branch;Department").Split(';');

    /// <summary>An advanced template row: first name, date of birth, gender, code, company (the rest filled as a right row).</summary>
    static string[] AdvancedRow(string name, string birth, string gender, string code, string company) =>
        new[] { name, "", "Adv", "", "", birth, "", "", "", "Main Street", "", "", "", gender, "Single", "", "", "", "", "", "", "", code, "05-Mar-2026", "", "", "0", "1", "0",
            "1", "0", "0", Tag + " Developer", Tag + " Permanent", Tag + " Programmer", "1200", "", company, "", "" };

    /// <summary>Uploads a file on the import page with the import type chosen (0 simple, 1 advanced).</summary>
    static void Upload(SiteClient web, string type, string fileName, byte[] data)
    {
        // The page is loaded fresh each time, so the form names and posted state come from an
        // empty import form.
        web.Get("System%20Settings/ImportEmployee.aspx");
        // The file part is keyed by the form name of fp_ImportFilePath, read from the page just
        // loaded.
        var file = new Dictionary<string, (string, byte[])> { { Field(web, "fp_ImportFilePath"), (fileName, data) } };
        // The import type and the file go in one postback, with btn_Upload as the event target.
        web.PostBack(fields: Fields(web, "rblType", type), eventTarget: "ctl00$BodyContentPH$btn_Upload", files: file);
    }

    [Fact]
    public void AnImportedWorkbookAddsItsEmployeesToTheList()
    {
        // The rows name the company by its Level_Name, so the import must find the existing unit
        // by name.
        int company = Unit();
        string one = NewCode(), two = NewCode(), branch = NewCode();
        // The second row names a branch that has no unit yet; the list is then expected to show
        // that branch.
        byte[] book = Workbook(false, SimpleHeader, new[] { one + " Ann", "C" + one, one, "", "05-Mar-2026", Tag + " Clerk", UnitName(company), "" },
            new[] { two + " Bob", "C" + two, two, "", "06-Mar-2026", Tag + " Clerk", UnitName(company), branch });
        using (var web = LoggedIn())
        {
            // The .xls name and format are used because an .xlsx upload is refused, as the next
            // test shows.
            Upload(web, "0", "employees.xls", book);
            Assert.Contains("alert('The file was uploaded and the data were imported successfully')", web.Html);
            web.Get("Masters/TA_UI_Master_Employee.aspx");
            // Wrapping the code in ">" and "<" checks it as a whole cell's text, not as part of a
            // longer one.
            Assert.Contains(">" + one + "<", Row(web.Html, one + " Ann"));
            Assert.Contains(">" + Tag + " Clerk<", Row(web.Html, two + " Bob"));
            Assert.Contains(">" + branch + "<", Row(web.Html, two + " Bob"));
        }
    }

    [Fact]
    public void TheImportRefusesATakenCodeAndAFileThatIsNoXlsOrCsvWithTheirMessages()
    {
        string code = NewCode();
        // The employee created here holds the code that the uploaded row repeats.
        Employee(code);
        byte[] book = Workbook(false, SimpleHeader, new[] { code + " Again", "C" + code, code, "", "05-Mar-2026", Tag + " Clerk", NewCode(), "" });
        using (var web = LoggedIn())
        {
            Upload(web, "0", "employees.xls", book);
            Assert.Contains("alert('Employee code Id " + code + " is duplicated')", web.Html);
            // A well-formed .xlsx workbook holding only the header still gets the refusal that
            // names .xls and .csv.
            Upload(web, "0", "employees.xlsx", Workbook(true, SimpleHeader));
            Assert.Contains("alert('The uploaded file is not an Excel (.xls) or CSV (.csv) file')", web.Html);
        }
        // The count is still one, so the refused row added no second employee with the same code.
        Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_Employee where Employee_Code_Id=@C", ("@C", code))));
    }

    [Fact]
    public void TheAdvancedImportListsAWrongRowWhichMendedInTheGridIsAdded()
    {
        // The company name is a fresh code that has no unit. After the import, Dan's row in the
        // list shows it.
        string good = NewCode(), wrong = NewCode(), company = NewCode();
        // Dan's row carries a date of birth in a wrong format and the gender "X"; the first row is
        // fully valid.
        byte[] book = Workbook(false, AdvancedHeader, AdvancedRow(good + " Cara", "02-Jun-1990", "Female", good, company), AdvancedRow(wrong + " Dan", "31/31/1990", "X", wrong, company));
        using (var web = LoggedIn())
        {
            Upload(web, "1", "advanced.xls", book);
            Assert.Contains("alert('The file was uploaded and the data were imported successfully')", web.Html);
            string row = Row(web.Html, wrong + " Dan");
            // Both faults are kept on one row, joined by '~', with the date of birth first and
            // then the gender.
            Assert.Contains("Please check the Date Of Birth Format (dd-MMM-yyyy)~Gender should be either Male or Female", row);
            // Row returns "" when no tr holds the text, so the valid row is not in the grid of
            // wrong rows.
            Assert.Equal("", Row(web.Html, good + " Cara"));
            // The prefix is everything up to and including the last '$' in the txt_Gender name, so
            // the grid's other boxes on that row share it.
            string grid = Regex.Match(row, "name=\"([^\"]*\\$)txt_Gender\"").Groups[1].Value;
            web.PostBack(fields: new Dictionary<string, string> { { grid + "txt_DateOfBirth", "02-Jun-1991" }, { grid + "txt_Gender", "Male" } },
                eventTarget: "ctl00$BodyContentPH$btn_UploadGrid");
            // Once the mended row goes through btn_UploadGrid, the grid of wrong rows is empty.
            Assert.Contains("No records found.", web.Html);
            web.Get("Masters/TA_UI_Master_Employee.aspx");
            Assert.Contains(">" + good + "<", Row(web.Html, good + " Cara"));
            Assert.Contains(">" + company + "<", Row(web.Html, wrong + " Dan"));
        }
        // DateofBirth comes back in yyyy-MM-dd form, so the mended 02-Jun-1991 reads as
        // 1991-06-02.
        Assert.Equal("Male 1991-06-02", Convert.ToString(Db.Scalar("select concat(Gender, ' ', DateofBirth) from TA_Tbl_Employee where Employee_Code_Id=@C", ("@C", wrong))));
    }

    [Fact]
    public void TheTemplateIsTheSimpleTemplatesColumnsWithTheLevelsAndASampleRow()
    {
        using (var web = LoggedIn())
        {
            web.Get("System%20Settings/ImportEmployee.aspx");
            // PostBack returns the response body, here the template as text, not a page.
            string csv = web.PostBack(eventTarget: "ctl00$BodyContentPH$btnTemplate");
            string[] lines = csv.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // Only the start is fixed: the header's cells are padded with spaces, and the level
            // columns after the last "*" depend on the site's level names.
            Assert.StartsWith(" *Emp_FirstName , *Card_Number , *Employee_ID(LoginID) , Email_Id , *DateOfJoining , *Designation , *", lines[0]);
            Assert.StartsWith("John,956,956,,01-Jan-2015,Developer,", lines[1]);
        }
    }

    /// <summary>Types an employee into the add page: the company in the level list, the designation (as its list's script keeps it, with the authorities
    /// chosen), a category, a type, the code as name, ID and card, and the other fields given.</summary>
    static void Add(SiteClient web, int company, int title, string code, int authority = 0, params string[] idValue)
    {
        // Each call makes its own category and type, so no added employee shares them with another
        // test.
        int category = Insert("insert into TA_Tbl_EmployeeCategory(CategoryName) values(@N)", ("@N", NewCode())),
            type = Insert("insert into TA_Tbl_EmployeeType(TypeName) values(@N)", ("@N", NewCode()));
        web.Get("Masters/TA_UI_Master_EmployeeAdd.aspx");
        // Choosing the company is a postback with the level control itself as the event target, as
        // the control would fire it on change.
        string level = Field(web, "ucOrganizationLevel$1");
        web.PostBack(fields: new Dictionary<string, string> { { level, company.ToString() } }, eventTarget: level);
        // With emp=1 the answer lists the reporting persons for the title as XML. It is fetched
        // even when no authority is checked.
        string answer = web.Fetch("Masters/AuthorityRemote.aspx?ID=" + title + "&emp=1");
        // The save's fields name no authority, so any authority chosen reaches the save only
        // through these requests.
        if (authority != 0)
        {
            Assert.Contains("<Employee_Id>" + authority + "</Employee_Id>", answer);
            Assert.Equal("", web.Fetch("Masters/AuthorityRemote.aspx?ID=" + authority + "&emp=2"));
            web.Fetch("Masters/AuthorityRemote.aspx?ID=" + authority + "&emp=3");
        }
        // The code fills first name and employee ID, and "C" plus the code fills the card. Extra
        // pairs come after the defaults, so a repeated id overrides a default in Fields.
        var fields = Fields(web, new[] { "txt_EmpFirstName", code, "txt_EmpID", code, "txt_doj", "01-Jan-2026", "ddlEmpCatagory", category.ToString(), "ddlEmpType", type.ToString(),
            "txt_SwipeCardNo", "C" + code }.Concat(idValue).ToArray());
        // An empty file part for the photo: no file name and no bytes.
        var photo = new Dictionary<string, (string, byte[])> { { Field(web, "fup_Photo"), ("", new byte[0]) } };
        // ButSave is sent as the clicked submit button, not as an event target.
        web.PostBack(fields: fields, submitButton: Field(web, "ButSave"), files: photo);
        // Only the first alert( or ShowOffical( call on the page is compared, so any other first
        // message fails the test with its own text.
        Assert.Equal("alert('The employee information was saved successfully')", Regex.Match(web.Html, "(alert|ShowOffical)\\('[^']*'\\)").Value);
    }

    [Fact]
    public void TheSpouseRowsOfTheAddPageAreSavedAndTheModifyAnswerShowsThem()
    {
        int company = Unit();
        int title = Insert("insert into TA_Tbl_Title(TitleName, CompanyId) values(@N, @C)", ("@N", NewCode()), ("@C", company));
        string code = NewCode();
        using (var web = LoggedIn())
        {
            // The spouse rows answer with No=2 holds a box named txt_SpName2.
            Assert.Contains("ID='txt_SpName2'", web.Fetch("Masters/Employee/Spouse.aspx?No=2"));
            // One spouse: txt_SpouseNo says how many, and hid_Spouse holds name and date joined by
            // a comma.
            Add(web, company, title, code, 0, "txt_SpouseNo", "1", "hid_Spouse", "Sara Wife,02-Feb-1992");
            string answer = web.Fetch("Masters/Emp_SpouseModify.aspx?EmpID=" + IdOf(code) + "&No=2");
            // Rows are numbered from 0, and the saved spouse fills row 0.
            Assert.Contains("value='Sara Wife' type='Text' class='form-control' ID='txt_SpName0'", answer);
            Assert.Contains("value='02-Feb-1992'", answer);
            Assert.Contains("ID='txt_SpName1'", answer);
            // Without No the answer is just "Fail".
            Assert.Equal("Fail", web.Fetch("Masters/Emp_SpouseModify.aspx?EmpID=" + IdOf(code)));
        }
    }

    [Fact]
    public void TheChildrenAnswersShowAnEmployeesChildrenToViewAndToChange()
    {
        string code = NewCode();
        int id = Employee(code);
        // One child ('C') and one spouse ('S') row; the view must show only the child.
        Db.Scalar("insert into TA_Tbl_EmployeeFamily(Employee_Auto_Id, Relation, Name, DOB) values(@E, 'C', 'Kim Child', '2015-04-05'), (@E, 'S', 'Not A Child', null)", ("@E", id));
        using (var web = LoggedIn())
        {
            string view = web.Fetch("Masters/Emp_ChildrenView.aspx?EmpID=" + id);
            Assert.Contains("Child 1 Name</div> <div class='col-md-3'> <label class='form-control'>Kim Child</label>", view);
            // The stored 2015-04-05 is shown as dd-MMM-yyyy.
            Assert.Contains("05-Apr-2015", view);
            Assert.DoesNotContain("Not A Child", view);
            string modify = web.Fetch("Masters/Emp_ChildrenModify.aspx?EmpID=" + id + "&No=2");
            Assert.Contains("value='Kim Child' type='Text' class='form-control' ID='txt_ChName0'", modify);
            Assert.Contains("ID='txt_ChName1'", modify);
            // Without EmpID the view answers "Fail".
            Assert.Equal("Fail", web.Fetch("Masters/Emp_ChildrenView.aspx"));
        }
    }

    [Fact]
    public void TheAuthorityAnswerListsTheReportingPersonsAndKeepsTheOnesChosenForTheSave()
    {
        int company = Unit();
        int title = Insert("insert into TA_Tbl_Title(TitleName, CompanyId) values(@N, @C)", ("@N", NewCode()), ("@C", company));
        string boss = NewCode(), code = NewCode();
        int bossId = Employee(boss);
        using (var web = LoggedIn())
        {
            // The boss passed to Add is checked in the title's answer and then chosen through the
            // emp=2 and emp=3 requests.
            Add(web, company, title, code, bossId);
        }
        // The saved employee carries the title, and the boss both as Reporting_To and as
        // Leave_Sanc_Authority.
        Assert.Equal(title + " " + bossId + " " + bossId, Convert.ToString(Db.Scalar("select concat(Title_Id, ' ', Reporting_To, ' ', Leave_Sanc_Authority) " +
            "from TA_Tbl_Employee where Employee_Code_Id=@C", ("@C", code))));
    }

    [Fact]
    public void TheFlexibleTimingsAnswerSaysWhetherFlexibleCategoriesOrTypesExist()
    {
        int company = Unit();
        // The flexible category is tied to no company, yet the company's answer below is "True".
        Insert("insert into TA_Tbl_EmployeeCategory(CategoryName, IsFlexible) values(@N, 1)", ("@N", NewCode()));
        using (var web = LoggedIn())
        {
            Assert.Equal("True", web.Fetch("Masters/EmployeeFlexibleTimings.aspx?ID=" + company));
            // An ID of "Select" is answered with "Select" itself.
            Assert.Equal("Select", web.Fetch("Masters/EmployeeFlexibleTimings.aspx?ID=Select"));
        }
    }

    [Fact]
    public void TheFlexiPopupOfTheCompanyChosenSetsTheEmployeesTicked()
    {
        int company = Unit();
        string one = NewCode(), two = NewCode();
        Employee(one, company);
        // The second employee sits in a branch under the company; the popup still lists it, so
        // units below the chosen one are included.
        Employee(two, Unit(company));
        using (var web = LoggedIn())
        {
            web.Get("Organization%20Settings/Organization_EmployeeFlexiEligible.aspx");
            // Viewing before a company is chosen gives the company alert.
            web.PostBack(eventTarget: "ctl00$BodyContentPH$btn_View");
            Assert.Contains("alert('Please select a company')", web.Html);
            string level = Field(web, "ucOrganizationLevel$1");
            web.PostBack(fields: new Dictionary<string, string> { { level, company.ToString() } }, eventTarget: level);
            // Uses "rdby2n" as the Flexible radio value; with no shift settings row for the
            // company the page refuses.
            web.PostBack(fields: new Dictionary<string, string> { { "ctl00$BodyContentPH$Flexible", "rdby2n" } }, eventTarget: "ctl00$BodyContentPH$btn_View");
            Assert.Contains("alert('Flexible hours are not set for the company')", web.Html);
            // A shift settings row with IsFlexible 1 for the company makes the same view pass and
            // emit the popup URL.
            Db.Scalar("insert into TA_Tbl_ShiftSettings(CompanyId, IsFlexible, FlexibleFlag) values(@C, 1, 2)", ("@C", company));
            web.PostBack(eventTarget: "ctl00$BodyContentPH$btn_View");
            Assert.Contains("Organization_EmployeeFlexiPopup.aspx?isFlexible=1&", web.Html);
            // The employee ID filter is the tag alone, which both codes start with, and the radio
            // is set to rdbAll.
            var filters = Fields(web, "txtEmployeeId", Tag);
            filters["ctl00$BodyContentPH$Flexible"] = "rdbAll";
            web.PostBack(fields: filters, eventTarget: "ctl00$BodyContentPH$btn_View");
            // The popup's URL is taken from the script that sets the iframe's src. It is relative
            // to the Organization Settings folder.
            string popup = Regex.Match(web.Html, "iframePopup'\\)\\.src = '([^']*)'").Groups[1].Value;
            Assert.Contains("parentLevelId=" + company, popup);
            web.Get("Organization%20Settings/" + popup);
            Assert.Contains(">No<", Row(web.Html, one));
            Assert.Contains(">No<", Row(web.Html, two));
            // The tick box is the input whose name ends in deletethis on the first employee's row;
            // only that box is posted as "on".
            string tick = Regex.Match(Row(web.Html, one), "name=\"([^\"]*deletethis)\"").Groups[1].Value;
            web.PostBack(fields: new Dictionary<string, string> { { tick, "on" } }, submitButton: "btnFlexi");
            Assert.Contains("alert('The flexible timings were updated successfully')", web.Html);
            web.Get("Organization%20Settings/" + popup);
            // Only the ticked employee turns to Yes after the update; the other stays No.
            Assert.Contains(">Yes<", Row(web.Html, one));
            Assert.Contains(">No<", Row(web.Html, two));
        }
    }

    [Fact]
    public void TheFlexiPopupOpenedWithoutASessionSaysTheSessionExpired()
    {
        // A new client has never logged in, so the popup has no session.
        using (var web = new SiteClient())
        {
            web.Get("Organization%20Settings/Organization_EmployeeFlexiPopup.aspx?isFlexible=1");
            Assert.Contains("The session has expired, please log in again", web.Html);
        }
    }

    [Fact]
    public void TheHistoryReportOpensTheViewerWithTheFiltersAndRefusesAFromDateAfterToday()
    {
        int company = Unit();
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_EmployeeHistory.aspx");
            string level = Field(web, "ucOrganizationLevel$1");
            web.PostBack(fields: new Dictionary<string, string> { { level, company.ToString() } }, eventTarget: level);
            // Both dates are in the past (ten and five days ago), so the from-date check passes.
            DateTime from = DateTime.Today.AddDays(-10), to = DateTime.Today.AddDays(-5);
            web.PostBack(fields: Fields(web, "txtEmployeeId", "G07t X1", "txtFromDate", from.ToString("dd-MMM-yyyy"), "txtToDate", to.ToString("dd-MMM-yyyy")),
                eventTarget: "ctl00$BodyContentPH$btn_View");
            // Dates are typed as dd-MMM-yyyy but reach the viewer URL as yyyy-MM-dd.
            Assert.Contains("window.open('TA_UI_Report_ReportViewer.aspx?ReportName=EmployeeHistory&dtFrom=" + from.ToString("yyyy-MM-dd") + "&dtTo=" + to.ToString("yyyy-MM-dd"), web.Html);
            // The space in the employee ID filter is URL-encoded as '+'.
            Assert.Contains("&empid=G07t+X1&", web.Html);
            Assert.Contains("&Level=" + company + "&", web.Html);
            // Reloading the page drops the earlier filters and level, so only the from date is
            // posted next.
            web.Get("Reports/TA_UI_Report_EmployeeHistory.aspx");
            // A from date three days ahead is refused, and no viewer window is opened.
            web.PostBack(fields: Fields(web, "txtFromDate", DateTime.Today.AddDays(3).ToString("dd-MMM-yyyy")), eventTarget: "ctl00$BodyContentPH$btn_View");
            Assert.Contains("alert('Please select a valid from date: it may not be after today')", web.Html);
            Assert.DoesNotContain("window.open", web.Html);
        }
    }

    [Fact]
    public void TheHistoryReportOpenedByAnEmailScheduleHandsItsFiltersBack()
    {
        using (var web = LoggedIn())
        {
            // Source=Email switches the page to handing its filters back instead of opening the
            // viewer.
            web.Get("Reports/TA_UI_Report_EmployeeHistory.aspx?Source=Email");
            web.PostBack(fields: Fields(web, "txtEmployeeId", "G07tE9", "ddlGender", "Female"), eventTarget: "ctl00$BodyContentPH$btnSave");
            // The filters come back as "@name=value," pairs, and the window closes itself.
            Assert.Contains("@empId=G07tE9,", web.Html);
            Assert.Contains("@Gender=Female,", web.Html);
            Assert.Contains("self.close();", web.Html);
        }
    }

    [Fact]
    public void TheHistoryReportLoadsTheFiltersItHandedBackIntoTheSameBoxes()
    {
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_EmployeeHistory.aspx?Source=Email");
            web.PostBack(fields: Fields(web, "txtEmployeeId", "G07tE9", "txtEmployeeName", "Ann Lee", "txtSwipeCard", "C77", "ddlGender", "Female"), eventTarget: "ctl00$BodyContentPH$btnSave");
            // The handed-back filter string is read from the script that writes it into
            // hdnFilters.
            string saved = Regex.Match(web.Html, "hdnFilters'\\)\\.value='([^']*)'").Groups[1].Value;
            web.Get("Reports/TA_UI_Report_EmployeeHistory.aspx?Source=Email&ScheduleId=1");
            // Posting that string into hdnReportFilters, with IDTest1 as the event target, loads
            // it into the boxes of a page opened for schedule 1.
            web.PostBack(fields: Fields(web, "hdnReportFilters", saved), eventTarget: "ctl00$BodyContentPH$IDTest1");
            // FormValues reads the current values of the returned page's controls, keyed by form
            // name.
            var values = SiteClient.FormValues(web.Html);
            Assert.Equal("G07tE9|Ann Lee|C77|Female", string.Join("|", new[] { "txtEmployeeId", "txtEmployeeName", "txtSwipeCard", "ddlGender" }.Select(id => values[Field(web, id)])));
        }
    }

    // The business rules.

    [Fact]
    public void TheOleDbStandInReadsTheFirstSheetOfAnXlsxAsText()
    {
        // A uniquely named temp file, deleted in finally even if an assertion fails.
        string path = Path.Combine(Path.GetTempPath(), NewCode() + ".xlsx");
        // "0042" is written as a text cell, so its leading zeros must survive the read.
        File.WriteAllBytes(path, Workbook(true, new[] { "*Emp_FirstName", "*Card_Number" }, new[] { "Eve", "0042" }));
        try
        {
            DataTable sheet = new ImportData().ReadExcelSheet(new FileInfo(path)).Tables[0];
            // The first row becomes the column names, with the asterisks kept.
            Assert.Equal(new[] { "*Emp_FirstName", "*Card_Number" }, sheet.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal("Eve|0042", string.Join("|", sheet.Rows[0].ItemArray));
        }
        finally { File.Delete(path); }
    }

    /// <summary>An import's data as the page hands it on (a table TheData's XML): the columns named as the page names them, the units Level1, Level2, ...</summary>
    static string Xml(int fixedColumns, string[] header, params string[][] rows)
    {
        // The table is named TheData, as the import reads it.
        var t = new DataTable("TheData");
        // Fixed columns lose a leading '*' and anything from '(' on: "*Gender(Male | Female)"
        // becomes "Gender". With 37 fixed columns, Company, Branch and Department become Level1,
        // Level2 and Level3.
        for (int i = 0; i < header.Length; i++) t.Columns.Add(i < fixedColumns ? header[i].TrimStart('*').Split('(')[0] : "Level" + (i - fixedColumns + 1));
        // A row with more values than the table has columns makes DataTable throw an
        // ArgumentException.
        foreach (string[] r in rows) t.Rows.Add(r.ToArray<object>());
        var w = new StringWriter();
        // WriteXml writes the rows only, with no schema.
        t.WriteXml(w);
        return w.ToString();
    }

    [Fact]
    public void TheAdvancedImportKeepsEachWrongRowWithAllItsFaultsAndAddsTheOthers()
    {
        // Three rows: a valid one, one that repeats its code, and one with many faults.
        string company = NewCode(), ok = NewCode(), twice = NewCode(), bad = NewCode();
        string[] wrong = AdvancedRow("", "", "", bad, "");
        // Index 8 is Email_Id and index 27 is OT_Eligible, so the wrong row also gets a bad email
        // and an OT flag of 2.
        wrong[8] = "no-mail";
        wrong[27] = "2";
        string xml = Xml(37, AdvancedHeader, AdvancedRow("Ok", "02-Jun-1990", "Male", ok, company), AdvancedRow("Twice", "02-Jun-1990", "Male", ok, company), wrong);
        new ImportData().InsertGridMasterData(xml, "Standard", 0);
        DataTable kept = new ImportData().SelectImportErrorData().Tables[0];
        // Only the repeat and the faulty row are kept; the valid row is added.
        Assert.Equal(2, kept.Rows.Count);
        Assert.Equal("Duplicated Employee_Code", kept.Rows[0]["Error_Message"]);
        // Every fault of the row is kept, joined by '~' in a fixed order, with the message texts
        // as the import writes them.
        Assert.Equal("Please fill Employee First Name~Please fill Date Of Birth~Please Enter the valid Email ID~Please fill Gender~Please fill Oraganization Level~" +
            "OT_Eligible should be either 0 or 1", kept.Rows[1]["Error_Message"]);
        // The valid row's company unit and designation title are created, and the title belongs to
        // that company (CompanyId is the unit's Level_Id).
        Assert.Equal(company + " " + Tag + " Developer", Convert.ToString(Db.Scalar("select concat(o.Level_Name, ' ', t.TitleName) from TA_Tbl_Employee e " +
            "join TA_Tbl_OrgLevel o on o.Level_Id=e.Level_Id join TA_Tbl_Title t on t.TitleId=e.Title_Id and t.CompanyId=o.Level_Id where e.Employee_Code_Id=@C", ("@C", ok))));
    }

    [Fact]
    public void AnEnterpriseRowNeedsAGradeThatKeepsItsLevel()
    {
        string grade = NewCode();
        Insert("insert into TA_Tbl_Grade(Grade_Name, Grade_Level) values(@N, 3)", ("@N", grade));
        // Grade and GradeNo go in at index 33, before Employee_Type. That gives 42 columns, so 39
        // fixed columns keep Company as Level1.
        string[] header = AdvancedHeader.Take(33).Concat(new[] { "*Grade(Grade Name)", "*GradeNo(Grade Level)" }).Concat(AdvancedHeader.Skip(33)).ToArray();
        // Each graded row gets its own new company; the grade name and level are inserted at the
        // same index 33.
        string[] Graded(string code, string name, string level) { var r = AdvancedRow("E", "02-Jun-1990", "Male", code, NewCode()).ToList(); r.InsertRange(33, new[] { name, level }); return r.ToArray(); }
        string one = NewCode(), two = NewCode(), three = NewCode();
        // A grade level that matches (3), one that does not (4), and a row with both blank.
        string xml = Xml(39, header, Graded(one, grade, "3"), Graded(two, grade, "4"), Graded(three, "", ""));
        new ImportData().InsertGridMasterData(xml, "Enterprise", 1);
        // Only the second and third rows are kept, in sheet order. The blank row gets both fill
        // messages.
        Assert.Equal(new[] { "Grade " + grade + " has different Grade Level", "Please fill Grade~Please fill GradeNo" },
            new ImportData().SelectImportErrorData().Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["Error_Message"])));
        // The matching row is added with the grade's level 3.
        Assert.Equal(3, Convert.ToInt32(Db.Scalar("select Grade_Level from TA_Tbl_Employee where Employee_Code_Id=@C", ("@C", one))));
    }

    [Fact]
    public void AMendedKeptRowIsAddedTheNextTime()
    {
        string code = NewCode();
        // Gender is left blank, so the row is kept with one message.
        new ImportData().InsertGridMasterData(Xml(37, AdvancedHeader, AdvancedRow("Late", "02-Jun-1990", "", code, NewCode())), "Standard", 0);
        DataRow row = new ImportData().SelectImportErrorData().Tables[0].Rows[0];
        Assert.Equal("Please fill Gender", row["Error_Message"]);
        // Id, Card_Number and Error_Message are dropped. The rest are taken in table order, which
        // the test relies on to put Gender at index 13 as in AdvancedHeader.
        string[] values = row.Table.Columns.Cast<DataColumn>().Where(c => c.ColumnName != "Id" && c.ColumnName != "Card_Number" && c.ColumnName != "Error_Message")
            .Select(c => Convert.ToString(row[c])).ToArray();
        values[13] = "Female";
        // The edit is keyed by the kept row's Id.
        new ImportData().EditImportErrorData(Convert.ToString(row["Id"]), values);
        var again = new ImportData().SelectImportErrorData();
        // The kept rows are renamed TheData so their XML has the shape the import reads.
        again.Tables[0].TableName = "TheData";
        var w = new StringWriter();
        again.WriteXml(w);
        new ImportData().InsertGridMasterData(w.ToString(), "Standard", 0);
        // The mended row is added and no longer kept.
        Assert.Empty(new ImportData().SelectImportErrorData().Tables[0].Rows);
        Assert.Equal("Female", Db.Scalar("select Gender from TA_Tbl_Employee where Employee_Code_Id=@C", ("@C", code)));
    }

    /// <summary>
    /// Nine columns, one more than the simple template, ending in Department; the table is named
    /// TheData.
    /// </summary>
    static DataSet Simple(params string[][] rows)
    {
        var t = new DataTable("TheData");
        foreach (string h in new[] { "Emp_FirstName", "Card_Number", "Employee_ID", "Email_Id", "DateOfJoining", "Designation", "Company", "Branch", "Department" }) t.Columns.Add(h);
        foreach (string[] r in rows) t.Rows.Add(r.ToArray<object>());
        var ds = new DataSet();
        ds.Tables.Add(t);
        return ds;
    }

    [Fact]
    public void TheSimpleImportRefusesTheWholeSheetForOneWrongRow()
    {
        string taken = NewCode(), fresh = NewCode(), company = NewCode();
        Employee(taken);
        var data = new ImportData();
        // The code is name and employee ID, and "C" plus the code is the card; email, branch and
        // department are blank.
        string[] Good(string code) => new[] { code, "C" + code, code, "", "05-Mar-2026", Tag + " Clerk", company, "", "" };
        var badDate = Good(NewCode());
        // Month 13 and day 45 cannot be read as a joining date.
        badDate[4] = "2026-13-45";
        // The valid first row does not stop the bad date from failing the whole call.
        Assert.Contains("Date Of Joining", Assert.Throws<FormatException>(() => data.InsertMasterDataEnterPrise(Simple(Good(fresh), badDate), false, 0)).Message);
        Assert.Equal("Employee code Id " + taken + " is duplicated",
            Assert.Throws<InvalidOperationException>(() => data.InsertMasterDataEnterPrise(Simple(Good(fresh), Good(taken)), false, 0)).Message);
        // Neither failing call added the valid fresh row, so the whole sheet is refused.
        Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_Employee where Employee_Code_Id=@C", ("@C", fresh))));
        data.InsertMasterDataEnterPrise(Simple(Good(fresh)), false, 0);
        // Once fresh is added, a new code that reuses fresh's card is refused by card number.
        Assert.Equal("Card Number C" + fresh + " is duplicated", Assert.Throws<InvalidOperationException>(() =>
        {
            var again = Good(NewCode());
            again[1] = "C" + fresh;
            data.InsertMasterDataEnterPrise(Simple(again), false, 0);
        }).Message);
    }

    [Fact]
    public void TheSimpleImportFindsOrMakesTheUnitsFromTheTopLevelDown()
    {
        // A company and a branch under it already exist; the rows name them by name.
        int company = Unit(), branch = Unit(company);
        string one = NewCode(), two = NewCode(), department = NewCode();
        new ImportData().InsertMasterDataEnterPrise(Simple(new[] { one, "", one, "", "05-Mar-2026", Tag + " Clerk", UnitName(company), UnitName(branch), "" },
            new[] { two, "", two, "", "06-Mar-2026", Tag + " Clerk", UnitName(company), UnitName(branch), department }), false, 0);
        // With the branch named and no department, the employee lands on the branch itself.
        Assert.Equal(branch, Convert.ToInt32(Db.Scalar("select Level_Id from TA_Tbl_Employee where Employee_Code_Id=@C", ("@C", one))));
        // The new department name becomes a unit under the branch with Level_Type 3, and the
        // second employee sits in it.
        Assert.Equal(branch + " 3", Convert.ToString(Db.Scalar("select concat(o.Parent_Id, ' ', o.Level_Type) from TA_Tbl_Employee e join TA_Tbl_OrgLevel o on o.Level_Id=e.Level_Id " +
            "where e.Employee_Code_Id=@C and o.Level_Name=@D", ("@C", two), ("@D", department))));
        // Both rows share one designation, so only one title is made for the company.
        Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_Title where TitleName=@N and CompanyId=@C", ("@N", Tag + " Clerk"), ("@C", company))));
    }

    [Fact]
    public void TheFlexiListFiltersByUnitsStatusAndEligibility()
    {
        // The second company holds an employee that the filter on the first company must leave
        // out.
        int company = Unit(), other = Unit();
        int flexibleCategory = Insert("insert into TA_Tbl_EmployeeCategory(CategoryName, IsFlexible) values(@N, 1)", ("@N", NewCode()));
        string eligible = NewCode(), plain = NewCode(), elsewhere = NewCode();
        int eligibleId = Employee(eligible, company, flexibleCategory), plainId = Employee(plain, company);
        Employee(elsewhere, other);
        var flexi = new FlexiEventData();
        // Sorted, comma-joined codes for the tag in the company, varying only the flag and
        // isFlexible arguments.
        Func<int, int, string> codes = (flag, isFlexible) => string.Join(",", flexi.SelectEmployees("", "", Tag, "", company.ToString(), 0, 0, flag, "Administrator", (short)company,
            isFlexible, 1).Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["Employee_Code_Id"])).OrderBy(c => c));
        // Flag 3 with isFlexible 0 gives both of the company's employees; isFlexible 1 gives only
        // the flexible category's employee, and 2 only the other.
        Assert.Equal(string.Join(",", new[] { eligible, plain }.OrderBy(c => c)), codes(3, 0));
        Assert.Equal(eligible, codes(3, 1));
        Assert.Equal(plain, codes(3, 2));
        // Setting plain's flag to 1 splits the list: flag 1 gives plain, flag 0 gives eligible.
        flexi.UpdateFlexi(plainId, 1);
        Assert.Equal(plain, codes(1, 0));
        Assert.Equal(eligible, codes(0, 0));
        var all = flexi.SelectEmployees("", "", Tag, "", company.ToString(), 0, 0, 3, "Administrator", (short)company, 0, 1).Tables[0];
        var w = new StringWriter();
        all.WriteXml(w);
        // The update for all takes the listed employees as XML; with 0 both are back under flag 0
        // and neither has Is_Flexible set.
        flexi.UpdateFlexi_All(0, w.ToString());
        Assert.Equal(string.Join(",", new[] { eligible, plain }.OrderBy(c => c)), codes(0, 0));
        Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_Employee where Employee_Auto_Id in (@A, @B) and Is_Flexible=1", ("@A", eligibleId), ("@B", plainId))));
    }

    [Fact]
    public void TheFamilyAnswersReadOnlyTheirRelationInTheOrderAdded()
    {
        int id = Employee(NewCode());
        var data = new EmployeeEventData();
        // The spouse, child and second spouse are inserted in this order.
        data.InsertSpouseDetails(id, "First Spouse", "1990-01-02", 1);
        data.InsertChildrenDetails(id, "Child A", "", 1);
        data.InsertSpouseDetails(id, "Second Spouse", "", 1);
        // Spouses are read in the order added, with the child left out.
        Assert.Equal(new[] { "First Spouse", "Second Spouse" }, data.select_SpouseDetails(id).Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["Name"])));
        Assert.Equal(new[] { "Child A" }, data.select_ChildrenDetails(id).Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["Name"])));
        // The child's empty date of birth is stored as NULL.
        Assert.Equal(DBNull.Value, data.select_ChildrenDetails(id).Tables[0].Rows[0]["DOB"]);
    }
}
