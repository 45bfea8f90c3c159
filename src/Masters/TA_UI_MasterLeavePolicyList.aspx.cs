/*
 * Shows the leave policies in a DevExpress grid, with labels and alert text taken from a resource
 * set named by the session's active language. Page_Load sets up the resource manager and culture
 * first, then pushes localized strings to the client, applies the user's rights and hides restore
 * and permanent delete from anyone outside the SuperAdmin group. Per-row delete runs only when
 * CheckLeavePolicy reports no references. Restore and permanent delete act on the comma-separated
 * ids in hdnSelectRow, and restore first checks every id for a name or code clash. While rows are
 * built, the deleted flag is translated and the ids of deleted rows are gathered into
 * hdnDeletedData.
 */
using System;
using System.Web;
using DevExpress.Web;
using System.Data;
using System.Web.Profile;
using System.Web.Security;
using System.Resources;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Globalization;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ComponentModel.Design.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Text;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Web.SessionState;

public partial class Master_TA_UI_MasterLeavePolicyList : Base.BasePage
{
    #region Declarations
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objCommon = new cls_Common();
    DataSet ds_Checkuser = new System.Data.DataSet();
    LeaveEventData objLeave = new LeaveEventData();
    string gstrUserGroupName = string.Empty;
    int EmployeeID = 0;
    string strScript = string.Empty;
    /// <summary>
    /// rm and ci are assigned in Page_Load and then used by the click handlers, which run after
    /// Page_Load on a postback.
    /// </summary>
    private System.Resources.ResourceManager rm;
    private System.Globalization.CultureInfo ci;
    private string source_Language;
    #endregion

