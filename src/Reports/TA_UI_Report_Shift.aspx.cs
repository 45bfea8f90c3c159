/*
 * Serves a shift report page that localizes its labels, checks view rights and fills the category,
 * type, designation and shift lists. On every request it converts the from date in the text box
 * from the session's display format into strFromdate. View either opens the report viewer with the
 * filters in its query string or, for the second report type, first stores nearest-shift data in
 * session. Export builds an .xls with NPOI from the same data, and GetData merges permanent
 * shifts, temporary shifts and unallocated employees into dtPermanentShift, which View and Export
 * both use. When opened for scheduling, btnSave_Click sends the filters to the parent page as
 * name=value pairs, and IDTest1_Click reads such a string back by position.
 */
using System;
using System.Data;

using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;

using BusinessAccessLayer;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;

using NPOI.SS.UserModel;
using NPOI.SS.Util;


using System.IO; 

public partial class Reports_TA_UI_Report_Shift : Base.BasePage
{
    /// <summary>
    /// Used for two checks: UserRights reads view rights through it, and Page_Load asks it whether
    /// the session's user group is an individual user.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Replaced on every request by UserRights with the rights row for this page; only its first
    /// table and first row are read.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();


    HeaderInformation hdrTable = new HeaderInformation();
    /// <summary>
    /// Every report query on the page goes through this object: the employee list, the per-day
    /// shift lookup, the permanent and temporary shift sets, the organization header and the
    /// nearest-shift data.
    /// </summary>
    GetReports rptEmp = new GetReports();
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    Rpt_Common rptcommon = new Rpt_Common();
    /// <summary>
    /// Set in Page_Load on every request before any click handler runs; a value of 1 or more makes
    /// GetData, View, Save and Export use the session's own employee code and ignore the name, id
    /// and level filters.
    /// </summary>
    int intIndividualUser = 0;
    /// <summary>
    /// Stays "0" unless Session["ReportsBasedOn"] exists and is not "False", in which case it takes
    /// Session["EmpAutoID"]. Handlers convert it with Convert.ToInt64, so it must hold a number.
    /// </summary>
    string strEmpAutoId = "0"; 
    /// <summary>
    /// Filled by GetData; Export checks its row count right after calling GetData, so it is only
    /// meaningful within the request that built it.
    /// </summary>
    DataTable dtPermanentShift = new DataTable();

    /// <summary>
    /// Created in Page_Load from the session language before LoadStrings. Click handlers run after
    /// Page_Load, so every later rm.GetString call sees this instance.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    /// <summary>
    /// Holds the from date after objCommon.DateConvertion has turned it from the session format
    /// into a string that DateTime.Parse reads in GetData and ValidateFromDate.
    /// </summary>
    private string strFromdate;
    private string gstrDateFormat;
    private bool blnCheckDataExits;

    protected override void Page_Load(Object sender, EventArgs e)
    {
        // The base page's load logic runs first, before any session values are read here.
        base.Page_Load(sender,e);
       
        String rsrcstr;
        string strMessage;

        if (!Page.IsPostBack)
        {
            // Runs only on the first request, not on postbacks.
            CheckPages(0);
        }

        String active_language;
        active_language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the language string held in session, and the resources are
        // looked up in the App_GlobalResources assembly, so each language needs its own resource
        // set under that name.
        rm = new ResourceManager(active_language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        // The site map provider name is taken per session, so the breadcrumb follows the user's
        // setting.
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // LoadStrings needs rm and ci, so it must come after them. It writes to Items[0] of
        // several lists and Items[1] and Items[2] of ddlGender, which must already exist when it
        // runs.
        LoadStrings(ci);
        rsrcstr = "";
        // Passes localized alert texts to client functions; each text goes inside single quotes in
        // the script.
        rsrcstr += "<script language='javascript'>";
        rsrcstr += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        rsrcstr += "SetAlertMessages('" + rm.GetString("Alert_EnterValidFromDate", ci) + "');";
        // SetAlertCheckDate takes its texts by position: this call passes sixteen, some of them
        // twice, so the client function's parameter order must match this sequence.
        rsrcstr += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci);
        rsrcstr += "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci);
        rsrcstr += "','" + rm.GetString("Alert_Invalidyearentry", ci);
        rsrcstr += "','" + rm.GetString("Alert_Invalidmonthentry", ci);
        rsrcstr += "','" + rm.GetString("Alert_Invaliddateentry", ci);
        rsrcstr += "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci);
        rsrcstr += "','" + rm.GetString("Alert_Entertime", ci);
        rsrcstr += "','" + rm.GetString("Alert_Invalidvalueforhours", ci);
        rsrcstr += "','" + rm.GetString("Alert_Invalidvalueforminites", ci);
        rsrcstr += "','" + rm.GetString("Alert_Invalidtimeformat1", ci);
        rsrcstr += "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci);
        rsrcstr += "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci);
        rsrcstr += "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci);
        rsrcstr += "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci);
        rsrcstr += "','" + rm.GetString("Alert_Invalidvalueforhours", ci);
        rsrcstr += "','" + rm.GetString("Alert_Invalidvalueforminites", ci);
        rsrcstr += "');";
        rsrcstr += "</script>";

        // Registered under a fixed key, so the alert setup script is emitted once per response.
        Page.RegisterStartupScript("SetAlertMessages", rsrcstr);


        // Runs on every request, postbacks included; without a rights row it redirects and the
        // rest of the page does not run.
        UserRights();  //To verify from database for user rights
        
        if (!IsPostBack)
        {
            if (Request.QueryString["Source"] != null)
            {
                // With Source=Email the page runs in save mode: the menu blocks are hidden by
                // their client ids, the save row replaces the view row, and Page_PreInit has
                // already switched to the popup master. Any other Source value changes nothing
                // here.
                if (Request.QueryString["Source"].ToString() == "Email")  //for Mail support
                {
                    //To Close All other Divs during View of Report
                    string strscript;
                    strscript = "";
                    strscript += "<script language='javascript'>";
                    strscript += "document.getElementById('ctl00_TA_uc_MainMenu1_divMenu').style.display = 'none';";
                    strscript += "document.getElementById('ctl00_TA_uc_MainMenu1_Div1').style.display = 'none';";
                    strscript += "document.getElementById('ctl00_TA_uc_MainMenu1_Div2').style.display = 'none';";
                    strscript += "document.getElementById('ctl00_TA_uc_MainMenu1_Div3').style.display = 'none';";
                    strscript += "</script>";
                    Page.RegisterStartupScript("Script", strscript);
                    trSave.Visible = true;
                    trView.Visible = false;
                    IDTest1.Visible = false;
                }
            }
            else
            {
                // Without a Source value, the client element with id
                // ctl00_BodyContentPH_Modifylevel is hidden once the page loads.
                string strScript;
                strScript = "";
                strScript += "<script language='javascript'>";
                strScript += "document.getElementById('ctl00_BodyContentPH_Modifylevel').style.display = 'none';";
                strScript += "</script>";
                Page.RegisterStartupScript("Script", strScript);
                IDTest1.Visible = false;
            }
            // A ScheduleId makes the client call GethiddenValue and shows IDTest1, whose click
            // handler reads the saved filter string from hdnReportFilters.
            if (Request.QueryString["ScheduleId"] != null)
            {
                strMessage = hdnReportFilters.Value;
                rsrcstr = "<script language='javascript' type='text/javascript'>";
                rsrcstr += "GethiddenValue();";
                rsrcstr += " </script>";

                this.RegisterStartupScript("setScript", rsrcstr);
                IDTest1.Visible = true;

            }
            // Both hidden fields give the client script the session's IDateFormat on first load;
            // view state keeps them on postbacks.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            Hidden2.Value = Convert.ToString(Session["IDateFormat"]);

            // The lists are bound only on first load; on postbacks their items and selections come
            // back from view state.
            BindingEmployeeCategoryandType();
            FillDesignation();
            fillShift();
            // Designation tooltips are set again at PreRender because item attributes are not kept
            // in view state across postbacks.
            ddlDesignation.PreRender += new EventHandler(LB_PreRender);
            // The start date from objCommon is formatted with MDateFormat, the same format that
            // DateConvertion later reads back; a missing MDateFormat in session throws here.
            txtFromDate.Text = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(Session["MDateFormat"].ToString());

            // The stored level is cleared on first load, so an organization level picked on
            // another page does not carry over into this one.
            if (Session["parentLevelId"] != null || Convert.ToInt16(Session["parentLevelId"]) != 0)
            {
                Session["parentLevelId"] = null;
            }
            // Passes the menu name and the same id 44 that UserRights uses for the rights check.
            objCommon.menu("ShiftReports", "44");


        }

        // Individual users see only their own data, so the employee filters and the card filter
        // are hidden on every request.
        intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
        // Clearing PlaceHolderShift removes whatever it holds for this request, so it has to be
        // done on every request, not only on the first.
        if (intIndividualUser >= 1)
        {
            PlaceHolderShift.Controls.Clear();
            divEmployeeDetails.Visible = false;
            lblEmpSwipe.Visible = false;
            txtSwipeCard.Visible = false;
        }

        // strFromdate is refreshed on every request from the text box and converted from the
        // session's display format, so click handlers can rely on it.
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        strFromdate = txtFromDate.Text;
        // An empty text box gives an empty string to DateConvertion; the handlers check
        // txtFromDate.Text before using strFromdate.
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        // The name is compared with the exact string Page_PreInit assigns, so both must stay the
        // same for the header to be hidden.
        if (this.Page.MasterPageFile.ToString() == "TA_Popup_Report_MasterPage.master")
        {
            conHeader.Visible = false;
        }


    }

