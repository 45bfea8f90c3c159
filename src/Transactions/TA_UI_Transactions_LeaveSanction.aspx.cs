/*
 * Serves a leave-sanction search page. On every request, Page_Load builds a resource manager for
 * the session language, localizes the labels, registers the client-side alert texts and checks
 * view rights. On the first load it also fills a default date range. btn_View_Click first checks
 * that a company is selected and that the company's approval settings require sanction. It then
 * counts the matching leave records through one of two query paths, picked by the chosen status.
 * If any rows match, it redirects to the matching view page with the filters in the query string;
 * otherwise it shows a "no record" alert.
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
using System.Data.SqlClient;
using System.Threading;
using Base;

public partial class Transactions_TA_UI_Transactions_LeaveSanction : BasePage
{
    /// <summary>
    /// Shared data-access objects; they are created with the page, so each request gets new
    /// instances.
    /// </summary>
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    cls_Common objClassCommon = new cls_Common();

    /// <summary>
    /// Both are rebuilt on every request in Page_Load, before LoadStrings, the alert script and the
    /// click handler read them, so they must be set before any localized text is looked up.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    /// <summary>
    /// Set only on the first load, and only used to choose the menu; on postbacks it keeps its
    /// initial 0.
    /// </summary>
    private int payrollConfig = 0;

    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);

        if (!Page.IsPostBack)
        {

            // Page-level permission check done once per first load; the finer view-rights check in
            // UserRights runs on every request.
            CheckPages(clsUserRights.enumPageName.LeaveSanctionManualApproval);

            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            // A license lookup with id 185; a result of 0 selects menu id "248", anything else
            // selects "24".
            payrollConfig = objClassCommon.CheckPageExistsInLicense(185);
            if (payrollConfig == 0)
            {
                objClassCommon.menu("LeaveTransaction", "248");
            }
            else
            {
                objClassCommon.menu("LeaveTransaction", "24");
            }
        }
        String Default_Language;
        Default_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session's active language names the resource set inside the App_GlobalResources
        // assembly; every rm.GetString call below uses it together with the thread culture in ci.
        rm = new ResourceManager(Default_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);


        LoadStrings(ci);
       // Kept for the validators and the click handler, which read the same session format again
       // themselves.
       gstrDateFormat = Session["MDateFormat"].ToString();

        string scrp = "";

        scrp += "<script language='javascript'>";
        // The resource strings are spliced into single-quoted JavaScript arguments as they are, so
        // the page script receives them verbatim.
        scrp += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        scrp = scrp + "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "','" + rm.GetString("Alert_SelectStatus", ci) + "');";

        scrp = scrp + "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) +
                      "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) +
                      "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" +
                      rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        scrp += "</script>";

        Page.RegisterStartupScript("SetAlertMessages", scrp);

        // Runs on postbacks too, so a user whose rights are removed mid-session is redirected on
        // the next request.
        UserRights();

        if (!IsPostBack)
        {
            // Default range on first load: from the first day of the previous month
            // (CurrentMonthStartDate) to the last day of the next month (NextMonthEndDate), shown
            // in the session's MDateFormat.
            txtFromDate.Text = Convert.ToDateTime(CurrentMonthStartDate().ToString()).ToString(Session["MDateFormat"].ToString());
            txtToDate.Text = Convert.ToDateTime(NextMonthEndDate()).ToString(Session["MDateFormat"].ToString());
        }
    }


    #region Public Methods
    /// <summary>
    /// Filled by UserRights and then checked only for its row count.
    /// </summary>
    private DataSet ds_Checkuser = new DataSet();
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();


   
    /// <summary>
    /// Counts matching leave records for the All, Approved and Reject statuses. SuperAdmin users or
    /// users with HasSpecialRights use the super-admin query, which takes the dates as strings.
    /// Everyone else uses the regular query, which needs the dates to be parseable by
    /// Convert.ToDateTime, so a bad date string throws here. Only the row count is returned; the
    /// view page runs its own query.
    /// </summary>
    public int bindLeaveSanctionDetails(string LevelId, string Status, string From_Date, string To_Date, string strSwipeCardNo, string strEmployeeName, string strEmployeeCodeId)
    {
        DataTable dtWDEmpPreviousWeek = new DataTable();
        int intWDEmpPreviousWeek = 0;
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            dtWDEmpPreviousWeek = objLeaveApplicationEventData.GetLeaveSanctionDetailsForSuperAdmin(Convert.ToInt32(Session["EmpAutoID"]), LevelId, Status, From_Date, To_Date, strSwipeCardNo, strEmployeeName, strEmployeeCodeId, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]), 0,0);
            intWDEmpPreviousWeek = dtWDEmpPreviousWeek.Rows.Count;
        }
        else
        {
            dtWDEmpPreviousWeek = objLeaveApplicationEventData.GetLeaveSanctionDetails(Convert.ToInt32(Session["EmpAutoId"]), LevelId, Status, Convert.ToDateTime(From_Date), Convert.ToDateTime(To_Date), strSwipeCardNo, strEmployeeName, strEmployeeCodeId, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]),0,0);
            intWDEmpPreviousWeek = dtWDEmpPreviousWeek.Rows.Count;
        }

        return intWDEmpPreviousWeek;
    }

    /// <summary>
    /// Counts matching records for the Forwarded and Pending statuses. Unlike
    /// bindLeaveSanctionDetails, it passes LevelId, not the session parentLevelId, as the level
    /// argument. The non-admin path reads the status from Session["LeaveSanctionStatus"] instead of
    /// the Status argument, so btn_View_Click must store that session value before calling this.
    /// </summary>
    public int bindLeaveSanctionDetailsForBulkApproval(string LevelId, string Status, string From_Date, string To_Date, string strSwipeCardNo, string strEmployeeName, string strEmployeeCodeId)
    {
        DataTable dtWDEmpPreviousWeek = new DataTable();
        int intWDEmpPreviousWeek = 0;

        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            dtWDEmpPreviousWeek = objLeaveApplicationEventData.GetLeaveSanctionDetailsForSuperAdmin(Convert.ToInt32(Session["EmpAutoID"]), LevelId, Status, From_Date, To_Date, strSwipeCardNo, strEmployeeName, strEmployeeCodeId, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(LevelId), 0,0);
            intWDEmpPreviousWeek = dtWDEmpPreviousWeek.Rows.Count;     
        }
        else
        {
            dtWDEmpPreviousWeek = objLeaveApplicationEventData.GetLeaveSanctionDetails(Convert.ToInt32(Session["EmpAutoId"]), LevelId, Session["LeaveSanctionStatus"].ToString(), Convert.ToDateTime(From_Date), Convert.ToDateTime(To_Date), strSwipeCardNo, strEmployeeName, strEmployeeCodeId, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(LevelId),0,0);
            intWDEmpPreviousWeek = dtWDEmpPreviousWeek.Rows.Count;
            
        }

        return intWDEmpPreviousWeek;
    }
   
    private DataSet dsEmployeeGroup = new DataSet();
    #endregion
    /// <summary>
    /// Scratch fields shared by the two date helpers below; each call overwrites them.
    /// </summary>
    private DateTime CurrentDate;
    int month, year, date, TotalDays;
    /// <summary>
    /// Subtracting yesterday's day-of-month lands on the 1st of the current month, and one month
    /// back gives the 1st of the previous month. Example: on the 15th, AddDays(-1).Day is 14, and
    /// 15 − 14 = the 1st. The time of day from Now is carried along.
    /// </summary>
    public DateTime CurrentMonthStartDate()
    {
        CurrentDate = System.DateTime.Now;
        CurrentDate = CurrentDate.AddDays(-(CurrentDate.AddDays(-1).Day));
        CurrentDate = CurrentDate.AddMonths(-1);
            
        return CurrentDate;
    }
    /// <summary>
    /// Adds one month, then adds the days left in that month. Example: from 15 January in a
    /// non-leap year, AddMonths gives 15 February; DaysInMonth is 28, so 13 days are added and the
    /// result is 28 February. From 31 January, AddMonths clamps to 28 February and 0 days are
    /// added.
    /// </summary>
    public DateTime NextMonthEndDate()
    {
        CurrentDate = System.DateTime.Now;
        CurrentDate = CurrentDate.AddMonths(1);;
        month = CurrentDate.Month;
        year = CurrentDate.Year;
        TotalDays = DateTime.DaysInMonth(year, month);
        date = CurrentDate.Day;
        date = TotalDays - date;
        CurrentDate = CurrentDate.AddDays(date);
        return CurrentDate;
    }

    string gstrDateFormat;
    string strFromDateTime;
    string strToDateTime;
    /// <summary>
    /// Server validator: valid when the to-date is on or after the from-date; equal dates give 0
    /// days and pass. Both text boxes are first converted from the session format with mode "D". If
    /// conversion or parsing throws, the empty catch leaves e.IsValid at the value it came in with.
    /// </summary>
    public void CompareDate(Object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = this.Session["MDateFormat"].ToString();

            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtFromDate.Text, "D");
            strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtToDate.Text, "D");

            DateTime dtTo = DateTime.Parse(strToDateTime);
            DateTime dtFrom = DateTime.Parse(strFromDateTime);
            TimeSpan dtSpan = dtTo.Subtract(dtFrom);
            int iWDDays = dtSpan.Days;
            if (iWDDays >= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Msg_GrearterThanFrmDate", ci));

                e.IsValid = false;
            }
        }
        catch { };
    }
    /// <summary>
    /// Compares the from-date with the current time. TimeSpan.Days truncates toward zero, so
    /// midnight today against now at 10:00 gives −10 hours, 0 days, and is valid. Midnight
    /// yesterday gives −34 hours, −1 day, and is invalid.
    /// </summary>
    public void CompareCurrentdate(Object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = this.Session["MDateFormat"].ToString();
            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtFromDate.Text, "D");

            DateTime dtTo = System.DateTime.Now;
            DateTime dtFrom = DateTime.Parse(strFromDateTime);
            TimeSpan dtSpan = dtFrom.Subtract(dtTo);
            int iWDDays = dtSpan.Days;
            if (iWDDays >= 0)
            {
                e.IsValid = true;
            }
            else
            {
                e.IsValid = false;
            }    
           
        }
        catch { };
    }

    /// <summary>
    /// Same rule as CompareCurrentdate, applied to the to-date text box.
    /// </summary>
    public void CompareTodate(Object s, ServerValidateEventArgs e)
    {  
 
        try
        {
            gstrDateFormat = this.Session["MDateFormat"].ToString();
                    
            strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtToDate.Text, "D");

            DateTime dtTo = System.DateTime.Now;
            DateTime dtFrom = DateTime.Parse(strToDateTime);
            TimeSpan dtSpan = dtFrom.Subtract(dtTo);
            int iWDDays = dtSpan.Days;
            if (iWDDays >= 0)
            {
                e.IsValid = true;
            }
            else
            {
                e.IsValid = false;
            }  
        }
        catch { };
    }
    /// <summary>
    /// Resolves a level id to the LevelID in the first row of its parent-level result. It returns 0
    /// when the DataSet is null or its first table has no rows. The result is read from the same
    /// org-levels object after the load call for the given id.
    /// </summary>
    public int getParentCompany(int iEmployeeLevelID)
    {
        org_levelsEventData objOrgLevel = new org_levelsEventData();

        objOrgLevel.GetOrgParentLevels_FromID(iEmployeeLevelID);
        DataSet pdsParentCompany = new DataSet();
        pdsParentCompany = objOrgLevel.GetOrgParentLevels();
        int ParentCompany = 0;
        if (pdsParentCompany != null)
        {
            if (pdsParentCompany.Tables[0].Rows.Count > 0)
            {
                ParentCompany = Convert.ToInt32(pdsParentCompany.Tables[0].Rows[0]["LevelID"].ToString());
            }
        }
        return ParentCompany;
    }
    /// <summary>
    /// Returns one of four outcomes. If license check 228 returns 1, the company's approval
    /// settings are read, and the boolean column named by strModule decides between
    /// ApprovalNotRequired (false) and ApprovalRequired (true). No settings row gives NotDefined,
    /// and a null DataSet or one with no tables gives an empty string. Any other license result
    /// gives ApprovalRequired.
    /// </summary>
    public string GetApprovalStatus(int intCompanyId,string strModule)
    {
        int PayrollTAID = 0;
        PayrollTAID = objClassCommon.CheckPageExistsInLicense(228);
        string Approvalstatus = string.Empty; 
         DataSet dsApproval;
        ShiftEvenData  objShiftEventData;
       
        if (PayrollTAID == 1)
        {
            dsApproval = new DataSet();
            objShiftEventData = new ShiftEvenData();
            dsApproval = objShiftEventData.SelectApprovalSettings(intCompanyId);
            if (dsApproval != null)
            {
                if (dsApproval.Tables.Count > 0)
                {
                    if (dsApproval.Tables[0].Rows.Count > 0)
                    {
                        if (!(Convert.ToBoolean(dsApproval.Tables[0].Rows[0][strModule])))
                        {
                            Approvalstatus = "ApprovalNotRequired";
                        }
                        else
                        {
                            Approvalstatus = "ApprovalRequired";
                        }
                    }
                    else
                    {
                        Approvalstatus = "NotDefined";
                    }
                }
            }
        }
        else
        {
            Approvalstatus = "ApprovalRequired";
        }
        return Approvalstatus;
    }
    #region Localization
    /// <summary>
    /// The five ddlStatus items are addressed by index, so the list must have at least five entries
    /// in this order. btn_View_Click compares the selected item's text against these same resource
    /// strings.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {

        lbl_From.Text = rm.GetString("email_FromDate", ci);
        lbl_Status.Text = rm.GetString("email_Status", ci);
        lbl_To.Text = rm.GetString("email_ToDate", ci);
        cus_ComDate.ErrorMessage = rm.GetString("Msg_GrearterThanFrmDate", ci);

        lbl_Header.Text = rm.GetString("Menu_Transactions_LeaveSanction", ci);

        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
        ddlStatus.Items[0].Text = rm.GetString("ExportData_All", ci);
        ddlStatus.Items[1].Text = rm.GetString("btn_Approved", ci);
        ddlStatus.Items[2].Text = rm.GetString("btn_Forwarded", ci);
        ddlStatus.Items[3].Text = rm.GetString("btn_Pending", ci);
        ddlStatus.Items[4].Text = rm.GetString("btn_Reject", ci);

        lblFilter.Text = rm.GetString("lblFilter", ci);
    }
    #endregion

    #region UserRights
    private void UserRights()
    {
        // Queries view privilege for id 24 and the user's group; no rows means no right, and
        // Response.Redirect ends the request.
        ds_Checkuser = objCheckUser.checkRights(24, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
        else
        {
        }
    }
    #endregion

    #region ButtonEvents
    /// <summary>
    /// Runs only after all validators pass. Every exit either shows an alert or redirects.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        if (Page.IsValid)
        {
            gstrDateFormat = this.Session["MDateFormat"].ToString();
            int levID = Convert.ToInt32(Session["parentLevelId"]);
            string Error_msg = string.Empty;
            string strSwipeCardNo;
            string strEmployeeName;
            string strEmployeeCodeId;
            strSwipeCardNo = txtSwipeCard.Text;
            // Single quotes are doubled in the name and employee id; the swipe card number is
            // passed unchanged.
            strEmployeeName = txt_EmpName.Text.Trim().Replace("'", "''");
            strEmployeeCodeId = txtEmployeeId.Text.Trim().Replace("'", "''");
            // Clears earlier filter values from the session; only the status is stored again, for
            // bindLeaveSanctionDetailsForBulkApproval to read.
            Session["strSwipeCardNo"] = null;
            Session["strEmployeeName"] = null;
            Session["strEmployeeCodeId"] = null;
            Session["LeaveFrom_Date"] = null;
            Session["LeaveTo_Date"] = null;

            Session["LeaveSanctionStatus"] = Convert.ToString(ddlStatus.SelectedValue);
            string strFieldName;
            string scrpManualApproval = "";

            scrpManualApproval += "<script language='javascript'>";


            strFieldName = "LeaveSanction";
            // A missing or zero parentLevelId means no company is selected, so the search stops
            // with an alert.
            if (Session["parentLevelId"] == null || Convert.ToInt32(Session["parentLevelId"]) == 0)
            {
                Error_msg = rm.GetString("Alert_SelectCompany", ci);
                scrpManualApproval = scrpManualApproval + "alert('" + Error_msg + "');";
                scrpManualApproval += "</script>";
                Page.RegisterStartupScript("AlertManualApproval", scrpManualApproval);
                return;
            }
            else
            {
                // The approval setting is looked up on the parent of the selected level under the
                // LeaveSanction column. Only ApprovalRequired, or the empty string
                // GetApprovalStatus returns when no settings table is read, goes on to the search.
                int intParentId = getParentCompany(Convert.ToInt32(Session["parentLevelId"]));
                Error_msg = GetApprovalStatus(intParentId, strFieldName);
                if(Error_msg=="ApprovalNotRequired")
                {
                    Error_msg = rm.GetString("Alert_ApprovalNotRequiredforthiscompany", ci);
                    scrpManualApproval = scrpManualApproval + "alert('" + Error_msg + "');";
                    scrpManualApproval += "</script>";
                    Page.RegisterStartupScript("AlertManualApproval", scrpManualApproval);
                    return;
                }
                else
                {
                    if (Error_msg == "ApprovalRequired")
                    {
                    }
                    else
                    {
                        if (Error_msg == "NotDefined")
                        {
                            Error_msg = rm.GetString("Alert_ApprovalSettingsnotdefinedforthiscompany", ci);
                            scrpManualApproval = scrpManualApproval + "alert('" + Error_msg + "');";
                            scrpManualApproval += "</script>";
                            Page.RegisterStartupScript("AlertManualApproval", scrpManualApproval);
                            return;
                        }
                        else
                        {
                        }
                    }
                }
            }


            // The branch is chosen by the displayed text of the selected status, matched against
            // the localized labels set in LoadStrings, not by its value. A status whose text
            // matches neither group does nothing.
            if ((ddlStatus.SelectedItem.Text.ToString() == rm.GetString("ExportData_All", ci)) || (ddlStatus.SelectedItem.Text.ToString() == rm.GetString("btn_Approved", ci)) || (ddlStatus.SelectedItem.Text.ToString() == rm.GetString("btn_Reject", ci) ))
            {
                int iDs_LeaveSanction = 0;

                // Dates are converted from the session format for the count. The redirect below
                // passes the raw text-box dates in the display format.
                iDs_LeaveSanction = bindLeaveSanctionDetails(Convert.ToString(levID), ddlStatus.SelectedValue, objClassCommon.DateConvertion(gstrDateFormat, txtFromDate.Text), objClassCommon.DateConvertion(gstrDateFormat, txtToDate.Text), strSwipeCardNo, strEmployeeName, strEmployeeCodeId);
                if (iDs_LeaveSanction != 0)
                {
                    // Stores the level for the view page before redirecting.
                    this.Session["LevelId"] = (Int32)levID;
                    Response.Redirect("../Transactions/TA_UI_Transactions_LeaveSanctionView.aspx" + "?LevelId=" + levID + "&Status=" + ddlStatus.SelectedValue + "&From_Date=" + txtFromDate.Text + "&To_Date=" + txtToDate.Text + "&strSwipeCardNo=" + strSwipeCardNo + "&strEmployeeName=" + strEmployeeName + "&strEmployeeCodeId=" + strEmployeeCodeId + "");
                }
                else
                {
                    Error_msg = rm.GetString("Alert_Thereisnorecord", ci);
                    scrpManualApproval = scrpManualApproval + "alert('" + Error_msg + "');";
                    scrpManualApproval += "</script>";
                    Page.RegisterStartupScript("AlertManualApproval", scrpManualApproval);
                }
               
            }
            else if ((ddlStatus.SelectedItem.Text.ToString() == rm.GetString("btn_Forwarded", ci)) || (ddlStatus.SelectedItem.Text.ToString() == rm.GetString("btn_Pending", ci)))
            {
                int iDs_LeaveSanction = 0;

                // Forwarded and Pending use the bulk-approval count and, when rows exist, redirect
                // to the bulk-approval view page.
                iDs_LeaveSanction = bindLeaveSanctionDetailsForBulkApproval(Convert.ToString(levID), ddlStatus.SelectedValue, objClassCommon.DateConvertion(gstrDateFormat, txtFromDate.Text), objClassCommon.DateConvertion(gstrDateFormat, txtToDate.Text), strSwipeCardNo, strEmployeeName, strEmployeeCodeId);
                if (iDs_LeaveSanction != 0)
                {

                    this.Session["LevelId"] = (Int32)levID;
                    Response.Redirect("../Transactions/TA_UI_Transactions_LeaveSanctionViewForBulkApproval.aspx" + "?LevelId=" + levID + "&Status=" + ddlStatus.SelectedValue + "&From_Date=" + txtFromDate.Text + "&To_Date=" + txtToDate.Text + "&strSwipeCardNo=" + strSwipeCardNo + "&strEmployeeName=" + strEmployeeName + "&strEmployeeCodeId=" + strEmployeeCodeId + "");
                   
                }
                else
                {
                    // Zero matching rows keep the user on this page with a "no record" alert.
                    Error_msg = rm.GetString("Alert_Thereisnorecord", ci);
                    scrpManualApproval = scrpManualApproval + "alert('" + Error_msg + "');";
                    scrpManualApproval += "</script>";
                    Page.RegisterStartupScript("AlertManualApproval", scrpManualApproval);
                }
            }
            }
    }
    #endregion
}
