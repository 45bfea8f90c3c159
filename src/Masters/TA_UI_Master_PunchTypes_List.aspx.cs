/*
 * Lists punch types in a DevExpress grid and handles adding, soft-deleting, restoring, permanently
 * deleting and syncing them. Every load checks page rights, builds a resource manager from the
 * session language, localizes labels, registers a client restore-alert script, applies group
 * privileges to buttons and grid columns, and enables sync when a terminal data type row is RDBMS.
 * The bulk buttons read comma-separated IDs from hdnSelectRow and call DeletePunchTypes with a
 * mode string, then redirect back to this page. Handlers use rm, ci and EmployeeID, which
 * Page_Load sets before postback events are raised.
 */
using System;
using System.Data;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Reflection;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Base;

public class Master_TA_UI_Master_PunchTypes_List : BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region Controls

    protected Label lbl_Header;
    protected SiteMapPath site;
    protected HiddenField hdnSelectRow;
    protected HiddenField hdnGetAllid;
    protected DevExpress.Web.ASPxGridView grv_InOut;
    protected Label lblDataView;
    protected HtmlGenericControl iframePopup;
    protected LinkButton btn_add;
    protected LinkButton btnsync;
    protected LinkButton btn_Delete;
    protected LinkButton btn_Restore;
    protected HiddenField hdnDeletedData;
    protected LinkButton btn_PermanentDelete;
    protected ObjectDataSource ObjectDataSource1;

    #endregion

    #region Variables

    /// <summary>
    /// Data-access helper for punch types; every delete, restore, check and sync call in this page
    /// goes through it.
    /// </summary>
    PunchTypesEventdata objPunchTypesEventData = new PunchTypesEventdata();
    /// <summary>
    /// Supplies the terminal data type rows that decide whether sync is enabled and which
    /// connections btnsync_Click syncs.
    /// </summary>
    TerminalDatatypeEventData objTerminalDatatype = new TerminalDatatypeEventData();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    LeaveEventData objLeave = new LeaveEventData();
    /// <summary>
    /// Holds the privilege row loaded by UserRights; only row 0 of table 0 is read.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    private String gstrUserGroupName = string.Empty;
    /// <summary>
    /// Shared by the button handlers; btnsync_Click appends to it, so it relies on the field
    /// starting empty for each request.
    /// </summary>
    String strScript = string.Empty;
    cls_Common objCommon = new cls_Common();

    /// <summary>
    /// Rebuilt on every load and again for each data row, so no string lookup depends on a previous
    /// request's instance.
    /// </summary>
    System.Resources.ResourceManager rm;
    System.Globalization.CultureInfo ci;
    /// <summary>
    /// Passed as the last argument of every DeletePunchTypes call; a missing session value converts
    /// to 0.
    /// </summary>
    int EmployeeID;
    string source_Language;

    #endregion

    #region Event_Handling

    protected override void Page_Load(object sender, EventArgs e)
    {
        GC.Collect();
        base.Page_Load(sender, e);
        grv_InOut.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);

        if (!Page.IsPostBack)
        {
            // The same page number 68 is passed to menu here and to checkRights in UserRights.
            CheckPages(68);

            objCommon.menu("Device", "68");
        }

        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the session language value, so switching that value switches
        // the whole set of localized strings.
        rm = new System.Resources.ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);

        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);

        String strScript;
        strScript = "";
        strScript += "<script language='javascript'>";
        // The five localized messages are passed positionally, so their order must match the
        // RestoreAlert function's parameters on the client.
        strScript = strScript + "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci) + "','" + rm.GetString("Alert_Areyousuretorestore", ci) + "','" + rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) + "','" + rm.GetString("Alert_Selectdatatorestore", ci) + "','" + rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "');";
        strScript += "</script>";
        Page.RegisterStartupScript("RestoreAlert", strScript);

        btn_add.Focus();

        // UserRights may redirect away when no privilege row exists. It also sets
        // btn_PermanentDelete from deletePrv, which the check below then overrides for every group
        // except SuperAdmin.
        UserRights();
        if (Session["UserGroupName"] != null)
        {
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        }
        if (gstrUserGroupName != "SuperAdmin")
        {
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }

        DataSet ds = new DataSet();
        // The sync button is enabled once any row has FileType RDBMS; the loop stops at the first
        // match.
        ds = objTerminalDatatype.Select_TerminalDatatype(Convert.ToString(Session["UserGroupName"]));
        if (ds.Tables[0].Rows.Count > 0)
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (Convert.ToString(dr["FileType"]) == "RDBMS")
                {
                    btnsync.Enabled = true;
                    break;
                }
            }
        }
    }

    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_PunchTypes_Add.aspx");
    }

    protected void btn_Delete_Click(object sender, System.EventArgs e)
    {
        // hdnSelectRow holds the IDs of the selected grid rows as one comma-separated string,
        // filled on the client.
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            // The whole comma-separated string is passed in one call; "TemporaryDelete" marks rows
            // deleted without removing them.
            objPunchTypesEventData.DeletePunchTypes("TemporaryDelete", hdnSelectRow.Value, EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_PunchTypesdeletedsuccessfully", ci), "TA_UI_Master_PunchTypes_List.aspx");

        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            // All three bulk handlers register under the key "DelAlert1", so only one of these
            // scripts is emitted per request.
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }

    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        string[] delRecords;

        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            // Each ID is converted with Convert.ToInt32, so a non-numeric entry throws before
            // anything is restored.
            delRecords = objLeave.commaStringToArray(hdnSelectRow.Value);
            for (int i = 0; i < delRecords.Length; i++)
            {
                // Every ID is checked before the single restore call. For "4,9", a positive count
                // for 9 stops the restore, so 4 is not restored either.
                int icnt = objPunchTypesEventData.CheckRestorePunchTypes(Convert.ToInt32(delRecords[i]));

                if (icnt > 0)
                {
                    Message(rm.GetString("Message_Cannot_Restore", ci));
                    // Clearing the selection keeps the rejected IDs from being resubmitted on the
                    // next postback.
                    hdnSelectRow.Value = "";
                    return;
                }
            }
            // Reached only after every selected ID passed CheckRestorePunchTypes.
            objPunchTypesEventData.DeletePunchTypes("Restore", hdnSelectRow.Value, EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_PunchTypesrestoredsuccessfully", ci), "TA_UI_Master_PunchTypes_List.aspx");
        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }

    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            objPunchTypesEventData.DeletePunchTypes("PermanentDelete", hdnSelectRow.Value, EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_PunchTypedeletedsuccessfully", ci), "TA_UI_Master_PunchTypes_List.aspx");
        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }

    protected void btnsync_Click(object sender, EventArgs e)
    {
        DataSet ds = new DataSet();
        // The terminal data types are reloaded here rather than reusing the query from Page_Load,
        // because each postback builds a new page instance.
        ds = objTerminalDatatype.Select_TerminalDatatype(Convert.ToString(Session["UserGroupName"]));
        if (ds.Tables[0].Rows.Count > 0)
        {
            string strConnection = string.Empty;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Only RDBMS rows with BrandId 3 that are not flagged deleted are synced. Each
                // stored connection string is decrypted and passed to PunchTypeSync, one call per
                // matching row.
                if (Convert.ToString(dr["FileType"]) == "RDBMS" && Convert.ToInt32(dr["BrandId"]) == 3 && Convert.ToString(dr["IsDeleted"]) == "False")
                {
                    strConnection = Encryption.Decrypt(Convert.ToString(dr["ConnectionString"]), "");
                    objPunchTypesEventData.PunchTypeSync(strConnection);
                }
            }
            {

                // The success alert and reload run once after the loop whenever the table has
                // rows, even if no row matched the filter.
                strScript += "<script language='javascript'>";
                strScript = strScript + "alert('" + rm.GetString("Alert_PunchTypessynchronizationdonesuccessfully", ci) + "');";
                strScript += "location.replace('TA_UI_Master_PunchTypes_List.aspx');";
                strScript += "</script>";
                Page.RegisterStartupScript("DelAlert1", strScript);
            }
        }
    }

    private string CheckDelete()
    {
        String strPunchTypeid = string.Empty;

        return strPunchTypeid;
    }

    protected void EditLinkButton_Click(object sender, EventArgs e)
    {
        LinkButton btnedit = sender as LinkButton;
        // The row's link button carries the punch type ID in CommandName.
        Int32 ID = Convert.ToInt32(btnedit.CommandName);
        // The same dependency check used for deletion also blocks editing: a positive count shows
        // a message instead of opening the modify page.
        int icnt = objPunchTypesEventData.CheckPunchTypes_Delete(ID);
        if (icnt > 0)
        {
            Message(rm.GetString("Masters_PunchType_Cannot_Modified", ci));
        }
        else
            Response.Redirect("TA_UI_Master_PunchTypes_Modify.aspx?PunchType_Id=" + ID);
    }
    /// <summary>
    /// The per-row delete link goes straight to "PermanentDelete" after passing the dependency
    /// check, skipping the temporary-delete stage.
    /// </summary>
    protected void btn_delete_Click(object sender, EventArgs e)
    {
        LinkButton btndel = sender as LinkButton;
        int ID = Convert.ToInt32(btndel.CommandName);
        int icnt = objPunchTypesEventData.CheckPunchTypes_Delete(ID);
        if (icnt > 0)
        {
            Message(rm.GetString("Masters_PunchType_Cannot_Delete", ci));
        }
        else
        {
            objPunchTypesEventData.DeletePunchTypes("PermanentDelete", Convert.ToString(ID), EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_PunchTypedeletedsuccessfully", ci), "TA_UI_Master_PunchTypes_List.aspx");
        }
    }
    #endregion

    #region Methods

    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("PunchTypes_PunchTypesHeader", ci);
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        // The permanent-delete button reuses the "btn_Delete" caption, so both delete buttons read
        // the same.
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        // Grid columns are addressed by position (2, 3, 4 here; 1, 5, 6, 7 in UserRights), so
        // reordering columns in the markup requires updating these indices.
        grv_InOut.Columns[2].Caption = rm.GetString("TerminalMaster_Terminal_Id", ci);
        grv_InOut.Columns[3].Caption = rm.GetString("PunchTypes_PunchTypes", ci);
        grv_InOut.Columns[4].Caption = rm.GetString("PunchTypes_Value", ci);
        lblDataView.Text = rm.GetString("lblDataView", ci);
        btnsync.Text = "&nbsp;&nbsp;" + rm.GetString("lbl_DeviceDataSync", ci);
    }

    private void UserRights()
    {
        // A missing userGroup_Id converts to 0 and is passed on as is. An empty result sends the
        // user to the landing page.
        ds_Checkuser = objCheckUser.checkRights(68, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A privilege counts as granted only when it is non-null and exactly 1; DBNull or any
            // other value hides the related control.
            if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
            {
                btn_add.Visible = true;
            }
            else
            {
                btn_add.Visible = false;
            }
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                btn_PermanentDelete.Visible = true;
                // Columns 1 and 7 follow the delete privilege together with the permanent-delete
                // button.
                grv_InOut.Columns[1].Visible = true;
                grv_InOut.Columns[7].Visible = true;
            }
            else
            {
                btn_PermanentDelete.Visible = false;
                grv_InOut.Columns[1].Visible = false;
                grv_InOut.Columns[7].Visible = false;
            }
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                grv_InOut.Columns[6].Visible = true;
            }
            else
            {
                grv_InOut.Columns[6].Visible = false;
            }
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
            {
                grv_InOut.Columns[5].Visible = true;
            }
            else
            {
                grv_InOut.Columns[5].Visible = false;
            }
        }
        else
        {
            // Response.Redirect with one argument ends the current response, so the rest of
            // Page_Load does not run.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    /// <summary>
    /// Runs for each grid row as it is rendered; only data rows are processed, so header, footer
    /// and group rows are skipped.
    /// </summary>
    protected void grv_InOut_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new System.Resources.ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;


            Label lblIsDeleted = (Label)grv_InOut.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted");
            HtmlInputCheckBox chkSelect = (HtmlInputCheckBox)grv_InOut.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");
            // btnDelete is assumed present whenever chkSelect is found in the row.
            LinkButton btnDelete = (LinkButton)grv_InOut.FindRowCellTemplateControl(e.VisibleIndex, null, "btnDelete");

            if (chkSelect != null)
            {
                // A disabled selection checkbox also disables the row's delete link, and clearing
                // OnClientClick stops its client-side handler from running.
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
                // The raw "True"/"False" text is compared before it is replaced with localized
                // text, so this check must stay ahead of the replacement.
                if (lblIsDeleted.Text == "True")
                {
                    lblIsDeleted.Text = rm.GetString("Grid_True", ci);
                    // hdnDeletedData collects the IDs of soft-deleted rows for the client restore
                    // checks.
                    if (hdnDeletedData.Value == string.Empty)
                    {
                        hdnDeletedData.Value = Convert.ToString(e.GetValue("PunchType_Id"));
                    }
                    else
                    {
                        // Wrapping both sides in commas avoids partial matches. With "12,3"
                        // stored, adding 2 checks whether ",12,3," contains ",2,"; it does not, so
                        // the value becomes "12,3,2". Rows rendered again do not add duplicates.
                        if (!("," + hdnDeletedData.Value + ",").Contains("," + Convert.ToString(e.GetValue("PunchType_Id")) + ","))
                        {
                            hdnDeletedData.Value = hdnDeletedData.Value + "," + Convert.ToString(e.GetValue("PunchType_Id"));
                        }
                    }
                }
                else if (lblIsDeleted.Text == "False")
                {
                    lblIsDeleted.Text = rm.GetString("Grid_False", ci);
                }
            }

            // The label is assumed present in every data row. Its text is trimmed before
            // comparison, and values outside the listed twelve are left untranslated.
            Label lblPunchType = (Label)grv_InOut.FindRowCellTemplateControl(e.VisibleIndex, null, "lblPunchType");

            if (lblPunchType.Text.Trim() == "In")
            {
                lblPunchType.Text = rm.GetString("PunchType_In", ci);
            }
            else if (lblPunchType.Text.Trim() == "Out")
            {
                lblPunchType.Text = rm.GetString("PunchType_Out", ci);
            }
            else if (lblPunchType.Text.Trim() == "Shift In")
            {
                lblPunchType.Text = rm.GetString("PunchType_ShiftIn", ci);
            }
            else if (lblPunchType.Text.Trim() == "Shift Out")
            {
                lblPunchType.Text = rm.GetString("PunchType_ShiftOut", ci);
            }
            else if (lblPunchType.Text.Trim() == "Break In")
            {
                lblPunchType.Text = rm.GetString("PunchType_BreakIn", ci);
            }
            else if (lblPunchType.Text.Trim() == "Break Out")
            {
                lblPunchType.Text = rm.GetString("PunchType_BreakOut", ci);
            }
            else if (lblPunchType.Text.Trim() == "Lunch In")
            {
                lblPunchType.Text = rm.GetString("PunchType_LunchIn", ci);
            }
            else if (lblPunchType.Text.Trim() == "Lunch Out")
            {
                lblPunchType.Text = rm.GetString("PunchType_LunchOut", ci);
            }
            else if (lblPunchType.Text.Trim() == "In Duty")
            {
                lblPunchType.Text = rm.GetString("PunchType_InDuty", ci);
            }
            else if (lblPunchType.Text.Trim() == "Out Duty")
            {
                lblPunchType.Text = rm.GetString("PunchType_OutDuty", ci);
            }
            else if (lblPunchType.Text.Trim() == "Official In")
            {
                lblPunchType.Text = rm.GetString("PunchType_OfficialIn", ci);
            }
            else if (lblPunchType.Text.Trim() == "Official Out")
            {
                lblPunchType.Text = rm.GetString("PunchType_OfficialOut", ci);
            }

        }
    }
    #endregion
}
