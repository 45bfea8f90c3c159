/*
 * Creates a transportation route from a vehicle, a name and a description. Page_Load localizes the
 * page, redirects users without add rights, and on first load fills the vehicle list and attaches
 * a client confirm to the save button. btn_save_Click checks that the name is unused and that an
 * organization level is held in session, then inserts the route and redirects to the route list.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

/// <summary>The add page that the route list's Add opens (no part brings its code): the modify page's level, vehicle, name and description with its checks, saved as a new route.</summary>
public class Master_TA_UI_MasterTransportationRouteAdd : Base.BasePage
{
    protected SiteMapPath site;
    protected Label lbl_HeaderTransportationRoute, lbl_IndicatesMandatoryFields, lbl_VehicleNo, lbl_RouteName, lbl_RouteDescription;
    protected DropDownList ddl_VehicleNo;
    protected TextBox txt_RouteName, txtRouteDesc;
    protected RequiredFieldValidator RequiredFieldValidator1, RequiredFieldValidator3;
    protected LinkButton btn_save, btn_Cancel;

    /// <summary>
    /// One instance serves the vehicle lookup, the name check and the insert.
    /// </summary>
    cls_Master_Transportation objTransportationRoute = new cls_Master_Transportation();

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        rm = new System.Resources.ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        lbl_VehicleNo.Text = rm.GetString("Vehicle_Master_Vehicle_No");
        lbl_RouteName.Text = rm.GetString("Transportation_Route_RouteName");
        lbl_RouteDescription.Text = rm.GetString("Transportation_Route_RouteDesc");
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields");
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Validator_Route_VehicleNo");
        RequiredFieldValidator3.ErrorMessage = rm.GetString("Validator_Route_RouteName");
        lbl_HeaderTransportationRoute.Text = rm.GetString("Masters_Transportation_Route_Master");
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save");
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back");
        ddl_VehicleNo.Items[0].Text = rm.GetString("Select");
        // This check sits outside the IsPostBack block, so it runs after the labels are set on
        // every request, postbacks included.
        if (new Cls_CheckUser().checkRights(12, Convert.ToInt32(Session["userGroup_Id"]), "addPrv").Tables[0].Rows.Count == 0)
            Response.Redirect("MasterLandingPage.aspx");
        if (!IsPostBack)
        {
            ddl_VehicleNo.DataSource = objTransportationRoute.SelectTransportationVehicleDetails(string.Empty);
            ddl_VehicleNo.DataTextField = "VehicleNo";
            ddl_VehicleNo.DataValueField = "VehicleId";
            ddl_VehicleNo.DataBind();
            // Client validators run first; only if they pass is the confirm shown. If they fail,
            // the script returns false and no postback happens.
            btn_save.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave") + "');return false;";
            new cls_Common().menu("Transportation", "231");
        }
    }

    protected void btn_save_Click(object sender, EventArgs e)
    {
        if (!IsValid) return;
        // A count above zero means a route already has this name. Each single quote in the text
        // fields is doubled before the value is passed on.
        int count = objTransportationRoute.CheckRouteName_Update(txt_RouteName.Text.Trim().Replace("'", "''"), 0);
        // The organization level must already be in session; a zero or missing value shows the
        // select-levels message instead of saving.
        if (Convert.ToInt32(Session["parentLevelId"]) != 0)
        {
            int orgLevelId = Convert.ToInt32(Session["parentLevelId"]);
            // The level is cleared as soon as it is read, even when the name turns out to be
            // taken. For example, if level 3 was held and the name was a duplicate, a retry finds
            // zero and gets the select-levels message until a level is chosen again.
            Session["parentLevelId"] = null;
            if (count == 0)
            {
                // The insert receives the level, the selected vehicle id, the name, the
                // description and the session's EmpAutoID.
                objTransportationRoute.InsertTransportationRouteDetails(orgLevelId, Convert.ToInt32(ddl_VehicleNo.SelectedValue), txt_RouteName.Text.Trim().Replace("'", "''"),
                    txtRouteDesc.Text.Trim().Replace("'", "''"), Convert.ToInt32(Session["EmpAutoID"]));
                MessageWithRedirect(rm.GetString("Alert_SavedSuccessfully"), "TA_UI_MasterTransportationRouteList.aspx");
            }
            else
                Message(rm.GetString("Validator_Route_RouteName_Already_Exists"));
        }
        else
            Message(rm.GetString("Alert_Selectallorganizationlevels"));
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterTransportationRouteList.aspx");
    }
}
