using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>The dashboard's board links after its postback and the Non Processed Record row's Excel export, through the running site.</summary>
public class DashboardLinksAndExportTests : IDisposable
{
    // Employees (code, name and card alike) and the unit start with the tag; the permission and the punch are on the day below.
    const string Tag = "K01t";
    static readonly DateTime Day = new DateTime(1996, 4, 23);
    readonly int unit;
    readonly string permitted = Tag + "Permission", punched = Tag + "Punch";

    public DashboardLinksAndExportTests()
    {
        Clear();
        unit = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_OrgLevel(Level_Name, Level_Type, Parent_Id) values('K01t Co', 1, 0); select last_insert_id()"));
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('k01t', @P, 1, 1)", ("@P", Index.PasswordHash("k01t")));
        foreach (var code in new[] { permitted, punched })
            Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Gender, Is_Active, SwipeCardNo) values(@C, @C, @U, 'Male', 1, @C)", ("@C", code), ("@U", unit));
        // A pending permission on the day, and a punch of the day that no processing has handled.
        Db.Scalar("insert into TA_Tbl_LeavePermission(Employee_Auto_Id, Permission_Date, Permission_AppliedDate, Permission_FromTime, Permission_ToTime, Permission_Hours) " +
            "select Employee_Auto_Id, @D, @D, @D + interval 10 hour, @D + interval 11 hour, '01:00' from TA_Tbl_Employee where Employee_Code_Id=@C; " +
            "insert into TA_Tbl_RawData(Terminal_Id, SwipeCardNo, PunchTime) values(0, @P, @D + interval 9 hour)", ("@D", Day), ("@C", permitted), ("@P", punched));
    }

    public void Dispose() => Clear();

    static void Clear() => Db.Scalar("delete from TA_Tbl_Login where Login_Name='k01t'; delete from TA_Tbl_RawData where SwipeCardNo like 'K01t%'; " +
        "delete p from TA_Tbl_LeavePermission p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Code_Id like 'K01t%'; " +
        "delete from TA_Tbl_Employee where Employee_Code_Id like 'K01t%'; delete from TA_Tbl_OrgLevel where Level_Name like 'K01t%'");

    /// <summary>Logged in (a SuperAdmin login), with the test's unit chosen as the reports' company, on the dashboard of the day.</summary>
    SiteClient OnTheDashboard()
    {
        var web = new SiteClient();
        web.Login("k01t", "k01t");
        web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + unit + "&ses=0&ctr=1");
        web.Get("DashBoard.aspx?From_Date=" + Day.ToString("yyyy-MM-dd"));
        return web;
    }

    [Fact]
    public void AfterThePostbackTheBoardsPermissionPendingLinkListsTheDaysPendingPermission()
    {
        using (var web = OnTheDashboard())
        {
            // The board's rows are Leave, On Duty and Permission: the third row's Pending link.
            string pending = Regex.Matches(web.Html, "ctl00\\$BodyContentPH\\$gvBoardDetails\\$ctl\\d+\\$lnkPending").Cast<Match>().ElementAt(2).Value;
            web.PostBack(eventTarget: pending);
            Assert.EndsWith("TA_UI_Transactions_PermissionBulkSanction.aspx", web.Url.AbsolutePath);
            Assert.Contains(permitted, web.Html);
        }
    }

    [Fact]
    public void NonProcessedRecordRowsExcelCarriesTheUnprocessedPunchsEmployee()
    {
        using (var web = OnTheDashboard())
        {
            // The exceptions grid's sixth row is Non Processed Record.
            string excel = Regex.Matches(web.Html, "ctl00\\$BodyContentPH\\$dgdLeaveDetails\\$ctl\\d+\\$btnImagExcel").Cast<Match>().ElementAt(5).Value;
            web.PostBack(fields: new Dictionary<string, string> { [excel + ".x"] = "1", [excel + ".y"] = "1" });
            string workbook = web.Fetch(WebUtility.HtmlDecode(Regex.Match(web.Html, "src=\"(ExportReportData\\.aspx[^\"]*)\"").Groups[1].Value));
            Assert.Contains(punched, workbook);
        }
    }
}
