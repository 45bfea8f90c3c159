public partial class Transactions_TA_UI_Transactions_ManualCompensationEntry_View : Base.BasePage, System.Web.SessionState.IRequiresSessionState {
    /// <summary>
    /// Stays empty unless the request carries a CoffId query-string parameter; on first load it is
    /// converted to an integer and used to fetch the compensation record.
    /// </summary>
    private string strCompoffID = string.Empty;
    private System.DateTime gdtmBackDate;
    private string strFromDateTime;
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    private LeaveApplicationEventData objEmployeeEventData = new LeaveApplicationEventData();
    private System.Data.DataSet dsCompensation = new System.Data.DataSet();
    private System.Resources.ResourceManager rm;
    private System.Globalization.CultureInfo ci;
    private string strComDate = string.Empty;
    private string gstrDateFormat = string.Empty;
    private cls_Common objClassCommon = new cls_Common();
    private int intIndividualUser = 0;
    private bool isValid = true;
    private string CompensationDate = string.Empty;
    private int CompOffID = 0;
    private System.Data.DataSet ds_Checkuser = new System.Data.DataSet();
    /// <summary>
    /// Runs in a fixed order on every request: rebuilds the resource manager and culture, applies
    /// text direction and stylesheets, checks view rights (which may redirect away), then sets the
    /// caption labels. The record itself is read and copied into the value labels only on the first
    /// load, not on postbacks.
    /// </summary>
    protected override void Page_Load(object sender, System.EventArgs e) {
        base.Page_Load(sender, e);
        ShiftSettingsEventData objShiftEventData = new ShiftSettingsEventData();
        System.Data.DataSet dsShiftdates = new System.Data.DataSet();
        string strActiveLanguage = System.Convert.ToString(this.Session["Session_ActiveLanguage"]);
        // The resource base name comes from the session's active language, so each language has
        // its own resource set inside App_GlobalResources.
        rm = new System.Resources.ResourceManager(strActiveLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        loadcss();
        UserRights();
        System.Data.DataSet dsTransactionUser;
 
        if (Request.QueryString["CoffId"] != null) {
            strCompoffID = Request.QueryString["CoffId"].ToString();
        }
        // Must run after rm and ci are assigned, because every caption is looked up through them.
        LoadStrings(ci);
        if (!IsPostBack) {
            // Only the first row of the first table is used; when the query returns no rows, the
            // value labels keep their markup defaults.
            dsCompensation = objEmployeeEventData.SelectCompensationDatabyid(System.Convert.ToInt32(strCompoffID));
            intIndividualUser = objCheckUser.CheckIndividualUser(System.Convert.ToString(this.Session["UserGroupName"]));
            dsTransactionUser = new System.Data.DataSet();
            dsTransactionUser = objEmployeeEventData.GetEmployeeGroupName(System.Convert.ToInt32(this.Session["EmpAutoId"]));
            if (dsCompensation.Tables[0].Rows.Count > 0) {
                lbl_EmployeeID.Text = dsCompensation.Tables[0].Rows[0]["Employee_Id"].ToString();
                lbl_EmployeeName.Text = dsCompensation.Tables[0].Rows[0]["Employee_FirstName"].ToString();
                lbl_LeaveApplicationDate.Text = dsCompensation.Tables[0].Rows[0]["ApplicationDate"].ToString();
                lblFromDate.Text = dsCompensation.Tables[0].Rows[0]["FromDate"].ToString();
                lblType.Text = dsCompensation.Tables[0].Rows[0]["DayWorked"].ToString();
                lblIntime.Text = dsCompensation.Tables[0].Rows[0]["InTime"].ToString();
                lblOuttime.Text = dsCompensation.Tables[0].Rows[0]["OutTime"].ToString();
                lblWorkedHrs.Text = dsCompensation.Tables[0].Rows[0]["WorkedHours"].ToString();
                lblStatus.Text = dsCompensation.Tables[0].Rows[0]["Comp_Status"].ToString();
                lbl_CompOffID.Text = dsCompensation.Tables[0].Rows[0]["Compensation_Id"].ToString();
                // LoadStrings has already written a caption into lblReason; on first load this
                // replaces it with the record's reason, HTML-encoded because the label renders its
                // text as markup.
                lblReason.Text = Server.HtmlEncode(dsCompensation.Tables[0].Rows[0]["Reason"].ToString());
            }
            gstrDateFormat = System.Convert.ToString(this.Session["MDateFormat"]);
        }
    }
    /// <summary>
    /// Asks for view rights on page 254 for the session's user group; an empty result sends the
    /// user to the transaction landing page, and Response.Redirect ends the current response there.
    /// </summary>
    private void UserRights() {
        ds_Checkuser = objCheckUser.checkRights(254, System.Convert.ToInt32(this.Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0) {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }
    protected void btn_Cancel_Click(object sender, System.EventArgs e) {
        Response.Redirect("../Transactions/TA_UI_Transactions_ManualCompensationEntry.aspx");
    }
    protected void btn_Delete_Click(object sender, System.EventArgs e) {
    }
    /// <summary>
    /// Fills the caption labels from resource keys in the given culture; a key missing from the
    /// resource set yields null, which leaves that label empty.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci) {
        lblEmployeeIDLabel.Text = rm.GetString("email_EmployeeId", ci);
        lblEmployeeNameLabel.Text = rm.GetString("email_EmployeeName", ci);
        lblLeaveApplicationDate.Text = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        lblFromDateLabel.Text = rm.GetString("lbl_DutyDate", ci);
        lbl_InTime.Text = rm.GetString("ManualTimeEntry_In_Time", ci);
        lbl_outTime.Text = rm.GetString("ManualTimeEntry_Out_Time", ci);
        lbl_DayWorked.Text = rm.GetString("lbl_Dayworked", ci);
        lbl_WorkedHrs.Text = rm.GetString("lbl_ExtraWorkedHrs", ci);
        lblReason.Text = rm.GetString("email_Reason", ci);
    }
    protected void btnEdit_Click(object sender, System.EventArgs e) {
    }
    /// <summary>
    /// Sets the page's dir attribute from the Direction resource and picks right-to-left
    /// stylesheets only when the active language is Resources.Resource_AR. The fonts stylesheet is
    /// the same in both branches.
    /// </summary>
    private void loadcss() {
        System.Globalization.CultureInfo ci;
        string strActiveLanguage = System.Convert.ToString(this.Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(strActiveLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        htmlLeaveView.Attributes.Add("dir", rm.GetString("Direction", ci));
        if (strActiveLanguage == "Resources.Resource_AR") {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
        else {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
    }
}
