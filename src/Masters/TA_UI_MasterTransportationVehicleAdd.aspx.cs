/*
 * Serves a localized form for adding a transportation vehicle. Every load builds a resource
 * manager from the session's active language, fills the labels and validator text from it, checks
 * the user group's add rights and reads the employee id from session. Saving asks the
 * transportation object how many records already use the trimmed vehicle number. Only a zero count
 * inserts the record and redirects to the vehicle list; otherwise a duplicate message is shown.
 */
using System;
using System.Data;
using System.Resources;
using System.Globalization;
using System.Threading;

public partial class Master_TA_UI_MasterTransportationVehicleAdd : Base.BasePage
{
    cls_Master_Transportation objTransportationVehicle = new cls_Master_Transportation();
    ResourceManager rm;
    CultureInfo ci;
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objCommon = new cls_Common();
    DataSet ds_Checkuser = new DataSet();

    string strSetAlert;
    int Count;
    int EmployeeID;
    #region Events

    /// <summary>
    /// Runs on every request, postbacks included, and before the click handlers, so rm, ci and
    /// EmployeeID are always set again before btn_save_Click reads them.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strlan = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strlan, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        UserRights();
        txtVehicleNo.Focus();
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"].ToString());
        // The confirm dialog appears only when client validation passes; the trailing return false
        // stops the postback when validation fails or the user declines.
        btn_save.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');return false;";
        if (!IsPostBack)
        {
          strSetAlert += "<script language='javascript'>";
        strSetAlert = strSetAlert + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strSetAlert += "</script>";
        this.Page.RegisterStartupScript("MaxLengthh", strSetAlert);
            objCommon.menu("Transportation", "230");
        }
    }

    protected void btn_save_Click(object sender, EventArgs e)
    {
 
        // Single quotes are doubled the same way for the count check and the insert, so the number
        // that is checked is the same text that is stored.
        Count = objTransportationVehicle.CheckVehicleNO_Insert(txtVehicleNo.Text.Trim().Replace("'", "''"));
        if (Count == 0)
        {
            objTransportationVehicle.InsertTransportationVehicleDetails(txtVehicleNo.Text.Trim().Replace("'", "''"),
                     txtVehicleDesc.Text.Trim().Replace("'", "''"),
                        EmployeeID
                    );
            MessageWithRedirect(rm.GetString("Vehicle_savedsuccessfully", ci), "TA_UI_MasterTransportationVehicleList.aspx");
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
    #endregion //Events

    #region Methods

    ///for loading language
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lbl_VehicleNo.Text = rm.GetString("Vehicle_Master_Vehicle_No", ci);
        lbl_VehicleDescription.Text = rm.GetString("Vehicle_Master_Vehicle_Desc", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        ReqVehNo.ErrorMessage = rm.GetString("Validator_Vehicle_VehicleNo", ci);
        lbl_TransportationVehicle.Text = rm.GetString("Masters_Transportation_Vehicle_Master", ci);
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
    }
    
    ///for checking user rights...
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(12, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        // An empty first table means the group lacks the right, and the user is sent to the
        // landing page.
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion //Methods
}
