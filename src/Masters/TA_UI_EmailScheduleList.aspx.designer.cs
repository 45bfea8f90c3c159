public partial class Master_TA_UI_EmailScheduleList
{
    protected global::System.Web.UI.WebControls.Label lbl_HeaderTemplate;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.LinkButton btn_add;
    protected global::System.Web.UI.WebControls.LinkButton btn_Delete;
    protected global::System.Web.UI.WebControls.LinkButton btnBack;
    protected global::System.Web.UI.WebControls.LinkButton btnEnable;
    protected global::System.Web.UI.WebControls.LinkButton btnDisable;
    protected global::System.Web.UI.WebControls.HiddenField hdnSelectRow;
    protected global::System.Web.UI.WebControls.HiddenField hdnEnabledData;
    protected global::System.Web.UI.WebControls.HiddenField hdnDisabledData;
    protected global::DevExpress.Web.ASPxGridView gvEmailSchedule;
}
