/*
 * Serves a permission-sanction filter page: it checks the user's view right, fills localized
 * labels and client alert texts, and defaults the date range to the start of last month through
 * the end of next month. A server validator rejects a To date earlier than the From date. When
 * View is clicked on a valid page, it needs a selected level, resolves its parent company and
 * reads that company's approval setting, which can stop the request with an alert. Otherwise it
 * joins the checked statuses into a comma list, stores it in session and redirects with the
 * filters in the query string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Threading;
using System.Globalization;

public partial class Transactions_TA_UI_Transactions_PermissionSanction_Angler : Base.BasePage
{
    #region Class Declarations.....
    Cls_CheckUser objCheckUser=new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Also supplies the two record counts read on first load.
    /// </summary>
    LeaveApplicationEventData_Angler objLeaveApplicationEventData = new LeaveApplicationEventData_Angler();
    cls_Common objClassCommon = new cls_Common();
    DataSet dsEmployeeGroup = new DataSet();
    #endregion

    #region Variables Declarations
    /// <summary>
    /// Rebuilt on every request in Page_Load, so LoadStrings, the alert script and CompareDate's
    /// message all depend on Page_Load running first.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Shared scratch state: both date helpers overwrite CurrentDate, and NextMonthEndDate also
    /// overwrites month, year, date and TotalDays.
    /// </summary>
    DateTime CurrentDate;
    int month, year, date, TotalDays;
    string gstrDateFormat;
    string strFromDateTime;
    string strToDateTime;
    #endregion
    #region PageLoadEvent...........
    protected override void Page_Load(System.Object sender,System.EventArgs e)
    {
        // The base page load runs before this page's own setup.
        base.Page_Load(sender, e);
        if (!this.IsPostBack)
        {
            CheckPages(0);
            objClassCommon.menu("PermissionTransaction", "261");
            Hidden1.Value = Session["IDateFormat"].ToString();
        }
        String strLanguageName = Session["Session_ActiveLanguage"].ToString();
        // The resource base name is the active language held in session, so each language needs
        // its own resource set in App_GlobalResources.
        rm = new ResourceManager(strLanguageName, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        // When the group has no view right for page 261, Response.Redirect ends the response, so
        // the alert script and the default dates below are not reached.
        UserRights();
        string strAlert;
        strAlert = "";
        strAlert += "<script language='javascript'>";
        // The localized strings are passed by position, so their order must match the parameters
        // of the client-side SetAlertMessages and SetAlertCheckDate functions.
        strAlert = strAlert + "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "','" + rm.GetString("Alert_SelectStatus", ci) + "');";
        strAlert = strAlert + "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT") + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        strAlert += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strAlert);

        if (!IsPostBack)
        {

            // Rows[0] of each result is read directly, so each count query must return at least
            // one row or this throws.
            DataSet dscount_approver = new DataSet();
            dscount_approver = objLeaveApplicationEventData.GetRecordsCountLeaveReportingTo(Convert.ToInt32(Session["EmpAutoId"]));

            if (Convert.ToInt32(dscount_approver.Tables[0].Rows[0]["RecordsCount"]) > 0)
            {

            }

            DataSet dscount_sanction = new DataSet();
            dscount_sanction = objLeaveApplicationEventData.GetRecordsCountLeaveSanction(Convert.ToInt32(Session["EmpAutoId"]));

            if (Convert.ToInt32(dscount_sanction.Tables[0].Rows[0]["RecordsCount"]) > 0)
            {

            }

            if (Session["UserGroupName"].ToString() == "SuperAdmin" || Session["HasSpecialRights"].ToString() == "True")
            {

            }

            // The defaults are set only on first load, so dates the user types survive postbacks;
            // both are shown in the session's MDateFormat.
            txtFromDate.Text = Convert.ToDateTime(CurrentMonthStartDate().ToString()).ToString(Session["MDateFormat"].ToString());

            txtToDate.Text = Convert.ToDateTime(NextMonthEndDate()).ToString(Session["MDateFormat"].ToString());

        }
    }
    #endregion
    #region User defined functions
    /// <summary>
    /// Keeps the time of day and steps back by the day number minus one, then one month; for
    /// example 15 March minus 14 days is 1 March, and one month earlier gives 1 February.
    /// </summary>
    public DateTime CurrentMonthStartDate()
    {
        CurrentDate= System.DateTime.Now;
        CurrentDate=CurrentDate.AddDays(-(CurrentDate.AddDays(-1).Day));
        CurrentDate=CurrentDate.AddMonths(-1);
        return CurrentDate;
    }
    /// <summary>
    /// Moves one month ahead, then adds the days left in that month; for example 15 March becomes
    /// 15 April, and 30 - 15 = 15 more days gives 30 April, while 31 January becomes 28 February
    /// and adds 0.
    /// </summary>
    public DateTime NextMonthEndDate()
    {
        CurrentDate = System.DateTime.Now;
        CurrentDate = CurrentDate.AddMonths(1);
        month = CurrentDate.Month;
        year = CurrentDate.Year;
        TotalDays = DateTime.DaysInMonth(year, month);
        date = CurrentDate.Day;
        date = TotalDays - date;
        CurrentDate = CurrentDate.AddDays(date);
        return CurrentDate;
    }
    #endregion
    #region Validation ClickEvent
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Session["MDateFormat"].ToString();
            // Both texts are converted from the session's MDateFormat with the "D" mode before
            // DateTime.Parse reads them.
            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtFromDate.Text, "D");
            strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtToDate.Text, "D");
            DateTime dtestartime = DateTime.Parse(strToDateTime);
            DateTime dteendtime = DateTime.Parse(strFromDateTime);
            // Whole days of To minus From, so the same day gives 0 and is valid; From 1 February
            // with To 31 January gives -1 and fails.
            TimeSpan ts = dtestartime.Subtract(dteendtime);
            int i = 0;
            i = ts.Days;

            if (i >= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Msg_GrearterThanFrmDate", ci));
                e.IsValid = false;
            }
        }
        catch
        { }
    }
    #endregion
    #region Compare Current Date
    public void CompareCurrentdate(object s, ServerValidateEventArgs e)
    {
    }
    #endregion
    #region Compare to date
    public void CompareTodate(object s, ServerValidateEventArgs e)
    {
    }
    #endregion
    #region View button click
    protected void btn_View_Click(object sender, EventArgs e)
    {
        // Nothing happens unless every validator, including CompareDate, passed.
        if (Page.IsValid == true)
        {
            // Convert.ToInt32 turns a missing session value into 0, so this line does not throw;
            // the null and zero checks below stop the request.
            int iLevelId = Convert.ToInt32(Session["parentLevelId"]);
            string PageUrl = string.Empty;
            string strApprovalStatus = string.Empty;
            string strStatus = string.Empty;
            string strLocationID = string.Empty;
            string strSwipeCardNo = string.Empty;
            string strEmployeeName = string.Empty;
            string strEmployeeCodeId = string.Empty;
            strSwipeCardNo = txtSwipeCard.Text;
            // Single quotes in the name and code are doubled before being placed in the redirect
            // URL.
            strEmployeeName = txt_EmpName.Text.Trim().Replace("'", "''");
            strEmployeeCodeId = txtEmployeeId.Text.Trim().Replace("'", "''");
            string strAlert = "";
            strAlert += "<script language='javascript'>";
            bool presetvalue = true;
            string strModule = "PermissionSanction";
            if (Session["parentLevelId"] == null)
            {
                presetvalue = false;
            }
            else if (Convert.ToInt32(Session["parentLevelId"]) == 0)
            {
                presetvalue = false;
            }
            if (presetvalue == false)
            {
                strAlert = strAlert + "alert('" + rm.GetString("Alert_SelectCompany", ci) + "');";
                strAlert += "</script>";
                // Every alert branch uses the same script key; only one of them runs per click.
                Page.RegisterStartupScript("AlertManualApproval", strAlert);
                return;
            }
            int intCompanyID = getParentCompany(Convert.ToInt32(Session["parentLevelId"]));

            // An empty result, returned when the settings query gives no tables, matches none of
            // the branches and lets the redirect go ahead like ApprovalRequired.
            string strReturn = GetApprovalStatus(intCompanyID, strModule);
            if (strReturn == "ApprovalNotRequired")
            {
                strAlert = strAlert + "alert('" + rm.GetString("Alert_ApprovalNotRequiredforthiscompany", ci) + "');";
                strAlert += "</script>";
                Page.RegisterStartupScript("AlertManualApproval", strAlert);
                return;
            }
            else if (strReturn == "ApprovalRequired")
            {
            }
            else if (strReturn == "NotDefined")
            {
                strAlert = strAlert + "alert('" + rm.GetString("Alert_ApprovalSettingsnotdefinedforthiscompany", ci) + "');";
                strAlert += "</script>";
                Page.RegisterStartupScript("AlertManualApproval", strAlert);
                return;
            }

            string Status = "";

            // Each checked box appends its name and a comma in a fixed order; for example Approved
            // and Rejected give "Approved,Rejected," and the trim below leaves
            // "Approved,Rejected".
            Status = CbApproved.Checked ? "Approved," : Status;
            Status = CBPending.Checked ? Status + "Pending," : Status;
            Status = CBResend.Checked ? Status + "Resend," : Status;
            Status = CBForwarded.Checked ? Status + "Forwarded," : Status;
            Status = CBRejected.Checked ? Status + "Rejected," : Status;
            Status = CBReply.Checked ? Status + "Reply," : Status;

            Status = (Status.Length > 0) ? Status.Substring(0, Status.Length - 1) : Status;

            // With no box checked, all six statuses are used.
            Status = (Status == "") ? "Approved,Pending,Resend,Forwarded,Rejected,Reply" : Status;

            Session["PermissionSanctionStatus"]=Status;
            // Only a single status of exactly Forwarded or Pending goes to the bulk page; any
            // combination, even of those two, goes to the view page.
            if (Status == "Forwarded" || Status == "Pending")
                Response.Redirect("../Transactions/TA_UI_Transactions_PermissionBulkSanction_Angler.aspx?LevelId=" + iLevelId + "&Status=" + Status +
                "&From_Date=" + txtFromDate.Text + "&To_Date=" + txtToDate.Text +
                "&strSwipeCardNo=" + strSwipeCardNo + "&strEmployeeName=" + strEmployeeName + "&strEmployeeCodeId=" + strEmployeeCodeId);
            else
                Response.Redirect("../Transactions/TA_UI_Transactions_PermissionSanctionView_Angler.aspx?LevelId=" + iLevelId + "&Status=" + Status +
                    "&From_Date=" + txtFromDate.Text + "&To_Date=" + txtToDate.Text +
                    "&strSwipeCardNo=" + strSwipeCardNo + "&strEmployeeName=" + strEmployeeName + "&strEmployeeCodeId=" + strEmployeeCodeId);
        }

    }

    /// <summary>
    /// Both calls run on the same instance in this order, and the LevelID of the first row from the
    /// second call is returned; no data or no rows gives 0.
    /// </summary>
    public int getParentCompany(int iEmployeeLevelID)
    {
        org_levelsEventData objorglevel = new org_levelsEventData();
        objorglevel.GetOrgParentLevels_FromID(iEmployeeLevelID);
        DataSet dsOrg = new DataSet();
        dsOrg = objorglevel.GetOrgParentLevels();
        int iParentLevelID = 0;
        if (dsOrg != null)
        {
            if (dsOrg.Tables[0].Rows.Count > 0)
            {
                iParentLevelID = Convert.ToInt32(dsOrg.Tables[0].Rows[0]["LevelID"].ToString());
            }
        }
        return iParentLevelID;
    }
    /// <summary>
    /// Returns ApprovalRequired when the license check for page 228 does not return 1; otherwise
    /// the column named by strModule in the first settings row decides, and no rows gives
    /// NotDefined.
    /// </summary>
    public string GetApprovalStatus(int intCompanyId, string strModule)
    {
        int verfiyLicense = 0;
        verfiyLicense = objClassCommon.CheckPageExistsInLicense(228);
        string strStatus = string.Empty;
        if (verfiyLicense == 1)
        {
            DataSet ds = new DataSet();
            ShiftEvenData objShiftEvenData = new ShiftEvenData();
            ds = objShiftEvenData.SelectApprovalSettings(intCompanyId);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // A null in the module column is treated as false, which
                        // counts as approval not required.
                        if (ds.Tables[0].Rows[0][strModule] == DBNull.Value || Convert.ToBoolean(ds.Tables[0].Rows[0][strModule]) == false)
                        {
                            strStatus = "ApprovalNotRequired";
                        }
                        else
                        {
                            strStatus = "ApprovalRequired";
                        }
                    }
                    else
                    {
                        strStatus = "NotDefined";
                    }
                }
            }
        }
        else
        {
            strStatus = "ApprovalRequired";
        }
        return strStatus;
    }

    #endregion

    #region Loading Language
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("Transaction_PermissionSanction_PermissionSanction", ci);
        lbl_From.Text = rm.GetString("email_FromDate", ci);
        lbl_Status.Text = rm.GetString("email_Status", ci);
        lbl_To.Text = rm.GetString("email_ToDate", ci);
        cus_ComDate.ErrorMessage = rm.GetString("Msg_GrearterThanFrmDate", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        // Two non-breaking spaces pad the button text.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
    }
    #endregion
    #region UserRights
    private void UserRights()
    {
        // Any row returned for page 261, the user group in session and "viewPrv" counts as having
        // the view right.
        ds_Checkuser = objCheckUser.checkRights(261, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }
    #endregion
}
