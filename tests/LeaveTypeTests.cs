/*
 * Drives the leave type and leave policy pages through a signed-in SiteClient, then calls
 * LeaveEventData and EmployeeEventData directly against the same database. Every row a test
 * creates has a name starting with "G16t" from NewName. Because xUnit builds a new instance for
 * each test, the constructor wipes such rows, with their leave applications and policy details,
 * before every test. The helpers insert rows with raw SQL and read back the new id, so a test can
 * set up states the pages cannot reach. Pages are driven by reading postback targets out of the
 * served HTML and posting form fields back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>Leave types and the leave policy list, through the running site, then their business rules.</summary>
public class LeaveTypeTests
{
    /// <summary>
    /// The constructor's like 'G16t%' patterns repeat this prefix literally, so changing it means
    /// changing them too.
    /// </summary>
    const string Tag = "G16t";

    /// <summary>
    /// Applications and policy details are deleted first because they are found by joining to the
    /// leave type's name. Deleting the types first would leave those rows unreachable by the join.
    /// </summary>
    public LeaveTypeTests()
    {
        Db.Scalar("delete a from TA_Tbl_LeaveApplication a join TA_Tbl_LeaveType t on t.LeaveType_Id=a.LeaveType_Id where t.LeaveType like 'G16t%'; " +
            "delete d from TA_Tbl_LeavePolicyDetails d join TA_Tbl_LeaveType t on t.LeaveType_Id=d.LeaveType_Id where t.LeaveType like 'G16t%'; " +
            "delete from TA_Tbl_LeaveType where LeaveType like 'G16t%'; delete from TA_Tbl_LeavePolicy where PolicyName like 'G16t%'");
    }

    /// <summary>
    /// The prefix plus the first 8 hex digits of a new GUID, for example "G16t" + "3f2a9c1b". This
    /// keeps repeated runs from tripping the unique-name checks.
    /// </summary>
    static string NewName() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// Appending select last_insert_id() to the same batch makes the one Scalar call return the new
    /// auto-increment id. Both statements therefore run on one connection.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// The bools are stored as 1 or 0, and the description is always 'd'.
    /// </summary>
    static int LeaveType(string name, bool countFactor = false, bool deleted = false) =>
        Insert("insert into TA_Tbl_LeaveType(LeaveType, LeaveDescription, CountFactor, Is_Deleted) values(@N, 'd', @C, @D)", ("@N", name), ("@C", countFactor ? 1 : 0), ("@D", deleted ? 1 : 0));

    static int Policy(string name, bool deleted = false) =>
        Insert("insert into TA_Tbl_LeavePolicy(PolicyName, Is_Deleted) values(@N, @D)", ("@N", name), ("@D", deleted ? 1 : 0));

    /// <summary>Signs in as an administrator of its own (the newest login of a name wins).</summary>
    static SiteClient LoggedIn()
    {
        // insert ignore skips the row when the g16t login already exists, so every test reuses it.
        // This class never deletes it.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g16t', 'ISMvKXpXpadDiUoOSoAfww==', 1, 1)");
        var web = new SiteClient();
        web.Login("g16t", "admin");
        return web;
    }

    /// <summary>
    /// Matches a postback call whose control name ends with the id, in three encodings:
    /// __doPostBack with a raw or HTML-encoded quote, or WebForm_DoPostback /
    /// WebForm_PostBackOptions with &amp;quot;. It captures the full name, such as
    /// "ctl00$...$btn_save". It returns "" when nothing matches.
    /// </summary>
    static string Target(SiteClient web, string id) =>
        Regex.Match(web.Html, "(?:__doPostBack\\((?:'|&#39;)|WebForm_DoPostback\\(&quot;|WebForm_PostBackOptions\\(&quot;)([^'&]*" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;

    // ---- Through the running site ----

    [Fact]
    public void AnAddedLeaveTypeShowsInTheListAndARepeatIsRefused()
    {
        string name = NewName();
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_MasterLeaveTypeAdd.aspx");
            web.PostBack(null, Fields(web, "txt_LeaveType", name, "txt_LeaveDesc", "Added by the test", "rbtnCountFactor", "0"), Target(web, "btn_save"));
            Assert.Contains("Leave type saved successfully", web.Html);
            web.Get("Masters/TA_UI_MasterLeaveTypeList.aspx");
            Assert.Contains(name, web.Html);
            Assert.Contains("Added by the test", web.Html);

            // Adding the same name a second time must be refused, and the table must still hold
            // one row with that name.
            web.Get("Masters/TA_UI_MasterLeaveTypeAdd.aspx");
            web.PostBack(null, Fields(web, "txt_LeaveType", name, "txt_LeaveDesc", "again", "rbtnCountFactor", "0"), Target(web, "btn_save"));
            Assert.Contains("Leave type already exists", web.Html);
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_LeaveType where LeaveType=@N", ("@N", name))));
        }
    }

    [Fact]
    public void AChangedLeaveTypeShowsInTheListAndItsViewShowsIt()
    {
        string name = NewName(), changed = NewName();
        int id = LeaveType(name);
        using (var web = LoggedIn())
        {
            // The modify page is loaded by LeaveId, and the old name must be on it before the
            // change is posted.
            web.Get("Masters/TA_UI_MasterLeaveTypeModify.aspx?LeaveId=" + id);
            Assert.Contains(name, web.Html);
            web.PostBack(null, Fields(web, "txt_LeaveType", changed, "txt_LeaveDesc", "Changed by the test", "ddlGender", "Female"), Target(web, "btn_save"));
            Assert.Contains("Leave type modified successfully", web.Html);
            web.Get("Masters/TA_UI_MasterLeaveTypeList.aspx");
            Assert.Contains(changed, web.Html);
            // Both names share the prefix but differ in their GUID part, so the old name cannot
            // appear inside the new one.
            Assert.DoesNotContain(name, web.Html);
            web.Get("Masters/TA_UI_MasterLeaveTypeView.aspx?LeaveId=" + id);
            Assert.Contains("Changed by the test", web.Html);
            Assert.Contains("Female", web.Html);
        }
    }

    [Fact]
    public void ALeaveTypeInUseCannotBeChangedFromTheList()
    {
        string name = NewName();
        int id = LeaveType(name);
        // One leave application against the type is enough to put it in use.
        Db.Scalar("insert into TA_Tbl_LeaveApplication(Employee_Auto_Id, LeaveType_Id, From_Date, To_Date, No_Of_Days, Application_Date) values(1, @T, curdate(), curdate(), 1, curdate())", ("@T", id));
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_MasterLeaveTypeList.aspx");
            // Splits the list into rows, each running from a <tr> to the nearest </tr> without
            // crossing another <tr>. Singleline lets . span newlines. First throws if no row holds
            // the name.
            string row = Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(name)).Value;
            // The edit button's target is taken from that row only, so another type's button is
            // never clicked.
            string edit = Regex.Match(row, "(?:&#39;|')([^'&]*EditLinkButton)(?:&#39;|')").Groups[1].Value;
            web.PostBack(null, null, edit);
            Assert.Contains("already in use and cannot be modified", web.Html);
        }
    }

    [Fact]
    public void TheLeavePageLinksTheListsAndThePolicyListShowsAPolicy()
    {
        string policy = NewName();
        // The policy goes straight into the table so that the list alone is under test.
        Policy(policy);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_MasterLeaveMain.aspx");
            Assert.Contains("TA_UI_MasterLeaveTypeList.aspx", web.Html);
            Assert.Contains("TA_UI_MasterLeavePolicyList.aspx", web.Html);
            web.Get("Masters/TA_UI_MasterLeavePolicyList.aspx");
            Assert.Contains(policy, web.Html);
        }
    }

    [Fact]
    public void APolicysViewFromTheListShowsItsRulesAndEachLeaveTypesRow()
    {
        string policy = NewName(), type = NewName();
        int id = Policy(policy), typeId = LeaveType(type);
        // Sets the rule columns and one detail row with 12, 3 and 4, so that each label on the
        // view can be matched to a known value.
        Db.Scalar("update TA_Tbl_LeavePolicy set Gender='Female', Permission_MaxHrs_Month='04:00', PermissionAfterLeave=1, OtDayWise=1, CompOffValidDays=30 where Policy_Id=@P; " +
            "insert into TA_Tbl_LeavePolicyDetails(Policy_Id, LeaveType_Id, MaxDays_applicable, MaxDays_avail, Spells) values(@P, @T, 12, 3, 4)", ("@P", id), ("@T", typeId));
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_MasterLeavePolicyList.aspx");
            // The href is read from the list rather than built, which proves the list links to
            // this policy's view. With no match it is "", and Get fetches "Masters/".
            string href = Regex.Match(web.Html, "href='(TA_UI_MasterLeavePolicyView.aspx\\?Policy_Id=" + id + ")'").Groups[1].Value;
            web.Get("Masters/" + href);
            Assert.Contains("<span id=\"lblPolicyName\">" + policy + "</span>", web.Html);
            Assert.Contains("<span id=\"lbl_Gender\">Female</span>", web.Html);
            Assert.Contains("<span id=\"lblMaxHrsMonth\">04:00</span>", web.Html);
            // chkAfterLeave is expected checked and chkBeforeLeave unchecked from
            // PermissionAfterLeave=1, and rbt_DayWise from OtDayWise=1.
            Assert.Matches("id=\"chkAfterLeave\"[^>]*checked", web.Html);
            Assert.DoesNotMatch("id=\"chkBeforeLeave\"[^>]*checked", web.Html);
            Assert.Matches("id=\"rbt_DayWise\"[^>]*checked", web.Html);
            Assert.Contains("<span id=\"lblValidsDaysText\">30</span>", web.Html);
            // Expects the type's name cell, then 12, then 3 and 4 further on. Without Singleline,
            // . does not cross newlines, so all of them must sit on one line of HTML.
            Assert.Matches("<td>" + type + "</td><td align=\"center\"><span>12</span></td>.*?<span>3</span>.*?<span>4</span>", web.Html);
        }
    }

    [Fact]
    public void TheRemotesAnswerTheirCallers()
    {
        string policy = NewName();
        int id = Policy(policy);
        using (var web = LoggedIn())
        {
            // Fetch returns the raw response text. The fresh policy has no Gender set and is still
            // listed for Male.
            Assert.Contains("<PolicyName>" + policy + "</PolicyName>", web.Fetch("Masters/AjaxLeavePolicy.aspx?EmployeeCategory=0&EmployeeType=0&Gender=Male&Religion=0"));
            Assert.Contains(policy, web.Fetch("Masters/LeavePolicy_Remote.aspx?controlID=3&Id=" + id + "&Policy=" + policy + "&Gender=Male&Religion=0&EmployeeCategory=0&EmployeeType=0"));
            // After the policy is set to Female, the remote asked with Male and another name
            // answers LeavePolicyNotExists.
            Db.Scalar("update TA_Tbl_LeavePolicy set Gender='Female' where Policy_Id=@P", ("@P", id));
            Assert.Equal("LeavePolicyNotExists", web.Fetch("Masters/LeavePolicy_Remote.aspx?controlID=3&Id=" + id + "&Policy=x&Gender=Male&Religion=0&EmployeeCategory=0&EmployeeType=0"));
            // -5 is an employee id that no row in these tests uses.
            Assert.Equal("0", web.Fetch("Masters/LeavePolicy_RemoteDelete.aspx?EmpID=-5&LeavePolicyFromDate=01-Jan-2020&LeavePolicyToDate=31-Dec-2020"));
            Assert.Contains("tbl_LeavePolicy", web.Fetch("Masters/LeavePolicy_RemoteView.aspx?EmpID=-5"));
            // A Details value of "undefined" is answered with EmptyFail.
            Assert.Equal("EmptyFail", web.Fetch("Masters/EmpLeave_Remote.aspx?Details=undefined&validationDate=x&DOJDate="));
        }
    }

    [Fact]
    public void ThePolicyRemoteAnswersForAnEmployeeWithoutAJoiningDate()
    {
        string policy = NewName();
        int id = Policy(policy), typeId = LeaveType(NewName());
        // The detail row sets only MaxDays_applicable.
        Db.Scalar("insert into TA_Tbl_LeavePolicyDetails(Policy_Id, LeaveType_Id, MaxDays_applicable) values(@P, @T, 12)", ("@P", id), ("@T", typeId));
        // Details packs the from date, the to date and the policy id with commas, and
        // validationDate joins two dates with '*'. DOJDate is left empty, which is the case under
        // test.
        using (var web = LoggedIn())
            Assert.Contains("<b>" + policy + "</b>", web.Fetch("Masters/EmpLeave_Remote.aspx?Details=01-Jan-2026,31-Dec-2026," + id + "&validationDate=01-Jan-2026*31-Dec-2026&DOJDate="));
    }

    // ---- Business rules ----

    [Fact]
    public void NameChecksCountOnlyOtherLiveTypesAndUndoTheDoubledQuote()
    {
        // From here the data classes are called directly, with no site.
        var leave = new LeaveEventData();
        // The trailing "'s" puts a quote into the name, to check how the name checks handle it.
        string name = NewName() + "'s";
        int id = LeaveType(name);
        // Passing the name with its quote doubled still finds the stored single-quoted row, so the
        // check undoes the doubling.
        Assert.Equal(1, leave.CheckLeaveType_Insert(name.Replace("'", "''")));
        // The update check leaves out the row with the given id, so a type never clashes with
        // itself.
        Assert.Equal(0, leave.CheckLeaveType_Update(name.Replace("'", "''"), id));
        Db.Scalar("update TA_Tbl_LeaveType set Is_Deleted=1 where LeaveType_Id=@I", ("@I", id));
        // Once the type is soft-deleted it no longer counts as a duplicate.
        Assert.Equal(0, leave.CheckLeaveType_Insert(name));
    }

    [Fact]
    public void OnlyOneLiveLeaveTypeMayCount()
    {
        var leave = new LeaveEventData();
        // Clears CountFactor on any G16t rows so that the baseline counts only other types.
        Db.Scalar("update TA_Tbl_LeaveType set CountFactor=0 where LeaveType like 'G16t%'");
        // The first comma-separated field of the result is a count. For example, "2,..." before
        // becomes "3,..." after one counting type is added, and "2,..." again when that type's id
        // is passed and it is left out.
        string before = leave.CheckCountFacorLeaveTypes(0);
        int others = Convert.ToInt32(before.Split(',')[0]);
        string name = NewName();
        int id = LeaveType(name, countFactor: true);
        string after = leave.CheckCountFacorLeaveTypes(0);
        Assert.Equal(others + 1, Convert.ToInt32(after.Split(',')[0]));
        Assert.Contains(name, after);
        Assert.Equal(others, Convert.ToInt32(leave.CheckCountFacorLeaveTypes(id).Split(',')[0]));
    }

    [Fact]
    public void DeleteRestoreAndPermanentDeleteFollowUseAndNames()
    {
        var leave = new LeaveEventData();
        string name = NewName();
        int a = LeaveType(name), b = LeaveType(NewName());
        // Both ids go in one comma-separated list and are soft-deleted together, and 1 is passed
        // as the user.
        leave.Delete_LeaveTypes(a + "," + b, 1);
        Assert.Equal(0, leave.CheckLeaveType_Insert(name));
        // A live namesake of a is created, so restoring a would give two live types with that
        // name.
        LeaveType(name);
        // Only a has a live namesake, so the restore check answers 1 for a and 0 for b.
        Assert.Equal(1, leave.CheckRestoreLeaveType(a));
        Assert.Equal(0, leave.CheckRestoreLeaveType(b));
        leave.RestoreLeaveTypes(b.ToString(), 1);
        Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select Is_Deleted from TA_Tbl_LeaveType where LeaveType_Id=@I", ("@I", b))));

        Db.Scalar("insert into TA_Tbl_LeaveApplication(Employee_Auto_Id, LeaveType_Id, From_Date, To_Date, No_Of_Days, Application_Date) values(1, @T, curdate(), curdate(), 1, curdate())", ("@T", b));
        // b now has a leave application, so it is in use.
        Assert.Equal(1, leave.CheckLeaveType_LeaveApp(b));
        // The permanent-delete check over "a,b" answers 1 because b in the list is in use.
        Assert.Equal(1, leave.CheckPermanentDeleteLeaveTypes(a + "," + b));
        // a alone is permanently deleted and its row is gone.
        leave.PermanentDeleteLeaveTypes(a.ToString(), 1);
        Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_LeaveType where LeaveType_Id=@I", ("@I", a))));
    }

    [Fact]
    public void ALeaveTypeInALivePolicyIsInUse()
    {
        var leave = new LeaveEventData();
        int type = LeaveType(NewName()), policy = Policy(NewName());
        // A type starts out in no policy.
        Assert.Equal(0, leave.CheckLeaveType(type));
        Db.Scalar("insert into TA_Tbl_LeavePolicyDetails(Policy_Id, LeaveType_Id, MaxDays_applicable) values(@P, @T, 12)", ("@P", policy), ("@T", type));
        Assert.Equal(1, leave.CheckLeaveType(type));
        Db.Scalar("update TA_Tbl_LeavePolicy set Is_Deleted=1 where Policy_Id=@P", ("@P", policy));
        // Once the policy is soft-deleted, the type counts as unused again.
        Assert.Equal(0, leave.CheckLeaveType(type));
    }

    [Fact]
    public void APolicyIsRestoredOnlyWithoutALiveNamesakeAndDeletedOnlyWhenNoEmployeeHoldsIt()
    {
        var leave = new LeaveEventData();
        string name = NewName();
        int old = Policy(name, deleted: true);
        // A deleted policy with no live namesake has a duplicate Count of 0, so it can be
        // restored.
        Assert.Equal(0, Convert.ToInt32(leave.CheckLeavePolicyDuplicate(old).Tables[0].Rows[0]["Count"]));
        int live = Policy(name);
        Assert.Equal(1, Convert.ToInt32(leave.CheckLeavePolicyDuplicate(old).Tables[0].Rows[0]["Count"]));
        // Removing the live namesake clears the way for the restore.
        leave.PermanentDeleteLeavePolicies(live.ToString(), 1);
        leave.RestoreLeavePolicies(old.ToString(), 1);
        Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select Is_Deleted from TA_Tbl_LeavePolicy where Policy_Id=@P", ("@P", old))));

        // Assigning the policy to employee -16 puts it in use.
        Db.Scalar("insert into TA_Tbl_EmpLeavePolicy(Employee_Auto_Id, Policy_Id) values(-16, @P)", ("@P", old));
        try
        {
            Assert.Equal(1, leave.CheckLeavePolicy(old));
            // Permanent delete of a policy in use is refused, and its row stays.
            leave.PermanentDeleteLeavePolicies(old.ToString(), 1);
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_LeavePolicy where Policy_Id=@P", ("@P", old))));
        }
        finally { Db.Scalar("delete from TA_Tbl_EmpLeavePolicy where Employee_Auto_Id=-16"); }
    }

    [Fact]
    public void APolicyPeriodWithALeaveTakenInItIsInUse()
    {
        var emp = new EmployeeEventData();
        int type = LeaveType(NewName());
        // Employee -16 has two days of leave, 2 and 3 March 2020.
        Db.Scalar("insert into TA_Tbl_LeaveApplication(Employee_Auto_Id, LeaveType_Id, From_Date, To_Date, No_Of_Days) values(-16, @T, '2020-03-02', '2020-03-03', 2)", ("@T", type));
        try
        {
            // 1 January to 2 March overlaps the leave's first day, so the period is in use. 4
            // March to 31 December lies after the leave, so it is not.
            Assert.Equal(1, emp.CheckLeaveAndPermissionIsExistsWhileDeleteEmpLeavePolicy(-16, "2020-01-01", "2020-03-02"));
            Assert.Equal(0, emp.CheckLeaveAndPermissionIsExistsWhileDeleteEmpLeavePolicy(-16, "2020-03-04", "2020-12-31"));
            // Leave_Taken totals No_Of_Days, giving 2.
            Assert.Equal(2m, Convert.ToDecimal(emp.GetCurrentLeaveQuota(-16, type).Tables[0].Rows[0]["Leave_Taken"]));
        }
        finally { Db.Scalar("delete from TA_Tbl_LeaveApplication where Employee_Auto_Id=-16"); }
    }
}
