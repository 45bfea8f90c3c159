/*
 * Master page for the report pages. Each load adds a stylesheet link, picks the menu CSS by the
 * session culture and sets the form font from a resource string. It then calls GenerateMenu, which
 * clears some session display fields and copies the year settings into session and into the
 * application-wide cache entry "Configurationdata". CheckMandatoryPage then sets the
 * "MandatoryPage" session flag. On the first, non-postback request the organisation hierarchy
 * DataSet is also stored in session. Session and that cache entry are the state these steps share
 * with the pages.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DataAccessLayer;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Data;
using System.Text;

public partial class Reports_TA_Page_Template_Rpt : System.Web.UI.MasterPage
{
    private ResourceManager rm;
    private cls_Common objCommon = new cls_Common();
    private EmployeeEventData objEmployee = new EmployeeEventData();

    protected void Page_Load(object sender, EventArgs e)
    {
        #region "Page Css Code"
        #region "Random Css generator code for IE issue"
        // The random number gives the stylesheet URL a new query string on every request, so the
        // browser fetches it again; for example, NextDouble 0.42 gives "master_css3.css?10.42".
        Random random = new Random();
        HtmlLink Content_Css = new HtmlLink();
        Content_Css.Href = "../css/master_css3.css?1" + random.NextDouble() + "";
        Content_Css.Attributes.Add("rel", "stylesheet");
        Content_Css.Attributes.Add("type", "text/css");
        Head1.Controls.Add(Content_Css);

        #endregion
        // When there is no session culture, strCulture stays empty, no font is set and the
        // non-Arabic branch below is taken.
        string strCulture = string.Empty;
        if (Session["CurrentCulture"] != null)
        {
            strCulture = Convert.ToString(Session["CurrentCulture"]);
            rm = new ResourceManager(strCulture, Assembly.Load("App_GlobalResources"));
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            // The font comes from the culture's resource set and is read under the current thread
            // culture. It is added as an inline style entry named "FontFamily".
            form1.Attributes.CssStyle.Add("FontFamily", rm.GetString("FontFamily", ci));
        }
        if (strCulture == "Resources.Resource_AR")
        {
            menuStyle.Href = "../css/styler_menu_arabic.css";
            Calenderstyle.Href = "../css/styler_menu_arabic_Calender1.css";
            fontstyle.Href = "../css/styler_menu_arabic_font1.css";
            Progressstyle.Href = "../css/styler_menu_arabic_Progress_Style1.css";
            anytimestyle.Href = "../css/styler_menu_arabic_anytime1.css";
            anytimeProtoTypestyle.Href = "../css/styler_menu_arabic_anytimeProtoType1.css";
            stylesheetstyle.Href = "../css/styler_menu_arabic_stylesheet1.css";
            autocompletestyle.Href = "../css/styler_menu_arabic_autocomplete1.css";
        }
        else
        {
            // Only menuStyle differs from the Arabic branch; the other seven hrefs are the same in
            // both.
            menuStyle.Href = "../css/styler_menu2.css";
            Calenderstyle.Href = "../css/styler_menu_arabic_Calender1.css";
            fontstyle.Href = "../css/styler_menu_arabic_font1.css";
            Progressstyle.Href = "../css/styler_menu_arabic_Progress_Style1.css";
            anytimestyle.Href = "../css/styler_menu_arabic_anytime1.css";
            anytimeProtoTypestyle.Href = "../css/styler_menu_arabic_anytimeProtoType1.css";
            stylesheetstyle.Href = "../css/styler_menu_arabic_stylesheet1.css";
            autocompletestyle.Href = "../css/styler_menu_arabic_autocomplete1.css";
        }

        #endregion

        GenerateMenu();
        CheckMandatoryPage();
        #region "Populating OrganigationHierarchy"
        // The hierarchy is loaded only on the first request; postbacks reuse the session copy.
        // Without USERNO an empty DataSet is stored.
        if (!IsPostBack)
        {
            cls_master_levels clsmasterlevelsobj = new cls_master_levels();
            DataSet ds = new DataSet();
            if (Session["USERNO"] != null)
            {
                ds = clsmasterlevelsobj.getOrgLevelUpdated(0, Convert.ToString(Session["LocalJobGroupIDs"]), 0, Convert.ToString(Session["USERNO"]));
            }
            Session["OrganaizationHierarchy"] = ds;
        }
        #endregion "Populating OrganigationHierarchy"
    }
    protected void CheckMandatoryPage()
    {
        DataSet ds = new DataSet();
        ds = objCommon.GetCheckMandatory();
        // The first row decides the flag: it is "false" only when MANDENABLE is present, not
        // DBNull and equal to 0. Any other value, no rows or a null DataSet gives "true".
        // Tables[0] is assumed to exist.
        if (ds != null && ds.Tables[0].Rows.Count > 0)
        {
            if (ds.Tables[0].Rows[0]["MANDENABLE"] != null && ds.Tables[0].Rows[0]["MANDENABLE"] != System.DBNull.Value && Convert.ToInt16(ds.Tables[0].Rows[0]["MANDENABLE"]) == 0)
            {
                Session["MandatoryPage"] = "false";
            }
            else
            {
                Session["MandatoryPage"] = "true";
            }
        }
        else
        {
            Session["MandatoryPage"] = "true";
        }
    }
    protected void GenerateMenu()
    {

        // These session display fields are reset to empty on every load of this master.
        Session["EMP_IMAGE"] = "";
        Session["emp_email"] = "";
        Session["TM_EVENT_ADESC"] = "";
        Session["TM_EVENT_EDESC"] = "";
        Session["TM_OTPLANNING_STATUS_DESC_E"] = "";
        Session["Approvals"] = "";

        string CurrCulture = Convert.ToString(Session["CurrentCulture"]);
        rm = new ResourceManager(CurrCulture, Assembly.Load("App_GlobalResources"));
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;

        cls_Common clscomobj = new cls_Common();
        DataSet dsyr = new DataSet();
        #region Cache Header data in Server
        string strcacheData = string.Empty;
        string PayrollYear = string.Empty;
        string PayrollMonth = string.Empty;
        string DatePattern = string.Empty;
        string DateSeperator = string.Empty;
        dsyr = clscomobj.GetYearsetting();
        // Only the first settings row is read.
        if (dsyr.Tables[0].Rows.Count > 0)
        {
            Session["EMP_ENABLE_IMG"] = Convert.ToInt32(dsyr.Tables[0].Rows[0]["EMP_ENABLE_IMG"]);
            PayrollYear = Convert.ToString(dsyr.Tables[0].Rows[0]["PAYROLL_YEAR"]);
            PayrollMonth = Convert.ToString(dsyr.Tables[0].Rows[0]["PAYROLL_MONTH"]);
            DatePattern = dsyr.Tables[0].Rows[0]["DATE_PATTERN"].ToString();
            DateSeperator = dsyr.Tables[0].Rows[0]["DATE_SEPARATOR"].ToString();
            Session["TIME_PATTERN"] = Convert.ToString(dsyr.Tables[0].Rows[0]["TIME_PATTERN"]);
            Session["BIMETRIC_EDIT_LIMIT"] = Convert.ToString(dsyr.Tables[0].Rows[0]["BIMETRIC_EDIT_LIMIT"]);
            // The cache string joins the values as pattern#year|separator#month, e.g. "P#Y|S#M".
            // The cached copy is compared against this string to detect a settings change.
            strcacheData = DatePattern + "#" + PayrollYear + "|" + DateSeperator + "#" + PayrollMonth;
            Session["PayrollPeriod"] = Convert.ToDateTime(dsyr.Tables[0].Rows[0]["PAYROLLPERIOD"]);
            // The Cache is shared by all users. Convert.ToString turns a missing entry into an
            // empty string, so an empty result means no entry.
            string strcachedCall = Convert.ToString(this.Cache["Configurationdata"]);
            if (strcachedCall == null || strcachedCall == String.Empty)
            {
                // TimeSpan(days, hours, minutes, seconds, ms) makes the sliding expiration equal
                // the session timeout in minutes, e.g. 20 gives 20 minutes. With DateTime.MaxValue
                // as the absolute time, only the sliding expiration applies, and NotRemovable
                // keeps the entry from being dropped under memory pressure.
                TimeSpan expirationTimeOut = new TimeSpan(0, 0, Context.Session.Timeout, 0, 0);
                HttpContext.Current.Cache.Insert("Configurationdata", strcacheData, null, DateTime.MaxValue, expirationTimeOut, System.Web.Caching.CacheItemPriority.NotRemovable, null);
            }
            else if (strcacheData != strcachedCall)
            {
                TimeSpan expirationTimeOut = new TimeSpan(0, 0, Context.Session.Timeout, 0, 0);
                // The entry is removed and inserted again only when the settings differ from the
                // cached string.
                HttpContext.Current.Cache.Remove("Configurationdata");
                HttpContext.Current.Cache.Insert("Configurationdata", strcacheData, null, DateTime.MaxValue, expirationTimeOut, System.Web.Caching.CacheItemPriority.NotRemovable, null);

            }
        }
        else
        {
            TimeSpan expirationTimeOut = new TimeSpan(0, 0, Context.Session.Timeout, 0, 0);
            HttpContext.Current.Cache.Remove("Configurationdata");
            // With no settings row, the cache entry becomes an empty string.
            HttpContext.Current.Cache.Insert("Configurationdata", "", null, DateTime.MaxValue, expirationTimeOut, System.Web.Caching.CacheItemPriority.NotRemovable, null);
            // Here PayrollPeriod is today's date as a string formatted with SQL_DATE_FORMAT, which
            // must already be in session. The other branch stores a DateTime.
            Session["PayrollPeriod"] = Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Session["SQL_DATE_FORMAT"].ToString());
        }
        #endregion

    }
}
