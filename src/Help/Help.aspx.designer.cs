public partial class Help_Help
{
    protected global::System.Web.UI.WebControls.Label lbl_Header;

    protected global::System.Web.UI.WebControls.SiteMapPath site;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl accordion;
}
