#pragma warning disable 1591

/// <summary>
/// Masters_SMS_Configuration class.
/// </summary>
public partial class Masters_SMS_Configuration : global::Base.BasePage, System.Web.SessionState.IRequiresSessionState {
    
    /// <summary>
    /// Profile property.
    /// </summary>
    /// <remarks>
    /// Auto-generated property.
    /// </remarks>
    protected new global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance property.
    /// </summary>
    /// <remarks>
    /// Auto-generated property.
    /// </remarks>
    protected new global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    /// lbl_Header control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    
    /// <summary>
    /// site control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    
    /// <summary>
    /// lbl_Url control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lbl_Url;
    
    /// <summary>
    /// txt_Gateway control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txt_Gateway;
    
    /// <summary>
    /// lbl_Des control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lbl_Des;
    
    /// <summary>
    /// txtDesignation control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtDesignation;
    
    /// <summary>
    /// lblmsgKey control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblmsgKey;
    
    /// <summary>
    /// txtMsgkey control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtMsgkey;
    
    /// <summary>
    /// lblphNO control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblphNO;
    
    /// <summary>
    /// txtphNo control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtphNo;
    
    /// <summary>
    /// btn_save control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.LinkButton btn_save;
    
    private global::System.Resources.ResourceManager rm;
    
    private global::System.Globalization.CultureInfo ci;
    
    private SMSNotification objSMS = new SMSNotification();
    
    private int EmployeeID = 0;
    
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    
    private global::System.Data.DataSet ds_Checkuser = new global::System.Data.DataSet();
    
    private cls_Common objcommon = new cls_Common();
    
    /// <summary>
    /// Builds the labels and rights on every request and loads the stored gateway values once. The
    /// session-expiry check stops the load early and closes the window.
    /// </summary>
    protected override void Page_Load(object sender, global::System.EventArgs e) {
        base.Page_Load(sender, e);
        string resourceName = global::System.Convert.ToString(this.Session["Session_ActiveLanguage"]);
        this.rm = new global::System.Resources.ResourceManager(resourceName, global::System.Reflection.Assembly.Load("App_GlobalResources"));
        this.ci = global::System.Threading.Thread.CurrentThread.CurrentCulture;
        
        // This test runs after the ResourceManager is built from the same key. When the session
        // has expired, the base name is an empty string, so the alert text comes from that
        // manager.
        if (this.Session["Session_ActiveLanguage"] == null) {
            string closeScript = "<script language='javascript' type='text/javascript'>";
            closeScript += "alert('" + this.rm.GetString("Alert_SessionExpired", this.ci) + "');self.close();";
            closeScript += " </script>";
            this.RegisterStartupScript("closeScript1", closeScript);
            return;
        }
        
        // The four prompts and the save confirmation are handed to the client-side
        // SetAlertMessages in this order, so the script's parameter order must match.
        string alertScript = "<script language='javascript'>"
            + "SetAlertMessages('"
            + this.rm.GetString("Alert_EnterServiceURLName", this.ci) + "','"
            + this.rm.GetString("Alert_EnterDestinationKey", this.ci) + "','"
            + this.rm.GetString("Alert_EnterMessageKey", this.ci) + "','"
            + this.rm.GetString("Alert_EnterPhoneNumber", this.ci) + "','"
            + this.rm.GetString("Alert_Are_you_sure_to_Save", this.ci) + "');"
            + "</script>";
        this.Page.RegisterStartupScript("SetAlertMessages", alertScript);
        
        if (!this.IsPostBack) {
            this.objcommon.menu("Configuration", "243");
        }
        // Rights are checked on every request, postbacks included, so the button's visibility
        // follows the current group rights.
        this.UserRights();
        this.site.SiteMapProvider = global::System.Convert.ToString(this.Session["SiteMapProvider"]);
        this.LoadStrings(this.ci);
        // A missing EmpAutoID converts to an empty string, and Convert.ToInt32 throws on that.
        // This happens before the first bind.
        this.EmployeeID = global::System.Convert.ToInt32(global::System.Convert.ToString(this.Session["EmpAutoID"]));
        if (!this.IsPostBack) {
            // Values are bound only on the first load, so an invalid postback keeps what the user
            // typed.
            this.BindGatewayDetails();
        }
    }
    
