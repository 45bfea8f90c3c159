/*
 * Computes the working time of a shift split into two halves, using times passed in the query
 * string, and writes the result back as plain text. On the first request, Page_Load rewrites each
 * supplied time as "hh:mm tt" and then runs a fixed sequence of steps. First it measures each half
 * in minutes. Then it checks every complete break against both halves and deducts it from a half
 * that holds it strictly inside. Last, it formats the totals. The half totals are fields shared by
 * all the steps. The response is either "first*second*total" as HH:MM values or an error text, and
 * writing an error ends the request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessAccess;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

public partial class Masters_ShiftRemote : Base.BasePage
{
    ShiftEvenData objShift = new ShiftEvenData();
    /// <summary>
    /// Parsed start and end of the half being measured; the first-half and second-half methods
    /// overwrite them in turn.
    /// </summary>
    DateTime dt_ShiftIn, dt_Shiftout;
    DateTime dt_ShitBin1, dt_ShiftBout1;
    DateTime dt_ShiftBin2, dt_ShiftBout2;
    DateTime dt_ShiftBin3, dt_ShiftBout3;

    /// <summary>
    /// Hour (0–23) and minute parts of those times. The hours are shifted by 12 when a half passes
    /// midnight, so plain subtraction still works.
    /// </summary>
    int Shiftinhr, shiftinmin;
    int Shiftouthr, shiftoutmin;
    /// <summary>
    /// diff is the hour gap that decides how a half's minutes are computed; like the parts above,
    /// it is reused by both halves.
    /// </summary>
    int totalHorus, diff;
    int TotalBreakHrs;
    int BrkTime1inhr, BrkTime1inmin, BrkTime1outhr, BrkTime1outmin;
    int BrkTime2inhr, BrkTime2inmin, BrkTime2outhr, BrkTime2outmin;
    int BrkTime3inhr, BrkTime3inmin, BrkTime3outhr, BrkTime3outmin;
    /// <summary>
    /// Length of each half in minutes. It starts at 0, is set by the half-measuring methods and is
    /// then reduced by breaks lying inside the half. A value of 0 makes FindWorkingHours leave that
    /// half's field empty.
    /// </summary>
    int totalFHHours, totalSHHours;
    /// <summary>
    /// Query times rewritten as "hh:mm tt", for example "09:30 PM", so an AM/PM designator starts
    /// at offset 6. A parameter sent empty leaves its field null. TempOutTime and TempInTime hold
    /// the designators last extracted and are also overwritten by FindEndTimeDate.
    /// </summary>
    string Shiftin, Shiftout, BStartTime1, BEndTime1, BStartTime2, BEndTime2, BStartTime3, BEndTime3, TempOutTime, TempInTime, FHStart, SHStart, FHEnd, SHEnd;

    TimeSpan tsBreak1, tsBreak2, tsBreak3;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // All work happens on the first request; a postback produces no output from this method.
        if (!this.Page.IsPostBack)
        {
            // Each value is parsed and reformatted so that later Substring(6) checks find AM or PM
            // in a fixed place; an empty value is skipped and stays null.
            if (Request.QueryString["Shiftin"].ToString() != "") Shiftin = Convert.ToDateTime(Request.QueryString["Shiftin"]).ToString("hh:mm tt");
            if (Request.QueryString["Shiftout"].ToString() != "") Shiftout = Convert.ToDateTime(Request.QueryString["Shiftout"]).ToString("hh:mm tt");
            if (Request.QueryString["BStartTime1"].ToString() != "") BStartTime1 = Convert.ToDateTime(Request.QueryString["BStartTime1"]).ToString("hh:mm tt");
            if (Request.QueryString["BEndTime1"].ToString() != "") BEndTime1 = Convert.ToDateTime(Request.QueryString["BEndTime1"]).ToString("hh:mm tt");
            if (Request.QueryString["BStartTime2"].ToString() != "") BStartTime2 = Convert.ToDateTime(Request.QueryString["BStartTime2"]).ToString("hh:mm tt");
            if (Request.QueryString["BEndTime2"].ToString() != "") BEndTime2 = Convert.ToDateTime(Request.QueryString["BEndTime2"]).ToString("hh:mm tt");
            if (Request.QueryString["BStartTime3"].ToString() != "") BStartTime3 = Convert.ToDateTime(Request.QueryString["BStartTime3"]).ToString("hh:mm tt");
            if (Request.QueryString["BEndTime3"].ToString() != "") BEndTime3 = Convert.ToDateTime(Request.QueryString["BEndTime3"]).ToString("hh:mm tt");
            if (Request.QueryString["FHStart"].ToString() != "") FHStart = Convert.ToDateTime(Request.QueryString["FHStart"]).ToString("hh:mm tt");
            if (Request.QueryString["FHEnd"].ToString() != "") FHEnd = Convert.ToDateTime(Request.QueryString["FHEnd"]).ToString("hh:mm tt");
            if (Request.QueryString["SHStart"].ToString() != "") SHStart = Convert.ToDateTime(Request.QueryString["SHStart"]).ToString("hh:mm tt");
            if (Request.QueryString["SHEnd"].ToString() != "") SHEnd = Convert.ToDateTime(Request.QueryString["SHEnd"]).ToString("hh:mm tt");

            // Order matters. The halves must be measured before FindTotalBreakTime deducts breaks
            // from them, and FindWorkingHours comes last because it writes the response and ends
            // the request.
            FindFirstHalfWorkHrs();
            FindSecondHalfWorkHrs();
            FindTotalBreakTime();
            FindTotalhours();
            FindWorkingHours();

        }
    }

    /// <summary>
    /// Sets totalFHHours to the minutes from FHStart to FHEnd, including a span across midnight; it
    /// does nothing unless both values are present.
    /// </summary>
    private void FindFirstHalfWorkHrs()
    {
        if (FHStart != null && FHEnd != null && FHStart != "" && FHEnd != "")
        {
            dt_ShiftIn = Convert.ToDateTime(FHStart);
            dt_Shiftout = Convert.ToDateTime(FHEnd);

            Shiftinhr = dt_ShiftIn.Hour;
            shiftinmin = dt_ShiftIn.Minute;
            Shiftouthr = dt_Shiftout.Hour;
            shiftoutmin = dt_Shiftout.Minute;
            #region Shifttime
            // Comparing the two designators detects a PM-to-AM span, which is one that passes
            // midnight.
            TempOutTime = FHEnd.Substring(6, 2);
            TempInTime = FHStart.Substring(6, 2);
            if (TempOutTime == "AM" && TempInTime == "PM")
            {
                // Across midnight the end hour gets +12 and the start hour −12, so both sit on one
                // scale. For example, 10:00 PM (22) to 02:00 AM (2) gives 14 and 10, a diff of 4
                // and 240 minutes.
                diff = (Shiftouthr + 12) - (Shiftinhr - 12);
                Shiftouthr = Shiftouthr + 12;
                Shiftinhr = Shiftinhr - 12;
            }
            else if (TempOutTime == "PM" && TempInTime == "AM")
            {
                diff = Shiftouthr - Shiftinhr;
            }
            else if (TempOutTime == "AM" && TempInTime == "AM")
            {
                diff = Shiftouthr - Shiftinhr;
            }
            else if (TempOutTime == "PM" && TempInTime == "PM")
            {
                diff = Shiftouthr - Shiftinhr;
            }
            #endregion
            // Minutes are computed only for a positive or zero hour gap. For example, 09:15 AM to
            // 01:00 PM gives 780 − 555 = 225. A negative gap leaves totalFHHours at 0.
            if (diff > 0)
            {
                totalFHHours = ((Shiftouthr * 60) + shiftoutmin) - ((Shiftinhr * 60) + shiftinmin);
            }
            else if (diff == 0)
            {
                // Within the same hour only the minutes differ; for example, 09:10 to 09:40 gives
                // 30.
                totalFHHours = shiftoutmin - shiftinmin;
            }
            else
            {
            }
        }
    }

    /// <summary>
    /// Works like FindFirstHalfWorkHrs for SHStart and SHEnd and stores the result in totalSHHours,
    /// overwriting the scratch fields the first half used.
    /// </summary>
    private void FindSecondHalfWorkHrs()
    {
        if (SHStart != null && SHEnd != null && SHStart != "" && SHEnd != "")
        {
            dt_ShiftIn = Convert.ToDateTime(SHStart);
            dt_Shiftout = Convert.ToDateTime(SHEnd);

            Shiftinhr = dt_ShiftIn.Hour;
            shiftinmin = dt_ShiftIn.Minute;
            Shiftouthr = dt_Shiftout.Hour;
            shiftoutmin = dt_Shiftout.Minute;
            #region Shifttime
            TempOutTime = SHEnd.Substring(6, 2);
            TempInTime = SHStart.Substring(6, 2);
            if (TempOutTime == "AM" && TempInTime == "PM")
            {
                // Same midnight shift as the first half; for example, 11:00 PM to 03:00 AM gives
                // 15 − 11 = 4 hours, or 240 minutes.
                diff = (Shiftouthr + 12) - (Shiftinhr - 12);
                Shiftouthr = Shiftouthr + 12;
                Shiftinhr = Shiftinhr - 12;
            }
            else if (TempOutTime == "PM" && TempInTime == "AM")
            {
                diff = Shiftouthr - Shiftinhr;
            }
            else if (TempOutTime == "AM" && TempInTime == "AM")
            {
                diff = Shiftouthr - Shiftinhr;
            }
            else if (TempOutTime == "PM" && TempInTime == "PM")
            {
                diff = Shiftouthr - Shiftinhr;
            }
            #endregion
            // A negative hour gap leaves totalSHHours at 0.
            if (diff > 0)
            {
                totalSHHours = ((Shiftouthr * 60) + shiftoutmin) - ((Shiftinhr * 60) + shiftinmin);
            }
            else if (diff == 0)
            {
                totalSHHours = shiftoutmin - shiftinmin;
            }
            else
            {
            }
        }
    }
    /// <summary>
    /// Fills totalHorus only when both halves are non-zero. FindWorkingHours computes its own sum
    /// separately.
    /// </summary>
    private void FindTotalhours()
    {
        if (totalFHHours != 0 && totalSHHours != 0)
        {
            totalHorus = totalFHHours + totalSHHours;
        }
    }

     /// <summary>
     /// Passes every break whose start and end are both present through both half checks, in the
     /// order break 1, 2, 3. The chain of branches covers each combination of complete pairs. A
     /// check that finds a conflict ends the request, so later breaks are not examined.
     /// </summary>
     private void FindTotalBreakTime()
    {
        if (BStartTime1 != null && BEndTime1 != null && BStartTime2 != null && BEndTime2 != null && BStartTime3 != null && BEndTime3 != null)
     {
         CheckBreakTimeFirstHalf(BStartTime1, BEndTime1);
         CheckBreakTimeSecondHalf(BStartTime1, BEndTime1);

         CheckBreakTimeFirstHalf(BStartTime2, BEndTime2);
         CheckBreakTimeSecondHalf(BStartTime2, BEndTime2);

         CheckBreakTimeFirstHalf(BStartTime3, BEndTime3);
         CheckBreakTimeSecondHalf(BStartTime3, BEndTime3);
     }
     else if (BStartTime1 != null && BEndTime1 != null && BStartTime2 != null && BEndTime2 != null)
        {
            CheckBreakTimeFirstHalf(BStartTime1, BEndTime1);
            CheckBreakTimeSecondHalf(BStartTime1, BEndTime1);

            CheckBreakTimeFirstHalf(BStartTime2, BEndTime2);
            CheckBreakTimeSecondHalf(BStartTime2, BEndTime2);
        }
        else if (BStartTime1 != null && BEndTime1 != null && BStartTime3 != null && BEndTime3 != null)
        {
            CheckBreakTimeFirstHalf(BStartTime1, BEndTime1);
            CheckBreakTimeSecondHalf(BStartTime1, BEndTime1);
            CheckBreakTimeFirstHalf(BStartTime3, BEndTime3);
            CheckBreakTimeSecondHalf(BStartTime3, BEndTime3);
        }
        else if (BStartTime2 != null && BEndTime2 != null && BStartTime3 != null && BEndTime3 != null)
        {
            CheckBreakTimeFirstHalf(BStartTime2, BEndTime2);
            CheckBreakTimeSecondHalf(BStartTime2, BEndTime2);
            CheckBreakTimeFirstHalf(BStartTime3, BEndTime3);
            CheckBreakTimeSecondHalf(BStartTime3, BEndTime3);
        }
        else if (BStartTime1 != null && BEndTime1 != null)
        {
            CheckBreakTimeFirstHalf(BStartTime1, BEndTime1);
            CheckBreakTimeSecondHalf(BStartTime1, BEndTime1);
        }
        else if (BStartTime2 != null && BEndTime2 != null)
        {
            CheckBreakTimeFirstHalf(BStartTime2, BEndTime2);
            CheckBreakTimeSecondHalf(BStartTime2, BEndTime2);
        }
        else if (BStartTime3 != null && BEndTime3 != null)
        {
            CheckBreakTimeFirstHalf(BStartTime3, BEndTime3);
            CheckBreakTimeSecondHalf(BStartTime3, BEndTime3);
        }
        else
        {
            TotalBreakHrs = 0;
        }
    }
     
    /// <summary>
    /// Reports InvalidBreakTime when at least one complete break exists and the second half starts
    /// at or before the first half ends. Both FHEnd and SHStart must be set for the parse.
    /// </summary>
    public void CheckBreakAvailable()
    {
        if ((BStartTime1 == null || BEndTime1 == null) && (BStartTime2 == null || BEndTime2 == null) && (BStartTime3 == null || BEndTime3 == null))
        { 
        }
        else
        {
            int breaktime = 0;
            DateTime dt = DateTime.Parse(FHEnd);
            DateTime dtstart = DateTime.Parse(SHStart);
            TimeSpan ttfive = dtstart.Subtract(dt);
            if (ttfive.TotalMinutes <= 0)
            {
                InvalidBreakTimeErrorMsg();
            }
        }
    }

    #region BreakCheckency

    /// <summary>
    /// Validates one break against the first half and subtracts its minutes from totalFHHours when
    /// the break lies strictly inside that half. Times parse onto the current date. FindEndTimeDate
    /// moves an AM end that follows a PM start to the next day, so the half and the break both
    /// become forward intervals.
    /// </summary>
    private void CheckBreakTimeFirstHalf(string strBIn, string strBOut)
    {
        int TotalMinBrkTime = 0;
        string EndTimeBrkIn=string.Empty, EndTimeBrkOut=string.Empty;
        if (FHStart == null || FHEnd == null)
        {
            // Without a first half there is nothing to compare the break against.
            return;
        }
        DateTime sFH = Convert.ToDateTime(FHStart);
        EndTimeBrkIn = FindEndTimeDate(FHStart, FHEnd);
        DateTime FHst = Convert.ToDateTime(EndTimeBrkIn);
        DateTime BrkSt = Convert.ToDateTime(strBIn);
        EndTimeBrkOut = FindEndTimeDate(strBIn, strBOut);
        DateTime BrkEnd = Convert.ToDateTime(EndTimeBrkOut);
        // A zero or negative length means the break does not end after it starts, which is
        // reported as invalid below.
        TimeSpan totalBrktime = BrkEnd.Subtract(BrkSt);

        if (totalBrktime.TotalMinutes > 0)
        {
            // Only hours and minutes are counted; the break spans less than a day because its end
            // moves forward by at most one day.
            TotalMinBrkTime = (totalBrktime.Hours * 60) + (totalBrktime.Minutes);
            if (TotalMinBrkTime >= 0)
            {
                // The first half passes midnight, so the break's date must be matched to the
                // half's dates.
                if (FHStart.Substring(6) == "PM" && FHEnd.Substring(6) == "AM")
                {
                    if (strBIn.Substring(6) == "AM" && strBOut.Substring(6) == "AM")
                    {
                        // An all-AM break inside an overnight half falls after midnight, so both
                        // its ends move to the next day. For example, with a 10:00 PM–02:00 AM
                        // half, a 12:30–01:00 AM break lies inside and 240 becomes 210 minutes.
                        BrkSt = BrkSt.AddDays(1);
                        BrkEnd = BrkEnd.AddDays(1);
                        // A break that starts before the half's end and ends at or after it
                        // straddles the end of the half, so it is rejected.
                        if ((FHst > BrkSt) && (FHst <= BrkEnd))
                        {
                            InvalidBreakTimeErrorMsg();
                        }
                        // The bounds are strict, so a break touching either edge of the half is
                        // not deducted.
                        if ((BrkSt > sFH) && (BrkSt < FHst) && (BrkEnd > sFH) && (BrkEnd < FHst))
                        {
                            totalFHHours = totalFHHours - TotalMinBrkTime;
                        }
                    }
                    else if (strBIn.Substring(6) == "PM" && strBOut.Substring(6) == "AM")
                    {
                        // FindEndTimeDate has already moved the end of a PM-to-AM break to the
                        // next day.
                        if ((FHst > BrkSt) && (FHst <= BrkEnd))
                        {
                            InvalidBreakTimeErrorMsg();
                        }
                        if ((BrkSt > sFH) && (BrkSt < FHst) && (BrkEnd > sFH) && (BrkEnd < FHst))
                        {
                            totalFHHours = totalFHHours - TotalMinBrkTime;
                        }
                    }
                    else
                    {
                        if ((FHst > BrkSt) && (FHst <= BrkEnd))
                        {
                            InvalidBreakTimeErrorMsg();
                        }
                        if ((BrkSt > sFH) && (BrkSt < FHst) && (BrkEnd > sFH) && (BrkEnd < FHst))
                        {
                            totalFHHours = totalFHHours - TotalMinBrkTime;
                        }
                    }
                }
                else
                {
                    // Same-day half. For example, with 09:00 AM–01:00 PM, a break from 11:00 to
                    // 11:30 AM deducts 30 minutes, while 12:45–01:15 PM straddles 01:00 PM and is
                    // rejected.
                    if ((FHst > BrkSt) && (FHst <= BrkEnd))
                    {
                        InvalidBreakTimeErrorMsg();
                    }
                    if ((BrkSt > sFH) && (BrkSt < FHst) && (BrkEnd > sFH) && (BrkEnd < FHst))
                    {
                        totalFHHours = totalFHHours - TotalMinBrkTime;
                    }
                }
            }
            else
            {
                InvalidBreakTimeErrorMsg();
            }
        }
        else
        {
            // The break's end is not after its start.
            InvalidBreakTimeErrorMsg();
        }
    }

    /// <summary>
    /// Works like CheckBreakTimeFirstHalf for the second half. Here sFH is the second half's start
    /// and FHst its end. The rejection test looks at the start instead, catching a break that
    /// begins at or before the half starts and runs past that start.
    /// </summary>
    private void CheckBreakTimeSecondHalf(string strBIn, string strBOut)
    {
        int TotalMinBrkTime = 0;
        string EndTimeBrkIn = string.Empty, EndTimeBrkOut = string.Empty;
        if (SHStart == null || SHEnd == null)
        {
            return;
        }
        DateTime sFH = Convert.ToDateTime(SHStart);
        EndTimeBrkIn = FindEndTimeDate(SHStart, SHEnd);
        DateTime FHst = Convert.ToDateTime(EndTimeBrkIn);
        DateTime BrkSt = Convert.ToDateTime(strBIn);
        EndTimeBrkOut = FindEndTimeDate(strBIn, strBOut);
        DateTime BrkEnd = Convert.ToDateTime(EndTimeBrkOut);
        TimeSpan totalBrktime = BrkEnd.Subtract(BrkSt);

        if (totalBrktime.TotalMinutes > 0)
        {
            TotalMinBrkTime = (totalBrktime.Hours * 60) + (totalBrktime.Minutes);
            if (TotalMinBrkTime >= 0)
            {
                if (SHStart.Substring(6) == "PM" && SHEnd.Substring(6) == "AM")
                {
                    if (strBIn.Substring(6) == "AM" && strBOut.Substring(6) == "AM")
                    {
                        // An all-AM break is moved to the next day to match the overnight half's
                        // end.
                        BrkSt = BrkSt.AddDays(1);
                        BrkEnd = BrkEnd.AddDays(1);
                        if ((sFH >= BrkSt) && (sFH < BrkEnd))
                        {
                            InvalidBreakTimeErrorMsg();
                        }
                        if ((BrkSt > sFH) && (BrkSt < FHst) && (BrkEnd > sFH) && (BrkEnd < FHst))
                        {
                            totalSHHours = totalSHHours - TotalMinBrkTime;
                        }
                    }
                    else if (strBIn.Substring(6) == "PM" && strBOut.Substring(6) == "AM")
                    {
                        if ((sFH >= BrkSt) && (sFH < BrkEnd))
                        {
                            InvalidBreakTimeErrorMsg();
                        }
                        if ((BrkSt > sFH) && (BrkSt < FHst) && (BrkEnd > sFH) && (BrkEnd < FHst))
                        {
                            totalSHHours = totalSHHours - TotalMinBrkTime;
                        }
                    }
                    else
                    {
                        if ((sFH >= BrkSt) && (sFH < BrkEnd))
                        {
                            InvalidBreakTimeErrorMsg();
                        }
                        if ((BrkSt > sFH) && (BrkSt < FHst) && (BrkEnd > sFH) && (BrkEnd < FHst))
                        {
                            totalSHHours = totalSHHours - TotalMinBrkTime;
                        }
                    }
                }
                else
                {
                    // For example, with a 02:00 PM–06:00 PM half, a break from 01:30 to 02:30 PM
                    // contains the start and is rejected, as is one beginning exactly at 02:00 PM.
                    // A break from 03:00 to 03:30 PM deducts 30 minutes.
                    if ((sFH >= BrkSt) && (sFH < BrkEnd))
                    {
                        InvalidBreakTimeErrorMsg();
                    }
                    if ((BrkSt > sFH) && (BrkSt < FHst) && (BrkEnd > sFH) && (BrkEnd < FHst))
                    {
                        totalSHHours = totalSHHours - TotalMinBrkTime;
                    }
                }
            }
            else
            {
                InvalidBreakTimeErrorMsg();
            }
        }
        else
        {
            InvalidBreakTimeErrorMsg();
        }
    }
    #endregion

    #region InvalidBreakTime
    /// <summary>
    /// Replaces any buffered output with the error text. Response.End stops the request, so no
    /// later check runs and FindWorkingHours writes nothing.
    /// </summary>
    private void InvalidBreakTimeErrorMsg()
    {
        Response.Clear();
        Response.Write("InvalidBreakTime");
        Response.End();
    }
    #endregion

    /// <summary>
    /// Formats each half and their sum as zero-padded HH:MM and writes them joined by "*". For
    /// example, 210 and 240 minutes give "03:30*04:00*07:30". A half with 0 minutes is written as
    /// an empty field.
    /// </summary>
    private void FindWorkingHours()
    {
        string WorkingHrs = "";
        string hrsFirstHalf = "";
        string hrsSecondHalf = "";
        string hrsTotal = "";

        if (totalFHHours != 0)
        {
            int totalFHHoursinMin = totalFHHours;

            int hoursFH = totalFHHoursinMin / 60;
            int minutesFH = totalFHHoursinMin % 60;
            string hoursStringFH, minutesStringFH;
            if (hoursFH >= 10)
            {
                hoursStringFH = hoursFH.ToString();
            }
            else
            {
                hoursStringFH = "0" + hoursFH.ToString();
            }

            if (minutesFH >= 10)
            {
                minutesStringFH = ":" + minutesFH.ToString();
            }
            else
            {
                minutesStringFH = ":0" + minutesFH.ToString();
            }

            hrsFirstHalf = hoursStringFH + minutesStringFH;
        }
        if (totalSHHours != 0)
        {
            int totalSHHoursinMin = totalSHHours;

            int hoursSH = totalSHHoursinMin / 60;
            int minutesSH = totalSHHoursinMin % 60;
            string hoursStringSH, minutesStringSH;
            if (hoursSH >= 10)
            {
                hoursStringSH = hoursSH.ToString();
            }
            else
            {
                hoursStringSH = "0" + hoursSH.ToString();
            }

            if (minutesSH >= 10)
            {
                minutesStringSH = ":" + minutesSH.ToString();
            }
            else
            {
                minutesStringSH = ":0" + minutesSH.ToString();
            }

            hrsSecondHalf = hoursStringSH + minutesStringSH;
        }
        // The total is formatted even when a half is empty, so with neither half present the
        // output is "**00:00".
        int totalHrs = totalFHHours + totalSHHours;

        int hours = totalHrs / 60;
        int minutes = totalHrs % 60;
        string hoursString, minutesString;
        // A total whose hour part is exactly 24 (1440 to 1499 minutes) is written as
        // InvalidShiftTime instead.
        if (hours != 24)
        {
            if (hours >= 10)
            {
                hoursString = hours.ToString();
            }
            else
            {
                hoursString = "0" + hours.ToString();
            }

            if (minutes >= 10)
            {
                minutesString = ":" + minutes.ToString();
            }
            else
            {
                minutesString = ":0" + minutes.ToString();
            }
            hrsTotal = hoursString + minutesString;

            Response.Clear();
            WorkingHrs = hrsFirstHalf + "*" + hrsSecondHalf + "*" + hrsTotal;
            Response.Write(WorkingHrs);
            Response.End();
        }
        else
        {
            Response.Clear(); WorkingHrs = "InvalidShiftTime";
            Response.Write(WorkingHrs);
            Response.End();
        }
    }

    /// <summary>
    /// Returns EndTime unchanged unless StartTime is PM and EndTime is AM. In that case it parses
    /// EndTime, moves it one day ahead and returns it rendered by DateTime.ToString(), which the
    /// callers read back with Convert.ToDateTime. For example, "10:00 PM" and "02:00 AM" yield
    /// tomorrow at 02:00. It also overwrites the shared TempInTime and TempOutTime fields.
    /// </summary>
    private string FindEndTimeDate(string StartTime, string EndTime)
    {
        TempOutTime = EndTime.Substring(6, 2);
        TempInTime = StartTime.Substring(6, 2);

        if (TempOutTime == "AM" && TempInTime == "PM")
        {
            DateTime dtEnd = System.DateTime.Parse(EndTime);
            dtEnd = dtEnd.AddDays(1);
            EndTime = dtEnd.ToString();
        }
        return EndTime;
    }
}
