/*
 * Code-behind for a list page of transportation vehicles shown in a DevExpress grid, with soft
 * delete, permanent delete, restore, add and edit actions. Each load rebuilds the localized
 * resources from the session language, registers a client restore-alert script, applies the user
 * group's rights to buttons and grid columns, and on first load checks page access and builds the
 * menu. The bulk handlers read the selected vehicle ids as a comma-separated string from
 * hdnSelectRow and pass that string to Delete_Vehicles with an action name. Row creation localizes
 * each row's deleted flag and gathers deleted ids into hdnDeletedData. All handlers depend on rm,
 * ci and auEmpId being set in Page_Load first.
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
using System.Globalization;
using System.Threading;
using System.Reflection;

using Raltevan.Data.BLL.Layer;
using Raltevan.Data.BO.Layer;
using DevExpress.Web;
using System.Web.Services;

using BusinessAccessLayer;

public partial class Master_TA_UI_MasterTransportationVehicleList : Base.BasePage
{
    #region Declarations
    BusinessAccessLayer.Cls_CheckUser objCheckUser = new BusinessAccessLayer.Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    cls_Common objCommon = new cls_Common();
    private cls_Master_Transportation objTransport = new cls_Master_Transportation();

    string gstrUserGroupName = string.Empty;
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Employee id read from session in Page_Load and passed to every Delete_Vehicles call.
    /// </summary>
    int auEmpId;
    /// <summary>
    /// Used here only to split the comma-separated selection in the restore handler.
    /// </summary>
    private LeaveEventData objLeave = new LeaveEventData();
    string source_Language = "";
    private string strScript = string.Empty;
    #endregion

    #region Page Events
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The grid stylesheet path comes from session, so each user gets the grid theme stored at
        // login.
        GridView1.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);

        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the session language, so every later GetString call looks up
        // strings in that language's resource set.
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        LoadStrings(ci);

        // The five localized messages become arguments of the client RestoreAlert function, which
        // must accept them in exactly this order.
        string _Script = "";
        _Script += "<script language='javascript'>";
        _Script = _Script + "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci) + "','" +
        rm.GetString("Alert_Areyousuretorestore", ci) + "','" +
        rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) + "','" +
        rm.GetString("Alert_Selectdatatorestore", ci) + "','" +
        rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "');";
        _Script += "</script>";
        this.Page.RegisterStartupScript("RestoreAlert", _Script);

        // Assumes the session holds EmpAutoID; without it, ToString on the missing value throws
        // before any rights are applied.
        auEmpId = Convert.ToInt32(Session["EmpAutoID"].ToString());
        // UserRights hides the permanent-delete and restore buttons, so the group check below must
        // run after it for SuperAdmin to get the permanent-delete button back.
        UserRights();
        btn_add.Focus();
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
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


        // Page access and menu setup run only on the first request, not on button postbacks.
        if (!IsPostBack)
        {
            CheckPages(230);

            objCommon.menu("Transportation", "230");

        }
    }

    #endregion

    #region Buttons Events
    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterTransportationVehicleAdd.aspx");
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterTransportationMappingMain.aspx");
    }

    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        string strSelectedData = "";
      
            // Any non-empty selection is sent as is, for example "4,9" soft-deletes vehicles 4 and
            // 9 in one call.
            if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
            {
                objTransport.Delete_Vehicles("TemporaryDelete", hdnSelectRow.Value, auEmpId);
                // Redirecting to this same page reloads the grid so the new deleted status shows.
                MessageWithRedirect(rm.GetString("Alert_Vehicledeletedsuccessfully", ci), "TA_UI_MasterTransportationVehicleList.aspx");
            }
            else
            {
                //Show Message to select atleast 1 Item to delete
                strScript = "";
                strScript += "<script language='javascript'>";
                strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
                strScript += "</script>";
                this.Page.RegisterStartupScript("DelAlert1", strScript);

            }
        
    }

    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        
        int GetCount;
      
            if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
            {
                

                // The whole comma-separated selection goes into one check, and any count above
                // zero blocks deleting every selected vehicle.
                GetCount = objTransport.CheckVehicleNoBYVehicleID(hdnSelectRow.Value);

                if (GetCount > 0)
                {
                    Message(rm.GetString("Master_Vehicle_Cannot_Delete", ci));
                    // Clearing the selection keeps the blocked ids from being resent on the next
                    // postback.
                    hdnSelectRow.Value = "";
                }
                else
                {
                    //Call to BLL
                    objTransport.Delete_Vehicles("PermanentDelete", hdnSelectRow.Value, auEmpId);
                    MessageWithRedirect("Vehicle deleted successfully", "TA_UI_MasterTransportationVehicleList.aspx");
                }
            }
            else
            {
                //Show Message to select atleast 1 Item to delete
                strScript = "";
                strScript += "<script language='javascript'>";
                strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
                strScript += "</script>";
                this.Page.RegisterStartupScript("DelAlert1", strScript);

            }
        
    }


    /// <summary>
    /// Restores the selected vehicles only if none of them conflicts; the check covers every id
    /// before any restore is done.
    /// </summary>
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        
            if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
            {
                string[] saSplit;

                // Each id must be numeric, because Convert.ToInt32 below throws on anything else.
                saSplit = objLeave.commaStringToArray(hdnSelectRow.Value);
                for (int i = 0; i < saSplit.Length; i++)
                {
                    int GetCount;
                    GetCount = objTransport.CheckVehicleNO_Update(Convert.ToInt32(saSplit[i]));

                    // The first conflicting id stops the whole restore: the grid is rebound, the
                    // selection cleared and nothing is restored.
                    if (GetCount > 0)
                    {
                        Message(rm.GetString("Message_Cannot_Restore", ci));
                        GridView1.DataBind();
                        hdnSelectRow.Value = "";
                        return;
                    }

                }
                // Restore uses the same bulk call as deletion, with the full original selection
                // string.
                objTransport.Delete_Vehicles("Restore", hdnSelectRow.Value, auEmpId);
                MessageWithRedirect(rm.GetString("Alert_Vehiclerestoredsuccessfully", ci), "TA_UI_MasterTransportationVehicleList.aspx");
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
    #endregion


    #region User Defined Functions
    /// <summary>
    /// Grid column indexes 2, 3 and 4 must match the column order in the page markup, or captions
    /// land on the wrong columns.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lbl_TransportationVehicle.Text = rm.GetString("Masters_Transportation_Vehicle_Master", ci);
        // Each button caption is prefixed with two non-breaking spaces.
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);

        GridView1.Columns[2].Caption = rm.GetString("Vehicle_Master_Vehicle_No", ci);
        GridView1.Columns[3].Caption = rm.GetString("Vehicle_Master_Vehicle_Desc", ci);
        GridView1.Columns[4].Caption = rm.GetString("DeleteStatus", ci);

        lblDataView.Text = rm.GetString("lblDataView", ci);
    }


    /// <summary>
    /// This function serves the user rights.
    /// </summary>
    private void UserRights()
    {
        // Rights are looked up for feature 12 and the session's user group; an empty result means
        // no rights and sends the user to the landing page.
        ds_Checkuser = objCheckUser.checkRights(12, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A privilege counts only when its value is exactly 1, so DBNull or any other number
            // hides the control.
            if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
            {
                btn_add.Visible = true;
            }
            else
            {
                btn_add.Visible = false;
            }
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                // Both branches hide the three bulk buttons, so the delete privilege only decides
                // whether grid columns 0 and 7 are shown.
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
                GridView1.Columns[0].Visible = true;
                GridView1.Columns[7].Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
                GridView1.Columns[0].Visible = false;
                GridView1.Columns[7].Visible = false;
            }
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                // Column 6 is shown only with the modify privilege.
                GridView1.Columns[6].Visible = true;
            }
            else
            {
                GridView1.Columns[6].Visible = false;
            }
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
            {
                // Column 5 is shown only with the view privilege.
                GridView1.Columns[5].Visible = true;
            }
            else
            {
                GridView1.Columns[5].Visible = false;
            }
        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }


    #endregion
    #region Grid Methods


    /// <summary>
    /// Runs once per created grid row and does work only for data rows.
    /// </summary>
    protected void GridView1_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        base.Page_Load(sender, e);
         
        

        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            // rm and ci are rebuilt from the session here so the row labels use the current
            // language.
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = System.Threading.Thread.CurrentThread.CurrentCulture;
           
            Label lbl_isDeleted = (Label)GridView1.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted");
            HtmlInputCheckBox chkSel = (HtmlInputCheckBox)GridView1.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");
            LinkButton lnkDelete = (LinkButton)GridView1.FindRowCellTemplateControl(e.VisibleIndex, null, "btnDelete");
            // The row's delete link follows its checkbox: when the checkbox is disabled, the link
            // is disabled and its client click script is removed.
            if (chkSel != null)
            {
                if (chkSel.Disabled == false)
                {
                    lnkDelete.Enabled = true;
                }
                else
                {
                    lnkDelete.Enabled = false;
                    lnkDelete.OnClientClick = null;
                }
            }

            if (lbl_isDeleted != null)
            {
                // The deleted flag is bound as the text "True" or "False" and is replaced by its
                // localized form.
                if (lbl_isDeleted.Text == "True")
                {
                    lbl_isDeleted.Text = rm.GetString("Grid_True", ci);

                    if (hdnDeletedData.Value == string.Empty)
                    {
                        hdnDeletedData.Value = e.GetValue("VehicleId").ToString();
                    }
                    else
                    {
                        // Ids are added only once, so if hdnDeletedData is "3,7" and row 7 is
                        // created again, the value stays "3,7".
                        if (Array.IndexOf(hdnDeletedData.Value.Split(','), e.GetValue("VehicleId").ToString()) < 0)
                        {
                            hdnDeletedData.Value = hdnDeletedData.Value + "," + e.GetValue("VehicleId").ToString();
                        }
                    }
                }
                else if (lbl_isDeleted.Text == "False")
                {
                    lbl_isDeleted.Text = rm.GetString("Grid_False", ci);
                }
            }
        }
    }

    /// <summary>
    /// The link's CommandName carries the vehicle id, which is passed to the modify page in the
    /// query string.
    /// </summary>
    protected void EditLinkButton_Click(object sender, EventArgs e)
    {
        LinkButton edit = sender as LinkButton;
        int intCurrRow = Convert.ToInt32(edit.CommandName);
        Response.Redirect("TA_UI_MasterTransportationVehicleModify.aspx?VehicleId=" + intCurrRow);

    }
    /// <summary>
    /// Permanently deletes the single vehicle whose id is in the link's CommandName, using its own
    /// transportation object.
    /// </summary>
    protected void btn_delete_Click_1(object sender, EventArgs e)
    {
        cls_Master_Transportation objMaster = new cls_Master_Transportation();
        LinkButton btnDelete = sender as LinkButton;
        int intCurrRow = Convert.ToInt32(btnDelete.CommandName);

        int GetCount;

        GetCount = objMaster.CheckVehicleNoBYVehicleID(Convert.ToString(intCurrRow));

        // The delete runs only when the check returns exactly zero; any other count shows the
        // cannot-delete message and leaves the vehicle unchanged.
        if (GetCount == 0)
        {
            objMaster.Delete_Vehicles("PermanentDelete", Convert.ToString(intCurrRow), auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Vehicledeletedsuccessfully", ci), "TA_UI_MasterTransportationVehicleList.aspx");
        }
        else
            Message(rm.GetString("Master_Vehicle_Cannot_Delete", ci));

    }
    #endregion
}
