/*
 * Shapes the city grid from the group's rights row on every request. The add button follows
 * addPrv, the view and modify columns follow viewPrv and modifyPrv, and the selection column, the
 * delete-status column and the restore and permanent-delete buttons appear only for a SuperAdmin
 * who also has deletePrv. Restore and permanent delete both act on the comma-separated ids in
 * hdnSelectRow. Each checks every id before changing anything and stops at the first id that
 * fails, so a mixed selection leaves all rows untouched.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using DevExpress.Web;

/// <summary>The city list that the city view and add pages return to (no part brings its code): the cities, each linked to its view and modify page;
/// for SuperAdmin also the deleted ones, with restore and permanent delete of the ticked rows, as the state list.</summary>
public class Masters_TA_UI_Master_CityList : Base.BasePage
{
    protected Label lbl_HeaderCity;
    protected LinkButton btn_add, btn_Restore, btn_PermanentDelete, btn_Cancel;
    protected HiddenField hdnSelectRow;
    protected ASPxGridView grv_city;
    readonly GenericEventdata objGeneric = new GenericEventdata();

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        rm = new System.Resources.ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        // Called with an empty privilege name; the addPrv, viewPrv, modifyPrv and deletePrv flags
        // of the first row are read below. No row redirects the user to the landing page.
        DataSet rights = new Cls_CheckUser().checkRights(227, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (rights.Tables[0].Rows.Count == 0)
            Response.Redirect("MasterLandingPage.aspx");
        DataRow right = rights.Tables[0].Rows[0];
        // Both conditions must hold: the group name must equal SuperAdmin exactly, and deletePrv
        // must be 1.
        bool superAdmin = Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" && Convert.ToInt32(right["deletePrv"]) == 1;
        btn_add.Visible = Convert.ToInt32(right["addPrv"]) == 1;
        // Columns are addressed by position. Column 0 is shown together with the restore buttons,
        // column 4 is captioned DeleteStatus, and columns 5 and 6 are the view and modify links.
        // Reordering the grid's columns means changing these indexes.
        btn_Restore.Visible = btn_PermanentDelete.Visible = grv_city.Columns[0].Visible = grv_city.Columns[4].Visible = superAdmin;
        grv_city.Columns[5].Visible = Convert.ToInt32(right["viewPrv"]) == 1;
        grv_city.Columns[6].Visible = Convert.ToInt32(right["modifyPrv"]) == 1;
        lbl_HeaderCity.Text = rm.GetString("Masters_Generic_City");
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add");
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore");
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete");
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back");
        grv_city.Columns[1].Caption = rm.GetString("City_Name");
        grv_city.Columns[2].Caption = rm.GetString("State_Name");
        grv_city.Columns[3].Caption = rm.GetString("Country_Name");
        grv_city.Columns[4].Caption = rm.GetString("DeleteStatus");
        // The menu is built only on first load; captions and visibility are set again on every
        // postback.
        if (!IsPostBack)
            new cls_Common().menu("EmployeeMaster", "227");
    }

    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_CityAdd.aspx");
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Masters_Generic_List.aspx");
    }

    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        // hdnSelectRow holds the ticked ids, for example "12,15". An empty value means nothing was
        // ticked.
        if (hdnSelectRow.Value == "")
        {
            Message(rm.GetString("Alert_Selectdatatorestore"));
            return;
        }
        foreach (string id in hdnSelectRow.Value.Split(','))
        {
            // Each city is reloaded for its current name and stateID, then passed through the same
            // duplicate check the modify page runs before saving. Any count above zero refuses the
            // whole restore.
            DataRow city = objGeneric.Getcity(Convert.ToInt32(id), Convert.ToString(Session["UserGroupName"])).Tables[0].Rows[0];
            if (objGeneric.CheckStateCityInsertUpdate("M", Convert.ToInt32(id), city["city"].ToString(), Convert.ToInt32(city["stateID"]), 3) > 0)
            {
                Message(rm.GetString("Message_Cannot_Restore"));
                return;
            }
        }
        // Reached only after every id has passed, so the full id string is restored in one call.
        objGeneric.Restore_lookupdata(hdnSelectRow.Value, Convert.ToInt32(Session["EmpAutoID"]));
        MessageWithRedirect(rm.GetString("Alert_Cityrestoredsuccessfully"), "TA_UI_Master_CityList.aspx");
    }

    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value == "")
        {
            Message(rm.GetString("DeletionRecordAlert"));
            return;
        }
        foreach (string id in hdnSelectRow.Value.Split(','))
        {
            // CountLookup above zero for any ticked id blocks the entire batch before anything is
            // deleted.
            if (objGeneric.CountLookup(Convert.ToInt32(id)) > 0)
            {
                Message(rm.GetString("Master_City_Cannot_Delete"));
                return;
            }
        }
        objGeneric.PermanentDelete_lookupdata(hdnSelectRow.Value, Convert.ToInt32(Session["EmpAutoID"]));
        MessageWithRedirect(rm.GetString("Alert_Citydeletedsuccessfully"), "TA_UI_Master_CityList.aspx");
    }
}
