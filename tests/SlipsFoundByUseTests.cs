/*
 * Each test reproduces one behaviour through the site page that shows it. The constructor first
 * clears rows left by earlier runs. It then builds a company level, an approver who holds the
 * "j04t" login, an applicant reporting to that approver, a leave type, and a policy that covers
 * only 2001. The tests read these through the readonly fields, and Dispose clears them again.
 * Every created row carries the "J04t" text in a name or code, because Clear finds rows only by
 * that text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>Slips found by use, each through the page that shows it: the two-level bulk approval's columns, the raw data export's sheet,
/// the summary report's export, the shift add page's no-rights page and the leave add page's save for dates that no policy covers.</summary>
public class SlipsFoundByUseTests : IDisposable
{
    /// <summary>
    /// Clear and several inserts repeat "J04t" and "j04t" as literals, so changing Tag alone would
    /// leave rows behind.
    /// </summary>
    const string Tag = "J04t";
    /// <summary>
    /// These ids are set once in the constructor and only read afterwards.
    /// </summary>
    readonly int company, applicant, leaveType;
    readonly string type;
    // Today and tomorrow (today twice on the year's last day): the add page refuses past dates.
    readonly DateTime from = DateTime.Today, to = DateTime.Today.Month == 12 && DateTime.Today.Day == 31 ? DateTime.Today : DateTime.Today.AddDays(1);

    /// <summary>
    /// The order matters: the approver must exist before the applicant names it, and the leave type
    /// before the policy details refer to it.
    /// </summary>
    public SlipsFoundByUseTests()
    {
        Clear();
        // A six-character random suffix keeps names unique from run to run, so a row left over
        // never collides with a new one.
        string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
        company = Insert("insert into TA_Tbl_OrgLevel(Parent_Id, Level_Name, Level_Type) values(0, @N, 1)", ("@N", Tag + " company " + tag));
        // Employee_Name is exactly the tag, which is what Clear's `Employee_Name='J04t'` match
        // relies on.
        int approver = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id) values(@C, @T, @L)", ("@C", Tag + "a" + tag), ("@T", Tag), ("@L", company));
        applicant = Insert("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Employee_LastName, Level_Id, Reporting_To, Leave_Sanc_Authority) values(@C, @T, 'Applicant', @L, @A, @A)",
            ("@C", Tag + "e" + tag), ("@T", Tag), ("@L", company), ("@A", approver));
        // The login belongs to the approver, sits in user group 1, and stores
        // Index.PasswordHash("admin"), so LoggedIn can sign in with "admin".
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('j04t', @P, @E, 1)", ("@P", Index.PasswordHash("admin")), ("@E", approver));
        type = Tag + " casual " + tag;
        leaveType = Insert("insert into TA_Tbl_LeaveType(LeaveType) values(@N)", ("@N", type));
        // The applicant's policy holds 2001 only.
        int policy = Insert("insert into TA_Tbl_LeavePolicy(PolicyName) values(@N)", ("@N", Tag + " policy " + tag));
        // Both statements run in one call. The policy allows 12 days of the new type, but its
        // dates span only 2001, so today's dates fall outside every policy the applicant holds.
        Db.Scalar("insert into TA_Tbl_LeavePolicyDetails(Policy_Id, LeaveType_Id, MaxDays_applicable) values(@P, @T, 12); " +
            "insert into TA_Tbl_EmpLeavePolicy(Employee_Auto_Id, Policy_Id, From_Date, To_Date) values(@E, @P, '2001-01-01', '2001-12-31')", ("@P", policy), ("@T", leaveType), ("@E", applicant));
    }

    /// <summary>
    /// The constructor and Dispose both call Clear, so rows are gone after each test and also after
    /// a run that stopped halfway.
    /// </summary>
    public void Dispose() => Clear();

    /// <summary>
    /// Child rows are deleted before the rows they join to: applications and policy links before
    /// employees, details before policies, and rights before the group.
    /// </summary>
    static void Clear() =>
        Db.Scalar("delete a from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where e.Employee_Name='J04t'; " +
            "delete p from TA_Tbl_EmpLeavePolicy p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where e.Employee_Name='J04t'; " +
            "delete d from TA_Tbl_LeavePolicyDetails d join TA_Tbl_LeavePolicy p on p.Policy_Id=d.Policy_Id where p.PolicyName like 'J04t%'; delete from TA_Tbl_LeavePolicy where PolicyName like 'J04t%'; " +
            "delete from TA_Tbl_LeaveType where LeaveType like 'J04t%'; delete from TA_Tbl_ProcessedData where Employee_Code_Id like 'J04t%'; delete from TA_Tbl_RawData where SwipeCardNo like 'J04t%'; delete from TA_Tbl_Shift where Shift_Name like 'J04t%'; " +
            "delete from TA_Tbl_Employee where Employee_Name='J04t'; delete from TA_Tbl_OrgLevel where Level_Name like 'J04t%'; delete from TA_Tbl_Login where Login_Name='j04t'; " +
            "delete r from TA_Tbl_UserRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName='J04t group'; delete from TA_Tbl_UserGroup where GroupName='J04t group'");

    /// <summary>
    /// last_insert_id() runs in the same batch, so the id returned is the one just created;
    /// Convert.ToInt32 narrows the numeric value MySQL returns.
    /// </summary>
    static int Insert(string sql, params (string, object)[] values) => Convert.ToInt32(Db.Scalar(sql + "; select last_insert_id()", values));

    /// <summary>
    /// The invariant culture keeps month names in English whatever the machine's culture; for
    /// example, 5 June 1997 becomes "05-Jun-1997".
    /// </summary>
    static string D(DateTime date) => date.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);

    /// <summary>
    /// Each test gets its own signed-in client and disposes it through its using block.
    /// </summary>
    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("j04t", "admin");
        return web;
    }

    [Fact]
    public void TwoLevelBulkApprovalShowsTheLeaveTypeAndTheDatesEachInItsColumn()
    {
        // The application takes the largest YearSettings_Id among active years; it spans 2 days,
        // from today to tomorrow.
        Db.Scalar("insert into TA_Tbl_LeaveApplication(Employee_Auto_Id, LeaveType_Id, From_Date, To_Date, No_Of_Days, Application_Date, Leave_Status, Reason, YearSettings_Id) " +
            "select @E, @T, @F, @To, 2, curdate(), 'Pending', 'J04t', max(YearSettings_Id) from TA_Tbl_YearSettings where Is_Active=1", ("@E", applicant), ("@T", leaveType), ("@F", from), ("@To", to));
        using (var web = LoggedIn())
        {
            // The organisation page is fetched for the company before the list page is asked for.
            web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
            // The search window runs from one day before to one day after the leave; with today as
            // 10-Mar it would be 09-Mar to 12-Mar.
            web.Get("Transactions/TA_UI_Transactions_LeaveSanctionViewForBulkApproval_Angler.aspx?LevelId=" + company + "&Status=All&From_Date=" + D(from.AddDays(-1)) + "&To_Date=" + D(to.AddDays(1)));
            // Asserting the header pair and the cell pair checks that the type and the dates each
            // sit under their own column.
            Assert.Contains("<th>Type of leave</th><th>Duration</th>", web.Html);
            Assert.Contains(">" + type + "</td><td>" + D(from) + " - " + D(to) + "</td>", web.Html);
        }
    }

    [Fact]
    public void DashboardsNonProcessedExportWritesTheRawDataSheet()
    {
        // A punch on a day that no processing has handled: the dashboard counts it as non-processed, and its Excel export is the raw data layout.
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Is_Active, SwipeCardNo) values('J04tpunch', 'J04t', @L, 1, 'J04tpunch'); " +
            "insert into TA_Tbl_RawData(Terminal_Id, SwipeCardNo, PunchTime) values(0, 'J04tpunch', '1997-06-05 09:01:00')", ("@L", company));
        using (var web = LoggedIn())
        {
            web.Fetch("Masters/TA_UI_Master_getOrg.aspx?level=" + company + "&ses=0&ctr=1");
            web.Get("DashBoard.aspx?From_Date=1997-06-05");
            // Field gives the control's full name. An image button click is posted as its .x and
            // .y coordinates.
            string excel = Field(web, "ImgNonProcessedRecordExcel");
            web.PostBack(fields: new Dictionary<string, string> { [excel + ".x"] = "1", [excel + ".y"] = "1" });
            // The export is found as a src pointing to ExportReportData.aspx. HtmlDecode turns the
            // attribute's encoded ampersands back into a usable query string.
            string workbook = web.Fetch(System.Net.WebUtility.HtmlDecode(Regex.Match(web.Html, "src=\"(ExportReportData\\.aspx[^\"]*)\"").Groups[1].Value));
            Assert.Contains("RawData Report Detailed Punches", workbook);
            Assert.Contains("J04tpunch", workbook);
        }
    }

    [Fact]
    public void SummaryReportExportsTheDaysHeadCount()
    {
        // The shift's id is then chosen in ddlShift, so the report is filtered to this shift
        // alone.
        int shift = Insert("insert into TA_Tbl_Shift(Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime) values('J04tShift', 'J04tS', '09:00', '17:00')");
        // The processed row is stored with the date text '05/06/1997', and the report is asked for
        // 05-Jun-1997.
        Db.Scalar("insert into TA_Tbl_Employee(Employee_Code_Id, Employee_Name, Level_Id, Is_Active, SwipeCardNo) values('J04tday', 'J04t', 0, 1, 'J04tday'); " +
            "insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, InTime, Shift_Id, LeaveType) values('J04tday', '05/06/1997', '09:00', @S, 'P')", ("@S", shift));
        using (var web = LoggedIn())
        {
            web.Get("Reports/TA_UI_Report_Summary.aspx");
            web.PostBack(fields: Fields(web, "txtFromDate", "05-Jun-1997", "ddlShift", shift.ToString()), eventTarget: "ctl00$BodyContentPHRpt$btn_Export");
            Assert.Contains("Head Count Summary From - 05-Jun-1997 for J04tShift", web.Html);
            // An export answer is the file itself, so no HTML page may follow it.
            Assert.DoesNotContain("<html", web.Html, StringComparison.OrdinalIgnoreCase);
        }
    }

    [Fact]
    public void ShiftAddSendsAGroupWithoutTheAddRightToTheNoRightsPage()
    {
        // Db.OrdinaryGroup puts the "j04t" login under "J04t group", and the update then removes
        // one right from that group.
        Db.OrdinaryGroup("J04t group", "j04t");
        // Only the group's rights row with Page_Id 19 loses addPrv; its other rights stay as they
        // were.
        Db.Scalar("update TA_Tbl_UserRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id set r.addPrv=0 where g.GroupName='J04t group' and r.Page_Id=19");
        using (var web = LoggedIn())
        {
            web.Get("Masters/TA_UI_Master_ShiftAdd.aspx");
            // The request ends on the no-rights page rather than on the add page itself.
            Assert.EndsWith("/Masters/AuthUserMesage.aspx", web.Url.AbsolutePath);
            Assert.Contains("You do not have sufficient rights. Contact the administrator.", web.Html);
        }
    }

    [Fact]
    public void LeaveAddForDatesThatNoPolicyHoldsAlertsTheMissingPolicy()
    {
        using (var web = LoggedIn())
        {
            web.Get("Transactions/TA_UI_Transactions_LeaveApplicationAdd.aspx");
            // The active year's id is what the remaining-leaves request expects as
            // ApplicationYear.
            int year = Convert.ToInt32(Db.Scalar("select YearSettings_Id from TA_Tbl_YearSettings where Is_Active=1"));
            // What the page's script puts into hdnleaveRemaining: the answer's RemainingNoOfLeaves.
            string remaining = Regex.Match(web.Fetch("Transactions/AjaxRemainingNoOfLeaves.aspx?EmpId=" + applicant + "&LeaveFromDate=" + D(from) + "&LeaveToDate=" + D(to) +
                "&leaveTypeId=" + leaveType + "&ApplicationYear=" + year), "<RemainingNoOfLeaves>([^<]*)<").Groups[1].Value;
            // The dates are today and tomorrow, outside the 2001 policy, while every other field
            // is filled so that only the missing policy can stop the save.
            var fields = Fields(web, "hdnEmployeeId", applicant.ToString(), "ddl_Type", "Leave", "hdnTxtLeaveTypeId", leaveType.ToString(), "txtFromDate", D(from), "txtToDate", D(to),
                "ddl_SessionFrom", "First half", "ddl_SessionTo", "Second half", "hdnNumberofDaysApplied", "2", "hdnleaveRemaining", remaining, "txtReason", "J04t");
            // The button is posted under its full field name, as a click on it would be.
            web.PostBack(fields: fields, submitButton: Field(web, "btnAdd"));
            Assert.Contains("alert('The leave policy of the employee has no such leave type for these dates.')", web.Html);
        }
    }
}
