/*
 * Adds a new terminal record through a web form. Page_Load runs on every request: it sets the
 * resource manager and culture, localizes the labels, and checks that the user's group may add
 * records. On the first load it also fills the raw data format list, with a placeholder item at
 * the top. On save the page checks the chosen format, looks for an existing terminal with the same
 * ID or name, checks the license limit and then inserts the record. The user sees a localized
 * alert at each outcome. Every handler relies on the rm and ci fields that Page_Load sets first.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Resources;
using System.Threading;
using System.Data.SqlClient;


public class Masters_TA_UI_Master_TerminalAdd : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region Button Events

    /// <summary>
    /// Goes back to the terminal list without saving anything.
    /// </summary>
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_Terminal.aspx");
    }
    protected void btn_save_Click(object sender, EventArgs e)
    {
        // "-Select-" is the value of the placeholder item that Page_Load adds at index 0, so
        // saving is blocked until a real format is chosen.
        if (ddl_DataFormat.Text != "-Select-")
        {
            // Single quotes are doubled in each field before it is passed to the data layer calls
            // below.
            strTerminalID = txt_TerId.Text.Trim().Replace("'", "''");
            strTerminalName = txt_TerminalName.Text.Trim().Replace("'", "''");
            strTerminalDescription = txt_TerminalDescription.Text.Trim().Replace("'", "''");
            // SelectedValue is the TerminalDatatype_ID bound in Page_Load, so it is numeric once
            // the placeholder is ruled out.
            intRawDataFormat = Convert.ToInt32(ddl_DataFormat.SelectedValue);
            // Zero means the check found no existing terminal for this ID and name; any other
            // value shows the already-exists alert.
            Int32 iDuplicate = objTerminalEventData.Check_duplicateTerminal(strTerminalID, strTerminalName);

            if (iDuplicate == 0)
            {
                // If the license check fails, it has already registered its own alert, so this
                // branch needs no else.
                Boolean licenseResult = CheckNoOfTerminalForLicense();
                if (licenseResult == true)
                {
                    objTerminalEventData.InsertTerminalDetails(strTerminalID, strTerminalName, strTerminalDescription, intRawDataFormat,EmployeeID);
                    // The success alert runs first, then location.replace sends the browser to the
                    // list page in place of this page in history.
                    string strScript = "";
                    strScript += "<script language='javascript'>";
                    strScript += "alert('" + rm.GetString("Alert_Terminalsavedsuccessfully", ci) + "');";
                   strScript += "location.replace('TA_UI_Master_Terminal.aspx');";
                    strScript += "</script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
                }
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_TerminalIDNameAlreadyExists", ci) + "');", true);
            }
        }
        else
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_PleaseselectRawDataFormat", ci) + "');", true);
        }
    }

    /// <summary>
    /// Returns true when ../LicenseFile holds no .lic file. Otherwise it reads the last file that
    /// GetFiles returned, decrypts it and asks DemoVersion whether one more terminal is allowed.
    /// </summary>
    private Boolean CheckNoOfTerminalForLicense()
    {
        DemoVersion OBjDemoVersion = new DemoVersion();
        Boolean result = false;
        string[] strFilepath = Directory.GetFiles(Server.MapPath("../LicenseFile"), "*.lic");
        int intfilepthlen = strFilepath.Length;
        if (intfilepthlen > 0)
        {
            string filepath = Convert.ToString(strFilepath[intfilepthlen-1]);
            FileStream _FileStream = new FileStream(filepath, FileMode.Open);
            StreamReader _StreamReader = new StreamReader(_FileStream);
            string str_fileContent = _StreamReader.ReadToEnd();

            // Both the reader and the stream are closed before decryption, so a decrypt failure
            // cannot leave the file open.
            _StreamReader.Close();
            _FileStream.Close();

            string str_fileContentDecrypt = string.Empty;

            try
            {
                // Any exception from decryption counts as bad license data: the user is alerted,
                // sent to Index.aspx, and no insert happens.
                str_fileContentDecrypt = Encryption.Decrypt(str_fileContent, "");
            }
            catch
            {
                string scriptnonLic = "<script language='javascript' type='text/javascript'>";
                scriptnonLic += "alert('" + rm.GetString("Alert_Licenseinformationarenotcorrect", ci) + "');";
                scriptnonLic += "location.href='../Index.aspx';";
                scriptnonLic += " </script>";
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", scriptnonLic, false);
                return false;

            }

            // The decrypted text is split on '#', and the first segment is split on ','. Index 8
            // of that segment is parsed as the terminal limit; for example, "a,b,c,d,e,f,g,h,5#x"
            // gives 5.
            string[] strSplitvalue = str_fileContentDecrypt.Split('#');
            string strSplitlicensevalue = Convert.ToString(strSplitvalue[0]);
            string[] strLicensevalues = strSplitlicensevalue.Split(',');
            int terminalLicenseValue = Convert.ToInt32(strLicensevalues[8]);
            // With the "License" argument and the limit, a true result lets btn_save_Click go on
            // to the insert.
            result = OBjDemoVersion.DVCheckTerminalCreation("License", terminalLicenseValue);
            if (result == true)
            {
                return true;
            }
            else
            {
                // Unlike the decrypt failure, this alert does not redirect, so the user stays on
                // the filled form.
                string scriptnonLic = "<script language='javascript' type='text/javascript'>";
                scriptnonLic += "alert('" + rm.GetString("Alert_LicensenotallowtoAddmoreTerminal", ci) + "');";
                scriptnonLic += " </script>";
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", scriptnonLic, false);
                return false;
            }
        }
        else
        {
            // With no license file there is no limit to check, so the insert is allowed.
            return true;
        }

    }
        
    #endregion


    #region "Methods"

    /// <summary>
    /// Must run after Page_Load has set rm, because every text here comes from that resource
    /// manager for culture ci.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {

     // .................TerminalMaster_Add.aspx Strings............

        this.lbl_TerminalId.Text = rm.GetString("TerminalMaster_Terminal_Id", ci);
        this.lbl_TerminalName.Text = rm.GetString("TerminalMaster_Terminal_Name", ci);
        this.lbl_TerminalDescription.Text = rm.GetString("TerminalMaster_Terminal_Desc", ci);
        this.lbl_RawDataFormat.Text = rm.GetString("TerminalDataType_RawDataFormat", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        RequiredFieldValidator2.ErrorMessage = rm.GetString("Validator_Terminal_TerminalId", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Validator_Terminal_TerminalName", ci);
        RequiredFieldValidator3.ErrorMessage = rm.GetString("Validator_Terminal_RawDataFormat", ci);
           
     //.....................assign master ................
      
     
        lbl_TerminalMaster.Text = rm.GetString("Masters_Terminal_TerminalMaster", ci);//Terminal Master
        // The nbsp prefix puts spacing in front of the link button text.
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save",ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back",ci);

    }

    #endregion
    #region "User Rights"

    private void UserRights()
    {
        // Asks for the add privilege of screen 10 for the session's user group. An empty first
        // table sends the user to the landing page.
        ds_Checkuser = objCheckUser.checkRights(10, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion

    #region "Page Event"

    /// <summary>
    /// Runs on postbacks too, so localization, EmployeeID and the rights check are refreshed before
    /// any button handler runs.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        txt_TerId.Focus();
        String strActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name comes from the session's active language and is looked up in the
        // App_GlobalResources assembly.
        rm = new System.Resources.ResourceManager(strActiveLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        this.ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
        UserRights();
        // The list is bound, and client scripts are set up, only on the first load.
        if (!IsPostBack)
        {
            DataSet ds = new DataSet();
            ds = objTerminalEventData.SelectRawDataFormats();
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_DataFormat.Items.Clear();
                ddl_DataFormat.DataSource = ds;
                ddl_DataFormat.DataTextField = "Raw_Data_Format";
                ddl_DataFormat.DataValueField = "TerminalDatatype_ID";
                ddl_DataFormat.DataBind();
                // The placeholder uses "-Select-" as its value and the localized "Select" text,
                // which the save check matches by value.
                ListItem list = new ListItem();
                list.Value = "-Select-";
                list.Text = rm.GetString("Select", ci);
                ddl_DataFormat.Items.Insert(0, list);
                // The title attribute shows each option's full text as a tooltip.
                foreach (ListItem ddllist in ddl_DataFormat.Items)
                {
                    ddllist.Attributes.Add("title", ddllist.Text);
                }
                objCommon.menu("Terminal", "224");
            }
            else
            {
                // With no formats, only the placeholder remains, so any save attempt shows the
                // select-format alert.
                ddl_DataFormat.Items.Clear();
                ddl_DataFormat.Items.Insert(0, "-Select-");
            }

            // Client validators run first, then a confirm box. Returning false cancels the
            // postback when validation fails or the user declines.
            btn_save.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');return false;";

            // The startup script calls the page's MaxLengthh function with the localized
            // maximum-length message.
            strSetAlert += "<script language='javascript'>";
            strSetAlert += "MaxLengthh" + "(" + "'" + rm.GetString("Alert_MaximumLengthis", ci) + "'" + ")" + ";";
            strSetAlert += "</script>";

            Page.RegisterStartupScript("MaxLengthh", strSetAlert);

        }
    }

    #endregion

    #region "Declarations"

    protected Label lbl_TerminalMaster;
    protected SiteMapPath site;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lbl_TerminalId;
    protected TextBox txt_TerId;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected Label lbl_TerminalName;
    protected TextBox txt_TerminalName;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected Label lbl_TerminalDescription;
    protected TextBox txt_TerminalDescription;
    protected Label lbl_RawDataFormat;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected DropDownList ddl_DataFormat;
    protected ValidationSummary ValidationSummary1;
    protected LinkButton btn_save;
    protected LinkButton btn_cancel;

    /// <summary>
    /// rm and ci are reset in Page_Load on each request and shared by every method that shows text.
    /// </summary>
    private System.Resources.ResourceManager rm;
    private CultureInfo ci;
    private string strSetAlert;
    /// <summary>
    /// Taken from the session's EmpAutoID and passed to InsertTerminalDetails.
    /// </summary>
    private int EmployeeID;

    public Masters_TA_UI_Master_TerminalAdd()
    {
    }

    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    private cls_Common objCommon = new cls_Common();
    DataSet ds_Checkuser = new DataSet();
    TerminalEventData objTerminalEventData = new TerminalEventData();
    /// <summary>
    /// These fields are filled from the form in btn_save_Click just before the duplicate check and
    /// insert.
    /// </summary>
    private string strTerminalDescription = "";
    private string strTerminalName = "";
    private string strTerminalID = "";
    private int intRawDataFormat = 0;
    #endregion
   
}
