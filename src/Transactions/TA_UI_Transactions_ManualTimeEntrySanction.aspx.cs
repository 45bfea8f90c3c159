/*
 * Drives a filter page for manual time entry sanction requests. On every request, Page_Load checks
 * view rights, localizes the labels and the client alert texts, and, on first load only, limits
 * the status choices for ordinary users and fills the category and type lists. btn_View_Click
 * needs a company level in session and an approval setting for it. It then builds a date range,
 * from the typed dates or else from the active year settings, and counts matching entries through
 * BindManualEntrySanctionDetails. A zero count shows an alert; any other count redirects to the
 * approval popup page with the filters in the query string. The handlers share session values
 * (MDateFormat, parentLevelId, EmpAutoId, UserGroupName) and the rm field, which Page_Load sets
 * before any postback event handler runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Data;
using System.Reflection;

/// ************************************************************
/// Description		        : Sanction Timeentry based Employee selection 
/// ************************************************************
public partial class Transactions_TA_UI_Transactions_ManualTimeEntrySanction : Base.BasePage
{
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    private LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    private cls_Common objClassCommon = new cls_Common();
    private ManualEntryEventData objManualEntryEventData = new ManualEntryEventData();
    private YearSettingsEventData objYearSettingsEventData = new YearSettingsEventData();
    private EmployeeEventData objEmployee = new EmployeeEventData();
    DataSet dsEmployeeGroup = new DataSet();
    /// <summary>
    /// Holds the result of the rights check in UserRights; an empty first table there sends the
    /// user away.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();

    string strScript = string.Empty;
    string strStatus = string.Empty;

    /// <summary>
    /// Built fresh in Page_Load on every request; LoadStrings and the alerts in btn_View_Click read
    /// from it, so it must be assigned before they run.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    private int intCompanyId;
    /// <summary>
    /// Scratch fields filled by btn_View_Click and the validators; startDate and endDate hold
    /// month/day/year strings.
    /// </summary>
    private string startDate;
    private int vmonthValue;
    private string strFromDateTime;
    private string strToDateTime;
    private string endDate;
    private string gstrDateFormat;
    private string LevelId;
    private string Status;
    private string From_Date;
    private string To_Date;
    private string StartMonth;
    private string EndMonth;
    private string StartYear;
    private string EndYear;

    protected override void Page_Load(Object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (Page.IsPostBack == false)
        {
            // The view-right page check and the menu load happen only on the first request, not on
            // postbacks.
            CheckPages(clsUserRight.EnumUserRight.View);

            // Load the Menus based on the group.
            objClassCommon.menu("ManualTransaction", "98");
        }

        string sCulture = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name comes from the session's active language, looked up in the
        // App_GlobalResources assembly.
        rm = new System.Resources.ResourceManager(sCulture, Assembly.Load("App_GlobalResources"));
        // This local culture is the thread's current culture and is what LoadStrings and the
        // script texts below use.
        CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(this.Session["SiteMapProvider"]);
        // Runs on postbacks too, so the labels and the status item texts are set again on every
        // request.
        LoadStrings(ci);

        string str = "";
        str += "<script language='javascript'>";
        // Hands the localized alert texts to client script. The texts are placed inside
        // single-quoted JavaScript strings, so apostrophes and backslashes are escaped first.
        str += ("SetAlertMessages('" + JsEscape(rm.GetString("Alert_SelectStatus", ci)) + "','" + JsEscape(rm.GetString("Alert_EnterDate", ci)) + "','" + JsEscape(rm.GetString("Alert_EnterToDate", ci)) + "','" + JsEscape(rm.GetString("Msg_GrearterThanFrmDate", ci)) + "');");
        str += ("MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');");

        // The sixteen texts are positional, so their order decides which message the client shows
        // for each date or time check; three resource keys appear twice.
        str += ("SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "',"
                                  + "'" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "',"
                                  + "'" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "',"
                                  + "'" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "',"
                                  + "'" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "',"
                                  + "'" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "',"
                                  + "'" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','"
                                  + "" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');");
        str += "</script>";

        // Registered under one key, so the alert texts are emitted once per request.
        Page.RegisterStartupScript("SetAlertMessages", str);
       
        // Runs on every request, so losing the view privilege redirects the user even on a
        // postback.
        UserRights();
        // Hands the session's display date format to client script through the hidden field.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);

        if (IsPostBack == false)
        {
            // SuperAdmin users and users with special rights keep every status choice.
            if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
            {

            }
            else
            {
                DataSet dsReportingTo = new DataSet();
                dsReportingTo = objLeaveApplicationEventData.GetRecordsCountLeaveReportingTo(Convert.ToInt32(Session["EmpAutoId"]));
                DataSet dsLeaveSanction = new DataSet();
                dsLeaveSanction = objLeaveApplicationEventData.GetRecordsCountLeaveSanction(Convert.ToInt32(Session["EmpAutoId"]));
                // Both counts are read from the first row of the first table. If both are above
                // zero, or both are zero, nothing is disabled.
                if (Convert.ToInt32(dsReportingTo.Tables[0].Rows[0]["RecordsCount"]) > 0 && Convert.ToInt32(dsLeaveSanction.Tables[0].Rows[0]["RecordsCount"]) > 0)
                {

                }
                else
                {
                    // Status items are 0 All, 1 Approved, 2 Forwarded, 3 Pending and 4 Reject, as
                    // set in LoadStrings. A reporting-to count of 3 with a sanction count of 0
                    // disables Approved and Pending; the reverse disables Approved and Reject.
                    if (Convert.ToInt32(dsReportingTo.Tables[0].Rows[0]["RecordsCount"]) > 0)
                    {
                        ddlStatus.Items[1].Enabled = false;
                        ddlStatus.Items[3].Enabled = false;
                    }
                    else if (Convert.ToInt32(dsLeaveSanction.Tables[0].Rows[0]["RecordsCount"]) > 0)
                    {
                        ddlStatus.Items[1].Enabled = false;
                        ddlStatus.Items[4].Enabled = false;
                    }
                }
            }
            // Bound only on the first request; the lists keep their items on postbacks through
            // view state.
            BindingEmployeeCategoryandType();
        }
    }

    /// <summary>
    /// Server check that the To date is not before the From date. Both texts are converted from the
    /// session format with mode "D" before parsing. Example: From the 10th and To the 9th gives -1
    /// day, so the check fails; the same day gives 0 and passes. Any exception is swallowed, so
    /// IsValid keeps the value the validator passed in.
    /// </summary>
    public void CompareDate(Object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = this.Session["MDateFormat"].ToString();

            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtFromDate.Text, "D");
            strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtToDate.Text, "D");
            DateTime dtToDate = DateTime.Parse(strToDateTime);
            DateTime dtFromDate = DateTime.Parse(strFromDateTime);
            TimeSpan tsDayTimeDiff = dtToDate.Subtract(dtFromDate);
            int i = tsDayTimeDiff.Days;
            if (i >= 0)
                e.IsValid = true;
            else
                e.IsValid = false;
        }
        catch { }
    }
    /// <summary>
    /// Returns the LevelID from the first row of the parent-level lookup, or 0 when the lookup
    /// gives null or no rows. The level ID reaches GetOrgParentLevels only through the object, so
    /// the two calls must stay in this order.
    /// </summary>
    public int getParentCompany(int iEmployeeLevelID)
    {
        org_levelsEventData o = new org_levelsEventData();
        o.GetOrgParentLevels_FromID(iEmployeeLevelID);
        DataSet ds = new DataSet();
        ds = o.GetOrgParentLevels();
        int parentLevelID = 0;
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                parentLevelID = Convert.ToInt32(ds.Tables[0].Rows[0]["LevelID"].ToString());
            }
        }
        return parentLevelID;
    }
    /// <summary>
    /// Returns ApprovalRequired when license check 228 does not return 1. Otherwise it reads the
    /// boolean column named by strModule from the first settings row: false gives
    /// ApprovalNotRequired, true gives ApprovalRequired and no rows gives NotDefined. A null
    /// dataset or one with no tables returns an empty string, which btn_View_Click lets through
    /// like ApprovalRequired.
    /// </summary>
    public string GetApprovalStatus(int intCompanyId, string strModule)
    {
        int i = 0;
        i = objClassCommon.CheckPageExistsInLicense(228);
        string strApprovalStatus = string.Empty;
        if (i == 1)
        {
           
                DataSet ds = new DataSet();
                ShiftEvenData obj = new ShiftEvenData();
                ds = obj.SelectApprovalSettings(intCompanyId);
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            if (!Convert.ToBoolean(ds.Tables[0].Rows[0][strModule]))
                            {
                                strApprovalStatus = "ApprovalNotRequired";
                            }
                            else
                            {
                                strApprovalStatus = "ApprovalRequired";
                            }
                        }
                        else
                        {
                            strApprovalStatus = "NotDefined";
                        }
                    }
                }
           
        }
        else
        {
            strApprovalStatus = "ApprovalRequired";
        }
        return strApprovalStatus;
    }
    /// <summary>
    /// Server check that the From date is not after now. Example: a date three days ahead gives -2
    /// whole days and fails; yesterday gives 1 and passes. Exceptions are swallowed as in
    /// CompareDate.
    /// </summary>
    public void ValidateFromDate(Object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = this.Session["MDateFormat"].ToString();

            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtFromDate.Text, "D");

            DateTime dtCurrentDate = DateTime.Now;
            DateTime dtDate = DateTime.Parse(strFromDateTime);
            TimeSpan tsDayTimeDiff = dtCurrentDate.Subtract(dtDate);
            int i = tsDayTimeDiff.Days;
            if (i >= 0)
                e.IsValid = true;
            else
                e.IsValid = false;
        }
        catch { }
    }

    /// <summary>
    /// Same rule as ValidateFromDate, applied to the To date.
    /// </summary>
    public void ValidateToDate(Object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = this.Session["MDateFormat"].ToString();

            strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtToDate.Text, "D");

            DateTime dtCurrentDate = DateTime.Now;
            DateTime dtDate = DateTime.Parse(strToDateTime);
            TimeSpan tsDayTimeDiff = dtCurrentDate.Subtract(dtDate);
            int i = tsDayTimeDiff.Days;
            if (i >= 0)
                e.IsValid = true;
            else
                e.IsValid = false;
        }
        catch { }
    }

    protected void btn_View_Click(object sender, EventArgs e)
    {
        string strModule = string.Empty;
        strModule = "ManualEntry";
        strScript = "";
        strScript += "<script language='javascript'>";
        // A missing or zero company level in session stops the search with an alert before any
        // data call.
        if (Session["parentLevelId"] == null || Convert.ToInt32(Session["parentLevelId"]) == 0)
        {
            strStatus = rm.GetString("Alert_SelectCompany", ci);
            strScript = strScript + "alert('" + strStatus + "');";
            strScript += "</script>";
            Page.RegisterStartupScript("AlertManualApproval", strScript);
            return;
        }
        else
        {
            // The session level is resolved to its parent company, whose approval settings decide
            // whether sanctioning applies.
            intCompanyId = getParentCompany(Convert.ToInt32(Session["parentLevelId"]));
            strStatus = GetApprovalStatus(intCompanyId, strModule);
            if (strStatus == "ApprovalNotRequired")
            {
                strStatus = rm.GetString("Alert_ApprovalNotRequiredforthiscompany", ci);
                strScript = strScript + "alert('" + strStatus + "');";
                strScript += "</script>";
                Page.RegisterStartupScript("AlertManualApproval", strScript);
                return;

            }
            else if (strStatus == "ApprovalRequired")
            {

            }
            else if (strStatus == "NotDefined")
            {
                strStatus = rm.GetString("Alert_ApprovalSettingsnotdefinedforthiscompany", ci);
                strScript = strScript + "alert('" + strStatus + "');";
                strScript += "</script>";
                Page.RegisterStartupScript("AlertManualApproval", strScript);
                return;
            }

            gstrDateFormat = this.Session["MDateFormat"].ToString();
            DataSet dsyearSetting = new DataSet();
            // Without an active year setting the click ends silently, with no alert.
            dsyearSetting = objYearSettingsEventData.GetActiveYearSettings();
            if (dsyearSetting.Tables[0].Rows.Count <= 0)
            {
                return;
            }
            StartMonth = dsyearSetting.Tables[0].Rows[0]["StartMonth"].ToString();
            StartYear = dsyearSetting.Tables[0].Rows[0]["StartYear"].ToString();
            vmonthValue = MonthValue(StartMonth);
            // Month names go through MonthValue, so StartMonth April gives 4/1/ followed by
            // StartYear.
            startDate = vmonthValue.ToString() + "/1/" + StartYear;
            EndMonth = dsyearSetting.Tables[0].Rows[0]["EndMonth"].ToString();
            EndYear = dsyearSetting.Tables[0].Rows[0]["EndYear"].ToString();
            vmonthValue = MonthValue(EndMonth);
            int iEndYear;
            int iLastDay = 31;
            // DaysInMonth throws for a month outside 1–12 or a year outside 1–9999, so it is
            // called only for a known month and a parsable year in range. Otherwise the last day
            // stays 31. Example: EndMonth February in a leap year gives 2/29/ followed by EndYear,
            // while an unknown month name gives 0/31/ followed by EndYear.
            if (vmonthValue >= 1 && int.TryParse(EndYear, out iEndYear) && iEndYear >= 1 && iEndYear <= 9999)
                iLastDay = DateTime.DaysInMonth(iEndYear, vmonthValue);
            endDate = vmonthValue.ToString() + "/" + iLastDay.ToString() + "/" + EndYear;
            int iOutput = 0;
            string strFromDate;
            string strTodate;
            // Only the From box is tested; when it has text, both boxes are converted to the
            // storage format, even if To is empty.
            if (txtFromDate.Text == "")
            {
                strFromDate = startDate;
                strTodate = endDate;
            }
            else
            {
                strFromDate = objClassCommon.DateConvertion(gstrDateFormat, txtFromDate.Text);
                strTodate = objClassCommon.DateConvertion(gstrDateFormat, txtToDate.Text);
            }
            int i1 = Convert.ToInt32(Session["parentLevelId"]);
            // The session level ID, not the resolved company, is passed as the level filter,
            // together with the raw text of the other filter boxes.
            iOutput = BindManualEntrySanctionDetails(Convert.ToString(i1), ddlStatus.SelectedValue,
                txtEmployeeId.Text, txtEmployeeName.Text, ddlEmpCatagory.SelectedValue, ddlEmpType.SelectedValue, strFromDate, strTodate, txtSwipeCard.Text);
            // The count only chooses between the no-record alert and the redirect; the rows
            // themselves are not passed on.
            if (iOutput == 0)
            {
                strStatus = rm.GetString("Alert_Thereisnorecord", ci);
                strScript = strScript + "alert('" + strStatus + "');";
                strScript += "</script>";
                Page.RegisterStartupScript("AlertManualApproval", strScript);
            }
            else
            {
                // The popup receives the dates as typed in the display format, not the converted
                // strings. An empty From box is therefore sent empty rather than as the year
                // range.
                Response.Redirect("PopUpManualTimeEntryApproval.aspx?EmpId=" + txtEmployeeId.Text 
                                                                                             + "&EmpName=" + txtEmployeeName.Text + "&EmpCategory=" + ddlEmpCatagory.SelectedValue + "&EmpType=" + ddlEmpType.SelectedValue
                                                                                             + "&FromDate=" + txtFromDate.Text + "&ToDate=" +txtToDate.Text + "&Status="+ddlStatus.SelectedValue
                                                                                             + "&SwipeCard="+txtSwipeCard.Text);
            }


        }
    }

    /// <summary>
    /// Returns the number of matching sanction rows. Category and type values go through
    /// Convert.ToInt32, and the session parentLevelId must fit Convert.ToInt16 (up to 32767) or it
    /// throws OverflowException.
    /// </summary>
    public int BindManualEntrySanctionDetails(string LevelID, string Status, string EmployeeID, string EmployeeName, string EmployeeCategory, 
        string EmployeeType, string From_Date, string To_Date, string strSwipeCard)
    {
        int iOutput = 0;
        DataTable dtLeaveSanction = new DataTable();
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            // The SuperAdmin path passes the dates as strings, while the other path converts them
            // to DateTime using the invariant culture.
            dtLeaveSanction = objManualEntryEventData.GetManualEntrySanctionDetailsForSuperAdmin(Convert.ToInt32(Session["EmpAutoId"]), LevelID, Status, EmployeeID, EmployeeName
                , Convert.ToInt32(EmployeeCategory), Convert.ToInt32(EmployeeType), From_Date, To_Date, strSwipeCard, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]));
            iOutput = dtLeaveSanction.Rows.Count;
        }
        else
        {
            // The month/day/year strings built in btn_View_Click are parsed with
            // Convert.ToDateTime using the invariant culture, which reads month/day/year.
            dtLeaveSanction = objManualEntryEventData.GetManualEntrySanctionDetails(Convert.ToInt32(Session["EmpAutoId"]), LevelID, Status, EmployeeID, EmployeeName, Convert.ToInt32(EmployeeCategory), Convert.ToInt32(EmployeeType), Convert.ToDateTime(From_Date, CultureInfo.InvariantCulture), Convert.ToDateTime(To_Date, CultureInfo.InvariantCulture), strSwipeCard, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]));
            iOutput = dtLeaveSanction.Rows.Count;
        }
        return iOutput;
    }

    /// <summary>
    /// The status item indices set here are the same ones Page_Load disables, so reordering the
    /// list items must change both places. cus_ComDate.ErrorMessage is assigned twice, and the
    /// later assignment is the one that stays.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text =       rm.GetString("UserGroups_ManualTimeEntrySanction", ci); 
        lblEmployeeName.Text =  rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text =    rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text =   rm.GetString("Master_Category", ci);
        lblEmpType.Text =       rm.GetString("Master_Type", ci);
        lbl_From.Text =        rm.GetString("email_FromDate", ci);
        lbl_Status.Text =       rm.GetString("email_Status", ci);
        lbl_To.Text =           rm.GetString("email_ToDate", ci);
        cus_ComDate.ErrorMessage = rm.GetString("Msg_GrearterThanFrmDate", ci);
        lbl_IndicatesMandatoryFields.Text =    rm.GetString("IndicatesMandatoryFields", ci);
        btn_View.Text = "&nbsp;" + rm.GetString("btn_View", ci);
       lblEmpSwipe.Text =   rm.GetString("TerminalDataType_Card_No",ci);
        ddlStatus.Items[0].Text = rm.GetString("ExportData_All", ci);
        ddlStatus.Items[1].Text = rm.GetString("btn_Approved", ci);
        ddlStatus.Items[2].Text = rm.GetString("btn_Forwarded", ci);
        ddlStatus.Items[3].Text = rm.GetString("btn_Pending", ci);
        ddlStatus.Items[4].Text = rm.GetString("btn_Reject", ci);
        lblFilter.Text = rm.GetString("lblFilter", ci);        
        cus_ComDate.ErrorMessage = rm.GetString("Custom_TodateShouldbegreaterthanFromdate", ci);
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
    }

    /// <summary>
    /// Fills the category and type lists from the employee data calls and binds only when the first
    /// table has rows. Every item gets a title attribute equal to its text, so the browser shows
    /// the full name as a tooltip.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        // Creating Instance 'ds' for class 'DataSet'.
        DataSet ds = new DataSet();
        try
        {
            ds = objEmployee.SelectCategoryDetailsEmployee("");
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlEmpCatagory.DataSource = ds;
                    ddlEmpCatagory.DataTextField = "CategoryName";
                    ddlEmpCatagory.DataValueField = "CategoryId";
                    ddlEmpCatagory.DataBind();
                }
                ds.Dispose();
                foreach (ListItem li in ddlEmpCatagory.Items)
                {
                    li.Attributes.Add("title", li.Text);
                }
            }
        }
        catch (Exception Ex)
        {
            throw Ex;
        }

        DataSet dsType = new DataSet();
        try
        {
            dsType = objEmployee.SelectTypeDetailsEmployee("");
            if (dsType != null)
            {
                if (dsType.Tables[0].Rows.Count > 0)
                {
                    ddlEmpType.DataSource = dsType;
                    ddlEmpType.DataTextField = "TypeName";
                    ddlEmpType.DataValueField = "TypeId";
                    ddlEmpType.DataBind();
                }
                dsType.Dispose();
                foreach (ListItem li in ddlEmpType.Items)
                {
                    li.Attributes.Add("title", li.Text);
                }
            }
        }
        catch (Exception Ex)
        {
            throw Ex;
        }
    }

    /// <summary>
    /// Checks the view privilege for page 98, the same ID used when loading the menu, against the
    /// session user group. No rows redirects to the transaction landing page, and Response.Redirect
    /// ends the current response.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(98, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }

    /// <summary>
    /// Backslashes are doubled before apostrophes are escaped, so the backslashes added for
    /// apostrophes are not doubled again. Example: it's becomes it\'s and a\b becomes a\\b; null is
    /// returned unchanged.
    /// </summary>
    private static string JsEscape(string s)
    {
        return s == null ? s : s.Replace("\\", "\\\\").Replace("'", "\\'");
    }

    /// <summary>
    /// Returns to the manual time entry list page.
    /// </summary>
    protected void btn_Back_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Transactions/TA_UI_Transactions_ManualTimeEntryList.aspx");
    }
    /// <summary>
    /// Matches exact, case-sensitive English month names and returns 1–12. Any other text, for
    /// example april, returns 0, which btn_View_Click then writes into the date string.
    /// </summary>
    public int MonthValue(string monthName)
    {
        if (monthName == "January")
            return 1;
        else if (monthName == "February")
            return 2;
        else if (monthName == "March")
            return 3;
        else if (monthName == "April")
            return 4;
        else if (monthName == "May")
            return 5;
        else if (monthName == "June")
            return 6;
        else if (monthName == "July")
            return 7;
        else if (monthName == "August")
            return 8;
        else if (monthName == "September")
            return 9;
        else if (monthName == "October")
            return 10;
        else if (monthName == "November")
            return 11;
        else if (monthName == "December")
            return 12;
        else
            return 0;
    }
}
