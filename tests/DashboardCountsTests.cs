/*
 * Seeds a unit, a SuperAdmin login and four employees whose processed day is present, late,
 * absent, or absent but covered by approved leave. It then checks the dashboard for that day
 * through the site. LoggedIn picks the unit as the reports' company, so the counts cover these
 * employees. One test reads the count labels and follows the absent count into its drill-down
 * report and its Excel export; the other moves the dashboard to the day with Go. The constructor
 * and Dispose both clear every J01t row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>The dashboard's counts of a day, a count's drill-down and Excel export, and Go, through the running site.</summary>
public class DashboardCountsTests : IDisposable
{
    // Employees (code, name and card alike) and the unit start with the tag; their processed days are on the day below.
    const string Tag = "J01t";
    static readonly DateTime Day = new DateTime(1995, 5, 17);
    readonly int unit;
    readonly string present = Tag + "Present", late = Tag + "Late", absent = Tag + "Absent", onLeave = Tag + "Leave";

    public DashboardCountsTests()
    {
        Clear();
        unit = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values('J01t Co', 1, 0); select last_insert_id()"));
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('j01t', @P, 1, 1)", ("@P", Index.PasswordHash("j01t")));
        // The day as processing writes it: present days (P, late by the minutes past the shift's start), absent days (A, times '0'), also for the employee on approved leave.
        foreach (var d in new[] { (present, "09:00", "P", "0"), (late, "09:20", "P", "00:20:00"), (absent, "0", "A", "0"), (onLeave, "0", "A", "0") })
            Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Gender, SwipeCardNo) values(@C, @C, @U, 'Male', @C); " +
                "insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, Shift_Id, InTime, OutTime, HrsWork, LateIn, LeaveType) values(@C, @D, 1, @I, if(@I='0','0','17:00'), '08:00', @L, @T)",
                ("@C", d.Item1), ("@U", unit), ("@D", Day.ToString("dd/MM/yyyy")), ("@I", d.Item2), ("@T", d.Item3), ("@L", d.Item4));
        // Only this approved application separates the on-leave employee from the plain absentee,
        // since both have an A day in processed data.
        Db.Scalar("insert into TA_Tbl_LeaveApplication(Employee_Auto_Id, LeaveType_Id, From_Date, To_Date, No_Of_Days, Leave_Status) " +
            "select Employee_Auto_Id, 0, @D, @D, 1, 'Approved' from TA_Tbl_Employee where Employee_Code_Id=@C", ("@D", Day), ("@C", onLeave));
    }

    public void Dispose() => Clear();

    /// <summary>
    /// Leave applications are found by joining to the employee, so they are deleted before the
    /// employees themselves.
    /// </summary>
    static void Clear() => Db.Scalar("delete from TA_Tbl_Login where Login_Name='j01t'; delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'J01t%'; " +
        "delete l from TA_Tbl_LeaveApplication l join TA_Tbl_Employee e on e.Employee_Auto_Id=l.Employee_Auto_Id where e.Employee_Code_Id like 'J01t%'; " +
        "delete from TA_Tbl_Employee where Employee_Code_Id like 'J01t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'J01t%'");

    /// <summary>Logged in (a SuperAdmin login: its dashboard rights show the counts), with the test's unit chosen as the reports' company.</summary>
    SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("j01t", "j01t");
        web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + unit + "&ses=0&ctr=1");
        return web;
    }

    /// <summary>
    /// Reads the digits of the element whose markup ends with the label. A label that is missing
    /// yields an empty string, which fails the comparison instead of throwing.
    /// </summary>
    static string Count(SiteClient web, string label) => Regex.Match(web.Html, label + "\">(\\d+)<").Groups[1].Value;

    static string Shown(DateTime d) => d.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

    [Fact]
    public void CountsShowTheDaysFigures_AndTheAbsentCountsDrillDownAndExcelCarryTheAbsentee()
    {
        using (var web = LoggedIn())
        {
            web.Get("DashBoard.aspx?From_Date=" + Day.ToString("yyyy-MM-dd"));
            var counts = new[] { "lblCountPresent", "lblCountAbsent", "lblCountLeaveTaken", "lblCountLateEntry", "lblCountPunctuality", "lblAttendanceSummary" }.Select(l => Count(web, l));
            // Present 2 counts the on-time and the late employee. Absent 1 leaves out the one on
            // approved leave, who is the leave-taken 1. Late entry 1 and punctuality 1 split the
            // present pair, and the summary 4 counts everyone.
            Assert.Equal(new[] { "2", "1", "1", "1", "1", "4" }, counts.ToArray());

            // The second count link in the exception grid (index 1) is the absent row, so posting
            // it back opens the absentees' drill-down.
            var absentRow = Regex.Matches(web.Html, "ctl00\\$BodyContentPH\\$dgrdException\\$ctl\\d+\\$lnkCount").Cast<Match>().ElementAt(1).Value;
            web.PostBack(eventTarget: absentRow);
            // The postback answers a script that opens the report. Regex.Unescape removes the
            // script string's backslash escapes before the path is fetched.
            web.Get(Regex.Unescape(Regex.Match(web.Html, "window\\.open\\('(Reports/[^']*)'").Groups[1].Value));
            Assert.Contains(absent, web.Html);
            // The employee on approved leave must stay out of the absent list even though the day
            // is marked A.
            Assert.DoesNotContain(onLeave, web.Html);

            web.Get("DashBoard.aspx?From_Date=" + Day.ToString("yyyy-MM-dd"));
            string excel = Field(web, "ImgAbsentExcel");
            // An image button's click is posted as its name with .x and .y coordinates, so these
            // two fields alone stand for the press.
            web.PostBack(fields: new Dictionary<string, string> { [excel + ".x"] = "1", [excel + ".y"] = "1" });
            // The page embeds the export in a src attribute whose query separators are
            // HTML-encoded, hence the decode before fetching.
            string workbook = web.Fetch(WebUtility.HtmlDecode(Regex.Match(web.Html, "src=\"(ExportReportData\\.aspx[^\"]*)\"").Groups[1].Value));
            Assert.Contains(absent, workbook);
            Assert.DoesNotContain(present, workbook);
        }
    }

    [Fact]
    public void GoOpensTheNewDay()
    {
        using (var web = LoggedIn())
        {
            web.Get("DashBoard.aspx");
            web.PostBack(fields: Fields(web, "txtFrom", Shown(Day)), eventTarget: Regex.Match(web.Html, "ctl00\\$[^'&\"]*\\$btnGo").Value);
            // The date box echoing the chosen day shows that Go moved the dashboard to it.
            Assert.Contains("value=\"" + Shown(Day) + "\"", web.Html);
            Assert.Equal("2", Count(web, "lblCountPresent"));
            Assert.Contains("<td>Approved</td><td>1</td>", web.Html);      // the leave board's approved leave
        }
    }
}
