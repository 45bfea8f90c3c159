/*
 * Lets a user pick a date range and filters such as employee, category, type, designation, gender
 * and shift, then loads matching rows from GetReports into a DevExpress grid. Each grid row gets
 * its own shift dropdown, and the chosen shift for each ticked row is saved through
 * ShiftAllocationEvendata. Page_Load runs on every request before any button handler. It sets up
 * the resource manager and culture that every localized message uses, checks view rights, and
 * converts both date boxes into the strFromdate and strTodate fields that the validators and
 * btn_View_Click read. OverLappedValidation and ConstructPermanentShiftAllocation compare an
 * employee's existing permanent or temporary shift around a date against the shifts being
 * assigned.
 */
using System;
using System.Text;

using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Services;
using System.Web.SessionState;

using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Data;
using System.Data.SqlClient;


using System.Threading;
using System.Globalization;
using System.Resources;
using System.Reflection;

using System.Web.Services.Protocols;

using DevExpress.Web;
using DevExpress.Web.Data;

using System.Text.RegularExpressions;
using BusinessLayer.TA;

using BusinessAccessLayer;
using DBConnectionLayer;
using UserControls;
using BSLayer.TA;

/// <summary>
/// Page class built on Base.BasePage, whose Page_Load it overrides and calls first; the other
/// handlers are wired from the page markup.
/// </summary>
public class Transactions_TA_UI_Transaction_NearestShiftAllocation : Base.BasePage
{
    // Page controls
    protected System.Web.UI.WebControls.Label lblShiftReport;
    protected System.Web.UI.WebControls.HiddenField Hidden1;
    protected System.Web.UI.WebControls.HiddenField Hidden2;
    protected System.Web.UI.WebControls.HiddenField hdnReportFilters;
    protected System.Web.UI.WebControls.HiddenField hdnReportType1;
    protected System.Web.UI.WebControls.HiddenField hdnCompanyId1;
    protected System.Web.UI.WebControls.SiteMapPath site;
    protected System.Web.UI.HtmlControls.HtmlGenericControl conHeader;
    protected System.Web.UI.WebControls.Label lblFilter;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.Label lblEmployeeName;
    protected System.Web.UI.WebControls.TextBox txtEmployeeName;
    protected System.Web.UI.WebControls.Label lblEmployeeId;
    protected System.Web.UI.WebControls.TextBox txtEmployeeId;
    protected System.Web.UI.WebControls.Label lblEmpCategory;
    protected System.Web.UI.WebControls.DropDownList ddlEmpCatagory;
    protected System.Web.UI.WebControls.Label lblEmpType;
    protected System.Web.UI.WebControls.DropDownList ddlEmpType;
    protected System.Web.UI.WebControls.Label lblDesignation;
    protected System.Web.UI.WebControls.DropDownList ddlDesignation;
    protected System.Web.UI.WebControls.Label lblGender;
    protected System.Web.UI.WebControls.DropDownList ddlGender;
    protected System.Web.UI.WebControls.Label lblTimePeriod;
    protected System.Web.UI.WebControls.Label lblFrom;
    protected System.Web.UI.WebControls.TextBox txtFromDate;
    protected System.Web.UI.WebControls.RequiredFieldValidator reqFromDate;
    protected System.Web.UI.WebControls.CustomValidator cus_FromDate;
    protected System.Web.UI.WebControls.Label lblTo;
    protected System.Web.UI.WebControls.TextBox txtToDate;
    protected System.Web.UI.WebControls.RequiredFieldValidator reqToDate;
    protected System.Web.UI.WebControls.CustomValidator cus_ToDate;
    protected System.Web.UI.WebControls.CustomValidator cus_ComToDate;
    protected System.Web.UI.WebControls.Label lblShift;
    protected System.Web.UI.WebControls.DropDownList ddlShift;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divEmployeeDetails;
    protected UserControls_TA_uc_OrganizationLevels ucOrganizationLevel;
    protected System.Web.UI.WebControls.PlaceHolder PlaceHolderShift;
    protected System.Web.UI.UpdatePanel upOrgLevel;
    protected System.Web.UI.WebControls.LinkButton btn_View;
    protected System.Web.UI.HtmlControls.HtmlGenericControl trView;
    protected System.Web.UI.WebControls.Label lblASIT;
    protected System.Web.UI.WebControls.Label lblSST;
    protected System.Web.UI.WebControls.Label lblNMS;
    /// <summary>
    /// btnSave_Click only processes grid rows when this holds a non-empty value, and a successful
    /// save resets it to empty.
    /// </summary>
    protected System.Web.UI.WebControls.HiddenField hdnSelectRow;
    protected System.Web.UI.WebControls.HiddenField hdnGetAllid;
    /// <summary>
    /// LoadStrings sets captions on columns 1 to 7 by position, and btnSave_Click looks up the
    /// "AutoID", "EmployeeAutoID" and "Format" columns by name, so the column layout must keep both
    /// the order and those field names.
    /// </summary>
    protected DevExpress.Web.ASPxGridView grdNearestShift;
    protected System.Web.UI.WebControls.LinkButton btnSave;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divNearestShift;

// Declarations
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Supplies the DataSet that GetNearestShiftDetails binds to the grid.
    /// </summary>
    GetReports rptEmp = new GetReports();
    DataSet ds_Checkuser = new DataSet();
    
