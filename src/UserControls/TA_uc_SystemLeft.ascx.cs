/*
 * Fills a user control's left menu with HTML held in session state once a session language is
 * present, sending the visitor to the index page when it is not.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Data.SqlClient;

public class UserControls_TA_uc_SystemLeft : System.Web.UI.UserControl
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl mnu;
    protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)this.Context.ApplicationInstance; } }
    private System.Resources.ResourceManager rm;
    private System.Globalization.CultureInfo ci;
    /// <summary>
    /// Page_Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.Redirect with one argument ends the response, so the menu step below is not
        // reached.
        if (Session["Session_ActiveLanguage"] == null)
        {
            Response.Redirect("../index.aspx"); 
        }
        else 
        {
            string strLanguage;
            strLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
            // The session string serves as the resource base name inside the App_GlobalResources
            // assembly.
            rm = new ResourceManager(strLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
        }
        // Convert.ToString gives an empty string for a missing entry, so mnu then keeps its
        // existing markup.
        if (Convert.ToString(Session["SystemLeftMenu"]) != "")
        {
            mnu.InnerHtml = Convert.ToString(Session["SystemLeftMenu"]);
        }
    }
}
