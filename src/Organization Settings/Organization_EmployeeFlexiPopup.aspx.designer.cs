/// <summary>The controls of the page's markup that its code uses.</summary>
public partial class Organization_Settings_Organization_EmployeeFlexiPopup
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlFlexi;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylebootstrap;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefontawesome;
    protected global::System.Web.UI.HtmlControls.HtmlLink styleAdminLTE;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylecustom;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefonts;
    protected global::System.Web.UI.HtmlControls.HtmlForm aspnetForm;
    protected global::System.Web.UI.WebControls.Label lblErr;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divModuleHeading;
    protected global::System.Web.UI.WebControls.Label lblFlexibleHoursApplicability;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divFlexiPopup;
    protected global::System.Web.UI.WebControls.Label lblSelect;
    protected global::System.Web.UI.WebControls.DropDownList ddlChoice;
    protected global::System.Web.UI.WebControls.LinkButton btnSearch;
    protected global::System.Web.UI.WebControls.GridView grd;
    protected global::System.Web.UI.WebControls.Button btnFlexi;
    protected global::System.Web.UI.WebControls.Button btnNonFlexi;
}
