// Controls of the page Reports/TA_UI_Report_InOut_Grid.aspx that its class uses (declared here, the class does not declare them).
public partial class Reports_TA_UI_Report_InOut_Grid
{
    protected global::System.Web.UI.WebControls.LinkButton btnBack;
    protected global::System.Web.UI.WebControls.LinkButton btn_View;
    protected global::System.Web.UI.WebControls.GridView grvEmployeeInOut;
    protected global::System.Web.UI.WebControls.Label lblEmployeeInOut;
}
