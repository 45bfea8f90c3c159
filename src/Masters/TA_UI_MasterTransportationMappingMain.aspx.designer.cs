public partial class Master_TA_UI_MasterTransportationMappingMain
{
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_HeaderTransportation;
    protected global::System.Web.UI.WebControls.Label lbl_VehicleMaster;
    protected global::System.Web.UI.WebControls.Label lbl_RouteMaster;
}
