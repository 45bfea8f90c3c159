public partial class Masters_TA_UI_Master_GradeView
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlGradeView;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylebootstrap;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefontawesome;
    protected global::System.Web.UI.HtmlControls.HtmlLink styleAdminLTE;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylecustom;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefonts;
    protected global::System.Web.UI.WebControls.Label lbl_HeaderGrade;
    protected global::System.Web.UI.WebControls.Label lbl_GradeName1;
    protected global::System.Web.UI.WebControls.Label lbl_GradeName;
    protected global::System.Web.UI.WebControls.Label lbl_GradeLevel1;
    protected global::System.Web.UI.WebControls.Label lbl_GradeLevel;
    protected global::System.Web.UI.WebControls.Label lbl_DeleteStatus_Main;
    protected global::System.Web.UI.WebControls.Label lbl_DeleteStatus;
    protected global::System.Web.UI.WebControls.LinkButton btn_Modify;
    protected global::System.Web.UI.WebControls.LinkButton btn_Delete;
    protected global::System.Web.UI.WebControls.LinkButton btn_Restore;
    protected global::System.Web.UI.WebControls.LinkButton btn_PermanentDelete;
    protected global::System.Web.UI.WebControls.LinkButton btn_Cancel;
}
