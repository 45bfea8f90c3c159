/*
 * Sets up the shared page frame on every request, reading and writing state mainly through Session
 * and the application Cache. Page_Load adds a stylesheet link with a random query value and, when
 * a culture resource name is in session, sets the form's text alignment and emits a client script
 * holding localized validation messages. It then chooses the stylesheets, calls GenerateMenu and
 * then CheckMandatoryPage. On first load it also stores the organisation levels DataSet in
 * session. GenerateMenu resets several session keys, reads the year and pay-cycle settings, and
 * keeps the cache entry "PayPeriodInformation" matched to them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using System.Threading;
using System.Reflection;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;
using BusinessAccessLayer;
using System.Drawing.Printing;
using System.DirectoryServices;

public partial class Transactions_Transaction : System.Web.UI.MasterPage
{
    /// <summary>
    /// Assigned in Page_Load only when the culture key is set, and assigned again in GenerateMenu
    /// on every request, so the later value is the one left on the field.
    /// </summary>
    System.Resources.ResourceManager resourceManager;
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployeeEVent = new EmployeeEventData();

    protected void Page_Load(object sender, EventArgs e)
    {
        // The random number makes the link URL differ on each request, for example
        // "Calender.css?id=0.42", so the browser cannot reuse a cached copy.
        Random rnd = new Random();
        HtmlLink calenderstyle = new HtmlLink();
        calenderstyle.Href = "../css/ui-lightness/Calender.css?id=" + rnd.NextDouble();
        calenderstyle.Attributes.Add("type", "text/css");
        calenderstyle.Attributes.Add("rel", "stylesheet");
        Head1.Controls.Add(calenderstyle);

        string PageName = string.Empty;
        // If the culture key is missing, PageName stays empty, no script is registered, and the
        // default stylesheet branch below is taken.
        if (Session["TIMECHECK_DEFAULT_CULTURE"] != null)
        {
            PageName = Convert.ToString(Session["TIMECHECK_DEFAULT_CULTURE"]);
            resourceManager = new System.Resources.ResourceManager(PageName, Assembly.Load("App_GlobalResources"));
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            form1.Attributes.CssStyle.Add("text-align", resourceManager.GetString("text-align", culture));
            String csname1 = "UierrMsg";
            String cstext1 = "";
            // The emitted script uses $.cookie, so the page must load jQuery and a cookie plugin
            // before this startup script runs.
            cstext1 = cstext1 + "<script type=\"text/javascript\">var  CookieLanVal= $.cookie('CookieLanVal');";
            // The seven messages sit in a fixed order, so any client code that reads err by
            // position depends on that order.
            cstext1 = cstext1 + @"var err = 
                                ['" + resourceManager.GetString("correctErrors") + @"',
                                '" + resourceManager.GetString("errFltTime") + @"',
                                '" + resourceManager.GetString("errDate") + @"',
                                '" + resourceManager.GetString("errTime") + @"',
                                '" + resourceManager.GetString("errEMail") + @"',
                                '" + resourceManager.GetString("errPhnNum") + @"',
                                '" + resourceManager.GetString("errFaxNum") + @"'];";
            cstext1 = cstext1 + "</script>";

            // The script is registered under the key "UierrMsg", and a second registration with
            // the same key in one request is ignored.
            Page.RegisterStartupScript(csname1, cstext1);
        }

        // This is an exact, case-sensitive match on the resource name; any other value, including
        // an empty one, gets menu.css.
        if (PageName == "Resources.Resource_AR")
        {
            menuStyle.Href = "../css/ui-lightness/menu_ar.css";
            Calenderstyle.Href = "../css/ui-lightness/Calender.css";
            fontstyle.Href = "../css/ui-lightness/font.css?id=";
            Progressstyle.Href = "../css/ui-lightness/Progress.css?id=";
            anytimestyle.Href = "../css/ui-lightness/anytime.css?id=";
            stylesheetstyle.Href = "../css/StyleSheet.css?id=";
        }
        else
        {
            menuStyle.Href = "../css/ui-lightness/menu.css";
            Calenderstyle.Href = "../css/ui-lightness/Calender.css";
            fontstyle.Href = "../css/ui-lightness/font.css?id=";
            Progressstyle.Href = "../css/ui-lightness/Progress.css?id=";
            anytimestyle.Href = "../css/ui-lightness/anytime.css?id=";
            stylesheetstyle.Href = "../css/StyleSheet.css?id=";
        }

        // Both calls run on postbacks too, so the session and cache values they set are refreshed
        // on every request.
        GenerateMenu();
        CheckMandatoryPage();

        if (!IsPostBack)
        {
            cls_master_levels objMas = new cls_master_levels();
            DataSet dsMasterOrganisatoinLevels = new DataSet();
            if (Session["LoginName"] != null)
            {
                // Without a LoginName, an empty DataSet is still stored, so the session key is
                // never left null after the first load.
                dsMasterOrganisatoinLevels = objMas.getOrgLevelUpdated(0, Convert.ToString(Session["Org_Type"]), 0, Convert.ToString(Session["LoginName"]));
            }
            Session["dsMasterOrganisatoinLevels"] = dsMasterOrganisatoinLevels;
        }
    }

    /// <summary>
    /// Sets Session["CHECK_MANDATORY"] to "NO" only when the first row's MANDATORY is non-null and
    /// equal to 0. A null DataSet, no rows, a null value or any other number all give "YES".
    /// </summary>
    protected void CheckMandatoryPage()
    {
        cls_Common objCommon = new cls_Common();
        DataSet dsMandatoryEmp = new DataSet();
        dsMandatoryEmp = objCommon.GetCheckMandatory();
        if (dsMandatoryEmp != null && dsMandatoryEmp.Tables[0].Rows.Count > 0)
        {
            // Convert.ToInt16 throws if MANDATORY holds a value that is not numeric.
            if ((dsMandatoryEmp.Tables[0].Rows[0]["MANDATORY"]) != DBNull.Value && (Convert.ToInt16(dsMandatoryEmp.Tables[0].Rows[0]["MANDATORY"])) == 0)
            {
                Session["CHECK_MANDATORY"] = "NO";
            }
            else
            {
                Session["CHECK_MANDATORY"] = "YES";
            }
        }
        else
        {
            Session["CHECK_MANDATORY"] = "YES";
        }
    }


    protected void GenerateMenu()
    {
        // These six keys are cleared to empty strings on every request before anything else runs.
        Session["MenuLoadTopFrame"] = "";
        Session["MANUALTESMENU"] = "";
        Session["MANUALTESMENUTREE"] = "";
        Session["TitleName"] = "";
        Session["TreeStringMenu"] = "";
        Session["SITEMAPSTRING"] = "";

        string PageHeaderName = System.Convert.ToString(Session["TIMECHECK_DEFAULT_CULTURE"]);
        resourceManager = new System.Resources.ResourceManager(PageHeaderName, Assembly.Load("App_GlobalResources"));
        System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;

        cls_Common objC = new cls_Common();
        DataSet dsYear = new DataSet();
        string strYear = string.Empty;
        string strMonth = string.Empty;
        string strValue = string.Empty;
        string Date = string.Empty;
        string Time = string.Empty;

        dsYear = objC.GetYearsetting();

        // Only the first settings row is read, and any other rows are ignored.
        if (dsYear.Tables[0].Rows.Count > 0)
        {
            // YEARSETTINGS is stored as an int, while the next two values are stored as strings.
            Session["YEARSETTINGS"] = Convert.ToInt32(dsYear.Tables[0].Rows[0]["NO_OF_YEARS_IN_HISTORY"]);
            Session["CUTOFF_MONTH"] = Convert.ToString(dsYear.Tables[0].Rows[0]["CUTOFF_MONTH"]);
            Session["Migrated_Year"] = Convert.ToString(dsYear.Tables[0].Rows[0]["Migrated_Year"]);
            strYear = (dsYear.Tables[0].Rows[0]["PAY_CYCLE_YEAR"]).ToString();
            strMonth = (dsYear.Tables[0].Rows[0]["PAY_CYCLE_MONTH"]).ToString();
            Date = (dsYear.Tables[0].Rows[0]["SERVER_DATE"]).ToString();
            Time = (dsYear.Tables[0].Rows[0]["SERVER_TIME"]).ToString();
            Session["DAILYSERVERDATE"] = Convert.ToDateTime(dsYear.Tables[0].Rows[0]["DAILY_SERVER_DATE"]);
            // The value is built as month$year/time$date, for example "M$Y/T$D". Any change in pay
            // cycle or server date or time produces a new string, which triggers a cache refresh.
            strValue = strMonth + "$" + strYear + "/" + Time + "$" + Date;
            // The Cache is shared by all sessions in the application, so whichever request last
            // sees a changed value rewrites it for everyone.
            string CurrentCache = System.Convert.ToString((this.Cache["PayPeriodInformation"]));

            if (CurrentCache == null || CurrentCache == String.Empty)
            {
                // The sliding expiry equals the session timeout in minutes, so a Timeout of 20
                // gives 20 minutes. MaxValue turns off absolute expiry, and NotRemovable keeps the
                // entry from being evicted under memory pressure.
                TimeSpan Expiry = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
                System.Web.HttpContext.Current.Cache.Insert("PayPeriodInformation", strValue,
                    null, DateTime.MaxValue, Expiry, System.Web.Caching.CacheItemPriority.NotRemovable, null);
            }
            else if (strValue != CurrentCache)
            {
                TimeSpan Expiry = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
                System.Web.HttpContext.Current.Cache.Remove("PayPeriodInformation");
                System.Web.HttpContext.Current.Cache.Insert("PayPeriodInformation", strValue,
                    null, DateTime.MaxValue, Expiry, System.Web.Caching.CacheItemPriority.NotRemovable, null);
            }



        }
        else
        {
            // With no settings row, the cache holds an empty string, so the next request that
            // finds a row takes the first branch and inserts a fresh value.
            TimeSpan Expiry = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
            System.Web.HttpContext.Current.Cache.Remove("PayPeriodInformation");
            System.Web.HttpContext.Current.Cache.Insert("PayPeriodInformation", "",
                null, DateTime.MaxValue, Expiry, System.Web.Caching.CacheItemPriority.NotRemovable, null);

            // Here DAILYSERVERDATE becomes a string formatted with Session["GENERAL_SHORT_DATE"],
            // while the row branch stores a DateTime. Readers must handle both types, and the
            // format key must already be set in session.
            Session["DAILYSERVERDATE"] = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Session["GENERAL_SHORT_DATE"].ToString());
        }
    }
}
