/*
 * Lists grades in a DevExpress grid and lets the user add, edit, delete or restore them, with
 * labels and alerts read from a resource set chosen by the session's active language. Page_Load
 * builds the ResourceManager and culture that every handler later reads. It also applies the
 * group's rights to buttons and grid columns and registers the client-side RestoreAlert texts.
 * Bulk actions read comma-separated grade IDs from hdnSelectRow and check each ID against
 * GenericEventdata before deleting or restoring. HtmlRowCreated localises the deleted flag per row
 * and gathers deleted IDs into hdnDeletedData.
 */
using BusinessAccessLayer;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Resources;
using System.Reflection;
using System.Threading;
using globalResource;
using Base;
using DevExpress.Web;


public partial class Masters_TA_UI_Master_GradeList : BasePage
{
    /// <summary>
    /// rm and ci are set on every Page_Load, which runs before any click handler, so the handlers
    /// can use them directly.
    /// </summary>
    private ResourceManager rm;
    private System.Globalization.CultureInfo ci;
    private int EmpId;
    private string source_Language;
    GenericEventdata objGeneric = new GenericEventdata();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    cls_Common objcommon = new cls_Common();
    string gstrUserGroupName = string.Empty;
    LeaveEventData objLeave = new LeaveEventData();
    /// <summary>
    /// Shared by the empty-selection branches of the three bulk handlers; Page_Load builds its
    /// startup script in a separate local of the same name.
    /// </summary>
    string strScript = string.Empty;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        grv_grade.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource set name is the session's active-language value, so changing that session
        // entry switches every label and alert on the next request.
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // A missing EmpAutoID session entry makes ToString throw here, before the rights check
        // runs.
        EmpId = Convert.ToInt32((Session["EmpAutoID"].ToString()));
        string strScript = "";
        strScript += "<script language='javascript'>";
        // Each localised text is wrapped in single quotes and passed in a fixed order, so the
        // order must match RestoreAlert's parameters.
        strScript += "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci) + "','" + rm.GetString("Alert_Areyousuretorestore", ci) +
            "','" + rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) + "','" + rm.GetString("Alert_Selectdatatorestore", ci) +
         "','" + rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "');";
        strScript += "</script>";
        Page.RegisterStartupScript("RestoreAlert", strScript);
        // UserRights runs first and may redirect. The group check after it overrides restore and
        // permanent-delete visibility, so restore is always hidden here and permanent delete shows
        // only for SuperAdmin, whatever deletePrv says.
        UserRights();
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        {
            if (gstrUserGroupName == "SuperAdmin")
            {
                btn_Restore.Visible = false;
                btn_PermanentDelete.Visible = true;
            }
            else
            {
                btn_Restore.Visible = false;
                btn_PermanentDelete.Visible = false;
            }
        }
        btn_add.Focus();
        // The menu is set only on the first request, not on postbacks.
        if (!IsPostBack)
        {
            objcommon.menu("EmployeeMaster", "228");
        }
    }
    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_GradeAdd.aspx");
    }
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Masters_Generic_List.aspx");
    }
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // hdnSelectRow holds comma-separated grade IDs, for example "3,7", which splits into two
        // IDs.
        if ((hdnSelectRow.Value != string.Empty) && (hdnSelectRow.Value != null))
        {
            string[] strsplit = objLeave.commaStringToArray(hdnSelectRow.Value);
            // Every ID is checked before anything is deleted, so one grade in use blocks the whole
            // batch. With "3,7", if 7 counts 2, nothing is deleted.
            for (int bk = 0; bk < strsplit.Length; bk++)
            {
                int count = objGeneric.CountGrade(Convert.ToInt32(strsplit[bk]));
                if (count > 0)
                {
                    Message((rm.GetString("Message_Grade_Cannot_Deleted", ci)));                   
                    hdnSelectRow.Value = "";
                    return;
                }                  
            }

            // The whole comma string is passed in one call rather than one ID at a time.
            objGeneric.TemporaryDeleteGrade(hdnSelectRow.Value, EmpId);
            // location.replace reloads the list after the alert without adding a history entry for
            // the postback.
            string stralert = "alert('" + rm.GetString("Alert_Gradedeletedsuccessfully", ci) + "');location.replace('TA_UI_Master_GradeList.aspx');";
            ClientScript.RegisterStartupScript(GetType(), "alertBox", stralert, true);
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
        if ((hdnSelectRow.Value != string.Empty) && (hdnSelectRow.Value != null))
        {
            string[] strsplit = objLeave.commaStringToArray(hdnSelectRow.Value);
            // Unlike delete, restore runs inside the loop, so IDs before a blocked one are already
            // restored. With "3,7" and 7 blocked, 3 is restored and then the message shows.
            for (int bk = 0; bk < strsplit.Length; bk++)
            {
                int count = objGeneric.CheckGradeName_Update(Convert.ToInt32(strsplit[bk]));
                if (count > 0)
                {
                    Message((rm.GetString("Message_Cannot_Restore", ci)));
                    // Rebinding makes the grid show any grades restored before the blocked ID.
                    GridBind();
                    hdnSelectRow.Value = "";
                    return;                 
                }                
                  objGeneric.RestoreGrade(strsplit[bk], EmpId);
              
            }

            // Reached only when every selected ID passed its check and was restored.
            MessageWithRedirect(rm.GetString("Alert_Graderestoredsuccessfully", ci), "TA_UI_Master_GradeList.aspx");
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
    /// Rebinds grv_grade to the data source it is configured with.
    /// </summary>
    protected void GridBind()
    {
        grv_grade.DataBind();
    }
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        if ((hdnSelectRow.Value != string.Empty) && (hdnSelectRow.Value != null))
        {
            string[] strsplit = objLeave.commaStringToArray(hdnSelectRow.Value);
            for (int bk = 0; bk < strsplit.Length; bk++)
            {
                // IDs are parsed with Convert.ToInt16 here, so a value outside -32768..32767
                // throws OverflowException.
                int count = objGeneric.CountGrade(Convert.ToInt16(strsplit[bk]));
                if (count > 0)
                {
                    Message((rm.GetString("Message_Grade_Cannot_Deleted", ci)));                    
                    grv_grade.DataBind();
                    hdnSelectRow.Value = "";
                    return;
                }                
            }

            // Runs only after every selected ID returned a zero count.
            objGeneric.PermanentDeleteGrade(hdnSelectRow.Value,EmpId);
             string stralert = "alert('" + rm.GetString("Alert_Gradedeletedsuccessfully", ci) + "');location.replace('TA_UI_Master_GradeList.aspx');";
             ClientScript.RegisterStartupScript(GetType(), "alertBox", stralert, true);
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
    /// PermanentDelete reuses the btn_Delete text. Each button label gets two leading non-breaking
    /// spaces, and column 2 takes the grade-name caption.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lbl_HeaderGrade.Text = rm.GetString("Masters_Generic_Grade", ci);
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        grv_grade.Columns[2].Caption = rm.GetString("Grade_GradeName", ci);
        lblDataView.Text = rm.GetString("lblDataView", ci);
    }
    private void UserRights()
    {
        // Rights are read from the first row of the first table only.
        ds_Checkuser = objCheckUser.checkRights(228, Convert.ToInt32(Session["userGroup_Id"]), "");
        // With no rights row the user is sent to the landing page. Response.Redirect(url) also
        // ends the response.
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A privilege counts only when the column is non-null and exactly 1.
            if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
                {
                    btn_add.Visible = true;
                }
            else
                {
                     btn_add.Visible = false;
                }
            // With delete rights, columns 0 and 5 and permanent delete are shown. btn_Delete is
            // hidden in both branches.
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
                {
                    btn_Delete.Visible = false;
                    grv_grade.Columns[0].Visible= true;
                    grv_grade.Columns[5].Visible= true;
                    btn_PermanentDelete.Visible = true;
                    btn_Restore.Visible = false;
                }
            else
                {
                 btn_PermanentDelete.Visible = false;                                       
                 btn_Restore.Visible = false;
                 btn_Delete.Visible = false;
                grv_grade.Columns[0].Visible = false;
                grv_grade.Columns[5].Visible = false;
                }
            // Modify rights control column 4 and view rights control column 3.
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
                {
                    grv_grade.Columns[4].Visible = true;                    
                }
            else
                {
                    grv_grade.Columns[4].Visible = false;                   
                }
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
                {
                    grv_grade.Columns[3].Visible = true;                    
                }
            else
                {
                    grv_grade.Columns[3].Visible=false;                    
                }
        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    protected void grv_grade_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        // Header, footer and other non-data rows are ignored.
        if (e.RowType != DevExpress.Web.GridViewRowType.Data) return;
        // rm and ci are rebuilt from the session the same way as Page_Load.
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        Label lblStatus = (Label)grv_grade.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted");
        HtmlInputCheckBox chkbox = (HtmlInputCheckBox)grv_grade.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");
        LinkButton btn_Delete = (LinkButton)grv_grade.FindRowCellTemplateControl(e.VisibleIndex, null, "btnDelete");
        // The local btn_Delete is the row's link and hides the page field of the same name. A
        // disabled checkbox disables the link and clears OnClientClick, so no client script runs
        // on it.
        if (chkbox != null)
        {
            if (chkbox.Disabled == false)
            {
                btn_Delete.Enabled = true;

            }
            else
            {
                btn_Delete.Enabled = false;
                btn_Delete.OnClientClick = null;
            }
        }
        if (lblStatus != null)
        {
            // The bound "True"/"False" text is replaced with localised strings.
            if (lblStatus.Text == "True")
            {
                lblStatus.Text = rm.GetString("Grid_True", ci);
                // hdnDeletedData collects deleted grade IDs without duplicates. Commas are added
                // around both sides so "1" is not found inside "12": with "12,30", the search for
                // ",1," in ",12,30," fails, so the value becomes "12,30,1".
                if (hdnDeletedData.Value == string.Empty)
                {
                    hdnDeletedData.Value = e.GetValue("Grade_ID").ToString();
                }
                else
                    if (!("," + hdnDeletedData.Value + ",").Contains("," + e.GetValue("Grade_ID").ToString() + ","))
                    {
                        hdnDeletedData.Value = hdnDeletedData.Value + "," + e.GetValue("Grade_ID").ToString();
                    }
            }
            else if (lblStatus.Text == "False")
            {
                lblStatus.Text = rm.GetString("Grid_False", ci);
            }
        }
    }
    protected void EditLinkButton_Click(object sender, EventArgs e)
    {
        LinkButton lnk = sender as LinkButton;
        // The link's CommandName carries the grade ID, which Convert.ToInt32 parses.
        int wrkID = Convert.ToInt32(lnk.CommandName);
        Response.Redirect("TA_UI_Master_GradeModify.aspx?Id=" + wrkID);
    }
    /// <summary>
    /// Deletes a single row permanently after the same CountGrade check. A blocked grade only shows
    /// the message, with no reload.
    /// </summary>
    protected void btn_delete_Click_1(object sender, EventArgs e)
    {
        LinkButton lnk = sender as LinkButton;
        int wrkID = Convert.ToInt32(lnk.CommandName);
        int count = objGeneric.CountGrade(Convert.ToInt32(wrkID));
        if (count > 0)
        {
            Message((rm.GetString("Message_Grade_Cannot_Deleted", ci)));
            
        }
        else
        {
            objGeneric.PermanentDeleteGrade(Convert.ToString(wrkID),EmpId);
            string stralert = "alert('" + rm.GetString("Alert_Gradedeletedsuccessfully", ci) + "');location.replace('TA_UI_Master_GradeList.aspx');";
            ClientScript.RegisterStartupScript(GetType(), "alertBox", stralert, true);
        }
    }
}
