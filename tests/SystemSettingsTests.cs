using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>Date and time format, the auto-complete service, branding and its preview, language selection and the audit trail,
/// through the running site, then the rules of their business methods.</summary>
public class SystemSettingsTests : IDisposable
{
    const string Tag = "G36t";
    static readonly string[] FormatSettings = { "MDateFormat", "MTimeFormat", "IDateFormat", "ITimeFormat", "IsDomain", "DomainName", "DomainAdminUserName", "DomainAdminPassword" };
    readonly List<(string name, object value)> savedSettings = new List<(string, object)>();

    public SystemSettingsTests()
    {
        Clear();
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g36t', @P, 1, 1)", ("@P", Index.PasswordHash("g36t")));
        foreach (var name in FormatSettings)
            savedSettings.Add((name, Db.Scalar("select Setting_Value from TA_Tbl_Settings where Setting_Name=@N", ("@N", name))));
    }

    public void Dispose()
    {
        // The formats are global: put back what was there.
        foreach (var s in savedSettings)
            Db.Scalar(s.value == null ? "delete from TA_Tbl_Settings where Setting_Name=@N" : "replace into TA_Tbl_Settings(Setting_Name, Setting_Value) values(@N, @V)", ("@N", s.name), ("@V", s.value));
        Clear();
        Db.Scalar("delete from TA_Tbl_Login where Login_Name='g36t'; delete from TA_Tbl_EmployeeLingual where Employee_Auto_Id=1");
    }

