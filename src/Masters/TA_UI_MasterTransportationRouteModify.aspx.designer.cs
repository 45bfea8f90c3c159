public partial class Master_TA_UI_MasterTransportationRouteModify
{
    protected global::System.Web.UI.WebControls.Label lbl_HeaderTransportationRoute;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_IndicatesMandatoryFields;
    protected global::System.Web.UI.WebControls.Label lbl_VehicleNo;
    protected global::System.Web.UI.WebControls.DropDownList ddl_VehicleNo;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected global::System.Web.UI.WebControls.Label lbl_RouteName;
    protected global::System.Web.UI.WebControls.TextBox txt_RouteName;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
    protected global::System.Web.UI.WebControls.Label lbl_RouteDescription;
    protected global::System.Web.UI.WebControls.TextBox txtRouteDesc;
    protected global::System.Web.UI.WebControls.LinkButton btn_Modify;
    protected global::System.Web.UI.WebControls.LinkButton btn_Cancel;
}
