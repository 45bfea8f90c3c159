public partial class Masters_TA_UI_Master_LevelRights
{
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lblHeading;
    protected global::System.Web.UI.WebControls.Label lbl_UserGroup;
    protected global::System.Web.UI.WebControls.Label lblGroupName;
    protected global::System.Web.UI.WebControls.Label lblLevelRight;
    protected global::System.Web.UI.WebControls.TreeView tvLevel;
    protected global::System.Web.UI.WebControls.LinkButton btn_save;
    protected global::System.Web.UI.WebControls.LinkButton btn_cancel;
}
