using System;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Configuration;

public class UserControls_TA_uc_Footer : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        String sActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session string is the base name of a resource set inside the App_GlobalResources
        // assembly, so it must match a resource name there.
        ResourceManager rm = new ResourceManager(sActiveLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;

        this.lblLastLogin.Text = rm.GetString("Footer_LastLoginTime", ci);
        this.lblLastLogout.Text = rm.GetString("Footer_LastLogoutTime", ci);

        // General Functions
        this.Label1.Text = Convert.ToString(ConfigurationManager.AppSettings["Footer_CopyRightInfo"]);
        this.lblFootLink.Text = "www.vendor-site.example";

        // [ Last Login Time ]
        if (Session["LastLoginTime"] != null && Convert.ToString(Session["LastLoginTime"]) != "")
        {
            // The stored text is parsed twice, once for each pattern; a null or empty pattern
            // gives the default short date or time form.
            this.lblLastLoginData.Text = Convert.ToDateTime(Convert.ToString(Session["LastLoginTime"])).
                ToString(Convert.ToString(Session["MDateFormat"])) + " " + Convert.ToDateTime(Convert.ToString(Session["LastLoginTime"])).
                ToString(Convert.ToString(Session["MTimeFormat"]));
        }
        else { }

        // [ Last Logout Time ]
        if (Session["LastLogoutTime"] != null && Convert.ToString(Session["LastLogoutTime"]) != "")
        {
            this.lblLastLogoutData.Text = Convert.ToDateTime(Convert.ToString(Session["LastLogoutTime"])).
                ToString(Convert.ToString(Session["MDateFormat"])) + " " + Convert.ToDateTime(Convert.ToString(Session["LastLogoutTime"])).
                ToString(Convert.ToString(Session["MTimeFormat"]));
        }
        else { }
    }

    #region "Generated Code"

    protected global::System.Web.UI.WebControls.Label lblFootLink;

    protected global::System.Web.UI.WebControls.Label lblLastLogin;

    protected global::System.Web.UI.WebControls.Label lblLastLoginData;

    protected global::System.Web.UI.WebControls.Label lblLastLogout;

    protected global::System.Web.UI.WebControls.Label lblLastLogoutData;

    protected global::System.Web.UI.WebControls.Label Label1;

    /// <summary>
    /// Casts the request's profile to the default profile type for typed access.
    /// </summary>
    protected new global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// Casts the running application object to the type compiled from global.asax.
    /// </summary>
    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    #endregion
}
