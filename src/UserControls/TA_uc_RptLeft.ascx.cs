/*
 * Fills the report menu element with HTML kept in session, after sending visitors with no active
 * language back to the index page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;
public partial class UserControls_TA_uc_RptLeft : System.Web.UI.UserControl
{

    ResourceManager rm;
    CultureInfo ci;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Session_ActiveLanguage"] == null)
        {
            // This overload ends the response, so the menu code below does not run for such
            // requests.
            Response.Redirect("../index.aspx");
        }
        else
        {
            string PN = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(PN, Assembly.Load("App_GlobalResources"));            
            ci = Thread.CurrentThread.CurrentCulture;
        }

        // Convert.ToString turns a missing session entry into an empty string, so the menu keeps
        // its markup content.
        if (Convert.ToString(Session["ReportLeftMenu"]) != "")
        {
            mnu.InnerHtml = Convert.ToString(Session["ReportLeftMenu"]);
        }
    }
}
