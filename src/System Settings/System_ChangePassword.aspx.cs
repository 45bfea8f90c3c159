/*
 * Lets a signed-in employee replace their password. On each load the page checks the user group's
 * modify right for item 54, takes label and validator text from a resource set named by the
 * session's active language, and reads the employee id from session. Saving hashes the typed old
 * password with PasswordEncryption, asks objcommon.CheckPassword about it, and stores the hash of
 * the new password only on a nonzero result. Either outcome registers a localized alert and clears
 * all three boxes. Page_Load must run before the click handler, because rm, ci and EmployeeId are
 * instance fields rebuilt on every request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Threading;

public class System_Settings_System_ChangePassword : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected Label lbl_Header;
    protected SiteMapPath site;
    protected Label lblMandatory;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lbl_OldPass;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected TextBox txt_OldPassword;
    protected Label lbl_Newpass;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected TextBox txt_NewPassword;
    protected Label lbl_ConfirmPassword;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected CompareValidator CompareValidator1;
    protected TextBox txt_ConfirmPassword;
    protected ValidationSummary ValidationSummary1;
    protected LinkButton btn_Add;
    protected Label lblImportant;
    protected Label lblChangePassCon1;
    protected Label lblChangePassCon2;
    protected Label lblChangePassCon3;

    cls_Common objcommon = new cls_Common();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    #region Valiables
    String EmployeeId;
    String strPassword;
    int count;
    int UId;
    int i;
    DataSet ds_CheckUserName;
    /// <summary>
    /// Scratch buffers that every PasswordEncryption call overwrites; no other method reads them.
    /// </summary>
    byte[] inputBytes;
    byte[] hashBytes;
    #endregion

    System.Resources.ResourceManager rm;
    System.Globalization.CultureInfo ci;
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
    /// <summary>
    /// Runs on every request, postbacks included, so rights and text are reapplied each time;
    /// CheckPages, the menu call and the initial focus happen only on first load.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if ((this.Page.IsPostBack == false))
        {
            base.CheckPages(0);
            objcommon.menu("Previlege", "54");
        }
        String CultureInfo = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language value serves as the resource base name inside App_GlobalResources,
        // while lookups use the thread's current culture.
        rm = new ResourceManager(CultureInfo, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        // The client script runs page validation first; only when it passes does the confirm
        // dialog decide whether the postback goes ahead, and a failed validation cancels the click
        // through return false.
        btn_Add.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');return false;";
        // Response.Redirect with one argument ends the request, so a user without the right never
        // reaches the EmployeeId read below.
        UserRights();


        EmployeeId = Convert.ToString(Session["EmpAutoID"]);

        if ((this.Page.IsPostBack == false))
        {
            txt_OldPassword.Focus();
        }
    }
    #region Button Events
    protected void btn_Add_Click(object sender, EventArgs e)
    {
        string script5 = "";
        // The old password is compared in hashed form; any nonzero return counts as a match, and
        // zero counts as a wrong password.
        i = objcommon.CheckPassword(EmployeeId, PasswordEncryption(txt_OldPassword.Text));
        if (i != 0)
        {
            // The confirm box is not read here; its equality with the new password depends on
            // CompareValidator1.
            objcommon.UpdatePassword(EmployeeId, PasswordEncryption(txt_NewPassword.Text));
            script5 = "<script language='javascript'>";
            script5 += "alert('" + rm.GetString("Alert_Passwordchangedsuccessfully", ci) + "'); ";
            script5 += " </script>";
            // Both branches register under the same key and only one runs per click, so at most
            // one alert is emitted.
            this.Page.RegisterStartupScript("Password Change", script5);
            clearTextbox();
        }
        else
        {
            script5 = "<script language='javascript'>";
            script5 += "alert('" + rm.GetString("Alert_IncorrectPassword", ci) + "'); ";
            script5 += " </script>";
            this.Page.RegisterStartupScript("Password Change", script5);
            clearTextbox();
        }
    }
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        clearTextbox();
    }
    #endregion
    #region Password Encryption
    /// <summary>
    /// Hashes the ASCII bytes of the text with MD5 and returns the 16-byte digest as Base64, so
    /// every result is 24 characters long and ends in "==".
    /// </summary>
    public string PasswordEncryption(string EPassword)
    {
        System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
        inputBytes = System.Text.Encoding.ASCII.GetBytes(EPassword);
        hashBytes = md5.ComputeHash(inputBytes);
        EPassword = Convert.ToBase64String(hashBytes);
        return EPassword;
    }
    #endregion
    #region Functions
    /// <summary>
    /// Empties all three boxes after either outcome and returns focus to the old-password box.
    /// </summary>
    private void clearTextbox()
    {
        txt_OldPassword.Text = "";
        txt_NewPassword.Text = "";
        txt_ConfirmPassword.Text = "";
        txt_OldPassword.Focus();
    }
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("SystemSettings_ChangePassword_ChangePassword", ci);
        lbl_OldPass.Text = rm.GetString("ChangePassword_OldPassword", ci);
        lbl_Newpass.Text = rm.GetString("ChangePassword_NewPassword", ci);
        lbl_ConfirmPassword.Text = rm.GetString("ChangePassword_ConfirmNewPassword", ci);
        RequiredFieldValidator2.ErrorMessage = rm.GetString("ReqField_Oldpassword", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("ReqField_Newpassword", ci);
        RequiredFieldValidator3.ErrorMessage = rm.GetString("Req_confirmpassword", ci);
        CompareValidator1.ErrorMessage = rm.GetString("ReqField_Confirmpassword", ci);
        // The two non-breaking spaces pad the localized caption inside the link button.
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        lblMandatory.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lblImportant.Text = rm.GetString("lblChangepassImportant", ci);
        lblChangePassCon1.Text = rm.GetString("lblChangePassCon1", ci);
        lblChangePassCon2.Text = rm.GetString("lblChangePassCon2", ci);
        lblChangePassCon3.Text = rm.GetString("lblChangePassCon3", ci);


    }
    /// <summary>
    /// Looks up rights for item 54 and the session's user group with the modifyPrv flag, and sends
    /// the user to SystemLandingPage.aspx when the first table is empty. A missing group id becomes
    /// 0 through Convert.ToInt32.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(54, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect(("SystemLandingPage.aspx"));
        }
    }
    #endregion
}
