/*
 * Edits one punch-type record (terminal, punch type and value), picked by the PunchType_Id query
 * string. Every request loads localized texts from the session language, checks modify rights for
 * menu 68 and reads the record id. Only the first load fills the terminal list and then copies the
 * stored record into the controls. Saving sends an update and then either alerts and moves to the
 * list page or alerts about a duplicate. Cancel returns to the list.
 */
#region USING_DIRECTIVES


using System;
using System.Data;
using System.Globalization;
using System.Data.SqlClient;
using System.Resources;
using System.Threading;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


using System.Net.Mail;


using System.Xml.Serialization;



#endregion

public partial class Master_TA_UI_Master_PunchTypes_Modify : Base.BasePage
{
    #region DECLARATIONS

    PunchTypesEventdata objPunchTypesEventData = new PunchTypesEventdata();
    TerminalEventData objTerminal = new TerminalEventData();


    #region common VariableDeclaration

    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Startup script text, built up with += on first load; it starts as null, which concatenates
    /// as an empty string.
    /// </summary>
    string strSetAlert;

    #endregion
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    String gstrUserGroupName = string.Empty;

    #region Resource Manager
    ResourceManager rm;
    CultureInfo ci;
    #endregion

    /// <summary>
    /// Read from the query string on every request; a missing id converts to 0 and a non-numeric
    /// one throws FormatException.
    /// </summary>
    int gintPunchTypeID;
    int EmployeeID;
    #endregion

    #region PAGE_LOAD


