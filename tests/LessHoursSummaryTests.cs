/*
 * Seeds two employees with processed attendance days on one 09:00–17:00 shift and signs in through
 * the site. It then asks the less-hours-worked report for an export and reads the returned bytes
 * as an Excel 97 workbook with NPOI. The constructor clears and then seeds, and Dispose clears
 * again, so each test starts from and leaves the same state. Employee codes M01tA and M01tB are
 * matched by like 'M01t_', where _ stands for exactly one character.
 */
using System;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using Xunit;
using static SiteClient;

/// <summary>The less hours worked page's export with Summary chosen answers one row an employee with their totals, through the running site.</summary>
public class LessHoursSummaryTests : IDisposable
{
    public LessHoursSummaryTests()
    {
        Clear();
        // The password comes from Index.PasswordHash("m01lh"), so the login "m01lh" / "m01lh" is
        // accepted.
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('m01lh', @P, 1, 1)", ("@P", Index.PasswordHash("m01lh")));
        // An 8-hour shift; its id is read back through last_insert_id.
        int shift = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime, Shift_TotalWorkingHours) values('M01tLess', 'M01t', '09:00', '17:00', '08:00'); select last_insert_id()"));
        // Each entry is code, date, HrsLess and LeaveType. M01tA has three P days (1:30, 0:30, 0),
        // giving 3 working days, 3 × 8 = 24:00 allocated, 02:00 less and 2 days with less hours.
        // Its WO day is left out. M01tB has two P days, giving 16:00, 00:45, 1 and 2.
        foreach (var day in new[] { "M01tA,03/02/2025,1:30,P", "M01tA,04/02/2025,0:30,P", "M01tA,05/02/2025,0,P", "M01tA,09/02/2025,0,WO", "M01tB,03/02/2025,0:45,P", "M01tB,04/02/2025,0,P" })
        {
            var d = day.Split(',');
            Db.Scalar("insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, Shift_Id, InTime, OutTime, HrsLess, LeaveType) values(@C, @D, @S, '09:00', '17:00', @L, @T)",
                ("@C", d[0]), ("@D", d[1]), ("@S", shift), ("@L", d[2]), ("@T", d[3]));
        }
        // SwipeCardNo repeats the employee code.
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Is_Active, SwipeCardNo) values('M01tA', 'M01t Ann', 0, 1, 'M01tA'), ('M01tB', 'M01t Ben', 0, 1, 'M01tB')");
    }

    public void Dispose() => Clear();

    static void Clear() => Db.Scalar("delete from TA_Tbl_Login where Login_Name='m01lh'; delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'M01t_'; " +
        "delete from TA_Tbl_Employee where Employee_Code_Id like 'M01t_'; delete from TA_Tbl_Shift where Shift_Name='M01tLess'");

    [Fact]
    public void TheSummaryExportCarriesOneRowAnEmployeeWithTheirTotals()
    {
        using (var web = new SiteClient())
        {
            web.Login("m01lh", "m01lh");
            web.Get("Reports/TA_UI_Report_LessHoursWorked.aspx");
            // The date range covers every seeded day, and the export button's full control name is
            // posted as the event target.
            web.PostBack(fields: Fields(web, "txtFromDate", "01-Feb-2025", "txtToDate", "28-Feb-2025", "txtEmployeeId", "M01tA,M01tB"), eventTarget: "ctl00$BodyContentPHRpt$btn_Export");
            // This page error text must not appear in place of the file.
            Assert.DoesNotContain("does not belong to table", web.Html);
            var sheet = new HSSFWorkbook(new MemoryStream(web.Bytes)).GetSheetAt(0);
            // Keeps only rows with at least nine cells, which skips missing and title rows, and
            // joins their first nine cells' text with "|". This expects the export to write every
            // cell as text.
            var rows = Enumerable.Range(0, sheet.LastRowNum + 1).Select(sheet.GetRow).Where(r => r != null && r.LastCellNum >= 9)
                .Select(r => string.Join("|", Enumerable.Range(0, 9).Select(i => r.GetCell(i).StringCellValue))).ToList();
            // Sl.No, Id, Name, Designation, Gender, hours allocated (the working days' shift hours), less hours, days with less hours, working days (week off not counted).
            Assert.Equal(new[] { "Sl.No|Employee Id|Employee Name|Designation|Gender|Total Hours Allocated|Total Less Hours|Total Days for Less Hours Taken|Total Working Days",
                "1|M01tA|M01t Ann|||24:00|02:00|2|3", "2|M01tB|M01t Ben|||16:00|00:45|1|2" }, rows);
        }
    }
}
