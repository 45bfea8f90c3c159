/*
 * Works out how many leave days an employee is asking for between two dates and writes the result,
 * or a plain-text rejection token, straight to the response. Page_Load reads the dates, sessions,
 * leave type and employee from the query string and session. It then runs a fixed chain of checks:
 * date order, year setting, joining date, applicable-after days, application year, leave policy
 * and shift allocation. Each failed check clears the response, writes a token and calls
 * Response.End, which ends the request, so later checks run only if earlier ones pass.
 * CalculateNumberOfDaysApplied then adjusts the count using the weekly-off and holiday helpers,
 * which share the parsed dates, employee code and swipe card number held in fields.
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
using DataAccessLayer;

public class Transactions_NumberofDaysCount : Base.BasePage
{
    protected HtmlForm form1;
    /// <summary>
    /// Holds the session value DaysForSuccessive, used to extend the year-setting end date so a
    /// range may run that many days past it.
    /// </summary>
    int SuccessiveDays = 0;
    /// <summary>
    /// Bounds of the configured year from GetYearsetting; every requested range must lie inside
    /// them.
    /// </summary>
    DateTime YearSettingFromDate, YearSettingToDate;
    /// <summary>
    /// Request values are kept as strings; FromDate and ToDate hold the DateConvertion output that
    /// every later DateTime.Parse reads.
    /// </summary>
    string FromDate, ToDate,Fromsession,Tosession,LeaveTypeId,EmployeeId,EmployeeCodeId;
    DataSet ds_LeavePolicyDetails = new DataSet();
    DataSet ds_EmployeeDetails = new DataSet();
    DataSet ds_WeeklyOff = new DataSet();
    /// <summary>
    /// Taken from Session["parentLevelId"] and passed to GetLeavePolicyDatesExists; stays 0 when
    /// the session has no value.
    /// </summary>
    int intlevelid = 0;
    string  gstrDateFormat,gstrSwipeCardNo;
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    ShiftExchangeEventData objShiftExchangeEventData = new ShiftExchangeEventData();
    HolidayEventData objHolidayEventData = new HolidayEventData();
    cls_Common objcls_Common = new cls_Common(); 
    /// <summary>
    /// Comes from the ApplicationYear query value; 0 skips the application-year check, and 1 only
    /// changes the error token for an out-of-year range.
    /// </summary>
    int intApplicationYear = 0;
   string gstrDateOfJoining, gstrleavetypename;
    /// <summary>
    /// Reset to 0 before the calculation, then set by whichever adjustment ran last (1, 2, 3, 4, 5
    /// or 6) and returned as the second field of the result.
    /// </summary>
    int testvalue;
    MonthClosureEventData objMonthClosure = new MonthClosureEventData();
    /// <summary>
    /// A double because half-day sessions add 0.5; it counts holiday and week-off days found in the
    /// range and is the third field of the result.
    /// </summary>
    double gintWeeklyOffHoliday=0;
    PermissionEventData objPermissionEventData = new PermissionEventData();
    int StartYear, EndYear;
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (Session["parentLevelId"] != null)
        {
            // Session values are stored as objects, so the value is converted through its string
            // form.
            intlevelid = Convert.ToInt32(Session["parentLevelId"].ToString());
        }
        // The value is used only when it is present and not empty; a non-numeric value makes
        // Convert.ToInt32 throw.
        if (Request.QueryString["ApplicationYear"] != string.Empty && Request.QueryString["ApplicationYear"] != null)
        {
            intApplicationYear = Convert.ToInt32(Request.QueryString["ApplicationYear"].ToString());
        }
        // Assumes Session["MDateFormat"] is set; without it ToString is called on null and the
        // page fails before any token is written.
        gstrDateFormat = Session["MDateFormat"].ToString();
        FromDate = objcls_Common.DateConvertion(gstrDateFormat, Convert.ToString(Request.QueryString["FromDate"]));
        ToDate = objcls_Common.DateConvertion(gstrDateFormat, Convert.ToString(Convert.ToString(Request.QueryString["ToDate"])));
        // DateDifference is negative only when ToDate is before FromDate; a same-day range gives
        // 1, so it passes.
        if (DateDifference(DateTime.Parse(FromDate), DateTime.Parse(ToDate)) < 0)
        {
            Response.Clear();
            Response.Write("FromToDates");
            Response.End();
        }
        else
        {
            DataSet ds = new DataSet();
            cls_Common objcls_Common = new cls_Common();
            ds = objcls_Common.GetYearsetting();
            // Only the first row of the year setting is read; with no rows the four year fields
            // keep their default values.
            if (ds.Tables[0].Rows.Count > 0)
            {
                StartYear = Convert.ToInt32(ds.Tables[0].Rows[0]["StartYear"]);
                EndYear = Convert.ToInt32(ds.Tables[0].Rows[0]["EndYear"]);
                YearSettingFromDate = Convert.ToDateTime(ds.Tables[0].Rows[0]["YearSettingFromDate"]);
                YearSettingToDate = Convert.ToDateTime(ds.Tables[0].Rows[0]["YearSettingToDate"]);
                ds.Dispose();
            }
            if (Session["DaysForSuccessive"] != null)
            {
                SuccessiveDays = Convert.ToInt32(Session["DaysForSuccessive"]);
                // Example: a year ending 31 March with DaysForSuccessive of 10 accepts a ToDate up
                // to 10 April.
                YearSettingToDate = YearSettingToDate.AddDays(SuccessiveDays);
            }
            int Fromyear = DateTime.Parse(FromDate).Year;
           int Toyear = DateTime.Parse(ToDate).Year;
            // Both branches apply the same inclusive range test and differ only in the token
            // written: InvalidYear when ApplicationYear is 1, InvalidDate otherwise.
            if (intApplicationYear == 1)
            {
               if (Convert.ToDateTime(FromDate) >= YearSettingFromDate && Convert.ToDateTime(ToDate) <= YearSettingToDate)
               {
               }
               else
               {
                   Response.Clear();
                   Response.Write("InvalidYear");
                   Response.End();
                   return;
               }
            }
            else
            {
                if (Convert.ToDateTime(FromDate) >= YearSettingFromDate && Convert.ToDateTime(ToDate) <= YearSettingToDate)
                {
                }
                else
                {
                    Response.Clear();
                    Response.Write("InvalidDate");
                    Response.End();
                    return;
                }
            }
            Fromsession = Convert.ToString(Request.QueryString["Fromsession"]);
            Tosession = Convert.ToString(Request.QueryString["Tosession"]);
            LeaveTypeId = Convert.ToString(Request.QueryString["LeaveTypeId"]);
            EmployeeId = Convert.ToString(Request.QueryString["EmployeeId"]);
            gstrleavetypename = Convert.ToString(Request.QueryString["leavetypename"]);
            // Assumes the employee exists; an empty first table makes Rows[0] throw instead of
            // producing a token.
            ds_EmployeeDetails = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(EmployeeId));
            gstrDateOfJoining = ds_EmployeeDetails.Tables[0].Rows[0]["DateOfJoining"].ToString();
            EmployeeCodeId = ds_EmployeeDetails.Tables[0].Rows[0]["Employee_Code_Id"].ToString();
            gstrSwipeCardNo = ds_EmployeeDetails.Tables[0].Rows[0]["SwipeCardNo"].ToString();
            // A leave may not start before the joining date; a start on the joining day itself is
            // allowed.
            if (DateTime.Parse(gstrDateOfJoining) <= DateTime.Parse(FromDate))
            {
                DataSet dsapplicableafterdays = new DataSet();
                // Taken as a whole, the test lets the applicable-after check run for any non-empty
                // LeaveTypeId other than Others, unless the leave type name is Restricted Holiday.
                if (LeaveTypeId != "" && LeaveTypeId != "Others" && ((gstrleavetypename != "ESI" || gstrleavetypename != "Comp Off" || gstrleavetypename != "Restricted Holiday") && gstrleavetypename != "Restricted Holiday"))
                {
                    dsapplicableafterdays = objLeaveApplicationEventData.GetApplicableAfterDays(Convert.ToInt32(EmployeeId), Convert.ToInt32(LeaveTypeId), FromDate);
                    if (dsapplicableafterdays.Tables.Count > 0)
                    {
                        dsapplicableafterdays.Tables[0].TableName = "Details";
                        // The stored procedure's first row must hold Y in RemainingNoOfLeaves for
                        // the employee to pass; any other value rejects the request.
                        if (dsapplicableafterdays.Tables[0].Rows[0]["RemainingNoOfLeaves"].ToString() != "Y")
                        {
                            Response.Clear();
                            Response.Write("ApplicableAfterDays");
                            Response.End();
                        }
                    }
                }
            }
            else
            {
                Response.Clear();
                Response.Write("DateOfJoining");
                Response.End();
            }
            // The empty leave type id is checked only here, after the joining-date block; the
            // block above already skips its numeric conversion when the id is empty.
            if (LeaveTypeId == "")
            {
                Response.Clear();
                Response.Write("NoLeaveTypeId");
                Response.End();
            }
            DataSet dsValidateappldate = new DataSet();
            if (intApplicationYear != 0)
            {
                // A first cell equal to wrong means the dates fall outside the chosen application
                // year; any other result, or an empty result, lets the request continue.
                dsValidateappldate = objLeaveApplicationEventData.GetGivenDatesExistsYearsettings(FromDate, ToDate, intApplicationYear);
                if (dsValidateappldate.Tables.Count > 0)
                {
                    if (dsValidateappldate.Tables[0].Rows.Count > 0)
                    {
                        if (dsValidateappldate.Tables[0].Rows[0][0].ToString() == "wrong")
                        {
                            Response.Clear();
                            Response.Write("InvalidApplicationDate");
                            Response.End();
                            return;
                        }
                    }
                }
            }
            // The policy date check applies only to the Leave and LOP type names. PolicyCount 0
            // means no policy covers the dates, 2 means the successive-day limit is exceeded, and
            // any other value passes.
            if (gstrleavetypename == "Leave" || gstrleavetypename == "LOP")
            {
                DataSet dsValidateDate = new DataSet();
                dsValidateDate = objLeaveApplicationEventData.GetLeavePolicyDatesExists(Convert.ToInt32(EmployeeId), FromDate, ToDate, intlevelid);
                if (dsValidateDate.Tables.Count > 0)
                {
                    if (dsValidateDate.Tables[0].Rows.Count > 0)
                    {
                        if (Convert.ToInt32(dsValidateDate.Tables[0].Rows[0]["PolicyCount"]) == 0)
                        {
                            Response.Clear();
                            Response.Write("NoLeavePolicyDates");
                            Response.End();
                            return;
                        }
                        else if (Convert.ToInt32(dsValidateDate.Tables[0].Rows[0]["PolicyCount"]) == 2)
                        {
                            Response.Clear();
                            Response.Write("ExceedSuccessiveDays");
                            Response.End();
                            return;
                        }
                    }
                }
            }
            // CheckShift returns 0 if any day in the range has no shift, so the range is rejected
            // before any counting.
            int chkShift = CheckShift();
            if (chkShift == 0)
            {
                Response.Clear();
                Response.Write("ShiftNotAllocated");
                Response.End();
            }
            testvalue = 0;
            CalculateNumberOfDaysApplied();
        }
    }
    /// <summary>
    /// Produces the final count. It starts from the inclusive day span, trims half days by session,
    /// rejects ranges that start or end on a week-off, and for real leave types applies the policy
    /// flags for week-offs and holidays around and inside the range. The response is either a token
    /// or "days,testvalue,offdays".
    /// </summary>
    public void CalculateNumberOfDaysApplied()
    {
        double DaysCount = 0;
        double DaysCount1 = 0;
        // Inclusive span, for example 3 for the 1st to the 3rd; Page_Load has already rejected
        // negative spans.
        int DateDifferenceDays = DateDifference(DateTime.Parse(FromDate), DateTime.Parse(ToDate));
        DataSet ds = new DataSet();
        // The employee's level decides which parent company level is looked up next; with no row
        // or a null levelID, level 0 is used.
        ds = objLeaveApplicationEventData.GetEmployeeLevel(Convert.ToInt32(EmployeeId));
        int intLevelID = 0;
        if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
        {
            if (ds.Tables[0].Rows[0]["levelID"] != DBNull.Value)
                intLevelID = Convert.ToInt32(ds.Tables[0].Rows[0]["levelID"]);
        }
        org_levelsEventData objLevelsEventdata = new org_levelsEventData();
        objLevelsEventdata.GetOrgParentLevels_FromID(intLevelID);
        DataSet dscompanyid = new DataSet();
        dscompanyid = objLevelsEventdata.GetOrgParentLevels();
        int companylevel = 0;
        // The company level is the LevelID in the first row returned by the parent-level lookup,
        // or 0 when nothing is returned.
        if (dscompanyid != null)
            if (dscompanyid.Tables[0].Rows.Count > 0)
                companylevel = Convert.ToInt32(dscompanyid.Tables[0].Rows[0]["LevelID"].ToString());
        ShiftSettingsEventData objEventLogger = new ShiftSettingsEventData(); 
        DataSet ds1 = new DataSet();
        ds1 = objEventLogger.GetShiftSettingsByComId(companylevel);
        // Each session pair listed below removes half a day from the span. Example: 3 days from
        // Full day to First half gives 2.5. Pairs not listed, such as Full day to Full day, keep
        // the whole span.
        if (DateDifferenceDays > 0)
        {
            DaysCount = Double.Parse(DateDifferenceDays.ToString());
            if (Fromsession == "Full day" && Tosession == "First half")
                DaysCount -= 0.5;
            else if (Fromsession == "First half" && Tosession == "First half")
                DaysCount -= 0.5;
            else if (Fromsession == "First half" && Tosession == "-Select-")
                DaysCount -= 0.5;
            else if (Fromsession == "Second half" && Tosession == "Full day")
                DaysCount -= 0.5;
            else if (Fromsession == "Second half" && Tosession == "-Select-")
                DaysCount -= 0.5;
            else if (Fromsession == "Second half" && Tosession == "First half")
            {
                // Compares the date strings. Example: Monday second half to Wednesday first half
                // gives 3 − 1 = 2, while the same date gives 1 − 0.5 = 0.5.
                if (FromDate != ToDate)
                    DaysCount--;
                else
                    DaysCount -= 0.5;
            }
            else if (Fromsession == "Second half" && Tosession == "Second half")
                DaysCount -= 0.5;
        }
        else
        {
            DaysCount = Double.Parse(DateDifferenceDays.ToString());
        }
        // Keeps the count before any holiday or week-off adjustment, so the final test can compare
        // the off days against the whole requested span.
        DaysCount1 = DaysCount;
        int WeekOff;
        int WeekOff1;
        WeekOff = 0;
        WeekOff1 = 0;
        // Each end date is checked alone by passing it as both bounds, so a range may never start
        // or end on a week-off.
        WeekOff = WeeklyOffChecking(DateTime.Parse(FromDate), DateTime.Parse(FromDate),EmployeeCodeId);
        WeekOff1 = WeeklyOffChecking(DateTime.Parse(ToDate), DateTime.Parse(ToDate),EmployeeCodeId);
        if (WeekOff > 0)
        {
            Response.Clear();
            Response.Write("WeeklyOffFromDate");
            Response.End();
        }
        if (WeekOff1 > 0)
        {
            Response.Clear();
            Response.Write("WeeklyOffToDate");
            Response.End();
        }
        // For Others with the ESI name the session-adjusted count is returned with -1 and no
        // holiday or week-off checks inside the range.
        if (LeaveTypeId == "Others" && gstrleavetypename == "ESI")
        {
            Response.Clear();
            Response.Write(DaysCount + "," + (-1));
            Response.End();
        }
        else if (LeaveTypeId == "Others" && gstrleavetypename != "ESI")
        {
            int Holiday;
            // Other Others types must not touch any holiday or week-off inside the range;
            // HolidayChecking and WeeklyOffChecking return 1 on the first hit found.
            Holiday = HolidayChecking(DateTime.Parse(FromDate), DateTime.Parse(ToDate), EmployeeCodeId);
            if (Holiday > 0)
            {
                Response.Clear();
                Response.Write("Holiday");
                Response.End();
            }
            int WeeklyOff;
            WeeklyOff = WeeklyOffChecking(DateTime.Parse(FromDate), DateTime.Parse(ToDate), EmployeeCodeId);
            if (WeeklyOff > 0)
            {
                Response.Clear();
                Response.Write("WeeklyOff");
                Response.End();
            }
            Response.Clear();
            Response.Write(DaysCount + "," + (-1));
            Response.End();
        }
        else
        {
            // Requires a numeric LeaveTypeId. The first row's Count_AfterWeeklyOff,
            // Count_BeforeWeeklyOff and Count_Intervening flags, compared as the text True, decide
            // which adjustments below run.
            ds_LeavePolicyDetails  = objLeaveApplicationEventData.GetLeavePolicyDetailsLeaveApplication(Convert.ToInt32(EmployeeId), Convert.ToInt32(LeaveTypeId), DateTime.Parse(FromDate), DateTime.Parse(ToDate));
            if (ds_LeavePolicyDetails.Tables[0].Rows.Count > 0)
            {
                string BeforeAfter;
                string BeforeAfterWeekOff;
                int res;
                // When counting after a week-off, a day is added if the day before the range is
                // off. It is added once for a week-off shift or an additional week-off, only when
                // the leave starts in the first half, or once for a holiday before the start.
                if (ds_LeavePolicyDetails.Tables[0].Rows[0]["Count_AfterWeeklyOff"].ToString() == "True")
                {
                    BeforeAfter = "A";
                    // The last argument is an assignment expression, so the call receives "A"; the
                    // "B" call below works the same way.
                    ds_WeeklyOff = objLeaveApplicationEventData.GetShiftIdBeforeAfterWeekOff(Convert.ToInt32(EmployeeId), DateTime.Parse(FromDate), DateTime.Parse(ToDate), BeforeAfterWeekOff = "A");
                    if (ds_WeeklyOff.Tables[0].Rows.Count > 0)
                    {
                        if (ds_WeeklyOff.Tables[0].Rows[0]["ShiftId"] != DBNull.Value)
                        {
                            if (Convert.ToString(ds_WeeklyOff.Tables[0].Rows[0]["ShiftId"]) == "-1")
                            {
                                if (Fromsession == "First half")
                                {
                                    DaysCount++;
                                    testvalue = 1;
                                }
                            }
                        }
                    }
                    res = 0;
                    // The day before FromDate is tested against the additional week-off rules;
                    // testvalue 1 stops a second day being added when the shift lookup already
                    // added one.
                    res = CheckAdditionalWeekOff(DateTime.Parse(FromDate).AddDays(-1), gstrSwipeCardNo);
                    if (res == 1 && testvalue != 1)
                    {
                        if (Fromsession == "First half")
                        {
                            DaysCount++;
                            testvalue = 1;
                        }
                    }
                    DataTable objday = new DataTable(); 
                    // A holiday on the day before FromDate adds a day whatever the session, unless
                    // a week-off has already added one.
                    objday = objHolidayEventData.CheckDateForHoliday(DateTime.Parse(FromDate).AddDays(-1).ToShortDateString(), EmployeeCodeId);
                    if (objday.Rows.Count > 0 && testvalue != 1)
                    {
                        DaysCount++;
                        testvalue = 5;
                    }
                }
                // Same pattern as the after-week-off block, but for the day after ToDate, gated on
                // a Second half end session and recorded as testvalue 2 or 6.
                if (ds_LeavePolicyDetails.Tables[0].Rows[0]["Count_BeforeWeeklyOff"].ToString() == "True")
                {
                    BeforeAfter = "B";
                    ds_WeeklyOff = objLeaveApplicationEventData.GetShiftIdBeforeAfterWeekOff(Convert.ToInt32(EmployeeId), DateTime.Parse(FromDate), DateTime.Parse(ToDate), BeforeAfterWeekOff = "B");
                    if (ds_WeeklyOff.Tables[0].Rows.Count > 0)
                    {
                        if (ds_WeeklyOff.Tables[0].Rows[0]["ShiftId"] != DBNull.Value)
                        {
                            if (Convert.ToString(ds_WeeklyOff.Tables[0].Rows[0]["ShiftId"]) == "-1")
                            {
                                if (Tosession == "Second half")
                                {
                                    DaysCount++;
                                    testvalue = 2;
                                }
                            }
                        }
                    }
                    res = 0;
                    res = CheckAdditionalWeekOff(DateTime.Parse(ToDate).AddDays(1), gstrSwipeCardNo);
                    if (res == 1 && testvalue != 2)
                    {
                        if (Tosession == "Second half")
                        {
                            DaysCount++;
                            testvalue = 2;
                        }
                    }
                    DataTable objday = new DataTable();
                    objday = objHolidayEventData.CheckDateForHoliday(DateTime.Parse(ToDate).AddDays(1).ToShortDateString(), EmployeeCodeId);
                    if (objday.Rows.Count > 0 && testvalue != 2)
                    {
                        DaysCount++;
                        testvalue = 6;
                    }
                }
                // With intervening days counted, holidays and week-offs inside the range stay in
                // the count and are only tallied in gintWeeklyOffHoliday. Example: Monday to
                // Friday full days with a Wednesday holiday writes "5,4,1".
                if (ds_LeavePolicyDetails.Tables[0].Rows[0]["Count_Intervening"].ToString() == "True")
                {
                    DateTime d1 = DateTime.Parse(FromDate);
                    DateTime d2 = DateTime.Parse(ToDate);
                    for (DateTime d = d1; d <= d2; d = d.AddDays(1))
                    {
                        int ShiftId = 0;
                        DataTable TempShiftId = new DataTable();
                        // A temporary shift for the day wins; the permanent shift is used only
                        // when no non-null temporary shift is found, and an additional week-off
                        // forces ShiftId to -1.
                        TempShiftId = objShiftExchangeEventData.SelectTemporaryShiftId(EmployeeCodeId, d.Year.ToString(), d.Month.ToString(), d.Day.ToString());
                        DataTable PermShiftId = new DataTable();
                        PermShiftId = objShiftExchangeEventData.SelectPermanentShiftId(EmployeeCodeId, d.Year.ToString(), d.Month.ToString(), d.Day.ToString());
                        if (TempShiftId.Rows.Count > 0)
                        {
                            if (TempShiftId.Rows[0][0] != DBNull.Value)
                            {
                                ShiftId = int.Parse(TempShiftId.Rows[0][0].ToString());
                            }
                        }
                        if (ShiftId == 0)
                        {
                            if (PermShiftId.Rows.Count > 0)
                            {
                                if (PermShiftId.Rows[0][0] != DBNull.Value)
                                {
                                    ShiftId = int.Parse(PermShiftId.Rows[0][0].ToString());
                                }
                            }
                        }
                        int weekoff;
                        weekoff = 0;
                        weekoff = CheckAdditionalWeekOff(d, gstrSwipeCardNo);
                        if (weekoff == 1)
                        {
                            ShiftId = -1;
                        }
                        DataTable objday = new DataTable();
                        objday = objHolidayEventData.CheckDateForHoliday(d.ToShortDateString(), EmployeeCodeId);
                        // A day is off if it is a holiday or its shift is -1.
                        if (objday.Rows.Count > 0 || ShiftId == -1)
                        {
                            testvalue = 4;
                            gintWeeklyOffHoliday++;
                        }
                    }
                }
                else
                {
                    // Without intervening counting, off days are taken out of the count. Example:
                    // Monday to Friday full days with a Wednesday holiday gives 5 − 1 = 4 and
                    // writes "4,3,1".
                    DateTime d1 = DateTime.Parse(FromDate);
                    DateTime d2 = DateTime.Parse(ToDate);
                    bool checkdate; int count;
                    checkdate = false;
                    // A single-day range removes the whole day for a holiday, whatever its
                    // sessions.
                    if (d1 == d2)
                    {
                        checkdate = true;
                    }
                    // count is 1 only on the first day of the loop and is used to single out
                    // FromDate.
                    count = 1;
                    for (DateTime d = d1; d <= d2; d = d.AddDays(1))
                    {
                        int ShiftId = 0;
                        DataTable TempShiftId = new DataTable();
                        TempShiftId = objShiftExchangeEventData.SelectTemporaryShiftId(EmployeeCodeId, d.Year.ToString(), d.Month.ToString(), d.Day.ToString());
                        DataTable PermShiftId = new DataTable();
                        PermShiftId = objShiftExchangeEventData.SelectPermanentShiftId(EmployeeCodeId, d.Year.ToString(), d.Month.ToString(), d.Day.ToString());
                        if (TempShiftId.Rows.Count > 0)
                        {
                            if (TempShiftId.Rows[0][0] != DBNull.Value)
                            {
                                ShiftId = int.Parse(TempShiftId.Rows[0][0].ToString());
                            }
                        }
                        if (ShiftId == 0)
                        {
                            if (PermShiftId.Rows.Count > 0)
                            {
                                if (PermShiftId.Rows[0][0] != DBNull.Value)
                                {
                                    ShiftId = int.Parse(PermShiftId.Rows[0][0].ToString());
                                }
                            }
                        }
                        int weekoff;
                        weekoff = 0;
                        weekoff = CheckAdditionalWeekOff(d, gstrSwipeCardNo);
                        if (weekoff == 1)
                        {
                            ShiftId = -1;
                        }
                        DataTable objday = new DataTable();
                        objday = objHolidayEventData.CheckDateForHoliday(d.ToShortDateString(), EmployeeCodeId);
                        if (objday.Rows.Count > 0 || ShiftId == -1)
                        {
                            if (objday.Rows.Count > 0)
                            {
                                if (checkdate)
                                {
                                    DaysCount--;
                                    gintWeeklyOffHoliday++;
                                    testvalue = 3;
                                }
                                else
                                {
                               
                                    // A holiday on FromDate is removed only when the leave starts
                                    // in the first half.
                                    if (count == 1)
                                    { 
                                        if (Fromsession == "First half")
                                        {
                                            DaysCount--;
                                            gintWeeklyOffHoliday++; 
                                            testvalue = 3;
                                        }
                                    }
                                    else if (d == d2)
                                    {
                                        // A holiday on ToDate removes a whole day for a First half
                                        // to Second half range. For other ranges ending in a half
                                        // session it removes half a day, and with any other end
                                        // session nothing is removed.
                                        if (Fromsession == "First half" && Tosession == "Second half")
                                        {
                                            DaysCount--;
                                            gintWeeklyOffHoliday++;
                                            testvalue = 3;
                                        }
                                        else if (Tosession == "First half" || Tosession == "Second half")
                                        {
                                            DaysCount -= 0.5;
                                            gintWeeklyOffHoliday += 0.5;
                                            testvalue = 3;
                                        }
                                    }
                                    else
                                    {
                                        DaysCount--;
                                        gintWeeklyOffHoliday++;
                                        testvalue = 3;
                                    }
                                }
                            }
                            else
                            {
                                // A week-off day that is not a holiday always removes a whole day,
                                // whatever its position or session.
                                DaysCount--;
                                gintWeeklyOffHoliday++;
                                testvalue = 3;
                            }
                        }
                        count++;
                    }
                }
            }
            // If the off days found reach the original span, the request covers nothing but
            // holidays and week-offs and is rejected. Example: 2 days that are both off give 2 ≥
            // 2, so HolidayWeeklyOff is written.
            if ((gintWeeklyOffHoliday) < DaysCount1)
            {
                Response.Clear();
                Response.Write(DaysCount + "," + testvalue + "," + gintWeeklyOffHoliday);
                Response.End();
            }
            else
            {
                Response.Clear();
                Response.Write("HolidayWeeklyOff");
                Response.End();
            }
        }
    }
    /// <summary>
    /// Counts both end days. Example: the 1st to the 3rd spans 2 days and returns 3. A reversed
    /// range returns the negative span without the extra day, for example −2 for the 5th to the
    /// 3rd.
    /// </summary>
    public int DateDifference(DateTime d1, DateTime d2)
    {
        int NumberOfDays;
        TimeSpan d = d2.Subtract(d1);
        if (d.Days >= 0)
            NumberOfDays = d.Days + 1;
        else
            NumberOfDays = d.Days;
        return NumberOfDays;
    }
    /// <summary>
    /// Returns 1 as soon as any day in the inclusive range has a holiday row for the employee and 0
    /// otherwise; the loop still visits every day.
    /// </summary>
    public int HolidayChecking(DateTime Fromdate, DateTime ToDate, string EmployeeCodeId)
    {
        DataTable objday = new DataTable();
        int days = 0;
        for (DateTime d = Fromdate; d <= ToDate; d = d.AddDays(1))
        {
            objday = objHolidayEventData.CheckDateForHoliday(d.ToShortDateString(), EmployeeCodeId);
            if (objday.Rows.Count > 0)
                days = 1;
            objday.Clear();

        }
        return days;
    }
    /// <summary>
    /// Returns 1 if any day in the inclusive range is off, meaning a shift of -1 or a matching
    /// additional week-off rule, and 0 otherwise.
    /// </summary>
    public int WeeklyOffChecking(DateTime Fromdate, DateTime ToDate, string EmployeeCodeId)
    {
        DateTime d1 = Fromdate;
        DateTime d2 = ToDate;
        DataTable TempShiftId = new DataTable();
        DataTable PermShiftId = new DataTable();
        int Days = 0;
        for (DateTime d = d1; d <= d2; d = d.AddDays(1))
        {
            int ShiftId = 0;
            // Lookup failures are swallowed; the table then keeps the previous day's rows, or
            // stays empty on the first day.
            try
            {
                TempShiftId = objShiftExchangeEventData.SelectTemporaryShiftId(EmployeeCodeId, d.Year.ToString(), d.Month.ToString(), d.Day.ToString());
            }
            catch
            {
            }
            try
            {
                PermShiftId = objShiftExchangeEventData.SelectPermanentShiftId(EmployeeCodeId, d.Year.ToString(), d.Month.ToString(), d.Day.ToString());
            }

            catch
            {
            }
            // A non-null temporary shift for the day takes priority; the permanent shift is read
            // only when that leaves ShiftId at 0.
            if (TempShiftId.Rows.Count > 0)
            {
                if (TempShiftId.Rows[0][0] != DBNull.Value)
                {
                    ShiftId = int.Parse(TempShiftId.Rows[0][0].ToString());
                }
            }
            if (ShiftId == 0)
            {
                if (PermShiftId.Rows.Count > 0)
                {
                    if (PermShiftId.Rows[0][0] != DBNull.Value)
                    {
                        ShiftId = int.Parse(PermShiftId.Rows[0][0].ToString());
                    }
                }
            }
            int weekoff;
            weekoff = 0;
            weekoff = CheckAdditionalWeekOff(d, gstrSwipeCardNo);
            if (weekoff == 1)
            {
                ShiftId = -1;
            }
            if (ShiftId == -1)
            {
                Days = 1;
            }
        }
        return Days;
    }
    /// <summary>
    /// Returns 1 when dtmDate matches an additional week-off rule, a weekday in a numbered week of
    /// the month, stored for the given swipe card number, and 0 otherwise.
    /// </summary>
    public int CheckAdditionalWeekOff(DateTime dtmDate, string EmployeeId)
    {
        string Messages = "NE";
        try
        {
            DataTable dt = new DataTable();
            dt = objMonthClosure.GetAdditionalWeekOff(EmployeeId, dtmDate.ToShortDateString());
            // Week and WeekDay are declared outside the row loop, so a row with an empty field
            // keeps the value from the previous row.
            int Week = 0, WeekDay = 0;
            DateTime dtWeek, dtas;
            string dt1;
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["Addl_WeekOff_Day"] != DBNull.Value && dr["Addl_WeekOff_Day"].ToString() != string.Empty)
                    {
                        WeekDay = GetWeekDay(dr["Addl_WeekOff_Day"].ToString());
                    }
                    if (dr["Addl_WeekOff_Week"] != DBNull.Value && dr["Addl_WeekOff_Week"].ToString() != string.Empty)
                    {
                        string WeekNumber = dr["Addl_WeekOff_Week"].ToString();
                        if (WeekNumber == "First Week")
                            Week = 1;
                        else if (WeekNumber == "Second Week")
                            Week = 2;
                        else if (WeekNumber == "Third Week")
                            Week = 3;
                        else if (WeekNumber == "Fourth Week")
                            Week = 4;
                        else if (WeekNumber == "Fifth Week")
                            Week = 5;
                    }
                    // A week name outside First to Fifth Week, or an unknown day name, leaves 0
                    // and the row is skipped.
                    if (Week != 0 && WeekDay != 0)
                    {
                        // Builds the first of dtmDate's month as a month/day/year string and finds
                        // its weekday number.
                        dt1 = dtmDate.Month + "/01/" + dtmDate.Year;
                        dtWeek = DateTime.Parse(dt1);
                        string dayweek = dtWeek.DayOfWeek.ToString();
                        int MonthFirstDay = GetWeekDay(dayweek);
                        // x is the offset from the 1st to the first matching weekday. Example: a
                        // month starting on Wednesday (4) with WeekDay Friday (6) gives (7 − (4 +
                        // 1) % 7) % 7 = 2, so the first Friday is the 3rd and the Second Week
                        // Friday is the 10th.
                        int x = (7 - (MonthFirstDay + (7 - WeekDay)) % 7) % 7;
                        dtas = dtWeek.AddDays(x + ((Week - 1) * 7));
                        // A Fifth Week date that falls into the next month never equals dtmDate,
                        // so such a rule simply does not match in that month.
                        if (dtas == dtmDate)
                        {
                            Messages = "E";
                        }
                    }
                }
            }
            if (Messages == "E")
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
    /// Maps English day names to 1 for Sunday through 7 for Saturday; any other text returns 0,
    /// which CheckAdditionalWeekOff treats as no rule.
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
    /// <summary>
    /// Returns 0 if any day in the range has a shift id of 0 or null in the first cell. A null
    /// dataset, or one with no table or no row for a day, leaves the result at 1.
    /// </summary>
    public int CheckShift()
    {
        DataSet ds = new DataSet();
        DateTime dtflag;
        DateTime dtto;
        dtflag = DateTime.Parse(FromDate);
        dtto = DateTime.Parse(ToDate);
        int ShiftValue = 1;
        for (DateTime date = dtflag; date <= dtto; date = date.AddDays(1))
        {
            int sMonth = date.Month;
            int sDay = date.Day;
            int sYear = date.Year;
            ds = objPermissionEventData.GetShiftID(Convert.ToString(EmployeeCodeId), sYear, sMonth, sDay);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        if (ds.Tables[0].Rows[0][0] != DBNull.Value)
                        {
                            if (Convert.ToInt16(ds.Tables[0].Rows[0][0]) == 0)
                            {
                                ShiftValue = 0;
                            }
                        }
                        else
                        {
                            ShiftValue = 0;
                        }
                    }
                }
            }

        }
        return ShiftValue;
    }
}
