/*
 * Assigns shifts to a list of selected employees over a date range, either from a repeating shift
 * pattern, from a roster that chains several patterns, from one shift with weekly off days, or by
 * importing a CSV file. Page_Load sets up localized text, the accounting-year bounds, the mode
 * radios and the drop-downs. On save, OverLappedValidation builds one cycle of shift ids and marks
 * employees whose existing allocations next to the range clash; ShiftAllocation then writes month
 * rows and per-day shift columns for the rest. Fields such as dtEmpDetails, PatternDaysCount,
 * strOverLappedEmployeeIds and IsUnOverlappedEmployeeExists carry state between these calls within
 * one request, so validation must run before allocation.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using Base;
using System.Text;
using System.IO;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;

public partial class Transactions_TA_UI_Transaction_ShiftAllocationAdd : BasePage
{
    #region Variables

    ShiftRoasterEventData objShiftRoaster = new ShiftRoasterEventData();
    ShiftAllocationEvendata objShiftAllocation = new ShiftAllocationEvendata();
    cls_Common objcls_Common = new cls_Common();
    ShiftPatternEventData objShiftPatternOverLap = new ShiftPatternEventData();
    /// <summary>
    /// Reused by ConstructPermanentShiftAllocation to hold the result of each overlap query; it is
    /// replaced on every call and read only there.
    /// </summary>
    DataSet dsOverLapping = new DataSet();
    DataSet ds_Empdetails = new DataSet();
    DataSet ds_ShiftAllocdetails = new DataSet();
    DataSet ds = new DataSet();
    DataSet ds_ShiftPattern = new DataSet();
    /// <summary>
    /// Employee rows for the current save. OverLappedValidation adds a boolean OverLapped column to
    /// it, and ShiftAllocation filters on that column to pick the employees to allocate.
    /// </summary>
    DataTable dtEmpDetails = new DataTable();
    DataTable dtMonthYear = new DataTable();
    /// <summary>
    /// Comma-separated EmployeeId values of employees skipped because of a shift overlap. It feeds
    /// the final alert text and the NOT IN list of the per-day update.
    /// </summary>
    StringBuilder strOverLappedEmployeeIds = new StringBuilder();
    /// <summary>
    /// Starts as "T" and becomes "F" when a save step fails. The save handler registers a success
    /// alert only while it is still "T".
    /// </summary>
    string gstrIsValid = "T";
    string gstrUserGroupName = string.Empty;
    /// <summary>
    /// strToDate and strStartDate are set by btn_Save_Click before it calls CheckLicense, which
    /// passes them to the demo check.
    /// </summary>
    string strToDate = string.Empty;
    string strStartDate = string.Empty;
    /// <summary>
    /// Set in btn_Save_Click when at least one employee is not overlapped. ShiftAllocation runs its
    /// per-day update and the reprocessing calls only when it is true.
    /// </summary>
    bool IsUnOverlappedEmployeeExists = false;
    string strAlert = string.Empty;
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Number of entries in one cycle of the shift array, set by OverLappedValidation and passed to
    /// ShiftAllocation. For rosters it is added to pattern by pattern, so it has to start at 0 for
    /// each request.
    /// </summary>
    int PatternDaysCount = 0;
    private cls_Common objClassCommon = new cls_Common();
    private DataSet dsYear = new DataSet();
    /// <summary>
    /// The year bounds are formatted with the session MDateFormat in Page_Load and converted back
    /// to a parseable form in btn_Save_Click.
    /// </summary>
    private string strYearStartDate = string.Empty;
    private string strYearEndDate = string.Empty;
    /// <summary>
    /// Kept as a field so the upload handler's catch and finally blocks can dispose the import
    /// stream if ImportShiftData throws before it disposes the stream itself.
    /// </summary>
    private FileStream aFile;
    private int gintUserId;
    private string gstrDateFormat;
    /// <summary>
    /// Set by ConstructPermanentShiftAllocation when any permanent or temporary shift id is found
    /// next to the new range.
    /// </summary>
    private bool chkShiftAllocationExists;
    /// <summary>
    /// Set only on first load, and only when a current organisation is in session. The
    /// approval-settings check in Page_Load runs only when this is positive, so on postbacks it
    /// stays 0 and that check is skipped.
    /// </summary>
    private int gintCompanyId;
    #endregion

    #region LoadEvent
    /// <summary>
    /// Runs on every request. It prepares resources, date bounds, mode visibility and client alert
    /// texts. On first load it also resets or keeps the employee list and fills the
    /// company-specific drop-downs.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        string strActive = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name comes from the session language, and every rm.GetString call on
        // the page depends on this ResourceManager.
        rm = new ResourceManager(strActive, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // LoadStrings reads rm and ci, so it must come after both are assigned.
        LoadStrings(ci);
        gintUserId = Convert.ToInt32(Session["EmpAutoID"]);
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
        dsYear = objClassCommon.GetYearsetting();
        grvImportDetails.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        // Only the first year-setting row is used; without rows the bounds stay empty and the save
        // handler's conversion of them gets empty text.
        if (dsYear.Tables[0].Rows.Count > 0)
        {
            strYearStartDate = DateTime.Parse(dsYear.Tables[0].Rows[0]["FromDate"].ToString()).ToString(Session["MDateFormat"].ToString());
            strYearEndDate = DateTime.Parse(dsYear.Tables[0].Rows[0]["ToDate"].ToString()).ToString(Session["MDateFormat"].ToString());
            dsYear.Dispose();
        }

        // The save handler stores the chosen single/multiple mode in session; it is restored here
        // once and then blanked, so it applies only to the next load.
        if (Convert.ToString(Session["ISSingleorMultiple"]) == "IsMultiple")
        {
            rbtnMultiple.Checked = true;
            rbtnSingle.Checked = false;
            Session["ISSingleorMultiple"] = "";
        }
        else if (Convert.ToString(Session["ISSingleorMultiple"]) == "IsSingle")
        {
            rbtnSingle.Checked = true;
            rbtnMultiple.Checked = false;
            Session["ISSingleorMultiple"] = "";
        }

        // The radio state decides which employee-selection block is shown on every request,
        // including postbacks.
        if (rbtnMultiple.Checked)
        {
            divMultiple.Style.Add("display", "block");
            divSingle.Style.Add("display", "none");
            lblcount.Text = "(3 No.)";
        }
        else
        {
            divMultiple.Style.Add("display", "none");
            divSingle.Style.Add("display", "block");
             lblcount.Text = "(4 No.)";
        }

        if (!Page.IsPostBack)
        {
            objcls_Common.menu("ShiftTransaction", "28");
            // When the popup flag is set, the stored employee list is kept and only the flag is
            // cleared. Otherwise this user's stored employees are deleted and currentSession is
            // nulled, so the company drop-downs below are filled only in the popup case.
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
                org_levelsEventData objInfo = new org_levelsEventData();
                // The organisation id from session is resolved to its parent levels, and the first
                // row's LevelID is used as the company id for all three drop-downs.
                objInfo.GetOrgParentLevels_FromID(Convert.ToInt32(Session["currentSession"]));
                DataSet ds = new DataSet();
                ds = objInfo.GetOrgParentLevels();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        int blockid = Convert.ToInt32(ds.Tables[0].Rows[0]["LevelID"].ToString());
                        gintCompanyId = blockid;
                        fillPatternddl(blockid);
                        fillShiftRoasterddl(blockid);
                        fillShiftddl(blockid);
                    }
                }
            }
        }
        // Hands localized texts to the client functions SetAlertMessages and SetAlertCheckDate;
        // the argument order must match their parameters.
        string Message = "";
        Message += "<script language='javascript'>";
        Message += "SetAlertMessages('" + rm.GetString("Alert_SelectShiftPattern", ci) + "','" + rm.GetString("Alert_SelectStartday", ci) + "','" + rm.GetString("Alert_SelectShiftRoaster", ci) + "','" + rm.GetString("Alert_SelectShift", ci) + "','" + rm.GetString("Alert_SelectSheduleFrom", ci) + "','" + rm.GetString("Alert_SelectSheduleTo", ci) + "','" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "','" + rm.GetString("Alert_ClickAddButton", ci) + "','" + rm.GetString("Alert_EntertheEmployeeID", ci) + "');";
        Message += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        Message += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", Message);
        lbl_Info.Text = string.Empty;
        if (Session["UserGroupName"] != null)
        {
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        }

        int intChkPattern;
        int intChkRoster;
        int intChkApproval;
        intChkPattern = 0;
        intChkRoster = 0;
        intChkApproval = 0;
        // Each call checks one page id against the license. A result of 0 forces the plain shifts
        // option and hides the pattern or roster option.
        intChkPattern = objcls_Common.CheckPageExistsInLicense(20);
        intChkRoster = objcls_Common.CheckPageExistsInLicense(69);
        intChkApproval = objcls_Common.CheckPageExistsInLicense(228);
        if (intChkPattern == 0)
        {

            rbtnShifts.Checked = true;
            rbtnShiftPattern.Style.Add("display", "none");
        }
        if (intChkRoster == 0)
        {

            rbtnShifts.Checked = true;
            rbtnShiftRoaster.Style.Add("display", "none");
        }
        // When approval is licensed and a company is known, company settings can hide the pattern
        // or roster options in the same way.
        if (intChkApproval == 1)
        {
            ShiftEvenData objPattern = new ShiftEvenData();
            DataSet ds_PatternApproval = new DataSet();
            if (gintCompanyId > 0)
            {
                ds_PatternApproval = objPattern.SelectApprovalSettings(gintCompanyId);
                if (ds_PatternApproval != null)
                {
                    if (ds_PatternApproval.Tables.Count > 0)
                    {
                        if (ds_PatternApproval.Tables[0].Rows.Count > 0)
                        {
                            // Pattern or Roster set to false hides that option and falls back to
                            // plain shifts.
                            if (Convert.ToBoolean(ds_PatternApproval.Tables[0].Rows[0]["Pattern"]) == false)
                            {
                                rbtnShifts.Checked = true;
                                rbtnShiftPattern.Style.Add("display", "none");
                            }
                            if (Convert.ToBoolean(ds_PatternApproval.Tables[0].Rows[0]["Roster"]) == false)
                            {
                                rbtnShifts.Checked = true;
                                rbtnShiftRoaster.Style.Add("display", "none");
                            }
                        }
                        else
                        {
                            // When no approval settings row exists, a message is shown and
                            // showPattern is registered. The early return skips the remaining
                            // registration, which would use the same script key.
                            base.Message(rm.GetString("Msg_ApprovalSettings", ci));
                            string strScript = "<script language='javascript' type='text/javascript'>";
                            strScript += "showPattern();";
                            strScript += " </script>";
                            Page.RegisterStartupScript("StatusTypeLoad", strScript);
                            return;

                        }
                    }
                }
            }
        }
        {
            // Registered on every other path so the client shows the block that matches the
            // selected mode.
            string strScript = "<script language='javascript' type='text/javascript'>";
            strScript += "showPattern();";
            strScript += " </script>";
            Page.RegisterStartupScript("StatusTypeLoad", strScript);

        }
    }

    #endregion

    #region CheckLicense
    /// <summary>
    /// Reads the last entry returned for *.lic files in the LicenseFile folder. If decrypting its
    /// content throws, an alert and a redirect to the index page are registered. With no license
    /// file, the demo check runs on strStartDate and strToDate, so those must already be set.
    /// </summary>
    private void CheckLicense()
    {
        DemoVersion objDemo = new DemoVersion();
        string[] strLicence = Directory.GetFiles(MapPath("../LicenseFile"), "*.lic");

        int count = strLicence.Length;
        if (count > 0)
        {
            //**check validity of client license
            string strPath = strLicence[count - 1].ToString();
            // The whole key text is read and both the reader and the stream are closed before
            // decryption is tried.
            FileStream fs = new FileStream(strPath, FileMode.Open);
            StreamReader sr = new StreamReader(fs);
            string strlicencekey = sr.ReadToEnd();
            sr.Close();
            fs.Close();
            try
            {
                string clientsLicence = Encryption.Decrypt(strlicencekey, "");
            }
            catch
            {
                string strScript1 = "<script language='javascript' type='text/javascript'>";
                strScript1 = strScript1 + "alert('" + rm.GetString("Alert_Licenseinformationarenotcorrect", ci) + "');";
                strScript1 += "location.href='../Index.aspx';";
                strScript1 += " </script>";
                Page.RegisterStartupScript(rm.GetString("Alert_AlertLicInfoNotCorrect", ci), strScript1);
            }
        }
        else
        {
            Boolean flgaccess = false;
            flgaccess = objDemo.CheckDVShiftAllocation(strStartDate, strToDate);
        }
    }
    #endregion

    #region fillEmployee
    /// <summary>
    /// Binds the employee grid to the rows the data layer keeps for this login user. Both branches
    /// bind the same way, so an empty result shows an empty grid. It also copies currentSession
    /// into previousCompanyId.
    /// </summary>
    private void fillEmployee()
    {
        Session["previousCompanyId"] = Session["currentSession"];
        ds = objShiftAllocation.SelectEmployeeDetails(gintUserId);
        if (ds != null && ds.Tables[0].Rows.Count > 0)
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
    #endregion

    #region fillPatternddl
    /// <summary>
    /// Binds pattern names and ids only when the company has patterns. Each item then gets a title
    /// equal to its text, so long names show in full as a tooltip.
    /// </summary>
    private void fillPatternddl(int companyId)
    {
        DataSet ds = new DataSet();
        string EmployeeIds = string.Empty;
        ds = objShiftAllocation.SelectShiftPatternForShiftAllocation(companyId);
        if (ds.Tables[0].Rows.Count > 0)
        {
            ddl_Pattern.DataSource = ds;
            ddl_Pattern.DataTextField = "Pattern_Name";
            ddl_Pattern.DataValueField = "ShiftPattern_Id";
            ddl_Pattern.DataBind();
        }
        ds.Dispose();
        foreach (ListItem li in ddl_Pattern.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }
    #endregion

    #region fillShiftddl
    /// <summary>
    /// Fills the single-shift drop-down with short names and ids for the company, and gives each
    /// item a tooltip equal to its text.
    /// </summary>
    private void fillShiftddl(int companyId)
    {
        ShiftEvenData obShift = new ShiftEvenData();
        DataSet dsIdcard = new DataSet();
        dsIdcard = obShift.SelectShiftByCompany(companyId);
        if (dsIdcard.Tables[0].Rows.Count > 0)
        {
            ddlShifts.DataSource = dsIdcard;
            ddlShifts.DataTextField = "Shift_ShortName";
            ddlShifts.DataValueField = "Shift_Id";
            ddlShifts.DataBind();
        }
        ddlShifts.Dispose();

        foreach (ListItem li in ddlShifts.Items)
        {
            li.Attributes.Add("title", li.Text);
        }

    }
    #endregion

    #region fillStartDayddl
    /// <summary>
    /// Loads the day rows of the chosen pattern, localizes "Off" names, and offers start days 1 to
    /// the row count after a Select item. For example, three rows give Select, 1, 2 and 3.
    /// </summary>
    private void fillStartDayddl(int PatternID)
    {
        ds_ShiftAllocdetails = objShiftAllocation.SelectShiftPattern_ShiftAllocDetails(PatternID);
        foreach (DataRow drd in ds_ShiftAllocdetails.Tables[0].Rows)
        {
            switch (drd["name"].ToString())
            {
                case "Off":
                    drd["name"] = rm.GetString("lbl_Off", ci);
                    break;
                default:
                    break;
            }
        }
        // The row count here is the pattern length. btn_Save_Click reads the chosen number as
        // intStartDay, and OverLappedValidation starts the cycle at intStartDay - 1.
        int rowcount = ds_ShiftAllocdetails.Tables[0].Rows.Count;
        ddl_StartDay.Items.Clear();
        ListItem ddlitem = new ListItem();
        ddlitem.Value = "-Select-";
        ddlitem.Text = rm.GetString("Select", ci);
        ddl_StartDay.Items.Insert(0, ddlitem);
        for (int i = 1; i <= rowcount; i++)
        {
            ddl_StartDay.Items.Add(i.ToString());
        }

        string strValue = string.Empty;

        DataTable ds_PatternSeq;

        ds_PatternSeq = new DataTable();

        ds_PatternSeq = ds_ShiftAllocdetails.Tables[0];
        // lbl_Pattern shows the day names in sequence, each preceded by a space.
        foreach (DataRow dr in ds_PatternSeq.Rows)
        {
            strValue = strValue + " " + dr["name"].ToString();
        }
        lbl_Pattern.Text = strValue;
    }

    #endregion

    #region ShiftPatternSequence
    /// <summary>
    /// Builds a one-week cycle for plain-shift mode. Index 0 to 6 follow lstWeeklyOffDays order,
    /// which LoadStrings labels Monday to Sunday. Off days get -1 and other days get the selected
    /// shift id. With Saturday and Sunday off and shift 5, the result starts 5,5,5,5,5,-1,-1.
    /// Entries 7 to 30 stay 0 and are never reached, because the cycle length is 7.
    /// </summary>
    private int[] ShiftPatternSequence()
    {
        int[] intPatternSequence = new int[31];
        for (int i = 0; i < 7; i++)
        {
            if (lstWeeklyOffDays.Items[i].Selected == true)
            {
                intPatternSequence[i] = -1;
            }
            else
            {
                intPatternSequence[i] = Convert.ToInt32(ddlShifts.SelectedValue);
            }
        }
        return intPatternSequence;
    }

    #endregion

    #region getStartDay
    /// <summary>
    /// Maps the start date's weekday to 1 for Monday through 7 for Sunday, matching index + 1 in
    /// the ShiftPatternSequence array. A Wednesday start gives 3, so the cycle begins at index 2.
    /// gstrDateFormat must already be set by the save handler.
    /// </summary>
    private int getStartDay()
    {
        string strDayName;
        string strDate = objcls_Common.DateConvertion(gstrDateFormat, txt_StartDate.Text.Trim());
        DateTime dt_ConvertedDate = DateTime.Parse(strDate);
        // DayOfWeek.ToString() returns the English enum name whatever the current culture, so the
        // cases below always match.
        strDayName = dt_ConvertedDate.DayOfWeek.ToString();
        int intStartDay = 0;
        switch (strDayName)
        {
            case "Monday":
                intStartDay = 1;
                break;
            case "Tuesday":
                intStartDay = 2;
                break;
            case "Wednesday":
                intStartDay = 3;
                break;
            case "Thursday":
                intStartDay = 4;
                break;
            case "Friday":
                intStartDay = 5;
                break;
            case "Saturday":
                intStartDay = 6;
                break;
            case "Sunday":
                intStartDay = 7;
                break;
            default:
                break;
        }
        return intStartDay;
    }

    #endregion

    #region CheckStartDate
    /// <summary>
    /// Server validator for the start date. SuperAdmin users and users with special rights always
    /// pass. Otherwise a date of 10 or more characters that lies at least one whole day before now
    /// fails and registers an alert. Empty or shorter text passes here and is checked by the save
    /// handler.
    /// </summary>
    public void CheckStartDate(object s, ServerValidateEventArgs e)
    {
        if (gstrUserGroupName == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            e.IsValid = true;
            return;
        }
        if (txt_StartDate.Text != string.Empty)
        {
            if (txt_StartDate.Text.Length >= 10)
            {
                string strTransDate = string.Empty;
                gstrDateFormat = Session["MDateFormat"].ToString();
                strTransDate = objcls_Common.DateConvertion(gstrDateFormat, txt_StartDate.Text);

                DateTime dtcurrent = DateTime.Now;
                DateTime dtTransdate = DateTime.Parse(strTransDate);
                // span.Days truncates. Today's date parses as midnight, which is less than one day
                // before now, so it gives 0 and is valid. Yesterday at 10:00 now gives 1 day 10
                // hours, so Days is 1 and the date is rejected.
                TimeSpan span = dtcurrent.Subtract(dtTransdate);
                int i = span.Days;
                if (i <= 0)
                {
                    e.IsValid = true;
                }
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
    #endregion

    #region CheckToDate
    /// <summary>
    /// Same rule as CheckStartDate, applied to the schedule end date with its own alert text.
    /// </summary>
    public void CheckToDate(object s, ServerValidateEventArgs e)
    {
        if (gstrUserGroupName == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            e.IsValid = true;
            return;
        }
        if (txt_ToDate.Text != string.Empty)
        {
            if (txt_ToDate.Text.Length >= 10)
            {
                string strTransDate = string.Empty;
                gstrDateFormat = Session["MDateFormat"].ToString();
                strTransDate = objcls_Common.DateConvertion(gstrDateFormat, txt_ToDate.Text);

                DateTime dtcurrent = DateTime.Now;
                DateTime dtTransdate = DateTime.Parse(strTransDate);
                TimeSpan span = dtcurrent.Subtract(dtTransdate);
                int i = span.Days;
                if (i <= 0)
                {
                    e.IsValid = true;
                }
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
    #endregion

    #region ImportShiftData

    /// <summary>
    /// Reads an uploaded CSV into a 36-column table (code, name, company, year, month and Day1 to
    /// Day31). It serializes the table to XML and passes it, with the weekly off-day codes and the
    /// skip flag, to the data layer import, whose result it returns.
    /// </summary>
    DataSet ImportShiftData(FileInfo fileInfo)
    {
        string str;
        string Message = string.Empty;
        string[] head;
        char[] split = { ',' };
        string[] Columns = new[] { "Employee_Code_Id", "Employee_Name", "Company_Name", "Year", "Mon", "Day1", "Day2", "Day3", "Day4", "Day5", "Day6", "Day7", "Day8", "Day9", "Day10", "Day11", "Day12", "Day13", "Day14", "Day15", "Day16", "Day17", "Day18", "Day19", "Day20", "Day21", "Day22", "Day23", "Day24", "Day25", "Day26", "Day27", "Day28", "Day29", "Day30", "Day31" };
        DataSet dsShiftImport = new DataSet("Dst_ShiftAlloc");
        DataTable dtShiftImport = dsShiftImport.Tables.Add("Tbl_ShiftAlloc");
        foreach (var v in Columns)
        {
            dtShiftImport.Columns.Add(v);
        }
        aFile = new FileStream(fileInfo.FullName.ToString(), FileMode.Open);
        StreamReader sR = new StreamReader(aFile);
        str = sR.ReadLine();
        // The header is only counted, not compared by name. Any header with exactly 36
        // comma-separated fields is accepted, and a different count returns null after registering
        // an alert.
        head = str.Split(split);
        if (head.Length != dtShiftImport.Columns.Count)
        {
            Message = "<script language='javascript'>";
            Message += "ModeOfAllocation();";
            Message = Message + "alert('" + rm.GetString("Alert_ErrorinShiftImporting", ci) + "');";
            Message += "</script>";
            Page.RegisterStartupScript("Alert", Message);
            return null;
        }
        else
        {
            str = sR.ReadLine();
            head = null;
            // Fields are split on plain commas with no quote handling. A line with fewer than 36
            // fields leaves the trailing columns null, and a line with more makes Rows.Add throw.
            while (str != null)
            {
                head = str.Split(split);
                dtShiftImport.Rows.Add(head);
                str = sR.ReadLine();
            }
            // Off days are coded 1 for Sunday through 7 for Saturday. Every code except Sunday's
            // is followed by a comma, so Monday and Friday give "2,6,".
            string DaysOfWeekOff = string.Empty;
            if (ChbMonday.Checked)
                DaysOfWeekOff += "2,";
            if (ChbTuesday.Checked)
                DaysOfWeekOff += "3,";
            if (ChbWednesday.Checked)
                DaysOfWeekOff += "4,";
            if (ChbThuday.Checked)
                DaysOfWeekOff += "5,";
            if (ChbFriday.Checked)
                DaysOfWeekOff += "6,";
            if (ChbSaturday.Checked)
                DaysOfWeekOff += "7,";
            if (ChbSunday.Checked)
                DaysOfWeekOff += "1";

            StringWriter writer = new StringWriter();
            // The XML carries the dataset and table names Dst_ShiftAlloc and Tbl_ShiftAlloc,
            // together with the column names above.
            dsShiftImport.WriteXml(writer);
            String Sxml = Convert.ToString(writer);
            aFile.Dispose();
            return objShiftAllocation.EmployeeShiftAllcationImport(Sxml, DaysOfWeekOff, chkSkip.Checked);
        }
    }


    #endregion

    #region ShiftAllocation

    /// <summary>
    /// Writes the allocation in two steps. It first inserts one month record per month in the range
    /// for the non-overlapped employees, then, when any exist, updates each day's shift column and
    /// reprocesses attendance data for the range. Either step failing writes the exception to the
    /// response and sets gstrIsValid to "F".
    /// </summary>
    private void ShiftAllocation(int[] pattern, DateTime dtmStartDate, DateTime dtmToDate, int intStartDay, int PatternDaysCount)
    {
        try
        {

            StringWriter tadoc = new StringWriter();
            // Only rows not marked OverLapped go into the XML that every month insert receives.
            dtEmpDetails.DefaultView.RowFilter = "OverLapped=false";
            dtEmpDetails.DefaultView.ToTable().WriteXml(tadoc);

            // The month/year columns are added here, so this method can run only once per page
            // instance.
            dtMonthYear.TableName = "Table";
            dtMonthYear.Columns.Add("Month", typeof(int));
            dtMonthYear.Columns.Add("Year", typeof(int));

            // Lists every month touched by the range. For a start in month 11 of year Y and an end
            // in month 2 of Y+2, this gives months 11–12 of Y, 1–12 of Y+1 and 1–2 of Y+2.
            if (dtmStartDate.Year == dtmToDate.Year)
            {
                FillMonthYearForShiftAllocation(dtmStartDate.Month, dtmToDate.Month, dtmStartDate.Year);
            }
            else
            {
                int StartYear = dtmStartDate.Year;
                int EndYear = dtmToDate.Year;
                for (int Year = StartYear; Year <= EndYear; Year++)
                {
                    if (Year == StartYear)
                    {
                        FillMonthYearForShiftAllocation(dtmStartDate.Month, 12, Year);
                    }
                    else if (Year == EndYear)
                    {
                        FillMonthYearForShiftAllocation(1, dtmToDate.Month, Year);
                    }
                    else
                    {
                        FillMonthYearForShiftAllocation(1, 12, Year);
                    }
                }
            }
            foreach (DataRow dr in dtMonthYear.Rows)
            {
                // Each month's first day is built as "M/1/YYYY" and passed with a timestamp
                // formatted MM/dd/yyyy HH:mm:ss tt.
                string StartDate = Convert.ToInt16(dr["Month"]) + "/1/" + Convert.ToInt16(dr["Year"]);
                objShiftAllocation.InsertShiftAllocation(Convert.ToInt16(dr["Year"]), Convert.ToInt16(dr["Month"]), gintUserId, DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss tt"), StartDate, tadoc.ToString());
            }

        }
        catch (Exception ex)
        {
            Response.Write(ex.ToString());
            gstrIsValid = "F";
            // Returning here also skips the clean-up at the end, so the stored employee list stays
            // for another attempt.
            return;
        }

        try
        {
            if (IsUnOverlappedEmployeeExists == true)
            {
                // Quotes the overlapped ids for the NOT IN list: "A,B" becomes A','B, which the
                // surrounding quotes turn into 'A','B'. With no overlapped ids the list is ''.
                string strExcludedIds = strOverLappedEmployeeIds.ToString().Replace("'", "''").Replace(",", "','");
                int intLoginEmployeeId = Convert.ToInt32(Session["EmpAutoID"]);
                DataTable tt = new DataTable();
                string strUpdate;
                int LoopCount, intMonth, intYear;
                intMonth = 0;
                intYear = 0;
                LoopCount = 0;
                // Roster cycles always start at index 0. Pattern and plain-shift cycles start at
                // intStartDay - 1, matching OverLappedValidation.
                if (rbtnShiftRoaster.Checked == true)
                    LoopCount = 0;
                else LoopCount = intStartDay - 1;

                // One UPDATE is built per calendar month, setting a DayNShift column per date.
                // When the month changes, the previous statement is closed with its WHERE clause
                // and run. A range from day 30 of a 31-day month to day 2 of the next gives
                // Day30Shift and Day31Shift, then Day1Shift and Day2Shift.
                strUpdate = "UPDATE TA_Tbl_PermanentShiftAllocation SET ";
                for (DateTime dt = dtmStartDate; dt <= dtmToDate; dt = dt.AddDays(1))// Incremented by one 
                {
                    if (intMonth != dt.Month || intYear != dt.Year)
                    {
                        if (intMonth != 0 || intYear != 0)
                        {
                            strUpdate = strUpdate + " WHERE EmployeeId in (select EmpID from TA_Tbl_TempShiftAllocation where EmployeeId not in ('" + strExcludedIds + "') and LoginEmployeeId=" + intLoginEmployeeId + ") AND Year = " + intYear + " AND Month = " + intMonth + "";
                            objShiftAllocation.UpdateShiftAllocation(strUpdate);
                            strUpdate = "UPDATE TA_Tbl_PermanentShiftAllocation SET ";
                        }
                    }

                    intMonth = dt.Month;
                    intYear = dt.Year;

                    // The first column of a statement is added without a leading comma, and later
                    // ones with one.
                    if (strUpdate == "UPDATE TA_Tbl_PermanentShiftAllocation SET ")
                        strUpdate = strUpdate + "Day" + dt.Day + "Shift = " + pattern[LoopCount];
                    else
                        strUpdate = strUpdate + ",Day" + dt.Day + "Shift = " + pattern[LoopCount];

                    // The last date closes the final statement, which runs after the loop.
                    if (dt == dtmToDate)
                    {
                        strUpdate = strUpdate + " WHERE EmployeeId in (select EmpID from TA_Tbl_TempShiftAllocation where EmployeeId not in ('" + strExcludedIds + "') and LoginEmployeeId=" + intLoginEmployeeId + ") AND Year = " + intYear + " AND Month = " + intMonth + "";
                    }
                    // The cycle index wraps to 0 after PatternDaysCount - 1. A 7-entry cycle
                    // starting at 5 reads 5, 6, 0, 1 and so on.
                    if (LoopCount < PatternDaysCount - 1)
                    {
                        LoopCount = LoopCount + 1;
                    }
                    else if (LoopCount >= PatternDaysCount - 1)
                    {
                        LoopCount = 0;
                    }
                }
                objShiftAllocation.UpdateShiftAllocation(strUpdate);


                // After the day columns change, four reprocessing calls cover the same date range
                // for the login user.
                objShiftAllocation.ShiftAllocationReprocess_ProcessedData(dtmStartDate, dtmToDate, Session["EmpAutoID"].ToString());
                objShiftAllocation.ShiftAllocationReprocess_ClockDetails(dtmStartDate, dtmToDate, Session["EmpAutoID"].ToString());
                objShiftAllocation.ShiftAllocationReprocess_ManualEntry(dtmStartDate, dtmToDate, Session["EmpAutoID"].ToString());
                objShiftAllocation.ShiftAllocationReprocess_RawData(dtmStartDate, dtmToDate, Session["EmpAutoID"].ToString());
            }

        }
        catch (Exception ex)
        {
            Response.Write(ex.ToString());
            gstrIsValid = "F";
            return;
        }
        // Reached only when both steps succeeded; it clears this user's stored employee list and
        // the session copy.
        objShiftAllocation.DeleteEmpShiftDetails(gintUserId);
        Session["EmpDetails"] = null;
    }

    /// <summary>
    /// Adds one row per month from StartMonth to EndMonth inclusive, all for the given year. (3, 5,
    /// Y) adds months 3, 4 and 5. The first row is always added, so a start after the end still
    /// yields one row.
    /// </summary>
    private void FillMonthYearForShiftAllocation(int StartMonth, int EndMonth, int Year)
    {
        int flag = 1;
        while (flag == 1)
        {
            DataRow dr = dtMonthYear.NewRow();
            dr["Month"] = StartMonth;
            dr["Year"] = Year;
            dtMonthYear.Rows.Add(dr);

            StartMonth = StartMonth + 1;
            if (StartMonth > EndMonth)
            {
                flag = 0;
            }
        }
    }
    #endregion

    #region fillShiftRoasterddl
    /// <summary>
    /// Binds roster names and ids for the company, with tooltips, and rethrows any exception.
    /// </summary>
    private void fillShiftRoasterddl(int companyId)
    {
        DataSet ds = new DataSet();
        try
        {
            ds = objShiftAllocation.SelectShiftRoasterForShiftAllocation(companyId);
            ddlShiftRoaster.DataTextField = "ShiftRoaster_Name";
            ddlShiftRoaster.DataValueField = "ShiftRoaster_Id";
            ddlShiftRoaster.DataSource = ds;
            ddlShiftRoaster.DataBind();
            ds.Dispose();
            foreach (ListItem li in ddlShiftRoaster.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }

    }
    #endregion

    #region LoadStrings

    /// <summary>
    /// Sets every label, button, radio, grid header and list item text from resources for the given
    /// culture. It reads controls by position: grid columns 2 and 3, item 0 of each drop-down, and
    /// the weekly off-day items 0 to 6 in Monday-to-Sunday order, which ShiftPatternSequence relies
    /// on.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("Menu_Transactions_ShiftAllocation", ci);
        lblEmployeeCode.Text = rm.GetString("email_EmployeeId", ci);
        lbl_ActualPattern.Text = rm.GetString("ShiftAllocation_ActualPattern", ci);
        lbl_ScheduleFrom.Text = rm.GetString("ShiftAllocation_ScheduleFrom", ci);
        lbl_ScheduleTo.Text = rm.GetString("ShiftAllocation_ScheduleTo", ci);
        lbl_ShiftPattern.Text = rm.GetString("Masters_ShiftPattern", ci);
        lbl_StartDay.Text = rm.GetString("ShiftAllocation_StartDay", ci);
        lbl_SelectedEmployees.Text = rm.GetString("ShiftAllocation_SelectedEmployees", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        CustomValidator1.ErrorMessage = rm.GetString("Validator_ShiftAllocation_ScheduleFrom", ci);
        CustomValidator3.ErrorMessage = rm.GetString("Validator_ShiftAllocation_ScheduleTo", ci);
        lblShiftRoaster.Text = rm.GetString("UserGroups_ShiftRoaster", ci);
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_ShiftAllocationView.Text = "&nbsp;&nbsp;" + rm.GetString("btn_ShiftAllocationView", ci);
        rbtnShiftPattern.Text = rm.GetString("Masters_ShiftPattern", ci);
        rbtnShiftRoaster.Text = rm.GetString("Masters_ShiftRoster", ci);
        rbtnShifts.Text = rm.GetString("Menu_Reports_Shift", ci);
        grv_Employees.Columns[2].HeaderText = rm.GetString("email_EmployeeId", ci);
        grv_Employees.Columns[3].HeaderText = rm.GetString("email_EmployeeName", ci);
        lblShifts.Text = rm.GetString("Menu_Reports_Shift", ci);
        Label1.Text = lblWeeklyOffDays.Text = rm.GetString("ShiftAllocationWeeklyOffDays", ci);
        lstWeeklyOffDays.Items[0].Text = rm.GetString("Monday", ci);
        lstWeeklyOffDays.Items[1].Text = rm.GetString("Tuesday", ci);
        lstWeeklyOffDays.Items[2].Text = rm.GetString("Wednesday", ci);
        lstWeeklyOffDays.Items[3].Text = rm.GetString("Thursday", ci);
        lstWeeklyOffDays.Items[4].Text = rm.GetString("Friday", ci);
        lstWeeklyOffDays.Items[5].Text = rm.GetString("Saturday", ci);
        lstWeeklyOffDays.Items[6].Text = rm.GetString("Sunday", ci);
        ddlShifts.Items[0].Text = rm.GetString("Select", ci);
        ddl_Pattern.Items[0].Text = rm.GetString("Select", ci);
        ddl_StartDay.Items[0].Text = rm.GetString("Select", ci);
        ddlShiftRoaster.Items[0].Text = rm.GetString("Select", ci);
        lblLoading.Text = rm.GetString("ProgressBarText", ci);
        lblDataView.Text = rm.GetString("lblDataView", ci);
        lbl_Mandatory.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_Mandatory1.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lblSelectEmployee.Text = rm.GetString("Shift_SelectEmployee", ci);


        btn_Upload.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Upload", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Template.Text = "&nbsp;&nbsp;" + rm.GetString("strDownloadTemplate", ci);
        lblWeeklyOffDays.Text = rm.GetString("ShiftAllocationWeeklyOffDays", ci);
        lblImportFilePath.Text = rm.GetString("SelectFileImport", ci);
        lblMode.Text = rm.GetString("lbl_ModeofAllocation", ci);
        rbtnManual.Text = rm.GetString("rbtnManual", ci);
        rbtnImport.Text = rm.GetString("rbtnImport", ci);
        ChbMonday.Text = rm.GetString("Monday", ci);
        ChbTuesday.Text = rm.GetString("Tuesday", ci);
        ChbWednesday.Text = rm.GetString("Wednesday", ci);
        ChbThuday.Text = rm.GetString("Thursday", ci);
        ChbFriday.Text = rm.GetString("Friday", ci);
        ChbSaturday.Text = rm.GetString("Saturday", ci);
        ChbSunday.Text = rm.GetString("Sunday", ci);
        lblUnProcess.Text = rm.GetString("lbl_UnProcessedRecord", ci);
        grvImportDetails.Columns[0].Caption = rm.GetString("email_EmployeeId", ci);
        grvImportDetails.Columns[1].Caption = rm.GetString("PayrollProcess_Year", ci);
        grvImportDetails.Columns[2].Caption = rm.GetString("PayrollProcess_Month", ci);
        grvImportDetails.Columns[3].Caption = rm.GetString("TerminalDataType_RawDataFormat", ci);
        lblAllocationType.Text = rm.GetString("lbl_EmpSelectMode", ci);
        rbtnSingle.Text = rm.GetString("rbtn_EmployeeMaster_Single", ci);
        rbtnMultiple.Text = rm.GetString("rpt_Multiple", ci);
        lblEmployeeCode.Text = rm.GetString("email_EmployeeId", ci);
    }
    # endregion

    #region OverLappedValidation

    /// <summary>
    /// Returns a positive overlap value when the new range clashes with an existing permanent or
    /// temporary allocation next to it, and 0 otherwise. The range is widened by one day on each
    /// side to find the neighbouring shifts. The new first shift is checked against the existing
    /// start-side shift, then the new last shift against the existing end-side shift, and the first
    /// positive result wins.
    /// </summary>
    public int ConstructPermanentShiftAllocation(int EmployeeId, DateTime dtmStartDate, DateTime dtmToDate, int StartDateShiftId, int EndDateShiftId)
    {
        chkShiftAllocationExists = false;
        int ShiftOverLapping = 0;
        int CheckShiftEndDate = 0;
        int CheckShiftStartDate = 0;

        dtmStartDate = dtmStartDate.AddDays(-1);
        dtmToDate = dtmToDate.AddDays(1);
        DataSet dsShiftAllocation = new DataSet();
        dsShiftAllocation = objShiftAllocation.SelectPermanentTemporaryShiftDates(dtmStartDate, dtmToDate, EmployeeId.ToString());
        if (dsShiftAllocation.Tables[0].Rows.Count > 0)
        {
            // Temporary ids are read after permanent ones, so when both exist the temporary shift
            // is the one checked. A side with no id stays 0 and is still passed to the check if
            // the other side was found.
            if (dsShiftAllocation.Tables[0].Rows[0]["P_FromShiftId"] != null && dsShiftAllocation.Tables[0].Rows[0]["P_FromShiftId"].ToString() != string.Empty)
            {
                chkShiftAllocationExists = true;
                CheckShiftStartDate = Convert.ToInt32(dsShiftAllocation.Tables[0].Rows[0]["P_FromShiftId"]);
            }
            if (dsShiftAllocation.Tables[0].Rows[0]["P_ToShiftId"] != null && dsShiftAllocation.Tables[0].Rows[0]["P_ToShiftId"].ToString() != string.Empty)
            {
                chkShiftAllocationExists = true;
                CheckShiftEndDate = Convert.ToInt32(dsShiftAllocation.Tables[0].Rows[0]["P_ToShiftId"]);
            }

            if (dsShiftAllocation.Tables[0].Rows[0]["T_FromShiftId"] != null && dsShiftAllocation.Tables[0].Rows[0]["T_FromShiftId"].ToString() != string.Empty)
            {
                chkShiftAllocationExists = true;
                CheckShiftStartDate = Convert.ToInt32(dsShiftAllocation.Tables[0].Rows[0]["T_FromShiftId"]);
            }
            if (dsShiftAllocation.Tables[0].Rows[0]["T_ToShiftId"] != null && dsShiftAllocation.Tables[0].Rows[0]["T_ToShiftId"].ToString() != string.Empty)
            {
                chkShiftAllocationExists = true;
                CheckShiftEndDate = Convert.ToInt32(dsShiftAllocation.Tables[0].Rows[0]["T_ToShiftId"]);
            }

        }

        if (chkShiftAllocationExists == true)
        {
            int intChkShiftPatternOverLapping = 0;
            int intShiftPatternAddedOrEditedId = CheckShiftStartDate; //Shiftid in permanent or temporary shift assign data base
            int intCurrentShift = StartDateShiftId;
            // Argument order differs between the two checks: the earlier existing shift comes
            // first here, while at the end the new last shift comes first, so the earlier shift
            // leads in both.
            dsOverLapping = objShiftPatternOverLap.CheckShiftOverLapping(intShiftPatternAddedOrEditedId, intCurrentShift);
            if (dsOverLapping.Tables.Count > 0)
            {
                if (dsOverLapping.Tables[0].Rows.Count > 0)
                {
                    intChkShiftPatternOverLapping = Convert.ToInt32(dsOverLapping.Tables[0].Rows[0]["ShiftOverLapping"]);
                }
            }
            if (intChkShiftPatternOverLapping > 0)
            {
                return intChkShiftPatternOverLapping;
            }

            dsOverLapping.Tables.Clear();
            intShiftPatternAddedOrEditedId = EndDateShiftId;
            intCurrentShift = CheckShiftEndDate; //Shiftid in permanent or temporary shift assign data base
            dsOverLapping = objShiftPatternOverLap.CheckShiftOverLapping(intShiftPatternAddedOrEditedId, intCurrentShift);
            if (dsOverLapping.Tables.Count > 0)
            {
                if (dsOverLapping.Tables[0].Rows.Count > 0)
                {
                    intChkShiftPatternOverLapping = Convert.ToInt32(dsOverLapping.Tables[0].Rows[0]["ShiftOverLapping"]);
                }
            }
            if (intChkShiftPatternOverLapping > 0)
            {
                return intChkShiftPatternOverLapping;
            }
        }
        return 0;
    }

    /// <summary>
    /// Builds the shift-id array for one cycle of the chosen mode, finds the shifts on the first
    /// and last dates, and marks each row of dtEmpDetails as overlapped or not. dtEmpDetails must
    /// already hold the employee rows, and the OverLapped column is added here, so the method can
    /// run only once per request.
    /// </summary>
    public int[] OverLappedValidation(DateTime dtmStartDate, DateTime dtmToDate, int intStartDay)
    {
        int intStartShiftId = 0;
        int intEndShiftId = 0;
        int PatternCount = 0;
        int[] intPattern = new int[310];
        int ShiftOverLapping = 0;

        DataColumn dtColumn = new DataColumn("OverLapped", typeof(System.Boolean));

        dtEmpDetails.Columns.Add(dtColumn);

        if (rbtnShiftPattern.Checked || rbtnShifts.Checked == true)
        {
            DataTable dt_PatternSeq = new DataTable();


            // Plain shifts use a 7-day cycle. Pattern mode replaces this with the pattern's day
            // count and copies each row's id in order.
            PatternDaysCount = 7;
            if (rbtnShiftPattern.Checked == true)
            {
                ds_ShiftAllocdetails = objShiftAllocation.SelectShiftPattern_ShiftAllocDetails(int.Parse(ddl_Pattern.SelectedValue));
                dt_PatternSeq = ds_ShiftAllocdetails.Tables[0];
                PatternDaysCount = dt_PatternSeq.Rows.Count;
                for (int Look = 0; Look < PatternDaysCount; Look++)
                {
                    intPattern[Look] = int.Parse(dt_PatternSeq.Rows[Look]["id"].ToString());
                }
            }
            else if (rbtnShifts.Checked == true)
            {
                intPattern = ShiftPatternSequence();
            }
            // PatternCount stays 0 in roster mode, so rosters always start at their first day.
            PatternCount = intStartDay - 1;
        }
        else if (rbtnShiftRoaster.Checked == true)
        {
            #region ShiftRoaster
            // Concatenates the days of each pattern named in the roster's Pattern1..PatternN
            // columns into one array, with PatternDaysCount growing by each pattern's Shift_days.
            int iLook = 0;
            DataSet dsShiftRoster = objShiftRoaster.SelectShiftRoasterById(Convert.ToInt16(ddlShiftRoaster.SelectedValue));

            foreach (DataRow dr in dsShiftRoster.Tables[0].Rows)
            {
                int Nor = int.Parse(dr["NumberOfPatterns"].ToString());
                string Name = string.Empty;


                for (int i = 1; i <= Nor; i++)
                {
                    Name = "Pattern" + i;

                    ds_ShiftPattern = objShiftAllocation.Shiftpattern(Convert.ToInt16(dr[Name].ToString()));

                    foreach (DataRow dr1 in ds_ShiftPattern.Tables[0].Rows)
                    {
                        int NO_Ofdays = int.Parse(dr1["Shift_days"].ToString());
                        string Name1 = string.Empty;
                        PatternDaysCount = PatternDaysCount + NO_Ofdays;
                        for (int j = 1; j <= NO_Ofdays; j++)
                        {
                            Name1 = "Day" + j + "_Shift";
                            intPattern[iLook] = Convert.ToInt16((dr1[Name1].ToString()));
                            // The index stops at the last filled slot and the step after each
                            // pattern moves past it. With patterns of 3 and 2 days, slots 0–2 and
                            // then 3–4 are filled, and the total is 5.
                            if ((iLook + 1) != (PatternDaysCount))
                            {
                                iLook++;
                            }
                        }
                    }
                    iLook++;
                }
            }
            #endregion
        }

        int FirstShift = 0;
        int LastShift = 0;

        // Walks the cycle over every date so the shift on the last date is right. For a 7-entry
        // cycle starting at index 2 over 10 days, the first shift is at index 2 and the last at (2
        // + 9) mod 7 = 4.
        for (DateTime dt = dtmStartDate; dt <= dtmToDate; dt = dt.AddDays(1))// Incremented by one 
        {
            if (dt == dtmStartDate)
            {
                FirstShift = intPattern[PatternCount];
            }
            if (dt == dtmToDate)
            {
                LastShift = intPattern[PatternCount];
            }
            if (PatternCount < PatternDaysCount - 1)
            {
                PatternCount = PatternCount + 1;
            }
            else if (PatternCount >= PatternDaysCount - 1)
            {
                PatternCount = 0;
            }
        }

        // Each employee is checked separately against the same first and last shifts. Overlapped
        // ones are added to strOverLappedEmployeeIds and left out of the allocation.
        foreach (DataRow drd in dtEmpDetails.Rows)
        {
            ShiftOverLapping = ConstructPermanentShiftAllocation(Convert.ToInt32(drd["EmpID"]), dtmStartDate, dtmToDate, FirstShift, LastShift);

            if (ShiftOverLapping > 0)
            {
                drd["OverLapped"] = "True";
                if (strOverLappedEmployeeIds.ToString() == string.Empty)
                {
                    strOverLappedEmployeeIds.Append(drd["EmployeeId"].ToString());
                }
                else
                {
                    strOverLappedEmployeeIds.Append("," + drd["EmployeeId"].ToString());
                }
            }
            else
            {
                drd["OverLapped"] = "False";
            }
        }
        return intPattern;

    }
    #endregion

    #region btn_Save_Click
    /// <summary>
    /// Validates the form, blocks ranges that start before the current accounting year, checks the
    /// dates for the chosen mode and then runs validation and allocation. Afterwards it registers
    /// an alert matching the overlap outcome, which reloads the page.
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        lblError.Text = string.Empty;
        // The custom validators are run explicitly, so a past start or end date stops the save
        // before anything else.
        CustomValidator1.Validate();
        CustomValidator3.Validate();
        if (!CustomValidator1.IsValid || !CustomValidator3.IsValid)
        {
            return;
        }

        TimeSpan span;
        span = new TimeSpan();
        gstrDateFormat = Session["MDateFormat"].ToString();
        strStartDate = objcls_Common.DateConvertion(gstrDateFormat, txt_StartDate.Text);
        strToDate = objcls_Common.DateConvertion(gstrDateFormat, txt_ToDate.Text);
        // The year bounds were formatted with MDateFormat in Page_Load and are converted back here
        // so Convert.ToDateTime can read them.
        strYearStartDate = objcls_Common.DateConvertion(gstrDateFormat, strYearStartDate);
        strYearEndDate = objcls_Common.DateConvertion(gstrDateFormat, strYearEndDate);
        // Must follow the assignment of strStartDate and strToDate, which the demo check reads.
        CheckLicense();
        int intStartDay = 0;

        DateTime dtPreviousYear = new DateTime();
        // Rejects a start on or before the day before the year start. If the year starts on the
        // 1st, a start on the previous day gives Days 0 and is refused, while a start on the 1st
        // gives -1 and is allowed.
        dtPreviousYear = Convert.ToDateTime(strYearStartDate).AddDays(-1);
        TimeSpan spanYear = dtPreviousYear.Subtract(Convert.ToDateTime(strStartDate));
        int intPreviousYear = spanYear.Days;
        string strMessage = string.Empty;
        if (intPreviousYear >= 0)
        {
            strAlert = string.Empty;
            strAlert = "alert('" + rm.GetString("Alert_ShiftallocationisnotallowedforPreviousyearsetting", ci) + "')";

            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, true);
            return;
        }
        #region Validation
        if (rbtnShiftPattern.Checked == true)
        {
            // Each mode refuses ranges longer than 730 days. It then needs at least one employee
            // in the grid and both dates present and at least 10 characters long.
            span = DateTime.Parse(strToDate).Subtract(DateTime.Parse(strStartDate));
            if (span.Days > 730)
            {
                strAlert = string.Empty;
                strAlert = "alert('" + rm.GetString("Msg_Shiftpatterncannotbeappliedformorethanyears", ci) + "')";

                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, true);
                return;
            }
            if (grv_Employees.Rows.Count == 0)
            {
                lblError.Text = rm.GetString("Alert_ClickAddButtontoselectEmployeesforShiftAllocation", ci);
                btn_Add.Focus();
                gstrIsValid = "F";
                return;
            }
            if (txt_StartDate.Text == "")
            {
                lblError.Text = rm.GetString("Alert_ScheduleFromcannotbeEmpty", ci);
                gstrIsValid = "F";
                return;
            }
            if (txt_ToDate.Text == "")
            {
                lblError.Text = rm.GetString("Alert_ScheduleFromcannotbeEmpty", ci);
                gstrIsValid = "F";
                return;
            }
            if (txt_StartDate.Text.Length < 10)
            {
                lblError.Text = rm.GetString("Alert_InvalidScheduleFromDate", ci);
                gstrIsValid = "F";
                return;
            }
            if (txt_ToDate.Text.Length < 10)
            {
                lblError.Text = rm.GetString("Alert_InvalidScheduleToDate", ci);
                gstrIsValid = "F";
                return;
            }
            // In pattern mode the start day is the chosen 1-based position in the pattern. Roster
            // mode leaves it at 0, and plain-shift mode derives it from the start weekday.
            intStartDay = int.Parse(ddl_StartDay.SelectedValue);
        }
        else if (rbtnShiftRoaster.Checked == true)
        {
            span = DateTime.Parse(strToDate).Subtract(DateTime.Parse(strStartDate));
            if (span.Days > 730)
            {
                strAlert = string.Empty;
                strAlert = "alert('" + rm.GetString("Msg_Shiftrostercannotbeappliedformorethanyears", ci) + "')";

                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, true);
                return;
            }
            if (grv_Employees.Rows.Count == 0)
            {
                lblError.Text = rm.GetString("Alert_ClickAddButtontoselectEmployeesforShiftAllocation", ci);
                btn_Add.Focus();
                gstrIsValid = "F";
                return;
            }
            if (txt_StartDate.Text == "")
            {
                lblError.Text = rm.GetString("Alert_ScheduleFromcannotbeEmpty", ci);
                gstrIsValid = "F";
                return;
            }
            if (txt_ToDate.Text == "")
            {
                lblError.Text = rm.GetString("Alert_ScheduleFromcannotbeEmpty", ci);
                gstrIsValid = "F";
                return;
            }
            if (txt_StartDate.Text.Length < 10)
            {
                lblError.Text = rm.GetString("Alert_InvalidScheduleFromDate", ci);
                gstrIsValid = "F";
                return;
            }
            if (txt_ToDate.Text.Length < 10)
            {
                lblError.Text = rm.GetString("Alert_InvalidScheduleToDate", ci);
                gstrIsValid = "F";
                return;
            }
        }
        else if (rbtnShifts.Checked == true)
        {
            span = DateTime.Parse(strToDate).Subtract(DateTime.Parse(strStartDate));
            if (span.Days > 730)
            {
                strAlert = string.Empty;
                strAlert = "alert('" + rm.GetString("Alert_Shiftcannotbeallocatedformorethanyears", ci) + "')";

                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, true);
                return;
            }
            if (grv_Employees.Rows.Count == 0)
            {
                lblError.Text = rm.GetString("Alert_ClickAddButtontoselectEmployeesforShiftAllocation", ci);
                btn_Add.Focus();
                gstrIsValid = "F";
                return;
            }
            if (txt_StartDate.Text == "")
            {
                lblError.Text = rm.GetString("Alert_ScheduleFromcannotbeEmpty", ci);
                gstrIsValid = "F";
                return;
            }
            if (txt_ToDate.Text == "")
            {
                lblError.Text = rm.GetString("Alert_ScheduleFromcannotbeEmpty", ci);
                gstrIsValid = "F";
                return;
            }
            if (txt_StartDate.Text.Length < 10)
            {
                lblError.Text = rm.GetString("Alert_InvalidScheduleFromDate", ci);
                gstrIsValid = "F";
                return;
            }
            if (txt_ToDate.Text.Length < 10)
            {
                lblError.Text = rm.GetString("Alert_InvalidScheduleToDate", ci);
                gstrIsValid = "F";
                return;
            }
            intStartDay = getStartDay();
        }
        #endregion
        gstrDateFormat = Session["MDateFormat"].ToString();
        strStartDate = objcls_Common.DateConvertion(gstrDateFormat, txt_StartDate.Text);
        strToDate = objcls_Common.DateConvertion(gstrDateFormat, txt_ToDate.Text);


        DateTime dtFromDate = DateTime.Parse(strStartDate);
        DateTime dtTodate = DateTime.Parse(strToDate);
        // An end date before the start date registers an alert and marks the save invalid without
        // writing anything.
        int i = dtTodate.CompareTo(dtFromDate);
        if (i < 0)
        {
            strAlert = string.Empty;
            strAlert = "alert('" + rm.GetString("Msg_ScheduleFromDateshouldbelesserthantheScheduleToDate", ci) + "')";

            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, true);
            gstrIsValid = "F";
        }
        else
        {
            // The employee rows are reloaded so OverLappedValidation can mark them, and the
            // unfiltered count after marking decides whether any employee will be allocated.
            ds = objShiftAllocation.SelectEmployeeDetails(gintUserId);
            dtEmpDetails = ds.Tables[0];
            int[] pattern = OverLappedValidation(dtFromDate, dtTodate, intStartDay);
            dtEmpDetails.DefaultView.RowFilter = "OverLapped=false";
            if (dtEmpDetails.DefaultView.ToTable().Rows.Count > 0)
            {
                IsUnOverlappedEmployeeExists = true;
            }

            // ShiftAllocation runs even when every employee overlapped. In that case only the
            // month inserts run, with an empty employee set.
            ShiftAllocation(pattern, dtFromDate, dtTodate, intStartDay, PatternDaysCount);
            if (rbtnShifts.Checked == true)
            {
                if (gstrIsValid == "T")
                {
                    strMessage = "<script language='javascript' type='text/javascript'>";
                    // The three cases are: all selected employees overlapped, some overlapped, or
                    // none overlapped. Each alert reloads the add page, and overlapped ids are
                    // appended to the message.
                    if ((strOverLappedEmployeeIds.ToString() != string.Empty) && (IsUnOverlappedEmployeeExists == false))
                        strMessage += "alert('" + rm.GetString("Alert_ShiftnotallocatedforemployeewithShiftOverLapping", ci) + " " + strOverLappedEmployeeIds + "');location.replace('TA_UI_Transaction_ShiftAllocationadd.aspx');";
                    else if ((strOverLappedEmployeeIds.ToString() != string.Empty) && (IsUnOverlappedEmployeeExists == true))
                        strMessage += "alert('" + rm.GetString("Alert_ShiftAllocatedSuccessfullyExceptEmployeewithShiftOverLapping", ci) + " " + strOverLappedEmployeeIds + "');location.replace('TA_UI_Transaction_ShiftAllocationadd.aspx');";
                    else if ((strOverLappedEmployeeIds.ToString() == string.Empty) && (IsUnOverlappedEmployeeExists == true))
                        strMessage = strMessage + "alert('" + rm.GetString("Alert_ShiftAllocatedSuccessfully", ci) + "');location.replace('TA_UI_Transaction_ShiftAllocationadd.aspx');";
                    strMessage += " </script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage, false);
                    txt_StartDate.Text = string.Empty;
                    txt_ToDate.Text = string.Empty;
                }
                else
                {
                    return;
                }
            }
            else if (rbtnShiftRoaster.Checked == true)
            {
                if (gstrIsValid == "T")
                {
                    strMessage = "<script language='javascript' type='text/javascript'>";
                    if ((strOverLappedEmployeeIds.ToString() != string.Empty) && (IsUnOverlappedEmployeeExists == false))
                        strMessage += "alert('" + rm.GetString("Alert_ShiftRosterNotAllocatedEmployeewithShiftOverLapping", ci) + " " + strOverLappedEmployeeIds + "');location.replace('TA_UI_Transaction_ShiftAllocationadd.aspx');";
                    else if ((strOverLappedEmployeeIds.ToString() != string.Empty) && (IsUnOverlappedEmployeeExists == true))
                        strMessage += "alert('" + rm.GetString("Alert_ShiftRosterAllocatedSuccessfullyExceptEmployeewithShiftOverLapping", ci) + " " + strOverLappedEmployeeIds + "');location.replace('TA_UI_Transaction_ShiftAllocationadd.aspx');";
                    else if ((strOverLappedEmployeeIds.ToString() == string.Empty) && (IsUnOverlappedEmployeeExists == true))
                        strMessage = strMessage + "alert('" + rm.GetString("Alert_ShiftRosterAllocatedSuccessfully", ci) + "');location.replace('TA_UI_Transaction_ShiftAllocationadd.aspx');";
                    strMessage += " </script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage, false);
                    txt_StartDate.Text = string.Empty;
                    txt_ToDate.Text = string.Empty;
                }
                else
                {
                    return;
                }

            }
            else if (rbtnShiftPattern.Checked == true)
            {
                if (gstrIsValid == "T")
                {
                    strMessage = "<script language='javascript' type='text/javascript'>";
                    if ((strOverLappedEmployeeIds.ToString() != string.Empty) && (IsUnOverlappedEmployeeExists == false))
                        strMessage += "alert('" + rm.GetString("Alert_ShiftnotallocatedforemployeewithShiftOverLapping", ci) + " " + strOverLappedEmployeeIds + "');location.replace('TA_UI_Transaction_ShiftAllocationadd.aspx');";
                    else if ((strOverLappedEmployeeIds.ToString() != string.Empty) && (IsUnOverlappedEmployeeExists == true))
                        strMessage += "alert('" + rm.GetString("Alert_ShiftAllocatedSuccessfullyExceptEmployeewithShiftOverLapping", ci) + " " + strOverLappedEmployeeIds + "');location.replace('TA_UI_Transaction_ShiftAllocationadd.aspx');";
                    else if ((strOverLappedEmployeeIds.ToString() == string.Empty) && (IsUnOverlappedEmployeeExists == true))
                        strMessage = strMessage + "alert('" + rm.GetString("Alert_ShiftAllocatedSuccessfully", ci) + "');location.replace('TA_UI_Transaction_ShiftAllocationadd.aspx');";
                    strMessage += " </script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage, false);
                    txt_StartDate.Text = string.Empty;
                    txt_ToDate.Text = string.Empty;
                }
                else
                {
                    return;
                }
            }
            #region previousShiftallocationvariablessetting
            // Stores the single/multiple choice so Page_Load restores it after the reload.
            if (rbtnMultiple.Checked == true)
            {
                Session["ISSingleorMultiple"] = "IsMultiple";
            }
            else
            {
                Session["ISSingleorMultiple"] = "IsSingle";
            }
            #endregion
        }
    }
    #endregion

    #region btn_Add_Click
    protected void btn_Add_Click(object sender, EventArgs e)
    {
    }
    #endregion

    #region btnTemplate_Click
    /// <summary>
    /// Sends the template CSV from the Uploads folder as an attachment. Flush, SuppressContent and
    /// CompleteRequest end the response so no page markup follows the file bytes.
    /// </summary>
    protected void btnTemplate_Click(object sender, EventArgs e)
    {
        try
        {
            string strPath1 = Server.MapPath(@"Uploads/Shift_Allocation_Import_Template.csv");

            byte[] data1 = File.ReadAllBytes(strPath1);

            Response.Clear();

            Response.AddHeader("Content-Type", "application/Excel");

            Response.AddHeader("Content-Disposition", "attachment;filename=Shift_Allocation_Import.csv");

            Response.BinaryWrite(data1);

            Response.Flush();
            Response.SuppressContent = true;
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    #endregion

    #region btn_btn_Upload

    /// <summary>
    /// Saves the uploaded file to Uploads under its own name, imports it and shows the result in
    /// the import block. The saved file is deleted and the stream disposed in finally, whatever the
    /// outcome.
    /// </summary>
    protected void btn_btn_Upload(object sender, EventArgs e)
    {
        string strMessage = string.Empty;
        try
        {
            if (fup_ShiftImport.HasFile)
            {
                string strFileName = Path.GetFileName(fup_ShiftImport.FileName);
                string FileExtension = Path.GetExtension(strFileName);
                // The extension is compared exactly, so only a lower-case .csv is accepted.
                if (FileExtension == ".csv")
                {
                    string filename = Server.MapPath(@"Uploads");
                    FileInfo fileInfo = new FileInfo(Path.Combine(filename, strFileName));
                    fup_ShiftImport.SaveAs(fileInfo.FullName);
                    // Import runs only when the saved file's length equals the posted length.
                    if (fup_ShiftImport.PostedFile.ContentLength == fileInfo.Length)
                    {
                        DataSet dtResults = ImportShiftData(fileInfo);
                        if (dtResults.Tables.Count > 0)
                        {
                            // A result with an Employee_Id column is treated as a list of rows not
                            // processed. It is kept in session, shown in the grid and reported as
                            // not successful.
                            if (dtResults.Tables[0].Columns.Contains("Employee_Id"))
                            {
                                divImport.Style.Add("display", "block");
                                divManual.Style.Add("display", "none");
                                Session["ShiftAllocaData"] = dtResults;
                                grvImportDetails.DataSource = dtResults;
                                grvImportDetails.DataBind();
                                strMessage = "<script language='javascript'>";
                                strMessage += "ModeOfAllocation();";
                                strMessage = strMessage + "alert('" + rm.GetString("Alert_ImportNotSuccessed", ci) + "');";
                                strMessage += "</script>";
                                Page.RegisterStartupScript("Alert", strMessage);

                            }
                            else
                            {
                                divImport.Style.Add("display", "block");
                                divManual.Style.Add("display", "none");
                                grvImportDetails.DataSource = null;
                                grvImportDetails.DataBind();
                                String strResult = Convert.ToString(dtResults.Tables[0].Rows[0]["Message"]);
                                strMessage = "<script language='javascript'>";
                                strMessage += "ModeOfAllocation();";
                                // Otherwise the first row's Message decides the alert: text
                                // containing "Msg:" counts as success.
                                strMessage = strMessage + "alert('" + rm.GetString(strResult.Contains("Msg:") ? "Alert_ImportSuccessed" : "Alert_ImportNotSuccessed", ci) + "');";
                                strMessage += "</script>";
                                Page.RegisterStartupScript("Alert", strMessage);
                            }
                        }

                    }
                    else
                    {
                        divImport.Style.Add("display", "block");
                        divManual.Style.Add("display", "none");
                        strMessage = "<script language='javascript'>";
                        strMessage += "ModeOfAllocation();";
                        strMessage = strMessage + "alert('" + rm.GetString("Alert_ErrorinShiftImporting", ci) + "');";
                        strMessage += "</script>";
                        Page.RegisterStartupScript("Alert", strMessage);

                    }

                }
                else
                {
                    divImport.Style.Add("display", "block");
                    divManual.Style.Add("display", "none");
                    strMessage = "<script language='javascript'>";
                    strMessage += "ModeOfAllocation();";
                    strMessage = strMessage + "alert('" + rm.GetString("Alert_TheUploadedfileisnotCsvfile", ci) + "');";
                    strMessage += "</script>";
                    Page.RegisterStartupScript("Alert", strMessage);
                }

            }
            else
            {
                divImport.Style.Add("display", "block");
                divManual.Style.Add("display", "none");
                strMessage = "<script language='javascript'>";
                strMessage += "ModeOfAllocation();";
                strMessage = strMessage + "alert('" + rm.GetString("Alert_Youhavenotspecifiedafile", ci) + "');";
                strMessage += "</script>";
                Page.RegisterStartupScript("Alert", strMessage);
            }
        }
        catch (Exception exc)
        {
            divImport.Style.Add("display", "block");
            divManual.Style.Add("display", "none");
            String strError = Convert.ToString(exc.Message);
            strMessage = "<script language='javascript' type='text/javascript'>";
            strMessage += "ModeOfAllocation();";
            // Line breaks are stripped from the exception message so it fits in one JavaScript
            // alert string.
            strMessage = strMessage + "alert('" + strError.Replace("\r", "").Replace("\n", "") + "');";
            strMessage += "</script>";
            Page.RegisterStartupScript("Alert", strMessage);
            if (aFile != null) aFile.Dispose();

        }
        finally
        {
            try
            {
                if (fup_ShiftImport.HasFile)
                {
                    // Deletion errors are swallowed, so a locked or missing file does not hide the
                    // result alert.
                    String filepath = Path.Combine(Convert.ToString(Server.MapPath(@"Uploads")), Path.GetFileName(fup_ShiftImport.FileName));
                    File.Delete(filepath);
                }
            }
            catch (Exception)
            {
            }
            if (aFile != null) aFile.Dispose();
        }
    }
    #endregion

    #region btn_Cancel_Click
    /// <summary>
    /// Clears this user's stored employee list and the session copy before returning to the
    /// allocation list page.
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        objShiftAllocation.DeleteEmpShiftDetails(gintUserId);
        Session["EmpDetails"] = null;
        Response.Redirect("TA_UI_Transaction_ShiftAllocation.aspx");
    }
    #endregion

    #region ddl_Pattern_SelectedIndexChanged
    /// <summary>
    /// A real pattern fills the start-day list and the pattern preview. The Select choice resets
    /// the start-day list to one item whose value ends up as "0" and clears the preview.
    /// </summary>
    protected void ddl_Pattern_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddl_Pattern.SelectedValue != "-Select-")
        {
            int PatternID = Convert.ToInt32(ddl_Pattern.SelectedValue);
            fillStartDayddl(PatternID);
        }
        else
        {
            ddl_StartDay.Items.Clear();
            ListItem ddlitem = new ListItem();
            ddlitem.Value = "-Select-";
            ddlitem.Text = rm.GetString("Select", ci);
            ddl_StartDay.Items.Insert(0, ddlitem);
            ddl_StartDay.Items[0].Value = "0";
            lbl_Pattern.Text = string.Empty;

        }
    }
    #endregion

    #region grv_Employees_PageIndexChanging
    /// <summary>
    /// The grid is not kept in ViewState between pages here, so it is rebound after the page index
    /// changes.
    /// </summary>
    protected void grv_Employees_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grv_Employees.PageIndex = e.NewPageIndex;
        fillEmployee();
    }
    #endregion

    #region grv_Employees_RowDeleting
    /// <summary>
    /// The row's hidden labels give the employee auto id and the login employee id for the delete,
    /// and the grid is then rebound.
    /// </summary>
    protected void grv_Employees_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        Label lbl_EmpAutoId = (Label)grv_Employees.Rows[e.RowIndex].FindControl("lbl_EmpAutoId");
        Label lbl_LoginEmployeeId = (Label)grv_Employees.Rows[e.RowIndex].FindControl("lbl_LoginEmployeeId");
        objShiftAllocation.DeleteEmpDetails(Convert.ToInt32(lbl_EmpAutoId.Text), Convert.ToInt32(lbl_LoginEmployeeId.Text));
        fillEmployee();
    }
    #endregion

    #region grv_Employees_RowDataBound
    /// <summary>
    /// Cell 0's first control is the delete link. Its text is localized only while it still reads
    /// "Delete", and the cell border is whitened in data and header rows.
    /// </summary>
    protected void grv_Employees_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton oTxt = new LinkButton();
            oTxt = (LinkButton)e.Row.Cells[0].Controls[0];
            e.Row.Cells[0].BorderColor = System.Drawing.Color.White;
            if (oTxt.Text == "Delete")
            {
                oTxt.Text = rm.GetString("btn_Delete", ci);
            }
        }
        if (e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[0].BorderColor = System.Drawing.Color.White;
        }
    }
    #endregion

    #region ShiftpatternAllocation
    private void ShiftpatternAllocation()
    {
        if (Page.IsValid)
        {
        }
    }
    #endregion

    #region SimpleShiftAllocation
    private void SimpleShiftAllocation()
    {
        if (Page.IsValid)
        {
        }
    }
    #endregion

    #region ShiftroasterAllocation
    /// <summary>
    /// Loads this user's employee rows into ds_Empdetails, the table that
    /// OverLappedValidationRoster marks.
    /// </summary>
    private void ShiftroasterAllocation()
    {
        ds_Empdetails = objShiftAllocation.SelectEmployeeDetails(gintUserId);
        AllocateRoster(ds_Empdetails);
    }
    #endregion

    #region PatternAllocation
    #region OverLappedValidation

    /// <summary>
    /// Same first- and last-shift search as the pattern and plain-shift part of
    /// OverLappedValidation, but with a local cycle length. It adds the OverLapped column to
    /// dtEmpDetails yet marks the rows of ds.Tables[0], so both must refer to the same table, as
    /// btn_Save_Click arranges.
    /// </summary>
    public void OverLappedValidationShiftPattern(DateTime dtmStartDate, DateTime dtmToDate, int intStartDay)
    {
        int intStartShiftId = 0;
        int intEndShiftId = 0;
        int ShiftOverLapping = 0;

        DataColumn dtColumn = new DataColumn("OverLapped", typeof(System.Boolean));
        dtEmpDetails.Columns.Add(dtColumn);

        DataTable dt_PatternSeq = new DataTable();
        int[] intPattern = new int[31];

        int PatternDaysCount = 7;
        if (rbtnShiftPattern.Checked == true)
        {
            ds_ShiftAllocdetails = objShiftAllocation.SelectShiftPattern_ShiftAllocDetails(int.Parse(ddl_Pattern.SelectedValue));
            dt_PatternSeq = ds_ShiftAllocdetails.Tables[0];
            PatternDaysCount = dt_PatternSeq.Rows.Count;
            for (int Look = 0; Look < PatternDaysCount; Look++)
            {
                intPattern[Look] = int.Parse(dt_PatternSeq.Rows[Look]["id"].ToString());
            }
        }
        else if (rbtnShifts.Checked == true)
        {
            intPattern = ShiftPatternSequence();
        }
        int PatternCount = intStartDay - 1;

        int FirstShift = 0;
        int LastShift = 0;

        for (DateTime dt = dtmStartDate; dt <= dtmToDate; dt = dt.AddDays(1))// Incremented by one 
        {
            if (dt == dtmStartDate)
            {
                FirstShift = intPattern[PatternCount];
            }
            if (dt == dtmToDate)
            {
                LastShift = intPattern[PatternCount];
            }
            if (PatternCount < PatternDaysCount - 1)
            {
                PatternCount = PatternCount + 1;
            }
            else if (PatternCount >= PatternDaysCount - 1)
            {
                PatternCount = 0;
            }
        }

        foreach (DataRow drd in ds.Tables[0].Rows)
        {
            ShiftOverLapping = ConstructPermanentShiftAllocation(Convert.ToInt32(drd["EmpID"]), dtmStartDate, dtmToDate, FirstShift, LastShift);

            if (ShiftOverLapping > 0)
            {
                drd["OverLapped"] = "True";
                if (strOverLappedEmployeeIds.ToString() == string.Empty)
                {
                    strOverLappedEmployeeIds.Append(drd["EmployeeId"].ToString());
                }
                else
                {
                    strOverLappedEmployeeIds.Append("," + drd["EmployeeId"].ToString());
                }
            }
            else
            {
                drd["OverLapped"] = "False";
            }
        }
    }


    #endregion
    #region ShiftroasterAllocation

    private void AllocateRoster(DataSet dsEmployee)
    {
    }

    #endregion
    #region OverLappedValidation

    /// <summary>
    /// Roster-only version of the overlap marking, always starting at the roster's first day. It
    /// adds the column to dtEmpDetails but marks ds_Empdetails rows, so those must be the same
    /// table before it is called.
    /// </summary>
    public void OverLappedValidationRoster(DateTime dtmStartDate, DateTime dtmToDate)
    {
        int intStartShiftId = 0;
        int intEndShiftId = 0;
        int ShiftOverLapping = 0;
        int[] intPattern = new int[310];

        int intTotalPatternDaysCount = 0;
        int intPatternCount = 0;

        DataColumn dtColumn = new DataColumn("OverLapped", typeof(System.Boolean));
        dtEmpDetails.Columns.Add(dtColumn);

        DataSet dsShiftRoster = objShiftRoaster.SelectShiftRoasterById(Convert.ToInt16(ddlShiftRoaster.SelectedValue));

        foreach (DataRow dr in dsShiftRoster.Tables[0].Rows)
        {
            int NOP = int.Parse(dr["NumberOfPatterns"].ToString());
            string Name = string.Empty;


            for (int i = 1; i <= NOP; i++)
            {
                Name = "Pattern" + i;

                ds_ShiftPattern = objShiftAllocation.Shiftpattern(Convert.ToInt16(dr[Name].ToString()));

                foreach (DataRow dr1 in ds_ShiftPattern.Tables[0].Rows)
                {
                    int NO_Ofdays = int.Parse(dr1["Shift_days"].ToString());
                    string Name1 = string.Empty;
                    intTotalPatternDaysCount = intTotalPatternDaysCount + NO_Ofdays;

                    for (int j = 1; j <= NO_Ofdays; j++)
                    {
                        Name1 = "Day" + j + "_Shift";
                        intPattern[intPatternCount] = Convert.ToInt16((dr1[Name1].ToString()));
                        // The same index stepping as in OverLappedValidation keeps consecutive
                        // patterns contiguous in intPattern.
                        if ((intPatternCount + 1) != (intTotalPatternDaysCount))
                        {
                            intPatternCount++;
                        }
                    }
                }
                intPatternCount++;
            }
        }

        int PatternCount = 0;
        int FirstShift = 0;
        int LastShift = 0;

        for (DateTime dt = dtmStartDate; dt <= dtmToDate; dt = dt.AddDays(1))// Incremented by one 
        {
            if (dt == dtmStartDate)
            {
                FirstShift = intPattern[PatternCount];
            }
            if (dt == dtmToDate)
            {
                LastShift = intPattern[PatternCount];
            }
            if (PatternCount < intTotalPatternDaysCount - 1)
            {
                PatternCount = PatternCount + 1;
            }
            else if (PatternCount >= intTotalPatternDaysCount - 1)
            {
                PatternCount = 0;
            }
        }

        foreach (DataRow drd in ds_Empdetails.Tables[0].Rows)
        {
            ShiftOverLapping = ConstructPermanentShiftAllocation(Convert.ToInt32(drd["EmpID"]), dtmStartDate, dtmToDate, FirstShift, LastShift);

            if (ShiftOverLapping > 0)
            {
                drd["OverLapped"] = "True";
                if (strOverLappedEmployeeIds.ToString() == string.Empty)
                {
                    strOverLappedEmployeeIds.Append(drd["EmployeeId"].ToString());
                }
                else
                {
                    strOverLappedEmployeeIds.Append("," + drd["EmployeeId"].ToString());
                }
            }
            else
            {
                drd["OverLapped"] = "False";
            }
        }
    }
    #endregion
    #endregion
}
