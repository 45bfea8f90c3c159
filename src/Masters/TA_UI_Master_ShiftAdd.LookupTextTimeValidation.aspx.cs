/*
 * Checks the break times entered on the shift form against the shift-in and shift-out times and
 * against each other, and toggles the shift-in box from its check box. ValidateBreakTimes picks
 * one branch by which break boxes hold text. The Read helpers parse those boxes into shared
 * DateTime fields plus formatted text, and the suffix of that text decides which times fall after
 * midnight and must move forward a day. IsWithinShift compares the moved times with the shift
 * bounds, and any failed rule goes through FailValidation, which shows a localized alert and
 * returns 0. ReadShiftTimes has to run before IsOvernightShift or IsWithinShift, since both read
 * the fields it sets.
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
using System.Web.Services;
using DataAccessLayer;
using System.Resources;
using JalneVio_Reports_BLL;

public partial class Masters_TA_UI_Master_ShiftAdd : Base.BasePage
{
    /// <summary>
    /// Resource ids passed to LookupText. The text they yield is compared with a formatted time
    /// from index 6 on to place that time before or after midnight.
    /// </summary>
    private const int BeforeMidnightSuffixId = 294116;
    private const int AfterMidnightSuffixId = 9202;

    /// <summary>
    /// Both branches register the same startup script under the same key, so the client handler
    /// runs after each postback of the check box. Unchecking empties and disables the shift-in box.
    /// When a break branch of ValidateBreakTimes then runs, ReadShiftTimes throws, since
    /// Convert.ToDateTime rejects an empty string, and the method returns 0.
    /// </summary>
    protected void cbShiftInTime_CheckedChanged(object sender, EventArgs e)
    {
        string script = "<script type='text/javascript'>ClientItemSelectedHandler();</script>";
        if (cbShiftInTime.Checked == true)
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "ClientItemSelectedHandler", script, false);
            txt_ShiftInTime.Enabled = true;
        }
        else
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "ClientItemSelectedHandler", script, false);
             txt_ShiftInTime.Text = "";
            txt_ShiftInTime.Enabled = false;
             
        }
    }

    // Returns 1 when the entered breaks fit the shift, 0 after an alert has been shown or when a
    // time cannot be read.
    private int ValidateBreakTimes()
    {
        // Any exception ends in the catch and the method returns 0, so the breaks are not taken as
        // valid. This covers text Convert.ToDateTime cannot parse and a formatted time shorter
        // than its suffix index.
        try
        {
            // The branches are tried in order and the first match wins: all three breaks, then
            // breaks 1 and 2, 1 and 3, 2 and 3, break 1 alone, then break 2 or break 3 judged by
            // its start box only. With none of the tested box combinations filled, no branch runs
            // and the method returns 1.
            if (txt_BreakStratTime1.Text != "" && txt_BreakEndTime1.Text != "" && txt_BreakStartTime2.Text != "" && txt_BreakEndTime2.Text != "" && txt_BreakStartTime3.Text != "" && txt_BreakEndTime3.Text != "")
            {
                // These tests compare the raw box text, so only identical strings count as equal.
                // Two spellings of the same time pass here and are judged later by value.
                if (txt_BreakStratTime1.Text == txt_BreakEndTime1.Text || txt_BreakStartTime2.Text == txt_BreakEndTime2.Text || txt_BreakStartTime3.Text == txt_BreakEndTime3.Text)
                    return FailValidation(86228);
                if (txt_BreakEndTime1.Text == txt_BreakStartTime2.Text)
                    return FailValidation(105914);
                if (txt_BreakEndTime2.Text == txt_BreakStartTime3.Text)
                    return FailValidation(130016);

                // ReadShiftTimes goes first because IsOvernightShift reads the shiftInText and
                // shiftOutText it sets.
                ReadShiftTimes();
                ReadBreak1();
                ReadBreak2();
                ReadBreak3();

                // An overnight shift gets shiftOut moved a day so that it lies after shiftIn. Both
                // were parsed onto today's date, so after the move they sit on consecutive dates.
                // A day shift whose in time is later than its out time is rejected.
                if (IsOvernightShift())
                    shiftOut = shiftOut.AddDays(1d);
                else if (shiftIn > shiftOut)
                    return FailValidation(138100, 15758);

                // The blocks below step through where midnight falls among the six break times,
                // from all of them after it to only the last end after it. The DateTime fields
                // keep any day moved in one block for the blocks after it. The formatted text
                // fields stay as read, so every block classifies by the original suffixes.
                if (IsOvernightShift())
                {
                    // Every break lies after midnight, so all six move a day to share the date of
                    // the moved shiftOut before the bounds test.
                    if (AllAfterMidnight(breakStart1Text, breakEnd1Text, breakStart2Text, breakEnd2Text, breakStart3Text, breakEnd3Text))
                    {
                        breakStart1 = breakStart1.AddDays(1d);
                        breakEnd1 = breakEnd1.AddDays(1d);
                        breakStart2 = breakStart2.AddDays(1d);
                        breakEnd2 = breakEnd2.AddDays(1d);
                        breakStart3 = breakStart3.AddDays(1d);
                        breakEnd3 = breakEnd3.AddDays(1d);
                        if (!IsWithinShift(breakStart1, breakEnd1, breakStart2, breakEnd2, breakStart3, breakEnd3))
                            return FailValidation(108738);
                    }
                    else if (IsBeforeMidnight(breakStart1Text) && AllAfterMidnight(breakEnd1Text, breakStart2Text, breakEnd2Text, breakStart3Text, breakEnd3Text))
                    {
                        // Only break 1 starts before midnight. Its end and both later breaks move
                        // a day, leaving breakStart1 on the shift-in date.
                        breakEnd1 = breakEnd1.AddDays(1d);
                        breakStart2 = breakStart2.AddDays(1d);
                        breakEnd2 = breakEnd2.AddDays(1d);
                        breakStart3 = breakStart3.AddDays(1d);
                        breakEnd3 = breakEnd3.AddDays(1d);
                        if (!IsWithinShift(breakStart1, breakEnd1, breakStart2, breakEnd2, breakStart3, breakEnd3))
                            return FailValidation(108738);
                    }
                    else if (!IsWithinShift(breakStart1, breakEnd1))
                        return FailValidation(108738);

                    // Break 1 lies wholly before midnight and breaks 2 and 3 after it, so only the
                    // later breaks move.
                    if (AllBeforeMidnight(breakStart1Text, breakEnd1Text) && AllAfterMidnight(breakStart2Text, breakEnd2Text, breakStart3Text, breakEnd3Text))
                    {
                        breakStart2 = breakStart2.AddDays(1d);
                        breakEnd2 = breakEnd2.AddDays(1d);
                        breakStart3 = breakStart3.AddDays(1d);
                        breakEnd3 = breakEnd3.AddDays(1d);
                        if (!IsWithinShift(breakStart1, breakEnd1, breakStart2, breakEnd2, breakStart3, breakEnd3))
                            return FailValidation(108738);
                    }
                    else if (AllBeforeMidnight(breakStart1Text, breakEnd1Text, breakStart2Text) && AllAfterMidnight(breakEnd2Text, breakStart3Text, breakEnd3Text))
                    {
                        breakEnd2 = breakEnd2.AddDays(1d);
                        breakStart3 = breakStart3.AddDays(1d);
                        breakEnd3 = breakEnd3.AddDays(1d);
                        if (!IsWithinShift(breakStart1, breakEnd1, breakStart2, breakEnd2, breakStart3, breakEnd3))
                            return FailValidation(108738);
                    }
                    else if (!IsWithinShift(breakStart1, breakEnd1, breakStart2, breakEnd2))
                        return FailValidation(108738);

                    if (AllBeforeMidnight(breakStart1Text, breakEnd1Text, breakStart2Text, breakEnd2Text) && AllAfterMidnight(breakStart3Text, breakEnd3Text))
                    {
                        breakStart3 = breakStart3.AddDays(1d);
                        breakEnd3 = breakEnd3.AddDays(1d);
                        if (!IsWithinShift(breakStart1, breakEnd1, breakStart2, breakEnd2, breakStart3, breakEnd3))
                            return FailValidation(108738);
                    }

                    // Only the last end crosses midnight, so breakEnd3 alone moves a day.
                    if (AllBeforeMidnight(breakStart1Text, breakEnd1Text, breakStart2Text, breakEnd2Text, breakStart3Text) && IsAfterMidnight(breakEnd3Text))
                    {
                        breakEnd3 = breakEnd3.AddDays(1d);
                        if (!IsWithinShift(breakStart1, breakEnd1, breakStart2, breakEnd2, breakStart3, breakEnd3))
                            return FailValidation(108738);
                    }
                    else if (!IsWithinShift(breakStart1, breakEnd1, breakStart2, breakEnd2, breakStart3, breakEnd3))
                        return FailValidation(108738);
                }
                else if (!IsWithinShift(breakStart1, breakEnd1, breakStart2, breakEnd2, breakStart3, breakEnd3))
                    return FailValidation(108738);

                // When a break's start carries the before-midnight suffix and its end the
                // after-midnight one, the end moves a day. An end still earlier than its start is
                // then rejected with that break's message id. For example, 23:30 and 00:30 both
                // parse to today's date, so without a move the end would sit 23 hours before the
                // start.
                if (IsBeforeMidnight(breakStart1Text) && IsAfterMidnight(breakEnd1Text))
                    breakEnd1 = breakEnd1.AddDays(1d);
                if (breakEnd1 < breakStart1)
                    return FailValidation(86316);

                if (IsBeforeMidnight(breakStart2Text) && IsAfterMidnight(breakEnd2Text))
                    breakEnd2 = breakEnd2.AddDays(1d);
                if (breakEnd2 < breakStart2)
                    return FailValidation(86768);

                if (IsBeforeMidnight(breakStart3Text) && IsAfterMidnight(breakEnd3Text))
                    breakEnd3 = breakEnd3.AddDays(1d);
                if (breakEnd3 < breakStart3)
                    return FailValidation(87330);

                // Order between breaks is always checked for a day shift. For an overnight shift
                // it is checked only in the four suffix patterns below: the break times are read
                // again and the after-midnight values moved a day. Any other mix skips the order
                // checks.
                bool checkOrder = !IsOvernightShift();
                if (!checkOrder)
                {
                    // Re-reading resets all six break fields and their texts to the parsed values
                    // and drops every day moved above. Each pattern below therefore starts from
                    // same-date values. shiftIn and shiftOut are not re-read and keep their move.
                    ReadBreak1();
                    ReadBreak2();
                    ReadBreak3();
                    // Looked up once and reused by three of the four patterns; the third compares
                    // with the before-midnight text directly.
                    string afterMidnight = LookupText(AfterMidnightSuffixId);
                    // All break times lie after midnight, so nothing moves: every break already
                    // shares one date and can be compared as read.
                    if (IsAfterMidnight(breakStart1Text) && breakEnd1Text.Substring(6) == afterMidnight && AllAfterMidnight(breakStart2Text, breakEnd2Text, breakStart3Text, breakEnd3Text))
                    {
                        checkOrder = true;
                    }
                    else if (IsBeforeMidnight(breakStart1Text) && breakEnd1Text.Substring(6) == afterMidnight && AllAfterMidnight(breakStart2Text, breakEnd2Text, breakStart3Text, breakEnd3Text))
                    {
                        // Break 1 crosses midnight and the rest follow it, so everything from
                        // breakEnd1 on moves a day while breakStart1 stays as read.
                        breakEnd1 = breakEnd1.AddDays(1d);
                        breakStart2 = breakStart2.AddDays(1d);
                        breakEnd2 = breakEnd2.AddDays(1d);
                        breakStart3 = breakStart3.AddDays(1d);
                        breakEnd3 = breakEnd3.AddDays(1d);
                        checkOrder = true;
                    }
                    else if (IsBeforeMidnight(breakStart1Text) && breakEnd1Text.Substring(6) == LookupText(BeforeMidnightSuffixId) && IsBeforeMidnight(breakStart2Text) && AllAfterMidnight(breakEnd2Text, breakStart3Text, breakEnd3Text))
                    {
                        // Break 1 is wholly before midnight and break 2 crosses it, so break 2's
                        // end and all of break 3 move a day.
                        breakEnd2 = breakEnd2.AddDays(1d);
                        breakStart3 = breakStart3.AddDays(1d);
                        breakEnd3 = breakEnd3.AddDays(1d);
                        checkOrder = true;
                    }
                    else if (IsAfterMidnight(breakStart1Text) && breakEnd1Text.Substring(6) == afterMidnight && AllAfterMidnight(breakStart2Text, breakEnd2Text) && IsBeforeMidnight(breakStart3Text) && IsAfterMidnight(breakEnd3Text))
                    {
                        // Breaks 1 and 2 lie after midnight and break 3 crosses it, so only
                        // breakEnd3 moves.
                        breakEnd3 = breakEnd3.AddDays(1d);
                        checkOrder = true;
                    }
                }
                // Both tests use strict less-than, so a break may start exactly when the previous
                // one ends by value. Identical text was already rejected before parsing.
                if (checkOrder)
                {
                    if (breakStart2 < breakEnd1)
                        return FailValidation(86658);
                    if (breakStart3 < breakEnd2)
                        return FailValidation(87220);
                }
            }
            else if (txt_BreakStratTime1.Text != "" && txt_BreakEndTime1.Text != "" && txt_BreakStartTime2.Text != "" && txt_BreakEndTime2.Text != "")
            {
                if (txt_BreakStratTime1.Text == txt_BreakEndTime1.Text || txt_BreakStartTime2.Text == txt_BreakEndTime2.Text)
                    return FailValidation(86228);
                if (txt_BreakEndTime1.Text == txt_BreakStartTime2.Text)
                    return FailValidation(105914);

                // Only the shift and breaks 1 and 2 are parsed; this branch never reads the break
                // 3 fields.
                ReadShiftTimes();
                ReadBreak1();
                ReadBreak2();

                if (IsOvernightShift())
                    shiftOut = shiftOut.AddDays(1d);
                else if (shiftIn > shiftOut)
                    return FailValidation(138100);

                // Here the same-break midnight move runs before the overnight checks, so the
                // blocks below may see breakEnd1 and breakEnd2 already moved a day.
                if (IsBeforeMidnight(breakStart1Text) && IsAfterMidnight(breakEnd1Text))
                    breakEnd1 = breakEnd1.AddDays(1d);
                if (breakEnd1 < breakStart1)
                    return FailValidation(86316);

                if (IsBeforeMidnight(breakStart2Text) && IsAfterMidnight(breakEnd2Text))
                    breakEnd2 = breakEnd2.AddDays(1d);
                if (breakEnd2 < breakStart2)
                    return FailValidation(86768);

                if (IsOvernightShift())
                {
                    if (AllAfterMidnight(breakStart1Text, breakEnd1Text, breakStart2Text, breakEnd2Text))
                    {
                        breakStart1 = breakStart1.AddDays(1d);
                        breakEnd1 = breakEnd1.AddDays(1d);
                        breakStart2 = breakStart2.AddDays(1d);
                        breakEnd2 = breakEnd2.AddDays(1d);
                        if (!IsWithinShift(breakStart1, breakEnd1, breakStart2, breakEnd2))
                            return FailValidation(108738, 15758);
                    }
                    else if (IsBeforeMidnight(breakStart1Text) && AllAfterMidnight(breakEnd1Text, breakStart2Text, breakEnd2Text))
                    {
                        // breakEnd1 may already have been moved by the same-break step above.
                        // Comparing dates keeps it from moving a second time.
                        if (breakEnd1.Date == breakStart1.Date)
                            breakEnd1 = breakEnd1.AddDays(1d);
                        breakStart2 = breakStart2.AddDays(1d);
                        breakEnd2 = breakEnd2.AddDays(1d);
                        if (!IsWithinShift(breakStart1, breakEnd1, breakStart2, breakEnd2))
                            return FailValidation(108738);
                    }
                    else if (!IsWithinShift(breakStart1, breakEnd1))
                        return FailValidation(108738);

                    if (AllBeforeMidnight(breakStart1Text, breakEnd1Text) && AllAfterMidnight(breakStart2Text, breakEnd2Text))
                    {
                        breakStart2 = breakStart2.AddDays(1d);
                        breakEnd2 = breakEnd2.AddDays(1d);
                        if (!IsWithinShift(breakStart1, breakEnd1, breakStart2, breakEnd2))
                            return FailValidation(108738);
                    }
                    else if (!IsWithinShift(breakStart1, breakEnd1, breakStart2, breakEnd2))
                        return FailValidation(108738);
                }
                else if (!IsWithinShift(breakStart1, breakEnd1, breakStart2, breakEnd2))
                    return FailValidation(108738);

                // For an overnight shift that matches this suffix test, breakEnd1 and breakStart2
                // move a day together before their order is compared.
                if (IsOvernightShift() && IsBeforeMidnight(breakStart1Text) && breakEnd1Text.Substring(7) == LookupText(AfterMidnightSuffixId) && AllAfterMidnight(breakStart2Text, breakEnd2Text))
                {
                    breakEnd1 = breakEnd1.AddDays(1d);
                    breakStart2 = breakStart2.AddDays(1d);
                }
                if (breakStart2 < breakEnd1)
                    return FailValidation(86658);
            }
            else if (txt_BreakStratTime1.Text != "" && txt_BreakEndTime1.Text != "" && txt_BreakStartTime3.Text != "" && txt_BreakEndTime3.Text != "")
            {
                if (txt_BreakStratTime1.Text == txt_BreakEndTime1.Text || txt_BreakStartTime3.Text == txt_BreakEndTime3.Text)
                    return FailValidation(86228);
                if (txt_BreakEndTime1.Text == txt_BreakStartTime3.Text)
                    return FailValidation(106008);

                ReadShiftTimes();
                ReadBreak1();
                ReadBreak3();

                if (IsOvernightShift())
                    shiftOut = shiftOut.AddDays(1d);
                else if (shiftIn > shiftOut)
                    return FailValidation(138100);

                if (IsBeforeMidnight(breakStart1Text) && IsAfterMidnight(breakEnd1Text))
                    breakEnd1 = breakEnd1.AddDays(1d);
                if (breakEnd1 < breakStart1)
                    return FailValidation(86316);

                if (IsBeforeMidnight(breakStart3Text) && IsAfterMidnight(breakEnd3Text))
                    breakEnd3 = breakEnd3.AddDays(1d);
                if (breakEnd3 < breakStart3)
                    return FailValidation(87330);

                if (IsOvernightShift())
                {
                    if (AllAfterMidnight(breakStart1Text, breakEnd1Text, breakStart3Text, breakEnd3Text))
                    {
                        breakStart1 = breakStart1.AddDays(1d);
                        breakEnd1 = breakEnd1.AddDays(1d);
                        breakStart3 = breakStart3.AddDays(1d);
                        breakEnd3 = breakEnd3.AddDays(1d);
                        if (!IsWithinShift(breakStart1, breakEnd1, breakStart3, breakEnd3))
                            return FailValidation(108738);
                    }
                    else if (IsBeforeMidnight(breakStart1Text) && AllAfterMidnight(breakEnd1Text, breakStart3Text, breakEnd3Text))
                    {
                        if (breakEnd1.Date == breakStart1.Date)
                            breakEnd1 = breakEnd1.AddDays(1d);
                        breakStart3 = breakStart3.AddDays(1d);
                        breakEnd3 = breakEnd3.AddDays(1d);
                        if (!IsWithinShift(breakStart1, breakEnd1, breakStart3, breakEnd3))
                            return FailValidation(108738);
                    }
                    else if (!IsWithinShift(breakStart1, breakEnd1))
                        return FailValidation(108738);

                    if (AllBeforeMidnight(breakStart1Text, breakEnd1Text) && AllAfterMidnight(breakStart3Text, breakEnd3Text))
                    {
                        breakStart3 = breakStart3.AddDays(1d);
                        breakEnd3 = breakEnd3.AddDays(1d);
                        if (!IsWithinShift(breakStart1, breakEnd1, breakStart3, breakEnd3))
                            return FailValidation(108738);
                    }
                    else if (!IsWithinShift(breakStart1, breakEnd1, breakStart3, breakEnd3))
                        return FailValidation(108738);
                }
                else if (!IsWithinShift(breakStart1, breakEnd1, breakStart3, breakEnd3))
                    return FailValidation(108738);

                // The message for a bad order between breaks 1 and 3 defaults to one id and
                // switches to another in the first overnight pattern. The second pattern instead
                // moves breakEnd1 and breakStart3 a day together.
                int orderMessageId = 87110;
                if (IsOvernightShift())
                {
                    string afterMidnight = LookupText(AfterMidnightSuffixId);
                    if (IsAfterMidnight(breakStart1Text) && breakEnd1Text.Substring(7) == afterMidnight && AllAfterMidnight(breakStart3Text, breakEnd3Text))
                    {
                        orderMessageId = 87330;
                    }
                    else if (IsBeforeMidnight(breakStart1Text) && breakEnd1Text.Substring(7) == afterMidnight && AllAfterMidnight(breakStart3Text, breakEnd3Text))
                    {
                        breakEnd1 = breakEnd1.AddDays(1d);
                        breakStart3 = breakStart3.AddDays(1d);
                    }
                }
                if (breakStart3 < breakEnd1)
                    return FailValidation(orderMessageId);
            }
            else if (txt_BreakStartTime2.Text != "" && txt_BreakEndTime2.Text != "" && txt_BreakStartTime3.Text != "" && txt_BreakEndTime3.Text != "")
            {
                if (txt_BreakStartTime2.Text == txt_BreakEndTime2.Text || txt_BreakStartTime3.Text == txt_BreakEndTime3.Text)
                    return FailValidation(86228);
                if (txt_BreakEndTime2.Text == txt_BreakStartTime3.Text)
                    return FailValidation(130016);

                // Only the shift and breaks 2 and 3 are read; the break 1 fields play no part in
                // this branch.
                ReadShiftTimes();
                ReadBreak2();
                ReadBreak3();

                if (IsOvernightShift())
                    shiftOut = shiftOut.AddDays(1d);
                else if (shiftIn > shiftOut)
                    return FailValidation(138100);

                if (IsBeforeMidnight(breakStart2Text) && IsAfterMidnight(breakEnd2Text))
                    breakEnd2 = breakEnd2.AddDays(1d);
                if (breakEnd2 < breakStart2)
                    return FailValidation(86768);

                if (IsBeforeMidnight(breakStart3Text) && IsAfterMidnight(breakEnd3Text))
                    breakEnd3 = breakEnd3.AddDays(1d);
                if (breakEnd3 < breakStart3)
                    return FailValidation(87330);

                if (IsOvernightShift())
                {
                    if (AllAfterMidnight(breakStart2Text, breakEnd2Text, breakStart3Text, breakEnd3Text))
                    {
                        breakStart2 = breakStart2.AddDays(1d);
                        breakEnd2 = breakEnd2.AddDays(1d);
                        breakStart3 = breakStart3.AddDays(1d);
                        breakEnd3 = breakEnd3.AddDays(1d);
                        if (!IsWithinShift(breakStart2, breakEnd2, breakStart3, breakEnd3))
                            return FailValidation(108738);
                    }
                    else if (IsBeforeMidnight(breakStart2Text) && AllAfterMidnight(breakEnd2Text, breakStart3Text, breakEnd3Text))
                    {
                        // The date test keeps breakEnd2 from moving a second time after the
                        // same-break step above.
                        if (breakEnd2.Date == breakStart2.Date)
                            breakEnd2 = breakEnd2.AddDays(1d);
                        breakStart3 = breakStart3.AddDays(1d);
                        breakEnd3 = breakEnd3.AddDays(1d);
                        if (!IsWithinShift(breakStart2, breakEnd2, breakStart3, breakEnd3))
                            return FailValidation(108738);
                    }
                    else if (!IsWithinShift(breakStart2, breakEnd2))
                        return FailValidation(108738);

                    if (AllBeforeMidnight(breakStart2Text, breakEnd2Text) && AllAfterMidnight(breakStart3Text, breakEnd3Text))
                    {
                        breakStart3 = breakStart3.AddDays(1d);
                        breakEnd3 = breakEnd3.AddDays(1d);
                        if (!IsWithinShift(breakStart2, breakEnd2, breakStart3, breakEnd3))
                            return FailValidation(108738);
                    }
                    else if (!IsWithinShift(breakStart2, breakEnd2, breakStart3, breakEnd3))
                        return FailValidation(108738);
                }
                else if (!IsWithinShift(breakStart2, breakEnd2, breakStart3, breakEnd3))
                    return FailValidation(108738);

                if (IsOvernightShift() && IsBeforeMidnight(breakStart2Text) && breakEnd2Text.Substring(7) == LookupText(AfterMidnightSuffixId) && AllAfterMidnight(breakStart3Text, breakEnd3Text))
                {
                    breakEnd2 = breakEnd2.AddDays(1d);
                    breakStart3 = breakStart3.AddDays(1d);
                }
                if (breakStart3 < breakEnd2)
                    return FailValidation(87220);
            }
            else if (txt_BreakStratTime1.Text != "" && txt_BreakEndTime1.Text != "")
            {
                if (txt_BreakStratTime1.Text == txt_BreakEndTime1.Text)
                    return FailValidation(86228);

                ReadShiftTimes();
                ReadBreak1();

                if (IsOvernightShift())
                    shiftOut = shiftOut.AddDays(1d);
                else if (shiftIn > shiftOut)
                    return FailValidation(138100);

                // For an overnight shift, a break that neither lies wholly after midnight nor
                // crosses it is checked by its start alone, since IsWithinShift then gets one
                // time.
                if (IsOvernightShift())
                {
                    if (AllAfterMidnight(breakStart1Text, breakEnd1Text))
                    {
                        breakStart1 = breakStart1.AddDays(1d);
                        breakEnd1 = breakEnd1.AddDays(1d);
                        if (!IsWithinShift(breakStart1, breakEnd1))
                            return FailValidation(108738);
                    }
                    else if (IsBeforeMidnight(breakStart1Text) && IsAfterMidnight(breakEnd1Text))
                    {
                        breakEnd1 = breakEnd1.AddDays(1d);
                        if (!IsWithinShift(breakStart1, breakEnd1))
                            return FailValidation(108738);
                    }
                    else if (!IsWithinShift(breakStart1))
                        return FailValidation(108738);
                }
                else if (!IsWithinShift(breakStart1, breakEnd1))
                    return FailValidation(108738);

                // The order test for break 1 runs after the bounds test. A break outside the shift
                // is therefore reported with the bounds message even when its end is also before
                // its start.
                if (IsBeforeMidnight(breakStart1Text) && IsAfterMidnight(breakEnd1Text))
                    breakEnd1 = breakEnd1.AddDays(1d);
                if (breakEnd1 < breakStart1)
                    return FailValidation(86316);
            }
            else if (txt_BreakStartTime2.Text != "")
            {
                // This branch is entered on the break 2 start box alone. An empty end box still
                // reaches Convert.ToDateTime in ReadBreak2, which throws, and the method returns
                // 0.
                if (txt_BreakStartTime2.Text == txt_BreakEndTime2.Text)
                    return FailValidation(86228);

                ReadShiftTimes();
                ReadBreak2();

                if (IsOvernightShift())
                    shiftOut = shiftOut.AddDays(1d);
                else if (shiftIn > shiftOut)
                    return FailValidation(138100);

                if (IsOvernightShift())
                {
                    if (AllAfterMidnight(breakStart2Text, breakEnd2Text))
                    {
                        breakStart2 = breakStart2.AddDays(1d);
                        breakEnd2 = breakEnd2.AddDays(1d);
                        if (!IsWithinShift(breakStart2, breakEnd2))
                            return FailValidation(108738);
                    }
                    else if (IsBeforeMidnight(breakStart2Text) && IsAfterMidnight(breakEnd2Text))
                    {
                        breakEnd2 = breakEnd2.AddDays(1d);
                        if (!IsWithinShift(breakStart2, breakEnd2))
                            return FailValidation(108738);
                    }
                    else if (!IsWithinShift(breakStart2))
                        return FailValidation(108738);
                }
                else if (!IsWithinShift(breakStart2, breakEnd2))
                    return FailValidation(108738);

                if (IsBeforeMidnight(breakStart2Text) && IsAfterMidnight(breakEnd2Text))
                    breakEnd2 = breakEnd2.AddDays(1d);
                if (breakEnd2 < breakStart2)
                    return FailValidation(86316);
            }
            else if (txt_BreakStartTime3.Text != "")
            {
                // As with break 2, only the start box decides entry here; the end box is parsed
                // either way.
                if (txt_BreakStartTime3.Text == txt_BreakEndTime3.Text)
                    return FailValidation(86228);

                ReadShiftTimes();
                ReadBreak3();

                if (IsOvernightShift())
                    shiftOut = shiftOut.AddDays(1d);
                else if (shiftIn > shiftOut)
                    return FailValidation(138100);

                if (IsOvernightShift())
                {
                    if (AllAfterMidnight(breakStart3Text, breakEnd3Text))
                    {
                        breakStart3 = breakStart3.AddDays(1d);
                        breakEnd3 = breakEnd3.AddDays(1d);
                        if (!IsWithinShift(breakStart3, breakEnd3))
                            return FailValidation(108738);
                    }
                    else if (IsBeforeMidnight(breakStart3Text) && IsAfterMidnight(breakEnd3Text))
                    {
                        breakEnd3 = breakEnd3.AddDays(1d);
                        if (!IsWithinShift(breakStart3, breakEnd3))
                            return FailValidation(108738);
                    }
                    else if (!IsWithinShift(breakStart3))
                        return FailValidation(108738);
                }
                else if (!IsWithinShift(breakStart3, breakEnd3))
                    return FailValidation(108738);

                if (IsBeforeMidnight(breakStart3Text) && IsAfterMidnight(breakEnd3Text))
                    breakEnd3 = breakEnd3.AddDays(1d);
                if (breakEnd3 < breakStart3)
                    return FailValidation(87330);
            }
        }
        catch
        {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// Convert.ToDateTime parses with the current culture, and text holding only a time gets
    /// today's date, so all times read in one request share a date until a day is added. The
    /// formatted texts use the format from LookupText(10086), and the suffix tests depend on that
    /// layout. An empty or unparseable box throws FormatException, which ValidateBreakTimes
    /// catches.
    /// </summary>
    private void ReadShiftTimes()
    {
        shiftIn = Convert.ToDateTime(txt_ShiftInTime.Text);
        shiftOut = Convert.ToDateTime(txt_ShiftOuttime.Text);
        shiftInText = shiftIn.ToString(LookupText(10086));
        shiftOutText = shiftOut.ToString(LookupText(10086));
    }

    /// <summary>
    /// ReadBreak1, ReadBreak2 and ReadBreak3 follow the same pattern for their pair of boxes. Each
    /// call overwrites any day moved earlier in those fields.
    /// </summary>
    private void ReadBreak1()
    {
        breakStart1 = Convert.ToDateTime(txt_BreakStratTime1.Text);
        breakEnd1 = Convert.ToDateTime(txt_BreakEndTime1.Text);
        breakStart1Text = breakStart1.ToString(LookupText(10086));
        breakEnd1Text = breakEnd1.ToString(LookupText(10086));
    }

    private void ReadBreak2()
    {
        breakStart2 = Convert.ToDateTime(txt_BreakStartTime2.Text);
        breakEnd2 = Convert.ToDateTime(txt_BreakEndTime2.Text);
        breakStart2Text = breakStart2.ToString(LookupText(10086));
        breakEnd2Text = breakEnd2.ToString(LookupText(10086));
    }

    private void ReadBreak3()
    {
        breakStart3 = Convert.ToDateTime(txt_BreakStartTime3.Text);
        breakEnd3 = Convert.ToDateTime(txt_BreakEndTime3.Text);
        breakStart3Text = breakStart3.ToString(LookupText(10086));
        breakEnd3Text = breakEnd3.ToString(LookupText(10086));
    }

    /// <summary>
    /// Overnight means the in text carries the before-midnight suffix and the out text the
    /// after-midnight suffix. Two times on the same side are never overnight, whatever their order.
    /// </summary>
    private bool IsOvernightShift()
    {
        return IsBeforeMidnight(shiftInText) && IsAfterMidnight(shiftOutText);
    }

    /// <summary>
    /// Compares everything from index 6 on with the looked-up text using ordinal, case-sensitive
    /// string equality. A formatted string shorter than 6 characters makes Substring throw, which
    /// ends ValidateBreakTimes in its catch.
    /// </summary>
    private static bool IsBeforeMidnight(string formatted)
    {
        return formatted.Substring(6) == LookupText(BeforeMidnightSuffixId);
    }

    private static bool IsAfterMidnight(string formatted)
    {
        return formatted.Substring(6) == LookupText(AfterMidnightSuffixId);
    }

    /// <summary>
    /// Stops at the first time without the suffix; an empty argument list yields true.
    /// </summary>
    private static bool AllBeforeMidnight(params string[] formatted)
    {
        foreach (string text in formatted)
        {
            if (!IsBeforeMidnight(text))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Applies the same rule as AllBeforeMidnight, for the after-midnight suffix.
    /// </summary>
    private static bool AllAfterMidnight(params string[] formatted)
    {
        foreach (string text in formatted)
        {
            if (!IsAfterMidnight(text))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Both bounds are strict: a time equal to shiftIn or shiftOut fails, so with a shift from
    /// 09:00 to 17:00 a break starting at 09:00 is outside the shift. Passing only a start time
    /// checks that one value, and passing no times at all yields true.
    /// </summary>
    private bool IsWithinShift(params DateTime[] times)
    {
        foreach (DateTime time in times)
        {
            if (!(time > shiftIn) || !(time < shiftOut))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Uses 5554 as the id of the text appended after the message. Callers that pass another id
    /// keep the same message lookup.
    /// </summary>
    private int FailValidation(int messageId)
    {
        return FailValidation(messageId, 5554);
    }

    /// <summary>
    /// The script text is the lookup for 5484, then the message localized by localizer for culture,
    /// then the lookup for scriptEndId. It is registered under the key from LookupText(5470), and
    /// ScriptManager adds the script tags. Returning 0 lets each caller write return
    /// FailValidation(...) and stop at the first failed rule.
    /// </summary>
    private int FailValidation(int messageId, int scriptEndId)
    {
        ScriptManager.RegisterStartupScript(this, GetType(), LookupText(5470), LookupText(5484) + localizer.GetString(LookupText(messageId), culture) + LookupText(scriptEndId), true);
        return 0;
    }

    /// <summary>
    /// Static so that the static suffix helpers can call it. Every resource string in this file
    /// goes through ResourceStrings.StringLookup.Get.
    /// </summary>
    private static string LookupText(int id)
    {
        return ResourceStrings.StringLookup.Get(id);
    }
}
