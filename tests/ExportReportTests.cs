/*
 * Drives the running site and the GetReports class to check the grid reports menu link, the
 * employee detail grid with its Excel and PDF exports, the dashboard's Excel export, the
 * Excel_Export page, the report data export, and SelectEmployee's status, card and gender filters.
 * Each test makes its own employees under a fresh "G41t" code, and the constructor and Dispose
 * share Clean, which removes every G41t employee and raw punch so rows left by a failed run do not
 * reach the next test. The g41admin login is added before each test and deleted after it. Export
 * postbacks must follow ViewEmployee on the same client so that they act on the listed employee.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

/// <summary>The grid reports page, the employee detail grid and its exports, the Excel export and the report data export through the running site, then the grid's rules.</summary>
public class ExportReportTests : IDisposable
{
    /// <summary>
    /// Prefix of the report master's body controls in ASP.NET naming; field names and event targets
    /// are built by appending a control id to it.
    /// </summary>
    const string P = "ctl00$BodyContentPHRpt$";
    /// <summary>
    /// Used directly by the grid tests, without going through the site.
    /// </summary>
    readonly GetReports reports = new GetReports();

    public ExportReportTests()
    {
        // insert ignore keeps the constructor from failing when a g41admin login is still there
        // from an earlier run; the stored value comes from Index.PasswordHash of the same password
        // LoggedIn types.
        Db.Scalar("insert ignore into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g41admin', @Pw, 1, 1)", ("@Pw", Index.PasswordHash("admin")));
        // Runs after the login insert, so each test starts with no G41t employees or punches.
        Clean();
    }

    public void Dispose()
    {
        // Test data goes first, then the login the tests used.
        Clean();
        Db.Scalar("delete from TA_Tbl_Login where Login_Name='g41admin'");
    }

    /// <summary>
    /// Both deletes match the G41t prefix, which every code and card number made by Employee
    /// carries.
    /// </summary>
    static void Clean() => Db.Scalar("delete from TA_Tbl_RawData where SwipeCardNo like 'G41t%'; delete from TA_Tbl_Employee where Employee_Code_Id like 'G41t%'");

    /// <summary>An employee whose code and name are a new tag code, with a card (the code) unless none.</summary>
    static string Employee(string nationality = "Omani", string gender = "Male", int active = 1, bool card = true)
    {
        // Eight hex characters of a new GUID keep codes distinct, e.g. "G41t" plus "3fa85f64"
        // gives "G41t3fa85f64".
        string code = "G41t" + Guid.NewGuid().ToString("N").Substring(0, 8);
        // Name and card reuse the code, so rows can be found by code alone; the card is null when
        // card is false, which the NotExists filter relies on. The dates 1990-03-05 and 2015-07-01
        // are the ones the detail grid should show as 05-Mar-1990 and 01-Jul-2015.
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Gender, Is_Active, SwipeCardNo, DateofBirth, Nationality, Date_Of_Joining) " +
            "values(@C, @C, 0, @G, @A, @Card, '1990-03-05', @N, '2015-07-01')", ("@C", code), ("@G", gender), ("@A", active), ("@Card", card ? code : null), ("@N", nationality));
        return code;
    }

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g41admin", "admin");
        return web;
    }

    static SiteClient ViewEmployee(string code)
    {
        var web = LoggedIn();
        web.Get("Reports/TA_UI_XGReportEmployeeDetail.aspx");
        // Posts the typed code with btn_View as the event target, so the returned page holds the
        // grid for that employee.
        web.PostBack(null, new Dictionary<string, string> { [P + "txtEmployeeId"] = code }, P + "btn_View");
        return web;
    }

    [Fact]
    public void GridReportsPage_IsInTheMenu_AndLinksTheGridReports()
    {
        using (var web = LoggedIn())
        {
            web.Get("landing.aspx");
            Assert.Contains("Reports/TA_UI_XtraGridMain.aspx", web.Html);
            web.Get("Reports/TA_UI_XtraGridMain.aspx");
            Assert.Contains("Grid Reports", web.Html);
            Assert.Contains("href=\"TA_UI_XGReportEmployeeDetail.aspx\"", web.Html);
            Assert.Contains(">Employee Details<", web.Html);
        }
    }

    [Fact]
    public void EmployeeDetail_ListsTheTypedEmployee_AndExportsItToExcelAndPdf()
    {
        string code = Employee("Kenyan");
        using (var web = ViewEmployee(code))
        {
            // Wrapping the value in > and < requires it to be a whole cell's text.
            Assert.Contains(">" + code + "<", web.Html);
            Assert.Contains(">Kenyan<", web.Html);
            Assert.Contains(">05-Mar-1990<", web.Html);
            Assert.Contains(">01-Jul-2015<", web.Html);
            // The export answer replaces web.Html, so the PDF export below needs a fresh client
            // from ViewEmployee.
            web.PostBack(null, null, P + "btnExportToExcel");
            Assert.Contains(code, web.Html);
            Assert.Contains("Kenyan", web.Html);
        }
        using (var web = ViewEmployee(code))
        {
            web.PostBack(null, null, P + "btnExportToResponse");
            // A PDF body begins with "%PDF".
            Assert.StartsWith("%PDF", web.Html);
            Assert.Contains(code, web.Html);
        }
    }

    [Fact]
    public void EmployeeDetail_UnknownEmployee_ListsNothing()
    {
        // Only the code followed by "<", as cell text, must be absent.
        using (var web = ViewEmployee("G41tnobody"))
            Assert.DoesNotContain("G41tnobody<", web.Html);
    }

    [Fact]
    public void ExcelExport_FromTheDashboard_WritesTheTypedEmployeesDay()
    {
        string code = Employee();
        // A punch at 08:10 on 5 March 2001 under the employee's card, which equals the code, so
        // the expected row shows the code twice (code and name), the date and the time.
        Db.Scalar("insert into TA_Tbl_RawData(Terminal_Id, SwipeCardNo, PunchTime, PunchValue) values(0, @C, '2001-03-05 08:10', 'IN')", ("@C", code));
        using (var web = LoggedIn())
        {
            web.Get("Dashboard_Quavilor.aspx");
            web.PostBack(null, new Dictionary<string, string> { ["ctl00$BodyContentPH$txtFromdate1"] = "05-Mar-2001", ["ctl00$BodyContentPH$txtEmployeeID_Daily"] = code },
                "ctl00$BodyContentPH$btnDailyDeviationExport");
            // The export button leaves the client on Reports/Excel_Export.aspx.
            Assert.EndsWith("Reports/Excel_Export.aspx", web.Url.AbsolutePath);
            Assert.StartsWith("<HTML xmlns:x='urn:schemas-microsoft-com:office:excel'>", web.Html);
            Assert.Contains("<td> Employee ID</td>", web.Html);
            Assert.Contains("<td>" + code + "</td><td>" + code + "</td><td>2001-03-05</td><td>08:10</td>", web.Html);
        }
    }

    [Fact]
    public void ExcelExport_FromTheDashboard_RunsTheDailyDeviationToTheToDate()
    {
        string code = Employee();
        // The punch is on the 6th only, so finding it with a from-date of the 5th shows that
        // txtFromdate2 bounds the range.
        Db.Scalar("insert into TA_Tbl_RawData(Terminal_Id, SwipeCardNo, PunchTime, PunchValue) values(0, @C, '2001-03-06 08:20', 'IN')", ("@C", code));
        using (var web = LoggedIn())
        {
            web.Get("Dashboard_Quavilor.aspx");
            web.PostBack(null, new Dictionary<string, string> { ["ctl00$BodyContentPH$txtFromdate1"] = "05-Mar-2001", ["ctl00$BodyContentPH$txtFromdate2"] = "06-Mar-2001",
                ["ctl00$BodyContentPH$txtEmployeeID_Daily"] = code }, "ctl00$BodyContentPH$btnDailyDeviationExport");
            Assert.Contains("<td>" + code + "</td><td>" + code + "</td><td>2001-03-06</td><td>08:20</td>", web.Html);
        }
    }

    [Fact]
    public void ExcelExport_NamesTheSheetAndFile_AndRefusesANonBooleanSubtotal()
    {
        using (var web = LoggedIn())
        {
            // With no data, the sheet takes its name from the query and the body ends in an empty
            // table.
            web.Get("Reports/Excel_Export.aspx?sheetName=Muster%20Roll");
            Assert.Contains("<x:Name>Muster Roll</x:Name>", web.Html);
            Assert.EndsWith("<table><tr></tr><tr></BODY></HTML>", web.Html);
            // With isSubTotalRequired=yes, which is not a boolean, no sheet name is written.
            web.Get("Reports/Excel_Export.aspx?sheetName=x&isSubTotalRequired=yes");
            Assert.DoesNotContain("<x:Name>", web.Html);
        }
    }

    [Fact]
    public void ReportDataExport_AnswersAnExcelWorkbook()
    {
        using (var web = LoggedIn())
        {
            // ReportName=Unknown is expected to answer 200 all the same.
            web.Get("ExportReportData.aspx?ReportName=Unknown&FromDate=01-Mar-2001&Todate=31-Mar-2001");
            Assert.Equal(System.Net.HttpStatusCode.OK, web.Status);
            // A binary workbook (an OLE2 compound file), not a page.
            Assert.True(web.Html.Length >= 512);
            Assert.DoesNotContain("<html", web.Html, StringComparison.OrdinalIgnoreCase);
        }
    }

    [Fact]
    public void EmployeeGrid_FiltersStatusCardAndGender()
    {
        // Each employee differs from the default in one respect: no card, inactive, or female.
        string active = Employee(card: false), blocked = Employee(active: 0), woman = Employee(gender: "Female");
        string codes = string.Join(",", active, blocked, woman);
        // Only the joined codes, status, swipe and gender vary; results are sorted by code so
        // comparisons do not depend on query order.
        string[] Rows(string status, string swipe, string gender) =>
            reports.SelectEmployee("", "", codes, 0, "", "", 0, 0, status, "", "", swipe, "", 0, 0, gender, 0).Tables[0].Rows.Cast<DataRow>()
                .Select(r => Convert.ToString(r["Employee_Code_Id"])).OrderBy(c => c).ToArray();
        Assert.Equal(new[] { active, blocked, woman }.OrderBy(c => c), Rows("All", "", "Both"));
        Assert.Equal(new[] { active, woman }.OrderBy(c => c), Rows("Active", "", "Both"));
        Assert.Equal(new[] { blocked }, Rows("InActive", "", "Both"));
        // "Exists" keeps the two with a card; "NotExists" below keeps only the cardless one.
        Assert.Equal(new[] { blocked, woman }.OrderBy(c => c), Rows("All", "Exists", "Both"));
        Assert.Equal(new[] { active }, Rows("All", "NotExists", ""));
        Assert.Equal(new[] { woman }, Rows("All", "", "Female"));
    }

    [Fact]
    public void EmployeeGrid_GivesTheGridsColumnsInItsOrder_WhoeverTheLoginIs()
    {
        string code = Employee("Omani");
        // The last argument is 1 here and 0 in the filter test, and the same columns are expected.
        DataTable t = reports.SelectEmployee("", "", code, 0, "", "", 0, 0, "All", "", "", "", "", 0, 0, "Both", 1).Tables[0];
        Assert.Equal(new[] { "Employee_Code_Id", "Employee_Name", "Status", "DateofBirth", "Nationality", "Designation", "LevelName", "Date_Of_Joining", "Gender" },
            t.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        // Is_Active 1 comes back as the text "Active", and the birth date as dd-MMM-yyyy text.
        Assert.Equal("Active", t.Rows[0]["Status"]);
        Assert.Equal("05-Mar-1990", t.Rows[0]["DateofBirth"]);
    }
}
