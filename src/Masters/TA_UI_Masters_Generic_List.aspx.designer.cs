public partial class Masters_TA_UI_Masters_Generic_List
{
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_HeaderGeneric;
    protected global::System.Web.UI.WebControls.Label lbl_CountryMaster;
    protected global::System.Web.UI.WebControls.Label lbl_StateMaster;
    protected global::System.Web.UI.WebControls.Label lbl_CityMaster;
    protected global::System.Web.UI.WebControls.Label lbl_GradeMaster;
    protected global::System.Web.UI.WebControls.Label lbl_Religion;
}
