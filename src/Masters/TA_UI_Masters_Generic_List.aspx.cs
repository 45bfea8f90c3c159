/*
 * Sets localized text on a list page of generic master-data sections. Each load runs the base page
 * load, sets up the menu on the first request only, builds a resource manager from the session's
 * active language, sets the site map provider from session, then fills the header and section
 * labels. The resource manager must be assigned before LoadStrings runs, because every label
 * lookup goes through it.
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
using System.Reflection;
using System.Threading;
using System.Globalization;
using System.Data.SqlClient;
using BusinessAccessLayer;

public partial class Masters_TA_UI_Masters_Generic_List : Base.BasePage
{
    protected cls_Common objCommon = new cls_Common();

    #region "Page Load"

    //''' <summary>
    //''' Procedure to Load Pages
    //''' </summary>
    //''' <param name="sender"> Sender</param>
    //''' <param name="e">Event Args</param>
    //''' <remarks></remarks>
    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);

        // Menu setup runs only on the initial request, not on postbacks.
        if (!Page.IsPostBack)
            objCommon.menu("EmployeeMaster", "Generic ");
        CultureInfo ci;
        string Culture = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language is used as the resource base name, not as a culture; the culture
        // comes from the current thread.
        rm = new ResourceManager(Culture, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Labels are refilled on every request, postbacks included.
        LoadStrings(ci);
    }
    #endregion
    #region "LoadStrings"

    //''' <summary>
    //''' Procedure to Load Resource Strings
    //''' </summary>
    //''' <param name="ci"> Culture Info</param>
    //''' <remarks></remarks>
    private void LoadStrings(CultureInfo ci)
    {
        // The base name chooses the resource set and ci chooses the localized variant within it.
        lbl_HeaderGeneric.Text = rm.GetString("Masters_Generic_Generic", ci);
        lbl_CityMaster.Text = rm.GetString("Masters_Generic_City", ci);
        lbl_CountryMaster.Text = rm.GetString("Masters_Generic_Country", ci);
        lbl_GradeMaster.Text = rm.GetString("Masters_Generic_Grade", ci);
        lbl_Religion.Text = rm.GetString("EmployeeMaster_Religion", ci);
        lbl_StateMaster.Text = rm.GetString("Masters_Generic_State", ci);
    }
    #endregion
}
