public partial class System_Settings_SystemSetting_MailConfiguration
{
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lblMailId;
    protected global::System.Web.UI.WebControls.TextBox txtMailId;
    protected global::System.Web.UI.WebControls.RegularExpressionValidator RegVtxtMailId;
    protected global::System.Web.UI.WebControls.Label lblServerIP;
    protected global::System.Web.UI.WebControls.TextBox txtIPAddress;
    protected global::System.Web.UI.WebControls.Label lblSMTPPort;
    protected global::System.Web.UI.WebControls.TextBox txtSMTPPort;
    protected global::System.Web.UI.WebControls.Label lblSSLEnable;
    protected global::System.Web.UI.WebControls.RadioButton rbtnSSLYes;
    protected global::System.Web.UI.WebControls.RadioButton rbtnSSLNo;
    protected global::System.Web.UI.WebControls.Label lblAuthentication;
    protected global::System.Web.UI.WebControls.RadioButton rbtnAuthenticationYes;
    protected global::System.Web.UI.WebControls.RadioButton rbtnAuthenticationNo;
    protected global::System.Web.UI.WebControls.Label lblUserName;
    protected global::System.Web.UI.WebControls.TextBox txtUserName;
    protected global::System.Web.UI.WebControls.Label lblPassword;
    protected global::System.Web.UI.WebControls.TextBox txtPassword;
    protected global::System.Web.UI.WebControls.LinkButton btn_Add;
}
