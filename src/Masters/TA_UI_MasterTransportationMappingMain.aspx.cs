/*
 * Sets up a transportation settings page on every request: it runs the base page load, and on the
 * first request it checks page access and selects the menu entry. It then builds a resource
 * manager for the session's language and fills the header labels with text for the current thread
 * culture.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Resources;
using System.Data.SqlClient;
using System.Reflection;
using System.Threading;

public partial class Master_TA_UI_MasterTransportationMappingMain : Base.BasePage
{
    cls_Common objCommon = new cls_Common();

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // Access check and menu selection run only on the first request, not on postbacks.
        if (!this.Page.IsPostBack)
        {
            base.CheckPages(0);
            this.objCommon.menu("OrgSettings", "Transportation ");
        }
     
        CultureInfo ci;

        //  Get Language from Session
        string languageToLoad = Convert.ToString(Session["Session_ActiveLanguage"]);
        // Rebuilt on every request, postbacks included, so that LoadStrings below has a resource
        // manager to read from.
        rm = new ResourceManager(languageToLoad, Assembly.Load("App_GlobalResources"));
    
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
    }

    /// <summary>
    /// Reads from rm, so it must run only after Page_Load has assigned it.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_HeaderTransportation.Text = rm.GetString("Masters_Transportation_Transportatipn", ci);
        lbl_VehicleMaster.Text = rm.GetString("Masters_Transportation_Vehicle_Master", ci);
        lbl_RouteMaster.Text = rm.GetString("Masters_Transportation_Route_Master", ci);


    }
}
