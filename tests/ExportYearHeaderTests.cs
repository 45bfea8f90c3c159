/*
 * Through the running site, checks that two report exports answer with the employee's processed
 * day, that deleting a year setting takes away the shift allocations its save created, and that
 * the main master page carries the notification and news elements and a notifications answer
 * linking to pending leave. The constructor and Dispose share Clear, which deletes every
 * K03t-tagged row and NewYear's allocations and inactive year settings, with children before
 * parents: leave applications before employees, approval settings before org levels, rights before
 * groups. Insert returns the new auto id so tests can link rows to each other. Target reads a
 * control's postback name from the page so that tests do not hard-code its prefix.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>A report export answers its workbook, a deleted year takes its shift allocations along, and the main master's header carries the
/// notification and news places that its script fills from the notifications answer, through the running site.</summary>
public class ExportYearHeaderTests : IDisposable
{
    // Employees, units, leave types, groups and news start with the tag; the processed day is in June 1997; the year made is seven years ahead.
    const string Tag = "K03t";
    /// <summary>
    /// Computed from today's date, so the year made moves with the run date; Clear deletes
    /// NewYear's allocations and inactive year settings.
    /// </summary>
    static readonly int NewYear = DateTime.Today.Year + 7;

    public ExportYearHeaderTests()
    {
        Clear();
        // Clear runs first, so any k03t login left over is gone before this plain insert.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('k03t', @P, 1, 1)", ("@P", Index.PasswordHash("k03t")));
    }

    public void Dispose() => Clear();

    /// <summary>
    /// The PermanentShiftAllocation delete also catches the allocations a year save copied into
    /// NewYear for other employees.
    /// </summary>
    static void Clear() => Db.Scalar("delete from TA_Tbl_Login where Login_Name='k03t'; delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'K03t%'; " +
        "delete from TA_Tbl_PermanentShiftAllocation where Year=@Y or EmployeeId in (select Employee_Auto_Id from TA_Tbl_Employee where Employee_Code_Id like 'K03t%'); " +
        "delete from TA_Tbl_YearSettings where Is_Active=0 and year(From_Date)=@Y; delete from TA_Tbl_Shift where Shift_Name like 'K03t%'; " +
        "delete a from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where e.Employee_Code_Id like 'K03t%'; " +
        "delete from TA_Tbl_LeaveType where LeaveType like 'K03t%'; delete from TA_Tbl_Employee where Employee_Code_Id like 'K03t%'; " +
        "delete s from TA_Tbl_ApprovalSettings s join TA_Tbl_OrgLevel l on l.Level_Id=s.CompanyId where l.Level_Name like 'K03t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'K03t%'; " +
        "delete r from TA_Tbl_UserRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName like 'K03t%'; delete from TA_Tbl_UserGroup where GroupName like 'K03t%'",
        ("@Y", NewYear));

    /// <summary>
    /// Appends select last_insert_id() to the same batch so Db.Scalar returns the new row's auto
    /// id, converted to int.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("k03t", "k03t");
        web.Get("landing.aspx");
        return web;
    }

    /// <summary>
    /// Matches __doPostBack with a raw or HTML-encoded quote, or WebForm_DoPostback with
    /// &amp;quot;, and captures the name ending in id; e.g.
    /// __doPostBack('ctl00$BodyContentPH$btn_Add' gives ctl00$BodyContentPH$btn_Add. Without a
    /// match it returns an empty string.
    /// </summary>
    static string Target(SiteClient web, string id) =>
        Regex.Match(web.Html, "(?:__doPostBack\\((?:'|&#39;)|WebForm_DoPostback\\(&quot;)([^'&]*" + id + ")(?:'|&#39;|&quot;)").Groups[1].Value;

    [Fact]
    public void TheDetailedInOutExportAnswersItsWorkbookWithTheEmployeesDay()
    {
        // The processed date '05/06/1997' is expected to show as 05-Jun-1997, the fifth day of the
        // range.
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Is_Active, SwipeCardNo) values('K03tinout', 'K03t', 0, 1, 'K03tinout'); " +
            "insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, InTime, OutTime, Shift_Id) values('K03tinout', '05/06/1997', '09:00', '17:00', 1)");
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_EmployeeInOut.aspx");
            // Fields takes control ids and values in alternating pairs; btn_Export is the event
            // target.
            web.PostBack(fields: Fields(web, "txtFromDate", "01-Jun-1997", "txtToDate", "10-Jun-1997", "txtEmployeeId", "K03tinout", "rbReportType", "1"), eventTarget: "ctl00$BodyContentPHRpt$btn_Export");
            Assert.Contains("Muster Roll Detailed 01-Jun-1997 To 10-Jun-1997", web.Html);
            // The fifth day's caption and the employee's row with that day's in, out, worked hours and status.
            Assert.Contains("<td>05-Jun-1997</td>", web.Html);
            Assert.Contains("<td>1</td><td>K03t</td><td>K03tinout</td><td></td><td></td><td></td><td></td><td></td><td>09:00 17:00 8:00 P</td>", web.Html);
        }
    }

    [Fact]
    public void TheDetailedAttendanceExportAnswersItsWorkbookWithTheEmployee()
    {
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Is_Active, SwipeCardNo) values('K03tdet', 'K03t Detail', 0, 1, 'K03tdet'); " +
            "insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, InTime, OutTime, Shift_Id, LeaveType) values('K03tdet', '05/06/1997', '09:00', '17:00', 1, 'P')");
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_DetailAttendance.aspx");
            web.PostBack(fields: Fields(web, "txtFromDate", "01-Jun-1997", "txtToDate", "10-Jun-1997", "txtEmpId", "K03tdet"), eventTarget: "ctl00$BodyContentPHRpt$btn_Export");
            // The UTF-16 stream name shows that a binary workbook came back.
            Assert.Contains("W\0o\0r\0k\0b\0o\0o\0k", web.Html);
            Assert.Contains("Detailed Attendance report From - 01-Jun-1997 To - 10-Jun-1997", web.Html);
            Assert.Contains("K03t Detail", web.Html);
        }
    }

    [Fact]
    public void DeletingAYearRemovesTheShiftAllocationsItsSaveCarriedIn()
    {
        int shift = Insert("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime) values('K03t day', 'K03t', '09:00', '17:00')");
        int employee = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Is_Active, SwipeCardNo) values('K03tshift', 'K03t', 0, 1, 'K03tshift')");
        // Seeds a current-year January allocation with the new shift on day 10; months() then
        // counts the employee's NewYear rows.
        Db.Scalar("insert into TA_Tbl_PermanentShiftAllocation(EmployeeId, Year, Month, Day10Shift) values(@E, @Y, 1, @S)", ("@E", employee), ("@Y", DateTime.Today.Year), ("@S", shift));
        string months() => Convert.ToString(Db.Scalar("select count(*) from TA_Tbl_PermanentShiftAllocation where EmployeeId=@E and Year=@Y", ("@E", employee), ("@Y", NewYear)));
        using (var web = LoggedIn())
        {
            web.Get("Organization Settings/Organization_YearSetting.aspx");
            // With chkShift on, saving the new year is expected to create twelve allocation rows,
            // one per month.
            web.PostBack(null, Fields(web, "ddlStartMonth", "1", "ddlStartYear", NewYear.ToString(), "ddlEndMonth", "12", "ddlEndYear", NewYear.ToString(), "chkShift", "on", "ChbSunday", "on"),
                Target(web, "btn_Add"));
            Assert.Equal("12", months());
            web.Get("Organization Settings/Organization_YearSetting.aspx");
            // Finds the new year's option by its label "January Y - December Y" and takes its
            // value as the id to delete.
            string id = Regex.Match(web.Html, "<option value=\"(\\d+)\"[^>]*>January " + NewYear + " - December " + NewYear + "<").Groups[1].Value;
            web.PostBack(null, Fields(web, "lst_Currentyear", id), Target(web, "btn_DeleteYear"));
            Assert.Contains("alert('Year setting deleted successfully.", web.Html);
        }
        // Checked after the client is disposed; the delete must have removed all twelve rows.
        Assert.Equal("0", months());
    }

    [Fact]
    public void AMainMasterPageCarriesTheHeadersNotificationAndNewsPlaces_And133AnswersItsPendingLeave()
    {
        // Approval 0 on the tagged company, with a clerk reporting to the boss, a pending one-day
        // leave for today, and the login pointed at the boss.
        int company = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, 'K03t company', 1)");
        Db.Scalar("insert into TA_Tbl_ApprovalSettings(CompanyId, Approval) values(@C, 0)", ("@C", company));
        int boss = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id) values('K03tBOSS', 'K03t Boss', @L)", ("@L", company));
        int clerk = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Reporting_To) values('K03tCLERK', 'K03t Clerk', @L, @B)", ("@L", company), ("@B", boss));
        int leaveType = Insert("insert into TA_Tbl_LeaveType(LeaveType) values('K03t casual')");
        Db.Scalar("insert into TA_Tbl_LeaveApplication(Employee_Auto_Id, LeaveType_Id, From_Date, To_Date, No_Of_Days, Application_Date, Type_Of_Leave, Leave_Status) " +
            "values(@E, @T, curdate(), curdate(), 1, curdate(), 'Leave', 'Pending'); update TA_Tbl_Login set Employee_Auto_Id=@B where Login_Name='k03t'", ("@E", clerk), ("@T", leaveType), ("@B", boss));
        // The tagged group name lets Clear's group and rights deletes catch it.
        Db.OrdinaryGroup("K03t sanctioners", "k03t");
        using (var web = LoggedIn())
        {
            foreach (string place in new[] { "ulNotification", "spnNotificationCount", "ulNews", "spnNewsCount", "myModalForNewsAndEvent" })
                Assert.Contains("id=\"" + place + "\"", web.Html);
            Assert.Contains("src='/js/Notification.js'", web.Html);
            Assert.Contains("LoadNotification('/MasterFile/GetNotification.aspx')", web.Html);
            Assert.Contains("function ajaxGetNewsContent(id)", web.Fetch("js/Notification.js"));
            string answer = web.Fetch("MasterFile/GetNotification.aspx?IsFrom=Notification&pathname=landing.aspx");
            // The answer is expected to end in "~1" when one leave is pending.
            Assert.EndsWith("~1", answer.Trim());
            // Resolves the pending-status link against the current URL and follows it; the page
            // should list the clerk.
            web.Get(new Uri(web.Url, Regex.Match(answer, "href='([^']*Status=Pending[^']*)'").Groups[1].Value).PathAndQuery);
            Assert.Contains("K03t Clerk", web.Html);
        }
    }
}
