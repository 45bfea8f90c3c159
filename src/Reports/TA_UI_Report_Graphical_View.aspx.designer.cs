// Controls of the page Reports/TA_UI_Report_Graphical_View.aspx that its class uses (declared here, the class does not declare them).
public partial class Reports_TA_UI_Report_Graphical_View
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl CloumnChart;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DoughnutChart;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PieChart;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl SplineChart;
    protected global::System.Web.UI.WebControls.DropDownList ddlReportType;
    protected global::System.Web.UI.HtmlControls.HtmlLink styleAdminLTE;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylebootstrap;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylecustom;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefontawesome;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefonts;
}
