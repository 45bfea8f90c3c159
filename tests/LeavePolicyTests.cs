/*
 * Exercises adding, changing and deleting leave policies on the running site, then calls
 * LeaveEventData directly for its gender filter, name clash and save rules. Every policy and leave
 * type name comes from NewName with the G17t prefix. The constructor deletes all such rows before
 * each test, details before their parents. Site tests log in, read control names out of the
 * returned HTML with Target, RowOf and Field, fill one grid row through Row, then check the
 * database and the list page. Nothing is deleted afterwards, so the rows remain until the next
 * instance's constructor runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>Leave policy add and modify, through the running site, then their business rules.</summary>
public class LeavePolicyTests
{
    public LeavePolicyTests()
    {
        // Details are deleted through both their policy and their leave type, which also catches
        // rows that tie a G17t type to some other policy. Both joins run before the policies and
        // types they join to are deleted.
        Db.Scalar("delete d from TA_Tbl_LeavePolicyDetails d join TA_Tbl_LeavePolicy p on p.Policy_Id=d.Policy_Id where p.PolicyName like 'G17t%'; " +
            "delete d from TA_Tbl_LeavePolicyDetails d join TA_Tbl_LeaveType t on t.LeaveType_Id=d.LeaveType_Id where t.LeaveType like 'G17t%'; " +
            "delete from TA_Tbl_LeavePolicy where PolicyName like 'G17t%'; delete from TA_Tbl_LeaveType where LeaveType like 'G17t%'");
    }

    /// <summary>
    /// The G17t prefix is what the constructor deletes by; eight hex characters from a new GUID
    /// keep each name distinct.
    /// </summary>
    static string NewName() => "G17t" + Guid.NewGuid().ToString("N").Substring(0, 8);

    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// CountFactor is stored as 1 or 0. Gender defaults to Both, the value the gender filter test
    /// expects to pass for every gender.
    /// </summary>
    static int LeaveType(string name, bool countFactor = false, string gender = "Both") =>
        Insert("insert into TA_Tbl_LeaveType(LeaveType, LeaveDescription, CountFactor, Gender) values(@N, 'd', @C, @G)", ("@N", name), ("@C", countFactor ? 1 : 0), ("@G", gender));

    /// <summary>Signs in as an administrator of its own (the newest login of a name wins).</summary>
    static SiteClient LoggedIn()
    {
        // insert ignore keeps an existing g17t login as it is, so repeated calls add no duplicate.
        // The login is tied to employee 1 and group 1.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g17t', 'ISMvKXpXpadDiUoOSoAfww==', 1, 1)");
        var web = new SiteClient();
        web.Login("g17t", "admin");
        return web;
    }

    /// <summary>
    /// Finds the full control name ending in id in any of three postback call forms the page may
    /// render: __doPostBack with a plain or HTML-encoded quote, WebForm_DoPostback, or
    /// WebForm_PostBackOptions. Returns an empty string when none matches.
    /// </summary>
    static string Target(SiteClient web, string id) =>
        Regex.Match(web.Html, "(?:__doPostBack\\((?:'|&#39;)|WebForm_DoPostback\\(&quot;|WebForm_PostBackOptions\\(&quot;)([^'&]*" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;

    /// <summary>The row number that the policy grid gives this leave type (its controls' ids end in it).</summary>
    static string RowOf(SiteClient web, string leaveType) =>
        Regex.Matches(web.Html.Substring(0, web.Html.IndexOf(">" + leaveType + "<")), "\\$Applicable(\\d+)\"").Cast<Match>().Last().Groups[1].Value;

    /// <summary>Ticks the leave type's row and types its applicable days, days per spell and spells a year.</summary>
    static Dictionary<string, string> Row(SiteClient web, string leaveType, string days, Dictionary<string, string> fields)
    {
        // Field resolves each grid control's full posted name from the page. The other values are
        // the same as those the Policy helper writes: 5, 1 and 4.
        string n = RowOf(web, leaveType);
        fields[Field(web, "Applicable" + n)] = "on";
        fields[Field(web, "total" + n)] = days;
        fields[Field(web, "Max" + n)] = "5";
        fields[Field(web, "Min" + n)] = "1";
        fields[Field(web, "Spell" + n)] = "4";
        // Returns the same dictionary it was given, so the policy name field and the row travel in
        // one post.
        return fields;
    }

    /// <summary>
    /// Gives 0 when no policy has the name, and the newest id when there are several.
    /// </summary>
    static int PolicyId(string name) => Convert.ToInt32(Db.Scalar("select ifnull(max(Policy_Id),0) from TA_Tbl_LeavePolicy where PolicyName=@N", ("@N", name)));

    // ---- Through the running site ----

    [Fact]
    public void AnAddedPolicyShowsInTheListAndARepeatedNameIsRefused()
    {
        string name = NewName(), type = NewName();
        LeaveType(type);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_MasterLeavePolicyAdd.aspx");
            // The View post is needed before saving, because the grid of leave types is only
            // rendered after it; the new type must be in that grid.
            web.PostBack(null, null, Target(web, "btn_View"));
            Assert.Contains(type, web.Html);
            web.PostBack(null, Row(web, type, "12", new Dictionary<string, string> { [Field(web, "txt_PolicyName")] = name }), Target(web, "btn_save"));
            Assert.Contains("Leave policy saved successfully", web.Html);
            Assert.Equal(12L, Convert.ToInt64(Db.Scalar("select MaxDays_applicable from TA_Tbl_LeavePolicyDetails where Policy_Id=@P", ("@P", PolicyId(name)))));
            web.Get("Masters/TA_UI_MasterLeavePolicyList.aspx");
            Assert.Contains(name, web.Html);

            web.Get("Masters/TA_UI_MasterLeavePolicyAdd.aspx");
            web.PostBack(null, null, Target(web, "btn_View"));
            web.PostBack(null, Row(web, type, "12", new Dictionary<string, string> { [Field(web, "txt_PolicyName")] = name }), Target(web, "btn_save"));
            Assert.Contains("Policy name already exists", web.Html);
            // The refused second save leaves exactly one policy of that name.
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_LeavePolicy where PolicyName=@N", ("@N", name))));
        }
    }

    static int Policy(string name, int leaveTypeId, int days)
    {
        int id = Insert("insert into TA_Tbl_LeavePolicy(PolicyName) values(@N)", ("@N", name));
        // Writes a policy straight to the database, with one detail row for the given leave type
        // and days, for tests that start from an existing policy.
        Db.Scalar("insert into TA_Tbl_LeavePolicyDetails(Policy_Id, LeaveType_Id, MaxDays_applicable, MaxDays_avail, MinDays_avail, Spells) values(@P, @T, @D, 5, 1, 4)",
            ("@P", id), ("@T", leaveTypeId), ("@D", days));
        return id;
    }

    [Fact]
    public void AChangedPolicyShowsInTheList()
    {
        string name = NewName(), changed = NewName(), type = NewName();
        int id = Policy(name, LeaveType(type), 10);
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_MasterLeavePolicyModify.aspx?Policy_Id=" + id);
            Assert.Contains(name, web.Html);
            // The modify page loads the stored 10 days into that type's total field before
            // anything is posted.
            Assert.Equal("10", SiteClient.FormValues(web.Html)[Field(web, "total" + RowOf(web, type))]);
            web.PostBack(null, Row(web, type, "15", new Dictionary<string, string> { [Field(web, "txt_PolicyName")] = changed }), Target(web, "btn_save"));
            Assert.Contains("Leave policy modified successfully", web.Html);
            Assert.Equal(15L, Convert.ToInt64(Db.Scalar("select MaxDays_applicable from TA_Tbl_LeavePolicyDetails where Policy_Id=@P", ("@P", id))));
            web.Get("Masters/TA_UI_MasterLeavePolicyList.aspx");
            Assert.Contains(changed, web.Html);
            // The old name is gone from the list, so the rename replaced it rather than adding a
            // second policy.
            Assert.DoesNotContain(name, web.Html);
        }
    }

    [Fact]
    public void APolicyDeletedFromItsRowByAGroupOtherThanSuperAdminIsKeptAsDeleted()
    {
        string name = NewName();
        int id = Policy(name, LeaveType(NewName()), 5);
        // g17u sits in the group Db.AdministratorGroup returns, which is not SuperAdmin; the
        // password hash is the same one g17t uses.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g17u', 'ISMvKXpXpadDiUoOSoAfww==', 1, @G)", ("@G", Db.AdministratorGroup()));
        using (var web = new SiteClient())
        {
            web.Login("g17u", "admin");
            web.Get("Masters/TA_UI_MasterLeavePolicyList.aspx");
            // Picks the list's table row that holds the policy name, matching from a <tr> to its
            // </tr> without passing another <tr>, so the delete button found is this policy's own.
            string row = Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(name)).Value;
            web.PostBack(null, null, Regex.Match(row, "(?:&#39;|')([^'&]*btnDelete)(?:&#39;|')").Groups[1].Value);
            Assert.Contains("Leave policy deleted successfully", web.Html);
            // Deleting marks the policy with Is_Deleted = 1 and keeps the row, and the list then
            // hides it.
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select Is_Deleted from TA_Tbl_LeavePolicy where Policy_Id=@P", ("@P", id))));
            web.Get("Masters/TA_UI_MasterLeavePolicyList.aspx");
            Assert.DoesNotContain(name, web.Html);
        }
    }

    // ---- Business rules ----

    static List<string> Types(DataSet ds) => ds.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["LeaveType"])).ToList();

    [Fact]
    public void TheLeaveTypesOfferedFollowTheGenderChosen()
    {
        string female = NewName(), both = NewName();
        LeaveType(female, gender: "Female");
        LeaveType(both);
        var leave = new LeaveEventData();
        // The Male filter lists types for Both and leaves out the Female-only one.
        // SelectLeaveTypeDetails with an empty filter lists every type.
        var forMale = Types(leave.SelectLeavePolicyDetails("", "0", "0", "Male", "0"));
        Assert.Contains(both, forMale);
        Assert.DoesNotContain(female, forMale);
        Assert.Contains(female, Types(leave.SelectLeavePolicyDetails("", "0", "0", "Female", "0")));
        Assert.Contains(female, Types(leave.SelectLeaveTypeDetails("")));
    }

    [Fact]
    public void APolicyNameClashesOnlyWithOtherLivePolicies()
    {
        string name = NewName();
        int id = Policy(name, LeaveType(NewName()), 3);
        var leave = new LeaveEventData();
        // LeavePolicyName counts live policies with the name. CheckPolicyName gives 0 for the
        // policy's own id, so saving a policy under its unchanged name is no clash.
        Assert.Equal(1, leave.LeavePolicyName(name));
        Assert.Equal(0, leave.CheckPolicyName(id, name));
        Db.Scalar("update TA_Tbl_LeavePolicy set Is_Deleted=1 where Policy_Id=@P", ("@P", id));
        // Once the policy is marked deleted, its name no longer clashes.
        Assert.Equal(0, leave.LeavePolicyName(name));
    }

    [Fact]
    public void AnAddedPolicyKeepsItsSettingsAndFilters()
    {
        string name = NewName();
        int type = LeaveType(NewName(), countFactor: true);
        var leave = new LeaveEventData();
        leave.InsertLeavePolicy(name, "02:00", 3, "01:00", 1, 1, 0, 1, 0, "08:00", 2, 3, "Unknown", 4, "04:00", 30);
        // Takes the highest policy id, so it finds the one just added only if no other policy is
        // inserted in between.
        int id = leave.selectMAXLeavePolicyID();
        leave.InsertLeavePolicyDetails(id, type, 0, 0, 5, 1, 4, 0, true, 2, true, false, false, false, true, false, 20, 22, true, false, false, true, 0, 1);
        // A second detail for the same policy and type, differing only in MaxDays_avail (6 against
        // 5). One row with 6 remains, so the later save replaced the earlier one.
        leave.InsertLeavePolicyDetails(id, type, 0, 0, 6, 1, 4, 0, true, 2, true, false, false, false, true, false, 20, 22, true, false, false, true, 0, 1);
        DataRow p = leave.SelectLeavePolicyByID(id, "").Tables[0].Rows[0];
        Assert.Equal(name, p["PolicyName"]);
        Assert.Equal("2", Convert.ToString(p["EmployeeCategorys"]));
        // The policy was saved with the gender argument Unknown and reads back as Both.
        Assert.Equal("Both", p["Gender"]);
        Assert.Equal("True", Convert.ToString(p["PermissionBeforeLeave"]));
        Assert.Equal("04:00", p["OtMinHrs"]);
        Assert.Equal(30, Convert.ToInt32(p["CompOffValidDays"]));
        var details = leave.SelectLeavePolicyDetails(id).Tables[0];
        Assert.Single(details.Rows);
        Assert.Equal("6", Convert.ToString(details.Rows[0]["MaxDays_avail"]));
        Assert.Equal("True", Convert.ToString(details.Rows[0]["Carry_ToNextYear"]));
        leave.PermanentDeleteLeavePolicyDetails(id);
        Assert.Empty(leave.SelectLeavePolicyDetails(id).Tables[0].Rows);
    }
}
