/*
 * Checks the late-instance report page through a web client logged in as a seeded user. The
 * constructor inserts a login and two employees, each with one processed attendance row, and
 * Dispose deletes them by the same name patterns. One test posts two comma-separated codes to the
 * export button and expects both names back. The other saves a mail schedule for each exit option
 * with a gender, then reopens the page and reads both choices back.
 */
using System;
using Xunit;
using static SiteClient;

/// <summary>The late instance page hands the typed employee codes on as the card too; a comma list of codes still selects those employees.</summary>
public class LateInstanceTests : IDisposable
{
    public LateInstanceTests()
    {
        // Clearing first also removes rows left by an earlier run that never reached Dispose, so
        // the inserts below do not meet an existing login or code.
        Clear();
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('m01t', @P, 1, 1)", ("@P", Index.PasswordHash("m01t")));
        // Each employee's processed row is keyed by 'X' plus the code, the same value stored in
        // SwipeCardNo, and records a half-hour late arrival.
        foreach (var code in new[] { "M01tA", "M01tB" })
            Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Is_Active, SwipeCardNo) values(@C, concat(@C, ' Late'), 0, 1, concat('X', @C)); " +
                "insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, InTime, OutTime, HrsWork, LateIn, EarlyOut, Shift_Id, LeaveType) values(concat('X', @C), '05/06/1997', '09:30', '17:00', '07:30', '00:30:00', '0', 1, 'P')",
                ("@C", code));
    }

    public void Dispose() => Clear();

    static void Clear() => Db.Scalar("delete from TA_Tbl_Login where Login_Name='m01t'; delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'XM01t%'; " +
        "delete from TA_Tbl_Employee where Employee_Code_Id like 'M01t%'");

    [Fact]
    public void TheLateEntryExportWithTwoCodesTypedCarriesBoth()
    {
        using (var web = new SiteClient())
        {
            web.Login("m01t", "m01t");
            web.Get("Reports/TA_UI_Report_LateInstance.aspx");
            web.PostBack(fields: Fields(web, "txtFromDate", "01-Jun-1997", "txtToDate", "10-Jun-1997", "txtEmployeeId", "M01tA,M01tB"),
                eventTarget: "ctl00$BodyContentPHRpt$btn_Export");
            Assert.Contains("M01tA Late", web.Html);
            Assert.Contains("M01tB Late", web.Html);
        }
    }

    [Fact]
    public void AMailScheduleReopensTheEarlyAndLateExitFiltersItSavedWithTheirGender()
    {
        using (var web = new SiteClient())
        {
            web.Login("m01t", "m01t");
            foreach (var report in new[] { "rbtEarlyExit", "rbtLateExit" })
            {
                web.Get("Reports/TA_UI_Report_LateInstance.aspx?Source=Email");
                web.PostBack(fields: Fields(web, "Option", report, "ddlGender", "Female"), eventTarget: "ctl00$BodyContentPHRpt$btnSave");
                web.Get("Reports/TA_UI_Report_LateInstance.aspx?Source=Email");
                var values = FormValues(web.Html);
                Assert.Equal(report + "|Female", values[Field(web, "Option")] + "|" + values[Field(web, "ddlGender")]);
            }
        }
    }
}
