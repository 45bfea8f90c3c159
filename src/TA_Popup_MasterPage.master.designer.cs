public partial class TA_Popup_MasterPage
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl MasReportHtml;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylebootstrap;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefontawesome;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylebuild;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylejvectormap;
    protected global::System.Web.UI.HtmlControls.HtmlLink styleAdminLTE;
    protected global::System.Web.UI.HtmlControls.HtmlLink styleallskins;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylecustom;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefonts;
    protected global::System.Web.UI.HtmlControls.HtmlLink styledatepicker3;
    protected global::System.Web.UI.HtmlControls.HtmlLink styledaterangepicker;
    protected global::System.Web.UI.HtmlControls.HtmlLink styleProgressBar;
    protected global::System.Web.UI.HtmlControls.HtmlLink styleselect2;
    protected global::System.Web.UI.HtmlControls.HtmlLink styleAutocomp;
}
