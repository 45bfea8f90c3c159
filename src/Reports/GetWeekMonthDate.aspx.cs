/*
 * Answers a request with a date range as plain text: a start and an end date joined by "$", each
 * formatted with the session's MDateFormat pattern. Page_Load reads the Type query value and the
 * session's month start and end days into fields, then calls GetDate, which builds the range, and
 * writes the result before ending the response. Type 0 gives the current week and 1 the previous
 * week, both bounded by the session's WeekStartDay and WeekEndDay. Type 3 runs from
 * objCommon.CurrentMonthStartDate() to today, and 4 and 5 give the current and previous periods
 * bounded by MonthStartDay and MonthEndDay. Any other Type yields an empty response.
 */
using System;
using System.Web;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Resources;
using BusinessAccessLayer;

public class Reports_GetWeekMonthDate : Base.BasePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// Holds the reply built by GetDate in the form "start$end". GetDate resets it to empty at the
    /// start of each call, so it stays empty for an unrecognised Type.
    /// </summary>
    private String ConcatenateString = String.Empty;

    /// <summary>
    /// intType stays 0 when the Type query value is absent or empty, and 0 selects the current-week
    /// range.
    /// </summary>
    private int intType, delta = 0;

    ResourceManager rm;

    CultureInfo ci;

    /// <summary>
    /// Day-of-month bounds of the custom period, read from session on each load. GetDate lowers
    /// them in place to fit shorter months, and the lowered values carry into the later steps of
    /// the same call.
    /// </summary>
    int intMonthStartDay;

    int intMonthEndDay;

    /// <summary>
    /// Scratch month length, used only by the Type 5 branch.
    /// </summary>
    int days;

    cls_Common objCommon = new cls_Common();

    #region PROPERTIES

    /// <summary>
    /// Gives typed access to the request's profile by casting Context.Profile; new hides the
    /// inherited member.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }


    protected new ASP.global_asax ApplicationInstance
    {
        get { return ((ASP.global_asax)(this.Context.ApplicationInstance)); }
    }

    #endregion

    /// <summary>
    /// The fields must be filled before GetDate runs. Response.End stops the rest of the page life
    /// cycle, so the body holds only the date string.
    /// </summary>
    protected override void Page_Load(Object sender, EventArgs e)
    {
        GC.Collect();

        base.Page_Load(sender, e);

        #region Reoucrce Mgr

        // The resource base name comes from the session's active language and is looked up in the
        // App_GlobalResources assembly.
        String sLanguageFilename = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(sLanguageFilename, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        #endregion

        #region Parameteres

        if (Request.QueryString["Type"] != null && Request.QueryString["Type"] != String.Empty)
        {
            // A non-numeric value makes Convert.ToInt32 throw FormatException.
            intType = Convert.ToInt32(Request.QueryString["Type"].ToString());
        }
        #endregion 
        // Convert.ToInt32 turns a missing session value into 0. A 0 then reaches new DateTime in
        // the Type 4 and 5 branches and throws ArgumentOutOfRangeException there.
        intMonthStartDay = Convert.ToInt32(Session["MonthStartDay"]);
        intMonthEndDay = Convert.ToInt32(Session["MonthEndDay"]);
        GetDate();
        Response.Write(ConcatenateString);
         
        Response.End();
    }

    private void GetDate()
    {
        DateTime nDate;
        DateTime dtServerCurrDate = DateTime.Now;
        ConcatenateString = String.Empty;
        nDate = DateTime.Now;

        // Moving seven days back before the week search makes Type 1 land in the previous week.
        if (intType == 1)
        {
            nDate = nDate.AddDays(-7);
        }

        if (intType == 1 || intType == 0)
        {
            DateTime firstdaysoftheweek = nDate;

            DateTime lastdaysoftheweek = nDate;

            // Walks back day by day to the WeekStartDay weekday (1 = Sunday through 7 = Saturday),
            // so it takes at most six steps and the current day itself can match. An unmatched
            // value leaves the date unchanged. lastdaysoftheweek ends up holding the range start.
            switch (Convert.ToString(Session["WeekStartDay"]))
            {
                case "1":
                    while (lastdaysoftheweek.DayOfWeek != DayOfWeek.Sunday)
                        lastdaysoftheweek = lastdaysoftheweek.AddDays(-1);
                    break;
                case "2":
                    while (lastdaysoftheweek.DayOfWeek != DayOfWeek.Monday)
                        lastdaysoftheweek = lastdaysoftheweek.AddDays(-1);
                    break;
                case "3":
                    while (lastdaysoftheweek.DayOfWeek != DayOfWeek.Tuesday)
                        lastdaysoftheweek = lastdaysoftheweek.AddDays(-1);
                    break;
                case "4":
                    while (lastdaysoftheweek.DayOfWeek != DayOfWeek.Wednesday)
                        lastdaysoftheweek = lastdaysoftheweek.AddDays(-1);
                    break;
                case "5":
                    while (lastdaysoftheweek.DayOfWeek != DayOfWeek.Thursday)
                        lastdaysoftheweek = lastdaysoftheweek.AddDays(-1);
                    break;
                case "6":
                    while (lastdaysoftheweek.DayOfWeek != DayOfWeek.Friday)
                        lastdaysoftheweek = lastdaysoftheweek.AddDays(-1);
                    break;
                case "7":
                    while (lastdaysoftheweek.DayOfWeek != DayOfWeek.Saturday)
                        lastdaysoftheweek = lastdaysoftheweek.AddDays(-1);
                    break;
            }
            ConcatenateString = Convert.ToDateTime(lastdaysoftheweek).ToString(Convert.ToString(Session["MDateFormat"]));
            firstdaysoftheweek = lastdaysoftheweek;
            // Walks forward from the start to the WeekEndDay weekday; if that is the start's own
            // weekday, the week is a single day. Example: with start Monday and end Sunday,
            // Wednesday the 12th gives Monday the 10th to Sunday the 16th.
            switch (Convert.ToString(Session["WeekEndDay"]))
            {
                case "1":
                    while (firstdaysoftheweek.DayOfWeek != DayOfWeek.Sunday)
                        firstdaysoftheweek = firstdaysoftheweek.AddDays(1);
                    break;
                case "2":
                    while (firstdaysoftheweek.DayOfWeek != DayOfWeek.Monday)
                        firstdaysoftheweek = firstdaysoftheweek.AddDays(1);
                    break;
                case "3":
                    while (firstdaysoftheweek.DayOfWeek != DayOfWeek.Tuesday)
                        firstdaysoftheweek = firstdaysoftheweek.AddDays(1);
                    break;
                case "4":
                    while (firstdaysoftheweek.DayOfWeek != DayOfWeek.Wednesday)
                        firstdaysoftheweek = firstdaysoftheweek.AddDays(1);
                    break;
                case "5":
                    while (firstdaysoftheweek.DayOfWeek != DayOfWeek.Thursday)
                        firstdaysoftheweek = firstdaysoftheweek.AddDays(1);
                    break;
                case "6":
                    while (firstdaysoftheweek.DayOfWeek != DayOfWeek.Friday)
                        firstdaysoftheweek = firstdaysoftheweek.AddDays(1);
                    break;
                case "7":
                    while (firstdaysoftheweek.DayOfWeek != DayOfWeek.Saturday)
                        firstdaysoftheweek = firstdaysoftheweek.AddDays(1);
                    break;
            }

            // The end is capped at the current moment, so the current week stops at today rather
            // than at a future date. The previous week ends at least a day before now and keeps
            // its own end.
            if (dtServerCurrDate < firstdaysoftheweek)
            {
                ConcatenateString = ConcatenateString + "$" + Convert.ToDateTime(dtServerCurrDate).ToString(Convert.ToString(Session["MDateFormat"]));
            }
            else
            {
                ConcatenateString = ConcatenateString + "$" + Convert.ToDateTime(firstdaysoftheweek).ToString(Convert.ToString(Session["MDateFormat"]));
            }
        }
        else if (intType == 3)
        {
            ConcatenateString = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(Convert.ToString(Session["MDateFormat"]));
            // Today goes through ToShortDateString and back under the current thread culture,
            // which drops the time of day.
            ConcatenateString = ConcatenateString + "$" + Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Convert.ToString(Session["MDateFormat"]));
        }
        else if (intType == 4)
        {
            DateTime nowDate = DateTime.Now;
            int delta = 0;
            delta = nowDate.Day;
            int dayscount = DateTime.DaysInMonth(nowDate.Year, nowDate.Month);
            // Both day bounds are clamped to this month's length, so 31 becomes 30 in April.
            if (dayscount < intMonthStartDay)
            {
                intMonthStartDay = dayscount;
            }
            if (dayscount < intMonthEndDay)
            {
                intMonthEndDay = dayscount;
            }
            DateTime firstdate = new DateTime(nowDate.Year, nowDate.Month, intMonthStartDay);
            DateTime seconddate = new DateTime(nowDate.Year, nowDate.Month, intMonthEndDay);
            // A start day still ahead this month means the period began last month. AddMonths
            // keeps the day number and cuts it to that month's last day if needed.
            if (nowDate < firstdate)
            {
                firstdate = firstdate.AddMonths(-1);
            }
            else
            {
                firstdate = (DateTime)firstdate;
            }
            // seconddate is at midnight, so on the end day itself the middle branch runs, and the
            // final else runs only at exactly midnight.
            if (nowDate < seconddate)
            {
                seconddate = (DateTime)seconddate;
            }
            else if (nowDate > seconddate)
            {
                // A start after the end marks a period that crosses a month boundary, so the end
                // moves to next month's end day. Example: days 26 and 25 on 28 March give 26 March
                // to 25 April, which the cap below shows as 26 March to 28 March.
                if (firstdate > seconddate)
                {
                    DateTime nextMonth = nowDate.AddMonths(1);
                    int Nextdays = 0;
                    Nextdays = DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month);
                    // The end day already clamped for this month is clamped again to next month's
                    // length; it can only get smaller here.
                    if (Nextdays < intMonthEndDay)
                    {
                        intMonthEndDay = Nextdays;
                    }
                    seconddate = new DateTime(nextMonth.Year, nextMonth.Month, intMonthEndDay);									   
                }
                else
                {
                    // Otherwise the end is rebuilt in this month from the clamped end day.
                    int Nextdays = 0;
                    Nextdays = DateTime.DaysInMonth(nowDate.Year, nowDate.Month);
                    if (Nextdays < intMonthEndDay)
                    {
                        intMonthEndDay = Nextdays;
                    }                    
                    seconddate = new DateTime(nowDate.Year, nowDate.Month, intMonthEndDay);
                }
            }
            else
            {
                seconddate = seconddate.AddMonths(+1);
            }
            ConcatenateString = Convert.ToDateTime(firstdate).ToString(Convert.ToString(Session["MDateFormat"]));
            // As with weeks, the end is capped at the current moment.
            if (dtServerCurrDate < seconddate)
            {
                ConcatenateString = ConcatenateString + "$" + Convert.ToDateTime(dtServerCurrDate).ToString(Convert.ToString(Session["MDateFormat"]));
            }
            else
            {
                ConcatenateString = ConcatenateString + "$" + Convert.ToDateTime(seconddate).ToString(Convert.ToString(Session["MDateFormat"]));
            }
        }
        else if (intType == 5)
        {
            DateTime nowDate = DateTime.Now;
            // Type 5 repeats the Type 4 steps from the same day one month back, which gives the
            // period before the current one. Its end is not capped at now.
            nowDate = nowDate.AddMonths(-1);
            int delta = 0;
            delta = nowDate.Day;
            days = DateTime.DaysInMonth(nowDate.Year, nowDate.Month);
            if (days < intMonthStartDay)
            {
                intMonthStartDay = days;
            }
            if (days < intMonthEndDay)
            {
                intMonthEndDay = days;
            }
            DateTime firstdate = new DateTime(nowDate.Year, nowDate.Month, intMonthStartDay);
            DateTime seconddate = new DateTime(nowDate.Year, nowDate.Month, intMonthEndDay);
            if (nowDate < firstdate)
            {
                firstdate = firstdate.AddMonths(-1);
            }
            else
            {
                firstdate = (DateTime)firstdate;
            }
            if (nowDate < seconddate)
            {
                seconddate = (DateTime)seconddate;
            }
            else if (nowDate > seconddate)
            {
                if (firstdate > seconddate)
                {
                    DateTime nextMonth = nowDate.AddMonths(1);
                    days = DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month);
                    if (days < intMonthEndDay)
                    {
                        intMonthEndDay = days;
                    }
                    seconddate = new DateTime(nextMonth.Year, nextMonth.Month, intMonthEndDay);
                }
                else
                {
                    // Here the period fits inside one month and has already ended, so the start
                    // moves to the month before the shifted date while the end stays in that
                    // date's month. Example: days 1 and 10 on 15 April shift to 15 March and give
                    // 1 February to 10 March.
                    DateTime prevMonth = nowDate.AddMonths(-1);
                    days = DateTime.DaysInMonth(nowDate.Year, nowDate.Month);
                    if (days < intMonthEndDay)
                    {
                        intMonthEndDay = days;
                    } 
                    days = DateTime.DaysInMonth(prevMonth.Year, prevMonth.Month);
                    if (days < intMonthStartDay)
                    {
                        intMonthStartDay = days;
                    }
                    seconddate = new DateTime(nowDate.Year, nowDate.Month, intMonthEndDay);
                    firstdate = new DateTime(prevMonth.Year, prevMonth.Month, intMonthStartDay);
                }
            }
            else
            {
                seconddate = seconddate.AddMonths(+1);
            }
            // Both ends are written exactly as computed, joined by "$".
            ConcatenateString = Convert.ToDateTime(firstdate).ToString(Convert.ToString(Session["MDateFormat"]));
            ConcatenateString = ConcatenateString + "$" + Convert.ToDateTime(seconddate).ToString(Convert.ToString(Session["MDateFormat"]));
        }
    }
}
