/// <summary>Controls of web/Transactions/PopUp/EmployeeOTCompOffSanction.aspx.</summary>
public partial class Transactions_PopUp_EmployeeOTCompOffSanction
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlEmpOTcomp, dvSanction;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylebootstrap, stylefontawesome, styleAdminLTE, stylecustom, stylefonts, styledatepicker3, styledaterangepicker;
    protected global::System.Web.UI.HtmlControls.HtmlForm aspnetForm;
    protected global::System.Web.UI.WebControls.Label lblheader;
    protected global::System.Web.UI.WebControls.GridView grv_EmployeeOverTimeDetails;
    protected global::System.Web.UI.WebControls.LinkButton btn_Approved, btn_Reject;
}
