public partial class Master_TA_UI_MasterLeaveMain
{
    protected global::cls_Common objCommon;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_Leave;
    protected global::System.Web.UI.WebControls.Label lbl_LeaveType;
    protected global::System.Web.UI.WebControls.Label lbl_Policy;
}
