/*
 * Landing page code-behind that runs on every load of the page. It redirects to Index.aspx when
 * the session has no active language. It then registers localized alert texts for client-side date
 * and time checks, warns about license expiry, and loads the active year setting into session and
 * the application cache. It also stores the user group's level rights and the mandatory-page flag
 * in session. On first load it stores organisation levels, and it finally redirects to
 * Session["SanctionUrl"] when that is set. Step order matters: Session["LevelRights"] is written
 * before getOrgLevelUpdated reads it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;
using System.IO;
using System.Net.NetworkInformation;
using Base;
using System.Net.Configuration;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;

public class Landing : BasePage
{
    #region "Declarations"

    protected Label lblDemo;
    protected HiddenField hfLogout;
    protected HiddenField Hidden1;
    protected HtmlGenericControl trLanding;
    /// <summary>
    /// Built from the session language string on each load and used only to look up localized texts
    /// for the registered script.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;

    /// <summary>
    /// Used for the menu call. CheckMandatoryPage declares its own local instance with the same
    /// name.
    /// </summary>
    cls_Common objCommon = new cls_Common();
    EmployeeEventData ObjEmployeeEventData = new EmployeeEventData();
    DataSet dstAttendance = new DataSet();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    #endregion

    #region Page Events

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        
        // The menu call runs only on the first GET, not on postbacks.
        if (!Page.IsPostBack)
        {
            objCommon.menu("Dashboard", "179");
                   
        }

        if (Session["Session_ActiveLanguage"] == null)
        {
            // Response.Redirect with one argument ends the current response, so no later step runs
            // without an active language.
            Response.Redirect("Index.aspx");
        }
        
        string strLanguage;
        strLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);

        // The session language string is the resource base name, and resources are loaded from the
        // App_GlobalResources assembly. The current thread culture selects the localized variant.
        rm = new ResourceManager(strLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        string strScript;

        strScript = "";

        strScript = strScript + "<script language='javascript'>";

        // Each localized text is placed inside single-quoted JavaScript string arguments, so the
        // client functions receive them as plain strings.
        strScript = strScript + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";

        strScript = strScript + "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "');";

        strScript = strScript + "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";

        strScript = strScript + "</script>";


        // The page registers the script under the key "SetAlertMessages", and ASP.NET emits only
        // one startup script per key for each request.
        Page.RegisterStartupScript("SetAlertMessages", strScript);
        // CheckDemoVersion reads Session["user"], and GenerateMenu fills the year-setting session
        // and cache values that later pages read.
        CheckDemoVersion();
        GenerateMenu();

        if (Session["Session_ActiveLanguage"] != null)
        {
            string strLan;
            strLan = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(strLan, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            //check user level rights            
            userRightsEventData clevelrightsdata = new userRightsEventData();
            DataSet DSLEVELRIGHTS = new DataSet();
            DSLEVELRIGHTS = clevelrightsdata.SelectLevelRights(Convert.ToInt32(Session["userGroup_Id"]));
            // "0" is the default, and it remains whenever the lookup returns no table, no rows, or
            // a null LevelId. For example, a group with no level row ends with LevelRights "0".
            Session["LevelRights"] = "0";
            if (DSLEVELRIGHTS != null)
            {
                if (DSLEVELRIGHTS.Tables.Count > 0)
                {
                    if (DSLEVELRIGHTS.Tables[0].Rows.Count > 0)
                    {
                        if (DSLEVELRIGHTS.Tables[0].Rows[0]["LevelId"] != DBNull.Value)
                        {
                            string l_rights = Convert.ToString(DSLEVELRIGHTS.Tables[0].Rows[0]["LevelId"]);
                            Session["LevelRights"] = l_rights;
                        }
                    }
                }
            }
            CheckMandatoryPage();
        }
        // Passes the session date format to the client through a hidden field.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);

        if (!IsPostBack)
        {
            //OrgLevels


            cls_master_levels objlev = new cls_master_levels();

            DataSet dslev = new DataSet();
            if (Session["UserGroupName"] != null)
            {
                // Uses the LevelRights value computed above. When UserGroupName is missing, an
                // empty DataSet is stored instead.
                dslev = objlev.getOrgLevelUpdated(0, Convert.ToString(Session["LevelRights"]), 0, Convert.ToString(Session["UserGroupName"]));
            }
            Session["OrgLevels"] = dslev;
            if (Session["parentLevelId"] != null)
            {
                // Clears any parent level kept from earlier navigation, only on the first load.
                Session["parentLevelId"] = null;
            }
        }
        if (Session["SanctionUrl"] != null)
        {
            // This runs last, after all session values are set, and the redirect ends the
            // response.
            Response.Redirect(Session["SanctionUrl"].ToString());
        }
    }

    #endregion

    #region Functions


    #region .... CheckMandatoryPage....


    /// <summary>
    /// Session["CheckMandatoryPage"] becomes "Not Required" only when the first row's
    /// MandatoryChecking is non-null and equals 0. A null DataSet, no rows, a null value or any
    /// nonzero value all give "Required".
    /// </summary>
    protected void CheckMandatoryPage()
    {
        cls_Common objCommon = new cls_Common();
        DataSet ds = new DataSet();
        ds = objCommon.GetCheckMandatory();

        if (ds != null && ds.Tables[0].Rows.Count > 0)
        {
            if (ds.Tables[0].Rows[0]["MandatoryChecking"] != DBNull.Value && Convert.ToInt16(ds.Tables[0].Rows[0]["MandatoryChecking"]) == 0)
            {
                Session["CheckMandatoryPage"] = "Not Required";
            }
            else
            {
                Session["CheckMandatoryPage"] = "Required";
            }
        }
        else
        {
            Session["CheckMandatoryPage"] = "Required";
        }
    }


    #endregion

    /// <summary>
    /// The presence of at least one .lic file under the LicenseFile folder decides the branch. With
    /// a file, the label text becomes the welcome line with the user name and a browser alert may
    /// be registered. Without one, the text becomes "Demo Version". The label is hidden in both
    /// branches.
    /// </summary>
    protected void CheckDemoVersion()
    {
        string[] Folders = Directory.GetFiles(Server.MapPath("LicenseFile"), "*.lic");
        int i = Folders.Length;
        if (i > 0)
        {
            lblDemo.Visible = false;
            lblDemo.Text = "Welcome" + "<br />" + Session["user"].ToString();
            // Convert.ToInt32 turns a missing session value into 0, which leads to the "expired
            // Today" alert.
            int expirydays = Convert.ToInt32(Session["sExpiryDays"]);
            string sExpiryDate = Convert.ToString(Session["sExpiryDate"]);

            // An alert appears only for 0 to 5 days. For example, 3 gives "within 3 day(s)", 0
            // gives "Today", and 6 or -1 give no alert. Both alerts share one script key.
            if ((expirydays <= 5) && (expirydays >= 0))
            {
                if (expirydays == 0)
                {
                    string script1 = "<script language='javascript' type='text/javascript'>";
                    script1 += "alert('Your Software License will be expired Today, Please update license On/Before " + sExpiryDate + "');";
                    script1 += " </script>";
                    this.RegisterStartupScript("licenseUptScript", script1);

                }
                else
                {
                    string script1 = "<script language='javascript' type='text/javascript'>";
                    script1 += "alert('Your Software License will be expired within " + expirydays + " day(s) , Please update license On/Before " + sExpiryDate + "');";
                    script1 += " </script>";
                    this.RegisterStartupScript("licenseUptScript", script1);

                }

            }



        }
        else
        {
            lblDemo.Visible = false;
            lblDemo.Text = "Demo Version";
        }

    }
    /// <summary>
    /// The first row of the year-setting query is copied into session, and a period label is built
    /// in the form "StartMonth StartYear - EndMonth EndYear". That label is kept in the
    /// application-wide cache under "ActiveYearSetting".
    /// </summary>
    protected void GenerateMenu()
    {

        cls_Common objYearSetting = new cls_Common();
        DataSet myDataSet = new DataSet();
        string Period = string.Empty;
        string StartYear = string.Empty;
        string EndYear = string.Empty;
        string StartMonth = string.Empty;
        string EndMonth = string.Empty;

        myDataSet = objYearSetting.GetYearsetting();
        if (myDataSet.Tables[0].Rows.Count > 0)
        {
            Session["YearSettingsId"] = Convert.ToInt32(myDataSet.Tables[0].Rows[0]["YearSettings_Id"]);
            Session["YearSettingFromDate"] = Convert.ToString(myDataSet.Tables[0].Rows[0]["YearSettingFromDate"]);
            Session["YearSettingToDate"] = Convert.ToString(myDataSet.Tables[0].Rows[0]["YearSettingToDate"]);
            StartYear = myDataSet.Tables[0].Rows[0]["StartYear"].ToString();
            StartMonth = myDataSet.Tables[0].Rows[0]["StartMonth"].ToString();
            EndYear = myDataSet.Tables[0].Rows[0]["EndYear"].ToString();
            EndMonth = myDataSet.Tables[0].Rows[0]["EndMonth"].ToString();

            Session["SearchFromDate"] = Convert.ToDateTime(myDataSet.Tables[0].Rows[0]["FromDate"]);
            Period = StartMonth + " " + StartYear + " - " + EndMonth + " " + EndYear;

            string cachedYearSetting;
            // Convert.ToString returns an empty string for a missing cache entry, so the check
            // below covers that case.
            cachedYearSetting = Convert.ToString(Cache["ActiveYearSetting"]);
            if (cachedYearSetting == null || cachedYearSetting == string.Empty)
            {
                // The TimeSpan arguments are days, hours, minutes, seconds and milliseconds, so a
                // 20-minute session timeout gives a 20-minute sliding expiration.
                // DateTime.MaxValue means no absolute expiry.
                System.TimeSpan timespan = new System.TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 00, 00);
                HttpContext.Current.Cache.Insert("ActiveYearSetting", Period, null, DateTime.MaxValue, timespan,
                                   System.Web.Caching.CacheItemPriority.NotRemovable, null);
            }
            else
            {
                // The cached label is replaced only when the computed period differs. The cache is
                // shared by all users, so it holds the most recently computed period.
                if (Period != cachedYearSetting)
                {
                    System.TimeSpan timespan = new System.TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 00, 00);
                    HttpContext.Current.Cache.Remove("ActiveYearSetting");
                    HttpContext.Current.Cache.Insert("ActiveYearSetting", Period, null, DateTime.MaxValue, timespan,
                                       System.Web.Caching.CacheItemPriority.NotRemovable, null);
                }
            }
        }
        else
        {
            // With no year-setting row, the cached label is reset to empty and the search start
            // date falls back to today.
            System.TimeSpan timespan = new System.TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 00, 00);
            HttpContext.Current.Cache.Remove("ActiveYearSetting");
            HttpContext.Current.Cache.Insert("ActiveYearSetting", string.Empty, null, DateTime.MaxValue, timespan, System.Web.Caching.CacheItemPriority.NotRemovable, null);

            Session["SearchFromDate"] = DateTime.Now.ToShortDateString();
            // Today's short date is parsed back with the current culture and then formatted using
            // the session's MDateFormat pattern.
            Session["SearchFromDate"] = Convert.ToDateTime(Session["SearchFromDate"]).ToString(Session["MDateFormat"].ToString());
        }
    }
    #endregion
}