    private void LoadStrings(global::System.Globalization.CultureInfo ci) {
        this.lbl_Url.Text = this.rm.GetString("ServiceURL", ci);
        this.lbl_Des.Text = this.rm.GetString("DestinationKey", ci);
        this.lblmsgKey.Text = this.rm.GetString("MessageKey", ci);
        this.lblphNO.Text = this.rm.GetString("EmployeeMaster_PhoneNumber", ci);
        this.lbl_Header.Text = this.rm.GetString("GatewayHeader", ci);
        // The two leading non-breaking spaces pad the button caption.
        this.btn_save.Text = "&nbsp;&nbsp;" + this.rm.GetString("btn_Save", ci);
    }
    
    private void UserRights() {
        this.ds_Checkuser = this.objCheckUser.checkRights(243, global::System.Convert.ToInt32(this.Session["userGroup_Id"]), "");
        if (this.ds_Checkuser.Tables[0].Rows.Count > 0) {
            object addPrivilege = this.ds_Checkuser.Tables[0].Rows[0]["addPrv"];
            // A DBNull flag counts as no rights. Only a value of exactly 1 shows the save button.
            this.btn_save.Visible = addPrivilege != global::System.DBNull.Value && global::System.Convert.ToInt32(addPrivilege) == 1;
        }
        else {
            // When no rights row exists for this menu, the user is sent away from the page and
            // nothing below runs.
            this.Response.Redirect("MasterLandingPage.aspx");
        }
    }
    
    private void ShowAlert(string resourceKey) {
        string script = "<script language='javascript'>";
        script += "alert('" + this.rm.GetString(resourceKey, this.ci) + "');";
        script += "</script>";
        // This registers through ScriptManager, so the alert also runs after a partial postback.
        // The fixed key "Alert" means only one alert shows per request.
        global::System.Web.UI.ScriptManager.RegisterStartupScript(this, base.GetType(), "Alert", script, false);
    }
    
    protected void btn_save_Click(object sender, global::System.EventArgs e) {
        // Clicks are refused when UserRights has hidden the button, so a postback without add
        // rights does not reach the update.
        if (!this.btn_save.Visible) {
            return;
        }
        // Each field is checked in screen order, and the first empty one stops the save with its
        // own alert. Only exact emptiness is caught, so whitespace passes.
        if (this.txt_Gateway.Text == "") {
            this.ShowAlert("Alert_EnterServiceURLName");
            return;
        }
        if (this.txtDesignation.Text == "") {
            this.ShowAlert("Alert_EntertheDestinationKey");
            return;
        }
        if (this.txtMsgkey.Text == "") {
            this.ShowAlert("Alert_EntertheMessageKey");
            return;
        }
        if (this.txtphNo.Text == "") {
            this.ShowAlert("Alert_EnterthePhoneNumber");
            return;
        }
        
        this.objSMS.UpdatingGatewayDetails(
            global::System.Convert.ToString(this.txt_Gateway.Text),
            global::System.Convert.ToString(this.txtDesignation.Text),
            global::System.Convert.ToString(this.txtMsgkey.Text),
            global::System.Convert.ToString(this.txtphNo.Text),
            global::System.Convert.ToInt16(this.EmployeeID));
        // Clearing the cached DataSet first makes BindGatewayDetails query the store again, so the
        // boxes show the values just saved. Without it the old cached copy would be rebound.
        this.Session["GatewayDetails"] = "";
        this.BindGatewayDetails();
        this.ShowAlert("Alert_SMSGatewayConfigurationSavedSuccessfully");
    }
    
    private void BindGatewayDetails() {
        global::System.Data.DataSet gatewayDetails;
        // Convert.ToString gives an empty string both for a missing key and for the empty string
        // set after a save, so either case reads from the store. A stored DataSet converts to its
        // type name, which is never empty.
        if (global::System.Convert.ToString(this.Session["GatewayDetails"]) == "") {
            gatewayDetails = this.objSMS.SelectGatewayDetails();
        }
        else {
            gatewayDetails = (global::System.Data.DataSet)this.Session["GatewayDetails"];
        }
        
        if (gatewayDetails.Tables.Count > 0 && gatewayDetails.Tables[0].Rows.Count > 0) {
            global::System.Data.DataRow row = gatewayDetails.Tables[0].Rows[0];
            this.txt_Gateway.Text = global::System.Convert.ToString(row["ServiceUrl"]);
            this.txtDesignation.Text = global::System.Convert.ToString(row["DestinationKey"]);
            this.txtMsgkey.Text = global::System.Convert.ToString(row["MessageKey"]);
            this.txtphNo.Text = global::System.Convert.ToString(row["PhNo"]);
        }
        // The DataSet is cached even when it has no rows, so later binds in this session skip the
        // query until a save clears it.
        this.Session["GatewayDetails"] = gatewayDetails;
    }
}

#pragma warning restore 1591
