public partial class Master_TA_UI_Master_PunchTypes_View
{
    protected global::System.Web.UI.HtmlControls.HtmlLink stylebootstrap;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefontawesome;
    protected global::System.Web.UI.HtmlControls.HtmlLink styleAdminLTE;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylecustom;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefonts;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlPunchType;
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.Label lbl_TerminalId_Main;
    protected global::System.Web.UI.WebControls.Label lbl_TerminalId;
    protected global::System.Web.UI.WebControls.Label lbl_PunchType_Main;
    protected global::System.Web.UI.WebControls.Label lbl_PunchType;
    protected global::System.Web.UI.WebControls.Label lbl_Value_Main;
    protected global::System.Web.UI.WebControls.Label lbl_Value;
    protected global::System.Web.UI.WebControls.Label lbl_DeleteStatus_Main;
    protected global::System.Web.UI.WebControls.Label lbl_DeleteStatus;
    protected global::System.Web.UI.WebControls.LinkButton btn_Modify;
    protected global::System.Web.UI.WebControls.LinkButton btn_delete;
    protected global::System.Web.UI.WebControls.LinkButton btn_Restore;
    protected global::System.Web.UI.WebControls.LinkButton btn_PermanentDelete;
    protected global::System.Web.UI.WebControls.LinkButton btn_cancel;
}
