/*
 * Checks up to three break periods typed into the shift form against the shift's in and out times,
 * returning 1 to accept and 0 to refuse, and queuing a browser alert that names the rule broken.
 * Break_Validate picks one branch by which break text boxes are filled. That branch rejects
 * matching box text, parses the times, and uses the AM/PM designator to move a night shift's out
 * time and its after-midnight breaks one day later. It then tests that breaks lie inside the
 * shift, end no earlier than they start and come in order. Steps share page members, so the order
 * of AddDays calls and tests matters.
 */
#region Directives
using System;


using System.Data;


using System.Web;

using System.Web.Security;

using System.Web.UI;

using System.Web.UI.HtmlControls;

using System.Web.UI.WebControls;

using System.Web.UI.WebControls.WebParts;

using System.Data.SqlClient;

using BusinessAccessLayer;

using DataAccessLayer;


#endregion


    public partial class Masters_TA_UI_Master_ShiftModify : Base.BasePage 
    {
        #region Button Events

        /// <summary>
        /// To Validate Break Time.
        /// </summary>
        private int Break_Validate()
        {
            // Returns 0 after registering an alert for the first rule broken or when a time cannot
            // be read, and 1 otherwise.
            // Every day test below reads a time's "hh:mm tt" text from index 6 on: "PM" falls on
            // the shift's first day, before midnight, and "AM" on the next day.
            try
            {
                if (txt_BreakStratTime1.Text != "" && txt_BreakEndTime1.Text != ""
                    && txt_BreakStartTime2.Text != "" && txt_BreakEndTime2.Text != ""
                    && txt_BreakStartTime3.Text != "" && txt_BreakEndTime3.Text != "")
                {
                    // Compares the raw box text, not parsed times, so it refuses a break only when
                    // its start and end boxes hold the same characters. The ordering tests further
                    // down use a plain less-than, so an end equal to its start would pass them;
                    // this text test is what turns away a zero-length break typed the same way
                    // twice.
                    if (txt_BreakStratTime1.Text == txt_BreakEndTime1.Text)
                    {

                        // RegisterStartupScript adds the alert to the script sent with the page
                        // when it renders, under the key "showalert" for this page type. GetString
                        // looks up the message text for the current culture in the resource set.
                        // Because every refusing path returns straight after registering, one call
                        // registers at most one alert.
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BreakTime", culture) + "');", true);
                        return 0;
                    }
                    if (txt_BreakStartTime2.Text == txt_BreakEndTime2.Text)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BreakTime", culture) + "');", true);
                        return 0;
                    }
                    // The clash tests below hang off this if, but each equality test above returns
                    // when it fires, so the clash tests run only after all three breaks have
                    // different start and end text.
                    if (txt_BreakStartTime3.Text == txt_BreakEndTime3.Text)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BreakTime", culture) + "');", true);
                        return 0;
                    }
                    else if (txt_BreakEndTime1.Text == txt_BreakStartTime2.Text)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_Clash", culture) + "');", true);
                        return 0;
                    }
                    else if (txt_BreakEndTime2.Text == txt_BreakStartTime3.Text)
                    {
                        // Same text test between break II's end and break III's start, with its
                        // own message key. In this branch no text test compares break I's end with
                        // break III's start; the numeric ordering tests cover that pair
                        // indirectly.
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_Clash1", culture) + "');", true);
                        return 0;
                    }
                    else
                    {
                        // Convert.ToDateTime parses with the current culture. A text that holds
                        // only a time gets today's date, so unless the boxes carry dates, both
                        // shift values and all break values fall on one calendar day and compare
                        // by clock time. A text it cannot parse throws FormatException, which
                        // leaves the try block for the catch, which refuses the breaks.
                        Shift_In_Time = Convert.ToDateTime(txt_ShiftInTime.Text);
                        Shift_Out_Time = Convert.ToDateTime(txt_ShiftOuttime.Text);

                        // Break_Start_Time_I and the other shift and break values are page
                        // members, not locals. This branch overwrites all eight from the boxes, so
                        // nothing read here comes from an earlier call. After the method returns
                        // they keep the parsed values with any day shifts applied below.
                        Break_Start_Time_I = Convert.ToDateTime(txt_BreakStratTime1.Text);
                        Break_End_Time_I = Convert.ToDateTime(txt_BreakEndTime1.Text);

                        Break_Start_Time_II = Convert.ToDateTime(txt_BreakStartTime2.Text);
                        Break_End_Time_II = Convert.ToDateTime(txt_BreakEndTime2.Text);

                        Break_Start_Time_III = Convert.ToDateTime(txt_BreakStartTime3.Text);
                        Break_End_Time_III = Convert.ToDateTime(txt_BreakEndTime3.Text);

                        // The day strings are built again from the box text, not from
                        // Shift_In_Time or Shift_Out_Time. The AddDays calls below therefore never
                        // change them, and every later day test in this branch reads the same
                        // strings. "hh:mm tt" always yields a two-digit hour, so Substring(6) is
                        // the AM/PM designator: 22:30 gives "10:30 PM".
                        Shift_In_Time_day = Convert.ToDateTime(txt_ShiftInTime.Text).ToString("hh:mm tt");
                        Shift_Out_Time_Day = Convert.ToDateTime(txt_ShiftOuttime.Text).ToString("hh:mm tt");

                        // The formatted strings are also page members and, like the DateTime
                        // values, are all rebuilt in this branch. Only these strings decide which
                        // day-shift pattern applies, because the DateTime values all carry the
                        // same date at this point.
                        formattedBreakStart1 = Convert.ToDateTime(txt_BreakStratTime1.Text).ToString("hh:mm tt");
                        formattedBreakEnd1 = Convert.ToDateTime(txt_BreakEndTime1.Text).ToString("hh:mm tt");

                        formattedBreakStart2 = Convert.ToDateTime(txt_BreakStartTime2.Text).ToString("hh:mm tt");
                        formattedBreakEnd2 = Convert.ToDateTime(txt_BreakEndTime2.Text).ToString("hh:mm tt");
                        formattedBreakStart3 = Convert.ToDateTime(txt_BreakStartTime3.Text).ToString("hh:mm tt");
                        formattedBreakEnd3 = Convert.ToDateTime(txt_BreakEndTime3.Text).ToString("hh:mm tt");

                        // Day test on both shift strings. When it passes, the out time moves one
                        // day later so the shift runs forward: an in time of 22:00 and an out time
                        // of 06:00 become 22:00 today to 06:00 tomorrow, an 8-hour span. When it
                        // fails, an in time later than the out time is rejected with
                        // Invalid_ShiftTime. An in time equal to the out time is not rejected,
                        // but then no break can meet the strict range checks below.
                        if (Shift_In_Time_day.Substring(6) == "PM" && Shift_Out_Time_Day.Substring(6) == "AM") // if Shift Spans across two days.
                        {
                            Shift_Out_Time = Shift_Out_Time.AddDays(1);
                        }

                        else if (Shift_In_Time > Shift_Out_Time)  // If Shift In Time is Greater than Shift Out Time
                        {
                            // Reached only when the day test above fails. A shift of 11:00 AM to
                            // 09:00 AM is refused here. A shift of 02:00 PM to 10:00 AM passes the
                            // day test instead and is treated as running overnight to 10:00 AM the
                            // next day.
                            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Invalid_ShiftTime", culture) + "');", true);
                            return 0;
                        }

                        // Same day test as above, read from the same strings. Here it chooses
                        // between the night-shift path, which moves after-midnight breaks to
                        // tomorrow, and the plain path further down, where every break stays on
                        // today's date.
                        if (Shift_In_Time_day.Substring(6) == "PM" && Shift_Out_Time_Day.Substring(6) == "AM")
                        {
                            // First pattern: every break starts and ends in the morning, so all
                            // six times belong to the day after the shift starts. For example,
                            // shift 10:00 PM to 06:00 AM with breaks 01:00–01:30, 03:00–03:15 and
                            // 04:00–04:30 AM has all six moved to tomorrow, where they fall
                            // between 10:00 PM today and 06:00 AM tomorrow.
                            if (formattedBreakStart1.Substring(6) == "AM" &&
                                formattedBreakEnd1.Substring(6) == "AM" &&
                                formattedBreakStart2.Substring(6) == "AM" &&
                                formattedBreakEnd2.Substring(6) == "AM" &&
                                formattedBreakStart3.Substring(6) == "AM" &&
                                formattedBreakEnd3.Substring(6) == "AM") // if the break Ist spans across two days but is the next day
                            {
                                Break_Start_Time_I = Break_Start_Time_I.AddDays(1);
                                Break_End_Time_I = Break_End_Time_I.AddDays(1);

                                Break_Start_Time_II = Break_Start_Time_II.AddDays(1);
                                Break_End_Time_II = Break_End_Time_II.AddDays(1);

                                Break_Start_Time_III = Break_Start_Time_III.AddDays(1);
                                Break_End_Time_III = Break_End_Time_III.AddDays(1);

                                // Each comparison is strict, so a break may not start exactly at
                                // shift in or end exactly at shift out. With shift 10:00 PM to
                                // 06:00 AM, a break from 05:30 to 06:00 AM is refused because its
                                // end equals Shift_Out_Time.
                                if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                    && Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (formattedBreakStart1.Substring(6) == "PM" &&
                                     formattedBreakEnd1.Substring(6) == "AM" &&
                                     formattedBreakStart2.Substring(6) == "AM" &&
                                     formattedBreakEnd2.Substring(6) == "AM" &&
                                     formattedBreakStart3.Substring(6) == "AM" &&
                                     formattedBreakEnd3.Substring(6) == "AM") // if the break Ist spans across two days 
                            {
                                Break_End_Time_I = Break_End_Time_I.AddDays(1);

                                Break_Start_Time_II = Break_Start_Time_II.AddDays(1);
                                Break_End_Time_II = Break_End_Time_II.AddDays(1);

                                Break_Start_Time_III = Break_Start_Time_III.AddDays(1);
                                Break_End_Time_III = Break_End_Time_III.AddDays(1);

                                if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                    && Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }

                            }
                            else if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }

                            // A second, separate chain of patterns, not an else of the chain
                            // above, so it always runs next and reads the members as the first
                            // chain left them. After the all-morning pattern has moved every
                            // break, neither pattern here matches and the fallback range test
                            // reruns on the already-moved values.
                            if (formattedBreakStart1.Substring(6) == "PM" &&
                                     formattedBreakEnd1.Substring(6) == "PM" &&
                                     formattedBreakStart2.Substring(6) == "AM" &&
                                     formattedBreakEnd2.Substring(6) == "AM" &&
                                     formattedBreakStart3.Substring(6) == "AM" &&
                                     formattedBreakEnd3.Substring(6) == "AM") // if the break IInd spans across two days but is the next day
                            {
                                Break_Start_Time_II = Break_Start_Time_II.AddDays(1);
                                Break_End_Time_II = Break_End_Time_II.AddDays(1);

                                Break_Start_Time_III = Break_Start_Time_III.AddDays(1);
                                Break_End_Time_III = Break_End_Time_III.AddDays(1);

                                if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                    && Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (formattedBreakStart1.Substring(6) == "PM" &&
                                 formattedBreakEnd1.Substring(6) == "PM" &&
                                 formattedBreakStart2.Substring(6) == "PM" &&
                                 formattedBreakEnd2.Substring(6) == "AM" &&
                                 formattedBreakStart3.Substring(6) == "AM" &&
                                 formattedBreakEnd3.Substring(6) == "AM") // if the break IInd spans across two days
                            {
                                Break_End_Time_II = Break_End_Time_II.AddDays(1);

                                Break_Start_Time_III = Break_Start_Time_III.AddDays(1);
                                Break_End_Time_III = Break_End_Time_III.AddDays(1);

                                if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                    && Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }

                            if (formattedBreakStart1.Substring(6) == "PM" &&
                                 formattedBreakEnd1.Substring(6) == "PM" &&
                                 formattedBreakStart2.Substring(6) == "PM" &&
                                 formattedBreakEnd2.Substring(6) == "PM" &&
                                 formattedBreakStart3.Substring(6) == "AM" &&
                                 formattedBreakEnd3.Substring(6) == "AM") // if the break IIIrd spans across two days but is the next day
                            {
                                Break_Start_Time_III = Break_Start_Time_III.AddDays(1);
                                Break_End_Time_III = Break_End_Time_III.AddDays(1);

                                if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                    && Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }
                            }
                            // Sixth pattern: only break III crosses midnight, so only its end
                            // moves. This if is not joined to the one above; the fallback below
                            // belongs to this pattern alone.
                            if (formattedBreakStart1.Substring(6) == "PM" &&
                                 formattedBreakEnd1.Substring(6) == "PM" &&
                                 formattedBreakStart2.Substring(6) == "PM" &&
                                 formattedBreakEnd2.Substring(6) == "PM" &&
                                 formattedBreakStart3.Substring(6) == "PM" &&
                                 formattedBreakEnd3.Substring(6) == "AM") // if the break IIIrd spans across two days
                            {
                                Break_End_Time_III = Break_End_Time_III.AddDays(1);

                                if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                    && Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                    && Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time))
                            {
                                // Fallback for the last pattern: all three breaks are range-tested
                                // with whatever day shifts the earlier chains applied.
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }

                        }

                        else
                        {
                            // Plain path for a shift that fails the night-shift day test. No break
                            // is moved, so every time compares on the same date. With shift 08:00
                            // AM to 05:00 PM, a break from 01:00 to 01:30 PM passes, while a break
                            // from 07:30 to 08:00 AM fails because its start is not later than
                            // 08:00.
                            if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }
                            if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }
                            if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                    && Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }
                        }

                        // The end-before-start tests run after the range tests in this branch, on
                        // the members as those left them. A break starting PM and ending AM gets
                        // its end moved one day so that 11:30 PM to 12:30 AM counts as running
                        // forward. On a night shift that end may already have moved earlier, in
                        // which case it now sits two days after its start and the test still
                        // passes.
                        if (formattedBreakStart1.Substring(6) == "PM" && formattedBreakEnd1.Substring(6) == "AM")
                        {
                            Break_End_Time_I = Break_End_Time_I.AddDays(1);
                            if (Break_End_Time_I < Break_Start_Time_I)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_I", culture) + "');", true);
                                return 0;
                            }
                        }
                        else
                        {
                            if (Break_End_Time_I < Break_Start_Time_I)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_I", culture) + "');", true);
                                return 0;
                            }
                        }

                        // Same end-before-start rule for break II, with the same midnight
                        // adjustment and its own message key.
                        if (formattedBreakStart2.Substring(6) == "PM" && formattedBreakEnd2.Substring(6) == "AM")
                        {
                            Break_End_Time_II = Break_End_Time_II.AddDays(1);
                            if (Break_End_Time_II < Break_Start_Time_II)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_II", culture) + "');", true);
                                return 0;
                            }
                        }
                        else
                        {
                            if (Break_End_Time_II < Break_Start_Time_II)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_II", culture) + "');", true);
                                return 0;
                            }
                        }
                        // Same rule for break III.
                        if (formattedBreakStart3.Substring(6) == "PM" && formattedBreakEnd3.Substring(6) == "AM")
                        {
                            Break_End_Time_III = Break_End_Time_III.AddDays(1);
                            if (Break_End_Time_III < Break_Start_Time_III)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_III", culture) + "');", true);
                                return 0;
                            }
                        }
                        else
                        {
                            if (Break_End_Time_III < Break_Start_Time_III)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_III", culture) + "');", true);
                                return 0;
                            }
                        }

                        // The ordering tests split again on the night-shift day test; a shift that
                        // fails it uses the plain comparisons in the else branch further down.
                        if (Shift_In_Time_day.Substring(6) == "PM" && Shift_Out_Time_Day.Substring(6) == "AM")
                        {
                            if (formattedBreakStart1.Substring(6) == "AM" &&
                                formattedBreakEnd1.Substring(7) == "AM" &&
                                formattedBreakStart2.Substring(6) == "AM" &&
                                formattedBreakEnd2.Substring(6) == "AM" &&
                                formattedBreakStart3.Substring(6) == "AM" &&
                                formattedBreakEnd3.Substring(6) == "AM")
                            {
                                if ((Break_Start_Time_II < Break_End_Time_I))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_II", culture) + "');", true);
                                    return 0;
                                }
                                if ((Break_Start_Time_III < Break_End_Time_II))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_III", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (formattedBreakStart1.Substring(6) == "PM" &&
                                formattedBreakEnd1.Substring(7) == "AM" &&
                                formattedBreakStart2.Substring(6) == "AM" &&
                                formattedBreakEnd2.Substring(6) == "AM" &&
                                formattedBreakStart3.Substring(6) == "AM" &&
                                formattedBreakEnd3.Substring(6) == "AM")
                            {
                                Break_End_Time_I = Break_End_Time_I.AddDays(1);
                                Break_Start_Time_II = Break_Start_Time_II.AddDays(1);
                                Break_End_Time_II = Break_End_Time_II.AddDays(1);
                                Break_Start_Time_III = Break_Start_Time_III.AddDays(1);
                                Break_End_Time_III = Break_End_Time_III.AddDays(1);

                                if ((Break_Start_Time_II < Break_End_Time_I))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_II", culture) + "');", true);
                                    return 0;
                                }
                                if ((Break_Start_Time_III < Break_End_Time_II))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_III", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (formattedBreakStart1.Substring(6) == "PM" &&
                                formattedBreakEnd1.Substring(7) == "PM" &&
                                formattedBreakStart2.Substring(6) == "PM" &&
                                formattedBreakEnd2.Substring(6) == "AM" &&
                                formattedBreakStart3.Substring(6) == "AM" &&
                                formattedBreakEnd3.Substring(6) == "AM")
                            {
                                Break_End_Time_II = Break_End_Time_II.AddDays(1);
                                Break_Start_Time_III = Break_Start_Time_III.AddDays(1);
                                Break_End_Time_III = Break_End_Time_III.AddDays(1);

                                if ((Break_Start_Time_II < Break_End_Time_I))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_II", culture) + "');", true);
                                    return 0;
                                }
                                if ((Break_Start_Time_III < Break_End_Time_II))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_III", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (formattedBreakStart1.Substring(6) == "AM" &&
                                formattedBreakEnd1.Substring(7) == "AM" &&
                                formattedBreakStart2.Substring(6) == "AM" &&
                                formattedBreakEnd2.Substring(6) == "AM" &&
                                formattedBreakStart3.Substring(6) == "PM" &&
                                formattedBreakEnd3.Substring(6) == "AM")
                            {
                                Break_End_Time_III = Break_End_Time_III.AddDays(1);

                                if ((Break_Start_Time_II < Break_End_Time_I))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_II", culture) + "');", true);
                                    return 0;
                                }
                                if ((Break_Start_Time_III < Break_End_Time_II))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_III", culture) + "');", true);
                                    return 0;
                                }
                            }
                        }
                        else
                        {
                            if ((Break_Start_Time_II < Break_End_Time_I))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_II", culture) + "');", true);
                                return 0;
                            }

                            // Break III may not start before break II ends. With each break's end
                            // already shown to be no earlier than its start, this test and the one
                            // above together keep I, II and III in time order, so break III needs
                            // no direct comparison with break I.
                            if ((Break_Start_Time_III < Break_End_Time_II))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_III", culture) + "');", true);
                                return 0;
                            }
                        }
                    }
                }

                else if (txt_BreakStratTime1.Text != "" && txt_BreakEndTime1.Text != ""
                    && txt_BreakStartTime2.Text != "" && txt_BreakEndTime2.Text != "")
                {

                    if (txt_BreakStratTime1.Text == txt_BreakEndTime1.Text)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BreakTime", culture) + "');", true);
                        return 0;
                    }
                    if (txt_BreakStartTime2.Text == txt_BreakEndTime2.Text)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BreakTime", culture) + "');", true);
                        return 0;
                    }
                    else if (txt_BreakEndTime1.Text == txt_BreakStartTime2.Text)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_Clash", culture) + "');", true);
                        return 0;
                    }
                    else
                    {
                        Shift_In_Time = Convert.ToDateTime(txt_ShiftInTime.Text);
                        Shift_Out_Time = Convert.ToDateTime(txt_ShiftOuttime.Text);

                        Break_Start_Time_I = Convert.ToDateTime(txt_BreakStratTime1.Text);
                        Break_End_Time_I = Convert.ToDateTime(txt_BreakEndTime1.Text);

                        Break_Start_Time_II = Convert.ToDateTime(txt_BreakStartTime2.Text);
                        Break_End_Time_II = Convert.ToDateTime(txt_BreakEndTime2.Text);

                        Shift_In_Time_day = Convert.ToDateTime(txt_ShiftInTime.Text).ToString("hh:mm tt");
                        Shift_Out_Time_Day = Convert.ToDateTime(txt_ShiftOuttime.Text).ToString("hh:mm tt");

                        formattedBreakStart1 = Convert.ToDateTime(txt_BreakStratTime1.Text).ToString("hh:mm tt");
                        formattedBreakEnd1 = Convert.ToDateTime(txt_BreakEndTime1.Text).ToString("hh:mm tt");

                        formattedBreakStart2 = Convert.ToDateTime(txt_BreakStartTime2.Text).ToString("hh:mm tt");
                        formattedBreakEnd2 = Convert.ToDateTime(txt_BreakEndTime2.Text).ToString("hh:mm tt");

                        if (Shift_In_Time_day.Substring(6) == "PM" && Shift_Out_Time_Day.Substring(6) == "AM") // if Shift Spans across two days.
                        {
                            Shift_Out_Time = Shift_Out_Time.AddDays(1);
                        }
                        else if (Shift_In_Time > Shift_Out_Time)  // If Shift In Time is Greater than Shift Out Time
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Invalid_ShiftTime", culture) + "');", true);
                            return 0;
                        }

                        // In this branch, unlike the three-break branch, the end-before-start
                        // tests come before the range tests. Any PM-to-AM end is therefore already
                        // one day later when the night-shift patterns below run.
                        if (formattedBreakStart1.Substring(6) == "PM" && formattedBreakEnd1.Substring(6) == "AM")
                        {
                            Break_End_Time_I = Break_End_Time_I.AddDays(1);
                            if (Break_End_Time_I < Break_Start_Time_I)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_I", culture) + "');", true);
                                return 0;
                            }
                        }
                        else
                        {
                            if (Break_End_Time_I < Break_Start_Time_I)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_I", culture) + "');", true);
                                return 0;
                            }
                        }

                        if (formattedBreakStart2.Substring(6) == "PM" && formattedBreakEnd2.Substring(6) == "AM")
                        {
                            Break_End_Time_II = Break_End_Time_II.AddDays(1);
                            if (Break_End_Time_II < Break_Start_Time_II)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_II", culture) + "');", true);
                                return 0;
                            }
                        }
                        else
                        {
                            if (Break_End_Time_II < Break_Start_Time_II)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_II", culture) + "');", true);
                                return 0;
                            }
                        }

                        if (Shift_In_Time_day.Substring(6) == "PM" && Shift_Out_Time_Day.Substring(6) == "AM")
                        {
                            // All-morning pattern for two breaks: both move to the day after the
                            // shift starts, then both must lie strictly inside the shift.
                            if (formattedBreakStart1.Substring(6) == "AM" &&
                                formattedBreakEnd1.Substring(6) == "AM" &&
                                formattedBreakStart2.Substring(6) == "AM" &&
                                formattedBreakEnd2.Substring(6) == "AM") // if the break Ist spans across two days but is the next day
                            {
                                Break_Start_Time_I = Break_Start_Time_I.AddDays(1);
                                Break_End_Time_I = Break_End_Time_I.AddDays(1);

                                Break_Start_Time_II = Break_Start_Time_II.AddDays(1);
                                Break_End_Time_II = Break_End_Time_II.AddDays(1);

                                if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (formattedBreakStart1.Substring(6) == "PM" &&
                                     formattedBreakEnd1.Substring(6) == "AM" &&
                                     formattedBreakStart2.Substring(6) == "AM" &&
                                     formattedBreakEnd2.Substring(6) == "AM") // if the break Ist spans across two days 
                            {
                                // Break I's end is moved only while it still shares the start's
                                // date. With time-only text the move made above for the same
                                // PM-to-AM case has already given it the next date, so the end is
                                // not pushed a second day here.
                                if (Break_End_Time_I.Date == Break_Start_Time_I.Date)
                                {
                                    Break_End_Time_I = Break_End_Time_I.AddDays(1);

                                }
                                // Break II is wholly after midnight in this pattern, so both of
                                // its times move to tomorrow.
                                Break_Start_Time_II = Break_Start_Time_II.AddDays(1);
                                Break_End_Time_II = Break_End_Time_II.AddDays(1);


                                if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                ))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }

                            }
                            else if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }

                            if (formattedBreakStart1.Substring(6) == "PM" &&
                                     formattedBreakEnd1.Substring(6) == "PM" &&
                                     formattedBreakStart2.Substring(6) == "AM" &&
                                     formattedBreakEnd2.Substring(6) == "AM") // if the break IInd spans across two days but is the next day
                            {
                                Break_Start_Time_II = Break_Start_Time_II.AddDays(1);
                                Break_End_Time_II = Break_End_Time_II.AddDays(1);


                                if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                ))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                ))
                            {
                                // Fallback of this second chain, re-testing both breaks as the
                                // members now stand.
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }
                        }
                        else
                        {
                            if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }
                            if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                ))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }
                        }

                        if (Shift_In_Time_day.Substring(6) == "PM" && Shift_Out_Time_Day.Substring(6) == "AM")
                        {
                            if (formattedBreakStart1.Substring(6) == "AM" &&
                                formattedBreakEnd1.Substring(7) == "AM" &&
                                formattedBreakStart2.Substring(6) == "AM" &&
                                formattedBreakEnd2.Substring(6) == "AM")
                            {
                                if ((Break_Start_Time_II < Break_End_Time_I))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_II", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (formattedBreakStart1.Substring(6) == "PM" &&
                                formattedBreakEnd1.Substring(7) == "AM" &&
                                formattedBreakStart2.Substring(6) == "AM" &&
                                formattedBreakEnd2.Substring(6) == "AM")
                            {
                                Break_End_Time_I = Break_End_Time_I.AddDays(1);
                                Break_Start_Time_II = Break_Start_Time_II.AddDays(1);
                                if ((Break_Start_Time_II < Break_End_Time_I))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_II", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if ((Break_Start_Time_II < Break_End_Time_I))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_II", culture) + "');", true);
                                return 0;
                            }
                        }
                        else if ((Break_Start_Time_II < Break_End_Time_I))
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_II", culture) + "');", true);
                            return 0;
                        }
                    }
                }

                else if (txt_BreakStratTime1.Text != "" && txt_BreakEndTime1.Text != ""
                    && txt_BreakStartTime3.Text != "" && txt_BreakEndTime3.Text != "")
                {
                    if (txt_BreakStratTime1.Text == txt_BreakEndTime1.Text)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BreakTime", culture) + "');", true);
                        return 0;
                    }
                    if (txt_BreakStartTime3.Text == txt_BreakEndTime3.Text)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BreakTime", culture) + "');", true);
                        return 0;
                    }

                    else if (txt_BreakEndTime1.Text == txt_BreakStartTime3.Text)
                    {
                        // Text clash between break I's end and break III's start, reported with
                        // the Break_Clash2 key.
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_Clash2", culture) + "');", true);
                        return 0;
                    }
                    else
                    {
                        Shift_In_Time = Convert.ToDateTime(txt_ShiftInTime.Text);
                        Shift_Out_Time = Convert.ToDateTime(txt_ShiftOuttime.Text);

                        Break_Start_Time_I = Convert.ToDateTime(txt_BreakStratTime1.Text);
                        Break_End_Time_I = Convert.ToDateTime(txt_BreakEndTime1.Text);

                        Break_Start_Time_III = Convert.ToDateTime(txt_BreakStartTime3.Text);
                        Break_End_Time_III = Convert.ToDateTime(txt_BreakEndTime3.Text);

                        Shift_In_Time_day = Convert.ToDateTime(txt_ShiftInTime.Text).ToString("hh:mm tt");
                        Shift_Out_Time_Day = Convert.ToDateTime(txt_ShiftOuttime.Text).ToString("hh:mm tt");

                        formattedBreakStart1 = Convert.ToDateTime(txt_BreakStratTime1.Text).ToString("hh:mm tt");
                        formattedBreakEnd1 = Convert.ToDateTime(txt_BreakEndTime1.Text).ToString("hh:mm tt");

                        formattedBreakStart3 = Convert.ToDateTime(txt_BreakStartTime3.Text).ToString("hh:mm tt");
                        formattedBreakEnd3 = Convert.ToDateTime(txt_BreakEndTime3.Text).ToString("hh:mm tt");

                        if (Shift_In_Time_day.Substring(6) == "PM" && Shift_Out_Time_Day.Substring(6) == "AM") // if Shift Spans across two days.
                        {
                            Shift_Out_Time = Shift_Out_Time.AddDays(1);
                        }
                        else if (Shift_In_Time > Shift_Out_Time)  // If Shift In Time is Greater than Shift Out Time
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Invalid_ShiftTime", culture) + "');", true);
                            return 0;
                        }

                        // As in the I-and-II branch, the end-before-start tests run before the
                        // range tests, so a PM-to-AM end is already one day later below.
                        if (formattedBreakStart1.Substring(6) == "PM" && formattedBreakEnd1.Substring(6) == "AM")
                        {
                            Break_End_Time_I = Break_End_Time_I.AddDays(1);
                            if (Break_End_Time_I < Break_Start_Time_I)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_I", culture) + "');", true);
                                return 0;
                            }
                        }
                        else
                        {
                            if (Break_End_Time_I < Break_Start_Time_I)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_I", culture) + "');", true);
                                return 0;
                            }
                        }


                        if (formattedBreakStart3.Substring(6) == "PM" && formattedBreakEnd3.Substring(6) == "AM")
                        {
                            Break_End_Time_III = Break_End_Time_III.AddDays(1);
                            if (Break_End_Time_III < Break_Start_Time_III)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_III", culture) + "');", true);
                                return 0;
                            }
                        }
                        else
                        {
                            if (Break_End_Time_III < Break_Start_Time_III)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_III", culture) + "');", true);
                                return 0;
                            }
                        }

                        if (Shift_In_Time_day.Substring(6) == "PM" && Shift_Out_Time_Day.Substring(6) == "AM")
                        {
                            // Both breaks after midnight: all four times move to the next day
                            // before the strict range test.
                            if (formattedBreakStart1.Substring(6) == "AM" &&
                                formattedBreakEnd1.Substring(6) == "AM" &&
                                formattedBreakStart3.Substring(6) == "AM" &&
                                formattedBreakEnd3.Substring(6) == "AM") // if the break Ist spans across two days but is the next day
                            {
                                Break_Start_Time_I = Break_Start_Time_I.AddDays(1);
                                Break_End_Time_I = Break_End_Time_I.AddDays(1);


                                Break_Start_Time_III = Break_Start_Time_III.AddDays(1);
                                Break_End_Time_III = Break_End_Time_III.AddDays(1);

                                if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (formattedBreakStart1.Substring(6) == "PM" &&
                                     formattedBreakEnd1.Substring(6) == "AM" &&
                                     formattedBreakStart3.Substring(6) == "AM" &&
                                     formattedBreakEnd3.Substring(6) == "AM") // if the break Ist spans across two days 
                            {
                                // Same date guard as in the I-and-II branch: break I's end moves
                                // only while it shares its start's date, so it is not moved twice.
                                if (Break_End_Time_I.Date == Break_Start_Time_I.Date)
                                {
                                    Break_End_Time_I = Break_End_Time_I.AddDays(1);

                                }
                                Break_Start_Time_III = Break_Start_Time_III.AddDays(1);
                                Break_End_Time_III = Break_End_Time_III.AddDays(1);

                                if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time
                                ))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }

                            }
                            else if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }
                            if (formattedBreakStart1.Substring(6) == "PM" &&
                                     formattedBreakEnd1.Substring(6) == "PM" &&
                                     formattedBreakStart3.Substring(6) == "AM" &&
                                     formattedBreakEnd3.Substring(6) == "AM")
                            {


                                Break_Start_Time_III = Break_Start_Time_III.AddDays(1);
                                Break_End_Time_III = Break_End_Time_III.AddDays(1);


                                if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time
                                ))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time
                                ))
                            {
                                // Fallback of the second chain, re-testing both breaks.
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }

                        }
                        else
                        {
                            // Day-shift path with no moves; the combined test after this can fail
                            // only on break III.
                            if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }
                            if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time
                                    && Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time
                                ))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }
                        }

                        if (Shift_In_Time_day.Substring(6) == "PM" && Shift_Out_Time_Day.Substring(6) == "AM")
                        {
                            if (formattedBreakStart1.Substring(6) == "AM" &&
                                formattedBreakEnd1.Substring(7) == "AM" &&
                                formattedBreakStart3.Substring(6) == "AM" &&
                                formattedBreakEnd3.Substring(6) == "AM")
                            {
                                if ((Break_Start_Time_III < Break_End_Time_I))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_III1", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (formattedBreakStart1.Substring(6) == "PM" &&
                                formattedBreakEnd1.Substring(7) == "AM" &&
                                formattedBreakStart3.Substring(6) == "AM" &&
                                formattedBreakEnd3.Substring(6) == "AM")
                            {
                                Break_End_Time_I = Break_End_Time_I.AddDays(1);
                                Break_Start_Time_III = Break_Start_Time_III.AddDays(1);
                                if ((Break_Start_Time_III < Break_End_Time_I))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_III1", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if ((Break_Start_Time_III < Break_End_Time_I))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_III1", culture) + "');", true);
                                return 0;
                            }
                        }
                        else if ((Break_Start_Time_III < Break_End_Time_I))
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_III1", culture) + "');", true);
                            return 0;
                        }
                    }
                }

                else if (txt_BreakStartTime2.Text != "" && txt_BreakEndTime2.Text != ""
                    && txt_BreakStartTime3.Text != "" && txt_BreakEndTime3.Text != "")
                {
                    if (txt_BreakStartTime2.Text == txt_BreakEndTime2.Text)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BreakTime", culture) + "');", true);
                        return 0;
                    }
                    if (txt_BreakStartTime3.Text == txt_BreakEndTime3.Text)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BreakTime", culture) + "');", true);
                        return 0;
                    }
                    else if (txt_BreakEndTime2.Text == txt_BreakStartTime3.Text)
                    {
                        // Text clash between break II's end and break III's start, using the same
                        // Break_Clash1 key as the three-break branch.
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_Clash1", culture) + "');", true);
                        return 0;
                    }
                    else
                    {
                        Shift_In_Time = Convert.ToDateTime(txt_ShiftInTime.Text);
                        Shift_Out_Time = Convert.ToDateTime(txt_ShiftOuttime.Text);

                        Break_Start_Time_II = Convert.ToDateTime(txt_BreakStartTime2.Text);
                        Break_End_Time_II = Convert.ToDateTime(txt_BreakEndTime2.Text);

                        Break_Start_Time_III = Convert.ToDateTime(txt_BreakStartTime3.Text);
                        Break_End_Time_III = Convert.ToDateTime(txt_BreakEndTime3.Text);

                        Shift_In_Time_day = Convert.ToDateTime(txt_ShiftInTime.Text).ToString("hh:mm tt");
                        Shift_Out_Time_Day = Convert.ToDateTime(txt_ShiftOuttime.Text).ToString("hh:mm tt");

                        formattedBreakStart2 = Convert.ToDateTime(txt_BreakStartTime2.Text).ToString("hh:mm tt");
                        formattedBreakEnd2 = Convert.ToDateTime(txt_BreakEndTime2.Text).ToString("hh:mm tt");

                        formattedBreakStart3 = Convert.ToDateTime(txt_BreakStartTime3.Text).ToString("hh:mm tt");
                        formattedBreakEnd3 = Convert.ToDateTime(txt_BreakEndTime3.Text).ToString("hh:mm tt");

                        if (Shift_In_Time_day.Substring(6) == "PM" && Shift_Out_Time_Day.Substring(6) == "AM") // if Shift Spans across two days.
                        {
                            Shift_Out_Time = Shift_Out_Time.AddDays(1);
                        }
                        else if (Shift_In_Time > Shift_Out_Time)  // If Shift In Time is Greater than Shift Out Time
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Invalid_ShiftTime", culture) + "');", true);
                            return 0;
                        }

                        // End-before-start tests come first in this branch, so the range tests
                        // below see any PM-to-AM end already moved.
                        if (formattedBreakStart2.Substring(6) == "PM" && formattedBreakEnd2.Substring(6) == "AM")
                        {
                            Break_End_Time_II = Break_End_Time_II.AddDays(1);
                            if (Break_End_Time_II < Break_Start_Time_II)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_II", culture) + "');", true);
                                return 0;
                            }
                        }
                        else
                        {
                            if (Break_End_Time_II < Break_Start_Time_II)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_II", culture) + "');", true);
                                return 0;
                            }
                        }

                        if (formattedBreakStart3.Substring(6) == "PM" && formattedBreakEnd3.Substring(6) == "AM")
                        {
                            Break_End_Time_III = Break_End_Time_III.AddDays(1);
                            if (Break_End_Time_III < Break_Start_Time_III)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_III", culture) + "');", true);
                                return 0;
                            }
                        }
                        else
                        {
                            if (Break_End_Time_III < Break_Start_Time_III)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_III", culture) + "');", true);
                                return 0;
                            }
                        }

                        if (Shift_In_Time_day.Substring(6) == "PM" && Shift_Out_Time_Day.Substring(6) == "AM")
                        {
                            // Both breaks after midnight: all four times move to the next day
                            // before the strict range test.
                            if (formattedBreakStart2.Substring(6) == "AM" &&
                                formattedBreakEnd2.Substring(6) == "AM" &&
                                formattedBreakStart3.Substring(6) == "AM" &&
                                formattedBreakEnd3.Substring(6) == "AM") // if the break IInd spans across two days but is the next day
                            {
                                Break_Start_Time_II = Break_Start_Time_II.AddDays(1);
                                Break_End_Time_II = Break_End_Time_II.AddDays(1);

                                Break_Start_Time_III = Break_Start_Time_III.AddDays(1);
                                Break_End_Time_III = Break_End_Time_III.AddDays(1);

                                if (!(Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                    && Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (formattedBreakStart2.Substring(6) == "PM" &&
                                     formattedBreakEnd2.Substring(6) == "AM" &&
                                     formattedBreakStart3.Substring(6) == "AM" &&
                                     formattedBreakEnd3.Substring(6) == "AM") // if the break IInd spans across two days 
                            {
                                // Same date guard: break II's end moves only while it shares its
                                // start's date.
                                if (Break_End_Time_II.Date == Break_Start_Time_II.Date)
                                {
                                    Break_End_Time_II = Break_End_Time_II.AddDays(1);

                                }

                                Break_Start_Time_III = Break_Start_Time_III.AddDays(1);
                                Break_End_Time_III = Break_End_Time_III.AddDays(1);


                                if (!(Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                    && Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time
                                ))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }

                            }
                            else if (!(Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time))
                            {
                                // Fallback when neither pattern matched: break II alone is
                                // range-tested.
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }


                            // Break II in the evening and break III after midnight: only break III
                            // moves.
                            if (formattedBreakStart2.Substring(6) == "PM" &&
                                     formattedBreakEnd2.Substring(6) == "PM" &&
                                     formattedBreakStart3.Substring(6) == "AM" &&
                                     formattedBreakEnd3.Substring(6) == "AM") // if the break IIIrd spans across two days but is the next day
                            {


                                Break_Start_Time_III = Break_Start_Time_III.AddDays(1);
                                Break_End_Time_III = Break_End_Time_III.AddDays(1);


                                if (!(Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                    && Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time
                                ))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (!(Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                    && Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time
                                ))
                            {
                                // Fallback of the second chain, re-testing both breaks as they now
                                // stand.
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }

                        }
                        else
                        {
                            // Day-shift path with no moves; the combined test after this can fail
                            // only on break III.
                            if (!(Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }
                            if (!(Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                    && Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time
                                ))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }
                        }

                        // Ordering split for breaks II and III, using the Break_III key.
                        if (Shift_In_Time_day.Substring(6) == "PM" && Shift_Out_Time_Day.Substring(6) == "AM")
                        {
                            if (formattedBreakStart2.Substring(6) == "AM" &&
                                formattedBreakEnd2.Substring(7) == "AM" &&
                                formattedBreakStart3.Substring(6) == "AM" &&
                                formattedBreakEnd3.Substring(6) == "AM")
                            {
                                if ((Break_Start_Time_III < Break_End_Time_II))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_III", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (formattedBreakStart2.Substring(6) == "PM" &&
                                formattedBreakEnd2.Substring(7) == "AM" &&
                                formattedBreakStart3.Substring(6) == "AM" &&
                                formattedBreakEnd3.Substring(6) == "AM")
                            {
                                Break_End_Time_II = Break_End_Time_II.AddDays(1);
                                Break_Start_Time_III = Break_Start_Time_III.AddDays(1);
                                if ((Break_Start_Time_III < Break_End_Time_II))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_III", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if ((Break_Start_Time_III < Break_End_Time_II))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_III", culture) + "');", true);
                                return 0;
                            }
                        }
                        else if ((Break_Start_Time_III < Break_End_Time_II))
                        {
                            // On a shift that fails the day test, break III may not start before
                            // break II ends. For example, break II from 03:00 to 03:30 PM and
                            // break III from 03:20 to 03:50 PM is refused.
                            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Break_III", culture) + "');", true);
                            return 0;
                        }
                    }
                }

                else if (txt_BreakStratTime1.Text != "" && txt_BreakEndTime1.Text != "")
                {
                    if (txt_BreakStratTime1.Text == txt_BreakEndTime1.Text)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BreakTime", culture) + "');", true);
                        return 0;
                    }
                    else
                    {
                        Shift_In_Time = Convert.ToDateTime(txt_ShiftInTime.Text);
                        Shift_Out_Time = Convert.ToDateTime(txt_ShiftOuttime.Text);

                        Break_Start_Time_I = Convert.ToDateTime(txt_BreakStratTime1.Text);
                        Break_End_Time_I = Convert.ToDateTime(txt_BreakEndTime1.Text);

                        Shift_In_Time_day = Convert.ToDateTime(txt_ShiftInTime.Text).ToString("hh:mm tt");
                        Shift_Out_Time_Day = Convert.ToDateTime(txt_ShiftOuttime.Text).ToString("hh:mm tt");

                        formattedBreakStart1 = Convert.ToDateTime(txt_BreakStratTime1.Text).ToString("hh:mm tt");
                        formattedBreakEnd1 = Convert.ToDateTime(txt_BreakEndTime1.Text).ToString("hh:mm tt");

                        if (Shift_In_Time_day.Substring(6) == "PM" && Shift_Out_Time_Day.Substring(6) == "AM") // if Shift Spans across two days.
                        {
                            Shift_Out_Time = Shift_Out_Time.AddDays(1);
                        }
                        else if (Shift_In_Time > Shift_Out_Time)  // If Shift In Time is Greater than Shift Out Time
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Invalid_ShiftTime", culture) + "');", true);
                            return 0;
                        }

                        // In this branch the range tests come before the end-before-start test, as
                        // in the three-break branch. A PM-to-AM end is moved at the second pattern
                        // and moved again in the end test below.
                        if (Shift_In_Time_day.Substring(6) == "PM" && Shift_Out_Time_Day.Substring(6) == "AM")
                        {
                            if (formattedBreakStart1.Substring(6) == "AM" &&
                                formattedBreakEnd1.Substring(6) == "AM") // if the break Ist spans across two days but is the next day
                            {
                                Break_Start_Time_I = Break_Start_Time_I.AddDays(1);
                                Break_End_Time_I = Break_End_Time_I.AddDays(1);

                                if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (formattedBreakStart1.Substring(6) == "PM" &&
                                     formattedBreakEnd1.Substring(6) == "AM") // if the break Ist spans across two days 
                            {
                                Break_End_Time_I = Break_End_Time_I.AddDays(1);

                                if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time))
                            {
                                // Fallback for a night shift: only break I's start is range-tested
                                // here, not its end. For example, a break from 11:00 to 11:30 PM
                                // passes on its 11:00 PM start.
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }
                        }
                        else
                        {
                            if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }
                            if (!(Break_Start_Time_I > Shift_In_Time && Break_Start_Time_I < Shift_Out_Time && Break_End_Time_I > Shift_In_Time && Break_End_Time_I < Shift_Out_Time))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }
                        }

                        // End-before-start test for break I, with the one-day move for a PM-to-AM
                        // break. On a day shift, 12:30 to 12:00 PM is refused with BStartTime_I.
                        if (formattedBreakStart1.Substring(6) == "PM" && formattedBreakEnd1.Substring(6) == "AM")
                        {
                            Break_End_Time_I = Break_End_Time_I.AddDays(1);
                            if (Break_End_Time_I < Break_Start_Time_I)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_I", culture) + "');", true);
                                return 0;
                            }
                        }
                        else
                        {
                            if (Break_End_Time_I < Break_Start_Time_I)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_I", culture) + "');", true);
                                return 0;
                            }
                        }
                    }
                }

                else if (txt_BreakStartTime2.Text != "" && txt_BreakStartTime2.Text != "")
                {
                    if (txt_BreakStartTime2.Text == txt_BreakEndTime2.Text)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BreakTime", culture) + "');", true);
                        return 0;
                    }
                    else
                    {
                        // Only the shift members and the break II members are written in this
                        // branch.
                        Shift_In_Time = Convert.ToDateTime(txt_ShiftInTime.Text);
                        Shift_Out_Time = Convert.ToDateTime(txt_ShiftOuttime.Text);

                        Break_Start_Time_II = Convert.ToDateTime(txt_BreakStartTime2.Text);
                        Break_End_Time_II = Convert.ToDateTime(txt_BreakEndTime2.Text);

                        Shift_In_Time_day = Convert.ToDateTime(txt_ShiftInTime.Text).ToString("hh:mm tt");
                        Shift_Out_Time_Day = Convert.ToDateTime(txt_ShiftOuttime.Text).ToString("hh:mm tt");

                        formattedBreakStart2 = Convert.ToDateTime(txt_BreakStartTime2.Text).ToString("hh:mm tt");
                        formattedBreakEnd2 = Convert.ToDateTime(txt_BreakEndTime2.Text).ToString("hh:mm tt");

                        if (Shift_In_Time_day.Substring(6) == "PM" && Shift_Out_Time_Day.Substring(6) == "AM") // if Shift Spans across two days.
                        {
                            Shift_Out_Time = Shift_Out_Time.AddDays(1);
                        }
                        else if (Shift_In_Time > Shift_Out_Time)  // If Shift In Time is Greater than Shift Out Time
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Invalid_ShiftTime", culture) + "');", true);
                            return 0;
                        }

                        if (Shift_In_Time_day.Substring(6) == "PM" && Shift_Out_Time_Day.Substring(6) == "AM")
                        {
                            // Break II wholly after midnight: both times move to tomorrow before
                            // the strict range test.
                            if (formattedBreakStart2.Substring(6) == "AM" &&
                                formattedBreakEnd2.Substring(6) == "AM") // if the break IInd spans across two days but is the next day
                            {
                                Break_Start_Time_II = Break_Start_Time_II.AddDays(1);
                                Break_End_Time_II = Break_End_Time_II.AddDays(1);



                                if (!(Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (formattedBreakStart2.Substring(6) == "PM" &&
                                     formattedBreakEnd2.Substring(6) == "AM") // if the break IInd spans across two days 
                            {
                                // Break II crosses midnight: only its end moves before the range
                                // test.
                                Break_End_Time_II = Break_End_Time_II.AddDays(1);

                                if (!(Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                ))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }

                            }
                            else if (!(Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time))
                            {

                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }

                        }
                        else
                        {
                            // Day-shift path with no moves: break II must lie strictly inside the
                            // shift.
                            if (!(Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                ))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }
                            if (!(Break_Start_Time_II > Shift_In_Time && Break_Start_Time_II < Shift_Out_Time && Break_End_Time_II > Shift_In_Time && Break_End_Time_II < Shift_Out_Time
                                ))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }
                        }

                        // End-before-start test for break II, with the one-day move for a PM-to-AM
                        // break.
                        if (formattedBreakStart2.Substring(6) == "PM" && formattedBreakEnd2.Substring(6) == "AM")
                        {
                            Break_End_Time_II = Break_End_Time_II.AddDays(1);
                            if (Break_End_Time_II < Break_Start_Time_II)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_II", culture) + "');", true);
                                return 0;
                            }
                        }
                        else
                        {
                            if (Break_End_Time_II < Break_Start_Time_II)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_II", culture) + "');", true);
                                return 0;
                            }
                        }
                    }
                }

                else if (txt_BreakStartTime3.Text != "" && txt_BreakStartTime3.Text != "")
                {
                    // Single-break branch for break III, reached when no earlier branch matched.
                    // The branch condition reads only the third break's start box.
                    if (txt_BreakStartTime3.Text == txt_BreakEndTime3.Text)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BreakTime", culture) + "');", true);
                        return 0;
                    }
                    else
                    {
                        // Only the shift members and the break III members are written in this
                        // branch.
                        Shift_In_Time = Convert.ToDateTime(txt_ShiftInTime.Text);
                        Shift_Out_Time = Convert.ToDateTime(txt_ShiftOuttime.Text);

                        Break_Start_Time_III = Convert.ToDateTime(txt_BreakStartTime3.Text);
                        Break_End_Time_III = Convert.ToDateTime(txt_BreakEndTime3.Text);

                        Shift_In_Time_day = Convert.ToDateTime(txt_ShiftInTime.Text).ToString("hh:mm tt");
                        Shift_Out_Time_Day = Convert.ToDateTime(txt_ShiftOuttime.Text).ToString("hh:mm tt");

                        formattedBreakStart3 = Convert.ToDateTime(txt_BreakStartTime3.Text).ToString("hh:mm tt");
                        formattedBreakEnd3 = Convert.ToDateTime(txt_BreakEndTime3.Text).ToString("hh:mm tt");

                        if (Shift_In_Time_day.Substring(6) == "PM" && Shift_Out_Time_Day.Substring(6) == "AM") // if Shift Spans across two days.
                        {
                            Shift_Out_Time = Shift_Out_Time.AddDays(1);
                        }
                        else if (Shift_In_Time > Shift_Out_Time)  // If Shift In Time is Greater than Shift Out Time
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("Invalid_ShiftTime", culture) + "');", true);
                            return 0;
                        }

                        if (Shift_In_Time_day.Substring(6) == "PM" && Shift_Out_Time_Day.Substring(6) == "AM")
                        {
                            // Break III wholly after midnight: both times move to tomorrow before
                            // the strict range test.
                            if (formattedBreakStart3.Substring(6) == "AM" &&
                                formattedBreakEnd3.Substring(6) == "AM") // if the break IIIrd spans across two days but is the next day
                            {
                                Break_Start_Time_III = Break_Start_Time_III.AddDays(1);
                                Break_End_Time_III = Break_End_Time_III.AddDays(1);



                                if (!(Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }
                            }
                            else if (formattedBreakStart3.Substring(6) == "PM" &&
                                     formattedBreakEnd3.Substring(6) == "AM") // if the break IIIrd spans across two days 
                            {
                                // Break III crosses midnight: only its end moves before the range
                                // test.
                                Break_End_Time_III = Break_End_Time_III.AddDays(1);

                                if (!(Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time
                                ))
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                    return 0;
                                }

                            }
                            else if (!(Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time))
                            {
                                // Fallback for a night shift: only break III's start is
                                // range-tested here.
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }

                        }
                        else
                        {
                            // Day-shift path with no moves: break III must lie strictly inside the
                            // shift.
                            if (!(Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time
                                ))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }
                            if (!(Break_Start_Time_III > Shift_In_Time && Break_Start_Time_III < Shift_Out_Time && Break_End_Time_III > Shift_In_Time && Break_End_Time_III < Shift_Out_Time
                                ))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("InvalidBreakTime", culture) + "');", true);
                                return 0;
                            }
                        }

                        // End-before-start test for break III, with the one-day move for a
                        // PM-to-AM break. On a day shift, 03:30 to 03:00 PM is refused with
                        // BStartTime_III.
                        if (formattedBreakStart3.Substring(6) == "PM" && formattedBreakEnd3.Substring(6) == "AM")
                        {
                            Break_End_Time_III = Break_End_Time_III.AddDays(1);
                            if (Break_End_Time_III < Break_Start_Time_III)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_III", culture) + "');", true);
                                return 0;
                            }
                        }
                        else
                        {
                            if (Break_End_Time_III < Break_Start_Time_III)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + messageResources.GetString("BStartTime_III", culture) + "');", true);
                                return 0;
                            }
                        }
                    }
                }
            }
            catch
            {
                // A statement that throws, such as a break text that cannot be parsed, refuses the
                // breaks.
                return 0;
            }
            // 1 means every check that ran has passed. It is also returned when no branch of the
            // chain matched.
            return 1;
        }
        #endregion
    }
