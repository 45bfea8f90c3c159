/*
 * Lets a user view and change the outgoing mail settings: sender address, SMTP host, port, SSL and
 * an optional login. On first load the values are read from appSettings entries in the site's
 * web.config and shown in the form. On save they are written back to that file and also passed to
 * ShiftExchange.InsertMailConfiguration, with the password encrypted by Cryptography.Encrypt. Each
 * request first builds a ResourceManager from the session language, and captions, client alerts
 * and messages all read from it. Users whose group lacks add privilege for right 106 are
 * redirected.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Drawing;
using System.Xml;
using System.Web.Configuration;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Text;
using Cryptographys;
public partial class System_Settings_SystemSetting_MailConfiguration : Base.BasePage
{

    #region "Global Declaration"

    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    cls_Common objcommon = new cls_Common();
    /// <summary>
    /// Set in every Page_Load before use; LoadStrings, the startup script and btn_Add_Click all
    /// read their text from it.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
   
    #endregion
    #region "page load"

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!Page.IsPostBack)
        {
            base.CheckPages(0);
            txtMailId.Focus();
        }

        // The language stored in session chooses the resource set, so all page text follows the
        // user's language.
        string _pageCulture = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(_pageCulture, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        //Common settings
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

         // Must come after rm and ci are assigned, since LoadStrings reads every caption from
         // them.
         LoadStrings(ci);
        string MessageText = "";
        MessageText += "<script language='javascript'>";
        // Hands four localized alert texts to the client-side SetAlertMessages, so browser-side
        // validation shows them in the user's language.
        MessageText += "SetAlertMessages('" + rm.GetString("Alert_EnterAdminEmailId", ci) + "','" + rm.GetString("Alert_EnterIPAddressHostName", ci) + "','" + rm.GetString("Alert_EnterPortNumber", ci) + "','" + rm.GetString("Alert_ConfirmSave", ci) + "');";
        MessageText += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", MessageText);
        // Runs on postbacks too, so a user without the right is redirected even when posting the
        // save button.
        UserRights();
        if (!IsPostBack)
        {
            // Only on first load, so a postback keeps what the user typed instead of reloading it
            // from web.config.
            LoadMailConfiguration();
            objcommon.menu("Configuration", "106");
        }
    }
    protected void btn_Add_Click(object sender, EventArgs e)
    {
        // User name and then password are required only when authentication is on; the script call
        // keeps the login fields enabled on the client when the page comes back with the message.
        if (rbtnAuthenticationYes.Checked == true)
        {
            if (txtUserName.Text.Trim() == string.Empty)
            { 
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "Javascript", "javascript:AuthenticateUserEnableDisable(1); ", true);
               
                Message(rm.GetString("Alert_EnterUserName", ci));
                return;
            }
            else if (txtPassword.Text.Trim() == string.Empty)
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "Javascript", "javascript:AuthenticateUserEnableDisable(1); ", true);
                
                Message(rm.GetString("Alert_EnterPassword", ci));
                return;
            }
        }

        try
        {
            // Writes the form's mail settings into web.config before the database save; an
            // exception here is rethrown, so nothing reaches the database if the file cannot be
            // written.
            OverwriteApplicationConnectionString(txtMailId.Text, "FromId");
            OverwriteApplicationConnectionString(txtIPAddress.Text, "SMTPClientHost");
        }
        catch (Exception ex)
        {
            throw ex;
        }

        
       // Radio choices become flags, e.g. SSL Yes gives 1 and No gives 0, the same mapping used
       // for web.config.
       int SSLStatus = 0;
        if (rbtnSSLYes.Checked == true)
        {
            SSLStatus = 1;
        }
       int AuthenticateStatus = 0;
       if (rbtnAuthenticationYes.Checked == true)
       {
           AuthenticateStatus = 1;
       }
       string PasswordReverseString = string.Empty;
        // An empty password box is stored as an empty string rather than as an encrypted value.
        if (txtPassword.Text != string.Empty)
        {
            PasswordReverseString = Cryptography.Encrypt(txtPassword.Text.Trim(), "ENCRYPTION_KEY_PLACEHOLDER"); 
        }
       ShiftExchange objShift = new ShiftExchange();
       objShift.InsertMailConfiguration(txtMailId.Text, txtIPAddress.Text, txtSMTPPort.Text, SSLStatus, AuthenticateStatus, txtUserName.Text, PasswordReverseString);
       // Shows the success alert and then sends the user to ../Index.aspx.
       MessageWithRedirect(rm.GetString("Alert_MailConfigurationSavedSuccessfully", ci), "../Index.aspx");
    }
    #endregion

    #region "methods" 

    /// <summary>
    /// Loads web.config as plain XML, sets the value attribute of each add element whose key
    /// matches a mail setting, and saves the file. Values are taken from the form controls. Keys
    /// not already present are not created.
    /// </summary>
    public void OverwriteApplicationConnectionString(String ConnStr, String strValue)
    {
        XmlDocument doc = new XmlDocument();
        // Clearing the resolver stops Load from fetching external DTDs or entities.
        doc.XmlResolver = null;
        string Path = WebConfigurationManager.OpenWebConfiguration(this.Request.ApplicationPath).FilePath;
        doc.Load(Path);

        // Only appSettings nested in a location element match this path; a top-level appSettings
        // section is left untouched.
        XmlNodeList nodes = doc.SelectNodes("configuration/location/appSettings/add");
        for (int i = 0; i < nodes.Count; i++)
        {
            XmlAttribute nodekey = nodes[i].Attributes["key"];
            XmlAttribute nodevalue = nodes[i].Attributes["value"];

           if (nodekey.Value == "FromId")
            {
                nodevalue.Value = txtMailId.Text;
            }
           if (nodekey.Value == "SMTPClientHost")
           {
               nodevalue.Value = txtIPAddress.Text;
           }
           if (nodekey.Value == "SMTPPort")
           {
               nodevalue.Value = txtSMTPPort.Text;
           }
           if (nodekey.Value == "SSLEnable")
           {
               int? SSLStatus = 0;
               if (rbtnSSLYes.Checked == true)
               {
                   SSLStatus = 1;
               }
               nodevalue.Value = SSLStatus.ToString();
           }
           if (nodekey.Value == "MailAuthentication")
           {
               int? AuthenticateStatus = 0;
               if (rbtnAuthenticationYes.Checked == true)
               {
                   AuthenticateStatus = 1;
               }
               nodevalue.Value = AuthenticateStatus.ToString();
           }

           if (nodekey.Value == "MailAuthenticateUser")
           {
               // With authentication off, the stored user name and password are cleared, so no old
               // login stays in the file.
               if (rbtnAuthenticationNo.Checked == true)
               {
                   nodevalue.Value = string.Empty;
               }
               else
               {
                   nodevalue.Value = txtUserName.Text;
               }
               
           }
           if (nodekey.Value == "MailAuthenticatePassword")
           {
               if (rbtnAuthenticationNo.Checked == true)
               {
                   nodevalue.Value = string.Empty;
               }
               else
               {
                   // Uses the same Encrypt call and key as the database copy in btn_Add_Click.
                   nodevalue.Value = Cryptographys.Cryptography.Encrypt(txtPassword.Text.Trim(), "ENCRYPTION_KEY_PLACEHOLDER");
               }
              
           }
       }


        // Writing web.config makes ASP.NET restart the application.
        doc.Save(Path);
    }
    /// <summary>
    /// Fills the form from the same appSettings entries that OverwriteApplicationConnectionString
    /// writes. The password is never read back, so its box starts empty.
    /// </summary>
    private void LoadMailConfiguration()
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        string Path = WebConfigurationManager.OpenWebConfiguration(this.Request.ApplicationPath).FilePath;
        doc.Load(Path);

        XmlNodeList nodes = doc.SelectNodes("configuration/location/appSettings/add");
        for (int i = 0; i < nodes.Count; i++)
        {
            XmlAttribute nodekey = nodes[i].Attributes["key"];
            XmlAttribute nodevalue = nodes[i].Attributes["value"];


            if (nodekey.Value == "FromId")
            {
                txtMailId.Text = nodevalue.Value.ToString();

            }
           

            if (nodekey.Value == "SMTPClientHost")
            {
                txtIPAddress.Text = nodevalue.Value.ToString();
            }
            if (nodekey.Value == "SMTPPort")
            {
                txtSMTPPort.Text = nodevalue.Value.ToString();
            }
            if (nodekey.Value == "SSLEnable")
            {
                // Only the exact text "0" means off; any other value, such as "1", selects Yes.
                if (nodevalue.Value.ToString() == "0")
                {
                    rbtnSSLNo.Checked = true;
                }
                else
                {
                    rbtnSSLYes.Checked = true;
                }
               
            }

            if (nodekey.Value == "MailAuthentication")
            {
                if (nodevalue.Value.ToString() == "0")
                {
                    rbtnAuthenticationNo.Checked = true;
                    // With authentication off, both login boxes are greyed and the user name box
                    // is disabled to match the No choice.
                    txtUserName.BackColor = System.Drawing.ColorTranslator.FromHtml("#d3dbe7");
                    txtPassword.BackColor = System.Drawing.ColorTranslator.FromHtml("#d3dbe7");
                    txtUserName.Enabled = false;
                }
                else
                {
                    rbtnAuthenticationYes.Checked = true;

                    txtUserName.Enabled = true;
                }
                
            }

            if (nodekey.Value == "MailAuthenticateUser")
            {
               txtUserName.Text = nodevalue.Value.ToString();
            }

        }
    }

    #endregion
    /// <summary>
    /// Both Yes/No radio pairs share the same two resource strings.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        lbl_Header.Text = rm.GetString("System_MailConfiguration", ci);
        lblUserName.Text= rm.GetString("EmployeeMaster_UserName", ci);
        lblPassword.Text= rm.GetString("Caption_Password", ci);
        lblMailId.Text = rm.GetString("Admin_Mail_Id", ci);
        lblServerIP.Text = rm.GetString("ServerIP_HostName", ci);
        lblSMTPPort.Text = rm.GetString("SMTP_Port", ci);
        lblSSLEnable.Text = rm.GetString("SSL_Enable", ci);
        lblAuthentication.Text = rm.GetString("Authentication", ci); 
        rbtnAuthenticationNo.Text = rm.GetString("ShiftSetting_No", ci);
        rbtnAuthenticationYes.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnSSLNo.Text = rm.GetString("ShiftSetting_No", ci);
        rbtnSSLYes.Text = rm.GetString("ShiftSetting_Yes", ci);

        RegVtxtMailId.ErrorMessage = rm.GetString("Alert_EnterValidEmailId", ci);
    }
    void UserRights()
    {
        // Checks the session user group against right 106 with add privilege; an empty first table
        // means the group lacks it.
        ds_Checkuser = objCheckUser.checkRights(106, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");

        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("SystemLandingPage.aspx");
        }
    }
}
