/*
 * Drives the data process, the overtime, total hours and employee schedule reports, the manual
 * time entry sanction view and the summary data through the signed-in site. Helpers make tagged
 * employees, shifts and processed days straight in the database, and Dispose removes every tagged
 * row, both before each test and after it. ShiftOne adds a shift through the shift page and then
 * renumbers it to id 1, which the data process reads, so the overtime test runs on a shift the
 * page saved. Report pages answer with a window.open script; Opened follows it and Row picks out
 * the employee's table row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Data processing on a shift made through the shift pages, the manual time entry sanction view, the total late hours list and
/// employee schedule in the report viewer, and the summary's present, absent and leave counts, through the running site.</summary>
public class ProcessingReportTests : IDisposable
{
    // Employees (code, name and card alike), shifts, units and manual entries' reasons start with the tag; processed days are in March 1998.
    const string Tag = "H07t";

    public ProcessingReportTests()
    {
        // Dispose runs first so rows left by an interrupted run are gone before new ones are made.
        Dispose();
        // insert ignore leaves an existing h07admin login as it is instead of failing.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('h07admin', @P, 1, 1)", ("@P", Index.PasswordHash("admin")));
    }

    /// <summary>
    /// Manual entries and allocations are matched through a join on the employee, so they are
    /// deleted before the employees.
    /// </summary>
    public void Dispose() => Db.Scalar("delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'H07t%'; delete from TA_Tbl_RawData where SwipeCardNo like 'H07t%'; " +
        "delete m from TA_Tbl_ManualTimeEntry m join TA_Tbl_Employee e on e.Employee_Auto_Id=m.Employee_Auto_Id where e.Employee_Code_Id like 'H07t%'; " +
        "delete a from TA_Tbl_PermanentShiftAllocation a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.EmployeeId where e.Employee_Code_Id like 'H07t%'; " +
        "delete from TA_Tbl_Employee where Employee_Code_Id like 'H07t%'; delete from TA_Tbl_Shift where Shift_Name like 'H07t%'; " +
        "delete from TA_Tbl_OrgLevel where Level_Name like 'H07t%'; delete from TA_Tbl_Login where Login_Name='h07admin'");

    /// <summary>
    /// The tag plus eight hex digits of a new Guid, e.g. twelve characters starting "H07t".
    /// </summary>
    static string NewCode() => Tag + Guid.NewGuid().ToString("N").Substring(0, 8);

    static string Employee()
    {
        string code = NewCode();
        // Level 0 is used, and code, name and card all hold the same value, so processed rows and
        // raw punches can be found by that code.
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Gender, Is_Active, SwipeCardNo) values(@C, @C, 0, 'Male', 1, @C)", ("@C", code));
        return code;
    }

    static int AutoId(string code) => Convert.ToInt32(Db.Scalar("select Employee_Auto_Id from TA_Tbl_Employee where Employee_Code_Id=@C", ("@C", code)));

    /// <summary>
    /// The name is a fresh code, so Dispose's 'H07t%' pattern removes the shift; every such shift
    /// shares the short name H07tS.
    /// </summary>
    static int Shift() => Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime, Shift_TotalWorkingHours) " +
        "values(@N, 'H07tS', '09:00', '17:00', '08:00'); select last_insert_id()", ("@N", NewCode())));

    /// <summary>A processed day ("dd/MM/yyyy") as the data process writes it (status P or A).</summary>
    static void Day(string code, int shift, string date, string inTime, string status, string lateIn = "0") =>
        Db.Scalar("insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, Shift_Id, InTime, OutTime, HrsWork, LateIn, LeaveType) values(@C, @D, @S, @I, @I, '08:00', @L, @T)",
            ("@C", code), ("@D", date), ("@S", shift), ("@I", inTime), ("@L", lateIn), ("@T", status));

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("h07admin", "admin");
        return web;
    }

    /// <summary>
    /// Escapes the id so characters such as $ are matched literally by SiteClient.Field.
    /// </summary>
    static string Field(SiteClient web, string id) => SiteClient.Field(web, Regex.Escape(id));

    /// <summary>
    /// Matches a full ctl00$...$id name followed by &amp;, as it appears inside an encoded postback
    /// call; "" when absent.
    /// </summary>
    static string Link(SiteClient web, string id) => Regex.Match(web.Html, "(ctl00\\$[^&\"']*\\$" + Regex.Escape(id) + ")&").Groups[1].Value;

    /// <summary>
    /// The viewer address from window.open, script escapes removed and placed under Reports/.
    /// </summary>
    static string Opened(SiteClient web) => "Reports/" + Regex.Unescape(Regex.Match(web.Html, "window\\.open\\('([^']*)'").Groups[1].Value);

    /// <summary>
    /// Splits the page into rows with a lazy match that stops at the next &lt;tr&gt;, and returns
    /// the first containing the text, or "" so a following Contains fails instead of throwing.
    /// </summary>
    static string Row(string html, string text) => Regex.Matches(html, "<tr>(?:(?!<tr>).)*?</tr>", RegexOptions.Singleline).Cast<Match>().Select(m => m.Value).FirstOrDefault(r => r.Contains(text)) ?? "";

    /// <summary>Types the report page's employee and period and clicks View.</summary>
    static void View(SiteClient web, string page, string idBox, string code, string from, string to, bool button = false)
    {
        web.Get("Reports/" + page);
        var fields = new Dictionary<string, string> { [Field(web, idBox)] = code, [Field(web, "txtFromDate")] = from, [Field(web, "txtToDate")] = to };
        // Some report pages submit through a real button, others through a postback link, so the
        // caller picks which.
        if (button) web.PostBack(null, fields, null, Field(web, "btn_View"));
        else web.PostBack(fields: fields, eventTarget: Link(web, "btn_View"));
    }

    /// <summary>A 09:00-17:00 shift of eight hours typed into the shift add page (minimum and maximum overtime as given), made the shift that processing reads (1).</summary>
    static void ShiftOne(SiteClient web, string company, string minOT, string maxOT)
    {
        string name = NewCode();
        web.Get("Masters/TA_UI_Master_ShiftAdd.aspx");
        var f = new Dictionary<string, string>();
        // The short name is "H7" plus the six characters after the tag, e.g. eight characters in
        // all; the fields are listed as id and value pairs.
        string[] typed = { "ddlCompany", company, "txt_ShiftName", name, "txtShiftShortName", "H7" + name.Substring(4, 6), "txt_ShiftInTime", "09:00", "txt_ShiftOuttime", "17:00",
            "txt_FirstHalfStartTime", "09:00", "txt_FirstHalfEndTime", "13:00", "txt_SecondHalfStartTime", "13:00", "txt_SecondHalfEndTime", "17:00",
            "txtFirstHalfWorkHrs", "04:00", "txtSecondHalfWorkHrs", "04:00", "txt_TotalWorkingHourrs", "08:00", "txt_MinOTtmie", minOT, "txt_MaxOTtime", maxOT };
        // Steps two at a time, turning each short id into the page's full field name.
        for (int i = 0; i < typed.Length; i += 2) f[Field(web, typed[i])] = typed[i + 1];
        web.PostBack(fields: f, eventTarget: Link(web, "btn_Add"));
        Assert.Contains("Shift saved successfully.", web.Html);
        // Deletes the current shift 1 and moves the new shift onto id 1.
        Db.Scalar("delete from TA_Tbl_Shift where Shift_Id=1; update TA_Tbl_Shift set Shift_Id=1 where Shift_Name=@N", ("@N", name));
    }

    [Fact]
    public void DataProcessRunsOnAShiftOfTheShiftPages_WithAndWithoutOvertimeLimits_AndTheDaysShowInTheReports()
    {
        string code = Employee(), company = Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values(@N, 1, 0); select last_insert_id()", ("@N", NewCode())).ToString();
        // One day from 09:00 to 19:30: ten and a half hours on the card.
        Db.Scalar("insert into TA_Tbl_RawData(Terminal_Id, SwipeCardNo, PunchTime) values(0, @C, '1998-03-03 09:00:00'), (0, @C, '1998-03-03 19:30:00')", ("@C", code));
        using (var web = LoggedIn())
        {
            // First round with no overtime limits, then with a three-hour minimum and four-hour
            // maximum; each round rebuilds shift 1 and processes again.
            foreach (var limits in new[] { new[] { "", "" }, new[] { "03:00", "04:00" } })
            {
                ShiftOne(web, company, limits[0], limits[1]);
                web.Get("Transactions/TA_UI_Transactions_DataProcess.aspx");
                web.PostBack(submitButton: Field(web, "btn_Submit"));
                Assert.DoesNotContain("Exception", web.Html);
                Assert.Contains("Datas has been Processed", web.Html);
                web.Get("Reports/TA_UI_Report_OverTime.aspx");
                // Shift 0 is sent so the report is not limited to one shift.
                web.PostBack(null, new Dictionary<string, string> { [Field(web, "txtEmployeeId")] = code, [Field(web, "txtFromDate")] = "01-Mar-1998",
                    [Field(web, "txtToDate")] = "31-Mar-1998", [Field(web, "ddlShift")] = "0" }, Link(web, "btn_View"));
                web.Get(Opened(web));
                // 10:30 worked on an eight-hour shift: 2:30 over, overtime with no minimum, none below a minimum of three hours.
                if (limits[0] == "") Assert.Contains("2:30", Row(web.Html, code));
                else Assert.Contains("alert('There is no record", web.Html);
            }
        }
        // After both rounds the day is still present; the single scalar also expects one processed
        // row for the card.
        Assert.Equal("P", Db.Scalar("select LeaveType from TA_Tbl_ProcessedData where Employee_Code_Id=@C", ("@C", code)));
    }

    [Fact]
    public void ManualTimeEntrySanctionViewListsTheEntriesOfTheStatusInTheYear()
    {
        string pending = Employee(), approved = Employee();
        // One entry for each status, dated today, so a view filtered by Pending must list only the
        // first.
        foreach (var e in new[] { (pending, "Pending"), (approved, "Approved") })
            Db.Scalar("insert into TA_Tbl_ManualTimeEntry(Employee_Auto_Id, ManualTimeEntry_Date, ManualTimeEntry_InDate, ManualTimeEntry_InTime, ManualTimeEntry_Reason, ManualTimeEntry_Status) " +
                "values(@E, curdate(), curdate(), '09:00:00 AM', 'H07t reason', @S)", ("@E", AutoId(e.Item1)), ("@S", e.Item2));
        using (var web = LoggedIn())
        {
            // Only the status is given; the dates are left empty.
            web.Get("Transactions/TA_UI_Transactions_ManualTimeEntrySanctionView.aspx?LevelId=0&Status=Pending&From_Date=&To_Date=");
            Assert.Contains("09:00:00 AM", Row(web.Html, pending));
            Assert.DoesNotContain(approved, web.Html);
        }
    }

    [Fact]
    public void TotalLateHoursListAndEmployeeScheduleShowTheirDataInTheViewer()
    {
        string code = Employee();
        int shift = Shift();
        // Twenty minutes late on 4 March, which the total late hours list must show as 00:20.
        Day(code, shift, "04/03/1998", "09:20", "P", "00:20:00");
        // Day5Shift in March 1998 puts the shift on 5 March, the date the schedule is asked for.
        Db.Scalar("insert into TA_Tbl_PermanentShiftAllocation(EmployeeId, Year, Month, Day5Shift) values(@A, 1998, 3, @S)", ("@A", AutoId(code)), ("@S", shift));
        using (var web = LoggedIn())
        {
            View(web, "TA_UI_Report_TotalHoursList.aspx", "txtEmpId", code, "01-Mar-1998", "31-Mar-1998");
            web.Get(Opened(web));
            Assert.Contains("00:20", Row(web.Html, code));
            // The schedule page takes the employee in txtEmployeeName and is sent with its View
            // button.
            View(web, "TA_UI_Report_EmployeeSchedule.aspx", "txtEmployeeName", code, "05-Mar-1998", "05-Mar-1998", button: true);
            web.Get(Opened(web));
            Assert.Contains("H07tS", Row(web.Html, code));
        }
    }

    [Fact]
    public void SummaryCountsTheProcessedDaysPresentAndAbsent()
    {
        int shift = Shift();
        // Two fresh employees on the same day under the same shift: one present, one absent with
        // InTime "0".
        Day(Employee(), shift, "06/03/1998", "09:00", "P");
        Day(Employee(), shift, "06/03/1998", "0", "A");
        using (var web = LoggedIn())
            Assert.Equal("[{\"Name\":\"\",\"Total\":2,\"Present\":1,\"Absent\":1,\"Leave\":0,\"Late\":0,\"Early\":0}]",
                web.Fetch("Reports/GetGraphicalReportData.aspx?ReportName=SummaryReport&EmpName=&dtFrom=06-Mar-1998&dtTo=&shft=" + shift).Trim());
    }
}
