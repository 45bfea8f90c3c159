public partial class Transactions_TA_UI_Transactions_YearClosure
{
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.LinkButton btn_add;
}
