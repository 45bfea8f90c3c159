// Controls of the page Transactions/TA_UI_Transactions_LeaveSanctionViewForBulkApproval_Angler.aspx that its class uses (declared here, the class does not declare them).
public partial class Transactions_TA_UI_Transactions_LeaveSanctionViewForBulkApproval_Angler
{
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.HiddenField hdnSelectRow;
    protected global::DevExpress.Web.ASPxGridView gdLeaveSanctionView;
    protected global::System.Web.UI.WebControls.TextBox txtRemarks;
    protected global::System.Web.UI.WebControls.TextBox txtApprovalTO;
    protected global::System.Web.UI.WebControls.TextBox txtApprovalCC;
    protected global::System.Web.UI.WebControls.LinkButton btnForward;
    protected global::System.Web.UI.WebControls.LinkButton btnApprove;
    protected global::System.Web.UI.WebControls.LinkButton btnSave;
    protected global::System.Web.UI.WebControls.LinkButton btnBack;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMandatory;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl dvRemarks;
}