    HeaderInformation hdrTable = new HeaderInformation();
    /// <summary>
    /// Runs the shift-overlap query that ConstructPermanentShiftAllocation makes twice.
    /// </summary>
    ShiftPatternEventData objShiftPatternOverLap = new ShiftPatternEventData();
    
    /// <summary>
    /// Serves both the date-range lookup in ConstructPermanentShiftAllocation and the per-row
    /// insert in btnSave_Click.
    /// </summary>
    ShiftAllocationEvendata objShiftAllocation = new ShiftAllocationEvendata();
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    private Rpt_Common rptcommon = new Rpt_Common();
    /// <summary>
    /// btn_View_Click takes the session-employee branch only when this is 1 or more; at 0 it reads
    /// the employee text boxes.
    /// </summary>
    Int32 intIndividualUser = 0;
    /// <summary>
    /// Passed through Convert.ToInt64 in btn_View_Click, so it must always hold a numeric string;
    /// it keeps "0" unless Session["ReportsBasedOn"] is set.
    /// </summary>
    String strEmpAutoId = "0";
    DiscrepancyEventData objDis = new DiscrepancyEventData();
    /// <summary>
    /// rm and ci are set again in every Page_Load; every localized label, alert and caption on the
    /// page reads from them.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    ShiftEvenData objShift = new ShiftEvenData();
    /// <summary>
    /// Shared by both overlap checks in ConstructPermanentShiftAllocation; each check replaces it
    /// with its own result.
    /// </summary>
    DataSet dsOverLapping = new DataSet();
    DataSet ds_Empdetails = new DataSet();
    DataSet ds_ShiftAllocdetails = new DataSet();
    DataSet ds = new DataSet();
    DataSet ds_ShiftPattern = new DataSet();
    DataTable dtEmpDetails = new DataTable();
    private int PatternDaysCount = 0;
    /// <summary>
    /// The from and to date texts after DateConvertion. Page_Load fills them on every request, the
    /// validators overwrite them, and btn_View_Click passes them on.
    /// </summary>
    private string strFromdate;
    private string gstrDateFormat;
    private string strTodate;
    /// <summary>
    /// Reset at the start of each ConstructPermanentShiftAllocation call. It is set when any of the
    /// four permanent or temporary shift columns has a value.
    /// </summary>
    bool chkShiftAllocationExists = false;

