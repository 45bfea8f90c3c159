/*
 * Runs a popup page that lists employees who can be reprocessed for a payroll month closure, lets
 * the user pick them across grid pages, and submits the picked ids to the data layer. The
 * month-closure id, date range and level come from the query string, while language, user, user
 * group and the selection live in Session. The selection is split between two places: checkboxes
 * on the visible grid page, and a comma-separated id list in Session["EmployeeIds"] holding ids
 * from other pages. The paging and checkbox handlers move ids between the two. On Reprocess, the
 * list is turned into an XML table, validated, then processed. The class also holds an attendance
 * recalculation routine with its helpers, which works out worked time, late arrival, early
 * leaving, overtime and attendance status for each unprocessed day.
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
using System.Threading;
using System.Globalization;
using System.Reflection;
using System.IO;
using System.Data.SqlClient;
using System.Collections.Generic;

public partial class Transactions_PayrollReprocessPopup : Base.BasePage
{
    /// <summary>
    /// Data-layer helpers created with each page instance. objMonthClosure serves the validation,
    /// unprocessed-row, clock, permission, leave and update calls; objEmployeeEventData both loads
    /// the grid and runs the process step.
    /// </summary>
    MonthClosureEventData objMonthClosure = new MonthClosureEventData();
    EmployeeEventData objEmployeeEventData = new EmployeeEventData();
    ShiftAllocationEvendata objShiftAllocationEvendata = new ShiftAllocationEvendata();
    ShiftExchangeEventData objShiftExchangeEventData = new ShiftExchangeEventData();
    ShiftEvenData objShiftEvenData = new ShiftEvenData();
    HolidayEventData objHolidayEventData = new HolidayEventData();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    LeaveEventData objLeaveEventData = new LeaveEventData();
    /// <summary>
    /// Receives the XML of the empty ReprocessEmployees table in BindEmployeeGrid and
    /// btnSearch_Click; btn_Reprocess_Click declares its own local writer with the same name and
    /// does not touch this one.
    /// </summary>
    StringWriter strWriteXML = new StringWriter();
    /// <summary>
    /// Refilled from Session["dsEmployee"] by GetEmployeeIdsInOtherPagesOfGrid each time it runs.
    /// </summary>
    DataSet dsEmployeeDetails = new DataSet();
    /// <summary>
    /// Gets the single empty ReprocessEmployees table that is serialized for the grid queries; a
    /// fresh page instance per request means it starts with no tables.
    /// </summary>
    DataSet dsProcess = new DataSet();
    /// <summary>
    /// LevelId from the query string, passed both as text and parsed to Int16 in the grid queries,
    /// so it must be a number within Int16 range.
    /// </summary>
    string strLevels = string.Empty;

    /// <summary>
    /// Built in loadcss and again in Page_Load from the resource base name stored in
    /// Session["Session_ActiveLanguage"], such as "Resources.Resource_EN".
    /// </summary>
    ResourceManager rm;
    DataSet dsEmployee = new DataSet();
    /// <summary>
    /// Set from the FromDate and ToDate query values; ReProcess reads unprocessed rows across this
    /// range, while the grid queries pass only the end date.
    /// </summary>
    DateTime gdtmStartDate;
    DateTime gdtmEndDate;
    int gintUserId;
    /// <summary>
    /// Parsed through short in Page_Load, so a MonthCloseID above 32767 throws OverflowException
    /// before any handler runs.
    /// </summary>
    int gintMonthCloseID;
    /// <summary>
    /// Placed into the error alert text built by PayrollProcess.
    /// </summary>
    string gstrEmployeeId = string.Empty;
    string gstrDate = string.Empty;
    /// <summary>
    /// Accumulates the ids built by GetEmployeeIdsInOtherPagesOfGrid; being a field, it starts
    /// empty for each page instance and keeps growing if that method runs twice in one request.
    /// </summary>
    string ChkBoxIDs = string.Empty;
    /// <summary>
    /// Thread culture captured in Page_Load and passed to resource lookups made by the handlers.
    /// </summary>
    CultureInfo ci;
    /// <summary>
    /// Runs on every request, postbacks included, so the query-string and session parsing below
    /// happens before any button or grid event handler reads the fields.
    /// </summary>
    protected override void Page_Load(Object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // loadcss runs before the session check, so the stylesheet links and the dir attribute are
        // set even when the popup is about to close itself.
        loadcss();

        // A missing language means the session has ended: the script reloads the opener with fl=1
        // and closes the popup. Response.End stops the request here, so the parsing further down
        // is never reached.
        if (Session["Session_ActiveLanguage"] == null)
        {
            String strScript = "<script language=\"javascript\">";
            strScript += "opener.focus();";
            strScript = strScript + "opener.location.href = opener.location + '?fl=1';";
            strScript += "self.close();";
            strScript += "</script>";
            Response.Write(strScript);
            Response.End();
        }
        else
        {
            string Strlang = System.Convert.ToString(Session["Session_ActiveLanguage"]);

            // The resource base name is taken straight from the session value and resolved from
            // the App_GlobalResources assembly.
            rm = new ResourceManager(Strlang, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            // The Direction resource is written as a CSS direction on the form, alongside the dir
            // attribute that loadcss places on the html element.
            aspnetForm.Attributes.CssStyle.Add("Direction", rm.GetString("Direction", ci));
            LoadStrings(ci);

            // Hands the localized confirmation and selection alert texts to the client function
            // SetAlertMessages_DeleteRestore as quoted string arguments.
            string strValidationScript = "";
            strValidationScript += "<script language='javascript'>";
            strValidationScript += "SetAlertMessages_DeleteRestore('" +
                          rm.GetString("Alert_ConfirmDelete") + "','" +
                          rm.GetString("Alert_SelectItemsToDelete") + "','" +
                          rm.GetString("Alert_ConfirmDeletePermanent") + "','" +
                          rm.GetString("Alert_Areyousuretorestore") + "','" +
                          rm.GetString("Alert_SelectItemsToRestore") + "','" +
                          rm.GetString("Alert_SelectItemToForwarded") + "','" +
                          rm.GetString("Alert_SelectItemToApproved") + "');";
            strValidationScript += "</script>";
            Page.RegisterStartupScript("SetAlertMessages", strValidationScript);
        }
        // Missing EmpAutoID or LevelId values throw NullReferenceException, and unparsable dates
        // throw FormatException, on every request including postbacks.
        gintUserId = int.Parse(Session["EmpAutoID"].ToString());
        gintMonthCloseID = short.Parse(Request.QueryString["MonthCloseID"]);
        gdtmStartDate = DateTime.Parse(Request.QueryString["FromDate"]);
        gdtmEndDate = DateTime.Parse(Request.QueryString["ToDate"]);
        strLevels = Request.QueryString["LevelId"].ToString();
        // Only on first load is the selection state reset, so ids and select-all status left by an
        // earlier use of the popup in the same session are cleared before the grid is bound.
        if (!Page.IsPostBack)
        {
            Session["EmployeeIds"] = "";
            Session["SelectAllStatus"] = "False";
            BindEmployeeGrid();
        }
        // The Back button closes the window on the client; returning false from onclick keeps it
        // from posting back.
        btn_Back.Attributes.Add("onclick", "window.close();return false;");
        btn_Reprocess.Focus();
    }

    /// <summary>
    /// Loads the employee list for the month closure into the grid and caches it in Session. It
    /// then sets every row checkbox to match the stored select-all state.
    /// </summary>
    protected void BindEmployeeGrid()
    {
        // Builds an empty ReprocessEmployees table with one string column, EmployeeId; its XML,
        // with no rows, is passed as the employee-list argument of the "BindGrid" query.
        DataTable dt = new DataTable("ReprocessEmployees");
        DataColumn dc = new DataColumn();
        dc.DataType = System.Type.GetType("System.String");
        dc.ColumnName = "EmployeeId";
        dt.Columns.Add(dc);
        dsProcess.Tables.Add(dt);
        dsProcess.Tables[0].WriteXml(strWriteXML);

        // Queries with mode "BindGrid", the end date as a culture short-date string, the level as
        // text and as Int16, and empty id and name filters; btnSearch_Click makes the same call
        // with the filter boxes filled in.
        dsEmployee = objEmployeeEventData.Select_EmployeeDetailsForMonthClosure(gdtmEndDate.ToShortDateString(), strLevels, System.Convert.ToString(Session["UserGroupName"]), System.Convert.ToInt16(strLevels), gintMonthCloseID, gintUserId, 1, "BindGrid", strWriteXML.ToString(), "", "");

        // The cached DataSet lets paging, sorting and the select-all logic rebind and look up ids
        // without querying again.
        Session["dsEmployee"] = dsEmployee;
        if (dsEmployee.Tables.Count > 0)
        {
            if (dsEmployee.Tables[0].Rows.Count > 0)
            {

                grv_Employee.DataSource = dsEmployee.Tables[0];
                grv_Employee.DataBind();
                grv_Employee.Visible = true;
                // TotalEmployees is later compared with the number of ticked boxes in
                // grv_Check_CheckedChanged to decide whether the header box should be ticked.
                Session["TotalEmployees"] = dsEmployee.Tables[0].Rows.Count;

                // Check / Uncheck Check Box
                CheckBox chk_selectAll = new CheckBox();
                // Column 0 holds the checkboxes: "checkall" in the header row and "deletethis" in
                // each data row.
                chk_selectAll = (CheckBox)grv_Employee.HeaderRow.Cells[0].FindControl("checkall");

                // SelectAllStatus is stored either as the string "False" or as a bool; converting
                // its text with Convert.ToBoolean handles both "True" and "False".
                chk_selectAll.Checked = Convert.ToBoolean(Session["SelectAllStatus"].ToString());
                CheckBox chk;
                // Each row on the current page copies the header state, so after a fresh bind
                // either every visible row is ticked or none is.
                foreach (GridViewRow grv in grv_Employee.Rows)
                {
                    chk = new CheckBox();
                    chk = (CheckBox)grv.Cells[0].FindControl("deletethis");
                    if (chk_selectAll.Checked)
                    {
                        chk.Checked = true;
                    }
                    else
                    {
                        chk.Checked = false;
                    }
                }
            }
            else
            {
                // A returned table with no rows shows the no-records text and hides Reprocess; if
                // no table comes back at all, nothing on the page changes.
                lblStatus.Text = rm.GetString("Alert_NoRecords", ci);
                btn_Reprocess.Visible = false;
            }
        }
    }
    /// <summary>
    /// Sends the selected ids through validation and then to the payroll process step. It shows a
    /// localized message when validation fails or nothing is selected.
    /// </summary>
    protected void btn_Reprocess_Click(object sender, EventArgs e)
    {
        string strEmployees = string.Empty;
        string strCheckedIds = string.Empty;

        lblStatus.Text = "";
        // This status text stays on screen after a successful run, because PayrollProcess changes
        // lblStatus only when it catches an exception.
        lblStatus.Text = rm.GetString("PayrollProcess_Status", ci);

        // Only the session list is read here; the checkbox state on the visible grid is not
        // consulted directly.
        strEmployees = Session["EmployeeIds"].ToString();
        strCheckedIds = Session["EmployeeIds"].ToString();
        // "E1,E2" becomes two rows; an empty string becomes one row with an empty id, but the
        // emptiness check below stops that case before any call is made.
        string[] stringArray = strEmployees.Split(',');

        DataSet ds = new DataSet();
        ds = ToDataSet(stringArray);

        StringWriter strWriteXML = new StringWriter();
        // The XML of the ReprocessEmployees rows is sent both to the validation call and to
        // PayrollProcess.
        ds.Tables[0].WriteXml(strWriteXML);
        if (strEmployees != string.Empty)
        {
            string strFormat = (string)this.Session["MDateFormat"].ToString();
            cls_Common objcls_Common = new cls_Common();

            string strFromDate = Request.QueryString["FromDate"];
            string strToDate = Request.QueryString["ToDate"];

            // The dates are read from the query string again, so they carry the same values as
            // gdtmStartDate and gdtmEndDate set in Page_Load.
            DateTime dtmStartDate = DateTime.Parse(strFromDate);
            DateTime dtmEndDate = DateTime.Parse(strToDate);

            string strLevel = Request.QueryString["LevelId"].ToString();
            string strResult = string.Empty;
            // English and Arabic sessions use separate validation calls. Any other language value
            // leaves strResult empty, so processing runs without validation.
            if (System.Convert.ToString(Session["Session_ActiveLanguage"]) == "Resources.Resource_EN")
            {
                strResult = objMonthClosure.ProcessDataCountEmployees(strLevel, dtmStartDate, dtmEndDate, strWriteXML.ToString(), System.Convert.ToString(Session["UserGroupName"]), System.Convert.ToInt16(strLevel));
            }
            else if (System.Convert.ToString(Session["Session_ActiveLanguage"]) == "Resources.Resource_AR")
            {
                strResult = objMonthClosure.ProcessDataCountEmployees_Arabic(strLevel, dtmStartDate, dtmEndDate, strWriteXML.ToString(), System.Convert.ToString(Session["UserGroupName"]), System.Convert.ToInt16(strLevel));
            }
            // An empty validation result means there is nothing blocking the run.
            if (strResult == string.Empty)
            {
                // call the Payroll Process procedures
                PayrollProcess(strWriteXML.ToString());
            }
            else
            {
                // This one English message is swapped for its localized resource text; any other
                // message is shown exactly as the data layer returned it.
                if (strResult == "Non Processed Manual Entry Data Exists")
                {
                    lblStatus.Text = rm.GetString("PayRollNonProcess", ci);
                }
                else
                {
                    lblStatus.Text = strResult;
                }
               
            }
        }
        else
        {
            // Nothing is selected, so only the selection prompt is shown.
            lblStatus.Text = rm.GetString("ShiftAllocation_SelectedEmployees", ci);
        }
    }
    /// <summary>
    /// Returns the shift for one employee on one day. Both lookups run first, with the date passed
    /// as separate year, month and day strings. A non-empty temporary shift id wins. When it is
    /// missing, DBNull, empty or 0, the permanent shift id is used instead. If neither gives a
    /// value the result is 0. For example, an empty temporary result and a permanent value of 5
    /// give 5, while a temporary value of 7 gives 7 whatever the permanent value is.
    /// </summary>
    private int GetShiftId(string strEmployee, DateTime dtmDate)
    {
        int intShiftId = 0;
        DataTable dt = new DataTable();
        dt = objShiftExchangeEventData.SelectTemporaryShiftId(strEmployee, dtmDate.Year.ToString(), dtmDate.Month.ToString(), dtmDate.Day.ToString());
        DataTable dtPermanentId = new DataTable();
        dtPermanentId = objShiftExchangeEventData.SelectPermanentShiftId(strEmployee, dtmDate.Year.ToString(), dtmDate.Month.ToString(), dtmDate.Day.ToString());

        if (dt.Rows.Count > 0)
        {
            if (dt.Rows[0][0] != DBNull.Value && dt.Rows[0][0].ToString() != string.Empty)
            {
                intShiftId = int.Parse(dt.Rows[0][0].ToString());
            }
        }
        // A temporary value that parses to 0 also falls back to the permanent lookup; any other
        // value, including -1, is returned as it is.
        if (intShiftId == 0)
        {
            if (dtPermanentId.Rows.Count > 0)
            {
                if (dtPermanentId.Rows[0][0] != DBNull.Value && dtPermanentId.Rows[0][0].ToString() != string.Empty)
                {
                    intShiftId = int.Parse(dtPermanentId.Rows[0][0].ToString());
                }
            }
        }
        return intShiftId;
    }
    /// <summary>
    /// Chooses left-to-right or right-to-left stylesheets and sets the html dir attribute for the
    /// session language. It also assigns the shared rm field, which Page_Load then rebuilds.
    /// </summary>
    private void loadcss()
    {
        string Strlang = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(Strlang, Assembly.Load("App_GlobalResources"));
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        htmlprocessPop.Attributes.Add("dir", rm.GetString("Direction", ci));

        // Arabic switches bootstrap, font-awesome, AdminLTE, custom, grid and autocomplete to
        // their -rtl files; fonts.css is the same file in both branches.
        if (Strlang == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styleselect2.Href = "../plugins/select2/select2.min-rtl.css";
            styleGrid.Href = "../bootstrap/css/GridView-rtl.css";
            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew-rtl.css";


        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            styleGrid.Href = "../bootstrap/css/GridView.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styleselect2.Href = "../plugins/select2/select2.min-rtl.css";
            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew.css";
        }

        
        
    }
    /// <summary>
    /// Recalculates attendance for each employee in a comma-separated list. It works over every
    /// unprocessed "P" row between gdtmStartDate and gdtmEndDate. Each row first gets its shift and
    /// a holiday check. A "Present" row with valid punches then gets worked time, late, early,
    /// short-hours and overtime values written through UpdateProcessedData. Any other row gets an
    /// attendance status written through UpdateAttendanceInProcessedData.
    /// </summary>
    private void ReProcess(string strEmployees)
    {
        int i = 0;
        string[] strEmp = strEmployees.Split(',');
        int intEmpCount = strEmp.Length;

        System.Data.DataSet ds = new System.Data.DataSet();
        DataTable dt = new DataTable();
        string strAttendance = string.Empty;

        // Declared outside both loops, so when a shift has no total working hours this keeps the
        // value from an earlier row and that value is written by the update calls.
        DateTime dtmInTime = new DateTime();

        try
        {
            for (i = 0; i < intEmpCount; i++)
            {
                DataTable dtUnprocessedData = new DataTable();
                // Unprocessed rows for one employee id, with the range passed as culture
                // short-date strings.
                dtUnprocessedData = objMonthClosure.SelectUnProcessedData("P", strEmp[i], gdtmStartDate.ToShortDateString(), gdtmEndDate.ToShortDateString());

                foreach (DataRow dr in dtUnprocessedData.Rows)
                {
                    // Get Employee shift details
                    DateTime dtmDate = new DateTime();
                    dtmDate = DateTime.Parse(dr["Date"].ToString());
                    int intShiftId = 0;
                    intShiftId = GetShiftId(dr["Employee_Code_Id"].ToString(), dtmDate);
                    // The shift lookup runs even for shift id 0 or -1, so dt may have no rows;
                    // every later read of dt is guarded by a row count except the half-day start
                    // and end columns.
                    ds = objShiftEvenData.SelectShiftById(intShiftId);
                    dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        if (dt.Rows[0]["Shift_TotalWorkingHours"] != DBNull.Value && dt.Rows[0]["Shift_TotalWorkingHours"].ToString() != string.Empty)
                        {
                            // The total working hours column holds a time whose hour and minute
                            // give the shift length, so 08:00 means an eight-hour shift.
                            dtmInTime = Convert.ToDateTime(dt.Rows[0]["Shift_TotalWorkingHours"]);
                        }
                    }
                  
                    // Check whether date is a holiday or not
                    DataTable dtHoliday = new DataTable();
                    dtHoliday = objHolidayEventData.CheckDateForHoliday(dtmDate.ToShortDateString(), dr["Employee_Code_Id"].ToString());

                    // A Present row is updated only when both punches are non-empty and not "0" or
                    // "00:00"; otherwise nothing is written for it.
                    if (dr["Attendance"].ToString() == "Present")
                    {
                        string strInTime = string.Empty;
                        string strOutTime = string.Empty;
                        string strDate = string.Empty;

                        string strLateComingTime = "00:00";
                        string strEarlyComingTime = "00:00";

                        double dblLateComingMinutes = 0;
                        double dblEarlyComingMinutes = 0;
                        double dblOTMinutes = 0;

                        strDate = dtmDate.ToShortDateString();

                        if (dr["InTime"] != DBNull.Value && dr["InTime"].ToString() != string.Empty && dr["OutTime"] != DBNull.Value && dr["OutTime"].ToString() != string.Empty && dr["InTime"].ToString() != "0" && dr["OutTime"].ToString() != "0" && dr["InTime"].ToString() != "00:00" && dr["OutTime"].ToString() != "00:00")
                        {
                            #region Calculate Late/Early Timings
                            strInTime = dr["InTime"].ToString();
                            strOutTime = dr["OutTime"].ToString();

                            // Only the time of day is kept, so a punch value that also carries a
                            // date gives just its clock time.
                            TimeSpan InTime = DateTime.Parse(strInTime.ToString()).TimeOfDay;
                            TimeSpan OutTime = DateTime.Parse(strOutTime.ToString()).TimeOfDay;

                            #region Variable Declaration
                            string strOutGraceTime = "00:00";
                            string strInGraceTime = "00:00";
                            string strMinTimeOT = "00:00";
                            string strMaxTimeOT = "00:00";
                            string strShiftStartTime = string.Empty;
                            string strShiftEndTime = string.Empty;
                            string strShiftBreak1 = "00:00";
                            string strShiftBreak2 = "00:00";

                            int intWorkDayOT = 0;
                            int intWeekOffOT = 0;
                            int intHolidayOT = 0;
                            int intShiftWorkingHr = 0;
                            int intShiftWorkingMins = 0;
                            #endregion

                            // Copies the shift settings with defaults of "00:00" or 0 when a
                            // column is empty. Start and end time stay empty when missing, and
                            // parsing an empty string later throws FormatException.
                            if (dt.Rows.Count > 0)
                            {
                                if (dt.Rows[0]["Shift_TotalWorkingHours"] != DBNull.Value && dt.Rows[0]["Shift_TotalWorkingHours"].ToString() != string.Empty)
                                {
                                    dtmInTime = Convert.ToDateTime(dt.Rows[0]["Shift_TotalWorkingHours"]);
                                    intShiftWorkingHr = dtmInTime.Hour;
                                    intShiftWorkingMins = dtmInTime.Minute;
                                }
                                if (dt.Rows[0]["Shift_StartTime"] != DBNull.Value && dt.Rows[0]["Shift_StartTime"].ToString() != string.Empty)
                                {
                                    strShiftStartTime = dt.Rows[0]["Shift_StartTime"].ToString();
                                }
                                if (dt.Rows[0]["Shift_EndTime"] != DBNull.Value && dt.Rows[0]["Shift_EndTime"].ToString() != string.Empty)
                                {
                                    strShiftEndTime = dt.Rows[0]["Shift_EndTime"].ToString();
                                }
                                if (dt.Rows[0]["Shift_BreakStartTime2"] != DBNull.Value && dt.Rows[0]["Shift_BreakStartTime1"].ToString() != string.Empty)
                                {
                                    strShiftBreak1 = dt.Rows[0]["Shift_BreakStartTime1"].ToString();
                                }
                                if (dt.Rows[0]["Shift_BreakEndTime2"] != DBNull.Value && dt.Rows[0]["Shift_BreakEndTime1"].ToString() != string.Empty)
                                {
                                    strShiftBreak2 = dt.Rows[0]["Shift_BreakEndTime1"].ToString();
                                }
                                if (dt.Rows[0]["Shift_GraceInTime"] != DBNull.Value && dt.Rows[0]["Shift_GraceInTime"].ToString() != string.Empty)
                                {
                                    strInGraceTime = dt.Rows[0]["Shift_GraceInTime"].ToString();
                                }
                                if (dt.Rows[0]["Shift_GraceOutTime"] != DBNull.Value && dt.Rows[0]["Shift_GraceOutTime"].ToString() != string.Empty)
                                {
                                    strOutGraceTime = dt.Rows[0]["Shift_GraceOutTime"].ToString();
                                }
                                // The three overtime values are whole-number multipliers applied
                                // to worked minutes on working days, weekly offs and holidays.
                                if (dt.Rows[0]["Shift_WorkingDay_OverTime"] != DBNull.Value && dt.Rows[0]["Shift_WorkingDay_OverTime"].ToString() != string.Empty)
                                {
                                    intWorkDayOT = Convert.ToInt32(dt.Rows[0]["Shift_WorkingDay_OverTime"]);
                                }
                                if (dt.Rows[0]["Shift_WeekOff_OverTime"] != DBNull.Value && dt.Rows[0]["Shift_WeekOff_OverTime"].ToString() != string.Empty)
                                {
                                    intWeekOffOT = Convert.ToInt32(dt.Rows[0]["Shift_WeekOff_OverTime"]);
                                }
                                if (dt.Rows[0]["Shift_HoliDay_OverTime"] != DBNull.Value && dt.Rows[0]["Shift_HoliDay_OverTime"].ToString() != string.Empty)
                                {
                                    intHolidayOT = Convert.ToInt32(dt.Rows[0]["Shift_HoliDay_OverTime"]);
                                }
                                if (dt.Rows[0]["Shift_MinTimeOT"] != DBNull.Value && dt.Rows[0]["Shift_MinTimeOT"].ToString() != string.Empty)
                                {
                                    strMinTimeOT = dt.Rows[0]["Shift_MinTimeOT"].ToString();
                                }
                                if (dt.Rows[0]["Shift_MaxTimeOT"] != DBNull.Value && dt.Rows[0]["Shift_MaxTimeOT"].ToString() != string.Empty)
                                {
                                    strMaxTimeOT = dt.Rows[0]["Shift_MaxTimeOT"].ToString();
                                }
                            }

                            string strTotalWorkingHrs = string.Empty;
                            DataTable dtClock = new DataTable();
                            // The clock punches recorded for this swipe card on this date, one
                            // in/out pair per row.
                            dtClock = objMonthClosure.GetClockDetails(dr["SwipeCardNo"].ToString(), strDate);
                            double dblWorkingMins = 0;
                            if (dtClock.Rows.Count > 0)
                            {
                                for (int j = 0; j < dtClock.Rows.Count; j++)
                                {
                                    // Only pairs with all four date and time values add to the
                                    // total. For example, 09:00 to 13:00 and 14:00 to 18:30 add
                                    // 240 and 270, giving 510 minutes.
                                    if (dtClock.Rows[j]["Clk_InDate"] != DBNull.Value && dtClock.Rows[j]["Clk_InTime"] != DBNull.Value && dtClock.Rows[j]["Clk_OutDate"] != DBNull.Value && dtClock.Rows[j]["Clk_OutTime"] != DBNull.Value)
                                    {
                                        if (dtClock.Rows[j]["Clk_InDate"].ToString() != string.Empty && dtClock.Rows[j]["Clk_InTime"].ToString() != string.Empty && dtClock.Rows[j]["Clk_OutDate"].ToString() != string.Empty && dtClock.Rows[j]["Clk_OutTime"].ToString() != string.Empty)
                                        {
                                            // Rebuilding each value from its short date and short
                                            // time drops the seconds, so each span is a whole
                                            // number of minutes.
                                            string strInDate = DateTime.Parse(dtClock.Rows[j]["Clk_InDate"].ToString()).ToShortDateString() + " " + DateTime.Parse(dtClock.Rows[j]["Clk_InTime"].ToString()).ToShortTimeString();
                                            string strOutDate = DateTime.Parse(dtClock.Rows[j]["Clk_OutDate"].ToString()).ToShortDateString() + " " + DateTime.Parse(dtClock.Rows[j]["Clk_OutTime"].ToString()).ToShortTimeString();
                                            DateTime dtmInDate = DateTime.Parse(strInDate);
                                            DateTime dtmOutDate = DateTime.Parse(strOutDate);
                                            dblWorkingMins = dblWorkingMins + double.Parse(dtmOutDate.Subtract(dtmInDate).TotalMinutes.ToString());
                                        }
                                    }
                                }
                            }

                            double dblWorkingHrs = 0;
                            double dblWorkingRemMins = 0;
                            int intWorkingHrs;
                            int intWorkingRemMins;

                            // 510 minutes gives 8 hours and a 30-minute remainder, so
                            // strTotalWorkingHrs becomes "08:30".
                            dblWorkingHrs = Math.Floor(dblWorkingMins / 60);

                            dblWorkingRemMins = dblWorkingMins % 60;

                            intWorkingHrs = Convert.ToInt32(dblWorkingHrs);

                            intWorkingRemMins = Convert.ToInt32(dblWorkingRemMins);

                            // The else branch carries a remainder that rounds up to 60 into the
                            // hours, the same carry ConvertMinutesToHoursMins makes.
                            if (Convert.ToInt32(dblWorkingRemMins) < 60)
                            { }
                            else
                            {
                                intWorkingRemMins = Convert.ToInt32(dblWorkingRemMins) % 60;

                                intWorkingHrs = intWorkingHrs + (Convert.ToInt32(dblWorkingRemMins) / 60);
                            }
                            strTotalWorkingHrs = intWorkingHrs.ToString("00") + ":" + intWorkingRemMins.ToString("00");

                            string strOtMins = "0";
                            string strOtMinsAfterShift = "0";
                            string strWeekOffOtMins = "0";
                            string strHolidayOtMins = "0";
                            string strShortWorkingHrs = "0";
                            string strOvertimeMins = "0";

                            double dblHolidayOtMins = 0;
                            double dblWeekOffOtMins = 0;
                            double dblWorkDayOtMins = 0;


                            // A holiday is checked first, then weekly off, then a working day with
                            // a shift. Only one branch computes overtime, so at most one of the
                            // three overtime totals is non-zero.
                            if (dtHoliday.Rows.Count > 0)
                            {
                                // Holiday OT
                                if (intHolidayOT != 0)
                                {
                                    // All worked minutes count as holiday overtime times the
                                    // multiplier. For example, 510 × 2 gives 1020, written as
                                    // "17:00". A multiplier of 0 leaves the string at "0".
                                    dblHolidayOtMins = dblWorkingMins * intHolidayOT;
                                    double dblHoliHrs;
                                    double dblHoliRemMins;


                                    dblHoliHrs = Math.Floor(dblHolidayOtMins / 60);

                                    dblHoliRemMins = dblHolidayOtMins % 60;

                                    int intHoliHrs = Convert.ToInt32(dblHoliHrs);

                                    int intHoliRemMins = Convert.ToInt32(dblHoliRemMins);

                                    if (Convert.ToInt32(dblHoliRemMins) < 60)
                                    { }
                                    else
                                    {
                                        intHoliRemMins = Convert.ToInt32(dblHoliRemMins) % 60;

                                        intHoliHrs = intHoliHrs + (Convert.ToInt32(dblHoliRemMins) / 60);
                                    }

                                    strHolidayOtMins = intHoliHrs.ToString("00") + ":" + intHoliRemMins.ToString("00");
                                }

                            }
                            else
                            {
                                // Non-Working day OT
                                int intCheckAdWeekOf = 0;
                                // Shift id -1 or a matching additional weekly-off rule makes the
                                // day a weekly off; worked minutes times the week-off multiplier
                                // become week-off overtime.
                                intCheckAdWeekOf = CheckAdditionalWeekOff(dtmDate, dr["SwipeCardNo"].ToString());

                                if (intShiftId == -1 || intCheckAdWeekOf == 1)
                                {
                                    if (intWeekOffOT != 0)
                                    {
                                        dblWeekOffOtMins = dblWorkingMins * intWeekOffOT;
                                        double dblWeekHrs;
                                        double dblWeekRemMins;


                                        dblWeekHrs = Math.Floor(dblWeekOffOtMins / 60);

                                        dblWeekRemMins = dblWeekOffOtMins % 60;

                                        int intWeekHrs = Convert.ToInt32(dblWeekHrs);

                                        int intWeekRemMins = Convert.ToInt32(dblWeekRemMins);

                                        if (Convert.ToInt32(dblWeekRemMins) < 60)
                                        { }
                                        else
                                        {
                                            intWeekRemMins = Convert.ToInt32(dblWeekRemMins) % 60;

                                            intWeekHrs = intWeekHrs + (Convert.ToInt32(dblWeekRemMins) / 60);
                                        }

                                        strWeekOffOtMins = intWeekHrs.ToString("00") + ":" + intWeekRemMins.ToString("00");
                                    }
                                    // The row is then saved with shift -1, marking it as a weekly
                                    // off even when the shift came back positive.
                                    intShiftId = -1;
                                }
                                else if (intShiftId > 0)
                                {
                                    DataTable dtPermission = new DataTable();
                                    // Only the first permission row for the day is used.
                                    dtPermission = objMonthClosure.CheckPermission(dr["SwipeCardNo"].ToString(), strDate);

                                    DateTime dtmPermissionFrom = new DateTime();
                                    DateTime dtmPermissionTo = new DateTime();
                                    if (dtPermission.Rows.Count > 0)
                                    {
                                        dtmPermissionFrom = DateTime.Parse(dtPermission.Rows[0]["Permission_FromTime"].ToString());
                                        dtmPermissionTo = DateTime.Parse(dtPermission.Rows[0]["Permission_ToTime"].ToString());
                                    }

                                    DataTable dtLeave = new DataTable();
                                    dtLeave = objMonthClosure.CheckLeave(dr["SwipeCardNo"].ToString(), strDate);

                                    string strNewShiftStartTime = string.Empty;

                                    if (dtLeave.Rows.Count > 0)
                                    {
                                        // Leave taken for the first half moves the expected start
                                        // to the shift's second-half start.
                                        if (dtLeave.Rows[0]["Leave_SessionFrom"].ToString() == "First half")
                                        {
                                            strNewShiftStartTime = dt.Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                        }
                                    }

                                    // Permission adjusts the start only when leave did not. A
                                    // permission ending at the first-half end moves the start to
                                    // the second-half start. One ending at the break start moves
                                    // it to the break end. Otherwise, if the shift start lies
                                    // inside the permission window, the start moves to the
                                    // permission end.
                                    if (strNewShiftStartTime == string.Empty)
                                    {
                                        if (dtPermission.Rows.Count > 0)
                                        {
                                            DateTime dtmLoginTime = new DateTime();
                                            string strLoginTime = dtmDate.ToShortDateString() + " " + strShiftStartTime;
                                            dtmLoginTime = DateTime.Parse(strLoginTime);


                                            if (DateTime.Parse(dtPermission.Rows[0]["Permission_ToTime"].ToString()).ToShortTimeString() == DateTime.Parse(dt.Rows[0]["Shift_FirstHalf_EndTime"].ToString()).ToShortTimeString())
                                            {
                                                strNewShiftStartTime = dt.Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                            }
                                            else if (DateTime.Parse(dtPermission.Rows[0]["Permission_ToTime"].ToString()).ToShortTimeString() == DateTime.Parse(strShiftBreak1).ToShortTimeString())
                                            {
                                                strNewShiftStartTime = strShiftBreak2;
                                            }
                                            else
                                            {
                                                if ((dtmLoginTime >= dtmPermissionFrom) && (dtmLoginTime <= dtmPermissionTo))
                                                {
                                                    strNewShiftStartTime = dtPermission.Rows[0]["Permission_ToTime"].ToString();
                                                }
                                            }
                                        }
                                    }

                                    if (strNewShiftStartTime == string.Empty)
                                    {
                                        strNewShiftStartTime = strShiftStartTime;
                                    }
                                    TimeSpan InTime_ShiftStartTime = DateTime.Parse(strNewShiftStartTime).TimeOfDay;
                                    TimeSpan InTime_GraceTime = new TimeSpan();
                                    TimeSpan strDiffTime = new TimeSpan();

                                    // Late threshold is the expected start plus the in-grace time.
                                    // For example, 09:00 with a 00:15 grace gives 09:15, so an
                                    // arrival at 09:10 is not late.
                                    InTime_GraceTime = InTime_ShiftStartTime.Add(DateTime.Parse(strInGraceTime).TimeOfDay);
                                    // Formatting the TimeSpan and keeping the first five
                                    // characters drops the seconds, so 09:20:45 is compared as
                                    // 09:20.
                                    InTime = DateTime.Parse(InTime.ToString().Substring(0, 5)).TimeOfDay;

                                    // Late Coming

                                    if (InTime > InTime_GraceTime)
                                    {
                                        // Lateness is measured from the expected start, not from
                                        // the end of grace: arriving at 09:20 with a 15-minute
                                        // grace records "00:20" and 20 minutes.
                                        strDiffTime = InTime.Subtract(InTime_ShiftStartTime);
                                        strLateComingTime = strDiffTime.ToString().Substring(0, 5);
                                        strDiffTime = DateTime.Parse(strLateComingTime).TimeOfDay;
                                        dblLateComingMinutes = double.Parse(strDiffTime.TotalMinutes.ToString());
                                        
                                    }

                                    string strNewShiftEndTime = string.Empty;

                                    if (dtLeave.Rows.Count > 0)
                                    {
                                        // Leave taken for the second half ends the day at the
                                        // first-half end. Otherwise, a permission that covers the
                                        // shift end moves the end to the permission start, and
                                        // without one the shift end is kept.
                                        if (dtLeave.Rows[0]["Leave_SessionFrom"].ToString() == "Second half")
                                        {
                                            strNewShiftEndTime = dt.Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                        }
                                    }
                                    if (strNewShiftEndTime == string.Empty)
                                    {
                                        if (dtPermission.Rows.Count > 0)
                                        {
                                            DateTime dtmLogOutTime = new DateTime();
                                            string strLogoutTime = dtmDate.ToShortDateString() + " " + strShiftEndTime;
                                            dtmLogOutTime = DateTime.Parse(strLogoutTime);
                                            if ((dtmLogOutTime >= dtmPermissionFrom) && (dtmLogOutTime <= dtmPermissionTo))
                                            {
                                                strNewShiftEndTime = dtPermission.Rows[0]["Permission_FromTime"].ToString();

                                            }
                                            else
                                            {
                                                strNewShiftEndTime = strShiftEndTime;
                                            }

                                        }
                                        else
                                        {
                                            strNewShiftEndTime = strShiftEndTime;
                                        }
                                    }

                                    TimeSpan NewShiftOutTime = DateTime.Parse(strNewShiftEndTime).TimeOfDay;
                                    TimeSpan OutTime_ShiftEndTime = new TimeSpan();
                                    TimeSpan OutTime_GraceTime = new TimeSpan();

                                    // The early-leaving threshold is the expected end minus the
                                    // out-grace time. For example, 18:00 with a 00:10 grace gives
                                    // 17:50.
                                    OutTime_ShiftEndTime = NewShiftOutTime.Subtract(DateTime.Parse(strOutGraceTime).TimeOfDay);
                                    OutTime = DateTime.Parse(OutTime.ToString().Substring(0, 5)).TimeOfDay;

                                    // Early Going
                                    if (OutTime < OutTime_ShiftEndTime)
                                    {
                                        // Early leaving is measured to the expected end: leaving
                                        // at 17:40 against 18:00 records "00:20" and 20 minutes.
                                        OutTime_GraceTime = NewShiftOutTime.Subtract(OutTime);
                                        strEarlyComingTime = OutTime_GraceTime.ToString().Substring(0, 5);
                                        OutTime_GraceTime = DateTime.Parse(strEarlyComingTime).TimeOfDay;
                                        dblEarlyComingMinutes = double.Parse(OutTime_GraceTime.TotalMinutes.ToString());
                                    }

                                    // Calculating OT
                                    double dblWorkingMin;
                                    double dblDurationMin = 0;
                                    if (strTotalWorkingHrs != ":")
                                    {
                                        // The worked duration is turned back into minutes only for
                                        // 0 to 24 hours. A total of 24 hours with leftover
                                        // minutes, or more than 24 hours, leaves it at 0.
                                        if (dblWorkingHrs == 24 && intWorkingRemMins != 0)
                                        { }
                                        else if (dblWorkingHrs >= 0 && dblWorkingHrs <= 24)
                                        {
                                            TimeSpan ts = DateTime.Parse(strTotalWorkingHrs.ToString()).TimeOfDay;

                                            dblDurationMin = double.Parse(ts.TotalMinutes.ToString());
                                        }
                                    }


                                    // Expected shift length in minutes, for example 8 × 60 + 0 =
                                    // 480 for an 08:00 shift.
                                    dblWorkingMin = (intShiftWorkingHr * 60) + intShiftWorkingMins;


                                    // Working less than the shift length records the shortfall
                                    // without zero padding: 480 − 450 = 30 minutes is stored as
                                    // "0:30".
                                    if (dblDurationMin < dblWorkingMin)
                                    {
                                        double dblNewWorkingDur1 = 0;

                                        dblNewWorkingDur1 = dblWorkingMin - dblDurationMin;

                                        double dblNewDuration1;
                                        double dblNewDuration_Rem1;


                                        dblNewDuration1 = Math.Floor(dblNewWorkingDur1 / 60);
                                        dblNewDuration_Rem1 = dblNewWorkingDur1 % 60;

                                        int intNewDuration1 = Convert.ToInt32(dblNewDuration1);
                                        int intschNew_Dur_Rem1 = Convert.ToInt32(dblNewDuration_Rem1);

                                        strShortWorkingHrs = intNewDuration1.ToString() + ":" + intschNew_Dur_Rem1.ToString();
                                    }

                                    // Calculating OT
                                    if (OutTime > NewShiftOutTime)
                                    {
                                        TimeSpan ts = new TimeSpan();
                                        TimeSpan ts1 = new TimeSpan();
                                        TimeSpan OTDiffTime;

                                        OTDiffTime = OutTime.Subtract(NewShiftOutTime);

                                        strOvertimeMins = OTDiffTime.ToString().Substring(0, 5);
                                        OTDiffTime = DateTime.Parse(strOvertimeMins).TimeOfDay;
                                        dblOTMinutes = double.Parse(OTDiffTime.TotalMinutes.ToString());

                                        if (strMinTimeOT != "00:00")
                                        {
                                            ts1 = DateTime.Parse(strMinTimeOT).TimeOfDay;
                                        }
                                        if (strMaxTimeOT != "00:00")
                                        {
                                            ts = DateTime.Parse(strMaxTimeOT).TimeOfDay;
                                        }

                                        string strCalOtHours = "N";
                                        // With a minimum of 00:30 and a maximum of 02:00, 90
                                        // minutes counts in full and 3 hours is capped at 120.
                                        // When the maximum is 00:00, ts stays zero and any
                                        // positive difference takes the second branch, recording 0
                                        // minutes. A difference below the minimum but still within
                                        // the maximum leaves strCalOtHours as "N", so nothing is
                                        // added.
                                        if ((ts1 <= OTDiffTime) && (OTDiffTime <= ts))
                                        {
                                            dblOTMinutes = double.Parse(OTDiffTime.TotalMinutes.ToString());
                                            strCalOtHours = "Y";
                                        }
                                        else if (OTDiffTime >= ts)
                                        {
                                            dblOTMinutes = double.Parse(ts.TotalMinutes.ToString());
                                            strCalOtHours = "Y";
                                        }
                                        if (strCalOtHours == "Y")
                                        {
                                            // Counted overtime is stored both as an "HH:MM" string
                                            // and as minutes added to the working-day overtime
                                            // total.
                                            strOtMinsAfterShift = ConvertMinutesToHoursMins(dblOTMinutes);
                                            dblWorkDayOtMins = dblWorkDayOtMins + dblOTMinutes;
                                        }
                                    }
                                    #endregion
                                }
                            }

                            #region Update Data in Process Table
                            double dblTotHroff = 0;

                            // The total passed to the update is the sum of holiday, weekly-off and
                            // working-day overtime minutes for this row.
                            dblTotHroff = dblHolidayOtMins + dblWeekOffOtMins + dblWorkDayOtMins;

                            if (dr["OT_Eligible"] != DBNull.Value)
                            {
                                // Employees marked not eligible for overtime get all overtime
                                // strings and the total set to zero. Late, early, short-hours and
                                // strOvertimeMins values are still written.
                                if (dr["OT_Eligible"].ToString() == "0")
                                {
                                    strOtMins = "0";
                                    strOtMinsAfterShift = "0";
                                    strWeekOffOtMins = "0";
                                    strHolidayOtMins = "0";
                                    dblTotHroff = 0;
                                }
                            }

                            // Process_Rec_ID picks the row to update and must parse as Int64; the
                            // late and early minutes are passed as single-precision values.
                            objMonthClosure.UpdateProcessedData(strInTime, strOutTime, intShiftId, strTotalWorkingHrs, strOtMins, strOtMinsAfterShift, strWeekOffOtMins, strHolidayOtMins, strEarlyComingTime, strLateComingTime, dtmInTime.ToShortTimeString(), strShortWorkingHrs, strOvertimeMins, Convert.ToSingle(dblLateComingMinutes.ToString()), Convert.ToSingle(dblEarlyComingMinutes.ToString()), dblTotHroff, Int64.Parse(dr["Process_Rec_ID"].ToString()));
                            #endregion
                        }
                    }
                    else
                    {
                        // Update Attendance
                        if (dtHoliday.Rows.Count > 0)
                        {
                            strAttendance = "Holiday";
                        }
                        else
                        {
                            if (intShiftId == -1)
                            {
                                strAttendance = "Weekly Off";
                            }
                            else
                            {
                                int intCheckAdWeekOf = 0;
                                intCheckAdWeekOf = CheckAdditionalWeekOff(dtmDate, dr["SwipeCardNo"].ToString());

                                if (intCheckAdWeekOf == 1)
                                {
                                    strAttendance = "Weekly Off";
                                    intShiftId = -1;
                                }
                                else
                                {
                                    dt = new DataTable();
                                    // dt is reused for the leave lookup; it is reassigned from the
                                    // shift query at the top of the next row, so the shift data is
                                    // not needed again here.
                                    dt = objLeaveApplicationEventData.CheckLeaveForDate(dr["SwipeCardNo"].ToString(), dtmDate);
                                    if (dt.Rows.Count > 0)
                                    {
                                        if (dt.Rows[0]["Type"] != DBNull.Value)
                                        {
                                            if (dt.Rows[0]["Type"].ToString() == "Leave")
                                            {
                                                if (dt.Rows[0]["LeaveType_id"] != DBNull.Value)
                                                {
                                                    // For a leave with a positive type id, the
                                                    // attendance becomes that leave type's name from its
                                                    // type record.
                                                    if (int.Parse(dt.Rows[0]["LeaveType_id"].ToString()) > 0)
                                                    {
                                                        ds = new DataSet();
                                                        DataTable dtLeave = new DataTable();
                                                        ds = objLeaveEventData.SelectLeaveTypeDetailsById(int.Parse(dt.Rows[0]["LeaveType_id"].ToString()), string.Empty);
                                                        dtLeave = ds.Tables[0];
                                                        if (dtLeave.Rows.Count > 0)
                                                        {
                                                            if (dtLeave.Rows[0]["LeaveType"] != DBNull.Value)
                                                            {
                                                                strAttendance = dtLeave.Rows[0]["LeaveType"].ToString();
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else if (dt.Rows[0]["Type"].ToString() == "Restricted Holiday")
                                            {
                                                strAttendance = "RH";
                                            }
                                            else if (dt.Rows[0]["Type"].ToString() == "Comp Off")
                                            {
                                                strAttendance = "Comp Off";
                                                // Comp Off is saved with shift id 0 instead of the
                                                // looked-up shift.
                                                intShiftId = 0;
                                            }
                                            else if (dt.Rows[0]["Type"].ToString() == "ESI")
                                            {
                                                strAttendance = "ESI";
                                            }
                                            else if (dt.Rows[0]["Type"].ToString() == "LOP")
                                            {
                                                strAttendance = "LOP";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        strAttendance = "Absent";
                                    }
                                }


                            }
                        }
                        // Saves the chosen status with the shift id and the shift length formatted
                        // with the "hh:mm" pattern.
                        objMonthClosure.UpdateAttendanceInProcessedData(intShiftId, dtmInTime.ToString("hh:mm"), strAttendance, Int64.Parse(dr["Process_Rec_ID"].ToString()));
                    }
                }
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    /// <summary>
    /// Turns minutes into "HH:MM" by taking the floor of the hours and the remainder of the
    /// minutes. For example, 135 gives "02:15". Convert.ToInt32 rounds, so 119.6 gives a remainder
    /// of 59.6, which rounds to 60; the else branch then carries it, giving "02:00". Hours above 99
    /// print with more digits.
    /// </summary>
    public string ConvertMinutesToHoursMins(double inTotalMinutes)
    {
        string myWorkingHours = "00:00";
        double dblCalHours;
        double dblCalMins;

        dblCalHours = Math.Floor(inTotalMinutes / 60);

        dblCalMins = inTotalMinutes % 60;

        int intHrs = Convert.ToInt32(dblCalHours);
        int intMins = Convert.ToInt32(dblCalMins);

        if (Convert.ToInt32(dblCalMins) < 60)
        { }
        else
        {
            intMins = Convert.ToInt32(dblCalMins) % 60;

            intHrs = intHrs + (Convert.ToInt32(dblCalMins) / 60);
        }

        myWorkingHours = intHrs.ToString("00") + ":" + intMins.ToString("00");
        return myWorkingHours;
    }
    /// <summary>
    /// Returns 1 when any additional weekly-off rule for the employee falls exactly on dtmDate, and
    /// 0 otherwise. Each rule gives a weekday and a week of the month, such as the second Friday.
    /// dayNr and intCountWeekCy are not reset between rows, so a row with an empty day or week
    /// keeps the value from the row before.
    /// </summary>
    public int CheckAdditionalWeekOff(DateTime dtmDate, string EmployeeId)
    {
        DateTime dtmStartDate;
        string strDateStartDate;

        int intWeekNo;

        int intCountWeekCy = 0;
        int dayNr = 0;
        String weekday = "NE";
        try
        {
            DataTable dtWOff = new DataTable();
            dtWOff = objMonthClosure.GetAdditionalWeekOff(EmployeeId, dtmDate.ToShortDateString());
            if (dtWOff.Rows.Count > 0)
            {
                foreach (DataRow dr in dtWOff.Rows)
                {
                    if (dr["Addl_WeekOff_Day"] != DBNull.Value && dr["Addl_WeekOff_Day"].ToString() != string.Empty)
                    {
                        #region Match Day
                        // Day names map to 1 for Sunday through 7 for Saturday; an unknown name
                        // gives 0, which skips the rule.
                        dayNr = GetWeekDay(dr["Addl_WeekOff_Day"].ToString());

                        #endregion
                    }
                    if (dr["Addl_WeekOff_Week"] != DBNull.Value && dr["Addl_WeekOff_Week"].ToString() != string.Empty)
                    {
                        #region Match Week
                        string strWeek = dr["Addl_WeekOff_Week"].ToString();

                        if (strWeek == "First Week")
                        {
                            intCountWeekCy = 1;
                        }
                        else if (strWeek == "Second Week")
                        {
                            intCountWeekCy = 2;
                        }
                        else if (strWeek == "Third Week")
                        {
                            intCountWeekCy = 3;
                        }
                        else if (strWeek == "Fourth Week")
                        {
                            intCountWeekCy = 4;
                        }
                        else if (strWeek == "Fifth Week")
                        {
                            intCountWeekCy = 5;
                        }
                        #endregion
                    }

                    // A rule is checked only when both a weekday and a week number were read.
                    if (intCountWeekCy != 0 && dayNr != 0)
                    {
                            #region Match Date
                            // The first of the month is built as month/01/year text and parsed
                            // with the thread's current culture.
                            strDateStartDate = dtmDate.Month + "/" + "01" + "/" + dtmDate.Year;
                            dtmStartDate = DateTime.Parse(strDateStartDate);
                            String StartMonthday = (dtmStartDate.DayOfWeek).ToString();

                            intWeekNo = GetWeekDay(StartMonthday);

                            // Gives the day offset from the 1st to the first wanted weekday. If
                            // the month starts on Wednesday (4) and the rule is Friday (6), then
                            // (4 + 1) % 7 = 5 and 7 − 5 = 2, so the first Friday is the 3rd. A
                            // month starting Friday (6) with a Monday (2) rule gives 11 % 7 = 4
                            // and 3, so the 4th.
                            int j = (7 - (intWeekNo + (7 - dayNr)) % 7) % 7;

                            // Adds whole weeks for the Nth occurrence; the second Friday in the
                            // example above is the 10th. A fifth-week date that spills into the
                            // next month can never equal a date in this month.
                            DateTime Firstday = dtmStartDate.AddDays(j + (intCountWeekCy - 1) * 7);
                            if (Firstday == dtmDate)
                            {
                                weekday = "E";
                            }
                            #endregion
                        
                    }

                }
            }
            if (weekday == "E")
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    /// <summary>
    /// Maps English weekday names to 1 for Sunday through 7 for Saturday, and any other text to 0.
    /// The match is case-sensitive and fits the names produced by DayOfWeek.ToString().
    /// </summary>
    public int GetWeekDay(string WeekDayName)
    {
        int intWeekNo = 0;
        switch (WeekDayName)
        {
            case "Sunday":
                intWeekNo = 1;
                break;
            case "Monday":
                intWeekNo = 2;
                break;
            case "Tuesday":
                intWeekNo = 3;
                break;
            case "Wednesday":
                intWeekNo = 4;
                break;
            case "Thursday":
                intWeekNo = 5;
                break;
            case "Friday":
                intWeekNo = 6;
                break;
            case "Saturday":
                intWeekNo = 7;
                break;
        }
        return intWeekNo;
    }
    /// <summary>
    /// Builds a one-table DataSet named ReprocessEmployees with one EmployeeId row per array item,
    /// in order. Duplicates and empty strings are kept as rows.
    /// </summary>
    private static DataSet ToDataSet(string[] input)
    {
        DataSet ds = new DataSet();
        DataTable dt = new DataTable("ReprocessEmployees");
        DataColumn dc = new DataColumn();
        dc.DataType = System.Type.GetType("System.String");
        dc.ColumnName = "EmployeeId";
        dt.Columns.Add(dc);
        for (int i = 0; i < input.Length; i++)
        {
            DataRow dr = dt.NewRow();
            dr["EmployeeId"] = input[i].ToString();
            dt.Rows.Add(dr);
        }
        ds.Tables.Add(dt);

        return ds;
    }
    /// <summary>
    /// Runs the data layer in "Process" mode for the serialized employee list, with empty level
    /// text and the query LevelId parsed to Int32. Any exception clears the status text and is
    /// reported through a startup alert. The message is JavaScript-string-encoded before it goes
    /// into the script.
    /// </summary>
    private void PayrollProcess(string strEmployees)
    {
        try
        {
            System.Data.DataSet ds = new System.Data.DataSet();

            ds = objEmployeeEventData.Select_EmployeeDetailsForMonthClosure(gdtmEndDate.ToShortDateString(), "", System.Convert.ToString(Session["UserGroupName"]), System.Convert.ToInt32(Request.QueryString["LevelId"].ToString()), gintMonthCloseID, gintUserId, 1, "Process", strEmployees, "", "");
        }
        catch (Exception Ex)
        {
            lblStatus.Text = string.Empty;
            string strValidationScript = "<script language='javascript' type='text/javascript'>";
            strValidationScript = strValidationScript + "alert('Error : " + HttpUtility.JavaScriptStringEncode(Ex.Message) + " has occured for Employee " + gstrEmployeeId + " and Date " + gstrDate + "');";
            strValidationScript = strValidationScript + "</script>";
            this.RegisterStartupScript("setScript", strValidationScript);
        }
    }
    /// <summary>
    /// Turns "H:MM" text into minutes, so "07:30" gives 450. Both parts go through short.Parse:
    /// text without a colon throws IndexOutOfRangeException, and non-numeric parts throw
    /// FormatException.
    /// </summary>
    public double ConvertHoursMinsToMinutes(string inHoursMins)
    {
        int totalMinutes = 0;
        int noOfHours = 0;
        int noOfMinutes = 0;
        string[] ArrHoursMins = inHoursMins.Split(':');
        noOfHours = short.Parse(ArrHoursMins[0]);
        noOfMinutes = short.Parse(ArrHoursMins[1]);
        totalMinutes = (noOfHours * 60) + noOfMinutes;

        return double.Parse(totalMinutes.ToString());
    }
    /// <summary>
    /// Same arithmetic and rounding carry as ConvertMinutesToHoursMins; for example, 75 minutes
    /// gives "01:15".
    /// </summary>
    public string TimeFormat(double TotMins)
    {
        string strWorkingTime = string.Empty;
        double dblWorkingHours;
        double dblWorkingMins;

        dblWorkingHours = Math.Floor(TotMins / 60);

        dblWorkingMins = TotMins % 60;

        int intHrs = Convert.ToInt32(dblWorkingHours);
        int intMins = Convert.ToInt32(dblWorkingMins);

        if (Convert.ToInt32(dblWorkingMins) < 60)
        { }
        else
        {
            intMins = Convert.ToInt32(dblWorkingMins) % 60;

            intHrs = intHrs + (Convert.ToInt32(dblWorkingMins) / 60);
        }

        strWorkingTime = intHrs.ToString("00") + ":" + intMins.ToString("00");

        return strWorkingTime;
    }
    /// <summary>
    /// Column 0 of the grid holds the checkboxes, so the id and name headers are columns 1 and 2.
    /// The "&amp;nbsp&amp;nbsp" prefix adds spacing before the button and label text.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        btn_Reprocess.Text = "&nbsp&nbsp" + rm.GetString("btn_Reprocess", ci);
        btn_Back.Text = "&nbsp&nbsp" + rm.GetString("btn_Back", ci);
        grv_Employee.Columns[1].HeaderText = rm.GetString("email_EmployeeId", ci);
        grv_Employee.Columns[2].HeaderText = rm.GetString("email_EmployeeName", ci);
        lblId.Text = rm.GetString("email_EmployeeId", ci);
        lblName.Text = "&nbsp&nbsp" + rm.GetString("email_EmployeeName", ci);
        btnSearch.Text = "&nbsp&nbsp" + rm.GetString("btn_Search", ci);
        btnClear.Text = "&nbsp&nbsp" + rm.GetString("btn_Clear", ci);
    }

    #region Select Grid Records
    /// <summary>
    /// Keeps the split between visible checkboxes and the session list. Ids ticked on the page
    /// being left are appended to Session["EmployeeIds"]. After the rebind,
    /// CheckEmployeeId_CheckBox ticks the new page's rows found in the list and removes those ids
    /// from it.
    /// </summary>
    protected void grv_Employee_PageIndexChanging(Object sender, GridViewPageEventArgs e)
    {
        // Store Ids in Session
        grv_Employee.EnableViewState = true;
        string strEmpId = string.Empty;
        CheckBox chk = new CheckBox();
        foreach (GridViewRow grv in grv_Employee.Rows)
        {
            chk = (CheckBox)grv.Cells[0].FindControl("deletethis");
            if (chk.Checked)
            {
                if (strEmpId == string.Empty)
                {
                    strEmpId = ((Label)grv.FindControl("lbl_EmpId")).Text.ToString();
                }
                else
                {
                    strEmpId = strEmpId + "," + ((Label)grv.FindControl("lbl_EmpId")).Text.ToString();
                }
            }
        }
        // The ids are appended without checking whether they are already in the list.
        if (Session["EmployeeIds"] == null || Session["EmployeeIds"].ToString() == string.Empty)
        {
            Session["EmployeeIds"] = strEmpId;
        }
        else
        {
            if (strEmpId != string.Empty)
            {
                Session["EmployeeIds"] = Session["EmployeeIds"] + "," + strEmpId;
            }
        }

        grv_Employee.PageIndex = e.NewPageIndex;
        // The rebind uses the cached DataSet, so no query runs while paging.
        grv_Employee.DataSource = ((DataSet)Session["dsEmployee"]).Tables[0];
        grv_Employee.DataBind();
        grv_Employee.Visible = true;
        Session["TotalEmployees"] = ((DataSet)Session["dsEmployee"]).Tables[0].Rows.Count;
        CheckEmployeeId_CheckBox();

        //Checking Select All Checkbox
        CheckBox chk_selectAll = new CheckBox();
        chk_selectAll = (CheckBox)grv_Employee.HeaderRow.Cells[0].FindControl("checkall");
        // The header box is restored from the stored select-all state, not from the rows on the
        // new page.
        chk_selectAll.Checked = Convert.ToBoolean(Session["SelectAllStatus"].ToString());
    }

    /// <summary>
    /// Ticks each visible row whose id is in Session["EmployeeIds"] and removes that id from the
    /// list. While a page is shown, its ticked ids then live only in its checkboxes. The list must
    /// not be null, because its Length is read at once.
    /// </summary>
    public void CheckEmployeeId_CheckBox()
    {
        string AllEmployeeIds = string.Empty;
        AllEmployeeIds = (string)Session["EmployeeIds"];
        int retStrLen = AllEmployeeIds.Length;
        char[] delimiters = new char[] { ',' };
        string[] AllId_Array = AllEmployeeIds.Split(delimiters);
        CheckBox cbx = new CheckBox();
        foreach (GridViewRow grv in grv_Employee.Rows)
        {
            string newEmployeeID = ((Label)grv.FindControl("lbl_EmpId")).Text.ToString();
            foreach (string AllId_Array2 in AllId_Array)
            {
                if (AllId_Array2 == newEmployeeID)
                {
                    cbx = (CheckBox)grv.Cells[0].FindControl("deletethis");
                    cbx.Checked = true;
                    int strLength = newEmployeeID.Length;

                    if (retStrLen > strLength)
                    {
                        int removeStringIndex = 0;
                        // A middle id is found with commas on both sides: in "E1,E2,E3", ",E2," is
                        // at index 2, and removing three characters leaves "E1,E3".
                        removeStringIndex = AllEmployeeIds.IndexOf("," + AllId_Array2 + ",");
                        if (removeStringIndex != -1)
                        {
                            AllEmployeeIds = AllEmployeeIds.Remove(removeStringIndex, strLength + 1);
                        }
                        else
                        {
                            // A first id is found at index 0 with a trailing comma: "E1," removed
                            // from "E1,E2,E3" leaves "E2,E3".
                            if (AllEmployeeIds.IndexOf(AllId_Array2 + ",") != -1 && AllEmployeeIds.IndexOf(AllId_Array2 + ",") == 0)//remove first
                            {
                                AllEmployeeIds = AllEmployeeIds.Remove(0, strLength + 1);
                            }
                            else if (AllEmployeeIds.IndexOf("," + AllId_Array2) != -1 && AllEmployeeIds.IndexOf("," + AllId_Array2) + strLength + 1 == retStrLen)//remove last
                            {
                                AllEmployeeIds = AllEmployeeIds.Substring(0, retStrLen - (strLength + 1));
                            }
                        }
                    }
                    else
                    {
                        // The list holds only this id, so replacing it leaves an empty string.
                        AllEmployeeIds = AllEmployeeIds.Replace(newEmployeeID, "");
                    }


                    // The length is refreshed after each removal, because the next match is
                    // checked against the shortened string.
                    retStrLen = AllEmployeeIds.Length;
                    Session["EmployeeIds"] = AllEmployeeIds;
                    break;
                }
            }

        }
    }
    #endregion
    #region Grid Events
    protected void btn_Back_Click(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Ticking the header appends every id on the current page to the session list and ticks all
    /// visible rows. Unticking clears the whole selection on every page and unticks the visible
    /// rows.
    /// </summary>
    protected void grv_CheckAll_CheckedChanged(object sender, EventArgs e)
    {
        CheckBox headerCheckbox = new CheckBox();
        headerCheckbox = (CheckBox)grv_Employee.HeaderRow.Cells[0].FindControl("checkall");
        String strEmpId = string.Empty;

        if (headerCheckbox.Checked)
        {
            strEmpId = GetEmployeeIdsInOtherPagesOfGrid();
            foreach (GridViewRow gvrow in grv_Employee.Rows)
            {
                strEmpId = ((Label)gvrow.FindControl("lbl_EmpId")).Text.ToString();
                if (Session["EmployeeIds"].ToString() == "")
                {
                    Session["EmployeeIds"] = strEmpId;
                }
                else
                {
                    if (strEmpId != "")
                    {
                        Session["EmployeeIds"] = Session["EmployeeIds"] + "," + strEmpId;
                    }
                }
            }
        }
        else
        {
            Session["EmployeeIds"] = string.Empty;
        }

        foreach (GridViewRow gvrow in grv_Employee.Rows)
        {
            headerCheckbox = (CheckBox)gvrow.Cells[0].FindControl("deletethis");
            headerCheckbox.Checked = ((CheckBox)sender).Checked;
        }
        // The state is stored as a bool; readers convert its text back with Convert.ToBoolean.
        Session["SelectAllStatus"] = ((CheckBox)sender).Checked;
    }
    /// <summary>
    /// Keeps the session list and the header box in step with a single row checkbox. Unticking
    /// removes the id and clears the header. Ticking either adds ids or ticks the header once every
    /// employee on every page is selected.
    /// </summary>
    protected void grv_Check_CheckedChanged(object sender, EventArgs e)
    {
        String strEmpId = string.Empty;
        int intCount = 0;
        bool bStatus = false;
        CheckBox cbx = new CheckBox();
        CheckBox headerCheckbox = new CheckBox();
        headerCheckbox = (CheckBox)grv_Employee.HeaderRow.Cells[0].FindControl("checkall");
        if (!((CheckBox)sender).Checked)
        {
            headerCheckbox.Checked = false;
            string strUncheckedId = ((Label)((GridViewRow)((CheckBox)sender).NamingContainer).FindControl("lbl_EmpId")).Text;
            List<string> lstIds = new List<string>(Session["EmployeeIds"].ToString().Split(','));
            // Removes every copy of the unticked id, so duplicates left by earlier appends are all
            // cleared.
            lstIds.RemoveAll(delegate(string s) { return s == strUncheckedId; });
            Session["EmployeeIds"] = string.Join(",", lstIds.ToArray());
        }
        else
        {
            foreach (GridViewRow gvrow in grv_Employee.Rows)
            {
                cbx = (CheckBox)gvrow.Cells[0].FindControl("deletethis");
                if (cbx.Checked)
                    intCount++;
            }

            // The ticked count can equal the total only when every employee is on this one page
            // and all are ticked.
            if (Convert.ToInt32(Session["TotalEmployees"].ToString()) == intCount)
            {
                headerCheckbox.Checked = true;
                DataSet ds = new DataSet();
                ds = (DataSet)Session["dsEmployee"];
                foreach (GridViewRow gvrow in grv_Employee.Rows)
                {
                    strEmpId = ((Label)gvrow.FindControl("lbl_EmpId")).Text.ToString();

                    if (Session["EmployeeIds"].ToString() == "")
                    {
                        Session["EmployeeIds"] = strEmpId;
                    }
                    else
                    {
                        if (strEmpId != "")
                        {
                            Session["EmployeeIds"] = Session["EmployeeIds"] + "," + strEmpId;
                        }
                    }
                }
            }
            else if (intCount > 0 && Convert.ToInt32(Session["TotalEmployees"].ToString()) > intCount)
            {
                int intPageSize = grv_Employee.PageSize;
                int intPageCount = grv_Employee.PageCount;

                // With more than one page, the header is ticked only when the ticked rows fill the
                // page and the session list holds exactly the ids of all other pages.
                if (Convert.ToInt32(Session["TotalEmployees"].ToString()) > intPageSize)
                {
                    if (intCount == intPageSize)
                    {
                        if (Session["EmployeeIds"] != null || Session["EmployeeIds"].ToString() != string.Empty)
                        {
                            strEmpId = GetEmployeeIdsInOtherPagesOfGrid();
                            char[] delimiters = new char[] { ',' };
                            string[] anotherPageIds = Session["EmployeeIds"].ToString().Split(delimiters);
                            string[] currentIds = strEmpId.Split(delimiters);
                            // Both lists are sorted and compared item by item, so they must hold
                            // the same ids with the same count; a duplicate makes the lengths
                            // differ and leaves the header unticked.
                            Array.Sort(anotherPageIds);
                            Array.Sort(currentIds);
                            if (anotherPageIds.Length == currentIds.Length)
                            {
                                bStatus = true;
                                for (int i = 0; i < currentIds.Length; i++)
                                {
                                    if (anotherPageIds[i] != currentIds[i])
                                    { bStatus = false; break; }
                                }
                            }
                            if (bStatus)
                            {
                                headerCheckbox.Checked = true;
                            }
                        }

                    }
                    else if (grv_Employee.PageIndex == intPageCount - 1)
                    {
                        // Rows on the last page: with 23 employees, a page size of 10 and 3 pages,
                        // 23 − 10 × 2 = 3.
                        int intNoOfEmployeesLastPage = Convert.ToInt32(Session["TotalEmployees"].ToString()) - (intPageSize * (intPageCount - 1));
                        if (intCount == intNoOfEmployeesLastPage)
                        {
                            if (Session["EmployeeIds"] != null || Session["EmployeeIds"].ToString() != string.Empty)
                            {
                                strEmpId = GetEmployeeIdsInOtherPagesOfGrid();
                                char[] delimiters = new char[] { ',' };
                                string[] anotherPageIds = Session["EmployeeIds"].ToString().Split(delimiters);
                                string[] currentIds = strEmpId.Split(delimiters);
                                Array.Sort(anotherPageIds);
                                Array.Sort(currentIds);
                                if (anotherPageIds.Length == currentIds.Length)
                                {
                                    bStatus = true;
                                    for (int i = 0; i < currentIds.Length; i++)
                                    {
                                        if (anotherPageIds[i] != currentIds[i])
                                        { bStatus = false; break; }
                                    }
                                }
                                if (bStatus)
                                {
                                    headerCheckbox.Checked = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        string employeeId = string.Empty;
                        string NewValue = string.Empty;
                        CheckBox cbx1 = new CheckBox();



                        foreach (GridViewRow gvrow in grv_Employee.Rows)
                        {
                            cbx1 = (CheckBox)gvrow.Cells[0].FindControl("deletethis");
                            if (cbx1.Checked)
                            {
                                NewValue = ((Label)gvrow.FindControl("lbl_EmpId")).Text.ToString();
                                if (strEmpId == "")
                                {
                                    strEmpId = NewValue;
                                }
                                else
                                {
                                    strEmpId = strEmpId + "," + NewValue;
                                }
                                if (Session["EmployeeIds"].ToString() == "")
                                {
                                    Session["EmployeeIds"] = NewValue;
                                }
                                else if (Array.IndexOf(Session["EmployeeIds"].ToString().Split(','), NewValue) == -1)
                                {
                                    Session["EmployeeIds"] = Session["EmployeeIds"] + "," + NewValue;
                                }
                            }
                        }
                    }
                }
                else
                {
                    string employeeId = string.Empty;
                    string NewValue = string.Empty;
                    CheckBox cbx1 = new CheckBox();



                    foreach (GridViewRow gvrow in grv_Employee.Rows)
                    {
                        cbx1 = (CheckBox)gvrow.Cells[0].FindControl("deletethis");
                        if (cbx1.Checked)
                        {
                            NewValue = ((Label)gvrow.FindControl("lbl_EmpId")).Text.ToString();
                            if (strEmpId == "")
                            {
                                strEmpId = NewValue;
                            }
                            else
                            {
                                strEmpId = strEmpId + "," + NewValue;
                            }
                            if (Session["EmployeeIds"].ToString() == "")
                            {
                                Session["EmployeeIds"] = strEmpId;
                            }
                            else
                            {
                                if (Array.IndexOf(Session["EmployeeIds"].ToString().Split(','), NewValue) == -1)
                                {
                                    Session["EmployeeIds"] = Session["EmployeeIds"] + "," + NewValue;
                                }
                            }
                        }
                    }

                }
            }
        }
    }
    /// <summary>
    /// Returns a comma-separated list of every cached employee id not shown on the current grid
    /// page. Each cached row is compared against every visible row label, so the work grows with
    /// cached rows times page size.
    /// </summary>
    protected string GetEmployeeIdsInOtherPagesOfGrid()
    {
        dsEmployeeDetails = (DataSet)Session["dsEmployee"];
        string empId = string.Empty;
        foreach (DataRow dr in dsEmployeeDetails.Tables[0].Rows)
        {
            bool blnOnCurrentPage = false;
            foreach (GridViewRow gvrow in grv_Employee.Rows)
            {
                empId = ((Label)gvrow.FindControl("lbl_EmpId")).Text.ToString();

                if (empId == dr["Employee_Code_Id"].ToString())
                {
                    blnOnCurrentPage = true;
                    break;
                }

            }
            if (blnOnCurrentPage)
            {
                continue;
            }
            if (ChkBoxIDs == "")
            {
                ChkBoxIDs = dr["Employee_Code_Id"].ToString();
            }
            else
            {
                ChkBoxIDs = ChkBoxIDs + "," + dr["Employee_Code_Id"].ToString();
            }
        }
        return ChkBoxIDs;
    }
    /// <summary>
    /// Looks up the header label lblCheckAll during binding without changing it.
    /// </summary>
    protected void grv_Employee_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.Header)
        {
            Label lbl = (Label)e.Row.Cells[0].FindControl("lblCheckAll");
        }
    }
    /// <summary>
    /// Reruns the "BindGrid" query with the id and name filter text and replaces the cached
    /// DataSet, so paging and select-all then work on the filtered list. When no rows come back,
    /// both Reprocess and Back are hidden.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        DataTable dt = new DataTable("ReprocessEmployees");
        DataColumn dc = new DataColumn();
        dc.DataType = System.Type.GetType("System.String");
        dc.ColumnName = "EmployeeId";
        dt.Columns.Add(dc);
        dsProcess.Tables.Add(dt);
        dsProcess.Tables[0].WriteXml(strWriteXML);

        dsEmployee = objEmployeeEventData.Select_EmployeeDetailsForMonthClosure(gdtmEndDate.ToShortDateString(), strLevels, System.Convert.ToString(Session["UserGroupName"]), System.Convert.ToInt16(strLevels), gintMonthCloseID, gintUserId, 1, "BindGrid", strWriteXML.ToString(), txtEmployeeId.Text, txtEmployeeName.Text);

        Session["dsEmployee"] = dsEmployee;

        grv_Employee.DataSource = ((DataSet)Session["dsEmployee"]).Tables[0];
        grv_Employee.DataBind();
        grv_Employee.Visible = true;
        Session["TotalEmployees"] = ((DataSet)Session["dsEmployee"]).Tables[0].Rows.Count;

        if (dsEmployee.Tables.Count > 0)
        {
            if (dsEmployee.Tables[0].Rows.Count > 0)
            {
            }
            else
            {
                btn_Reprocess.Visible = false;
                btn_Back.Visible = false;
            }
        }
        else
        {
            btn_Reprocess.Visible = false;
            btn_Back.Visible = false;
        }
    }
    /// <summary>
    /// Sort direction kept in ViewState so it survives postbacks of this page; it reads as
    /// Ascending until first set.
    /// </summary>
    public SortDirection gridviewsortdirection
    {
        get
        {
            if (ViewState["sortdirection"] == null)
            {
                ViewState["sortdirection"] = SortDirection.Ascending;
            }
            return (SortDirection)ViewState["sortdirection"];
        }
        set
        {
            ViewState["sortdirection"] = value;
        }

    }
    /// <summary>
    /// Binds a DataView over the cached table sorted by the given expression and direction. The
    /// cached table keeps its own order, so a later rebind from Session shows the unsorted list.
    /// </summary>
    public void sortgridview(string sortexpression, string direction)
    {
        DataSet Ds = new DataSet();

        Ds = (DataSet)Session["dsEmployee"];

        DataTable dt = new DataTable();
        dt = Ds.Tables[0];
        DataView dv = new DataView(dt);

        dv.Sort = sortexpression + " " + direction;

        dt = dv.ToTable();

        grv_Employee.DataSource = dv;
        grv_Employee.DataBind();

    }
    /// <summary>
    /// Flips the stored direction and sorts with the new one, so the first click on a column sorts
    /// descending and the next ascending. Any exception is caught and discarded.
    /// </summary>
    protected void grv_Employee_Sorting(object sender, GridViewSortEventArgs e)
    {
        try
        {
            string sortexpression = e.SortExpression;

            if (gridviewsortdirection == SortDirection.Ascending)
            {
                gridviewsortdirection = SortDirection.Descending;

                sortgridview(sortexpression, "DESC");
            }
            else
            {
                gridviewsortdirection = SortDirection.Ascending;

                sortgridview(sortexpression, "ASC");
            }
        }
        catch (Exception)
        {

        }
    }
    #endregion
    /// <summary>
    /// Clears the filters and status, shows both buttons, resets the select-all state and rebinds
    /// the full list; Session["EmployeeIds"] is left as it was.
    /// </summary>
    protected void btnClear_Click(object sender, EventArgs e)
    {
        txtEmployeeId.Text = "";
        txtEmployeeName.Text = "";
        btn_Reprocess.Visible = true;
        lblStatus.Text = string.Empty;
        btn_Back.Visible = true;
        Session["SelectAllStatus"] = "False";
        BindEmployeeGrid();
    }
}
