/*
 * Answers a background request with a bare text fragment instead of a rendered page. Page_Load
 * reads the query string, and IsFrom picks one of three builders, or Close, which only updates the
 * session. Each builder resets and fills the shared strNotification field, and Page_Load then
 * writes that field and ends the response. loadNotification turns the first row of the
 * notification data set into an HTML list of pending and forwarded leave, permission and on-duty
 * counts, and LoadNews and LoadNewsContent build news titles or news text from the news data sets.
 * The text "*No" means there is nothing to show, and a "~" suffix carries a count.
 */
using System;
using System.Linq.Expressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using CrystalDecisions.CrystalReports.Engine;
using System.Resources;
using System.Globalization;
using System.Reflection;

public partial class MasterFile_GetNotification : Base.BasePage
{
    #region " Custom_Properties_Page_ProfileObject_and_ApplicationInstance "

    /// <summary>
    /// Casts the context profile to the default profile type; a profile of any other type makes the
    /// cast throw.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    /// <summary>
    /// Casts the running application object to the site's global application class; the cast throws
    /// if the type differs.
    /// </summary>
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    #endregion

    protected   global::System.Web.UI.HtmlControls.HtmlForm form1;

    #region " Variables "

    /// <summary>
    /// Supplies the license checks and the notification and news data sets that every builder
    /// reads.
    /// </summary>
    cls_Common objCommon = new cls_Common();
    CrystalDecisions.CrystalReports.Engine.ReportDocument rptDoc = new ReportDocument();
    GetReports rptEmp = new GetReports();
    HeaderInformation hdrTable = new HeaderInformation();
    Rpt_Common rptcommon = new Rpt_Common();
    EmailConfiguration objEmailConfiguration = new EmailConfiguration();
    
    /// <summary>
    /// Response body shared by all builders; each builder resets it before filling it, and
    /// Page_Load writes whatever it holds at the end.
    /// </summary>
    private string strNotification = "";
    /// <summary>
    /// Name of the calling page, taken from the query string; MyCalendar.aspx or DashBoard.aspx
    /// makes the leave, permission and on-duty links drop their "../" prefix.
    /// </summary>
    private string pathname = "";
    /// <summary>
    /// Selects the builder in Page_Load by exact, case-sensitive match; an absent or unknown value
    /// leaves the body empty.
    /// </summary>
    private string strIsFrom = "";
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Header flags: each stays 0 until its section header is written, so the header appears once
    /// even when both the pending and forwarded counts of that section are shown.
    /// </summary>
    private int intLeave = 0;
    private int intOnduty = 0;
    private int intpermission = 0;
    /// <summary>
    /// Number of news rows written by LoadNews, sent after the "~".
    /// </summary>
    private int intCountValue = 0;
    private int otApprovalExists = 0;
    private int manualEntryExists = 0;
    private int leaveSanctionExists = 0;
    /// <summary>
    /// Result of the license check for page 185; 0 selects the plain sanction views, and any other
    /// value selects the _Angler views.
    /// </summary>
    private int payrollConfig = 0;
    /// <summary>
    /// Id of one news item; 0 means none was given, and LoadNewsContent then lists all items
    /// instead.
    /// </summary>
    private int intNewsID = 0;
    #endregion

    /// <summary>
    /// Runs the whole request: it loads resources and culture, reads query values, dispatches to
    /// one builder, then writes strNotification and ends the response, so no page markup is
    /// rendered.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        GC.Collect();
        base.Page_Load(sender, e);
        string strActLang = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session's active language string is the resource base name; every label in the
        // fragments comes from rm with culture ci.
        rm = new ResourceManager(strActLang, Assembly.Load("App_GlobalResources"));
        // The thread's current culture is used for all resource lookups below.
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
       
        if (Request.QueryString["pathname"] != null)
            pathname = Convert.ToString(Request.QueryString["pathname"]);
        if (Request.QueryString["IsFrom"] != null)
            strIsFrom = Convert.ToString( Request.QueryString["IsFrom"]);

