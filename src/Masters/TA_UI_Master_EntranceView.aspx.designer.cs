public partial class Masters_TA_UI_Master_EntranceView
{
    protected global::System.Web.UI.HtmlControls.HtmlLink stylebootstrap;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefontawesome;
    protected global::System.Web.UI.HtmlControls.HtmlLink styleAdminLTE;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylecustom;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefonts;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylebuild;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlEntrance;
    protected global::System.Web.UI.WebControls.Label lbl_EntranceMaster;
    protected global::System.Web.UI.WebControls.Label lbl_OrganizationLevel;
    protected global::System.Web.UI.WebControls.Label lbl_OrgLevel;
    protected global::System.Web.UI.WebControls.Label lbl_EntranceName1;
    protected global::System.Web.UI.WebControls.Label lbl_EntranceName;
    protected global::System.Web.UI.WebControls.Label lbl_EntranceDescription1;
    protected global::System.Web.UI.WebControls.Label lbl_EntranceDescription;
    protected global::System.Web.UI.WebControls.Label lbl_NoOfINTerminals1;
    protected global::System.Web.UI.WebControls.Label lbl_NoOfINTerminals;
    protected global::System.Web.UI.WebControls.Table Table1;
    protected global::System.Web.UI.WebControls.Label lbl_NoOfOUTTerminals1;
    protected global::System.Web.UI.WebControls.Label lbl_NoOfOUTTerminals;
    protected global::System.Web.UI.WebControls.Table Table2;
    protected global::System.Web.UI.WebControls.Button btn_modify;
    protected global::System.Web.UI.WebControls.Button btn_delete;
    protected global::System.Web.UI.WebControls.Button btn_Restore;
    protected global::System.Web.UI.WebControls.Button btn_PermanentDelete;
    protected global::System.Web.UI.WebControls.Button btn_cancel;
}
