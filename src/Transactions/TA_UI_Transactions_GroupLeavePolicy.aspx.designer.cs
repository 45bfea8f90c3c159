public partial class TA_UI_Transactions_GroupLeavePolicy
{
    protected global::System.Web.UI.WebControls.Label lblError, lblLeavePolicy, lbl_Header, lbl_SelectedEmployees, lbl_IndicatesMandatoryFields, lbl_ScheduleTo, lbl_ScheduleFrom, lbl_PolicyName1, lblLoading, lblSelectEmployee;
    protected global::System.Web.UI.WebControls.Button btn_Add, btn_Save, btn_Cancel;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.HiddenField Hidden1, hdf_PolVal, PolicyExistsEmployees;
    protected global::System.Web.UI.WebControls.TextBox txt_StartDate, txt_ToDate;
    protected global::System.Web.UI.WebControls.DropDownList ddl_LeavePolicy;
    protected global::System.Web.UI.WebControls.GridView grv_Employees;
}
