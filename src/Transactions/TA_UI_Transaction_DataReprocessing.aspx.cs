/*
 * Lets a user stage a list of employees and rerun attendance processing for them over a chosen
 * date range. Page_Load localises the page, loads the staged employees into grv_Employees and, on
 * a fresh visit, clears any staging left from before. The two server validators keep users without
 * special rights to dates from today on. btn_Save_Click checks the inputs, converts both dates
 * through the session date format and calls ShiftAllocation, which runs four reprocessing steps
 * and clears the staged list only when all of them finish. Page-level fields such as gstrIsValid
 * start again on every request, so no result carries over between postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Threading;
using System.Text;
using System.Resources;

public partial class Transactions_TA_UI_Transaction_DataReprocessing : Base.BasePage
{
    ShiftRoasterEventData objShiftRoaster = new ShiftRoasterEventData();
    ShiftAllocationEvendata objShiftAllocation = new ShiftAllocationEvendata();
    cls_Common objcls_Common = new cls_Common();
    ShiftPatternEventData objShiftPatternOverLap = new ShiftPatternEventData();

    DataSet dsOverLapping = new DataSet();
    DataSet ds_Empdetails = new DataSet();
    DataSet ds_ShiftAllocdetails = new DataSet();
    DataSet ds = new DataSet();
    DataSet ds_ShiftPattern = new DataSet();
    DataTable dtEmpDetails = new DataTable();
    DataTable dtMonthYear = new DataTable();
   
    StringBuilder strOverLappedEmployeeIds = new StringBuilder();

    /// <summary>
    /// Starts as "T" on each request. ShiftAllocation sets it to "F" on failure, and btn_Save_Click
    /// checks it to skip the success message.
    /// </summary>
    string gstrIsValid = "T";
    string gstrUserGroupName = string.Empty;
    string strToDate = string.Empty;
    string strStartDate = string.Empty;

    bool IsUnOverlappedEmployeeExists = false;
    string strAlert = string.Empty;
    int gintUserId;
    string gstrDateFormat;
    int PatternDaysCount = 0;
    bool chkShiftAllocationExists;
    int gintCompanyId;
    cls_Common objClassCommon = new cls_Common();
    DataSet dsYear = new DataSet();
    string strYearStartDate = string.Empty;
    string strYearEndDate = string.Empty;
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Reads EmpAutoID, IDateFormat, MDateFormat and the language name from session. A missing
    /// EmpAutoID makes int.Parse throw before any page work is done.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strReq = Convert.ToString(Session["Session_ActiveLanguage"]);
        // Resource lookups on this page use the language name stored in session together with the
        // current thread culture.
        rm = new ResourceManager(strReq, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(HttpContext.Current.Session["SiteMapProvider"]);
        LoadStrings(ci);
        gintUserId = int.Parse(Session["EmpAutoID"].ToString());
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);


        // The year bounds are formatted with the session's MDateFormat. When the settings table
        // has no rows, both strings stay empty.
        dsYear = objClassCommon.GetYearsetting();

        if (dsYear.Tables[0].Rows.Count > 0)
        {
            strYearStartDate = DateTime.Parse(dsYear.Tables[0].Rows[0]["FromDate"].ToString()).ToString(Session["MDateFormat"].ToString());
            strYearEndDate = DateTime.Parse(dsYear.Tables[0].Rows[0]["ToDate"].ToString()).ToString(Session["MDateFormat"].ToString());
            dsYear.Dispose();
        }

        if (!Page.IsPostBack)
        {
            CheckPages(203);
            objcls_Common.menu("ShiftTransaction", "203");
            // When the flag is set, the request is a return from the employee-selection popup, so
            // the staged rows are kept and only the flag is cleared. Any other first load deletes
            // this user's staged rows and starts with an empty list.
            if (Session["CheckRecordsAddInPopUP"] != null)
            {
                Session["CheckRecordsAddInPopUP"] = null;
            }
            else
            {
                objShiftAllocation.DeleteEmpShiftDetails(gintUserId);
                Session["EmpDetails"] = null;
                Session["currentSession"] = null;
            }

            fillEmployee();

            if (Session["currentSession"] != null && Session["currentSession"].ToString() != string.Empty)
            {
                org_levelsEventData objorg_levelsEventData = new org_levelsEventData();
                // The first parent-level row's LevelID becomes gintCompanyId. This happens only on
                // a first load where currentSession is non-empty, so on postbacks the field stays
                // 0.
                objorg_levelsEventData.GetOrgParentLevels_FromID(Convert.ToInt32(Session["currentSession"]));
                DataSet ds_Records = new DataSet();
                ds_Records = objorg_levelsEventData.GetOrgParentLevels();
                if (ds_Records != null)
                {
                    if (ds_Records.Tables[0].Rows.Count > 0)
                    {
                        int intCompanyId = Convert.ToInt32(ds_Records.Tables[0].Rows[0]["LevelID"].ToString());
                        gintCompanyId = intCompanyId;
                    }
                }
            }
        }
        if (Session["UserGroupName"] != null)
        {
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        }
    }

    /// <summary>
    /// Records the current session as previousCompanyId, then binds the grid to whatever rows are
    /// staged for gintUserId. The grid is rebound from the data source after every add, delete or
    /// page change, because it is not refilled from view state.
    /// </summary>
    private void fillEmployee()
    {
        Session["previousCompanyId"] = Session["currentSession"];
        ds = objShiftAllocation.SelectEmployeeDetails(gintUserId);
        if (ds == null || ds.Tables[0].Rows.Count <= 0)
        {
            grv_Employees.DataSource = ds;
            grv_Employees.DataBind();
        }
        else
        {
            grv_Employees.DataSource = ds;
            grv_Employees.DataBind();
        }
    }
   
    /// <summary>
    /// Anyone in the SuperAdmin group or with HasSpecialRights passes. For everyone else, a start
    /// date of at least 10 characters must not lie before today, because ts.Days counts whole days
    /// from the date's midnight to now. For example, today at 15:00 gives 0 days and passes, while
    /// yesterday gives 1 day, shows an alert and fails. Empty or shorter text passes here and is
    /// handled in btn_Save_Click.
    /// </summary>
    public void CheckStartDate(object s, ServerValidateEventArgs e)
    {
        if (gstrUserGroupName == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            e.IsValid = true;
        }
        else
        {
            if (txt_StartDate.Text != string.Empty)
            {
                if (txt_StartDate.Text.Length >= 10)
                {
                    string strFromDate = string.Empty;
                    gstrDateFormat = Session["MDateFormat"].ToString();
                    strFromDate = objcls_Common.DateConvertion(gstrDateFormat, txt_StartDate.Text);

                    DateTime dt1 = System.DateTime.Now;
                    DateTime dt2 = DateTime.Parse(strFromDate);
                    TimeSpan ts = dt1.Subtract(dt2);
                    int int_diff = ts.Days;
                    if (int_diff <= 0)
                        e.IsValid = true;
                    else
                    {
                        strAlert = string.Empty;
                        strAlert = "alert('" + rm.GetString("Validator_ShiftAllocation_ScheduleFrom", ci) + "')";
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, true);
                        e.IsValid = false;
                    }
                }
                else
                {
                    e.IsValid = true;
                }
            }
            else
            {
                e.IsValid = true;
            }
        }
    }

    /// <summary>
    /// Uses the same rule as CheckStartDate but applies it to txt_ToDate, with its own alert text.
    /// </summary>
    public void CheckToDate(object s, ServerValidateEventArgs e)
    {
        if (gstrUserGroupName == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            e.IsValid = true;
        }
        else
        {
            if (txt_ToDate.Text != string.Empty)
            {
                if (txt_ToDate.Text.Length >= 10)
                {
                    string strFromDate = string.Empty;
                    gstrDateFormat = Session["MDateFormat"].ToString();
                    strFromDate = objcls_Common.DateConvertion(gstrDateFormat, txt_ToDate.Text);

                    DateTime dt1 = System.DateTime.Now;
                    DateTime dt2 = DateTime.Parse(strFromDate);
                    TimeSpan ts = dt1.Subtract(dt2);
                    int int_diff = ts.Days;
                    if (int_diff <= 0)
                        e.IsValid = true;
                    else
                    {
                        strAlert = string.Empty;
                        strAlert = "alert('" + rm.GetString("Validator_ShiftAllocation_ScheduleTo", ci) + "')";
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, true);
                        e.IsValid = false;
                    }
                }
                else
                {
                    e.IsValid = true;
                }
            }
            else
            {
                e.IsValid = true;
            }
        }
    }

   
    /// <summary>
    /// Runs the four reprocessing calls in order: processed data, clock details, manual entries,
    /// then raw data. Each call gets the same range and the logged-in user's EmpAutoID. If any call
    /// throws, the later calls are skipped, the exception text is written to the response and
    /// gstrIsValid becomes "F". The early return also leaves the staged employees in place.
    /// </summary>
    private void ShiftAllocation(DateTime dtmStartDate, DateTime dtmToDate)
    {
        try
        {
            objShiftAllocation.ShiftAllocationReprocess_ProcessedData(dtmStartDate, dtmToDate, Session["EmpAutoID"].ToString());
            objShiftAllocation.ShiftAllocationReprocess_ClockDetails(dtmStartDate, dtmToDate, Session["EmpAutoID"].ToString());
            objShiftAllocation.ShiftAllocationReprocess_ManualEntry(dtmStartDate, dtmToDate, Session["EmpAutoID"].ToString());
            objShiftAllocation.ShiftAllocationReprocess_RawData(dtmStartDate, dtmToDate, Session["EmpAutoID"].ToString());
        }
        catch (Exception ex)
        {
            Response.Write(ex.ToString());
            gstrIsValid = "F";
            return;
        }

        // Runs only when reprocessing completed, so the staged selection is cleared after a
        // successful attempt and a refresh starts with an empty list.
        objShiftAllocation.DeleteEmpShiftDetails(gintUserId);
        Session["EmpDetails"] = null;
       
        
    }
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("DataReprocessing", ci);        
        lbl_ScheduleFrom.Text = rm.GetString("ShiftAllocation_ScheduleFrom", ci);
        lbl_ScheduleTo.Text = rm.GetString("ShiftAllocation_ScheduleTo", ci);
        lbl_SelectedEmployees.Text = rm.GetString("ShiftAllocation_SelectedEmployees", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        CustomValidator1.ErrorMessage = rm.GetString("Validator_ShiftAllocation_ScheduleFrom", ci);
        CustomValidator3.ErrorMessage = rm.GetString("Validator_ShiftAllocation_ScheduleTo", ci);
       
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        lblLoading.Text = rm.GetString("ProgressBarText", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        // The column indexes 2 and 3 must match the column order in the grid markup.
        grv_Employees.Columns[2].HeaderText = rm.GetString("email_EmployeeId", ci);
        grv_Employees.Columns[3].HeaderText = rm.GetString("email_EmployeeName", ci);

        lblSelectEmployee.Text = rm.GetString("lblSelectEmployee", ci);
    }

    /// <summary>
    /// Checks run in this order: staged employees exist, both dates are present, and both are at
    /// least 10 characters long. Only the first failing check shows its message in lblError.
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        if (grv_Employees.Rows.Count == 0)
        {
            lblError.Text = rm.GetString("Alert_ClickAddButtontoselectEmployeesforShiftAllocation", ci);
            btn_Add.Focus();
        }
        else if (txt_StartDate.Text == "")
        {
            lblError.Text = rm.GetString("Alert_ScheduleFromcannotbeEmpty", ci);
        }
        else if (txt_ToDate.Text == "")
        {
            lblError.Text = rm.GetString("Alert_ScheduleFromcannotbeEmpty", ci);
        }
        else if (txt_StartDate.Text.Length < 10)
        {
            lblError.Text = rm.GetString("Alert_InvalidScheduleFromDate", ci);
        }
        else if (txt_ToDate.Text.Length < 10)
        {
            lblError.Text = rm.GetString("Alert_InvalidScheduleToDate", ci);
        }
        else
        {
            // Both dates are converted from the session format before parsing. The range is
            // rejected only when the end date comes before the start date, so a single-day range
            // is allowed.
            gstrDateFormat = Session["MDateFormat"].ToString();
            strStartDate = objcls_Common.DateConvertion(gstrDateFormat, txt_StartDate.Text);
            strToDate = objcls_Common.DateConvertion(gstrDateFormat, txt_ToDate.Text);
            DateTime dateScheduleFrom = DateTime.Parse(strStartDate);
            DateTime dateScheduleTo = DateTime.Parse(strToDate);
            int intResult = dateScheduleTo.CompareTo(dateScheduleFrom);
            if (intResult < 0)
            {
                strAlert = string.Empty;
                strAlert = "alert('" + rm.GetString("Msg_ScheduleFromDateshouldbelesserthantheScheduleToDate", ci) + "')";
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, true);
            }
            else
            {
                // Loads the staged employees again before reprocessing. The call to
                // ShiftAllocation does not take this table as an argument.
                ds = objShiftAllocation.SelectEmployeeDetails(gintUserId);
                dtEmpDetails = ds.Tables[0];
                ShiftAllocation(dateScheduleFrom, dateScheduleTo);
                // After a failure, the exception text already written to the response is the only
                // feedback, and no success script is registered.
                if (gstrIsValid != "T")
                {
                    return;
                }
                // This script carries its own script tags, so it is registered with addScriptTags
                // false. The alert scripts elsewhere on the page pass true instead. Calling
                // location.replace reloads the page as a first load, and that load clears any
                // staging that is left.
                string str = "<script language='javascript' type='text/javascript'>";
                str = str + "alert('" + rm.GetString("Alert_DataReprocessingsavedSuccessfully", ci) + "');location.replace('TA_UI_Transaction_DataReprocessing.aspx');";
                str += " </script>";

                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", str, false);

                txt_StartDate.Text = string.Empty;
                txt_ToDate.Text = string.Empty;
            }
          
        }



    }

    

    /// <summary>
    /// Clears this user's staged rows and the EmpDetails session entry before leaving for the shift
    /// allocation page, so nothing staged remains behind.
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        objShiftAllocation.DeleteEmpShiftDetails(gintUserId);
        Session["EmpDetails"] = null;
        Response.Redirect("TA_UI_Transaction_ShiftAllocation.aspx");
        
        
    }

    protected void grv_Employees_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grv_Employees.PageIndex = e.NewPageIndex;
        fillEmployee();
    }
    /// <summary>
    /// Finds the employee and login IDs in hidden labels of the clicked row's template, deletes
    /// that staged pair, then rebinds the grid. Either label holding text that is not numeric would
    /// make Convert.ToInt32 throw.
    /// </summary>
    protected void grv_Employees_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        Label lblEmpAutoId = (Label)grv_Employees.Rows[e.RowIndex].FindControl("lbl_EmpAutoId");
        Label lblLoginEmpId = (Label)grv_Employees.Rows[e.RowIndex].FindControl("lbl_LoginEmployeeId");
        objShiftAllocation.DeleteEmpDetails(Convert.ToInt32(lblEmpAutoId.Text), Convert.ToInt32(lblLoginEmpId.Text));
        fillEmployee();
    }
    /// <summary>
    /// Expects the first cell of each data row to hold a LinkButton as its first control. The
    /// literal text "Delete" is swapped for the localised btn_Delete string. The first column's
    /// border is set to white on both header and data rows.
    /// </summary>
    protected void grv_Employees_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lnkButton = new LinkButton();
            lnkButton = (LinkButton)e.Row.Cells[0].Controls[0];
            e.Row.Cells[0].BorderColor = Color.White;

            if (lnkButton.Text == "Delete")
            {
                lnkButton.Text = rm.GetString("btn_Delete", ci);
            }
        }

        if (e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[0].BorderColor = Color.White;

        }
    }
}
