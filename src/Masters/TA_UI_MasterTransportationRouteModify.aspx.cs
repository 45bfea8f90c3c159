/*
 * Lets a user edit an existing transportation route's vehicle, name and description. Every request
 * first loads localized texts for the session's language, checks modify rights, and reads the
 * employee id from session and the route id from the query string. On the first load only, the
 * vehicle list is bound before the route is read, so the stored vehicle can be preselected. Saving
 * rejects a route name already in use, requires a nonzero "parentLevelId" session value, then
 * updates the route and returns to the list page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Reflection;

public partial class Master_TA_UI_MasterTransportationRouteModify : Base.BasePage
{
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    
    cls_Master_Transportation objTransportationRoute = new cls_Master_Transportation();
    cls_Master_Title objddlDetails = new cls_Master_Title();

    cls_Common objCommon = new cls_Common();
    DataSet ds_TransRoute = new DataSet();

    ResourceManager rm;
    CultureInfo ci;

    string strSetAlert;
    int Route_Id;
    int Count;
    int EmployeeID;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        #region Read Language Selection

        String strActivelanguage = System.Convert.ToString(this.Session["Session_ActiveLanguage"]);
        // The resource base name is the session's active-language string, looked up in the
        // App_GlobalResources assembly; every label and alert below is read through rm with the
        // current thread culture.
        rm = new ResourceManager(strActivelanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        #endregion

        site.SiteMapProvider = System.Convert.ToString(this.Session["SiteMapProvider"]);
        // LoadStrings runs on every request, including postbacks, and before the vehicle list is
        // bound on first load, so it renames whatever first item the dropdown already holds.
        LoadStrings(ci);
        UserRights();

        EmployeeID = Convert.ToInt32(Session["EmpAutoID"].ToString());

        // A missing RouteId query value is null here, and calling ToString on it throws.
        Route_Id = Convert.ToInt32(Request.QueryString["RouteId"].ToString());

        if (!IsPostBack)
        {
            // Must precede loadTransPortationRouteDetails, because SelectedValue can only pick a
            // vehicle that is already in the list.
            fillVehicleddl();

            loadTransPortationRouteDetails(Route_Id);

            // The page validators run first; if they fail, false is returned and no postback
            // happens, otherwise the localized confirm result decides.
            btn_Modify.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');return false;";

            strSetAlert += "<script language='javascript'>";
            strSetAlert = strSetAlert + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert += "</script>";

            // Registers a startup call to the client function MaxLengthh with the localized
            // maximum-length message.
            this.Page.RegisterStartupScript("MaxLengthh", strSetAlert);

            objCommon.menu("Transportation", "231");
        }
    }

   

    private void loadTransPortationRouteDetails(int id)
    {
        ds_TransRoute = objTransportationRoute.SelectTransportationRouteDetailsById(id);

        // When no row comes back, the fields keep their default empty values.
        if (ds_TransRoute.Tables[0].Rows.Count > 0)
        {
           
            // Keeps the route's Level_ID in session under the "_modify" key.
            this.Session["parentLevelId_modify"] = ds_TransRoute.Tables[0].Rows[0]["Level_ID"].ToString();
            ddl_VehicleNo.SelectedValue = ds_TransRoute.Tables[0].Rows[0]["VehicleID"].ToString();
            txt_RouteName.Text = ds_TransRoute.Tables[0].Rows[0]["Route_Name"].ToString();
            txtRouteDesc.Text = ds_TransRoute.Tables[0].Rows[0]["Route_Description"].ToString();
        }

        ds_TransRoute.Dispose();
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        //Cancel all changes and redirect to List page.
        Response.Redirect("TA_UI_MasterTransportationRouteList.aspx");
    }

    protected void btn_Modify_Click(object sender, EventArgs e)
    {

        // Single quotes are doubled before the name is sent; a nonzero Count means the name is
        // already taken and the update is skipped.
        Count = objTransportationRoute.CheckRouteName_Update(txt_RouteName.Text.Trim().Replace("'", "''"), Route_Id);

        // Convert.ToInt32 of a missing session value gives 0, so an unset level leads to the
        // "select all organization levels" alert.
        if (Convert.ToInt32(Session["parentLevelId"]) != 0)
        {            

            int strOrgLevelID = Convert.ToInt32(Session["parentLevelId"]);

            // Cleared before the name check result is used, so any later save needs this session
            // value set again.
            Session["parentLevelId"] = null;
            

            if (Count == 0)
            {
                objTransportationRoute.UpdateTransportationRouteDetails(strOrgLevelID, Convert.ToInt32(ddl_VehicleNo.SelectedValue), txt_RouteName.Text.Trim().Replace("'", "''"), txtRouteDesc.Text.Trim().Replace("'", "''"),EmployeeID, Route_Id);
              
                string redirectPage = "TA_UI_MasterTransportationRouteList.aspx";
                MessageWithRedirect(rm.GetString("Alert_Routemodifiedsuccessfully", ci), redirectPage);
            }
            else
            {
                Message(rm.GetString("Validator_Route_RouteName_Already_Exists", ci));
            }
        }
        else
        {
            Message(rm.GetString("Alert_Selectallorganizationlevels", ci));
        }

        
    }

    private void fillVehicleddl()
    {
        DataSet ds_Vehicle = new DataSet();
        String strRetVal = string.Empty;

        // An empty string is passed as the only argument.
        ds_Vehicle = objTransportationRoute.SelectTransportationVehicleDetails(strRetVal);

        if (ds_Vehicle.Tables[0].Rows.Count > 0)
        {
            ddl_VehicleNo.DataSource = ds_Vehicle;           
            ddl_VehicleNo.DataTextField = "VehicleNo";              
            ddl_VehicleNo.DataValueField = "VehicleId";              
            ddl_VehicleNo.DataBind();

        }
        ds_Vehicle.Dispose();

        // Gives every item, including the placeholder, a title tooltip equal to its text.
        foreach (ListItem item in ddl_VehicleNo.Items)
        {
            item.Attributes.Add("title", item.Text);
        }
    }

    #region Regions
    private void LoadStrings(CultureInfo ci)
    {
        lbl_VehicleNo.Text = rm.GetString("Vehicle_Master_Vehicle_No", ci);
        lbl_RouteName.Text = rm.GetString("Transportation_Route_RouteName", ci);
        lbl_RouteDescription.Text = rm.GetString("Transportation_Route_RouteDesc", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);

        RequiredFieldValidator1.ErrorMessage = rm.GetString("Validator_Route_VehicleNo", ci);
        RequiredFieldValidator3.ErrorMessage = rm.GetString("Validator_Route_RouteName", ci);

        lbl_HeaderTransportationRoute.Text = rm.GetString("Masters_Transportation_Route_Master", ci);
        btn_Modify.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        ddl_VehicleNo.Items[0].Text = rm.GetString("Select", ci);

    }

    private void UserRights()
    {
        // Asks for "modifyPrv" rights on form 12 for the session's user group; an empty first
        // table means no right and redirects to the landing page.
        ds_Checkuser = objCheckUser.checkRights(12, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");

        // Checks whether the User is valid for the current form and the selected operation.
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion
}
