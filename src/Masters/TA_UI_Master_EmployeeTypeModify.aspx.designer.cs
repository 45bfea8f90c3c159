public partial class Masters_TA_UI_Master_EmployeeTypeModify
{
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_IndicatesMandatoryFields;
    protected global::System.Web.UI.WebControls.Label lbl_Type;
    protected global::System.Web.UI.WebControls.TextBox txtType;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
    protected global::System.Web.UI.WebControls.Label lblFlexibleTimings;
    protected global::System.Web.UI.WebControls.RadioButton rbtnFlexibleYes;
    protected global::System.Web.UI.WebControls.RadioButton rbtnFlexibleNo;
    protected global::System.Web.UI.WebControls.LinkButton btn_save;
    protected global::System.Web.UI.WebControls.LinkButton btn_Cancel;
    protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
}
