public partial class System_Settings_System_DateTimeFormat : Base.BasePage, System.Web.SessionState.IRequiresSessionState {
  public System_Settings_System_DateTimeFormat() {
  }

  protected System.Web.UI.WebControls.Label lbl_HeaderDateandTimeFormat;
  protected System.Web.UI.WebControls.SiteMapPath site;
  protected System.Web.UI.WebControls.Label lbl_DateFormat;
  protected System.Web.UI.WebControls.RadioButton rbtnddmmyyyy;
  protected System.Web.UI.WebControls.RadioButton rbtnmmddyyyy;
  protected System.Web.UI.WebControls.RadioButton rbtnddmmmyy;
  protected System.Web.UI.WebControls.Label lbl_TimeFormat;
  protected System.Web.UI.WebControls.RadioButton rbtnHHmmss;
  protected System.Web.UI.WebControls.RadioButton rbtnhhmmsstt;
  protected System.Web.UI.WebControls.Label lbl_Info;
  protected System.Web.UI.WebControls.LinkButton btn_Add;
  protected System.Web.UI.WebControls.RadioButton rbtnhmmsstt;
  protected System.Web.UI.WebControls.RadioButton rbtnHmmss;
  protected System.Web.UI.WebControls.RadioButton rbtnyymmdd;
  protected System.Web.UI.WebControls.RadioButton rbtnmmddyy;
  protected System.Web.UI.WebControls.RadioButton rbtnyyyymmdd;
  protected System.Web.UI.WebControls.RadioButton rbtnmdyy;
  System.Resources.ResourceManager rm;
  string strDate;
  string strTime;
  private System.Data.DataSet ds = new System.Data.DataSet();
  private ShiftExchange objshift = new ShiftExchange();
  private Cls_CheckUser objCheckUser = new Cls_CheckUser();
  private System.Data.DataSet ds_Checkuser = new System.Data.DataSet();
  private EmployeeEventData ObjEmployeeEventData = new EmployeeEventData();
  private cls_Common objCommon = new cls_Common();

  /// <summary>
  /// Runs on every request: labels are reloaded from resources each time, while the saved selection
  /// and the save confirmation are only set on the first load. Rights are checked last, on
  /// postbacks too.
  /// </summary>
  protected override void Page_Load(object sender, System.EventArgs e) {
    base.Page_Load(sender, e);
    string language = System.Convert.ToString(Session["Session_ActiveLanguage"]);
    // The session's language string is used as the resource base name inside the
    // App_GlobalResources assembly, so each language maps to its own resource set.
    rm = new System.Resources.ResourceManager(language, System.Reflection.Assembly.Load("App_GlobalResources"));
    System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
    site.SiteMapProvider = System.Convert.ToString(Session["SiteMapProvider"]);
    LoadStrings(ci);
    if (!Page.IsPostBack) {
      objCommon.menu("Configuration", "67");
      DateandTimeFormatWhilePageLoading();
      // The browser confirm dialog returns the user's choice, and a false result cancels the save
      // postback.
      btn_Add.OnClientClick = "return confirm('" + rm.GetString("Alert_ConfirmSave") + "');return false;";
    }
    UserRights();
  }

  void LoadStrings(System.Globalization.CultureInfo ci) {
    lbl_DateFormat.Text = rm.GetString("DateandTimeFormat_DateFormat", ci);
    lbl_TimeFormat.Text = rm.GetString("DateandTimeFormat_TimeFormat", ci);
    lbl_HeaderDateandTimeFormat.Text = rm.GetString("Menu_SystemSettings_DateandTimeFormat", ci);
    btn_Add.Text = "&nbsp;&nbsp" + rm.GetString("btn_Save", ci);
  }

  /// <summary>
  /// Reads the rights row for page 67 and the session's user group. A missing row, or a viewPrv
  /// that is null or not 1, sends the user to the landing page. Response.Redirect(string) ends the
  /// response, so the modify check only runs for viewers.
  /// </summary>
  void UserRights() {
    ds_Checkuser = objCheckUser.checkRights(67, System.Convert.ToInt32(Session["userGroup_Id"]), "");
    if (ds_Checkuser.Tables[0].Rows.Count > 0) {
      System.Data.DataRow row = ds_Checkuser.Tables[0].Rows[0];
      bool canView = row["viewPrv"] != System.DBNull.Value && System.Convert.ToInt32(row["viewPrv"]) == 1;
      if (!canView) {
        Response.Redirect("SystemLandingPage.aspx");
      }
      // A null modifyPrv counts as no right, which hides the save button.
      bool canModify = row["modifyPrv"] != System.DBNull.Value && System.Convert.ToInt32(row["modifyPrv"]) == 1;
      btn_Add.Visible = canModify;
    } else {
      Response.Redirect("SystemLandingPage.aspx");
    }
  }

