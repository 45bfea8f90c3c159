/*
 * Shows the attendance-code list in a DevExpress grid and handles deleting, restoring and
 * permanently deleting codes through AttandanceCodeEventData. Every request rebuilds the resource
 * manager and culture from the session language, localizes captions and client alerts, and applies
 * the group's rights to buttons and grid columns. Page_Load must run before the click handlers,
 * because they rely on the rm, ci and auEmpId it sets. Row actions read a comma-separated ID list
 * from hdnSelectRow. After a successful change, a startup alert is shown and location.replace
 * reloads the page so the grid shows the new state.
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
using System.Reflection;
using System.Globalization;
using System.Threading;
using BusinessAccessLayer;
using DevExpress.Web;

public partial class Masters_TA_UI_Master_AttandanceCode : Base.BasePage
{
    #region Variables

    GenericEventdata objGeneric = new GenericEventdata();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    cls_Common objcommon = new cls_Common();
    string gstrUserGroupName = string.Empty;

    /// <summary>
    /// Performs the data operations for attendance codes: checking, soft delete, restore and
    /// permanent delete.
    /// </summary>
    AttandanceCodeEventData objClass = new AttandanceCodeEventData();
    /// <summary>
    /// Used here only to split the selected-ID string in btn_Restore_Click.
    /// </summary>
    LeaveEventData objLeave = new LeaveEventData();
    string strScript = string.Empty;

    /// <summary>
    /// rm and ci are rebuilt on every request and read by every handler that shows a message.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Passed as the acting employee to each delete and restore call.
    /// </summary>
    int auEmpId;
    string source_Language;

    #endregion

    #region Events


    protected override void Page_Load(object sender, EventArgs e)
    {
        // Runs the base page's load logic before anything specific to this page.
        base.Page_Load(sender, e);
        gv.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);

        // CheckPages and the menu setup run only on the first request, not on postbacks.
        if (!Page.IsPostBack)
        {
            CheckPages(0);
            objcommon.menu("Others", Convert.ToString((int)PageList.TA_UI_PAGE_MASTER_ATTANDANCECODE));
        }
        #region Language Change
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the session's active-language string, looked up in the
        // App_GlobalResources assembly.
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        LoadStrings(ci);

        // This is a local string, separate from the strScript field used by the delete and restore
        // handlers.
        String strScript = "";
        strScript += "<script language='javascript'>";

        // Passes five localized messages to the client-side RestoreAlert function so its prompts
        // match the active language.
        strScript += "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci) + "','" + rm.GetString("Alert_Areyousuretorestore", ci) + "','" +
            rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) + "','" + rm.GetString("Alert_Selectdatatorestore", ci) + "','" +
            rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "');";
        strScript += "</script>";
        this.Page.RegisterStartupScript("RestoreAlert", strScript);
        #endregion

        // Expects the session to hold the logged-in employee's numeric id.
        auEmpId = Convert.ToInt32(Session["EmpAutoID"].ToString());

        // Runs on every request, postbacks included, so rights changes take effect at once; it may
        // redirect away.
        UserRights();

        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);

        // Restore is hidden in both branches; only SuperAdmin keeps the permanent-delete button.
        if (gstrUserGroupName == "SuperAdmin")
        {
            btn_Restore.Visible = false;
        }
        else
        {
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }
        btn_add.Focus();
    }

    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_AttandanceCodeAdd.aspx");
    }

    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // hdnSelectRow holds the selected IDs as one comma-separated string filled on the client.
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            // The whole ID list goes to the data layer in a single call.
            objClass.DeleteAttandance(hdnSelectRow.Value, auEmpId);
            string msg = "alert('" + rm.GetString("Alert_AttandanceCodedeletedsuccessfully", ci) + "');location.replace('TA_UI_Master_AttandanceCode.aspx');";
            Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", msg, true);
        }
        else
        {
            // The field is reset so text from an earlier build on the same request is not carried
            // over.
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            this.Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }

    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            // Restore works one ID at a time so each code can be checked for a clash first.
            string[] arrId = objLeave.commaStringToArray(hdnSelectRow.Value);

            for (int i = 0; i < arrId.Length; i++)
            {
                DataSet ds = new DataSet();
                // Checks whether an active code would conflict with the one being restored.
                ds = objClass.CheckAttandance(Convert.ToInt32(arrId[i]), "", "", 0, "U");

                // A missing table, an empty result or a null RecCount is treated as no clash.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    if (ds.Tables[0].Rows[0]["RecCount"] != DBNull.Value)
                    {
                        // A clash stops the loop: IDs already restored stay restored and later
                        // ones are skipped. For "4,7,9" with 7 clashing, only 4 is restored.
                        if (Convert.ToInt16(ds.Tables[0].Rows[0]["RecCount"]) > 0)
                        {
                            string msg = "alert('" + rm.GetString("Alert_AttandanceCodealreadyexists", ci) + "');";
                            Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", msg, true);
                            return;
                        }
                    }
                }
                objClass.RestoreAttandance(Convert.ToInt32(arrId[i]), auEmpId);
            }
            // Reached only when every selected ID was restored.
            string msg1 = "alert('" + rm.GetString("Alert_AttandanceCoderestoredsuccessfully", ci) + "');location.replace('TA_UI_Master_AttandanceCode.aspx');";
            Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", msg1, true);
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

    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            // Removes the selected records for good, unlike the soft delete in btn_Delete_Click.
            objClass.PremanentDeleteAttandance(hdnSelectRow.Value, auEmpId);

            string msg = "alert('" + rm.GetString("Alert_AttandanceCodedeletedsuccessfully", ci) + "');location.replace('TA_UI_Master_AttandanceCode.aspx');";
            Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", msg, true);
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
    /// Back has no server-side work.
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
    }

    #endregion

    #region Methods

    /// <summary>
    /// To set text in controls
    /// </summary>
    /// <param name="ci">CultureInfo reference</param>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("AttandanceCode", ci);
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        // The column indexes must match the column order in the grid markup.
        gv.Columns[2].Caption = rm.GetString("Master_AttandanceCode", ci);
        gv.Columns[3].Caption = rm.GetString("Attandance", ci);
        gv.Columns[4].Caption = rm.GetString("EntranceMaster_Company", ci);
    }

    /// <summary>
    /// To Check Rights
    /// </summary>
    private void UserRights()
    {
        //check rights
        ds_Checkuser = objCheckUser.checkRights((int)PageList.TA_UI_PAGE_MASTER_ATTANDANCECODE, Convert.ToInt32(Session["userGroup_Id"]),"");
        // An empty rights table means the group has no access, so the user is sent to the landing
        // page and the request stops there.
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A privilege counts only when its column is non-null and equal to 1.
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

                // btn_Delete stays hidden either way; the delete privilege only decides whether
                // grid columns 0 and 6 are shown.
                btn_Delete.Visible = false;
                gv.Columns[0].Visible = true;
                gv.Columns[6].Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
                gv.Columns[0].Visible = false;
                gv.Columns[6].Visible = false;
            }
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                // The modify privilege controls only grid column 5.
                gv.Columns[5].Visible = true;
                
            }
            else
            {
                gv.Columns[5].Visible = false;
               
            }
        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion

    protected void gv_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {

        #region Language Change
        // Builds its own rm and ci so the row text is localized without relying on Page_Load
        // having set them.
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        #endregion
        if (e.RowType == GridViewRowType.Data)
        {
            Label IsDeleted = (Label)gv.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted");
            if (IsDeleted != null)
            {
                // The raw flag text "True" or "False" is replaced with localized text. The IDs of
                // deleted rows are collected in hdnDeletedData for the client.
                if (IsDeleted.Text == "True")
                {
                    IsDeleted.Text = rm.GetString("Grid_True", ci);
                    if (hdnDeletedData.Value == string.Empty)
                    {
                        hdnDeletedData.Value = e.GetValue("AttandanceID").ToString();
                    }
                    else
                    {
                        // Wrapping both sides in commas prevents partial matches. With "3,12" and
                        // ID 1, ",3,12," does not contain ",1,", so the list becomes "3,12,1".
                        if (!("," + hdnDeletedData.Value + ",").Contains("," + e.GetValue("AttandanceID").ToString() + ","))
                        {
                            hdnDeletedData.Value = hdnDeletedData.Value + "," + e.GetValue("AttandanceID").ToString();
                        }
                    }
                }
                else if (IsDeleted.Text == "False")
                {
                    IsDeleted.Text = rm.GetString("Grid_False", ci);
                }

            }
            Label lblAttandanceValue = (Label)gv.FindRowCellTemplateControl(e.VisibleIndex, null, "lblAttandanceValue");
            // Only the three English values are translated; any other text is shown as it is.
            if (lblAttandanceValue.Text.Trim() == "Absent")
            {
                lblAttandanceValue.Text = rm.GetString("Dash_Absent", ci);
            }
            else if (lblAttandanceValue.Text.Trim() == "Present")
            {
                lblAttandanceValue.Text = rm.GetString("AttendanceCode_Present", ci);
            }
            else if (lblAttandanceValue.Text.Trim() == "Leave")
            {
                lblAttandanceValue.Text = rm.GetString("LeaveApplication_Leave", ci);
            }
        }
    }

    protected void EditLinkButton_Click(object sender, EventArgs e)
    {
        LinkButton btn = sender as LinkButton;
        // The row's ID is carried in CommandName and must be numeric.
        int gvID = Convert.ToInt32(btn.CommandName);
        // Editing happens on a separate page that receives the ID as the Id query value.
        Response.Redirect("TA_UI_Master_AttandanceCodeModify.aspx?Id=" + gvID);
    }
    protected void btn_delete_Click_1(object sender, EventArgs e)
    {
        LinkButton btn = sender as LinkButton;
        int gvID = Convert.ToInt32(btn.CommandName);
        // The per-row delete link performs a permanent delete of just that one ID.
        objClass.PremanentDeleteAttandance(Convert.ToString(gvID), auEmpId);
        string msg = "alert('" + rm.GetString("Alert_AttandanceCodedeletedsuccessfully", ci) + "');location.replace('TA_UI_Master_AttandanceCode.aspx');";
        Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", msg, true);
    }
}
