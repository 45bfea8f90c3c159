public partial class Masters_TA_UI_Master_UserGroups_AddRights
{
    protected global::System.Web.UI.WebControls.Label lbl_HeaderUserGroups;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_UserGroup;
    protected global::System.Web.UI.WebControls.Label lblGroupName;
    protected global::System.Web.UI.WebControls.Label lbl_Program;
    protected global::System.Web.UI.WebControls.DropDownList DDL_Program;
    protected global::System.Web.UI.WebControls.Label lblModuleRights;
    protected global::System.Web.UI.WebControls.Label lblLoading;
    protected global::System.Web.UI.WebControls.Panel Panel1;
    protected global::System.Web.UI.WebControls.LinkButton btn_save;
    protected global::System.Web.UI.WebControls.LinkButton btn_cancel;
}
