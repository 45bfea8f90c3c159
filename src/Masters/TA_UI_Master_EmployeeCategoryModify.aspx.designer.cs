public partial class Masters_TA_UI_Master_EmployeeCategoryModify_Angler
{
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_IndicatesMandatoryFields;
    protected global::System.Web.UI.WebControls.Label lbl_Category;
    protected global::System.Web.UI.WebControls.TextBox txtCategory;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
    protected global::System.Web.UI.WebControls.Label lbl_MonToSatWorkHrs;
    protected global::System.Web.UI.WebControls.TextBox txt_MonToSatWorkHrs;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected global::System.Web.UI.WebControls.Label lbl_SatWorkHrs;
    protected global::System.Web.UI.WebControls.TextBox txt_SatWorkHrs;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divSatWorkHrs;
    protected global::System.Web.UI.WebControls.Label lbl_WeekdayWorkHrs;
    protected global::System.Web.UI.WebControls.TextBox txt_WeekdayWorkHrs;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
    protected global::System.Web.UI.WebControls.Label lblArmisHrs;
    protected global::System.Web.UI.WebControls.TextBox txt_ArmisHrs;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divArmisHrs;
    protected global::System.Web.UI.WebControls.Label lblFlexibleTimings;
    protected global::System.Web.UI.WebControls.RadioButton rbtnFlexibleYes;
    protected global::System.Web.UI.WebControls.RadioButton rbtnFlexibleNo;
    protected global::System.Web.UI.WebControls.LinkButton btn_save;
    protected global::System.Web.UI.WebControls.LinkButton btn_Cancel;
    protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
}