    /// <summary>
    /// Values are URL-encoded and then escaped for a JavaScript string, because they are placed
    /// inside a quoted window.open URL in generated script.
    /// </summary>
    private static string JsQueryValue(object value)
    {
        // Convert.ToString turns null into an empty string, so a missing session value gives an
        // empty parameter. For example, "A B" becomes "A+B" after URL encoding, and
        // JavaScriptStringEncode then escapes any quote or backslash so the text cannot close the
        // script string.
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Convert.ToString(value)));
    }

    /// <summary>
    /// Requests opened from an email link use the popup master page; Page_Load checks the master
    /// file name to hide the page header in that case.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {

        // The master page can only be changed in PreInit; setting it later in the life cycle
        // throws.
        if (Request.QueryString["Source"] != null)  //If the page comes from Email
            Page.MasterPageFile = "TA_Popup_Report_MasterPage.master";
    }

    /// <summary>
    /// Binds designations with TitleName as text and TitleId as value. An empty first table leaves
    /// only the items from markup, but they still get tooltips.
    /// </summary>
    private void FillDesignation()
    {
        DataSet ds = new DataSet();
        ds = objEmployee.select_CommonDesignation();

        if (ds != null)
        {
            // Tables[0] is read without checking the table count, so the data set must hold at
            // least one table.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlDesignation.DataSource = ds;
                ddlDesignation.DataTextField = "TitleName";
                ddlDesignation.DataValueField = "TitleId";

                ddlDesignation.DataBind();
            }

            // Disposing the data set after DataBind does not affect the list, because the loop
            // below reads only the list items.
            ds.Dispose();
            foreach (ListItem item in ddlDesignation.Items)
            {
                // The title attribute gives each option a tooltip with its full text; attributes
                // are not saved in view state, which is why LB_PreRender sets them again.
                item.Attributes.Add("title", item.Text);
            }
        }
    }
    /// <summary>
    /// Fills the category and type lists the same way as FillDesignation, each with its own query,
    /// text field and value field.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        DataSet ds = new DataSet();
        // An empty string is passed as the filter to both queries.
        ds = objEmployee.SelectCategoryDetailsEmployee("");

        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = ds;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";

                ddlEmpCatagory.DataBind();
            }

            ds.Dispose();
            foreach (ListItem item in ddlEmpCatagory.Items)
            {
                item.Attributes.Add("title", item.Text);
            }

        }

        DataSet ds1 = new DataSet();
        ds1 = objEmployee.SelectTypeDetailsEmployee("");

        if (ds1 != null)
        {
            if (ds1.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = ds1;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";

                ddlEmpType.DataBind();
            }

            ds1.Dispose();


            foreach (ListItem item in ddlEmpType.Items)
            {
                item.Attributes.Add("title", item.Text);
            }

        }
    }
    /// <summary>
    /// Accepts only a from date on or before today; a future date shows an alert and fails
    /// validation. Parse errors are swallowed and leave IsValid unchanged.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            gstrDateFormat = Session["MDateFormat"].ToString();
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

            // Both dates are compared at midnight through TimeSpan.Days, which counts whole days.
            // With a from date of tomorrow, i is 1 and validation fails; with today or any earlier
            // day, i is 0 or less and it passes.
            DateTime tDate = System.Convert.ToDateTime(DateTime.Today.Date);
            // DateTime.Parse uses the thread culture, so DateConvertion's output has to be
            // readable in that culture or the catch below leaves IsValid unchanged.
            DateTime FDate = DateTime.Parse(strFromdate);

            TimeSpan ts = FDate.Subtract(tDate);
            int i = (int)ts.Days;

            if (i <= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Alert_EnterValidFromDate", ci));
                e.IsValid = false;
            }

        }
        catch
        {

        }
    }


    /// <summary>
    /// Sets all visible captions from resources on every request, so a change of the session
    /// language shows up on the next postback.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {

        // Two non-breaking spaces put a gap before the caption on the button.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lblShiftReport.Text = rm.GetString("Reports_Shift_ShiftReport", ci);
        lblTimePeriod.Text = rm.GetString("ShiftDate", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
      
        lblShift.Text = rm.GetString("Menu_Reports_Shift", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
       
        reqFromDate.ErrorMessage = rm.GetString("Alert_PleaseselectFromDate", ci);
        

        // Only the first item's text is replaced, so the placeholder keeps its markup value while
        // showing the localized "Select" caption.
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);

        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        // Gender has exactly three fixed items in this order: both, male, female; their values are
        // not changed here and are sent as the gender filter.
        ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci);
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);

        ddlDesignation.Items[0].Text = rm.GetString("ExportData_All", ci);

        lblFilter.Text = rm.GetString("lblFilter", ci);
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);
        btn_Export.Text = "&nbsp;&nbsp;" + rm.GetString("btn_ExporttoExcel", ci);


        // The report type list must hold at least two items; View, Export and ExportExcel check
        // Items[0].Selected to tell the two report types apart.
        rbReportType.Items[0].Text = rm.GetString("ShiftReportReportType1", ci);
        rbReportType.Items[1].Text = rm.GetString("ShiftReportReportType2", ci);
        lblReportType.Text = rm.GetString("EmployeeInOutReportType", ci);
    }

    /// <summary>
    /// Without a rights row for page 44, the user is sent back to the reports landing page; an
    /// explicit viewPrv other than 1 hides the View button.
    /// </summary>
    private void UserRights() //To verify from database for user rights
    {
        // Asks for the viewPrv right of page 44 for the session's user group; a missing
        // userGroup_Id converts to 0.
        ds_Checkuser = objCheckUser.checkRights(44, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");

        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {

            // A DBNull viewPrv goes to the else branch and keeps the button visible. For example,
            // viewPrv 0 hides View, while 1 or NULL shows it.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && !(Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1))
            {
                btn_View.Visible = false;

            }
            else
            {

                btn_View.Visible = true;
            }

        }
        else
        {
            // Response.Redirect with one argument ends the response, so nothing after this line
            // runs for the request.
            Response.Redirect("ReportsLandingPage.aspx");

        }
    }

    private void LB_PreRender(Object sender, EventArgs e)
    {

        // Re-adds the title attribute just before render, after any postback handlers that may
        // have changed the designation list.
        foreach (ListItem item in ddlDesignation.Items)
        {
            item.Attributes.Add("title", item.Text);
        }
    }

    /// <summary>
    /// A stored shift named "No Shift" is shown with its localized caption, and an "All" item with
    /// value 0 is always inserted first, even when no shifts are returned.
    /// </summary>
    public void fillShift()
    {

        ShiftEvenData objshift = new ShiftEvenData();
        DataSet ds_Shift = new DataSet();
        string isContainShift = string.Empty;

        // The shift query is limited by the session's user group and level rights; a missing
        // LevelRights throws at ToString.
        ds_Shift = objshift.SelectShift(Convert.ToString(Session["UserGroupName"]), Session["LevelRights"].ToString(), 0);
        foreach (DataRow dRow in ds_Shift.Tables[0].Rows)
        {
            // Only the exact text "No Shift" is replaced; all other shift names are shown as
            // stored.
            switch (dRow["Shift_Name"].ToString())
            {
                case "No Shift":
                    dRow["Shift_Name"] = rm.GetString("Caption_NoShift", ci);
                    break;
            }
        }
        // With an empty result the list keeps its markup items, and the "All" item is still
        // inserted in front of them.
        if (ds_Shift.Tables[0].Rows.Count > 0)
        {
            ddlShift.DataSource = ds_Shift;
            ddlShift.DataTextField = "Shift_Name";
            ddlShift.DataValueField = "Shift_Id";
            ddlShift.DataBind();
        }
        

        ListItem item = new ListItem();
        item.Value = "0";
        item.Text = rm.GetString("ExportData_All", ci); 
        // The "All" item has value 0, and GetData and the View handler pass that value as the
        // shift filter, so 0 stands for no shift filter.
        ddlShift.Items.Insert(0, item);

        foreach (ListItem itemDdl in ddlShift.Items)
        {
            itemDdl.Attributes.Add("title", itemDdl.Text);
        }

    }

    /// <summary>
    /// Builds dtPermanentShift for the shift-allocation report: permanent shifts, overridden by
    /// temporary shifts, plus employees with no shift for the chosen day. It uses strFromdate as
    /// set in Page_Load, so a from date must be present.
    /// </summary>
    public void GetData()
    {
        Int32 empcatagory = 0;
        Int32 emptype = 0;
        string strempname = "";
        // strempname holds the swipe card text with single quotes doubled; it is passed as the
        // card filter to each query below.
        strempname = txtSwipeCard.Text.ToString().Trim().Replace("'", "''");

        string dtFromDate = "";
        // If the box is empty, dtFromDate stays empty and DateTime.Parse in the loop below throws
        // as soon as there is one employee row.
        if (txtFromDate.Text != "") dtFromDate = strFromdate;

        if (Session["ReportsBasedOn"] != null)
        {
            if (Convert.ToString(Session["ReportsBasedOn"]) == "False")
            {
                strEmpAutoId = "0";
            }
            else
            {
                strEmpAutoId = Convert.ToString(Session["EmpAutoID"]);
            }
        }

        //Code for employee category
        if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
        {
            empcatagory = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
        }
        else
        {
            empcatagory = 0;
        }

        //Code for employee type
        if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
        {
            emptype = Convert.ToInt32(ddlEmpType.SelectedValue);
        }
        else
        {
            emptype = 0;
        }

        int sh = 0;

        // Convert.ToInt16 limits shift ids to 32767; a larger value throws an OverflowException.
        sh = Convert.ToInt16(ddlShift.SelectedValue);

        string strEmployeeName, level, strEmpID;

        strEmployeeName = string.Empty;  
        level = string.Empty;
        strEmpID = string.Empty; 
        
        // Individual users are filtered only by their own employee code; level and name stay
        // empty.
        if (intIndividualUser >= 1)
        {
            level = string.Empty;
            strEmployeeName = string.Empty;        
            strEmpID = Session["EmployeeCodeId"].ToString();
        }
        else
        {
            strEmpID = txtEmployeeId.Text.Trim().ToString();
            strEmployeeName = txtEmployeeName.Text.Replace("'", "''");
            // Expands the chosen parent level into the level string, within the session's level
            // rights, that the queries take as their level filter.
            level = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
            
        }
      
        DataSet dTable = new DataSet();
        // The employee list is pulled for today's date, not the chosen shift date, and rows
        // flagged Report_Exclude are filtered out before the per-employee shift lookup.
        dTable = rptEmp.SelectEmployeeShiftNotAlloc("", System.DateTime.Now.ToShortDateString(), strEmpID, 0, strEmployeeName, level, empcatagory, emptype, "Active", Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strempname, Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, Convert.ToInt64(strEmpAutoId));
        // Filtering through DefaultView and copying with ToTable leaves only the non-excluded
        // rows; the original table is then replaced so later loops see the filtered set.
        dTable.Tables[0].DefaultView.RowFilter = "Report_Exclude = False";
        DataTable dsEmp = new DataTable();
        dsEmp = dTable.Tables[0].DefaultView.ToTable();
        dTable.Tables.Clear();
        dTable.Tables.Add(dsEmp);


        string trDate;
        int iShiftExists;
        trDate = string.Empty;
        iShiftExists = 0;
        // Collects employees with no shift for the chosen day; its columns match the ones GetData
        // later copies into dtPermanentShift.
        DataTable DsNotAllocated = new DataTable();
        DsNotAllocated.TableName = "dtShiftNotAllocated";
        DataColumn column; 

        // ShiftId and EmployeeId are typed Int32 so the EmployeeId RowFilter comparisons below
        // work; the other columns are strings.
        column = new DataColumn("ShiftId", System.Type.GetType("System.Int32"));
         DsNotAllocated.Columns.Add(column);

         column = new DataColumn("EmployeeId", System.Type.GetType("System.Int32"));
         DsNotAllocated.Columns.Add(column);

         column = new DataColumn("Employee_Code_Id");
         DsNotAllocated.Columns.Add(column);

         column = new DataColumn("Shift_ShortName");
         DsNotAllocated.Columns.Add(column);

         column = new DataColumn("empname");
         DsNotAllocated.Columns.Add(column);


         column = new DataColumn("name");
         DsNotAllocated.Columns.Add(column);

         column = new DataColumn("TitleName");
         DsNotAllocated.Columns.Add(column);

         column = new DataColumn("Gender");
         DsNotAllocated.Columns.Add(column);

        DataRow dRow;
        // This makes one database call per active employee, so the number of queries grows with
        // the size of the employee list.
        foreach (DataRow drEmp in dTable.Tables[0].Rows)
        {

            // The shift column name is built from the day of the month, e.g. a from-date of the
            // 7th gives "Day7Shift"; year and month are passed separately to pick the monthly row.
            trDate = "Day" + DateTime.Parse(dtFromDate).Day + "Shift";
            // The day, year and month are parsed from dtFromDate again on every pass of the loop.
            iShiftExists = rptEmp.SelectShiftNotAllocatedEmployees(trDate, Convert.ToInt32(drEmp["empAutoId"]), DateTime.Parse(dtFromDate).Year, DateTime.Parse(dtFromDate).Month);

            // A zero result means the employee has no shift for that day, so a "Not Allocated" row
            // is kept to merge into the report later.
            if (iShiftExists == 0)
            {
                dRow = DsNotAllocated.NewRow();
                dRow["ShiftId"] = 0;
                dRow["EmployeeId"] = Convert.ToInt32(drEmp["empAutoId"]);
                dRow["Employee_Code_Id"] = drEmp["Employee_Id"];
                // This row uses the fixed text "Not Allocated", while rows from the shift queries
                // with ShiftId 0 get the localized Report_ShiftNotAllocated caption.
                dRow["Shift_shortName"] = "Not Allocated";
                dRow["empname"] = drEmp["empname"];
                dRow["name"] = drEmp["name"];
                dRow["TitleName"] = drEmp["TitleName"];
                dRow["Gender"] = drEmp["Gender"];
                dRow.EndEdit();
                DsNotAllocated.Rows.Add(dRow);
            }
        }

      
        DataSet dsPermanentShift = new DataSet();
        // The permanent and temporary shift queries take the same filters, including the shift id
        // sh, so both sets cover the same employees.
        dsPermanentShift = rptEmp.SelectPermanentShiftReport(dtFromDate, level, strEmpID, strEmployeeName, empcatagory, emptype, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strempname, Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, sh, Convert.ToInt64(strEmpAutoId));

        DataSet dsTempShift = new DataSet();
        dsTempShift = rptEmp.SelectTempShiftReport(dtFromDate, level, strEmpID, strEmployeeName, empcatagory, emptype, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strempname, Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, sh, Convert.ToInt64(strEmpAutoId));

        DataTable headerTable = new DataTable();

        // The header stored in session is either the organization header for the chosen level or
        // an empty table when no level is chosen.
        if (Convert.ToInt16(Session["parentLevelId"]) != 0)
        {
            headerTable = rptEmp.getHeader(Convert.ToInt16(Session["parentLevelId"]));
            Session["Ses_rptHeader_Shift"] = headerTable;
        }
        else
        {
            Session["Ses_rptHeader_Shift"] = headerTable;
        }

        string strMessage;
        // With no permanent-shift rows, the report falls back to temporary shifts; if neither
        // those nor unallocated employees exist, the user is told there is no record and the
        // window closes.
        if ((dsPermanentShift.Tables["Table"] == null || dsPermanentShift.Tables["Table"].Rows.Count == 0) && (dsTempShift != null || dsTempShift.Tables.Count != 0))
        {
            if (DsNotAllocated.Rows.Count == 0)
            {
                blnCheckDataExits = false;
                strMessage = "<script language='javascript'>";
                strMessage = strMessage + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
                strMessage += "</script>";
                Page.RegisterStartupScript("Display Message", strMessage);
                return;
            }
            else if (dsTempShift.Tables.Count > 0 && dsTempShift.Tables[0].Rows.Count > 0)
            {
                // Copy detaches the table from dsTempShift, so the caption and override edits
                // below do not change the source set.
                dtPermanentShift = dsTempShift.Tables[0].Copy();
            }
        }
        else
        {
            dtPermanentShift = dsPermanentShift.Tables["Table"].Copy();
            // ShiftId -1 marks an off day and 0 marks no allocation; both are shown with localized
            // captions instead of the stored short name.
            foreach (DataRow dsPermanentShiftRow in dtPermanentShift.Rows)
            {
                if (Convert.ToInt32(dsPermanentShiftRow["ShiftId"]) == -1)
                {
                    dsPermanentShiftRow["Shift_ShortName"] = rm.GetString("lbl_Off", ci);
                }
                else if (Convert.ToInt32(dsPermanentShiftRow["ShiftId"]) == 0)
                {
                    dsPermanentShiftRow["Shift_ShortName"] = rm.GetString("Report_ShiftNotAllocated", ci);
                }
            }
        }

        DataTable dsPermanentShiftTemp = new DataTable();
        // The temporary set is looked up by the name "Table", while the fallback above reads it by
        // index 0.
        if (dsTempShift.Tables["Table"] != null && dsTempShift.Tables["Table"].Rows.Count > 0)
        {
            dsPermanentShiftTemp = dsTempShift.Tables["Table"].Copy();
            foreach (DataRow drPermanentShiftTemp in dsPermanentShiftTemp.Rows)
            {
                if (Convert.ToInt32(drPermanentShiftTemp["ShiftId"]) == -1)
                {
                    drPermanentShiftTemp["Shift_ShortName"] = rm.GetString("lbl_Off", ci);
                }
                else if (Convert.ToInt32(drPermanentShiftTemp["ShiftId"]) == 0)
                {
                    drPermanentShiftTemp["Shift_ShortName"] = rm.GetString("Report_ShiftNotAllocated", ci);
                }
            }
        }

        // Temporary shifts override permanent ones for the same employee, except temporary rows
        // with ShiftId 0, which leave the permanent shift in place.
        foreach (DataRow drLocalVariable in dtPermanentShift.Rows)
        {
            // The nested loops compare each permanent row with every temporary row, so the cost
            // grows with the product of both row counts; if several temporary rows match, the last
            // non-zero one wins.
            foreach (DataRow drTrLocalVariable in dsPermanentShiftTemp.Rows)
            {
                if (Convert.ToInt32(drTrLocalVariable["EmployeeId"]) == Convert.ToInt32(drLocalVariable["EmployeeId"]))
                {
                    if (Convert.ToInt32(drTrLocalVariable["ShiftId"]) != 0)
                    {
                        drLocalVariable["Shift_ShortName"] = drTrLocalVariable["Shift_ShortName"];
                        drLocalVariable["ShiftId"] = drTrLocalVariable["ShiftId"];
                    }
                }
            }
        }

        // Employees found only in the temporary-shift table are appended so they still appear; the
        // RowFilter is reused as an existence check by EmployeeId.
        foreach (DataRow dr in dsPermanentShiftTemp.Rows)
        {

            // The RowFilter stays set on DefaultView after the loop, but ExportExcel reads Rows,
            // which the filter does not limit.
            dtPermanentShift.DefaultView.RowFilter = "EmployeeId=" + Convert.ToInt32(dr["EmployeeId"]);
            if (dtPermanentShift.DefaultView.Count == 0)
            {
                dRow = dtPermanentShift.NewRow();
                dRow["ShiftId"] = Convert.ToInt32(dr["ShiftId"]);
                dRow["EmployeeId"] = Convert.ToInt32(dr["EmployeeId"]);
                dRow["Employee_Code_Id"] = dr["Employee_Code_Id"];
                dRow["Shift_shortName"] = dr["Shift_shortName"];
                dRow["empname"] = dr["empname"];
                dRow["name"] = dr["name"];
                dRow["TitleName"] = dr["TitleName"];
                dRow["Gender"] = dr["Gender"];
                dRow.EndEdit();
                dtPermanentShift.Rows.Add(dRow);
            }
        }
        // The merged table is renamed "Table" so it matches the name the other result sets use.
        dtPermanentShift.TableName = "Table";
        // When no shift rows exist at all, the report is only the unallocated employees; otherwise
        // each unallocated employee is added unless a row for them already exists.
        if (dtPermanentShift.Rows.Count == 0)
        {
            // Copy keeps the table name "dtShiftNotAllocated" because the rename above was applied
            // to the table being replaced.
            dtPermanentShift = DsNotAllocated.Copy();
        }
        else
        {
            foreach (DataRow drNoShift in DsNotAllocated.Rows)
            {
                // This is the same existence check as above: an employee already listed with any
                // shift is not added again as unallocated.
                dtPermanentShift.DefaultView.RowFilter = "EmployeeId=" + Convert.ToInt32(drNoShift["EmployeeId"]);

                if (dtPermanentShift.DefaultView.Count == 0)
                {
                    dRow = dtPermanentShift.NewRow();
                    dRow["ShiftId"] = 0;
                    dRow["EmployeeId"] = Convert.ToInt32(drNoShift["EmployeeId"]);
                    dRow["Employee_Code_Id"] = drNoShift["Employee_Code_Id"];
                    dRow["Shift_shortName"] = "Not Allocated";
                    dRow["empname"] = drNoShift["empname"];
                    dRow["name"] = drNoShift["name"];
                    dRow["TitleName"] = drNoShift["TitleName"];
                    dRow["Gender"] = drNoShift["Gender"];
                    dRow.EndEdit();
                    dtPermanentShift.Rows.Add(dRow);
                }
            }
        }

    }

    #region submit_click
    /// <summary>
    /// Reads the same filters as GetData but builds them again locally for the viewer URL;
    /// strEmployeeName stays raw while strEscapedName has its quotes doubled.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {

        
        Int32 empcatagory =0;
        Int32 emptype = 0;
        string strswipecard = "";

         strswipecard = txtSwipeCard.Text.ToString().Trim().Replace("'", "''");
        
        
        try
        {
         // IsValid reflects the page validators, including the required-field check on the from
         // date and ValidateFromDate, which rejects a future date.
         if (Page.IsValid)
            {

                string dtFromDate = "";
                if (txtFromDate.Text != "") dtFromDate = strFromdate;


         //Code for employee category
          if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
        {
                empcatagory = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
        }
        else
        {
                    empcatagory = 0;
        }


      //Code for employee type
          if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
        {
              emptype = Convert.ToInt32(ddlEmpType.SelectedValue);
        }
        else
        {
        emptype = 0;
        }

          if (Session["ReportsBasedOn"] != null)
          {
              if (Convert.ToString(Session["ReportsBasedOn"]) == "False")
              {
                  strEmpAutoId = "0";
              }
              else
              {
                  strEmpAutoId = Convert.ToString(Session["EmpAutoID"]);
              }
          }

        int intshift = 0;

        // Same Int16 conversion as in GetData, so a shift id over 32767 throws and the catch below
        // writes the exception message.
        intshift = Convert.ToInt16(ddlShift.SelectedValue);

        string strEscapedName, strEmployeeName, level, strEmpID;
         strEmployeeName = string.Empty;
         level = string.Empty;
         strEscapedName = string.Empty;
         strEmpID = string.Empty;
        if (intIndividualUser >= 1)
        {
            level = string.Empty;
            strEmployeeName = string.Empty;      
            strEmpID = Session["EmployeeCodeId"].ToString();
        }
        else
        {

            strEmployeeName = txtEmployeeName.Text.ToString();         
            strEmpID = txtEmployeeId.Text.Trim().ToString();
            strEscapedName = txtEmployeeName.Text.Replace("'", "''");
            level = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
            
        }

        // The first report type opens the shift report viewer with the filters in the query
        // string; GetData runs first only to set the report header in session.
        if (rbReportType.Items[0].Selected)
        {
            // GetData also fills dtPermanentShift, and on an empty result it registers the "no
            // record" script; the viewer window is opened by the script written below anyway.
            GetData();
            StringBuilder strNewWindow = new StringBuilder();
            strNewWindow.Append("<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>");
            strNewWindow.Append("<meta http-equiv='X-UA-Compatible' content='IE=edge' />");
            strNewWindow.Append("<script language='javascript'>");
            // Text values go through JsQueryValue, while numeric filters are appended as they are;
            // dtTo is always empty for this report.
            strNewWindow.Append("window.open('TA_UI_Report_ReportViewer.aspx?ReportName=Shift" +
                "&dtFrom=" + JsQueryValue(dtFromDate) + "&dtTo=" + "" + "&empid=" + JsQueryValue(strEmpID) + "&shft=" + intshift + "&EmpName=" + JsQueryValue(strEscapedName) +
                "&Level=" + JsQueryValue(level) + "&EmpCategory=" + empcatagory + "&EmpType=" + emptype + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]) + "&UserGroupName=" + JsQueryValue(Session["UserGroupName"]) + "&GradeLevel=" + JsQueryValue(Session["GradeLevel"].ToString()) + "&SwipeCard=" + JsQueryValue(strswipecard) + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + JsQueryValue(ddlGender.SelectedValue) + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');");
            strNewWindow.Append("</script>");
            // Response.Write puts the script into the output ahead of the page markup, so the
            // browser runs window.open as it loads the response.
            Response.Write(strNewWindow);
        }
        else
        {
            // The nearest-shift report is fetched here and handed to the viewer through the
            // session, since only the date and level go in its URL.
            GetNearestShiftDetails(dtFromDate, strEmpID, intshift, strEmployeeName, empcatagory, emptype, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue),
                                      Convert.ToString(ddlGender.SelectedValue), Convert.ToInt64(strEmpAutoId));
        }

        }
        }
        catch(Exception exp)
        {
            // Any exception from the steps above is written into the response as plain text
            // instead of reaching the error page.
            Response.Write(exp.Message);

        }
    }
    #endregion
    /// <summary>
    /// With no rows the user gets a "no record" alert; otherwise the data set is put in
    /// Session["NearestShiftDetails"] for the viewer window.
    /// </summary>
    protected void GetNearestShiftDetails(string dtFromDate, string EmployeeId, int shift, string empName, int employeeCategory, int employeeType, string UserGroupName, string GradeLevel, int ParentId, int DesignationId, string Gender, Int64 EmpAutoID)
    {
        DataSet dsShift = new DataSet();
        // The raw employee name is passed here, not the quote-doubled one.
        dsShift = rptEmp.GetNearestShiftDetails(dtFromDate, EmployeeId, shift, empName, employeeCategory, employeeType, UserGroupName, GradeLevel, ParentId, DesignationId, Gender, EmpAutoID);

        string strMessage;
        // If the result has no tables at all, no alert is shown and no window is opened.
        if (dsShift.Tables.Count > 0)
        {
            if (dsShift.Tables[0].Rows.Count == 0)
            {
                strMessage = "<script language='javascript'>";
                strMessage = strMessage + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
                strMessage += "</script>";
                Page.RegisterStartupScript("Display", strMessage);
            }
            else
            {
                StringBuilder strNewWindow = new StringBuilder();
                // The data set is stored before the script is written, so it is in session by the
                // time the viewer window requests it.
                Session["NearestShiftDetails"] = dsShift;
                strNewWindow.Append("<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>");
                strNewWindow.Append("<meta http-equiv='X-UA-Compatible' content='IE=edge' />");
                strNewWindow.Append("<script language='javascript'>");
                strNewWindow.Append("window.open('TA_UI_Report_ReportViewer.aspx?ReportName=NearestShift" +
                     "&dtFrom=" + JsQueryValue(dtFromDate) + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"])+ "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');");
                strNewWindow.Append("</script>");
                Response.Write(strNewWindow);
            }
        }
    }
    /// <summary>
    /// Restores saved filters from a comma-separated list of name=value pairs; values are read by
    /// position, so the order must match what btnSave_Click writes.
    /// </summary>
    protected void IDTest1_Click(object senser, EventArgs e)
    {
        string strTest;
        string[] strvalue,strv;
        int ij;
        string [] strnv;
        if (hdnReportFilters.Value != "")
        {
            strTest = hdnReportFilters.Value;
            strvalue = new string[50];
            strv = new string[50];

            // A comma inside any saved value, for example a name, adds a pair and moves every
            // later position by one.
            strvalue = strTest.Split(',');

            for (ij = 0; ij < strvalue.Length; ij++)
            {
                strnv = new string[5];
                strnv = strvalue[ij].Split('=');
                // Every pair must contain '=', or strnv[1] throws; text after a second '=' is
                // dropped. strv has 50 slots, so more than 50 pairs overflow it.
                strv[ij] = strnv[1];

            }


            // The positions follow btnSave_Click's order: 2 employee id, 3 shift, 4 name, 6
            // category, 7 type, 10 swipe card, 12 designation, 13 gender. Positions 0, 1, 5, 8, 9,
            // 11 and 14 are not restored.
            txtEmployeeId.Text = strv[2].ToString();
            // SelectedValue throws if the saved value is no longer in the list, so a deleted
            // shift, category or designation makes the restore fail.
            ddlShift.SelectedValue = strv[3].ToString();

            txtEmployeeName.Text = Convert.ToString(strv[4].ToString()).Trim().Replace("''", "'");
            // This assignment replaces the one above, so only the '%' to space change takes
            // effect, reversing the space to '%' change made on save.
            txtEmployeeName.Text = Convert.ToString(strv[4].ToString()).Trim().Replace("%", " ");
            ddlEmpCatagory.SelectedValue = strv[6].ToString();
            ddlEmpType.SelectedValue = strv[7].ToString();
            txtSwipeCard.Text = strv[10].ToString();
            ucOrganizationLevel.Visible = false;
            // The level comes from the hidden field and not from the filter string, whose @LevelID
            // is always written as 0.
            Session["parentLevelId_modify"] = hdnCompanyId1.Value;

            ddlDesignation.SelectedValue = strv[12].ToString();
            ddlGender.SelectedValue = strv[13].ToString();
            string strscript;
            strscript = "";
            strscript += "<script language='javascript'>";
            strscript += "document.getElementById('ctl00_TA_uc_MainMenu1_divMenu').style.display = 'none';";
            strscript += "document.getElementById('ctl00_TA_uc_MainMenu1_Div1').style.display = 'none';";
            strscript += "document.getElementById('ctl00_TA_uc_MainMenu1_Div2').style.display = 'none';";
            strscript += "document.getElementById('ctl00_TA_uc_MainMenu1_Div3').style.display = 'none';";
            strscript += "</script>";
            Page.RegisterStartupScript("Script", strscript);
            // This puts the page in the same save mode as the Source=Email path in Page_Load.
            trSave.Visible = true;
            trView.Visible = false;
            IDTest1.Visible = false;
        }



    }

    #region btnSave_Click
    /// <summary>
    /// Writes the filter string into the parent page's hidden field and closes the modal;
    /// Duration_From and Duration_To are written as literal placeholders rather than dates.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (Page.IsValid)
            {
                // For individual users the name stays empty, so the saved filter has only their
                // employee code.
                string strEmployeeName=string.Empty, strEmpID=string.Empty;
                if (intIndividualUser >= 1)
                {
                    strEmpID = Session["EmployeeCodeId"].ToString();
                }
                else
                {

                    strEmpID = txtEmployeeId.Text.Trim().ToString();
                    strEmployeeName = txtEmployeeName.Text.Replace("'", "''");
                    // Spaces become '%' in the saved name, and the restore code turns them back
                    // into spaces.
                    strEmployeeName = strEmployeeName.Replace(' ', '%');
                }

                StringBuilder sbFilter = new StringBuilder();
                // Each pair ends with a comma and the last one, @EmpAutoId, is left empty, which
                // gives 15 pairs that IDTest1_Click reads by position.
                sbFilter.Append("@fromDat= Duration_From ,");
                sbFilter.Append("@ToDat= Duration_To ,");
                sbFilter.Append("@empId=" + strEmpID + ",");
                sbFilter.Append("@shift="+ddlShift.SelectedValue+",");
                sbFilter.Append("@EmployeeName=" + strEmployeeName + ",");
                sbFilter.Append("@LevelID=0,");
                sbFilter.Append("@EmployeeCategory=" + ddlEmpCatagory.SelectedValue + ",");
                sbFilter.Append("@EmployeeType=" + ddlEmpType.SelectedValue + ",");
                // User group, grade level and swipe card are written as they are, so a comma or
                // '=' in them changes how the string splits when it is read back.
                sbFilter.Append("@UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + ",");
                sbFilter.Append("@GradeLevel=" + Session["GradeLevel"].ToString() + ",");
                sbFilter.Append("@EmpSwipeCard=" + txtSwipeCard.Text.ToString().Trim().Replace("'", "''") + ",");
                sbFilter.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]).ToString() + ",");
                sbFilter.Append("@DesignationID=" + ddlDesignation.SelectedValue + ",");
                sbFilter.Append("@Gender=" + ddlGender.SelectedValue + ",");
                sbFilter.Append("@EmpAutoId=");
                
                string strScrpt;
                strScrpt = "<script language=\"javascript\">";
                // JavaScriptStringEncode keeps quotes in the filter text from ending the script
                // string. The parent's hdnFilters and hdnCompanyId fields are found through
                // window.top.parent by their client ids.
                strScrpt += "{window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnFilters').value='" + HttpUtility.JavaScriptStringEncode(sbFilter.ToString()) + "'; window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnCompanyId').value='" + Convert.ToInt32(Session["parentLevelId"]) + "';}";
                // Hiding the parent's #myModalReport dialog through the parent's jQuery closes the
                // popup after the values are set.
                strScrpt += "parent.$('#myModalReport').modal('hide');";
                strScrpt += "</script>";
                Response.Write(strScrpt);
            }
        }
        catch
        {

        }
    }
     #endregion

    protected void btnBack_Click(object sender, EventArgs e)
    {
        string strscript;
        strscript = "<script language='javascript'>";
        strscript += "parent.$('#myModalReport').modal('hide');";
        strscript += "</script>";
        // Registered as a startup script, the close call runs once the postback page has loaded in
        // the frame.
        Page.RegisterStartupScript("close report window", strscript);
    }
    /// <summary>
    /// Exports whichever report type is selected; an empty result shows a "no record" alert instead
    /// of producing a file.
    /// </summary>
    protected void btn_Export_Click(object sender, EventArgs e)
    {

        string strscript;
        Int32 empcatagory=0;
        Int32 emptype = 0;

        // The alert script is built once here and used by both branches when their result is
        // empty.
        strscript = "<script language='javascript'>";
        strscript = strscript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
        strscript += "</script>";
        if (rbReportType.Items[0].Selected)
        {

            // GetData registers its own "no record" script when nothing is found; the check below
            // can also register one under a different key.
            GetData();

            // When there is no data the method returns before any workbook is built.
            if (dtPermanentShift == null || dtPermanentShift.Rows.Count == 0)
            {
                Page.RegisterStartupScript("Display Message", strscript);
                return;
            }

            ExportExcel(dtPermanentShift);
        }
        else
        {
            DataSet dsEmp = new DataSet();
            string dtFromDate = "";
            // Like GetData, this reads the strFromdate value set in Page_Load.
            if (txtFromDate.Text != "") dtFromDate = strFromdate;

            //Code for employee category
            if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
            {
                empcatagory = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
            }
            else
            {
                empcatagory = 0;
            }


            //Code for employee type
            if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
            {
                emptype = Convert.ToInt32(ddlEmpType.SelectedValue);
            }
            else
            {
                emptype = 0;
            }

            if (Session["ReportsBasedOn"] != null)
            {
                if (Convert.ToString(Session["ReportsBasedOn"]) == "False")
                {
                    strEmpAutoId = "0";
                }
                else
                {
                    strEmpAutoId = Convert.ToString(Session["EmpAutoID"]);

                }
            }
            
            int intshift = 0;
            intshift = Convert.ToInt16(ddlShift.SelectedValue);

            string strEmployeeName = string.Empty, level = string.Empty, strEmpID = string.Empty;
            if (intIndividualUser >= 1)
            {
                level = string.Empty;
                strEmployeeName = string.Empty;
                strEmpID = Convert.ToString(Session["EmployeeCodeId"]);
            }
            else
            {

                // The employee name goes to the nearest-shift query as typed, the same as in
                // btn_View_Click.
                strEmployeeName = txtEmployeeName.Text.ToString();
                strEmpID = txtEmployeeId.Text.Trim().ToString();
                level = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
            }

            dsEmp = rptEmp.GetNearestShiftDetails(dtFromDate, strEmpID, intshift, strEmployeeName, empcatagory, emptype, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), Convert.ToInt16(Session["parentLevelId"]),
                                                  Convert.ToInt32(ddlDesignation.SelectedValue), Convert.ToString(ddlGender.SelectedValue), Convert.ToInt64(strEmpAutoId));

            // A result with no tables at all returns without an alert or a file.
            if (dsEmp.Tables.Count > 0)
            {
                if (dsEmp.Tables[0].Rows.Count == 0)
                {
                    Page.RegisterStartupScript("Display", strscript);
                    return;
                }
                
                // Only the first table of the result is exported.
                ExportExcel(dsEmp.Tables[0]); 
            }
        }
    }

    #region Export to Excel
    /// <summary>
    /// Writes a single-sheet .xls: an optional organization name row, a title row, a blank row,
    /// column headings, then one row per data row.
    /// </summary>
    protected void ExportExcel(DataTable dsEmp)
    {
        // The header is looked up again here rather than read from session, so the export does not
        // depend on a prior View.
        DataTable headerTable = new DataTable();
        if (Convert.ToInt16(Session["parentLevelId"]) != 0)
        {            
            headerTable = rptEmp.getHeader(Convert.ToInt16(Session["parentLevelId"]));       
        }

        // pass a sheetname to work with
        HSSFWorkbook workbook = new HSSFWorkbook();
        ISheet sheet;

        // The report type is read from the radio list again, so it must still match the type of
        // the data passed in.
        if (rbReportType.Items[0].Selected)
            sheet = workbook.CreateSheet("Shift Report");
        else
            sheet = workbook.CreateSheet("Nearest Matching Shift Report");

        int rowIndex=0;
        IRow rowHead = sheet.CreateRow(rowIndex);
        HSSFFont fontDataHead = (NPOI.HSSF.UserModel.HSSFFont)workbook.CreateFont();
        fontDataHead.Boldweight = (short)FontBoldWeight.Bold;
        fontDataHead.Color = (short)25;
        fontDataHead.FontHeightInPoints = (short)10;

        // Style for the column heading row: bold font, solid white fill and thin borders on all
        // sides.
        HSSFCellStyle cellStyleHead = (NPOI.HSSF.UserModel.HSSFCellStyle)workbook.CreateCellStyle();
        cellStyleHead.SetFont(fontDataHead);
        cellStyleHead.FillForegroundColor = IndexedColors.White.Index;
        cellStyleHead.FillPattern = FillPattern.SolidForeground;
        cellStyleHead.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
        cellStyleHead.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
        cellStyleHead.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
        cellStyleHead.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;

        // Write the header cell style          
        HSSFCellStyle headerStyle = (NPOI.HSSF.UserModel.HSSFCellStyle)workbook.CreateCellStyle();

        headerStyle.SetFont(fontDataHead);
        headerStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
        headerStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
        headerStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
        headerStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
        headerStyle.Alignment = HorizontalAlignment.Center;

        // Style for data cells: thin borders only, with default font and alignment.
        HSSFCellStyle cellStyle = (HSSFCellStyle)workbook.CreateCellStyle();

        cellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
        cellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
        cellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
        cellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;

        string filename;

        if (rbReportType.Items[0].Selected)
        {
            if (headerTable.Rows.Count > 0)
            {
                // Only the first column of the first header row is used as the organization name.
                rowHead.CreateCell(0).SetCellValue(Convert.ToString(headerTable.Rows[0][0]));//Organization Name
                // The title rows span 7 columns for the shift report and 10 for the nearest-shift
                // report, to match the number of data columns.
                sheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 6));
                rowHead.GetCell(0).CellStyle = headerStyle;
                rowIndex += 1;
                rowHead = sheet.CreateRow(rowIndex);
            }

            // The title shows the from date as typed in the text box, not as converted.
            rowHead.CreateCell(0).SetCellValue("Shift Report for - " + Convert.ToString(txtFromDate.Text));
            sheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 6));

            // The {0:d} short date can contain slashes, which are not valid in a file name, so
            // they are replaced with dashes.
            filename = string.Format("ShiftReport-{0:d}.xls", DateTime.Now).Replace("/", "-");
        }
        else
        {
            if (headerTable.Rows.Count > 0)
            {
                rowHead.CreateCell(0).SetCellValue(Convert.ToString(headerTable.Rows[0][0]));//Organization Name
                // The nearest-shift title rows span columns 0 to 9, matching its ten heading
                // cells.
                sheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 9));
                rowHead.GetCell(0).CellStyle = headerStyle;
                rowIndex += 1;
                rowHead = sheet.CreateRow(rowIndex);
            }

            filename = string.Format("NearestMatchingShiftReport-{0:d}.xls", DateTime.Now).Replace("/", "-");
            // The title uses the raw text box date, the same as the shift report.
            rowHead.CreateCell(0).SetCellValue("Nearest Matching Shift Report for - " + Convert.ToString(txtFromDate.Text));
            sheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 9));
           
        }
        rowHead.GetCell(0).CellStyle = headerStyle;  
        // One blank row is left between the title and the headings. With an organization header,
        // rows 0 and 1 are organization and title, row 2 is blank, row 3 has the headings and data
        // starts at row 4; without it every row moves up by one.
        rowIndex++;
        rowHead = sheet.CreateRow(rowIndex);
        rowIndex++;
        rowHead = sheet.CreateRow(rowIndex);
        if (rbReportType.Items[0].Selected)
        {
            //To display columns heading in excel
            rowHead.CreateCell(0).SetCellValue("Sl.No");
            rowHead.CreateCell(1).SetCellValue("Employee ID");
            rowHead.CreateCell(2).SetCellValue("Employee Name");
            rowHead.CreateCell(3).SetCellValue("Designation");
            rowHead.CreateCell(4).SetCellValue("Gender");
            rowHead.CreateCell(5).SetCellValue("Shift");
            rowHead.CreateCell(6).SetCellValue("Level");
            // Exactly seven cells (0 to 6) are created in the heading row, so the loop styles only
            // existing cells.
            for (int j = 0; j <= 6; j++)
            {
                rowHead.GetCell(j).CellStyle = cellStyleHead;

            }

            rowIndex++;
            //End Of header
            string empCode = string.Empty;
            int slNo = 0;
            // Lookups by column name fall back to a case-insensitive match, so "Employee_Code_ID"
            // and "EmpName" find the "Employee_Code_Id" and "empname" columns GetData builds.
            foreach (DataRow drData in dsEmp.Rows)
            {
                rowHead = sheet.CreateRow(rowIndex);
                // Consecutive rows for the same employee share one serial number; the number
                // appears only on the first of them, so rows must be grouped by employee for the
                // numbering to hold.
                if (empCode == string.Empty || empCode != Convert.ToString(drData["Employee_Code_ID"]))
                {
                    // For example, rows for E1, E1 and E2 get 1, an empty cell and 2.
                    slNo++;
                    rowHead.CreateCell(0).SetCellValue(slNo);
                }
                else
                    rowHead.CreateCell(0).SetCellValue("");

                // Every column is converted with Convert.ToString, so DBNull values become empty
                // cells.
                rowHead.CreateCell(1).SetCellValue(Convert.ToString(drData["Employee_Code_ID"]));
                rowHead.CreateCell(2).SetCellValue(Convert.ToString(drData["EmpName"]));
                rowHead.CreateCell(3).SetCellValue(Convert.ToString(drData["TitleName"]));
                rowHead.CreateCell(4).SetCellValue(Convert.ToString(drData["Gender"]));
                rowHead.CreateCell(5).SetCellValue(Convert.ToString(drData["Shift_ShortName"]));
                rowHead.CreateCell(6).SetCellValue(Convert.ToString(drData["name"]));
                empCode = Convert.ToString(drData["Employee_Code_ID"]);

                for (int j = 0; j <= 6; j++)
                {
                    rowHead.GetCell(j).CellStyle = cellStyle;
                    // Auto-sizing runs once per cell for every row, so its cost grows with the row
                    // count.
                    sheet.AutoSizeColumn(j);

                }
                rowIndex++;
            }
        }
        else
        {
            //To display columns heading in excel
            rowHead.CreateCell(0).SetCellValue("Sl.No");
            rowHead.CreateCell(1).SetCellValue("Employee Id");
            rowHead.CreateCell(2).SetCellValue("Employee Name");
            rowHead.CreateCell(3).SetCellValue("Level");
            rowHead.CreateCell(4).SetCellValue("Designation");
            rowHead.CreateCell(5).SetCellValue("Gender");
            rowHead.CreateCell(6).SetCellValue("Date");
            rowHead.CreateCell(7).SetCellValue("Actual Shift In Time");
            rowHead.CreateCell(8).SetCellValue("Shift Start Time");
            rowHead.CreateCell(9).SetCellValue("Nearest Matching Shifts");
            for (int j = 0; j <= 9; j++)
            {
                rowHead.GetCell(j).CellStyle = cellStyleHead;

            }

            rowIndex++;
            //End Of header
            string empCode = string.Empty;
            int slNo = 0;
            // Grouping here is by the "id" column, which is also written as the employee id.
            foreach (DataRow drData in dsEmp.Rows)
            {
                rowHead = sheet.CreateRow(rowIndex);
                // A repeated id leaves the serial number cell empty, as in the shift report.
                if (empCode == string.Empty || empCode != Convert.ToString(drData["id"]))
                {
                    slNo++;
                    rowHead.CreateCell(0).SetCellValue(slNo);
                }
                else
                    rowHead.CreateCell(0).SetCellValue("");

                rowHead.CreateCell(1).SetCellValue(Convert.ToString(drData["id"]));
                rowHead.CreateCell(2).SetCellValue(Convert.ToString(drData["Name"]));
                rowHead.CreateCell(3).SetCellValue(Convert.ToString(drData["Level"]));
                rowHead.CreateCell(4).SetCellValue(Convert.ToString(drData["Title"]));
                rowHead.CreateCell(5).SetCellValue(Convert.ToString(drData["Gender"]));
                rowHead.CreateCell(6).SetCellValue(Convert.ToString(drData["Date"]));
                rowHead.CreateCell(7).SetCellValue(Convert.ToString(drData["ActualShiftIn"]));
                rowHead.CreateCell(8).SetCellValue(Convert.ToString(drData["AllocatedShift"]));
                rowHead.CreateCell(9).SetCellValue(Convert.ToString(drData["NearestShift"]));
                empCode = Convert.ToString(drData["id"]);

                for (int j = 0; j <= 9; j++)
                {
                    rowHead.GetCell(j).CellStyle = cellStyle;
                    sheet.AutoSizeColumn(j);
                }
                rowIndex++;
            }
        }



        // The whole workbook is held in memory before any byte is sent.
        MemoryStream ms = new MemoryStream();

        //Code to store the Excel file
        try
        {
            // The workbook is fully written to the stream before any response headers or body are
            // touched.
            workbook.Write(ms);

            Response.ContentType = "application/vnd.ms-excel";
            // The file name goes into the header as it is, without quotes.
            Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", filename));

            // The response is cleared after the headers are set, so the headers must survive Clear
            // for the download to get its file name.
            Response.Clear();
            // ToArray copies the stream contents, so the bytes are complete even though the stream
            // position is at its end after Write.
            Response.BinaryWrite(ms.ToArray());
            // Response.End stops the page here, so nothing else is rendered after the file is
            // sent.
            Response.End();
        }
        finally
        {
            if (ms != null) ms.Dispose();
        }
    }
    #endregion

}
