public partial class Transactions_TA_UI_Transaction_DataReprocessing
{
    protected global::System.Web.UI.WebControls.Label lbl_Header, lblLoading, lblError, lblSelectEmployee, lbl_SelectedEmployees, lbl_ScheduleFrom, lbl_ScheduleTo, lbl_IndicatesMandatoryFields;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.HiddenField Hidden1;
    protected global::System.Web.UI.WebControls.Button btn_Add, btn_Save, btn_Cancel;
    protected global::System.Web.UI.WebControls.GridView grv_Employees;
    protected global::System.Web.UI.WebControls.TextBox txt_StartDate, txt_ToDate;
    protected global::System.Web.UI.WebControls.CustomValidator CustomValidator1, CustomValidator3;
}
