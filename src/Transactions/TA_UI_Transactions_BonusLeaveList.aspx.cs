/*
 * Fills the bonus leave page's header and two section labels with localized text, using resources
 * chosen by the session's active language and the thread's culture.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using System.Resources;
using System.Threading;

public partial class Transactions_TA_UI_Transactions_BonusLeaveList: Base.BasePage,System.Web.SessionState.IRequiresSessionState
{
    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);

        CultureInfo ci;
          String language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language value becomes the resource base name inside App_GlobalResources.
        rm = new ResourceManager(language, System.Reflection.Assembly.Load("App_GlobalResources"));

        // Lookups use the request thread's culture, not one built from the session language.
        ci = Thread.CurrentThread.CurrentCulture;
        //loading the strings in the page
        LoadStrings(ci);
    }
    private void LoadStrings(CultureInfo ci)
    {
        // Each label reads one resource key.
        lbl_HeaderBonusLeave.Text = rm.GetString("Transaction_BonusLeave", ci);

        lbl_BonusLeaveAllocation.Text = rm.GetString("Transaction_BonusLeave_Title", ci);
        lbl_BonusLeaveApproval.Text = rm.GetString("Transaction_BonusLeave_Approval", ci);         
    }
}