  /// <summary>
  /// Checks the radio whose Text exactly matches the format saved in session, using a
  /// case-sensitive comparison. If no Text matches, no radio in that group is checked.
  /// </summary>
  void DateandTimeFormatWhilePageLoading() {
    strDate = System.Convert.ToString(Session["MDateFormat"]);
    strTime = System.Convert.ToString(Session["MTimeFormat"]);
    if (strDate.Equals(rbtnddmmyyyy.Text)) rbtnddmmyyyy.Checked = true;
    if (strDate.Equals(rbtnmdyy.Text)) rbtnmdyy.Checked = true;
    if (strDate.Equals(rbtnmmddyy.Text)) rbtnmmddyy.Checked = true;
    if (strDate.Equals(rbtnmmddyyyy.Text)) rbtnmmddyyyy.Checked = true;
    if (strDate.Equals(rbtnyymmdd.Text)) rbtnyymmdd.Checked = true;
    if (strDate.Equals(rbtnyyyymmdd.Text)) rbtnyyyymmdd.Checked = true;
    if (strDate.Equals(rbtnddmmmyy.Text)) rbtnddmmmyy.Checked = true;
    if (strTime.Equals(rbtnhmmsstt.Text)) rbtnhmmsstt.Checked = true;
    if (strTime.Equals(rbtnhhmmsstt.Text)) rbtnhhmmsstt.Checked = true;
    if (strTime.Equals(rbtnHmmss.Text)) rbtnHmmss.Checked = true;
    if (strTime.Equals(rbtnHHmmss.Text)) rbtnHHmmss.Checked = true;
  }

  /// <summary>
  /// The radio Text serves two purposes. It is the AppSettings key for the I* session values, and
  /// it is stored as-is in the M* values that page load compares against. For example, choosing a
  /// date radio stores that radio's Text in MDateFormat and stores AppSettings[Text] in
  /// IDateFormat.
  /// </summary>
  void InsertOrUpdate(string strDate, string strTime) {
    Session["IDateFormat"] = System.Convert.ToString(System.Configuration.ConfigurationManager.AppSettings[strDate]);
    Session["ITimeFormat"] = System.Convert.ToString(System.Configuration.ConfigurationManager.AppSettings[strTime]);
    Session["MDateFormat"] = strDate;
    Session["MTimeFormat"] = strTime;
    int empAutoId = System.Convert.ToInt32(Session["EmpAutoID"]);
    // Saves the chosen pair against the session's employee auto id. The remaining arguments are
    // passed as zero and empty strings.
    objshift.InsertorUpdate_DateandTimeFormat(strDate, strTime, empAutoId, 0, "", "", "");
    if (Session["EmployeeId"] != null) {
      string employeeId = System.Convert.ToString(Session["EmployeeId"]);
      // The cache key is the employee id in upper case, and the same key is removed below.
      string cached = System.Convert.ToString(Cache[Session["EmployeeId"].ToString().ToUpper()]);
      // When a cache entry exists, the logout is recorded, the entry is dropped and the session is
      // cleared, so the user must log in again under the new formats.
      if (cached != null && cached != string.Empty) {
        ObjEmployeeEventData.InsertUpdateLastLogout(employeeId);
        System.Web.HttpContext.Current.Cache.Remove(System.Convert.ToString(Session["EmployeeId"]).ToUpper());
        Session.Clear();
      }
    }
    string script = string.Empty;
    script += "<script language='javascript'>";
    // rm was built before the session was cleared, so the alert text still resolves. The alert and
    // the redirect to ../Index.aspx are sent whether or not the session was cleared.
    script += "alert('" + rm.GetString("Alert_DateTimeFormat") + "');location.replace('../Index.aspx');";
    script += "</script>";
    Page.RegisterStartupScript("AlertLogOut", script);
  }

  /// <summary>
  /// The fields start empty on each postback because a new page instance handles every request.
  /// They are filled only from the checked radios, and if more than one radio in a group were
  /// checked, the last one tested here would win.
  /// </summary>
  protected void btn_Add_Click(object sender, System.EventArgs e) {
    if (rbtnddmmyyyy.Checked) strDate = rbtnddmmyyyy.Text;
    if (rbtnmdyy.Checked) strDate = rbtnmdyy.Text;
    if (rbtnmmddyy.Checked) strDate = rbtnmmddyy.Text;
    if (rbtnmmddyyyy.Checked) strDate = rbtnmmddyyyy.Text;
    if (rbtnyymmdd.Checked) strDate = rbtnyymmdd.Text;
    if (rbtnyyyymmdd.Checked) strDate = rbtnyyyymmdd.Text;
    if (rbtnddmmmyy.Checked) strDate = rbtnddmmmyy.Text;
    if (rbtnhmmsstt.Checked) strTime = rbtnhmmsstt.Text;
    if (rbtnhhmmsstt.Checked) strTime = rbtnhhmmsstt.Text;
    if (rbtnHmmss.Checked) strTime = rbtnHmmss.Text;
    if (rbtnHHmmss.Checked) strTime = rbtnHHmmss.Text;
    InsertOrUpdate(strDate, strTime);
  }
}
