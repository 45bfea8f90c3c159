/*
 * Shows a left menu from HTML kept in session, after sending visitors with no active language back
 * to the index page and loading that language's resources.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Threading;
using System.Globalization;
using System.Resources;
public partial class UserControls_TA_uc_Left : System.Web.UI.UserControl
{
protected System.Web.UI.HtmlControls.HtmlGenericControl mnu;
    ResourceManager rm;
    CultureInfo ci;
    protected void Page_Load(object sender, EventArgs e)
    {
        if ((Session["Session_ActiveLanguage"] == null))
        {
            // Redirect ends the response here, so the menu code below does not run.
            Response.Redirect("../index.aspx");
        }
        else
        {
            string Langd = System.Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(Langd,
           System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
        }
        // Convert.ToString turns a missing session entry into an empty string, so the menu is left
        // unchanged.
        if ((System.Convert.ToString(Session["MasterLeftMenu"]) != ""))
        {
            mnu.InnerHtml = System.Convert.ToString(Session["MasterLeftMenu"]);
        }

    }


}
