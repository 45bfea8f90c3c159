/*
 * Seeds a login, an eight-hour shift and an employee with two processed days, one short of the
 * shift and one over it. The test then drives the daily deviation report's Export through the site
 * twice. The constructor and Dispose both run Clear, so the M01t rows exist only while a test
 * runs.
 */
using System;
using Xunit;
using static SiteClient;

/// <summary>The daily deviation page's Export answers its workbook with each day's deviation and the employee's total, through the running site.</summary>
public class DailyDeviationTests : IDisposable
{
    public DailyDeviationTests()
    {
        // Clearing first removes rows an interrupted earlier run left behind, which would
        // otherwise stand beside the inserts below and change the report.
        Clear();
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('m01t', @P, 1, 1)", ("@P", Index.PasswordHash("m01t")));
        // The shift's 08:00 total is the yardstick. The first day's 07:00 worked gives -01:00 and
        // the second's 08:30 gives +00:30, so the employee's total is -00:30.
        int shift = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime, Shift_TotalWorkingHours) values('M01tshift', 'M01', '09:00', '17:00', '08:00'); select last_insert_id()"));
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Is_Active, SwipeCardNo) values('M01tdev', 'M01t Deviation', 0, 1, 'M01tdev'); " +
            "insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, InTime, OutTime, HrsWork, Shift_Id, LeaveType) values('M01tdev', '04/02/2025', '09:00', '16:00', '07:00', @S, 'P'), " +
            "('M01tdev', '05/02/2025', '09:00', '17:30', '08:30', @S, 'P')", ("@S", shift));
    }

    public void Dispose() => Clear();

    static void Clear() => Db.Scalar("delete from TA_Tbl_Login where Login_Name='m01t'; delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'M01t%'; " +
        "delete from TA_Tbl_Employee where Employee_Code_Id like 'M01t%'; delete from TA_Tbl_Shift where Shift_Name like 'M01t%'");

    [Fact]
    public void TheDailyDeviationExportAnswersTheDaysAndTheTotalEachTime()
    {
        using (var web = new SiteClient())
        {
            web.Login("m01t", "m01t");
            web.Get("Reports/TA_UI_Report_DailyDeviation.aspx");
            var form = FormValues(web.Html);
            foreach (var f in Fields(web, "txtFromDate", "01-Feb-2025", "txtToDate", "28-Feb-2025", "txtEmployeeId", "M01tdev")) form[f.Key] = f.Value;
            // Export is posted twice with the same form values, so a second press must answer the
            // workbook as well as the first.
            for (int press = 0; press < 2; press++)
            {
                web.PostBack(fields: form, eventTarget: "ctl00$BodyContentPHRpt$btn_Export");
                // The word is matched with a NUL after each letter, the way UTF-16 text sits
                // inside the binary workbook.
                Assert.Contains("W\0o\0r\0k\0b\0o\0o\0k", web.Html);
                Assert.Contains("M01t Deviation", web.Html);
                Assert.Contains("04-Feb-2025", web.Html);
                Assert.Contains("05-Feb-2025", web.Html);
                Assert.Contains("-01:00", web.Html);
                Assert.Contains("Total Deviated Hours", web.Html);
                Assert.Contains("-00:30", web.Html);
                // No view state in the answer shows it is the file itself, not the page rendered
                // again.
                Assert.DoesNotContain("__VIEWSTATE", web.Html);
            }
        }
    }
}
