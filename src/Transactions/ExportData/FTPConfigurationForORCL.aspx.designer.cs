public partial class Transactions_ExportData_FTPConfigurationForORCL
{
    protected global::System.Web.UI.WebControls.TextBox txtAddress;
    protected global::System.Web.UI.WebControls.TextBox txtUserName;
    protected global::System.Web.UI.WebControls.TextBox txtPassword;
    protected global::System.Web.UI.WebControls.TextBox txtPort;
    protected global::System.Web.UI.WebControls.LinkButton btnSave;
}
