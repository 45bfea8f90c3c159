/*
 * Lets a user upload or delete a customer logo image that is stored through BrandingEventdata.
 * Each request runs Page_Load first. It builds the ResourceManager and culture from the session
 * language, applies localized texts, sets button visibility from the group's rights for page 77,
 * and sets hdnLogo to "1" when a stored logo exists. The upload and delete handlers run after
 * Page_Load on postback and rely on the rm and ci fields it set. On success, each handler writes a
 * localized alert and reloads the page with location.replace.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Globalization;
using System.Threading;
using System.Resources;
using Microsoft.Win32;
using System.Configuration;
using System.Web.Profile;
using Base;


/// <summary>
/// The page reads the session for the active language, the site map provider and the user group id.
/// </summary>
public class System_Settings_System_Branding : BasePage, System.Web.SessionState.IRequiresSessionState 
{
    #region controls

    protected Label lblHeader_Branding;
    protected SiteMapPath site;
    protected Label Label1;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lbl_Error;
    protected Label lbl_CusLogo;
    protected FileUpload fp_Upload;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected HiddenField hdnLogo;
    protected LinkButton btn_Save;
    protected LinkButton btn_Delete;
    protected ValidationSummary ValidationSummary1;

    #endregion

    string strPathName = string.Empty;
    string strPreviewPath = string.Empty;
    string strDestinationPath = string.Empty;
    string strTxtDataForLoad = string.Empty;
    string strClassnameForLoad = string.Empty;
    string[] delim = new string[] { "\r\n" };
    string gstrHeaderBgColorCode = string.Empty;

    #region Authorization variables.

    /// <summary>
    /// Authorization variables.
    /// </summary>

    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Filled by UserRights; only the first row's deletePrv and modifyPrv columns are read.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();

    #endregion
    #region common variables

    cls_Common obj_Common = new cls_Common();
    BrandingEventdata obj_Branding = new BrandingEventdata();
    #endregion

    #region protected methods
    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
    #endregion
    /// <summary>
    /// this procedure will be executeed on page loading
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);
        // The page-rights check and the menu heading run only on the first request, not on
        // postbacks.
        if (!Page.IsPostBack)
        {
            /// <summary>
            /// Checking User Rights
            /// </summary>
            CheckPages(0);

            /// <summary>
            /// Heading display by using Menu
            /// </summary>

            obj_Common.menu("Configuration", "77");
        }

        #region
        // Convert.ToString turns a missing session value into an empty string rather than null,
        // and that string is used as the resource base name.
        string strSessionLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // Built on every request, postbacks included, because the click handlers run after
        // Page_Load and read rm and ci.
        rm = new System.Resources.ResourceManager(strSessionLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        #endregion
        #region

        // Stores the localized text direction in the session so it is available beyond this page.
        Session["Direction"] = rm.GetString("Direction", ci);
        #endregion
        #region Change the strings based on the selected language
        LoadStrings(ci);
        #endregion

        /// <summary>
        /// Display confirmation message to the user if click on Save Button
        /// </summary>

        btn_Save.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci)
            + "');return false;";
        // Runs on every request, so button visibility is recalculated each time, and it may
        // redirect before the logo lookup below.
        UserRights();
        blnStyleSheetModified = false;
        

        /// <summary>
        /// Loading Customer logo and Customer logo Details
        /// </summary>
        DataSet dsCustomerLOgo = new DataSet();

        dsCustomerLOgo = obj_Branding.SelectCusLogo();
        // The nested checks guard against a null DataSet, no tables or no rows before Cus_Image is
        // read; hdnLogo is set to "1" only when the first row holds a non-null image.
        if (dsCustomerLOgo != null)
        {
            if (dsCustomerLOgo.Tables.Count > 0)
            {
                if (dsCustomerLOgo.Tables[0].Rows.Count > 0)
                {
                    if (dsCustomerLOgo.Tables[0].Rows[0]["Cus_Image"] != DBNull.Value)
                    {
                        hdnLogo.Value = "1";
                    }
                }
            }
        }

        if (Page.IsPostBack == false)
        {
            string message;
            // Registering Message Alert
            message = "";
            message += "<script language='javascript'>";
            message += "SetAlertMessages('" + rm.GetString("Alert_ConfirmDelete") + "','" + rm.GetString("Alert_Noimagefoundunabletodelete") + "');";
            message += "</script>";
            // Registered only on the first load under the key "SetAlertMessages", passing the
            // localized delete-confirm and no-image texts to a client function.
            Page.RegisterStartupScript("SetAlertMessages", message);
        }
    }

    private void LoadStrings(CultureInfo ci)
    {
        lblHeader_Branding.Text = rm.GetString("System_Branding_Title", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_CusLogo.Text = rm.GetString("BrandingandPersonalization_CustomerLogo", ci);
        // Both button texts are prefixed with two non-breaking spaces.
        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Alert_SelectCustomerLogo", ci);
    }

    #region protected event handlers

    protected void btn_Upload_Click(object sender, System.EventArgs e)
    {
        if (fp_Upload.FileName != string.Empty)
        {
            // The extension is whatever follows the last dot, e.g. "logo.Jpg" gives findex 4 and
            // str_imgType "JPG"; a name without a dot gives findex -1, so the whole upper-cased
            // name is compared and fails.
            findex = fp_Upload.FileName.LastIndexOf(".");
            strFileName = fp_Upload.FileName;
            str_imgType = strFileName.Substring(findex + 1).ToUpper();
            if ((str_imgType == "JPEG") || (str_imgType == "JPG") || (str_imgType == "BMP") || (str_imgType == "GIF"))
            {

                // FileBytes holds the whole upload in memory and passes it unchanged to
                // InsertCustomerLogo.
                img_Cuslogo = fp_Upload.FileBytes;

               obj_Branding.InsertCustomerLogo(img_Cuslogo);

                lbl_Error.Text = string.Empty;
                // The alert and location.replace reload the page so the new logo state is read
                // again by Page_Load.
                Response.Write("<script>alert('" + rm.GetString("Alert_Customerlogouploadedsuccessfully", ci) + "');location.replace('System_Branding.aspx');</script>");
            }
            else
            {
                // Any extension other than JPEG, JPG, BMP or GIF sends the localized error text to
                // Message, and nothing is stored.
                Message(rm.GetString("Alert_PleaseselectGifJPEGJPGBMPFiles", ci));
            }
        }
    }

    //Delete the Customerlogo
    protected void btn_Delete_Click(object sender, System.EventArgs e)
    {
        int intRows = 0;
        // DeleteLogo returns an affected-row count; when it is zero or less, no message is shown
        // and the page stays as it is.
        intRows = obj_Branding.DeleteLogo();
        if (intRows > 0)
        {
            string message = "alert('" + rm.GetString("Alert_Customerlogodeletedsuccessfully", ci) + "');location.replace('System_Branding.aspx');";
            // Passing true makes RegisterStartupScript wrap the alert in script tags.
            ClientScript.RegisterStartupScript(GetType(), "alertBox", message, true);

        }

    }

    #endregion
    #region private methods


    private void UserRights()
    {
        // A missing userGroup_Id in the session converts to 0 before the rights lookup.
        ds_Checkuser = objCheckUser.checkRights(77, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // Each privilege must be non-null and exactly 1 to show its button; any other value
            // hides it.
            if ((ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value)
                && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1))
                btn_Delete.Visible = true;
            else
                btn_Delete.Visible = false;
            if ((ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value)
                && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1))
                btn_Save.Visible = true;
            else
                btn_Save.Visible = false;

        }
        else
        {
            // With no rights row for the group, the user is sent to SystemLandingPage.aspx and the
            // current response ends.
            Response.Redirect("SystemLandingPage.aspx");
        }

    }

    #endregion
    /// <summary>
    /// Shared by every method on the page; it is only valid after Page_Load has run for the current
    /// request.
    /// </summary>
    private System.Resources.ResourceManager rm;
    private byte[] img_Cuslogo;
    /// <summary>
    /// findex, str_imgType and strFileName are used as working values for btn_Upload_Click.
    /// </summary>
    int findex;
    string str_imgType;
    private string strFileName;
    /// <summary>
    /// Reset to false on every Page_Load.
    /// </summary>
    private bool blnStyleSheetModified;
    CultureInfo ci;
}
