public partial class Master_TA_UI_Master_PunchTypes_Modify
{
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.Label lbl_man;
    protected global::System.Web.UI.WebControls.Label lbl_TerminalId;
    protected global::System.Web.UI.WebControls.DropDownList ddl_TerminalId;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
    protected global::System.Web.UI.WebControls.Label lbl_PunchTypes;
    protected global::System.Web.UI.WebControls.DropDownList ddl_PunchTypes;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected global::System.Web.UI.WebControls.Label lbl_Value;
    protected global::System.Web.UI.WebControls.TextBox txt_Value;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected global::System.Web.UI.WebControls.LinkButton btn_add;
    protected global::System.Web.UI.WebControls.LinkButton btn_Cancel;
}
