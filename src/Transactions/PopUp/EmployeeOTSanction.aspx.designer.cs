/// <summary>Controls of web/Transactions/PopUp/EmployeeOTSanction.aspx.</summary>
public partial class Transactions_PopUp_EmployeeOTSanction
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlOTpop, Div1;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylebootstrap, stylefontawesome, styleAdminLTE, stylecustom, styledatepicker3, styledaterangepicker;
    protected global::System.Web.UI.HtmlControls.HtmlForm aspnetForm;
    protected global::System.Web.UI.WebControls.Label lblheader, lblle1;
    protected global::System.Web.UI.WebControls.GridView grv_EmployeeOTSanction;
    protected global::System.Web.UI.WebControls.LinkButton btn_Approved, btn_Forwarded, btn_Pending, btn_Reject;
}
