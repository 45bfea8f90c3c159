public partial class Transactions_TA_UI_Transactions_PermissionBulkSanction
{
    protected global::System.Web.UI.WebControls.Label lbl_HeaderPermissionSanction;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::DevExpress.Web.ASPxGridView gdPermissionSanctionView;
    protected global::System.Web.UI.WebControls.HiddenField hdnSelectRow;
    protected global::System.Web.UI.WebControls.LinkButton btnSave;
    protected global::System.Web.UI.WebControls.LinkButton btnBack;
}
