/*
 * Renders the shift allocation landing page by filling three header labels from a resource manager
 * built from the session's active language. The labels use the current thread culture. First loads
 * also run the page check and menu setup for id 28. Session values choose the site map provider,
 * and a Demo value of Express hides the TerminalMaster block. Every load clears
 * Session["ShiftAllocaData"], so data stored there by an earlier request does not carry over.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class Transactions_TA_UI_Transaction_ShiftAllocation : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected Label lbl_HeaderTerminal;
    protected SiteMapPath site;
    protected Label lbl_TerminalDataType;
    protected HtmlGenericControl TerminalDataType;
    protected Label lbl_TerminalMaster;
    protected HtmlGenericControl TerminalMaster;
    protected Label Label1;
    protected HtmlGenericControl Div1;

    /// <summary>
    /// Rebuilt on every load because its base name comes from the session language.
    /// </summary>
    private ResourceManager rm;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    private cls_Common objcommon = new cls_Common();

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        CultureInfo ci;
        string ActiveUICultures;

        // The page check and menu setup run only on the first request, not on postbacks.
        if (Page.IsPostBack == false)
        {
            CheckPages(28);
            objcommon.menu("ShiftTransaction", "28");
        }

        ActiveUICultures = Convert.ToString(Session["Session_ActiveLanguage"]);
        // This must be set before LoadStrings runs, since every label text there is read through
        // rm.
        rm = new ResourceManager(ActiveUICultures, Assembly.Load("App_GlobalResources"));

        ci = Thread.CurrentThread.CurrentCulture;

        //get the site map
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        LoadStrings(ci);

        // A missing Demo value converts to an empty string, so only the exact value Express hides
        // TerminalMaster.
        if (Convert.ToString(Session["Demo"]) != string.Empty)
        {
            if (Convert.ToString(Session["Demo"]) == "Express")
            {
                TerminalMaster.Visible = false;
            }
        }
        Session["ShiftAllocaData"] = null;

    }

    private void LoadStrings(CultureInfo ci)
    {
        lbl_HeaderTerminal.Text = rm.GetString("Menu_Transactions_ShiftAllocation", ci);
        // Two non-breaking spaces indent these sub-item labels relative to the header.
        lbl_TerminalDataType.Text = "&nbsp;&nbsp;" + rm.GetString("Shift_Allocation_Add", ci);
        lbl_TerminalMaster.Text = "&nbsp;&nbsp;" + rm.GetString("UserGroups_ShiftAllocationDelete", ci);
    }
}
