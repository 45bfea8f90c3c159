public partial class Organization_Settings_Organization_Levels
{
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.LinkButton butAdd;
    protected global::System.Web.UI.WebControls.LinkButton btn_Delete;
    protected global::DevExpress.Web.ASPxGridView grvLevel;
    protected global::System.Web.UI.WebControls.HiddenField hdnSelectRow;
}
