/*
 * Code-behind for the leave-sanction filter page, which collects an employee, a date range and a
 * set of statuses and then sends the user to a leave list page. Page_Load checks the edition and
 * the license, builds the menu, localizes the labels, checks rights, and on first load fills the
 * status choices and a default date range. btn_View checks that a company level is chosen and that
 * its approval settings require leave sanction. It then joins the ticked statuses into a comma
 * list and redirects to one of four view pages, chosen by the license flag and by whether exactly
 * Forwarded or Pending was picked.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using System.Reflection;

using System.Threading;
using System.Globalization;

public partial class Transactions_TA_UI_Transactions_LeaveSanction_Angler : Base.BasePage
{
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    cls_Common objClassCommon = new cls_Common();
    DataSet dsEmployeeGroup = new DataSet();
    /// <summary>
    /// Set on every request from the license check for page 185. Zero selects the plain view pages
    /// and menu "248"; any other value selects the _Angler pages and menu "260".
    /// </summary>
    int payrollConfig = 0;

    private ResourceManager rm;
    /// <summary>
    /// Scratch value for CurrentMonthStartDate; it holds nothing between requests.
    /// </summary>
    private DateTime CurrentDate;
    private string gstrDateFormat;
    /// <summary>
    /// The three validators below overwrite these converted date strings, so they carry no meaning
    /// outside the validator that last ran.
    /// </summary>
    private string strFromDateTime;
    private string strToDateTime;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // With true, Response.Redirect ends the response, so nothing below runs for this edition.
        if (Convert.ToString(Session["Edition"]) == "1")
        {
            Response.Redirect("TransactionLandingPage.aspx", true);
        }
        payrollConfig = objClassCommon.CheckPageExistsInLicense(185);
        if (!Page.IsPostBack)
        {
            CheckPages(0);
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);

            if (payrollConfig == 0)
            {
                
                objClassCommon.menu("LeaveTransaction", "248");
            }
            else
            {
               
                objClassCommon.menu("LeaveTransaction", "260");
            }
        }

        // The active language value is used as the resource base name, so rm must be built before
        // LoadStrings reads from it.
        string cValue = Session["Session_ActiveLanguage"].ToString();
        rm = new ResourceManager(cValue, Assembly.Load("App_GlobalResources"));
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;

        LoadStrings(ci);

        // Runs on postbacks too, so every request without the view right for module 260 is
        // redirected away.
        UserRights();

        if (!IsPostBack)
        {
            // The dropdown keeps only the placeholder unless one of the three checks below passes.
            // Each passing check clears and rebuilds the same eight items, so their order only
            // matters for which box gets pre-ticked. btn_View reads the check boxes, not this
            // list.
            ddlStatus.Items.Clear();
            ddlStatus.Items.Insert(0, "-Select Status-");
            DataSet dsCountLeave = new DataSet();
            dsCountLeave = objLeaveApplicationEventData.GetRecordsCountLeaveReportingTo(Convert.ToInt32(Session["EmpAutoId"]));
            // Having leave requests from people reporting to this user pre-ticks Pending.
            if (Convert.ToInt32(dsCountLeave.Tables[0].Rows[0]["RecordsCount"]) > 0)
            {
                ddlStatus.Items.Clear();
                ddlStatus.Items.Insert(0, "-Select Status-");
                ddlStatus.Items.Insert(1, "All");
                ddlStatus.Items.Insert(2, "Approved");
                ddlStatus.Items.Insert(3, "Forwarded");
                ddlStatus.Items.Insert(4, "Pending");
                ddlStatus.Items.Insert(5, "Rejected");
                ddlStatus.Items.Insert(6, "Resend");
                ddlStatus.Items.Insert(7, "Reply");
                CBPending.Checked = true;
            }

            DataSet dsCountPermission = new DataSet();
            dsCountPermission = objLeaveApplicationEventData.GetRecordsCountLeaveSanction(Convert.ToInt32(Session["EmpAutoId"]));
            // Having requests at the sanction stage pre-ticks Forwarded. If both counts are
            // positive, both boxes stay ticked.
            if (Convert.ToInt32(dsCountPermission.Tables[0].Rows[0]["RecordsCount"]) > 0)
            {
                ddlStatus.Items.Clear();
                ddlStatus.Items.Insert(0, "-Select Status-");
                ddlStatus.Items.Insert(1, "All");
                ddlStatus.Items.Insert(2, "Approved");
                ddlStatus.Items.Insert(3, "Forwarded");
                ddlStatus.Items.Insert(4, "Pending");
                ddlStatus.Items.Insert(5, "Rejected");
                ddlStatus.Items.Insert(6, "Resend");
                ddlStatus.Items.Insert(7, "Reply");
                CBForwarded.Checked = true;
            }

            if (Session["UserGroupName"].ToString() == "SuperAdmin" || Session["HasSpecialRights"].ToString() == "True")
            {
                ddlStatus.Items.Clear();
                ddlStatus.Items.Insert(0, "-Select Status-");
                ddlStatus.Items.Insert(1, "All");
                ddlStatus.Items.Insert(2, "Approved");
                ddlStatus.Items.Insert(3, "Forwarded");
                ddlStatus.Items.Insert(4, "Pending");
                ddlStatus.Items.Insert(5, "Rejected");
                ddlStatus.Items.Insert(6, "Resend");
                ddlStatus.Items.Insert(7, "Reply");

            }

            // Example: on 15 March at 10:30 the range starts at 1 February and ends at 15 April,
            // because ToShortDateString drops the time. Both dates are written in the session's
            // MDateFormat.
            txtFromDate.Text = Convert.ToDateTime(CurrentMonthStartDate().ToString()).ToString(Session["MDateFormat"].ToString());
            txtToDate.Text = Convert.ToDateTime(DateTime.Now.AddMonths(1).ToShortDateString()).ToString(Session["MDateFormat"].ToString().Trim());
        }

    }
    #region COMPARE VALIDATORS
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        // Parse errors fall into the empty catch and leave e.IsValid as it was passed in. This
        // method also shows its own message besides the validator's ErrorMessage.
        try
        {
            gstrDateFormat = Session["MDateFormat"].ToString();

            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtFromDate.Text, "D");
            strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtToDate.Text, "D");

            DateTime dtToDateTime = DateTime.Parse(strToDateTime);
            DateTime dtFromDateTime = DateTime.Parse(strFromDateTime);

            TimeSpan ts = dtToDateTime.Subtract(dtFromDateTime);
            // TimeSpan.Days truncates, so equal dates give 0 and pass.
            int diff = ts.Days;

            if (diff >= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message("To Date should be greater than From Date");
                e.IsValid = false;
            }
        }
        catch { }
    }
    public void CompareCurrentdate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Session["MDateFormat"].ToString();
            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtFromDate.Text, "D");

            // Now keeps its time of day. If From is today at midnight, the gap is a fraction of a
            // day, Days is 0, and the date passes. If From is yesterday at midnight, the gap is
            // about -1 day 10 hours at 10:30, Days is -1, and the date fails.
            DateTime dtCurrentDate = DateTime.Now;
            DateTime dtFromDateTime = DateTime.Parse(strFromDateTime);

            TimeSpan ts = dtFromDateTime.Subtract(dtCurrentDate);
            int diff = ts.Days;

            if (diff >= 0) e.IsValid = true;
            else e.IsValid = false;
        }
        catch { }
    }
    public void CompareTodate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Session["MDateFormat"].ToString();
            strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtToDate.Text, "D");
            DateTime dtCurrentDate = DateTime.Now;
            DateTime dtToDateTime = DateTime.Parse(strToDateTime);

            TimeSpan ts = dtToDateTime.Subtract(dtCurrentDate);
            int diff = ts.Days;

            if (diff >= 0) e.IsValid = true;
            else e.IsValid = false;
        }
        catch { }
    }
    #endregion
    protected void btn_View_Click(object sender, EventArgs e)
    {
        if (Page.IsValid)
        {
            string strValidateScript;
            int LevelId = 0;
            string strMessage, strModule;
            // Convert.ToInt32 turns a missing session value into 0. The null and zero checks below
            // both end in the "Select a company" alert.
            LevelId = Convert.ToInt32(Session["parentLevelId"]);
            strMessage = string.Empty;
            strValidateScript = "";
            string EmployeeID;
            string SwipeCardNo = "";
            string EmployeeName = "";

            string strStatus = "";
            strValidateScript = "";
            SwipeCardNo = txtSwipeCard.Text;
            // Single quotes are doubled before the values go into the query string.
            EmployeeName = txt_EmpName.Text.Trim().Replace("'", "''");
            EmployeeID = txtEmployeeId.Text.Trim().Replace("'", "''");

            strValidateScript = "";
            strValidateScript += "<script language='javascript'>";

            bool isLevelExists = true;
            strModule = "LeaveSanction";
            if (Session["parentLevelId"] == null)
            {
                isLevelExists = false;
            }
            else if (Convert.ToInt32(Session["parentLevelId"]) == 0)
            {
                isLevelExists = false;
            }

            if (!isLevelExists)
            {
                strMessage = "Select a company";
                strValidateScript += "alert('" + strMessage + "');";
                strValidateScript += "</script>";
                Page.RegisterStartupScript("AlertManualApproval", strValidateScript);
                return;
            }

            int intCompanyId = getParentCompany(Convert.ToInt32(Session["parentLevelId"]));
            // Returns an empty string when the settings query gives null or no tables. That
            // matches none of the branches below, so the redirect still runs.
            strMessage = GetApprovalStatus(intCompanyId, strModule);
            if (strMessage == "ApprovalNotRequired")
            {
                strMessage = "Approval Not Required for this company";

                strValidateScript = strValidateScript + "alert('" + strMessage + "');";
                strValidateScript += "</script>";
                Page.RegisterStartupScript("AlertManualApproval", strValidateScript);
                return;
            }
            else if (strMessage == "ApprovalRequired")
            { }
            else if (strMessage == "NotDefined")
            {
                strMessage = "Approval Settings not defined for this company";

                strValidateScript = strValidateScript + "alert('" + strMessage + "');";
                strValidateScript += "</script>";
                Page.RegisterStartupScript("AlertManualApproval", strValidateScript);
                return;
            }
            strStatus = "";
            // Selected Status
            strStatus = CbApproved.Checked ? "Approved," : strStatus;
            strStatus = CBPending.Checked ? strStatus + "Pending," : strStatus;

            strStatus = CBResend.Checked ? strStatus + "Resend," : strStatus;

            strStatus = CBForwarded.Checked ? strStatus + "Forwarded," : strStatus;

            strStatus = CBRejected.Checked ? strStatus + "Rejected," : strStatus;
            strStatus = CBReply.Checked ? strStatus + "Reply," : strStatus;

            strStatus = strStatus.Length > 0 ? strStatus.Substring(0, strStatus.Length - 1) : strStatus;

            // With no box ticked, all six statuses are sent.
            strStatus = strStatus == "" ? "Approved,Pending,Resend,Forwarded,Rejected,Reply" : strStatus;
            if (payrollConfig == 0)
            {
                // Only a single status of exactly Forwarded or exactly Pending goes to the bulk
                // approval page. "Pending,Forwarded" goes to the normal view.
                if (strStatus == "Forwarded" || strStatus == "Pending")
                {
                    Response.Redirect("../Transactions/TA_UI_Transactions_LeaveSanctionViewForBulkApproval.aspx?LevelId=" + LevelId + "&" + "Status=" + strStatus + "&" + "From_Date=" + txtFromDate.Text + "&" + "To_Date=" + txtToDate.Text + "&strSwipeCardNo=" + SwipeCardNo + "&strEmployeeName=" + EmployeeName + "&strEmployeeCodeId=" + EmployeeID + "");
                }
                else
                {
                    Response.Redirect("../Transactions/TA_UI_Transactions_LeaveSanctionView.aspx?LevelId=" + LevelId + "&" + "Status=" + strStatus + "&" + "From_Date=" + txtFromDate.Text + "&" + "To_Date=" + txtToDate.Text + "&strSwipeCardNo=" + SwipeCardNo + "&strEmployeeName=" + EmployeeName + "&strEmployeeCodeId=" + EmployeeID + "");
                }
            }
            else
            {
                // Same split as above, but toward the _Angler pages used when the license check
                // returned nonzero.
                if (strStatus == "Forwarded" || strStatus == "Pending")
                {
                    Response.Redirect("../Transactions/TA_UI_Transactions_LeaveSanctionViewForBulkApproval_Angler.aspx?LevelId=" + LevelId + "&" + "Status=" + strStatus + "&" + "From_Date=" + txtFromDate.Text + "&" + "To_Date=" + txtToDate.Text + "&strSwipeCardNo=" + SwipeCardNo + "&strEmployeeName=" + EmployeeName + "&strEmployeeCodeId=" + EmployeeID + "");
                }
                else
                {
                    Response.Redirect("../Transactions/TA_UI_Transactions_LeaveSanctionView_Angler.aspx?LevelId=" + LevelId + "&" + "Status=" + strStatus + "&" + "From_Date=" + txtFromDate.Text + "&" + "To_Date=" + txtToDate.Text + "&strSwipeCardNo=" + SwipeCardNo + "&strEmployeeName=" + EmployeeName + "&strEmployeeCodeId=" + EmployeeID + "");
                }
            }
        }
    }
    /// <summary>
    /// Loads the parent levels of the given level and returns the LevelID of the first row. It
    /// returns 0 when the DataSet is null or its first table has no rows.
    /// </summary>
    public int getParentCompany(int iEmployeeLevelID)
    {
        org_levelsEventData objOrgLevels = new org_levelsEventData();
        objOrgLevels.GetOrgParentLevels_FromID(iEmployeeLevelID);
        DataSet dsCompany = new DataSet();
        dsCompany = objOrgLevels.GetOrgParentLevels();
        int iLevelID = 0;
        if (dsCompany != null)
        {
            if (dsCompany.Tables[0].Rows.Count > 0)
            {
                iLevelID = Convert.ToInt32(dsCompany.Tables[0].Rows[0]["LevelID"].ToString());
            }
        }
        return iLevelID;
    }
    /// <summary>
    /// Reads the first settings row for the company and converts the column named by strModule to a
    /// boolean. False gives "ApprovalNotRequired", true gives "ApprovalRequired", and an empty
    /// table gives "NotDefined".
    /// </summary>
    public string GetApprovalStatus(int intCompanyId, string strModule)
    {
        DataSet ds = new DataSet();
        ShiftEvenData objShiftData = new ShiftEvenData();
        string sStatus = string.Empty;
        ds = objShiftData.SelectApprovalSettings(intCompanyId);
        if (ds != null)
        {
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    if (Convert.ToBoolean(ds.Tables[0].Rows[0][strModule]) == false)
                    {
                        sStatus = "ApprovalNotRequired";
                    }
                    else
                    {
                        sStatus = "ApprovalRequired";
                    }
                }
                else
                {
                    sStatus = "NotDefined";
                }
            }
        }
        return sStatus;
    }
    #region "LoadStrings"
    private void LoadStrings(CultureInfo ci)
    {
        lbl_From.Text = rm.GetString("email_FromDate", ci);
        lbl_Status.Text = rm.GetString("email_Status", ci);
        lbl_To.Text = rm.GetString("email_ToDate", ci);
        cus_ComDate.ErrorMessage = rm.GetString("Msg_GrearterThanFrmDate", ci);
        lbl_Header.Text = rm.GetString("Menu_Transactions_LeaveSanction", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        // Two non-breaking spaces pad the localized button caption.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);


        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
    }
    #endregion
    private void UserRights()
    {
        // Asks for the view privilege of module 260 for the session's user group. An empty first
        // table counts as no right.
        ds_Checkuser = objCheckUser.checkRights(260, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");

        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx", true);
        }
    }
    #region Page Methods
    public DateTime CurrentMonthStartDate()
    {
        CurrentDate = DateTime.Now;

        // Example: 15 March 10:30 steps back 14 days to 1 March 10:30, then one month to 1
        // February 10:30. The time of day is kept.
        CurrentDate = CurrentDate.AddDays(-(CurrentDate.Day - 1));
        CurrentDate = CurrentDate.AddMonths(-1);

        return CurrentDate;
    }
    #endregion
}
