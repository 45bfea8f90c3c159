/*
 * Code-behind for the page that lists state records in a grid and lets the user add, edit, delete
 * and restore them. Page_Load reads the active language, employee id and group name from session
 * and builds a resource manager for every visible string. It then applies per-user button and
 * column rights through UserRights, and the group name check runs afterwards, so its button
 * settings win. The click handlers act on the comma-separated ids held in hdnSelectRow or on one
 * id carried in a link's CommandName, then reload the list through a client script or a redirect.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Reflection;
using DevExpress.Web;
using System.Data.Common;

public partial class Masters_TA_UI_Master_StateList : Base.BasePage
{
    #region "class"

    GenericEventdata objGeneric = new GenericEventdata();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objCommon = new cls_Common();

    #endregion
    #region "Variable Declaration"
    /// <summary>
    /// Filled by UserRights with the rights row for screen 226.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    string gstrUserGroupName = string.Empty;
    LeaveEventData objLeave = new LeaveEventData();
    /// <summary>
    /// Script buffer reused by the click handlers; Page_Load declares its own local variable of the
    /// same name.
    /// </summary>
    string strScript = string.Empty;
    #endregion

    #region "Properties"
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return Context.Profile as System.Web.Profile.DefaultProfile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance as ASP.global_asax;
        }
    }
    #endregion
    #region "Global Declaration"

    System.Resources.ResourceManager rm;
    System.Globalization.CultureInfo ci;
    int auEmpId;//For Employee Auto Id
    string source_Language;//To Store Active Source Language
    #endregion

    #region "Events"
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        #region "Source Language Load"
        //Coding for Multilanguage
        grv_state.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language is used as the resource base name, so each language maps to its own
        // global resource file.
        rm = new System.Resources.ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        //Assign Content Page Title from Site Map provider
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);//load resource strings

        //To Add Alert Message on Restore button click
        string strScript = "";
        strScript += "<script language='javascript'>";
        // Passes five localized messages as string arguments to the client-side RestoreAlert
        // function, which needs them when the Restore button is clicked.
        strScript += "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci) + "','" + rm.GetString("Alert_Areyousuretorestore", ci) + "','" + rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) + "','" + rm.GetString("Alert_Selectdatatorestore", ci) + "','" + rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "');";
        strScript += "</script>";
        RegisterStartupScript("RestoreAlert", strScript);

        //to get Employee Auto id from session
        auEmpId = Convert.ToInt32(Session["EmpAutoID"].ToString());
        // Must run before the group check below, which then overrides the PermanentDelete and
        // Restore visibility set here; for example, a non-SuperAdmin with deletePrv 1 still has
        // PermanentDelete hidden.
        UserRights();//To Assign User Right
        // For Button Right
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        if (gstrUserGroupName == "SuperAdmin")
        {
            // Restore ends up hidden for every group, so only SuperAdmin sees permanent delete.
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = true;
        }
        else
        {
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }
        #endregion

        // For ADD Auto Focus
        btn_add.Focus();

        //Add,Update,View Activity in Activity Log Table
        if (!IsPostBack)
        {
            // Records the activity only on the first request, not on postbacks.
            objCommon.menu("EmployeeMaster", "226");
        }
    }

    /// <summary>
    /// For ADD Button Click
    /// </summary>
    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_StateAdd.aspx");
    }

    /// <summary>
    /// For Cancel Button Click
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Masters_Generic_List.aspx");
    }

    /// <summary>
    /// for DELETE Button Click
    /// </summary>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {

        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            // The whole comma-separated selection is passed in one call, and the employee id is
            // passed with it.
            objGeneric.TemporaryDelete_lookupdata(hdnSelectRow.Value, auEmpId);

            //Alert message deleted successfully
            string message = "alert('" + rm.GetString("Alert_Statedeletedsuccessfully", ci) + "');location.replace('TA_UI_Master_StateList.aspx');";
            // The script shows the alert and then replaces the location with the list page, so the
            // grid reloads without the deleted rows.
            Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", message, true);
        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            RegisterStartupScript("DelAlert1", strScript);
        }
    }

    /// <summary>
    /// For RESTORE Button Click
    /// </summary>
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        string[] selectedRow;

        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            // The selection is split into ids so that each one can be checked on its own before
            // anything is restored.
            selectedRow = objLeave.commaStringToArray(hdnSelectRow.Value);
            for (int i = 0; i < selectedRow.Length; i++)
            {

                DataSet ds;
                // Loads the record's state name and country id, which the check below needs.
                ds = objGeneric.GetCityDetails(Convert.ToInt32(selectedRow[i]), "S");
                string sname = ds.Tables[0].Rows[0]["state"].ToString();
                // countryID goes through Convert.ToInt16, so the stored value must fit in the
                // Int16 range or the conversion throws.
                int Country_ID = Convert.ToInt16(ds.Tables[0].Rows[0]["countryID"]);


                int istatedel;
                istatedel = objGeneric.CheckStateCityInsertUpdate("M", Convert.ToInt32(selectedRow[i]), sname,
                                                         Country_ID, 2);

                // One failed check stops the whole restore: with a selection of "3,7", if id 7
                // returns 1, id 3 is not restored either, because Restore_lookupdata has not been
                // called yet.
                if (istatedel > 0)
                {
                    Message(rm.GetString("Message_Cannot_Restore",ci));
                    GridBind();
                    // Clears the selection so that a later postback does not resubmit the same
                    // ids.
                    hdnSelectRow.Value = "";
                    return;
                }
            }
            // Runs only when every selected id passed the check, and restores them in one call.
            objGeneric.Restore_lookupdata(hdnSelectRow.Value, auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Staterestoredsuccessfully",ci),"TA_UI_Master_StateList.aspx");
        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            RegisterStartupScript("DelAlert1", strScript);
        }
    }

    /// <summary>
    /// For Permanent DELETE Button Click
    /// </summary>
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {

        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {

            // Deletes the whole selection in one call and, unlike btn_delete_Click_1, without
            // first checking CountLookup.
            objGeneric.PermanentDelete_lookupdata(hdnSelectRow.Value, auEmpId);

            string message = "alert('" + rm.GetString("Alert_Statedeletedsuccessfully", ci) + "');location.replace('TA_UI_Master_StateList.aspx');";
            Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", message, true);
        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            RegisterStartupScript("DelAlert1", strScript);
        }
    }
    #endregion
    #region "Methods"

    /// <summary>
    /// To load all the web strings
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_HeaderState.Text = rm.GetString("Masters_Generic_State", ci);
        // The two leading non-breaking spaces put a gap before each button label.
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        lblDataView.Text = rm.GetString("lblDataView", ci);
        // Grid columns are addressed by position, so these indexes must match the column order in
        // the markup: 2 is state, 3 is country, 4 is delete status.
        grv_state.Columns[2].Caption = rm.GetString("State_Name", ci);
        grv_state.Columns[3].Caption = rm.GetString("Country_Name", ci);
        grv_state.Columns[4].Caption = rm.GetString("DeleteStatus", ci);

    }

    /// <summary>
    /// To set the user rights
    /// </summary>
    private void UserRights()
    {
        // Reads the rights of the session's user group for screen 226; only the first returned row
        // is used.
        ds_Checkuser = objCheckUser.checkRights(226, Convert.ToInt32(Session["userGroup_Id"]), "");
        
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A null value or any value other than 1 counts as no right.
            if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
            {
                btn_add.Visible = true;
            }
            else
            {
                btn_add.Visible = false;
            }
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                // With the delete right, the selection column 0 and the per-row delete column 7
                // are shown, but the bulk Delete button stays hidden.
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = true;
                btn_Restore.Visible = false;
                grv_state.Columns[0].Visible = true;
                grv_state.Columns[7].Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                grv_state.Columns[0].Visible = false;
                grv_state.Columns[7].Visible = false;
            }
            // Column 6 is tied to the modify right and column 5 to the view right.
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                grv_state.Columns[6].Visible = true;

            }
            else
            {
                grv_state.Columns[6].Visible = false;
            }
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
            {
                grv_state.Columns[5].Visible = true;
            }
            else
            {
                grv_state.Columns[5].Visible = false;
            }
        }
        else
        {
            // A group with no rights row for this screen is sent away from the page.
            Response.Redirect("MasterLandingPage.aspx");
        }

    }

    /// <summary>
    /// To bind the grid with values
    /// </summary>
    protected void GridBind()
    {
        // Rebinds the grid, which then raises HtmlRowCreated again for each row.
        grv_state.DataBind();
    }

    private string CheckDelete()
    {
        string strStateids = "";
        try
        {
        }
        catch { }
        return strStateids;
    }

    /// <summary>
    /// To set the delete status text and the delete button state for each data row in the grid
    /// </summary>
    protected void GridView1_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        //Coding for Multilanguage
        base.Page_Load(sender, e);
        // Header, filter and other non-data rows are skipped.
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            // Builds the resource manager again from session so that this handler's text lookups
            // use the active language.
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new System.Resources.ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = System.Threading.Thread.CurrentThread.CurrentCulture;

            // The controls are looked up by template id within the row's visible index; each can
            // be null if the row's template lacks it.
            Label lblIsDeleted = ((Label)grv_state.FindRowCellTemplateControl(e.VisibleIndex, null as DevExpress.Web.GridViewDataColumn, "lblIsDeleted")) as Label;
            HtmlInputCheckBox chkSelect = ((HtmlInputCheckBox)grv_state.FindRowCellTemplateControl(e.VisibleIndex, null as DevExpress.Web.GridViewDataColumn, "chkSelect")) as HtmlInputCheckBox;
            LinkButton btnDelete = ((LinkButton)grv_state.FindRowCellTemplateControl(e.VisibleIndex, null as DevExpress.Web.GridViewDataColumn, "btnDelete")) as LinkButton;

            if (chkSelect != null)
            {
                // A disabled checkbox disables the row's delete link and clears its client click
                // script, so that row cannot be deleted from here.
                if (chkSelect.Disabled == false)
                {
                    btnDelete.Enabled = true;

                }
                else
                {
                    btnDelete.Enabled = false;
                    btnDelete.OnClientClick = null;

                }
            }


            if (lblIsDeleted != null)
            {
                // The label holds the bound boolean as text, so it is compared with "True" and
                // "False" before being replaced by the localized word.
                if (lblIsDeleted.Text == "True")
                {
                    lblIsDeleted.Text = rm.GetString("Grid_True", ci);

                    if (hdnDeletedData.Value == string.Empty)
                    {
                        // hdnDeletedData collects the ids of deleted rows as a comma-separated
                        // list.
                        hdnDeletedData.Value = e.GetValue("ID").ToString();
                    }
                    else
                    {
                        // Wrapping both sides in commas stops partial matches: with the list
                        // "5,112", id 12 tests ",5,112," for ",12," and is not found, so it is
                        // added to give "5,112,12".
                        if (!("," + hdnDeletedData.Value + ",").Contains("," + e.GetValue("ID").ToString() + ","))
                        {
                            hdnDeletedData.Value = hdnDeletedData.Value + "," + e.GetValue("ID").ToString();
                        }
                    }
                }
                else if (lblIsDeleted.Text == "False")
                {
                    lblIsDeleted.Text = rm.GetString("Grid_False", ci);
                }

            }

        }
    }

    /// <summary>
    /// For Edit Link Button
    /// </summary>
    protected void EditLinkButton_Click(object sender, EventArgs e)
    {
        LinkButton lnkBtn = sender as LinkButton;
        // The record id travels in the link's CommandName; a value that is not numeric makes
        // Convert.ToInt32 throw.
        int ID = Convert.ToInt32(lnkBtn.CommandName);

        // Opens the modify page with the id in the query string.
        Response.Redirect("TA_UI_Master_StateModify.aspx?ID=" + ID);

    }

    /// <summary>
    /// To Delete the particular row
    /// </summary>
    protected void btn_delete_Click_1(object sender, EventArgs e)
    {

        LinkButton lnkBtn = sender as LinkButton;
        int ID = Convert.ToInt32(lnkBtn.CommandName);
        int count;
        // A count above zero means the state still has dependent lookup rows, so the delete is
        // refused.
        count = objGeneric.CountLookup(ID);
        if (count > 0)
        {
            Message(rm.GetString("Master_State_Cannot_Delete", ci));
        }
        else
        {

            // Deletes just this one id, passed as a string in the same form as a one-item
            // selection.
            objGeneric.PermanentDelete_lookupdata(ID.ToString(), auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Statedeletedsuccessfully", ci), "TA_UI_Master_StateList.aspx");
        }
    }

    #endregion
}
