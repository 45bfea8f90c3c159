public partial class Transactions_AjaxRemainingNoOfEncashmentDays
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
