// Controls of the page Reports/TA_UI_Report_EarlyExitGrid.aspx that its class uses (declared here, the class does not declare them).
public partial class Reports_TA_UI_Report_EarlyExitGrid
{
    protected global::System.Web.UI.WebControls.LinkButton btnBack;
    protected global::System.Web.UI.WebControls.LinkButton btn_View;
    protected global::DevExpress.Web.ASPxGridView grv_Earlyout;
    protected global::System.Web.UI.WebControls.Label lblEarlyOut;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
}
