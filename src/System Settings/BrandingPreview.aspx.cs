/*
 * Builds a branding preview popup page. On each load it adds the preview stylesheet to the page
 * head. If no active language is in session, it writes a script that focuses the opener window,
 * reloads it with fl=1 appended and closes this window. Otherwise it reads the user name, employee
 * id and resource file name from session. On first load it registers a startup script that passes
 * a localized maximum-length alert text to the client function MaxLengthh.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Resources;
using System.Threading;

public class System_Settings_BrandingPreview : System.Web.UI.Page, IRequiresSessionState
{
    protected HtmlHead Head1;
    protected UserControls_TA_uc_Header TA_uc_Header1;
    protected Label lblUser;
    protected UserControls_TA_uc_Footer TA_uc_Footer1;

    System.Resources.ResourceManager rm;
    int loginEmployeeId;
    System.Globalization.CultureInfo ci;
    string strSetAlert;

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)Context.Profile); }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        Random rnd = new Random();
        HtmlLink Includecss = new HtmlLink();

        // The random query value makes each request's URL different, so the browser fetches the
        // stylesheet again instead of reusing a cached copy.
        Includecss.Href = "../css/PreviewStyleSheet.css?rnd=" + rnd.NextDouble();
        Includecss.Attributes.Add("Type", "text/css");
        Includecss.Attributes.Add("Rel", "StyleSheet");

        Head1.Controls.Add(Includecss);

        if (Session["Session_ActiveLanguage"] == null)
        {
            string script = "<script language=\"javascript\">";
            script += "opener.focus();";
            script += "opener.location.href = opener.location + '?fl=1';";
            script += "self.close();";
            script += "</script>";
            Response.Write(script);
        }
        else
        {

            lblUser.Text = Session["user"].ToString();
            loginEmployeeId = int.Parse(Session["EmpAutoID"].ToString());
            String ActiveLanFilename = Session["Session_ActiveLanguage"].ToString();
            // The session value is the resource base name, looked up in the App_GlobalResources
            // assembly.
            rm = new System.Resources.ResourceManager(ActiveLanFilename, System.Reflection.Assembly.Load("App_GlobalResources"));

            ci = Thread.CurrentThread.CurrentCulture;
            LoadStrings(ci);
        }

        // rm is set only in the session branch above, so this check skips the script when the
        // window is being closed.
        if (!IsPostBack && rm != null)
        {

            // strSetAlert starts as null, and concatenating onto null yields just the script tag.
            strSetAlert += "<script language='javascript'>";
            strSetAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert += "</script>";

            Page.RegisterStartupScript("MaxLengthh", strSetAlert);
        }
    }

    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
    }
}
