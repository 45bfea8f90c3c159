/*
 * Seeds a login and an inactive employee whose code is then typed into the second dashboard's
 * blocked-employee search. It posts that dashboard's blocked export as the signed-in client and
 * checks that the answer is the Excel export page holding the employee's row. Clear runs before
 * the seed and again on Dispose.
 */
using System;
using Xunit;
using static SiteClient;

/// <summary>The second dashboard's blocked export answers the employees with their status, through the running site.</summary>
public class SecondDashboardExportTests : IDisposable
{
    public SecondDashboardExportTests()
    {
        Clear();
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('m02p1', @P, 1, 1)", ("@P", Index.PasswordHash("m02p1")));
        // Is_Active 0 is the state the export is expected to report as Blocked.
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Is_Active, SwipeCardNo) values('M02p1blocked', 'M02p1 Blocked', 0, 0, 'M02p1blocked')");
    }

    public void Dispose() => Clear();

    static void Clear() => Db.Scalar("delete from TA_Tbl_Login where Login_Name='m02p1'; delete from TA_Tbl_Employee where Employee_Code_Id like 'M02p1%'");

    [Fact]
    public void TheBlockedExportCarriesTheBlockedEmployeeWithItsStatus()
    {
        using (var web = new SiteClient())
        {
            web.Login("m02p1", "m02p1");
            web.Get("Dashboard_Quavilor.aspx");
            // Fills the blocked search box with the code and raises the export button's postback
            // event.
            web.PostBack(fields: Fields(web, "txtEmployeeID_Blocked", "M02p1blocked"), eventTarget: "ctl00$BodyContentPH$btnBlockedExport");
            Assert.EndsWith("Reports/Excel_Export.aspx", web.Url.AbsolutePath);
            Assert.Contains("<td>M02p1blocked</td><td>M02p1 Blocked</td><td>Blocked</td>", web.Html);
        }
    }
}
