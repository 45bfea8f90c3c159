/*
 * Builds a per-session resource manager and puts session-held menu markup into the mnu element; a
 * session with no active language is sent back to the index page.
 */
using System;
using System.Threading;
using System.Globalization;
using System.Resources;
using System.Reflection;


public class UserControls_TA_uc_OrganizationLeft : System.Web.UI.UserControl
{

    #region Defined Variable

    protected System.Web.UI.HtmlControls.HtmlGenericControl mnu;
    ResourceManager rm;
    CultureInfo ci;

    #endregion

    #region Defined Class

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Session_ActiveLanguage"] == null)
        {
            // Redirect with only a URL ends the response, so the menu code below does not run.
            Response.Redirect("../index.aspx");
        }
        else
        {
            string fileName = Convert.ToString(Session["Session_ActiveLanguage"]);
            // The session value is used as the resource base name inside App_GlobalResources.
            rm = new ResourceManager(fileName, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
        }

        // A missing key converts to an empty string, so absent or empty markup leaves mnu
        // unchanged.
        if (Convert.ToString(Session["OrgLeftMenu"])!="")
        {
            mnu.InnerHtml=Convert.ToString(Session["OrgLeftMenu"]);
        }
    }
}
