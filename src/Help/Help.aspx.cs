/*
 * Builds the help page as a collapsible accordion from rows of help content. Page_Load runs the
 * base page setup and sets the menu only on the first request. On every request it then reads the
 * active language from session to create a resource manager, sets the breadcrumb's site map
 * provider, and adds the panels. LoadHelpContentDynamically reads the first table of the returned
 * data set, taking column 0 as each entry's title and column 1 as its HTML body, and appends one
 * panel per row to the accordion container.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Security.Cryptography;
using System.DirectoryServices;
using BusinessAccessLayer.Communication;
using DataAccessLayer.Communication;
using System.Net.Mail;
using System.Net.Mime;
using System.Resources;


public partial class Help_Help : Base.BasePage
{
    #region members

    EmailConfiguration objEmailConfiguration = new EmailConfiguration();
    GetReports objGetReports = new GetReports();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objcommon = new cls_Common();
    DataSet ds_Checkuser = new DataSet();
    string strScript = string.Empty;
    string strFileNameandPath = string.Empty;
   
    ResourceManager rm;
    System.Globalization.CultureInfo ci;
    string strSetAlert;

    int auEmpId;
    string source_Language; // current Working language       
    int intPreviewShown;

    # endregion

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        // The menu call runs only on the first request, and postbacks skip it.
        if (!Page.IsPostBack)
        {
            objcommon.menu("Menu_help", "249");
        }

        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language string serves as the resource base name, looked up in the
        // App_GlobalResources assembly.
        rm = new ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // Dynamically added controls are not recreated by ASP.NET, so the panels are rebuilt on
        // every load, postbacks included; guarding this with IsPostBack would leave the accordion
        // empty after a postback.
        LoadHelpContentDynamically();
    }

    #region Page meters
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    #endregion

    public void LoadHelpContentDynamically()
    {
        DataSet ds = new DataSet();
        ds = objcommon.GetHelpContent();
        // Each row i gets numbered ids from i + 1, so row 0 yields the title "1.<title>" and a
        // body div with id "Data1". An empty table adds no panels.
        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
        {
            HtmlGenericControl div = new HtmlGenericControl("div");
            div.Attributes.Add("class", "panel panel-default");
            div.Attributes.Add("id", (i + 1).ToString());
           
            HtmlGenericControl h4 = new HtmlGenericControl("div");
            h4.Attributes.Add("class", "panel-heading1");
            h4.Attributes.Add("id", (i + 1).ToString());

            HtmlGenericControl h1 = new HtmlGenericControl("h4");
            h1.Attributes.Add("class", "panel-title");
            h1.Attributes.Add("id", (i + 1).ToString());
            h1.Style.Add("text-align", "left !important");
            h1.Style.Add("padding-left", "10px !important");
            h4.Controls.Add(h1);

            HtmlGenericControl a = new HtmlGenericControl("a");
            a.Attributes.Add("data-toggle", "collapse");
            a.Attributes.Add("data-parent", "#accordion");
            a.Attributes.Add("id", (i + 1).ToString());
            // This href must match div1's id "DataN" so that each link toggles its own body, and
            // data-parent "#accordion" lets the collapse script close the other open panels.
            a.Attributes.Add("href", "#Data" + (i + 1));
            h1.Controls.Add(a);

            
            Label lbl = new Label();
            lbl.Text = (i + 1).ToString() + "." + ds.Tables[0].Rows[i][0];
            a.Controls.Add(lbl);
            div.Controls.Add(h4);

            HtmlGenericControl div1 = new HtmlGenericControl("div");
            div1.Attributes.Add("class", "panel-collapse collapse");
            div1.Attributes.Add("id", "Data" + (i + 1));

            HtmlGenericControl div2 = new HtmlGenericControl("div");
            div2.Attributes.Add("class", "panel-body");
            div2.Attributes.Add("id", (i + 1).ToString());

            HtmlGenericControl p = new HtmlGenericControl("p");
            p.Attributes.Add("id", (i + 1).ToString());
            p.Style.Add("text-align", "left !important");
            p.Style.Add("padding", "0px 10px !important");
            // Column 1 is assigned as InnerHtml, so any markup in it renders as HTML rather than
            // as escaped text.
            p.InnerHtml = ds.Tables[0].Rows[i][1].ToString();
            div2.Controls.Add(p);
            div1.Controls.Add(div2);
            div.Controls.Add(div1);
            // Panels are appended in the order the rows are returned.
            accordion.Controls.Add(div);
        }
    }
}
