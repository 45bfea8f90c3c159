/*
 * Sets up the manual time entry list page. On first load it runs the page check and menu setup. On
 * every request, including postbacks, it reloads the label text from a resource set named by the
 * session's active language. When the session's demo value is "Express", it hides the import and
 * export sections.
 */
using System;
using System.Data;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Data.OleDb;
public partial class Transactions_TA_UI_Transactions_ManualTimeEntryList : Base.BasePage
{
    #region Variables
    cls_Common objClassCommon = new cls_Common();
    private ResourceManager rm;
    #endregion
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page load runs before any of this page's setup.
        base.Page_Load(sender, e);
        
        //To avoid postback (multiple entries...!) System Crash
        if (!Page.IsPostBack)
        {
            //START- Check with pages using to check
            this.CheckPages(0);
            //END- Check with pages using to check
            objClassCommon.menu("ManualEntries", "26");
        }
        //START For Multilingual
        string m_currentLanguage = Convert.ToString(this.Session["Session_ActiveLanguage"]);
        // The resource set name is the session's language value, while the culture used to look up
        // the strings is the current thread culture.
        rm = new ResourceManager(m_currentLanguage, Assembly.Load("App_GlobalResources"));
        CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        //END For Multilingual

        site.SiteMapProvider = Convert.ToString(this.Session["SiteMapProvider"]);
        LoadStrings(ci);
        // For any other demo value, or none, Import and Export stay visible.
        if (Convert.ToString(Session["Demo"]) != string.Empty)
        {
            if (Convert.ToString(Session["Demo"]) == "Express")
            {
                Import.Visible = false;
                Export.Visible = false;
            }
        }
    }
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        // The header and the body label share one resource key, so they always show the same text.
        lbl_HeaderManualEntry.Text = rm.GetString("UserGroups_ManualTimeEntry", ci);

        lbl_ManualTimeEntry.Text = rm.GetString("UserGroups_ManualTimeEntry", ci);
        lblDiscrepancy.Text = rm.GetString("Discrepancy_Entry", ci);
        lbl_ManualTimeEntryImport.Text = rm.GetString("Transaction_ManualTimeEntryImport", ci);
        lbl_ManualTimeEntryExport.Text = rm.GetString("Transaction_ManualTimeEntryExport", ci);
    }
}
