/*
 * Shows one month-closure record, chosen by the MonthClose_Id query value, and lets the user
 * process, preview, reprocess, view or delete its payroll data. Page_Load runs on every request:
 * it loads the record into labels, derives the period dates and hierarchy levels from those
 * labels, sets button visibility and checks view rights. Each click handler then relies on the
 * fields Page_Load has filled. Process, preview and reprocess follow one path: any open
 * discrepancy for the period sends the user to the discrepancy grid, and a language-specific count
 * check must come back empty before PayrollProcess runs. A stored process flag decides whether
 * Process or Reprocess may run, and the grid's last query result is kept in session between
 * postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;
using System.IO;

public partial class Transactions_TA_UI_Transactions_MonthClosureView : Base.BasePage
{
    #region Variable

    /// <summary>
    /// Filled by userrights on every request and read again by btn_Delete_Click, so the delete
    /// check uses the same rights row as the view check.
    /// </summary>
    private DataSet ds_Checkuser = new DataSet();

    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    MonthClosureEventData objMonthClosure = new MonthClosureEventData();
    EmployeeEventData objEmployeeEventData = new EmployeeEventData();
    ShiftExchangeEventData objShiftExchangeEventData = new ShiftExchangeEventData();
    ShiftEvenData objShiftEvenData = new ShiftEvenData();
    HolidayEventData objHolidayEventData = new HolidayEventData();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    LeaveEventData objLeaveEventData = new LeaveEventData();
    cls_Common objcls_Common = new cls_Common();
    Rpt_Common rptcommon = new Rpt_Common();

    /// <summary>
    /// Page instances do not survive between requests, so this and the fields below are rebuilt in
    /// Page_Load each time before any click handler reads them.
    /// </summary>
    int MonthCloseID = 0;
    string strGroupName = string.Empty;
    string gstrLevels = string.Empty;
    string gstrEmployeeId = string.Empty;
    string gstrDate = string.Empty;
    #endregion

    #region Page Event Handlers

    /// <summary>
    /// Created in Page_Load from the session language name. It is used by every method that shows
    /// text, so none of them may run before it is set.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    int gintUserId = 0;
    string strStartDate;
    string strEndDate;
    string gstrDateFormat;
    string closedDate;

    /// <summary>
    /// The order matters: the language check creates rm, LoadMonthCloseDetails fills the date
    /// labels, and only then can the dates be converted and the buttons configured.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        grv_MonthClosure.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        string LangCulture = string.Empty;
        if (Session["Session_ActiveLanguage"] == null)
        {
            // A one-argument Response.Redirect ends the request, so the rest of this method does
            // not run without an active language.
            Response.Redirect("../index.aspx");
        }
        else
        {
            LangCulture = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(LangCulture, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            LoadStrings(ci);// To Assign Language Text
        }

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // int.Parse throws if EmpAutoID is missing from session, so an expired session fails here.
        gintUserId = int.Parse(Session["EmpAutoID"].ToString());

        // Convert.ToInt32 turns a missing query value into 0, so the page then loads whatever the
        // data layer returns for id 0.
        MonthCloseID = Convert.ToInt32(Request.QueryString["MonthClose_Id"]);

        // To Load Month Closure Details
        LoadMonthCloseDetails();

        //To Get Group Name
        strGroupName = objEmployeeEventData.GetEmployeeGroupName(gintUserId);

        // The group name must match this exact text. Every other group has both reprocess buttons
        // hidden.
        if (strGroupName == "SuperAdmin")
        {
            btn_IndividualReprocess.Visible = true;
            btn_LevelwiseReprocess.Visible = true;
        }
        else
        {
            btn_IndividualReprocess.Visible = false;
            btn_LevelwiseReprocess.Visible = false;
        }

        // The three dates are converted from the display format back into the form the data calls
        // take. They come from the labels LoadMonthCloseDetails has just filled, so a null column
        // in the record leaves the label's previous text to be converted.
        gstrDateFormat = Session["MDateFormat"].ToString();
        strStartDate = objcls_Common.DateConvertion(gstrDateFormat, lbl_StartDate.Text);
        strEndDate = objcls_Common.DateConvertion(gstrDateFormat, lbl_EndDate.Text);
        closedDate = objcls_Common.DateConvertion(gstrDateFormat, lbl_ClosedDate.Text);


        int checkprocess_Flag = 0;

        // A nonzero flag means the closure has already been processed. This flag gates Process,
        // Reprocess and the individual reprocess popup.
        checkprocess_Flag = objMonthClosure.CheckMonthClosureProcessFlag(MonthCloseID);

        if (checkprocess_Flag != 0)
        {
            // When the closure is processed, the button loads the reprocess popup into an iframe
            // and ends with return false, which stops the postback. btn_IndividualReprocess_Click
            // is therefore reached only when this attribute is absent, that is, while the flag is
            // 0.
            btn_IndividualReprocess.Attributes.Add("onclick", " document.getElementById('ctl00_BodyContentPH_iframePopup').src ='PayrollReprocessPopup.aspx?MonthCloseID=" + this.MonthCloseID + "&LevelId=" + Convert.ToInt16(lbl_LevelId.Text) + "&FromDate=" + strStartDate + "&ToDate=" + strEndDate + "','Test';return false;");
        }

        string script = "";
        script += "<script language='javascript'>";
        // Passes three localized alert texts to the client-side SetAlertMessages call, so the
        // page's scripts show messages in the active language.
        script += "SetAlertMessages('" + rm.GetString("Alert_MaximumValueis365", ci) + "','" + rm.GetString("Alert_Invalidentry", ci) + "','" + rm.GetString("Alert_Availableleavesshouldnotbeempty", ci) + "');";
        script += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", script);

        // Runs on postbacks too, so a user without view rights is redirected before any button
        // handler runs.
        userrights();


        if (!IsPostBack)
        {
            //To Set the Menu Title
            objcls_Common.menu("ExportTran", "27");

            // On the first load the grid stays hidden until btn_View_Click shows it.
            grv_MonthClosure.Visible = false;

            btn_Delete.OnClientClick = "javascript:return confirm('" + rm.GetString("Alert_confirmdeleteselectedmonthclosuredetails", ci) + "')";
        }

        // Hands the DataSet saved by BindingMonthClosureGrid back to the grid on each request, so
        // the grid has its last result before any paging or edit event fires.
        if (Session["MonthClosure"] != string.Empty && Session["MonthClosure"] != string.Empty)
        {
            grv_MonthClosure.DataSource = ((DataSet)Session["MonthClosure"]);
        }
    }

    #endregion

    #region Methods
    /// <summary>
    /// Reads the first row of the first table only. A column that is DBNull leaves its label
    /// untouched, and an empty result leaves every label as it was.
    /// </summary>
    private void LoadMonthCloseDetails()
    {
        DataSet ds_MonthClose = new DataSet();
        DataTable dt_MonthClose = new DataTable();

        ds_MonthClose = objMonthClosure.SelectMonthCloseDetailsByIDview(MonthCloseID);
        dt_MonthClose = ds_MonthClose.Tables[0];

        if (dt_MonthClose.Rows.Count > 0)
        {
            if (dt_MonthClose.Rows[0]["OrgLevel_Id"] != DBNull.Value)
            {
                lbl_LevelId.Text = dt_MonthClose.Rows[0]["OrgLevel_Id"].ToString();
            }
            if (dt_MonthClose.Rows[0]["name"] != DBNull.Value)
            {
                lbl_LevelName.Text = dt_MonthClose.Rows[0]["name"].ToString();
            }
            if (dt_MonthClose.Rows[0]["MonthClosure_Month"] != DBNull.Value)
            {
                lbl_Month.Text = dt_MonthClose.Rows[0]["MonthClosure_Month"].ToString();
                // The stored English month name is used as the resource key, so it is shown in the
                // active language. A name outside these twelve cases is shown as stored.
                switch (lbl_Month.Text)
                {
                    case "January":
                        lbl_Month.Text = rm.GetString("January", ci);
                        break;
                    case "February":
                        lbl_Month.Text = rm.GetString("February", ci);
                        break;
                    case "March":
                        lbl_Month.Text = rm.GetString("March", ci);
                        break;
                    case "April":
                        lbl_Month.Text = rm.GetString("April", ci);
                        break;
                    case "May":
                        lbl_Month.Text = rm.GetString("May", ci);
                        break;
                    case "June":
                        lbl_Month.Text = rm.GetString("June", ci);
                        break;
                    case "July":
                        lbl_Month.Text = rm.GetString("July", ci);
                        break;
                    case "August":
                        lbl_Month.Text = rm.GetString("August", ci);
                        break;
                    case "September":
                        lbl_Month.Text = rm.GetString("September", ci);
                        break;
                    case "October":
                        lbl_Month.Text = rm.GetString("October", ci);
                        break;
                    case "November":
                        lbl_Month.Text = rm.GetString("November", ci);
                        break;
                    case "December":
                        lbl_Month.Text = rm.GetString("December", ci);
                        break;
                }
            }
            if (dt_MonthClose.Rows[0]["MonthClosure_Year"] != DBNull.Value)
            {
                lbl_Year.Text = dt_MonthClose.Rows[0]["MonthClosure_Year"].ToString();
            }
            if (dt_MonthClose.Rows[0]["MonthClosure_StartDate"] != DBNull.Value)
            {
                // The stored date is parsed and rewritten in the session's MDateFormat. Page_Load
                // later converts the same label text back, so both must use the same format.
                lbl_StartDate.Text = DateTime.Parse(dt_MonthClose.Rows[0]["MonthClosure_StartDate"].ToString()).ToString(Session["MDateFormat"].ToString());
            }
            if (dt_MonthClose.Rows[0]["MonthClosure_EndDate"] != DBNull.Value)
            {
                lbl_EndDate.Text = DateTime.Parse(dt_MonthClose.Rows[0]["MonthClosure_EndDate"].ToString()).ToString(Session["MDateFormat"].ToString());
            }
            if (dt_MonthClose.Rows[0]["MonthClosure_ClosingDate"] != DBNull.Value)
            {
                lbl_ClosedDate.Text = DateTime.Parse(dt_MonthClose.Rows[0]["MonthClosure_ClosingDate"].ToString()).ToString(Session["MDateFormat"].ToString());
            }
        }

        // Get all nodes under a hierarchy node
        gstrLevels = rptcommon.getNodes(Convert.ToInt16(lbl_LevelId.Text), Convert.ToString(Session["LevelRights"]));
    }
  
    /// <summary>
    /// inType "Process" runs the employee selection and then marks the closure as processed.
    /// "Preview" runs the same selection and then redirects to the preview page. strEmployees is
    /// the XML built by the button handlers.
    /// </summary>
    public void PayrollProcess(string inType, string strEmployees)
    {
        try
        {
            // The period is worked out again from the labels rather than taken from the fields, so
            // it matches what the user sees.
            gstrDateFormat = Session["MDateFormat"].ToString();
            string strStartPeriod = objcls_Common.DateConvertion(gstrDateFormat, lbl_StartDate.Text);
            string strEndPeriod = objcls_Common.DateConvertion(gstrDateFormat, lbl_EndDate.Text);

            DateTime StartPeriod = DateTime.Parse(strStartPeriod);
            DateTime EndPeriod = DateTime.Parse(strEndPeriod);

            DataSet ds_Payroll = new DataSet();
            DataTable dt = new DataTable();
            int flag;

            // The current flag goes to the selection call, so the data layer knows whether this is
            // a first run or a rerun.
            flag = objMonthClosure.CheckMonthClosureProcessFlag(MonthCloseID);

            ds_Payroll = objEmployeeEventData.Select_EmployeeDetailsForMonthClosure(strEndPeriod, gstrLevels, Convert.ToString(Session["UserGroupName"]), Convert.ToInt32(lbl_LevelId.Text), MonthCloseID, gintUserId, flag, inType, strEmployees, string.Empty, string.Empty);

            if (inType == "Process")
            {
                // The flag is set only after the selection call has returned without an exception,
                // so a failed run leaves the closure unprocessed.
                objMonthClosure.UpdateMonthClosureProcessFlag(MonthCloseID);
            }
            else if (inType == "Preview")
            {
                Response.Redirect("TA_UI_Transactions_MonthClosurePreview.aspx?MonthClose_Id=" + MonthCloseID);
            }
        }
        catch (Exception Ex)
        {
            lblMessage.Text = string.Empty;

            string script = "<script language='javascript' type='text/javascript'>";
            // Backslashes are escaped first so that the backslashes added for quotes are not
            // doubled; line breaks become spaces. For example, the message can't becomes can\'t
            // inside the alert string.
            script += "alert('" + Ex.Message.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", " ").Replace("\n", " ") + "');";
            script += "</script>";
            RegisterStartupScript("setScript", script);
            // The exception is thrown again after the alert is registered, so the calling
            // handler's own catch also runs.
            throw;
        }

    }


    /// <summary>
    /// Expects text in the form hours:minutes, with both parts within Int16 range. For example,
    /// "08:30" gives 8 * 60 + 30 = 510. Text without a colon makes the index of the second part
    /// throw.
    /// </summary>
    public double ConvertHoursMinsToMinutes(string inHoursMins)
    {
        int Mins = 0;
        int Hours = 0;
        int Minutes = 0;

        string[] TotalHoursMins = inHoursMins.Split(':');
        Hours = Int16.Parse(TotalHoursMins[0]);
        Minutes = Int16.Parse(TotalHoursMins[1]);

        Mins = (Hours * 60) + Minutes;
        return double.Parse(Mins.ToString());
    }

    /// <summary>
    /// Splits a minute total into whole hours and the remainder. For example, 125 gives floor(125 /
    /// 60) = 2 and 125 % 60 = 5, so the result is "02:05". More than 99 hours simply shows more
    /// digits, so 6000 gives "100:00".
    /// </summary>
    public string TimeFormat(double TotMins)
    {
        string Time = string.Empty;

        double Hrs = System.Math.Floor(TotMins / 60);

        double Mins = TotMins % 60;

        int Hours = Convert.ToInt32(Hrs);
        int Minutes = Convert.ToInt32(Mins);
        // Convert.ToInt32 rounds the fractional remainder, which can reach 60. For example, 119.6
        // gives 1 hour and 59.6 minutes, which rounds to 60, so this branch turns it into 0
        // minutes, adds 1 hour and returns "02:00".
        if (Convert.ToInt32(Mins) >= 60)
        {
            Minutes = Convert.ToInt32(Mins) % 60;
            Hours = Hours + (Convert.ToInt32(Mins) / 60);
        }
        Time = Hours.ToString("00") + ":" + Minutes.ToString("00");
        return Time;
    }

    //To bring the ShiftId for a Particular Employee and Date
    private int GetShiftId(string strEmployee, DateTime dtmDate)
    {
        // Both rosters are queried for the employee and date on every call. The temporary shift
        // wins when its first row has a non-empty first column, and the permanent shift is used
        // only when the temporary one gave 0.
        int ShiftId = 0;
        DataTable dtTemporaryShift = new DataTable();
        dtTemporaryShift = objShiftExchangeEventData.SelectTemporaryShiftId(strEmployee, dtmDate.Year.ToString(), dtmDate.Month.ToString(), dtmDate.Day.ToString());

        DataTable dtPermanentShift = new DataTable();
        dtPermanentShift = objShiftExchangeEventData.SelectPermanentShiftId(strEmployee, dtmDate.Year.ToString(), dtmDate.Month.ToString(), dtmDate.Day.ToString());

        //Check for the ShiftRoster
        if (dtTemporaryShift.Rows.Count > 0)
        {
            if (dtTemporaryShift.Rows[0][0] != DBNull.Value)
            {
                if (dtTemporaryShift.Rows[0][0].ToString() != string.Empty)
                {
                    ShiftId = int.Parse(dtTemporaryShift.Rows[0][0].ToString());
                }
            }
        }

        if (ShiftId == 0)
        {
            if (dtPermanentShift.Rows.Count > 0)
            {
                if (dtPermanentShift.Rows[0][0] != DBNull.Value)
                {
                    if (dtPermanentShift.Rows[0][0].ToString() != string.Empty)
                    {
                        ShiftId = int.Parse(dtPermanentShift.Rows[0][0].ToString());
                    }
                }
            }
        }

        // 0 means neither roster has a usable shift for that date.
        return ShiftId;
    }
   
    /// <summary>
    /// Uses the same arithmetic and rounding as TimeFormat. The "00:00" start value is always
    /// replaced by the computed text.
    /// </summary>
    public string ConvertMinutesToHoursMins(double inTotalMinutes)
    {
        string HoursMins = "00:00";

        double Hrs = System.Math.Floor(inTotalMinutes / 60);

        double Mins = inTotalMinutes % 60;

        int Hours = Convert.ToInt32(Hrs);
        int Minutes = Convert.ToInt32(Mins);
        if (Convert.ToInt32(Mins) >= 60)
        {
            Minutes = Convert.ToInt32(Mins) % 60;
            Hours = Hours + (Convert.ToInt32(Mins) / 60);
        }
        HoursMins = Hours.ToString("00") + ":" + Minutes.ToString("00");
        return HoursMins;
    }

    /*To Check Whether The Day is Additional Week-Off or not */

    public int CheckAdditionalWeekOff(DateTime dtmDate, string EmployeeId)
    {
        DateTime dtmBaseSunday;
        string strBaseSunday;
        int dayCount;
        int Week = 0;
        int WeekDay = 0;
        // "E" marks a match. It is set by any row that matches and is never reset, so one matching
        // row is enough to return 1.
        string AddWeekOff = "NE";

        try
        {
            DataTable dt_AdditionalWeekOff = new DataTable();
            // Gets the employee's additional week-off rules for the date. Each row names a weekday
            // and an ordinal week of the month.
            dt_AdditionalWeekOff = objMonthClosure.GetAdditionalWeekOff(EmployeeId, dtmDate.ToShortDateString());

            if (dt_AdditionalWeekOff.Rows.Count > 0)
            {
                foreach (DataRow dtrow in dt_AdditionalWeekOff.Rows)
                {
                    if (dtrow["Addl_WeekOff_Day"] != DBNull.Value && dtrow["Addl_WeekOff_Day"].ToString() != string.Empty)
                    {
                        WeekDay = GetWeekDay(dtrow["Addl_WeekOff_Day"].ToString());
                    }

                    if (dtrow["Addl_WeekOff_Week"] != DBNull.Value && dtrow["Addl_WeekOff_Week"].ToString() != string.Empty)
                    {
                        string strWeek = dtrow["Addl_WeekOff_Week"].ToString();

                        // Only these five exact texts set Week. Any other text leaves Week as it
                        // was before this row.
                        if (strWeek == "First Week")
                        {
                            Week = 1;
                        }
                        else if (strWeek == "Second Week")
                        {
                            Week = 2;
                        }
                        else if (strWeek == "Third Week")
                        {
                            Week = 3;
                        }
                        else if (strWeek == "Fourth Week")
                        {
                            Week = 4;
                        }
                        else if (strWeek == "Fifth Week")
                        {
                            Week = 5;
                        }
                    }

                    if (Week != 0 && WeekDay != 0)
                    {
                        // Builds the first day of dtmDate's month as month/01/year text and parses
                        // it. That day is the starting point for counting weeks.
                        strBaseSunday = dtmDate.Month + "/01/" + dtmDate.Year;
                        dtmBaseSunday = DateTime.Parse(strBaseSunday);
                        string DayName = dtmBaseSunday.DayOfWeek.ToString();
                        // DayOfWeek.ToString gives English day names, which are the names
                        // GetWeekDay matches, so BaseDay is 1 to 7.
                        int BaseDay = GetWeekDay(DayName);

                        // Counts the days from the 1st to the first occurrence of the wanted
                        // weekday. For example, if the 1st is a Wednesday (4) and the wanted day
                        // is Monday (2), then (4 + 5) % 7 = 2 and (7 - 2) % 7 = 5, so the first
                        // Monday is the 6th. When the two days are equal the result is 0.
                        dayCount = (7 - ((BaseDay + (7 - WeekDay)) % 7)) % 7;
                        // Each later week adds 7 days, so the second Monday in the example is the
                        // 13th. A fifth week that does not exist lands in the next month and so
                        // never equals dtmDate.
                        DateTime Weekdt = dtmBaseSunday.AddDays(dayCount + (Week - 1) * 7);

                        // The comparison includes the time of day, so dtmDate matches only when it
                        // carries no time part.
                        if (Weekdt == dtmDate)
                        {
                            AddWeekOff = "E";
                        }
                    }
                }
            }

            if (AddWeekOff == "E")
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
    /// Maps English day names to Sunday = 1 through Saturday = 7. Any other text gives 0, and
    /// CheckAdditionalWeekOff skips a rule whose day is 0.
    /// </summary>
    public int GetWeekDay(string WeekDayName)
    {
        int WeekDay = 0;
        switch (WeekDayName)
        {
            case "Sunday":
                WeekDay = 1;
                break;
            case "Monday":
                WeekDay = 2;
                break;
            case "Tuesday":
                WeekDay = 3;
                break;
            case "Wednesday":
                WeekDay = 4;
                break;
            case "Thursday":
                WeekDay = 5;
                break;
            case "Friday":
                WeekDay = 6;
                break;
            case "Saturday":
                WeekDay = 7;
                break;
        }

        return WeekDay;
    }

    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("UserGroups_MonthClosure", ci);
        lbl_ClosedDate1.Text = rm.GetString("PayrollProcess_ClosedDate", ci);
        lbl_EndDate1.Text = rm.GetString("PayrollProcess_EndDate", ci);
        lbl_Month1.Text = rm.GetString("PayrollProcess_Month", ci);
        lbl_StartDate1.Text = rm.GetString("PayrollProcess_StartDate", ci);
        lbl_Year1.Text = rm.GetString("PayrollProcess_Year", ci);
        lbl_LevelName1.Text = rm.GetString("LevelDetails_LevelName", ci);

        // The leading &nbsp entities put space between each button's text and its edge.
        btn_Save.Text = "&nbsp&nbsp" + rm.GetString("btn_Process", ci);
        btn_LevelwiseReprocess.Text = "&nbsp" + rm.GetString("btn_LevelwiseReprocess", ci);
        btn_IndividualReprocess.Text = "&nbsp" + rm.GetString("btn_IndividualReprocess", ci);
        btnPreview.Text = "&nbsp&nbsp" + rm.GetString("btn_Preview", ci);
        btn_View.Text = "&nbsp&nbsp" + rm.GetString("btn_View", ci);
        btn_Delete.Text = "&nbsp&nbsp" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp&nbsp" + rm.GetString("btn_Back", ci);

        lbl_Mon_Individual_Reprocess.Text = rm.GetString("lbl_Month_Closure_Individual", ci);

    }

    /* To Check the User Rights for the Loggedin User */

    private void userrights()
    {
        bool hasViewRight = false;
        try
        {
            // 27 is the same id passed to the menu in Page_Load. The first row of the first table
            // holds the group's privilege flags.
            ds_Checkuser = objCheckUser.checkRights(27, Convert.ToInt32(Session["userGroup_Id"]), string.Empty);

            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
            {
                hasViewRight = true;
            }
        }
        catch
        {
            // Any failure, including a result with no rows, counts as having no view right.
            hasViewRight = false;
        }

        if (!hasViewRight)
        {
            // The user goes back to the month-closure list instead of seeing this record.
            Response.Redirect("TA_UI_Transactions_MonthClosure.aspx");
        }
    }
    /* To Dispaly the Transaction ID's in Grid */
    private void BindingMonthClosureGrid(int monthClosureId, int levelId, string strStartDate, string strEndDate, string closedDate)
    {
        // Runs a new query on every call. None of the grid events reuse the DataSet that was
        // restored in Page_Load.
        DataSet ds = objMonthClosure.SelectMonthClosureDetailsForModifyGrid(monthClosureId, levelId, strStartDate, strEndDate, closedDate);

        grv_MonthClosure.DataSource = ds;
        // Saved in session so that Page_Load can give the grid this result again on the next
        // request.
        Session["MonthClosure"] = ds;
        grv_MonthClosure.DataBind();

        // The no-records message is shown only when a first table exists and it has no rows.
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count == 0)
            {
                base.Message(rm.GetString("Alert_Norecordsfound", ci));
            }
        }
        // Makes the legends element visible once the grid has been bound.
        legends.Style.Add("display", "block");
    }

    #endregion

    #region Button Event Handlers
    /// <summary>
    /// This is used to Process the Data for Payroll.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        lblMessage.Text = string.Empty;
        string script = string.Empty;
        DataTable dt_PayrollProcessGrid = new DataTable();

        int checkprocess_Flag = 0;

        // Processing is allowed only while the flag is 0. Once the closure is processed, the
        // reprocess path must be used.
        checkprocess_Flag = objMonthClosure.CheckMonthClosureProcessFlag(MonthCloseID);

        if (checkprocess_Flag == 0)
        {
            // Uses the dates Page_Load converted. Any open discrepancy for the period blocks
            // processing.
            dt_PayrollProcessGrid = objMonthClosure.GetDiscrepanciesForPayroll(strStartDate, strEndDate, gstrLevels, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(lbl_LevelId.Text));

            if (dt_PayrollProcessGrid.Rows.Count == 0)
            {
                try
                {
                    gstrDateFormat = Session["MDateFormat"].ToString();
                    strStartDate = objcls_Common.DateConvertion(gstrDateFormat, lbl_StartDate.Text);
                    strEndDate = objcls_Common.DateConvertion(gstrDateFormat, lbl_EndDate.Text);

                    DateTime StartPeriod = DateTime.Parse(strStartDate);
                    DateTime EndPeriod = DateTime.Parse(strEndDate);

                    DataSet ds = new DataSet();
                    // The table has an EmployeeId column but no rows. Its XML is passed both to
                    // the count check and to PayrollProcess.
                    DataTable errDt = new DataTable("ReprocessEmployees");

                    DataColumn dc = new DataColumn();
                    dc.DataType = Type.GetType("System.String");
                    dc.ColumnName = "EmployeeId";

                    errDt.Columns.Add(dc);
                    ds.Tables.Add(errDt);

                    StringWriter writer = new StringWriter();
                    ds.Tables[0].WriteXml(writer);

                    string CountMessage = string.Empty;
                    // The count check is chosen by the session language name. For any other
                    // language CountMessage stays empty and processing goes ahead without a check.
                    if (Convert.ToString(Session["Session_ActiveLanguage"]) == "Resources.Resource_EN")
                    {
                        CountMessage = objMonthClosure.ProcessDataCountEmployees(gstrLevels, StartPeriod, EndPeriod, writer.ToString(), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(lbl_LevelId.Text));
                    }
                    else
                        if (Convert.ToString(Session["Session_ActiveLanguage"]) == "Resources.Resource_AR")
                        {
                            CountMessage = objMonthClosure.ProcessDataCountEmployees_Arabic(gstrLevels, StartPeriod, EndPeriod, writer.ToString(), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(lbl_LevelId.Text));
                        }

                    // An empty CountMessage means nothing blocks the run. Any text is shown to the
                    // user and stops the run.
                    if (CountMessage == string.Empty)
                    {
                        // PayrollProcess sets the process flag, so a second click on this button
                        // reaches the already-processed message.
                        PayrollProcess("Process", writer.ToString());
                        Message(rm.GetString("Msg_DatahasbeenProcessedforPayroll", ci));
                    }
                    else
                    {
                        Message(CountMessage);
                        return;
                    }
                }
                catch (Exception Ex)
                {
                    string errScript = "<script language='javascript' type='text/javascript'>";
                    errScript += "alert('" + Ex.Message.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", " ").Replace("\n", " ") + "');";
                    errScript += "</script>";
                    // This uses the same "setScript" key as the alert registered inside
                    // PayrollProcess, and a key is registered only once per page, so only the
                    // first alert script is kept.
                    RegisterStartupScript("setScript", errScript);
                }
            }
            else if (dt_PayrollProcessGrid.Rows.Count > 0)
            {
                lblMessage.Text = rm.GetString("Alert_ClosealltheDiscrepanciestoprocesstheData", ci);
                // Sends the period, level and closure id to the discrepancy grid so the open items
                // can be closed there.
                Response.Redirect("TA_UI_Transactions_PayrollProcessGrid.aspx?StartDate=" + strStartDate + "&EndDate=" + strEndDate + "&LevelID=" + Convert.ToInt16(lbl_LevelId.Text) + "&MonClosureId=" + MonthCloseID);
            }
        }
        else
        {
            // Reached when the flag is nonzero.
            Message(rm.GetString("Msg_DatahasalreadybeenProcessed", ci));
        }
    }

    /// <summary>
    /// This is used to Preview the Payroll Data.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPreview_Click(object sender, EventArgs e)
    {
        lblMessage.Text = string.Empty;
        string script = string.Empty;
        DataTable dt_PayrollProcessGrid = new DataTable();

        // Preview does not check the process flag, so it runs whether or not the closure has been
        // processed.
        dt_PayrollProcessGrid = objMonthClosure.GetDiscrepanciesForPayroll(strStartDate, strEndDate, gstrLevels, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(lbl_LevelId.Text));

        if (dt_PayrollProcessGrid.Rows.Count == 0)
        {
            try
            {
                gstrDateFormat = Session["MDateFormat"].ToString();
                strStartDate = objcls_Common.DateConvertion(gstrDateFormat, lbl_StartDate.Text);
                strEndDate = objcls_Common.DateConvertion(gstrDateFormat, lbl_EndDate.Text);

                DateTime StartPeriod = DateTime.Parse(strStartDate);
                DateTime EndPeriod = DateTime.Parse(strEndDate);

                DataSet ds = new DataSet();
                DataTable errDt = new DataTable("ReprocessEmployees");

                DataColumn dc = new DataColumn();
                dc.DataType = Type.GetType("System.String");
                dc.ColumnName = "EmployeeId";

                errDt.Columns.Add(dc);
                ds.Tables.Add(errDt);

                StringWriter writer = new StringWriter();
                ds.Tables[0].WriteXml(writer);

                string CountMessage = string.Empty;
                if (Convert.ToString(Session["Session_ActiveLanguage"]) == "Resources.Resource_EN")
                {
                    CountMessage = objMonthClosure.ProcessDataCountEmployees(gstrLevels, StartPeriod, EndPeriod, writer.ToString(), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(lbl_LevelId.Text));
                }
                else
                    if (Convert.ToString(Session["Session_ActiveLanguage"]) == "Resources.Resource_AR")
                    {
                        CountMessage = objMonthClosure.ProcessDataCountEmployees_Arabic(gstrLevels, StartPeriod, EndPeriod, writer.ToString(), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(lbl_LevelId.Text));
                    }

                if (CountMessage == string.Empty)
                {
                    // On success PayrollProcess redirects to the preview page. Any exception falls
                    // into the empty catch below, so the only feedback is the alert PayrollProcess
                    // registered.
                    PayrollProcess("Preview", writer.ToString());
                }
                else
                {
                    Message(CountMessage);
                    return;
                }
            }
            catch
            {
            }
        }
        else if (dt_PayrollProcessGrid.Rows.Count > 0)
        {
            lblMessage.Text = rm.GetString("Alert_ClosealltheDiscrepanciestopreviewtheData", ci);
            // Redirects to the same discrepancy grid as Process, with the same query values.
            Response.Redirect("TA_UI_Transactions_PayrollProcessGrid.aspx?StartDate=" + strStartDate + "&EndDate=" + strEndDate + "&LevelID=" + Convert.ToInt16(lbl_LevelId.Text) + "&MonClosureId=" + MonthCloseID);
        }
    }

    protected void btn_Reprocess_Click(object sender, EventArgs e)
    {
        lblMessage.Text = string.Empty;
        DataTable dt_PayrollProcessGrid = new DataTable();
        try
        {
            int checkprocess_Flag = 0;

            checkprocess_Flag = objMonthClosure.CheckMonthClosureProcessFlag(MonthCloseID);
            // Reprocessing needs a processed closure, so a flag of 0 only shows a message.
            if (checkprocess_Flag == 0)
            {
                Message(rm.GetString("Msg_CannotReProcessClickProcessButtontotheprocesstheData", ci));
                return;
            }
            dt_PayrollProcessGrid = objMonthClosure.GetDiscrepanciesForPayroll(strStartDate, strEndDate, gstrLevels, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(lbl_LevelId.Text));

            if (dt_PayrollProcessGrid.Rows.Count == 0)
            {
                gstrDateFormat = Session["MDateFormat"].ToString();
                strStartDate = objcls_Common.DateConvertion(gstrDateFormat, lbl_StartDate.Text);
                strEndDate = objcls_Common.DateConvertion(gstrDateFormat, lbl_EndDate.Text);

                DateTime StartPeriod = DateTime.Parse(strStartDate);
                DateTime EndPeriod = DateTime.Parse(strEndDate);

                DataSet ds = new DataSet();
                DataTable errDt = new DataTable("ReprocessEmployees");

                DataColumn dc = new DataColumn();
                dc.DataType = Type.GetType("System.String");
                dc.ColumnName = "EmployeeId";

                errDt.Columns.Add(dc);
                ds.Tables.Add(errDt);

                StringWriter writer = new StringWriter();
                ds.Tables[0].WriteXml(writer);

                string CountMessage = string.Empty;
                if (Convert.ToString(Session["Session_ActiveLanguage"]) == "Resources.Resource_EN")
                {
                    CountMessage = objMonthClosure.ProcessDataCountEmployees(gstrLevels, StartPeriod, EndPeriod, writer.ToString(), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(lbl_LevelId.Text));
                }
                else
                    if (Convert.ToString(Session["Session_ActiveLanguage"]) == "Resources.Resource_AR")
                    {
                        CountMessage = objMonthClosure.ProcessDataCountEmployees_Arabic(gstrLevels, StartPeriod, EndPeriod, writer.ToString(), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(lbl_LevelId.Text));
                    }

                if (CountMessage == string.Empty)
                {
                    // Payroll leave details for this closure are deleted first, and then
                    // PayrollProcess runs as "Process" and sets the flag again.
                    objMonthClosure.DeletePayrollLeaveDetails(MonthCloseID);
                    PayrollProcess("Process", writer.ToString());
                    Message(rm.GetString("Msg_DatahasbeensuccessfullyReprocessed", ci));
                }
                else
                {
                    Message(CountMessage);
                    return;
                }
            }
            else if (dt_PayrollProcessGrid.Rows.Count > 0)
            {
                lblMessage.Text = rm.GetString("Alert_ClosealltheDiscrepanciestoprocesstheData", ci);
                Response.Redirect("TA_UI_Transactions_PayrollProcessGrid.aspx?StartDate=" + strStartDate + "&EndDate=" + strEndDate + "&LevelID=" + Convert.ToInt16(lbl_LevelId.Text) + "&MonClosureId=" + MonthCloseID);
                return;
            }

        }
        catch (Exception Ex)
        {
            // Any exception text is written straight into the response.
            Response.Write(Ex.ToString());
        }
    }

    /// <summary>
    /// This is used to Back to the Pervious Page.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Returns to the month-closure list page.
        Response.Redirect("TA_UI_Transactions_MonthClosure.aspx");
    }

    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // Only a group with the delete right on the month closure deletes it.
        if (!(ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1))
        {
            Message(rm.GetString("Alert_YoudonothavesufficientrightsContactAdministrator", ci));
            return;
        }
        // ds_Checkuser was filled by userrights during this request's Page_Load, so it holds the
        // same rights the page was opened with.
        objMonthClosure.DeleteMonthCloureDetails(MonthCloseID.ToString(), gintUserId);

        string script = "";
        script += "<script language='javascript'>";
        script += "alert('" + rm.GetString("Alert_MonthClosureDatahasbeendeletedsuccessfully", ci) + "');";
        // location.replace swaps the current history entry, so the browser's Back button does not
        // return to the deleted record.
        script += "location.replace('TA_UI_Transactions_MonthClosure.aspx');";
        script += "</script>";
        Page.RegisterStartupScript("AlertDelete", script);
    }


    protected void btn_IndividualReprocess_Click(object sender, EventArgs e)
    {
        lblMessage.Text = string.Empty;

        int checkprocess_Flag = 0;

        // Only the flag-0 case has any effect here. When the flag is set, the client-side popup in
        // Page_Load handles the click.
        checkprocess_Flag = objMonthClosure.CheckMonthClosureProcessFlag(MonthCloseID);

        if (checkprocess_Flag == 0)
        {

            Message(rm.GetString("Msg_CannotReProcessClickProcessButtontotheprocesstheData", ci));
        }

    }

    #endregion

    #region Gridview Events
    protected void btn_View_Click(object sender, EventArgs e)
    {
        // Shows the grid the first time View is clicked, since the first page load hides it.
        if (!grv_MonthClosure.Visible)
        {
            grv_MonthClosure.Visible = true;
        }
        lblMessage.Text = string.Empty;
        // Passes the dates that Page_Load converted from the labels.
        BindingMonthClosureGrid(MonthCloseID, Convert.ToInt32(lbl_LevelId.Text), strStartDate, strEndDate, closedDate);
    }
    protected void grv_MonthClosure_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The new page index is set before rebinding, so the grid shows that page of the new
        // result.
        grv_MonthClosure.PageIndex = e.NewPageIndex;
        BindingMonthClosureGrid(MonthCloseID, Convert.ToInt32(lbl_LevelId.Text), strStartDate, strEndDate, closedDate);
    }
    protected void grv_MonthClosure_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // Rebinds the grid from a new query.
        BindingMonthClosureGrid(MonthCloseID, Convert.ToInt32(lbl_LevelId.Text), strStartDate, strEndDate, closedDate);
    }
    protected void grv_MonthClosure_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        // Rebinds the grid from a new query after an edit is cancelled.
        BindingMonthClosureGrid(MonthCloseID, Convert.ToInt32(lbl_LevelId.Text), strStartDate, strEndDate, closedDate);
    }
    protected void grv_MonthClosure_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
    }

    #endregion

}
