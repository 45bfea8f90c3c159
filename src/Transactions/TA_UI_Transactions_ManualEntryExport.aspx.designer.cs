public partial class Transactions_TA_UI_Transactions_ManualEntryExport
{
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.HiddenField Hidden1;
    protected global::System.Web.UI.WebControls.Label lblFilter;
    protected global::System.Web.UI.WebControls.Label lblTimePeriod;
    protected global::System.Web.UI.WebControls.Label lblStartDate;
    protected global::System.Web.UI.WebControls.TextBox txtStartDate;
    protected global::System.Web.UI.WebControls.Label lblEndDate;
    protected global::System.Web.UI.WebControls.TextBox txtEndDate;
    protected global::System.Web.UI.WebControls.Label lbl_EmployeeId;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeId;
    protected global::System.Web.UI.WebControls.Label lbl_EmployeeName;
    protected global::System.Web.UI.WebControls.TextBox txt_EmpName;
    protected global::System.Web.UI.WebControls.Label lblStatus;
    protected global::System.Web.UI.WebControls.DropDownList ddlManualEntryStatus;
    protected global::System.Web.UI.WebControls.Label lbl_ExportMode;
    protected global::System.Web.UI.WebControls.DropDownList ddlExport;
    protected global::System.Web.UI.WebControls.Label lblMandatoryFields;
    protected global::System.Web.UI.WebControls.LinkButton btnExport;
    protected global::System.Web.UI.WebControls.LinkButton btn_Cancel;
    protected global::DevExpress.Web.ASPxGridView gvManualEntryExport;
    protected global::DevExpress.Web.ASPxGridViewExporter expShiftExport;
}
