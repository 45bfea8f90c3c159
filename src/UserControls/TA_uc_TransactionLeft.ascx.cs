/*
 * Shows the transaction menu from HTML markup stored in session. Visitors with no active language
 * are sent to the index page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Resources;

public class UserControls_TA_uc_TransactionLeft : System.Web.UI.UserControl
{
    protected HtmlGenericControl mnu;
    ResourceManager rm;
    CultureInfo ci;

    protected void Page_Load(object sender, EventArgs e)
    {
        string strLanguageName;
        if (Session["Session_ActiveLanguage"] == null)
        {
            // Redirect without an endResponse argument ends the response, so the menu code below
            // does not run.
            Response.Redirect("../index.aspx");
        }
        else
        {
            strLanguageName = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(strLanguageName, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        }

        // Convert.ToString turns a missing session value into an empty string, so then the menu
        // keeps its existing markup.
        if (Convert.ToString(Session["TransLeftMenu"]) != "")
        {
            mnu.InnerHtml = Convert.ToString(Session["TransLeftMenu"]);
        }
    }
}
