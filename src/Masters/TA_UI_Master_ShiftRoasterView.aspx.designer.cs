public partial class Masters_TA_UI_Master_ShiftRoasterView
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlShiftRoaster;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylebootstrap;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefontawesome;
    protected global::System.Web.UI.HtmlControls.HtmlLink styleAdminLTE;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylecustom;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefonts;
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.Label lbl_OrganizationLevel;
    protected global::System.Web.UI.WebControls.Label lbl_OrgLevel;
    protected global::System.Web.UI.WebControls.Label lbl_RoasterName;
    protected global::System.Web.UI.WebControls.Label lblRoasterName;
    protected global::System.Web.UI.WebControls.Label lbl_Nopatterns;
    protected global::System.Web.UI.WebControls.Label lbl_Patterns;
    protected global::System.Web.UI.WebControls.Label lblDeleted;
    protected global::System.Web.UI.WebControls.Label lblDeletedData;
    protected global::System.Web.UI.WebControls.Panel tbl_ShiftRoaster;
    protected global::System.Web.UI.WebControls.LinkButton btn_Modify;
    protected global::System.Web.UI.WebControls.LinkButton btn_Delete;
    protected global::System.Web.UI.WebControls.LinkButton btn_Restore;
    protected global::System.Web.UI.WebControls.LinkButton btn_PermanentDelete;
    protected global::System.Web.UI.WebControls.LinkButton btn_Back;
}
