/*
 * Shows the year-closure page with its header in the session's language, sends visitors without a
 * language in session back to the index page, and links to the page for adding a closure.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Web.SessionState;
using System.Reflection;
using BusinessAccessLayer;
using Base;



public partial class Transactions_TA_UI_Transactions_YearClosure : BasePage, IRequiresSessionState
{

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // Without an active language no resource set can be chosen, so the user is redirected
        // instead.
        if (Session["Session_ActiveLanguage"] == null)
        {
            Response.Redirect("../index.aspx");
        }
        else
        {
            string lang = Convert.ToString(Session["Session_ActiveLanguage"]);
            // The language string names the resource set in App_GlobalResources; LoadStrings reads
            // rm, so this must come first.
            rm = new ResourceManager(lang, Assembly.Load("App_GlobalResources"));
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            LoadStrings(ci);
        }
    }
    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Transactions/TA_UI_Transactions_YearClosureAdd.aspx");
    }

    private void LoadStrings(CultureInfo ci)
    {

        lbl_Header.Text = rm.GetString("UserGroups_YearClosure", ci);
    }
}
