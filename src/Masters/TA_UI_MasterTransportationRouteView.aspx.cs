/*
 * Shows one transportation route as read-only text, with buttons to modify it, soft-delete it,
 * restore it or delete it permanently. Page_Load builds the resource manager and culture first,
 * because the label text, confirm prompts, stylesheet choice and deleted-status text all read
 * them. It then reads the employee and route ids from session and query string, applies rights,
 * and fills the labels on first load. Button visibility is set in layers: UserRights, then the
 * user-group check, then the record's deleted status. Each delete or restore handler checks for
 * conflicts first and returns to the route list on success.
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

/// <summary>
/// Reads its data from session values and the RouteId query string.
/// </summary>
public class Master_TA_UI_MasterTransportationRouteView : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlLink stylebootstrap;
    protected HtmlLink stylefontawesome;
    protected HtmlLink styleAdminLTE;
    protected HtmlLink stylecustom;
    protected HtmlLink stylefonts;
    protected HtmlHead Head1;
    protected Label lbl_OrganizationLevel;
    protected Label lbl_OrgLevel;
    protected Label lbl_VehicleNo1;
    protected Label lbl_VehicleNo;
    protected Label lbl_RouteName;
    protected Label lblRouteName;
    protected Label lbl_RouteDescription;
    protected Label lblRouteDesc;
    protected Label lblDeleted;
    protected Label lblDeletedData;
    protected Button btn_Modify;
    protected Button btn_Delete;
    protected Button btn_Restore;
    protected Button btn_PermanentDelete;
    protected Button btn_Cancel;
    protected Label lbl_HeaderTransportationRoute;
    protected HtmlForm form1;
    protected HtmlGenericControl htmlTransRouter;

    /// <summary>
    /// Rights lookup; its result is kept in ds_Checkuser.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Used to load, delete, restore and check the route.
    /// </summary>
    cls_Master_Transportation objTransportationRoute = new cls_Master_Transportation();
    cls_Common objCommon = new cls_Common();
    DataSet ds_TransRoute = new DataSet();

    string gstrUserGroupName = string.Empty;


   /* Resource Reader Declaration */
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Route id from the RouteId query string, parsed again on every request and used by all button
    /// handlers.
    /// </summary>
    int Id;
    /// <summary>
    /// Employee id from session, passed to every DeleteRouteDetails call.
    /// </summary>
    int auEmpId;

   
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        /*---------- This section is used for Language Translation ------------- */

        String langNames = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the session's active language, such as
        // "Resources.Resource_AR", which loadcss checks.
        rm = new ResourceManager(langNames, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);

        // Needs EmpAutoID in session; ToString on a missing value throws before anything else
        // runs.
        auEmpId = Convert.ToInt32(Session["EmpAutoID"].ToString());
        // Response.Redirect inside UserRights ends the request, so the steps after it run only for
        // users who have view rights.
        UserRights();
        loadcss();
        // RouteId must be present and numeric, or the conversion throws.
        Id=Convert.ToInt32(Request.QueryString["RouteId"].ToString());
       
        btn_Modify.Focus();
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);//To retrieve UserGroupName
        // Runs after UserRights, so it overrides it. Non-SuperAdmin users never see Restore or
        // Permanent Delete, even with delete rights. SuperAdmin sees both even without them.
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
        // Labels and confirm prompts are set only on first load; on postback the handlers read
        // their values from view state, such as the route name used by Restore.
        if (!Page.IsPostBack)
        {
            LoadTransportationRoute();
            // The client-side confirm returns false on Cancel, which stops the postback.
            btn_Delete.OnClientClick = ("return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')");
            btn_Restore.OnClientClick = ("return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')");
            btn_PermanentDelete.OnClientClick = ("return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')");
                       
            objCommon.menu("Transportation", "231");
        }
    }

    /// <summary>
    /// Only the first row of the first table is used; an empty result leaves every label blank and
    /// all buttons as set earlier.
    /// </summary>
    private void LoadTransportationRoute()
    {
        ds_TransRoute = objTransportationRoute.SelectTransportationRouteMasterDetailsById(Id);

        if (ds_TransRoute.Tables[0].Rows.Count > 0)
        {
            lbl_OrgLevel.Text = ds_TransRoute.Tables[0].Rows[0]["Name"].ToString();
            lbl_VehicleNo.Text = ds_TransRoute.Tables[0].Rows[0]["VehicleNo"].ToString();
            lblRouteName.Text = ds_TransRoute.Tables[0].Rows[0]["Route_Name"].ToString();
            lblRouteDesc.Text = ds_TransRoute.Tables[0].Rows[0]["Route_Description"].ToString();
            lblDeletedData.Text = ds_TransRoute.Tables[0].Rows[0]["Isdeleted"].ToString();


            // Accepts both the raw database text and the localized text, then hides Delete for a
            // deleted route or Restore for an active one.
            if (lblDeletedData.Text == "True" || lblDeletedData.Text == rm.GetString("Grid_True", ci))
            {
                btn_Delete.Visible = false;
            }
            else if (lblDeletedData.Text == "False" || lblDeletedData.Text == rm.GetString("Grid_False", ci))
            {
                btn_Restore.Visible = false;
            }
            // Replaces the raw text with the localized word; for example, "True" becomes the
            // Grid_True resource string.
            if (lblDeletedData.Text == "True")
            {
                lblDeletedData.Text = rm.GetString("Grid_True", ci);
            }
            else if (lblDeletedData.Text == "False")
            {
                lblDeletedData.Text = rm.GetString("Grid_False", ci);
            }
        }
        ds_TransRoute.Dispose();
    }

    protected void btn_Modify_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterTransportationRouteModify.aspx?RouteId=" + Id + "");
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterTransportationRouteList.aspx");
    }

    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        int Routeid = Id;

        // Any employee still assigned to this route (count above zero) blocks the delete.
        int flag = objTransportationRoute.GetRouteCountFromEmployee(Routeid);
        if (flag > 0)
        {
            Message(rm.GetString("Master_Transport_Route_Cannot_Delete", ci));
            return;
        }

        // On failure, the exception message is written into the page and no redirect happens.
        try
        {
            // A soft delete; the record can later be restored with the "Restore" mode.
            objTransportationRoute.DeleteRouteDetails("TemporaryDelete", Routeid.ToString(), auEmpId);
        }
       catch (Exception ex)
        {
            Response.Write(ex.Message.ToString());
            return;
        }
        MessageWithRedirect(rm.GetString("Alert_Routedeletedsuccessfully", ci), "TA_UI_MasterTransportationRouteList.aspx");
    }


    /// <summary>
    /// The Delete, Back, Permanent Delete and Restore captions start with two non-breaking spaces.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_OrganizationLevel.Text = rm.GetString("UserGroups_OrganizationLevel", ci);
        lbl_VehicleNo1.Text = rm.GetString("Vehicle_Master_Vehicle_No", ci);
        lbl_RouteName.Text = rm.GetString("Transportation_Route_RouteName", ci);
        lbl_RouteDescription.Text = rm.GetString("Transportation_Route_RouteDesc", ci);
        lbl_HeaderTransportationRoute.Text = rm.GetString("Masters_Transportation_Route_Master", ci);
        btn_Modify.Text = rm.GetString("btn_Modify", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblDeleted.Text = rm.GetString("DeleteStatus", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
    }

    #region checkUserrights

    /// <summary>
    /// Uses the first row of the rights result. A null privilege or any value other than 1 counts
    /// as denied. No row at all sends the user to the landing page.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(12, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {

            // Without view rights the user is sent back to the route list.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)
            {
                Response.Redirect("TA_UI_MasterTransportationRouteList.aspx");
            }

            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) != 1)
            {
                btn_Modify.Visible = false;

            }
            else
            {
                btn_Modify.Visible = true;
            }

            // A single delete privilege controls all three destructive buttons together.
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) != 1)
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
            }
            else
            {
                btn_Delete.Visible = true;
                btn_PermanentDelete.Visible = true;
                btn_Restore.Visible = true;

            }

        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }


    #endregion 

    #region loadcss
    /// <summary>
    /// Builds the resource manager again from the same session value. The local ci hides the field
    /// of the same name.
    /// </summary>
    private void loadcss()
    {
        CultureInfo ci;
         /*---------- This section is used for Language Translation ------------- */

        String strDireaction = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strDireaction, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        // The Direction resource sets the page's text direction through the dir attribute.
        htmlTransRouter.Attributes.Add("dir", rm.GetString("Direction", ci));

        // Only the Arabic resource set switches to the right-to-left stylesheets; fonts.css is the
        // same in both cases.
        if (strDireaction == "Resources.Resource_AR")//Load style for Arabic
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
    #endregion

    /// <summary>
    /// Uses the same employee-assignment guard as the soft delete, but with the "PermanentDelete"
    /// mode.
    /// </summary>
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        int Routeid = Id;

        int flag = objTransportationRoute.GetRouteCountFromEmployee(Routeid);
        if (flag > 0)
        {
            /* flag-> for checking whether the deleteing Mode of permanency is related to any other record*/

            Message(rm.GetString("Master_Transport_Route_Cannot_Delete", ci));
            return;
        }

        try
        {
            objTransportationRoute.DeleteRouteDetails("PermanentDelete", Routeid.ToString(), auEmpId);
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message.ToString());
            return;
        }

        MessageWithRedirect(rm.GetString("Alert_Routedeletedsuccessfully", ci), "TA_UI_MasterTransportationRouteList.aspx");
    }

    /// <summary>
    /// Restoring is refused when CheckRouteName_Update returns a count above zero for this name and
    /// id.
    /// </summary>
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        int Routeid = Id;

         // Single quotes are doubled before the check; for example, O'Hare becomes O''Hare.
         string txt_RouteName = lblRouteName.Text.Trim().Replace("'", "''");
         int cnt = objTransportationRoute.CheckRouteName_Update(txt_RouteName, Routeid);
        if (cnt > 0)
        {
            Message(rm.GetString("Message_Cannot_Restore", ci));
        }
        else
        {
            // Restore is a mode of DeleteRouteDetails, just like the two delete modes.
            objTransportationRoute.DeleteRouteDetails("Restore", Routeid.ToString(), auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Routerestoredsuccessfully", ci), "TA_UI_MasterTransportationRouteList.aspx");
        }
    }
}
