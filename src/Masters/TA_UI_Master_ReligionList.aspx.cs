/*
 * Code-behind for the religion master list page. Every request rebuilds the resource manager from
 * the session's active language and localizes the captions. It registers the restore alert texts
 * for the client and shows or hides buttons and grid columns from the user group's rights for menu
 * 229. Bulk buttons pass the comma-separated IDs in hdnSelectRow to ReligionMaster and then
 * redirect back to this list. While data rows are created, IDs of deleted rows are gathered into
 * hdnDeletedData, and the per-row delete checks references before deleting.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.Threading;


public partial class Masters_TA_UI_Master_ReligionList : Base.BasePage
{
    LeaveEventData objLeave = new LeaveEventData();
    ReligionMaster objReligion = new ReligionMaster();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objCommon=new cls_Common();

    /// <summary>
    /// Filled by UserRights from checkRights; only the first row of its first table is read.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();

    string gstrUserGroupName = string.Empty;
    int intEmployeeID = 0;
    string strScript = string.Empty;

    /// <summary>
    /// Both are rebuilt on every request in Page_Load, and again in gvReligion_HtmlRowCreated,
    /// before any rm.GetString call.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    private string strSource_Language;

    #region Page Load

    /// <summary>
    /// Runs on every request, postbacks included, so captions, the startup script and the
    /// rights-based visibility are reapplied each time.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        gvReligion.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        // The if has no braces, so only the menu call is limited to the first load; every later
        // statement runs on postbacks too.
        if (!Page.IsPostBack)
            
            objCommon.menu("EmployeeMaster", "229");

        strSource_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the language string taken from session, looked up in the
        // App_GlobalResources assembly.
        rm = new ResourceManager(strSource_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);

        //--------------------To register startup script-----------------
        strScript = "";

        strScript += "<script language='javascript'>";
        // RestoreAlert takes the five localized texts by position, so their order here must match
        // its parameter order; each is wrapped in single quotes.
        strScript += "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci) + "','" + 
            rm.GetString("Alert_Areyousuretorestore", ci) + "','" + rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) + "','" + 
        rm.GetString("Alert_Selectdatatorestore", ci) + "','" + rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "');";
        strScript += "</script>";

        Page.RegisterStartupScript("RestoreAlert", strScript);

        // EmpAutoID must be present in session; the ID is passed as the acting employee to the
        // delete, restore and permanent-delete calls.
        intEmployeeID = Convert.ToInt32(Session["EmpAutoID"].ToString());
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        UserRights();
        // This runs after UserRights, so for any group other than SuperAdmin it hides permanent
        // delete even when deletePrv granted it.
        if (gstrUserGroupName != "SuperAdmin")
        {
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }

        btn_add.Focus();
    } 

    #region Load strings
    /// <summary>
    /// Columns are addressed by index, so captions land on columns 2 and 3 only while the grid
    /// keeps that column order.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_LeaveType.Text = rm.GetString("Master_Religion", ci);
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        lblDataView.Text= rm.GetString("lblDataView", ci);
        gvReligion.Columns[2].Caption = rm.GetString("EmployeeMaster_Religion", ci);
        gvReligion.Columns[3].Caption = rm.GetString("Caption_ReligionName", ci);
    }
    #endregion
    #endregion
    /// <summary>
    /// A privilege counts only when its column is non-null and equals 1. Delete rights drive
    /// columns 0 and 6 and the permanent-delete button. Modify rights drive column 5, and view
    /// rights drive column 4.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(229, Convert.ToInt32(Session["userGroup_Id"]), "");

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

            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = true;
                gvReligion.Columns[0].Visible = true;
                gvReligion.Columns[6].Visible = true;
                btn_Restore.Visible = false;

            }
            else
            {
                btn_Delete.Visible = false;
                gvReligion.Columns[0].Visible = false;
                gvReligion.Columns[6].Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;

            }
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                gvReligion.Columns[5].Visible = true;

            }
            else
            {
                gvReligion.Columns[5].Visible = false;

            }
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
            {
                gvReligion.Columns[4].Visible = true;

            }
            else
            {
                gvReligion.Columns[4].Visible = false;

            }

        }
        else
        {
            // No rights row for this group sends the user to the landing page; Response.Redirect
            // ends the response, so Page_Load does not continue.
            Response.Redirect("MasterLandingPage.aspx");
        }


    }

    string CheckDelete()
    {
        string ids = string.Empty;

        return ids;
    }
    #region Button_Click Events
    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_ReligionAdd.aspx");
    }

    /// <summary>
    /// The raw comma-separated selection goes to Delete_ReligionTypes in one call; an empty
    /// selection only shows the DeletionRecordAlert message.
    /// </summary>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            objReligion.Delete_ReligionTypes(hdnSelectRow.Value, intEmployeeID);
            MessageWithRedirect(rm.GetString("Alert_Religiondeletedsuccessfully", ci), "TA_UI_Master_ReligionList.aspx");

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
    /// Each selected ID is checked with CheckRestoreReligionType before anything is restored. For
    /// "3,7", if 7 returns a positive value, neither record is restored, the grid is rebound and
    /// the selection is cleared.
    /// </summary>
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            string[] strRestoreAddressType = objLeave.commaStringToArray(hdnSelectRow.Value);
            int i;
            for (i = 0; i <strRestoreAddressType.Length; i++)
            {                            

                // Convert.ToInt16 limits IDs to -32768..32767; a larger ID throws
                // OverflowException.
                int Id = objReligion.CheckRestoreReligionType(Convert.ToInt16(strRestoreAddressType[i]));
                if (Id > 0)
                {
                    Message(rm.GetString("Message_Cannot_Restore", ci));
                    gvReligion.DataBind();
                    hdnSelectRow.Value = "";
                    return;
                }              

            }
            // Reached only when every selected ID passed the check; the whole list is then
            // restored in one call.
            objReligion.RestoreReligionTypes(hdnSelectRow.Value, intEmployeeID);
            MessageWithRedirect(rm.GetString("Alert_Religionrestoredsuccessfully", ci), "TA_UI_Master_ReligionList.aspx");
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
    /// Unlike the per-row delete, this removes every selected ID without calling
    /// CheckReligionReferance.
    /// </summary>
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            objReligion.PermanentDeletereligionTypes(hdnSelectRow.Value, intEmployeeID);
            MessageWithRedirect(rm.GetString("Alert_Religiondeletedsuccessfully", ci), "TA_UI_Master_ReligionList.aspx");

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

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Masters_Generic_List.aspx");
    }
   
    #endregion

    /// <summary>
    /// Only data rows are handled. It syncs each row's delete link with its checkbox and localizes
    /// the IsDeleted flag text.
    /// </summary>
    protected void gvReligion_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            strSource_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(strSource_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            Label lblIsDeleted = (Label)gvReligion.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted");

            HtmlInputCheckBox Checkbox = (HtmlInputCheckBox)gvReligion.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");

            LinkButton btnDelete = (LinkButton)gvReligion.FindRowCellTemplateControl(e.VisibleIndex, null, "btnDelete");
            
            // A disabled checkbox disables the row's delete link and clears its client click
            // handler, so no client-side confirm script is attached to it.
            if (Checkbox != null)
            {
                if (Checkbox.Disabled == false)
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
                // The label holds the bound flag as "True" or "False"; after this step it shows
                // the localized Grid_True or Grid_False text instead.
                if (lblIsDeleted.Text == "True")
                {
                    lblIsDeleted.Text = rm.GetString("Grid_True", ci);

                    // hdnDeletedData builds a comma list of deleted row IDs. From "4", row 9 makes
                    // "4,9", and row 4 again leaves it unchanged, because Split plus Contains
                    // needs an exact match.
                    if (hdnDeletedData.Value == string.Empty)
                    {
                        hdnDeletedData.Value = e.GetValue("ID").ToString();
                    }
                    else
                    {
                        if (!(hdnDeletedData.Value.Split(',').Contains((e.GetValue("ID")).ToString())))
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
    /// The row's ID travels in the link's CommandName and is passed on as the Id query value of the
    /// modify page.
    /// </summary>
    protected void EditLinkButton_Click(object sender, EventArgs e)
    {
        LinkButton btnedit = sender as LinkButton;
        int idd = Convert.ToInt32(btnedit.CommandName);
        Response.Redirect("TA_UI_Master_ReligionModify.aspx?Id=" + idd);
    }
    /// <summary>
    /// CheckReligionReferance decides the outcome. A positive count blocks deletion with a message,
    /// zero permanently deletes the single ID, and a negative result does nothing.
    /// </summary>
    protected void btn_delete_Click_1(object sender, EventArgs e)
    {
        LinkButton btnDelete = sender as LinkButton;
        int RelID = Convert.ToInt32(btnDelete.CommandName);

        int intResult = objReligion.CheckReligionReferance(RelID);
        if (intResult > 0)
        {
            Message(rm.GetString("Alert_Cannot_Delete_this_Record_It_is_Already_mapped", ci));
        }
        else if (intResult == 0)
        {
            objReligion.PermanentDeletereligionTypes(Convert.ToString(RelID), intEmployeeID);
            MessageWithRedirect(rm.GetString("Alert_Religiondeletedsuccessfully", ci), "TA_UI_Master_ReligionList.aspx");
        }

    }
}
