/*
 * Shapes the country grid from the group's rights row on every request. A SuperAdmin who also has
 * deletePrv sees the selection column, the delete-status column and the restore and
 * permanent-delete buttons; the view and modify columns follow viewPrv and modifyPrv. There is no
 * add button. Restore and permanent delete act on the comma-separated ids in hdnSelectRow, check
 * all of them first and stop at the first failure, so nothing changes unless every ticked country
 * passes.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using DevExpress.Web;

/// <summary>The country list that the country view returns to (no part brings its code): the countries, each linked to its view and modify page;
/// for SuperAdmin also the deleted ones, with restore and permanent delete of the ticked rows, as the state list. No part has a country add page: no Add.</summary>
public class Masters_TA_UI_Master_CountryList : Base.BasePage
{
    protected Label lbl_HeaderCountry;
    protected LinkButton btn_Restore, btn_PermanentDelete, btn_Cancel;
    protected HiddenField hdnSelectRow;
    protected ASPxGridView grv_country;
    readonly GenericEventdata objGeneric = new GenericEventdata();

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        rm = new System.Resources.ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        // The privilege flags of the first row are read below. An empty rights table sends the
        // user to the landing page.
        DataSet rights = new Cls_CheckUser().checkRights(225, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (rights.Tables[0].Rows.Count == 0)
            Response.Redirect("MasterLandingPage.aspx");
        DataRow right = rights.Tables[0].Rows[0];
        bool superAdmin = Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" && Convert.ToInt32(right["deletePrv"]) == 1;
        // Positions matter: column 0 is shown with the SuperAdmin buttons, 2 is captioned
        // DeleteStatus, 3 is the view link and 4 the modify link.
        btn_Restore.Visible = btn_PermanentDelete.Visible = grv_country.Columns[0].Visible = grv_country.Columns[2].Visible = superAdmin;
        grv_country.Columns[3].Visible = Convert.ToInt32(right["viewPrv"]) == 1;
        grv_country.Columns[4].Visible = Convert.ToInt32(right["modifyPrv"]) == 1;
        lbl_HeaderCountry.Text = rm.GetString("Masters_Generic_Country");
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore");
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete");
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back");
        grv_country.Columns[1].Caption = rm.GetString("Country_Name");
        grv_country.Columns[2].Caption = rm.GetString("DeleteStatus");
        // The menu is built only on first load.
        if (!IsPostBack)
            new cls_Common().menu("EmployeeMaster", "225");
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Masters_Generic_List.aspx");
    }

    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value == "")
        {
            Message(rm.GetString("Alert_Selectdatatorestore"));
            return;
        }
        // For example, "3,7" is checked as 3 and then 7. Each country is reloaded and its name is
        // run through the modify page's check under its own id; a count above zero refuses the
        // restore.
        foreach (string id in hdnSelectRow.Value.Split(','))
        {
            DataRow country = objGeneric.Getcountry(Convert.ToInt32(id), Convert.ToString(Session["UserGroupName"])).Tables[0].Rows[0];
            if (objGeneric.CheckCountryInsertUpdate("M", Convert.ToInt32(id), country["country"].ToString()) > 0)
            {
                Message(rm.GetString("Message_Cannot_Restore"));
                return;
            }
        }
        // Reached only when every id has passed; the whole id string is restored in a single call.
        objGeneric.Restore_lookupdata(hdnSelectRow.Value, Convert.ToInt32(Session["EmpAutoID"]));
        MessageWithRedirect(rm.GetString("Alert_Countryrestoredsuccessfully"), "TA_UI_Master_CountryList.aspx");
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
            // Any ticked country with CountLookup above zero stops the batch before the delete
            // call.
            if (objGeneric.CountLookup(Convert.ToInt32(id)) > 0)
            {
                Message(rm.GetString("Master_Country_Cannot_Delete"));
                return;
            }
        }
        objGeneric.PermanentDelete_lookupdata(hdnSelectRow.Value, Convert.ToInt32(Session["EmpAutoID"]));
        MessageWithRedirect(rm.GetString("Alert_Countrydeletedsuccessfully"), "TA_UI_Master_CountryList.aspx");
    }
}
