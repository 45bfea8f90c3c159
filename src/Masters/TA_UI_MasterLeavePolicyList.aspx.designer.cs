public partial class Master_TA_UI_MasterLeavePolicyList
{
    protected global::System.Web.UI.WebControls.Label lbl_HeaderLeavePolicy;
    protected global::System.Web.UI.WebControls.Label lblDataView;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.LinkButton btn_Add;
    protected global::System.Web.UI.WebControls.LinkButton btn_Delete;
    protected global::System.Web.UI.WebControls.LinkButton btn_Cancel;
    protected global::System.Web.UI.WebControls.LinkButton btn_Restore;
    protected global::System.Web.UI.WebControls.LinkButton btn_PermanentDelete;
    protected global::System.Web.UI.WebControls.HiddenField hdnSelectRow;
    protected global::System.Web.UI.WebControls.HiddenField hdnDeletedData;
    protected global::DevExpress.Web.ASPxGridView grv_LeavePolicy;
}
