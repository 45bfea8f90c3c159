/*
 * Shows one transportation vehicle record, chosen by the VehicleId query-string value, with
 * buttons to modify it, soft-delete it, delete it permanently, restore it, or go back to the list.
 * Page_Load runs on every request, including postbacks. It loads the localized strings, applies
 * the group's rights, picks left-to-right or right-to-left stylesheets, and then loads the record.
 * Button visibility is set in layers: UserRights sets it first, the SuperAdmin check then
 * overrides Restore and PermanentDelete, and the record's deleted flag last hides either Delete or
 * Restore. Each action handler checks the data again before acting and redirects to the list page
 * on success.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;

public partial class Master_TA_UI_MasterTransportationVehicleView : Base.BasePage
{
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objCommon = new cls_Common();
    DataSet ds_Checkuser = new DataSet();
    cls_Master_Transportation objTransportationVehicle = new cls_Master_Transportation();
    string gstrUserGroupName = string.Empty;
    /// <summary>
    /// Set in Page_Load and read by every click handler; loadcss builds rm again from the same
    /// session value.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Reassigned on every Page_Load, so click handlers, which run after Page_Load, see the id and
    /// employee of the current request.
    /// </summary>
    int VehId;
    int Count;
    int auEmpId;

    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);

        string appPath = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(appPath, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        // Employee id passed to Delete_Vehicles as the acting user.
        auEmpId = Convert.ToInt32(Session["EmpAutoID"].ToString());
        UserRights();
        loadcss();
        btn_Modify.Focus();
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);

        // Exact, case-sensitive match, and it runs after UserRights, so a SuperAdmin sees Restore
        // and PermanentDelete even without deletePrv.
        if (gstrUserGroupName == "SuperAdmin")
        {
            btn_Restore.Visible = true;
            btn_PermanentDelete.Visible = true;
        }
        else
        {
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
            lblDeleted.Visible = false;
            lblDeletedData.Visible = false;
        }
        // The record must load after the visibility rules above, because LoadTransportationVehicle
        // hides Delete or Restore again according to the deleted flag.
        VehId = Convert.ToInt32(Request.QueryString["VehicleId"].ToString());
        LoadTransportationVehicle(VehId);
        
        // When confirm returns false, the browser cancels the postback, so the server click
        // handler never runs.
        btn_Delete.OnClientClick = "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')";
        btn_Restore.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
        btn_PermanentDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";

        // A positive count disables both delete buttons up front. The delete handlers repeat the
        // check before they act.
        Count = objTransportationVehicle.CheckVehicleNoBYVehicleID(Convert.ToString(VehId));

        if (Count > 0)
        {
            btn_Delete.Enabled = false;
            btn_PermanentDelete.Enabled = false;
        }
        if (!IsPostBack)
        {
            // The menu is only set on the first request, not on postbacks.
            objCommon.menu("Transportation", "230");
        }
    }

    private void LoadTransportationVehicle(int id)
    {
        DataSet ds = objTransportationVehicle.SelectTransportationVehicleDetailsById(id);

        if (ds.Tables[0].Rows.Count > 0)
        {
            lblVehNo.Text = ds.Tables[0].Rows[0]["VehicleNo"].ToString();
            lblVehDesc.Text = ds.Tables[0].Rows[0]["VehicleDescription"].ToString();
            lblDeletedData.Text = ds.Tables[0].Rows[0]["Isdeleted"].ToString();

            // Accepts either the raw boolean text or its localized form. For example, Isdeleted
            // true reads as "True", so Delete is hidden and Restore stays as the rights left it.
            if (lblDeletedData.Text == "True" || lblDeletedData.Text == rm.GetString("Grid_True", ci))
            {
                btn_Delete.Visible = false;
            }
            else if (lblDeletedData.Text == "False" || lblDeletedData.Text == rm.GetString("Grid_False", ci))
            {
                btn_Restore.Visible = false;
            }
            // Only the raw "True" or "False" is swapped for the localized display text. Any other
            // value is shown as it is.
            if (lblDeletedData.Text == "True")
            {
                lblDeletedData.Text = rm.GetString("Grid_True", ci);
            }
            else if (lblDeletedData.Text == "False")
            {
                lblDeletedData.Text = rm.GetString("Grid_False", ci);
            }
        }
    }

    private void LoadStrings(CultureInfo ci)
    {
        lbl_VehicleNo.Text = rm.GetString("Vehicle_Master_Vehicle_No", ci);
        lbl_VehicleDescription.Text = rm.GetString("Vehicle_Master_Vehicle_Desc", ci);
        lbl_TransportationVehicle.Text = rm.GetString("Masters_Transportation_Vehicle_Master", ci);
        btn_Modify.Text = rm.GetString("btn_Modify", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        //page custom lables
        lblDeleted.Text = rm.GetString("DeleteStatus", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
    }

    private void UserRights()
    {
        // Reads the rights row for id 12 of the session's user group. No row at all sends the user
        // to the landing page.
        ds_Checkuser = objCheckUser.checkRights(12, Convert.ToInt32(Session["userGroup_Id"]), "");

        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // Viewing needs viewPrv to be non-null and equal to 1. Otherwise the user is sent back
            // to the list.
            if (!(ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1))
            {
                Response.Redirect("TA_UI_MasterTransportationVehicleList.aspx");
            }
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                btn_Modify.Visible = true;
            }
            else
            {
                btn_Modify.Visible = false;
            }
            // One deletePrv flag controls all three delete-related buttons together.
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                btn_Delete.Visible = true;
                btn_PermanentDelete.Visible = true;
                btn_Restore.Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
            }

        }

        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    private void loadcss()
    {
        string appPath = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(appPath, Assembly.Load("App_GlobalResources"));
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        // The page direction comes from the Direction resource of the active language.
        htmlTransVehicle.Attributes.Add("dir", rm.GetString("Direction", ci));

        // Only the Arabic resource set switches to the RTL stylesheets. The fonts file is the same
        // in both branches.
        if (appPath == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
    }

    protected void btn_Modify_Click(object sender, EventArgs e)
    {
        // VehId was set by this postback's Page_Load from the query string.
        Response.Redirect("TA_UI_MasterTransportationVehicleModify.aspx?VehicleId=" + VehId);
    }
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterTransportationVehicleList.aspx");
    }
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // The count is checked again because the vehicle may have come into use after the page was
        // rendered. A zero count soft-deletes it as TemporaryDelete.
        Count = objTransportationVehicle.CheckVehicleNoBYVehicleID(Convert.ToString(VehId));
        if (Count == 0)
        {
            objTransportationVehicle.Delete_Vehicles("TemporaryDelete", VehId.ToString(), auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Vehicledeletedsuccessfully", ci), "TA_UI_MasterTransportationVehicleList.aspx");
        }
        else
        {
            Message(rm.GetString("Master_Vehicle_Cannot_Delete", ci));
        }
    }
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        // Same guard as the soft delete, but the mode passed is PermanentDelete.
        Count = objTransportationVehicle.CheckVehicleNoBYVehicleID(Convert.ToString(VehId));
        if (Count == 0)
        {
            objTransportationVehicle.Delete_Vehicles("PermanentDelete", VehId.ToString(), auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Vehicledeletedsuccessfully", ci), "TA_UI_MasterTransportationVehicleList.aspx");
        }
        else
        {
            Message(rm.GetString("Master_Vehicle_Cannot_Delete", ci));
        }
    }
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        // A positive count from CheckVehicleNO_Update blocks the restore and shows a message. A
        // zero count calls Delete_Vehicles in Restore mode and returns to the list.
        int count = objTransportationVehicle.CheckVehicleNO_Update(VehId);

        if (count > 0)
        {
            Message(rm.GetString("Message_Cannot_Restore", ci));
        }
        else
        {
            objTransportationVehicle.Delete_Vehicles("Restore", VehId.ToString(), auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Vehiclerestoredsuccessfully", ci), "TA_UI_MasterTransportationVehicleList.aspx");
        }
    }
}
