public partial class Transactions_TA_UI_Transactions_MonthClosure
{
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.LinkButton btn_add;
    protected global::DevExpress.Web.ASPxGridView grv_MonthClosure;
}
