/*
 * Prepares the leave master page on every request. It loads a resource manager named after the
 * session's language, points the site map at the session's provider and fills three labels in the
 * thread's culture. Page checks and menu setup run on first load.
 */
using System;

public partial class Master_TA_UI_MasterLeaveMain : global::Base.BasePage, global::System.Web.SessionState.IRequiresSessionState {
    public Master_TA_UI_MasterLeaveMain() {
        objCommon = new global::cls_Common();
    }

    protected override void Page_Load(object sender, System.EventArgs e) {
        base.Page_Load(sender, e);
        
        System.Globalization.CultureInfo ci;
        string lang= Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(lang, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        
        LoadStrings(ci);
        
        // Postbacks skip this block, so the check and menu setup happen once per page visit.
        if (!this.Page.IsPostBack) {
            base.CheckPages(7);
            objCommon.menu("LeavePermission", "195");
        }
    }
    
    private void LoadStrings(System.Globalization.CultureInfo ci) {
        lbl_Leave.Text = rm.GetString("LeaveApplication_Leave", ci);
        lbl_LeaveType.Text = rm.GetString("lbl_leavetype", ci);
        lbl_Policy.Text = rm.GetString("Employee_LeavePolicy", ci);
    }
}
