/*
 * Works out the length of a shift split into a first half and a second half, with up to three
 * breaks, and answers a remote request with plain text instead of a rendered page. On the first
 * GET, Page_Load reads every time from the query string and puts each in "hh:mm tt" form. It then
 * calls the half-length calculations, the break checks, the total and the formatter in that order,
 * and they share their working values through instance fields. The reply is "FH*SH*Total" in HH:MM
 * form, or "InvalidBreakTime" or "InvalidShiftTime", and each is written with Response.End.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using BusinessAccessLayer;
using System.Data.SqlClient;

public partial class Masters_ShiftRemote : Base.BasePage
{

    #region FindWorkingHours Variables

    /// <summary>
    /// Parsed start and end of whichever half is being measured; FindSecondHalfWorkHrs overwrites
    /// the values FindFirstHalfWorkHrs left here.
    /// </summary>
    DateTime dt_ShiftIn, dt_Shiftout;
    DateTime dt_ShitBin1, dt_ShiftBout1;
    DateTime dt_ShiftBin2, dt_ShiftBout2;
    DateTime dt_ShiftBin3, dt_ShiftBout3;

    /// <summary>
    /// Hour and minute parts, in 24-hour form, of the half being measured, plus the hour gap diff
    /// that picks how the minutes are counted; shared by both half calculations.
    /// </summary>
    int Shiftinhr = 0, shiftinmin = 0, Shiftouthr = 0, shiftoutmin = 0, totalHorus = 0, diff = 0;

    int TotalBreakHrs = 0, BrkTime1inhr = 0, BrkTime1inmin = 0, BrkTime1outhr = 0, BrkTime1outmin = 0;
    int BrkTime2inhr = 0, BrkTime2inmin = 0, BrkTime2outhr = 0, BrkTime2outmin = 0;
    int BrkTime3inhr = 0, BrkTime3inmin = 0, BrkTime3outhr = 0, BrkTime3outmin = 0;
    /// <summary>
    /// Minute counts, not hours, for the first and second half: set by the half calculations,
    /// reduced by the break checks, then formatted by FindWorkingHours.
    /// </summary>
    int totalFHHours = 0, totalSHHours = 0;
    /// <summary>
    /// Each holds a "hh:mm tt" string such as "09:30 PM", or stays null when its query value was
    /// empty.
    /// </summary>
    string Shiftin, Shiftout, BStartTime1, BEndTime1;
    string BStartTime2, BEndTime2;
    string BStartTime3, BEndTime3;
    #endregion

    /// <summary>
    /// TempOutTime and TempInTime hold the AM/PM marker of the last end and start strings examined,
    /// and FindEndTimeDate overwrites them too.
    /// </summary>
    string TempOutTime = string.Empty, TempInTime = string.Empty, FHStart, SHStart, FHEnd, SHEnd;
    TimeSpan tsBreak1, tsBreak2, tsBreak3;
    ShiftEvenData objShift = new ShiftEvenData();
    protected override void  Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        if (!Page.IsPostBack)
        {
            // Each value is reformatted to a 12-hour "hh:mm tt" string, and the later methods
            // depend on that fixed layout because they read the AM/PM marker at index 6. An empty
            // value leaves the field null, and the later checks treat it as absent.
            if (Request.QueryString["Shiftin"].ToString() != "")
            {
                Shiftin = Convert.ToDateTime(Request.QueryString["Shiftin"]).ToString("hh:mm tt");
            }
            if (Request.QueryString["Shiftout"].ToString() != "")
            {
                Shiftout = Convert.ToDateTime(Request.QueryString["Shiftout"]).ToString("hh:mm tt");
            }

            if (Request.QueryString["BStartTime1"].ToString() != "")
            {
                BStartTime1 = Convert.ToDateTime(Request.QueryString["BStartTime1"]).ToString("hh:mm tt");
            }
            if (Request.QueryString["BEndTime1"].ToString() != "")
            {
                BEndTime1 = Convert.ToDateTime(Request.QueryString["BEndTime1"]).ToString("hh:mm tt");
            }
            if (Request.QueryString["BStartTime2"].ToString() != "")
            {
                BStartTime2 = Convert.ToDateTime(Request.QueryString["BStartTime2"]).ToString("hh:mm tt");
            }
            if (Request.QueryString["BEndTime2"].ToString() != "")
            {
                BEndTime2 = Convert.ToDateTime(Request.QueryString["BEndTime2"]).ToString("hh:mm tt");
            }
            if (Request.QueryString["BStartTime3"].ToString() != "")
            {
                BStartTime3 = Convert.ToDateTime(Request.QueryString["BStartTime3"]).ToString("hh:mm tt");
            }
            if (Request.QueryString["BEndTime3"].ToString() != "")
            {
                BEndTime3 = Convert.ToDateTime(Request.QueryString["BEndTime3"]).ToString("hh:mm tt");
            }


            if (Request.QueryString["FHStart"].ToString() != "")
            {
                FHStart = Convert.ToDateTime(Request.QueryString["FHStart"]).ToString("hh:mm tt");
            }
            if (Request.QueryString["FHEnd"].ToString() != "")
            {
                FHEnd = Convert.ToDateTime(Request.QueryString["FHEnd"]).ToString("hh:mm tt");
            }

            if (Request.QueryString["SHStart"].ToString() != "")
            {
                SHStart = Convert.ToDateTime(Request.QueryString["SHStart"]).ToString("hh:mm tt");
            }
            if (Request.QueryString["SHEnd"].ToString() != "")
            {
                SHEnd = Convert.ToDateTime(Request.QueryString["SHEnd"]).ToString("hh:mm tt");
            }

            // The halves must be measured before FindTotalBreakTime, because the break checks
            // subtract from totalFHHours and totalSHHours. FindWorkingHours must come last, since
            // it writes the reply.
            FindFirstHalfWorkHrs();
            FindSecondHalfWorkHrs();

            FindTotalBreakTime();

            FindTotalhours();

            FindWorkingHours();
        }
    }

    /// <summary>
    /// Sets totalFHHours to the first half's length in minutes; if either bound is missing it does
    /// nothing and the count stays 0. Example: 09:00 AM to 01:30 PM gives hours 9 and 13, diff 4,
    /// so (13*60+30) - (9*60) = 270.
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


            // Index 6 of "hh:mm tt" is where the AM/PM marker begins.
            TempOutTime = (FHEnd).Substring(6, 2);
            TempInTime = (FHStart).Substring(6, 2);

            // A half running from PM into AM crosses midnight, so the hours are shifted to keep
            // the gap positive. Example: 10:00 PM to 02:00 AM gives hours 22 and 2, which become
            // 10 and 14; diff is 4 and the result is 840 - 600 = 240.
            if (TempOutTime == "AM" && TempInTime == "PM")
            {
                diff = (Shiftouthr + 12) - (Shiftinhr - 12);
                Shiftouthr = Shiftouthr + 12;
                Shiftinhr = Shiftinhr - 12;
            }
            else if (TempOutTime == "PM" && TempInTime == "AM")
            {
                diff = (Shiftouthr) - (Shiftinhr);
            }
            else if (TempOutTime == "AM" && TempInTime == "AM")
            {
                diff = (Shiftouthr) - (Shiftinhr);
            }
            else if (TempOutTime == "PM" && TempInTime == "PM")
            {
                diff = (Shiftouthr) - (Shiftinhr);
            }

            // When diff is negative neither branch runs, so totalFHHours keeps its earlier value,
            // which is 0 on a fresh request. When diff is zero only the minutes are subtracted,
            // which equals the full formula because the hours match.
            if (diff > 0)
            {
                totalFHHours = ((Shiftouthr * 60) + shiftoutmin) - ((Shiftinhr * 60) + shiftinmin);
            }
            else if (diff == 0)
            {
                totalFHHours = shiftoutmin - shiftinmin;
            }
        }
    }

    /// <summary>
    /// Mirrors FindFirstHalfWorkHrs for SHStart and SHEnd, writing totalSHHours. It reuses and
    /// overwrites the same hour, minute and diff fields, so the first half's parts are gone after
    /// this runs.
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

            TempOutTime = (SHEnd).Substring(6, 2);
            TempInTime = (SHStart).Substring(6, 2);

            if (TempOutTime == "AM" && TempInTime == "PM")
            {
                diff = (Shiftouthr + 12) - (Shiftinhr - 12);
                Shiftouthr = Shiftouthr + 12;
                Shiftinhr = Shiftinhr - 12;
            }
            else if (TempOutTime == "PM" && TempInTime == "AM")
            {
                diff = (Shiftouthr) - (Shiftinhr);
            }
            else if (TempOutTime == "AM" && TempInTime == "AM")
            {
                diff = (Shiftouthr) - (Shiftinhr);
            }
            else if (TempOutTime == "PM" && TempInTime == "PM")
            {
                diff = (Shiftouthr) - (Shiftinhr);
            }

            if (diff > 0)
            {
                totalSHHours = ((Shiftouthr * 60) + shiftoutmin) - ((Shiftinhr * 60) + shiftinmin);
            }
            else if (diff == 0)
            {
                totalSHHours = shiftoutmin - shiftinmin;
            }
        }
    }

    /// <summary>
    /// Adds the two halves into totalHorus only when both are non-zero; otherwise totalHorus stays
    /// 0.
    /// </summary>
    private void FindTotalhours()
    {
        if (totalFHHours != 0 && totalSHHours != 0)
        {
            totalHorus = totalFHHours + totalSHHours;
        }
    }

    /// <summary>
    /// Runs every break whose start and end are both present against both halves, checking each
    /// pair once; the branches only differ in which of the three pairs exist. A break with just one
    /// bound set is skipped. With no complete pair, TotalBreakHrs is set to 0 and nothing is
    /// subtracted.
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
    /// When any break pair exists, it measures the gap from FHEnd to SHStart. A zero or negative
    /// gap, meaning the second half starts no later than the first ends, gets the InvalidBreakTime
    /// reply.
    /// </summary>
    public void CheckBreakAvailable()
    {
        if ((BStartTime1 != null && BEndTime1 != null) || (BStartTime2 != null && BEndTime2 != null) || (BStartTime3 != null && BEndTime3 != null))
        {
            // for chegking break time range slips between first and second half time start time
            DateTime FHShiftEntTime = DateTime.Parse(FHEnd);
            var resutl = DateTime.Parse(SHStart).Subtract(FHShiftEntTime);
            Double value = resutl.TotalMinutes;
            if (value <= 0)
            {
                InvalidBreakTimeErrorMsg();
            }
        }
    }

    /// <summary>
    /// Checks one break against the first half and subtracts its minutes from totalFHHours when it
    /// lies wholly inside. A break that overlaps the half's end makes the reply InvalidBreakTime,
    /// and so does a break of zero or negative length. The method returns at once if the first half
    /// is missing.
    /// </summary>
    private void CheckBreakTimeFirstHalf(string strBIn, string strBOut)
    {
        int Totalbreak = 0;
        string strEndTime = string.Empty;
        string strBEndTime = string.Empty;
        if (string.IsNullOrEmpty(FHStart) || string.IsNullOrEmpty(FHEnd))
        {
            return;
        }
        DateTime ShiftStartTime = Convert.ToDateTime(FHStart);
        // for chegking first half Shift time range for break whether break time near the shift end time check 
        // when shift is night , so that find next day time for shift
        strEndTime = FindEndTimeDate(FHStart, FHEnd);
        // Both shift and break times parse onto the current date, and FindEndTimeDate moves an end
        // that crosses midnight to the next day, so later comparisons are plain DateTime
        // comparisons.
        DateTime ShiftEndTime = Convert.ToDateTime(strEndTime);
        DateTime BreakStartTime = Convert.ToDateTime(strBIn);
        // for chegking break time range whether break time near the shift end time check 
        // when shift is night , so that find next day time for break
        strBEndTime = FindEndTimeDate(strBIn, strBOut);
        DateTime BreakEndTime = Convert.ToDateTime(strBEndTime);
        // A zero or negative span reaches the final else and is rejected as an invalid break.
        TimeSpan ivalue = BreakEndTime.Subtract(BreakStartTime);
        double total = ivalue.TotalMinutes;

        if (total > 0)
        {
            // TimeSpan.Hours leaves out whole days, which is harmless here because the span is
            // always under 24 hours.
            Totalbreak = (ivalue.Hours) * 60 + ivalue.Minutes;

            if (Totalbreak >= 0)
            {

                // for  PM and AM(night shift) 
                // Break time  below 12 PM time taking next day tim is increased by 24 Hrs format
                // Example Break time start from 10:00PM  next day date increased by one day so that it gies for night shift
                if (FHStart.Substring(6) == "PM" && FHEnd.Substring(6) == "AM")
                {
                    // In a PM-to-AM half, a break with both ends in AM falls after midnight, so
                    // both ends move to the next day to line up with ShiftEndTime. Example: a half
                    // from 10:00 PM to 02:00 AM with a break from 12:30 AM to 01:00 AM becomes
                    // next-day 00:30 to 01:00, and 30 minutes are subtracted.
                    if (strBIn.Substring(6) == "AM" && strBOut.Substring(6) == "AM")
                    {
                        BreakStartTime = BreakStartTime.AddDays(1);
                        BreakEndTime = BreakEndTime.AddDays(1);

                        // The break overlaps the end of the half when the half ends after the
                        // break starts and no later than the break ends.
                        if (ShiftEndTime > BreakStartTime && ShiftEndTime <= BreakEndTime)
                        {
                            InvalidBreakTimeErrorMsg();
                        }
                        else if (BreakStartTime > ShiftStartTime && BreakStartTime < ShiftEndTime && BreakEndTime > ShiftStartTime)
                        {
                            // A break counts only if it starts strictly inside the half and ends
                            // strictly before the half ends. A break that starts at or before the
                            // half's start, or lies wholly outside it, changes nothing and raises
                            // no error.
                            if (BreakEndTime < ShiftEndTime)
                            {
                                totalFHHours -= Totalbreak;
                            }
                        }
                    }
                    else if (strBIn.Substring(6) == "PM" && strBOut.Substring(6) == "AM")
                    {
                        // A PM-to-AM break already has its end moved to the next day by
                        // FindEndTimeDate, so its start stays on the current date. Example: 11:30
                        // PM to 12:15 AM spans 45 minutes.
                        if (ShiftEndTime > BreakStartTime && ShiftEndTime <= BreakEndTime)
                        {
                            InvalidBreakTimeErrorMsg();
                        }
                        else if (BreakStartTime > ShiftStartTime && BreakStartTime < ShiftEndTime && BreakEndTime > ShiftStartTime)
                        {
                            if (BreakEndTime < ShiftEndTime)
                            {
                                totalFHHours -= Totalbreak;
                            }
                        }
                    }
                    else
                    {
                        // show dispaly error msg in the server side while frontend validations pass
                        if (ShiftEndTime > BreakStartTime && ShiftEndTime <= BreakEndTime)
                        {
                            // A break with both ends in PM stays on the current date, so inside a
                            // night half it can only match the part before midnight.
                            InvalidBreakTimeErrorMsg();
                        }
                        else if (BreakStartTime > ShiftStartTime && BreakStartTime < ShiftEndTime && BreakEndTime > ShiftStartTime)
                        {
                            if (BreakEndTime < ShiftEndTime)
                            {
                                totalFHHours -= Totalbreak;
                            }
                        }
                    }
                }
                else
                {
                    // for above all shift(besides night shfit) time
                    if (ShiftEndTime > BreakStartTime && ShiftEndTime <= BreakEndTime)
                    {
                        InvalidBreakTimeErrorMsg();
                    }
                    else if (BreakStartTime > ShiftStartTime && BreakStartTime < ShiftEndTime && BreakEndTime > ShiftStartTime)
                    {
                        // The same containment rule applies to half-days that do not cross from PM
                        // to AM.
                        if (BreakEndTime < ShiftEndTime)
                        {
                            totalFHHours -= Totalbreak;
                        }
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

    /// <summary>
    /// The second-half counterpart of CheckBreakTimeFirstHalf, which subtracts from totalSHHours.
    /// The conflict it rejects is different: a break that covers the half's start instead of its
    /// end.
    /// </summary>
    private void CheckBreakTimeSecondHalf(string strBIn, string strBOut)
    {
        int Totalbreak2 = 0;
        string Endtime2 = string.Empty;
        string BreakEEndtime2 = string.Empty;
        if (string.IsNullOrEmpty(SHStart) || string.IsNullOrEmpty(SHEnd))
        {
            return;
        }
        DateTime ShiftStartTime = Convert.ToDateTime(SHStart);

        Endtime2 = FindEndTimeDate(SHStart, SHEnd);
        DateTime ShiftEndTime = Convert.ToDateTime(Endtime2);
        DateTime BreakStartTime = Convert.ToDateTime(strBIn);

        BreakEEndtime2 = FindEndTimeDate(strBIn, strBOut);
        DateTime BreakEndTime = Convert.ToDateTime(BreakEEndtime2);

        TimeSpan ivalue = BreakEndTime.Subtract(BreakStartTime);
        double total = ivalue.TotalMinutes;

        if (total > 0)
        {
            Totalbreak2 = (ivalue.Hours) * 60 + ivalue.Minutes;

            if (Totalbreak2 >= 0)
            {

                // for  PM and AM(night shift) 
                // Break time  below 12 PM time taking next day tim is increased by 24 Hrs format
                // Example Break time start from 10:00PM  next day date increased by one day so that it gies for night shift
                if (SHStart.Substring(6) == "PM" && SHEnd.Substring(6) == "AM")
                {
                    if (strBIn.Substring(6) == "AM" && strBOut.Substring(6) == "AM")
                    {
                        BreakStartTime = BreakStartTime.AddDays(1);
                        BreakEndTime = BreakEndTime.AddDays(1);
                        // Rejects the break when the half starts at or after the break starts and
                        // before the break ends, so a break cannot run into the start of the
                        // second half.
                        if (ShiftStartTime >= BreakStartTime && ShiftStartTime < BreakEndTime)
                        {
                            InvalidBreakTimeErrorMsg();
                        }
                        else if (BreakStartTime > ShiftStartTime && BreakStartTime < ShiftEndTime && BreakEndTime > ShiftStartTime)
                        {
                            if (BreakEndTime < ShiftEndTime)
                            {
                                totalSHHours -= Totalbreak2;
                            }
                        }
                    }
                    else if (strBIn.Substring(6) == "PM" && strBOut.Substring(6) == "AM")
                    {
                        if (ShiftStartTime >= BreakStartTime && ShiftStartTime < BreakEndTime)
                        {
                            InvalidBreakTimeErrorMsg();
                        }
                        else if (BreakStartTime > ShiftStartTime && BreakStartTime < ShiftEndTime && BreakEndTime > ShiftStartTime)
                            // for checking second half the shift and break time
                        {
                            // The break is taken off the second half only when it lies wholly
                            // inside it.
                            if (BreakEndTime < ShiftEndTime)
                            {
                                totalSHHours -= Totalbreak2;
                            }
                        }
                    }
                    else
                    {
                        if (ShiftStartTime >= BreakStartTime && ShiftStartTime < BreakEndTime)
                        {
                            InvalidBreakTimeErrorMsg();
                        }
                        else if (BreakStartTime > ShiftStartTime && BreakStartTime < ShiftEndTime && BreakEndTime > ShiftStartTime)
                        {
                            if (BreakEndTime < ShiftEndTime)
                            {
                                totalSHHours -= Totalbreak2;
                            }
                        }
                    }
                }
                else
                {
                    if (ShiftStartTime >= BreakStartTime && ShiftStartTime < BreakEndTime)
                    {
                        InvalidBreakTimeErrorMsg();
                    }
                    else if (BreakStartTime > ShiftStartTime && BreakStartTime < ShiftEndTime && BreakEndTime > ShiftStartTime)
                    {
                        if (BreakEndTime < ShiftEndTime)
                        {
                            totalSHHours -= Totalbreak2;
                        }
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

    /// <summary>
    /// Throws away any buffered output and replies with the bare marker "InvalidBreakTime".
    /// Response.End stops the request, so no later check or FindWorkingHours writes anything after
    /// it.
    /// </summary>
    private void InvalidBreakTimeErrorMsg()
    {
        Response.Clear();
        Response.Write("InvalidBreakTime");
        Response.End();

    }

    /// <summary>
    /// Formats the first-half, second-half and combined minute counts as two-digit HH:MM strings
    /// and writes them joined by "*". A half whose count is 0 becomes an empty string, giving a
    /// reply such as "04:00**04:00".
    /// </summary>
    private void FindWorkingHours()
    {
        string Str = "";
        string str1 = "";
        string str2 = "";
        string str3 = "";
        if (totalFHHours != 0)
        {
            int time = totalFHHours;

            // Example: 225 minutes gives hr 3 and min 45, which is padded to "03:45".
            int hr = time / 60;
            int min = time % 60;

            string strhr;
            string strmin;
            if (hr >= 10)
            {
                strhr = hr.ToString();
            }
            else
            {
                strhr = "0" + hr.ToString();
            }
            if (min >= 10)
            {
                strmin = ":" + min.ToString();
            }
            else
            {
                strmin = ":0" + min.ToString();
            }
            str1 = strhr + strmin;
        }
        if (totalSHHours != 0)
        {

            int time1 = totalSHHours;

            int hr1 = time1 / 60;
            int min1 = time1 % 60;

            string strhr1;
            string strmin1;
            if (hr1 >= 10)
            {
                strhr1 = hr1.ToString();
            }
            else
            {
                strhr1 = "0" + hr1.ToString();
            }
            if (min1 >= 10)
            {
                strmin1 = ":" + min1.ToString();
            }
            else
            {
                strmin1 = ":0" + min1.ToString();
            }
            str2 = strhr1 + strmin1;
        }
        // The total is recomputed from both halves here, whether or not FindTotalhours summed
        // them.
        int TotalShiftTime = totalFHHours + totalSHHours;
        int TotalShifthr = TotalShiftTime / 60;
        int TotalShiftMin = TotalShiftTime % 60;

        // A combined length of 1440 to 1499 minutes, which is 24 whole hours, gets
        // "InvalidShiftTime" instead of the totals.
        if (TotalShifthr != 24)
        {
            string ShiftHr, ShiftMin;
            if (TotalShifthr >= 10)
            {
                ShiftHr = TotalShifthr.ToString();
            }
            else
            {
                ShiftHr = "0" + TotalShifthr.ToString();
            }
            if (TotalShiftMin >= 10)
            {
                ShiftMin = ":" + TotalShiftMin.ToString();
            }
            else
            {
                ShiftMin = ":0" + TotalShiftMin.ToString();
            }
            str3 = ShiftHr + ShiftMin;

            Response.Clear();
            // Example reply: halves of 240 and 210 minutes give "04:00*03:30*07:30".
            Str = str1 + "*" + str2 + "*" + str3 ;
            Response.Write(Str);
            Response.End();
        }
        else
        {
            Response.Clear();
            Response.Write("InvalidShiftTime");
            Response.End();
        }
       
    }


    /// <summary>
    /// Returns the end time, moved to the next day when the start is PM and the end is AM, so that
    /// comparing it with a start parsed onto today works across midnight. Any other end is returned
    /// unchanged and parses onto the current date.
    /// </summary>
    private string FindEndTimeDate(string StartTime, string EndTime)
    {
        TempOutTime = (EndTime).Substring(6, 2);
        TempInTime = (StartTime).Substring(6, 2);

        if (TempOutTime == "AM" && TempInTime == "PM")
        {
            DateTime ss1 = DateTime.Parse(EndTime);
            // The shifted value is turned back into a string with the current culture's default
            // format, and the callers parse it again with Convert.ToDateTime under that same
            // culture.
            EndTime = ss1.AddDays(1).ToString();
        }
        return EndTime;
    }

}
