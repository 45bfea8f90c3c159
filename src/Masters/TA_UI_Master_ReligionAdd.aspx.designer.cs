public partial class Masters_TA_UI_Master_ReligionAdd
{
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.Label lbl_Man;
    protected global::System.Web.UI.WebControls.Label lbl_ReligionName;
    protected global::System.Web.UI.WebControls.TextBox txt_ReligionName;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_Religion;
    protected global::System.Web.UI.WebControls.Label lbl_ReligionDescription;
    protected global::System.Web.UI.WebControls.TextBox txt_ReligionDescription;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_Description;
    protected global::System.Web.UI.WebControls.LinkButton btn_save;
    protected global::System.Web.UI.WebControls.LinkButton btn_cancel;
}
