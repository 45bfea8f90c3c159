public partial class Master_TA_UI_MasterTransportationVehicleView
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlTransVehicle;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylebootstrap;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefontawesome;
    protected global::System.Web.UI.HtmlControls.HtmlLink styleAdminLTE;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylecustom;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefonts;
    protected global::System.Web.UI.WebControls.Label lbl_TransportationVehicle;
    protected global::System.Web.UI.WebControls.Label lbl_VehicleNo;
    protected global::System.Web.UI.WebControls.Label lblVehNo;
    protected global::System.Web.UI.WebControls.Label lbl_VehicleDescription;
    protected global::System.Web.UI.WebControls.Label lblVehDesc;
    protected global::System.Web.UI.WebControls.Label lblDeleted;
    protected global::System.Web.UI.WebControls.Label lblDeletedData;
    protected global::System.Web.UI.WebControls.LinkButton btn_Modify;
    protected global::System.Web.UI.WebControls.LinkButton btn_Delete;
    protected global::System.Web.UI.WebControls.LinkButton btn_Restore;
    protected global::System.Web.UI.WebControls.LinkButton btn_PermanentDelete;
    protected global::System.Web.UI.WebControls.LinkButton btn_Cancel;
}