    #region -- Page Load --
    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);
        

        grv_LeavePolicy.Styles.CssFilePath = System.Convert.ToString(Session["GridCSS"]);

        this.source_Language = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the session language, so each language is its own resource set
        // inside the App_GlobalResources assembly.
        rm = new System.Resources.ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Must come after rm and ci are assigned, because LoadStrings reads both.
        LoadStrings(ci);


        string Script;
        Script = "";
        Script += "<script language='javascript'>";

        // The five localized messages go to the client RestoreAlert function as string arguments
        // in this fixed order.
        Script += "RestoreAlert('"
               + rm.GetString("Alert_Norecordsfound", ci) + "','"
               + rm.GetString("Alert_Areyousuretorestore", ci) + "','"

               + rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) + "','"
               + rm.GetString("Alert_Selectdatatorestore", ci) + "','"
               + rm.GetString("Alert_Nodeletedrecordsavailable", ci)
               + "');";
        Script += "</script>";
        Page.RegisterStartupScript("RestoreAlert", Script);

        // If EmpAutoID is missing from the session, ToString() on null throws before the page
        // renders.
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"].ToString());
        // UserRights can redirect away, which ends the request, so the steps below run only for
        // users who have a rights row.
        UserRights();

        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        // This only hides buttons and never shows them again, so it narrows whatever UserRights
        // allowed.
        if (gstrUserGroupName != "SuperAdmin")
        {
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }

        btn_Add.Focus();

         if (!IsPostBack)
        {
            // The menu call runs only on first load, not on postbacks.
            objCommon.menu("LeaveMasters", "196");
        }        
    }
    #endregion -----------
    #region --LinkButton Events--
    protected void btn_Add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterLeavePolicyAdd.aspx");
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterLeaveMain.aspx");
    }

    protected void EditLinkButton_Click(object sender, EventArgs e)
    {
        LinkButton btn = sender as LinkButton;
        // The link's CommandName carries the policy id, and a non-numeric value throws here.
        int id = Convert.ToInt32(btn.CommandName);
        Response.Redirect("TA_UI_MasterLeavePolicyModify.aspx?Policy_Id=" + id);        
    }

    protected void btn_delete_Click(object sender, EventArgs e)
    {

        LinkButton btn = sender as LinkButton;
        int id = Convert.ToInt32(btn.CommandName);

        // A nonzero count means the policy is still referenced, so the delete is refused with a
        // message instead.
        int count = objLeave.CheckLeavePolicy(id);

        if (count == 0)
        {
            // The per-row delete flags the record as deleted, so that it can be restored; only the
            // permanent delete button removes it for good.
            objLeave.DeleteLeavePolicies(Convert.ToString(id), EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_LeavePolicydeletedsuccessfully", ci), "TA_UI_MasterLeavePolicyList.aspx");
        }
        else
        {
            Message(rm.GetString("Master_Leave_Policy_Cannot_Delete", ci));
        }
    }

    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        // An empty selection falls through to the localized "select a record" alert.
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            string[] split;
            split = objLeave.commaStringToArray(hdnSelectRow.Value);          
            for (int i = 0; i < split.Length; i++)
            {               
                DataSet ds = new DataSet();
                // Each id gets its own query, whose first row holds Count (name clash) and Count1
                // (code clash).
                ds = objLeave.CheckLeavePolicyDuplicate(Convert.ToInt32(split[i]));

                if (Convert.ToInt32(ds.Tables[0].Rows[0]["Count"]) > 0 || Convert.ToInt32(ds.Tables[0].Rows[0]["Count1"]) > 0)
                {
                    // for name 
                    if (Convert.ToInt32(ds.Tables[0].Rows[0]["Count"])  > 0)
                    {
                        Message(rm.GetString("Message_Cannot_Restore_LeavePolicy", ci));
                        // The grid is rebound and the selection cleared. The return then stops the
                        // whole restore, so ids that passed the check earlier are not restored
                        // either.
                        grv_LeavePolicy.DataBind();
                        hdnSelectRow.Value = "";                       
                        
                        return;
                    }

                    // for code 
                    if (Convert.ToInt32(ds.Tables[0].Rows[0]["Count1"]) > 0)
                    {
                        Message(rm.GetString("Message_Cannot_Restore", ci));
                        grv_LeavePolicy.DataBind();
                        hdnSelectRow.Value = "";
                        return;
                    }
                   
                   
                }
            }

            // Reached only when no selected id had a name or code clash. The raw hidden value is
            // normalized first by ToIdList.
            objLeave.RestoreLeavePolicies(ToIdList(hdnSelectRow.Value), EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_LeavePolicyrestoredsuccessfully", ci), "TA_UI_MasterLeavePolicyList.aspx");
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
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            // No clash check is needed here, because the records are being removed rather than
            // brought back.
            objLeave.PermanentDeleteLeavePolicies(ToIdList(hdnSelectRow.Value), EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_LeavePolicydeletedsuccessfully", ci), "TA_UI_MasterLeavePolicyList.aspx");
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
    #endregion
    #region -- METHODS--
    /// <summary>
    /// Turns the hidden field's text into a clean id list. For example, pieces " 12", "" and "7"
    /// give "12,7". Blank pieces are skipped, and a non-numeric piece makes Convert.ToInt32 throw,
    /// so the whole action fails rather than passing text on.
    /// </summary>
    private string ToIdList(string value)
    {
        string[] parts = objLeave.commaStringToArray(value);
        StringBuilder ids = new StringBuilder();
        for (int i = 0; i < parts.Length; i++)
        {
            if (parts[i] == null || parts[i].Trim().Length == 0)
                continue;
            if (ids.Length > 0)
                ids.Append(',');
            ids.Append(Convert.ToInt32(parts[i].Trim()).ToString(CultureInfo.InvariantCulture));
        }
        return ids.ToString();
    }
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lbl_HeaderLeavePolicy.Text = rm.GetString("Masters_Leave_LeavePermissionPolicy", ci);
        // The non-breaking spaces pad the label away from the button's icon.
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        // Permanent delete reuses the ordinary btn_Delete caption.
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        // Grid column index 2 is the policy name column, and it depends on the column order in the
        // markup.
        grv_LeavePolicy.Columns[2].Caption = rm.GetString("LeavePermissionPolicy_PolicyName", ci);
        lblDataView.Text = rm.GetString("lblDataView", ci);

    }
    private void UserRights()
    {
        // 196 is the same menu id passed to objCommon.menu in Page_Load.
        ds_Checkuser = objCheckUser.checkRights(196, Convert.ToInt32(Session["userGroup_Id"]), "");

        // With no rights row for this group, the user is sent to the landing page.
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // DBNull is tested first because Convert.ToInt32 on DBNull throws
            // InvalidCastException. Any value other than 1 counts as no right.
            if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)

                btn_Add.Visible = true;
            else
                btn_Add.Visible = false;
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                // The restore button is hidden in both branches. With delete rights, grid columns
                // 0 and 5 are shown.
                btn_Restore.Visible = false;
                grv_LeavePolicy.Columns[5].Visible = true;
                grv_LeavePolicy.Columns[0].Visible = true;

            }
            else
            {
                // Without delete rights, every delete-related button and grid columns 0 and 5 are
                // hidden.
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
                grv_LeavePolicy.Columns[0].Visible = false;
                grv_LeavePolicy.Columns[5].Visible = false;

            }
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                // Modify rights control column 4, and view rights below control column 3.
                grv_LeavePolicy.Columns[4].Visible = true;
            }
            else
            {

                grv_LeavePolicy.Columns[4].Visible = false;
            }
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
            {
                grv_LeavePolicy.Columns[3].Visible = true;
            }
            else
            {

                grv_LeavePolicy.Columns[3].Visible = false;
            }

        }
        else
        {
            // Response.Redirect ends the response here, so Page_Load goes no further.
            Response.Redirect(("MasterLandingPage.aspx"));
        }
    }
    #endregion
    #region--Grid Events--

    /// <summary>
    /// Fires for every grid row, header rows included; only data rows are handled.
    /// </summary>
    protected void grv_LeavePolicy_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            // rm and ci are rebuilt from the session, so the handler does not rely on the order in
            // which it runs relative to Page_Load.
            source_Language = System.Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new System.Resources.ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = System.Threading.Thread.CurrentThread.CurrentCulture;

            // Passing a null column makes the lookup search every template cell in the row.
            System.Web.UI.WebControls.Label lblIsDeleted = (System.Web.UI.WebControls.Label)grv_LeavePolicy.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted");

            HtmlInputCheckBox chkSelectCheckBox = (HtmlInputCheckBox)grv_LeavePolicy.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");
            LinkButton btnDelete = (LinkButton)grv_LeavePolicy.FindRowCellTemplateControl(e.VisibleIndex, null, "btnDelete");

            if (chkSelectCheckBox != null)
            {
                // The delete link follows the checkbox. When the checkbox is disabled, the link is
                // disabled and its client click script is cleared.
                if (chkSelectCheckBox.Disabled != true)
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
                // The raw "True"/"False" text is compared before it is replaced, because after
                // replacement it holds the localized word.
                if (lblIsDeleted.Text == "True")
                {
                    // The hidden field keeps its value across postbacks, so deleted ids gather
                    // there as comma-separated text.
                    lblIsDeleted.Text = rm.GetString("Grid_True", ci);

                    //Store Deleted Session ID 
                    if (hdnDeletedData.Value == string.Empty)
                        hdnDeletedData.Value = e.GetValue("Policy_Id").ToString();
                    else
                    {
                        // An id is appended only when the existing text does not already contain
                        // it, which uses a plain string Contains test.
                        if (hdnDeletedData.Value.Contains(e.GetValue("Policy_Id").ToString()) == false)
                            hdnDeletedData.Value = hdnDeletedData.Value + "," + e.GetValue("Policy_Id").ToString();
                    }
                }
                else if (lblIsDeleted.Text == "False")
                {
                    lblIsDeleted.Text = rm.GetString("Grid_False", ci);
                }
            }

        }

    }
    #endregion
}
