public partial class Masters_TA_UI_Master_groupView
{
    protected global::System.Web.UI.WebControls.Label lbl_HeaderUserGroups;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.LinkButton btn_add;
    protected global::System.Web.UI.WebControls.Label lblFilter;
    protected global::System.Web.UI.WebControls.Label lbl_GroupName;
    protected global::System.Web.UI.WebControls.TextBox txt_GroupName;
    protected global::System.Web.UI.WebControls.LinkButton btn_Search;
    protected global::System.Web.UI.WebControls.LinkButton btn_Clear;
    protected global::System.Web.UI.WebControls.GridView grdViewUserGroup;
    protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
}
