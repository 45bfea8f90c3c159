/*
 * Tests the e-mail schedule pages and EmailConfiguration's rules against the running site and
 * database. The constructor clears rows left by earlier runs and ensures a login exists. Every
 * schedule, org level and employee a test creates carries the Tag prefix, so Clear can remove them
 * by pattern. Site tests post pages as a user would, then read results back through
 * SelectEmailScheduleBasedOnId or direct queries. Rule tests call the business methods directly,
 * passing a fixed reference day to GetSampleWeekDays so the period arithmetic does not depend on
 * today.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>The e-mail schedules (list, add, modify), the address picker and the sample period answers through the running site,
/// then the rules of their business methods.</summary>
public class EmailScheduleTests : IDisposable
{
    /// <summary>
    /// Clear finds test rows by this prefix, so any new test data must start with it.
    /// </summary>
    const string Tag = "G38t";
    readonly EmailConfiguration mail = new EmailConfiguration();

    public EmailScheduleTests()
    {
        Clear();
        // insert ignore leaves an existing login in place; LoggedIn signs in to it with the
        // password admin.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g38t', 'ISMvKXpXpadDiUoOSoAfww==', 1, 1)");
    }

    public void Dispose()
    {
        Clear();
        Db.Scalar("delete from TA_Tbl_Login where Login_Name='g38t'");
    }

    /// <summary>
    /// Address, template and filter rows are deleted through joins on the schedule name before the
    /// schedules, then employees and org levels by prefix.
    /// </summary>
    static void Clear() =>
        Db.Scalar("delete m from TA_Tbl_EmailScheduleMailIds m join TA_Tbl_EmailSchedule s on s.ScheduleId=m.ScheduleId where s.ScheduleName like 'G38t%'; " +
            "delete t from TA_Tbl_EmailScheduleTemplate t join TA_Tbl_EmailSchedule s on s.ScheduleId=t.ScheduleId where s.ScheduleName like 'G38t%'; " +
            "delete f from TA_Tbl_EmailScheduleFilters f join TA_Tbl_EmailSchedule s on s.ScheduleId=f.ScheduleId where s.ScheduleName like 'G38t%'; " +
            "delete from TA_Tbl_EmailSchedule where ScheduleName like 'G38t%'; delete from TA_Tbl_Employee where Employee_Code_Id like 'G38t%'; " +
            "delete from TA_Tbl_OrgLevel where Level_Name like 'G38t%'");

    /// <summary>
    /// Six random hex characters make each name unique per run, so the duplicate-name rules see
    /// only the test's own schedules.
    /// </summary>
    static string NewName(string what) => Tag + " " + what + " " + Guid.NewGuid().ToString("N").Substring(0, 6);

    /// <summary>
    /// Appends last_insert_id to the same batch so the new row's auto id comes back as the scalar.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g38t", "admin");
        return web;
    }

    /// <summary>Saves the schedule page as typed (the report filters as the filter window hands them back).</summary>
    static void Save(SiteClient web, string name, string to, string subject = "Weekly absentees")
    {
        web.PostBack(fields: Fields(web, "txtScheduleName", name, "ddlReportName", "84", "txtTimeToSend", "08:30:00", "txtApprovalTO", to,
            "txtApprovalCC", "", "txtSubject", subject, "editor", "Please find the report.", "hdnFilters", "@empId=,", "hdnReportType", "0", "hdnCompanyId", "0"),
            eventTarget: "ctl00$BodyContentPH$btnSave");
    }

    // The jobs, through the site.

    [Fact]
    public void AScheduleAddedShowsInTheList()
    {
        // Saving with two addresses must show the success alert with the redirect and list the
        // name as Enabled. The stored row keeps the To list exactly as typed, along with a
        // displayName for the chosen report.
        string name = NewName("add");
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_EmailSchedule.aspx");
            Assert.Contains("Employee History", web.Html);
            Save(web, name, "boss@example.com;hr@example.com");
            Assert.Contains("alert('E-mail schedule saved successfully.');location.replace('TA_UI_EmailScheduleList.aspx')", web.Html);
            web.Get("Masters/TA_UI_EmailScheduleList.aspx");
            Assert.Contains(name, web.Html);
            Assert.Contains("Enabled", web.Html);
        }
        DataRow row = mail.SelectEmailScheduleBasedOnId(Convert.ToInt32(Db.Scalar("select ScheduleId from TA_Tbl_EmailSchedule where ScheduleName=@N", ("@N", name)))).Tables[0].Rows[0];
        Assert.Equal("boss@example.com;hr@example.com", row["ToEmailList"]);
        Assert.Equal("Menu_EmployeeHistory", row["displayName"]);
    }

    [Fact]
    public void AChangedScheduleShowsInTheList()
    {
        // The edit page opened by ScheduleId is prefilled; saving a new name and address updates
        // that same id, so the old name disappears from the list.
        string name = NewName("old"), renamed = NewName("new");
        int id;
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_EmailSchedule.aspx");
            Save(web, name, "boss@example.com");
            id = Convert.ToInt32(Db.Scalar("select ScheduleId from TA_Tbl_EmailSchedule where ScheduleName=@N", ("@N", name)));
            web.Get("Masters/TA_UI_EmailSchedule.aspx?ScheduleId=" + id);
            Assert.Contains("value=\"" + name + "\"", web.Html);
            Save(web, renamed, "chief@example.com");
            Assert.Contains("E-mail schedule updated successfully.", web.Html);
            web.Get("Masters/TA_UI_EmailScheduleList.aspx");
            Assert.Contains(renamed, web.Html);
            Assert.DoesNotContain(name, web.Html);
        }
        Assert.Equal("chief@example.com", mail.SelectEmailScheduleBasedOnId(id).Tables[0].Rows[0]["ToEmailList"]);
    }

    [Fact]
    public void ARefusedScheduleShowsItsMessage()
    {
        // An invalid To address is refused before any row is written. The second save succeeds,
        // and a third with the same name on a fresh page is refused as a duplicate, leaving
        // exactly one row.
        string name = NewName("dup");
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_EmailSchedule.aspx");
            Save(web, name, "not-an-address");
            Assert.Contains("alert('Please enter valid e-mail ids in the To mail ids.')", web.Html);
            Save(web, name, "boss@example.com");
            web.Get("Masters/TA_UI_EmailSchedule.aspx");
            Save(web, name, "boss@example.com");
            Assert.Contains("alert('Schedule name already exists.')", web.Html);
        }
        Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_EmailSchedule where ScheduleName=@N", ("@N", name))));
    }

    /// <summary>
    /// Runs once for the Transactions picker filling To and once for the Reports picker filling CC.
    /// With no org level chosen, Go is refused; after the session level is set to the new unit, Go
    /// lists that unit's employee. Ticking the row, adding a typed address and pressing Ok writes
    /// the typed address, then the ticked one, joined by ';', into the opener's box. A malformed
    /// typed address raises the invalid alert instead.
    /// </summary>
    [Theory]
    [InlineData("Transactions", "TO", "txtApprovalTO")]
    [InlineData("Reports", "CC", "txtApprovalCC")]
    public void ThePickersOfTheSanctionAndReportPagesListTheUnitsEmployeesAndHandTheTickedOnesBack(string folder, string type, string box)
    {
        int unit = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, 'G38t Unit', 1)");
        string code = Tag + Guid.NewGuid().ToString("N").Substring(0, 6);
        Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Email_Id, Level_Id) values(@C, 'G38t Ticked', @M, @L)", ("@C", code), ("@M", code + "@example.com"), ("@L", unit));
        using (var web = LoggedIn())
        {
            web.Get(folder + "/GetEmailIds.aspx?MailType=" + type);
            Assert.Contains("GetEmailList('" + type + "');", web.Html);
            web.PostBack(eventTarget: "btn_Go");
            Assert.Contains(folder == "Reports" ? "Select Organization level" : "alert('Please select the organization level.')", web.Html);
            // The picker's address is kept so it can be reloaded after the org page changes the
            // session level.
            string picker = web.Url.ToString();
            web.Get("Masters/TA_UI_Master_getOrg.aspx?level=" + unit + "&ses=0&ctr=1");
            web.Get(picker);
            web.PostBack(eventTarget: "btn_Go");
            Assert.Contains(code + "@example.com", web.Html);
            // The checkbox posts back on its own, with its field name as the event target.
            web.PostBack(fields: Fields(web, "deletethis", "on"), eventTarget: Field(web, "deletethis"));
            web.PostBack(fields: Fields(web, "txtAddCC", "typed@example.com"), eventTarget: "btnAddCC");
            web.PostBack(eventTarget: "btn_Ok");
            Assert.Contains("getElementById('ctl00_BodyContentPH_" + box + "').value='typed@example.com;" + code + "@example.com'", web.Html);
            web.PostBack(fields: Fields(web, "txtAddCC", "not an address"), eventTarget: "btn_Ok");
            Assert.Contains("alert('Invalid e-mail id -  not an address')", web.Html);
        }
    }

    /// <summary>
    /// With no org level involved, the Masters picker lists an employee that has an address.
    /// Selecting it by auto id in hdnSelectRow and pressing Ok hands that address to the CC box.
    /// </summary>
    [Fact]
    public void TheAddressPickerListsEmployeesWithAnAddressAndHandsThemBack()
    {
        string code = Tag + Guid.NewGuid().ToString("N").Substring(0, 6);
        int id = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Email_Id) values(@C, 'G38t Picked', @M)", ("@C", code), ("@M", code.ToLower() + "@example.com"));
        using (var web = LoggedIn())
        {
            web.Get("Masters/GetEmailIds.aspx?MailType=CC");
            Assert.Contains(code.ToLower() + "@example.com", web.Html);
            web.PostBack(fields: Fields(web, "hdnSelectRow", id.ToString()), eventTarget: "btnAddCC");
            web.PostBack(eventTarget: "btn_Ok");
            Assert.Contains("getElementById('ctl00_BodyContentPH_txtApprovalCC').value='" + code.ToLower() + "@example.com'", web.Html);
        }
    }

    /// <summary>
    /// Weekly frequency from Monday to Friday answers "$from$to$1" and frequency 3 answers Fail;
    /// the report page's Type 3 answer ends with today in dd-MMM-yyyy.
    /// </summary>
    [Fact]
    public void TheSamplePeriodAnswersGiveTheLastWeekAndTheWeekOrMonthToDate()
    {
        using (var web = LoggedIn())
        {
            string week = web.Fetch("Masters/EmailSchedule_GetWeekMonthData.aspx?Frequency=1&DayFrom=Monday&DayTo=Friday");
            DataRow row = mail.GetSampleWeekDays(1, "Monday", "Friday", 0, 0).Tables[0].Rows[0];
            // The expected text is built from GetSampleWeekDays for today, so the check holds on
            // any day.
            Assert.Equal("$" + row["Fromdate"] + "$" + row["Todate"] + "$1", week);
            Assert.Equal("Fail", web.Fetch("Masters/EmailSchedule_GetWeekMonthData.aspx?Frequency=3"));
            string today = DateTime.Today.ToString("dd-MMM-yyyy");
            Assert.EndsWith("$" + today, web.Fetch("Reports/GetWeekMonthDate.aspx?Type=3"));
        }
    }

    // The rules.

    [Fact]
    public void ANameMayServeOneLiveScheduleOnly()
    {
        // An insert ("I") returns the new id, while a second insert with the same name returns 0.
        // An update ("U") of that id under the name returns the id, and a blank name returns 0.
        // After Delete, the row no longer comes back by id and the name can be reused.
        string name = NewName("rule");
        int id = mail.InsertUpdateEmailScheduleDetails(name, 84, "Daily", "Sunday", "Sunday", "Saturday", 1, 1, 1, "08:00", 1, 0, 1, "PDF", 1, 0, "I", "Employee History");
        Assert.True(id > 0);
        Assert.Equal(0, mail.InsertUpdateEmailScheduleDetails(name, 84, "Daily", "Sunday", "Sunday", "Saturday", 1, 1, 1, "08:00", 1, 0, 1, "PDF", 1, 0, "I", "x"));
        Assert.Equal(id, mail.InsertUpdateEmailScheduleDetails(name, 84, "Weekly", "Monday", "Monday", "Friday", 1, 1, 1, "09:00", 1, 0, 1, "PDF", 1, id, "U", "x"));
        Assert.Equal(0, mail.InsertUpdateEmailScheduleDetails("  ", 84, "Daily", "", "", "", 1, 1, 1, "", 1, 0, 0, "PDF", 1, 0, "I", "x"));
        mail.UpdateScheduleStatus(id.ToString(), "Delete");
        Assert.Equal(0, mail.SelectEmailScheduleBasedOnId(id).Tables[0].Rows.Count);
        Assert.True(mail.InsertUpdateEmailScheduleDetails(name, 84, "Daily", "", "", "", 1, 1, 1, "", 1, 0, 0, "PDF", 1, 0, "I", "x") > 0);
    }

    /// <summary>
    /// UpdateScheduleStatus takes a comma-separated id list and returns the rows changed: 2 for a
    /// and b, and 0 for the unknown action Pause, which leaves c Enabled.
    /// </summary>
    [Fact]
    public void EnableAndDisableChangeOnlyTheListedSchedules()
    {
        int a = mail.InsertUpdateEmailScheduleDetails(NewName("a"), 84, "Daily", "", "", "", 1, 1, 1, "", 1, 0, 0, "PDF", 1, 0, "I", "x");
        int b = mail.InsertUpdateEmailScheduleDetails(NewName("b"), 84, "Daily", "", "", "", 1, 1, 1, "", 1, 0, 0, "PDF", 1, 0, "I", "x");
        int c = mail.InsertUpdateEmailScheduleDetails(NewName("c"), 84, "Daily", "", "", "", 1, 1, 1, "", 1, 0, 0, "PDF", 1, 0, "I", "x");
        Assert.Equal(2, mail.UpdateScheduleStatus(a + "," + b, "Disable"));
        Assert.Equal(0, mail.UpdateScheduleStatus(c.ToString(), "Pause"));
        Func<int, object> status = id => Db.Scalar("select Status from TA_Tbl_EmailSchedule where ScheduleId=@I", ("@I", id));
        Assert.Equal(new object[] { "Disabled", "Disabled", "Enabled" }, new[] { status(a), status(b), status(c) });
        mail.UpdateScheduleStatus(b.ToString(), "Enable");
        Assert.Equal("Enabled", status(b));
    }

    /// <summary>
    /// Frequency 2 with days 25 to 31, referenced in March of a leap year, gives the 25th to the
    /// 29th of February, so day 31 is clamped to the month's end. Days 26 to 25 wrap from the
    /// previous month into the reference month. Weekly Monday to Friday from a Wednesday gives the
    /// previous week's Monday to Friday. An unknown day name gives no rows.
    /// </summary>
    [Fact]
    public void TheMonthlySamplePeriodKeepsWithinTheMonthAndTheWeeklyOneIsLastWeek()
    {
        DataRow feb = mail.GetSampleWeekDays(2, "", "", 25, 31, new DateTime(2024, 3, 10)).Tables[0].Rows[0];
        Assert.Equal("25/02/2024", feb["Fromdate"]);
        Assert.Equal("29/02/2024", feb["Todate"]);
        DataRow wrap = mail.GetSampleWeekDays(2, "", "", 26, 25, new DateTime(2024, 5, 3)).Tables[0].Rows[0];
        Assert.Equal("26/04/2024|25/05/2024", wrap["Fromdate"] + "|" + wrap["Todate"]);
        DataRow week = mail.GetSampleWeekDays(1, "Monday", "Friday", 0, 0, new DateTime(2024, 5, 15)).Tables[0].Rows[0];
        Assert.Equal("06/05/2024|10/05/2024", week["Fromdate"] + "|" + week["Todate"]);
        Assert.Equal(0, mail.GetSampleWeekDays(1, "Someday", "Friday", 0, 0).Tables[0].Rows.Count);
    }

    /// <summary>
    /// Searching from the top unit with the code filter finds only the employee in its sub-unit who
    /// has an address; the employee at level 0 and the one with an empty address are left out. For
    /// two ids, the first row holds the address of the one that has it.
    /// </summary>
    [Fact]
    public void ThePickerOffersOnlyEmployeesWithAnAddressUnderTheChosenUnits()
    {
        int top = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, @N, 1)", ("@N", NewName("co")));
        int sub = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(@P, @N, 2)", ("@P", top), ("@N", NewName("dept")));
        string inside = Tag + "i" + Guid.NewGuid().ToString("N").Substring(0, 5), outside = Tag + "o" + Guid.NewGuid().ToString("N").Substring(0, 5), none = Tag + "n" + Guid.NewGuid().ToString("N").Substring(0, 5);
        Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Email_Id, Level_Id) values(@C, 'G38t In', 'in@example.com', @L)", ("@C", inside), ("@L", sub));
        Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Email_Id, Level_Id) values(@C, 'G38t Out', 'out@example.com', 0)", ("@C", outside));
        int noMail = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Email_Id, Level_Id) values(@C, 'G38t None', '', @L)", ("@C", none), ("@L", sub));
        var codes = new EmployeeEventData().SelectEmployeeEmailId(top.ToString(), "", "G38t", "Administrator", "0").Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["Employee_Code_Id"]).ToList();
        Assert.Equal(new[] { inside }, codes);
        int inId = Convert.ToInt32(Db.Scalar("select Employee_Auto_Id from TA_Tbl_Employee where Employee_Code_Id=@C", ("@C", inside)));
        Assert.Equal("in@example.com", new EmployeeEventData().GetEmployeeEmailIds(inId + "," + noMail).Tables[0].Rows[0]["Email"]);
    }
}
