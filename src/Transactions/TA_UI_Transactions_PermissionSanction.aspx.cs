/*
 * Runs the search page that lets an approver pick a date range, status and optional employee
 * filters for permission requests and then sends them on to a bulk sanction page or a read-only
 * view page. Page_Load first builds the resource manager and culture, applies translated labels,
 * checks view rights and registers client-side alert texts. On first load it also fills the dates
 * with a default window. The View button validates the range, checks the company's approval
 * setting, counts the matching records and redirects, storing the filters in Session and in the
 * query string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Resources;
using System.Threading;
using Base;

public partial class Transactions_TA_UI_Transactions_PermissionSanction : BasePage
{
    #region Declarations
    /// <summary>
    /// Result of the rights check for page 25; UserRights refills it on every request.
    /// </summary>
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    private DataSet ds_Checkuser = new DataSet();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    cls_Common objClassCommon = new cls_Common();
    /// <summary>
    /// Holds the last table fetched by GetPermissionCount; only its row count is used here.
    /// </summary>
    DataTable dtPermissionSanctionView = new DataTable();
    PermissionEventData objPermissionEventData = new PermissionEventData();
    DataSet dsEmployeeGroup = new DataSet();
    /// <summary>
    /// rm and ci are set in Page_Load on every request, because they are not kept between
    /// postbacks; LoadStrings, the validator and the click handler all read them afterwards.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Scratch fields shared by CurrentMonthStartDate and NextMonthEndDate; each call overwrites
    /// them.
    /// </summary>
    DateTime CurrentDate;
    int month;
    int year;
    int date;
    int TotalDays;
    string gstrDateFormat;
    string strFromDateTime;
    string strToDateTime;
    #endregion

    #region EventHandlers

    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page load runs first so that the Session values read below are already in
        // place.
        base.Page_Load(sender, e);

        if (!IsPostBack)
        {
            CheckPages(0);
            this.objClassCommon.menu("PermissionTransaction", "25");
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            
        }

        // The active language name from Session is the resource base name, so each language has
        // its own resource set in App_GlobalResources.
        string strCulture = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strCulture, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // LoadStrings must come after rm and ci are assigned, and it runs on postbacks too, so the
        // labels and status item texts always match the current language.
        LoadStrings(ci);
        // The rights check runs on every request, so a postback from a user without view rights is
        // also redirected.
        UserRights();
        string strGS = "<script language='javascript'>";
        // These texts are passed to client-side functions that show alerts for empty or malformed
        // dates and times.
        strGS += "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "','" + rm.GetString("Alert_SelectStatus", ci) + "');";
        strGS += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT") + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        strGS += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strGS);


        // The default dates are set only on first load, so that on a postback the user's edits are
        // kept.
        if (!IsPostBack)
        {
            //By default from previous month start to next month end
            txtFromDate.Text = Convert.ToDateTime(CurrentMonthStartDate().ToString()).ToString(Session["MDateFormat"].ToString());
            txtToDate.Text = Convert.ToDateTime(NextMonthEndDate()).ToString(Session["MDateFormat"].ToString());
        }
    }
    public DateTime CurrentMonthStartDate()
    {

        // Example: on 15 March, AddDays(-1).Day is 14, so 15 March minus 14 days is 1 March, and
        // AddMonths(-1) gives 1 February. The time of day from DateTime.Now is kept.
        CurrentDate = DateTime.Now;
        CurrentDate = CurrentDate.AddDays(-(CurrentDate.AddDays(-1).Day));
        CurrentDate = CurrentDate.AddMonths(-1);
        return CurrentDate;
       
    }
    public DateTime NextMonthEndDate()
    {
        CurrentDate = DateTime.Now;
        // Example: 15 March becomes 15 April, April has 30 days, 30 - 15 = 15 more days gives 30
        // April. Starting on 31 January, AddMonths clamps to 28 February, the difference is 0 and
        // the result stays 28 February.
        CurrentDate = CurrentDate.AddMonths(1);
        month = CurrentDate.Month;
        year = CurrentDate.Year;

        TotalDays = DateTime.DaysInMonth(year, month);
        date = CurrentDate.Day;
        date = (TotalDays) - (date);
        CurrentDate = CurrentDate.AddDays(date);

        return CurrentDate;
    }
    /// <summary>
    /// Server handler for the cus_ComDate validator, which runs after Page_Load, so rm and ci are
    /// already set. It passes only when the To date is on or after the From date.
    /// </summary>
    public void CompareDate(Object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Session["MDateFormat"].ToString();
            // Both texts are turned from the session's date format into a string that
            // DateTime.Parse can read; the "D" argument is passed through to DateTimeConvertion.
            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtFromDate.Text, "D");
            strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtToDate.Text, "D");

            // StDate holds the To date and EDate the From date, so a negative day count means the
            // range is reversed.
            DateTime StDate = DateTime.Parse(strToDateTime);
            DateTime EDate = DateTime.Parse(strFromDateTime);

            TimeSpan Ts;
            Ts = (StDate.Subtract(EDate));

            int days = Ts.Days;
            // A same-day range gives 0 days and is accepted.
            if (days >= 0)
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
        {
               
        }
    }
    public void CompareCurrentdate(Object s, ServerValidateEventArgs e)
    {
    }
    public void CompareTodate(Object s, ServerValidateEventArgs e)
    {
    
    }

    protected void btn_View_Click(object sender, EventArgs e)
    {
        // Runs only when every validator on the page passed, including CompareDate.
        if (Page.IsValid)
        {

            #region  Variables
        
            gstrDateFormat = Session["MDateFormat"].ToString();
            int intLevelId = Convert.ToInt32(Session["parentLevelId"]);

            string strStatus = string.Empty;
            string strApprovalStatus = string.Empty;
            int intCompanyId = 0;
            string strApprovalSettingsStatus = string.Empty;
            string strSwipeCardNo = string.Empty;
            string strEmployeeName = string.Empty;
            string strEmployeeCodeId = string.Empty;
            #endregion

            // Overwritten further down with the selected value once the approval checks pass;
            // until then it holds the displayed text.
            Session["PermissionSanctionStatus"] = ddlStatus.SelectedItem.Text.ToString();

           // Doubling single quotes keeps the filter text safe to place inside quoted SQL literals
           // further down.
           strSwipeCardNo = txtSwipeCard.Text.Replace("'", "''");
           strEmployeeName = txt_EmpName.Text.Trim().Replace("'", "''"); ;
           strEmployeeCodeId = txtEmployeeId.Text.Trim().Replace("'", "''");
           strApprovalStatus = "";
           strApprovalStatus = "<script language='javascript'>";
            bool result = true;
            string strModuleName = "Approval";
            // A missing or zero parent level means no organisation level was chosen, so only an
            // alert is shown.
            if ((Session["parentLevelId"] == null))
            {
                result = false;
            }
            else if (Convert.ToInt32(Session["parentLevelId"]) == 0)
            {
                result = false;
            }

            if (!result)
            {
                strApprovalStatus = strApprovalStatus + "alert('" + rm.GetString("Alert_SelectCompany", ci) + "');";
                strApprovalStatus += "</script>";
                Page.RegisterStartupScript("AlertManualApproval", strApprovalStatus);
            }
            else
            {
                intCompanyId = getParentCompany(Convert.ToInt32(Session["parentLevelId"]));
                strApprovalSettingsStatus = GetApprovalStatus(intCompanyId, strModuleName);
                //If Approval Not Required then show alert
                if (strApprovalSettingsStatus == "ApprovalNotRequired")
                {
                    strApprovalStatus = strApprovalStatus + "alert('" + rm.GetString("Alert_ApprovalNotRequiredforthiscompany", ci) + "');";
                    strApprovalStatus += "</script>";
                    Page.RegisterStartupScript("AlertManualApproval", strApprovalStatus);
                }
                else
                {
                    // "ApprovalRequired", and also the empty string that GetApprovalStatus returns
                    // when no settings table comes back, both fall through to the search below.
                    if (strApprovalSettingsStatus == "ApprovalRequired")
                    {
                    }
                    else if (strApprovalSettingsStatus == "NotDefined")
                    {
                        strApprovalStatus = strApprovalStatus + "alert('" + rm.GetString("Alert_ApprovalSettingsnotdefinedforthiscompany", ci) + "');";
                        strApprovalStatus += "</script>";
                        Page.RegisterStartupScript("AlertManualApproval", strApprovalStatus);
                        // Returns early, so no filters are stored and no count is run when the
                        // company has no approval settings.
                        return;
                    }

                    #region  pageFilters

                    // These Session values keep the chosen filters for the page the user is
                    // redirected to.
                    Session["LevelId"] = intLevelId;
                    Session["PermissionSanctionStatus"] = Convert.ToString(ddlStatus.SelectedValue);
                    Session["strSwipeCardNo"] = strSwipeCardNo;
                    Session["strEmployeeName"] = strEmployeeName;
                    Session["strEmployeeCodeId"] = strEmployeeCodeId;
                    Session["PermissionFrom_Date"] = txtFromDate.Text;
                    Session["PermissionTo_Date"] = txtToDate.Text;
                    #endregion

                    int intCount = 0;
                
                    // The dates are converted from the session's date format before the query; the
                    // count decides between the alert and the two redirect targets.
                    intCount = GetPermissionCount(Convert.ToString(intLevelId), ddlStatus.SelectedItem.Text.ToString(), objClassCommon.DateConvertion(gstrDateFormat, txtFromDate.Text), objClassCommon.DateConvertion(gstrDateFormat, txtToDate.Text), strSwipeCardNo, strEmployeeName, strEmployeeCodeId);
                    #region If data found then redirecting

                    if (intCount == 0)
                    {
                        strApprovalSettingsStatus = rm.GetString("Alert_Thereisnorecord", ci);
                        strApprovalStatus = strApprovalStatus + "alert('" + strApprovalSettingsStatus + "');";
                        strApprovalStatus += "</script>";
                        Page.RegisterStartupScript("AlertManualApproval", strApprovalStatus);
                    }
                    else
                        if (ddlStatus.SelectedItem.Text == rm.GetString("btn_Forwarded", ci) || ddlStatus.SelectedItem.Text == rm.GetString("btn_Pending", ci))
                        {
                            Response.Redirect("../Transactions/TA_UI_Transactions_PermissionBulkSanction.aspx?LevelId=" + intLevelId + "&Status=" + Convert.ToString(ddlStatus.SelectedValue) + "&From_Date=" + txtFromDate.Text + "&To_Date=" + txtToDate.Text + "&strSwipeCardNo=" + strSwipeCardNo + "&strEmployeeName=" + strEmployeeName + "&strEmployeeCodeId=" + strEmployeeCodeId + "");

                        }
                        else
                        {
                            Response.Redirect("../Transactions/TA_UI_Transactions_PermissionSanctionView.aspx?LevelId=" + intLevelId + "&Status=" + Convert.ToString(ddlStatus.SelectedValue) + "&From_Date=" + txtFromDate.Text + "&To_Date=" + txtToDate.Text + "&strSwipeCardNo=" + strSwipeCardNo + "&strEmployeeName=" + strEmployeeName + "&strEmployeeCodeId=" + strEmployeeCodeId + "");
                        }
                    #endregion
                }
            }

            
           
        }
    }

    #endregion

    #region USER DEFINED FUNCTIONS    
    /// <summary>
    /// Runs one of two queries and returns the number of rows. Super admins, and users whose
    /// HasSpecialRights session value is "True", use the super admin query; everyone else uses the
    /// normal one. Both get the same filters and 0, 0 as the last two arguments.
    /// </summary>
    public int GetPermissionCount(string LevelId, string Status, string From_Date, string To_Date, string strSwipeCardNo, string strEmployeeName, string strEmployeeCodeId)
    {
        #region Declarations
        int intCount = 0;
        #endregion

        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")//Super Admin Check
        {
            dtPermissionSanctionView = objPermissionEventData.GetPermissionSanctionDetailsForSuperAdmin(Convert.ToInt32(Session["EmpAutoID"]), LevelId, Status, From_Date, To_Date, strSwipeCardNo, strEmployeeName, strEmployeeCodeId, Convert.ToString(Session["UserGroupName"]), (short)Convert.ToInt16(Session["parentLevelId"]), 0, 0);
            intCount = dtPermissionSanctionView.Rows.Count;

        }
        else
        {         
            dtPermissionSanctionView = objPermissionEventData.GetPermissionSanctionDetails(Convert.ToInt32(Session["EmpAutoId"]), LevelId, Status, Convert.ToString(From_Date), Convert.ToString(To_Date), strSwipeCardNo, strEmployeeName, strEmployeeCodeId, Convert.ToString(Session["UserGroupName"]), (short)Convert.ToInt16(Session["parentLevelId"]), 0, 0);
            intCount = dtPermissionSanctionView.Rows.Count;
        } 
        return intCount;

    }
    /// <summary>
    /// Returns the LevelID from the first row of the parent levels loaded for the given level, or 0
    /// when the dataset is null or its first table has no rows.
    /// </summary>
    public int getParentCompany(int iEmployeeLevelID)
    {
        org_levelsEventData objOrgLevelsEventData = new org_levelsEventData();
        objOrgLevelsEventData.GetOrgParentLevels_FromID(iEmployeeLevelID);
        DataSet dsOrgLevels = new DataSet();
        dsOrgLevels = objOrgLevelsEventData.GetOrgParentLevels();
        int intLevelID = 0;
        if (dsOrgLevels != null)
        {
            if (dsOrgLevels.Tables[0].Rows.Count > 0)
            {
                intLevelID = Convert.ToInt32(dsOrgLevels.Tables[0].Rows[0]["LevelID"].ToString());
            }
        }

        return intLevelID;
    }
    /// <summary>
    /// Returns "ApprovalRequired" when the licence check does not return 1. Otherwise it reads the
    /// boolean column named by strModule in the first row of the company's approval settings: false
    /// gives "ApprovalNotRequired" and true gives "ApprovalRequired". No rows gives "NotDefined",
    /// and a null dataset or one with no tables gives an empty string.
    /// </summary>
    public string GetApprovalStatus(int intCompanyId, string strModule)
    {
        #region Declare Local Variables
        int intRes = 0;
        #endregion
        intRes = objClassCommon.CheckPageExistsInLicense(228);
        string strApprovalSettingsStatus = string.Empty;

        if (intRes == 1)
        {
            DataSet dsModules = new DataSet();
            ShiftEvenData objShiftEvenData = new ShiftEvenData();
            dsModules = objShiftEvenData.SelectApprovalSettings(intCompanyId);
            if (dsModules != null)
            {
                if (dsModules.Tables.Count > 0)
                {
                    if (dsModules.Tables[0].Rows.Count > 0)
                    {
                        // The module name is the column name, so "Approval" from btn_View_Click
                        // must exist as a column in the settings table.
                        if (Convert.ToBoolean(dsModules.Tables[0].Rows[0][strModule]) != true)
                        {
                            strApprovalSettingsStatus = "ApprovalNotRequired";
                        }
                        else
                        {
                            strApprovalSettingsStatus = "ApprovalRequired";
                        }
                    }
                    else
                    {
                        strApprovalSettingsStatus = "NotDefined";
                    }
                }
            }
        }
        //Approval Settings Not Available In License
        else
        {
            strApprovalSettingsStatus = "ApprovalRequired";
        }

        return strApprovalSettingsStatus;


    }
    #endregion

    #region USER DEFINED FUNCTIONS
    //Loading String into Its Respective language
    private void LoadStrings(CultureInfo ci)
    {

        lbl_Header.Text = rm.GetString("Transaction_PermissionSanction_PermissionSanction", ci);

        lbl_From.Text = rm.GetString("email_FromDate", ci);
        lbl_Status.Text = rm.GetString("email_Status", ci);
        lbl_To.Text = rm.GetString("email_ToDate", ci);
        cus_ComDate.ErrorMessage = rm.GetString("Msg_GrearterThanFrmDate", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        // The non-breaking spaces leave a gap before the caption, and may be there to make room
        // for an icon.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
        // The dropdown must have at least five items in this order; btn_View_Click finds Forwarded
        // and Pending by these texts.
        ddlStatus.Items[0].Text = rm.GetString("ExportData_All", ci);
        ddlStatus.Items[1].Text = rm.GetString("btn_Approved", ci);
        ddlStatus.Items[2].Text = rm.GetString("btn_Forwarded", ci);
        ddlStatus.Items[3].Text = rm.GetString("btn_Pending", ci);
        ddlStatus.Items[4].Text = rm.GetString("btn_Reject", ci);

        lblFilter.Text = rm.GetString("lblFilter", ci);
    }
    private void UserRights()
    {
        // Asks whether the user's group has the view right on page 25, the same page id passed to
        // the menu in Page_Load.
        ds_Checkuser = objCheckUser.checkRights(25, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        // No rows means no view right, and the user is sent to the transactions landing page.
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            //If No Roles
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }
    #endregion
    
}
