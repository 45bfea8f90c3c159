using System.Web.UI.WebControls;

public partial class System_Settings_SystemSetting_ViewLicenseInfo
{
    protected Label lbl_Header;
    protected SiteMapPath site;
    protected Label lblVT;
    protected Label lblVersionType;
    protected Label lblNoConcurrentUser;
    protected TextBox txtNoConcurrentUser;
    protected Label lblNoemployee;
    protected TextBox txtNoEmployee;
    protected Label lblNoOfTerminal;
    protected TextBox txtNoOfTerminal;
    protected Label lblLicGenDate;
    protected TextBox txtLicGenDate;
    protected Label lblExpiryDate;
    protected TextBox txtExpiryDate;
    protected LinkButton btnBack;
}