    static void Clear()
    {
        var audit = new AuditTrailEventData();
        foreach (var table in new[] { "TA_Tbl_Employee", "TA_Tbl_Login", "TA_Tbl_UserGroup", "TA_Tbl_Settings" }) audit.TriggerCreation(table, "", "", "");
        Db.Scalar("delete from TA_Tbl_Audit_Field; delete from TA_Tbl_Audit_Table_Name; delete from TA_Tbl_AuditTrail where Table_Name='TA_Tbl_UserGroup'; " +
            "delete from TA_Tbl_UserGroup where GroupName like 'G36t%'; delete from TA_Tbl_MobileClockInOut where Employee_Code_Id like 'G36t%'; " +
            "delete m from TA_Tbl_ManualTimeEntry m join TA_Tbl_Employee e on e.Employee_Auto_Id=m.Employee_Auto_Id where e.Employee_Code_Id like 'G36t%'; delete from TA_Tbl_Employee where Employee_Code_Id like 'G36t%'; " +
            "delete from TA_Tbl_OrgLevel where Level_Name like 'G36t%'");
    }

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g36t", "g36t");
        return web;
    }

    static string Target(SiteClient web, string id) =>
        Regex.Match(web.Html, "(?:__doPostBack\\((?:'|&#39;)|WebForm_DoPostback\\(&quot;)([^'&]*" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;

    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    static string Employee(string name, string card, bool active = true, int level = 0) =>
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, SwipeCardNo, Is_Active, Level_Id) values(@C, @N, @S, @A, @L); select @C",
            ("@C", Tag + Guid.NewGuid().ToString("N").Substring(0, 6)), ("@N", name), ("@S", card), ("@A", active ? 1 : 0), ("@L", level == 0 ? (object)null : level)).ToString();

    [Fact]
    public void TheMobileClockInServiceSavesAClockInAndAClockOutAsApprovedEntriesAndRefusesABadDate()
    {
        string code = Tag + Guid.NewGuid().ToString("N").Substring(0, 6);
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name) values(@C, 'G36t Mobile')", ("@C", code));
        var web = new SiteClient();
        string Punch(string date, string time, string type) => web.PostJson("TimeCheckMobileWcfService.asmx/InsertMobileClockInAndOut",
            "{\"EmployeeId\":\"" + code + "\",\"punchDate\":\"" + date + "\",\"punchTime\":\"" + time + "\",\"punchType\":\"" + type + "\",\"UserId\":1,\"YearSettings_Id\":\"1\"}");
        Assert.Contains("\"responseMessage\":\"1\"", Punch("2026-03-02", "09:05", "Clock In"));
        Assert.Contains("\"responseMessage\":\"1\"", Punch("2026-03-02", "17:40", "Leave"));
        Assert.Contains("\"responseMessage\":\"-1\"", Punch("not a date", "09:00", "Clock In"));
        Assert.Equal("2026-03-02 09:05 - Approved;- 2026-03-02 17:40 Approved", Db.Scalar("select group_concat(concat_ws(' ', ifnull(m.ManualTimeEntry_InDate,'-'), " +
            "nullif(m.ManualTimeEntry_InTime,''), ifnull(m.ManualTimeEntry_OutDate,'-'), nullif(m.ManualTimeEntry_OutTime,''), m.ManualTimeEntry_Status) order by m.ManualTimeEntry_Id separator ';') " +
            "from TA_Tbl_ManualTimeEntry m join TA_Tbl_Employee e on e.Employee_Auto_Id=m.Employee_Auto_Id where e.Employee_Code_Id=@C", ("@C", code)));
        Assert.Equal("Shift In,Shift Out", Db.Scalar("select group_concat(Punch_Type order by MobileClockInOut_Id) from TA_Tbl_MobileClockInOut where Employee_Code_Id=@C", ("@C", code)));
    }

    [Fact]
    public void AMobileClockOutIsEnteredOnItsPunchDate()
    {
        string code = Employee("G36t Mobile", null), day = DateTime.Today.AddDays(-3).ToString("yyyy-MM-dd");
        string answer = new SiteClient().PostJson("TimeCheckMobileWcfService.asmx/InsertMobileClockInAndOut",
            "{\"EmployeeId\":\"" + code + "\",\"punchDate\":\"" + day + "\",\"punchTime\":\"17:40\",\"punchType\":\"Clock Out\",\"UserId\":1,\"YearSettings_Id\":\"1\"}");
        Assert.Contains("\"responseMessage\":\"1\"", answer);
        Assert.Equal(day, Db.Scalar("select date_format(m.ManualTimeEntry_Date, '%Y-%m-%d') from TA_Tbl_ManualTimeEntry m join TA_Tbl_Employee e " +
            "on e.Employee_Auto_Id=m.Employee_Auto_Id where e.Employee_Code_Id=@C", ("@C", code)));
    }

    [Fact]
    public void TheDatabaseConfigurationPageLeadsToTheLoginOnceTheDatabaseExistsAndItsChecksTellAConfiguredDatabase()
    {
        var web = new SiteClient();
        web.Get("TA_UI_Database_Configuration.aspx");
        Assert.EndsWith("/Index.aspx", web.Url.AbsolutePath);
        var common = new cls_Common();
        const string configured = "Data Source=127.0.0.1;Initial Catalog=timeattendance;User ID=ta;Password=ta";
        Assert.Equal("1", common.CheckDatabaseExists(configured));
        Assert.Equal("0", common.CheckDatabaseExists("Data Source=127.0.0.1;Initial Catalog=information_schema;User ID=ta;Password=ta"));
        Assert.Equal("0", common.CheckDatabaseExists("Data Source=127.0.0.1;Initial Catalog=timeattendance;User ID=ta;Password=wrong"));
        Assert.Equal(1, common.CheckSuperAdminUser(configured, "g36t", "g36t"));
        Assert.Equal(0, common.CheckSuperAdminUser(configured, "g36t", "admin"));
    }

    [Fact]
    public void DateTimeFormatPageSavesTheChosenFormatsAndSignsOut()
    {
        using (var web = LoggedIn())
        {
            web.Get("System%20Settings/System_DateTimeFormat.aspx");
            Assert.Contains("checked=\"checked\"", Regex.Match(web.Html, "<input[^>]*rbtnddmmmyy[^>]*>").Value);
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "DateFormat")] = "rbtnmmddyyyy", [Field(web, "TimeFormat")] = "rbtnhhmmsstt" }, Target(web, "btn_Add"));
            Assert.Contains("The date and time format has been saved", web.Html);
            Assert.Contains("location.replace('../Index.aspx')", web.Html);
            Assert.Equal("MM/dd/yyyy", Db.Scalar("select Setting_Value from TA_Tbl_Settings where Setting_Name='MDateFormat'"));
            Assert.Equal("hh:mm:ss tt", Db.Scalar("select Setting_Value from TA_Tbl_Settings where Setting_Name='ITimeFormat'"));
            // The session was ended: the page now sends the user to sign in.
            web.Get("System%20Settings/System_DateTimeFormat.aspx");
            Assert.DoesNotContain("rbtnmmddyyyy", web.Html);
        }
    }

    [Fact]
    public void AutoCompleteServiceAnswersTheReportFilterWithCardNumbers()
    {
        string card = Tag + "C" + Guid.NewGuid().ToString("N").Substring(0, 5);
        Employee(Tag + " card holder", card);
        using (var web = LoggedIn())
        {
            var answer = web.PostJson("AutoCompleteExtender.asmx/GetCardNoForReports", "{\"prefixText\":\"" + card + "\",\"count\":10}");
            Assert.Equal("{\"d\":[\"\\u0027" + card + "\\u0027\"]}", answer);
        }
    }

    [Fact]
    public void BrandingPageUploadsRefusesAndDeletesTheLogoAndThePreviewOpens()
    {
        var kept = Db.Scalar("select Cus_Image from TA_Tbl_CustomerLogo order by Logo_Id desc limit 1") as byte[];
        try
        {
            using (var web = LoggedIn())
            {
                web.Get("System%20Settings/System_Branding.aspx");
                string file = Field(web, "fp_Upload");
                web.PostBack(null, null, Target(web, "btn_Save"), null, "", new Dictionary<string, (string, byte[])> { [file] = ("logo.txt", new byte[] { 1, 2 }) });
                Assert.Contains("Select a GIF, JPEG, JPG or BMP file.", web.Html);
                var gif = new byte[] { 71, 73, 70, 56, 57, 97, 1, 0, 1, 0 };
                web.PostBack(null, null, Target(web, "btn_Save"), null, "", new Dictionary<string, (string, byte[])> { [file] = ("logo.Gif", gif) });
                Assert.Contains("Customer logo uploaded successfully.", web.Html);
                Assert.Equal(gif, (byte[])Db.Scalar("select Cus_Image from TA_Tbl_CustomerLogo"));
                web.Get("System%20Settings/System_Branding.aspx");
                Assert.Contains("value=\"1\"", Regex.Match(web.Html, "<input[^>]*hdnLogo[^>]*>").Value);
                web.PostBack(null, null, Target(web, "btn_Delete"));
                Assert.Contains("Customer logo deleted successfully", web.Html);
                Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_CustomerLogo")));
                web.Get("System%20Settings/BrandingPreview.aspx");
                Assert.Contains(Convert.ToString(Db.Scalar("select Employee_Name from TA_Tbl_Employee where Employee_Auto_Id=1")), Regex.Match(web.Html, "<span id=\"lblUser\">[^<]*").Value);
            }
        }
        finally
        {
            if (kept != null) new BrandingEventdata().InsertCustomerLogo(kept);
        }
    }

    [Fact]
    public void LanguagePageKeepsTheChoiceAndTheNextLoginUsesIt()
    {
        using (var web = LoggedIn())
        {
            web.Get("System%20Settings/System_MultiLingual.aspx");
            Assert.Contains(">English</option>", web.Html);
            web.PostBack(null, new Dictionary<string, string> { [Field(web, "ddlLanguage")] = "1" }, Target(web, "btn_Save"));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("select Language_Id from TA_Tbl_EmployeeLingual where Employee_Auto_Id=1")));
            Assert.Contains("txtUserName", web.Html);
            web.Login("g36t", "g36t");
            web.Get("System%20Settings/System_MultiLingual.aspx");
            Assert.Contains("value=\"1\"", Regex.Match(web.Html, "<option selected=\"selected\"[^>]*>").Value);
            Assert.Contains("value=\"1\"", Regex.Match(web.Html, "<input[^>]*hdnLanguage[^>]*>").Value);
        }
    }

    [Fact]
    public void AuditTrailPageSavesATickedTableAndItsTriggersRecordChanges()
    {
        using (var web = LoggedIn())
        {
            web.Get("System%20Settings/System_AuditTrail.aspx");
            string row = Regex.Match(web.Html, "<tr>(?:(?!<tr).)*?User groups(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Value;
            string check = Regex.Match(row, "name=\"([^\"]*chkListTable)\"").Groups[1].Value;
            web.PostBack(null, new Dictionary<string, string> { [check] = "on" }, check);
            web.PostBack(null, null, Target(web, "btnSave"));
            Assert.Contains("Audit trail has been configured.", web.Html);
            Assert.Equal(true, Db.Scalar("select Status from TA_Tbl_Audit_Table_Name where TableName='TA_Tbl_UserGroup'"));
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_Audit_Field f join TA_Tbl_Audit_Table_Name t on t.TableID=f.TableID where t.TableName='TA_Tbl_UserGroup' and f.FieldName='GroupName' and f.UpdateBit=1")));
            int id = Insert("insert into TA_Tbl_UserGroup(GroupName) values('G36t audited')");
            Assert.Equal("G36t audited", Db.Scalar("select New_Value from TA_Tbl_AuditTrail where Table_Name='TA_Tbl_UserGroup' and Operation='Insert' and Field_Name='GroupName' order by Audit_Id desc limit 1"));
            web.Get("System%20Settings/System_AuditTrail.aspx");
            row = Regex.Match(web.Html, "<tr>(?:(?!<tr).)*?User groups(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Value;
            Assert.Contains("checked=\"checked\"", row);
        }
    }

    [Fact]
    public void AutoCompleteListsOnlyActiveEmployeesExceptForReportsAndKeepsToTheUnit()
    {
        int unit = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, 'G36t unit', 1)");
        string prefix = Tag + "P" + Guid.NewGuid().ToString("N").Substring(0, 4);
        Employee("a", prefix + "1", true, unit);
        Employee("b", prefix + "2", false, unit);
        Employee("c", prefix + "3", true);
        var leave = new LeaveEventData();
        string[] Cards(DataSet ds) => ds.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["swipecardno"])).ToArray();
        Assert.Equal(new[] { prefix + "1", prefix + "3" }, Cards(leave.SelectAutoCompleteExtender(prefix, "CardNo", "1", "")));
        Assert.Equal(new[] { prefix + "1", prefix + "2", prefix + "3" }, Cards(leave.SelectAutoCompleteExtenderForReports(prefix, "CardNo", "1", "0")));
        Assert.Equal(new[] { prefix + "1", prefix + "2" }, Cards(leave.SelectAutoCompleteExtenderForReports(prefix, "CardNo", "1", unit.ToString())));
        // The typed text is no pattern: '%' matches nothing.
        Assert.Empty(Cards(leave.SelectAutoCompleteExtenderForReports(Tag + "%", "CardNo", "1", "")));
    }

    [Fact]
    public void EmployeeLanguageIsReplacedAndAnUnknownLanguageIsRefused()
    {
        var lingual = new MultiLingualEventData();
        Assert.Equal(0, lingual.InsertorUpdateEmployeeLingual(999999, 1));
        Assert.Equal(0, lingual.GetEmployeeLingual(1).Tables[0].Rows.Count);
        lingual.InsertorUpdateEmployeeLingual(1, 1);
        lingual.InsertorUpdateEmployeeLingual(1, 1);
        Assert.Equal("Resource_EN", lingual.GetEmployeeLingual(1).Tables[0].Rows[0]["Resource_File_Name"]);
    }

    [Fact]
    public void TriggersRecordOnlyChangedChosenFieldsAndKeepToOfferedTablesAndRealColumns()
    {
        var audit = new AuditTrailEventData();
        Assert.Equal(0, audit.TriggerCreation("TA_Tbl_Page", "Page_Id", "Page_Id", "Page_Id"));
        Assert.Equal(2, audit.TriggerCreation("TA_Tbl_UserGroup", "", "GroupName,NoSuchColumn,GroupName", "GroupName"));
        int id = Insert("insert into TA_Tbl_UserGroup(GroupName) values('G36t before')");
        Db.Scalar("update TA_Tbl_UserGroup set GroupName='G36t after' where UserGroup_Id=@I; update TA_Tbl_UserGroup set GroupName=GroupName where UserGroup_Id=@I; " +
            "delete from TA_Tbl_UserGroup where UserGroup_Id=@I", ("@I", id));
        var log = Db.Scalar("select group_concat(concat(Operation, ':', ifnull(Old_Value,''), '>', ifnull(New_Value,'')) order by Audit_Id separator '|') from TA_Tbl_AuditTrail " +
            "where Table_Name='TA_Tbl_UserGroup' and Field_Name='GroupName' and (Old_Value like 'G36t%' or New_Value like 'G36t%')");
        Assert.Equal("Update:G36t before>G36t after|Delete:G36t after>", log);
        Assert.Equal(0, audit.TriggerCreation("TA_Tbl_UserGroup", "", "", ""));
        Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from information_schema.TRIGGERS where TRIGGER_SCHEMA=database() and EVENT_OBJECT_TABLE='TA_Tbl_UserGroup'")));
    }

    [Fact]
    public void SavingATableAgainReplacesItsFields()
    {
        var audit = new AuditTrailEventData();
        Assert.False(audit.IsAuditTrailBeforeSaved());
        decimal first = Convert.ToDecimal(audit.InsertAuditTable("TA_Tbl_UserGroup", "User groups", true).Tables[0].Rows[0][0]);
        audit.InsertAuditField(first, "GroupName", "Group Name", true, false, false, true);
        decimal again = Convert.ToDecimal(audit.InsertAuditTable("TA_Tbl_UserGroup", "User groups", false).Tables[0].Rows[0][0]);
        Assert.Equal(first, again);
        Assert.True(audit.IsAuditTrailBeforeSaved());
        Assert.Empty(audit.SelectAllAuditColumnNames(again).Tables[0].Rows.Cast<DataRow>());
        Assert.Equal(false, audit.SelectAllAuditTableNames().Tables[0].Rows[0]["Status"]);
    }
}
