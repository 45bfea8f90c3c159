/*
 * Lets a user edit the number and description of one transportation vehicle, chosen by the
 * VehicleId query string value. On every request the page loads localized captions, checks that
 * the user's group may modify, and reads the vehicle id and the employee id. Only the first
 * request fills the text boxes from the stored record and registers the client scripts. Saving
 * asks for a count of conflicting vehicle numbers, updates the record only when that count is
 * zero, and then returns to the vehicle list.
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
using System.Globalization;
using System.Threading;
using Common.DataBaseConnectionFactory;
using BusinessAccessLayer;
using System.Data.SqlClient;
using Common;

public partial class Master_TA_UI_MasterTransportationVehicleModify : Base.BasePage
{
    #region "Class Level Declarations"
    cls_Common objCommon = new cls_Common();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    cls_Master_Transportation objTransportationVehicle = new cls_Master_Transportation();
    DataSet ds_TransVehicle = new DataSet();

    private ResourceManager rm;
    private CultureInfo ci;
    private string strSetAlert;
    /// <summary>
    /// VehId and EmployeeID are not kept between requests; Page_Load sets them again each time, so
    /// btn_save_Click depends on Page_Load having run first.
    /// </summary>
    int VehId;
    int Count;
    int EmployeeID;
    #endregion

    #region "Session Declarations"
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    #endregion

    #region ApplicationInstance
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
    #endregion

    #region "Events"

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        string strActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language string is the resource base name, looked up in the
        // App_GlobalResources assembly; rm must be set before LoadStrings or any GetString call.
        this.rm = new ResourceManager(strActiveLanguage, Assembly.Load("App_GlobalResources"));
        this.ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        LoadStrings(ci);
        // UserRights may redirect away, so this check runs before the query string is read.
        UserRights();

        txtVehicleNo.Focus();
        // If VehicleId is missing, ToString throws; if the value is not numeric, Convert.ToInt32
        // throws a FormatException.
        VehId = Convert.ToInt32(Request.QueryString["VehicleId"].ToString());
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"].ToString());
        // Filling the boxes only on the first request keeps the user's posted edits intact for
        // btn_save_Click.
        if (!IsPostBack)
        {
            loadTransPortationVehicleDetails(VehId);
            // The client validators run first; only if they pass does the confirm dialog decide
            // whether the postback happens, and return false cancels it otherwise.
            btn_save.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');return false;";
            strSetAlert += "<script language='javascript'>";
            strSetAlert = strSetAlert + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert += "</script>";
            Page.RegisterStartupScript("MaxLengthh", strSetAlert);

            objCommon.menu("Transportation", "230");
        }

    }
    #endregion

    #region "UserDefinedFunctions "

    private void loadTransPortationVehicleDetails(int id)
    {
        ds_TransVehicle = objTransportationVehicle.SelectTransportationVehicleDetailsById(id);

        // When no row matches the id, both text boxes stay empty.
        if (ds_TransVehicle.Tables[0].Rows.Count > 0)
        {
            txtVehicleNo.Text = ds_TransVehicle.Tables[0].Rows[0]["VehicleNo"].ToString();
            txtVehicleDesc.Text = ds_TransVehicle.Tables[0].Rows[0]["VehicleDescription"].ToString();

        }
        return;
    }

    protected void btn_save_Click(object sender, EventArgs e)
    {
        // A count of zero is taken to mean the trimmed number is free for this vehicle id; any
        // other value shows the duplicate message and skips the update.
        Count = objTransportationVehicle.CheckVehicleNO_Update(txtVehicleNo.Text.Trim().Replace("'", "''"), VehId); 
         if(Count==0)
        {
            // Values are trimmed and single quotes are doubled, so O'Neil is passed as O''Neil.
            objTransportationVehicle.UpdateTransportationVehicleDetails(txtVehicleNo.Text.Trim().Replace("'", "''"), txtVehicleDesc.Text.Trim().Replace("'", "''"), VehId, EmployeeID);
            string RedirectURL = "TA_UI_MasterTransportationVehicleList.aspx";
            MessageWithRedirect(rm.GetString("Alert_Vehiclemodifiedsuccessfully", ci), RedirectURL);
           
        }

        else
        {
            Message(rm.GetString("Vehicle_Master_Vehicle_No_Already_Exits", ci));

        }
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterTransportationVehicleList.aspx"); 
        
    }
    private void LoadStrings(CultureInfo ci)
    {
        lbl_VehicleNo.Text = rm.GetString("Vehicle_Master_Vehicle_No",ci);
        lbl_VehicleDescription.Text = rm.GetString("Vehicle_Master_Vehicle_Desc", ci);

        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        ReqVehNo.ErrorMessage = rm.GetString("Validator_Vehicle_VehicleNo", ci);

        lbl_TransportationVehicle.Text = rm.GetString("Masters_Transportation_Vehicle_Master", ci);
       
        // Two non-breaking spaces put a gap before the captions of both link buttons.
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
    }

  

    private void UserRights()                       // Check whther logged in user has rights to view this menu.
    {
        // When no rights row comes back for the session's user group with modifyPrv, the user is
        // sent to the landing page.
        ds_Checkuser = objCheckUser.checkRights(12, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
        else
        {
            return;
        }
    }

    #endregion
}
