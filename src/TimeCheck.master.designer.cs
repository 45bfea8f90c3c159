/// <summary>Controls of web/TimeCheck.master.</summary>
public partial class TimeCheck
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl MasHtml;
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
    protected global::System.Web.UI.HtmlControls.HtmlImage IMG1;
    protected global::System.Web.UI.HtmlControls.HtmlImage IMG2;
    protected global::System.Web.UI.WebControls.Label lbl_user;
    protected global::System.Web.UI.WebControls.Label lbl_User2;
    protected global::System.Web.UI.WebControls.Label lbl_Login;
    protected global::System.Web.UI.WebControls.LinkButton lbtn_logout;
    protected global::System.Web.UI.WebControls.Label lbl_OT_Comp;
    protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl MainMenu;
    protected global::System.Web.UI.WebControls.Label lblYear;
    protected global::System.Web.UI.WebControls.Label lblYearData;
}