    protected override void Page_Load(object sender, EventArgs e)
    {
        GC.Collect();
        base.Page_Load(sender, e);
        String strActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session's active language is the resource base name, looked up in the
        // App_GlobalResources assembly.
        rm = new ResourceManager(strActiveLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Runs on postbacks too, so labels and validator messages stay localized after a save
        // attempt.
        LoadStrings(ci);
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
        
        // A failed check redirects, and Response.Redirect ends the response, so nothing below runs
        // for that user.
        UserRights(); //--Checking the user rights
        if (Session["UserGroupName"] != null)
        {
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        }
        gintPunchTypeID = Convert.ToInt32(Request.QueryString["PunchType_Id"]);
        if (!IsPostBack)
        {

            //--Initialising the controls while load time
            ddl_TerminalId.Focus();
            // Terminal items must be bound before LoadDetails, or its SelectedValue has no item to
            // match.
            FillTerminalsDropdown();
            LoadDetails();
            // The confirm box appears only when client validators pass; returning false cancels
            // the postback.
            btn_add.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');return false;";
            strSetAlert += "<script language='javascript'>";
            strSetAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert += "</script>";
            Page.RegisterStartupScript("MaxLengthh", strSetAlert);
            objCommon.menu("Device", "68");
            
        }

    }
    #endregion

    #region Common Functions
    public void FillTerminalsDropdown()
    {
        DataSet ds = new DataSet();
        ds = objTerminal.SelectTerminalDetails(string.Empty);
        // With no terminal rows the list is left unbound.
        if(ds.Tables[0].Rows.Count > 0)
        {
            ddl_TerminalId.DataSource = ds;
            ddl_TerminalId.DataTextField = "Terminal_ReaderID";
            ddl_TerminalId.DataValueField = "Terminal_Id";
            ddl_TerminalId.DataBind();
        }
        ds.Dispose();
        // The title attribute shows each terminal's full text as a tooltip.
        foreach (ListItem li in ddl_TerminalId.Items)
        {
            li.Attributes.Add("title", li.Text);
        }        
    }
    #region LoadDetails
    private void LoadDetails()
    {
        DataSet dsResult = new DataSet();

        // The record is fetched by id together with the user's group name.
        dsResult = objPunchTypesEventData.Select_PunchTypeDetailsById(gintPunchTypeID, gstrUserGroupName);

        if (dsResult != null)
        {
            if (dsResult.Tables[0].Rows.Count > 0)
            {
                // Terminal and punch type are applied only when non-null and non-empty; otherwise
                // the control keeps its default item.
                if (dsResult.Tables[0].Rows[0]["Terminal_Id"] != System.DBNull.Value)
                {
                    if (Convert.ToString(dsResult.Tables[0].Rows[0]["Terminal_Id"]) != "")
                    {
                        ddl_TerminalId.SelectedValue = Convert.ToString(dsResult.Tables[0].Rows[0]["Terminal_Id"]);
                    }
                }

                if (dsResult.Tables[0].Rows[0]["PunchType"] != System.DBNull.Value)
                {
                    if (Convert.ToString(dsResult.Tables[0].Rows[0]["PunchType"]) != "")
                    {
                        ddl_PunchTypes.SelectedValue = Convert.ToString(dsResult.Tables[0].Rows[0]["PunchType"]);
                    }
                }

                // Value is checked only for null, so an empty stored value gives an empty text
                // box.
                if (dsResult.Tables[0].Rows[0]["Value"] != System.DBNull.Value)
                {
                    txt_Value.Text = Convert.ToString(dsResult.Tables[0].Rows[0]["Value"]);
                }
            }
            dsResult.Dispose();
        }
    }

    #endregion

    #region LoadStrings
    private void LoadStrings(CultureInfo ci)
    {
        lbl_man.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_Header.Text = rm.GetString("PunchTypes_PunchTypesHeader", ci);
        lbl_TerminalId.Text = rm.GetString("TerminalMaster_Terminal_Id", ci);
        lbl_PunchTypes.Text = rm.GetString("PunchTypes_PunchTypes", ci);
        lbl_Value.Text = rm.GetString("PunchTypes_Value", ci);

        // The non-breaking spaces pad the button caption.
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        RequiredFieldValidator3.ErrorMessage = rm.GetString("Validator_Terminal_Punch", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("ReqField_PunchType", ci);
        RequiredFieldValidator2.ErrorMessage = rm.GetString("ReqField_PunchTypeValue", ci);

        // Indexes 0 to 12 are fixed positions; fewer items would throw
        // ArgumentOutOfRangeException.
        ddl_PunchTypes.Items[0].Text = rm.GetString("Select", ci);
        ddl_PunchTypes.Items[1].Text = rm.GetString("PunchType_In", ci);
        ddl_PunchTypes.Items[2].Text = rm.GetString("PunchType_Out", ci);
        ddl_PunchTypes.Items[3].Text = rm.GetString("PunchType_ShiftIn", ci);
        ddl_PunchTypes.Items[4].Text = rm.GetString("PunchType_ShiftOut", ci);
        ddl_PunchTypes.Items[5].Text = rm.GetString("PunchType_BreakIn", ci);
        ddl_PunchTypes.Items[6].Text = rm.GetString("PunchType_BreakOut", ci);
        ddl_PunchTypes.Items[7].Text = rm.GetString("PunchType_LunchIn", ci);
        ddl_PunchTypes.Items[8].Text = rm.GetString("PunchType_LunchOut", ci);
        ddl_PunchTypes.Items[9].Text = rm.GetString("PunchType_InDuty", ci);
        ddl_PunchTypes.Items[10].Text = rm.GetString("PunchType_OutDuty", ci);
        ddl_PunchTypes.Items[11].Text = rm.GetString("PunchType_OfficialIn", ci);
        ddl_PunchTypes.Items[12].Text = rm.GetString("PunchType_OfficialOut", ci);
        ddl_TerminalId.Items[0].Text = rm.GetString("Select", ci);
    }
    #endregion

    #region UserRights
    private void UserRights()
    {
        //--if no modify rights for the user then redirecting to landing page
        ds_Checkuser = objCheckUser.checkRights(68, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        // An empty result means the group lacks modify privilege for menu 68.
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion

    #endregion

    #region EVENTS
    // This function is Used for Save 
    protected void btn_add_Click(object sender, EventArgs e)
    {
        int i;
        // The 'U' flag marks an update; the value is trimmed and single quotes are doubled before
        // it is passed with the employee id.
        i = objPunchTypesEventData.Update_PunchTypeDetails('U',gintPunchTypeID, int.Parse(ddl_TerminalId.SelectedValue), ddl_PunchTypes.SelectedValue,
            txt_Value.Text.Trim().Replace("'", "''"),EmployeeID);

        // Zero is the success result; any other return is reported as a duplicate.
        if (i == 0)
        {
            string strScript = "";
            string strRedirectPageScript = "TA_UI_Master_PunchTypes_List.aspx";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("PunchType_modified", ci) + "');";
            // location.replace swaps the history entry, so Back does not reopen the edit form.
            strScript += "location.replace('" + strRedirectPageScript + "');";
            strScript += "</script>";
            // addScriptTags is false because strScript already carries its own script tags.
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
        }
        else
        {
            // Here the script is bare, so addScriptTags is true.
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('"
                + rm.GetString("PunchTypes_Duplicates", ci) + "');", true);
            
        }
    }

    // This function is Used for Cancel 
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Leaves without saving; no validation runs on this path.
        Response.Redirect("TA_UI_Master_PunchTypes_List.aspx");
    }
    #endregion

}
