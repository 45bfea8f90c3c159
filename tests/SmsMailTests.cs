/*
 * Drives the SMS and mail screens through the signed-in site, then calls SMSNotification,
 * cls_Common and ShiftExchange directly to check their rules. Helpers insert templates, groups and
 * employees named with the tag, find grid rows and postback targets in the returned HTML, and open
 * pages through the landing menu. Sent SMS are checked in the JSON log under .run/sms, and mails
 * in the files under .run/mail. The constructor and Dispose clear tagged rows. Dispose also writes
 * the seed gateway back, and the mail page test restores Web.config, so later tests find the
 * settings unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>The SMS configuration, templates, receivers and log, and the mail configuration, through the running site
/// (an SMS reaches the gateway stand-in, a mail the mail sink), then the rules of their business methods.</summary>
public class SmsMailTests : IDisposable
{
    // What the tests type in starts with the tag (template, group and employee names); each test first clears what earlier runs left.
    const string Tag = "G15t";
    /// <summary>
    /// xUnit builds a new class instance for each test, so each test works with its own
    /// SMSNotification.
    /// </summary>
    readonly SMSNotification sms = new SMSNotification();

    public SmsMailTests()
    {
        Clear();
        // `insert ignore` keeps a "g15t" login that already exists; the login is put in the
        // administrator group.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g15t', 'ISMvKXpXpadDiUoOSoAfww==', 1, @G)", ("@G", Db.AdministratorGroup()));
    }

    public void Dispose()
    {
        Clear();
        // The login is removed only after Clear, and the gateway is reset last because the first
        // test changes it.
        Db.Scalar("delete from TA_Tbl_Login where Login_Name='g15t'");
        // The seed's gateway: the stand-in on this machine.
        sms.UpdatingGatewayDetails("http://127.0.0.1:8091/sms", "to", "text", "9800000000", 1);
    }

    /// <summary>
    /// Logins of tagged employees are deleted before the employees they join to.
    /// </summary>
    static void Clear() =>
        Db.Scalar("delete from TA_Tbl_SMSTemplate where TemplateName like 'G15t%'; delete from TA_Tbl_SMSLog where TemplateName like 'G15t%'; " +
            "delete l from TA_Tbl_Login l join TA_Tbl_Employee e on e.Employee_Auto_Id=l.Employee_Auto_Id where e.Employee_Code_Id like 'G15t%'; " +
            "delete from TA_Tbl_Employee where Employee_Code_Id like 'G15t%'; delete from TA_Tbl_UserGroup where GroupName like 'G15t%'");

    /// <summary>
    /// The result looks like "G15t list 3f9a1c"; the random part keeps names from repeated runs
    /// apart.
    /// </summary>
    static string NewName(string what) => Tag + " " + what + " " + Guid.NewGuid().ToString("N").Substring(0, 6);

    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// The default message uses every tag GetReceiversDetails fills in, and Status defaults to 0,
    /// which the list shows as "Disabled".
    /// </summary>
    static int Template(string name, string message = "Dear {User Name}, {Employee Name} ({Employee Code}) {Period} {Leave Type} {No Of Days}",
        string receivers = "", bool enabled = false, bool toEmployee = false) =>
        Insert("insert into TA_Tbl_SMSTemplate(TemplateName, Message, Tags, Receivers, Status, ToEmployee) values(@N, @M, '{User Name}', @R, @S, @E)",
            ("@N", name), ("@M", message), ("@R", receivers), ("@S", enabled ? 1 : 0), ("@E", toEmployee ? 1 : 0));

    static int Group(string name) => Insert("insert into TA_Tbl_UserGroup(GroupName) values(@N)", ("@N", name));

    /// <summary>An employee (code: the tag and a number) in the user groups of a comma list, or with a login in a group.</summary>
    static string Employee(string name, string mobile, string groupIds = null, int loginGroup = 0, bool active = true)
    {
        // The code has no space, for example "G15t3f9a1c"; Clear matches it with `like 'G15t%'`.
        string code = Tag + Guid.NewGuid().ToString("N").Substring(0, 6);
        int id = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Mobile_Number, UserGroup_Ids, Is_Active) values(@C, @N, @M, @G, @A)",
            ("@C", code), ("@N", name), ("@M", mobile), ("@G", groupIds), ("@A", active ? 1 : 0));
        // A login is added only when a group is given; its lower-cased code becomes the login
        // name, and its password is never used to sign in.
        if (loginGroup > 0)
            Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values(@L, 'x', @E, @G)", ("@L", code.ToLower()), ("@E", id), ("@G", loginGroup));
        return code;
    }

    /// <summary>Signs in as an administrator of its own (the newest login of a name wins, so other tests' admin logins don't end this session).</summary>
    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g15t", "admin");
        return web;
    }

    /// <summary>The postback target of a link button with this id (plain, or with its validation), in the grid row that shows the text (or anywhere).</summary>
    static string Target(SiteClient web, string id, string rowText = null) =>
        Regex.Match(rowText == null ? web.Html : RowHtml(web, rowText), "(?:__doPostBack\\((?:'|&#39;)|WebForm_DoPostback\\(&quot;)([^'&]*" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;

    /// <summary>
    /// The pattern takes a `&lt;tr&gt;` up to the first `&lt;/tr&gt;` with no other `&lt;tr` in
    /// between, so it yields the innermost row. Singleline lets the match cross line breaks, and
    /// First throws when no row holds the text.
    /// </summary>
    static string RowHtml(SiteClient web, string text) =>
        Regex.Matches(web.Html, "<tr[^>]*>(?:(?!<tr).)*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(text)).Value;

    /// <summary>
    /// Tags become spaces so that neighbouring cell texts stay apart for Contains.
    /// </summary>
    static string Row(SiteClient web, string text) => Regex.Replace(RowHtml(web, text), "<[^>]*>", " ");

    static void FromMenu(SiteClient web, string entry)
    {
        // The menu is read from the landing page, so the test follows the link the menu really
        // offers.
        web.Get("landing.aspx");
        var href = Regex.Match(web.Html, "<li id='" + entry + "'><a href='([^']*)'").Groups[1].Value;
        // The href is resolved against the current URL; the leading slash is dropped because Get
        // takes a path relative to the site.
        web.Get(new Uri(web.Url, href).PathAndQuery.TrimStart('/'));
    }

    /// <summary>A folder of the project (web, .run/sms ...), found upwards from the tests' folder.</summary>
    static string Project(string path)
    {
        // The search climbs parent folders until one holds start.sh, and it throws when the drive
        // root is passed without finding it.
        for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            if (File.Exists(Path.Combine(dir.FullName, "start.sh"))) return Path.Combine(dir.FullName, path);
        throw new DirectoryNotFoundException(path);
    }

    /// <summary>The gateway stand-in's record (one JSON line) of the SMS that carries the text.</summary>
    static string GatewayRecord(string text) =>
        File.ReadAllLines(Project(".run/sms/sms.log")).LastOrDefault(l => l.Contains(text)) ?? "";

    // ---- Through the running site ----

    [Fact]
    public void TheSmsConfigurationIsSavedAndAnSmsThroughItReachesTheGateway()
    {
        using (var web = LoggedIn())
        {
            FromMenu(web, "Menu_SMSConfiguration");
            Assert.EndsWith("/Masters/SMS_Configuration.aspx", web.Url.AbsolutePath);
            // An empty service URL must be refused with an alert before anything is stored.
            web.PostBack(fields: Fields(web, "txt_Gateway", ""), eventTarget: Target(web, "btn_save"));
            Assert.Contains("alert('Please enter the service URL.')", web.Html);
            // The URL keeps its own query ("account=G15t"); the later gateway record checks that
            // this query survives beside the posted keys.
            web.PostBack(fields: Fields(web, "txt_Gateway", "http://127.0.0.1:8091/sms?account=G15t", "txtDesignation", "number", "txtMsgkey", "body", "txtphNo", "9812345678"),
                eventTarget: Target(web, "btn_save"));
            Assert.Contains("alert('SMS gateway configuration saved successfully.')", web.Html);
            // The page is loaded afresh so that the values asserted are the stored ones, not what
            // was just posted.
            web.Get("Masters/SMS_Configuration.aspx");
            var values = SiteClient.FormValues(web.Html);
            Assert.Equal("http://127.0.0.1:8091/sms?account=G15t", values[Field(web, "txt_Gateway")]);
            Assert.Equal("number", values[Field(web, "txtDesignation")]);
            Assert.Equal("9812345678", values[Field(web, "txtphNo")]);
        }
        // The gateway is read back from the database, so this send uses exactly what the page
        // saved.
        DataRow gateway = sms.SelectGatewayDetails().Tables[0].Rows[0];
        string text = "Hello " + NewName("receiver");
        // text.Substring(6) drops "Hello ", so with the user name put into "Hello {User Name}" the
        // sent body equals text; for example "Hello G15t receiver 3f9a1c".
        Assert.True(sms.SendSMSNotifications(Convert.ToString(gateway["ServiceUrl"]), Convert.ToString(gateway["DestinationKey"]), Convert.ToString(gateway["MessageKey"]),
            text.Substring(6), "Hello {User Name}", Convert.ToString(gateway["PhNo"]), "ADMIN", NewName("template"), "ADMIN"));
        // The last log line holding the unique text is this send's record; an empty string makes
        // the asserts below fail.
        string record = GatewayRecord(text);
        Assert.Contains("\"path\": \"/sms\"", record);
        Assert.Contains("\"account\": \"G15t\"", record);
        Assert.Contains("\"number\": \"9812345678\"", record);
        Assert.Contains("\"body\": \"" + text + "\"", record);
    }

    [Fact]
    public void TheTemplateListEnablesAndDisablesTheTickedTemplates()
    {
        string name = NewName("list");
        int id = Template(name);
        using (var web = LoggedIn())
        {
            FromMenu(web, "Menu_SMSTemplates");
            Assert.EndsWith("/Masters/SMS_TemplateList.aspx", web.Url.AbsolutePath);
            Assert.Contains("Disabled", Row(web, name));
            // With nothing ticked, the answer must be an alert and no change.
            web.PostBack(fields: Fields(web, "hdnSelectRow", ""), eventTarget: Target(web, "btn_Enable"));
            Assert.Contains("alert('Please select the records to enable.')", web.Html);
            web.PostBack(fields: Fields(web, "hdnSelectRow", id.ToString()), eventTarget: Target(web, "btn_Enable"));
            // The answer carries only an alert and a reload script, so the list is fetched again
            // to see the new status.
            Assert.Contains("alert('SMS template enabled successfully.');location.replace('SMS_TemplateList.aspx')", web.Html);
            web.Get("Masters/SMS_TemplateList.aspx");
            Assert.Contains("Enabled", Row(web, name));
            // The same hidden field of ticked ids drives Disable as well as Enable.
            web.PostBack(fields: Fields(web, "hdnSelectRow", id.ToString()), eventTarget: Target(web, "btn_Disable"));
            Assert.Contains("alert('SMS template disabled successfully.')", web.Html);
            web.Get("Masters/SMS_TemplateList.aspx");
            Assert.Contains("Disabled", Row(web, name));
        }
    }

    [Fact]
    public void TheTemplateModifyPageSavesTheReceiversAndMessageAndRefusesNoReceivers()
    {
        string name = NewName("modify");
        int id = Template(name);
        using (var web = LoggedIn())
        {
            // The landing page is visited before the list, as a user arrives there from the menu.
            web.Get("landing.aspx");
            web.Get("Masters/SMS_TemplateList.aspx");
            // The edit link of the template's own row leads to the modify page with that
            // template's id.
            web.PostBack(eventTarget: Target(web, "EditLinkButton", name));
            Assert.EndsWith("/Masters/SMS_TemplateModify.aspx?TemplateId=" + id, web.Url.PathAndQuery);
            // The receivers dialog is opened by script, and its quotes appear HTML-encoded as
            // &#39;.
            Assert.Contains("navi(&#39;SMSReceivers.aspx?TemplateID=" + id + "&#39;)", web.Html);
            // Empty receivers must be refused with an alert before saving.
            web.PostBack(fields: Fields(web, "txtReceivers", ""), eventTarget: Target(web, "smsbtn_save"));
            Assert.Contains("alert('Please enter the receivers.')", web.Html);
            web.PostBack(fields: Fields(web, "txtReceivers", "Administrator", "txtMessage", "G15t says hello to {User Name}", "txtTags", "{User Name}"),
                eventTarget: Target(web, "smsbtn_save"));
            Assert.Contains("alert('SMS template modified successfully.');location.replace('SMS_TemplateList.aspx');", web.Html);
            web.Get("Masters/SMS_TemplateList.aspx");
            Assert.Contains("G15t says hello to {User Name}", Row(web, name));
        }
        // The receivers are checked in the database because the list row shows only the message.
        Assert.Equal("Administrator", Convert.ToString(Db.Scalar("select Receivers from TA_Tbl_SMSTemplate where TemplateId=@Id", ("@Id", id))));
    }

    [Fact]
    public void TheReceiversDialogTicksTheTemplatesGroupsAndHandsTheChoiceToTheTemplatePage()
    {
        string group = NewName("group");
        // The template's receivers text is the group name, which the dialog must turn into a
        // ticked box.
        int groupId = Group(group), id = Template(NewName("receivers"), receivers: group);
        using (var web = LoggedIn())
        {
            web.Get("Masters/SMSReceivers.aspx?TemplateID=" + id);
            // The group named in the template is shown ticked; the administrator box, matched
            // next, has no checked attribute.
            Assert.Matches("name=\"chklstuserGroup\\$\\d+\" checked=\"checked\" value=\"" + groupId + "\"", web.Html);
            string admin = Regex.Match(web.Html, "name=\"(chklstuserGroup\\$\\d+)\" value=\"" + Db.AdministratorGroup() + "\"").Groups[1].Value;
            Assert.NotEmpty(admin);
            // Only the administrator box is posted, yet the answer fills the parent page with both
            // groups, administrator first: ids joined by ";" in hdnFilters and names in
            // txtReceivers.
            web.PostBack(fields: new Dictionary<string, string> { { admin, Db.AdministratorGroup().ToString() } }, eventTarget: Target(web, "btn_Ok"));
            Assert.Contains("getElementById('ctl00_BodyContentPH_hdnFilters').value='" + Db.AdministratorGroup() + ";" + groupId + "'", web.Html);
            Assert.Contains("getElementById('ctl00_BodyContentPH_txtReceivers').value='Administrator;" + group + "'", web.Html);
        }
    }

    [Fact]
    public void TheSmsLogListsTheSmsSentAndNotSentAndFiltersAndExportsThem()
    {
        string template = NewName("log");
        int id = Template(template);
        // A real send logs a "Sent" row with the number; InsertLogDetails then adds a "Not sent"
        // row with a reason without any send.
        Assert.True(sms.SendSMSNotifications("http://127.0.0.1:8091/sms", "to", "text", "Sam", "G15t sent to {User Name}", "9811100000", "ADMIN", template, "ADMIN"));
        sms.InsertLogDetails(template, "ADMIN", "ADMIN", false, "G15t never sent", "Mobile Number is not configured in employee master");
        using (var web = LoggedIn())
        {
            FromMenu(web, "Menu_SMSLogDetails");
            Assert.EndsWith("/Masters/SMS_LogDetails.aspx", web.Url.AbsolutePath);
            Assert.Contains("Sent", Row(web, "G15t sent to Sam"));
            Assert.Contains("9811100000", Row(web, "G15t sent to Sam"));
            Assert.Contains("Not sent", Row(web, "G15t never sent"));
            // Status "0" together with the template shows only the not-sent row, so the sent
            // message disappears.
            web.PostBack(fields: Fields(web, "ddlTemplate", id.ToString(), "ddlStatus", "0"), eventTarget: Target(web, "btn_Search"));
            Assert.Contains("Mobile Number is not configured in employee master", Row(web, "G15t never sent"));
            Assert.DoesNotContain("G15t sent to Sam", web.Html);
            // The CSV export answers with the data itself, header line first, in place of a page.
            web.PostBack(eventTarget: Target(web, "lnkbtnCSV"));
            Assert.StartsWith(" TemplateName , Message , TriggeredTimings , Receivers , Status , Reason", web.Html);
            Assert.Contains(template + ",G15t never sent,", web.Html);
        }
    }

    [Fact]
    public void TheMailConfigurationIsWrittenToTheSettings()
    {
        // Web.config is saved byte for byte so the finally block can put it back exactly.
        string config = Project("web/Web.config");
        byte[] original = File.ReadAllBytes(config);
        try
        {
            using (var web = LoggedIn())
            {
                FromMenu(web, "Menu_MailConfiguration");
                Assert.EndsWith("/System%20Settings/SystemSetting_MailConfiguration.aspx", web.Url.AbsolutePath);
                var values = SiteClient.FormValues(web.Html);
                // The page must show the mail server the settings already hold.
                Assert.Equal("127.0.0.1", values[Field(web, "txtIPAddress")]);
                Assert.Equal("2525", values[Field(web, "txtSMTPPort")]);
                // Choosing authentication with an empty user name must be refused before anything
                // is written.
                web.PostBack(fields: Fields(web, "Authentication", "rbtnAuthenticationYes", "txtUserName", ""), eventTarget: Target(web, "btn_Add"));
                Assert.Contains("alert('Please enter the user name.')", web.Html);
                // The save rewrites Web.config first; Mono then restarts the site at once, so the answer may not come back.
                web.PostBack(fields: Fields(web, "Authentication", "rbtnAuthenticationNo", "txtMailId", "g15t.sender@localhost"), eventTarget: Target(web, "btn_Add"));
            }
            // The file is read again after the save; the port was not posted as changed and must
            // stay 2525.
            Assert.Contains("<add key=\"FromId\" value=\"g15t.sender@localhost\" />", File.ReadAllText(config));
            Assert.Contains("<add key=\"SMTPPort\" value=\"2525\" />", File.ReadAllText(config));
        }
        finally
        {
            // The settings as they were; the site restarts on the change (as on the save): the next request waits for it.
            if (!File.ReadAllBytes(config).SequenceEqual(original)) File.WriteAllBytes(config, original);
            // The wait and the plain Index request give the restarted site time to answer before
            // the next test.
            System.Threading.Thread.Sleep(10000);
            using (var web = new SiteClient()) web.Get("Index.aspx");
        }
    }

    // ---- Rules of the business methods ----

    [Fact]
    public void AMailGoesAsHtmlToTheMailServerOfTheSettings()
    {
        // One second earlier, so a mail file written within the same second as the start still
        // counts.
        DateTime start = DateTime.Now.AddSeconds(-1);
        string subject = NewName("mail");
        new cls_Common().SendMail(new System.Net.Mail.MailMessage("g15t@localhost", "g15t.to@example.com", subject, "<b>G15t body</b>"));
        // Only files written since the start are read, and the unique subject picks out this mail.
        string mail = Directory.GetFiles(Project(".run/mail")).Where(f => File.GetLastWriteTime(f) >= start).Select(File.ReadAllText).FirstOrDefault(m => m.Contains(subject));
        Assert.NotNull(mail);
        Assert.Contains("g15t.to@example.com", mail);
        Assert.Contains("text/html", mail);
    }

    [Fact]
    public void AnSmsThatTheGatewayDoesNotTakeIsLoggedAsNotSentWithTheReason()
    {
        string template = NewName("fail");
        Template(template);
        // Port 9 refuses the connection and an empty URL is never tried; both return false and are
        // still logged.
        Assert.False(sms.SendSMSNotifications("http://127.0.0.1:9/sms", "to", "text", "Sam", "G15t refused", "9811100000", "ADMIN", template, "ADMIN"));
        Assert.False(sms.SendSMSNotifications("", "to", "text", "Sam", "G15t unconfigured", "9811100000", "ADMIN", template, "ADMIN"));
        // Status 2 returns sent and not-sent rows together; as the search test shows, 1 returns
        // only sent rows and 0 only not-sent ones.
        DataTable log = sms.SelectLogDetails(0, template, "", "", "", 2, "Administrator", "1").Tables[0];
        Assert.Equal(2, log.Rows.Count);
        Assert.All(log.Rows.Cast<DataRow>(), r => Assert.Equal("Not sent", r["Status"]));
        // Row 0 is the empty-URL send, which was made second, so the log lists the newer entry
        // first.
        Assert.Equal("The SMS gateway is not configured", log.Rows[0]["Reason"]);
        Assert.NotEqual("", Convert.ToString(log.Rows[1]["Reason"]));
    }

    [Fact]
    public void TheReceiversAreTheActiveEmployeesOfTheTemplatesGroupsAndTheMessageCarriesTheEmployeesTags()
    {
        string group = NewName("group"), other = NewName("other");
        int groupId = Group(group), otherId = Group(other);
        // Anna is reached through her login's group, and Ben through his comma list of groups; Ben
        // has no mobile number and is still listed.
        string byLogin = Employee("G15t Anna", "9811100001", loginGroup: groupId), byList = Employee("G15t Ben", "", groupIds: otherId + "," + groupId);
        // Carl is in the group but inactive, and Dora is only in the other group, so neither may
        // appear.
        Employee("G15t Carl", "9811100003", groupIds: groupId.ToString(), active: false);
        Employee("G15t Dora", "9811100004", groupIds: otherId.ToString());
        string template = NewName("receivers");
        Template(template, receivers: "Administrator;" + group);
        // The employee tags are filled in, while {User Name} stays in the message for each
        // receiver.
        DataSet ds = sms.GetReceiversDetails(template, "E7", "Eve", "01-Dec-2026 To 02-Dec-2026", "Casual Leave", "2");
        Assert.Equal("Dear {User Name}, Eve (E7) 01-Dec-2026 To 02-Dec-2026 Casual Leave 2", ds.Tables[0].Rows[0]["Message"]);
        // The administrator group brings in other employees, so only the tagged names are
        // compared.
        var receivers = ds.Tables[1].Rows.Cast<DataRow>().Where(r => Convert.ToString(r["Receivers"]).StartsWith("G15t")).ToList();
        Assert.Equal(new[] { "G15t Anna", "G15t Ben" }, receivers.Select(r => Convert.ToString(r["Receivers"])));
        Assert.Equal(new[] { byLogin, byList }, receivers.Select(r => Convert.ToString(r["SwipeCardNo"])));
        Assert.Equal(new[] { "9811100001", "" }, receivers.Select(r => Convert.ToString(r["Mobile_Number"])));
        DataTable groups = sms.selectUserGroupForSMS(Convert.ToInt32(Db.Scalar("select TemplateId from TA_Tbl_SMSTemplate where TemplateName=@N", ("@N", template)))).Tables[0];
        // selectUserGroupForSMS marks status 1 for groups the receivers name (administrator and
        // the group) and 0 for the rest.
        Assert.Equal(new[] { "1", "1", "0" }, new[] { Db.AdministratorGroup(), groupId, otherId }.Select(g => Convert.ToString(groups.Select("groupId=" + g)[0]["status"])));
    }

    [Fact]
    public void AStatusChangeTouchesOnlyTheListedTemplates()
    {
        string first = NewName("first"), second = NewName("second");
        int a = Template(first, toEmployee: true), b = Template(second);
        // Only template a is listed, so b must stay disabled; ToEmployee is read back unchanged.
        sms.UpdatingSMSTemplateStaus(a.ToString(), "Enable", 1);
        Assert.True(Convert.ToBoolean(sms.GetTemplateStauts(first).Tables[0].Rows[0]["Status"]));
        Assert.True(Convert.ToBoolean(sms.GetTemplateStauts(first).Tables[0].Rows[0]["ToEmployee"]));
        Assert.False(Convert.ToBoolean(sms.GetTemplateStauts(second).Tables[0].Rows[0]["Status"]));
        // The list "a, b" has a space after the comma, and both templates still change.
        sms.UpdatingSMSTemplateStaus(a + ", " + b, "Disable", 1);
        Assert.Equal(new[] { "Disabled", "Disabled" }, new[] { a, b }.Select(t => Convert.ToString(sms.SelectTemplateDetails(t).Tables[0].Rows[0]["Status"])));
        // An unknown name returns an empty table rather than throwing.
        Assert.Empty(sms.GetTemplateStauts(NewName("unknown")).Tables[0].Rows.Cast<DataRow>());
    }

    [Fact]
    public void TheLogSearchFiltersByTemplateReceiverStatusAndPeriod()
    {
        string template = NewName("search"), other = NewName("search");
        Template(template);
        sms.InsertLogDetails(template, "ADMIN", "ADMIN", true, "G15t one", "OK");
        sms.InsertLogDetails(template, "NOBODY", "ADMIN", false, "G15t two", "no number");
        sms.InsertLogDetails(other, "ADMIN", "ADMIN", false, "G15t three", "no number");
        string today = DateTime.Today.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
        // The arguments are template, receiver, from date and status; the end date is always
        // today, and only tagged messages are kept, sorted.
        Func<string, string, string, short, string[]> search = (t, receiver, from, status) =>
            sms.SelectLogDetails(0, t, receiver, from, today, status, "Administrator", "1").Tables[0].Rows.Cast<DataRow>()
                .Select(r => Convert.ToString(r["Message"])).Where(m => m.StartsWith("G15t")).OrderBy(m => m).ToArray();
        // From today to today with status 2 returns both entries of the template but not the other
        // template's entry.
        Assert.Equal(new[] { "G15t one", "G15t two" }, search(template, "", today, 2));
        Assert.Equal(new[] { "G15t one", "G15t three", "G15t two" }, search("All", "", "", 2));
        Assert.Equal(new[] { "G15t one" }, search(template, "", "", 1));
        // "nobo" matches the receiver "NOBODY" by part of its text.
        Assert.Equal(new[] { "G15t two" }, search(template, "nobo", "", 2));
        Assert.Equal(new[] { "G15t one" }, search(template, "Administrator", "", 2));
        // With a from date of tomorrow and an end date of today, the window is empty.
        Assert.Empty(search("All", "", DateTime.Today.AddDays(1).ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture), 2));
    }

    [Fact]
    public void TheMailSettingsKeepTheUserOnlyWithAuthentication()
    {
        var settings = new ShiftExchange();
        // With both flags 0, the given user name is not stored.
        settings.InsertMailConfiguration("g15t@localhost", "127.0.0.1", "2525", 0, 0, "g15t.user", "");
        Assert.Equal("", Convert.ToString(Db.Scalar("select User_Name from TA_Tbl_MailConfiguration where Config_Id=1")));
        // With both flags 1, user, password and both flags are stored, as the joined text shows.
        settings.InsertMailConfiguration("g15t@localhost", "127.0.0.1", "2525", 1, 1, "g15t.user", "secret");
        Assert.Equal("g15t.user|secret|1|1", Convert.ToString(Db.Scalar("select concat_ws('|', User_Name, Password, SSL_Enable, Authentication) from TA_Tbl_MailConfiguration where Config_Id=1")));
        // The sender and server the other mail tests expect are written back.
        settings.InsertMailConfiguration("timeattendance@localhost", "127.0.0.1", "2525", 0, 0, "", "");
    }
}
