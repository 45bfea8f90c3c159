/*
 * Seeds a login and one active employee with a single present day, then posts the monthly
 * attendance export for 1–10 June 1997. The checks show the response is the workbook and nothing
 * else: it holds the workbook marker and the employee's name, and neither an abort message nor
 * page markup follows it.
 */
using System;
using Xunit;
using static SiteClient;

/// <summary>An export that ends its request inside its own catch answers its workbook alone, through the running site.</summary>
public class MonthlyExportTests : IDisposable
{
    public MonthlyExportTests()
    {
        Clear();
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('l01t', @P, 1, 1)", ("@P", Index.PasswordHash("l01t")));
        // With the date stored as dd/MM/yyyy, '05/06/1997' is 5 June, inside the exported range.
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Is_Active, SwipeCardNo) values('L01tmonth', 'L01t Month', 0, 1, 'L01tmonth'); " +
            "insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, InTime, OutTime, Shift_Id, LeaveType) values('L01tmonth', '05/06/1997', '09:00', '17:00', 1, 'P')");
    }

    public void Dispose() => Clear();

    static void Clear() => Db.Scalar("delete from TA_Tbl_Login where Login_Name='l01t'; delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'L01t%'; " +
        "delete from TA_Tbl_Employee where Employee_Code_Id like 'L01t%'");

    [Fact]
    public void TheMonthlyAttendanceExportAnswersItsWorkbookAndNothingAfterIt()
    {
        using (var web = new SiteClient())
        {
            web.Login("l01t", "l01t");
            web.Get("Reports/TA_UI_Report_MonthlyAttendance.aspx");
            // The export is posted through the report's btn_Export as the event target.
            web.PostBack(fields: Fields(web, "txtFromDate", "01-Jun-1997", "txtToDate", "10-Jun-1997", "txtEmployeeId", "L01tmonth", "rbReportType", "0"),
                eventTarget: "ctl00$BodyContentPHRpt$btn_Export");
            // The word with a zero byte after each letter, which is how two-byte little-endian
            // text appears in the raw response.
            Assert.Contains("W\0o\0r\0k\0b\0o\0o\0k", web.Html);
            Assert.Contains("L01t Month", web.Html);
            Assert.DoesNotContain("Thread was being aborted", web.Html);
            // No __VIEWSTATE in the response means the page's own HTML was not written after the
            // file.
            Assert.DoesNotContain("__VIEWSTATE", web.Html);
        }
    }
}
