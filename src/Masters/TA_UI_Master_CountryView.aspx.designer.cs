public partial class Masters_TA_UI_Master_CountryView
{
    protected global::System.Web.UI.HtmlControls.HtmlLink stylebootstrap;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefontawesome;
    protected global::System.Web.UI.HtmlControls.HtmlLink styleAdminLTE;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylecustom;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefonts;
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.WebControls.Label lbl_CountryName;
    protected global::System.Web.UI.WebControls.Label lbl_Country;
    protected global::System.Web.UI.WebControls.Label lbl_DeleteStatus_Main;
    protected global::System.Web.UI.WebControls.Label lbl_DeleteStatus;
    protected global::System.Web.UI.WebControls.Button btn_Modify;
    protected global::System.Web.UI.WebControls.Button btn_Restore;
    protected global::System.Web.UI.WebControls.Button btn_Delete;
    protected global::System.Web.UI.WebControls.Button btn_PermanentDelete;
    protected global::System.Web.UI.WebControls.Button btn_Cancel;
    protected global::System.Web.UI.WebControls.Label lbl_HeaderCountry;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlCountry;
}
