/*
 * Drives pages that depend on the signed-in login and on seeded settings: restoring a deleted
 * shift, the dashboard counts, the accounting month range, and the mails sent when a permission is
 * modified or forwarded. The constructor first runs Dispose to drop rows an aborted run left. It
 * then builds a company with approval settings, a reporting person whose employee id the login
 * uses, a sanctioning authority, and an applicant tied to both and given a monthly permission
 * policy. LoggedIn signs in and fetches the org page for that company. Apply files a pending
 * permission through PermissionEventData, and Mail reads the mail sink's files written since this
 * instance was built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>What the pages read of the login's session values and of a fresh install's seed, through the running site.</summary>
public class SessionSeedTests : IDisposable
{
    readonly PermissionEventData permission = new PermissionEventData();
    readonly int company, boss, authority, applicant;
    /// <summary>
    /// Two days from today. Apply files the permission on this day, and the bulk sanction page is
    /// opened from the day before to the day after.
    /// </summary>
    readonly DateTime day = DateTime.Today.AddDays(2);
    /// <summary>
    /// Mail keeps only files written at or after this instant. It is taken a second before the
    /// constructor seeds, so mail written during the test passes the comparison.
    /// </summary>
    readonly DateTime start = DateTime.Now.AddSeconds(-1);

    public SessionSeedTests()
    {
        // Every row here is found by fixed names, so clearing first removes what an interrupted
        // run left.
        Dispose();
        // Six hex digits of a GUID keep employee codes distinct between runs. Cleanup matches on
        // Employee_Name instead.
        string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
        // A company whose permissions go to the applicant's reporting person (the test's login), then to the sanctioning authority.
        company = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, 'H05t company', 1)");
        // Both approval flags are set for the test company.
        Db.Scalar("insert into TA_Tbl_ApprovalSettings(CompanyId, PermissionSanction, Approval) values(@C, 1, 1)", ("@C", company));
        boss = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Email_Id, Level_Id) values(@C, 'H05t', 'h05t.boss@localhost', @L)", ("@C", "H05b" + tag), ("@L", company));
        authority = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Email_Id, Level_Id) values(@C, 'H05t', 'h05t.authority@localhost', @L)", ("@C", "H05s" + tag), ("@L", company));
        // The applicant reports to boss, and authority is the sanctioning authority.
        applicant = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Employee_LastName, Email_Id, Level_Id, Reporting_To, Leave_Sanc_Authority) " +
            "values(@C, 'H05t', 'Applicant', 'h05t.applicant@localhost', @L, @B, @S)", ("@C", "H05e" + tag), ("@L", company), ("@B", boss), ("@S", authority));
        // The login is tied to boss's employee id, so the pages act as the applicant's reporting
        // person.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('h05t', @P, @E, 1)", ("@P", Index.PasswordHash("admin")), ("@E", boss));
        // A policy of 4 hours of permission a month: the modify page counts the hours left.
        int policy = Insert("insert into TA_Tbl_LeavePolicy(PolicyName, Permission_MaxHrs_Month, Permission_MaxInstances_Month, Permission_MaxHrs_Instance) values('H05t policy', '04:00', 2, '02:00')");
        Db.Scalar("insert into TA_Tbl_EmpLeavePolicy(Employee_Auto_Id, Policy_Id) values(@E, @P)", ("@E", applicant), ("@P", policy));
    }

    /// <summary>
    /// Rows are deleted in dependency order: conversations, permissions, policy links and the
    /// policy, approval settings (joined through the company), the shift, the company, the
    /// employees, then the login. Each join needs its parent rows still present, so the company and
    /// the employees must go after the rows that point at them.
    /// </summary>
    public void Dispose() =>
        Db.Scalar("delete c from TA_Tbl_PermissionConversation c join TA_Tbl_LeavePermission p on p.Permission_Id=c.Permission_Id join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Name='H05t'; " +
            "delete p from TA_Tbl_LeavePermission p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Name='H05t'; " +
            "delete p from TA_Tbl_EmpLeavePolicy p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Name='H05t'; delete from TA_Tbl_LeavePolicy where PolicyName='H05t policy'; " +
            "delete s from TA_Tbl_ApprovalSettings s join TA_Tbl_OrgLevel l on l.Level_Id=s.CompanyId where l.Level_Name='H05t company'; delete from TA_Tbl_Shift where Shift_Name='H05t day'; " +
            "delete from TA_Tbl_OrgLevel where Level_Name='H05t company'; delete from TA_Tbl_Employee where Employee_Name='H05t'; delete from TA_Tbl_Login where Login_Name='h05t'");

    /// <summary>
    /// Returns the auto id of the inserted row, read through last_insert_id in the same batch.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// The invariant culture keeps the month as an English three-letter abbreviation on any
    /// machine.
    /// </summary>
    static string D(DateTime date) => date.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

    SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("h05t", "admin");
        // After sign-in, fetches the org page with the level set to the test company, before the
        // caller visits any page.
        web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
        return web;
    }

    // A pending permission of the applicant on the day, 13:00–14:30.
    int Apply()
    {
        string d = day.ToString("yyyy-MM-dd");
        // A type 1 permission from 13:00 to 14:30 with status Pending. Its duration is 01:30, the
        // 90 minutes of that span, and boss's id is passed as text. The new id is read from the
        // first row of the returned set.
        return Convert.ToInt32(permission.InsertPermissionHours(applicant, d, 1, d + " 13:00", d + " 14:30", "H05t dentist", boss.ToString(), "", "Pending", "", "01:30").Tables[0].Rows[0]["Permission_Id"]);
    }

    /// <summary>The text of the mail that the sink received since the test began for the address, or null.</summary>
    string Mail(string to)
    {
        string folder = null;
        // Walks up from the test binaries' folder to the first folder holding start.sh. The sink
        // files sit under .run/mail there. If no folder matches, folder stays null and GetFiles
        // throws.
        for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null && folder == null; dir = dir.Parent)
            if (File.Exists(Path.Combine(dir.FullName, "start.sh"))) folder = Path.Combine(dir.FullName, ".run/mail");
        // Among the files written since start, returns the text of the first one containing the
        // address, or null when none does.
        return Directory.GetFiles(folder).Where(f => File.GetLastWriteTime(f) >= start).Select(File.ReadAllText).FirstOrDefault(m => m.Contains(to));
    }

    [Fact]
    public void TheAdministratorsGroupRestoresADeletedShiftFromItsView()
    {
        // Creates the shift in the test company under the name Dispose deletes. The array holds
        // twelve time slots, with the last six empty.
        int id = Convert.ToInt32(new ShiftEvenData().SaveShift(company, 0, "H05t day", "H05" + Guid.NewGuid().ToString("N").Substring(0, 5), "",
            new[] { "09:00", "17:00", "09:00", "13:00", "13:00", "17:00", "", "", "", "", "", "" }, "00:10", "00:10", "00:00", "00:00", 0, "08:00", "04:00", "04:00", "1", 0, 1, 0));
        // Marks the shift deleted straight in the database, so the view page has a deleted shift
        // to show.
        Db.Scalar("update TA_Tbl_Shift set Isdeleted=1 where Shift_Id=@Id", ("@Id", id));
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_ShiftView.aspx?ShiftId=" + id);
            // Field resolves the restore button's posted name; the assertion checks the button is
            // rendered.
            Assert.Contains("name=\"" + Field(web, "btn_Restore") + "\"", web.Html);
            web.PostBack(submitButton: Field(web, "btn_Restore"));
        }
        // Read through Int64, so the comparison doesn't depend on the column's integer type.
        Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select Isdeleted from TA_Tbl_Shift where Shift_Id=@Id", ("@Id", id))));
    }

    [Fact]
    public void TheDashboardShowsItsCountsForAGroupWhoseDashboardIsOn()
    {
        using (var web = LoggedIn())
        {
            web.Get("DashBoard.aspx");
            Assert.Contains("BodyContentPH_lblCountPresent", web.Html);
            // Each count has its report data export.
            Assert.NotEqual("", Field(web, "ImgAbsentExcel"));
        }
    }

    [Fact]
    public void TheAccountingMonthAnswerRunsFromTheMonthsStartToToday()
    {
        using (var web = LoggedIn())
        {
            // The Type=4 answer holds two display-format dates joined by '$'.
            string answer = web.Fetch("Reports/GetWeekMonthDate.aspx?Type=4").Trim();
            // The first date is the first day of the current month.
            Assert.StartsWith(D(new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1)) + "$", answer);
            Assert.Contains("$" + D(DateTime.Today), answer);
        }
    }

    [Fact]
    public void AModifiedPermissionIsMailedToTheReportingPerson()
    {
        int id = Apply();
        using (var web = LoggedIn())
        {
            // The modify page opens only from a page of the site (it reads the referrer).
            var http = (System.Net.Http.HttpClient)typeof(SiteClient).GetField("http", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(web);
            http.DefaultRequestHeaders.Referrer = new Uri(SiteClient.Base, "Transactions/TA_UI_Transactions_LeavePermission.aspx");
            web.Get("Transactions/TA_UI_Transactions_LeavePermissionModify.aspx?Permission_Id=" + id);
            // The postback target is taken from the markup, where the modify button's name ends in
            // $btn_Modify and sits between HTML-encoded quotes. The reason field gets new text.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "txtReason")] = "H05t doctor" },
                eventTarget: Regex.Match(web.Html, "(?:&#39;|&quot;)([^&'\"]*\\$btn_Modify)(?:&#39;|&quot;)").Groups[1].Value);
            Assert.Contains("alert('Permission application saved');", web.Html);
        }
        string mail = Mail("h05t.boss@localhost");
        // The reporting person's mail must have arrived, with no "<<" left in its text.
        Assert.NotNull(mail);
        Assert.DoesNotContain("<<", mail);
    }

    [Fact]
    public void TheForwardingMailLinksToTheSanctionPageOfThisSite()
    {
        int id = Apply();
        using (var web = LoggedIn())
        {
            // The pending permissions of the test company, from the day before the permission to
            // the day after.
            web.Get("Transactions/TA_UI_Transactions_PermissionBulkSanction_Angler.aspx?LevelId=" + company + "&Status=Pending&From_Date=" + D(day.AddDays(-1)) + "&To_Date=" + D(day.AddDays(1)) +
                "&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=");
            // hdnSelectRow carries the selected permission's id into the forward postback, along
            // with the remarks.
            web.PostBack(fields: new Dictionary<string, string> { [Field(web, "hdnSelectRow")] = id.ToString(), [Field(web, "txtRemarks")] = "H05t fine" }, eventTarget: "ctl00$BodyContentPH$btnForward");
            Assert.Contains("alert('Permission Application saved", web.Html);
        }
        string mail = Mail("h05t.authority@localhost");
        Assert.NotNull(mail);
        // The mail's body uses quoted-printable encoding, so soft line breaks are removed and
        // "=3D" is turned back into "=" before looking for the sanction modify link with this
        // permission id.
        Assert.Contains("http://127.0.0.1:8080/Transactions/TA_UI_Transactions_PermissionSanctionModify_Angler.aspx?Permission_Id=" + id, Regex.Replace(mail, "=\r?\n", "").Replace("=3D", "="));
        Assert.DoesNotContain("<<", mail);
    }
}