        // A NewsID that is not a whole number makes Convert.ToInt32 throw, and the page never
        // reaches its response.
        if (Request.QueryString["NewsID"] != null)
            intNewsID=Convert.ToInt32(Request.QueryString["NewsID"]);

        // Computed before dispatch, but only loadNotification uses it, and it recomputes the value
        // itself.
        payrollConfig = objCommon.CheckPageExistsInLicense(185);
        if (strIsFrom == "Notification")
        {
            loadNotification();
        }
        else if (strIsFrom == "News")
        {
            LoadNews();
        }
        else if (strIsFrom == "NewsContent")
        {
            LoadNewsContent();
        }
        else if (strIsFrom == "Close")
        {
            // Close records the closed state in session and returns an empty body.
            Session["NewsAndEventStatus"] = "Close";
            strNotification = "";
        }
        // Response.End stops the page lifecycle right after the write, so the client receives only
        // this fragment.
        Response.Write(strNotification);
        Response.End();
    }

    /// <summary>
    /// Builds the approval notification list from the first row of GetNotification, or returns
    /// "*No" when the user has no relevant licensed pages or is an individual user. A result with
    /// no rows leaves the body empty rather than "*No".
    /// </summary>
    private void loadNotification()
    {
        // Three license checks; only when all three return 0 does the method return "*No" without
        // querying.
        otApprovalExists = objCommon.CheckPageExistsInLicense(97);
        leaveSanctionExists = objCommon.CheckPageExistsInLicense(248);
        manualEntryExists = objCommon.CheckPageExistsInLicense(98);
        payrollConfig = objCommon.CheckPageExistsInLicense(185);

        DataSet ds = new DataSet();
        strNotification = "";
       
        if (otApprovalExists == 0 && leaveSanctionExists == 0 && manualEntryExists == 0)
        {
            strNotification = "*No";
            return;
        }

        // The session flag is compared with the exact text True; any other value, including a
        // missing one, continues.
        if (Convert.ToString(Session["IndividualUsers"]) == "True")
        {
            strNotification = "*No";
            return;
        }
      
        // A missing EmpAutoId in session converts to 0. The call must return at least one table,
        // because Tables[0] is read with no count check.
        ds = objCommon.GetNotification(Convert.ToInt32(Session["EmpAutoId"]), Convert.ToString(Session["UserGroupName"]));
        strNotification = "";
        if (ds.Tables[0].Rows.Count > 0)
        {
            // Counts are compared as text, so only the exact string 0 hides an entry; any other
            // text, including an empty string, shows it.
            if (Convert.ToString(ds.Tables[0].Rows[0]["PendingLeave"]) != "0")
            {
                if (intLeave == 0)
                {
                    strNotification = strNotification + "<li class=\"footer\"><a><i class='fa fa-check-square-o faa-vertical animated-hover' style=\"font-size:16px;color:green;\"></i> " + rm.GetString("Transactions_LeaveApplication", ci) + " </a></li>";
                    intLeave = 1;
                }
                // Takes the file name from the request's own path. The link prefix depends on this
                // name and on pathname: for example, pathname=DashBoard.aspx gives
                // 'Transactions/...', and pathname=Other.aspx from this page gives
                // '../Transactions/...'.
                string file = new System.IO.FileInfo(Request.Url.LocalPath).Name;
                if (file != "GetNotification.aspx" || pathname == "MyCalendar.aspx" || pathname == "DashBoard.aspx")
                {
                    // payrollConfig chooses the plain or _Angler leave sanction view; both receive
                    // the row's LevelID and Status=Pending.
                    if (payrollConfig == 0)
                        strNotification = strNotification + "<li> <a href='Transactions/TA_UI_Transactions_LeaveSanctionView.aspx?LevelId=" + Convert.ToString(ds.Tables[0].Rows[0]["LevelID"]) + "&Status=Pending&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Shift=&isNotification=yes'> <i class='fa fa-exclamation-triangle faa-vertical animated-hover' style='color:#DD4B39'></i> " + rm.GetString("btn_Pending", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["PendingLeave"]) + "</a></li>";
                    else
                        strNotification = strNotification + "<li> <a href='Transactions/TA_UI_Transactions_LeaveSanctionView_Angler.aspx?LevelId=" + Convert.ToString(ds.Tables[0].Rows[0]["LevelID"]) + "&Status=Pending&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Shift=&isNotification=yes'> <i class='fa fa-exclamation-triangle faa-vertical animated-hover' style='color:#DD4B39'></i> " + rm.GetString("btn_Pending", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["PendingLeave"]) + "</a></li>";
                }
                else
                {
                    if (payrollConfig == 0)
                        strNotification = strNotification + "<li> <a href='../Transactions/TA_UI_Transactions_LeaveSanctionView.aspx?LevelId=" + Convert.ToString(ds.Tables[0].Rows[0]["LevelID"]) + "&Status=Pending&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Shift=&isNotification=yes'> <i class='fa fa-exclamation-triangle faa-vertical animated-hover' style='color:#DD4B39'></i> " + rm.GetString("btn_Pending", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["PendingLeave"]) + "</a></li>";
                    else
                        strNotification = strNotification + "<li> <a href='../Transactions/TA_UI_Transactions_LeaveSanctionView_Angler.aspx?LevelId=" + Convert.ToString(ds.Tables[0].Rows[0]["LevelID"]) + "&Status=Pending&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Shift=&isNotification=yes'> <i class='fa fa-exclamation-triangle faa-vertical animated-hover' style='color:#DD4B39'></i> " + rm.GetString("btn_Pending", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["PendingLeave"]) + "</a></li>";
                }
            }
            // Forwarded leave shares intLeave with pending leave. For example, PendingLeave=3 and
            // ForwardLeave=2 yield one leave header, then "Pending : 3", then "Forwarded : 2".
            if (Convert.ToString(ds.Tables[0].Rows[0]["ForwardLeave"]) != "0")
            {
                if (intLeave == 0)
                {
                    strNotification = strNotification + "<li class=\"footer\"><a><i class='fa fa-check-square-o faa-vertical animated-hover' style=\"font-size:16px;color:green;\"></i> " + rm.GetString("Transactions_LeaveApplication", ci) + " </a></li>";
                    intLeave = 1;
                }
                string file = new System.IO.FileInfo(Request.Url.LocalPath).Name;
                if (file != "GetNotification.aspx" || pathname == "MyCalendar.aspx" || pathname == "DashBoard.aspx")
                {
                    if (payrollConfig == 0)
                        strNotification = strNotification + "<li> <a href='Transactions/TA_UI_Transactions_LeaveSanctionView.aspx?LevelId=" + Convert.ToString(ds.Tables[0].Rows[0]["LevelID"]) + "&Status=Forwarded&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Shift=&isNotification=yes'> <i class='fa fa-share faa-vertical animated-hover' style='color:#FF7F00'></i> " + rm.GetString("btn_Forwarded", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["ForwardLeave"]) + "</a></li>";
                    else
                        strNotification = strNotification + "<li> <a href='Transactions/TA_UI_Transactions_LeaveSanctionView_Angler.aspx?LevelId=" + Convert.ToString(ds.Tables[0].Rows[0]["LevelID"]) + "&Status=Forwarded&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Shift=&isNotification=yes'> <i class='fa fa-share faa-vertical animated-hover' style='color:#FF7F00'></i> " + rm.GetString("btn_Forwarded", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["ForwardLeave"]) + "</a></li>";
                }
                else
                {
                    if (payrollConfig == 0)
                        strNotification = strNotification + "<li> <a href='../Transactions/TA_UI_Transactions_LeaveSanctionView.aspx?LevelId=" + Convert.ToString(ds.Tables[0].Rows[0]["LevelID"]) + "&Status=Forwarded&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Shift=&isNotification=yes'> <i class='fa fa-share faa-vertical animated-hover' style='color:#FF7F00'></i>"+ rm.GetString("btn_Forwarded", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["ForwardLeave"]) + "</a></li>";
                    else
                        strNotification = strNotification + "<li> <a href='../Transactions/TA_UI_Transactions_LeaveSanctionView_Angler.aspx?LevelId=" + Convert.ToString(ds.Tables[0].Rows[0]["LevelID"]) + "&Status=Forwarded&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Shift=&isNotification=yes'> <i class='fa fa-share faa-vertical animated-hover' style='color:#FF7F00'></i>" + rm.GetString("btn_Forwarded", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["ForwardLeave"]) + "</a></li>";
                }
            }
            // Permission section, built the same way as leave but with intpermission and the
            // permission sanction views.
            if (Convert.ToString(ds.Tables[0].Rows[0]["PendingPermission"]) != "0")
            {
                if (intpermission == 0)
                {
                    strNotification = strNotification + "<li class=\"footer\"><a><i class='fa fa-calendar faa-vertical animated-hover' style=\"font-size:16px;color:#579AD0;\"></i> " + rm.GetString("Menu_Transactions_Permission", ci) + "</a></li>";
                    intpermission = 1;
                }
                string file = new System.IO.FileInfo(Request.Url.LocalPath).Name;
                if (file != "GetNotification.aspx" || pathname == "MyCalendar.aspx" || pathname == "DashBoard.aspx")
                {
                    if(payrollConfig == 0)
                    strNotification = strNotification + "<li> <a href='Transactions/TA_UI_Transactions_PermissionSanctionView.aspx?LevelId=" + Convert.ToString(ds.Tables[0].Rows[0]["LevelID"]) + "&Status=Pending&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Shift=&isNotification=yes'> <i class='fa fa-exclamation-triangle faa-vertical animated-hover' style='color:#DD4B39'></i> " + rm.GetString("btn_Pending", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["PendingPermission"]) + "</a></li>";
                    else
                        strNotification = strNotification + "<li> <a href='Transactions/TA_UI_Transactions_PermissionSanctionView_Angler.aspx?LevelId=" + Convert.ToString(ds.Tables[0].Rows[0]["LevelID"]) + "&Status=Pending&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Shift=&isNotification=yes'> <i class='fa fa-exclamation-triangle faa-vertical animated-hover' style='color:#DD4B39'></i> " + rm.GetString("btn_Pending", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["PendingPermission"]) + "</a></li>";
                }
                else
                {
                    if (payrollConfig == 0)
                        strNotification = strNotification + "<li> <a href='../Transactions/TA_UI_Transactions_PermissionSanctionView.aspx?LevelId=" + Convert.ToString(ds.Tables[0].Rows[0]["LevelID"]) + "&Status=Pending&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Shift=&isNotification=yes'> <i class='fa fa-exclamation-triangle faa-vertical animated-hover' style='color:#DD4B39'></i> " + rm.GetString("btn_Pending", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["PendingPermission"]) + "</a></li>";
                    else
                        strNotification = strNotification + "<li> <a href='../Transactions/TA_UI_Transactions_PermissionSanctionView_Angler.aspx?LevelId=" + Convert.ToString(ds.Tables[0].Rows[0]["LevelID"]) + "&Status=Pending&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Shift=&isNotification=yes'> <i class='fa fa-exclamation-triangle faa-vertical animated-hover' style='color:#DD4B39'></i> " + rm.GetString("btn_Pending", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["PendingPermission"]) + "</a></li>";
                }
            }
            // Forwarded permissions reuse intpermission, so the permission header is written only
            // if the pending block did not already write it.
            if (Convert.ToString(ds.Tables[0].Rows[0]["ForwardPermission"]) != "0")
            {
                if (intpermission == 0)
                {
                    strNotification = strNotification + "<li class=\"footer\"><a><i class='fa fa-calendar faa-vertical animated-hover' style=\"font-size:16px;color:#579AD0;\"></i> " + rm.GetString("Menu_Transactions_Permission", ci) + "</a></li>";
                    intpermission = 1;
                }
                string file = new System.IO.FileInfo(Request.Url.LocalPath).Name;
                if (file != "GetNotification.aspx" || pathname == "MyCalendar.aspx" || pathname == "DashBoard.aspx")
                {
                    if (payrollConfig == 0)
                        strNotification = strNotification + "<li> <a href='Transactions/TA_UI_Transactions_PermissionSanctionView.aspx?LevelId=" + Convert.ToString(ds.Tables[0].Rows[0]["LevelID"]) + "&Status=Forwarded&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Shift=&isNotification=yes'> <i class='fa fa-share faa-vertical animated-hover' style='color:#FF7F00'></i> " + rm.GetString("btn_Forwarded", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["ForwardPermission"]) + "</a></li>";
                    else
                         strNotification = strNotification + "<li> <a href='Transactions/TA_UI_Transactions_PermissionSanctionView_Angler.aspx?LevelId=" + Convert.ToString(ds.Tables[0].Rows[0]["LevelID"]) + "&Status=Forwarded&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Shift=&isNotification=yes'> <i class='fa fa-share faa-vertical animated-hover' style='color:#FF7F00'></i> " + rm.GetString("btn_Forwarded", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["ForwardPermission"]) + "</a></li>";
                }
                else
                {
                    if (payrollConfig == 0)
                        strNotification = strNotification + "<li> <a href='../Transactions/TA_UI_Transactions_PermissionSanctionView.aspx?LevelId=" + Convert.ToString(ds.Tables[0].Rows[0]["LevelID"]) + "&Status=Forwarded&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Shift=&isNotification=yes'> <i class='fa fa-share faa-vertical animated-hover' style='color:#FF7F00'></i> " + rm.GetString("btn_Forwarded", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["ForwardPermission"]) + "</a></li>";
                    else
                        strNotification = strNotification + "<li> <a href='../Transactions/TA_UI_Transactions_PermissionSanctionView_Angler.aspx?LevelId=" + Convert.ToString(ds.Tables[0].Rows[0]["LevelID"]) + "&Status=Forwarded&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Shift=&isNotification=yes'> <i class='fa fa-share faa-vertical animated-hover' style='color:#FF7F00'></i> " + rm.GetString("btn_Forwarded", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["ForwardPermission"]) + "</a></li>";     
                }
            }
            // The on-duty links have no payrollConfig switch and no LevelId; they always go to the
            // same sanction view with empty filters.
            if (Convert.ToString(ds.Tables[0].Rows[0]["PendingOnduty"]) != "0")
            {
                if (intOnduty == 0)
                {
                    strNotification = strNotification + "<li class=\"footer\"><a><i class='fa fa-briefcase faa-vertical animated-hover' style=\"font-size:16px;color:#0088cc;\"></i> " + rm.GetString("Notification_OndutyApplication", ci) + "</a></li>";
                    intOnduty = 1;
                }
                string file = new System.IO.FileInfo(Request.Url.LocalPath).Name;
                if (file != "GetNotification.aspx" || pathname == "MyCalendar.aspx" || pathname == "DashBoard.aspx")
                    strNotification = strNotification + "<li> <a href='Transactions/TA_UI_Transactions_OnDutySanctionView.aspx?EmpId=&EmpName=&EmpCategory=0&EmpType=0&FromDate=&ToDate=&Status=Pending&SwipeCard=&Shift=&isNotification=yes'> <i class='fa fa-exclamation-triangle faa-vertical animated-hover' style='color:#DD4B39'></i> " + rm.GetString("btn_Pending", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["PendingOnduty"]) + "</a></li>";
                else
                    strNotification = strNotification + "<li> <a href='../Transactions/TA_UI_Transactions_OnDutySanctionView.aspx?EmpId=&EmpName=&EmpCategory=0&EmpType=0&FromDate=&ToDate=&Status=Pending&SwipeCard=&Shift=&isNotification=yes'> <i class='fa fa-exclamation-triangle faa-vertical animated-hover' style='color:#DD4B39'></i> " + rm.GetString("btn_Pending", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["PendingOnduty"]) + "</a></li>";
            }
            // Forwarded on-duty entries share intOnduty with the pending entries, so the on-duty
            // header appears only once.
            if (Convert.ToString(ds.Tables[0].Rows[0]["ForwardOnduty"]) != "0")
            {
                if (intOnduty == 0)
                {
                    strNotification = strNotification + "<li class=\"footer\"><a><i class='fa fa-briefcase faa-vertical animated-hover' style=\"font-size:16px;color:#0088cc;\"></i> " + rm.GetString("Notification_OndutyApplication", ci) + "</a></li>";
                    intOnduty = 1;
                }
                string file = new System.IO.FileInfo(Request.Url.LocalPath).Name;
                if (file != "GetNotification.aspx" || pathname == "MyCalendar.aspx" || pathname == "DashBoard.aspx")
                    strNotification = strNotification + "<li> <a href='Transactions/TA_UI_Transactions_OnDutySanctionView.aspx?EmpId=&EmpName=&EmpCategory=0&EmpType=0&FromDate=&ToDate=&Status=Forwarded&SwipeCard=&Shift=&isNotification=yes'> <i class='fa fa-share faa-vertical animated-hover' style='color:#FF7F00'></i> " + rm.GetString("btn_Forwarded", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["ForwardOnduty"]) + "</a></li>";
                else
                    strNotification = strNotification + "<li> <a href='../Transactions/TA_UI_Transactions_OnDutySanctionView.aspx?EmpId=&EmpName=&EmpCategory=0&EmpType=0&FromDate=&ToDate=&Status=Forwarded&SwipeCard=&Shift=&isNotification=yes'> <i class='fa fa-share faa-vertical animated-hover' style='color:#FF7F00'></i> " + rm.GetString("btn_Forwarded", ci) + " : " + Convert.ToString(ds.Tables[0].Rows[0]["ForwardOnduty"]) + "</a></li>";
            }
            // Appends "~" and the total after the list items, for example "...</li>~5". A total of
            // exactly 0 adds no suffix.
            if (Convert.ToString(ds.Tables[0].Rows[0]["TotalNotification"]) != "0")
            {
                strNotification = strNotification + "~" + Convert.ToString(ds.Tables[0].Rows[0]["TotalNotification"]);
            }

            // SuperAdmin replaces the built list with "*No". This check runs only when the query
            // returned a row.
            if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")
            {
                strNotification = "*No";
                return;
            }
        }
    }

    /// <summary>
    /// Builds one clickable list item per row of the left news banner set, then "~" and the row
    /// count; an empty or missing table gives "*No".
    /// </summary>
    private void LoadNews()
    {
        strNotification = "";
        DataSet dsFrontNews = new DataSet();
        // LoadNewsContent reads this same banner set when no NewsID is given.
        dsFrontNews = objCommon.getNewsBanner("LeftNewsEvent");
        if (dsFrontNews.Tables.Count > 0)
        {
            if (dsFrontNews.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i <= dsFrontNews.Tables[0].Rows.Count - 1; i++)
                {
                    // The row's first column is passed to ajaxGetNewsContent. It is
                    // JavaScript-string-encoded and then HTML-attribute-encoded because it sits
                    // inside a quoted string within the onclick attribute. The title is
                    // HTML-encoded for the link text.
                    strNotification += "<li style=\"cursor: pointer\"> <a data-toggle=\"modal\" data-target=\"#myModalForNewsAndEvent\" onclick=\"return ajaxGetNewsContent('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Convert.ToString(dsFrontNews.Tables[0].Rows[i][0])))+"');\"><i class='fa fa-info-circle faa-vertical animated-hover' style='color:#DD4B39'></i> " + HttpUtility.HtmlEncode(Convert.ToString(dsFrontNews.Tables[0].Rows[i]["NewsEventTitle"]))+ "</a></li>";
                    // Counts written items; the field starts at 0 per page instance, so three rows
                    // give 3.
                    intCountValue++;
                }
            }
            else
            {
                // No rows: "*No" with no count suffix, because the next check repeats the row
                // test.
                strNotification = "*No";
            }
            // Three rows produce three items followed by "~3".
            if (dsFrontNews.Tables[0].Rows.Count > 0)
            {
                strNotification = strNotification + "~" + Convert.ToString(intCountValue);
            }
        }
        else
        {
            // The query returned no table at all.
            strNotification = "*No";
        }
    }

    /// <summary>
    /// Returns the title and description of one news item when intNewsID is nonzero. Otherwise it
    /// returns a vertically scrolling block of every banner item. A missing item or an empty set
    /// gives an empty body, not "*No".
    /// </summary>
    private void LoadNewsContent()
    {
        strNotification = "";
        DataSet dsFrontNews = new DataSet();
        if (intNewsID != 0)
        {
            dsFrontNews = objCommon.getNewsByID(intNewsID);
            if (dsFrontNews.Tables.Count > 0)
            {
                if (dsFrontNews.Tables[0].Rows.Count > 0)
                {
                    // The description is HTML-decoded and then HTML-encoded, so stored entities
                    // are not encoded twice: "&amp;" becomes "&" and then "&amp;" again, which
                    // displays as "&".
                    strNotification = "<br><b>" + HttpUtility.HtmlEncode(Convert.ToString(dsFrontNews.Tables[0].Rows[0]["NewsEventTitle"])) + "</b><br><br>" + HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(Convert.ToString(dsFrontNews.Tables[0].Rows[0]["NewsEventDescription"]))) + "<br><br>";
                }
            }
        }
        else
        {
            dsFrontNews = objCommon.getNewsBanner("LeftNewsEvent");
            strNotification = "";
            if (dsFrontNews.Tables.Count > 0)
            {
                if (dsFrontNews.Tables[0].Rows.Count > 0)
                {
                    // Starts a marquee that scrolls upward, pauses while hovered and is 250 pixels
                    // tall.
                    strNotification = "<marquee direction='up' onmouseover='this.stop();' onmouseout='this.start();' scrollamount='3' height='250'>";
                    for (int i = 0; i <= dsFrontNews.Tables[0].Rows.Count - 1; i++)
                    {
                        // Rows whose title or description is DBNull are skipped, so they add
                        // nothing, not even a separator.
                        if (dsFrontNews.Tables[0].Rows[i]["NewsEventTitle"] != DBNull.Value && dsFrontNews.Tables[0].Rows[i]["NewsEventDescription"] != DBNull.Value)
                        {
                            // Each kept item is a bold "Title : " label, the encoded title and
                            // description, and a rounded divider line.
                            strNotification = strNotification + "<b>Title : </b>" + HttpUtility.HtmlEncode(Convert.ToString(dsFrontNews.Tables[0].Rows[i]["NewsEventTitle"])) + "<br><br>" + HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(Convert.ToString(dsFrontNews.Tables[0].Rows[i]["NewsEventDescription"]))) + "<br><br><div style=\"border-bottom:1px solid #A9A9A9;border-radius: 25px;\"></div><br>";
                        }
                    }
                    // The marquee is closed only when at least one row came back, which matches
                    // the opening tag written above.
                    strNotification += " </marquee>";
                }
            }
        }
    }
}
