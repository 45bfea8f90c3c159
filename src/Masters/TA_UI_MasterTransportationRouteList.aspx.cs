/*
 * Runs a localized list page for transport routes that reads the language, user id and user group
 * from session, sets button and column visibility from the group's rights, and offers add, edit,
 * soft delete, restore and permanent delete. Bulk actions read comma-separated route ids from
 * hdnSelectRow, check each id, and only then call DeleteRouteDetails once with a mode string and
 * the whole list. Row rendering localizes the deleted flag and gathers deleted row ids into
 * hdnDeletedData. Page_Load fills rm, ci and auEmpId before any click handler runs on a postback,
 * and the handlers rely on that.
 */
#region "Directives"

#region "Directives"
using System;
using System.Data;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using System.Web.Profile;
using System.Globalization;
using System.Reflection;
using System.Net.Configuration;
using Resources;

#endregion
#endregion

#region "Namespace"

#region "Namespace"
using Base;
#endregion
#endregion

public partial class Master_TA_UI_MasterTransportationRouteList : BasePage
{
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    cls_Master_Transportation objRoute = new cls_Master_Transportation();
    cls_Common objCommon = new cls_Common();
    string gstrUserGroupName = string.Empty;

    /// <summary>
    /// Set on every request in Page_Load and reset per row in GridView1_HtmlRowCreated; handlers
    /// read it for alert and message text.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Employee id from session, passed to DeleteRouteDetails with every delete or restore.
    /// </summary>
    int auEmpId;
    string source_Language;
    LeaveEventData objLeave = new LeaveEventData();
    string strScript = string.Empty;
    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);
        // Grid styling, resource set name and site map provider all come from session, so each
        // request takes them from the current session.
        GridView1.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        LoadStrings(ci);

        string strscript1 = "";
        strscript1 += "<script language='javascript'>";
        // Hands five localized messages to the client-side RestoreAlert function as string
        // arguments, so client checks show text in the active language.
        strscript1 += "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci) + "','" + rm.GetString("Alert_Areyousuretorestore", ci) + "','" + rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) + "','" + rm.GetString("Alert_Selectdatatorestore", ci) + "','" + rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "');";
        strscript1 += "</script>";
        Page.RegisterStartupScript("RestoreAlert", strscript1);


        // Calling ToString on a missing EmpAutoID session entry throws a NullReferenceException
        // before any rights check runs.
        auEmpId = Convert.ToInt32(Session["EmpAutoID"].ToString());
        // UserRights hides all three bulk buttons, so the group check below is what decides
        // PermanentDelete; for example SuperAdmin sees it and every other group does not, whatever
        // its delete right.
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

        // The page check and menu setup run only on the first load, not on postbacks from buttons.
        if (!IsPostBack)
        {
            CheckPages(231);

            objCommon.menu("Transportation", "231");
        }
    }
    #region " --------- Control Events ------------------ "
    protected void btn_add_Click(object sender, System.EventArgs e)
    {
        Response.Redirect("TA_UI_MasterTransportationRouteAdd.aspx");
    }
    protected void btn_cancel_Click(object sender, System.EventArgs e)
    {
        Response.Redirect("TA_UI_MasterTransportationMappingMain.aspx");
    }
    protected void btn_Delete_Click(object sender, System.EventArgs e)
    {
        {
            // hdnSelectRow holds the ids of the selected rows joined by commas; an empty value
            // shows an alert and sends no delete call.
            if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
            {
                // Soft delete: the whole comma list goes to the data layer in one call with the
                // mode "TemporaryDelete".
                objRoute.DeleteRouteDetails("TemporaryDelete", hdnSelectRow.Value, auEmpId);
                MessageWithRedirect(rm.GetString("Alert_Routedeletedsuccessfully", ci), "TA_UI_MasterTransportationRouteList.aspx");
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
    }
    protected void btn_Restore_Click(object sender, System.EventArgs e)
    {
        
                        // Restore is all or nothing: each id is checked first, and the first id
                        // with a result above zero stops the loop, so none of the selected routes
                        // are restored.
                        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
                        {
                            string[] commaStrId = objLeave.commaStringToArray(hdnSelectRow.Value);
                            for (int i = 0; i < commaStrId.Length; i++)
                            {
                                // Convert.ToInt32 throws FormatException if an entry in the list
                                // is not numeric.
                                int result = objRoute.CheckRouteName_Update(Convert.ToInt32(commaStrId[i]));
                                if (result > 0)
                                {
                                    Message(rm.GetString("Message_Cannot_Restore", ci));
                                    GridView1.DataBind();
                                    // Clearing the selection after a refused restore keeps a later
                                    // postback from sending the same ids again.
                                    hdnSelectRow.Value = "";
                                    return;
                                }
                            }
                            // Runs only after every id passed the check, with the mode "Restore"
                            // and the original comma list.
                            objRoute.DeleteRouteDetails("Restore", hdnSelectRow.Value, auEmpId);
                            MessageWithRedirect(rm.GetString("Alert_Routerestoredsuccessfully", ci), "TA_UI_MasterTransportationRouteList.aspx");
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
    protected void btn_PermanentDelete_Click(object sender, System.EventArgs e)
    {
        {
            if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
            {

                // For example "3,7" yields two ids; if route 7 has a count above zero, the message
                // is shown and route 3 is not deleted either.
                string[] commaStrId = objLeave.commaStringToArray(hdnSelectRow.Value);

                for (int i = 0; i < commaStrId.Length; i++)
                {
                    int route_Count = objRoute.GetRouteCountFromEmployee(Convert.ToInt32(commaStrId[i]));
                    if (route_Count > 0)
                    {
                        Message(rm.GetString("Master_Transport_Route_Cannot_Delete", ci));
                        return;
                    }
                }

                // Permanent delete uses the same call as soft delete and differs only in the mode
                // string.
                objRoute.DeleteRouteDetails("PermanentDelete", hdnSelectRow.Value, auEmpId);
                MessageWithRedirect(rm.GetString("Alert_Routedeletedsuccessfully", ci), "TA_UI_MasterTransportationRouteList.aspx");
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
    }
    #endregion
    #region " ----------- Functions ---------- "
    private void LoadStrings(CultureInfo ci)
    {
        lbl_HeaderTransportationRoute.Text = rm.GetString("Masters_Transportation_Route_Master", ci);
        // The two leading non-breaking spaces put space before each button label.
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        // Captions are set by column index, so reordering the grid's columns would put captions on
        // the wrong columns.
        GridView1.Columns[2].Caption = rm.GetString("Transportation_Route_RouteName", ci);
        GridView1.Columns[3].Caption = rm.GetString("Transportation_Route_RouteDesc", ci);
        GridView1.Columns[4].Caption = rm.GetString("Vehicle_Master_Vehicle_No", ci);
        GridView1.Columns[5].Caption = rm.GetString("DeleteStatus", ci);
        lblDataView.Text = rm.GetString("lblDataView", ci);

    }
    private void UserRights()
    {
        // Fetches the rights row for the user group with the fixed first argument 12; the first
        // row of the first table is taken as the group's rights.
        ds_Checkuser = objCheckUser.checkRights(12, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A DBNull value counts the same as no right; only a value of exactly 1 grants it.
            if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
            {
                btn_add.Visible = true;
            }
            else
            {
                btn_add.Visible = false;
            }
            // Both branches hide the bulk buttons; the delete right only shows or hides grid
            // columns 0 and 8.
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
                GridView1.Columns[0].Visible = true;

                GridView1.Columns[8].Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
                GridView1.Columns[0].Visible = false;

                GridView1.Columns[8].Visible = false;

            }

            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                GridView1.Columns[7].Visible = true;
            }
            else
            {
                GridView1.Columns[7].Visible = false;
            }
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
            {
                GridView1.Columns[6].Visible = true;
            }
            else
            {
                GridView1.Columns[6].Visible = false;
            }
        }
        else
        {
            // With no rights row the user is redirected, so none of the visibility rules below
            // apply.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion
    protected void GridView1_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        base.Page_Load(sender, e);
        // Header, footer and other non-data rows leave without any change.
        if (e.RowType != DevExpress.Web.GridViewRowType.Data) return;
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource manager is rebuilt from session here so the localized grid values use the
        // active language.
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        Label isdeleted = (Label)GridView1.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted");
        HtmlInputCheckBox chkDel = (HtmlInputCheckBox)GridView1.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");
        LinkButton deletebtn = (LinkButton)GridView1.FindRowCellTemplateControl(e.VisibleIndex, null, "btnDelete");
        if (chkDel != null)
        {
            // The per-row delete link follows the row's checkbox: if the checkbox is disabled, the
            // link is disabled and its client click script is removed, so no client confirmation
            // runs.
            if (chkDel.Disabled == false)
            {
                deletebtn.Enabled = true;
            }
            else
            {
                deletebtn.Enabled = false;
                deletebtn.OnClientClick = null;
            }
        }
        if (isdeleted != null)
        {
            // The flag label is compared with the raw text "True" or "False" before being replaced
            // with localized text, so this only works while the bound value still has that form.
            if (isdeleted.Text == "True")
            {
                isdeleted.Text = rm.GetString("Grid_True", ci);
                if (hdnDeletedData.Value == string.Empty)
                {
                    // Collects deleted row ids for client scripts; for example deleted rows with
                    // Id 5 and then 9 give "5,9".
                    hdnDeletedData.Value = e.GetValue("Id").ToString();
                }
                else if (!hdnDeletedData.Value.Contains(e.GetValue("Id").ToString()))
                {
                    hdnDeletedData.Value = hdnDeletedData.Value + "," + e.GetValue("Id").ToString();
                }
            }
            else if (isdeleted.Text == "False")
            {
                isdeleted.Text = rm.GetString("Grid_False", ci);
            }
        }
    }
    protected void EditLinkButton_Click(object sender, EventArgs e)
    {
        LinkButton img = sender as LinkButton;
        // The row's route id travels in the link's CommandName and is passed to the modify page as
        // the RouteId query value.
        int routeID = Convert.ToInt32(img.CommandName);
        Response.Redirect("TA_UI_MasterTransportationRouteModify.aspx?RouteId=" + routeID);
    }

    protected void btn_delete_Click_1(object sender, EventArgs e)
    {
        cls_Master_Transportation objTransportation = new cls_Master_Transportation();
        LinkButton img = sender as LinkButton;
        int _routeId = Convert.ToInt32(img.CommandName);
        // Wraps the single id in a one-element array to reuse the same count check as the bulk
        // delete.
        string[] commaStrId = { _routeId.ToString() };
        int route_Count = objTransportation.GetRouteCountFromEmployee(Convert.ToInt32(commaStrId[0]));
        // A count above zero refuses the delete with a message and sends no delete call.
        if (route_Count > 0)
        {
            Message(rm.GetString("Master_Transport_Route_Cannot_Delete", ci));
            return;
        }
        else
        {
            try
            {
                objTransportation.DeleteRouteDetails("PermanentDelete", _routeId.ToString(), auEmpId);
            }
            catch (Exception ex)

            { Response.Write(ex.Message.ToString()); return; }
            // After a successful delete the page reloads itself, so the grid and hdnDeletedData
            // are built again.
            MessageWithRedirect(rm.GetString("Alert_Routedeletedsuccessfully", ci), "TA_UI_MasterTransportationRouteList.aspx");
        }
    }
}
