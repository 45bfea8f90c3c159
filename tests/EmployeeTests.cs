/*
 * Exercises the employee pages through a logged-in SiteClient, and the EmployeeEventData,
 * LeaveEventData and DemoVersion rules directly, against the database reached through Db.Scalar.
 * Each test builds its own rows from NewCode, so one test's rows stay apart from another's. Page
 * tests follow the WebForms flow: Get a page, read control form names and postback targets out of
 * its HTML with Field and Target, then PostBack with values. Add chains these steps in the order
 * the add page needs. Assertions check the returned HTML for the page's alert script and the
 * tables for the stored state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The employee list, add, view and modify pages, their code, card and filter answers, through the running site, then their business rules.</summary>
public class EmployeeTests
{
    // Every name and code these tests type starts with the tag; each test first clears what earlier runs left.
    const string Tag = "G06t";

    public EmployeeTests()
    {
        // xUnit creates a new instance for each test, so this cleanup runs before every test. Rows
        // that depend on employees go first: the family delete finds its rows through a subquery
        // on the employees, so it must run while they still exist. The 'G06t%' patterns repeat
        // Tag's value by hand, so changing Tag means changing each of them.
        Db.Scalar("delete from TA_Tbl_EmployeeEntrance where Employee_Code_Id like 'G06t%'; delete from TA_Tbl_Terminal where Terminal_Name like 'G06t%'; " +
            "delete from TA_Tbl_EmployeeFamily where Employee_Auto_Id in (select Employee_Auto_Id from TA_Tbl_Employee where Employee_Code_Id like 'G06t%'); " +
            "delete from TA_Tbl_Employee where Employee_Code_Id like 'G06t%'; delete from TA_Tbl_Title where TitleName like 'G06t%'; " +
            "delete from TA_Tbl_OrgLevel where Level_Name like 'G06t%'; delete from TA_Tbl_EmployeeType where TypeName like 'G06t%'; " +
            "delete from TA_Tbl_EmployeeCategory where CategoryName like 'G06t%'; delete from TA_Tbl_LeavePolicy where PolicyName like 'G06t%'");
    }

    /// <summary>
    /// Tag plus the first 8 hex digits of a new GUID, 12 characters in all; the "N" format has no
    /// dashes, so the code holds only letters and digits.
    /// </summary>
    static string NewCode() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// The insert and last_insert_id() go in one batch through one call, so the id read back
    /// belongs to the row just inserted; Convert.ToInt32 throws if the id outgrows int.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// With parent 0 this makes a top unit of Level_Type 1, the company that Setup uses; any other
    /// parent gives Level_Type 2 under it, so Unit(Unit()) gives a company with a branch below.
    /// </summary>
    static int Unit(int parent = 0) => Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(@P, @N, @T)", ("@P", parent), ("@N", NewCode()), ("@T", parent == 0 ? 1 : 2));

    /// <summary>What an employee needs before it is typed in: a company, a designation of it, a category and a type.</summary>
    class Setup
    {
        /// <summary>
        /// Field initializers run in declaration order before the constructor body, so Company
        /// already exists when the constructor inserts the title that refers to it.
        /// </summary>
        public int Company = Unit(), Category = Insert("insert into TA_Tbl_EmployeeCategory(CategoryName) values(@N)", ("@N", NewCode())),
            Type = Insert("insert into TA_Tbl_EmployeeType(TypeName) values(@N)", ("@N", NewCode()));
        public string TitleName = NewCode();
        public int Title;
        /// <summary>
        /// Title is set here, not as an initializer, because an instance initializer cannot read
        /// other instance fields such as TitleName and Company.
        /// </summary>
        public Setup() { Title = Insert("insert into TA_Tbl_Title(TitleName, CompanyId) values(@N, @C)", ("@N", TitleName), ("@C", Company)); }
    }

    /// <summary>An employee written straight to the table (active, live) in a unit.</summary>
    static int Employee(string code, int unit = 0, string card = null, string gender = "Male", bool active = true) =>
        Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, SwipeCardNo, Gender, Is_Active, Email_Id) values(@C, @C, @U, @Card, @G, @A, @Mail)",
            ("@C", code), ("@U", unit == 0 ? (object)DBNull.Value : unit), ("@Card", card), ("@G", gender), ("@A", active), ("@Mail", code + "@example.org"));

    /// <summary>
    /// Callers wrap the client in using, so each test's session ends with the test.
    /// </summary>
    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("admin", "admin");
        return web;
    }

    /// <summary>The form name of the page's control with this id.</summary>
    static string Field(SiteClient web, string id) => Regex.Match(web.Html, "name=\"((?:[^\"]*\\$)?" + Regex.Escape(id) + ")\"").Groups[1].Value;

    /// <summary>The postback target of a link button with this id, in the grid row that shows the text (or anywhere).</summary>
    static string Target(SiteClient web, string id, string rowText = null)
    {
        // With rowText, the search is narrowed to the first tr element that contains it; the
        // (?!<tr) guard keeps one match from running into the next row. First throws if no row
        // holds the text, and the test fails there.
        string html = rowText == null ? web.Html
            : Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(rowText)).Value;
        // Matches the __doPostBack call whose first argument ends in id, with quotes either
        // literal or encoded as &#39;, and captures the full naming-container name. The id goes
        // into the pattern unescaped, so it must hold no regex metacharacters; with no match the
        // result is an empty string.
        return Regex.Match(html, "__doPostBack\\((?:'|&#39;)([^'&]*" + id + ")(?:'|&#39;)").Groups[1].Value;
    }

    static Dictionary<string, string> Fields(SiteClient web, params string[] idValue)
    {
        var fields = new Dictionary<string, string>();
        // idValue alternates id and value, so ("txt_EmpID", code) maps that control's full form
        // name to code. An odd length throws on idValue[i + 1]. An id missing from the page maps
        // to the empty key, and a later missing id overwrites it.
        for (int i = 0; i < idValue.Length; i += 2) fields[Field(web, idValue[i])] = idValue[i + 1];
        return fields;
    }

    /// <summary>A request the page's script makes in the background: the page stays as it was.</summary>
    static void Background(SiteClient web, string path)
    {
        // The page is saved first because Get replaces Html and Url with the background answer.
        string html = web.Html;
        Uri url = web.Url;
        web.Get(path);
        // Html and Url are put back through reflection, so the following Field, Target and
        // PostBack calls work on the original page and not on the background answer.
        typeof(SiteClient).GetProperty("Html").SetValue(web, html);
        typeof(SiteClient).GetProperty("Url").SetValue(web, url);
    }

    /// <summary>Types an employee into the add page: the company in the level list, the designation (as its list's script keeps it), name, code, date of joining, category, type, card, entrance.</summary>
    static void Add(SiteClient web, Setup s, string code, string name, string entrance = "0")
    {
        web.Get("Masters/TA_UI_Master_EmployeeAdd.aspx");
        // The level list's form name is read from the freshly loaded page. Posting the company
        // with the list as event target reproduces choosing it, before the rest of the form is
        // filled.
        string level = Field(web, "ucOrganizationLevel$1");
        web.PostBack(fields: new Dictionary<string, string> { { level, s.Company.ToString() } }, eventTarget: level);
        // Made after the company postback. Background restores the page, so the field names read
        // next still come from the page that postback returned.
        Background(web, "Masters/AuthorityRemote.aspx?ID=" + s.Title + "&emp=1");
        // The swipe card is "C" plus the code, which the view test later expects to see. Entrance
        // defaults to "0"; the duplicate test passes a terminal's reader id instead.
        var fields = Fields(web, "txt_EmpFirstName", name, "txt_EmpID", code, "txt_doj", "01-Jan-2026", "ddlEmpCatagory", s.Category.ToString(), "ddlEmpType", s.Type.ToString(),
            "txt_SwipeCardNo", "C" + code, "ddl_EntranceName", entrance);
        // The photo upload goes as an empty file with an empty name.
        var photo = new Dictionary<string, (string, byte[])> { { Field(web, "fup_Photo"), ("", new byte[0]) } };
        // Save is an ordinary button, so it is sent as the submit button and not as an event
        // target.
        web.PostBack(fields: fields, submitButton: Field(web, "ButSave"), files: photo);
    }

    /// <summary>
    /// The add page does not return the new row's id, so tests look it up by the code they typed.
    /// </summary>
    static int IdOf(string code) => Convert.ToInt32(Db.Scalar("select Employee_Auto_Id from TA_Tbl_Employee where Employee_Code_Id=@C", ("@C", code)));

    [Fact]
    public void TheListShowsAnEmployeeAddedOnTheAddPage()
    {
        var s = new Setup();
        string code = NewCode();
        using (var web = LoggedIn())
        {
            // The name starts with the code, so the list row can be found by text that only this
            // test uses.
            Add(web, s, code, code + " Anna");
            Assert.Contains("alert('The employee information was saved successfully')", web.Html);
            web.Get("Masters/TA_UI_Master_Employee.aspx");
            // Every check below is confined to this one row, so code, designation and status must
            // all sit in the same employee's row, each as the whole text of a cell.
            string row = Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(code + " Anna")).Value;
            Assert.Contains(">" + code + "<", row);
            Assert.Contains(">" + s.TitleName + "<", row);
            Assert.Contains(">Active<", row);
        }
    }

    [Fact]
    public void TheAddPageRefusesACodeThatTheCompanyHasWithItsMessage()
    {
        var s = new Setup();
        string code = NewCode();
        // A terminal the add page lists as an entrance (its reader id is a number): the refused add must not give it to the employee.
        string reader = new Random().Next(100000000, 999999999).ToString();
        int terminal = Insert("insert into TA_Tbl_Terminal(Terminal_ReaderID, Terminal_Name) values(@R, @N)", ("@R", reader), ("@N", NewCode()));
        using (var web = LoggedIn())
        {
            Add(web, s, code, code + " First");
            // The second add reuses the code in the same company and asks for the terminal as
            // entrance. This lets the test check both the refusal and that no entrance row was
            // written.
            Add(web, s, code, code + " Second", reader);
            Assert.Contains("ShowOffical('The employee ID already exists')", web.Html);
        }
        // Checked after the client is closed: exactly one row holds the code, the one from the
        // first add.
        Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_Employee where Employee_Code_Id=@C", ("@C", code))));
        Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_EmployeeEntrance where Employee_Code_Id=@C", ("@C", code))));
        Db.Scalar("delete from TA_Tbl_Terminal where Terminal_Id=@T", ("@T", terminal));
    }

    [Fact]
    public void TheViewShowsTheEmployeeAndItsDeleteMarksItDeletedInTheList()
    {
        var s = new Setup();
        string code = NewCode();
        using (var web = LoggedIn())
        {
            Add(web, s, code, code + " Viewed");
            int id = IdOf(code);
            web.Get("Masters/TA_UI_Master_EmployeeView.aspx?Emp_Id=" + id);
            Assert.Contains(code + " Viewed", web.Html);
            Assert.Contains(">" + s.TitleName + "<", web.Html);
            Assert.Contains(">C" + code + "<", web.Html);
            // Delete is a link button, so it is fired through its postback target.
            web.PostBack(eventTarget: Target(web, "btn_Delete"));
            Assert.Contains("alert('The employee was deleted successfully')", web.Html);
            web.Get("Masters/TA_UI_Master_Employee.aspx");
            // The administrator's group (SuperAdmin) still lists a deleted employee, marked deleted.
            Assert.Matches("color:Red;\">Yes</span></td><td>" + code + " Viewed<", web.Html);
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_Employee where Employee_Auto_Id=@I and Is_Deleted=1", ("@I", id))));
        }
    }

    [Fact]
    public void AChangeOnTheModifyPageShowsInTheList()
    {
        var s = new Setup();
        string code = NewCode();
        using (var web = LoggedIn())
        {
            Add(web, s, code, code + " Before");
            web.Get("Masters/TA_UI_Master_Employee.aspx");
            // The edit link is taken from the row that holds this employee's name, because the
            // list shows other employees too.
            web.PostBack(eventTarget: Target(web, "EditLinkButton", code + " Before"));
            Assert.Contains("TA_UI_Master_EmployeeModify.aspx", web.Url.ToString());
            Assert.Contains("value=\"" + code + " Before\"", web.Html);
            // The level picker's script keeps the employee's unit in hdf_orgLevel.
            var fields = Fields(web, "txt_EmpFirstName", code + " After", "hdf_orgLevel", s.Company.ToString());
            var photo = new Dictionary<string, (string, byte[])> { { Field(web, "fup_Photo"), ("", new byte[0]) } };
            web.PostBack(fields: fields, submitButton: Field(web, "btn_Modify"), files: photo);
            Assert.Contains("alert('The employee details were modified successfully')", web.Html);
            web.Get("Masters/TA_UI_Master_Employee.aspx");
            Assert.Contains(code + " After", web.Html);
            Assert.DoesNotContain(code + " Before", web.Html);
        }
    }

    [Fact]
    public void TheListRefusesToDeleteAnEmployeeWhoHasALogin()
    {
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_Employee.aspx");
            // hdnSelectRow takes an employee id, as the next test shows. Id 1 is the employee with
            // a login, which this test relies on being present; it adds no rows of its own.
            web.PostBack(fields: Fields(web, "hdnSelectRow", "1"), eventTarget: Target(web, "btn_Delete"));
            Assert.Contains("alert('The employee is in use and cannot be deleted')", web.Html);
        }
        Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_Employee where Employee_Auto_Id=1 and Is_Deleted=0")));
    }

    [Fact]
    public void TheListsDeleteMarksTheEmployeeDeletedAndKeepsIt()
    {
        // Written straight to the table, so nothing reports to it and no login exists for it, and
        // the delete can go through.
        int id = Employee(NewCode());
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_Employee.aspx");
            web.PostBack(fields: Fields(web, "hdnSelectRow", id.ToString()), eventTarget: Target(web, "btn_Delete"));
            Assert.Contains("alert('The employee was deleted successfully')", web.Html);
        }
        Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_Employee where Employee_Auto_Id=@I and Is_Deleted=1", ("@I", id))));
    }

    [Fact]
    public void TheCodeAndCardAnswersSayFailForATakenOneAndSuccessOtherwise()
    {
        string code = NewCode();
        int id = Employee(code, card: "C" + code);
        using (var web = LoggedIn())
        {
            // Without AutoID the code counts as taken; with the owner's own AutoID it does not, so
            // a modify can keep its code. A new code is free.
            Assert.Equal("Fail", web.Get("Masters/AjaxEmpCodeValid.aspx?EmpCode=" + code));
            Assert.Equal("Success", web.Get("Masters/AjaxEmpCodeValid.aspx?EmpCode=" + code + "&AutoID=" + id));
            Assert.Equal("Success", web.Get("Masters/AjaxEmpCodeValid.aspx?EmpCode=" + NewCode()));
            // Mail and card follow the same rule: Add finds the existing value, Modify with the
            // owner's AutoID passes, and a card query with no inType answers Success.
            Assert.Equal("Fail", web.Get("Masters/AjaxEmpCodeValid.aspx?EmailID=" + code + "@example.org&tag=Add"));
            Assert.Equal("Fail", web.Get("Masters/AjaxEmpSwipeCardValid.aspx?EmpSwipeCard=C" + code + "&inType=Add"));
            Assert.Equal("Success", web.Get("Masters/AjaxEmpSwipeCardValid.aspx?EmpSwipeCard=C" + code + "&inType=Modify&AutoID=" + id));
            Assert.Equal("Success", web.Get("Masters/AjaxEmpSwipeCardValid.aspx?EmpSwipeCard=C" + code));
        }
    }

    [Fact]
    public void TheFilterListsTheEmployeesOfTheUnitChosen()
    {
        // inside sits in a branch below company, so the filter must reach units under the chosen
        // one and not just that unit.
        int company = Unit(), other = Unit();
        string inside = NewCode(), outside = NewCode();
        Employee(inside, Unit(company));
        Employee(outside, other);
        using (var web = LoggedIn())
        {
            web.Get("Masters/EmpFilter.aspx");
            // The unit is sent in hdf_orgLevel, the hidden field that the level picker fills.
            web.PostBack(fields: Fields(web, "hdf_orgLevel", company.ToString()), submitButton: Field(web, "btn_Go"));
            Assert.Contains(inside, web.Html);
            Assert.DoesNotContain(outside, web.Html);
            // Btn_Ok answers with script that closes the page's own window.
            web.PostBack(submitButton: Field(web, "Btn_Ok"));
            Assert.Contains("self.close();", web.Html);
        }
    }

    [Fact]
    public void AnEmployeeCodeIsOneOfAKindInItsCompanyOnlyAmongLiveEmployees()
    {
        var data = new EmployeeEventData();
        int company = Unit(), branch = Unit(company), other = Unit();
        string code = NewCode();
        int id = Employee(code, branch);
        // The check spans the whole company. A code held in a branch counts against both the
        // company and the branch, but not against another company, and unit 0 checks every unit.
        Assert.Equal(1, data.CheckDuplicateEmployeeCode(code, company, false));
        Assert.Equal(1, data.CheckDuplicateEmployeeCode(code, branch, false));
        Assert.Equal(0, data.CheckDuplicateEmployeeCode(code, other, false));
        Assert.Equal(1, data.CheckDuplicateEmployeeCode(code, 0, false));
        // The update check leaves out the given id, so the employee's own row gives 0 and any
        // other id sees the code as taken.
        Assert.Equal(0, data.CheckDuplicateEmployeeCodeupdate(code, id, false));
        Assert.Equal(1, data.CheckDuplicateEmployeeCodeupdate(code, id + 100000, false));
        // After a temporary delete the code is free again, because only live employees count.
        data.delete_Employees(id.ToString(), "TemporaryDelete", 1, false);
        Assert.Equal(0, data.CheckDuplicateEmployeeCode(code, company, false));
    }

    [Fact]
    public void CardsAndMailsCountOtherLiveEmployeesAndNeverAnEmptyOne()
    {
        var data = new EmployeeEventData();
        string code = NewCode();
        int id = Employee(code, card: "C" + code);
        Assert.Equal(1, data.CheckDuplicateEmployeeSwipeCardAddupdate("C" + code, "", "Add"));
        Assert.Equal(0, data.CheckDuplicateEmployeeSwipeCardAddupdate("C" + code, id.ToString(), "Modify"));
        // An empty card is never reported as taken, even if other employees have none; the same
        // holds for an empty mail below.
        Assert.Equal(0, data.CheckDuplicateEmployeeSwipeCardAddupdate("", "", "Add"));
        Assert.Equal(1, data.CheckDuplicateEmailID("Add", 0, code + "@example.org"));
        Assert.Equal(0, data.CheckDuplicateEmailID("Modify", id, code + "@example.org"));
        Assert.Equal(0, data.CheckDuplicateEmailID("Add", 0, ""));
    }

    [Fact]
    public void AnEmployeeWithALoginOrWhomOthersReportToIsInUse()
    {
        var data = new EmployeeEventData();
        int boss = Employee(NewCode()), staff = Employee(NewCode());
        // A fresh employee has no login and nobody reporting to it, so 0. One staff member
        // reporting to it makes 1. Employee 1 has a login, so it counts at least 1.
        Assert.Equal(0, data.CountEmployee(boss));
        Db.Scalar("update TA_Tbl_Employee set Reporting_To=@B where Employee_Auto_Id=@S", ("@B", boss), ("@S", staff));
        Assert.Equal(1, data.CountEmployee(boss));
        Assert.True(data.CountEmployee(1) >= 1);
    }

    [Fact]
    public void DeleteMarksRestoreUnmarksAndPermanentDeleteRemovesWithTheFamily()
    {
        var data = new EmployeeEventData();
        int a = Employee(NewCode()), b = Employee(NewCode());
        // a gets two family rows, a child and a spouse, so their survival and removal can be
        // counted.
        data.InsertChildrenDetails(a, "Child", "2015-05-01", 1);
        data.InsertSpouseDetails(a, "Spouse", "", 1);
        data.delete_Employees(a + "," + b, "TemporaryDelete", 1, false);
        Assert.Equal(2L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_Employee where Employee_Auto_Id in (@A, @B) and Is_Deleted=1", ("@A", a), ("@B", b))));
        data.delete_Employees(b.ToString(), "Restore", 1, false);
        // Isdeleted is compared as text, so it must come back as a boolean that prints "False".
        Assert.Equal("False", Convert.ToString(data.Select_EmployeeDetailsbyId(b).Tables[0].Rows[0]["Isdeleted"]));
        // The family rows outlive the temporary delete; only the permanent delete below removes
        // them along with the employee.
        Assert.Equal(2L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_EmployeeFamily where Employee_Auto_Id=@A", ("@A", a))));
        data.delete_Employees(a.ToString(), "PermanentDelete", 1, false);
        Assert.Equal(0, data.Select_EmployeeDetailsbyId(a).Tables[0].Rows.Count);
        Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_EmployeeFamily where Employee_Auto_Id=@A", ("@A", a))));
    }

    [Fact]
    public void TheListFiltersByUnitTreeStatusCardAndGender()
    {
        var data = new EmployeeEventData();
        int company = Unit(), branch = Unit(company), other = Unit();
        string withCard = NewCode(), woman = NewCode(), inactive = NewCode(), elsewhere = NewCode();
        Employee(withCard, branch, "C" + withCard);
        Employee(woman, company, gender: "Female");
        Employee(inactive, branch, active: false);
        Employee(elsewhere, other);
        // Every search argument is fixed except unit, card filter, status and gender; searching by
        // Tag limits the rows to names that carry it.
        Func<short, string, int, string, List<string>> codes = (unit, swipe, status, gender) =>
            data.Search_EmployeeDetailsbyName(Tag, "", "Administrator", "0", "1", swipe, "", unit, 1, false, status, 0, 0, gender, 1)
                .Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["Employee_Code_Id"]).ToList();
        // Status 0 takes active and inactive alike, and choosing the company also takes in its
        // branch; OrderBy on both sides makes row order irrelevant.
        Assert.Equal(new[] { withCard, woman, inactive }.OrderBy(c => c), codes((short)company, "0", 0, "Both").OrderBy(c => c));
        Assert.Equal(new[] { withCard }, codes((short)company, "Exists", 0, "Both"));
        Assert.DoesNotContain(withCard, codes((short)company, "NotExists", 0, "Both"));
        // Status 2 keeps only the inactive employee.
        Assert.Equal(new[] { inactive }, codes((short)company, "0", 2, "Both"));
        Assert.Equal(new[] { woman }, codes((short)company, "0", 0, "Female"));
        // Unit 0 lifts the unit limit, so the employee in the other company appears.
        Assert.Contains(elsewhere, codes(0, "0", 0, "Both"));
    }

    [Fact]
    public void ALeavePolicyIsForTheEmployeesItsFiltersLetIn()
    {
        var data = new EmployeeEventData();
        int forWomen = Insert("insert into TA_Tbl_LeavePolicy(PolicyName, Gender) values(@N, 'Female')", ("@N", NewCode()));
        int forAll = Insert("insert into TA_Tbl_LeavePolicy(PolicyName) values(@N)", ("@N", NewCode()));
        // A policy limited to Female admits a Female employee and refuses " Male"; a policy with
        // no gender admits Male.
        Assert.Equal(1, data.ValidateLeavePolicyByFilters(3, 4, "Female", 1, forWomen));
        // The add page passes the gender with a leading space.
        Assert.Equal(0, data.ValidateLeavePolicyByFilters(3, 4, " Male", 1, forWomen));
        Assert.Equal(1, data.ValidateLeavePolicyByFilters(3, 4, "Male", 1, forAll));
        // Listing follows the same rule: a Male filter lists the policy with no gender and leaves
        // out the Female one.
        var listed = new LeaveEventData().SelectLeavePolicyDetailsBasedOnFilter(0, 0, "Male", 0).Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["Policy_Id"])).ToList();
        Assert.Contains(forAll, listed);
        Assert.DoesNotContain(forWomen, listed);
    }

    [Fact]
    public void TheLicensedCountHoldsForNewActiveAndReactivatedEmployeesOnly()
    {
        // The administrator is always an active employee: a count of 0 is reached, a count of a million is not.
        var demo = new DemoVersion();
        Assert.True(demo.DVCheckEmployeeCreation("License", 1000000));
        Assert.False(demo.DVCheckEmployeeCreation("License", 0));
        // Restoring is held to the same limit: with a count of 0 it is refused.
        Assert.False(demo.RestoreCheckEmployeeCreation("License", 0));
        // At the limit, an active employee may still be saved, an inactive one saved inactive too, but not made active.
        Assert.True(demo.DVCheckEmployeeCreation("License", 0, true, 1));
        Assert.True(demo.DVCheckEmployeeCreation("License", 0, false, 0));
        Assert.False(demo.DVCheckEmployeeCreation("License", 0, false, 1));
    }
}
