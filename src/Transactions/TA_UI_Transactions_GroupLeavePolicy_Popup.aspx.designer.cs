public partial class Transactions_TA_UI_Transactions_GroupLeavePolicy_Popup
{
    protected global::System.Web.UI.HtmlControls.HtmlForm aspnetForm;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlSelectpop, divShift;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylebootstrap, stylefontawesome, styleAdminLTE, stylecustom, stylefonts, styleAutocomp, styleselect2;
    protected global::System.Web.UI.WebControls.Label lblError, lblLeavePolicy, lblDesignation, lblEmployeeName, lblEmployeeId, lblFilter, lbl_IndicatesMandatoryFields;
    protected global::System.Web.UI.WebControls.GridView grv_Shift;
    protected global::System.Web.UI.WebControls.Button btn_done1, butGo;
    protected global::System.Web.UI.WebControls.DropDownList ddlLeavePolicy, ddlDesignation;
    protected global::System.Web.UI.WebControls.TextBox txtEmpCodeID, txtEmployeeName;
}
