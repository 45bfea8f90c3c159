public partial class Transactions_TA_UI_Transaction_ShiftAllocationDelete
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMultiple;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divSingle;
    protected global::System.Web.UI.WebControls.HiddenField Hidden1;
    protected global::System.Web.UI.WebControls.Button btn_Add;
    protected global::System.Web.UI.WebControls.Button btn_Cancel;
    protected global::System.Web.UI.WebControls.Button btn_Delete;
    protected global::System.Web.UI.WebControls.Button btn_ShiftAllocationView;
    protected global::System.Web.UI.WebControls.CustomValidator CustomValidator1;
    protected global::System.Web.UI.WebControls.CustomValidator CustomValidator3;
    protected global::System.Web.UI.WebControls.GridView grv_Employees;
    protected global::System.Web.UI.WebControls.Label lblAllocationType;
    protected global::System.Web.UI.WebControls.Label lblDataView;
    protected global::System.Web.UI.WebControls.Label lblEmployeeCode;
    protected global::System.Web.UI.WebControls.Label lblError;
    protected global::System.Web.UI.WebControls.Label lblLoading;
    protected global::System.Web.UI.WebControls.Label lblSelectEmployee;
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.Label lbl_IndicatesMandatoryFields;
    protected global::System.Web.UI.WebControls.Label lbl_ScheduleFrom;
    protected global::System.Web.UI.WebControls.Label lbl_ScheduleTo;
    protected global::System.Web.UI.WebControls.Label lbl_SelectedEmployees;
    protected global::System.Web.UI.WebControls.RadioButton rbtnMultiple;
    protected global::System.Web.UI.WebControls.RadioButton rbtnSingle;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.TextBox txt_StartDate;
    protected global::System.Web.UI.WebControls.TextBox txt_ToDate;
}
