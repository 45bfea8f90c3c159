/*
 * Drives the grade, designation, employee type and employee category master pages over HTTP as a
 * signed-in user, then calls the data classes directly to check the rules behind those pages.
 * Helpers insert rows straight into the database and return each new id. The web tests fetch a
 * page, read a control's form name or postback target out of the returned HTML, and post it back.
 * Every PostBack follows a Get of the page whose controls it names. Names carry the tag, and the
 * constructor removes tagged rows before each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>The grade, designation, employee type and employee category lookups, through the running site, then their business rules.</summary>
public class EmployeeClassificationLookupTests
{
    // Every name these tests type starts with the tag; each test first clears what earlier runs left.
    const string Tag = "G04t ";

    /// <summary>
    /// xUnit builds a fresh instance for every test, so this cleanup runs before each one. It
    /// deletes employees before titles, and titles before the grades and companies they point to,
    /// so referring rows go before the rows they refer to.
    /// </summary>
    public EmployeeClassificationLookupTests()
    {
        // Names made by NewName have a space after the tag, hence the 'G04t %' patterns; the
        // employee row instead uses the bare code 'G04t', which Employee always writes.
        Db.Scalar("delete from TA_Tbl_Employee where Employee_Code_Id='G04t'; delete from TA_Tbl_Title where TitleName like 'G04t %'; " +
            "delete from TA_Tbl_Grade where Grade_Name like 'G04t %'; delete from TA_Tbl_EmployeeType where TypeName like 'G04t %'; " +
            "delete from TA_Tbl_EmployeeCategory where CategoryName like 'G04t %'; delete from TA_Tbl_OrgLevel where Level_Name like 'G04t %'; " +
            "delete from TA_Tbl_LeavePolicy where PolicyName like 'G04t %'");
    }

    /// <summary>
    /// Keeps the first 8 of the 32 hex digits of a new GUID, giving for example "G04t 3f2a9c1b", so
    /// names from one test do not collide with another's.
    /// </summary>
    static string NewName() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// Appends last_insert_id() to the insert so the single scalar call returns the new row's auto
    /// id, converted to int.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// The level defaults to 2; the grade view test passes 7 and then looks for it on the page.
    /// </summary>
    static int Grade(string name, int level = 2) => Insert("insert into TA_Tbl_Grade(Grade_Name, Grade_Level) values(@N, @L)", ("@N", name), ("@L", level));

    /// <summary>
    /// Adds a top-level unit (parent 0, level type 1), which these tests use as a company; its name
    /// comes from NewName, so the constructor removes it.
    /// </summary>
    static int Company() => Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, @N, 1)", ("@N", NewName()));

    /// <summary>
    /// The fixed description text lets a title exist without going through the add page.
    /// </summary>
    static int Title(string name, int company, int grade) =>
        Insert("insert into TA_Tbl_Title(TitleName, TitleDescription, CompanyId, Grade_Id) values(@N, 'typed by a test', @C, @G)", ("@N", name), ("@C", company), ("@G", grade));

    /// <summary>An employee (deleted by the next test) who holds a title.</summary>
    static void Employee(int titleId) => Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Title_Id) values('G04t', 'G04t employee', @T)", ("@T", titleId));

    /// <summary>
    /// An employee type with only a name; the type list, modify page and duplicate checks work on
    /// rows made here.
    /// </summary>
    static int Type(string name) => Insert("insert into TA_Tbl_EmployeeType(TypeName) values(@N)", ("@N", name));

    /// <summary>
    /// Fixes the weekly hours at 40 and the daily hours at 8; the category modify page is expected
    /// to show the 40 as "40.00".
    /// </summary>
    static int Category(string name) => Insert("insert into TA_Tbl_EmployeeCategory(CategoryName, MonToSat_WorkHrs, WeekDay_WorkHrs) values(@N, 40, 8)", ("@N", name));

    /// <summary>Signs in as a login of its own in the Administrator group: for SuperAdmin (group 1) the lists show the deleted rows too and the designation view hides its delete status and Restore.</summary>
    static SiteClient LoggedIn()
    {
        // The upsert keeps one login row, 'g04t', across runs but resets its group on every call,
        // so a group changed elsewhere cannot leak into a test.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g04t', @P, 1, @G) on duplicate key update UserGroup_Id=@G",
            ("@P", Index.PasswordHash("admin")), ("@G", Db.AdministratorGroup()));
        // A new client per test, signed in before any page is requested and disposed by the tests'
        // using blocks.
        var web = new SiteClient();
        web.Login("g04t", "admin");
        return web;
    }

    /// <summary>The postback target (plain or with validation) of a link button with this id, in the grid row that shows the text (or anywhere).</summary>
    static string Target(SiteClient web, string id, string rowText = null)
    {
        // With rowText, narrows the HTML to the first table row containing that text. The tempered
        // pattern stops at any inner "<tr", so a match is a single innermost row. First throws
        // when no row holds the text.
        string html = rowText == null ? web.Html
            : Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(rowText)).Value;
        // Accepts __doPostBack or WebForm_DoPostback with the quote raw, as &#39; or as &quot;,
        // and captures the whole control name ending in the id. On no match it returns empty,
        // which the grade test reads as a disabled delete link.
        return Regex.Match(html, "(?:__doPostBack|WebForm_DoPostback)\\((?:'|&#39;|&quot;)([^'&]*" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;
    }

    [Fact]
    public void TheGradeListShowsItsGradesDeletesAFreeOneAndRefusesOneInUse()
    {
        // One grade stays free and the other is tied to a title below; the test then checks that
        // the list treats the two differently.
        string free = NewName(), used = NewName();
        int company = Company(), freeId = Grade(free);
        // Taking the grade into use through a title is what disables its row's delete link.
        Title(NewName(), company, Grade(used));
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_GradeList.aspx");
            Assert.Contains(free, web.Html);
            // A grade in use has its row's delete link disabled; one taken into use after the list was shown is refused on the click.
            Assert.Equal("", Target(web, "btnDelete", used));
            // Puts the free grade into use after the list was rendered, so its delete link is
            // still live but the server must refuse the click.
            int title = Title(NewName(), company, freeId);
            web.PostBack(eventTarget: Target(web, "btnDelete", free));
            Assert.Contains("alert('The grade is in use and cannot be deleted.')", web.Html);
            // Removes that title again so the grade is free; the list is then fetched again to get
            // a fresh postback target.
            Db.Scalar("delete from TA_Tbl_Title where TitleId=@T", ("@T", title));
            web.Get("Masters/TA_UI_Master_GradeList.aspx");
            web.PostBack(eventTarget: Target(web, "btnDelete", free));
            Assert.Contains("alert('Grade deleted successfully.')", web.Html);
            // A fresh list shows that only the free grade went away and the used one stayed.
            web.Get("Masters/TA_UI_Master_GradeList.aspx");
            Assert.DoesNotContain(free, web.Html);
            Assert.Contains(used, web.Html);
        }
    }

    [Fact]
    public void TheGradeViewShowsAGradeAndItsDeleteTakesItOffTheList()
    {
        string name = NewName();
        // Level 7 differs from the default 2, so finding it in lbl_GradeLevel proves the view
        // reads the stored level.
        int id = Grade(name, 7);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_GradeList.aspx");
            // The list links each grade to its view page by Id; the single quotes match the href
            // as the list renders it.
            Assert.Contains("href='TA_UI_Master_GradeView.aspx?Id=" + id + "'", web.Html);
            web.Get("Masters/TA_UI_Master_GradeView.aspx?Id=" + id);
            Assert.Contains(">" + name + "<", web.Html);
            Assert.Contains("id=\"lbl_GradeLevel\">7<", web.Html);
            // The view's delete button is posted back by its plain id as event target, not one
            // scraped from the page.
            web.PostBack(eventTarget: "btn_Delete");
            Assert.Contains("alert('Grade deleted successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_GradeList.aspx");
            Assert.DoesNotContain(name, web.Html);
        }
    }

    [Fact]
    public void TheDesignationAddPageSavesADesignationOfACompanyAndRefusesItTwice()
    {
        string name = NewName(), grade = NewName();
        int company = Company(), gradeId = Grade(grade);
        // A leave policy row to choose in ddl_Policy; its name carries the tag so the constructor
        // removes it.
        int policy = Insert("insert into TA_Tbl_LeavePolicy(PolicyName) values(@N)", ("@N", NewName()));
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_TitleFirstAdd.aspx");
            // Posts name and grade without a company; the page must refuse with the company alert
            // before saving anything.
            web.PostBack(fields: Fields(web, "txt_TitleName", name, "ddl_Grade", gradeId.ToString()), eventTarget: Target(web, "btn_add"));
            Assert.Contains("alert('Select the company.')", web.Html);
            // Saves the same name twice from a freshly loaded page: pass 0 must succeed and pass 1
            // must hit the duplicate-name alert.
            for (int i = 0; i < 2; i++)
            {
                web.Get("Masters/TA_UI_Master_TitleFirstAdd.aspx");
                web.PostBack(fields: Fields(web, "ddlCompany", company.ToString(), "txt_TitleName", name, "txt_TitleDesc", "Typed in the add page",
                    "ddl_Grade", gradeId.ToString(), "ddl_Policy", policy.ToString()), eventTarget: Target(web, "btn_add"));
                Assert.Contains(i == 0 ? "alert('Designation saved successfully.')" : "alert('The designation name already exists.')", web.Html);
            }
            // Looks up the saved title's id so the view page can be opened on it.
            int id = Convert.ToInt32(Db.Scalar("select TitleId from TA_Tbl_Title where TitleName=@N", ("@N", name)));
            web.Get("Masters/TA_UI_Master_TitleFirstView.aspx?TitleId=" + id);
            Assert.Contains(">" + name + "<", web.Html);
            // The view shows the grade's name, not its id, so finding the name proves it joined
            // the grade chosen in ddl_Grade.
            Assert.Contains(">" + grade + "<", web.Html);
            Assert.Contains(">Typed in the add page<", web.Html);
        }
    }

    [Fact]
    public void TheDesignationViewRefusesToDeleteAHeldTitleDeletesAFreeOneAndRestoresIt()
    {
        string name = NewName();
        // Two titles under the same company and grade; only the one called held gets an employee.
        int company = Company(), grade = Grade(NewName()), held = Title(NewName(), company, grade), free = Title(name, company, grade);
        Employee(held);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_TitleFirstView.aspx?TitleId=" + held);
            // A title an employee holds renders its delete button disabled.
            Assert.Matches("name=\"btn_Delete\"[^>]*disabled=\"disabled\"", web.Html);
            web.Get("Masters/TA_UI_Master_TitleFirstView.aspx?TitleId=" + free);
            Assert.Contains(">" + name + "<", web.Html);
            // Here delete is a submit button, so the button name is posted instead of an event
            // target.
            web.PostBack(submitButton: "btn_Delete");
            Assert.Contains("alert('Designation deleted successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_TitleFirstView.aspx?TitleId=" + free);
            // The delete is soft: reloading the view shows the row with delete status Yes. The
            // Administrator login sees this status and the Restore button.
            Assert.Contains("id=\"lbl_DeleteStatus\">Yes<", web.Html);
            web.PostBack(submitButton: "btn_Restore");
            Assert.Contains("alert('Designation restored successfully.')", web.Html);
            // Restore puts Is_Deleted back to 0 in the table itself, checked directly in the
            // database.
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("select Is_Deleted from TA_Tbl_Title where TitleId=@I", ("@I", free))));
        }
    }

    [Fact]
    public void TheTypeAddPageSavesATypeIntoTheListAndRefusesItTwice()
    {
        string name = NewName();
        using (var web = LoggedIn())
        {
            for (int i = 0; i < 2; i++)
            {
                web.Get("Masters/TA_UI_Master_EmployeeTypeAdd.aspx");
                // txtType is filled from the page, then the Flexible radio group is set below
                // through its form name.
                var fields = Fields(web, "txtType", name);
                // A radio group posts the chosen button's value, so the group's form name maps to
                // "rbtnFlexibleYes".
                fields[Field(web, "Flexible")] = "rbtnFlexibleYes";
                web.PostBack(fields: fields, eventTarget: Target(web, "btn_save"));
                // Pass 0 saves and pass 1 repeats the same name, which must be refused.
                Assert.Contains(i == 0 ? "alert('Employee type saved successfully.')" : "alert('The employee type already exists.')", web.Html);
            }
            web.Get("Masters/TA_UI_Master_EmployeeTypeList.aspx");
            Assert.Contains(name, web.Html);
            // The Yes radio must be stored as IsFlexible true.
            Assert.True(Convert.ToBoolean(Db.Scalar("select IsFlexible from TA_Tbl_EmployeeType where TypeName=@N", ("@N", name))));
        }
    }

    [Fact]
    public void TheTypeModifyPageRenamesATypeInTheListAndRefusesATakenName()
    {
        string taken = NewName(), old = NewName(), renamed = NewName();
        Type(taken);
        Type(old);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_EmployeeTypeList.aspx");
            // Clicking Edit in the old type's row posts back and lands on the modify page, whose
            // URL carries the row's key.
            web.PostBack(eventTarget: Target(web, "EditLinkButton", old));
            Assert.Contains("TA_UI_Master_EmployeeTypeModify.aspx", web.Url.AbsolutePath);
            // Keeps the modify page's path and query so it can be reloaded before each attempt.
            string modify = web.Url.PathAndQuery.TrimStart('/');
            Assert.Contains("value=\"" + old + "\"", web.Html);
            // The taken name must be refused; the new name must be accepted as a rename.
            foreach (var name in new[] { taken, renamed })
            {
                web.Get(modify);
                web.PostBack(fields: Fields(web, "txtType", name), eventTarget: Target(web, "btn_save"));
                Assert.Contains(name == taken ? "alert('The employee type already exists.')" : "alert('Employee type modified successfully.')", web.Html);
            }
            // After the rename the list shows the new name and no longer the old one, so the row
            // was changed rather than added.
            web.Get("Masters/TA_UI_Master_EmployeeTypeList.aspx");
            Assert.Contains(renamed, web.Html);
            Assert.DoesNotContain(old, web.Html);
        }
    }

    [Fact]
    public void TheTypeListDeletesATypeOffTheList()
    {
        string name = NewName(), other = NewName();
        Type(name);
        Type(other);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_EmployeeTypeList.aspx");
            // Deletes through the delete link in the named row only; the other type must still be
            // listed afterwards.
            web.PostBack(eventTarget: Target(web, "btnDelete", name));
            Assert.Contains("alert('Employee type deleted successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_EmployeeTypeList.aspx");
            Assert.DoesNotContain(name, web.Html);
            Assert.Contains(other, web.Html);
        }
    }

    [Fact]
    public void TheCategoryAddPageSavesACategoryIntoTheListAndRefusesTooManyHoursAndARepeat()
    {
        string name = NewName();
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_EmployeeCategoryAdd.aspx");
            // 170 weekly hours is over the 168 hours a week has, so the page must refuse the
            // category.
            web.PostBack(fields: Fields(web, "txtCategory", name, "txt_MonToSatWorkHrs", "170", "txt_WeekdayWorkHrs", "8"), eventTarget: Target(web, "btn_save"));
            Assert.Contains("alert('Minimum Mandatory Cumulative Work Hrs Per Week should be Lesser than 168 Hrs')", web.Html);
            for (int i = 0; i < 2; i++)
            {
                web.Get("Masters/TA_UI_Master_EmployeeCategoryAdd.aspx");
                // Weekly hours typed as hours:minutes are accepted; pass 1 repeats the name and
                // must be refused.
                web.PostBack(fields: Fields(web, "txtCategory", name, "txt_MonToSatWorkHrs", "45:30", "txt_WeekdayWorkHrs", "8"), eventTarget: Target(web, "btn_save"));
                Assert.Contains(i == 0 ? "alert('Employee category saved successfully.')" : "alert('The employee category already exists.')", web.Html);
            }
            web.Get("Masters/TA_UI_Master_EmployeeCategorylist.aspx");
            Assert.Contains(name, web.Html);
            // "45:30" is kept as 45.30; without the payroll page the Saturday and statutory hours take 0 and 48.
            Assert.Equal("45.30 0.00 48.00", Db.Scalar("select concat_ws(' ', MonToSat_WorkHrs, Sat_WorkHrs, ARMIS_WorkHrs) from TA_Tbl_EmployeeCategory where CategoryName=@N", ("@N", name)));
        }
    }

    [Fact]
    public void TheCategoryModifyPageChangesACategoryInTheListAndRefusesADayOfMoreThan24Hours()
    {
        string old = NewName(), renamed = NewName();
        Category(old);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_EmployeeCategorylist.aspx");
            web.PostBack(eventTarget: Target(web, "EditLinkButton", old));
            Assert.Contains("TA_UI_Master_EmployeeCategoryModify.aspx", web.Url.AbsolutePath);
            string modify = web.Url.PathAndQuery.TrimStart('/');
            // The modify page loads the stored 40 weekly hours as "40.00".
            Assert.Contains("value=\"40.00\"", web.Html);
            // Posts straight from the page the edit link opened; 25 is more than a day has, so the
            // save is refused.
            web.PostBack(fields: Fields(web, "txtCategory", renamed, "txt_WeekdayWorkHrs", "25"), eventTarget: Target(web, "btn_save"));
            Assert.Contains("alert('Daily Minimum Working Hrs should be lesser than 24 Hrs')", web.Html);
            // Reloads the modify page so the next post carries fresh form state.
            web.Get(modify);
            web.PostBack(fields: Fields(web, "txtCategory", renamed, "txt_WeekdayWorkHrs", "9"), eventTarget: Target(web, "btn_save"));
            // A successful modify shows the "saved" message, not a "modified" one.
            Assert.Contains("alert('Employee category saved successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_EmployeeCategorylist.aspx");
            Assert.Contains(renamed, web.Html);
            Assert.DoesNotContain(old, web.Html);
        }
    }

    [Fact]
    public void TheCategoryListDeletesTheTickedCategoriesAndOneByItsRowLink()
    {
        string first = NewName(), second = NewName(), third = NewName(), kept = NewName();
        int firstId = Category(first), secondId = Category(second);
        Category(third);
        Category(kept);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_EmployeeCategorylist.aspx");
            // The ticked rows travel as a comma-joined id list in hdnSelectRow; with two ids the
            // permanent delete removes both.
            web.PostBack(fields: Fields(web, "hdnSelectRow", firstId + "," + secondId), eventTarget: Target(web, "btn_PermanentDelete"));
            Assert.Contains("alert('Employee category deleted successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_EmployeeCategorylist.aspx");
            // A single row's delete link removes one more category, the third one.
            web.PostBack(eventTarget: Target(web, "btnDelete", third));
            Assert.Contains("alert('Employee category deleted successfully.')", web.Html);
            web.Get("Masters/TA_UI_Master_EmployeeCategorylist.aspx");
            // The three deleted categories are gone and the untouched one is still listed.
            foreach (var gone in new[] { first, second, third }) Assert.DoesNotContain(gone, web.Html);
            Assert.Contains(kept, web.Html);
        }
    }

    [Fact]
    public void AGradeIsInUseWhileAnyTitleTakesItAndRestoringItIsRefusedWhileItsNameIsTakenAgain()
    {
        // The rest of this class calls the data classes directly, without the site.
        var generic = new GenericEventdata();
        string name = NewName();
        int grade = Grade(name), title = Title(NewName(), Company(), grade);
        // One title takes the grade, so it counts as in use once.
        Assert.Equal(1, generic.CountGrade(grade));
        new cls_Master_Title().DeleteTitles(title.ToString(), 1);
        // The title was deleted, yet the grade still counts it, so deleted titles keep a grade in
        // use.
        Assert.Equal(1, generic.CountGrade(grade));
        generic.TemporaryDeleteGrade(grade.ToString(), 1);
        // Once the grade is deleted, the Administrator read returns no row while SuperAdmin still
        // gets it.
        Assert.Equal(0, generic.Getgrade(grade, "Administrator").Tables[0].Rows.Count);
        Assert.Equal(1, generic.Getgrade(grade, "SuperAdmin").Tables[0].Rows.Count);
        // No other row has the name, so restoring the deleted grade finds no clash (0).
        Assert.Equal(0, generic.CheckGradeName_Update(grade));
        // A new live grade with the name in capitals makes the restore check report a clash, so
        // the name comparison ignores case.
        Grade(name.ToUpper());
        Assert.Equal(1, generic.CheckGradeName_Update(grade));
    }

    [Fact]
    public void TitleNamesAreCheckedPerCompanyAmongTheLiveOnesAndStoredWithTheirQuotesUndoubled()
    {
        var titles = new cls_Master_Title();
        // The apostrophe exercises quote handling. Insert and the insert check take the name with
        // its quotes doubled, and the row is stored with them single.
        string name = NewName() + "'s";
        int company = Company(), other = Company();
        titles.InsertTitleFirstDetails(name.Replace("'", "''"), "a ''quoted'' text", company, 0, Grade(NewName()), 1);
        Assert.Equal(1, titles.CheckTilteName_Insert(name.Replace("'", "''"), company));
        // The same name in another company is no clash, since the check runs within one company.
        Assert.Equal(0, titles.CheckTilteName_Insert(name, other));
        int id = Convert.ToInt32(Db.Scalar("select TitleId from TA_Tbl_Title where TitleName=@N", ("@N", name)));
        // The description was passed with doubled quotes and reads back with single ones.
        Assert.Equal("a 'quoted' text", titles.SelectTitleFirstDetailsById(id, "Administrator").Tables[0].Rows[0]["TitleDescription"]);
        titles.DeleteTitles(id.ToString(), 1);
        // After the delete the name is free again in its company, because only live titles count.
        Assert.Equal(0, titles.CheckTilteName_Insert(name, company));
        Title(name, company, 0);
        // A live title now holds the deleted title's name, so the restore check for the old id
        // reports the clash.
        Assert.Equal(1, titles.CheckTitleName_Update(id));
    }

    [Fact]
    public void WithoutTheGradeMasterTitlesTakeOneStandardGrade()
    {
        var titles = new cls_Master_Title();
        // Called twice to show the standard grade is made only once; the count below must stay 1.
        titles.CheckGradeNamesStandard();
        titles.CheckGradeNamesStandard();
        // With an empty argument the standard grades read back as a single row named Standard.
        var standard = titles.SelectGradesStandard("").Tables[0];
        Assert.Equal(1, standard.Rows.Count);
        Assert.Equal("Standard", standard.Rows[0]["Grade_Name"]);
        Assert.Equal(1, Convert.ToInt32(Db.Scalar("select count(*) from TA_Tbl_Grade where Grade_Name='Standard' and Is_Deleted=0")));
        var common = new cls_Common();
        // The license check gives 1 for one page number and 0 for the other.
        Assert.Equal(1, common.CheckPageExistsInLicense(228));
        Assert.Equal(0, common.CheckPageExistsInLicense(185));
    }

    [Fact]
    public void TypeNamesAreCheckedAmongTheOtherLiveTypesAndRestoringAClashingTypeIsRefused()
    {
        var types = new TypeEventData();
        string name = NewName();
        int id = Type(name);
        // "I" checks a new name against all live types, so the type just made is found.
        Assert.Equal(1, types.CheckDuplicate("I", name, 0).Tables[0].Rows.Count);
        // "U" with the type's own id leaves that row out, so keeping the same name on update is no
        // clash.
        Assert.Equal(0, types.CheckDuplicate("U", name, id).Tables[0].Rows.Count);
        types.DeleteType(id.ToString(), 1);
        // Once the type is deleted its name is free for a new insert.
        Assert.Equal(0, types.CheckDuplicate("I", name, 0).Tables[0].Rows.Count);
        // The two-argument form checks whether the deleted type may be restored; nothing holds its
        // name yet.
        Assert.Equal(0, types.CheckDuplicate("U", id).Tables[0].Rows.Count);
        // Adds a new live type under the deleted one's name.
        types.InsertUpdate("I", name, "1", 0, false);
        // Now restoring the old type would clash, so the check returns a row.
        Assert.Equal(1, types.CheckDuplicate("U", id).Tables[0].Rows.Count);
        // The deleted type is hidden from Administrator and still listed for SuperAdmin.
        Assert.Equal(0, types.SelectTypeList("Administrator").Tables[0].Select("TypeId=" + id).Length);
        Assert.Equal(1, types.SelectTypeList("SuperAdmin").Tables[0].Select("TypeId=" + id).Length);
    }

    [Fact]
    public void ACategoryKeepsItsHoursAndItsNameIsCheckedLikeATypes()
    {
        var categories = new CategoryEventData();
        string name = NewName();
        // Stores flexible true with 45.5 weekly, 4 Saturday, 8 weekday and 48 statutory hours,
        // read back below in that order.
        categories.InsertUpdate_Angler("I", name.Replace("'", "''"), "1", 0, true, 45.5m, 4m, 8m, 48m);
        int id = Convert.ToInt32(Db.Scalar("select CategoryId from TA_Tbl_EmployeeCategory where CategoryName=@N", ("@N", name)));
        var row = categories.SelectCategory(id).Tables[0].Rows[0];
        // Each stored value must come back with its type and value unchanged: a bool and four
        // decimals.
        Assert.Equal(new object[] { true, 45.5m, 4m, 8m, 48m }, new[] { row["IsFlexible"], row["MonToSat_WorkHrs"], row["Sat_WorkHrs"], row["WeekDay_WorkHrs"], row["ARMIS_WorkHrs"] });
        Assert.Equal(0, categories.CheckDuplicate("U", name, id).Tables[0].Rows.Count);
        int other = Category(NewName());
        // Another category's id with this name is a clash, so the update check works like the
        // types'.
        Assert.Equal(1, categories.CheckDuplicate("U", name, other).Tables[0].Rows.Count);
        categories.DeleteCategory(id.ToString(), 1);
        // A new live category takes the deleted one's name, so restoring the old id must report a
        // clash.
        categories.InsertUpdate_Angler("I", name, "1", 0, false, 40m, 0m, 8m, 48m);
        Assert.Equal(1, categories.CheckDuplicate("U", id).Tables[0].Rows.Count);
        // The permanent delete takes a comma-joined id list and removes both rows from the table.
        categories.DeletePermanentCategory(id + "," + other, 1);
        Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from TA_Tbl_EmployeeCategory where CategoryId in (@A, @B)", ("@A", id), ("@B", other))));
    }
}
