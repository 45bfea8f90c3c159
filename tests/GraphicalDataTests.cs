/*
 * Seeds a login m02t, an employee M02tlate and one processed day that is thirty minutes late. It
 * then drives the late instance report to its graphical view and replays the chart's data request
 * itself. The constructor and Dispose both run Clear, so leftovers from an aborted run are removed
 * before seeding and the rows go away afterwards.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>The late instance report's graphical view gets its chart's points from GetGraphicalReportData.aspx, through the running site.</summary>
public class GraphicalDataTests : IDisposable
{
    public GraphicalDataTests()
    {
        Clear();
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('m02t', @P, 1, 1)", ("@P", Index.PasswordHash("m02t")));
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, SwipeCardNo, Is_Active) values('M02tlate', 'M02t Late', 'M02tlate', 1); " +
            "insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, Shift_Id, InTime, OutTime, HrsWork, LateIn, EarlyOut, HrsLess, LeaveType) values('M02tlate', '04/02/2025', 1, '09:30', '17:00', '07:30', '00:30:00', '0', '0', 'P')");
    }

    public void Dispose() => Clear();

    static void Clear() => Db.Scalar("delete from TA_Tbl_Login where Login_Name='m02t'; delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'M02t%'; " +
        "delete from TA_Tbl_Employee where Employee_Code_Id like 'M02t%'");

    [Fact]
    public void TheLateEntryGraphGetsTheLateEmployeeAsJson()
    {
        using (var web = new SiteClient())
        {
            web.Login("m02t", "m02t");
            web.Get("Reports/TA_UI_Report_LateInstance.aspx");
            web.PostBack(fields: Fields(web, "txtEmployeeId", "M02tlate", "txtFromDate", "01-Feb-2025", "txtToDate", "28-Feb-2025", "Kind", "rbtGraphReport"),
                eventTarget: Regex.Match(web.Html, "(ctl00\\$[^&\"']*\\$btn_View)").Groups[1].Value);
            // The View postback answers with a script that opens the viewer in a new window, and
            // no script runs here, so the test follows that address itself.
            web.Get("Reports/" + Regex.Match(web.Html, "window.open\\('([^']*)'").Groups[1].Value);
            // The view's script call and the query its ajaxGetGraphicalReport sends (web/js/GraphicalReport.js).
            var args = Regex.Matches(Regex.Match(web.Html, "ajaxGetGraphicalReport\\((.*?)\\); ").Groups[1].Value, "'((?:\\\\.|[^'])*)'|([^,']+)").Cast<Match>()
                .Select(m => m.Groups[1].Success ? Regex.Unescape(m.Groups[1].Value) : m.Groups[2].Value).ToArray();
            // The names follow the order of the arguments in the view's call, and a null slot is
            // an argument that is not sent, so keys[i] and args[i] stay paired by position.
            var keys = new[] { "ReportName", "dtFrom", "dtTo", "EmpName", "empid", "Level", "EmpCategory", "EmpType", "ParentLevelId", "UserGroupName", "GradeLevel", "SwipeCard", "Designation", "Gender", "shft", "ReportType", null, "absentType", null, "MinExceptHours" };
            string answer = web.Fetch("Reports/GetGraphicalReportData.aspx?" + string.Join("&", keys.Select((k, i) => k == null ? null : k + "=" + WebUtility.UrlEncode(args[i])).Where(q => q != null)));
            // One late day of 30 minutes gives Count 1 and Total 30, so the whole answer must be
            // exactly that one-element array.
            Assert.Matches("^\\[\\{\"Name\":\"M02t Late\",\"Count\":1,\"Total\":30\\}\\]$", answer);
        }
    }
}
