public partial class Transactions_TA_UI_Transactions_DataProcess
{
    protected global::System.Web.UI.WebControls.Button btn_Submit;
    protected global::System.Web.UI.WebControls.Label lblMessage;
}
