/*
 * Builds the calendar page for the signed-in employee. After the base page load, it checks the
 * session language and the page rights, fills the legend and header labels from the language's
 * resource set, and fetches two calendar payloads from the dashboard data layer: one for the user
 * and one for the team. Each payload is handed to client-side functions through startup scripts,
 * and on the first request a third script asks the client to load data for today's date. Whether
 * the team and individual tabs show depends on a sanction lookup and the session's user group. The
 * apply button only redirects to a leave, permission or on-duty entry page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Threading;
using System.Reflection;
using System.Globalization;

public class MyCalendar : Base.BasePage
{
    #region " Controls "

    protected Label lbl_Header;
    protected SiteMapPath site;
    protected Label lblTeam;
    protected Label lbl_TotEmployee;
    protected HtmlGenericControl liTeamcalendar;
    protected Label lblIndividual;
    protected HtmlGenericControl liUserMycalendar;
    protected Label lblEHlegend;
    protected Label lblHw;
    protected Label lblEHrs;
    protected Label lbl_ShiftDate;
    protected Label txt_ShiftDate;
    protected Label lbl_ShiftDetails;
    protected Label txt_ShiftDetails;
    protected Label lbl_ShiftDefineHrs;
    protected Label lbl_ShiftDefineHours;
    protected Label lbl_FirstIntime;
    protected Label txt_FirstIntime;
    protected Label lbl_LastOuttime;
    protected Label txt_LastOuttime;
    protected Label lbl_WorkHours;
    protected Label txt_WorkHours;
    protected Label lbl_LateHours;
    protected Label txt_LateHours;
    protected Label lbl_EarlyExitHours;
    protected Label txt_EarlyExitHours;
    protected Label lbl_Lunchhours;
    protected Label txt_Lunchhours;
    protected Label lbl_BrackHrs;
    protected Label txt_BrackHrs;
    protected Label lbl_Attendancedetails;
    protected Label txt_Attendancedetails;
    protected Label lbl_Month;
    protected Label txt_MonthName;
    protected Label lbl_Present;
    protected Label txt_Present;
    protected Label lbl_AbsentDays;
    protected Label txt_AbsentDays;
    protected Label lblLeaveDays;
    protected Label txt_LeaveDays;
    protected Label lbl_Holidays;
    protected Label txt_Holidays;
    protected Label lbl_WeeklyOffDays;
    protected Label txt_WeeklyOffDays;
    protected Label lbl_MonthDaysCount;
    protected Label lblTotaldays;
    protected Label lbl_PresentEmployee;
    protected Label txt_PresentEmployee;
    protected Label lbl_AbsentEmployee;
    protected Label txt_AbsentEmployee;
    protected Label lbl_LeaveEmployee;
    protected Label txt_LeaveEmployee;
    protected Label lbl_Punctuality;
    protected Label txt_Punctuality;
    protected Label lbl_LateEntry;
    protected Label txt_LateEntry;
    protected Label lbl_TotalPresent;
    protected Label txt_TotalPresent;
    protected Label lbl_TotalAbsent;
    protected Label txt_TotalAbsent;
    protected Label lbl_TotalLeave;
    protected Label txt_TotalLeave;
    protected HiddenField lbldate;
    protected RadioButton rbtLeaveApplication;
    protected RadioButton rbtPermissionApplication;
    protected RadioButton rbtOnduty;
    protected Button btnApply;
    protected Label lblPresent;
    protected Label lblLeave;
    protected Label lblHoliday;
    protected Label lblWeeklyOff;
    protected Label lblAbsent;
    protected Label lblcombination;
    protected HtmlGenericControl tab1;
    protected HtmlGenericControl tab2;
    #endregion

    #region " Public "

    /// <summary>
    /// ASP.NET creates a new page instance per request, so these helper objects and datasets live
    /// for one request only.
    /// </summary>
    cls_Common objCommon = new cls_Common();
    EmployeeEventData ObjEmployeeEventData = new EmployeeEventData();
    userRightsEventData objUserRight = new userRightsEventData();
    Dashboard objDash = new Dashboard();
    DataSet dstMyCalendar = new DataSet();
    DataSet dstMyCalendarTeam = new DataSet();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    DataSet ds_Checkuser = new DataSet();
    Cls_CheckUser objCheckUser = new Cls_CheckUser(); 
    #endregion 

    #region " Private "
    private string testing = null;
    /// <summary>
    /// Set in Page_Load before LoadStrings runs, because LoadStrings reads every label text through
    /// it.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    #endregion 

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!Page.IsPostBack)
        {
            // The menu is built only on the first request, and it uses the same id that UserRights
            // passes to the rights check.
            objCommon.menu("Dashboard", "246");
        }
        // Response.Redirect(string) ends the request, so without a language in session none of the
        // lines below run.
        if (Session["Session_ActiveLanguage"] == null)
        {
            Response.Redirect("Index.aspx");
        }
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Rights are checked before any resource or calendar data is loaded, so a user without
        // rights is sent to Landing.aspx first.
        UserRights();
        string ActiveLanguageCode = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource set's base name is the language code itself, loaded from the
        // App_GlobalResources assembly, while the culture comes from the current thread.
        rm = new ResourceManager(ActiveLanguageCode, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        if (Session["Session_ActiveLanguage"] != null)
        {
            string ActiveLanguageCode1 = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(ActiveLanguageCode1, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
        }
        // Expects the first table to hold at least one row with a MyCalendarOutput column;
        // Convert.ToString turns a DBNull there into an empty string.
        dstMyCalendar = objDash.GetMyCalendarData(Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["EmpAutoID"]));
        string My1 = Convert.ToString(dstMyCalendar.Tables[0].Rows[0]["MyCalendarOutput"]);
        string str1 = "";
        str1 += "<script language='javascript'>";
        // Encoding escapes quotes and backslashes so the payload fits inside the single-quoted
        // literal; for example, a'b becomes a\'b.
        str1 += "MyCalendarData('" + HttpUtility.JavaScriptStringEncode(My1) + "');";
        str1 += "</script>";
        // Each startup script uses its own key, because a second registration under a key already
        // used is ignored.
        Page.RegisterStartupScript("SetAlertMessages", str1);

        DataSet ds = new DataSet();
        ds = objDash.GetIsSanctionUser(Convert.ToString(Session["EmpAutoID"]));
        // Both checks guard against an empty result, and any row in the first table makes the team
        // tab visible.
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                liTeamcalendar.Visible = true;
            }
        }
        // SuperAdmin always gets the team tab, and for that one employee code id the individual
        // tab is also hidden.
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")
        {
            liTeamcalendar.Visible = true;

            if (Convert.ToString(Session["EmployeeCodeId"]) == "18000000")
            {
                liUserMycalendar.Visible = false;
            }
        }
        dstMyCalendarTeam = objDash.GetMyCalendarDataTeam(Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["EmpAutoID"]));
        string My2 = Convert.ToString(dstMyCalendarTeam.Tables[0].Rows[0]["MyCalendarOutput"]);
        string str2 = "";
        str2 += "<script language='javascript'>";
        // The team data is passed first, and then both tab click handlers run in this order.
        str2 += "MyCalendarDataTeam('" + HttpUtility.JavaScriptStringEncode(My2) + "');clickTeamcalendar();clickUserMycalendar();";
        str2 += "</script>";
        // Keeps the team payload in session under MyData as well as sending it to the client.
        Session["MyData"] = My2;
        Page.RegisterStartupScript("CallCalendar", str2);
        #region Messages
        if (!IsPostBack)
        {
            // Today's date as a four-digit year, two-digit month and two-digit day joined by
            // hyphens; for example, the fifth day gives 05. It is sent only on the first request,
            // so postbacks do not trigger this load again.
            string month = DateTime.Now.ToString("yyyy-MM-dd");

            string str3 = "";
            str3 += "<script language='javascript'>";
            str3 += "ajaxGetmyCalendar('" + month + "');";
            str3 += "</script>";
            Page.RegisterStartupScript("CallCalendarDataLoad", str3);
        }

        #endregion
    }
    void LoadStrings(CultureInfo ci)
    {
        // Each label is looked up by resource key in the culture from Page_Load; if a key is not
        // found, GetString returns null.
        lblLeave.Text = rm.GetString("LeaveApplication_Leave", ci);
        lblAbsent.Text = rm.GetString("Dash_Absent", ci);
        lblHoliday.Text = rm.GetString("Masters_Holidays_Holidays", ci);
        lblWeeklyOff.Text = rm.GetString("MyCalendar_WeekOff", ci);

        lblEHlegend.Text = rm.GetString("MyCalendar_EHlegend", ci);
        lblEHrs.Text = rm.GetString("MyCalendar_EHrs", ci);
        lblHw.Text = rm.GetString("MyCalendar_Hw", ci);
        lbl_Header.Text = rm.GetString("Menu_Master_MyCalendar_Title", ci);
        lblTeam.Text = rm.GetString("lbl_Team", ci);
        lblIndividual.Text = rm.GetString("lblIndividual", ci);
        lblPresent.Text = rm.GetString("AttendanceCode_Present", ci);      
            
    }
    void UserRights()
    {
        // Asks for rights rows for the page id and the session's group; if userGroup_Id is missing
        // from session, Convert.ToInt32 turns it into 0.
        ds_Checkuser = objCheckUser.checkRights(246, Convert.ToInt32(Session["userGroup_Id"]), "");
        // Any returned row lets the page continue, while an empty first table sends the user to
        // Landing.aspx.
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        { }
        else
        {
            Response.Redirect("Landing.aspx");
        }
    }
    # region "Button Controls"
    /// <summary>
    /// The options are checked in the order leave, permission, on duty, and the first checked one
    /// decides the target; if none is checked, the postback simply renders this page again.
    /// </summary>
    protected void btnApply_Click(object sender, System.EventArgs e)
    {
        if (rbtLeaveApplication.Checked == true)
        {
            Response.Redirect("Transactions/TA_UI_Transactions_LeaveApplicationAdd.aspx");
        }
        else if (rbtPermissionApplication.Checked == true)
        {
            Response.Redirect("Transactions/TA_UI_Transactions_LeavePermissionAdd.aspx");
        }
        else if (rbtOnduty.Checked == true)
        {
            Response.Redirect("Transactions/TA_UI_Transactions_OnDutyAdd.aspx");
        }

    }
    # endregion
}
