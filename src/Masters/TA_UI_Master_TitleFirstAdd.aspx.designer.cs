public partial class Master_TA_UI_Master_TitleFirstAdd
{
    protected global::System.Web.UI.WebControls.Label lbl_HeaderDesignation;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_IndicatesMandatoryFieds;
    protected global::System.Web.UI.WebControls.Label lblCompany;
    protected global::System.Web.UI.WebControls.DropDownList ddlCompany;
    protected global::System.Web.UI.WebControls.Label lbl_DesignationName;
    protected global::System.Web.UI.WebControls.TextBox txt_TitleName;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator ReqValTitleName;
    protected global::System.Web.UI.WebControls.Label lbl_DesignationDescription;
    protected global::System.Web.UI.WebControls.TextBox txt_TitleDesc;
    protected global::System.Web.UI.WebControls.Label lbl_GradeName;
    protected global::System.Web.UI.WebControls.DropDownList ddl_Grade;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl trStatus;
    protected global::System.Web.UI.WebControls.Label lbl_LeavePolicy;
    protected global::System.Web.UI.WebControls.DropDownList ddl_Policy;
    protected global::System.Web.UI.WebControls.ValidationSummary ValSumRoute;
    protected global::System.Web.UI.WebControls.LinkButton btn_add;
    protected global::System.Web.UI.WebControls.LinkButton btn_cancel;
}
