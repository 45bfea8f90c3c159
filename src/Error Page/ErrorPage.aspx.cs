/*
 * Shows the details of an exception that an earlier page stored in session state. It first
 * describes the browser, then passes page name, browser, message and full exception text to
 * cls_Common.GetErrorVersionDetails. When that returns rows, the first row fills the labels, and
 * the page name is translated through the resource set named by the session's active language.
 * When it returns no rows, local fallback values are shown instead. The home button records a
 * logout and clears the session only when the employee still has a cache entry, and then returns
 * to the index page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessAccessLayer;
using System.Net.Mail;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Threading;

public class Error_Page_ErrorPage : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected Label lblDate;
    protected Label lblDateText;
    protected Label lblReportFrom;
    protected Label lblReportFromText;
    protected Label lblVersion;
    protected Label lblVersionText;
    protected Label lblTrackingPlatform;
    protected Label lblTrackingPlatformText;
    protected Label lblBugCount;
    protected LinkButton lnkBugHistoryText;
    protected Label lblPageName;
    protected Label lblPageNameText;
    protected Label lblException;
    protected LinkButton lnkErrorText;
    protected Button btnSendMail;
    protected LinkButton btnHome;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// These are set only when the lookup returns a row, and are used solely to translate the page
    /// name.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;

    cls_Common _ObjCommon = new cls_Common();
    DataTable dtErr = new DataTable();
    string strPageName = string.Empty;
    string strTrackingPlatform = string.Empty;
    string strErrorMsg = string.Empty;
    string strErrorText = string.Empty;
    string strSourceLanguage = string.Empty;

    EmployeeEventData ObjEmployeeEventData = new EmployeeEventData();

    /// <summary>
    /// To create a class object for default profile used in user profile Manager.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// To create a class object for Global as ax which is inheriting HttpApplication.
    /// </summary>
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    /// <summary>
    /// for showing the error on page
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!IsPostBack)
            {
                // The labels are filled only on the first request. Without a stored exception they
                // keep the text from the markup.
                if (Session["Exception"] != null)
                {
                    System.Exception err = (System.Exception)Session["Exception"];
                    strPageName  = Convert.ToString(Session["PageName"]);
                    string userAgent = "";
                    userAgent = Request.UserAgent;
                    // A null user agent makes IndexOf throw, which lands in the outer catch and
                    // redirects to Index.aspx.
                    if (userAgent.IndexOf("Edge") > -1)
                    {
                        // A user agent containing "Edge" gets the fixed "Microsoft Edge" name plus
                        // the reported version. Any other browser is named from
                        // Request.Browser.Browser.
                        strTrackingPlatform = "Microsoft Edge " + Convert.ToString(Request.Browser.Version);
                    }
                    else
                    {
                        strTrackingPlatform = Convert.ToString(Request.Browser.Browser) + " " + Convert.ToString(Request.Browser.Version); 
                    }
                    // The inner exception's message is shown when present; otherwise the
                    // exception's own message is used.
                    strErrorMsg = err.InnerException != null ? err.InnerException.Message : err.Message;
                    // ToString includes the exception type, message and stack trace. That full
                    // text is what ends up in the error link's tooltip.
                    strErrorText = err.ToString();
                    // Only the first row of the returned table is read below. A column missing
                    // from it throws and redirects.
                    dtErr = _ObjCommon.GetErrorVersionDetails(strPageName,strTrackingPlatform,strErrorMsg,strErrorText);
                    if (dtErr.Rows.Count > 0)
                    {

                        strSourceLanguage =Convert.ToString(Session["Session_ActiveLanguage"]);
                        // The session language string is used directly as the resource base name
                        // inside the App_GlobalResources assembly.
                        rm = new ResourceManager(strSourceLanguage, Assembly.Load("App_GlobalResources"));
                        ci = Thread.CurrentThread.CurrentCulture;

                        lblDateText.Text = HttpUtility.HtmlEncode(Convert.ToString(dtErr.Rows[0]["DateTime"]));
                        lblVersionText.Text = HttpUtility.HtmlEncode(Convert.ToString(dtErr.Rows[0]["Version"]));
                        lblReportFromText.Text = HttpUtility.HtmlEncode(Convert.ToString(dtErr.Rows[0]["ClientName"]));
                        lnkBugHistoryText.Text = HttpUtility.HtmlEncode(Convert.ToString(dtErr.Rows[0]["BugId"]));
                        lnkBugHistoryText.ToolTip = Convert.ToString(dtErr.Rows[0]["BugHistory"]);
                        lblTrackingPlatformText.Text = HttpUtility.HtmlEncode(Convert.ToString(dtErr.Rows[0]["TrackingPlatform"]));
                        // An unknown resource key makes GetString return null, leaving the label
                        // empty. An exception, such as a resource set that cannot be found, is
                        // swallowed here, so the label keeps its markup text and the remaining
                        // fields are still filled.
                        try
                        {
                            lblPageNameText.Text = rm.GetString(Convert.ToString(dtErr.Rows[0]["PageName"]), ci);
                        }
                        catch (Exception ex)
                        {
                        }
                        lnkErrorText.Text = HttpUtility.HtmlEncode(Convert.ToString(dtErr.Rows[0]["ErrorMsg"]));
                        lnkErrorText.ToolTip = Convert.ToString(dtErr.Rows[0]["ErrorText"]);
                    }
                    else
                    {
                        // These fallback values show the current server time as day, abbreviated
                        // month, year and a 12-hour clock, with a fixed version, source and bug
                        // number. The page and error fields still come from the session exception.
                        lblDateText.Text = DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt");
                        lblVersionText.Text = "V1.3";
                        lblReportFromText.Text = "General";
                        lnkBugHistoryText.Text = "Bug No: 0001";
                        lnkBugHistoryText.ToolTip = "Bug No: 0001 "+strErrorMsg;
                        lblTrackingPlatformText.Text = HttpUtility.HtmlEncode(strTrackingPlatform);
                        lblPageNameText.Text = HttpUtility.HtmlEncode(strPageName);
                        lnkErrorText.Text = HttpUtility.HtmlEncode(strErrorMsg);
                        lnkErrorText.ToolTip = strErrorText;
                    }    
                }
            }
        }
        catch (System.Exception ex)
        {
            // Any failure while building the page, including a session value that is not an
            // Exception, sends the user to the index page instead.
            Response.Redirect("~/Index.aspx");
        }
    }
    protected void btnSendMail_Click(object sender, EventArgs e)
    {

    }
    protected void btnHome_Click(object sender, EventArgs e)
    {
        string strEmployID;
       // The cache is keyed by the upper-cased employee id. A missing entry converts to an empty
       // string, so no logout is recorded and the session is kept, but the redirect below still
       // happens.
       if (Session["EmployeeId"] != null)
        {
                strEmployID = Session["EmployeeId"].ToString();
                string strVal = Convert.ToString(Cache[Session["EmployeeId"].ToString().ToUpper()]);
                if (strVal != null && strVal != string.Empty)
                {
                    ObjEmployeeEventData.InsertUpdateLastLogout(strEmployID);
                    // The cache entry and session are cleared only after the logout has been
                    // recorded.
                    System.Web.HttpContext.Current.Cache.Remove(Session["EmployeeId"].ToString().ToUpper());
                    Session.Clear();
                }
        } 
        // The path is relative to the Error Page folder, so it resolves to the site's Index.aspx.
        System.Web.HttpContext.Current.Response.Redirect(@"../Index.aspx");
    }
}
