/*
 * Master page for the organization settings pages that, on every request, adds a stylesheet link
 * with a changing query value, applies the session language's text direction and alert texts, and
 * picks the Arabic or default menu stylesheet. It then rebuilds the session menu strings and
 * year-setting values in GenerateMenu and records in CheckMandatoryPage whether mandatory checking
 * is required. Only on the first load does it store the user group's organization levels in
 * session. Session and the application-wide Cache are the state these methods share.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Resources;
using System.Reflection;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;



public partial class Organization_Settings_Organization : System.Web.UI.MasterPage
{
    /// <summary>
    /// Built from the base name held in Session["Session_ActiveLanguage"]; Page_Load sets it only
    /// when that value exists, and GenerateMenu sets it again on every request.
    /// </summary>
    private ResourceManager rm;
    private cls_Common objcommon = new cls_Common();
    private EmployeeEventData ObjEmployeeEventData = new EmployeeEventData();


    #region [ Events ]

   
    /// <summary>
    /// Page Load
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The random number makes the URL different on each request, for example "?rnd=0.7345", so
        // the browser fetches the stylesheet again instead of using a cached copy.
        Random random = new Random();
        HtmlLink link = new HtmlLink();
        link.Href = "../css/stylesheet.css?rnd=" + random.NextDouble();
        link.Attributes.Add("Type", "text/css");
        link.Attributes.Add("Rel", "StyleSheet");
        Head1.Controls.Add(link);

        CultureInfo ObjCulture = null;
        string Session_ActiveLanguage = string.Empty;
        // With no language in session, no text direction is applied and no alert script is
        // registered, and Session_ActiveLanguage stays empty so the default stylesheets are chosen
        // below.
        if (Session["Session_ActiveLanguage"] != null)
        {
            Session_ActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(Session_ActiveLanguage, Assembly.Load("App_GlobalResources"));
            ObjCulture = Thread.CurrentThread.CurrentCulture;
            // The CSS direction value comes from the "Direction" resource for the current thread
            // culture.
            form1.Attributes.CssStyle.Add("Direction", rm.GetString("Direction", ObjCulture));
            
            string strJavascript = "";
            strJavascript += "<script language='javascript'>";
            // Seven resource strings are passed in this fixed order, each placed between single
            // quotes, to the client function SetAlertMessages_DeleteRestore.
            strJavascript += "SetAlertMessages_DeleteRestore('" + rm.GetString("Alert_ConfirmDelete") + "','" + rm.GetString("Alert_SelectItemsToDelete") + "'," + "'" + rm.GetString("Alert_ConfirmDeletePermanent") + "'," + "'" + rm.GetString("Alert_Areyousuretorestore") + "','" + rm.GetString("Alert_SelectItemsToRestore") + "','" + rm.GetString("Alert_SelectItemToForwarded") +"','"+ rm.GetString("Alert_SelectItemToApproved") + "');";
            strJavascript += "</script>";
            // Registered under the key "SetAlertMessages", so a second registration with the same
            // key on the same page is ignored.
            this.Page.RegisterStartupScript("SetAlertMessages", strJavascript);

        }

        // Only the menu stylesheet differs between the two branches; the other seven links get the
        // same paths either way.
        if (Session_ActiveLanguage == "Resources.Resource_AR")
        {
            menuStyle.Href = "../css/fancydropdown_Arabic.css";
            Calenderstyle.Href = "../css/Calender.css";
            fontstyle.Href = "../css/fonts.css";
            Progressstyle.Href = "../css/ProgressBar.css";
            anytimestyle.Href = "../css/anytime.css";
            anytimeProtoTypestyle.Href = "../css/anytime.prototype.css";
            stylesheetstyle.Href = "../css/stylesheet.css";
            autocompletestyle.Href = "../css/jquery.autocomplete.css";
            
        }
        else
        {
            menuStyle.Href = "../css/fancydropdown.css";
            Calenderstyle.Href = "../css/Calender.css";
            fontstyle.Href = "../css/fonts.css";
            Progressstyle.Href = "../css/ProgressBar.css";
            anytimestyle.Href = "../css/anytime.css";
            anytimeProtoTypestyle.Href = "../css/anytime.prototype.css";
            stylesheetstyle.Href = "../css/stylesheet.css";
            autocompletestyle.Href = "../css/jquery.autocomplete.css";
            
        }

      
        GenerateMenu();
        CheckMandatoryPage();

        // On postbacks the Session["OrgLevels"] from the first load is kept; if no user group is
        // in session, an empty DataSet is stored.
        if (!IsPostBack)
        {
            cls_master_levels objOrglevels = new cls_master_levels();
            DataSet dsOrglevels = new DataSet();

            if (Session["UserGroupName"] != null)
            {
                dsOrglevels = objOrglevels.getOrgLevelUpdated(0, Convert.ToString(Session["LevelRights"]), 0, Convert.ToString(Session["UserGroupName"]));
            }

            Session["OrgLevels"] = dsOrglevels;
        }
    }


    /// <summary>
    /// Stores "Not Required" only when the first row's MandatoryChecking is non-null and equals 0;
    /// a null value, any other number, no rows or a null DataSet all give "Required".
    /// </summary>
    protected void CheckMandatoryPage()
    {
        cls_Common objclser = new cls_Common();
        DataSet ds = new DataSet();
        ds = objclser.GetCheckMandatory();

        // Tables[0] is read without checking that the DataSet has a table.
        if (ds != null && ds.Tables[0].Rows.Count > 0)
        {
            if (ds.Tables[0].Rows[0]["MandatoryChecking"] != System.DBNull.Value && (Convert.ToInt16(ds.Tables[0].Rows[0]["MandatoryChecking"]) == 0))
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
    protected void GenerateMenu()
    {
        // Resets every menu string in the session before anything else in this method runs; the left menus are built again
        // from the group's rights (the organization left menu on this master reads one of them).
        Session["TopMenu"] = "";
        Session["MasterLeftMenu"] = "";
        Session["OrgLeftMenu"] = "";
        Session["ReportLeftMenu"] = "";
        Session["SystemLeftMenu"] = "";
        Session["TransLeftMenu"] = "";
        LeftMenus.Fill(Session);

        string Session_ActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(Session_ActiveLanguage, Assembly.Load("App_GlobalResources"));
        CultureInfo ObjCulture = Thread.CurrentThread.CurrentCulture;


        cls_Common objclser = new cls_Common();
        DataSet dsYearsetting = new DataSet();
        //Year setting
        string strFromYear = string.Empty;
        string strToyear = string.Empty;
        string strFrommonth = string.Empty;
        string strToMonth = string.Empty;
        string YearDisplayFormat = string.Empty;

        dsYearsetting = objclser.GetYearsetting();
        string demoval = string.Empty;
        if (Session["Demo"] != null)
        {
            if (Session["Demo"].ToString() == "Standard")
            {
                demoval = "Standard";
            }
        }


        // Only the first row of the first table is read; the other rows are ignored.
        if (dsYearsetting.Tables[0].Rows.Count > 0)
        {
            Session["YearSettingsId"] = Convert.ToInt32(dsYearsetting.Tables[0].Rows[0]["YearSettings_Id"]);
            Session["YearSettingFromDate"] = Convert.ToString(dsYearsetting.Tables[0].Rows[0]["YearSettingFromDate"]);
            Session["YearSettingToDate"] = Convert.ToString(dsYearsetting.Tables[0].Rows[0]["YearSettingToDate"]);
            strFromYear = dsYearsetting.Tables[0].Rows[0]["StartYear"].ToString();
            strFrommonth = dsYearsetting.Tables[0].Rows[0]["StartMonth"].ToString();
            strToyear = dsYearsetting.Tables[0].Rows[0]["EndYear"].ToString();
            strToMonth = dsYearsetting.Tables[0].Rows[0]["EndMonth"].ToString();


            // Stored here as a DateTime, whereas the no-row branch stores a formatted string.
            Session["SearchFromDate"] = Convert.ToDateTime(dsYearsetting.Tables[0].Rows[0]["FromDate"]);


            // With StartMonth "A", StartYear "B", EndMonth "C" and EndYear "D", the label is "A B
            // - C D".
            YearDisplayFormat = strFrommonth + " " + strFromYear + " - " + strToMonth + " " + strToyear;


            // The Cache is shared by all sessions, so the last request to see a different label
            // replaces it for everyone; an equal label leaves the entry untouched.
            string ActiveYearSetting = Convert.ToString(Cache["ActiveYearSetting"]);
            if ((ActiveYearSetting == null) || (ActiveYearSetting == string.Empty))
            {
                // Sliding expiration equal to the session timeout in minutes, for example 20 gives
                // TimeSpan(0,0,20,0,0); DateTime.MaxValue means no absolute expiry, and
                // NotRemovable keeps it from being evicted under memory pressure.
                TimeSpan Timeoutperiod = new TimeSpan(0, 0, System.Web.HttpContext.Current.Session.Timeout, 0, 0);
                System.Web.HttpContext.Current.Cache.Insert("ActiveYearSetting", YearDisplayFormat, null,
                DateTime.MaxValue, Timeoutperiod, System.Web.Caching.CacheItemPriority.NotRemovable, null);
            }
            else
            {
                if (YearDisplayFormat != ActiveYearSetting)
                {
                    TimeSpan Timeoutperiod = new TimeSpan(0, 0, System.Web.HttpContext.Current.Session.Timeout, 0, 0);
                    System.Web.HttpContext.Current.Cache.Remove("ActiveYearSetting");
                    System.Web.HttpContext.Current.Cache.Insert("ActiveYearSetting", YearDisplayFormat, null,
                    DateTime.MaxValue, Timeoutperiod, System.Web.Caching.CacheItemPriority.NotRemovable, null);
                }
            }


        }
        else
        {
            // Without a year-setting row, the cached label is reset to an empty string.
            TimeSpan Timeoutperiod = new TimeSpan(0, 0, System.Web.HttpContext.Current.Session.Timeout, 0, 0);
            System.Web.HttpContext.Current.Cache.Remove("ActiveYearSetting");
            System.Web.HttpContext.Current.Cache.Insert("ActiveYearSetting", "", null,
            DateTime.MaxValue, Timeoutperiod, System.Web.Caching.CacheItemPriority.NotRemovable, null);

            // Today's date is formatted with the session's MDateFormat, which must be set or
            // ToString throws a NullReferenceException.
            Session["SearchFromDate"] = Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
        }

    }


    #endregion

}
