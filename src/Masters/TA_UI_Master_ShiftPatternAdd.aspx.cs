public partial class Masters_TA_UI_Master_ShiftPatternAdd : Base.BasePage {
    protected System.Web.UI.WebControls.Label lbl_HeaderShiftPattern;

    protected System.Web.UI.WebControls.SiteMapPath site;

    protected System.Web.UI.WebControls.Label lblLoading;

    protected System.Web.UI.WebControls.Panel pnlLoading;

    protected System.Web.UI.WebControls.Panel pnlProgress;

    protected System.Web.UI.WebControls.HiddenField hdnProgress;

    protected AjaxControlToolkit.ModalPopupExtender popupProgress;

    protected System.Web.UI.UpdatePanel upLeave;

    protected System.Web.UI.WebControls.Label lbl_IndicatesMandatoryFields;

    protected System.Web.UI.WebControls.Label lblCompany;

    protected System.Web.UI.WebControls.DropDownList ddlCompany;

    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;

    protected System.Web.UI.WebControls.Label lbl_PatternName;

    protected System.Web.UI.WebControls.TextBox txt_PatternName;

    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

    protected System.Web.UI.WebControls.Label lbl_NumberOfDays;

    protected System.Web.UI.WebControls.DropDownList ddl_NoDays;

    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

    protected System.Web.UI.WebControls.HiddenField hid;

    protected System.Web.UI.WebControls.LinkButton butSelect;

    protected System.Web.UI.WebControls.Panel Table1;

    protected System.Web.UI.WebControls.LinkButton btn_Add;

    protected System.Web.UI.WebControls.LinkButton btn_Cancel;

    protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

    /// <summary>
    /// Casts the request's profile to the default profile type so page code gets it typed instead
    /// of as the base profile.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// Casts the running application object to the site's global application class so its members
    /// can be reached with their own type.
    /// </summary>
    protected new ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// Built again on each request in Page_Load from the session's language name, so LoadStrings,
    /// GenerateHtmlTable and FillDropDown only work after Page_Load has set it.
    /// </summary>
    System.Resources.ResourceManager rm;

    /// <summary>
    /// Holds the thread's current culture, which is passed to most resource lookups so the labels
    /// match the active locale.
    /// </summary>
    System.Globalization.CultureInfo ci;

    int Count;

    int intCompanyId;

    /// <summary>
    /// Runs on every request, first load and postback alike, because the per-day dropdowns are
    /// built in code and must be rebuilt each time for ASP.NET to restore their posted selections.
    /// </summary>
    protected override void Page_Load(object sender, System.EventArgs e) {
        base.Page_Load(sender, e);
        string strActiveLanguage = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        // Loads the resource set named by the session language from the global resources assembly;
        // if the session value is empty, the lookups that follow will not find the expected
        // strings.
        rm = new System.Resources.ResourceManager(strActiveLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = System.Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        gstrUserGroupName = System.Convert.ToString(Session["UserGroupName"]);
        string js = "";
        js += "<script language='javascript'>";
        js = (js + ("MaxLengthh(\'" + (rm.GetString("Alert_MaximumLengthis", ci) + "\');")));
        // Passes five localized alert texts to the client function SetAlertMessages, in a fixed
        // order that the script's parameters must follow.
        js = (js + ("SetAlertMessages(\'" + (rm.GetString("Alert_ClickGobuttontoGenerateDays") + ("\',\'" + (rm.GetString("ReqField_SelectDay") + ("\',\'" + (rm.GetString("Alert_ConfirmSave") + ("\',\'" + (rm.GetString("Alert_Select_Company") + ("\',\'" + (rm.GetString("PatternName_Enter") + "\');")))))))))));
        js = (js + "</script>");
        Page.RegisterStartupScript("SetAlertMessages", js);
        // Checked before any data is bound, so a user without add rights is redirected before the
        // company query runs.
        UserRights();
        // Binding companies only on the first load lets the dropdown keep its posted selection on
        // postbacks through view state.
        if ((Page.IsPostBack == false)) {
            ddlCompany.Focus();
            CompanyBinding();
            objCommon.menu("ShiftMaster", "20");
        }
        // Called after the company list exists, because each day's shift list is loaded for the
        // selected company.
        GenerateHtmlTable();
    }

    private void LoadStrings(System.Globalization.CultureInfo ci) {
        lblCompany.Text = rm.GetString("EntranceMaster_Company", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_PatternName.Text = rm.GetString("ShiftPattern_PatternName", ci);
        lbl_NumberOfDays.Text = rm.GetString("LeaveSanction_NumberOfDays", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("PatternName_Enter", ci);
        RequiredFieldValidator3.ErrorMessage = rm.GetString("Alert_Select_Company", ci);
        RequiredFieldValidator2.ErrorMessage = rm.GetString("Validator_SelectNumberOfDays", ci);
        lbl_HeaderShiftPattern.Text = rm.GetString("Masters_ShiftPattern", ci);
        butSelect.Text = ("&nbsp;&nbsp;" + rm.GetString("btn_Go", ci));
        btn_Add.Text = ("&nbsp;&nbsp;" + rm.GetString("btn_Save", ci));
        btn_Cancel.Text = ("&nbsp;&nbsp;" + rm.GetString("btn_Back", ci));
        // Index 0 must already exist in both dropdowns as declared in the markup; an empty item
        // list would throw here.
        ddl_NoDays.Items[0].Text = rm.GetString("Select", ci);
        ddlCompany.Items[0].Text = rm.GetString("Select", ci);
    }

    private void UserRights() {
        // Asks for the add privilege on menu 20 for the session's user group, and any returned row
        // counts as permission.
        ds_Checkuser = objCheckUser.checkRights(20, System.Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        // With no rows the user is sent to the landing page, and Response.Redirect ends the
        // current response.
        if ((ds_Checkuser.Tables[0].Rows.Count == 0)) {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    private void CompanyBinding() {
        System.Data.DataSet ds = new System.Data.DataSet();
        ds = objShift.SelectCompanyWithApprovalSettings(gstrUserGroupName, System.Convert.ToString(Session["LevelRights"]), 0, "P");
        // A null result or an empty first table leaves the dropdown with only its markup items.
        if ((ds != null)) {
            if ((ds.Tables[0].Rows.Count > 0)) {
                ddlCompany.DataSource = ds;
                ddlCompany.DataTextField = "CompanyName";
                ddlCompany.DataValueField = "CompanyId";
                ddlCompany.DataBind();
            }
        }
        System.Collections.IEnumerator enumerator = ddlCompany.Items.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                System.Web.UI.WebControls.ListItem _item = ((System.Web.UI.WebControls.ListItem)(enumerator.Current));
                // Adds each company name as a tooltip so names cut off by the dropdown width can
                // still be read in full.
                _item.Attributes.Add("title", _item.Text);
            }
        } finally {
            System.IDisposable disposable = (enumerator as System.IDisposable);
            if ((disposable != null)) {
                disposable.Dispose();
            }
        }
    }

    private void GenerateHtmlTable() {
        try {
            int j;
            int k;
            int NoofDays;
            int row = 1;
            // A selected value that is not a number makes this conversion throw, and the catch
            // below writes the message into the response.
            NoofDays = System.Convert.ToInt16(ddl_NoDays.SelectedValue);
            if ((NoofDays != 0)) {
                Table1.Style.Add("border", "1px solid #c5dffc;");
            }
            // Zero days collapses the panel. Otherwise heights step up in pairs, so 5 or 6 days
            // give 160px, and more than 10 days use a fixed 207px height with the border set
            // again.
            if ((NoofDays == 0)) {
                Table1.Style.Add("height", "0px");
                Table1.Style.Add("border", "none");
            }
            else if (((NoofDays == 1) 
                        || (NoofDays == 2))) {
                Table1.Style.Add("height", "80px");
            }
            else if (((NoofDays == 3) 
                        || (NoofDays == 4))) {
                Table1.Style.Add("height", "120px");
            }
            else if (((NoofDays == 5) 
                        || (NoofDays == 6))) {
                Table1.Style.Add("height", "160px");
            }
            else if (((NoofDays == 7) 
                        || (NoofDays == 8))) {
                Table1.Style.Add("height", "200px");
            }
            else if (((NoofDays == 9) 
                        || (NoofDays == 10))) {
                Table1.Style.Add("height", "210px");
            }
            else {
                Table1.Style.Add("height", "207px");
                Table1.Style.Add("border", "1px solid #c5dffc;");
            }
            int Columns = 4;
            // Sets how many times the outer loop runs; every branch allows at least as many slots
            // as days. For example, 6 days gives 2 loops of 4 slots (8 slots), 7 days gives 8
            // loops (32 slots), and 2 days gives 1 loop (4 slots).
            if ((NoofDays >= 3)) {
                if (((NoofDays % 3) == 0)) {
                    NoofDays = (NoofDays / 3);
                }
                else {
                    NoofDays = (NoofDays + 1);
                }
            }
            else {
                NoofDays = 1;
            }
            for (j = 1; (j <= NoofDays); j = (j + 1)) {
                for (k = 1; (k <= Columns); k = (k + 1)) {
                    // Compares against the original day count, because NoofDays was reused as the
                    // loop bound, so exactly one label and dropdown are made per day whatever the
                    // slot count.
                    if ((row <= System.Convert.ToInt16(ddl_NoDays.SelectedValue))) {
                        System.Web.UI.HtmlControls.HtmlGenericControl divLabel = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
                        divLabel.Attributes.Add("class", "col-md-2");
                        divLabel.Style.Add("padding-top", "10px");
                        if ((row < 10)) {
                            divLabel.Controls.Add(new System.Web.UI.LiteralControl((rm.GetString("ShiftPattern_Day", ci) + (" " + System.Convert.ToString(row)))));
                        }
                        else {
                            divLabel.Controls.Add(new System.Web.UI.LiteralControl((rm.GetString("ShiftPattern_Day", ci) + (" " + System.Convert.ToString(row)))));
                        }
                        Table1.Controls.Add(divLabel);
                        System.Web.UI.HtmlControls.HtmlGenericControl divDropDownList = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
                        divDropDownList.Attributes.Add("class", "col-md-3");
                        divDropDownList.Style.Add("padding-top", "10px");
                        divDropDownList.Style.Add("padding-left", "14px");
                        divDropDownList.Style.Add("padding-right", "14px");
                        System.Web.UI.WebControls.DropDownList ddl_Pattern = new System.Web.UI.WebControls.DropDownList();
                        // The ID is built from the day number alone so that it comes out the same
                        // on every request, which lets posted values map back to the same dropdown
                        // after a postback.
                        ddl_Pattern.ID = ("ddl_Pattern" + row);
                        ddl_Pattern.CssClass = "form-control select2";
                        // FillDropDown runs once per day, so each dropdown triggers its own shift
                        // query.
                        ddl_Pattern.DataSource = FillDropDown();
                        // The client handler gets the dropdown, its day number and the total day
                        // count, for example CheckShift(this,3,7); for day 3 of 7.
                        ddl_Pattern.Attributes.Add("onchange", ("CheckShift(this," + (row + ("," + (System.Convert.ToInt16(ddl_NoDays.SelectedValue) + ");")))));
                        ddl_Pattern.DataTextField = "Shift_ShortName";
                        ddl_Pattern.DataValueField = "Shift_Id";
                        ddl_Pattern.DataBind();
                        System.Web.UI.WebControls.ListItem item1 = new System.Web.UI.WebControls.ListItem();
                        item1.Text = rm.GetString("Select", ci);
                        // The placeholder always sits at index 0, ahead of the bound shifts, with
                        // "-Select-" as its value.
                        item1.Value = "-Select-";
                        ddl_Pattern.Items.Insert(0, item1);
                        System.Web.UI.WebControls.ListItem item2 = new System.Web.UI.WebControls.ListItem();
                        item2.Text = rm.GetString("lbl_Off", ci);
                        item2.Value = "Off";
                        // "Off" is appended after all bound shifts, so it is always the last item.
                        ddl_Pattern.Items.Insert(ddl_Pattern.Items.Count, item2);
                        System.Collections.IEnumerator enumerator2 = ddl_Pattern.Items.GetEnumerator();
                        try {
                            while (enumerator2.MoveNext()) {
                                System.Web.UI.WebControls.ListItem _item = ((System.Web.UI.WebControls.ListItem)(enumerator2.Current));
                                _item.Attributes.Add("title", _item.Text);
                            }
                        } finally {
                            System.IDisposable disposable = (enumerator2 as System.IDisposable);
                            if ((disposable != null)) {
                                disposable.Dispose();
                            }
                        }
                        divDropDownList.Controls.Add(ddl_Pattern);
                        Table1.Controls.Add(divDropDownList);
                        // An empty col-md-1 spacer follows each label and dropdown pair.
                        Table1.Controls.Add(new System.Web.UI.LiteralControl("<div class=\'col-md-1\'></div>"));
                        row++;
                        // Runs after the tooltip loop and replaces the value of the last item,
                        // which is "Off", with "-1", so a chosen Off posts "-1".
                        ddl_Pattern.Items[(ddl_Pattern.Items.Count - 1)].Value = "-1";
                    }
                }
            }
        }
        catch (System.Exception Ex) {
            Response.Write(System.Convert.ToString(Ex.Message));
        }
    }

    private System.Data.DataSet FillDropDown() {
        try {
            string ShiftName;
            ShiftName = string.Empty;
            // Takes the company from ddlCompany; a value that is not numeric throws, and the empty
            // catch then returns ds_Shift as it stood before this call.
            ds_Shift = objShiftpattern.SelectShiftForShiftPattern(System.Convert.ToInt32(ddlCompany.SelectedValue));
            foreach (System.Data.DataRow dr in ds_Shift.Tables[0].Rows) {
                switch (System.Convert.ToString(dr["Shift_ShortName"])) {
                    // Only the short name "No Shift" is swapped for its localized caption; all
                    // other shift names are shown as stored.
                    case "No Shift":
                        dr["Shift_ShortName"] = rm.GetString("Caption_NoShift", ci);
                        break;
                }
            }
        }
        catch {
        }
        return ds_Shift;
    }
}
