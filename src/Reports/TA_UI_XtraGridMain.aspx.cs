/*
 * Fills a report page's labels with text in the session's language: each load builds a resource
 * manager from the global resources assembly, sets the site map provider from the session, then
 * loads the strings.
 */
using System;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Reports_TA_UI_XtraGridMain : Base.BasePage
{
    protected override void Page_Load(object sender, EventArgs e)
    {
        
        base.Page_Load(sender, e);

        // CheckPages(0) runs on the first request only, not on postbacks.
        if (false == Page.IsPostBack)
            this.CheckPages(0);

        string strResourceFile = Convert.ToString(Session["Session_ActiveLanguage"]);
        Assembly thisExe = System.Reflection.Assembly.Load("App_GlobalResources");

        rm = new ResourceManager(strResourceFile, thisExe);
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // Runs last because it reads every label through rm with the current thread culture.
        LoadStrings(ci);
    }
    private void LoadStrings(CultureInfo ci)
    {
        lbl_XtraGrid.Text = rm.GetString("Report_XtraGrid_ModuleTitle", ci);
        lbl_AllSwipes.Text = rm.GetString("Report_XtraGrid_AllSwipes", ci);
        lbl_Attendance.Text = rm.GetString("Report_XtraGrid_Attendance", ci);
        lbl_EmployeeDetail.Text = rm.GetString("Report_XtraGrid_EmployeeDetail", ci);
    }
}
