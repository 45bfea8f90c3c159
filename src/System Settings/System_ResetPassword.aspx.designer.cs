public partial class System_Settings_System_ResetPassword
{
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lblResetPassword;
    protected global::System.Web.UI.WebControls.Label lblMandatory;
    protected global::System.Web.UI.WebControls.Label lbl_EmpId;
    protected global::System.Web.UI.WebControls.TextBox txt_EmployeeId;
    protected global::System.Web.UI.WebControls.LinkButton btn_Search;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected global::System.Web.UI.WebControls.LinkButton btn_Reset1;
}
