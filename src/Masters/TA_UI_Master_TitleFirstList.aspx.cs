/*
 * Lists designations, showing buttons and grid columns according to the rights returned for page
 * 17, and runs restore and permanent delete on the rows whose ids sit in hdnSelectRow as a
 * comma-separated string. Page_Load repeats the rights lookup and the localisation on every
 * request, and it fills the menu only on the first load. Both bulk handlers test every selected id
 * first. They act only when no id fails, and then they reload this list through a message with a
 * redirect.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using DevExpress.Web;

/// <summary>The designation list that the designation add and view pages return to (no part brings its code): the designations, each linked to its view and
/// modify page; for SuperAdmin also the deleted ones, with restore and permanent delete of the ticked rows, as the state list.</summary>
public class Master_TA_UI_Master_TitleFirstList : Base.BasePage
{
    protected Label lbl_HeaderDesignation;
    protected LinkButton btn_add, btn_Restore, btn_PermanentDelete;
    protected HiddenField hdnSelectRow;
    protected ASPxGridView grv_title;
    /// <summary>
    /// Shared by the restore and permanent-delete handlers, which pass it the whole selection
    /// string.
    /// </summary>
    readonly cls_Master_Title objTitle = new cls_Master_Title();

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        rm = new System.Resources.ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        // An empty rights table sends the user to the landing page. Otherwise only the first row's
        // flags are read.
        DataSet rights = new Cls_CheckUser().checkRights(17, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (rights.Tables[0].Rows.Count == 0)
            Response.Redirect("MasterLandingPage.aspx");
        DataRow right = rights.Tables[0].Rows[0];
        // Both conditions must hold. A SuperAdmin group without deletePrv sees neither the restore
        // and delete buttons nor the checkbox and status columns.
        bool superAdmin = Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" && Convert.ToInt32(right["deletePrv"]) == 1;
        btn_add.Visible = Convert.ToInt32(right["addPrv"]) == 1;
        // The chained assignment gives all four controls the same value, so column 0 and the
        // DeleteStatus column 4 appear exactly when the two bulk buttons do.
        btn_Restore.Visible = btn_PermanentDelete.Visible = grv_title.Columns[0].Visible = grv_title.Columns[4].Visible = superAdmin;
        grv_title.Columns[5].Visible = Convert.ToInt32(right["viewPrv"]) == 1;
        grv_title.Columns[6].Visible = Convert.ToInt32(right["modifyPrv"]) == 1;
        lbl_HeaderDesignation.Text = rm.GetString("EmployeeMaster_Designation");
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add");
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore");
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete");
        grv_title.Columns[1].Caption = rm.GetString("Designation_DesignationName");
        grv_title.Columns[2].Caption = rm.GetString("Designation_DesignationDesc");
        grv_title.Columns[3].Caption = rm.GetString("EntranceMaster_Company");
        grv_title.Columns[4].Caption = rm.GetString("DeleteStatus");
        if (!IsPostBack)
            new cls_Common().menu("EmployeeMaster", "17");
    }

    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_TitleFirstAdd.aspx");
    }

    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        // With nothing ticked, the handler only shows an alert and calls nothing on objTitle.
        if (hdnSelectRow.Value == "")
        {
            Message(rm.GetString("Alert_Selectdatatorestore"));
            return;
        }
        // For "3,7", id 3 is checked and then id 7. The first id for which CheckTitleName_Update
        // returns more than zero ends the handler, so none of the ticked rows is restored.
        foreach (string id in hdnSelectRow.Value.Split(','))
        {
            if (objTitle.CheckTitleName_Update(Convert.ToInt32(id)) > 0)
            {
                Message(rm.GetString("Message_Cannot_Restore"));
                return;
            }
        }
        // The raw comma-separated string goes through unchanged, along with the acting user's
        // EmpAutoID.
        objTitle.RestoreTitles(hdnSelectRow.Value, Convert.ToInt32(Session["EmpAutoID"]));
        MessageWithRedirect(rm.GetString("Alert_Designationrestoredsuccessfully"), "TA_UI_Master_TitleFirstList.aspx");
    }

    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value == "")
        {
            Message(rm.GetString("DeletionRecordAlert"));
            return;
        }
        // The guard is all-or-nothing as in restore: if CountTitle is above zero for any id,
        // nothing is deleted.
        foreach (string id in hdnSelectRow.Value.Split(','))
        {
            if (objTitle.CountTitle(Convert.ToInt32(id)) > 0)
            {
                Message(rm.GetString("Alert_DesignationCannotbeDeleted"));
                return;
            }
        }
        objTitle.PermanentDeleteTitles(hdnSelectRow.Value, Convert.ToInt32(Session["EmpAutoID"]));
        MessageWithRedirect(rm.GetString("Alert_DesignationDeletedSuccessfully"), "TA_UI_Master_TitleFirstList.aspx");
    }
}
