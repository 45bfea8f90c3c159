/*
 * Lists terminal data types in a DevExpress grid and lets the user add, edit, delete, permanently
 * delete or restore them, with buttons and grid columns shown according to the user's rights and
 * group. Page_Load sets up the grid theme, the resource strings and the client alert texts, then
 * applies rights before any button handler runs. The client puts the selected row IDs into
 * hdnSelectRow as a comma-separated list. Each bulk handler checks every ID before calling
 * PermanentDeleteTerminalDataTypes once with the whole list and a mode string. While each row is
 * built, the grid blocks selection of types that terminals still use and collects the IDs of
 * deleted rows into hdnDeletedData for the client script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
using DevExpress.Web;
using Cryptographys;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
using SMS_Attendance;

public partial class Masters_TA_UI_Master_TerminalDatatype : Base.BasePage
{
    #region Variables

    /// <summary>
    /// Performs every change to terminal data types, passing in a mode string: "TemporaryDelete",
    /// "Restore" or "PermanentDelete".
    /// </summary>
    TerminalDatatypeEventData objTerminalDatatype = new TerminalDatatypeEventData();
    /// <summary>
    /// Counts the terminals that use a data type; a count above zero blocks deletion.
    /// </summary>
    TerminalEventData objTerminalEventData = new TerminalEventData();
    
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objCommon = new cls_Common();
    DataSet ds_Checkuser = new DataSet();

    /// <summary>
    /// Set in Page_Load and set again for each data row in grv_TerminalDatatype_HtmlRowCreated, so
    /// rm and ci follow the session's active language.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    string source_Language;
    string gstrUserGroupName = string.Empty;
    /// <summary>
    /// Used here only for commaStringToArray, to split the selected IDs.
    /// </summary>
    LeaveEventData objLeave = new LeaveEventData();
    /// <summary>
    /// The logged-in employee's ID from the session; it is passed to every change so the data layer
    /// gets the acting user.
    /// </summary>
    int gintUserId;
    /// <summary>
    /// Reused by the three bulk handlers to build the "nothing selected" alert.
    /// </summary>
    string strScript = string.Empty;

    #endregion

    #region PageLoad
    /// <summary>
    /// Runs on every request, postbacks included, so labels, scripts and button visibility are set
    /// up again before any click handler runs.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {

        base.Page_Load(sender, e);

        #region To set Theme

        grv_TerminalDatatype.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);

        #endregion

        #region RESOURCE MANAGER INITIALISATION

        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session's language value is used as the resource base name, so each language maps to
        // its own resource set in App_GlobalResources.
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // Must come after rm and ci are set, because every caption is read through them.
        LoadStrings(ci);

        // Convert.ToInt32 turns a missing session value into 0.
        gintUserId = Convert.ToInt32(Session["EmpAutoID"]);

        string MessageScript = "";

        MessageScript += "<script language='javascript'>";
        // Sends five localized messages to the client RestoreAlert function in a fixed order: no
        // records, confirm restore, not deleted, select data, no deleted records. The function
        // reads them by position.
        MessageScript += "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci) + "','" + rm.GetString("Alert_Areyousuretorestore", ci) + "','" +
                rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) + "','" + rm.GetString("Alert_Selectdatatorestore", ci) + "','" + rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "');";
        MessageScript += "</script>";

        this.Page.RegisterStartupScript("RestoreAlert", MessageScript);

        #endregion


        #region User Rights

        // UserRights runs first, so the SuperAdmin check below can still hide Restore and
        // PermanentDelete even if rights showed them.
        UserRights();
        if (this.Session["UserGroupName"] != null)
        {
            gstrUserGroupName = Convert.ToString(Session[
                "UserGroupName"]);
        }

        // The group name must match "SuperAdmin" exactly, case included; any other group, or none,
        // loses both buttons.
        if (gstrUserGroupName != "SuperAdmin")
        {
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }
        #endregion

        btn_add.Focus();

        if (!IsPostBack)
        {
            // Runs only on the first load. It checks access to page 223 and sets the menu for the
            // "Terminal" section.
            CheckPages(223);
            objCommon.menu("Terminal","223");
        }

    }
    #endregion

    #region Button Event

    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_TerminalDatatypeAdd.aspx");
    }
    /// <summary>
    /// Checks that no terminal uses any selected data type, then deletes the whole selection in
    /// "TemporaryDelete" mode. If one ID is in use, nothing is changed.
    /// </summary>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // hdnSelectRow holds IDs such as "4,9,12" that the client's row checkboxes wrote.
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {

            string[] arrStringarray;

            arrStringarray = objLeave.commaStringToArray(hdnSelectRow.Value);

            for (int i = 0; i < arrStringarray.Length; i++)
            {
                string terminalcode = string.Empty;

                // The count is checked for each ID in turn. With "4,9,12", if type 9 is in use the
                // loop stops there and type 12 is never checked.
                int terminalcnt = objTerminalEventData.GetCountTerminalForPermanentDelete(Convert.ToInt32(arrStringarray[i]), terminalcode);

                if (terminalcnt > 0)
                {
                    Message(rm.GetString("Master_Terminal_DataType_Delete", ci));
                    // The selection is cleared so the next postback does not send the blocked IDs
                    // again.
                    hdnSelectRow.Value = "";
                    return;
                }
            }

            // The original comma-separated string is passed as is; the array was used only for the
            // checks.
            objTerminalDatatype.PermanentDeleteTerminalDataTypes(hdnSelectRow.Value, gintUserId, "TemporaryDelete");

            MessageWithRedirect(rm.GetString("Alert_TerminalDataTypedeletedsuccessfully", ci), "TA_UI_Master_TerminalDatatype.aspx");

        }
        else
        {
            // Shown when no row is selected; the script runs on the client when the page loads.
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            this.Page.RegisterStartupScript("DelAlert1", strScript);

        }

    }

    /// <summary>
    /// Restores the selected soft-deleted types, unless CheckRestoreTerminalDataType returns a
    /// count above zero for any of them.
    /// </summary>
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            string[] arrStringarray;
            int i;

            arrStringarray = objLeave.commaStringToArray(hdnSelectRow.Value);

            for (i = 0; i < arrStringarray.Length; i++)
            {
                // Convert.ToInt16 throws OverflowException for IDs above 32767, before any restore
                // is done.
                int terminalDataType = Convert.ToInt16(arrStringarray[i]);

                int deletedterminaldatatypecount = objTerminalDatatype.CheckRestoreTerminalDataType(terminalDataType);

                if (deletedterminaldatatypecount > 0)
                {
                    Message(rm.GetString("Message_Cannot_Restore", ci));

                    // The grid is bound again so that its rows, and the flags built in
                    // HtmlRowCreated, are shown again after the early return.
                    grv_TerminalDatatype.DataBind();
                    hdnSelectRow.Value = "";

                    return;
                }
            }
          
           
           
            // The same data method as for deleting, here with mode "Restore".
            objTerminalDatatype.PermanentDeleteTerminalDataTypes(hdnSelectRow.Value, gintUserId, "Restore");

            MessageWithRedirect(rm.GetString("Alert_TerminalDataTyperestoredsuccessfully", ci), "TA_UI_Master_TerminalDatatype.aspx");

        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            this.Page.RegisterStartupScript("DelAlert1", strScript);

        }

    }
    /// <summary>
    /// Has the same in-use check as btn_Delete_Click, but calls the data layer with mode
    /// "PermanentDelete". This button is shown only to SuperAdmin users with delete rights.
    /// </summary>
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {

            string[] arrStringarray;

            arrStringarray = objLeave.commaStringToArray(hdnSelectRow.Value);

            for (int i = 0; i < arrStringarray.Length; i++)
            {
                string terminalcode = string.Empty;

                int terminalcnt = objTerminalEventData.GetCountTerminalForPermanentDelete(Convert.ToInt32(arrStringarray[i]), terminalcode);

                if (terminalcnt > 0)
                {
                    Message(rm.GetString("Master_Terminal_DataType_Delete", ci));
                    hdnSelectRow.Value = "";
                    return;
                }
            }

            objTerminalDatatype.PermanentDeleteTerminalDataTypes(hdnSelectRow.Value, gintUserId, "PermanentDelete");

            // This GetString call has no culture argument, so the current UI culture picks the
            // text.
            MessageWithRedirect(rm.GetString("Terminal_PermanentDelete"), "TA_UI_Master_TerminalDatatype.aspx");
        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            this.Page.RegisterStartupScript("DelAlert1", strScript);

        }

    }
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_TerminalList.aspx");

    }

    #endregion

    #region Grid Events

    /// <summary>
    /// The row's ID is stored in the link's CommandName. It is encrypted and URL-encoded before it
    /// goes to the modify page in the query string.
    /// </summary>
    protected void EditLinkButton_Click(object sender, EventArgs e)
    {
        LinkButton btnEdit = sender as LinkButton;

        int TerminalDatatype_ID = Convert.ToInt32(btnEdit.CommandName);

        Response.Redirect("TA_UI_Master_TerminalDatatypeModify.aspx?" + "TerminalDatatype_ID=" + Server.UrlEncode(Cryptography.Encrypt(Convert.ToString(TerminalDatatype_ID), "ENCRYPTION_KEY_PLACEHOLDER")));
    }

    /// <summary>
    /// Deletes the single row whose ID is in the link's CommandName. It uses GetCountTerminal, not
    /// the permanent-delete count, and the row is removed in "PermanentDelete" mode.
    /// </summary>
    protected void btn_delete_Click_1(object sender, EventArgs e)
    {
        LinkButton btnEdit = sender as LinkButton;

        int TerminalDatatype_ID = Convert.ToInt32(btnEdit.CommandName);

        string terminalcode = string.Empty;
       
        // terminalcode is passed empty, so the count is not narrowed by terminal code.
        int terminalcnt = objTerminalEventData.GetCountTerminal(TerminalDatatype_ID, terminalcode);

        if (terminalcnt > 0)
        {
            Message(rm.GetString("Master_Terminal_DataType_Delete", ci));
        }
        else
        {
            objTerminalDatatype.PermanentDeleteTerminalDataTypes(Convert.ToString(TerminalDatatype_ID), gintUserId, "PermanentDelete");

            MessageWithRedirect(rm.GetString("Alert_TerminalDataTypedeletedsuccessfully", ci), "TA_UI_Master_TerminalDatatype.aspx");

        }
    }

    #endregion

    #region Function

    /// <summary>
    /// Sets every caption and label in the active language; the "&amp;nbsp;&amp;nbsp;" prefix
    /// leaves room before each button's text.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_HeaderTerminalDatatype1.Text = rm.GetString("Masters_Terminal_TerminalDataType", ci);
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        // The grid columns are found by index, so changing the column order in the markup also
        // changes which captions and rights apply here.
        grv_TerminalDatatype.Columns[2].Caption = rm.GetString("TerminalDataType_RawDataFormat", ci);
        grv_TerminalDatatype.Columns[3].Caption = rm.GetString("TerminalDataType_FileType", ci);
        lblDataView.Text = rm.GetString("lblDataView", ci);

    }

    /// <summary>
    /// Reads the group's privileges for module 10 and shows or hides the buttons and grid columns.
    /// A group with no rights row is sent to MasterLandingPage.
    /// </summary>
    private void UserRights()
    {
        // Only the first row of the first table is read; a null or DBNull privilege counts as no
        // right.
        ds_Checkuser = objCheckUser.checkRights(10, Convert.ToInt32(Session["userGroup_Id"]), "");

        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
            {
                btn_add.Visible = true;
            }
            else
            {
                btn_add.Visible = false;

            }

            // btn_Delete stays hidden either way; delete rights show only the select column (1),
            // the row-delete column (6) and the permanent-delete button.
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = true;
                btn_Restore.Visible = false;
                grv_TerminalDatatype.Columns[1].Visible = true;
                grv_TerminalDatatype.Columns[6].Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
                grv_TerminalDatatype.Columns[1].Visible = false;
                grv_TerminalDatatype.Columns[6].Visible = false;
            }

            // Column 5 holds the edit link.
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                grv_TerminalDatatype.Columns[5].Visible = true;
            }
            else
            {
                grv_TerminalDatatype.Columns[5].Visible = false;
            }

            // Column 4 is shown only with view rights.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
            {
                grv_TerminalDatatype.Columns[4].Visible = true;
            }
            else
            {
                grv_TerminalDatatype.Columns[4].Visible = false;

            }

        }
        else
        {

            Response.Redirect("MasterLandingPage.aspx");

        }

    }
    #endregion

    #region Grid Events
    /// <summary>
    /// Runs for each grid row as it is built. For data rows it colours and localizes the deleted
    /// flag, locks rows in use, and records deleted IDs for the client.
    /// </summary>
    protected void grv_TerminalDatatype_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == GridViewRowType.Data)
        {

            // The resource manager is built again here because this event can fire before or apart
            // from Page_Load's setup.
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            Label lb = (Label)grv_TerminalDatatype.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted");

            if (lb != null)
            {
                // The flag may already show the localized text, so both forms are checked before
                // the label is coloured red.
                if (lb.Text == "True" || lb.Text == rm.GetString("Grid_True", ci))
                {
                    lb.ForeColor = System.Drawing.Color.Red;
                }
            }

            HtmlInputCheckBox chkSelect = (HtmlInputCheckBox)grv_TerminalDatatype.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");

            LinkButton btndel = (LinkButton)grv_TerminalDatatype.FindRowCellTemplateControl(e.VisibleIndex, null, "btnDelete");

            if (chkSelect != null)
            {

                // Convert.ToInt16 limits the ID to 32767; a larger value throws.
                int terminalDataType = Convert.ToInt16(e.GetValue("TerminalDatatype_ID"));
                string terminalcode = string.Empty;

                // A type used by any terminal cannot be selected or deleted from this row.
                int terminalcnt = objTerminalEventData.GetCountTerminal(terminalDataType, terminalcode);
                if (terminalcnt > 0)
                {
                    chkSelect.Disabled = true;
                    btndel.Enabled = false;
                    // Removing the client click handler also drops any confirmation prompt on the
                    // disabled link.
                    btndel.OnClientClick = null;

                }
                else
                {
                    chkSelect.Disabled = false;
                    btndel.Enabled = true;
                }
            }


            if (lb != null)
            {
                if (lb.Text == "True")
                {
                    lb.Text = rm.GetString("Grid_True", ci);
                    // hdnDeletedData collects the IDs of deleted rows as a comma list, which the
                    // client restore script uses.
                    if (hdnDeletedData.Value == string.Empty)
                    {
                        hdnDeletedData.Value = Convert.ToString(e.GetValue("TerminalDatatype_ID"));
                    }
                    else
                    {
                        // Wrapping both sides in commas makes the match exact: with "3,15", ID 1
                        // is looked for as ",1," in ",3,15,", is not found, and gives "3,15,1",
                        // while ID 15 is skipped.
                        if (!(("," + hdnDeletedData.Value + ",").Contains("," + Convert.ToString(e.GetValue("TerminalDatatype_ID")) + ",")))
                        {
                            hdnDeletedData.Value = hdnDeletedData.Value + "," + Convert.ToString(e.GetValue("TerminalDatatype_ID"));
                        }
                    }
                }
                else if (lb.Text == "False")
                {
                    lb.Text = rm.GetString("Grid_False", ci);
                }
            }
        }
    }

    #endregion
}
