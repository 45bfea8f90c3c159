public partial class Transactions_TA_UI_Transactions_MonthClosurePreview
{
    protected global::System.Web.UI.WebControls.Label lblMonthClosure, lblEmployeeId, lblEmployeeName;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeId, txtEmployeeName;
    protected global::System.Web.UI.WebControls.LinkButton btn_View, btnBack;
    protected global::System.Web.UI.WebControls.GridView grvPayrollProcessDetails;
}
