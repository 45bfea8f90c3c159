/*
 * Answers a request made with the query values FromTime, EndTime, PermissionDate and EmpID. The
 * reply is either a short code word or the permission period as hours and minutes. Page_Load
 * checks the dates against the session's date and time formats through DateAndTimeConvertion and
 * DateTimeCheck, then checks the year range and loads the employee's code, swipe card number and
 * joining date. It rejects holiday or week-off dates through CheckDays, which uses
 * CheckAdditionalWeekOff and GetWeekDay. TimeDifference then tests the period against the
 * employee's shift and up to three breaks and writes the final reply. The employee fields set in
 * Page_Load are shared state, so CheckDays and TimeDifference must run after the employee lookup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DTO;
using SQLServerDAL;

public partial class Transactions_NumberofHoursCount : Base.BasePage
{

    /// <summary>
    /// Raw date-and-time text from the FromTime query value, expected in the session date format, a
    /// space, then the session time format; TimeDifference gets the converted strFromTime instead.
    /// </summary>
    string FromTime;
    /// <summary>
    /// Raw text from the EndTime query value, held to the same combined format as FromTime.
    /// </summary>
    string EndTime;

    /// <summary>
    /// Filled by TimeDifference with leave-policy rows; the last row's Permission_MaxHrs_Month
    /// becomes MaxPermitHours.
    /// </summary>
    DataSet ds_MaxNoOfHours = new DataSet();

    /// <summary>
    /// The permission event data
    /// </summary>
    PermissionEventData objPermissionEventData = new PermissionEventData();
    /// <summary>
    /// The obj class common
    /// </summary>
    cls_Common objClassCommon = new cls_Common();
    /// <summary>
    /// Employee code read from the Employee_code_Id column; CheckDays and TimeDifference pass it to
    /// the shift, holiday and shift-exchange lookups, so it must be set before they run.
    /// </summary>
    string EmpID;
    /// <summary>
    /// Numeric id from the EmpID query value, used only to fetch the employee row; Convert.ToInt32
    /// turns a missing value into 0 and throws on non-numeric text.
    /// </summary>
    int EmpAutoID;

    //year validation
    int StartYear;
    /// <summary>
    /// Inclusive upper year bound from the year settings; like StartYear it stays 0 when no
    /// settings row exists, and then every year fails the range check.
    /// </summary>
    int EndYear;
    /// <summary>
    /// Text of the monthly permission limit, sent as the second part of the reply when no break is
    /// deducted; stays null if the policy query returns no rows.
    /// </summary>
    string MaxPermitHours;
    /// <summary>
    /// The gstr date format
    /// </summary>
    string gstrDateFormat;
    /// <summary>
    /// Output of DateTimeConvertion for FromTime, the form that DateTime.Parse reads in
    /// TimeDifference; strToTime is its counterpart for EndTime.
    /// </summary>
    string strFromTime;
    string strToTime;
    /// <summary>
    /// Swipe card number from the employee row; CheckDays passes it as the employee key for the
    /// additional week-off lookup.
    /// </summary>
    string gstrSwipeCardNo;
    /// <summary>
    /// Joining date text from the employee row; the permission date may not be earlier than its
    /// date part.
    /// </summary>
    string gstrDateOfJoining;
    /// <summary>
    /// The gstr time format
    /// </summary>
    string gstrTimeFormat;
    /// <summary>
    /// Starts as the raw PermissionDate query value and is replaced by the converted form once
    /// validated; TimeDifference parses it again to get the shift date.
    /// </summary>
    string strPermissionDate;

    /// <summary>
    /// Set to 1, never incremented, when any day checked by CheckDays is a holiday or additional
    /// week-off; nothing resets it within the page instance.
    /// </summary>
    int gintWeeklyOffHolidayCount = 0;

    /// <summary>
    /// Handles the Load event of the Page control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected override void Page_Load(object sender, EventArgs e)
    {

        // The base page load runs first, before any query value or session entry is read.
        base.Page_Load(sender, e);

        FromTime = Convert.ToString(Request.QueryString["FromTime"]);
        EndTime = Convert.ToString(Request.QueryString["EndTime"]);
        strPermissionDate = Convert.ToString(Request.QueryString["PermissionDate"]);

        EmpAutoID = Convert.ToInt32(Request.QueryString["EmpID"]);

        // Precondition: MDateFormat and MTimeFormat must be in session, because ToString on a
        // missing entry throws.
        gstrDateFormat = Session["MDateFormat"].ToString();

        gstrTimeFormat = Session["MTimeFormat"].ToString();

        Boolean err = true;

        // The permission date is checked against the date format alone; on failure the reply is
        // only the code word InvalidPermissionDate.
        err = DateAndTimeConvertion(gstrDateFormat, strPermissionDate, "D");
        if (err == false)
        {
            // Clearing first drops any buffered output, so the reply body holds only the code
            // word.
            Response.Clear();
            Response.Write("InvalidPermissionDate");
            Response.End();
        }
        else
        {
            err = true;
            // The from value must parse under the combined date-and-time format and also match
            // that format's length exactly; if either test fails, the reply is InvalidFromDate.
            err = DateAndTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, FromTime, "B");
            if (err == true)
            {
                // The length test runs only after the parse test has passed, so an unparseable
                // value never reaches it.
                err = DateTimeCheck(gstrDateFormat + " " + gstrTimeFormat, FromTime);
            }

            if (err == false)
            {
                Response.Clear();
                Response.Write("InvalidFromDate");
                Response.End();
            }
            else
            {
                err = true;
                // EndTime goes through the same two tests, and a failure replies InvalidToDate.
                err = DateAndTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, EndTime, "B");
                if (err == true)
                {
                    err = DateTimeCheck(gstrDateFormat + " " + gstrTimeFormat, EndTime);
                }

                if (err == false)
                {
                    Response.Clear();
                    Response.Write("InvalidToDate");
                    Response.End();
                }
                else
                {
                    // From here on strPermissionDate holds the converted text, and every later
                    // DateTime.Parse of it reads that text.
                    strPermissionDate = objClassCommon.DateConvertion(gstrDateFormat, strPermissionDate);

                    DataSet ds = new DataSet();
                    // Only the first settings row is read; with no rows StartYear and EndYear keep
                    // 0.
                    ds = objClassCommon.GetYearsetting();
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        StartYear = Convert.ToInt32(ds.Tables[0].Rows[0]["StartYear"]);
                        EndYear = Convert.ToInt32(ds.Tables[0].Rows[0]["EndYear"]);

                        ds.Dispose();
                    }

                    // The permission date must fall in a year from StartYear to EndYear inclusive;
                    // with a range of 2023 to 2025, a 2024 date passes and a 2026 date replies
                    // InvalidYear.
                    Int32 Month = DateTime.Parse(strPermissionDate).Year;
                    Int32 Year = DateTime.Parse(strPermissionDate).Year;

                    if (Month >= StartYear && Month <= EndYear && Year >= StartYear && Year <= EndYear)
                    {
                    }
                    else
                    {
                        Response.Clear();
                        Response.Write("InvalidYear");
                        Response.End();
                        return;
                    }

                    DataSet ds_EmpID = new DataSet();
                    // Employee fields are filled only when a first row with a non-null
                    // Employee_code_Id comes back; otherwise EmpID, the swipe card number and the
                    // joining date stay unset.
                    ds_EmpID = objPermissionEventData.GetEmployeeCodeID(EmpAutoID);
                    if (ds_EmpID != null)
                    {
                        if (ds_EmpID.Tables.Count > 0)
                        {
                            if (ds_EmpID.Tables[0].Rows.Count > 0)
                            {
                                if (ds_EmpID.Tables[0].Rows[0]["Employee_code_Id"] != DBNull.Value)
                                {
                                    // The swipe card number and joining date are read from the
                                    // same row, so all three values belong to one employee record.
                                    EmpID = Convert.ToString(ds_EmpID.Tables[0].Rows[0]["Employee_code_Id"]);
                                    gstrSwipeCardNo = Convert.ToString(ds_EmpID.Tables[0].Rows[0]["SwipeCardNo"]);
                                    gstrDateOfJoining = Convert.ToString(ds_EmpID.Tables[0].Rows[0]["DateOfJoining"]);

                                }
                            }
                        }
                    }
                    int Working = 0;
                    // Passing the same date twice makes CheckDays test just that one day; any
                    // positive result means a holiday or additional week-off and replies
                    // WeeklyOffHoliday.
                    Working = CheckDays(strPermissionDate, strPermissionDate);
                    if (Working > 0)
                    {
                        Response.Clear();
                        Response.Write("WeeklyOffHoliday");
                        Response.End();
                    }

                    // Both times must be non-empty; the converted strings, not the raw query text,
                    // go on to TimeDifference.
                    if ((FromTime != "") && (EndTime != ""))
                    {
                        strFromTime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, FromTime, "B");

                        strToTime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, EndTime, "B");


                        // Both sides are cut to their date part before comparing, so a permission
                        // on the joining day itself is allowed and an earlier day replies
                        // DateOfJoining.
                        if (DateTime.Parse(DateTime.Parse(gstrDateOfJoining).ToShortDateString()) <= DateTime.Parse(DateTime.Parse(strPermissionDate).ToShortDateString()))
                        {

                        }
                        else
                        {
                            Response.Clear();
                            Response.Write("DateOfJoining");
                            Response.End();
                        }
                        // TimeDifference writes the final reply on every path it takes, including
                        // success.
                        TimeDifference(strFromTime, strToTime);
                    }
                    else
                    {
                        Response.Clear();
                        Response.Write("FillBothTime");
                        Response.End();
                    }
                }
            }
        }
    }

    #region "Validate"
    /// <summary>
    /// Dates the time check.
    /// </summary>
    /// <param name="Format">The format.</param>
    /// <param name="strDateTime">The STR date time.</param>
    /// <returns>True or False</returns>
    public bool DateTimeCheck(string Format, string strDateTime)
    {
        // Only the length is compared: with the format 'dd/MM/yyyy hh:mm tt' (19 characters),
        // '05/03/2024 9:30 AM' (18) fails while any 19-character string passes; the content itself
        // is left to DateAndTimeConvertion.
        if (Format.Length != strDateTime.Length)
        {
            return (false);
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Dates the and time convertion.
    /// </summary>
    /// <param name="Format">The format.</param>
    /// <param name="strDateTime">The STR date time.</param>
    /// <param name="FormatType">Type of the format.</param>
    /// <returns>True or False</returns>
    public bool DateAndTimeConvertion(string Format, string strDateTime, string FormatType)
    {
        // Checks that the text, cut at the positions where the format's tokens sit, forms a date
        // and a time that DateTime.Parse accepts; empty input, a failed parse or any exception,
        // such as a substring running past the end of a short string, returns false.
        Boolean IsSuccess = true;
        try
        {
            // Empty text is rejected before any substring is taken.
            if (strDateTime == "")
            {
                return false;
            }
            //Find Month
            int dayPos = -2;
            int dayLen = 0;
            string Day = "";

            // The MM or MMM position in the format supplies the month text, held in Day, and MMM
            // wins over MM; for format 'dd/MM/yyyy hh:mm tt' and text '05/03/2024 09:30 AM', MM
            // sits at index 3, so Day becomes '03'.
            int dPos1 = Format.IndexOf("MMM");
            if (dPos1 == -1)
            {
                int dPos2 = Format.IndexOf("MM");
                if (dPos2 >= 0)
                {
                    dayPos = dPos2;
                    dayLen = 2;
                }
            }
            else
            {
                dayPos = dPos1;
                dayLen = 3;
            }

            // The -2 sentinel marks a token missing from the format, leaving that piece empty.
            if (dayPos != -2)
            {
                Day = strDateTime.Substring(dayPos, dayLen);
            }

            //Find Day
            int monthPos = -2;
            int monthLen = 0;
            string Month = "";

            // The dd position supplies the day text, held in Month; in the example it is index 0,
            // giving '05'.
            int MPos1 = Format.IndexOf("dd");
            if (MPos1 >= 0)
            {
                monthPos = MPos1;
                monthLen = 2;
            }
            if (monthPos != -2)
            {
                Month = strDateTime.Substring(monthPos, monthLen);
            }

            //Find Year
            int yearPos = -2;
            int yearLen = 0;
            string Year = "";

            // yyyy is looked for before yy; in the example it starts at index 6, giving '2024'.
            int yPos = Format.IndexOf("yyyy");
            if (yPos == -1)
            {
                int yPos2 = Format.IndexOf("yy");
                if (yPos2 >= 0)
                {
                    yearPos = yPos2;
                    yearLen = 2;
                }
            }
            else
            {
                yearPos = yPos;
                yearLen = 4;
            }

            if (yearPos != -2)
            {
                Year = strDateTime.Substring(yearPos, yearLen);
            }

            //DateFormation
            string strDate = "";
            // The pieces are joined with slashes: with MM the order is Day, Month, Year, so the
            // example becomes '03/05/2024' with the month first; with MMM it is Month, Day, Year,
            // e.g. '05/Mar/2024'. DateTime.Parse reads this under the current culture.
            if (dPos1 >= 0)
            {
                strDate = Month + "/" + Day + "/" + Year;
            }
            else
            {
                strDate = Day + "/" + Month + "/" + Year;
            }
            DateTime myDate = new DateTime();
            try
            {
                // An unparseable date returns false here, before the time is looked at.
                myDate = System.DateTime.Parse(strDate);
            }
            catch (Exception ex)
            {
                return false;
            }


            //FindHour
            int HourPos = -2;
            int HourLen = 0;
            string Hour = "00";

            // hh (12-hour) is looked for before HH; a missing hour, minute or second defaults to
            // '00'.
            int HPos1 = Format.IndexOf("hh");
            if (HPos1 >= 0)
            {
                HourPos = HPos1;
                HourLen = 2;
            }
            else
            {
                int HPos2 = Format.IndexOf("HH");
                if (HPos2 >= 0)
                {
                    HourPos = HPos2;
                    HourLen = 2;
                }
            }

            if (HourPos != -2)
            {
                Hour = strDateTime.Substring(HourPos, HourLen);
            }

            //FindMinute
            int MinutePos = -2;
            int MinuteLen = 0;
            string Minute = "00";

            // IndexOf is case-sensitive, so lowercase mm does not collide with the uppercase MM
            // month token; in the example it sits at index 14, giving '30'.
            int MiPos = Format.IndexOf("mm");
            if (MiPos >= 0)
            {
                MinutePos = MiPos;
                MinuteLen = 2;
            }
            if (MinutePos != -2)
            {
                Minute = strDateTime.Substring(MinutePos, MinuteLen);
            }

            //FindSecond
            int SecondPos = -2;
            int SecondLen = 0;
            string Second = "00";

            int SPos = Format.IndexOf("ss");
            if (SPos >= 0)
            {
                SecondPos = SPos;
                SecondLen = 2;
            }
            if (SecondPos != -2)
            {
                Second = strDateTime.Substring(SecondPos, SecondLen);
            }

            //FindAMPM
            int AMPMPos = -2;
            int AMPMLen = 0;
            string AMPM = "";

            // tt supplies the two-character AM/PM marker, found at index 17 in the example.
            int ZPos = Format.IndexOf("tt");
            if (ZPos >= 0)
            {
                AMPMPos = ZPos;
                AMPMLen = 2;
            }
            if (AMPMPos != -2)
            {
                AMPM = strDateTime.Substring(AMPMPos, AMPMLen);
            }

            //TimeFormation
            string strTime = "";
            // The marker is appended only when tt is present, so the example time becomes
            // '09:30:00 AM', while a 24-hour format gives text such as '14:05:00'.
            if (ZPos >= 0)
            {
                strTime = Hour + ":" + Minute + ":" + Second + " " + AMPM;
            }
            else
            {
                strTime = Hour + ":" + Minute + ":" + Second;
            }
            DateTime myTime = new DateTime();
            try
            {
                // An unparseable time returns false.
                myTime = System.DateTime.Parse(strTime);
            }
            catch (Exception ex)
            {
                return false;
            }

            // Every FormatType value leads to true once both parses succeed, so the result depends
            // only on the text and the format.
            if (FormatType == "D")
            {
                IsSuccess = true;
            }
            else if (FormatType == "T")
            {
                IsSuccess = true;
            }
            else if (FormatType == "B")
            {
                IsSuccess = true;
            }
            else
            {
                IsSuccess = true;
            }


        }
        catch (Exception ex)
        {
            // Exceptions from Substring on text shorter than the format end up here and give
            // false.
            return false;
        }
        return IsSuccess;
    }
    #endregion

    /// <summary>
    /// Set when the requested period fully contains at least one shift break; it makes the reply
    /// carry break-deducted hours and, once set, skips the partial-overlap tests for the later
    /// breaks.
    /// </summary>
    bool blnCheckBreak = false;
    /// <summary>
    /// Set when the period starts or ends inside a break, or exactly equals one; it leads to the
    /// InBetweenBreakHours reply.
    /// </summary>
    bool blnBreak_NotAllow = false;
    /// <summary>
    /// Times the difference.
    /// </summary>
    /// <param name="FromTime">From time.</param>
    /// <param name="EndTime">The end time.</param>
    public void TimeDifference(string FromTime, string EndTime)
    {
        // Difference is the raw period; Difference3, 6 and 9 receive the lengths of breaks one,
        // two and three, and 1/2, 4/5 and 7/8 hold those breaks' start and end times of day.
        TimeSpan Difference = new TimeSpan();
        TimeSpan Difference1 = new TimeSpan();
        TimeSpan Difference2 = new TimeSpan();
        TimeSpan Difference3 = new TimeSpan();
        TimeSpan Difference4 = new TimeSpan();
        TimeSpan Difference5 = new TimeSpan();
        TimeSpan Difference6 = new TimeSpan();
        TimeSpan Difference7 = new TimeSpan();
        TimeSpan Difference8 = new TimeSpan();
        TimeSpan Difference9 = new TimeSpan();
        // blnBreak1 to blnBreak3 record which breaks the period fully contains, so only those
        // lengths are deducted.
        bool blnBreak1 = false, blnBreak2 = false, blnBreak3 = false;

        DateTime From = DateTime.Parse(FromTime);
        DateTime To = DateTime.Parse(EndTime);
        DateTime PermittedDate = DateTime.Parse(strPermissionDate);

        // Example: From 12:00 and To 15:00 on the same day give a Difference of 03:00:00.
        Difference = To.Subtract(From);


        // Any negative span, meaning To is before From, replies Fail; equal times give zero and
        // pass.
        if (Difference.Hours < 0 || Difference.Minutes < 0 || Difference.Milliseconds < 0 || Difference.TotalHours < 0)
        {
            Response.Clear();
            Response.Write("Fail");
            Response.End();
        }
        else if (Difference.Days > 0)
        {
            // A span of a whole day or more replies SelectValidHours, so later code can treat
            // Difference as hours and minutes only.
            Response.Clear();
            Response.Write("SelectValidHours");
            Response.End();
        }
        else
        {

            // The shift checks are skipped when EmpID is the empty string, and control falls
            // straight through to the hours reply.
            if (EmpID != "")
            {
                DataSet ds_Shift = new DataSet();

                string Shift_Date = "";
                int iMonth = PermittedDate.Month;
                int iDay = PermittedDate.Day;
                int iYear = PermittedDate.Year;

                string strDate = "";
                string strStartTime = "";
                string strEndTime = "";

                DateTime breakstrtTime1 = new DateTime();
                DateTime breakendTime1 = new DateTime();
                DateTime breakstrtTime2 = new DateTime();
                DateTime breakendTime2 = new DateTime();

                DateTime breakstrtTime3 = new DateTime();
                DateTime breakendTime3 = new DateTime();

                string strBreakStrt1 = string.Empty;
                string strBreakEnd1 = string.Empty;
                string strBreakStrt2 = string.Empty;
                string strBreakEnd2 = string.Empty;
                string strBreakStrt3 = string.Empty;
                string strBreakEnd3 = string.Empty;

                bool shiftHrs = false;

                // Shift_Date is the culture's short date form and is placed in front of each break
                // time; strDate is built month/day/year from the same date and anchors the shift
                // window.
                Shift_Date = PermittedDate.ToShortDateString();

                strDate = iMonth + "/" + iDay + "/" + iYear;

                // The shift id for that employee and day is the first column of the first row; 0
                // or DBNull replies ShiftNotAllocated, while a null result, no table or no row
                // skips the shift checks entirely.
                ds_Shift = objPermissionEventData.GetShiftID(System.Convert.ToString(EmpID), iYear, iMonth, iDay);
                int ShiftID = 0;
                if (ds_Shift != null)
                {
                    if (ds_Shift.Tables.Count > 0)
                    {
                        if (ds_Shift.Tables[0].Rows.Count > 0)
                        {
                            if (ds_Shift.Tables[0].Rows[0][0] != DBNull.Value)
                            {
                                ShiftID = Convert.ToInt16(ds_Shift.Tables[0].Rows[0][0]);

                                if (ShiftID == 0)
                                {
                                    Response.Clear();
                                    Response.Write("ShiftNotAllocated");
                                    Response.End();
                                    return;
                                }

                                DataSet dsShiftTime = new DataSet();

                                // Shift times come from the first row; a null result, no table or
                                // no row leaves the break and window checks unrun.
                                dsShiftTime = objPermissionEventData.GetShiftTime(ShiftID);
                                if (dsShiftTime != null)
                                {
                                    if (dsShiftTime.Tables.Count > 0)
                                    {
                                        if (dsShiftTime.Tables[0].Rows.Count > 0)
                                        {
                                            // Start and end times keep their stored text, because
                                            // its form decides both the overnight test and the
                                            // 24-hour conversion below.
                                            if (dsShiftTime.Tables[0].Rows[0]["shift_StartTime"] != DBNull.Value)
                                            {
                                                strStartTime = Convert.ToString(dsShiftTime.Tables[0].Rows[0]["shift_StartTime"]);
                                            }
                                            if (dsShiftTime.Tables[0].Rows[0]["shift_EndTime"] != DBNull.Value)
                                            {
                                                strEndTime = Convert.ToString(dsShiftTime.Tables[0].Rows[0]["shift_EndTime"]);
                                            }
                                            // Each break bound is parsed onto the permission date.
                                            // Break 1 goes into breakstrtTime1/breakstrtTime2,
                                            // break 2 into breakendTime1/breakendTime2 and break 3
                                            // into breakstrtTime3/breakendTime3, and the raw
                                            // strings are kept for the AM/PM tests.
                                            if (dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime1"] != DBNull.Value && dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime1"].ToString() != string.Empty)
                                            {
                                                breakstrtTime1 = DateTime.Parse(Shift_Date + " " + Convert.ToString(dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime1"]));
                                                strBreakStrt1 = Convert.ToString(dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime1"]);
                                            }
                                            if (dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime1"] != DBNull.Value && dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime1"].ToString() != string.Empty)
                                            {
                                                breakstrtTime2 = DateTime.Parse(Shift_Date + " " + Convert.ToString(dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime1"]));
                                                strBreakEnd1 = Convert.ToString(dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime1"]);
                                            }
                                            if (dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime2"] != DBNull.Value && dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime2"].ToString() != string.Empty)
                                            {
                                                breakendTime1 = DateTime.Parse(Shift_Date + " " + Convert.ToString(dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime2"]));
                                                strBreakStrt2 = Convert.ToString(dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime2"]);
                                            }
                                            if (dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime2"] != DBNull.Value && dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime2"].ToString() != string.Empty)
                                            {
                                                breakendTime2 = DateTime.Parse(Shift_Date + " " + Convert.ToString(dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime2"]));
                                                strBreakEnd2 = Convert.ToString(dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime2"]);
                                            }
                                            if (dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime3"] != DBNull.Value && dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime3"].ToString() != string.Empty)
                                            {
                                                breakstrtTime3 = DateTime.Parse(Shift_Date + " " + Convert.ToString(dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime3"]));
                                                strBreakStrt3 = Convert.ToString(dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime3"]);
                                            }
                                            if (dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime3"] != DBNull.Value && dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime3"].ToString() != string.Empty)
                                            {
                                                breakendTime3 = DateTime.Parse(Shift_Date + " " + Convert.ToString(dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime3"]));
                                                strBreakEnd3 = Convert.ToString(dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime3"]);
                                            }
                                            // When 24HrsShift is set, the shift window is extended
                                            // by one more day below.
                                            if (dsShiftTime.Tables[0].Rows[0]["24HrsShift"] != DBNull.Value && dsShiftTime.Tables[0].Rows[0]["24HrsShift"].ToString() != string.Empty)
                                            {
                                                shiftHrs = Convert.ToBoolean(dsShiftTime.Tables[0].Rows[0]["24HrsShift"]);
                                            }

                                            // Break lengths are worked out from time of day alone,
                                            // ignoring dates; a break from 13:00 to 13:30 gives
                                            // Difference3 of 00:30:00. Only breaks with both
                                            // bounds present get a length.
                                            if (dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime1"] != DBNull.Value && dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime1"].ToString() != string.Empty)
                                            {
                                                if (dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime1"] != DBNull.Value && dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime1"].ToString() != string.Empty)
                                                {
                                                    PermittedDate = Convert.ToDateTime(dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime1"].ToString());
                                                    Difference1 = (TimeSpan)PermittedDate.TimeOfDay;
                                                    PermittedDate = Convert.ToDateTime(dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime1"].ToString());
                                                    Difference2 = (TimeSpan)PermittedDate.TimeOfDay;
                                                    Difference3 = Difference2.Subtract(Difference1);
                                                }
                                            }

                                            if (dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime2"] != DBNull.Value && dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime2"].ToString() != string.Empty)
                                            {
                                                if (dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime2"] != DBNull.Value && dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime2"].ToString() != string.Empty)
                                                {
                                                    PermittedDate = Convert.ToDateTime(dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime2"].ToString());
                                                    Difference4 = (TimeSpan)PermittedDate.TimeOfDay;
                                                    PermittedDate = Convert.ToDateTime(dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime2"].ToString());
                                                    Difference5 = (TimeSpan)PermittedDate.TimeOfDay;
                                                    Difference6 = Difference5.Subtract(Difference4);
                                                }
                                            }

                                            if (dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime3"] != DBNull.Value && dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime3"].ToString() != string.Empty)
                                            {
                                                if (dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime3"] != DBNull.Value && dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime3"].ToString() != string.Empty)
                                                {
                                                    PermittedDate = Convert.ToDateTime(dsShiftTime.Tables[0].Rows[0]["Shift_BreakStartTime3"].ToString());
                                                    Difference7 = (TimeSpan)PermittedDate.TimeOfDay;
                                                    PermittedDate = Convert.ToDateTime(dsShiftTime.Tables[0].Rows[0]["Shift_BreakEndTime3"].ToString());
                                                    Difference8 = (TimeSpan)PermittedDate.TimeOfDay;
                                                    Difference9 = Difference8.Subtract(Difference7);
                                                }
                                            }

                                            // For a shift whose start text has PM and end text has
                                            // AM at index 6, such as '10:00 PM' to '06:00 AM',
                                            // every break bound whose text has AM there is moved
                                            // to the next day so it falls after the shift start.
                                            // The length guard admits only texts that already
                                            // carry the suffix.
                                            if (strStartTime.Length >= 8 && strEndTime.Length >= 8 && strStartTime.Substring(6, 2) == "PM" && strEndTime.Substring(6, 2) == "AM")
                                            {
                                                if (strBreakStrt1 != string.Empty)
                                                {
                                                    if (strBreakStrt1.Substring(6, 2) == "AM")
                                                        breakstrtTime1 = breakstrtTime1.AddDays(1);
                                                }
                                                if (strBreakStrt2 != string.Empty)
                                                {
                                                    if (strBreakStrt2.Substring(6, 2) == "AM")
                                                        breakendTime1 = breakendTime1.AddDays(1);
                                                }
                                                if (strBreakStrt3 != string.Empty)
                                                {
                                                    if (strBreakStrt3.Substring(6, 2) == "AM")
                                                        breakstrtTime3 = breakstrtTime3.AddDays(1);
                                                }
                                                if (strBreakEnd1 != string.Empty)
                                                {
                                                    if (strBreakEnd1.Substring(6, 2) == "AM")
                                                        breakstrtTime2 = breakstrtTime2.AddDays(1);
                                                }
                                                if (strBreakEnd2 != string.Empty)
                                                {
                                                    if (strBreakEnd2.Substring(6, 2) == "AM")
                                                        breakendTime2 = breakendTime2.AddDays(1);
                                                }
                                                if (strBreakEnd3 != string.Empty)
                                                {
                                                    if (strBreakEnd3.Substring(6, 2) == "AM")
                                                        breakendTime3 = breakendTime3.AddDays(1);
                                                }
                                            }
                                            // Break 1 is fully contained when the period begins at
                                            // or before its start and ends at or after its end,
                                            // except when both ends coincide; 12:00 to 15:00
                                            // around a 13:00 to 13:30 break sets blnBreak1.
                                            if (strBreakStrt1 != string.Empty && strBreakEnd1 != string.Empty)
                                            {
                                                if (DateTime.Parse(FromTime) < breakstrtTime1 && DateTime.Parse(EndTime) > breakstrtTime2)
                                                    blnCheckBreak = blnBreak1 = true;
                                                if (DateTime.Parse(FromTime) < breakstrtTime1 && DateTime.Parse(EndTime) == breakstrtTime2)
                                                    blnCheckBreak = blnBreak1 = true;
                                                if (DateTime.Parse(FromTime) == breakstrtTime1 && DateTime.Parse(EndTime) > breakstrtTime2)
                                                    blnCheckBreak = blnBreak1 = true;
                                                // While no break has yet been fully contained, a
                                                // start or end strictly inside the break, or a
                                                // period equal to it, is refused; 13:15 to 14:00
                                                // against 13:00 to 13:30 sets blnBreak_NotAllow.
                                                if (blnCheckBreak == false)
                                                {
                                                    if (DateTime.Parse(FromTime) > breakstrtTime1 && DateTime.Parse(FromTime) < breakstrtTime2)
                                                        blnBreak_NotAllow = true;
                                                    if (DateTime.Parse(EndTime) > breakstrtTime1 && DateTime.Parse(EndTime) < breakstrtTime2)
                                                        blnBreak_NotAllow = true;
                                                    if (DateTime.Parse(FromTime) == breakstrtTime1 && DateTime.Parse(EndTime) == breakstrtTime2)
                                                        blnBreak_NotAllow = true;
                                                }
                                            }
                                            // Break 2 repeats the same tests with breakendTime1 as
                                            // its start and breakendTime2 as its end; because
                                            // blnCheckBreak is shared, a break 1 match already
                                            // found switches off the refusal tests here.
                                            if (strBreakStrt2 != string.Empty && strBreakEnd2 != string.Empty)
                                            {
                                                if (DateTime.Parse(FromTime) < breakendTime1 && DateTime.Parse(EndTime) > breakendTime2)
                                                    blnCheckBreak = blnBreak2 = true;
                                                if (DateTime.Parse(FromTime) < breakendTime1 && DateTime.Parse(EndTime) == breakendTime2)
                                                    blnCheckBreak = blnBreak2 = true;
                                                if (DateTime.Parse(FromTime) == breakendTime1 && DateTime.Parse(EndTime) > breakendTime2)
                                                    blnCheckBreak = blnBreak2 = true;
                                                if (blnCheckBreak == false)
                                                {
                                                    if (DateTime.Parse(FromTime) > breakendTime1 && DateTime.Parse(FromTime) < breakendTime2)
                                                        blnBreak_NotAllow = true;
                                                    if (DateTime.Parse(EndTime) > breakendTime1 && DateTime.Parse(EndTime) < breakendTime2)
                                                        blnBreak_NotAllow = true;
                                                    if (DateTime.Parse(FromTime) == breakendTime1 && DateTime.Parse(EndTime) == breakendTime2)
                                                        blnBreak_NotAllow = true;
                                                }

                                            }
                                            // Break 3 follows the same rules, with breakstrtTime3
                                            // as its start and breakendTime3 as its end.
                                            if (strBreakStrt3 != string.Empty && strBreakEnd3 != string.Empty)
                                            {
                                                if (DateTime.Parse(FromTime) < breakstrtTime3 && DateTime.Parse(EndTime) > breakendTime3)
                                                    blnCheckBreak = blnBreak3 = true;
                                                if (DateTime.Parse(FromTime) < breakstrtTime3 && DateTime.Parse(EndTime) == breakendTime3)
                                                    blnCheckBreak = blnBreak3 = true;
                                                if (DateTime.Parse(FromTime) == breakstrtTime3 && DateTime.Parse(EndTime) > breakendTime3)
                                                    blnCheckBreak = blnBreak3 = true;
                                                if (blnCheckBreak == false)
                                                {
                                                    if (DateTime.Parse(FromTime) > breakstrtTime3 && DateTime.Parse(FromTime) < breakendTime3)
                                                        blnBreak_NotAllow = true;
                                                    if (DateTime.Parse(EndTime) > breakstrtTime3 && DateTime.Parse(EndTime) < breakendTime3)
                                                        blnBreak_NotAllow = true;
                                                    if (DateTime.Parse(FromTime) == breakstrtTime3 && DateTime.Parse(EndTime) == breakendTime3)
                                                        blnBreak_NotAllow = true;
                                                }

                                            }
                                            // A refused overlap replies InBetweenBreakHours before
                                            // the shift window is checked.
                                            if (blnBreak_NotAllow == true)
                                            {
                                                Response.Clear();
                                                Response.Write("InBetweenBreakHours");
                                                Response.End();
                                                return;
                                            }

                                            string checkType = string.Empty;
                                            // A five-character 24-hour start such as '00:30'
                                            // becomes '12:30 AM' and '09:00' becomes '09:00 AM';
                                            // hours of 12 and above keep their digits and get '
                                            // PM' appended. This puts the marker at index 6 for
                                            // the test below.
                                            if (strStartTime.Length == 5)
                                            {
                                                checkType = strStartTime.Substring(0, 2);

                                                if (Convert.ToInt32(checkType) < 12)
                                                {
                                                    if (Convert.ToInt32(checkType) == 0)
                                                    {
                                                        strStartTime = "12" + ":" + strStartTime.Substring(3, 2) + " AM";
                                                    }
                                                    else
                                                    {
                                                        strStartTime = strStartTime + " " + "AM";
                                                    }
                                                }
                                                else
                                                {
                                                    strStartTime = strStartTime + " " + "PM";
                                                }
                                            }
                                            string checkType1 = string.Empty;
                                            // The end time goes through the same conversion.
                                            if (strEndTime.Length == 5)
                                            {
                                                checkType1 = strEndTime.Substring(0, 2);

                                                if (Convert.ToInt32(checkType1) < 12)
                                                {
                                                    if (Convert.ToInt32(checkType1) == 0)
                                                    {
                                                        strEndTime = "12" + ":" + strEndTime.Substring(3, 2) + " AM";
                                                    }
                                                    else
                                                    {
                                                        strEndTime = strEndTime + " " + "AM";
                                                    }
                                                }
                                                else
                                                {
                                                    strEndTime = strEndTime + " " + "PM";
                                                }
                                            }

                                            string StartingDate = Convert.ToString(strDate) + " " + strStartTime;
                                            string EndingDate = string.Empty;

                                            string Time1 = "";
                                            string Time2 = "";

                                            // Both shift texts must be at least eight characters
                                            // long here, since index 6 is read for the AM/PM
                                            // marker.
                                            Time1 = strStartTime.Substring(6, 2);
                                            Time2 = strEndTime.Substring(6, 2);

                                            // A PM start with an AM end crosses midnight, so the
                                            // window end moves to the next day; a shift on
                                            // 3/5/2024 from '10:00 PM' to '06:00 AM' ends on the
                                            // following day at 06:00.
                                            if (Time1 == "PM" && Time2 == "AM")
                                            {
                                                PermittedDate = DateTime.Parse(strDate);
                                                PermittedDate = PermittedDate.AddDays(1);
                                                EndingDate = PermittedDate.ToShortDateString() + " " + strEndTime;
                                            }
                                            else
                                            {
                                                EndingDate = Convert.ToString(strDate) + " " + strEndTime;
                                            }


                                            DateTime myDate = DateTime.Parse(StartingDate);
                                            DateTime myDate1;
                                            // A 24-hour shift pushes the window end one day
                                            // further.
                                            if (shiftHrs == true)
                                            {
                                                PermittedDate = DateTime.Parse(EndingDate);
                                                myDate1 = PermittedDate.AddDays(1);
                                            }
                                            else
                                            {
                                                myDate1 = DateTime.Parse(EndingDate);
                                            }


                                            // From and To must each lie inside the shift window,
                                            // bounds included; for a 09:00 AM to 06:00 PM shift, a
                                            // period of 17:00 to 18:30 fails on To and replies
                                            // InValidHours.
                                            if (From >= myDate && From <= myDate1)
                                            {
                                            }
                                            else
                                            {
                                                Response.Clear();
                                                Response.Write("InValidHours");
                                                Response.End();
                                                return;
                                            }


                                            if (To >= myDate && To <= myDate1)
                                            {
                                            }
                                            else
                                            {
                                                Response.Clear();
                                                Response.Write("InValidHours");
                                                Response.End();
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                Response.Clear();
                                Response.Write("ShiftNotAllocated");
                                Response.End();
                                return;
                            }
                        }
                    }
                }
            }

            // Hours and minutes are kept by cutting at the last colon, so '02:30:00' becomes
            // '02:30'; the span is under one day here, so ToString produces no day part.
            string strTotalPermittedHours = Difference.ToString();
            int intIndex = strTotalPermittedHours.LastIndexOf(':');
            string strTotalPermittedHours1 = strTotalPermittedHours.Remove(intIndex);

            // The limit is looked up for the EmpAutoId value held in session, not for the EmpID
            // query value.
            ds_MaxNoOfHours = objPermissionEventData.GetMaxNoOfHours_ByLeavePolicy(Convert.ToInt32(this.Session.Contents["EmpAutoId"]));

            if (ds_MaxNoOfHours.Tables[0].Rows.Count != 0)
            {
                // Every row overwrites MaxPermitHours, so the last row's value is the one sent.
                foreach (DataRow dr in ds_MaxNoOfHours.Tables[0].Rows)
                {
                    if (dr["Permission_MaxHrs_Month"] != null)
                    {
                        MaxPermitHours = Convert.ToString(dr["Permission_MaxHrs_Month"]);
                    }
                }
            }

            Response.Clear();
            // With a contained break, the reply is the period minus the lengths of the contained
            // breaks, followed by InBetweenBreakHours_DeductHours; 03:00:00 minus 00:30:00 gives
            // '02:30,InBetweenBreakHours_DeductHours'.
            if (blnCheckBreak == true)
            {
                TimeSpan actTimeSpan = new TimeSpan();
                actTimeSpan = Difference.Subtract((blnBreak1 ? Difference3 : TimeSpan.Zero) + (blnBreak2 ? Difference6 : TimeSpan.Zero) + (blnBreak3 ? Difference9 : TimeSpan.Zero));
                string strActTimeSpan = actTimeSpan.ToString();
                int intActIndex = strActTimeSpan.LastIndexOf(':');
                string strActTimeSpan1 = strActTimeSpan.Remove(intActIndex);
                Response.Write(strActTimeSpan1 + "," + "InBetweenBreakHours_DeductHours");
            }
            else
            {
                // With no contained break, the reply is the raw hours and the monthly limit, e.g.
                // '03:00,4' when the limit text is '4'.
                Response.Write(strTotalPermittedHours1 + "," + MaxPermitHours);
            }
            Response.End();
        }
    }

    #region "Check Days"

    /// <summary>
    /// Checks the days.
    /// </summary>
    /// <param name="FromTime">From time.</param>
    /// <param name="EndTime">The end time.</param>
    /// <returns>+ve or -ve or 0</returns>
    public int CheckDays(string FromTime, string EndTime)
    {
        // Returns 1 when any day from FromTime to EndTime inclusive is a holiday or additional
        // week-off for EmpID, else 0; it relies on EmpID and gstrSwipeCardNo already being set.
        // The session format read here is not used by the parsing below.
        gstrDateFormat = Session["MDateFormat"].ToString();

        DateTime from = DateTime.Parse(FromTime);

        DateTime to = DateTime.Parse(EndTime);


        // Days are stepped one at a time, bounds included; Page_Load passes the same date twice,
        // so a single pass runs, and if FromTime is after EndTime no day is checked.
        for (DateTime currentDate = from; currentDate <= to; currentDate = currentDate.AddDays(1))
        {
            int ShiftID = 0;

            System.Data.DataTable dtTemporary = new System.Data.DataTable();
            // A temporary shift id for the day takes precedence; the permanent id is used only
            // when the temporary one is missing, DBNull or 0.
            dtTemporary = objShiftExchangeEventData.SelectTemporaryShiftId(EmpID, currentDate.Year.ToString(), currentDate.Month.ToString(), currentDate.Day.ToString());

            System.Data.DataTable dtPermanent = new System.Data.DataTable();
            dtPermanent = objShiftExchangeEventData.SelectPermanentShiftId(EmpID, currentDate.Year.ToString(), currentDate.Month.ToString(), currentDate.Day.ToString());


            //for Temporary
            if (dtTemporary.Rows.Count > 0)
            {
                if (dtTemporary.Rows[0][0] != DBNull.Value)
                {
                    ShiftID = int.Parse(dtTemporary.Rows[0][0].ToString());
                }
            }
            if (ShiftID == 0)
            {
                if (dtPermanent.Rows.Count > 0)
                {
                    if (dtPermanent.Rows[0][0] != DBNull.Value)
                    {
                        ShiftID = int.Parse(dtPermanent.Rows[0][0].ToString());
                    }
                }
            }

            int intAdditionalWeekoffResult = 0;
            // An additional week-off marks ShiftID as -1; the shift id affects the result only
            // through that -1 test.
            intAdditionalWeekoffResult = CheckAdditionalWeekOff(currentDate, gstrSwipeCardNo);
            if (intAdditionalWeekoffResult == 1)
            {
                ShiftID = -1;
            }
            System.Data.DataTable dt1 = new System.Data.DataTable();
            // A day with any holiday row, or marked -1, sets the count to 1; further matching days
            // leave it at 1.
            dt1 = objHolidayEventData.CheckDateForHoliday(currentDate.ToShortDateString(), EmpID);

            if (dt1.Rows.Count > 0 || ShiftID == -1)
            {
                gintWeeklyOffHolidayCount = 1;
            }
        }

        return gintWeeklyOffHolidayCount;

    }

    /// <summary>
    /// Returns 1 when dtmDate is a configured additional week-off, found as the Nth given weekday
    /// of dtmDate's month, and 0 otherwise.
    /// </summary>
    public int CheckAdditionalWeekOff(DateTime dtmDate, string EmployeeId)
    {
        DateTime dtmFirstDayOfTheMonth;
        string strFirstDayOfTheMonth;
        int intFirstDayOfTheMonth;
        int intWeekNo = 0;
        int intWeekDay = 0;
        // Result becomes 'E' once any row matches and is never set back, so one matching row is
        // enough.
        string Result = "NE";
        try
        {
            System.Data.DataTable dtb = new System.Data.DataTable();
            dtb = objMonthClosure.GetAdditionalWeekOff(EmployeeId, dtmDate.ToShortDateString());
            if (dtb.Rows.Count > 0)
            {
                // intWeekDay and intWeekNo are declared outside the loop, so a row with an empty
                // column keeps the value from the row before it.
                foreach (DataRow dr in dtb.Rows)
                {
                    if (dr["Addl_WeekOff_Day"] != DBNull.Value && dr["Addl_WeekOff_Day"].ToString() != string.Empty)
                    {
                        // Weekday names map to 1 for Sunday through 7 for Saturday; any other text
                        // gives 0, which skips the row.
                        intWeekDay = GetWeekDay(dr["Addl_WeekOff_Day"].ToString());
                    }
                    if (dr["Addl_WeekOff_Week"] != DBNull.Value && dr["Addl_WeekOff_Week"].ToString() != string.Empty)
                    {
                        // Only the exact texts 'First Week' through 'Fifth Week' are recognised;
                        // other text leaves intWeekNo unchanged.
                        string strWeekNo = dr["Addl_WeekOff_Week"].ToString();
                        if (strWeekNo == "First Week")
                        {
                            intWeekNo = 1;
                        }
                        else if (strWeekNo == "Second Week")
                        {
                            intWeekNo = 2;
                        }
                        else if (strWeekNo == "Third Week")
                        {
                            intWeekNo = 3;
                        }
                        else if (strWeekNo == "Fourth Week")
                        {
                            intWeekNo = 4;
                        }
                        else if (strWeekNo == "Fifth Week")
                        {
                            intWeekNo = 5;
                        }
                    }
                    if (intWeekNo != 0 && intWeekDay != 0)
                    {
                        // The first of the month is built as month/01/year, and its weekday number
                        // comes from the same 1-to-7 mapping.
                        strFirstDayOfTheMonth = dtmDate.Month + "/" + "01" + "/" + dtmDate.Year;
                        dtmFirstDayOfTheMonth = DateTime.Parse(strFirstDayOfTheMonth);
                        string strDayOfFirstDayOfMonth = dtmFirstDayOfTheMonth.DayOfWeek.ToString();
                        intFirstDayOfTheMonth = GetWeekDay(strDayOfFirstDayOfMonth);
                        // diff counts the days from the 1st to the first wanted weekday: a month
                        // starting on Wednesday (4) with a Friday (6) target gives (7 - (4 + 1) %
                        // 7) % 7 = 2, so the first Friday is the 3rd; a target equal to the first
                        // day's weekday gives 0.
                        int diff = (7 - (intFirstDayOfTheMonth + (7 - intWeekDay)) % 7) % 7;
                        // Whole weeks are added for the week number, so Second Week in that
                        // example is the 10th; a fifth occurrence that falls into the next month
                        // can never equal dtmDate.
                        DateTime dtmFirstAddlWeekOffForThisMonth = dtmFirstDayOfTheMonth.AddDays(diff + ((intWeekNo - 1) * 7));
                        // The comparison includes the time of day, so dtmDate matches only at
                        // midnight.
                        if (dtmFirstAddlWeekOffForThisMonth == dtmDate)
                        {
                            Result = "E";
                        }
                    }
                }
            }
            if (Result == "E")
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
            // The exception is rethrown to CheckDays, which does not catch it.
            throw ex;
        }
    }

    /// <summary>
    /// Maps an English weekday name, as DayOfWeek.ToString gives it, to 1 for Sunday through 7 for
    /// Saturday; any other text, including a different letter case, gives 0.
    /// </summary>
    public int GetWeekDay(string WeekDayName)
    {
        int WeekDayNo = 0;
        switch (WeekDayName)
        {
            case "Sunday":
                WeekDayNo = 1;
                break;
            case "Monday":
                WeekDayNo = 2;
                break;
            case "Tuesday":
                WeekDayNo = 3;
                break;
            case "Wednesday":
                WeekDayNo = 4;
                break;
            case "Thursday":
                WeekDayNo = 5;
                break;
            case "Friday":
                WeekDayNo = 6;
                break;
            case "Saturday":
                WeekDayNo = 7;
                break;
        }
        return WeekDayNo;
    }
    #endregion
    private LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    /// <summary>
    /// Data-access objects behind the additional week-off, shift-exchange and holiday lookups in
    /// CheckDays and CheckAdditionalWeekOff.
    /// </summary>
    private MonthClosureEventData objMonthClosure = new MonthClosureEventData();
    private ShiftExchangeEventData objShiftExchangeEventData = new ShiftExchangeEventData();
    private HolidayEventData objHolidayEventData = new HolidayEventData();

}