    /// <summary>
    /// Get the Current Context details
    /// </summary>
    protected new DefaultProfile Profile
    {
        get
        {
            // Casts the current request's profile to DefaultProfile; the new modifier hides the
            // base Profile member.
            return (DefaultProfile)HttpContext.Current.Profile;
        }
    }
    /// <summary>
    /// Get details about the ASP. global_asax application file
    /// </summary>
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            // Casts the running application object to the global_asax type so its members can be
            // used from this page.
            return (ASP.global_asax)HttpContext.Current.ApplicationInstance;
        }
    }
    /// <summary>
    /// Loads the stylesheets information into the page. The stylesheet file used can be localized using resource files.
    /// If no resource files are mentioned in the language specific folders, the application default stylesheets are used.
    /// Page Culture Settings are set as per the localization based on the SelectlistItem of the language file
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page load runs before anything else here.
        base.Page_Load(sender, e);
        // The grid stylesheet path comes from the session and is set on every request, not only
        // the first.
        grdNearestShift.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        
        if (Page.IsPostBack == false)
            {
                // Runs the base page check only on the first load, not on postbacks.
                base.CheckPages(0);
            }


        String testString;
        testString = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the session's active language, read from the
        // App_GlobalResources assembly; ci is the thread's current culture.
        rm = new ResourceManager(testString, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // Must come after rm and ci are set. It indexes fixed item positions in several dropdowns,
        // and on the first load it runs before those lists are data-bound.
        LoadStrings(ci);
                
        // Set the alert messages
            String strScript;
            strScript = "";
            // Hands the localized texts to the client functions MaxLengthh, SetAlertMessages and
            // SetAlertCheckDate. The argument order must match the parameters of those functions,
            // which is why some strings appear twice.
            strScript += "<script language='javascript'>";
            strScript += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strScript += "SetAlertMessages('" + rm.GetString("Alert_EnterValidFromDate", ci) + "');";
            strScript += "SetAlertCheckDate('"
                + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','"
                + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','"
                + rm.GetString("Alert_Invalidyearentry", ci) + "','"
                + rm.GetString("Alert_Invalidmonthentry", ci) + "','"
                + rm.GetString("Alert_Invaliddateentry", ci) + "','"
                + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','"
                + rm.GetString("Alert_Entertime", ci) + "','"
                + rm.GetString("Alert_Invalidvalueforhours", ci) + "','"
                + rm.GetString("Alert_Invalidvalueforminites", ci) + "','"
                + rm.GetString("Alert_Invalidtimeformat1", ci) + "','"
                + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','"
                + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','"
                + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','"
                + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','"
                + rm.GetString("Alert_Invalidvalueforhours", ci) + "','"
                + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";

            strScript += "</script>";
            // Page.RegisterStartupScript ignores a second registration with the same key within
            // one request, so the key "SetAlertMessages" must stay unique on this page.
            Page.RegisterStartupScript("SetAlertMessages", strScript);
        //--- Check for the View Rights
        UserRights();


        if (Page.IsPostBack == false)
        {
            // Both hidden fields carry the session's IDateFormat to the client for date checks.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);

            Hidden2.Value = Convert.ToString(Session["IDateFormat"]);

            // These lists are filled only on the first load; on postbacks their items come back
            // from view state.
            BindingEmployeeCategoryandType();
            FillDesignation();
            fillShift();
            // Attached only on the first load, so the pre-render tooltip refresh for designations
            // runs only on that request.
            ddlDesignation.PreRender += new EventHandler(LB_PreRender);
            // The from date defaults to the start of the current month in MDateFormat. ToString is
            // called directly on the session value here, so it must be present.
            txtFromDate.Text = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString((Session["MDateFormat"].ToString()));
            // The to date defaults to today: the short date string is parsed back and reformatted
            // with MDateFormat.
            txtToDate.Text = System.DateTime.Now.ToShortDateString();
            txtToDate.Text = (Convert.ToDateTime(txtToDate.Text)).ToString(Convert.ToString(Session["MDateFormat"]));
            // Convert.ToInt16(null) is 0, so the test is false only when the session value is
            // null. Any stored parent level id is cleared on the first load, and a null one is
            // left alone.
            if (!(Session["parentLevelId"]== null && Convert.ToInt16(Session["parentLevelId"]) == 0))
            {
                Session["parentLevelId"] = null;
            }

            // Uses the same id, 44, that UserRights passes to checkRights.
            objCommon.menu("ShiftReports", "44");
          
        }

        // Runs on every request, postbacks included, so the converted dates are ready before
        // validators and click handlers run.
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        strFromdate = txtFromDate.Text; ;
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
       
        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);

    }



    /// <summary>
    /// Calls the common method to get the Designation details and apply the language specific methods
    /// </summary>
    private void FillDesignation()
    {
        // The designation list is bound only when the first table has rows. Tables[0] is read
        // without a table-count check, so the call must return at least one table when it returns
        // a DataSet.
        DataSet dsDesignationMaster = new DataSet();
        dsDesignationMaster = objEmployee.select_CommonDesignation();


        if (dsDesignationMaster != null)
        {

            if (dsDesignationMaster.Tables[0].Rows.Count > 0)
            {
                ddlDesignation.DataSource = dsDesignationMaster;
                ddlDesignation.DataTextField = "TitleName";
                ddlDesignation.DataValueField = "TitleId";
                ddlDesignation.DataBind();
            }
            dsDesignationMaster.Dispose();

            // Adds tooltips to whatever items the list holds, even when nothing was bound just
            // above.
            foreach (ListItem li in ddlDesignation.Items)
            {

                li.Attributes.Add("title", li.Text);

            }
        }

    }

         
    /// <summary>
    /// To get  EmployeeCategory and Employee Type details and apply the language specific methods.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        DataSet dsEmployeeCategory = new DataSet();
        // Category and type lists follow the same pattern: call with an empty string, bind only
        // when rows come back, then add tooltips.
        dsEmployeeCategory = objEmployee.SelectCategoryDetailsEmployee("");


        if (dsEmployeeCategory != null)
        {

            if (dsEmployeeCategory.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = dsEmployeeCategory;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            dsEmployeeCategory.Dispose();

            foreach (ListItem li in ddlEmpCatagory.Items)
            {

                li.Attributes.Add("title", li.Text);

            }
        }

        DataSet dsEmployeeType = new DataSet();
        dsEmployeeType = objEmployee.SelectTypeDetailsEmployee("");


        if (dsEmployeeType != null)
        {

            if (dsEmployeeType.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = dsEmployeeType;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            dsEmployeeType.Dispose();

            foreach (ListItem li in ddlEmpType.Items)
            {

                li.Attributes.Add("title", li.Text);

            }
        }



    }
    /// <summary>
    /// Load Labels and Button in Current Language
    /// </summary>
    /// <param name="ci">Current culture information stored from the Select list Item </param>
    private void LoadStrings(CultureInfo ci)
    {
        // The two non-breaking spaces pad the link button text; btnSave uses the same padding
        // below.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lblShiftReport.Text = rm.GetString("NearestShiftAllocatinHeader", ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        lblShift.Text = rm.GetString("Menu_Reports_Shift", ci);
        reqFromDate.ErrorMessage = rm.GetString("Alert_PleaseselectFromDate", ci);
      
        // Only the first item's text is replaced, so these lists need at least one item when this
        // runs.
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
        
        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
     
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
      
        // ddlGender needs at least three items, in the order Both, Male, Female.
        ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci);
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);
        ddlDesignation.Items[0].Text = rm.GetString("ExportData_All", ci);
       
        lblFilter.Text = rm.GetString("lblFilter", ci);

        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        // Column 0 gets no caption here; columns 1 to 7 are captioned by position.
        grdNearestShift.Columns[1].Caption = rm.GetString("email_EmployeeId", ci);
        grdNearestShift.Columns[2].Caption = rm.GetString("email_EmployeeName", ci);
        grdNearestShift.Columns[3].Caption = rm.GetString("ShiftDate", ci);
        grdNearestShift.Columns[4].Caption = rm.GetString("NearestShiftAllocation_ASIT", ci);
        grdNearestShift.Columns[5].Caption = rm.GetString("NearestShiftAllocation_SST", ci);
        grdNearestShift.Columns[6].Caption = rm.GetString("NearestShiftAllocation_NMS", ci);
        grdNearestShift.Columns[7].Caption = rm.GetString("NearestShiftAllocation_Shifts", ci);
        lblASIT.Text = rm.GetString("NearestShiftAllocation_Label_ASIT", ci);
        lblSST.Text = rm.GetString("NearestShiftAllocation_Label_SST", ci);
        lblNMS.Text = rm.GetString("NearestShiftAllocation_Label_NMS", ci);
      
    }
    
    /// <summary>
    /// Get the Rights of the User based on the Group. 
    /// </summary>
    private void UserRights()
    {

        // Asks for the view privilege of page id 44 for the user's group.
        ds_Checkuser = objCheckUser.checkRights(44, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");

        // With no rights row, Response.Redirect ends the response and sends the user to the
        // landing page. A null viewPrv or a value of 1 shows the View button, and any other value
        // hides it.
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
                btn_View.Visible = true;

            else
                btn_View.Visible = false;
        }

        else
            Response.Redirect("TransactionLandingPage.aspx");
    }

    /// <summary>
    /// Adds a tooltip to each Designation item before the list is rendered.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>

    private void LB_PreRender(object sender, System.EventArgs e)
    {
        // Runs just before the designation list renders, so every item gets a title equal to its
        // text.
        foreach (ListItem li in ddlDesignation.Items)
        {

            li.Attributes.Add("title", li.Text);

        }
    }

    /// <summary>
    /// To bind and fill the Shift Details in the ddlShift
    /// </summary>
    public void fillShift()
    {
        ShiftEvenData objShiftMaster = new ShiftEvenData();
        DataSet dsShiftMaster = new DataSet();
        string strShift = string.Empty;

        // LevelRights is read with a direct ToString, so it must be present in the session.
        dsShiftMaster = objShiftMaster.SelectShift(Convert.ToString(Session["UserGroupName"]),
    Session["LevelRights"].ToString(),0);


        // Only the display text of the "No Shift" row changes to the localized caption; its
        // Shift_Id stays the same.
        foreach (DataRow dr in dsShiftMaster.Tables[0].Rows)
        {
            switch (dr["Shift_Name"].ToString())
            {
                case "No Shift":
                    dr["Shift_Name"] = rm.GetString("Caption_NoShift", ci);
                    break;          
            }
        }

        if (dsShiftMaster.Tables[0].Rows.Count > 0)
        {

            ddlShift.DataSource = dsShiftMaster;
            ddlShift.DataTextField = "Shift_Name";
            ddlShift.DataValueField = "Shift_Id";
            ddlShift.DataBind();

        }
        // "All" is inserted at index 0 after binding, so it is always first. Its value 0 is the
        // shift value btn_View_Click sends when no single shift is chosen.
        ListItem li = new ListItem();

        li.Value = "0";

        li.Text = rm.GetString("ExportData_All", ci);

        ddlShift.Items.Insert(0, li);


        foreach (ListItem dr in ddlShift.Items)
        {

            dr.Attributes.Add("title", dr.Text);

        }
    }

    #region "Validation Methods"
    /// <summary>
    /// Check the Entered Date with the Current System Date
    /// </summary>
    /// <param name="s"></param>
    /// <param name="e"></param>
    public void ValidateFromDate(Object s, ServerValidateEventArgs e)
    {
        // A from date after today fails. ts.Days counts whole days, so today gives 0 and passes,
        // while tomorrow gives 1 and fails. Any exception, such as an unparseable date, is caught
        // and leaves e.IsValid as it was.
        try
        {
            strFromdate = txtFromDate.Text;

            if (Session["MDateFormat"] != null)
            {
                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            }

            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime CurrentDate = Convert.ToDateTime(System.DateTime.Today.Date);
            // DateTime.Parse reads the converted text using the thread's current culture.
            DateTime EnteredDate = DateTime.Parse(strFromdate);
            TimeSpan ts = EnteredDate.Subtract(CurrentDate);
            int days = ts.Days;
            if (days <= 0)
                e.IsValid = true;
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
    /// Check the Entered Date with the Current System Date
    /// </summary>
    /// <param name="s"></param>
    /// <param name="e"></param>
    public void ValidateToDate(Object s, ServerValidateEventArgs e)
    {
        // Same rule as ValidateFromDate, applied to the to date, with its own alert text.
        try
        {
            if (Session["MDateFormat"] != null)
            {
                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            }

            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            DateTime CurrentDate = Convert.ToDateTime(System.DateTime.Today.Date);
            DateTime EnteredDate = DateTime.Parse(strTodate);
            TimeSpan ts = EnteredDate.Subtract(CurrentDate);
            int days = ts.Days;
            if (days <= 0)
                e.IsValid = true;
            else
            {
                Message(rm.GetString("Alert_EnterValidToDate", ci));
                e.IsValid = false;
            }
        }
        catch
        {

        }
    }

    /// <summary>
    /// Check the From Date if its grater than to date
    /// </summary>
    /// <param name="s"></param>
    /// <param name="e"></param>

    public void CompareDate(Object s, ServerValidateEventArgs e)
    {
        // Passes when the to date is on or after the from date. For example, from the 10th to the
        // 9th gives -1 days and fails, while the same day gives 0 and passes. Exceptions are
        // swallowed, as in the other validators.
        try
        {
            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;

            if (Session["MDateFormat"] != null)
            {
                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            }

            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

            DateTime ToDate = DateTime.Parse(strTodate);
            DateTime fromDate = DateTime.Parse(strFromdate);
            TimeSpan ts = ToDate.Subtract(fromDate);
            int days = ts.Days;
            if (days >= 0)
                e.IsValid = true;
            else
            {
                Message(rm.GetString("Msg_SelectvaliddatecomparewithFromdate", ci));

                e.IsValid = false;

            }
        }
        catch
        {

        }
    }

    #endregion

    #region "Button Events"
    /// <summary>
    /// Runs only when all page validators pass. It gathers the filter values and calls
    /// GetNearestShiftDetails, which fills or hides the grid.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        int intEmployeeCategory = 0, intEmployeeType = 0;
        try
        {
            if (Page.IsValid)
            {
                string dtFromDate = "", dtTodate = "";
                // An empty date box sends an empty string; otherwise the value converted in
                // Page_Load is sent.
                if (txtFromDate.Text != "") dtFromDate = strFromdate;
                if (txtToDate.Text != "") dtTodate = strTodate;

                // A selected value of 0 means no filter and is sent as 0. A non-numeric selected
                // value would throw and be written out by the catch below.
                if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
                {
                    intEmployeeCategory = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
                }
                else
                {
                    intEmployeeCategory = 0;
                }
                if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
                {
                    intEmployeeType = Convert.ToInt32(ddlEmpType.SelectedValue);
                }
                else
                {
                    intEmployeeType = 0;
                }
                // When ReportsBasedOn is "False" the employee auto id is "0"; otherwise it is the
                // session EmpAutoID. Without ReportsBasedOn the field keeps its current value.
                if (Session["ReportsBasedOn"] != null)
                {
                    strEmpAutoId = Convert.ToString(Session["ReportsBasedOn"]) == "False" ? "0" : Convert.ToString(Session["EmpAutoID"]);
                }
                int intShift = 0;
                // Convert.ToInt16 throws for shift ids outside the Int16 range, and the catch
                // below writes the message.
                intShift = Convert.ToInt16(ddlShift.SelectedValue);

                string strEmployeeName = string.Empty;
                string strEmployeeIdName = string.Empty;
                string comb1 = string.Empty;
                string comb2 = string.Empty;
                string comb3 = string.Empty;

                // An individual user is limited to their own employee code from the session.
                // Otherwise the trimmed id box and the untrimmed name box are used.
                if (intIndividualUser >= 1)
                {
                    comb3 = string.Empty;
                    strEmployeeName = string.Empty;
                    comb2 = Convert.ToString(Session["EmployeeCodeId"]);
                    comb3 = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    comb3 = txtEmployeeId.Text.Trim();
                    comb1 = txtEmployeeName.Text.ToString();
                    comb2 = txtEmployeeId.Text.Trim().ToString();
                    strEmployeeIdName = txtEmployeeName.Text.Replace("'", "''");
                    strEmployeeName = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));

                }


                // Arguments are given in the order of the method's parameters: comb2 is the
                // employee id and comb1 is the employee name.
                GetNearestShiftDetails(dtFromDate, comb2, intShift, comb1, intEmployeeCategory, intEmployeeType, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), Convert.ToString(ddlGender.SelectedValue), Convert.ToInt64(strEmpAutoId), dtTodate);
            }
        }
        catch (Exception ex)
        {
            // Any exception text is written directly into the response instead of being shown as
            // an alert.
            Response.Write(ex.Message);
        }
    }

    /// <summary>
    /// Saves the dropdown shift for every ticked row, then clears and hides the grid. If
    /// hdnSelectRow is empty, it only shows a "select an item" alert.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {

        if ((hdnSelectRow.Value != string.Empty) && (hdnSelectRow.Value != null))
        {
            int intShiftId = 0;
            bool blnSave = false;
            int intEmployeeAutoId = 0;
            DateTime Dt = new DateTime();
            // Walks every visible row index. Rows whose template controls cannot be found are
            // skipped by the null checks.
            for (int i = 0; i < grdNearestShift.VisibleRowCount; i++)
            {
                // The tick box lives in the "AutoID" column's template under the id chkSelect.
                HtmlInputCheckBox cbSelect = (HtmlInputCheckBox)grdNearestShift.FindRowCellTemplateControl(i, (GridViewDataColumn)grdNearestShift.Columns["AutoID"], "chkSelect");
                if (cbSelect != null)
                {
                    if (cbSelect.Checked)
                    {
                        // Passing null as the column searches the row's cells for the ddlshift
                        // template control.
                        DropDownList ddlshift = (DropDownList)grdNearestShift.FindRowCellTemplateControl(i, null, "ddlshift");
                        if (ddlshift != null)
                        {
                            intShiftId = Convert.ToInt16(ddlshift.SelectedItem.Value);


                        }
                        Label lblEmployeeAutoID = (Label)grdNearestShift.FindRowCellTemplateControl(i, (GridViewDataColumn)grdNearestShift.Columns["EmployeeAutoID"], "lblEmployeeAutoID");
                        if (lblEmployeeAutoID != null)
                        {
                            // Employee auto ids are parsed with Convert.ToInt32.
                            intEmployeeAutoId = Convert.ToInt32(lblEmployeeAutoID.Text);
                        }
                        Label lblFormat = (Label)grdNearestShift.FindRowCellTemplateControl(i, (GridViewDataColumn)grdNearestShift.Columns["Format"], "lblFormat");
                        if (lblFormat != null)
                        {
                            // The Format label text is parsed as a date using the thread's current
                            // culture.
                            Dt = Convert.ToDateTime(lblFormat.Text);
                        }




                        // All three values are assigned in this same iteration whenever their
                        // controls exist, so a row's insert never uses values left over from an
                        // earlier row.
                        if (ddlshift != null && lblEmployeeAutoID != null && lblFormat != null)
                        {


                            objShiftAllocation.InsertNearestShiftDetails(intEmployeeAutoId,Dt,intShiftId);
                           
                            blnSave = true;
                        }


                    }
                }

            }
            // At least one insert must have happened for the success alert and reset. Otherwise
            // the handler returns without any message.
            if (blnSave)
            {


                string strScript = "<script language='javascript' type='text/javascript'>";
                strScript += "alert('" + rm.GetString("NearestShiftAllocation_SavedSuccessfully", ci) + "');";
                strScript += " </script>";
                // Registered through ScriptManager, unlike the Page.RegisterStartupScript calls
                // elsewhere on this page.
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);

                divNearestShift.Style.Add("display", "none");
                grdNearestShift.DataSource = "";
                grdNearestShift.Visible = false;
                hdnSelectRow.Value = "";
                btnSave.Visible = false;

            }
            else
            {

                return;
            }

        }
        else
        {

            String strScriptAdd1;
           
            strScriptAdd1 = string.Empty;
            strScriptAdd1 += "<script language='javascript'>";
            strScriptAdd1 += "alert('" + rm.GetString("NearestShiftAllocation_SelectItem", ci) + "');";
            strScriptAdd1 += "</script>";
            // Shown when hdnSelectRow is empty.
            Page.RegisterStartupScript("AlertPAdd996266", strScriptAdd1);
        }
    }

    /// <summary>
    /// Retrieves the Nearest Shift Details and its Pattern Information.
    /// </summary>
    protected void GetNearestShiftDetails(string dtFromDate,string EmployeeId, int shift, string empName, int employeeCategory, int employeeType, string UserGroupName, string GradeLevel, int ParentId, int DesignationId, string Gender, long EmpAutoID,string dtTodate)
    {
        // Passes every filter to the report layer. If no table comes back, the grid and the save
        // button are left exactly as they were.
        DataSet ds = new DataSet();
        ds = rptEmp.GetNearestShiftDetails_ShiftAllocation(dtFromDate, EmployeeId, shift, empName, employeeCategory,
           employeeType, UserGroupName, GradeLevel, ParentId, DesignationId, Gender, EmpAutoID, dtTodate);


        if (ds.Tables.Count > 0)
        {
            // An empty result clears and hides the grid and the save button, then alerts "no
            // record" and calls window.close() on the client.
            if (ds.Tables[0].Rows.Count == 0)
            {
                grdNearestShift.DataSource = "";
                grdNearestShift.DataBind();
                btnSave.Visible = false;
                grdNearestShift.Visible = false;
                divNearestShift.Style.Add("display", "none");
                String strScript12;
                strScript12 = "<script language='javascript'>";
                strScript12 = strScript12 + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
                strScript12 += "</script>";
                Page.RegisterStartupScript("Display", strScript12);
            }
            else
            {
                divNearestShift.Style.Add("display", "block");
                btnSave.Visible = true;
                grdNearestShift.Visible = true;
                grdNearestShift.DataSource = ds;
                grdNearestShift.DataBind();
                // The bound DataSet is also kept in view state under "Dataset_NearingShift", so it
                // travels with the page between postbacks.
                ViewState["Dataset_NearingShift"] = ds;
              

            }

        

    }
    }

    
    #endregion

    /// <summary>
    /// Validating an Overlapped  Shift Scheme
    /// </summary>
    public int OverLappedValidation(DateTime dtmStartDate,int EmpID,int StartDateShiftId,int EndDateShiftId)
    {
        // Checks a single date: the same date is passed as both start and end. The result is
        // positive when an overlap is reported and 0 otherwise.
        int intValue = 0;


        intValue = ConstructPermanentShiftAllocation(EmpID, dtmStartDate, dtmStartDate, StartDateShiftId,EndDateShiftId);

        return intValue;
    }

    /// <summary>
    /// Forms the Permanent and Temporary Shift Allocation Working Schemes
    /// </summary>
    public int ConstructPermanentShiftAllocation(int EmployeeId, DateTime dtmStartDate, DateTime dtmToDate,int StartDateShiftId,int EndDateShiftId)
    {
        // The range is widened by one day on each side, so a check for the 10th looks up
        // allocations from the 9th to the 11th.
        chkShiftAllocationExists = false;

        int intPDayId = 0;
        int intPDayId1 = 0;
        dtmStartDate = dtmStartDate.AddDays(-1);
        dtmToDate = dtmToDate.AddDays(1);

        DataSet ds = new DataSet();
        ds = objShiftAllocation.SelectPermanentTemporaryShiftDates(dtmStartDate, dtmToDate, EmployeeId.ToString());


        // Only the first returned row is read. The temporary columns are checked after the
        // permanent ones, so a temporary from or to shift replaces the permanent one when both are
        // present.
        if (ds.Tables[0].Rows.Count > 0)
        {
            // A DataRow indexer returns DBNull rather than null, and DBNull.ToString() is empty,
            // so the empty-string test is what filters out missing values.
            if (ds.Tables[0].Rows[0]["P_FromShiftId"] != null && ds.Tables[0].Rows[0]["P_FromShiftId"].ToString() != string.Empty)
            {
                chkShiftAllocationExists = true;
                intPDayId = Convert.ToInt32(ds.Tables[0].Rows[0]["P_FromShiftId"]);
            }
            if (ds.Tables[0].Rows[0]["P_ToShiftId"] != null && ds.Tables[0].Rows[0]["P_ToShiftId"].ToString() != string.Empty)
            {
                chkShiftAllocationExists = true;
                intPDayId1 = Convert.ToInt32(ds.Tables[0].Rows[0]["P_ToShiftId"]);
            }

            if (ds.Tables[0].Rows[0]["T_FromShiftId"] != null && ds.Tables[0].Rows[0]["T_FromShiftId"].ToString() != string.Empty)
            {
                chkShiftAllocationExists = true;
                intPDayId = Convert.ToInt32(ds.Tables[0].Rows[0]["T_FromShiftId"]);
            }
            if (ds.Tables[0].Rows[0]["T_ToShiftId"] != null && ds.Tables[0].Rows[0]["T_ToShiftId"].ToString() != string.Empty)
            {
                chkShiftAllocationExists = true;
                intPDayId1 = Convert.ToInt32(ds.Tables[0].Rows[0]["T_ToShiftId"]);
            }
        }

        // The existing from-side shift is compared with StartDateShiftId first. The assigned
        // EndDateShiftId is then compared with the existing to-side shift. The first positive
        // ShiftOverLapping value is returned.
        if (chkShiftAllocationExists)
        {

                int intOverlap = 0;

                int Temp1 = intPDayId;
                int Temp2 = StartDateShiftId;
                //Check TimeOverlap between Current working scheme shift day and Assigning Shift working scheme
                dsOverLapping = objShiftPatternOverLap.CheckShiftOverLapping(Temp1, Temp2);
                if (dsOverLapping.Tables.Count > 0)
                {
                    if (dsOverLapping.Tables[0].Rows.Count > 0)
                    {
                        intOverlap = Convert.ToInt32(dsOverLapping.Tables[0].Rows[0]["ShiftOverLapping"]);
                    }
                }
                if (intOverlap > 0)
                {
                    return intOverlap;
                }

                dsOverLapping.Tables.Clear();

                Temp1 = EndDateShiftId;
                Temp2 = intPDayId1;
                //Check TimeOverlap between Current working scheme shift day and Assigning Shift working scheme
                dsOverLapping = objShiftPatternOverLap.CheckShiftOverLapping(Temp1, Temp2);
                if (dsOverLapping.Tables.Count > 0)
                {
                    if (dsOverLapping.Tables[0].Rows.Count > 0)
                    {
                        intOverlap = Convert.ToInt32(dsOverLapping.Tables[0].Rows[0]["ShiftOverLapping"]);
                    }
                }
                // The result is only returned when positive. A zero or negative value, or an empty
                // result, falls through to return 0.
                if (intOverlap > 0)
                {
                    return intOverlap;
                }

            
        }
        return 0;
    }


    /// <summary>
    /// Bind DropDownLIst with Default Values
    /// </summary>

    protected void grdNearestShift_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        // Fills each data row's shift dropdown as the row is built, using the shifts of that row's
        // company.
        if (e.RowType == GridViewRowType.Data)
        {
           

            DataSet ds = new DataSet();
           
            DropDownList ddlshift = (DropDownList)grdNearestShift.FindRowCellTemplateControl(e.VisibleIndex, null, "ddlshift");

            // Both values come from the row's bound data. Convert.ToString gives an empty string
            // for null, and CompanyId is then parsed as an Int32, so it must be numeric.
            string strCompanyId = Convert.ToString(e.GetValue("CompanyId"));
            string strShiftID = Convert.ToString(e.GetValue("ShiftID"));
            if (ddlshift != null)
            {


                ds = objShift.SelectShiftByCompany(Convert.ToInt32(strCompanyId));
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            //-- REMOVE "NO SHIFT" from Dropdown for NO Shift weeks

                            DataRow[] rows = ds.Tables[0].Select("Shift_Name='No Shift'");

                            if (rows.Length > 0)
                            {
                                
                                foreach (DataRow row in rows)
                                    row.Delete();
                                ds.Tables[0].AcceptChanges();

                            }

                            // Row dropdowns show the short shift name, while the filter list above
                            // shows the full Shift_Name.
                            ddlshift.DataSource = ds;
                            ddlshift.DataTextField = "Shift_ShortName";
                            ddlshift.DataValueField = "Shift_Id";
                            ddlshift.DataBind();
                            


                        }
                        ds.Dispose();
                        // Tooltips are added to whatever items the dropdown has, even if nothing
                        // was bound.
                        foreach (ListItem li in ddlshift.Items)
                        {

                            li.Attributes.Add("title", li.Text);

                        }
                        // Convert.ToString never returns null, so this always runs. It preselects
                        // the row's current shift, which must match one of the Shift_Id values
                        // just bound.
                        if (strShiftID != null)
                        {
                            
                            ddlshift.SelectedValue = Convert.ToString(strShiftID);
                        }
                    }
                }

           }
        }

    }

}
