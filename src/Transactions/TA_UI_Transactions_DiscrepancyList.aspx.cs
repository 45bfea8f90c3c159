using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Resources;
using TA;
using Configuration;
using System.Text.RegularExpressions;
using System.Text;
using System.Reflection;
using System.Threading;

/// <summary>
/// Supervisor page that lists missing In or Out punches and absences for a date range, lets the
/// user fill the missing values, and saves the checked rows as manual entries. Edits live in
/// Session["DiscrepancyList"] between postbacks, and the ticked rows are tracked in
/// Session[CHECKED_ITEMS] by CLK_ID.
/// </summary>
public class Transactions_TA_UI_Transactions_DiscrepancyList : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
  #region "Page Controls"
    protected Label lblDiscrepancyReport;
    protected SiteMapPath site;
    protected Label lblFilter;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lblLoading;
    protected Panel pnlLoading;
    protected Panel pnlProgress;
    protected HiddenField hdnProgress;
    protected AjaxControlToolkit.ModalPopupExtender popupProgress;
    protected UpdatePanel upLeave;
    /// <summary>
    /// Carries the session's IDateFormat to the browser; RowDataBound passes its value to
    /// DynamicDatePicker for every editable date box.
    /// </summary>
    protected HiddenField Hidden1;
    /// <summary>
    /// Holds the session's ITimeFormat exactly as stored, unlike hiddenTime, which holds only the
    /// picker mode derived from it.
    /// </summary>
    protected HiddenField Hidden2;
    /// <summary>
    /// Picker mode for time boxes, either "HH:mm" or "LT", set on each load and read by
    /// RowDataBound when it wires DynamicDatePickerForTime to a box.
    /// </summary>
    protected HiddenField hiddenTime;
    /// <summary>
    /// Set to "true" by View and posted back with the form, so Save can tell whether the grid on
    /// screen was produced by View since the page was last loaded fresh.
    /// </summary>
    protected HiddenField HiddenField1;
    protected HiddenField HiddenField2;
    protected Label lblShift;
    protected DropDownList ddlShift;
    protected Label lblEmpSwipe;
    protected TextBox txtSwipeCard;
    protected AjaxControlToolkit.AutoCompleteExtender acSwipeCardNo;
    protected Label lblEmployeeName;
    protected TextBox txtEmployeeName;
    protected AjaxControlToolkit.AutoCompleteExtender acEmpName;
    protected Label lblEmployeeId;
    protected TextBox txtEmployeeId;
    protected AjaxControlToolkit.AutoCompleteExtender acEmployeeId;
    protected Label lblEmpCategory;
    protected DropDownList ddlEmpCatagory;
    protected Label lblEmpType;
    protected DropDownList ddlEmpType;
    protected HtmlGenericControl divEmployeeDetails;
    protected Label lblTimePeriod;
    protected Label lblFrom;
    protected TextBox txtFromDate;
    protected CustomValidator cus_FromDate;
    protected RequiredFieldValidator reqFromDate;
    protected Label lblTo;
    protected TextBox txtToDate;
    protected CustomValidator cus_ToDate;
    protected CustomValidator cus_ComToDate;
    protected RequiredFieldValidator reqToDate;
    protected RadioButton rbtn_WithPunchtype;
    protected RadioButton rbtn_WithoutPunchtype;
    protected CheckBox cbDiscrepancy;
    protected CheckBox cbAbsent;
    protected UserControls_TA_uc_OrgLevelFilter_Updated TA_uc_OrgLevel_Filter1;
    /// <summary>
    /// Cleared in Page_Load for individual users, together with hiding divEmployeeDetails.
    /// </summary>
    protected PlaceHolder PlaceHolderDiscrepancy;
    protected LinkButton btn_View;
    protected LinkButton btn_Cancel;
    protected ValidationSummary ValidationSummary1;
    /// <summary>
    /// Its DataKeys are cast straight to int by RememberOldValues and RePopulateValues, so the key
    /// field must be the integer CLK_ID that the row filters and the checked list also use.
    /// </summary>
    protected GridView grd;
    protected LinkButton btnSave;
    protected Label lblDataView;
    protected HtmlGenericControl iframePopup;
    #endregion
  #region "Class wide Declarations"
    /// <summary>
    /// Answers both questions asked about the signed-in group: whether it holds the add right on
    /// page 222, and at what individual-user level it sits.
    /// </summary>
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Filled by UserRights; only the row count of its first table is read.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    HeaderInformation hdrTable = new HeaderInformation();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    DiscrepancyEventData objDis = new DiscrepancyEventData();
    ShiftPatternEventData obj = new ShiftPatternEventData();
    LeaveApplicationEventData objLeave = new LeaveApplicationEventData();
    private ManualEntryEventData objManualEntry = new ManualEntryEventData();
    /// <summary>
    /// Recomputed on every request after the first-load block in Page_Load, so handlers that run
    /// later in the same request, such as View, read a fresh value; the value is not carried across
    /// postbacks.
    /// </summary>
    int intIndividualUser = 0;//to decide individual user
    /// <summary>
    /// Running CLK_ID counter used only inside one View click. It starts at the largest discrepancy
    /// CLK_ID, or 0, and is raised by one for each absent row.
    /// </summary>
    int intMaxClkId = 0;
    /// <summary>
    /// Starts as an empty DataSet on every request. View either replaces it with the discrepancy
    /// query result or, when only absences are wanted, merges the absent rows into this empty set.
    /// </summary>
    DataSet dsDiscrepancy = new DataSet();
    /// <summary>
    /// Working reference to the DataSet kept in Session["DiscrepancyList"]; FillDataset, BindGrid
    /// and Save each load it from session again before use.
    /// </summary>
    DataSet dsDiscrepancyList = new DataSet();
    /// <summary>
    /// Several methods declare a local named ds that hides this field, so those methods never touch
    /// it.
    /// </summary>
    DataSet ds = new DataSet();
    PunchTypesEventdata objPunchType = new PunchTypesEventdata();
    string strWithPunchType = string.Empty;
    string strWithOutPunchType = string.Empty;
    /// <summary>
    /// Session key for the ArrayList of ticked CLK_IDs shared by RememberOldValues,
    /// RePopulateValues, View and Save.
    /// </summary>
    private const string CHECKED_ITEMS = "CheckedItems";
    /// <summary>
    /// Built in Page_Load from the session's language name. Every localized text on the page goes
    /// through it, so no handler that shows a message can run before Page_Load has set it.
    /// </summary>
    private ResourceManager rm;
    /// <summary>
    /// Holds the From date after DateConvertion; Page_Load sets it on each request and View copies
    /// it when the box is not empty.
    /// </summary>
    private string strFromdate;
    /// <summary>
    /// User date pattern from Session["MDateFormat"]. It is passed to DateConvertion and
    /// CheckDateFormat, and FillDataset and BindGrid rely on Page_Load having set it earlier in the
    /// request.
    /// </summary>
    private string gstrDateFormat;
    /// <summary>
    /// Holds the To date after DateConvertion, set in the same way as strFromdate.
    /// </summary>
    private string strTodate;
    /// <summary>
    /// The thread's current culture, captured in Page_Load and used as the lookup culture for most
    /// resource strings.
    /// </summary>
    private CultureInfo ci;
    private string strDateFormat;
    /// <summary>
    /// Placed into the data-inputmask alias of the read-only In time box shown on Out rows.
    /// </summary>
    private string strTimeFormat;
    #endregion
    #region "Profile"
    /// <summary>
    /// Typed view of the current request's profile; the cast throws if the profile object is not a
    /// DefaultProfile.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// Casts the running application object to the generated global_asax type, so members defined
    /// there can be reached from this page.
    /// </summary>
    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    #endregion
    #region "Page Load"
    /// <summary>
    /// Runs on every request. It registers the localized client alert texts, sets the date and time
    /// formats for the client pickers, enforces add rights and restricts individual users. The
    /// session keys ITimeFormat and MDateFormat must be set, because ToString on a missing value
    /// throws.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page's load logic runs first, before any resource, session format or rights
        // work done by this page.
        base.Page_Load(sender, e);
        String csname1 = "SetAlertMessages";

        // The active language stored in session is used as the base name of the resource set;
        // Convert.ToString gives an empty name when it is missing.
        string str = Convert.ToString(Session["Session_ActiveLanguage"]);
        // Resources come from the App_GlobalResources assembly. The page object is new for each
        // request, so rm is rebuilt every time here.
        rm = new ResourceManager(str, Assembly.Load("App_GlobalResources"));
        // Resource lookups that pass ci use this culture; the two script calls below that pass no
        // culture use the thread's UI culture instead.
        ci = Thread.CurrentThread.CurrentCulture;
        // The site map provider name is taken from session on every request, so the breadcrumb
        // follows the provider set up for this user.
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // Control texts are set on every request, including postbacks, and this call reads rm and
        // ci, so it must stay after both are assigned.
        LoadStrings(ci);
        
        String csText1 = "";
        // The script calls client functions with the localized texts as single-quoted JavaScript
        // string literals, so the alerts in the browser speak the user's language.
        csText1 += "<script language='javascript'>";
        csText1 = csText1 + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        csText1 += "SetAlertMessages('" + rm.GetString("Alert_EntervalidTime") + "','" + rm.GetString("Msg_ChooseOption") + "');";
        csText1 += "SetAlertCheckDate('" + rm.GetString("Alert_Validdatemonthfourdigit") + "','" + rm.GetString("Alert_Invalidyearentry") + "','" + rm.GetString("Alert_Invalidmonthentry") + "','" + rm.GetString("Alert_Invaliddateentry") + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY") + "','" + rm.GetString("Alert_Entertime") + "','" + rm.GetString("Alert_Invalidvalueforhours") + "','" + rm.GetString("Alert_Invalidvalueforminites") + "','" + rm.GetString("Alert_Invalidtimeformat1") + "','" + rm.GetString("Alert_PleaseentervalidDateandTime") + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM") + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT") + "','" + rm.GetString("Alert_PleaseentervalidDateandTime") + "','" + rm.GetString("Alert_Invalidvalueforhours") + "','" + rm.GetString("Alert_Invalidvalueforminites") + "');";
        csText1 += "</script>";
        // The key keeps this block to one copy per response; the text already carries its own
        // script tags.
        Page.RegisterStartupScript(csname1, csText1);
        string timeformat = string.Empty;
        timeformat = Session["ITimeFormat"].ToString();
        // Any time format other than "HH:mm" is passed to the client picker as "LT".
        if (timeformat == "HH:mm")
        {
            hiddenTime.Value = "HH:mm";            
        }
        else
        {
            hiddenTime.Value = "LT";           
        }
        // Runs on every request and before the first-load setup, so a group without the add right
        // is redirected before any dropdown or default date is filled.
        UserRights();
        // Convert.ToString yields an empty value when IDateFormat is missing, while the next line
        // would throw on a missing ITimeFormat.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
        Hidden2.Value = Session["ITimeFormat"].ToString();
        // The filters and default dates (today, in the user's date format) are set only on first
        // load, so postbacks keep what the user entered.
        if (!Page.IsPostBack)        
        {
            //Form access rights
            base.CheckPages(222);
            //Menu
            objCommon.menu("ManualTransaction", "222");
            // Both filter lists and the shift list are filled only once; on postbacks they keep
            // their items and selections through view state.
            BindingEmployeeCategoryandType();
            fillShift();
            // Today's date is turned into a short-date string and parsed back, which drops the
            // time of day, then written in the MDateFormat pattern, so both boxes start on today
            // and pass the From and To validators.
            txtFromDate.Text = Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
            txtToDate.Text = Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
        }
              
        // Placed after the first-load block so it runs on postbacks too; View reads this value in
        // the same request.
        intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));//comp..admin-1
        // Values of 1 or more mean an individual or admin-type user. For them the employee filter
        // section is hidden.
        if (intIndividualUser >= 1)//comp.admin-1//group admin -2// group -2// normal user-0
        {
            // Removes any controls the placeholder holds, leaving an individual user with only the
            // date, shift and option filters.
            PlaceHolderDiscrepancy.Controls.Clear();
            divEmployeeDetails.Visible = false;
        }
        // The validators assign this field again from the same session value, so View and the
        // validators work with the same pattern.
        gstrDateFormat = Session["MDateFormat"].ToString();
        // The range is converted on every load so that View can use it without converting again.
        strFromdate = txtFromDate.Text;
        // DateConvertion turns the box text from the user's pattern into text that DateTime.Parse
        // accepts; the validators parse results made the same way.
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
    }
    #endregion
    #region "Binding dropdowns"
    /// <summary>
    /// Fills the category and type filter lists. Each list is bound only when its query returns
    /// rows; with a null or empty result the list keeps the items it already held. LoadStrings
    /// renames Items[0] of both lists earlier in Page_Load, so each list must already hold an item
    /// at that point.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {

        DataSet dscategory = new DataSet();
        // An empty string is passed as the filter argument to both lookups.
        dscategory = objEmployee.SelectCategoryDetailsEmployee("");
        if (dscategory != null)
        {
            // Tables[0] is read directly, so a non-null result must hold at least one table.
            if (dscategory.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = dscategory;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            // The set is disposed after DataBind has read it; the title loop below reads only the
            // list items.
            dscategory.Dispose();
            // Each item's title repeats its text, so a name cut off by the list width can still be
            // read in the browser tooltip.
            foreach (ListItem item in ddlEmpCatagory.Items)
                item.Attributes.Add("title", item.Text);
        }
        // This local hides the page field of the same name.
        DataSet ds = new DataSet();
        ds = objEmployee.SelectTypeDetailsEmployee("");
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                // TypeId values become the item values that View converts with Convert.ToInt32, so
                // they must be numeric.
                ddlEmpType.DataSource = ds;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            ds.Dispose();
            foreach (ListItem item in ddlEmpType.Items)
                item.Attributes.Add("title", item.Text);
        }
    }
    #endregion
    #region "From date Validation"
    /// <summary>
    /// Rejects a From date after today. Today itself is allowed because the day difference is then
    /// 0.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        // Any exception, such as text that DateConvertion or DateTime.Parse cannot handle, is
        // swallowed, so e.IsValid keeps the value it had when the handler was called and no
        // message is shown.
        try
        {
            strFromdate = txtFromDate.Text;
            gstrDateFormat = Session["MDateFormat"].ToString();
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            // Today's date at midnight; the From date parses to midnight as well, so the
            // difference below is a whole number of days.
            System.DateTime dt1 = System.Convert.ToDateTime(System.DateTime.Today.Date);
            System.DateTime dt2 = DateTime.Parse(strFromdate);
            // Example: a From date one day after today gives a one-day span, Days is 1, and the
            // date is rejected; yesterday gives -1 and passes.
            TimeSpan tSpan = dt2.Subtract(dt1);
            int intDays = tSpan.Days;
            if (intDays <= 0)
            {
                e.IsValid = true;
                grd.Visible = true;
            }
            else
            {
                // The grid and the Save button are hidden, so rows from an earlier View cannot be
                // saved while the range is invalid.
                grd.Visible = false;
                btnSave.Visible = false;
                Message(rm.GetString("Alert_SelectvalidFromDate", ci));
                // Focus returns to the box that failed, so the user can correct it at once.
                txtFromDate.Focus();
                e.IsValid = false;
            }

        }
        catch 
        {
        }
    }
    #endregion
    #region "To date Validation"
    /// <summary>
    /// Rejects a To date after today. Today is allowed.
    /// </summary>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        // As in ValidateFromDate, an exception leaves e.IsValid unchanged and shows nothing.
        try
        {
            gstrDateFormat = Session["MDateFormat"].ToString();
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            System.DateTime dt1 = System.Convert.ToDateTime(System.DateTime.Today.Date);
            // The To date is checked against today only; its relation to the From date is handled
            // by CompareDate.
            System.DateTime dt2 = DateTime.Parse(strTodate);
            TimeSpan tSpan = dt2.Subtract(dt1);
            int intDays = tSpan.Days;
            // Today gives 0 days and passes; tomorrow gives 1 and is rejected.
            if (intDays <= 0)
            {
                e.IsValid = true;
                grd.Visible = true;
            }
            else
            {
                grd.Visible = false; 
                btnSave.Visible = false;
                Message(rm.GetString("Alert_SelectvalidToDate", ci));
                txtToDate.Focus();
                e.IsValid = false;

            }
        }
        catch 
        {
        }
    }
    #endregion
    #region "Compare dates for validation"
    /// <summary>
    /// Requires To on or after From. The same day is allowed.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        // Errors are swallowed here as in the other two date validators.
        try
        {
            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;
            gstrDateFormat = Session["MDateFormat"].ToString();
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            // Both dates come from DateConvertion with the same pattern, so they are parsed the
            // same way before they are compared.
            System.DateTime dt1 = DateTime.Parse(strTodate);
            System.DateTime dt2 = DateTime.Parse(strFromdate);
            // The span is To minus From. Example: From on day 5 and To on day 4 gives -1 day,
            // which fails; the same day gives 0 and passes.
            TimeSpan tSpan = dt1.Subtract(dt2);
            int intDays = tSpan.Days;
            if (intDays >= 0)
            {
                e.IsValid = true;
                grd.Visible = true;
            }
            else
            {
                grd.Visible = false;
                btnSave.Visible = false;
                // Unlike the other two date validators, this one does not move focus to a box.
                Message(rm.GetString("Msg_GrearterThanFrmDate", ci));
                e.IsValid = false;
            }
        }
        catch 
        {
        }
    }
    #endregion
    #region "Set Language"
     /// <summary>
     /// Sets every caption, validator message, grid header and list placeholder from rm with the
     /// culture passed in. It runs on every request, so a change of language in session shows on
     /// the next postback without any other step.
     /// </summary>
     private void LoadStrings(CultureInfo ci)
    {
        //Button
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        // The cancel button is labelled from the btn_Back resource, and its handler goes to the
        // manual time entry list.
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        
        //Labels                      
        lblDiscrepancyReport.Text = rm.GetString("Discrepancy_Entry", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
               
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);

        // These texts appear in ValidationSummary1 when a validator fails; the custom date
        // validators also raise their own alerts through Message.
        reqFromDate.ErrorMessage = rm.GetString("Alert_PleaseselectFromDate", ci);
        reqToDate.ErrorMessage = rm.GetString("Alert_PleaseselectToDate", ci);
        cus_ToDate.ErrorMessage = rm.GetString("Alert_SelectvalidToDate", ci);
        // cus_ComToDate is the validator tied to CompareDate.
        cus_ComToDate.ErrorMessage = rm.GetString("Custom_TodateShouldbegreaterthanFromdate", ci);
        cus_ToDate.ErrorMessage = rm.GetString("Alert_SelectvalidToDate", ci);
        //GridView Headers

        grd.Columns[1].HeaderText = rm.GetString("email_EmployeeId", ci);
        // Header indices follow the grid's column order: column 0 holds the tick box and gets no
        // header here, 3 is the date column that RowDataBound also fills by index, and 7 and 10
        // are the punch type columns that View shows or hides.
        grd.Columns[2].HeaderText = rm.GetString("email_EmployeeName", ci);
        grd.Columns[3].HeaderText = rm.GetString("Permission_PermissionDate", ci);
        grd.Columns[4].HeaderText = rm.GetString("Shift_Time", ci);
        grd.Columns[5].HeaderText = rm.GetString("ManualTimeEntry_InDate", ci);
        grd.Columns[6].HeaderText = rm.GetString("ManualTimeEntry_In_Time", ci);
        grd.Columns[7].HeaderText = rm.GetString("ManualTimeEntry_InPunchType", ci);
        grd.Columns[8].HeaderText = rm.GetString("ManualTimeEntry_OutDate", ci);
        grd.Columns[9].HeaderText = rm.GetString("ManualTimeEntry_Out_Time", ci);
        grd.Columns[10].HeaderText = rm.GetString("ManualTimeEntry_OutPunchType", ci);
        grd.Columns[11].HeaderText = rm.GetString("email_Reason", ci);
        grd.Columns[12].HeaderText = rm.GetString("Alert_CLK_ID", ci);
        grd.Columns[13].HeaderText = rm.GetString("Alert_DiscrepancyType", ci);
        grd.Columns[14].HeaderText = rm.GetString("Alert_ShiftStartTime", ci);
        grd.Columns[15].HeaderText = rm.GetString("Alert_ShiftEndTime", ci);
        grd.Columns[16].HeaderText = rm.GetString("Alert_ShiftInDateTime", ci);
        // Columns 12 to 17 show the CLK_ID, the discrepancy type and the shift values that the
        // save checks later read from the DataRow.
        grd.Columns[17].HeaderText = rm.GetString("Alert_MaxHoursBeforeShift", ci);



        // Renaming Items[0] needs at least one item in each list; on the first request this runs
        // before the lists are bound.
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);

        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
        cbDiscrepancy.Text = rm.GetString("Dash_Discrepancy", ci);
        cbAbsent.Text = rm.GetString("Report_Absent", ci );

        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lblShift.Text = rm.GetString("Menu_Reports_Shift", ci);
        lblLoading.Text = rm.GetString("ProgressBarText", ci);
        lblDataView.Text = rm.GetString("lblDataView", ci);
        lblFilter.Text = rm.GetString("lblFilter", ci);

        // The chosen radio decides which columns View shows and which branch Save takes for every
        // row.
        rbtn_WithPunchtype.Text = rm.GetString("lbl_WithPunchType", ci);
        rbtn_WithoutPunchtype.Text = rm.GetString("lbl_WithoutPunchType", ci);
     
    }
     #endregion
     #region "Check User Rights"
     /// <summary>
     /// A group without the add right on page 222 is redirected away before any data is loaded.
     /// </summary>
     private void UserRights()
     {
         //check for user rights
         ds_Checkuser = objCheckUser.checkRights(222, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
         // No row in the first table means the group lacks the add right. Response.Redirect with
         // one argument ends the response, so nothing after this call runs for the request.
         if (ds_Checkuser.Tables[0].Rows.Count == 0)
         {
             //user don't have rights to view the page
             Response.Redirect("TransactionLandingPage.aspx");
         }
     }
     #endregion
     #region "Shift List"
     /// <summary>
     /// The shift list is preceded by an "All" item with value 0. The stored "No Shift" name is
     /// replaced with its localized text.
     /// </summary>
     public void fillShift()
     {
         // Loads the shifts visible to the user's group and level rights into ddlShift and puts an
         // "All" item with value 0 at the top; View converts the selected value to int for both
         // queries, so "All" sends 0.
         ShiftEvenData objshift = new ShiftEvenData();
         DataSet ds = new DataSet();
         string userCategory = string.Empty;

         // LevelRights is read with ToString, so it must be present in session; the last argument
         // is 0.
         ds = objshift.SelectShift(Convert.ToString(Session["UserGroupName"]), Session["LevelRights"].ToString(), 0);


         // Names are localized in the table before binding, so the list shows the translated "No
         // Shift" text while its Shift_Id value stays the same.
         foreach (DataRow dr in ds.Tables[0].Rows)
         {
             switch (dr["Shift_Name"].ToString())
             {
                 case "No Shift":
                     dr["Shift_Name"] = rm.GetString("Caption_NoShift", ci);
                     break;
             }
         }

         // With no rows the list is not bound, and only the "All" item inserted below is added.
         if (ds.Tables[0].Rows.Count > 0)
         {
             ddlShift.DataSource = ds;
             ddlShift.DataTextField = "Shift_Name";
             ddlShift.DataValueField = "Shift_Id";
             ddlShift.DataBind();
         }
         // Inserted at index 0 after binding, so it is the first item and the default selection on
         // first load.
         ListItem item = new ListItem();
         item.Value = "0";
         item.Text = rm.GetString("ExportData_All", ci);
         ddlShift.Items.Insert(0, item);
         // Tooltips are set after the insert, so the "All" item gets one as well.
         foreach (ListItem item1 in ddlShift.Items)
             item1.Attributes.Add("title", item1.Text);
     }
     #endregion
     #region "Get Level Id"
     /// <summary>
     /// Returns the LevelID of the first row of the parent-level lookup, or 0 when there is none.
     /// </summary>
     public int getParentCompany(int iEmployeeLevelID)
     {
         org_levelsEventData orgLevelUserdata = new org_levelsEventData();
         // The lookup is split into two calls on one instance: this one receives the level id and
         // its return value is not used, and GetOrgParentLevels, which takes no id, supplies the
         // rows.
         orgLevelUserdata.GetOrgParentLevels_FromID(iEmployeeLevelID);
         DataSet dsData = new DataSet();
         dsData = orgLevelUserdata.GetOrgParentLevels();
         // 0 is returned when the set is null or has no rows; View passes the result on as its
         // iLevelId3 filter.
         int iLevelID = 0;
         if (dsData != null)
         {
             if (dsData.Tables[0].Rows.Count > 0)
             {
                 // The value is read as text and then converted, so a DBNull LevelID becomes an
                 // empty string and Convert.ToInt32 throws.
                 iLevelID = Convert.ToInt32(dsData.Tables[0].Rows[0]["LevelID"].ToString());
             }
         }
         return iLevelID;
     }
     #endregion
     #region "Time and Date Format Validation"
     #region "check time format"
     /// <summary>
     /// to check time format
     /// </summary>
     /// <param name="strValue">time string</param>
     /// <param name="strTimeFormat">time format of the user</param>
     /// <returns>true/false for valid/invalid</returns>
     public bool CheckTimeFormat(string strValue, string strTimeFormat)
     {
         // Starts as true, but both branches assign it, so the regex result alone decides.
         bool blnValue = true;
         // Only the exact format "HH:mm" selects the 24-hour pattern; every other value, including
         // "HH:mm:ss", is checked against the 12-hour pattern.
         if (strTimeFormat != "HH:mm")
         {
             // 12-hour pattern: hour 1 to 12 with an optional leading zero, ':' or '.' as
             // separator, minutes 00 to 59, optional seconds, an optional space, then AM or PM in
             // any letter case. "9:05 PM", "09.05.30pm" and "9:05PM" pass; "13:00 PM", "0:30 AM"
             // and "9:05" fail.
             if (Regex.IsMatch(strValue, @"^(([0]?[1-9]|1[0-2])(:|\.)[0-5][0-9]((:|\.)[0-5][0-9])?( )?(AM|am|aM|Am|PM|pm|pM|Pm))$"))
             {
                 blnValue = true;
             }
             else
             {
                 blnValue = false;
             }
         }
         else
         {
             // 24-hour pattern: hour 0 to 23 with an optional leading zero, ':' or '.', minutes
             // and optional seconds. "7:15", "07.15" and "23:59:59" pass; "24:00" and "7:15 PM"
             // fail.
             if (Regex.IsMatch(strValue, @"^(([0]?[0-9]|1[0-9]|2[0-3])(:|\.)[0-5][0-9]((:|\.)[0-5][0-9])?)$"))
             {
                 blnValue = true;
             }
             else
             {
                 blnValue = false;
             }
         }
         
         return blnValue;
     }
     #endregion
     #region "check date format"
     /// <summary>
     /// to check date format
     /// </summary>
     /// <param name="Format">date format</param>
     /// <param name="strDateTime">date string</param>
     /// <returns>true/false for valid/invalid</returns>
     public bool CheckDateFormat(string Format, string strDateTime)
     {
         // Starts true and turns false only in the catch; any exception below, including a
         // substring out of range or a failed parse, marks the text invalid.
         bool blnValue = true;
         try
         {
            // -2 marks a part not found in the format, since IndexOf itself returns -1 for a miss.
            int dStart = -2, dlen = 0, MStart = -2, MLen = 0, yStart = -2, yLen = 0;
            int mPosstn = 0;
            string strMonth = "";
            string strday = "";
            string stryear = "";
            string strDatenew = "";
            // Empty input counts as invalid here. Callers check for empty input before calling.
            if (strDateTime == "")
            { return false; }
            // A three-letter month (MMM) is looked for first; the two-digit MM position is used
            // only when it is absent.
            int position3_MMMM = Format.IndexOf("MMM");
            if (position3_MMMM == -1)
            {
                // Example: for "dd/MM/yyyy" the month is at index 3, so two characters from index
                // 3 of the input are taken.
                mPosstn = Format.IndexOf("MM");
                if (mPosstn >= 0)
                {
                    MStart = mPosstn;
                    MLen = 2;
                }
            }
            else
            {
                // With "dd-MMM-yyyy" the month starts at index 3 and three characters are taken,
                // for a short month name.
                MStart = position3_MMMM;
                MLen = 3;
            }
            // The input is cut at the positions found in the format, so it must use the same
            // layout with two-digit day and month; a one-digit day shifts every later part.
            if (MStart != -2)
                strMonth = strDateTime.Substring(MStart, MLen);
            // The day is always two characters taken at the position of "dd".
            int position3_dd = Format.IndexOf("dd");
            if (position3_dd >= 0)
            {
                dStart = position3_dd;
                dlen = 2;
            }
            if (dStart != -2)
                strday = strDateTime.Substring(dStart, dlen);
            // "yyyy" is preferred; "yy" is searched only when no four-letter year exists.
            int position3_yyyy = Format.IndexOf("yyyy");
            if (position3_yyyy == -1)
            {
                int position3_yy = Format.IndexOf("yy");
                if (position3_yy >= 0)
                {
                    yStart = position3_yy;
                    yLen = 2;
                }
            }
            else
            {
                yStart = position3_yyyy;
                yLen = 4;
            }
            // The year part runs from its start to the end of the input rather than yLen
            // characters, so the input must end with the year; any trailing text, such as a time,
            // becomes part of the year text that DateTime.Parse then rejects.
            if (yStart != -2)
                stryear = strDateTime.Substring(yStart, strDateTime.Length-yStart);
            // Without MMM the parts are joined year first as year/month/day; with MMM they are
            // joined as day/month-name/year. Example: "dd/MM/yyyy" with day "25" and month "12"
            // gives "<year>/12/25".
            if (position3_MMMM < 0)
                strDatenew = stryear + "/" + strMonth + "/" + strday;
            else
                strDatenew = strday + "/" + strMonth + "/" + stryear;
            // Only whether Parse succeeds matters; the parsed value is not used. A day that does
            // not exist in its month throws and makes the result false.
            DateTime result = new DateTime();
            result = DateTime.Parse(strDatenew);

         }
         catch (Exception)
         {
             blnValue = false;
         }

        return blnValue;
    }
    #endregion
    #endregion
    #region "Repopulate values"
    /// <summary>
    /// Called only from the paging handler, after BindGrid has bound the new page.
    /// </summary>
    private void RePopulateValues()
    {
        // Re-ticks rows on the newly shown page whose CLK_ID is in the session list. It must run
        // after the grid is bound for that page.
        ArrayList CheckedList = (ArrayList)Session[CHECKED_ITEMS];
        // With no stored list, or an empty one, nothing is ticked and every box keeps the state
        // that binding gave it.
        if (CheckedList != null && CheckedList.Count > 0)
        {
            foreach (GridViewRow gvRow in grd.Rows)
            {
                // The data key of each visible row is its CLK_ID; ArrayList.Contains compares with
                // Equals, so the boxed int in the list matches by value.
                int index = (int)grd.DataKeys[gvRow.RowIndex].Value;
                if (CheckedList.Contains(index))
                {
                    // "deletethis" is the tick box in column 0; a row without it would throw here.
                    CheckBox myCheckBox = (CheckBox)gvRow.FindControl("deletethis");
                    myCheckBox.Checked = true;
                }
            }
        }
    }
    #endregion
    #region "Remember oldvalues"
    /// <summary>
    /// Merges the current page's ticks into the session list by CLK_ID. Ticked ids are added once,
    /// and unticked ids are removed. The list is written back only when it is non-empty.
    /// </summary>
    private void RememberOldValues()
    {
        // Starts empty and is replaced by the session list once one exists, so on the first page
        // change a fresh list is built.
        ArrayList categoryIDList = new ArrayList();
        int index = -1;
        // Only rows of the page currently shown are visited; ticks on other pages stay as stored.
        foreach (GridViewRow gvRow in grd.Rows)
        {
            index = (int)grd.DataKeys[gvRow.RowIndex].Value;
            // Example: the session holds CLK_IDs 3 and 7, the page shows 7 and 9, 7 is now
            // unticked and 9 ticked; the result holds 3 and 9.
            bool result = ((CheckBox)gvRow.FindControl("deletethis")).Checked;

            // Check in the Session
            if (Session[CHECKED_ITEMS] != null)
                categoryIDList = (ArrayList)Session[CHECKED_ITEMS];

            if (result)
            {
                // The Contains check keeps each CLK_ID once, even when the same page is left
                // several times.
                if (!categoryIDList.Contains(index))
                    categoryIDList.Add(index);
            }
            else
                categoryIDList.Remove(index);
        }
        if (categoryIDList != null && categoryIDList.Count > 0)
            Session[CHECKED_ITEMS] = categoryIDList;
    }
    #endregion
    #region "Fill dataset"
    /// <summary>
    /// Copies each visible row's edited dates, times, punch types and reason into the matching
    /// DataRow of Session["DiscrepancyList"]. Dates are stored as MM/dd/yyyy and times as HH:mm:ss.
    /// On the first bad date or time it shows an alert, rebinds the given page, puts back the text
    /// the user typed, focuses the field and returns false. Any exception is written to the
    /// response, and the method returns the last validation result.
    /// </summary>
    public bool FillDataset(int intpageIndex)
    {
        // Stays true unless a value fails; the same variable is returned from the early exits and
        // at the end.
        bool BlnValue = true;
        try
        {
            string strDateTime = string.Empty;
            string timeformat = Session["ITimeFormat"].ToString();
            // Read fresh from session; edits go into this set's first table through DefaultView
            // rows, and the set is written back at the end.
            dsDiscrepancyList = (DataSet)Session["DiscrepancyList"];
            string strInDate = string.Empty;
            string strInTime = string.Empty;
            string strInPunchType = string.Empty;
            string strOutDate = string.Empty;
            string strOutTime = string.Empty;
            string strOutPunchType = string.Empty;
            // Only rows of the page currently shown are read, so edits typed on other pages must
            // already have been copied in while paging, which BindGrid does.
            foreach (GridViewRow gvrow in grd.Rows)
            {
                // The CLK_ID label text is converted to int for the filter, so a non-numeric label
                // throws and is handled by the catch below.
                Label lblClkID = (Label)gvrow.FindControl("lblClkID");
                Label lblDiscrepancyType = (Label)gvrow.FindControl("lblDiscrepancyType");
                TextBox txtInDate = (TextBox)gvrow.FindControl("txtInDate");
                TextBox txtInTime = (TextBox)gvrow.FindControl("txtInTime");
                DropDownList ddlInPunchType = (DropDownList)gvrow.FindControl("ddlInPunchType");
                TextBox txtOutDate = (TextBox)gvrow.FindControl("txtOutDate");
                TextBox txtOutTime = (TextBox)gvrow.FindControl("txtOutTime");
                DropDownList ddlOutPunchType = (DropDownList)gvrow.FindControl("ddlOutPunchType");
                TextBox txtReason = (TextBox)gvrow.FindControl("txtReason");
                Label lblShiftStartTime = (Label)gvrow.FindControl("lblShiftStartTime");
                Label lblShiftEndTime = (Label)gvrow.FindControl("lblShiftEndTime");

                // The grid row is matched to its DataRow by CLK_ID. DefaultView[0] edits the
                // underlying row, so the filter must match exactly one row.
                dsDiscrepancyList.Tables[0].DefaultView.RowFilter = "CLK_ID = '" + Convert.ToInt32(lblClkID.Text) + "'";
                // A grid row whose CLK_ID has no matching DataRow is passed over, so nothing typed
                // in it is kept.
                if (dsDiscrepancyList.Tables[0].DefaultView.Count > 0)
                {
                    // The discrepancy type label decides which side is copied: "I" reads only the
                    // In fields, "O" only the Out fields, and "A" both.
                    if (lblDiscrepancyType.Text == "I")
                    {
                        strInDate = string.Empty;
                        strInTime = string.Empty;
                        strInPunchType = string.Empty;
                        // An empty In date is stored as an empty string, which the save step
                        // treats as "not filled".
                        if (txtInDate.Text!=null && txtInDate.Text.Trim() != string.Empty)
                        {
                            BlnValue = true;
                            // The date is checked in the user's pattern held in gstrDateFormat,
                            // before any conversion is made.
                            BlnValue = CheckDateFormat(gstrDateFormat, txtInDate.Text.Trim());
                            if (BlnValue == false)
                            {
                                strInDate = txtInDate.Text.Trim();
                                strInTime = txtInTime.Text.Trim();
                                string csMessage = "alert('" + rm.GetString("Alert_InValidDate", ci) + "');";
                                // Every alert in this method uses the key "alert", and a second
                                // block with the same type and key is ignored, so only the first
                                // bad value of a request is announced.
                                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                // Rebinding from the stored set shows the page the caller asked
                                // for; Save passes its current page index.
                                grd.DataSource = dsDiscrepancyList;
                                grd.PageIndex = intpageIndex;
                                grd.DataBind();
                                // The grid has just been rebound from the stored data, so the
                                // typed text would be lost. It is written back only into the row
                                // with the same DataItemIndex.
                                foreach (GridViewRow gvrows in grd.Rows)
                                {
                                    // DataItemIndex is the row's position in the whole data
                                    // source, so it picks out the same record before and after the
                                    // rebind.
                                    if (gvrows.DataItemIndex == gvrow.DataItemIndex)
                                    {
                                        TextBox txtrowInDate = (TextBox)gvrows.FindControl("txtInDate");
                                        txtrowInDate.Text = strInDate;
                                        txtrowInDate.Focus();
                                        TextBox txtrowInTime = (TextBox)gvrows.FindControl("txtInTime");
                                        txtrowInTime.Text = strInTime;
                                    }
                                }
                                BlnValue = false;
                                // Returning false makes Save stop before it reads the checked list
                                // or runs any rule.
                                return BlnValue;
                            }
                            else
                            {
                                // Dates that are not already MM/dd/yyyy are converted from the
                                // user's format, so every stored date shares one layout.
                                if (Session["MDateFormat"].ToString() != "MM/dd/yyyy")
                                {
                                    // Example: with MDateFormat "dd/MM/yyyy" and text
                                    // "25/12/<year>", the date is converted and then written as
                                    // "12/25/<year>".
                                    strInDate = objCommon.DateConvertion(gstrDateFormat, txtInDate.Text.Trim());
                                    // Convert.ToDateTime reads the converted text with the thread
                                    // culture before it is written out as MM/dd/yyyy.
                                    strInDate = Convert.ToDateTime(strInDate).ToString("MM/dd/yyyy");
                                }
                                else
                                {
                                    // When the user's pattern is already MM/dd/yyyy the text is
                                    // stored as typed, without Trim.
                                    strInDate = txtInDate.Text;
                                }
                            }
                            
                        }
                        // Written even when empty, so clearing the box clears a date stored
                        // earlier for this row.
                        dsDiscrepancyList.Tables[0].DefaultView[0]["InDate"] = strInDate;

                        // This test does not trim; a box holding only spaces goes on to the
                        // pattern check, which receives the trimmed empty string and fails.
                        if (txtInTime.Text != null && txtInTime.Text != string.Empty)
                        {
                            BlnValue = true;
                            // The session format is passed again here, so the 24-hour or 12-hour
                            // pattern matches what the user sees.
                            BlnValue = CheckTimeFormat(txtInTime.Text.Trim(), Session["ITimeFormat"].ToString());
                            if (BlnValue == false)
                            {
                                strInDate = txtInDate.Text.Trim();
                                strInTime = txtInTime.Text.Trim();
                                string csMessage = "alert('" + rm.GetString("Alert_InValidTime", ci) + "');";
                                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                grd.DataSource = dsDiscrepancyList;
                                grd.PageIndex = intpageIndex;
                                grd.DataBind();
                                foreach (GridViewRow gvrows in grd.Rows)
                                {
                                    if (gvrows.DataItemIndex == gvrow.DataItemIndex)
                                    {
                                        TextBox txtrowInDate = (TextBox)gvrows.FindControl("txtInDate");
                                        txtrowInDate.Text = strInDate;
                                        TextBox txtrowInTime = (TextBox)gvrows.FindControl("txtInTime");
                                        txtrowInTime.Text = strInTime;
                                        txtrowInTime.Focus();
                                    }
                                }
                                BlnValue = false;
                                return BlnValue;
                            }
                            else
                            {
                                if (Session["ITimeFormat"].ToString() != "HH:mm:ss")
                                {
                                    // The comparison is with "HH:mm:ss", so users on "HH:mm" are
                                    // converted too: "07:15" becomes "07:15:00" and "02:30 PM"
                                    // becomes "14:30:00".
                                    strInTime = Convert.ToDateTime(txtInTime.Text.Trim().ToString()).ToString("HH:mm:ss");
                                }
                                else
                                {
                                    strInTime = txtInTime.Text;
                                }
                            }
                            
                        }
                        dsDiscrepancyList.Tables[0].DefaultView[0]["InTime"] = strInTime;
                        // The whole item text, such as "x-Name", is stored. Save later splits it
                        // on '-'. "Select" means nothing was chosen.
                        strInPunchType = ddlInPunchType.SelectedItem.Text;
                        dsDiscrepancyList.Tables[0].DefaultView[0]["InPunchType"] = strInPunchType;
                    }
                    else if (lblDiscrepancyType.Text == "O")
                    {
                        // Out values are reset for each row, so a value from the previous row
                        // cannot leak into this one.
                        strOutDate = string.Empty;
                        
                        strOutTime = string.Empty;
                        strOutPunchType = string.Empty;
                        // The Out side of an "O" row goes through the same date check, conversion
                        // and error handling as the In side of an "I" row.
                        if (txtOutDate.Text != null && txtOutDate.Text.Trim() != string.Empty)
                        {
                            BlnValue = true;
                            BlnValue = CheckDateFormat(gstrDateFormat, txtOutDate.Text.Trim());
                            if (BlnValue == false)
                            {
                                string csMessage = "alert('" + rm.GetString("Alert_InValidDate", ci) + "');";
                                strOutDate = txtOutDate.Text.Trim();
                                strOutTime = txtOutTime.Text.Trim();

                                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                grd.DataSource = dsDiscrepancyList;
                                grd.PageIndex = intpageIndex;
                                grd.DataBind();
                                foreach (GridViewRow gvrows in grd.Rows)
                                {
                                    if (gvrows.DataItemIndex == gvrow.DataItemIndex)
                                    {
                                        TextBox txtrowOutDate = (TextBox)gvrows.FindControl("txtOutDate");
                                        txtrowOutDate.Text = strOutDate;
                                        txtrowOutDate.Focus();
                                        TextBox txtrowOutTime = (TextBox)gvrows.FindControl("txtOutTime");
                                        txtrowOutTime.Text = strOutTime;
                                    }
                                }
                                BlnValue = false;
                                return BlnValue;
                            }
                            else
                            {
                                if (Session["MDateFormat"].ToString() != "MM/dd/yyyy")
                                {
                                    strOutDate = objCommon.DateConvertion(gstrDateFormat, txtOutDate.Text.Trim());
                                    strOutDate = Convert.ToDateTime(strOutDate).ToString("MM/dd/yyyy");
                                }
                                else
                                {
                                    strOutDate = txtOutDate.Text;
                                }
                            }
                        }
                        // As with the In date, an empty Out date box is stored as an empty string.
                        dsDiscrepancyList.Tables[0].DefaultView[0]["OutDate"] = strOutDate;

                        if (txtOutTime.Text != null && txtOutTime.Text != string.Empty)
                        {
                            BlnValue = true;
                            BlnValue = CheckTimeFormat(txtOutTime.Text.Trim(), Session["ITimeFormat"].ToString());
                            if (BlnValue == false)
                            {
                                string csMessage = "alert('" + rm.GetString("Alert_InValidTime", ci) + "');";
                                strOutDate = txtOutDate.Text.Trim();
                                strOutTime = txtOutTime.Text.Trim();

                                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                grd.DataSource = dsDiscrepancyList;
                                grd.PageIndex = intpageIndex;
                                grd.DataBind();
                                foreach (GridViewRow gvrows in grd.Rows)
                                {
                                    if (gvrows.DataItemIndex == gvrow.DataItemIndex)
                                    {
                                        TextBox txtrowOutDate = (TextBox)gvrows.FindControl("txtOutDate");
                                        txtrowOutDate.Text = strOutDate;
                                        TextBox txtrowOutTime = (TextBox)gvrows.FindControl("txtOutTime");
                                        txtrowOutTime.Text = strOutTime;
                                        txtrowOutTime.Focus();
                                    }
                                }
                                BlnValue = false;
                                return BlnValue;
                            }
                            else
                            {
                                if (Session["ITimeFormat"].ToString() != "HH:mm:ss")
                                {
                                    // The stored Out time is 24-hour HH:mm:ss, which the save step
                                    // later joins with the MM/dd/yyyy date.
                                    strOutTime=Convert.ToDateTime(txtOutTime.Text.Trim().ToString()).ToString("HH:mm:ss");
                                }
                                else
                                {
                                    strOutTime = txtOutTime.Text;
                                }
                            }
                        }
                        dsDiscrepancyList.Tables[0].DefaultView[0]["OutTime"] = strOutTime;
                        // The list text is stored even when it is "Select", so the save checks can
                        // see that no type was picked.
                        strOutPunchType = ddlOutPunchType.SelectedItem.Text;
                        dsDiscrepancyList.Tables[0].DefaultView[0]["OutPunchType"] = strOutPunchType;
                    }
                    else if (lblDiscrepancyType.Text == "A")
                    {
                        
                        // An absence row has both sides open, so the In half and the Out half
                        // below run one after the other, each with its own early return.
                        strInDate = string.Empty;
                        strInTime = string.Empty;
                        strInPunchType = string.Empty;
                        if (txtInDate.Text != null && txtInDate.Text.Trim() != string.Empty)
                        {
                            BlnValue = true;
                            BlnValue = CheckDateFormat(gstrDateFormat, txtInDate.Text.Trim());
                            if (BlnValue == false)
                            {
                                strInDate = txtInDate.Text.Trim();
                                strInTime = txtInTime.Text.Trim();
                                string csMessage = "alert('" + rm.GetString("Alert_InValidDate", ci) + "');";
                                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                grd.DataSource = dsDiscrepancyList;
                                grd.PageIndex = intpageIndex;
                                grd.DataBind();
                                foreach (GridViewRow gvrows in grd.Rows)
                                {
                                    if (gvrows.DataItemIndex == gvrow.DataItemIndex)
                                    {
                                        TextBox txtrowInDate = (TextBox)gvrows.FindControl("txtInDate");
                                        txtrowInDate.Text = strInDate;
                                        txtrowInDate.Focus();
                                        TextBox txtrowInTime = (TextBox)gvrows.FindControl("txtInTime");
                                        txtrowInTime.Text = strInTime;
                                    }
                                }
                                BlnValue = false;
                                return BlnValue;
                            }
                            else
                            {
                                if (Session["MDateFormat"].ToString() != "MM/dd/yyyy")
                                {
                                    strInDate = objCommon.DateConvertion(gstrDateFormat, txtInDate.Text.Trim());
                                    strInDate = Convert.ToDateTime(strInDate).ToString("MM/dd/yyyy");
                                }
                                else
                                {
                                    strInDate = txtInDate.Text;
                                }
                            }
                        }
                        dsDiscrepancyList.Tables[0].DefaultView[0]["InDate"] = strInDate;

                        if (txtInTime.Text != null && txtInTime.Text != string.Empty)
                        {
                            BlnValue = true;
                            BlnValue = CheckTimeFormat(txtInTime.Text.Trim(), Session["ITimeFormat"].ToString());
                            if (BlnValue == false)
                            {
                                strInDate = txtInDate.Text.Trim();
                                strInTime = txtInTime.Text.Trim();
                                string csMessage = "alert('" + rm.GetString("Alert_InValidTime", ci) + "');";
                                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                grd.DataSource = dsDiscrepancyList;
                                grd.PageIndex = intpageIndex;
                                grd.DataBind();
                                foreach (GridViewRow gvrows in grd.Rows)
                                {
                                    if (gvrows.DataItemIndex == gvrow.DataItemIndex)
                                    {
                                        TextBox txtrowInDate = (TextBox)gvrows.FindControl("txtInDate");
                                        txtrowInDate.Text = strInDate;
                                        TextBox txtrowInTime = (TextBox)gvrows.FindControl("txtInTime");
                                        txtrowInTime.Text = strInTime;
                                        txtrowInTime.Focus();
                                    }
                                }
                                BlnValue = false;
                                return BlnValue;
                            }
                            else
                            {
                                if (Session["ITimeFormat"].ToString() != "HH:mm:ss")
                                {
                                    strInTime = Convert.ToDateTime(txtInTime.Text.Trim().ToString()).ToString("HH:mm:ss");
                                }
                                else
                                {
                                    strInTime = txtInTime.Text;
                                }
                            }
                            
                        }
                        // The In punch type is read only after the In time has passed its check,
                        // so a bad time returns before the list choice is stored.
                        strInPunchType = ddlInPunchType.SelectedItem.Text;
                        dsDiscrepancyList.Tables[0].DefaultView[0]["InTime"] = strInTime;
                        dsDiscrepancyList.Tables[0].DefaultView[0]["InPunchType"] = strInPunchType;
                        // The Out half resets its own variables; the In values written above are
                        // already in the DataRow.
                        strOutDate = string.Empty;

                        strOutTime = string.Empty;
                        strOutPunchType = string.Empty;
                        if (txtOutDate.Text != null && txtOutDate.Text.Trim() != string.Empty)
                        {
                            BlnValue = true;
                            BlnValue = CheckDateFormat(gstrDateFormat, txtOutDate.Text.Trim());
                            if (BlnValue == false)
                            {
                                strOutDate = txtOutDate.Text.Trim();
                                strOutTime = txtOutTime.Text.Trim();
                                string csMessage = "alert('" + rm.GetString("Alert_InValidDate", ci) + "');";
                                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                grd.DataSource = dsDiscrepancyList;
                                grd.PageIndex = intpageIndex;
                                grd.DataBind();
                                foreach (GridViewRow gvrows in grd.Rows)
                                {
                                    if (gvrows.DataItemIndex == gvrow.DataItemIndex)
                                    {
                                        TextBox txtrowOutDate = (TextBox)gvrows.FindControl("txtOutDate");
                                        txtrowOutDate.Text = strOutDate;
                                        txtrowOutDate.Focus();
                                        TextBox txtrowOutTime = (TextBox)gvrows.FindControl("txtOutTime");
                                        txtrowOutTime.Text = strOutTime;
                                    }
                                }
                                BlnValue = false;
                                return BlnValue;
                            }
                            else
                            {
                                if (Session["MDateFormat"].ToString() != "MM/dd/yyyy")
                                {
                                    strOutDate = objCommon.DateConvertion(gstrDateFormat, txtOutDate.Text.Trim());
                                    strOutDate = Convert.ToDateTime(strOutDate).ToString("MM/dd/yyyy");
                                }
                                else
                                {
                                    strOutDate = txtOutDate.Text;
                                }
                            }
                        }
                        dsDiscrepancyList.Tables[0].DefaultView[0]["OutDate"] = strOutDate;

                        if (txtOutTime.Text != null && txtOutTime.Text != string.Empty)
                        {
                            BlnValue = true;
                            BlnValue = CheckTimeFormat(txtOutTime.Text.Trim(), Session["ITimeFormat"].ToString());
                            if (BlnValue == false)
                            {
                                strOutDate = txtOutDate.Text.Trim();
                                strOutTime = txtOutTime.Text.Trim();
                                string csMessage = "alert('" + rm.GetString("Alert_InValidTime", ci) + "');";
                                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                grd.DataSource = dsDiscrepancyList;
                                grd.PageIndex = intpageIndex;
                                grd.DataBind();
                                foreach (GridViewRow gvrows in grd.Rows)
                                {
                                    if (gvrows.DataItemIndex == gvrow.DataItemIndex)
                                    {
                                        TextBox txtrowOutDate = (TextBox)gvrows.FindControl("txtOutDate");
                                        txtrowOutDate.Text = strOutDate;
                                        TextBox txtrowOutTime = (TextBox)gvrows.FindControl("txtOutTime");
                                        txtrowOutTime.Text = strOutTime;
                                        txtrowOutTime.Focus();
                                    }
                                }
                                BlnValue = false;
                                return BlnValue;
                            }
                            else
                            {

                                if (Session["ITimeFormat"].ToString() != "HH:mm:ss")
                                {
                                    strOutTime = Convert.ToDateTime(txtOutTime.Text.Trim().ToString()).ToString("HH:mm:ss");
                                }
                                else
                                {
                                    strOutTime = txtOutTime.Text;
                                }
                            }
                            
                         }
                        strOutPunchType = ddlOutPunchType.SelectedItem.Text;
                        dsDiscrepancyList.Tables[0].DefaultView[0]["OutTime"] = strOutTime;
                        dsDiscrepancyList.Tables[0].DefaultView[0]["OutPunchType"] = strOutPunchType;
                    }
                    // An empty reason box does not clear a reason that was stored earlier.
                    if (txtReason.Text != null && txtReason.Text != string.Empty)
                    {
                        dsDiscrepancyList.Tables[0].DefaultView[0]["Reason"] = txtReason.Text;
                    }
                }
            }
            // Written only when every visible row passed; an early return skips this assignment.
            Session["DiscrepancyList"] = dsDiscrepancyList;
        }
        catch (System.Exception ex)
        {
            // The exception text is written into the page output; no alert is registered for it.
            Response.Write(ex);
        }
        return BlnValue;
    }
    #endregion
    #region "Get Manual Entry Status"
    /// <summary>
    /// Decides the status for new manual entries. If licence page 98 is absent, the status is
    /// "Approved". If 98 is present but 228 is absent, it stays "Pending". If both are present, it
    /// depends on the company settings: with ManualEntry off the status is "Approved", and with it
    /// on the status is "Forwarded" except when both approvers are set and differ, which gives
    /// "Pending".
    /// </summary>
    private string GetManualEntryStatus(int EmployeeAutoId, string EmployeeCodeId)
    {
        // Besides the licence case in the summary, this default is also returned when the settings
        // set is null or has no tables.
        string strApprovalStatus = "Pending";
        long lReportingId = 0;
        long lReportingId1 = 0;
        int Discrepancy = 0;
        int Approvalpage = 0;
        // CheckPageExistsInLicense is compared with 1, so any other return counts as the page
        // being absent.
        Discrepancy = objCommon.CheckPageExistsInLicense(98);// manual entry app
        Approvalpage = objCommon.CheckPageExistsInLicense(228);
        if (Discrepancy == 1)
        {
            if (Approvalpage == 1)
            {
                // The company is found from the employee's auto id, so each employee's own company
                // settings decide.
                int Companyid =base.GetCompanyId(EmployeeAutoId);
                //Get Manual entry Settings
                DataSet dsSettings = new DataSet();
                ShiftEvenData objShiftEvenData = new ShiftEvenData();
                // Approval settings are read per company; only the ManualEntry flag of the first
                // row is used.
                dsSettings = objShiftEvenData.SelectApprovalSettings(Companyid);
                if (dsSettings != null)
                {
                    if (dsSettings.Tables.Count > 0)
                    {
                        if (dsSettings.Tables[0].Rows.Count > 0)
                        {
                            // With the ManualEntry setting off, entries are approved at once and
                            // no reporting lookup is made.
                            if (Convert.ToBoolean(dsSettings.Tables[0].Rows[0]["ManualEntry"]) == false)
                            {
                                strApprovalStatus = "Approved";
                            }
                            else
                            {
                                DataSet ds3 = new DataSet();
                                // The reporting line is looked up by the employee code, not by the
                                // auto id.
                                ds3 = objEmployee.GetReportingToSanctionAuthorityByCodeID(EmployeeCodeId);
                                // The reporting lookup must return a set with at least one table,
                                // since Tables[0] is read directly.
                                if (ds3.Tables[0].Rows.Count > 0)
                                {
                                    // A DBNull or empty Reporting_To leaves lReportingId at 0, and
                                    // the same holds for the sanction authority below.
                                    if (ds3.Tables[0].Rows[0]["Reporting_To"] != System.DBNull.Value && ds3.Tables[0].Rows[0]["Reporting_To"].ToString() != string.Empty)
                                    {
                                        lReportingId = long.Parse(ds3.Tables[0].Rows[0]["Reporting_To"].ToString());
                                    }
                                    if (ds3.Tables[0].Rows[0]["Leave_Sanc_Authority"] != System.DBNull.Value && ds3.Tables[0].Rows[0]["Leave_Sanc_Authority"].ToString() != string.Empty)
                                    {
                                        lReportingId1 = long.Parse(ds3.Tables[0].Rows[0]["Leave_Sanc_Authority"].ToString());
                                    }
                                }

                                // Both approver ids default to 0 when the lookup returns no row or
                                // returns empty values, so those employees end up "Forwarded".
                                if (lReportingId != 0 && lReportingId1 != 0 && lReportingId == lReportingId1)
                                {
                                    // Example: Reporting_To 12 and Leave_Sanc_Authority 12 gives
                                    // "Forwarded".
                                    strApprovalStatus = "Forwarded";
                                }
                                else if (lReportingId == 0 && lReportingId1 != 0)
                                {
                                    // Only the sanction authority is set, for example 0 and 15.
                                    strApprovalStatus = "Forwarded";
                                }
                                else if (lReportingId != 0 && lReportingId1 == 0)
                                {
                                    // Only Reporting_To is set, for example 12 and 0.
                                    strApprovalStatus = "Forwarded";
                                }
                                else if (lReportingId == 0 && lReportingId1 == 0)
                                {
                                    strApprovalStatus = "Forwarded";
                                }
                                else
                                {
                                    // Reached only when both ids are non-zero and differ, for
                                    // example 12 and 15.
                                    strApprovalStatus = "Pending";
                                }
                            }
                        }
                        else
                        {
                            // Returned only when the settings table exists but holds no rows; Save
                            // shows an approval settings message on this value and stops.
                            return "NotDefined";
                        }
                    }
                }
            }
        }
        else
        {
            strApprovalStatus = "Approved";
        }
        return strApprovalStatus;
    }
    #endregion
    #region "View Button Click"
    /// <summary>
    /// Loads the discrepancy list and/or the absent list for the filters. It resets the ticked list
    /// and marks the grid as built by View.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        // This hidden field posts back with the form, so the flag stays "true" on later postbacks
        // until the page is loaded again by address.
        HiddenField1.Value = "true";
        // Ticks from a previous result set refer to CLK_IDs that may now mean different rows.
        Session[CHECKED_ITEMS] = null;
        try
        {
            // When any validator has failed, nothing below runs; a failing custom date validator
            // has already hidden the grid and the Save button.
            if (Page.IsValid)
            {
                string strFrmDate = "";
                string strTDate = "";
                // These dates were already converted from the user's format in Page_Load.
                if (txtFromDate.Text != "") strFrmDate = strFromdate;
                if (txtToDate.Text != "") strTDate = strTodate;

                string strEmpname = string.Empty;
                string strEmp = string.Empty;
                string strEmpID= string.Empty;

                // An individual user is limited to their own employee code, and the name filter is
                // ignored.
                if (intIndividualUser >= 1)
                {
                    strEmp = string.Empty;
                    // EmployeeCodeId must be in session, since ToString is called on it.
                    strEmpID = Session["EmployeeCodeId"].ToString();
                }
                else
                {
                    strEmp = txtEmployeeName.Text.ToString();
                    // The ID box is trimmed and passed on as typed.
                    strEmpID = txtEmployeeId.Text.Trim().ToString();
                    // Apostrophes are doubled and spaces become '%' wildcards. Example: "Ann Lee"
                    // becomes "Ann%Lee".
                    strEmpname = txtEmployeeName.Text.Replace("'", "''");
                    strEmpname = strEmpname.Replace(' ', '%');
                }

                int iLevelId3 = 0;
                // A missing or 0 parentLevelId means no company is selected, and non-individual
                // users are stopped below.
                iLevelId3 = getParentCompany(Convert.ToInt16(Session["parentLevelId"]));
                bool bIscomp = true;
                if (Session["parentLevelId"] == null)
                {
                    bIscomp = false;
                }
                else
                {
                    if (Convert.ToInt32(Session["parentLevelId"]) == 0)
                    {
                        bIscomp = false;
                    }
                }
                // Individual users skip the company requirement.
                if (intIndividualUser >= 1)
                {
                }
                else
                {
                    if (bIscomp == false)
                    {
                        string alertScriptNoRows = "<script language='javascript'>";
                        alertScriptNoRows += "alert('" + rm.GetString("Alert_SelectCompany", ci) + "');";
                        alertScriptNoRows += "</script>";
                        // The alert text carries its own script tags, and the key keeps it to one
                        // copy.
                        Page.RegisterStartupScript("SelectCompany", alertScriptNoRows);
                        btnSave.Visible = false;
                        // Binding null empties the grid, so rows from an earlier View are not left
                        // on screen.
                        grd.DataSource = null;
                        grd.DataBind();
                        return;
                    }
                }

                // Each checkbox adds one source; with both ticked, the absent rows are merged
                // after the discrepancy rows.
                if (cbDiscrepancy.Checked == true)
                {
                    DataSet dsdiscrepancyrpt = new DataSet();
                    DataSet dsshift = new DataSet();
                    DataSet ds = new DataSet();

                    // Shift, category and type are the selected list values converted to int, so
                    // "All" sends 0. GradeLevel and EmpAutoID must be in session because ToString
                    // is called on them. The card number is trimmed and its apostrophes doubled.
                    dsDiscrepancy = objDis.SelectDiscrepancyList(strFrmDate, strTDate, strEmpID, Convert.ToInt32(ddlShift.SelectedValue), strEmpname, "0", Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), txtSwipeCard.Text.ToString().Trim().Replace("'", "''"), iLevelId3, Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(Session["EmpAutoID"].ToString()));
                    if (dsDiscrepancy.Tables[0].Rows.Count > 0)
                    {
                        int intShiftId1 = 0;
                        int intShiftId2 = 0;
                        TimeSpan tsFirstShiftOut, tsMaxHrsBeforeShift;
                        DateTime dtFirstShiftOut, dtSecondShiftIn, dtTempShiftOut;
                        foreach (DataRow dr in dsDiscrepancy.Tables[0].Rows)
                        {
                            // Both ids are reset for each row so the searches below always start
                            // from fresh values.
                            intShiftId1 = intShiftId2 = 0;
                            // Only rows whose Shift_Id is -1 are changed; other rows keep the
                            // shift times the query returned.
                            if (dr["Shift_Id"].ToString() == "-1")
                            {
                                // The backward search starts on ClockDate itself: the first call
                                // checks that day, and the date is moved back only after each
                                // call.
                                dtTempShiftOut = Convert.ToDateTime(dr["ClockDate"]);
                                do
                                {
                                    // Steps back one day at a time until a day returns a shift id
                                    // other than -1. The loop keeps going for as long as every
                                    // earlier day returns -1.
                                    intShiftId1 = objDis.GetShiftIdBeforeWeekOff(Convert.ToInt32(dr["EmployeeAutoId"]), Convert.ToString(dtTempShiftOut));
                                    dtTempShiftOut = dtTempShiftOut.AddDays(-1);
                                }
                                while (intShiftId1 == -1);

                                // The forward search also starts on ClockDate itself and passes
                                // the same date as both ends of the range, with "A" as the last
                                // argument.
                                dtTempShiftOut = Convert.ToDateTime(dr["ClockDate"]);
                                // Steps forward one day at a time until a day returns a shift id
                                // other than -1. Only the first cell of the first row is read.
                                do
                                {
                                    ds = objLeave.GetShiftIdBeforeAfterWeekOff(Convert.ToInt32(dr["EmployeeAutoId"]), dtTempShiftOut, dtTempShiftOut, "A");
                                    // Only the first cell of the first row is read, so the query
                                    // must return at least one row for every day tried.
                                    intShiftId2 = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
                                    dtTempShiftOut= dtTempShiftOut.AddDays(1);
                                }
                                while (intShiftId2 == -1);

                                // Each lookup must return a row, because Shift_StartTime is read
                                // from Rows[0] of both sets.
                                dsshift = obj.ShiftName(intShiftId1);
                                dsdiscrepancyrpt = obj.ShiftName(intShiftId2);
                                // The window is anchored on ClockDate, not on the days where the
                                // searches stopped: the start uses the day before and the end the
                                // day after, whichever days the shift ids came from.
                                dtTempShiftOut = Convert.ToDateTime(dr["ClockDate"].ToString());
                                dtTempShiftOut = dtTempShiftOut.AddDays(-1);
                                // For a row with Shift_Id -1, the shift window comes from the
                                // shifts on either side. The start is the day before ClockDate at
                                // the earlier shift's start, plus WeeklyOffStartHours. The end is
                                // the day after ClockDate at the later shift's start, minus
                                // MaxHoursBeforeShift.
                                dtFirstShiftOut = Convert.ToDateTime(dtTempShiftOut.ToShortDateString() + " " + dsshift.Tables[0].Rows[0]["Shift_StartTime"].ToString());
                                // Only the time of day of WeeklyOffStartHours and
                                // MaxHoursBeforeShift is kept, as spans to add and subtract.
                                tsFirstShiftOut = Convert.ToDateTime(dr["WeeklyOffStartHours"]).TimeOfDay;
                                tsMaxHrsBeforeShift = Convert.ToDateTime(dr["MaxHoursBeforeShift"]).TimeOfDay;
                                dtTempShiftOut = Convert.ToDateTime(dr["ClockDate"].ToString());
                                dtTempShiftOut = dtTempShiftOut.AddDays(1);
                                dtSecondShiftIn = Convert.ToDateTime(dtTempShiftOut.ToShortDateString() + " " + dsdiscrepancyrpt.Tables[0].Rows[0]["Shift_StartTime"].ToString());
                                // Worked example: ClockDate 10 Mar, previous shift starts 09:00,
                                // WeeklyOffStartHours 10:00, next shift starts 09:00,
                                // MaxHoursBeforeShift 02:00. Start is 9 Mar 19:00 ("07:00 PM") and
                                // end is 11 Mar 07:00 ("07:00 AM"). Only the time of day is kept
                                // in these two columns.
                                dr["Shift_StartTime"] = Convert.ToDateTime((dtFirstShiftOut.Add(tsFirstShiftOut)).ToString()).ToString("hh:mm tt");
                                dr["Shift_EndTime"] = Convert.ToDateTime((dtSecondShiftIn.Subtract(tsMaxHrsBeforeShift)).ToString()).ToString("hh:mm tt");
                                // Unlike the two columns above, the full date and time are kept
                                // here, because the save step compares In times against this
                                // value.
                                dr["ShiftInDateTime"] = Convert.ToDateTime((dtFirstShiftOut.Add(tsFirstShiftOut)).ToString());
                            }
                        }
                    }

                    if (dsDiscrepancy.Tables[0].Rows.Count > 0)
                    {
                        // Absent rows are numbered after the highest CLK_ID so that every CLK_ID
                        // in the merged set stays unique. Grid DataKeys, the row filter and the
                        // checked list all rely on this. Example: max 57 and three absent rows
                        // gives 58, 59 and 60.
                        intMaxClkId = Convert.ToInt32(dsDiscrepancy.Tables[0].Compute("Max(CLK_ID)", string.Empty));
                    }
                    else
                    {
                        // When the discrepancy query returns no rows, the absent rows are numbered
                        // from 1.
                        intMaxClkId = 0;
                    }
                }

                // The absent query takes the same filters as the discrepancy query except
                // EmpAutoID.
                if (cbAbsent.Checked == true)
                {
                    DataSet dsAbsent = new DataSet();
                    dsAbsent = objDis.SelectAbsentRecords(strFrmDate, strTDate, strEmpID, Convert.ToInt32(ddlShift.SelectedValue), strEmpname, "0", Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), txtSwipeCard.Text.ToString().Trim().Replace("'", "''"), iLevelId3, Convert.ToInt16(Session["parentLevelId"]));
                    string startTime = string.Empty;
                    string endTime = string.Empty;
                    string inTime = string.Empty;
                    string inDateTime = string.Empty;
                    foreach (DataRow dr in dsAbsent.Tables[0].Rows)
                    {
                        // Start and end are rewritten as HH:mm:ss, so the comparison below uses
                        // only the time of day.
                        startTime = Convert.ToDateTime(dr["Shift_StartTime"].ToString()).ToString("HH:mm:ss");
                        endTime = Convert.ToDateTime(dr["Shift_EndTime"].ToString()).ToString("HH:mm:ss");
                        // Expects ShiftInDateTime as text in the form "date time AM/PM", that is
                        // three space-separated parts. The result is rebuilt as "date HH:mm:ss". A
                        // value without an AM/PM part makes datetime[2] throw, and the catch below
                        // reports the exception.
                        string[] datetime = dr["ShiftInDateTime"].ToString().Split(" ".ToCharArray());
                        // Example: "<date> 9:00:00 PM" splits into the date, "9:00:00" and "PM",
                        // giving an In time of "21:00:00" and a ShiftInDateTime of "<date>
                        // 21:00:00".
                        inTime = Convert.ToDateTime(datetime[1].ToString() + " " + datetime[2].ToString()).ToString("HH:mm:ss");
                        inDateTime = datetime[0].ToString() + " " + inTime;
                        dr["ShiftInDateTime"] = inDateTime;
                        // Absent rows open with the planned shift filled in: the In date is the
                        // clock date, and the In and Out times are the shift start and end.
                        dr["InDate"] = dr["ClockDate"].ToString();
                        dr["InTime"] = dr["Shift_StartTime"].ToString();
                        dr["OutTime"] = dr["Shift_EndTime"].ToString();
                        // The shift crosses midnight when it starts later than it ends, so the Out
                        // date moves to the next day. Example: 22:00 to 06:00 on 5 Mar gives an
                        // Out date of 6 Mar.
                        if (Convert.ToDateTime(startTime) > Convert.ToDateTime(endTime))
                        {
                            dr["OutDate"] = Convert.ToDateTime(dr["ClockDate"].ToString()).AddDays(1);
                        }
                        else
                        {
                            dr["OutDate"] = dr["ClockDate"].ToString();
                        }
                    }
                    if (dsAbsent.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsAbsent.Tables[0].Rows)
                        {
                            // If the discrepancy box is unchecked, intMaxClkId is still 0 here, so
                            // absent rows are numbered from 1.
                            intMaxClkId = intMaxClkId + 1;
                            dr["CLK_ID"] = intMaxClkId;
                        }
                        // When the discrepancy box is unchecked, dsDiscrepancy is still the empty
                        // field DataSet, so the merge leaves it holding only the absent rows.
                        dsDiscrepancy.Merge(dsAbsent);
                    }

                }

                // "Table" is the default name DataSet gives the first filled table. The check also
                // covers the case where neither box was checked.
                if (dsDiscrepancy.Tables["Table"] == null || dsDiscrepancy.Tables["Table"].Rows.Count == 0)
                {
                    // With no rows the Save button is hidden, so nothing from an earlier result
                    // can be saved.
                    btnSave.Visible = false;
                    string alertScriptNoRows = "<script language='javascript'>";
                    alertScriptNoRows += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
                    alertScriptNoRows += "</script>";
                    Page.RegisterStartupScript("Display Message", alertScriptNoRows);
                    grd.DataSource = null;
                    grd.DataBind();
                }
                else
                {
                    // Individual users can view rows but never get the Save button.
                    if (intIndividualUser >= 1)
                    {

                    }
                    else
                    {
                        btnSave.Visible = true;
                    }
                    // The stored copy is the one that FillDataset and BindGrid edit and that Save
                    // reads back.
                    Session["DiscrepancyList"] = dsDiscrepancy;
                    // A new result always opens on the first page.
                    grd.PageIndex = 0;
                    // Binding runs RowDataBound for every row of the first page, which sets the
                    // editable fields and fills the punch type lists.
                    grd.DataSource = dsDiscrepancy;
                    grd.DataBind();
                    // The punch type columns (7 and 10) follow the radio choice made at View time.
                    // Save checks the same radios again, which is why changing them clears the
                    // grid.
                    if (rbtn_WithPunchtype.Checked == true)
                    {
                        grd.Columns[7].Visible = true;
                        grd.Columns[10].Visible = true;
                    }
                    else if (rbtn_WithoutPunchtype.Checked == true)
                    {
                        grd.Columns[7].Visible = false;
                        grd.Columns[10].Visible = false;
                    }
                    
                }
            }
        }
        catch (System.Exception ex)
        {
            // Any exception, including one from the shift window steps, is written into the page
            // output.
            Response.Write(ex);
 	    }
    }
    #endregion
    #region "Save Click"
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Passing the current page index lets FillDataset redisplay the same page when it finds a
        // bad value.
        int intPageIndex = grd.PageIndex;
        bool blnAlloc = true;
        // Field values are copied from the grid into the session set first, because every check
        // below reads the DataRow and not the text boxes.
        blnAlloc = FillDataset(intPageIndex);
        if (blnAlloc == false)
        {
            // FillDataset has already shown the alert, rebound the grid and put the typed text
            // back.
            return;
        }
        // The MM/dd/yyyy strings below are the internal form. Session["MDateFormat"] is used only
        // for messages.
        string strDateFormat = Session["MDateFormat"].ToString();
        // A separate cls_Common instance is used for the date conversions in this handler.
        cls_Common objComon = new cls_Common();
        // 0 until a checked row passes every rule; each failing path sets it back to 0 and returns
        // at once.
        int intCheckListCount = 0;
        dsDiscrepancyList = (DataSet)Session["DiscrepancyList"];
        string strTimeFormatDataBase = string.Empty;
        // Compared only with "HH:mm" below, to pick the time layout shown in messages.
        string timeformat = Session["ITimeFormat"].ToString();
        // Sets the time layout used in messages. 24-hour users see "HH:mm:ss", and everyone else
        // sees "hh:mm:ss tt".
        if (timeformat == "HH:mm")
        {
            strTimeFormatDataBase = "HH:mm:ss";
        }
        else
        {
            strTimeFormatDataBase = "hh:mm:ss tt";
        }
        //Validate the selected rows
        if (dsDiscrepancyList.Tables[0].Rows.Count > 0)
        {
            // Ticks on the current page are added to the session list before it is read. Ticks
            // from other pages are already stored there by the paging handler.
            RememberOldValues();
            // Null when nothing has been ticked on any page since View; both row loops then skip
            // every row and the handler ends with the missing-fields alert.
            ArrayList categoryIDList = (ArrayList)Session[CHECKED_ITEMS];
            // Rows are visited in the order of the stored table, not grid order, so the first
            // failing row in table order decides the message.
            foreach (DataRow dr in dsDiscrepancyList.Tables[0].Rows)
            {
                if (categoryIDList != null)
                {
                    // CLK_ID is read as text and converted, then matched by value against the
                    // boxed ints in the list.
                    if (categoryIDList.Contains(Convert.ToInt32(dr["CLK_ID"].ToString())))
                    {
                        // HiddenField1 becomes "true" only when View is clicked. If it is not set,
                        // the grid may not match the punch type mode, so the user is asked to
                        // click View again.
                        if (Convert.ToString(HiddenField1.Value) == "true")
                        {
                            // For an "I" row the Out side is the recorded punch and the In side is
                            // what the user entered.
                            if (dr["DiscrepancyType"].ToString() == "I")
                            {
                                // The radio state at Save time picks the branch; with neither
                                // radio checked, the without-punch-type branch runs.
                                if (rbtn_WithPunchtype.Checked == true)
                                {
                                    // With punch types on, a row is validated only when its date,
                                    // its time and a chosen punch type are all present. Rows that
                                    // are checked but left blank are skipped silently.
                                    if ((dr["InDate"].ToString() != "" && dr["InTime"].ToString() != "") && dr["InpunchType"].ToString() != "Select")
                                    {
                                        // Same test as the enclosing condition, so it always holds
                                        // here.
                                        if (dr["InpunchType"].ToString() != "Select")
                                        {
                                            string strEmployeeCodeId = "";
                                            string strInDate = "";
                                            string strInTime = "";
                                            string strInPunchType = "";
                                            strInPunchType = dr["InpunchType"].ToString();
                                            // Punch type text is expected to look like "x-Name",
                                            // and the part after the first '-' is what gets
                                            // stored. Text without a '-' makes index 1 throw.
                                            string[] strarraypunchtype = strInPunchType.Split('-');
                                            strInPunchType = strarraypunchtype[1].ToString();
                                            string strOutDate = "";
                                            string strOutTime = "";
                                            strEmployeeCodeId = dr["Employee_Code_Id"].ToString();
                                            strInDate = dr["InDate"].ToString();
                                            strInTime = dr["InTime"].ToString();
                                            string strInSwipeTime = "";
                                            string strOutSwipeTime = "";
                                            // For an "I" row the fixed side is Out, so the
                                            // recorded OutDate and OutTime go into these two
                                            // variables.
                                            strInSwipeTime = dr["OutDate"].ToString();
                                            strOutSwipeTime = dr["OutTime"].ToString();
                                            string strDateFormatDataBase = "MM/dd/yyyy";
                                            strInDate = Convert.ToDateTime(strInDate).ToString(strDateFormatDataBase);
                                            // The In date is normalised to MM/dd/yyyy before it is
                                            // joined with the time, so DateTime.Parse gets a
                                            // single known date order.
                                            DateTime indatetime = DateTime.Parse(strInDate + " " + strInTime);
                                            // The recorded Out date is converted by DateConvertion
                                            // with MM/dd/yyyy as its source pattern before it is
                                            // joined with the Out time.
                                            DateTime outdatetime = DateTime.Parse(objComon.DateConvertion(strDateFormatDataBase, strInSwipeTime) + " " + strOutSwipeTime);

                                            // Display texts use the user's date pattern and the
                                            // time layout chosen above, so alerts show values as
                                            // the user sees them; the rules use the parsed values.
                                            string strDisInDate = Convert.ToDateTime(strInDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strInTime).ToString(strTimeFormatDataBase);
                                            string strDisOutDate = Convert.ToDateTime(strInSwipeTime).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strOutSwipeTime).ToString(strTimeFormatDataBase);

                                            // Rule: In must not be after Out. The message shows
                                            // both values in the user's display formats.
                                            if (DateTime.Compare(indatetime, outdatetime) > 0)
                                            {
                                                intCheckListCount = 0;
                                                string strErrorMsg = "alert('" + rm.GetString("Alert_InDateandTimeisgreaterthanOutDateandTimefor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(),"Alert",strErrorMsg , true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }
                                            //In Date Time should not be earlier than the allowed time before the shift
                                            TimeSpan tsMaxHoursBeforeShift = TimeSpan.Parse(dr["MaxHoursBeforeShift"].ToString());
                                            // Rule: In must not be earlier than ShiftInDateTime
                                            // minus MaxHoursBeforeShift. Example: shift in at
                                            // 09:00 with 02:00 allowed means any In before 07:00
                                            // is rejected.
                                            DateTime dtShiftInTime = Convert.ToDateTime(dr["ShiftInDateTime"].ToString()).Subtract(tsMaxHoursBeforeShift);
                                            // Built from the DataRow text as FillDataset stored
                                            // it, MM/dd/yyyy and HH:mm:ss, and parsed with the
                                            // thread culture.
                                            string strInTimeTemp = dr["InDate"].ToString() + " " + dr["InTime"].ToString();
                                            if (Convert.ToDateTime(strInTimeTemp) < dtShiftInTime)
                                            {
                                                intCheckListCount = 0;
                                                string strErrorMsg = "alert('" + rm.GetString("Alert_InvalidInDateandTimeforEmpID", ci) + " " + dr["Employee_Code_Id"].ToString() + " Shift Date: " + Convert.ToDateTime(dr["ClockDate"].ToString()).ToString(Session["MDateFormat"].ToString()) + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }

                                            // Out minus In; the order rule above has already
                                            // returned when this would be negative.
                                            TimeSpan ts = outdatetime.Subtract(indatetime);
                                            double intDifference = ts.TotalHours;
                                            // Rule: the span must be at most 24 hours. Exactly
                                            // 24.0 hours passes, while 22:00 on day 1 to 23:00 on
                                            // day 2 (25 hours) is rejected.
                                            if (intDifference > 24 )
                                            {
                                                intCheckListCount = 0;
                                                string strErrorMsg = "alert('" + rm.GetString("Alert_DifferencebetweenInDateTimeandOutDateTimeshouldnotExceed24Hoursfor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }

                                            // A non-zero count means a manual entry already covers
                                            // this span for the employee, and the whole save
                                            // stops.
                                            int intEntryCount = objManualEntry.CheckManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);
                                            if (intEntryCount > 0)
                                            {
                                                intCheckListCount = 0;
                                                string strManualEntryMessage = "alert('" + rm.GetString("Alert_ManualEntryAlreadyhavebeenAddedforthisdurationfor", ci) + " " + strDisInDate + " " + "And" + " " +  strDisOutDate + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }
                                            int checkPermDiscre = 0;
                                            // A non-zero count means a permission application
                                            // overlaps this span, and the whole save stops.
                                            checkPermDiscre = objManualEntry.CheckPermissionForManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);

                                            if (checkPermDiscre > 0)  // It means Permission Appllication exist for this date
                                            {
                                                intCheckListCount = 0;
                                                string strManualEntryMessage = "alert('" + rm.GetString("Alert_PermissionEntryispresentforthisdurationfor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }

                                            // Records that at least one checked row passed every
                                            // check. Only a value of 1 lets the insert pass below
                                            // run.
                                            intCheckListCount = 1;
                                        }
                                    }
                                }
                                else
                                {
                                    // Without punch types only the In date and time must be
                                    // filled; the punch type lists are not looked at in this pass.
                                    if (dr["InDate"].ToString() != "" && dr["InTime"].ToString() != "")
                                    {
                                        string strEmployeeCodeId = "";
                                        string strInDate = "";
                                        string strInTime = "";
                                        string strOutDate = "";
                                        string strOutTime = "";
                                        strEmployeeCodeId = dr["Employee_Code_Id"].ToString();
                                        strInDate = dr["InDate"].ToString();
                                        strInTime = dr["InTime"].ToString();
                                        string strInSwipeTime = "";
                                        string strOutSwipeTime = "";
                                        strInSwipeTime = dr["OutDate"].ToString();
                                        strOutSwipeTime = dr["OutTime"].ToString();
                                        string strDateFormatDataBase = "MM/dd/yyyy";
                                        strInDate = Convert.ToDateTime(strInDate).ToString(strDateFormatDataBase);
                                        DateTime indatetime = DateTime.Parse(strInDate + " " + strInTime);
                                        DateTime outdatetime = DateTime.Parse(objComon.DateConvertion(strDateFormatDataBase, strInSwipeTime) + " " + strOutSwipeTime);

                                        string strDisInDate = Convert.ToDateTime(strInDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strInTime).ToString(strTimeFormatDataBase);
                                        string strDisOutDate = Convert.ToDateTime(strInSwipeTime).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strOutSwipeTime).ToString(strTimeFormatDataBase);

                                        // DateTime.Compare is positive only when In is strictly
                                        // later, so an In equal to the Out passes this rule.
                                        if (DateTime.Compare(indatetime, outdatetime) > 0)
                                        {
                                            intCheckListCount = 0;
                                            string strErrorMsg = "alert('" + rm.GetString("Alert_InDateandTimeisgreaterthanOutDateandTimefor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }
                                        //In Date Time should not be earlier than the allowed time before the shift
                                        TimeSpan tsMaxHoursBeforeShift = TimeSpan.Parse(dr["MaxHoursBeforeShift"].ToString());
                                        DateTime dtShiftInTime = Convert.ToDateTime(dr["ShiftInDateTime"].ToString()).Subtract(tsMaxHoursBeforeShift);
                                        string strInTimeTemp = dr["InDate"].ToString() + " " + dr["InTime"].ToString();
                                        if (Convert.ToDateTime(strInTimeTemp) < dtShiftInTime)
                                        {
                                            intCheckListCount = 0;
                                            string strErrorMsg = "alert('" + rm.GetString("Alert_InvalidInDateandTimeforEmpID", ci) + " " + dr["Employee_Code_Id"].ToString() + " Shift Date: " + Convert.ToDateTime(dr["ClockDate"].ToString()).ToString(Session["MDateFormat"].ToString()) + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }

                                        TimeSpan ts = outdatetime.Subtract(indatetime);
                                        double intDifference = ts.TotalHours;
                                        // TotalHours is fractional, so 24 hours and one minute,
                                        // about 24.02, already fails.
                                        if (intDifference > 24)
                                        {
                                            intCheckListCount = 0;
                                            string strErrorMsg = "alert('" + rm.GetString("Alert_DifferencebetweenInDateTimeandOutDateTimeshouldnotExceed24Hoursfor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }

                                        // CheckManualEntry returns a count; any value above zero
                                        // stops the whole save, not just this row.
                                        int intEntryCount = objManualEntry.CheckManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);
                                        if (intEntryCount > 0)
                                        {
                                            intCheckListCount = 0;
                                            string strManualEntryMessage = "alert('" + rm.GetString("Alert_ManualEntryAlreadyhavebeenAddedforthisdurationfor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }
                                        int checkPermDiscre = 0;
                                        checkPermDiscre = objManualEntry.CheckPermissionForManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);

                                        if (checkPermDiscre > 0)  // It means Permission Appllication exist for this date
                                        {
                                            intCheckListCount = 0;
                                            string strManualEntryMessage = "alert('" + rm.GetString("Alert_PermissionEntryispresentforthisdurationfor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }

                                        // Marks that at least one checked row passed; later rows
                                        // can still stop the save with a return.
                                        intCheckListCount = 1;
                                    }
                                }
                            }
                            else if (dr["DiscrepancyType"].ToString() == "O")
                            {
                                // For an "O" row the In side is the recorded punch and the Out
                                // side comes from the user.
                                if (rbtn_WithPunchtype.Checked == true)
                                {
                                    // In this mode the Out punch type must be chosen; a checked
                                    // row still on "Select" is skipped without a message.
                                    if ((dr["OutTime"].ToString() != "" && dr["OutDate"].ToString() != "") && dr["OutPunchtype"].ToString() != "Select")
                                    {
                                        if (dr["OutPunchtype"].ToString() != "Select")
                                        {
                                            string strEmployeeCodeId = "";
                                            string strInDate = "";
                                            string strInTime = "";
                                            string strOutDate = "";
                                            string strOutTime = "";
                                            string strOutPunchType = "";
                                            strOutPunchType = dr["OutPunchType"].ToString();
                                            // The Out punch type text is split at '-' as for the
                                            // In side, so it must contain one.
                                            string[] strarraypunchtype = strOutPunchType.Split('-');
                                            strOutPunchType = strarraypunchtype[1].ToString();
                                            strEmployeeCodeId = dr["Employee_Code_Id"].ToString();
                                            strOutDate = dr["OutDate"].ToString();
                                            strOutTime = dr["OutTime"].ToString();
                                            string strinDate = "";
                                            string strinTime = "";
                                            // The recorded In values are read from the DataRow to
                                            // check order and span against the new Out.
                                            strinDate = dr["InDate"].ToString();
                                            strinTime = dr["InTime"].ToString();
                                            string strDateFormatDataBase = "MM/dd/yyyy";
                                            strOutDate = Convert.ToDateTime(strOutDate).ToString(strDateFormatDataBase);
                                            string strDisInDate = Convert.ToDateTime(strinDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strinTime).ToString(strTimeFormatDataBase);
                                            string strDisOutDate = Convert.ToDateTime(strOutDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strOutTime).ToString(strTimeFormatDataBase);
                                            DateTime outdatetime = DateTime.Parse(strOutDate + " " + strOutTime);
                                            // The recorded In date goes through DateConvertion
                                            // with MM/dd/yyyy as its source pattern before the
                                            // time is added.
                                            DateTime indatetime = DateTime.Parse(objComon.DateConvertion(strDateFormatDataBase, strinDate) + " " + strinTime);
                                            if (DateTime.Compare(indatetime, outdatetime) > 0)
                                            {
                                                intCheckListCount = 0;
                                                string strErrorMsg = "alert('" + rm.GetString("Alert_InDateandTimeisgreaterthanOutDateandTimefor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }

                                            // Out rows skip the MaxHoursBeforeShift rule; only
                                            // order, span, existing entries and permissions are
                                            // checked.
                                            TimeSpan ts = outdatetime.Subtract(indatetime);
                                            double intDifference = ts.TotalHours;
                                            if (intDifference > 24)
                                            {
                                                intCheckListCount = 0;
                                                string strErrorMsg = "alert('" + rm.GetString("Alert_DifferencebetweenInDateTimeandOutDateTimeshouldnotExceed24Hoursfor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }

                                            int intEntryCount = objManualEntry.CheckManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);
                                            if (intEntryCount > 0)
                                            {
                                                intCheckListCount = 0;
                                                string strManualEntryMessage = "alert('" + rm.GetString("Alert_ManualEntryAlreadyhavebeenAddedforthisdurationfor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }
                                            int checkPermDiscre = 0;
                                            checkPermDiscre = objManualEntry.CheckPermissionForManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);

                                            if (checkPermDiscre > 0)  // It means Permission Appllication exist for this date
                                            {
                                                intCheckListCount = 0;
                                                string strManualEntryMessage = "alert('" + rm.GetString("Alert_PermissionEntryispresentforthisdurationfor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }

                                            intCheckListCount = 1;
                                        }
                                    }
                                }
                                else
                                {
                                    // Without punch types the Out date and time are enough for the
                                    // row to be checked.
                                    if (dr["OutDate"].ToString() != "" && dr["OutTime"].ToString() != "")
                                    {
                                        string strEmployeeCodeId = "";
                                        string strInDate = "";
                                        string strInTime = "";
                                        string strOutDate = "";
                                        string strOutTime = "";
                                        strEmployeeCodeId = dr["Employee_Code_Id"].ToString();
                                        strOutDate = dr["OutDate"].ToString();
                                        strOutTime = dr["OutTime"].ToString();
                                        string strinDate = "";
                                        string strinTime = "";
                                        strinDate = dr["InDate"].ToString();
                                        strinTime = dr["InTime"].ToString();
                                        string strDateFormatDataBase = "MM/dd/yyyy";
                                        strOutDate = Convert.ToDateTime(strOutDate).ToString(strDateFormatDataBase);
                                        string strDisInDate = Convert.ToDateTime(strinDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strinTime).ToString(strTimeFormatDataBase);
                                        string strDisOutDate = Convert.ToDateTime(strOutDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strOutTime).ToString(strTimeFormatDataBase);
                                        DateTime outdatetime = DateTime.Parse(strOutDate + " " + strOutTime);
                                        DateTime indatetime = DateTime.Parse(objComon.DateConvertion(strDateFormatDataBase, strinDate) + " " + strinTime);
                                        // Example: a recorded In at 21:00 on day 1 and an Out at
                                        // 06:00 on day 2 gives 9 hours and passes both this rule
                                        // and the span rule.
                                        if (DateTime.Compare(indatetime, outdatetime) > 0)
                                        {
                                            intCheckListCount = 0;
                                            string strErrorMsg = "alert('" + rm.GetString("Alert_InDateandTimeisgreaterthanOutDateandTimefor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }

                                        TimeSpan ts = outdatetime.Subtract(indatetime);
                                        double intDifference = ts.TotalHours;
                                        if (intDifference > 24)
                                        {
                                            intCheckListCount = 0;
                                            string strErrorMsg = "alert('" + rm.GetString("Alert_DifferencebetweenInDateTimeandOutDateTimeshouldnotExceed24Hoursfor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }

                                        int intEntryCount = objManualEntry.CheckManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);
                                        if (intEntryCount > 0)
                                        {
                                            intCheckListCount = 0;
                                            string strManualEntryMessage = "alert('" + rm.GetString("Alert_ManualEntryAlreadyhavebeenAddedforthisdurationfor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }
                                        int checkPermDiscre = 0;
                                        checkPermDiscre = objManualEntry.CheckPermissionForManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);

                                        if (checkPermDiscre > 0)  // It means Permission Appllication exist for this date
                                        {
                                            intCheckListCount = 0;
                                            string strManualEntryMessage = "alert('" + rm.GetString("Alert_PermissionEntryispresentforthisdurationfor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }

                                        intCheckListCount = 1;
                                    }
                                }
                            }
                            else if (dr["DiscrepancyType"].ToString() == "A")
                            {
                                // An absence row needs all four of In date, In time, Out date and
                                // Out time before it is validated.
                                if (dr["InDate"].ToString() != "" && dr["InTime"].ToString() != "" && dr["OutDate"].ToString() != "" && dr["OutTime"].ToString() != "")
                                {
                                    // For absence rows the earliest-In rule runs before the dates
                                    // are reformatted, reading the stored text directly.
                                    if (rbtn_WithPunchtype.Checked == true)
                                    {
                                        // Both lists must be past "Select"; a checked absence row
                                        // with either one unpicked is skipped here. If another row
                                        // sets the flag, the insert pass then stops on this row
                                        // with a punch type alert.
                                        if (dr["InpunchType"].ToString() != "Select" && dr["OutPunchtype"].ToString() != "Select")
                                        {
                                            string strEmployeeCodeId = "";
                                            string strInDate = "";
                                            string strInTime = "";
                                            string strInPunchType = "";
                                            strInPunchType = dr["InPunchType"].ToString();
                                            string[] strarraypunchtype = strInPunchType.Split('-');
                                            // Both punch type texts are split at '-', so each must
                                            // contain one.
                                            strInPunchType = strarraypunchtype[1].ToString();
                                            string strOutDate = "";
                                            string strOutTime = "";
                                            string strOutPunchType = "";
                                            strOutPunchType = dr["OutPunchType"].ToString();
                                            string[] stroutpunchtype = strOutPunchType.Split('-');
                                            strOutPunchType = stroutpunchtype[1].ToString();
                                            strEmployeeCodeId = dr["Employee_Code_Id"].ToString();
                                            strInDate = dr["InDate"].ToString();
                                            strInTime = dr["InTime"].ToString();
                                            strOutDate = dr["OutDate"].ToString();
                                            strOutTime = dr["OutTime"].ToString();
                                            //In Date Time should not be earlier than the allowed time before the shift
                                            TimeSpan tsMaxHoursBeforeShift = TimeSpan.Parse(dr["MaxHoursBeforeShift"].ToString());
                                            DateTime dtShiftInTime = Convert.ToDateTime(dr["ShiftInDateTime"].ToString()).Subtract(tsMaxHoursBeforeShift);
                                            string strInTimeTemp = dr["InDate"].ToString() + " " + dr["InTime"].ToString();
                                            if (Convert.ToDateTime(strInTimeTemp) < dtShiftInTime)
                                            {
                                                intCheckListCount = 0;
                                                string strErrorMsg = "alert('" + rm.GetString("Alert_InvalidInDateandTimeforEmpID", ci) + " " + dr["Employee_Code_Id"].ToString() + " Shift Date: " + Convert.ToDateTime(dr["ClockDate"].ToString()).ToString(Session["MDateFormat"].ToString()) + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }

                                            string strDateFormatDataBase = "MM/dd/yyyy";
                                            // Both dates are put into MM/dd/yyyy before they are
                                            // joined with their times.
                                            strInDate = Convert.ToDateTime(strInDate).ToString(strDateFormatDataBase);
                                            strOutDate = Convert.ToDateTime(strOutDate).ToString(strDateFormatDataBase);
                                            DateTime indatetime = DateTime.Parse(strInDate + " " + strInTime);
                                            DateTime outdatetime = DateTime.Parse(strOutDate + " " + strOutTime);
                                            string strDisInDate = Convert.ToDateTime(strInDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strInTime).ToString(strTimeFormatDataBase);
                                            string strDisOutDate = Convert.ToDateTime(strOutDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strOutTime).ToString(strTimeFormatDataBase);
                                            if (DateTime.Compare(indatetime, outdatetime) > 0)
                                            {
                                                intCheckListCount = 0;
                                                string strErrorMsg = "alert('" + rm.GetString("Alert_InDateandTimeisgreaterthanOutDateandTimefor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }
                                            TimeSpan ts = outdatetime.Subtract(indatetime);
                                            double intDifference = ts.TotalHours;
                                            if (intDifference > 24)
                                            {
                                                intCheckListCount = 0;
                                                string strErrorMsg = "alert('" + rm.GetString("Alert_DifferencebetweenInDateTimeandOutDateTimeshouldnotExceed24Hoursfor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }

                                            // For absence rows both sides come from the user, so
                                            // the existing-entry and permission checks receive
                                            // entered In and Out values.
                                            int intEntryCount = objManualEntry.CheckManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);
                                            if (intEntryCount > 0)
                                            {
                                                intCheckListCount = 0;
                                                string strManualEntryMessage = "alert('" + rm.GetString("Alert_ManualEntryAlreadyhavebeenAddedforthisdurationfor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }
                                            int checkPermDiscre = 0;
                                            checkPermDiscre = objManualEntry.CheckPermissionForManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);

                                            if (checkPermDiscre > 0)  // It means Permission Appllication exist for this date
                                            {
                                                intCheckListCount = 0;
                                                string strManualEntryMessage = "alert('" + rm.GetString("Alert_PermissionEntryispresentforthisdurationfor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }

                                            intCheckListCount = 1;
                                        }
                                    }
                                    else
                                    {
                                        // Without punch types every fully filled absence row is
                                        // checked, since the lists play no part.
                                        string strEmployeeCodeId = "";
                                        string strInDate = "";
                                        string strInTime = "";
                                        string strOutDate = "";
                                        string strOutTime = "";
                                        strEmployeeCodeId = dr["Employee_Code_Id"].ToString();
                                        strInDate = dr["InDate"].ToString();
                                        strInTime = dr["InTime"].ToString();
                                        strOutDate = dr["OutDate"].ToString();
                                        strOutTime = dr["OutTime"].ToString();
                                        //In Date Time should not be earlier than the allowed time before the shift
                                        TimeSpan tsMaxHoursBeforeShift = TimeSpan.Parse(dr["MaxHoursBeforeShift"].ToString());
                                        DateTime dtShiftInTime = Convert.ToDateTime(dr["ShiftInDateTime"].ToString()).Subtract(tsMaxHoursBeforeShift);
                                        string strInTimeTemp = dr["InDate"].ToString() + " " + dr["InTime"].ToString();
                                        if (Convert.ToDateTime(strInTimeTemp) < dtShiftInTime)
                                        {
                                            intCheckListCount = 0;
                                            string strErrorMsg = "alert('" + rm.GetString("Alert_InvalidInDateandTimeforEmpID", ci) + " " + dr["Employee_Code_Id"].ToString() + " Shift Date: " + Convert.ToDateTime(dr["ClockDate"].ToString()).ToString(Session["MDateFormat"].ToString()) + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }

                                        string strDateFormatDataBase = "MM/dd/yyyy";
                                        strInDate = Convert.ToDateTime(strInDate).ToString(strDateFormatDataBase);
                                        strOutDate = Convert.ToDateTime(strOutDate).ToString(strDateFormatDataBase);
                                        DateTime indatetime = DateTime.Parse(strInDate + " " + strInTime);
                                        DateTime outdatetime = DateTime.Parse(strOutDate + " " + strOutTime);
                                        string strDisInDate = Convert.ToDateTime(strInDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strInTime).ToString(strTimeFormatDataBase);
                                        string strDisOutDate = Convert.ToDateTime(strOutDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strOutTime).ToString(strTimeFormatDataBase);
                                        if (DateTime.Compare(indatetime, outdatetime) > 0)
                                        {
                                            intCheckListCount = 0;
                                            string strErrorMsg = "alert('" + rm.GetString("Alert_InDateandTimeisgreaterthanOutDateandTimefor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }
                                        TimeSpan ts = outdatetime.Subtract(indatetime);
                                        double intDifference = ts.TotalHours;
                                        if (intDifference > 24)
                                        {
                                            intCheckListCount = 0;
                                            string strErrorMsg = "alert('" + rm.GetString("Alert_DifferencebetweenInDateTimeandOutDateTimeshouldnotExceed24Hoursfor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }

                                        int intEntryCount = objManualEntry.CheckManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);
                                        if (intEntryCount > 0)
                                        {
                                            intCheckListCount = 0;
                                            string strManualEntryMessage = "alert('" + rm.GetString("Alert_ManualEntryAlreadyhavebeenAddedforthisdurationfor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }
                                        int checkPermDiscre = 0;
                                        checkPermDiscre = objManualEntry.CheckPermissionForManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);

                                        if (checkPermDiscre > 0)  // It means Permission Appllication exist for this date
                                        {
                                            intCheckListCount = 0;
                                            string strManualEntryMessage = "alert('" + rm.GetString("Alert_PermissionEntryispresentforthisdurationfor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }

                                        intCheckListCount = 1;
                                    }
                                }
                                else
                                {
                                    // A row that is partly filled is rejected. A row that is
                                    // completely empty, with both punch types still on "Select",
                                    // is ignored.
                                    if (!(dr["InDate"].ToString() == "" && dr["InTime"].ToString() == "" && dr["OutDate"].ToString() == "" && dr["OutTime"].ToString() == "" && dr["InpunchType"].ToString() == "Select" && dr["OutPunchtype"].ToString() == "Select"))
                                    {
                                        if (!(dr["InDate"].ToString() != "" && dr["InTime"].ToString() != "" && dr["OutDate"].ToString() != "" && dr["OutTime"].ToString() != "" && dr["InpunchType"].ToString() != "Select" && dr["OutPunchtype"].ToString() != "Select"))
                                        {
                                            intCheckListCount = 0;
                                            string csMessage = "alert('" + rm.GetString("Alert_Enterthemissingfields", ci) + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", csMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Reached for any ticked row when the page has not been through View
                            // since it was loaded.
                            intCheckListCount = 0;
                            string csMessage = "alert('" + rm.GetString("Alert_ClickViewAfterChangingPunchType", ci) + "');";
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", csMessage, true);
                            BindGrid(0);
                            btnSave.Focus();
                            return;
                        }
                    }
                }
            }
        }
        //Save the selected rows
        string strApprovalStatus = string.Empty;
        // Nothing is inserted unless the validation pass above set the flag. That happens only
        // when at least one checked row was filled in and passed.
        if (intCheckListCount != 0)
        {
            // Tells whether a status has been computed yet in this loop.
            int intStatusChecked = 0;
            // Employee code of the last status lookup; a different code on the next row triggers a
            // new lookup.
            string strStatusEmployeeCode = string.Empty;
            if (dsDiscrepancyList.Tables[0].Rows.Count > 0)
            {
                // The checked list is read again; nothing has changed it since the validation
                // pass.
                ArrayList categoryIDList = (ArrayList)Session[CHECKED_ITEMS];
                foreach (DataRow dr in dsDiscrepancyList.Tables[0].Rows)
                {
                    if (categoryIDList != null)
                    {
                        if (categoryIDList.Contains(Convert.ToInt32(dr["CLK_ID"].ToString())))
                        {
                            // The approval status is worked out for each row's employee, and is
                            // reused while consecutive rows belong to the same employee.
                            if (intStatusChecked == 0 || strStatusEmployeeCode != dr["Employee_Code_Id"].ToString())
                            {
                                string strEmployeeAutoId = dr["EmployeeAutoId"].ToString();
                                string strEmployeeCode = dr["Employee_Code_Id"].ToString();
                                // Example: checked rows in table order for employees E1, E1, E2,
                                // E1 cause three status lookups, because only consecutive rows
                                // reuse the previous status.
                                strApprovalStatus = GetManualEntryStatus(Convert.ToInt32(strEmployeeAutoId), strEmployeeCode);
                                intStatusChecked = 1;
                                strStatusEmployeeCode = strEmployeeCode;
                                // "NotDefined" means the employee's company has no approval
                                // settings row. The save stops before this row is inserted.
                                if (strApprovalStatus == "NotDefined")
                                {
                                    ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Msg_ApprovalSettings", ci) + "');", true);
                                    // Rows inserted earlier in this loop stay inserted; the return
                                    // only stops the remaining rows.
                                    return;
                                }
                            }
                            // The insert pass repeats the order, span and overlap checks for each
                            // row before its insert, so a failure here stops the loop after
                            // earlier rows were already inserted.
                            if (dr["DiscrepancyType"].ToString() == "I")
                            {
                                if (dr["InDate"].ToString() != "" && dr["InTime"].ToString() != "")
                                {
                                    if (rbtn_WithPunchtype.Checked == true)
                                    {
                                        if (dr["InpunchType"].ToString() != "Select")
                                        {
                                            string strEmployeeCodeId = "";
                                            string strInDate = "";
                                            string strInTime = "";
                                            string strInPunchType = "";
                                            strInPunchType = dr["InPunchType"].ToString();
                                            string[] strarraypunchtype = strInPunchType.Split('-');
                                            strInPunchType = strarraypunchtype[1].ToString();
                                            // Stays 0 when no matching device row is found.
                                            int intInReaderId = 0;//get reader from punchtypes
                                            string strOutDate = "";
                                            string strOutTime = "";
                                            string strOutPunchType = "";
                                            int intReasonId = 0;
                                            int intEmployeeAutoId = 0;
                                            strEmployeeCodeId = dr["Employee_Code_Id"].ToString();
                                            strInDate = dr["InDate"].ToString();
                                            strInTime = dr["InTime"].ToString();
                                            string strInSwipeTime = "";
                                            string strOutSwipeTime = "";
                                            strInSwipeTime = dr["OutDate"].ToString();
                                            strOutSwipeTime = dr["OutTime"].ToString();
                                            string strDateFormatDataBase = "MM/dd/yyyy";
                                            strInDate = Convert.ToDateTime(strInDate).ToString(strDateFormatDataBase);
                                            DateTime indatetime = DateTime.Parse(strInDate + " " + strInTime);
                                            DateTime outdatetime = DateTime.Parse(objComon.DateConvertion(strDateFormatDataBase, strInSwipeTime) + " " + strOutSwipeTime);

                                            string strDisInDate = Convert.ToDateTime(strInDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strInTime).ToString(strTimeFormatDataBase);
                                            string strDisOutDate = Convert.ToDateTime(strInSwipeTime).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strOutSwipeTime).ToString(strTimeFormatDataBase);

                                            if (DateTime.Compare(indatetime, outdatetime) > 0)
                                            {
                                                intCheckListCount = 0;
                                                string strErrorMsg = "alert('" + rm.GetString("Alert_InDateandTimeisgreaterthanOutDateandTimefor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }

                                            TimeSpan ts = outdatetime.Subtract(indatetime);
                                            double intDifference = ts.TotalHours;
                                            if (intDifference > 24)
                                            {
                                                intCheckListCount = 0;
                                                // In this pass the span, existing-entry and
                                                // permission messages do not append the In and Out
                                                // values.
                                                string strErrorMsg = "alert('" + rm.GetString("Alert_DifferencebetweenInDateTimeandOutDateTimeshouldnotExceed24Hoursfor", ci) + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }

                                            int intEntryCount = objManualEntry.CheckManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);
                                            if (intEntryCount > 0)
                                            {
                                                intCheckListCount = 0;
                                                string strManualEntryMessage = "alert('" + rm.GetString("Alert_ManualEntryAlreadyhavebeenAddedforthisdurationfor", ci) + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }
                                            int checkPermDiscre = 0;
                                            checkPermDiscre = objManualEntry.CheckPermissionForManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);

                                            if (checkPermDiscre > 0)  // It means Permission Appllication exist for this date
                                            {
                                                intCheckListCount = 0;
                                                string strManualEntryMessage = "alert('" + rm.GetString("Alert_PermissionEntryispresentforthisdurationfor", ci) + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }

                                            DataSet ds = new DataSet();
                                            // The recorded Out reader is matched to a device with
                                            // "In", and its Reader_Id is passed as the In reader
                                            // argument of the insert.
                                            ds = objDis.SelectMatchingDevice(Convert.ToString(dr["OutReaderID"]), "In");
                                            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["Reader_Id"] != System.DBNull.Value)
                                            {
                                                intInReaderId = Convert.ToInt32(ds.Tables[0].Rows[0]["Reader_Id"]);
                                            }
                                            // The user who saves the entry, not the employee on
                                            // the row, is passed to the insert.
                                            intEmployeeAutoId = Convert.ToInt32(Session["EmpAutoID"]);
                                            if (strInTime != string.Empty)
                                            {
                                                // Times are sent to the insert in 12-hour "hh:mm:ss
                                                // tt" form, whatever format the user sees.
                                                if (Session["ITimeFormat"].ToString() != "hh:mm:ss tt")
                                                {
                                                    // Example: "14:30:00" becomes "02:30:00 PM". The
                                                    // check is against "hh:mm:ss tt", so any other
                                                    // session format, such as "HH:mm", is converted.
                                                    strInTime = Convert.ToDateTime(strInTime).ToString("hh:mm:ss tt");
                                                }
                                            }
                                            if (strOutTime != string.Empty)
                                            {
                                                if (Session["ITimeFormat"].ToString() != "hh:mm:ss tt")
                                                {
                                                    strOutTime = Convert.ToDateTime(strOutTime).ToString("hh:mm:ss tt");
                                                }
                                            }
                                            // For an "I" row only the In side is sent: the Out
                                            // date, time and punch type arguments are the empty
                                            // locals declared above, and the reason id argument
                                            // stays 0.
                                            string strReason = dr["Reason"].ToString();
                                            // Apostrophes in the reason are doubled before it is
                                            // passed on.
                                            objDis.InsertDiscrepancy(strEmployeeCodeId, strInDate, strInTime, strInPunchType, intInReaderId, strOutDate, strOutTime, strOutPunchType, intReasonId, intEmployeeAutoId, strApprovalStatus, strReason.Trim().Replace("'", "''"));
                                        }
                                        else
                                        {
                                            // Reached when this checked row was skipped in the
                                            // validation pass for a missing In punch type but
                                            // another row set the flag.
                                            string csMessage = "alert('" + rm.GetString("Alert_SelectInPunchType", ci) + "');";
                                            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        // Without punch types, the punch type name comes from the
                                        // reader on the row. An empty result means none is set up,
                                        // and the save stops for this row.
                                        string strInPunchTypeValue = dr["InReaderID"].ToString();
                                        string strOutPunchTypeValue = dr["OutReaderID"].ToString();
                                        string strPunchTypeChecking = string.Empty;
                                        string strOutPunchType = dr["OutPunchType"].ToString();
                                        // An empty Out reader skips the lookup and leaves the
                                        // result empty, which stops the save just below.
                                        if (strOutPunchTypeValue != "")
                                        {
                                            // The lookup gets the Out reader and the stored Out
                                            // punch type text and returns a name, used as the In
                                            // punch type when the without radio is checked.
                                            strPunchTypeChecking = objDis.CheckPunchTypeForDiscrepancy(strOutPunchTypeValue, strOutPunchType);
                                        }
                                        if (strPunchTypeChecking == string.Empty)
                                        {
                                            string csMessage = "alert('" + rm.GetString("Alert_INpunchtypeshouldbecreatedinpunchtypemaster", ci) + "');";
                                            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }

                                        string strEmployeeCodeId = "";
                                        string strInDate = "";
                                        string strInTime = "";
                                        string strInPunchType = string.Empty;
                                        int intInReaderId = 0;//get reader from punchtypes
                                        string strOutDate = "";
                                        string strOutTime = "";
                                        // In this mode the Out punch type argument is null.
                                        strOutPunchType = null;
                                        int intReasonId = 0;
                                        int intEmployeeAutoId = 0;
                                        strEmployeeCodeId = dr["Employee_Code_Id"].ToString();
                                        strInDate = dr["InDate"].ToString();
                                        strInTime = dr["InTime"].ToString();
                                        string strInSwipeTime = "";
                                        string strOutSwipeTime = "";
                                        strInSwipeTime = dr["OutDate"].ToString();
                                        strOutSwipeTime = dr["OutTime"].ToString();
                                        string strDateFormatDataBase = "MM/dd/yyyy";
                                        strInDate = Convert.ToDateTime(strInDate).ToString(strDateFormatDataBase);
                                        DateTime indatetime = DateTime.Parse(strInDate + " " + strInTime);
                                        DateTime outdatetime = DateTime.Parse(objComon.DateConvertion(strDateFormatDataBase, strInSwipeTime) + " " + strOutSwipeTime);

                                        string strDisInDate = Convert.ToDateTime(strInDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strInTime).ToString(strTimeFormatDataBase);
                                        string strDisOutDate = Convert.ToDateTime(strInSwipeTime).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strOutSwipeTime).ToString(strTimeFormatDataBase);

                                        if (DateTime.Compare(indatetime, outdatetime) > 0)
                                        {
                                            intCheckListCount = 0;
                                            string strErrorMsg = "alert('" + rm.GetString("Alert_InDateandTimeisgreaterthanOutDateandTimefor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }
                                        TimeSpan ts = outdatetime.Subtract(indatetime);
                                        double intDifference = ts.TotalHours;
                                        if (intDifference > 24)
                                        {
                                            intCheckListCount = 0;
                                            string strErrorMsg = "alert('" + rm.GetString("Alert_DifferencebetweenInDateTimeandOutDateTimeshouldnotExceed24Hoursfor", ci) + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }
                                        int intEntryCount = objManualEntry.CheckManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);
                                        if (intEntryCount > 0)
                                        {
                                            intCheckListCount = 0;
                                            string strManualEntryMessage = "alert('" + rm.GetString("Alert_ManualEntryAlreadyhavebeenAddedforthisdurationfor", ci) + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }
                                        int checkPermDiscre = 0;
                                        checkPermDiscre = objManualEntry.CheckPermissionForManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);

                                        if (checkPermDiscre > 0)  // It means Permission Appllication exist for this date
                                        {
                                            intCheckListCount = 0;
                                            string strManualEntryMessage = "alert('" + rm.GetString("Alert_PermissionEntryispresentforthisdurationfor", ci) + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }
                                        DataSet ds = new DataSet();
                                        ds = objDis.SelectMatchingDevice(Convert.ToString(dr["OutReaderID"]), "In");
                                        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["Reader_Id"] != System.DBNull.Value)
                                        {
                                            intInReaderId = Convert.ToInt32(ds.Tables[0].Rows[0]["Reader_Id"]);
                                        }
                                        intEmployeeAutoId = Convert.ToInt32(Session["EmpAutoID"]);
                                        if (strInTime != string.Empty)
                                        {
                                            if (Session["ITimeFormat"].ToString() != "hh:mm:ss tt")
                                            {
                                                strInTime = Convert.ToDateTime(strInTime).ToString("hh:mm:ss tt");
                                            }
                                        }
                                        if (strOutTime != string.Empty)
                                        {
                                            if (Session["ITimeFormat"].ToString() != "hh:mm:ss tt")
                                            {
                                                strOutTime = Convert.ToDateTime(strOutTime).ToString("hh:mm:ss tt");
                                            }
                                        }
                                        // With neither radio checked, the In punch type stays
                                        // empty.
                                        if (rbtn_WithoutPunchtype.Checked == true)
                                        {
                                            strInPunchType = strPunchTypeChecking;
                                        }
                                        string strReason = dr["Reason"].ToString();
                                        objDis.InsertDiscrepancy(strEmployeeCodeId, strInDate, strInTime, strInPunchType, intInReaderId, strOutDate, strOutTime, strOutPunchType, intReasonId, intEmployeeAutoId, strApprovalStatus, strReason.Trim().Replace("'", "''"));
                                    }
                                    // Set after each filled "I" row; the success alert at the end
                                    // depends on it.
                                    intCheckListCount = 1;
                                }
                            }
                            else if (dr["DiscrepancyType"].ToString() == "O")
                            {
                                if (dr["OutDate"].ToString() != "" && dr["OutTime"].ToString() != "")
                                {
                                    if (rbtn_WithPunchtype.Checked == true)
                                    {
                                        if (dr["OutPunchtype"].ToString() != "Select")
                                        {
                                            string strEmployeeCodeId = "";
                                            string strInDate = "";
                                            string strInTime = "";
                                            string strInPunchType = "";
                                            int intInReaderId = 0;//get reader from punchtypes
                                            string strOutDate = "";
                                            string strOutTime = "";
                                            string strOutPunchType = "";
                                            strOutPunchType = dr["OutPunchType"].ToString();
                                            string[] strarraypunchtype = strOutPunchType.Split('-');
                                            // The part after the first '-' is sent as the Out
                                            // punch type.
                                            strOutPunchType = strarraypunchtype[1].ToString();
                                            int intReasonId = 0;
                                            int intEmployeeAutoId = 0;
                                            strEmployeeCodeId = dr["Employee_Code_Id"].ToString();
                                            strOutDate = dr["OutDate"].ToString();
                                            strOutTime = dr["OutTime"].ToString();
                                            string strinDate = "";
                                            string strinTime = "";
                                            strinDate = dr["InDate"].ToString();
                                            strinTime = dr["InTime"].ToString();
                                            string strDateFormatDataBase = "MM/dd/yyyy";
                                            strOutDate = Convert.ToDateTime(strOutDate).ToString(strDateFormatDataBase);
                                            DateTime outdatetime = DateTime.Parse(strOutDate + " " + strOutTime);
                                            DateTime indatetime = DateTime.Parse(objComon.DateConvertion(strDateFormatDataBase, strinDate) + " " + strinTime);
                                            string strDisInDate = Convert.ToDateTime(strinDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strinTime).ToString(strTimeFormatDataBase);
                                            string strDisOutDate = Convert.ToDateTime(strOutDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strOutTime).ToString(strTimeFormatDataBase);
                                            if (DateTime.Compare(indatetime, outdatetime) > 0)
                                            {
                                                intCheckListCount = 0;
                                                string strErrorMsg = "alert('" + rm.GetString("Alert_InDateandTimeisgreaterthanOutDateandTimefor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }

                                            TimeSpan ts = outdatetime.Subtract(indatetime);
                                            double intDifference = ts.TotalHours;
                                            if (intDifference > 24)
                                            {
                                                intCheckListCount = 0;
                                                string strErrorMsg = "alert('" + rm.GetString("Alert_DifferencebetweenInDateTimeandOutDateTimeshouldnotExceed24Hoursfor", ci) + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }

                                            int intEntryCount = objManualEntry.CheckManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);
                                            if (intEntryCount > 0)
                                            {
                                                intCheckListCount = 0;
                                                string strManualEntryMessage = "alert('" + rm.GetString("Alert_ManualEntryAlreadyhavebeenAddedforthisdurationfor", ci) + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }
                                            int checkPermDiscre = 0;
                                            checkPermDiscre = objManualEntry.CheckPermissionForManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);

                                            if (checkPermDiscre > 0)  // It means Permission Appllication exist for this date
                                            {
                                                intCheckListCount = 0;
                                                string strManualEntryMessage = "alert('" + rm.GetString("Alert_PermissionEntryispresentforthisdurationfor", ci) + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }

                                            DataSet ds = new DataSet();
                                            // For an "O" row the recorded In reader is matched to
                                            // a device with "Out"; the match is placed in
                                            // intReasonId, which is passed as the reason id
                                            // argument of the insert.
                                            ds = objDis.SelectMatchingDevice(Convert.ToString(dr["InReaderID"]), "Out");
                                            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["Reader_Id"] != System.DBNull.Value)
                                            {
                                                intReasonId = Convert.ToInt32(ds.Tables[0].Rows[0]["Reader_Id"]);
                                            }
                                            intEmployeeAutoId = Convert.ToInt32(Session["EmpAutoID"]);
                                            if (strInTime != string.Empty)
                                            {
                                                if (Session["ITimeFormat"].ToString() != "hh:mm:ss tt")
                                                {
                                                    strInTime = Convert.ToDateTime(strInTime).ToString("hh:mm:ss tt");
                                                }
                                            }
                                            if (strOutTime != string.Empty)
                                            {
                                                if (Session["ITimeFormat"].ToString() != "hh:mm:ss tt")
                                                {
                                                    strOutTime = Convert.ToDateTime(strOutTime).ToString("hh:mm:ss tt");
                                                }
                                            }
                                            string strReason = dr["Reason"].ToString();
                                            // For an "O" row the In date, time and punch type
                                            // arguments are empty, so only the new Out punch is
                                            // sent.
                                            objDis.InsertDiscrepancy(strEmployeeCodeId, strInDate, strInTime, strInPunchType, intInReaderId, strOutDate, strOutTime, strOutPunchType, intReasonId, intEmployeeAutoId, strApprovalStatus, strReason.Trim().Replace("'", "''"));
                                        }
                                        else
                                        {
                                            string csMessage = "alert('" + rm.GetString("Alert_SelectOutPunchType1", ci) + "');";
                                            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        // Without punch types the In reader and the stored In
                                        // punch type text are checked; an empty In reader leaves
                                        // the result empty.
                                        string strInPunchTypeValue = dr["InReaderID"].ToString();
                                        string strOutPunchTypeValue = dr["OutReaderID"].ToString();
                                        string strInPunchType = dr["InPunchType"].ToString();
                                        string strPunchTypeChecking = string.Empty;
                                        if (strInPunchTypeValue != "")
                                        {
                                            strPunchTypeChecking = objDis.CheckPunchTypeForDiscrepancy(strInPunchTypeValue, strInPunchType);
                                        }
                                        if (strPunchTypeChecking == string.Empty)
                                        {
                                            string csMessage = "alert('" + rm.GetString("Alert_OUTpunchtypeshouldbecreatedinpunchtypemaster", ci) + "');";
                                            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }

                                        string strEmployeeCodeId = "";
                                        string strInDate = "";
                                        string strInTime = "";
                                        // The In punch type argument is null; the name found above
                                        // becomes the Out punch type when the without radio is
                                        // checked.
                                        strInPunchType = null;
                                        int intInReaderId = 0;//get reader from punchtypes
                                        string strOutDate = "";
                                        string strOutTime = "";
                                        string strOutPunchType = string.Empty;
                                        int intReasonId = 0;
                                        int intEmployeeAutoId = 0;
                                        strEmployeeCodeId = dr["Employee_Code_Id"].ToString();
                                        strOutDate = dr["OutDate"].ToString();
                                        strOutTime = dr["OutTime"].ToString();
                                        string strinDate = "";
                                        string strinTime = "";
                                        strinDate = dr["InDate"].ToString();
                                        strinTime = dr["InTime"].ToString();
                                        string strDateFormatDataBase = "MM/dd/yyyy";
                                        strOutDate = Convert.ToDateTime(strOutDate).ToString(strDateFormatDataBase);
                                        DateTime outdatetime = DateTime.Parse(strOutDate + " " + strOutTime);
                                        DateTime indatetime = DateTime.Parse(objComon.DateConvertion(strDateFormatDataBase, strinDate) + " " + strinTime);
                                        string strDisInDate = Convert.ToDateTime(strinDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strinTime).ToString(strTimeFormatDataBase);
                                        string strDisOutDate = Convert.ToDateTime(strOutDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strOutTime).ToString(strTimeFormatDataBase);

                                        if (DateTime.Compare(indatetime, outdatetime) > 0)
                                        {
                                            intCheckListCount = 0;
                                            string strErrorMsg = "alert('" + rm.GetString("Alert_InDateandTimeisgreaterthanOutDateandTimefor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }

                                        TimeSpan ts = outdatetime.Subtract(indatetime);
                                        double intDifference = ts.TotalHours;
                                        if (intDifference > 24)
                                        {
                                            intCheckListCount = 0;
                                            string strErrorMsg = "alert('" + rm.GetString("Alert_DifferencebetweenInDateTimeandOutDateTimeshouldnotExceed24Hoursfor", ci) + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }

                                        int intEntryCount = objManualEntry.CheckManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);
                                        if (intEntryCount > 0)
                                        {
                                            intCheckListCount = 0;
                                            string strManualEntryMessage = "alert('" + rm.GetString("Alert_ManualEntryAlreadyhavebeenAddedforthisdurationfor", ci) + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }
                                        int checkPermDiscre = 0;
                                        checkPermDiscre = objManualEntry.CheckPermissionForManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);

                                        if (checkPermDiscre > 0)  // It means Permission Appllication exist for this date
                                        {
                                            intCheckListCount = 0;
                                            string strManualEntryMessage = "alert('" + rm.GetString("Alert_PermissionEntryispresentforthisdurationfor", ci) + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }

                                        DataSet ds = new DataSet();
                                        ds = objDis.SelectMatchingDevice(Convert.ToString(dr["InReaderID"]), "Out");
                                        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["Reader_Id"] != System.DBNull.Value)
                                        {
                                            intReasonId = Convert.ToInt32(ds.Tables[0].Rows[0]["Reader_Id"]);
                                        }
                                        intEmployeeAutoId = Convert.ToInt32(Session["EmpAutoID"]);
                                        if (strInTime != string.Empty)
                                        {
                                            if (Session["ITimeFormat"].ToString() != "hh:mm:ss tt")
                                            {
                                                strInTime = Convert.ToDateTime(strInTime).ToString("hh:mm:ss tt");
                                            }
                                        }
                                        if (strOutTime != string.Empty)
                                        {
                                            if (Session["ITimeFormat"].ToString() != "hh:mm:ss tt")
                                            {
                                                strOutTime = Convert.ToDateTime(strOutTime).ToString("hh:mm:ss tt");
                                            }
                                        }
                                        if (rbtn_WithoutPunchtype.Checked == true)
                                        {
                                            strOutPunchType = strPunchTypeChecking;
                                        }
                                        string strReason = dr["Reason"].ToString();
                                        objDis.InsertDiscrepancy(strEmployeeCodeId, strInDate, strInTime, strInPunchType, intInReaderId, strOutDate, strOutTime, strOutPunchType, intReasonId, intEmployeeAutoId, strApprovalStatus, strReason.Trim().Replace("'", "''"));
                                    }
                                    intCheckListCount = 1;
                                }
                            }
                            else if (dr["DiscrepancyType"].ToString() == "A")
                            {
                                if (dr["InDate"].ToString() != "" && dr["InTime"].ToString() != "" && dr["OutDate"].ToString() != "" && dr["OutTime"].ToString() != "")
                                {
                                    if (rbtn_WithPunchtype.Checked == true)
                                    {
                                        if (dr["InpunchType"].ToString() != "Select" && dr["OutPunchtype"].ToString() != "Select")
                                        {
                                            string strEmployeeCodeId = "";
                                            string strInDate = "";
                                            string strInTime = "";
                                            string strInPunchType = "";
                                            strInPunchType = dr["InPunchType"].ToString();
                                            string[] stryarray = strInPunchType.Split('-');
                                            strInPunchType = stryarray[1].ToString();
                                            int intInReaderId = 0;//get reader from punchtypes
                                            string strOutDate = "";
                                            string strOutTime = "";
                                            string strOutPunchType = "";
                                            strOutPunchType = dr["OutPunchType"].ToString();
                                            string[] stroutout = strOutPunchType.Split('-');
                                            strOutPunchType = stroutout[1].ToString();
                                            int intReasonId = 0;
                                            int intEmployeeAutoId = 0;
                                            strEmployeeCodeId = dr["Employee_Code_Id"].ToString();
                                            strOutDate = dr["OutDate"].ToString();
                                            strOutTime = dr["OutTime"].ToString();
                                            strInDate = dr["InDate"].ToString();
                                            strInTime = dr["InTime"].ToString();
                                            string strDateFormatDataBase = "MM/dd/yyyy";
                                            strOutDate = Convert.ToDateTime(strOutDate).ToString(strDateFormatDataBase);
                                            strInDate = Convert.ToDateTime(strInDate).ToString(strDateFormatDataBase);
                                            DateTime outdatetime = DateTime.Parse(strOutDate + " " + strOutTime);
                                            DateTime indatetime = DateTime.Parse(strInDate + " " + strInTime);

                                            string strDisInDate = Convert.ToDateTime(strInDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strInTime).ToString(strTimeFormatDataBase);
                                            string strDisOutDate = Convert.ToDateTime(strOutDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strOutTime).ToString(strTimeFormatDataBase);

                                            if (DateTime.Compare(indatetime, outdatetime) > 0)
                                            {
                                                intCheckListCount = 0;
                                                string strErrorMsg = "alert('" + rm.GetString("Alert_InDateandTimeisgreaterthanOutDateandTimefor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }

                                            TimeSpan ts = outdatetime.Subtract(indatetime);
                                            double intDifference = ts.TotalHours;
                                            if (intDifference > 24)
                                            {
                                                intCheckListCount = 0;
                                                string strErrorMsg = "alert('" + rm.GetString("Alert_DifferencebetweenInDateTimeandOutDateTimeshouldnotExceed24Hoursfor", ci) + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }

                                            int intEntryCount = objManualEntry.CheckManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);
                                            if (intEntryCount > 0)
                                            {
                                                intCheckListCount = 0;
                                                string strManualEntryMessage = "alert('" + rm.GetString("Alert_ManualEntryAlreadyhavebeenAddedforthisdurationfor", ci) + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }
                                            int checkPermDiscre = 0;
                                            checkPermDiscre = objManualEntry.CheckPermissionForManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);

                                            if (checkPermDiscre > 0)  // It means Permission Appllication exist for this date
                                            {
                                                intCheckListCount = 0;
                                                string strManualEntryMessage = "alert('" + rm.GetString("Alert_PermissionEntryispresentforthisdurationfor", ci) + "');";
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                                BindGrid(0);
                                                btnSave.Focus();
                                                return;
                                            }

                                            DataSet ds = new DataSet();
                                            // InReaderID is expected to hold a comma-separated
                                            // pair. Element 0 is used for the device lookup and
                                            // element 1 is stored as the In reader. A value
                                            // without a comma makes index 1 throw.
                                            string[] strarray = dr["InReaderID"].ToString().Split(',');
                                            // Element 0 of the InReaderID pair is matched with
                                            // "Out", and the match goes into intReasonId.
                                            ds = objDis.SelectMatchingDevice(Convert.ToString(strarray[0].ToString()), "Out");
                                            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["Reader_Id"] != System.DBNull.Value)
                                            {
                                                intReasonId = Convert.ToInt32(ds.Tables[0].Rows[0]["Reader_Id"]);
                                            }
                                            intEmployeeAutoId = Convert.ToInt32(Session["EmpAutoID"]);
                                            if (strInTime != string.Empty)
                                            {
                                                if (Session["ITimeFormat"].ToString() != "hh:mm:ss tt")
                                                {
                                                    strInTime = Convert.ToDateTime(strInTime).ToString("hh:mm:ss tt");
                                                }
                                            }
                                            if (strOutTime != string.Empty)
                                            {
                                                if (Session["ITimeFormat"].ToString() != "hh:mm:ss tt")
                                                {
                                                    strOutTime = Convert.ToDateTime(strOutTime).ToString("hh:mm:ss tt");
                                                }
                                            }
                                            string strReason = dr["Reason"].ToString(); 

                                            // Element 1 of the pair is sent as the In reader of
                                            // the insert.
                                            intInReaderId = Convert.ToInt32(strarray[1]);
                                            // When the without radio is checked, the texts "In"
                                            // and "Out" replace the chosen punch types in this
                                            // branch.
                                            if (rbtn_WithoutPunchtype.Checked == true)
                                            {
                                                strInPunchType="In";
                                                strOutPunchType="Out";
                                            }
                                            // An absence row sends both sides in a single insert.
                                            objDis.InsertDiscrepancy(strEmployeeCodeId, strInDate, strInTime, strInPunchType, intInReaderId, strOutDate, strOutTime, strOutPunchType, intReasonId, intEmployeeAutoId, strApprovalStatus, strReason.Trim().Replace("'", "''"));
                                        }
                                        else
                                        {
                                            // Reached when the row was skipped in the validation
                                            // pass because a list was still on "Select" but
                                            // another row set the flag.
                                            string csMessage = "alert('" + rm.GetString("Alert_SelectInPunchorOutPunchType", ci) + "');";
                                            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        string strInPunchTypeIn = dr["InReaderID"].ToString();
                                        string strOutPunchTypeOut = dr["OutReaderID"].ToString();
                                        string strPunchTypeCheckingIn = string.Empty;
                                        string strPunchTypeCheckingOut = string.Empty;
                                        if (strInPunchTypeIn != "")
                                        {
                                            // The fixed type names "Shift In" and "Shift Out" are
                                            // passed with the two readers.
                                            strPunchTypeCheckingIn = objDis.CheckPunchTypeForDiscrepancy(strInPunchTypeIn, "Shift In");
                                        }
                                        if (strOutPunchTypeOut != "")
                                        {
                                            strPunchTypeCheckingOut = objDis.CheckPunchTypeForDiscrepancy(strOutPunchTypeOut, "Shift Out");
                                        }
                                        // An empty result for the Out reader shows the
                                        // IN-punch-type message and an empty result for the In
                                        // reader shows the OUT one; the names are assigned in the
                                        // same pairing further down.
                                        if (strPunchTypeCheckingOut == "")
                                        {
                                            string csMessage = "alert('" + rm.GetString("Alert_INpunchtypeshouldbecreatedinpunchtypemaster", ci) + "');";
                                            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }
                                        if (strPunchTypeCheckingIn == "")
                                        {
                                            string csMessage = "alert('" + rm.GetString("Alert_OUTpunchtypeshouldbecreatedinpunchtypemaster", ci) + "');";
                                            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }

                                        string strEmployeeCodeId = "";
                                        string strInDate = "";
                                        string strInTime = "";
                                        string strInPunchType = string.Empty;
                                        int intInReaderId = 0;//get reader from punchtypes
                                        string strOutDate = "";
                                        string strOutTime = "";
                                        string strOutPunchType = string.Empty;
                                        int intReasonId = 0;
                                        int intEmployeeAutoId = 0;
                                        strEmployeeCodeId = dr["Employee_Code_Id"].ToString();
                                        strOutDate = dr["OutDate"].ToString();
                                        strOutTime = dr["OutTime"].ToString();
                                        strInDate = dr["InDate"].ToString();
                                        strInTime = dr["InTime"].ToString();
                                        string strDateFormatDataBase = "MM/dd/yyyy";
                                        strOutDate = Convert.ToDateTime(strOutDate).ToString(strDateFormatDataBase);
                                        strInDate = Convert.ToDateTime(strInDate).ToString(strDateFormatDataBase);
                                        DateTime outdatetime = DateTime.Parse(strOutDate + " " + strOutTime);
                                        DateTime indatetime = DateTime.Parse(strInDate + " " + strInTime);

                                        string strDisInDate = Convert.ToDateTime(strInDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strInTime).ToString(strTimeFormatDataBase);
                                        string strDisOutDate = Convert.ToDateTime(strOutDate).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strOutTime).ToString(strTimeFormatDataBase);

                                        if (DateTime.Compare(indatetime, outdatetime) > 0)
                                        {
                                            intCheckListCount = 0;
                                            string strErrorMsg = "alert('" + rm.GetString("Alert_InDateandTimeisgreaterthanOutDateandTimefor", ci) + " " + strDisInDate + " " + "And" + " " + strDisOutDate + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }

                                        TimeSpan ts = outdatetime.Subtract(indatetime);
                                        double intDifference = ts.TotalHours;
                                        if (intDifference > 24)
                                        {
                                            intCheckListCount = 0;
                                            string strErrorMsg = "alert('" + rm.GetString("Alert_DifferencebetweenInDateTimeandOutDateTimeshouldnotExceed24Hoursfor", ci) + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strErrorMsg, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }

                                        int intEntryCount = objManualEntry.CheckManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);
                                        if (intEntryCount > 0)
                                        {
                                            intCheckListCount = 0;
                                            string strManualEntryMessage = "alert('" + rm.GetString("Alert_ManualEntryAlreadyhavebeenAddedforthisdurationfor", ci) + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }
                                        int checkPermDiscre = 0;
                                        checkPermDiscre = objManualEntry.CheckPermissionForManualEntry(strEmployeeCodeId, strInDate, strInTime, strOutDate, strOutTime);

                                        if (checkPermDiscre > 0)  // It means Permission Appllication exist for this date
                                        {
                                            intCheckListCount = 0;
                                            string strManualEntryMessage = "alert('" + rm.GetString("Alert_PermissionEntryispresentforthisdurationfor", ci) + "');";
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strManualEntryMessage, true);
                                            BindGrid(0);
                                            btnSave.Focus();
                                            return;
                                        }

                                        DataSet ds = new DataSet();
                                        // Here element 0 of the pair is used both for the device
                                        // lookup and as the In reader.
                                        string[] strarray = dr["InReaderID"].ToString().Split(',');
                                        ds = objDis.SelectMatchingDevice(Convert.ToString(strarray[0].ToString()), "Out");
                                        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["Reader_Id"] != System.DBNull.Value)
                                        {
                                            intReasonId = Convert.ToInt32(ds.Tables[0].Rows[0]["Reader_Id"]);
                                        }
                                        intEmployeeAutoId = Convert.ToInt32(Session["EmpAutoID"]);
                                        if (strInTime != string.Empty)
                                        {
                                            if (Session["ITimeFormat"].ToString() != "hh:mm:ss tt")
                                            {
                                                strInTime = Convert.ToDateTime(strInTime).ToString("hh:mm:ss tt");
                                            }
                                        }
                                        if (strOutTime != string.Empty)
                                        {
                                            if (Session["ITimeFormat"].ToString() != "hh:mm:ss tt")
                                            {
                                                strOutTime = Convert.ToDateTime(strOutTime).ToString("hh:mm:ss tt");
                                            }
                                        }
                                        string strReason = dr["Reason"].ToString();
                                        intInReaderId = Convert.ToInt32(strarray[0]);
                                        // Both lookups were checked as non-empty above, so this
                                        // point is reached only with both names known. The first
                                        // branch then never applies.
                                        if (strPunchTypeCheckingOut == "" || strPunchTypeCheckingIn == "")
                                        {
                                            strInPunchType = "In";
                                            strOutPunchType = "Out";
                                        }
                                        else if (strPunchTypeCheckingOut != "" && strPunchTypeCheckingIn != "")
                                        {
                                            // The name found for the Out reader becomes the In
                                            // punch type, and the name for the In reader becomes
                                            // the Out punch type.
                                            strInPunchType = strPunchTypeCheckingOut;
                                            strOutPunchType = strPunchTypeCheckingIn;
                                        }
                                        else if (strPunchTypeCheckingOut != "" && strPunchTypeCheckingIn == "")
                                        {
                                            strInPunchType = strPunchTypeCheckingOut;
                                            strOutPunchType = "Out";
                                        }
                                        else if (strPunchTypeCheckingOut == "" && strPunchTypeCheckingIn != "")
                                        {
                                            strInPunchType = "In";
                                            strOutPunchType = strPunchTypeCheckingIn;
                                        }
                                        objDis.InsertDiscrepancy(strEmployeeCodeId, strInDate, strInTime, strInPunchType, intInReaderId, strOutDate, strOutTime, strOutPunchType, intReasonId, intEmployeeAutoId, strApprovalStatus, strReason.Trim().Replace("'", "''"));
                                    }
                                    intCheckListCount = 1;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Copies any edits still on screen back into the session set before the grid is reset.
        BindGrid(0);
        // Every failing path returned earlier, so 1 here means the checks passed and the inserts
        // ran.
        if (intCheckListCount == 1)
        {
            grd.DataSource = null;
            grd.DataBind();
            // The stored set is dropped so that a later postback cannot save the same rows again
            // from it.
            Session["DiscrepancyList"] = null;
            btnSave.Visible = false;
            String csText = "";
            csText += "<script language='javascript'>";
            csText = csText + "alert('" + rm.GetString("Alert_DiscrepancyEntrySavedSuccessfully", ci) + "');";
            // After a successful save the page reloads itself, which clears the grid, the checked
            // list and the View flag.
            csText += "location.replace('TA_UI_Transactions_DiscrepancyList.aspx');";
            csText += "</script>";
            // addScriptTags is false because the text already has its own script tags.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", csText, false);
        }
        else
        {
            // Reached when no checked row had complete data.
            string csMessage = "alert('" + rm.GetString("Alert_Enterthemissingfields", ci) + "');";
            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", csMessage, true);
        }
    }
    #endregion
    #region "Back Click"
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Goes to the manual time entry list; the stored set and the tick list in session are not
        // touched.
        Response.Redirect("TA_UI_Transactions_ManualTimeEntryList.aspx");
    }
    #endregion
    #region "gridview page index changing"
    /// <summary>
    /// The order matters: store the ticks of the page being left, rebind for the new page, then
    /// restore that page's ticks.
    /// </summary>
    protected void grd_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        RememberOldValues();
        // The index of the page being left; BindGrid uses it only when it finds a bad value.
        int intSelectedPageIndex = grd.PageIndex;
        grd.PageIndex = e.NewPageIndex;
        // The old index is passed so that a bad value on the page being left is shown on that
        // page.
        BindGrid(intSelectedPageIndex);
        // If BindGrid returned early on a bad value, the page being left is shown again and its
        // stored ticks are applied to it.
        RePopulateValues();
    }
    #endregion
    #region "Bind Gridview"
    /// <summary>
    /// To Bind data to grid
    /// </summary>
    /// <param name="intpageIndex">page index to show when a value is invalid</param>
    protected void BindGrid(int intpageIndex)
    {
        // Any exception in the copy or the rebind is written into the page output.
        try
        {
            string strDateTime = string.Empty;
            string timeformat = Session["ITimeFormat"].ToString();
            // Does the same copy as FillDataset but returns nothing; on a bad value it shows the
            // alert, rebinds at intpageIndex and returns early.
            dsDiscrepancyList = (DataSet)Session["DiscrepancyList"];
            string strInDate = string.Empty;
            string strInTime = string.Empty;
            bool BlnValue = true;
            bool blnValid = true;
            string strInPunchType = string.Empty;
            string strOutDate = string.Empty;
            string strOutTime = string.Empty;
            string strOutPunchType = string.Empty;

            // Only the rows of the page shown before the rebind are copied.
            foreach (GridViewRow gvrow in grd.Rows)
            {
                Label lblClkID = (Label)gvrow.FindControl("lblClkID");
                Label lblDiscrepancyType = (Label)gvrow.FindControl("lblDiscrepancyType");
                TextBox txtInDate = (TextBox)gvrow.FindControl("txtInDate");
                TextBox txtInTime = (TextBox)gvrow.FindControl("txtInTime");
                DropDownList ddlInPunchType = (DropDownList)gvrow.FindControl("ddlInPunchType");
                DropDownList ddlOutPunchType = (DropDownList)gvrow.FindControl("ddlOutPunchType");
                TextBox txtOutDate = (TextBox)gvrow.FindControl("txtOutDate");
                TextBox txtOutTime = (TextBox)gvrow.FindControl("txtOutTime");
                TextBox txtReason = (TextBox)gvrow.FindControl("txtReason");
                Label lblShiftStartTime = (Label)gvrow.FindControl("lblShiftStartTime");
                Label lblShiftEndTime = (Label)gvrow.FindControl("lblShiftEndTime");

                // Rows are matched by CLK_ID exactly as in FillDataset.
                dsDiscrepancyList.Tables[0].DefaultView.RowFilter = "CLK_ID = '" + Convert.ToInt32(lblClkID.Text) + "'";
                if (dsDiscrepancyList.Tables[0].DefaultView.Count > 0)
                {

                    if (lblDiscrepancyType.Text == "I")
                    {
                        strInDate = string.Empty;
                        strInTime = string.Empty;
                        strInPunchType = string.Empty;
                        if (txtInDate.Text != null && txtInDate.Text.Trim() != string.Empty)
                        {
                            BlnValue = true;
                            // Bad values rebind at intpageIndex, so Save, which passes 0, shows
                            // the first page, while paging shows the page being left.
                            BlnValue = CheckDateFormat(gstrDateFormat, txtInDate.Text.Trim());
                            if (BlnValue == false)
                            {
                                strInDate = txtInDate.Text.Trim();
                                strInTime = txtInTime.Text.Trim();
                                string csMessage = "alert('" + rm.GetString("Alert_InValidDate", ci) + "');";
                                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                grd.DataSource = dsDiscrepancyList;
                                grd.PageIndex = intpageIndex;
                                grd.DataBind();
                                foreach (GridViewRow gvrows in grd.Rows)
                                {
                                    if (gvrows.DataItemIndex == gvrow.DataItemIndex)
                                    {
                                        TextBox txtrowInDate = (TextBox)gvrows.FindControl("txtInDate");
                                        txtrowInDate.Text = strInDate;
                                        txtrowInDate.Focus();
                                        TextBox txtrowInTime = (TextBox)gvrows.FindControl("txtInTime");
                                        txtrowInTime.Text = strInTime;
                                    }
                                }
                                // The early return skips the session write and the final rebind.
                                return;
                            }
                            else
                            {
                                if (Session["MDateFormat"].ToString() != "MM/dd/yyyy")
                                {
                                    strInDate = objCommon.DateConvertion(gstrDateFormat, txtInDate.Text.Trim());
                                    strInDate = Convert.ToDateTime(strInDate).ToString("MM/dd/yyyy");
                                }
                                else
                                {
                                    strInDate = txtInDate.Text;
                                }
                            }
                        }
                        dsDiscrepancyList.Tables[0].DefaultView[0]["InDate"] = strInDate;

                        if (txtInTime.Text != null && txtInTime.Text != string.Empty)
                        {
                            
                            BlnValue = CheckTimeFormat(txtInTime.Text.Trim(), Session["ITimeFormat"].ToString());
                            if (BlnValue == false)
                            {
                                strInDate = txtInDate.Text.Trim();
                                strInTime = txtInTime.Text.Trim();
                                string csMessage = "alert('" + rm.GetString("Alert_InValidTime", ci) + "');";
                                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                grd.DataSource = dsDiscrepancyList;
                                grd.PageIndex = intpageIndex;
                                grd.DataBind();
                                foreach (GridViewRow gvrows in grd.Rows)
                                {
                                    if (gvrows.DataItemIndex == gvrow.DataItemIndex)
                                    {
                                        TextBox txtrowInDate = (TextBox)gvrows.FindControl("txtInDate");
                                        txtrowInDate.Text = strInDate;
                                        TextBox txtrowInTime = (TextBox)gvrows.FindControl("txtInTime");
                                        txtrowInTime.Text = strInTime;
                                        txtrowInTime.Focus();
                                    }
                                }
                                return;
                            }
                            else
                            {
                                if (Session["ITimeFormat"].ToString() != "HH:mm:ss")
                                {
                                    strInTime = Convert.ToDateTime(txtInTime.Text.Trim().ToString()).ToString("HH:mm:ss");
                                }
                                else
                                {
                                    strInTime = txtInTime.Text;
                                }
                            }
                        }
                        dsDiscrepancyList.Tables[0].DefaultView[0]["InTime"] = strInTime;
                        // The list text, including "Select", is stored as shown.
                        strInPunchType = ddlInPunchType.SelectedItem.Text;
                        dsDiscrepancyList.Tables[0].DefaultView[0]["InPunchType"] = strInPunchType;
                    }
                    else if (lblDiscrepancyType.Text == "O")
                    {
                        strOutDate = string.Empty;
                        strOutTime = string.Empty;
                        strOutPunchType = string.Empty;
                        if (txtOutDate.Text != null && txtOutDate.Text.Trim() != string.Empty)
                        {
                            BlnValue = true;
                            BlnValue = CheckDateFormat(gstrDateFormat, txtOutDate.Text.Trim());
                            if (BlnValue == false)
                            {
                                strOutDate = txtOutDate.Text.Trim();
                                strOutTime = txtOutTime.Text.Trim();
                                string csMessage = "alert('" + rm.GetString("Alert_InValidDate", ci) + "');";
                                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                grd.DataSource = dsDiscrepancyList;
                                grd.PageIndex = intpageIndex;
                                grd.DataBind();
                                foreach (GridViewRow gvrows in grd.Rows)
                                {
                                    if (gvrows.DataItemIndex == gvrow.DataItemIndex)
                                    {
                                        TextBox txtrowOutDate = (TextBox)gvrows.FindControl("txtOutDate");
                                        txtrowOutDate.Text = strOutDate;
                                        txtrowOutDate.Focus();
                                        TextBox txtrowOutTime = (TextBox)gvrows.FindControl("txtOutTime");
                                        txtrowOutTime.Text = strOutTime;
                                    }
                                }
                                return;
                            }
                            else
                            {
                                if (Session["MDateFormat"].ToString() != "MM/dd/yyyy")
                                {
                                    strOutDate = objCommon.DateConvertion(gstrDateFormat, txtOutDate.Text.Trim());
                                    strOutDate = Convert.ToDateTime(strOutDate).ToString("MM/dd/yyyy");
                                }
                                else
                                {
                                    strOutDate = txtOutDate.Text;
                                }
                            }
                        }
                        dsDiscrepancyList.Tables[0].DefaultView[0]["OutDate"] = strOutDate;

                        if (txtOutTime.Text != null && txtOutTime.Text != string.Empty)
                        {
                            BlnValue = true;
                            BlnValue = CheckTimeFormat(txtOutTime.Text.Trim(), Session["ITimeFormat"].ToString());
                            if (BlnValue == false)
                            {
                                strOutDate = txtOutDate.Text.Trim();
                                strOutTime = txtOutTime.Text.Trim();
                                string csMessage = "alert('" + rm.GetString("Alert_InValidTime", ci) + "');";
                                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                grd.DataSource = dsDiscrepancyList;
                                grd.PageIndex = intpageIndex;
                                grd.DataBind();
                                foreach (GridViewRow gvrows in grd.Rows)
                                {
                                    if (gvrows.DataItemIndex == gvrow.DataItemIndex)
                                    {
                                        TextBox txtrowOutDate = (TextBox)gvrows.FindControl("txtOutDate");
                                        txtrowOutDate.Text = strOutDate;
                                        TextBox txtrowOutTime = (TextBox)gvrows.FindControl("txtOutTime");
                                        txtrowOutTime.Text = strOutTime;
                                        txtrowOutTime.Focus();
                                    }
                                }
                                return;
                            }
                            else
                            {
                                if (Session["ITimeFormat"].ToString() != "HH:mm:ss")
                                {
                                    strOutTime=Convert.ToDateTime(txtOutTime.Text.Trim().ToString()).ToString("HH:mm:ss");
                                }
                                else
                                {
                                    strOutTime = txtOutTime.Text;
                                }
                            }
                        }
                        dsDiscrepancyList.Tables[0].DefaultView[0]["OutTime"] = strOutTime;
                        strOutPunchType = ddlOutPunchType.SelectedItem.Text;
                        dsDiscrepancyList.Tables[0].DefaultView[0]["OutPunchType"] = strOutPunchType;
                    }
                    else if (lblDiscrepancyType.Text == "A")
                    {
                        strInDate = string.Empty;
                        strInTime = string.Empty;
                        strInPunchType = string.Empty;
                        if (txtInDate.Text != null && txtInDate.Text.Trim() != string.Empty)
                        {
                            BlnValue = true;
                            BlnValue = CheckDateFormat(gstrDateFormat, txtInDate.Text.Trim());
                            if (BlnValue == false)
                            {
                                strInDate = txtInDate.Text.Trim();
                                strInTime = txtInTime.Text.Trim();
                                string csMessage = "alert('" + rm.GetString("Alert_InValidDate", ci) + "');";
                                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                grd.DataSource = dsDiscrepancyList;
                                grd.PageIndex = intpageIndex;
                                grd.DataBind();
                                foreach (GridViewRow gvrows in grd.Rows)
                                {
                                    if (gvrows.DataItemIndex == gvrow.DataItemIndex)
                                    {
                                        TextBox txtrowInDate = (TextBox)gvrows.FindControl("txtInDate");
                                        txtrowInDate.Text = strInDate;
                                        txtrowInDate.Focus();
                                        TextBox txtrowInTime = (TextBox)gvrows.FindControl("txtInTime");
                                        txtrowInTime.Text = strInTime;
                                    }
                                }
                                return;
                            }
                            else
                            {
                                if (Session["MDateFormat"].ToString() != "MM/dd/yyyy")
                                {
                                    strInDate = objCommon.DateConvertion(gstrDateFormat, txtInDate.Text.Trim());
                                    strInDate = Convert.ToDateTime(strInDate).ToString("MM/dd/yyyy");
                                }
                                else
                                {
                                    strInDate = txtInDate.Text;
                                }
                            }
                        }
                        dsDiscrepancyList.Tables[0].DefaultView[0]["InDate"] = strInDate;

                        if (txtInTime.Text != null && txtInTime.Text != string.Empty)
                        {
                            BlnValue = CheckTimeFormat(txtInTime.Text.Trim(), Session["ITimeFormat"].ToString());
                            if (BlnValue == false)
                            {
                                strInDate = txtInDate.Text.Trim();
                                strInTime = txtInTime.Text.Trim();
                                string csMessage = "alert('" + rm.GetString("Alert_InValidTime", ci) + "');";
                                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                grd.DataSource = dsDiscrepancyList;
                                grd.PageIndex = intpageIndex;
                                grd.DataBind();
                                foreach (GridViewRow gvrows in grd.Rows)
                                {
                                    if (gvrows.DataItemIndex == gvrow.DataItemIndex)
                                    {
                                        TextBox txtrowInDate = (TextBox)gvrows.FindControl("txtInDate");
                                        txtrowInDate.Text = strInDate;
                                        TextBox txtrowInTime = (TextBox)gvrows.FindControl("txtInTime");
                                        txtrowInTime.Text = strInTime;
                                        txtrowInTime.Focus();
                                    }
                                }
                                return;
                            }
                            else
                            {
                                if (Session["ITimeFormat"].ToString() != "HH:mm:ss")
                                {
                                    strInTime = Convert.ToDateTime(txtInTime.Text.Trim().ToString()).ToString("HH:mm:ss");
                                }
                                else
                                {
                                    strInTime = txtInTime.Text;
                                }
                            }
                        }
                        strInPunchType = ddlInPunchType.SelectedItem.Text;
                        dsDiscrepancyList.Tables[0].DefaultView[0]["InTime"] = strInTime;
                        dsDiscrepancyList.Tables[0].DefaultView[0]["InPunchType"] = strInPunchType;
                        strOutDate = string.Empty;
                        strOutTime = string.Empty;
                        strOutPunchType = string.Empty;
                        if (txtOutDate.Text != null && txtOutDate.Text.Trim() != string.Empty)
                        {
                            BlnValue = true;
                            BlnValue = CheckDateFormat(gstrDateFormat, txtOutDate.Text.Trim());
                            if (BlnValue == false)
                            {
                                strOutDate = txtOutDate.Text.Trim();
                                strOutTime = txtOutTime.Text.Trim();
                                string csMessage = "alert('" + rm.GetString("Alert_InValidDate", ci) + "');";
                                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                grd.DataSource = dsDiscrepancyList;
                                grd.PageIndex = intpageIndex;
                                grd.DataBind();
                                foreach (GridViewRow gvrows in grd.Rows)
                                {
                                    if (gvrows.DataItemIndex == gvrow.DataItemIndex)
                                    {
                                        TextBox txtrowOutDate = (TextBox)gvrows.FindControl("txtOutDate");
                                        txtrowOutDate.Text = strOutDate;
                                        txtrowOutDate.Focus();
                                        TextBox txtrowOutTime = (TextBox)gvrows.FindControl("txtOutTime");
                                        txtrowOutTime.Text = strOutTime;
                                    }
                                }
                                return;
                            }
                            else
                            {
                                if (Session["MDateFormat"].ToString() != "MM/dd/yyyy")
                                {
                                    strOutDate = objCommon.DateConvertion(gstrDateFormat, txtOutDate.Text.Trim());
                                    strOutDate = Convert.ToDateTime(strOutDate).ToString("MM/dd/yyyy");
                                }
                                else
                                {
                                    strOutDate = txtOutDate.Text;
                                }
                            }
                        }
                        dsDiscrepancyList.Tables[0].DefaultView[0]["OutDate"] = strOutDate;

                        if (txtOutTime.Text != null && txtOutTime.Text != string.Empty)
                        {
                            BlnValue = CheckTimeFormat(txtOutTime.Text.Trim(), Session["ITimeFormat"].ToString());
                            if (BlnValue == false)
                            {
                                strOutDate = txtOutDate.Text.Trim();
                                strOutTime = txtOutTime.Text.Trim();
                                string csMessage = "alert('" + rm.GetString("Alert_InValidTime", ci) + "');";
                                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", csMessage, true);
                                grd.DataSource = dsDiscrepancyList;
                                grd.PageIndex = intpageIndex;
                                grd.DataBind();
                                foreach (GridViewRow gvrows in grd.Rows)
                                {
                                    if (gvrows.DataItemIndex == gvrow.DataItemIndex)
                                    {
                                        TextBox txtrowOutDate = (TextBox)gvrows.FindControl("txtOutDate");
                                        txtrowOutDate.Text = strOutDate;
                                        TextBox txtrowOutTime = (TextBox)gvrows.FindControl("txtOutTime");
                                        txtrowOutTime.Text = strOutTime;
                                        txtrowOutTime.Focus();
                                    }
                                }
                                return;
                            }
                            else
                            {
                                if (Session["ITimeFormat"].ToString() != "HH:mm:ss")
                                {
                                    strOutTime = Convert.ToDateTime(txtOutTime.Text.Trim().ToString()).ToString("HH:mm:ss");
                                }
                                else
                                {
                                    strOutTime = txtOutTime.Text;
                                }
                            }
                        }
                        strOutPunchType = ddlOutPunchType.SelectedItem.Text;
                        dsDiscrepancyList.Tables[0].DefaultView[0]["OutTime"] = strOutTime;
                        dsDiscrepancyList.Tables[0].DefaultView[0]["OutPunchType"] = strOutPunchType;
                    }
                    if (txtReason.Text != null && txtReason.Text != string.Empty)
                    {
                        dsDiscrepancyList.Tables[0].DefaultView[0]["Reason"] = txtReason.Text;
                    }
                }
            }
            // The current page index is kept, because only DataSource is replaced here.
            Session["DiscrepancyList"] = dsDiscrepancyList;
            // Rebinding runs RowDataBound for each row, which rebuilds the punch type lists with
            // "Select" chosen; the picked types remain only in the stored set.
            grd.DataSource = dsDiscrepancyList;
            grd.DataBind();
        }
        catch (System.Exception ex)
        {
            Response.Write(ex);
        }
    }
    #endregion
    #region "gridview row databound"
    /// <summary>
    /// Formats each data row for its discrepancy type. "I" and "O" rows open only their own missing
    /// side for editing and fill that side's punch type list from the other side's reader. "A" rows
    /// open all four fields and both lists.
    /// </summary>
    protected void grd_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows are left alone.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            TextBox txtInDate = (TextBox)e.Row.FindControl("txtInDate");
            TextBox txtInTime = (TextBox)e.Row.FindControl("txtInTime");
            TextBox txtOutDate = (TextBox)e.Row.FindControl("txtOutDate");
            TextBox txtOutTime = (TextBox)e.Row.FindControl("txtOutTime");
            DropDownList ddlInPunchType = (DropDownList)e.Row.FindControl("ddlInPunchType");
            DropDownList ddlOutPunchType = (DropDownList)e.Row.FindControl("ddlOutPunchType");
            Label lblInPunchType = (Label)e.Row.FindControl("lblInPunchtype");
            Label lblOutPunchType = (Label)e.Row.FindControl("lblOutPunchtype");
            Label lblInReaderID = (Label)e.Row.FindControl("lblInReader");
            Label lblOutReaderID = (Label)e.Row.FindControl("lblOutReader");
            int dropdownSelectedValue = 0;
            int intSelectedIndex = 0;
            string strpunchType = string.Empty;
            string strDateTime = string.Empty;
            Label lblDiscrepancyType = (Label)e.Row.FindControl("lblDiscrepancyType");
            Label lblShiftStartTime = (Label)e.Row.FindControl("lblShiftStartTime");
            Label lblShiftEndTime = (Label)e.Row.FindControl("lblShiftEndTime");
            Label lblClkDate = (Label)e.Row.FindControl("lblClkDate");
            TextBox txtReason = (TextBox)e.Row.FindControl("txtReason");

            // Each data row must hold this hidden field; a missing one would throw on the Value
            // read.
            HiddenField HiddenField = (HiddenField)e.Row.FindControl("hdnManualEntryAlreadyExists");
            // Rows flagged as already having unprocessed data cannot be ticked, so they can never
            // reach the save loop.
            if (HiddenField.Value == "Yes")
            {
                CheckBox deletethis = (CheckBox)e.Row.FindControl("deletethis");
                deletethis.Enabled = false;
                // The tooltip text is fixed English and is not taken from the resources.
                deletethis.ToolTip = "Un processed data exists for this date";
            }

            Label lblSwipeInDate = (Label)e.Row.FindControl("lblClkDate");
            lblSwipeInDate.Style.Add("Width", "60px");
            if (lblSwipeInDate.Text != "")
            {
                // The date label is shown in the user's format. An empty label is left as it is.
                lblSwipeInDate.Text = Convert.ToDateTime(lblSwipeInDate.Text.ToString()).ToString(Session["MDateFormat"].ToString());
                // Adding the label to cell 3's controls places it in the date column, the one
                // LoadStrings titles with the date header.
                e.Row.Cells[3].Controls.Add(lblSwipeInDate);
            }
            //to chnage time format from hh:mm:ss to HH:mm:ss
            string strDateTimeTimeFormat = string.Empty;
            // Same choice as in Save: only "HH:mm" gives 24-hour cell text, and every other format
            // shows 12-hour text with AM/PM.
            string timeformat1 = Session["ITimeFormat"].ToString();
            if (timeformat1 == "HH:mm")
            {
                strDateTimeTimeFormat = "HH:mm:ss";
            }
            else
            {
                strDateTimeTimeFormat = "hh:mm:ss tt";
            }

            // For "I" and "O" rows the side that is not missing comes from a recorded punch. It is
            // parsed without an empty check, so that value must be present.
            if (lblDiscrepancyType.Text != "A")
            {
                // For an "I" row the In date box is opened for editing and gets the client date
                // picker.
                if (lblDiscrepancyType.Text == "I")
                {
                    txtReason.ReadOnly = false;
                    txtReason.CssClass = "form-control";
                    txtInDate.ReadOnly = false;
                    txtInDate.CssClass = "form-control";
                    // The picker receives the date format from Hidden1 and the box's client id.
                    txtInDate.Attributes.Add("onmouseover", "javascript:return DynamicDatePicker('" + Hidden1.Value + "','" + txtInDate.ClientID + "')");
                    if (e.Row != null)
                    {
                        if (txtInDate.Text != null && txtInDate.Text != string.Empty)
                        {
                            // A stored MM/dd/yyyy date is parsed and shown in the user's pattern;
                            // an empty box stays empty.
                            txtInDate.Text = Convert.ToDateTime(txtInDate.Text.ToString()).ToString(Session["MDateFormat"].ToString());
                        }
                    }
                }
                else
                {
                    // For an "O" row the recorded In date is only reformatted; its ReadOnly
                    // setting is not changed here.
                    txtInDate.Text = Convert.ToDateTime(txtInDate.Text.ToString()).ToString(Session["MDateFormat"].ToString());
                }
                if (lblDiscrepancyType.Text == "I")
                {
                    txtReason.ReadOnly = false;
                    txtReason.CssClass = "form-control";
                    txtInTime.ReadOnly = false;
                    txtInTime.CssClass = "form-control";
                    txtInTime.Attributes.Add("onmouseover", "javascript:return DynamicDatePickerForTime('" + hiddenTime.Value + "','" + txtInTime.ClientID + "')");
                    if (e.Row != null)
                    {
                        if (txtInTime.Text != null && txtInTime.Text != string.Empty)
                        {
                            // Example: a stored "14:30:00" shows as "02:30:00 PM" for a 12-hour
                            // user.
                            txtInTime.Text = Convert.ToDateTime(txtInTime.Text).ToString(strDateTimeTimeFormat);
                        }
                    }
                }
                else
                {
                    // For an "O" row the recorded In time is locked and given an input mask
                    // attribute.
                    txtInTime.ReadOnly = true;
                    txtInTime.Attributes.Add("data-mask", "");
                    txtInTime.Attributes.Add("data-inputmask", "'alias':'" + strTimeFormat + "'");
                    // The recorded time is parsed without an empty check, so it must be present.
                    txtInTime.Text = Convert.ToDateTime(txtInTime.Text).ToString(strDateTimeTimeFormat);
                    txtInTime.Style.Add("height", "23px");
                }
                if (lblDiscrepancyType.Text == "I")
                {
                    txtReason.ReadOnly = false;
                    txtReason.CssClass = "form-control";
                    ddlInPunchType.Visible = true;
                    ddlInPunchType.CssClass = "form-control select2";
                    ddlInPunchType.Style.Add("min-width", "100px");
                    strpunchType="In";
                    // In punch types are looked up by the Out reader of the same row, and Out
                    // punch types by the In reader.
                    DataSet dsInPunchType = objDis.LoadingPunchTypes(lblOutReaderID.Text, strpunchType);
                    // Items get PunchType as text and PunchType_Id as value; the save steps read
                    // only the text and split it at '-'.
                    ddlInPunchType.DataTextField = "PunchType";
                    ddlInPunchType.DataValueField = "PunchType_Id";
                    ddlInPunchType.DataSource = dsInPunchType;
                    ddlInPunchType.DataBind();
                    // "Select" at index 0 is the sentinel that the save checks compare against.
                    ddlInPunchType.Items.Insert(0, "Select");
                    ddlInPunchType.SelectedIndex = 0;
                    foreach (ListItem item in ddlInPunchType.Items)
                        item.Attributes.Add("title", item.Text);
                }
                else
                {
                    lblInPunchType.Visible = true;
                }
                if (lblDiscrepancyType.Text == "O")
                {
                    txtReason.ReadOnly = false;
                    txtReason.CssClass = "form-control";
                    txtOutDate.ReadOnly = false;
                    txtOutDate.CssClass = "form-control";
                    txtOutDate.Attributes.Add("onmouseover", "javascript:return DynamicDatePicker('" + Hidden1.Value + "','" + txtOutDate.ClientID + "')");
                    if (e.Row != null)
                    {
                        if (txtOutDate.Text != null && txtOutDate.Text != string.Empty)
                        {
                            txtOutDate.Text = Convert.ToDateTime(txtOutDate.Text.ToString()).ToString(Session["MDateFormat"].ToString());
                        }
                    }
                }
                else
                {
                    // For an "I" row the recorded Out date is shown in the user's pattern.
                    txtOutDate.Text = Convert.ToDateTime(txtOutDate.Text.ToString()).ToString(Session["MDateFormat"].ToString());
                }
                if (lblDiscrepancyType.Text == "O")
                {
                    txtReason.ReadOnly = false;
                    txtReason.CssClass = "form-control";
                    txtOutTime.ReadOnly = false;
                    txtOutTime.CssClass = "form-control";
                    txtOutTime.Attributes.Add("onmouseover", "javascript:return DynamicDatePickerForTime('" + hiddenTime.Value + "','" + txtOutTime.ClientID + "')");
                    if (e.Row != null)
                    {
                        if (txtOutTime.Text != null && txtOutTime.Text != string.Empty)
                            txtOutTime.Text = Convert.ToDateTime(txtOutTime.Text).ToString(strDateTimeTimeFormat);
                    }
                }
                else
                {
                    txtOutTime.ReadOnly = true;
                    txtOutTime.Text = Convert.ToDateTime(txtOutTime.Text).ToString(strDateTimeTimeFormat);
                }
                if (lblDiscrepancyType.Text == "O")
                {
                    ddlOutPunchType.Visible = true;
                    ddlOutPunchType.CssClass = "form-control select2";
                    ddlOutPunchType.Style.Add("min-width", "100px");
                    txtReason.ReadOnly = false;
                    txtReason.CssClass = "form-control";
                    strpunchType = "Out";
                    // The Out list for an "O" row is filled from the In reader of the same row.
                    DataSet dsOutPunchType = objDis.LoadingPunchTypes(lblInReaderID.Text, strpunchType);
                    ddlOutPunchType.DataTextField = "PunchType";
                    ddlOutPunchType.DataValueField = "PunchType_Id";
                    ddlOutPunchType.DataSource = dsOutPunchType;
                    ddlOutPunchType.DataBind();
                    ddlOutPunchType.Items.Insert(0, "Select");
                    ddlOutPunchType.SelectedIndex = 0;
                    foreach (ListItem item in ddlOutPunchType.Items)
                        item.Attributes.Add("title", item.Text);
                }
                else
                {
                    lblOutPunchType.Visible = true;
                }
            }
            else  if (lblDiscrepancyType.Text == "A")
            {
                // An absence row gets every box opened and both lists filled, since neither side
                // is recorded.
                txtReason.ReadOnly = false;
                txtReason.CssClass = "form-control";
                txtInDate.ReadOnly = false;
                txtInDate.CssClass = "form-control";
                txtInDate.Attributes.Add("onmouseover", "javascript:return DynamicDatePicker('" + Hidden1.Value + "','" + txtInDate.ClientID + "')");
                if (e.Row != null)
                {
                    if (txtInDate.Text != null && txtInDate.Text != string.Empty)
                    {
                        txtInDate.Text = Convert.ToDateTime(txtInDate.Text.ToString()).ToString(Session["MDateFormat"].ToString());
                    }
                }
                txtInTime.ReadOnly = false;
                txtInTime.CssClass = "form-control";
                txtInTime.Attributes.Add("onmouseover", "javascript:return DynamicDatePickerForTime('" + hiddenTime.Value + "','" + txtInTime.ClientID + "')");
                if (e.Row != null)
                {
                    if (txtInTime.Text != null && txtInTime.Text != string.Empty)
                    {
                        txtInTime.Text = Convert.ToDateTime(txtInTime.Text).ToString(strDateTimeTimeFormat);
                    }
                }
                txtOutDate.ReadOnly = false;
                txtOutDate.CssClass = "form-control";
                txtOutDate.Attributes.Add("onmouseover", "javascript:return DynamicDatePicker('" + Hidden1.Value + "','" + txtOutDate.ClientID + "')");
                if (e.Row != null)
                {
                    if (txtOutDate.Text != null && txtOutDate.Text != string.Empty)
                    {
                        txtOutDate.Text = Convert.ToDateTime(txtOutDate.Text.ToString()).ToString(Session["MDateFormat"].ToString());
                    }
                }
                txtOutTime.ReadOnly = false;
                txtOutTime.CssClass = "form-control";
                txtOutTime.Attributes.Add("onmouseover", "javascript:return DynamicDatePickerForTime('" + hiddenTime.Value + "','" + txtOutTime.ClientID + "')");
                if (e.Row != null)
                    if (txtOutTime.Text != null && txtOutTime.Text != string.Empty)
                        txtOutTime.Text = Convert.ToDateTime(txtOutTime.Text).ToString(strDateTimeTimeFormat);
                ddlOutPunchType.Visible = true;
                ddlOutPunchType.CssClass = "form-control select2";
                ddlOutPunchType.Style.Add("min-width", "100px");
                strpunchType = "Out";
                // Absence rows have no reader of their own, so this fixed id is passed for the
                // list lookup.
                DataSet dsdropOutPunchType = objDis.LoadingPunchTypes("18000000", strpunchType);
                ddlOutPunchType.DataTextField = "PunchType";
                ddlOutPunchType.DataValueField = "PunchType_Id";
                ddlOutPunchType.DataSource = dsdropOutPunchType;
                ddlOutPunchType.DataBind();
                ddlOutPunchType.Items.Insert(0, "Select"); 
                ddlOutPunchType.SelectedIndex = 0;
                foreach (ListItem item in ddlOutPunchType.Items)
                    item.Attributes.Add("title", item.Text);
                ddlInPunchType.Visible = true;
                ddlOutPunchType.CssClass = "form-control select2";
                ddlOutPunchType.Style.Add("min-width", "100px");
                strpunchType = "In";
                // The In list is loaded the same way, with "In" as the punch direction.
                DataSet dsdropInPunchType = objDis.LoadingPunchTypes("18000000", strpunchType);
                ddlInPunchType.DataTextField = "PunchType";
                ddlInPunchType.DataValueField = "PunchType_Id";
                ddlInPunchType.DataSource = dsdropInPunchType;
                ddlInPunchType.DataBind();
                ddlInPunchType.Items.Insert(0, "Select");
                ddlInPunchType.SelectedIndex = 0;
                foreach (ListItem item in ddlInPunchType.Items)
                    item.Attributes.Add("title", item.Text);
                
            }
        }
    }
    #endregion
    #region "FindControlRecursive"
    /// <summary>
    /// Depth-first search starting at Root itself. Returns the first control whose ID matches, or
    /// null.
    /// </summary>
    public Control FindControlRecursive(Control Root, string Id)
    {
        // IDs are compared with ==, so the match is exact and case-sensitive.
        if (Root.ID == Id)
            return Root;
        // Children are searched in collection order, each subtree fully before the next sibling.
        foreach (Control Ctl in Root.Controls)
        {
            Control FoundCtl = FindControlRecursive(Ctl, Id);
            if (FoundCtl != null)
                return FoundCtl;
        }
        return null;
    }
    #endregion
    #region "Row Created"
    protected void grd_OnRowCreated(object sender, GridViewRowEventArgs e)
    {
        // No action is taken for pager rows.
        if (e.Row.RowType == DataControlRowType.Pager)
        {
        }
        // Rows whose state includes Edit or Selected carry combined flags, fail both equality
        // tests and are not wired.
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate))
        {
            // Each row's checkbox is wired to the header "checkall" box through the ChildClick
            // script. This needs the header row to exist before data rows are created.
            CheckBox chkAllocDelete = (CheckBox)e.Row.Cells[0].FindControl("deletethis");
            // grd.HeaderRow must already exist when data rows are created.
            CheckBox chkHeaderAllocDelete = (CheckBox)grd.HeaderRow.FindControl("checkall");
            // The header box's rendered client id is written into the script, so the client
            // function can find that box.
            chkAllocDelete.Attributes["onclick"] = string.Format("javascript:ChildClick(this,'{0}');", chkHeaderAllocDelete.ClientID);
        }
    }
    #endregion
    #region "RadioButtonList SelectedIndexChanged"
    /// <summary>
    /// Changing the punch type mode clears the grid and hides Save, so the user must click View
    /// again.
    /// </summary>
    protected void rbtn_WithoutPunchtype_CheckedChanged(object sender, EventArgs e)
    {
        grd.DataSource = null;
        grd.DataBind();
        btnSave.Visible = false;
    }
    /// <summary>
    /// Does the same reset as the other radio's handler.
    /// </summary>
    protected void rbtn_WithPunchtype_CheckedChanged(object sender, EventArgs e)
    {
        grd.DataSource = null;
        grd.DataBind();
        btnSave.Visible = false;
    }
    #endregion
}
