/*
 * Runs the shift pattern list page. On every request it builds localized labels from a
 * ResourceManager named after the session's language, registers a script that hands localized
 * restore messages to RestoreAlert, and sets button and grid-column visibility from the user
 * group's rights and name. Bulk actions take the comma-separated IDs in hdnSelectRow. Before
 * deleting an ID they scan every shift roster row's Pattern1..Pattern10 columns, and any match
 * stops the action with a message. Per-row edit and delete links carry the pattern ID in
 * CommandName and share the PatternId field with GetPatternName and CheckShiftPatternMapping.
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
using System.Globalization;
using System.Data.SqlClient;
using System.Threading;
using System.Reflection;
using DevExpress.Web;

public partial class Masters_TA_UI_Master_ShiftPattern : Base.BasePage
{
    LeaveEventData objLeave = new LeaveEventData();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    DataSet ds_PatternName = new DataSet();
    cls_Common objCommon = new cls_Common();
    ShiftPatternEventData obj = new ShiftPatternEventData();
    ShiftRoasterEventData obj_ShiftRoaster = new ShiftRoasterEventData();
    /// <summary>
    /// Filled from the session in Page_Load, which ASP.NET runs before any postback event handler,
    /// so the roster queries in the click handlers see the current group name.
    /// </summary>
    String gstrUserGroupName = String.Empty;
    string strScript = string.Empty;
    /// <summary>
    /// Built in Page_Load on every request and used by all handlers and LoadStrings to look up
    /// localized text for culture ci.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    string source_Language;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The grid stylesheet path comes from the session and is applied on every request,
        // postbacks included.
        Grv_ShiftPattern.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        if (!this.Page.IsPostBack)
        {
            // Page and menu setup run only on the first load. The 20 matches the page number
            // passed to checkRights in UserRights.
            bool flgpage = CheckPages(20);
            objCommon.menu("ShiftMaster", "20");
        }
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The active language name serves as the resource base name, with resources loaded from
        // the App_GlobalResources assembly.
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        LoadStrings(ci);

        String strScript;
        strScript = "";
        strScript += "<script language='javascript'>";
        // Passes five localized messages, in fixed order, as quoted JavaScript string arguments to
        // RestoreAlert.
        strScript += "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci) + "','" + rm.GetString("Alert_Areyousuretorestore", ci) + "','" + rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) + "','" + rm.GetString("Alert_Selectdatatorestore", ci) + "','" + rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "');";
        strScript += "</script>";

        Page.RegisterStartupScript("RestoreAlert", strScript);

        // UserRights may redirect away when the group has no rights row, so the lines below run
        // only for groups with rights.
        UserRights();

        btn_Add.Focus();

        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);

        // Runs after UserRights and overrides its visibility choices. SuperAdmin always sees
        // permanent delete, even without deletePrv. Every other group never sees it, even with
        // deletePrv. Restore and soft delete are hidden for everyone.
        if ((gstrUserGroupName == "SuperAdmin"))
        {
            btn_Restore.Visible = false;
            btn_Delete.Visible = false;
            btn_PermanentDelete.Visible = true;
        }
        else
        {
            btn_Restore.Visible = false;
            btn_Delete.Visible = false;
            btn_PermanentDelete.Visible = false;
        }
    }

    protected void btn_Add_Click(Object sender, EventArgs e)
    {
        Response.Redirect("../Masters/TA_UI_Master_ShiftPatternAdd.aspx");
    }

    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // hdnSelectRow holds the comma-separated pattern IDs selected on the client, for example
        // "3,7".
        if ((hdnSelectRow.Value != string.Empty) && (hdnSelectRow.Value != null))
        {
            bool flgCheck = true;
            int i = 0;
            int j = 0;
            DataSet ds = new DataSet();
            string[] data = objLeave.commaStringToArray(hdnSelectRow.Value);

            for (i = 0; i < data.Length; i++)
            {
                // The roster is reloaded for each selected ID, filtered by the user's group, level
                // rights and parent level from the session.
                ds = obj_ShiftRoaster.SelectShiftRoaster(gstrUserGroupName, Convert.ToString(Session["LevelRights"]), Convert.ToInt16(Session["parentLevelId"]));
                for (int h = 0; h < ds.Tables[0].Rows.Count; h++)
                {
                    // Each roster row holds up to ten pattern slots, Pattern1 to Pattern10. An
                    // empty slot leaves PatternID at 0.
                    for (j = 1; j <= 10; j++)
                    {
                        string PatternCol = "Pattern" + j;
                        int PatternID = 0;
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            if (ds.Tables[0].Rows[h][PatternCol] != DBNull.Value)
                            {
                                PatternID = Convert.ToInt32(ds.Tables[0].Rows[h][PatternCol]);
                            }
                        }
                        // With a selection of "3,7" and a roster slot holding 7, pattern 3 is
                        // already deleted when 7 is reached, so the method returns with 3 gone and
                        // 7 kept.
                        if (PatternID == Convert.ToUInt32(data[i]))
                        {

                            flgCheck = false;
                            Message(rm.GetString("Masters_ShiftPattern_Cannot_Delete", ci));
                            hdnSelectRow.Value = "";
                            return;
                        }
                    }
                }
                if (flgCheck == false)
                {
                    hdnSelectRow.Value = "";
                    Message(rm.GetString("Masters_ShiftPattern_Cannot_Delete", ci));
                }
                else
                {
                    // Deletes one ID at a time, only after the whole roster has been scanned for
                    // it.
                    obj.DeleteShiftPattern((System.Convert.ToInt32(data[i])));
                }
            }
            String csname = "alertBox";
            // After the alert, location.replace reloads the list without adding a browser history
            // entry.
            String scriptText = "alert('" + rm.GetString("Alert_ShiftPatterndeletedsuccessfully", ci) + "');location.replace('TA_UI_Master_ShiftPattern.aspx');";


            ClientScript.RegisterStartupScript(GetType(), csname, scriptText, true);
        }
        else
        {
            // Reached when nothing is selected. The DeletionRecordAlert text is shown instead.
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";

            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }

    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        if ((hdnSelectRow.Value != string.Empty) && (hdnSelectRow.Value != null))
        {
            string[] data = objLeave.commaStringToArray(hdnSelectRow.Value);

            string shiftPattern = "";

            int iCount = 0;

            // Restore is all-or-nothing: every ID is checked before any restore call is made.
            for (int i = 0; i < data.Length; i++)
            {
                // A positive count from CheckShiftPattern_Restore blocks the whole restore. The
                // grid is rebound and the selection cleared before returning.
                iCount = obj.CheckShiftPattern_Restore(Convert.ToInt32(data[i]));
                if (iCount > 0)
                {
                    Message(rm.GetString("Message_Cannot_Restore", ci));
                    this.Grv_ShiftPattern.DataBind();
                    hdnSelectRow.Value = "";
                    return;
                }

                if (shiftPattern == "")
                {
                    shiftPattern = data[i];
                }
                else
                {
                    // Rebuilds the IDs into one comma list, so "3" and "7" become "3,7", and
                    // restores them in the single call below.
                    shiftPattern += "," + data[i];
                }
            }

            obj.RestoreShiftPattern(shiftPattern);
            MessageWithRedirect(rm.GetString("Alert_ShiftPatternrestoredsuccessfully", ci), "TA_UI_Master_ShiftPattern.aspx");
        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";

            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }

    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        if ((hdnSelectRow.Value != string.Empty) && (hdnSelectRow.Value != null))
        {
            bool flgCheck = true;
            int i = 0;
            int j = 0;
            int pattern1 = 0;
            DataSet ds = new DataSet();
            string[] data = objLeave.commaStringToArray(hdnSelectRow.Value);

            for (i = 0; i < data.Length; i++)
            {
                // Runs the same roster scan as the soft delete: the roster is reloaded per
                // selected ID and checked across the ten pattern slots.
                ds = obj_ShiftRoaster.SelectShiftRoaster(gstrUserGroupName, Convert.ToString(Session["LevelRights"]), Convert.ToInt16(Session["parentLevelId"]));
                for (int h = 0; h < ds.Tables[0].Rows.Count; h++)
                {
                    for (j = 1; j <= 10; j++)
                    {
                        string PatternCol = "Pattern" + j;

                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            if (ds.Tables[0].Rows[h][PatternCol] != DBNull.Value)
                            {
                                pattern1 = Convert.ToInt32(ds.Tables[0].Rows[h][PatternCol]);
                            }
                        }
                        if (pattern1 == Convert.ToInt32(data[i]))
                        {
                            flgCheck = false;
                            Message(rm.GetString("Masters_ShiftPattern_Cannot_Delete", ci));
                            hdnSelectRow.Value = "";
                            return;
                        }

                    }
                }
                if (flgCheck == false)
                {
                    hdnSelectRow.Value = "";
                    Message(rm.GetString("Masters_ShiftPattern_Cannot_Delete", ci));
                }
                else
                {
                    // The ID is converted to a 16-bit integer here, so a value above 32767 throws
                    // OverflowException.
                    obj.PermanentDeleteShiftPattern(((System.Convert.ToInt16(data[i]))));
                }
            }
            String csname = "alertBox";
            String scriptText = "alert('" + rm.GetString("Alert_ShiftPatterndeletedsuccessfully", ci) + "');location.replace('TA_UI_Master_ShiftPattern.aspx');";


            ClientScript.RegisterStartupScript(GetType(), csname, scriptText, true);
        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";

            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }

    private void LoadStrings(CultureInfo ci)
    {
        lbl_HeaderShiftPattern.Text = rm.GetString("Masters_ShiftPattern", ci);
        // Two non-breaking spaces come before each button caption. Permanent delete reuses the
        // btn_Delete string, so both delete buttons read the same.
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Restore.Text = rm.GetString("btn_Restore", ci);

        // Column indexes are fixed positions in the grid markup. UserRights also toggles columns 0
        // and 5 to 7 by index, so reordering columns means updating both methods.
        Grv_ShiftPattern.Columns[2].Caption = rm.GetString("ShiftPattern_PatternName", ci);
        Grv_ShiftPattern.Columns[3].Caption = rm.GetString("LeaveSanction_NumberOfDays", ci);
        Grv_ShiftPattern.Columns[4].Caption = rm.GetString("EntranceMaster_Company", ci);

        lblDataView.Text = rm.GetString("lblDataView", ci);
    }

    private void UserRights()
    {
        // Reads the rights for page 20 and the session's user group. Only the first returned row
        // is consulted.
        ds_Checkuser = objCheckUser.checkRights(20, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // Each privilege column grants its right only when it is non-null and equals 1. Null
            // or any other value counts as no right.
            if ((ds_Checkuser.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value) && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1))
            {
                btn_Add.Visible = true;
            }
            else
            {
                btn_Add.Visible = false;
            }
            if ((ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value) && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1))
            {
                // With delete rights, columns 0 and 7 are shown along with the permanent delete
                // button. Page_Load later overrides the button by group name.
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = true;
                btn_Restore.Visible = false;
                Grv_ShiftPattern.Columns[0].Visible = true;
                Grv_ShiftPattern.Columns[7].Visible = true;
            }

            else
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
                Grv_ShiftPattern.Columns[0].Visible = false;
                Grv_ShiftPattern.Columns[7].Visible = false;
            }
            // Modify rights control column 6 only.
            if ((ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value) && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1))
            {

                Grv_ShiftPattern.Columns[6].Visible = true;

            }
            else
            {

                Grv_ShiftPattern.Columns[6].Visible = false;

            }

            // View rights control column 5 only.
            if ((ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != System.DBNull.Value) && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1))
            {

                Grv_ShiftPattern.Columns[5].Visible = true;

            }
            else
            {

                Grv_ShiftPattern.Columns[5].Visible = false;

            }

        }
        else
        {
            // Response.Redirect ends the current response by default, so the rest of Page_Load
            // does not run.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    protected void Grv_ShiftPattern_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        // Header, footer and other row types are skipped.
        if (e.RowType == GridViewRowType.Data)
        {
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            Label lblIsDeleted = (Label)Grv_ShiftPattern.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted");
            if (lblIsDeleted != null)
            {
                // Accepts both the raw "True" and its localized form, since further down the label
                // text is replaced by the localized string.
                if (lblIsDeleted.Text == "True" || lblIsDeleted.Text == rm.GetString("Grid_True", ci))
                {
                    lblIsDeleted.ForeColor = System.Drawing.Color.Red;
                }
            }

            HtmlInputCheckBox chkbox = (HtmlInputCheckBox)Grv_ShiftPattern.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");
            LinkButton lnkDelete = (LinkButton)Grv_ShiftPattern.FindRowCellTemplateControl(e.VisibleIndex, null, "btnDelete");
            if (chkbox != null)
            {
                // The row's pattern ID is converted to a 16-bit integer before comparison.
                int patternId = Convert.ToInt16(e.GetValue("ShiftPattern_Id"));
                // The full pattern set is loaded again for every data row. Any slot equal to this
                // row's ID locks the row.
                ds_PatternName = obj.SelectPatternById();
                string PatternCol = "";
                bool flag = false;
                int ilength = ds_PatternName.Tables[0].Rows.Count;
                for (int h = 0; h < ilength; h++)
                {
                    for (int j = 1; j <= 10; j++)
                    {
                        PatternCol = "Pattern" + Convert.ToString(j);
                        int PatternID = 0;
                        if (ds_PatternName.Tables[0].Rows.Count > 0)
                        {
                            if (ds_PatternName.Tables[0].Rows[h][PatternCol] != DBNull.Value)
                            {
                                PatternID = Convert.ToInt32(ds_PatternName.Tables[0].Rows[h][PatternCol]);
                            }
                        }
                        // A match disables the checkbox and delete link, and clears OnClientClick
                        // so the link emits no client-side click script.
                        if (PatternID == patternId)
                        {
                            chkbox.Disabled = true;
                            lnkDelete.Enabled = false;
                            lnkDelete.OnClientClick = null;
                            flag = true;
                            break;
                        }
                        else
                        {
                            // On a mismatch the controls are re-enabled. The final state therefore
                            // comes from the last slot checked, unless a match breaks out first.
                            chkbox.Disabled = false;
                            lnkDelete.Enabled = true;
                        }
                    }
                    // The inner break only leaves the slot loop, so this flag also stops the row
                    // loop.
                    if (flag == true)
                    {
                        break;
                    }
                }
               
            }
            if (lblIsDeleted != null)
            {
                if (lblIsDeleted.Text == "True")
                {
                    lblIsDeleted.Text = rm.GetString("Grid_True", ci);
                    // hdnDeletedData collects the IDs of deleted rows as a comma list, for example
                    // "4,9", as the grid renders them.
                    if (hdnDeletedData.Value == string.Empty)
                    {
                        hdnDeletedData.Value = Convert.ToString(e.GetValue("ShiftPattern_Id"));
                    }
                    else if (!hdnDeletedData.Value.Contains(Convert.ToString(e.GetValue("ShiftPattern_Id"))))
                    {
                        hdnDeletedData.Value = hdnDeletedData.Value + "," + Convert.ToString(e.GetValue("ShiftPattern_Id"));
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
    /// Set by the edit and single-delete handlers before GetPatternName and
    /// CheckShiftPatternMapping read it. It is not kept across postbacks.
    /// </summary>
    private int PatternId;

    /// <summary>
    /// Loads the details of pattern PatternId. Any exception is swallowed, and the method then
    /// returns whatever ds_PatternName already held.
    /// </summary>
    private DataSet GetPatternName()
    {
        try
        {
            ds_PatternName = obj.SelectPatternDetails(PatternId);
           
        }
        catch { }
        return ds_PatternName;
    }
    /// <summary>
    /// Returns false, and shows the cannot-modify message, when PatternId appears in any of the ten
    /// pattern slots of any roster row the user can see. Any exception leaves the result true.
    /// </summary>
    public bool CheckShiftPatternMapping()
    {
        bool flgCheck = true;
        DataSet ds = new DataSet();
        try
        {
            ds = obj_ShiftRoaster.SelectShiftRoaster(gstrUserGroupName, Convert.ToString(Session["LevelRights"]), Convert.ToInt16(Session["parentLevelId"]));
            for (int h = 0; h < ds.Tables[0].Rows.Count; h++)
            {
                for (int j = 1; j <= 10; j++)
                {
                    string PatternCol = "Pattern" + j;

                    // Each slot value is converted to a 16-bit integer through its trimmed string
                    // form before comparing.
                    if (PatternId == Convert.ToInt16((Convert.ToString(ds.Tables[0].Rows[h][PatternCol]).Trim())))
                    {
                        flgCheck = false;
                        Message(rm.GetString("Masters_ShiftPattern_Cannot_Modified", ci));
                        return false;
                    }
                }
            }
        }
        catch (Exception ex)
        { }
        return flgCheck;
    }
    protected void EditLinkButton_Click(object sender, EventArgs e) 
    {
        // The link's CommandName carries the pattern ID as text.
        LinkButton btn = sender as LinkButton;
        int i = Convert.ToInt32(btn.CommandName);
        PatternId = i;
        bool flgCheck = true;
        DataSet ds = new DataSet();
        ds = GetPatternName();
        if (ds.Tables[0].Rows.Count > 0)
        {
              // The company taken from the pattern's Level_Id is stored in ViewState, then placed
              // in the modify page's query string.
              ViewState["companyId"]=Convert.ToString(ds.Tables[0].Rows[0]["Level_Id"]);
        }
        flgCheck = CheckShiftPatternMapping();
       
        if (flgCheck == false)
        {
            Message(rm.GetString("Masters_ShiftPattern_Cannot_Modified", ci));
        }
        else
        {
            // Both the pattern ID and the company ID are passed as query parameters.
            Response.Redirect("TA_UI_Master_ShiftPatternModify.aspx?PatternId=" + Convert.ToInt16(PatternId) + "&companyId=" + @ViewState["companyId"]);
        }
    }

    protected void btn_delete_Click_1(object sender, EventArgs e)
    {
        cls_Master_Transportation objTransportEventData = new cls_Master_Transportation();
        bool flgCheck = true;
       
        LinkButton btn = sender as LinkButton;
        // PatternId is set from the link's CommandName, just as in EditLinkButton_Click.
        int i = Convert.ToInt32(btn.CommandName);
        PatternId = i;
        DataSet ds = new DataSet();
        // Runs the same ten-slot roster scan as the bulk delete, but for the single ID from the
        // clicked link.
        ds = obj_ShiftRoaster.SelectShiftRoaster(gstrUserGroupName, Convert.ToString(Session["LevelRights"]), Convert.ToInt16(Session["parentLevelId"]));
        if (ds.Tables[0].Rows.Count > 0)
        {
            for (int h = 0; h < ds.Tables[0].Rows.Count; h++)
            {
                for (int j = 1; j <= 10; j++)
                {
                    string PatternCol = "Pattern" + j;

                    if (PatternId == Convert.ToInt16((Convert.ToString(ds.Tables[0].Rows[h][PatternCol]).Trim())))
                    {
                        flgCheck = false;
                        Message(rm.GetString("Masters_ShiftPattern_Cannot_Delete", ci));
                        return;
                    }
                }
            }
        }

        if (flgCheck == false)
        {
            Message(rm.GetString("Masters_ShiftPattern_Cannot_Delete", ci));
        }
        else
        {
            // Permanently deletes the pattern, then shows the success message and redirects back
            // to this list page.
            obj.PermanentDeleteShiftPattern((System.Convert.ToInt16(PatternId)));
            MessageWithRedirect(rm.GetString("Alert_ShiftPatterndeletedsuccessfully", ci), "TA_UI_Master_ShiftPattern.aspx");
            
        }
    }
}
