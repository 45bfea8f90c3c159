using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;


public class TA_uc_FooterMain : System.Web.UI.UserControl
{
    protected global::System.Web.UI.WebControls.Label lblFootLink;
    protected global::System.Web.UI.WebControls.Label lblLastLogin;
    protected global::System.Web.UI.WebControls.Label lblLastLoginData;
    protected global::System.Web.UI.WebControls.Label lblLastLogout;
    protected global::System.Web.UI.WebControls.Label lblLastLogoutData;
    protected global::System.Web.UI.WebControls.Label Label1;


    /// <summary>
    /// Gives typed access to the request's profile by casting Context.Profile.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    /// <summary>
    /// Gives typed access to the running application object by casting it to the global_asax type.
    /// </summary>
    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        ResourceManager rm;
        CultureInfo languageName;
        string myResourcesFileName;
        

        
        // Convert.ToString turns a missing session entry into an empty string rather than null.
        myResourcesFileName = Convert.ToString(Session["Session_ActiveLanguage"]);

        // Resources are looked up by base name in the App_GlobalResources assembly.
        rm = new System.Resources.ResourceManager(myResourcesFileName, Assembly.Load("App_GlobalResources"));
        languageName = Thread.CurrentThread.CurrentCulture;

        lblLastLogin.Text = rm.GetString("Footer_LastLoginTime", languageName);
        lblLastLogout.Text = rm.GetString("Footer_LastLogoutTime", languageName);



        Label1.Text = System.Configuration.ConfigurationManager.AppSettings["Footer_CopyRightInfo"].ToString();
        lblFootLink.Text = "www.product-site.example";

        // With no stored time, the data label keeps its markup text. Otherwise MDateFormat and
        // MTimeFormat must both be in session.
        if ((Session["LastLoginTime"] == null) || (System.Convert.ToString(Session["LastLoginTime"]) == ""))
        {

        }
        else
            lblLastLoginData.Text = Convert.ToDateTime(Session["LastLoginTime"].ToString()).ToString(Session["MDateFormat"].ToString())
                + ' ' + Convert.ToDateTime(Session["LastLoginTime"].ToString()).ToString(Session["MTimeFormat"].ToString());

        // Follows the same rule as login.
        if ((Session["LastLogoutTime"] == null) || (System.Convert.ToString(Session["LastLogoutTime"]) == ""))
        { 
            
        }
        else
            lblLastLogoutData.Text = Convert.ToDateTime(Session["LastLogoutTime"].ToString()).ToString(Session["MDateFormat"].ToString())
                + ' ' + Convert.ToDateTime(Session["LastLogoutTime"].ToString()).ToString(Session["MTimeFormat"].ToString());



    }
}
