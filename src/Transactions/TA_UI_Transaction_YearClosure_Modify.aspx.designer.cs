public partial class Transactions_TA_UI_Transaction_YearClosure_Modify
{
    protected System.Globalization.CultureInfo ci;
    protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolderYearClosure;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divEmployeeDetails;
    protected global::System.Web.UI.WebControls.Label lblYearClosureModify;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpCatagory, ddlEmpType;
    protected global::System.Web.UI.WebControls.Button btn_View;
}
