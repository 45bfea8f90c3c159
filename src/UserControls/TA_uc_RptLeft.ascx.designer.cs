public partial class UserControls_TA_uc_RptLeft
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl mnu;
}
