/*
 * Checks the shift, half-day and break times typed into the shift-modify page before they are
 * accepted. The method reads six shift and half text boxes and up to three break pairs, and turns
 * each into "HH:mm" text or a time on a chosen date. It then applies its rules in a fixed order.
 * On the first rule that fails, it registers a localized JavaScript alert through ScriptManager
 * and returns 0. If every rule passes, it returns 1. Along the way it writes the formatted break
 * times into the page fields formattedBreakStart1..3 and formattedBreakEnd1..3.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Resources;

public partial class Masters_TA_UI_Master_ShiftModify : Base.BasePage
{
    /// <summary>
    /// Returns 1 on success and 0 on the first failed rule. The six shift and half boxes are always
    /// converted, so text that Convert.ToDateTime cannot parse throws a FormatException instead of
    /// returning 0. Break boxes are converted only when they are non-empty.
    /// </summary>
    int ValidateShiftTimes()
    {
        // Formatting as "HH:mm" drops seconds and input style, so "9:00 AM" and "09:00" both
        // become "09:00" and compare equal as strings in the checks below.
        DateTime st1 = Convert.ToDateTime(txt_ShiftInTime.Text);
        String shiftInTime = st1.ToString("HH:mm");

        DateTime st2 = Convert.ToDateTime(txt_ShiftOuttime.Text);
        String shiftOutTime = st2.ToString("HH:mm");

        DateTime f1 = Convert.ToDateTime(txt_FirstHalfStartTime.Text);
        String FFst = f1.ToString("HH:mm");

        DateTime f2 = Convert.ToDateTime(txt_FirstHalfEndTime.Text);
        String FFet = f2.ToString("HH:mm");

        DateTime s1 = Convert.ToDateTime(txt_SecondHalfStartTime.Text);
        String SFst = s1.ToString("HH:mm");

        DateTime s2 = Convert.ToDateTime(txt_SecondHalfEndTime.Text);
        String SFet = s2.ToString("HH:mm");

        // Re-parsing the "HH:mm" text puts the time on today's date with seconds removed. Break
        // times are normalised the same way, so == compares clock times only. For example,
        // "13:00:30" becomes "13:00", which becomes today at 13:00.
        DateTime sStFS = Convert.ToDateTime(txt_FirstHalfEndTime.Text);
        DateTime fFEt = DateTime.Parse(sStFS.ToString("HH:mm"));
        DateTime sStSS = Convert.ToDateTime(txt_SecondHalfStartTime.Text);
        DateTime fSSt = DateTime.Parse(sStSS.ToString("HH:mm"));

        // Becomes true once the gap between the two halves is accounted for, either because there
        // is no gap or because a break covers it exactly.
        bool x = false;


        // A half whose start equals its end is rejected before any date adjustment.
        if (FFst == FFet)
        {
            // Every rule has its own resource key, and the message text is looked up in
            // messageResources with the page culture.
            ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + messageResources.GetString("ShiftModify_aspx.cs_27", culture) + "');", true);
            return 0;
        }
        if (SFst == SFet)
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + messageResources.GetString("ShiftModify_aspx.cs_28", culture) + "');", true);
            return 0;
        }

        // default(DateTime) is DateTime.MinValue. Any of these four that the branch below leaves
        // unassigned keeps that value in the ordering comparisons. In the before-noon-to-afternoon
        // branch this happens to the first-half start when it is at or after noon, and to the
        // second-half end when it is before noon.
        DateTime finalFhst = default(DateTime);
        DateTime finalFhet = default(DateTime);
        DateTime finalSHst = default(DateTime);
        DateTime finalShet = default(DateTime);


        //first half and second half time adjust
        if (st1.Hour < 12 && st2.Hour >= 12)
        {
            //Shift In time- AM and first half start time- AM
            if (f1.Hour < 12)
            {

                // This branch runs when the shift starts before noon and ends at noon or later.
                // Times before noon keep today's date and times at or after noon get tomorrow's
                // date. Example: shift 09:00–18:00 with halves 09:00–13:00 and 14:00–18:00 gives a
                // first-half start of today 09:00, while 13:00, 14:00 and 18:00 all fall on
                // tomorrow, so the ordering checks pass.
                finalFhst = Convert.ToDateTime(DateTime.Now.ToShortDateString() + " " + txt_FirstHalfStartTime.Text);

            }
            //Shift In time- AM and first half End time- AM
            if (f2.Hour < 12)
            {

                finalFhet = Convert.ToDateTime(DateTime.Now.ToShortDateString() + " " + txt_FirstHalfEndTime.Text);

            }
            //Shift In time- AM and first half End time - PM //next day//
            else
            {

                // The first-half end is placed one day after a before-noon first-half start, so a
                // 09:00 start is still earlier than a 13:00 end.
                finalFhet = Convert.ToDateTime(DateTime.Now.AddDays(1).ToShortDateString() + " " + txt_FirstHalfEndTime.Text);

            }

            //Shift In time- AM and second half Start time - AM
            if (s1.Hour < 12)
            {
                //today's date and second half start time - AM
                finalSHst = Convert.ToDateTime(DateTime.Now.ToShortDateString() + " " + txt_SecondHalfStartTime.Text);
            }
            //Shift In time- AM and second half Start time - PM
            else
            {
                //next day's date and second half Start time - PM
                finalSHst = Convert.ToDateTime(DateTime.Now.AddDays(1).ToShortDateString() + " " + txt_SecondHalfStartTime.Text);
            }

            //Shift In time- AM and second half End time - PM
            if (s2.Hour >= 12)
            {
                //next day's date and second half End time - PM
                finalShet = Convert.ToDateTime(DateTime.Now.AddDays(1).ToShortDateString() + " " + txt_SecondHalfEndTime.Text);
            }
        }

        // remaining all four combinations are same in first half and second half


        //first half and second half time adjust
        else
        {
            // Any other shift puts all four times on today's date, so ordering is plain clock
            // order. Example: a 22:00–06:00 shift with halves 22:00–02:00 and 02:00–06:00 compares
            // today 22:00 with today 02:00. It fails the first ordering rule unless
            // rb24HrsShiftYes is checked.
            finalFhst = Convert.ToDateTime(DateTime.Now.ToShortDateString() + " " + txt_FirstHalfStartTime.Text);
            finalFhet = Convert.ToDateTime(DateTime.Now.ToShortDateString() + " " + txt_FirstHalfEndTime.Text);
            finalSHst = Convert.ToDateTime(DateTime.Now.ToShortDateString() + " " + txt_SecondHalfStartTime.Text);
            finalShet = Convert.ToDateTime(DateTime.Now.ToShortDateString() + " " + txt_SecondHalfEndTime.Text);
        }

        //first half and second half validation

        if (shiftInTime == FFst && shiftOutTime == SFet)
        {
            // There are three ordering rules: the first half may not start after it ends, the
            // second half may not start before the first ends, and the second half may not start
            // after it ends. All three are skipped when rb24HrsShiftYes is checked.
            if (finalFhst > finalFhet && !(rb24HrsShiftYes.Checked))
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + messageResources.GetString("ShiftModify_aspx.cs_29", culture) + "');", true);
                return 0;

            }
            if (finalSHst < finalFhet && !(rb24HrsShiftYes.Checked))
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + messageResources.GetString("ShiftModify_aspx.cs_30", culture)  + "');", true);
                return 0;
            }
            if (finalSHst > finalShet && !(rb24HrsShiftYes.Checked))
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + messageResources.GetString("ShiftModify_aspx.cs_31", culture)  + "');", true);
                return 0;
            }


            //half meal
            if (fFEt == fSSt)
            {
                // Halves that meet at the same minute, for example 13:00 and 13:00, need no break.
                x = true;
            }
            else
            {
                //condition 1
                if (txt_BreakStratTime1.Text != "" && txt_BreakEndTime1.Text != "")
                {
                    // When there is a gap, one break pair must start exactly at the first-half end
                    // and end exactly at the second-half start. A pair with either box empty is
                    // skipped, and any one matching pair is enough. Example: halves ending at
                    // 13:00 and restarting at 14:00 need a break from 13:00 to 14:00.
                    DateTime fhme1 = Convert.ToDateTime(txt_BreakStratTime1.Text);
                    DateTime csfhme1 = DateTime.Parse(fhme1.ToString("HH:mm"));

                    DateTime fhme2 = Convert.ToDateTime(txt_BreakEndTime1.Text);
                    DateTime csfhme2 = DateTime.Parse(fhme2.ToString("HH:mm"));

                    if (fFEt == csfhme1 && fSSt == csfhme2)
                    {
                        x = true;
                    }
                }

                //condition 2
                if (txt_BreakStartTime2.Text != "" && txt_BreakEndTime2.Text != "")
                {
                    DateTime fhme1 = Convert.ToDateTime(txt_BreakStartTime2.Text);
                    DateTime csfhme1 = DateTime.Parse(fhme1.ToString("HH:mm"));

                    DateTime fhme2 = Convert.ToDateTime(txt_BreakEndTime2.Text);
                    DateTime csfhme2 = DateTime.Parse(fhme2.ToString("HH:mm"));

                    if (fFEt == csfhme1 && fSSt == csfhme2)
                    {
                        x = true;
                    }
                }

                //condition 3
                if (txt_BreakStartTime3.Text != "" && txt_BreakEndTime3.Text != "")
                {
                    DateTime fhme1 = Convert.ToDateTime(txt_BreakStartTime3.Text);
                    DateTime csfhme1 = DateTime.Parse(fhme1.ToString("HH:mm"));

                    DateTime fhme2 = Convert.ToDateTime(txt_BreakEndTime3.Text);
                    DateTime csfhme2 = DateTime.Parse(fhme2.ToString("HH:mm"));

                    if (fFEt == csfhme1 && fSSt == csfhme2)
                    {
                        x = true;
                    }
                }
            }

            // No break matched the gap, so the halves are rejected.
            if (x == false)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + messageResources.GetString("ShiftModify_aspx.cs_32", culture) + "');", true);
                return 0;
            }


            //MEAL1 NOT WITHIN FIRST HALF OR SECOND HALF DURATION VALIDATION

            if (txt_BreakStratTime1.Text != "")
            {
                // The page field is assigned before the comparison. It therefore keeps the new
                // value even if a later rule returns 0. If the box is empty, the field keeps
                // whatever it held before. A break start may not coincide with the start of either
                // half.
                formattedBreakStart1 = Convert.ToDateTime(txt_BreakStratTime1.Text).ToString("HH:mm");

                if (FFst == formattedBreakStart1)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + messageResources.GetString("ShiftModify_aspx.cs_33", culture) + "');", true);
                    return 0;
                }
                if (SFst == formattedBreakStart1)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + messageResources.GetString("ShiftModify_aspx.cs_34", culture) + "');", true);
                    return 0;
                }
            }
            if (txt_BreakEndTime1.Text != "")
            {
                // A break end may not coincide with the end of either half, compared as "HH:mm"
                // text.
                formattedBreakEnd1 = Convert.ToDateTime(txt_BreakEndTime1.Text).ToString("HH:mm");

                if (FFet == formattedBreakEnd1)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + messageResources.GetString("ShiftModify_aspx.cs_35", culture) + "');", true);
                    return 0;
                }
                if (SFet == formattedBreakEnd1)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + messageResources.GetString("ShiftModify_aspx.cs_36", culture) + "');", true);
                    return 0;
                }
            }

            //MEAL2 NOT WITHIN FIRST HALF OR SECOND HALF DURATION VALIDATION
            if (txt_BreakStartTime2.Text != "")
            {
                // Break 2 follows the same start rule as break 1, with its own message keys.
                formattedBreakStart2 = Convert.ToDateTime(txt_BreakStartTime2.Text).ToString("HH:mm");

                if (FFst == formattedBreakStart2)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + messageResources.GetString("ShiftModify_aspx.cs_37", culture) + "');", true);
                    return 0;
                }
                if (SFst == formattedBreakStart2)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + messageResources.GetString("ShiftModify_aspx.cs_38", culture) + "');", true);
                    return 0;
                }
            }
            if (txt_BreakEndTime2.Text != "")
            {
                // Break 2 end follows the same end rule, with its own message keys.
                formattedBreakEnd2 = Convert.ToDateTime(txt_BreakEndTime2.Text).ToString("HH:mm");

                if (FFet == formattedBreakEnd2)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + messageResources.GetString("ShiftModify_aspx.cs_39", culture) + "');", true);
                    return 0;
                }
                if (SFet == formattedBreakEnd2)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + messageResources.GetString("ShiftModify_aspx.cs_40", culture) + "');", true);
                    return 0;
                }
            }

            //MEAL3 NOT WITHIN FIRST HALF OR SECOND HALF DURATION VALIDATION
            if (txt_BreakStartTime3.Text != "")
            {
                // Break 3 follows the same start rule, with its own message keys.
                formattedBreakStart3 = Convert.ToDateTime(txt_BreakStartTime3.Text).ToString("HH:mm");

                if (FFst == formattedBreakStart3)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + messageResources.GetString("ShiftModify_aspx.cs_41", culture) + "');", true);
                    return 0;
                }
                if (SFst == formattedBreakStart3)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + messageResources.GetString("ShiftModify_aspx.cs_42", culture) + "');", true);
                    return 0;
                }
            }
            if (txt_BreakEndTime3.Text != "")
            {
                // Break 3 end follows the same end rule, with its own message keys.
                formattedBreakEnd3 = Convert.ToDateTime(txt_BreakEndTime3.Text).ToString("HH:mm");

                if (FFet == formattedBreakEnd3)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + messageResources.GetString("ShiftModify_aspx.cs_43", culture) + "');", true);
                    return 0;
                }
                if (SFet == formattedBreakEnd3)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + messageResources.GetString("ShiftModify_aspx.cs_44", culture) + "');", true);
                    return 0;
                }
            }
        }
        else
        {
            // This is reached when the shift in-time differs from the first-half start or the
            // shift out-time differs from the second-half end, because the halves must span the
            // shift exactly. Example: a 09:00–18:00 shift whose first half starts at 09:30 fails
            // here, and none of the ordering or break rules run.
            ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + messageResources.GetString("ShiftModify_aspx.cs_45", culture) + "');", true);
            return 0;
        }
        // Reached only after every rule above has passed.
        return 1;
    }
}
