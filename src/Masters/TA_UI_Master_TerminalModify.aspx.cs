/*
 * Lets a user edit one terminal record, chosen by the Terminal_Id query string. Every request
 * loads localized text and checks the user group's modify right, redirecting away if that right is
 * missing. Only the first request fills the raw data format list, loads the terminal's saved
 * values, locks the ID box when the terminal has mappings, and registers client scripts. Saving
 * rejects the placeholder format, checks that the ID and name are not already in use, then updates
 * the record and sends the browser back to the terminal list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Threading;
using System.Data;
using System.Reflection;
using DataAccessLayer;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class Masters_TA_UI_Master_TerminalModify : Base.BasePage
{

    #region Object Declaration
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objCommon = new cls_Common();
    DataSet ds_Checkuser = new DataSet();
    string gstrUserGroupName = string.Empty;
    /// <summary>
    /// Set again on every request, postbacks included, so the save handler sees the same terminal;
    /// a missing parameter converts to 0.
    /// </summary>
    int intTerminal_ID = 0;
    int EmployeeID = 0;
    ResourceManager rm;
    CultureInfo ci;
    TerminalEventData objTerminalEventData = new TerminalEventData();
    /// <summary>
    /// Starts null; += treats null as empty, so the first append yields just the script text.
    /// </summary>
    string strSetAlert;
    #endregion Object Declaration 

    #region EventHandler
    protected override void Page_Load(object sender, EventArgs e)
    {
        //to execute the OnLoad of page life cycle of BasePage class 
        base.Page_Load(sender, e);
        string activelanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name comes from the session language; LoadStrings and every alert
        // depend on rm being set here first.
        rm = new ResourceManager(activelanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
        // Runs before any form work; on the no-rights path Response.Redirect ends the request, so
        // nothing below executes.
        UserRights();
        if (Session["UserGroupName"] != null)
        {
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        }
        intTerminal_ID = Convert.ToInt32(Request.QueryString["Terminal_Id"]);
        txt_TerId.Focus();
        if (!IsPostBack)
        {
            int TerminalMappedCount = 0;
            TerminalMappedCount = objTerminalEventData.GetTerminalMappingCount(intTerminal_ID);
            // While this terminal has any mappings, its reader ID cannot be changed here.
            if (TerminalMappedCount > 0)
            {
                txt_TerId.Enabled = false;
            }
            DataSet ds_Dataformats = new DataSet();
            ds_Dataformats = objTerminalEventData.SelectRawDataFormats();
            // Expects at least one table in the result.
            if (ds_Dataformats.Tables[0].Rows.Count > 0)
            {
                ddl_DataFormat.DataSource = ds_Dataformats;
                ddl_DataFormat.DataTextField = "Raw_Data_Format";
                ddl_DataFormat.DataValueField = "TerminalDatatype_ID";
                ddl_DataFormat.DataBind();
                // The placeholder goes in at index 0 after binding; its value and text are both
                // "-Select-", which btn_modify_Click checks for.
                ddl_DataFormat.Items.Insert(0, "-Select-");
            }
            else
            {
                ddl_DataFormat.Items.Clear();
                ddl_DataFormat.Items.Insert(0, "-Select-");
            }

            foreach (ListItem li in ddl_DataFormat.Items)
            {

                // Gives each option a tooltip with its full text.
                li.Attributes.Add("title", li.Text);

            }

            // Must follow the binding so the saved format value can match a list item.
            GetTerminalDetails();

            // Runs the validators first; only if they pass does the confirm box decide whether the
            // postback happens, otherwise the click is cancelled.
            btn_modify.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');return false;";

            strSetAlert += "<script language='javascript'>";
            strSetAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert += "</script>";
            // Hands the localized maximum-length message to the page's MaxLengthh function once
            // the page loads.
            this.Page.RegisterStartupScript("MaxLengthh", strSetAlert);

            objCommon.menu("Terminal","224"); //Terminal

        }
    }
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_Terminal.aspx");
    }
    protected void btn_modify_Click(object sender, EventArgs e)
    {
        // A server-side check for the placeholder, so Convert.ToInt32 below never receives
        // "-Select-".
        if (ddl_DataFormat.Text == "-Select-")
        {
            Message(rm.GetString("Alert_PleaseselectRawDataFormat",ci));
            return;
        }

        int Check_duplicate;
        // Each single quote is doubled before the call, so A'B is sent as A''B; a result of 0
        // means no clash, and any other value is reported as an existing terminal ID.
        Check_duplicate = objTerminalEventData.Check_duplicateTerminalupdate(intTerminal_ID, txt_TerId.Text.Trim().Replace("'", "''"), txt_TerminalName.Text.Trim().Replace("'", "''"));
        if (Check_duplicate == 0)
        {
            objTerminalEventData.UpdateTerminalDetails(intTerminal_ID, txt_TerId.Text.Trim().Replace("'", "''"), txt_TerminalName.Text.Trim().Replace("'", "''"), txt_TerminalDescription.Text.Trim().Replace("'", "''"), Convert.ToInt32(ddl_DataFormat.SelectedValue), EmployeeID);
            string Script = "TA_UI_Master_Terminal.aspx";
            string msg1 = "";
            msg1 += "<script language='javascript'>";
            msg1 += "alert('" + rm.GetString("Alert_Terminalmodifiedsuccessfully",ci) + "');";
            // location.replace swaps the list page into the current history entry after the alert
            // is dismissed.
            msg1 += "location.replace('" + Script + "');";
            msg1 += "</script>";
            // The script already carries its own script tags, so addScriptTags is false here but
            // true in the else branch.
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", msg1, false);
        }
        else
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_TerminalIDAlreadyExists", ci) + "');", true);
        }

        
    }
    #endregion EventHandler

    #region UserDefinedFuctions
    private void GetTerminalDetails()
    {
        DataSet ds_TermianlDetail = new DataSet();
        // When the result has no table or no row, the form fields keep their empty defaults.
        ds_TermianlDetail = objTerminalEventData.SelectTerminalDetailsBYId(intTerminal_ID, gstrUserGroupName);
        if (ds_TermianlDetail.Tables.Count > 0)
        {
            if (ds_TermianlDetail.Tables[0].Rows.Count > 0)
            {
                txt_TerId.Text = Convert.ToString(ds_TermianlDetail.Tables[0].Rows[0]["Terminal_ReaderID"]).Trim();
                txt_TerminalName.Text = Convert.ToString(ds_TermianlDetail.Tables[0].Rows[0]["Terminal_Name"]).Trim();
                txt_TerminalDescription.Text = Convert.ToString(ds_TermianlDetail.Tables[0].Rows[0]["Terminal_Description"]).Trim();
                ddl_DataFormat.SelectedValue = Convert.ToString(ds_TermianlDetail.Tables[0].Rows[0]["TerminalDatatype_ID"]);
            }
        }
    }

    private void LoadStrings(CultureInfo ci)
    {
        #region Labels

        lbl_TerminalId.Text = rm.GetString("TerminalMaster_Terminal_Id", ci);
        lbl_TerminalName.Text = rm.GetString("TerminalMaster_Terminal_Name", ci);
        lbl_TerminalDescription.Text = rm.GetString("TerminalMaster_Terminal_Desc", ci);
        lbl_RawDataFormat.Text = rm.GetString("TerminalDataType_RawDataFormat", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);

        #endregion

        #region Validator

        RequiredFieldValidator2.ErrorMessage = rm.GetString("Validator_Terminal_TerminalId", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Validator_Terminal_TerminalName", ci);
        RequiredFieldValidator3.ErrorMessage = rm.GetString("Validator_Terminal_RawDataFormat", ci);

        #endregion Validator

        #region Button

        lbl_TerminalMaster.Text = rm.GetString("Masters_Terminal_TerminalMaster", ci);
        // The two non-breaking spaces add a gap in front of the button text.
        btn_modify.Text = "&nbsp;&nbsp;"+rm.GetString("btn_Save", ci);
        btn_cancel.Text = "&nbsp;&nbsp;"+rm.GetString("btn_Back", ci);

        #endregion
    }

    /// <summary>
    /// To check the existence of the user & to check the rights
    /// </summary>
    private void UserRights()
    {
        // Only an empty first result table counts as lacking the right.
        ds_Checkuser = objCheckUser.checkRights(10, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion
}
