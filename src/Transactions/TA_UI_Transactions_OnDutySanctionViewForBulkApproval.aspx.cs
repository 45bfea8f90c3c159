/*
 * Lists on-duty entries that wait for a sanction decision and lets the signed-in employee forward
 * or approve several of them at once. Page_Load takes the filters from the query string or,
 * failing that, from the session, turns the status list into a quoted list and binds the grid on
 * every request. Only on the first load does it check the company approval settings and show or
 * hide the remarks box, the buttons and the selection column. The forward and approve handlers
 * work through the ids in hdnSelectRow. For each id they load the entry and confirm the user is
 * its reporting or sanction authority, then call UpdatedManualTimeEntryStatus and then
 * SendMailOnduty, and the forward handler also sends SMS notices. These steps share
 * gintManualTimeEntryId, Session["dtSanctionView"] and InsertCount, so each entry's id and session
 * table must be set before the update and mail calls run.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DevExpress.Web;
using System.IO;

using System.Globalization;
using System.Threading;
using System.Resources;
using System.Text;
using System.Web.Services;
using System.Net.Mail;

using System.Net.Mime;
using System.Web.Mail;
using System.Drawing.Text;


public partial class Transactions_TA_UI_Transactions_OnDutySanctionViewForBulkApproval : Base.BasePage
{
    #region Declaration
    /// <summary>
    /// SMS helper used only by the forward handler to read template status and gateway details and
    /// to send or log notices.
    /// </summary>
    SMSNotification objsms = new SMSNotification();
    /// <summary>
    /// Holds the result of the most recent SendSMSNotifications call; each send overwrites it, so
    /// after a loop it reflects only the last receiver.
    /// </summary>
    Boolean blnCheckSMS = true;

    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    CCGroupEventData_Angler objCCGroup = new CCGroupEventData_Angler();
    DataSet ds_Checkuser = new DataSet();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    YearSettingsEventData objYearSettingsEventData = new YearSettingsEventData();
    ManualEntryEventData objManualEntryEventData = new ManualEntryEventData();
    DataSet dsOnDutyConversation = new DataSet();
    cls_Common objcls_Common = new cls_Common();
    Rpt_Common rptcommon = new Rpt_Common();
    DataTable dtLeaveTransactionView = new DataTable();
    DataSet dsYearSetting = new DataSet();
    string strSwipeCardNo = string.Empty;
    private string strEmployeeName = string.Empty;
    private string strEmployeeCodeId = string.Empty;
    string ScriptType = string.Empty;
    string strSwipeCard = "";
    private PermissionEventData objPermissionEventData = new PermissionEventData();
    DataTable dtSanctionView = new DataTable();
    DataSet ds_EmailIdOfSanctionAuthority = new DataSet();
    DataSet dsEmailIdOfReportingTo = new DataSet();
    DataSet dsRecordsCount = new DataSet();
    /// <summary>
    /// Counts status updates made during this request by UpdatedManualTimeEntryStatus. Both button
    /// handlers test it after their loops to decide whether to show the saved message and return to
    /// the sanction list.
    /// </summary>
    int InsertCount = 0;
    bool checkEmail = true;
    /// <summary>
    /// Set to false by SendMailOnduty whenever building or sending a mail throws; the status update
    /// for that entry has already run by then and is not undone.
    /// </summary>
    Boolean blnCheckEmail = true;
    DataSet ds_ReportingToSanctionAuthorityList = new DataSet();
    string Employee_Code_Id = string.Empty;
    int intApproval = 0;
    int intAuthorityLevel = 0;
    int intFirstLevelAuthorityId = 0;
    int intSecondLevelAuthorityId = 0;

    /// <summary>
    /// Receives the HTML conversation page that ControlCreation builds through buildPage when the
    /// current entry has conversation rows.
    /// </summary>
    string strHtml = string.Empty;

    private string ChkBoxIDs = string.Empty;
    LeaveEventData objLeave = new LeaveEventData();
    DataTable dtLeaveavailedinMonth = new DataTable();

    DataTable dtManualEntrySanctionView = new DataTable();
    int intLoginEmpId = 0;
    string strApprovalCC = string.Empty;

    org_levelsEventData getOrg = new org_levelsEventData();
    DataSet ds_getOrg = new DataSet();
    DataSet ds_LeaveSanctionSettings = new DataSet();
    DataTable dt_LeaveSettings = new DataTable();
    DataTable dt_ApprovalAuthority = new DataTable();
    DataSet dsDepartmentMailIds = new DataSet();
    string levelName = string.Empty;
    int gintCompanyId = 0;

    string strHtmlLeaveDetails = string.Empty;
    bool boolChkLeave = true;
    DataSet dsYear = new DataSet();
    /// <summary>
    /// Time pattern for mail and SMS text, set inside SendMailOnduty; the forward handler's SMS
    /// block reads it afterwards, so it stays empty if the mail code failed before setting it.
    /// </summary>
    string TimeFormatMail = string.Empty;
    int intCommentsBy = 0;
    /// <summary>
    /// Set to true by UpdatedManualTimeEntryStatus once it finds rows to process.
    /// </summary>
    bool CheckGrid = false;
    /// <summary>
    /// Set to true by UpdatedManualTimeEntryStatus in both of its role branches.
    /// </summary>
    bool statusProcess = false;
    #endregion

    /// <summary>
    /// Month number from MonthValue; Page_Load uses it first for the start month and then reuses it
    /// for the end month.
    /// </summary>
    private int vmonthValue;
    /// <summary>
    /// First day of the active year as "month/1/year", for example "4/1/" followed by the year when
    /// StartMonth is "April".
    /// </summary>
    private string startDate;
    private bool checkRecordExists=false;
    private bool Isprocessedrecord = false;
    /// <summary>
    /// Last day of the active year as "month/day/year", built from EndMonth, EndYear and
    /// DateTime.DaysInMonth.
    /// </summary>
    private string endDate;
    string gstrDateFormat;

    #region MemberVariables
    /// <summary>
    /// Level filter from rptcommon.getNodes; Page_Load changes a value of "0" to null on first
    /// load, after the grid has already been bound.
    /// </summary>
    string LevelId = string.Empty;
    /// <summary>
    /// Status filter; after Page_Load it is either "All" or known status names joined with "','",
    /// e.g. "Pending','Forwarded", for the data layer.
    /// </summary>
    string Status = string.Empty;
    string From_Date = string.Empty;
    string To_Date = string.Empty;
    private string StartMonth = "";
    private string EndMonth = "";
    private string StartYear = "";
    private string EndYear = "";
    #endregion

    /// <summary>
    /// Id of the on-duty entry being handled. The button loops set it for each selected id, and
    /// UpdatedManualTimeEntryStatus, SendMailOnduty (for the Approved CC lookup) and
    /// ControlCreation read it instead of taking a parameter.
    /// </summary>
    long gintManualTimeEntryId = 0;
    long gintUserId = 0;

    private string EmployeeID = string.Empty;
    int intCount = 0;
    int EmployeeCategory;
    int EmployeeType;

    private int Employee_Id = 0;
    private string strOnDutyApplicationDate = string.Empty, Fromdatettime = string.Empty;
    private string Todatettime = string.Empty, Remarks = string.Empty;
    /// <summary>
    /// strEmailIdReportingTo is read directly inside SendMailOnduty to choose recipients, so the
    /// handlers must fill it from GetEmployeeDetails before calling that method.
    /// </summary>
    private string strEmailIdSanctionAuthority = string.Empty, strEmailIdReportingTo = string.Empty;
    private string EmployeeName = string.Empty, EmployeeEamilId = string.Empty;
    private string strEmpFirstName = string.Empty;
    private string strEmpLastName = string.Empty;
    private string strlevelName = string.Empty;
    private string strEmployeeEmailId = string.Empty;
    private string strEmailIdSanctioningAuthority = string.Empty;
    /// <summary>
    /// Entry ids taken from the comma-separated hdnSelectRow value by the button handlers.
    /// </summary>
    private string[] chkBoxIDs;

    private string strYearSettingsFromdate, strYearSettingsTodate;

    string source_Language;
    private ResourceManager rm;

    /// <summary>
    /// Result of the license check made in Page_Load; 0 selects rights and menu id 248, any other
    /// value selects 174.
    /// </summary>
    int payrollConfig = 0;
    #region "Culture"
    private CultureInfo ci;
    #endregion

    /// <summary>
    /// Runs on every request. It sets up resources and filters, binds the grid, and only on the
    /// first load decides which actions the user may take.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page load runs first so that whatever it prepares is in place before this page
        // reads session values.
        base.Page_Load(sender, e);

       // The grid stylesheet path comes from the session; a missing value converts to an empty
       // string.
       gdOndutySanctionViewBulk.Styles.CssFilePath = System.Convert.ToString(Session["GridCSS"]);

       source_Language = System.Convert.ToString(Session["Session_ActiveLanguage"]);
       // The resource base name is the active language kept in the session, looked up in the
       // App_GlobalResources assembly; GetString returns null for a key it cannot find.
       rm = new ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
       // The thread culture captured here is the one passed to LoadStrings and to most GetString
       // calls on this page.
       ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        #region SiteMap
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        #endregion
       // Captions are set on every request, before binding, so the grid columns and buttons show
       // localized text on postbacks as well.
       LoadStrings(ci);
        StringBuilder strBDeleteRestoreSetAlertMessages = new StringBuilder();
        strBDeleteRestoreSetAlertMessages.Append("<script language='javascript'>");
        // Registers a startup script that hands localized alert texts to the client functions
        // MaxLengthh and SetAlertMessages_DeleteRestore.
        strBDeleteRestoreSetAlertMessages.Append("MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');");
        // These GetString calls pass no culture, so they resolve with the thread's UI culture
        // rather than ci.
        strBDeleteRestoreSetAlertMessages.Append("SetAlertMessages_DeleteRestore('" + rm.GetString("Alert_ConfirmDelete") + "','" + rm.GetString("Alert_SelectItemsToDelete") + "','" + rm.GetString("Alert_ConfirmDeletePermanent") + "','" + rm.GetString("Alert_Areyousuretorestore") + "','" + rm.GetString("Alert_SelectItemsToRestore") + "','" + rm.GetString("Alert_SelectItemToForwarded") + "','" + rm.GetString("Alert_SelectItemToApproved") + "');");
        strBDeleteRestoreSetAlertMessages.Append("</script>");
        // Registered under a fixed key, so the script is emitted once per response.
        RegisterStartupScript("SetAlertMessages", strBDeleteRestoreSetAlertMessages.ToString());

        // This must run before UserRights, which reads payrollConfig to pick the rights id it
        // checks.
        payrollConfig = objcls_Common.CheckPageExistsInLicense(185);
        // Redirects to the landing page when the user group lacks view rights; Response.Redirect
        // with one argument ends the response, so nothing below runs in that case.
        UserRights();

        // Each filter below follows one pattern: a query string value wins and is saved to the
        // session, otherwise the session value is reused, so filters survive postbacks and visits
        // without a query string.
        if (Request.QueryString["Status"] != null)
        {
            Status = Request.QueryString["Status"].ToString();
            Session["OndutyStatus"] = Status;
        }
        else
        {
            Status = Convert.ToString(Session["OndutyStatus"]);
        }

        // From_Date stays empty when neither source has a value, and the grid is then bound with
        // an empty from date.
        if (Request.QueryString["FromDate"] != null)
        {
            From_Date = Request.QueryString["FromDate"].ToString();
            Session["ODFrmDate"] = Request.QueryString["FromDate"].ToString();
        }
        else
        {
            if (Convert.ToString(Session["ODFrmDate"]) != string.Empty)
            {
                From_Date = Convert.ToString(Session["ODFrmDate"]);
            }
        }

        if (Request.QueryString["ToDate"] != null)
        {
            To_Date = Request.QueryString["ToDate"].ToString();
            Session["ODToDate"] = Request.QueryString["ToDate"].ToString();
        }
        else
        {
            if (Convert.ToString(Session["ODToDate"]) != string.Empty)
            {
                To_Date = Convert.ToString(Session["ODToDate"]);
            }
        }

        // EmployeeID, EmployeeName, EmployeeCategory, EmployeeType and strSwipeCard are all passed
        // unchanged to the grid query in BindManualEntrySanctionDetails.
        if (Request.QueryString["EmpId"] != null)
        {
            EmployeeID = Request.QueryString["EmpId"].ToString();
            Session["ODEmpID"] = Request.QueryString["EmpId"].ToString();
        }
        else
        {
            if (Convert.ToString(Session["ODEmpID"]) != string.Empty)
            {
                EmployeeID = Convert.ToString(Session["ODEmpID"]);
            }
        }

        if (Request.QueryString["EmpName"] != null)
        {
            EmployeeName = Request.QueryString["EmpName"].ToString();
            Session["ODEmpName"] = Request.QueryString["EmpName"].ToString();
        }
        else
        {
            if (Convert.ToString(Session["ODEmpName"]) != string.Empty)
            {
                EmployeeName = Convert.ToString(Session["ODEmpName"]);
            }
        }

        // Convert.ToInt32 throws FormatException on a non-numeric EmpCategory; with no query or
        // session value EmployeeCategory keeps its default of 0.
        if (Request.QueryString["EmpCategory"] != null)
        {
            EmployeeCategory = Convert.ToInt32(Request.QueryString["EmpCategory"].ToString());
            Session["ODEmpCat"] = Convert.ToInt32(Request.QueryString["EmpCategory"].ToString());
        }
        else
        {
            if (Convert.ToString(Session["ODEmpCat"]) != string.Empty)
            {
                EmployeeCategory = Convert.ToInt32(Session["ODEmpCat"]);
            }
        }

        if (Request.QueryString["EmpType"] != null)
        {
            EmployeeType = Convert.ToInt32(Request.QueryString["EmpType"].ToString());
            Session["ODEmpType"] = Convert.ToInt32(Request.QueryString["EmpType"].ToString());
        }
        else
        {
            if (Convert.ToString(Session["ODEmpType"]) != string.Empty)
            {
                EmployeeType = Convert.ToInt32(Session["ODEmpType"]);
            }
        }


        // The swipe card filter is stored and reused as text, unlike category and type, which are
        // kept as integers.
        if (Request.QueryString["SwipeCard"] != null)
        {
            strSwipeCard = Convert.ToString(Request.QueryString["SwipeCard"]);
            Session["ODSwipeCard"] = Convert.ToString(Request.QueryString["SwipeCard"].ToString());
        }
        else
        {
            if (Convert.ToString(Session["ODSwipeCard"]) != string.Empty)
            {
                strSwipeCard = Convert.ToString(Session["ODSwipeCard"]);
            }
        }

        // Convert.ToInt32 of a missing parentLevelId gives 0, and the level rights string converts
        // to empty when absent.
        LevelId = rptcommon.getNodes(Convert.ToInt32(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));

        // MDateFormat must be in the session; ToString on a missing value throws
        // NullReferenceException before any date is converted.
        gstrDateFormat = Session["MDateFormat"].ToString();
        if (From_Date != string.Empty && From_Date != null)
        {
            From_Date = objcls_Common.DateConvertion(gstrDateFormat, From_Date);
        }
        if (To_Date != string.Empty && To_Date != null)
        {
            To_Date = objcls_Common.DateConvertion(gstrDateFormat, To_Date);
        }

        // When no year setting exists, the queued script alerts and sends the browser to the year
        // setting page, but the server still runs the rest of Page_Load.
        dsYear = objcls_Common.GetYearsetting();
        if (dsYear.Tables[0].Rows.Count <= 0)
        {
            StringBuilder strB = new StringBuilder();
            strB.Append("<script language='javascript'>");
            strB.Append("alert('" + rm.GetString("Alert_DefineYearSettinginOrganizationSettings", ci) + "');location.replace('../Organization Settings/Organization_YearSetting.aspx')");
            strB.Append("</script>");
            RegisterStartupScript("AlertLeavePolicyYear", strB.ToString());
        }
        else
        {
            // Only the first year setting row is read.
            strYearSettingsFromdate = dsYear.Tables[0].Rows[0]["FromDate"].ToString();
            strYearSettingsTodate = dsYear.Tables[0].Rows[0]["ToDate"].ToString();
            dsYear.Dispose();
        }
        // The full list of six statuses, in exactly this order and spelling, is treated as the
        // single value "All"; any other order stays a list.
        if (Status == "Approved,Pending,Resend,Forwarded,Rejected,Reply")
        {
            Status = "All";
        }
        // Unknown names are dropped and the rest are joined with "','", e.g.
        // "Pending,Forwarded,Foo" becomes "Pending','Forwarded"; if none are known the result is
        // an empty string.
        if (Status != "" && Status != null)
        {
            Status = string.Join("','", Status.Split(',').Where(IsKnownOnDutyStatus));
        }

        // Binding on every request keeps the grid filled after postbacks; it uses LevelId and the
        // dates as they stand here, before the first-load defaults below.
        BindManualEntrySanctionDetails();
        // The approval-settings check and the choice of visible actions happen only on the first
        // load; on postbacks the controls keep their earlier state.
        if (!Page.IsPostBack)
        {
            // The menu id follows the same license result that UserRights used.
            if (payrollConfig == 0)
            {
                objcls_Common.menu("OnDuty", "248");
            }
            else
            {
                objcls_Common.menu("OnDuty", "174");
            }
            string strApproval = string.Empty;
            string strMessage1 = "";
            strMessage1 = "<script language='javascript'>";
            Boolean flage = true;
            string Module = "Approval";

            // A missing or zero parentLevelId means no company is selected; the queued script
            // alerts and closes the window, and the visibility logic below is skipped.
            if (Session["parentLevelId"] == null)
            {
                flage = false;
            }
            else if (Convert.ToInt32(Session["parentLevelId"]) == 0)
            {
                flage = false;
            }
            if (!flage)
            {
                strMessage1 = strMessage1 + "alert('" + rm.GetString("Alert_SelectCompany", ci) + "');window.close();";
                strMessage1 += "</script>";
                RegisterStartupScript("AlertManualApproval", strMessage1);
            }
            else
            {
                // The company id is the first parent level found for the selected level, or 0 when
                // none is returned.
                int iCompanyId = getParentCompany(Convert.ToInt32(Session["parentLevelId"]));
                // GetApprovalStatus returns ApprovalRequired, ApprovalNotRequired, NotDefined or
                // an empty string; an empty string falls through every branch and processing
                // continues.
                strApproval = GetApprovalStatus(iCompanyId, Module);
                // There is no return here, so the server keeps running the visibility logic while
                // the browser shows the alert and goes back to the sanction list.
                if (strApproval == "ApprovalNotRequired")
                {
                    strApproval = rm.GetString("Alert_ApprovalNotRequiredforthiscompany", ci);
                    strMessage1 = strMessage1 + "alert('" + strApproval + "');location.replace('TA_UI_Transactions_OnDutySanction.aspx');";
                    strMessage1 += "</script>";
                    RegisterStartupScript("AlertManualApproval", strMessage1);
                }
                else if (strApproval == "ApprovalRequired")
                {
                }
                else if (strApproval == "NotDefined")
                {
                    // Missing approval settings send the user to the organization shift setting
                    // page, and the return stops all further first-load work.
                    strApproval = rm.GetString("Alert_ApprovalSettingsnotdefinedforthiscompany", ci);
                    strMessage1 = strMessage1 + "alert('" + strApproval + "');location.replace('../Organization%20Settings/Organization_ShiftSetting.aspx');";
                    strMessage1 += "</script>";
                    RegisterStartupScript("AlertManualApproval", strMessage1);
                    return;
                }

                gstrDateFormat = Session["MDateFormat"].ToString();
                //Get Year Settings
                dsYearSetting = objYearSettingsEventData.GetActiveYearSettings();

                if (dsYearSetting.Tables[0].Rows.Count <= 0)
                {
                    return;
                }

                // MonthValue needs the exact English month name; any other text gives 0, which
                // yields "0/1/" followed by the year.
                StartMonth = dsYearSetting.Tables[0].Rows[0]["StartMonth"].ToString();
                StartYear = dsYearSetting.Tables[0].Rows[0]["StartYear"].ToString();
                vmonthValue = MonthValue(StartMonth);
                startDate = vmonthValue + "/1/" + StartYear;

                EndMonth = dsYearSetting.Tables[0].Rows[0]["EndMonth"].ToString();
                EndYear = dsYearSetting.Tables[0].Rows[0]["EndYear"].ToString();
                vmonthValue = MonthValue(EndMonth);
                // The end day is the last day of the month. For example, "June" gives "6/30/"
                // followed by the year; an unrecognised month or year keeps day 31.
                int endYearValue;
                // The range checks keep DateTime.DaysInMonth from throwing
                // ArgumentOutOfRangeException for month 0 or a year outside 1 to 9999.
                int endDay = (vmonthValue >= 1 && vmonthValue <= 12 && int.TryParse(EndYear, out endYearValue) && endYearValue >= 1 && endYearValue <= 9999) ? DateTime.DaysInMonth(endYearValue, vmonthValue) : 31;
                endDate = vmonthValue + "/" + endDay.ToString() + "/" + EndYear;

                // Only code after this point sees the null LevelId; the grid was bound earlier
                // with "0".
                if (LevelId == "0")
                {
                    LevelId = null;
                }

                // These defaults span the whole active year, for example from "4/1/" to "3/31/" of
                // the end year.
                if (From_Date == string.Empty)
                {
                    From_Date = startDate;
                }
                if (To_Date == string.Empty)
                {
                    To_Date = endDate;
                }
                // Clears a session value so nothing from an earlier page visit is carried in.
                Session["LeaveChecked"] = null;


              
                // Every action control starts hidden, and the rights checks and status rules below
                // switch them on or off in order, so later blocks override earlier ones.
                dvRemarks.Visible = false;
                btnForward.Visible = false;
                btnApprove.Visible = false;
                int intUserEmpid = Convert.ToInt32(Session["EmpAutoID"].ToString());
                DataSet dsCheckRights = new DataSet();
                DataSet dsCheckReportingP = new DataSet();

                // A first cell above zero from CheckSanctioningPerson marks the user as a
                // sanctioning authority, which shows Approve and the remarks box.
                dsCheckRights = objPermissionEventData.CheckSanctioningPerson(intUserEmpid);
                if (dsCheckRights != null && dsCheckRights.Tables.Count > 0 && dsCheckRights.Tables[0].Rows.Count > 0)
                {

                    // DBNull is tested first because Convert.ToInt16 throws on a DBNull value.
                    if (dsCheckRights.Tables[0].Rows[0][0] != DBNull.Value && Convert.ToInt16(dsCheckRights.Tables[0].Rows[0][0]) > 0)
                    {
                        btnApprove.Visible = true;
                        dvRemarks.Visible = true;
                    }
                    else
                    {
                        // Users who are not sanction authorities are checked as reporting persons;
                        // they may forward unless the status filter stored in the session is
                        // "Forwarded".
                        btnApprove.Visible = false;
                        dsCheckReportingP = objPermissionEventData.CheckReportingPerson(intUserEmpid);
                        // Session["OndutyStatus"] holds the raw status from the query string or an
                        // earlier request, not the normalized Status field, so these comparisons
                        // use the text as received.
                        if (dsCheckReportingP.Tables[0].Rows[0][0] != DBNull.Value && Convert.ToInt16(dsCheckReportingP.Tables[0].Rows[0][0]) > 0 && Convert.ToString(Session["OndutyStatus"]) != "Forwarded")
                        {
                            btnForward.Visible = true;
                            dvRemarks.Visible = true;
                        }
                        else
                        {
                            btnForward.Visible = false;
                            gdOndutySanctionViewBulk.Columns[0].Visible = false;
                        }
                    }
                }


                // Lists made of decided or conversation statuses are read only: remarks, both
                // buttons and the selection column at index 0 are hidden.
                if (Convert.ToString(Session["OndutyStatus"]) == "All" || Convert.ToString(Session["OndutyStatus"]) == "Approved" || Convert.ToString(Session["OndutyStatus"]) == "Rejected" || Convert.ToString(Session["OndutyStatus"]) == "Resend" || Convert.ToString(Session["OndutyStatus"]) == "Reply")
                {
                    dvRemarks.Visible = false;
                    btnForward.Visible = false;
                    btnApprove.Visible = false;
                    gdOndutySanctionViewBulk.Columns[0].Visible = false;
                }

                // For Pending, Forward is shown whatever the rights checks above decided;
                // btnForward_Click then checks the reporting authority for each selected entry.
                if (Convert.ToString(Session["OndutyStatus"]) == "Pending")
                {
                    dvRemarks.Visible = true;
                    btnForward.Visible = true;
                    btnApprove.Visible = false;
                }

                // An empty grid leaves nothing to select, so every action is hidden; this relies
                // on the bind at the top of Page_Load.
                if (gdOndutySanctionViewBulk.VisibleRowCount == 0)
                {
                    dvRemarks.Visible = false;
                    btnForward.Visible = false;
                    btnApprove.Visible = false;
                    gdOndutySanctionViewBulk.Columns[0].Visible = false;
                }
                // Runs last, so it overrides everything above: SuperAdmin always gets a read-only
                // view, and users with special rights get one for Pending.
                if ((Convert.ToString(Session["UserGroupName"]) == "SuperAdmin") || (Convert.ToString(Session["OndutyStatus"]) == "Pending" && Convert.ToString(Session["HasSpecialRights"]) == "True"))
                {
                    dvRemarks.Visible = false;
                    btnForward.Visible = false;
                    btnApprove.Visible = false;
                    gdOndutySanctionViewBulk.Columns[0].Visible = false;
                }

            }
        }

    }

    #region Loadstrings
    /// <summary>
    /// Column indexes 1 to 9 must match the grid's column order in the markup; column 0 is the
    /// selection column that Page_Load hides.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        // Button captions get two non-breaking spaces in front, which spaces the text away from
        // the button's left edge.
        lbl_Header.Text = rm.GetString("OnDutyApproval_Header", ci);
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btnForward.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Forwarded", ci);
        btnApprove.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Approved", ci);
        lblLoading.Text = "&nbsp;&nbsp;" + rm.GetString("ProgressBarText", ci);
        // The date and time headers use four separate keys, so in and out dates and times appear
        // as separate columns.
        gdOndutySanctionViewBulk.Columns[1].Caption = rm.GetString("email_EmployeeId", ci);
        gdOndutySanctionViewBulk.Columns[2].Caption = rm.GetString("email_EmployeeName", ci);
        gdOndutySanctionViewBulk.Columns[3].Caption = rm.GetString("ManualTimeEntry_ManualTimeEntryDate", ci);
        gdOndutySanctionViewBulk.Columns[4].Caption = rm.GetString("OnDuty_InDate", ci);
        gdOndutySanctionViewBulk.Columns[5].Caption = rm.GetString("OnDuty_InTime", ci);
        gdOndutySanctionViewBulk.Columns[6].Caption = rm.GetString("OnDuty_OutDate", ci);
        gdOndutySanctionViewBulk.Columns[7].Caption = rm.GetString("OnDuty_OutTime", ci);
        gdOndutySanctionViewBulk.Columns[8].Caption = rm.GetString("email_Reason", ci);
        gdOndutySanctionViewBulk.Columns[9].Caption = rm.GetString("email_Status", ci);
    }
    #endregion

    #region UserRights
    /// <summary>
    /// Checks the view privilege for the rights id chosen by payrollConfig and the user group in
    /// the session.
    /// </summary>
    private void UserRights()
    {
        int intUserRights = 0;
        // payrollConfig must already be set by Page_Load; while it is still 0, id 248 is used.
        if (payrollConfig == 0)
        {
            intUserRights = 248;
        }
        else
        {
            intUserRights = 174;
        }
        // Convert.ToInt32 of a missing userGroup_Id gives 0, which is checked like any other
        // group.
        ds_Checkuser = objCheckUser.checkRights(intUserRights, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        // Having no rows for the group means it has no view privilege.
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }
    #endregion

    #region BindManualEntrySanctionDetails
    /// <summary>
    /// Loads the entries matching the current filters and binds them to the grid, storing the row
    /// count and the table in the session for other code.
    /// </summary>
    public void BindManualEntrySanctionDetails()
    {
         // SuperAdmin and users with special rights get the wider query, and the action controls
         // are hidden for them at once.
         if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            // parentLevelId passes through Convert.ToInt16, so a value above 32767 throws
            // OverflowException; both queries take the same argument list.
            dtManualEntrySanctionView = objManualEntryEventData.GetOnDutyEntrySanctionForSuperAdmin(Convert.ToInt32(Session["EmpAutoId"]), LevelId, Status, EmployeeID, EmployeeName, EmployeeCategory, EmployeeType,From_Date, To_Date, strSwipeCard, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]));
            // TotalEmployees holds the row count and DataManualEntrySanction the whole table after
            // each bind.
            Session["TotalEmployees"] = dtManualEntrySanctionView.Rows.Count;
            Session["DataManualEntrySanction"] = dtManualEntrySanctionView;
            dvRemarks.Visible = false;
            btnApprove.Visible = false;
            btnForward.Visible = false;
        }
        else
        {
            dtManualEntrySanctionView = objManualEntryEventData.GetOnDutySanctionForUser(Convert.ToInt32(Session["EmpAutoId"]), LevelId, Status, EmployeeID, EmployeeName, EmployeeCategory, EmployeeType, From_Date, To_Date, strSwipeCard, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]));
            Session["TotalEmployees"] = dtManualEntrySanctionView.Rows.Count;
            Session["DataManualEntrySanction"] = dtManualEntrySanctionView;
        }

        // Both branches bind, so an empty result clears the grid and leaves VisibleRowCount at 0
        // for Page_Load to test.
        if (dtManualEntrySanctionView.Rows.Count > 0)
        {
            gdOndutySanctionViewBulk.DataSource = dtManualEntrySanctionView;
            gdOndutySanctionViewBulk.DataBind();
        }
        else
        {
            gdOndutySanctionViewBulk.DataSource = dtManualEntrySanctionView;
            gdOndutySanctionViewBulk.DataBind();
            
        }

    }
    #endregion

    #region getParentCompany
    /// <summary>
    /// Finds the company above a level: it calls GetOrgParentLevels_FromID and then
    /// GetOrgParentLevels on the same instance and takes the first row's LevelID.
    /// </summary>
    public int getParentCompany(int iEmployeeLevelID)
    {
        // These locals hide the fields of the same names, so the fields are not changed.
        org_levelsEventData getOrg = new org_levelsEventData();
        getOrg.GetOrgParentLevels_FromID(iEmployeeLevelID);
        DataSet ds_getOrg = new DataSet();
        ds_getOrg = getOrg.GetOrgParentLevels();
        int iCompanyId = 0;
        // A null dataset or no rows gives 0.
        if (ds_getOrg != null)
        {
            if (ds_getOrg.Tables[0].Rows.Count > 0)
            {
                iCompanyId = Convert.ToInt32(ds_getOrg.Tables[0].Rows[0]["LevelID"].ToString());
            }
        }
        // Page_Load passes this value straight to GetApprovalStatus as the company id.
        return iCompanyId;
    }
    #endregion

    #region GetApprovalStatus
    /// <summary>
    /// Chooses one of ApprovalRequired, ApprovalNotRequired and NotDefined for a company and module
    /// from the license check and the stored approval settings.
    /// </summary>
    public string GetApprovalStatus(int intCompanyId, string strModule)
    {
        int OwnLicenseModuleCode = 0;
        // Only a license result of exactly 1 leads to the settings lookup; any other value means
        // approval is required.
        OwnLicenseModuleCode = objcls_Common.CheckPageExistsInLicense(228);
        string strApproval = string.Empty;
        // With the license present, the answer depends on the company's row in the approval
        // settings.
        if ((OwnLicenseModuleCode == 1))
        {
            DataSet dsApprovalSettings;
            ShiftEvenData shiftEvenData = new ShiftEvenData();
            dsApprovalSettings = new DataSet();
            // The settings row must hold a column named by strModule; Page_Load passes "Approval".
            dsApprovalSettings = shiftEvenData.SelectApprovalSettings(intCompanyId);



            if (dsApprovalSettings != null)
            {
                if (dsApprovalSettings.Tables.Count > 0)
                {
                    if (dsApprovalSettings.Tables[0].Rows.Count > 0)
                    {
                        // The column must convert to bool; a DBNull value makes Convert.ToBoolean
                        // throw InvalidCastException.
                        if (!Convert.ToBoolean(dsApprovalSettings.Tables[0].Rows[0][strModule]))
                        {
                            strApproval = "ApprovalNotRequired";
                        }
                        else
                        {
                            strApproval = "ApprovalRequired";
                        }
                    }
                    else
                    {
                        // A settings table with no rows means the company has no approval
                        // settings; a null dataset or one with no tables leaves the result empty.
                        strApproval = "NotDefined";
                    }
                }
            }
        }
        else
        {
            // Without that license every company is treated as needing approval.
            strApproval = "ApprovalRequired";
        }

        return strApproval;
    }
    #endregion

    /// <summary>
    /// Filter for the status list in Page_Load: matching is exact and case-sensitive, so "pending"
    /// or " Pending" with a space is dropped, as is an empty segment from a trailing comma.
    /// </summary>
    private static bool IsKnownOnDutyStatus(string value)
    {
        // "All" counts as a known status, so it survives the filter on its own.
        return "Approved,Pending,Resend,Forwarded,Rejected,Reply,All".Split(',').Contains(value);
    }

    /// <summary>
    /// Turns an English month name into its number by exact, case-sensitive comparison, e.g.
    /// "March" gives 3.
    /// </summary>
    public int MonthValue(string monthName)
    {

        if (monthName == "January")
            return 1;
        if (monthName == "February")
            return 2;
        if (monthName == "March")
            return 3;
        if (monthName == "April")
            return 4;
        if (monthName == "May")
            return 5;
        if (monthName == "June")
            return 6;
        if (monthName == "July")
            return 7;
        if (monthName == "August")
            return 8;
        if (monthName == "September")
            return 9;
        if (monthName == "October")
            return 10;
        if (monthName == "November")
            return 11;
        if (monthName == "December")
            return 12;
        // Any other text, including null or "march", gives 0; Page_Load then builds month 0 into
        // the dates and keeps day 31 for the end date.
        return 0;


    }

    #region UpdatedManualTimeEntryStatus
    /// <summary>
    /// Writes the new status and remarks for the entry in gintManualTimeEntryId and records the
    /// change in the conversation history.
    /// </summary>
    protected void UpdatedManualTimeEntryStatus(string Status)
    {
         string OndutyID = string.Empty;
        string ApprovalRemarks = string.Empty;
        DataTable dt = new DataTable();
        // The caller must have put the entry's table into Session["dtSanctionView"]; if it is
        // missing, the cast gives null and dt.Rows throws NullReferenceException.
        dt = (DataTable)Session["dtSanctionView"];

        ApprovalRemarks = txtRemarks.Text.Trim();
        intCount = dt.Rows.Count;
        // Cleared at the start of each call.
        Isprocessedrecord = false;

        if (dt.Rows.Count > 0)
        {
            DataTable dtdup = new DataTable();
            // DefaultView.ToTable copies the rows the default view shows, which is every row
            // unless a filter was set on the view.
            dtdup = dt.DefaultView.ToTable();

            if (dtdup.Rows.Count > 0)
            {
                    CheckGrid = true;
                    StringWriter sw = new StringWriter();
                    dtdup.WriteXml(sw);
                    // Both role branches make the same calls with the same arguments.
                    if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")
                    {
                        statusProcess = true;
                        Session["dtSanctionView"] = null;
                        InsertCount++;
                        // The session table is cleared before the update, so a second call needs
                        // it set again; the button loops reset it for every entry, and InsertCount
                        // goes up once per call.
                        objManualEntryEventData.UpdateOndutyEntrySanction_Approvel(Convert.ToInt32(gintManualTimeEntryId), Status, ApprovalRemarks, Convert.ToInt32(Session["EmpAutoId"]));
                        // The conversation update receives the id as long while the sanction
                        // update gets it through Convert.ToInt32, which throws OverflowException
                        // for ids above Int32.MaxValue.
                        objManualEntryEventData.UpdateOnDutyApplicationConversation(gintManualTimeEntryId, Status, ApprovalRemarks, Convert.ToInt32(Session["EmpAutoId"]));
                    }
                    else
                    {
                        statusProcess = true;
                        Session["dtSanctionView"] = null;
                        InsertCount++;
                        objManualEntryEventData.UpdateOndutyEntrySanction_Approvel(Convert.ToInt32(gintManualTimeEntryId), Status, ApprovalRemarks, Convert.ToInt32(Session["EmpAutoId"]));
                        objManualEntryEventData.UpdateOnDutyApplicationConversation(gintManualTimeEntryId, Status, ApprovalRemarks, Convert.ToInt32(Session["EmpAutoId"]));
                    }
              }
        }
    }
    #endregion

    #region SplitCCTo

    /// <summary>
    /// Splits a semicolon-separated address list and keeps empty parts, e.g. "a@x;b@y;" gives three
    /// items, the last empty; a null argument throws NullReferenceException.
    /// </summary>
    private string[] SplitCCTo(string CCTo)
    {
        string toSplit = CCTo;
        string[] token;
        char[] splitter = { ';' };

        // Only ';' is a separator, so addresses separated by commas stay together in one item.
        token = toSplit.Split(splitter);

        return token;
    }
    #endregion
    

    /// <summary>
    /// Builds the conversation history of the entry in gintManualTimeEntryId as a table with Date,
    /// Comments By and Comments columns, and renders it to strHtml through buildPage.
    /// </summary>
    private void ControlCreation()
    {
        DataTable dt = new DataTable();

        dt.TableName = "dtReplyResend";

        DataColumn dcDate = new DataColumn("Date");
        DataColumn dcCommentsBy = new DataColumn("Comments By");
        DataColumn dcComments = new DataColumn("Comments");
        
        dt.Columns.Add(dcDate);
        dt.Columns.Add(dcCommentsBy);
        dt.Columns.Add(dcComments);
        
        // gintManualTimeEntryId must be set before this call.
        dsOnDutyConversation = objManualEntryEventData.GetOndutyConversation(gintManualTimeEntryId);

        DataRow drDetails;
        // A web Table with a header row is also built here; only the DataTable dt is passed on to
        // buildPage.
        if (dsOnDutyConversation != null)
        {
            if (dsOnDutyConversation.Tables[0].Rows.Count > 0)
            {
                Table objTable = new Table();
                objTable.BorderWidth = 1;
                objTable.CellPadding = 5;
                objTable.CellSpacing = 0;
                objTable.Width = Unit.Pixel(600);
                objTable.CssClass = "td";
                objTable.Attributes.Add("border", "1");
                TableHeaderRow objTableHeaderRow = new TableHeaderRow();

                TableHeaderCell objTableHeaderCell1 = new TableHeaderCell();
                objTableHeaderCell1.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
                objTableHeaderCell1.HorizontalAlign = HorizontalAlign.Left;
                objTableHeaderRow.Cells.Add(objTableHeaderCell1);

                TableHeaderCell objTableHeaderCell2 = new TableHeaderCell();

                objTableHeaderCell2.Text = rm.GetString("leaveConversationHeading1", ci);
                objTableHeaderCell2.HorizontalAlign = HorizontalAlign.Left;
                objTableHeaderRow.Cells.Add(objTableHeaderCell2);

                TableHeaderCell objTableHeaderCell3 = new TableHeaderCell();
                objTableHeaderCell3.Text = rm.GetString("leaveConversationHeading2", ci);
                objTableHeaderCell3.HorizontalAlign = HorizontalAlign.Left;
                objTableHeaderRow.Cells.Add(objTableHeaderCell3);

                objTable.Rows.Add(objTableHeaderRow);

                if (dsOnDutyConversation.Tables[0].Rows.Count > 0)
                {
                    int k = 0;
                    foreach (DataRow drLeaveCoversation in dsOnDutyConversation.Tables[0].Rows)
                    {
                        // One dt row and one table row are made for each conversation row, in the
                        // order the data layer returns them.
                        drDetails = dt.NewRow();

                        TableRow objTableRow = new TableRow();

                        TableCell objTableCell = new TableCell();
                        Label objLabel = new Label();
                        objTableCell.BorderWidth = 1;
                        objTableCell.Width = 120;
                        objLabel.ID = "lblLeaveConversationRepliedOn" + k;
                        // The date and the time are formatted separately with the session date and
                        // time patterns and joined with a space; both session values must exist or
                        // ToString throws.
                        objLabel.Text = Convert.ToDateTime(drLeaveCoversation["TimeStamp"]).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(drLeaveCoversation["TimeStamp"]).ToString(Session["MTimeFormat"].ToString());
                        drDetails["Date"] = Convert.ToDateTime(drLeaveCoversation["TimeStamp"]).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(drLeaveCoversation["TimeStamp"]).ToString(Session["MTimeFormat"].ToString());
                        objTableCell.Controls.Add(objLabel);
                        objTableRow.Cells.Add(objTableCell);

                        TableCell objTableCell1 = new TableCell();
                        Label objLabel1 = new Label();
                        objTableCell1.Width = 120;
                        
                        // The commenter's name comes from looking up Emp_Id, which must hold an
                        // integer.
                        objLabel1.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(drLeaveCoversation["Emp_Id"].ToString()));
                        drDetails["Comments By"] = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(drLeaveCoversation["Emp_Id"].ToString()));
                        objTableCell1.Controls.Add(objLabel1);
                        objTableRow.Cells.Add(objTableCell1);

                        TableCell objTableCell2 = new TableCell();
                        Label objLabel2 = new Label();
                        objLabel2.ID = "lblLeaveConversationComments" + k;
                        objLabel2.Text = drLeaveCoversation["Comments"].ToString();
                        drDetails["Comments"] = drLeaveCoversation["Comments"].ToString();
                        objTableCell2.Controls.Add(objLabel2);
                        objTableRow.Cells.Add(objTableCell2);

                        objTable.Rows.Add(objTableRow);
                        k = k + 1;

                        dt.Rows.Add(drDetails);
                    }
                }
            }
        }

        // strHtml stays as it was when there are no conversation rows.
        if (dsOnDutyConversation.Tables[0].Rows.Count > 0)
        {
            // The page title passed in is "ReplyResend".
            strHtml = buildPage("ReplyResend", dt);
        }
    }

    #region buildPage
    /// <summary>
    /// Renders a DataTable as a complete HTML page: a title, a fixed stylesheet, then a 700-pixel
    /// table whose first row holds the column names and one row for each data row.
    /// </summary>
    public string buildPage(string strPageTitle, DataTable myDT)
    {
        StringBuilder strBPageBuilder = new StringBuilder();
        strBPageBuilder.Append("<html>");
        strBPageBuilder.Append("<head>");
        strBPageBuilder.Append("<title>");
        strBPageBuilder.Append(strPageTitle);
        strBPageBuilder.Append("</title>");
        strBPageBuilder.Append("<style type='text/css'>");
        strBPageBuilder.Append(".Header {color: #FFFFFF; font-family: Arial;font-size: x-small;font-weight: bold;}");
        strBPageBuilder.Append(".rows {font-family: Arial; font-size: x-small;background-color:#FFE3B9}");
        strBPageBuilder.Append(".rowsNew {font-family: Arial; font-size: x-small;background-color:#FFEED5}");
        strBPageBuilder.Append("</style>");
        strBPageBuilder.Append("</head>");
        strBPageBuilder.Append("<body>");
        // Borders are collapsed and given a grey colour, so cells share single lines.
        strBPageBuilder.Append("<table border='1' cellpadding='2' style='border-collapse: collapse' bordercolor='#666666' width='700'>");
        strBPageBuilder.Append("  <tr bgcolor='#003466'>");

        // Column names are used as they are, so a name like "Comments By" appears with its space
        // as the header text.
        foreach (DataColumn myDC in myDT.Columns)
        {
            strBPageBuilder.Append("<td><span class='Header'>" + myDC.ColumnName.ToString() + "</span></td>");
        }

        strBPageBuilder.Append("  </tr>");
        int Counter = 0;
        int Counter1 = 0;
        // Each row writes one cell for each column in column order; Counter tracks the column
        // index within the row and Counter1 the row index.
        foreach (DataRow myDR in myDT.Rows)
        {
            Counter = 0;
            if (Counter1 % 2 == 0)
            {
                strBPageBuilder.Append("  <tr>");
            }
            else
            {
                strBPageBuilder.Append("  <tr>");
            }
            foreach (DataColumn myDC in myDT.Columns)
            {
                if (Counter == 2)
                {
                    strBPageBuilder.Append("<td><font face='Arial' size='2'>" + myDR[myDC.ColumnName].ToString() + "</font></td>");
                }
                else
                {
                    if (Counter != 2)
                    {
                        strBPageBuilder.Append("<td><font face='Arial' size='2'>" + myDR[myDC.ColumnName].ToString() + "</font></td>");
                    }
                }

                Counter = Counter + 1;
            }
            strBPageBuilder.Append("  </tr>");
            Counter1 = Counter1 + 1;
        }

        strBPageBuilder.Append("</table>");
        strBPageBuilder.Append("</body>");
        strBPageBuilder.Append("</html>");

        return strBPageBuilder.ToString();
    }
    #endregion

    #region Function for Send Mail

    /// <summary>
    /// Builds and sends the status mail for one entry from the "Onduty Application Modify"
    /// template. Recipients depend on OndutyStatus and on how the login, sanction and reporting-to
    /// addresses compare, and every failure is caught and recorded in blnCheckEmail.
    /// </summary>
    private void SendMailOnduty(int OnDutyID, int LevelID, string strEmployeeEmailId, string ToMailId, string SanctionMailId, string FromDate, string FromTime, string ToDate, string ToTime, string ApplicationDate, string EmployeeName, string Employee_Code_Id, string strReason, string strRemarks, string strlevelName, string OndutyStatus)
    {
        string strEmailId = string.Empty;
        System.Net.Mail.MailMessage mailMessage = new System.Net.Mail.MailMessage();
        System.Net.Mime.ContentType mimeType = new System.Net.Mime.ContentType("text/plain");
        System.Net.Mime.ContentType mimeType_Html = new System.Net.Mime.ContentType("text/html");
        string subjectname = string.Empty;
        AlternateView AV = null;
        try
        {
            
            string Script;
            DataTable dtList = new DataTable();
            string EmailKeyword = "Onduty Application Modify";
            // Only the first template row is used; with no rows, Rows[0] throws and the catch
            // marks the mail as failed.
            dtList = objLeaveApplicationEventData.GetEmailScripts(EmailKeyword);
            Script = Convert.ToString(dtList.Rows[0]["ScriptText"]);

            // The sender is the logged-in user's address when there is one, otherwise the FromId
            // application setting; an empty or malformed address makes MailAddress throw.
            if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
            {
                mailMessage.From = new System.Net.Mail.MailAddress(Convert.ToString(Session["loginEmailId"]));
                strEmailId = Convert.ToString(Session["loginEmailId"]);
            }
            else
            {
                mailMessage.From = new System.Net.Mail.MailAddress(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
                strEmailId = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
            }

             // ToMailId is the reporting-to address in both callers; the subject chosen here
             // depends on whether it differs from the sanction address.
             if (ToMailId != SanctionMailId)
            {
                subjectname = rm.GetString("btn_Pending", ci);
            }
            else
            {
                subjectname = rm.GetString("btn_Forwarded", ci);
            }

            // A forwarded entry goes To the sanction authority with the employee in CC; blank
            // addresses are left out.
            if (OndutyStatus == "Forwarded")
            {
                if (SanctionMailId != string.Empty)
                {
                    mailMessage.To.Add(new System.Net.Mail.MailAddress(SanctionMailId));
                }

                if (strEmployeeEmailId != string.Empty)
                {
                    mailMessage.CC.Add(new System.Net.Mail.MailAddress(strEmployeeEmailId));
                }
            }

            // For any status other than Forwarded the employee is the main recipient; which branch
            // adds them depends on whether a login address exists.
            if (Session["loginEmailId"] != null && Session["loginEmailId"].ToString() != string.Empty)
            {
                // strEmailIdReportingTo is the field filled by the caller, not the ToMailId
                // parameter. When the sanction and reporting-to addresses match, the employee is
                // added To without regard to who is logged in.
                if (SanctionMailId != strEmailIdReportingTo)
                {
                    if (OndutyStatus != "Forwarded")
                    {
                        if (Session["loginEmailId"].ToString() == SanctionMailId)
                        {
                            if (strEmployeeEmailId != string.Empty)
                            {
                                mailMessage.To.Add(new System.Net.Mail.MailAddress(strEmployeeEmailId));
                            }

                            if (strEmailIdReportingTo != string.Empty)
                            {
                                mailMessage.CC.Add(new System.Net.Mail.MailAddress(strEmailIdReportingTo));

                            }
                          
                        }

                        if (Session["loginEmailId"].ToString() == strEmailIdReportingTo)
                        {
                            if (strEmployeeEmailId != string.Empty)
                            {
                                mailMessage.To.Add(new System.Net.Mail.MailAddress(strEmployeeEmailId));
                            }
                        }
                    }

                }
                else
                {
                    if (OndutyStatus != "Forwarded")
                    {
                        if (strEmployeeEmailId != string.Empty)
                        {
                            mailMessage.To.Add(new System.Net.Mail.MailAddress(strEmployeeEmailId));
                        }
                    }
                }
               
            }
            else
            {
                // With no login address in the session, the employee is still mailed for every
                // status except Forwarded.
                if (OndutyStatus != "Forwarded")
                {
                    if (strEmployeeEmailId != string.Empty)
                    {
                        mailMessage.To.Add(new System.Net.Mail.MailAddress(strEmployeeEmailId));
                    }
                }
            }

            // The CC list keys on the OndutyStatus argument, and
            // it is evaluated after the To/CC logic above. CC groups are looked up by the record's
            // level and designation under the "OD" category; blank addresses are skipped.
            if (OndutyStatus == "Approved")
            {
                DataSet dsCCList = new DataSet();
                DataSet dsRecords = new DataSet();
                // Reloads the entry by gintManualTimeEntryId and overwrites the dtSanctionView
                // field; levelid and DesignationID must fit Int16 or Convert.ToInt16 throws, which
                // the catch turns into a failed mail.
                dsRecords = objManualEntryEventData.SelectODEntryById(Convert.ToInt64(gintManualTimeEntryId));
                dtSanctionView = dsRecords.Tables[0];
                dsCCList = objCCGroup.GetCCEmailIds(Convert.ToInt16(dtSanctionView.Rows[0]["levelid"].ToString()), Convert.ToInt16(dtSanctionView.Rows[0]["DesignationID"].ToString()), "OD");
                if (dsCCList != null)
                {
                    if (dsCCList.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drCCList in dsCCList.Tables[0].Rows)
                        {
                            MailAddressCollection addressCollection = mailMessage.CC;

                            if (drCCList["EmailId"].ToString() != string.Empty)
                            {
                                MailAddress address = new MailAddress(drCCList["EmailId"].ToString());
                                addressCollection.Add(address);
                            }
                        }
                    }
                }

            }

            // Any ITimeFormat value other than exactly "HH:mm" selects the 12-hour pattern, e.g.
            // "H:mm" gives "hh:mm tt".
            TimeFormatMail = Session["ITimeFormat"].ToString();
            if (TimeFormatMail == "HH:mm")
            {
                TimeFormatMail = "HH:mm";
            }
            else
            {
                TimeFormatMail = "hh:mm tt";
            }
            // The subject is a localized prefix, then "date | code - name | level - status", with
            // " - " and " | " as separators.
            mailMessage.Subject = rm.GetString("email_YourOndutyApplicationFor", ci) + " - " + ApplicationDate + " | " + Employee_Code_Id + " - " + EmployeeName + " | " + strlevelName + " - " + OndutyStatus;
            // Each <<...>> placeholder is replaced in turn, either with localized label text or
            // with a value; placeholders missing from the template are simply not found.
            mailMessage.Body = Script.Replace("<<lblOndutyForm>>", rm.GetString("email_OndutyApplicationForm", ci));
            mailMessage.Body = mailMessage.Body.Replace("<<ltr_rtl>>", rm.GetString("Direction", ci));
            mailMessage.Body = mailMessage.Body.Replace("<<lblEmployeeID>>", rm.GetString("email_EmployeeId", ci));
            mailMessage.Body = mailMessage.Body.Replace("<<EmployeeID>>", Employee_Code_Id);
            mailMessage.Body = mailMessage.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            mailMessage.Body = mailMessage.Body.Replace("<<EmployeeName>>", EmployeeName);
            mailMessage.Body = mailMessage.Body.Replace("<<lblApplicationDate>>", rm.GetString("ODEntry_ODEntryDate", ci));
            mailMessage.Body = mailMessage.Body.Replace("<<ApplicationDate>>", ApplicationDate);
            mailMessage.Body = mailMessage.Body.Replace("<<lblODDate>>", rm.GetString("OnDutyDate", ci));
            mailMessage.Body = mailMessage.Body.Replace("<<lblFromDate>>", rm.GetString("email_FromDate", ci));
             mailMessage.Body = mailMessage.Body.Replace("<<FromDate>>", FromDate + " " + Convert.ToDateTime(FromTime).ToString(TimeFormatMail));
            mailMessage.Body = mailMessage.Body.Replace("<<lblToDate>>", rm.GetString("email_ToDate", ci));
            mailMessage.Body = mailMessage.Body.Replace("<<ToDate>>", ToDate + " " + Convert.ToDateTime(ToTime).ToString(TimeFormatMail));
            mailMessage.Body = mailMessage.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
             mailMessage.Body = mailMessage.Body.Replace("<<Status>>", OndutyStatus);
            mailMessage.Body = mailMessage.Body.Replace("<<lblReason>>", rm.GetString("email_Reason", ci));
            mailMessage.Body = mailMessage.Body.Replace("<<Reason>>", strReason);
            mailMessage.Body = mailMessage.Body.Replace("<<lblRemarks>>", rm.GetString("email_Remarks", ci));

            mailMessage.Body = mailMessage.Body.Replace("<<Remarks>>", strRemarks);

            // Only forwarded or pending mails carry an approval link with the entry id, level,
            // status and parent level in its query string.
            if (OndutyStatus == "Forwarded" || OndutyStatus == "Pending")
            {
                // HostServerURL from the session is the link base; if it is missing, the link
                // starts directly with "?ODID=".
                mailMessage.Body = mailMessage.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?ODID=" + Convert.ToString(OnDutyID) + "&LevelId=" + LevelID + "&Status=" + OndutyStatus + "&ApprovalType=Onduty&ParentID=" + Convert.ToString(Session["parentLevelId"]));
            }
            else
            {
                // For other statuses the whole anchor is removed, but only when the template holds
                // this exact text; otherwise <<LinkData>> stays in the body.
                string Replacevalue = "<font face=\"Arial\" size=\"2\">" +
                     "<a href=\"<<LinkData>>\">Click here for approval " +
                     "</a></font>";

                mailMessage.Body = mailMessage.Body.Replace(Replacevalue, string.Empty);

            }
            // The sending is done by cls_Common.SendMail; an exception from it is caught below
            // like any other.
            objcls_Common.SendMail(mailMessage);
            

        }
        catch
        {
            // Exceptions are swallowed here, so the calling loop goes on to the next entry; only
            // blnCheckEmail records the failure.
            blnCheckEmail = false;
        }
    }
    #endregion

    #region Buttons
    /// <summary>
    /// Returns to the on-duty sanction list without saving anything.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Transactions/TA_UI_Transactions_OnDutySanction.aspx");
    }

    #region " btnForward_Click "

    /// <summary>
    /// Forwards each selected entry for which the user is the reporting authority: it updates the
    /// status, mails the people involved and sends SMS notices, then shows the saved message if at
    /// least one entry was updated.
    /// </summary>
    protected void btnForward_Click(object sender, EventArgs e)
    {
        string strEncrytedpassword = "";
        cls_Common objcls_Common = new cls_Common();
        DataTable dtLeaveStatus = new DataTable();
        DataSet dsRecordsCount = new DataSet();
        string Reason;

        // Remarks are required; text made only of spaces passes this check, because the trim
        // happens afterwards.
        if (txtRemarks.Text == string.Empty)
        {
            base.Message("Remarks is required");
        }
        else
        {
            // The length limit is checked after each apostrophe is doubled, e.g. 995 characters
            // with 10 apostrophes become 1005 and are rejected.
            Reason = txtRemarks.Text.Trim().Replace("'", "''");
            // The remarks saved and mailed are read again from txtRemarks, not from Reason.
            if (Reason.Length > 1000)
            {
                base.Message("Maximum character for Reason is 1000");
            }
            else
            {
                // hdnSelectRow holds the ids of the rows ticked in the grid, separated by commas.
                if (hdnSelectRow.Value != "")
                {
                    // Each item must be an integer, because Convert.ToInt32 on a non-numeric item
                    // throws.
                    chkBoxIDs = objLeave.commaStringToArray(hdnSelectRow.Value);

                    for (int i = 0; i < chkBoxIDs.Length; i++)
                    {

                        // Setting this field is what tells UpdatedManualTimeEntryStatus and
                        // SendMailOnduty which entry to work on.
                        gintManualTimeEntryId = Convert.ToInt32(chkBoxIDs[i]);
                        // Only the last id processed remains in ViewState.
                        ViewState["Permission_Id"] = gintManualTimeEntryId;


                        // The entry must exist, since Rows[0] is read without a count check.
                        dsRecordsCount = objManualEntryEventData.SelectODEntryById(Convert.ToInt64(gintManualTimeEntryId));
                        dtSanctionView = dsRecordsCount.Tables[0];
                        // The employee id is read at full Int32 range.
                        int Employee_Id = Convert.ToInt32(dsRecordsCount.Tables[0].Rows[0]["Employee_Id"]);
                        // These locals hide the page fields named Employee_Id and
                        // Employee_Code_Id.
                        int levelID = 0;
                        string Employee_Code_Id = string.Empty;
                        // UpdatedManualTimeEntryStatus reads and then clears this session table,
                        // so it is set again for every entry.
                        Session["dtSanctionView"] = dtSanctionView;
                        int intUserEmpid = Convert.ToInt32(Session["EmpAutoID"].ToString());
                        DataSet dsCheckReportingP = new DataSet();
                        // Forwarding rights are checked for the employee who owns the entry; a
                        // first cell that is null or not above zero skips the entry without any
                        // message.
                        dsCheckReportingP = objPermissionEventData.CheckODForwardingPerson(Employee_Id);
                        // DBNull is tested before Convert.ToInt32, which would throw on it.
                        if (dsCheckReportingP.Tables[0].Rows[0][0] != DBNull.Value && Convert.ToInt32(dsCheckReportingP.Tables[0].Rows[0][0]) > 0)
                        {
                            int Reporting_to = Convert.ToInt32(dsCheckReportingP.Tables[0].Rows[0]["Reporting_to"]);
                            // A mismatch stops the whole loop with an alert; entries already
                            // forwarded keep their new status, but the saved message below is not
                            // shown.
                            if (Reporting_to == intUserEmpid)
                            {
                                Employee_Code_Id = dtSanctionView.Rows[0]["Employee_Code_Id"].ToString();
                                DataSet objDs = new DataSet();
                                // Get The user Email id,Reporting to and Sanctioning Authority 
                                objDs = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(Employee_Id));
                                // These are page fields, so when no detail row is returned they
                                // keep the previous entry's values; levelID then stays 0.
                                if (objDs.Tables[0].Rows.Count > 0)
                                {

                                    strEmpFirstName = Convert.ToString(objDs.Tables[0].Rows[0]["Employee_FirstName"]);
                                    strEmpLastName = Convert.ToString(objDs.Tables[0].Rows[0]["Employee_LastName"]);
                                    strEmployeeCodeId = Convert.ToString(objDs.Tables[0].Rows[0]["Employee_Code_Id"]);
                                    strEmployeeName = strEmpFirstName + " " + strEmpLastName;
                                    strlevelName = Convert.ToString(objDs.Tables[0].Rows[0]["levelName"]);
                                    strEmployeeEmailId = Convert.ToString(objDs.Tables[0].Rows[0]["EmailID"]);
                                    strEmailIdSanctioningAuthority = Convert.ToString(objDs.Tables[0].Rows[0]["ApprovalAuthorityEmailID"]);
                                    strEmailIdReportingTo = Convert.ToString(objDs.Tables[0].Rows[0]["ReportingToEmailID"]);
                                    levelID = Convert.ToInt32(objDs.Tables[0].Rows[0]["LevelID"]);
                                }
                                //update OnDuty status
                                UpdatedManualTimeEntryStatus("Forwarded");
                                //Send Mail 
                                SendMailOnduty(Convert.ToInt32(gintManualTimeEntryId), levelID, strEmployeeEmailId, strEmailIdReportingTo, strEmailIdSanctioningAuthority, dtSanctionView.Rows[0]["Onduty_FromDate"].ToString(), dtSanctionView.Rows[0]["Onduty_FromTime"].ToString(), dtSanctionView.Rows[0]["Onduty_ToDate"].ToString(), dtSanctionView.Rows[0]["Onduty_ToTime"].ToString(), dtSanctionView.Rows[0]["Onduty_EntryDate"].ToString(), strEmployeeName, strEmployeeCodeId, dtSanctionView.Rows[0]["Onduty_Reason"].ToString(), txtRemarks.Text, strlevelName, "Forwarded");


                                //start ............For sending message to the receivers
                                try
                                {
                                    // SMS notices are sent after the mail because SendMailOnduty
                                    // sets TimeFormatMail, which is used to format the period text
                                    // below.
                                    DataSet DsGatewayDetails = new DataSet();
                                    DataSet DsTemplateStatus = new DataSet();
                                    bool employeeReceiver = false;
                                    string DestinationKey = string.Empty;
                                    string MessageKey = string.Empty;
                                    string ServiceUrl = string.Empty;
                                    string MobileNumber = string.Empty;
                                    string strTemplateName = string.Empty;
                                    bool checkEmployeeReceiver = false;
                                    // The template is picked from the page's status filter, not
                                    // from the forward action, e.g. a Pending list uses "OnDuty -
                                    // Apply". For "All" or a joined list no name matches and the
                                    // name stays empty.
                                    if (Status == "Pending")
                                        strTemplateName = "OnDuty - Apply";
                                    else if (Status == "Forwarded")
                                        strTemplateName = "OnDuty - Forward";
                                    else if (Status == "Approved")
                                        strTemplateName = "OnDuty - Approved";
                                    else if (Status == "Rejected")
                                        strTemplateName = "OnDuty - Rejected";
                                    // Nothing is sent unless the template has a first row whose
                                    // Status column is true.
                                    DsTemplateStatus = objsms.GetTemplateStauts(strTemplateName);
                                    if (DsTemplateStatus.Tables.Count > 0)
                                    {
                                        // Only the first row is read, both for Status and for
                                        // ToEmployee.
                                        if (DsTemplateStatus.Tables[0].Rows.Count > 0 && Convert.ToBoolean(DsTemplateStatus.Tables[0].Rows[0]["Status"]))
                                        {
                                            DsGatewayDetails = objsms.SelectGatewayDetails();
                                            if (DsGatewayDetails.Tables.Count > 0)
                                            {
                                                if (DsGatewayDetails.Tables[0].Rows.Count > 0)
                                                {
                                                    // The gateway URL and its key names come from the
                                                    // first gateway row.
                                                    ServiceUrl = Convert.ToString(DsGatewayDetails.Tables[0].Rows[0]["ServiceUrl"]);
                                                    DestinationKey = Convert.ToString(DsGatewayDetails.Tables[0].Rows[0]["DestinationKey"]);
                                                    MessageKey = Convert.ToString(DsGatewayDetails.Tables[0].Rows[0]["MessageKey"]);
                                                    // ToEmployee decides whether the employee also gets
                                                    // the message, besides the configured receivers.
                                                    employeeReceiver = Convert.ToBoolean(DsTemplateStatus.Tables[0].Rows[0]["ToEmployee"]);
                                                    if (objDs.Tables.Count > 0)
                                                    {
                                                        if (objDs.Tables[0].Rows.Count > 0)
                                                        {
                                                            MobileNumber = Convert.ToString(objDs.Tables[0].Rows[0]["Mobile_Number"]);
                                                        }
                                                    }
                                                    DataSet DsReceiversDetails = new DataSet();
                                                    // The period text is "from date time To to date
                                                    // time"; both time values must parse as DateTime or
                                                    // the conversion throws and the catch below
                                                    // rethrows.
                                                    DsReceiversDetails = objsms.GetReceiversDetails(strTemplateName, strEmployeeCodeId, strEmpFirstName, Convert.ToString(dtSanctionView.Rows[0]["Onduty_FromDate"]) + " " + Convert.ToDateTime(dtSanctionView.Rows[0]["Onduty_FromTime"]).ToString(TimeFormatMail) + " To " + Convert.ToString(dtSanctionView.Rows[0]["Onduty_ToDate"]) + " " + Convert.ToDateTime(dtSanctionView.Rows[0]["Onduty_ToTime"].ToString()).ToString(TimeFormatMail), "", Convert.ToString(""));
                                                    if (DsReceiversDetails.Tables.Count > 0)
                                                    {
                                                        // Table 0 holds the message text and table 1 the
                                                        // receivers; with no receivers, a log entry is
                                                        // written instead.
                                                        if (DsReceiversDetails.Tables[1].Rows.Count > 0)
                                                        {
                                                            foreach (DataRow dr in DsReceiversDetails.Tables[1].Rows)
                                                            {
                                                                // Receivers without a mobile number are logged as
                                                                // not sent rather than skipped without trace.
                                                                if (Convert.ToString(dr["Mobile_Number"]) != "")
                                                                {
                                                                    blnCheckSMS = objsms.SendSMSNotifications(ServiceUrl, DestinationKey, MessageKey, Convert.ToString(dr["Receivers"]), Convert.ToString(DsReceiversDetails.Tables[0].Rows[0]["Message"]), Convert.ToString(dr["Mobile_Number"]), strEmployeeCodeId, strTemplateName, Convert.ToString(dr["SwipeCardNo"]));
                                                                    if (employeeReceiver)
                                                                    {
                                                                        // When the employee is among the receivers,
                                                                        // checkEmployeeReceiver is set so the direct send
                                                                        // below does not reach them twice.
                                                                        if (Convert.ToString(dr["SwipeCardNo"]) == Employee_Code_Id)
                                                                        {
                                                                            checkEmployeeReceiver = true;
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // The log records the template, the receiver's swipe
                                                                    // card, the employee code, a failed flag, the
                                                                    // message and the reason.
                                                                    objsms.InsertLogDetails(strTemplateName, Convert.ToString(dr["SwipeCardNo"]), Employee_Code_Id, false, Convert.ToString(DsReceiversDetails.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // No receivers means no user group was configured
                                                            // for this template, and one log entry is written
                                                            // for the whole notice.
                                                            objsms.InsertLogDetails(strTemplateName, "", Employee_Code_Id, false, Convert.ToString(DsReceiversDetails.Tables[0].Rows[0]["Message"]), "Receivers are not having the configured usergroup");
                                                        }
                                                    }
                                                    // The employee gets a direct message only when
                                                    // ToEmployee is true, a mobile number exists and
                                                    // they were not among the receivers; with no number,
                                                    // a log entry is written.
                                                    if (employeeReceiver)
                                                    {
                                                        // The direct send passes an empty receiver name and
                                                        // uses the employee code as the swipe card value.
                                                        if (MobileNumber != string.Empty && checkEmployeeReceiver == false)
                                                        {
                                                            blnCheckSMS = objsms.SendSMSNotifications(ServiceUrl, DestinationKey, MessageKey, "",  Convert.ToString(DsReceiversDetails.Tables[0].Rows[0]["Message"]), Convert.ToString(MobileNumber), strEmployeeCodeId, strTemplateName, Convert.ToString(strEmployeeCodeId));
                                                        }
                                                        else
                                                        {
                                                            if (MobileNumber == string.Empty && checkEmployeeReceiver == false)
                                                            {
                                                                objsms.InsertLogDetails(strTemplateName, Convert.ToString(Employee_Code_Id), Employee_Code_Id, false, Convert.ToString(DsReceiversDetails.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                            }
                                                        }

                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any SMS error is thrown again, which ends the loop and the
                                    // request; the status update and mail for this entry are
                                    // already done.
                                    throw ex;
                                }
                                //end
                            }
                            else
                            {
                                // The alert is queued through ScriptManager and the return skips
                                // the remaining ids.
                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_SorryyouarenotForwardingauthorityfortheselectedUser", ci) + "');", true);
                                return;
                            }
                        }

                    }

                    // The saved message and return to the list appear only if at least one entry
                    // was updated in this request.
                    if (InsertCount > 0)
                    {
                        Session["dtSanctionView"] = null;
                        string Message = "<script language=\"javascript\">";
                        Message = Message + "alert('" + rm.GetString("Alert_SavedSuccessfully", ci) + "');location.replace('TA_UI_Transactions_OnDutySanction.aspx');";
                        Message += "</script>";
                        this.Page.RegisterStartupScript("alert", Message);
                    }

                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_Selectanyentrytochangestatus", ci) + "');", true);
                }
            }

        }
    }
    #endregion

    /// <summary>
    /// Approves each selected entry for which the user is the sanction authority, updating its
    /// status and sending the Approved mail, which also copies the OD CC group; no SMS is sent
    /// here.
    /// </summary>
    protected void btnApprove_Click(object sender, EventArgs e)
    {
        string strEncrytedpassword = "";
        cls_Common objcls_Common = new cls_Common();
        DataTable dtLeaveStatus = new DataTable();
        DataSet dsRecordsCount = new DataSet();
        string Reason;

        if (txtRemarks.Text == string.Empty)
        {
            base.Message("Remarks is required");
        }
        else
        {
            // As in the forward handler, the limit applies to the text with doubled apostrophes.
            Reason = txtRemarks.Text.Trim().Replace("'", "''");
            if (Reason.Length > 1000)
            {
                base.Message("Maximum character for Reason is 1000");
            }
            else
            {
                // An empty selection is answered with the select-an-entry alert below.
                if (hdnSelectRow.Value != "")
                {
                    chkBoxIDs = objLeave.commaStringToArray(hdnSelectRow.Value);
                    for (int i = 0; i < chkBoxIDs.Length; i++)
                    {                       

                        // The field set here is read by UpdatedManualTimeEntryStatus and by
                        // SendMailOnduty's CC lookup.
                        gintManualTimeEntryId = Convert.ToInt32(chkBoxIDs[i]);
                        ViewState["Permission_Id"] = gintManualTimeEntryId;

                        dsRecordsCount = objManualEntryEventData.SelectODEntryById(Convert.ToInt64(gintManualTimeEntryId));
                        dtSanctionView = dsRecordsCount.Tables[0];
                        // The employee id is read at full Int32 range, as in the forward handler.
                        int Employee_Id = Convert.ToInt32(dsRecordsCount.Tables[0].Rows[0]["Employee_Id"]);
                        int levelID = 0;
                        // The session table must be set before UpdatedManualTimeEntryStatus, which
                        // clears it.
                        Session["dtSanctionView"] = dtSanctionView;
                        int intUserEmpid = Convert.ToInt32(Session["EmpAutoID"].ToString());
                        ViewState["vwReason"] = dtSanctionView.Rows[0]["Onduty_Reason"].ToString();
                        // EmployeeName is the page's name filter field as well; it is overwritten
                        // here after the grid has already been bound with the filter value.
                        EmployeeName = dtSanctionView.Rows[0]["Employee_Name"].ToString();
                        Employee_Id = Convert.ToInt32(dtSanctionView.Rows[0]["Employee_Id"]);
                        EmployeeEamilId = dtSanctionView.Rows[0]["Emailid"].ToString();
                        Fromdatettime = dtSanctionView.Rows[0]["Onduty_FromDate"].ToString() + " " + dtSanctionView.Rows[0]["Onduty_FromTime"].ToString();
                        Todatettime = dtSanctionView.Rows[0]["Onduty_ToDate"].ToString() + " " + dtSanctionView.Rows[0]["Onduty_ToTime"].ToString();
                        levelName = dtSanctionView.Rows[0]["LevelName"].ToString();
                        string Employee_Code_Id = dtSanctionView.Rows[0]["Employee_Code_Id"].ToString();

                        DataSet dsCheckReportingP = new DataSet();
                        // Sanction rights are checked for the entry's employee; a first cell that
                        // is null or not above zero skips the entry without any message.
                        dsCheckReportingP = objPermissionEventData.CheckODApprovalPerson(Employee_Id);
                        // DBNull is tested before Convert.ToInt32, which would throw on it.
                        if (dsCheckReportingP.Tables[0].Rows[0][0] != DBNull.Value && Convert.ToInt32(dsCheckReportingP.Tables[0].Rows[0][0]) > 0)
                        {
                            int Leave_Sanc_Authority = Convert.ToInt32(dsCheckReportingP.Tables[0].Rows[0]["Leave_Sanc_Authority"]);
                            // Only the employee's sanction authority may approve; the ids of the
                            // user and of the authority must match exactly.
                            if (Leave_Sanc_Authority == intUserEmpid)
                            {
                                Employee_Code_Id = dtSanctionView.Rows[0]["Employee_Code_Id"].ToString();
                                // Detail fields are page fields, so they keep the last values when
                                // no detail row is found.
                                DataSet objDs = new DataSet();
                                // Get The user Email id,Reporting to and Sanctioning Authority 
                                objDs = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(Employee_Id));
                                if (objDs.Tables[0].Rows.Count > 0)
                                {

                                    strEmpFirstName = Convert.ToString(objDs.Tables[0].Rows[0]["Employee_FirstName"]);
                                    strEmpLastName = Convert.ToString(objDs.Tables[0].Rows[0]["Employee_LastName"]);
                                    strEmployeeCodeId = Convert.ToString(objDs.Tables[0].Rows[0]["Employee_Code_Id"]);
                                    strEmployeeName = strEmpFirstName + " " + strEmpLastName;
                                    strlevelName = Convert.ToString(objDs.Tables[0].Rows[0]["levelName"]);
                                    strEmployeeEmailId = Convert.ToString(objDs.Tables[0].Rows[0]["EmailID"]);
                                    strEmailIdSanctioningAuthority = Convert.ToString(objDs.Tables[0].Rows[0]["ApprovalAuthorityEmailID"]);
                                    strEmailIdReportingTo = Convert.ToString(objDs.Tables[0].Rows[0]["ReportingToEmailID"]);
                                    levelID = Convert.ToInt32(objDs.Tables[0].Rows[0]["LevelID"]);
                                }
                                // The status is written before the mail is sent, so a mail failure
                                // leaves the entry approved.
                                UpdatedManualTimeEntryStatus("Approved");

                                // The "Approved" status makes SendMailOnduty add the CC group
                                // addresses for the entry's level and designation.
                                SendMailOnduty(Convert.ToInt32(gintManualTimeEntryId), levelID, strEmployeeEmailId, strEmailIdReportingTo, strEmailIdSanctioningAuthority, dtSanctionView.Rows[0]["Onduty_FromDate"].ToString(), dtSanctionView.Rows[0]["Onduty_FromTime"].ToString(), dtSanctionView.Rows[0]["Onduty_ToDate"].ToString(), dtSanctionView.Rows[0]["Onduty_ToTime"].ToString(), dtSanctionView.Rows[0]["Onduty_EntryDate"].ToString(), strEmployeeName, strEmployeeCodeId, dtSanctionView.Rows[0]["Onduty_Reason"].ToString(), txtRemarks.Text, strlevelName, "Approved");
                            }
                            else
                            {
                                // The message shown depends on whether earlier entries were
                                // already approved; either way the loop stops and later ids are
                                // not processed.
                                if (InsertCount <= 0)
                                {
                                    ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_SorryyouarenotApprovalauthority", ci) + "');", true);
                                    return;
                                }
                                else
                                {
                                    // The entries approved before this point keep their status,
                                    // but the saved message is not shown.
                                    ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_NotSavedSucessfullySorry", ci) + "');", true);
                                    return;
                                }
                               
                            }
                        }
                    }
                    // Shown only when at least one entry was approved and no authority mismatch
                    // ended the loop.
                    if (InsertCount > 0)
                    {
                        Session["dtSanctionView"] = null;
                        string Message = "<script language=\"javascript\">";
                        Message = Message + "alert('" + rm.GetString("Alert_SavedSuccessfully", ci) + "');location.replace('TA_UI_Transactions_OnDutySanction.aspx');";
                        Message += "</script>";
                        this.Page.RegisterStartupScript("alert", Message);
                    }

                }
                else
                {
                    // Queued through ScriptManager when hdnSelectRow is empty.
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_Selectanyentrytochangestatus", ci) + "');", true);
                }
            }

        }
    }
    #endregion
}
