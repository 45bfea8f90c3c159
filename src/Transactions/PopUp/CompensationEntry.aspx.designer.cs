public partial class Transactions_PopUp_CompensationEntry
{
    protected global::System.Web.UI.HtmlControls.HtmlForm aspnetForm;
    protected global::System.Web.UI.WebControls.HiddenField hdnTxtField;
    protected global::System.Web.UI.WebControls.HiddenField hdnEmployeeCodeId;
    protected global::System.Web.UI.WebControls.Button butGo;
    protected global::System.Web.UI.WebControls.Button btn_done1;
    protected global::System.Web.UI.WebControls.Label lbl_Error;
    protected global::System.Web.UI.WebControls.GridView grv_Shift;
}
