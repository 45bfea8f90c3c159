public partial class Reports_TA_UI_XtraGridMain
{
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_XtraGrid;
    protected global::System.Web.UI.WebControls.Label lbl_AllSwipes;
    protected global::System.Web.UI.WebControls.Label lbl_Attendance;
    protected global::System.Web.UI.WebControls.Label lbl_EmployeeDetail;
}
