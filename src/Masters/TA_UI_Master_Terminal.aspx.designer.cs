public partial class Masters_TA_UI_Master_Terminal
{
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_TerminalMaster;
    protected global::System.Web.UI.WebControls.LinkButton btn_add;
    protected global::System.Web.UI.WebControls.LinkButton btn_Delete;
    protected global::System.Web.UI.WebControls.LinkButton btn_Restore;
    protected global::System.Web.UI.WebControls.LinkButton btn_PermanentDelete;
    protected global::System.Web.UI.WebControls.LinkButton btn_Cancel;
    protected global::System.Web.UI.WebControls.LinkButton btnsync;
    protected global::System.Web.UI.WebControls.Label lblDataView;
    protected global::System.Web.UI.WebControls.HiddenField hdnSelectRow;
    protected global::System.Web.UI.WebControls.HiddenField hdnGetAllid;
    protected global::System.Web.UI.WebControls.HiddenField hdnDeletedData;
    protected global::DevExpress.Web.ASPxGridView gv_Terminal;
    protected global::System.Web.UI.WebControls.Label lblDeviceList;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divNoOfTer;
    protected global::System.Web.UI.WebControls.Label lblNoOfTerminal;
    protected global::System.Web.UI.WebControls.GridView gvDeviceList;
}
