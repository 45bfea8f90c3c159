public partial class Masters_TA_UI_Master_OrganisationLevels
{
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.TreeView tvLevel;
}
