public partial class Masters_TA_UI_Master_ShiftPatternModify
{
    protected global::System.Web.UI.WebControls.Label lbl_HeaderShiftPattern;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_IndicatesMandatoryFields;
    protected global::System.Web.UI.WebControls.Label lblCompany;
    protected global::System.Web.UI.WebControls.Label lblCompanyName;
    protected global::System.Web.UI.WebControls.Label lbl_PatternName;
    protected global::System.Web.UI.WebControls.TextBox lblPattern_Name;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected global::System.Web.UI.WebControls.Label lbl_NumberOfDays;
    protected global::System.Web.UI.WebControls.Label lblNoDays;
    protected global::System.Web.UI.WebControls.DropDownList ddl_NoDays;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected global::System.Web.UI.WebControls.HiddenField hdf_ShiftPatternId;
    protected global::System.Web.UI.WebControls.LinkButton butSelect;
    protected global::System.Web.UI.WebControls.Panel Table1;
    protected global::System.Web.UI.WebControls.LinkButton btn_Modify;
    protected global::System.Web.UI.WebControls.LinkButton btn_Delete;
    protected global::System.Web.UI.WebControls.LinkButton btn_Cancel;
}
