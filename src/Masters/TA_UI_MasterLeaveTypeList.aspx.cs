/*
 * Lists leave types in a DevExpress grid and handles add, modify, soft delete, restore and
 * permanent delete, with captions and alerts taken from a resource set named by the session
 * language. Page_Load resets the session CountFactor marker, builds the resource manager,
 * registers the restore alert texts and applies captions. UserRights then shows or hides buttons
 * and grid columns from the privilege row for menu 195. Selected rows arrive through hdnSelectRow
 * as comma-separated ids, and each action checks usage counts through LeaveEventData before
 * changing data and redirecting back here. HtmlRowCreated localises the deleted flag, gathers
 * deleted ids into hdnDeletedData and records the CountFactor leave type in session.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Web.Configuration;
using System.Data.SqlClient;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Reflection;
using DevExpress.Web;

public partial class Master_TA_UI_MasterLeaveTypeList : Base.BasePage
{
    LeaveEventData objLeave = new LeaveEventData();
    cls_Common objCommon = new cls_Common();

    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    string gstrUserGroupName = string.Empty;
    int EmployeeID = 0;
    string strScript = string.Empty;

    /// <summary>
    /// These three are rebuilt on every request in Page_Load and again for each data row in
    /// GridView1_HtmlRowCreated.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    string source_Language;

    protected override void Page_Load(object sender, EventArgs e)
    {
        // Cleared to "0" on every load so a value from an earlier request does not survive.
        // GridView1_HtmlRowCreated overwrites it only when a row has CountFactor true.
        this.Session["CountFactor_LeaveTypeId"] = "0"; 
        base.Page_Load(sender, e);
        this.GridView1.Styles.CssFilePath = Convert.ToString(this.Session["GridCSS"]);
        source_Language = Convert.ToString(this.Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));

        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(this.Session["SiteMapProvider"]); 
        string strScript = string.Empty;
        strScript = "";
        strScript += "<script language='javascript'>";
        // The five localised strings go to RestoreAlert in a fixed order: no records, confirm
        // restore, not deleted, select data, no deleted records. The order must match the client
        // function's parameters.
        strScript += "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci) + "','" + rm.GetString("Alert_Areyousuretorestore", ci) + "','" + rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) + "','" + rm.GetString("Alert_Selectdatatorestore", ci) + "','" + rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "');";
        strScript += "</script>";
        Page.RegisterStartupScript("RestoreAlert", strScript);
        
        LoadStrings(ci);

        // EmployeeID is passed to the data layer as the acting user for delete and restore calls.
        EmployeeID = Convert.ToInt32(Convert.ToString(Session["EmpAutoID"]));
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        // UserRights runs before this group check, so for any group other than SuperAdmin the
        // check hides permanent delete even when deletePrv granted it.
        UserRights();
        if (gstrUserGroupName != "SuperAdmin")
        {
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }
        btn_add.Focus();
        if (!IsPostBack)
        {
            // The menu is built only on the first request, not on postbacks.
            objCommon.menu("LeaveMasters", "195");
        }
    }

    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterLeaveTypeAdd.aspx");
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterLeaveMain.aspx");

    }

    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // An empty selection shows DeletionRecordAlert instead of calling the data layer.
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            // The whole comma-separated selection goes to Delete_LeaveTypes in one call.
            objLeave.Delete_LeaveTypes(hdnSelectRow.Value, EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_LeaveTypedeletedsuccessfully", ci), "TA_UI_MasterLeaveTypeList.aspx");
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
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            // Each selected id is checked on its own, and the first id with a positive count stops
            // the whole restore. For example, with "4,7" and a count of 2 for 7, neither row is
            // restored, the grid is rebound and the selection is cleared.
            string[] strArray = objLeave.commaStringToArray(hdnSelectRow.Value);
            int count = 0;
            for (int i = 0; i < strArray.Length; i++)
            {
                count = objLeave.CheckRestoreLeaveType(System.Convert.ToInt32(strArray[i]));

                if (count > 0)
                {
                    Message(rm.GetString("Message_Cannot_Restore", ci));
                    GridView1.DataBind();
                    hdnSelectRow.Value = "";
                    return;
                }

            }

            // Reached only after every selected id has returned a zero count.
            objLeave.RestoreLeaveTypes(hdnSelectRow.Value, EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_LeaveTyperestoredsuccessfully", ci), "TA_UI_MasterLeaveTypeList.aspx");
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

            // Unlike restore, the whole selection is checked in one call, and any positive count
            // blocks deleting all of it.
            int count = objLeave.CheckPermanentDeleteLeaveTypes(hdnSelectRow.Value);

            if (count > 0)
            {
                Message(rm.GetString("Message_Cannot_Delete", ci));
                GridView1.DataBind();
                hdnSelectRow.Value = "";
                
            }
            else
            {
                objLeave.PermanentDeleteLeaveTypes(hdnSelectRow.Value, EmployeeID);
                MessageWithRedirect(rm.GetString("Alert_LeaveTypedeletedsuccessfully", ci), "TA_UI_MasterLeaveTypeList.aspx");
            }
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

    /// <summary>
    /// The LinkButton's CommandName carries the leave type id. Editing is refused while either
    /// usage count is positive. For example, id 12 with LeaveCnt 0 and LeaveCntApp 3 shows the
    /// message and does not redirect.
    /// </summary>
    protected void EditLinkButton_Click(object sender, EventArgs e)
    {
        var btn = (LinkButton)sender as LinkButton;
        int commandName =  Convert.ToInt32(btn.CommandName);

        int LeaveCnt = objLeave.CheckLeaveType(commandName);
        int LeaveCntApp = objLeave.CheckLeaveType_LeaveApp(commandName);
        if (LeaveCnt > 0 || LeaveCntApp > 0)
        {
            Message(rm.GetString("Master_Leave_Type_Cannot_Modify", ci));
        }
        else
        {
            Response.Redirect("TA_UI_MasterLeaveTypeModify.aspx?LeaveId=" + commandName + "");
        }
    }

    /// <summary>
    /// Uses the same two usage checks as editing, then permanently deletes the single id, passing
    /// it as a string to the same method the bulk delete uses.
    /// </summary>
    protected void btn_delete_Click(object sender, EventArgs e)
    {
        var btn = (LinkButton)sender as LinkButton;
        int commandName = Convert.ToInt32(btn.CommandName);

        int LeaveCnt = objLeave.CheckLeaveType(commandName);
        int LeaveCntApp = objLeave.CheckLeaveType_LeaveApp(commandName);
        if (LeaveCnt > 0 || LeaveCntApp > 0)
        {
            Message(rm.GetString("Alert_Cannot_Delete_this_Record_It_is_Already_mapped", ci));
        }
        else
        {
            objLeave.PermanentDeleteLeaveTypes(Convert.ToString(commandName), EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_LeaveTypedeletedsuccessfully", ci), "TA_UI_MasterLeaveTypeList.aspx");
        }
    }

    /// <summary>
    /// Captions are read on every load. The permanent delete button reuses the btn_Delete text, and
    /// each label gets a leading non-breaking-space prefix.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {

        lbl_LeaveType.Text = rm.GetString("lbl_leavetype", ci);
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        this.btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        this.btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        // Column indexes follow the grid's column order in the markup. Reordering the columns
        // there would put these captions on the wrong columns.
        GridView1.Columns[2].Caption = rm.GetString("lbl_leavetype", ci);
        GridView1.Columns[3].Caption = rm.GetString("LeaveType_LeaveDesc", ci);

        lblDataView.Text = rm.GetString("lblDataView", ci);
    }
    #region USER RIGHTS
    /// <summary>
    /// Reads the privileges for menu 195 and the session user group. A flag counts as granted only
    /// when it is non-null and equal to 1. With no privilege row the user is redirected to the
    /// landing page.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(195, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
            {
                btn_add.Visible = true;
            }
            else
            {
                btn_add.Visible = false;
            }
            // btn_Delete and btn_Restore are hidden in both branches. deletePrv only controls
            // columns 0 and 6 and the permanent delete button.
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = true;
                GridView1.Columns[0].Visible = true;
                GridView1.Columns[6].Visible = true;
                btn_Restore.Visible = false;
            }
            else
            {
                btn_Delete.Visible = false;
                GridView1.Columns[0].Visible = false;
                GridView1.Columns[6].Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
            }
            // Column 5 depends on modify rights and column 4 on view rights. These indexes must
            // match the grid markup, as in LoadStrings.
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                GridView1.Columns[5].Visible = true;
            }
            else
            {
                GridView1.Columns[5].Visible = false;
            }
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
            {
                GridView1.Columns[4].Visible = true;
            }
            else
            {
                GridView1.Columns[4].Visible = false;
            }
        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    #endregion

    /// <summary>
    /// Called for every grid row as it is created, but only data rows are processed. The resource
    /// manager is rebuilt here as well.
    /// </summary>
    protected void GridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        base.Page_Load(sender, e);
        if (e.RowType == GridViewRowType.Data)
        {
            source_Language = Convert.ToString(this.Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            Label lblIsDeleted = (Label)GridView1.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted");
            HtmlInputCheckBox chkSelect = (HtmlInputCheckBox)GridView1.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");
            LinkButton btnDelete = (LinkButton)GridView1.FindRowCellTemplateControl(e.VisibleIndex, null, "btnDelete");
            // A row whose checkbox is disabled also gets its delete link disabled, and the link's
            // client click is cleared.
            if (chkSelect != null)
            {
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
                // The bound flag text "True" or "False" is replaced with localised text. A deleted
                // row's id is also added to hdnDeletedData.
                if (lblIsDeleted.Text == "True")
                {
                    lblIsDeleted.Text = rm.GetString("Grid_True", ci);
                    if (hdnDeletedData.Value == string.Empty)
                    {
                        hdnDeletedData.Value = Convert.ToString(e.GetValue("LeaveType_Id"));
                    }
                    else
                    {
                        // Wrapping both the list and the id in commas makes the match exact. For
                        // example, with "3,11" and id 1, ",3,11," does not contain ",1,", so the
                        // value becomes "3,11,1", while a second pass for id 11 adds nothing.
                        if (!("," + hdnDeletedData.Value + ",").Contains("," + Convert.ToString(e.GetValue("LeaveType_Id")) + ","))
                        {
                            hdnDeletedData.Value = hdnDeletedData.Value + "," + Convert.ToString(e.GetValue("LeaveType_Id"));
                        }
                    }
                }
                else if (lblIsDeleted.Text == "False")
                {
                    lblIsDeleted.Text = rm.GetString("Grid_False", ci);
                }

                // This check runs only when the row has lblIsDeleted. If several rows have
                // CountFactor true, the last row created sets the session value.
                if(Convert.ToBoolean(e.GetValue("CountFactor")) == true)
                    this.Session["CountFactor_LeaveTypeId"] = Convert.ToString(e.GetValue("LeaveType_Id")); 
            }
        }
    }
}
