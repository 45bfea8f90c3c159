public partial class Transactions_TA_UI_Transactions_SwipesHandling
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlSwipesList;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylebootstrap;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefontawesome;
    protected global::System.Web.UI.HtmlControls.HtmlLink styleAdminLTE;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylecustom;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefonts;
    protected global::System.Web.UI.HtmlControls.HtmlForm aspnetForm;
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.GridView grd;
    protected global::System.Web.UI.WebControls.LinkButton btnVoid;
    protected global::System.Web.UI.WebControls.LinkButton btnUnVoid;
}
