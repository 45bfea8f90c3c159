public partial class Default
{
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_HeaderCity;
    protected global::System.Web.UI.WebControls.Label lbl_IndicatesMandatoryFields;
    protected global::System.Web.UI.WebControls.Label lbl_CountryName;
    protected global::System.Web.UI.WebControls.DropDownList ddl_Country;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected global::System.Web.UI.WebControls.Label lbl_StateName;
    protected global::System.Web.UI.WebControls.DropDownList ddl_State;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected global::System.Web.UI.WebControls.HiddenField hdf_state;
    protected global::System.Web.UI.WebControls.Label lbl_CityName;
    protected global::System.Web.UI.WebControls.TextBox txt_CityName;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
    protected global::System.Web.UI.WebControls.LinkButton btn_add;
    protected global::System.Web.UI.WebControls.LinkButton btn_Cancel;
}
