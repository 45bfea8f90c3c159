public partial class Masters_GetEmailIds
{
    protected global::System.Web.UI.HtmlControls.HtmlLink stylebootstrap;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefontawesome;
    protected global::System.Web.UI.HtmlControls.HtmlLink styleAdminLTE;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylecustom;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefonts;
    protected global::System.Web.UI.HtmlControls.HtmlLink styleselect2;
    protected global::System.Web.UI.HtmlControls.HtmlLink styleGrid;
    protected global::System.Web.UI.HtmlControls.HtmlLink styleAutocomp;
    protected global::System.Web.UI.ScriptManager upscript;
    protected global::UserControls_TA_uc_OrganizationLevels ucOrganizationLevel;
    protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolderLateEntry;
    protected global::System.Web.UI.UpdatePanel upOrgLevel;
    protected global::System.Web.UI.WebControls.Label lblError;
    protected global::System.Web.UI.WebControls.LinkButton butGo;
    protected global::System.Web.UI.WebControls.HiddenField hdnSelectRow;
    protected global::System.Web.UI.WebControls.HiddenField hdnGetAllid;
    protected global::System.Web.UI.WebControls.HiddenField hdnDeletedData;
    protected global::DevExpress.Web.ASPxGridView grv_Employee;
    protected global::System.Web.UI.WebControls.LinkButton btnAddCC;
    protected global::System.Web.UI.WebControls.LinkButton btnClear;
    protected global::System.Web.UI.WebControls.TextBox txtAddCC;
    protected global::System.Web.UI.WebControls.LinkButton btn_Ok;
    protected global::System.Web.UI.WebControls.LinkButton btn_Back;
    protected global::System.Web.UI.HtmlControls.HtmlForm aspnetForm;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlGetEmail;
}
