/*
 * Loads an existing on-duty application into editable fields and, on save, rewrites it and
 * regenerates its per-day entries. Page_Load checks the modify right and localizes the labels.
 * Only on the first request does Fill read the record and keep in view state what the save needs:
 * status, original dates, entry date, punch types and readers. btn_Add_Click validates the typed
 * dates and times and updates the application. It then walks each day of the new period through
 * ShiftOf to pick times, inserts one entry per day, and reprocesses the union of the old and new
 * periods.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>The on-duty modify page that the entry view's Modify opens (no part brings its code): the add page's fields filled from the application, saved
/// through the add page's business methods: the application (mode "U", its status kept), then its days again: one day with the typed times, or every day of the
/// period that has a shift (a weekly off, when included, takes the shift before it) from its shift's start (second half: its second half's start) on the first day
/// to its end (first half: its first half's end) on the last. The days' processed data is dropped, as the view's delete does.</summary>
public class Transactions_TA_UI_Transactions_OnDutyEntryModify : Base.BasePage
{
    protected Label lbl_Header, lbl_EmployeeId, lbl_EmpId, lbl_EmployeeName, lbl_EmpName, lbl_ManualTimeEntryDate, lbl_EntryDate, lbl_SingleDay, lbl_OttHoliday,
        lbl_ShiftDate, lbl_InDate, lblSessionstart, lbl_OutDate, lblSessionEnd, lbl_InTime, lbl_OutTime, lbl_Reason;
    protected RadioButton rbSingleDayYes, rbSingleDayNo, rbIncludingWeeklyOff, rbExcludingWeeklyOff;
    protected HtmlTableRow tr_ShiftDate, tr_InDate, tr_Start_Session, tr_OutDate, tr_End_Session, tr_InTime, tr_OutTime;
    protected TextBox txt_ShiftDate, txt_InDate, txt_OutDate, txt_ShiftIn, txt_ShiftOut, txt_Reason;
    protected DropDownList ddl_SessionFrom, ddl_SessionTo;
    protected Button btn_Add, btn_Cancel;

    /// <summary>
    /// The one data-access instance that Fill, ShiftOf and the save handler all call.
    /// </summary>
    readonly ManualEntryEventData entries = new ManualEntryEventData();
    /// <summary>
    /// The application's key from the MID query string, read on every request so Fill, save and
    /// Cancel all use it; a missing MID gives zero.
    /// </summary>
    long id;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // A user group without the modify right for menu 173 gets no rows and is sent to the list
        // page before anything is filled.
        if (new Cls_CheckUser().checkRights(173, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv").Tables[0].Rows.Count == 0)
            Response.Redirect("TA_UI_Transactions_OnDutyList.aspx");
        rm = new System.Resources.ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        // A non-numeric MID makes Convert.ToInt64 throw; a missing one yields 0, which Fill sends
        // back to the list when no record matches.
        id = Convert.ToInt64(Request.QueryString["MID"]);
        lbl_Header.Text = rm.GetString("UserGroups_ManualODEntry");
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId");
        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName");
        lbl_ManualTimeEntryDate.Text = rm.GetString("LeaveApplication_LeaveApplicationDate");
        lbl_SingleDay.Text = rm.GetString("lbl_SingleDay");
        rbSingleDayYes.Text = rm.GetString("rbSingleDayYes");
        rbSingleDayNo.Text = rm.GetString("rbSingleDayNo");
        lbl_OttHoliday.Text = rm.GetString("lbl_Include_WeekOff");
        rbIncludingWeeklyOff.Text = rm.GetString("ShiftSetting_Yes");
        rbExcludingWeeklyOff.Text = rm.GetString("ShiftSetting_No");
        lbl_ShiftDate.Text = rm.GetString("OnDutyDate");
        lbl_InDate.Text = rm.GetString("OnDuty_InDate");
        lblSessionstart.Text = rm.GetString("lbl_FromSession");
        lbl_OutDate.Text = rm.GetString("OnDuty_OutDate");
        lblSessionEnd.Text = rm.GetString("lbl_ToSession");
        lbl_InTime.Text = rm.GetString("OnDuty_InTime");
        lbl_OutTime.Text = rm.GetString("OnDuty_OutTime");
        lbl_Reason.Text = rm.GetString("email_Reason");
        btn_Add.Text = rm.GetString("btn_Save");
        btn_Cancel.Text = rm.GetString("btn_Back");
        // Filling only on the first request keeps the user's edits: on postback the controls come
        // back from view state, and refilling would overwrite them before the save handler reads
        // them.
        if (!IsPostBack)
        {
            new cls_Common().menu("OnDuty", "173");
            Fill();
        }
    }

    void Fill()
    {
        DataTable found = entries.SelectODEntryById(id).Tables[0];
        // Response.Redirect ends the response here, so Rows[0] below is reached only when a record
        // exists.
        if (found.Rows.Count == 0) Response.Redirect("TA_UI_Transactions_OnDutyList.aspx");
        DataRow entry = found.Rows[0], more = entries.SelectOnDutyEntryForModify(id).Rows[0];
        string format = Convert.ToString(Session["MDateFormat"]);
        lbl_EmpId.Text = Convert.ToString(entry["Employee_Code_Id"]);
        lbl_EmpName.Text = HttpUtility.HtmlEncode(Convert.ToString(entry["Employee_Name"]));
        lbl_EntryDate.Text = ManualEntryEventData.Day(Convert.ToString(entry["Onduty_EntryDate"])).ToString(format, CultureInfo.InvariantCulture);
        // Onduty_Type 1 means single day and anything else multi-day; the save writes back the
        // same 1/2 coding.
        bool single = Convert.ToInt32(entry["Onduty_Type"]) == 1;
        rbSingleDayYes.Checked = single;
        rbSingleDayNo.Checked = !single;
        ShowRows(single);
        rbIncludingWeeklyOff.Checked = Convert.ToInt32(more["Include_WeeklyOff"]) == 1;
        rbExcludingWeeklyOff.Checked = !rbIncludingWeeklyOff.Checked;
        DateTime from = ManualEntryEventData.Day(Convert.ToString(entry["Onduty_FromDate"])), to = ManualEntryEventData.Day(Convert.ToString(entry["Onduty_ToDate"]));
        txt_ShiftDate.Text = txt_InDate.Text = from.ToString(format, CultureInfo.InvariantCulture);
        txt_OutDate.Text = to.ToString(format, CultureInfo.InvariantCulture);
        // An empty session leaves the dropdown on its default item instead of selecting a value
        // the list may not contain.
        if (Convert.ToString(entry["From_Session"]) != "") ddl_SessionFrom.SelectedValue = Convert.ToString(entry["From_Session"]);
        if (Convert.ToString(entry["To_Session"]) != "") ddl_SessionTo.SelectedValue = Convert.ToString(entry["To_Session"]);
        txt_ShiftIn.Text = Convert.ToString(entry["Onduty_FromTime"]);
        txt_ShiftOut.Text = Convert.ToString(entry["Onduty_ToTime"]);
        txt_Reason.Text = Convert.ToString(entry["Onduty_Reason"]);
        // These view state values are ones the save needs but the user cannot edit; From and To
        // hold the period before editing, so the reprocess range can cover days the edit drops.
        ViewState["Status"] = Convert.ToString(entry["Onduty_Status"]);
        ViewState["From"] = from;
        ViewState["To"] = to;
        ViewState["Entry"] = ManualEntryEventData.Day(Convert.ToString(entry["Onduty_EntryDate"]));
        // Order matters: the save reads indexes 0 and 1 as the in and out punch types and 2 and 3
        // as reader IDs, which must be numeric for Convert.ToInt32.
        ViewState["Punch"] = new[] { Convert.ToString(more["InPunchType"]), Convert.ToString(more["OutPunchType"]), Convert.ToString(more["InReaderID"]), Convert.ToString(more["OutReaderID"]) };
    }

    void ShowRows(bool single)
    {
        // Single-day mode shows one date with typed times; multi-day mode shows a range with
        // half-day sessions, and the times come from the shifts instead.
        tr_ShiftDate.Visible = tr_InTime.Visible = tr_OutTime.Visible = single;
        tr_InDate.Visible = tr_Start_Session.Visible = tr_OutDate.Visible = tr_End_Session.Visible = !single;
    }

    protected void rbSingleDayYes_CheckedChanged(object sender, EventArgs e) { ShowRows(true); }

    protected void rbSingleDayNo_CheckedChanged(object sender, EventArgs e) { ShowRows(false); }

    static bool IsTime(string text)
    {
        DateTime t;
        // NoCurrentDateDefault lets a bare time such as 09:30 parse; null or blank text fails.
        return DateTime.TryParse((text ?? "").Trim(), CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out t);
    }

    // The employee's shift of the day (SelectShiftIdforOnduty's row), null when none; a weekly off, when included, takes the shift of the day before it.
    DataRow ShiftOf(string code, DateTime day)
    {
        // Steps back one day at a time, for at most 31 days, only while the day's ShiftId is
        // negative and weekly offs are included; no row or a ShiftId of 0 ends with null, so that
        // day gets no entry.
        for (int back = 0; back < 31; back++, day = day.AddDays(-1))
        {
            DataTable t = entries.SelectShiftIdforOnduty(code, day.Year.ToString(), day.Month.ToString(), day.Day.ToString()).Tables[0];
            int shift = t.Rows.Count == 0 ? 0 : Convert.ToInt32(t.Rows[0]["ShiftId"]);
            if (shift > 0) return t.Rows[0];
            if (shift == 0 || !rbIncludingWeeklyOff.Checked) return null;
        }
        return null;
    }

    protected void btn_Add_Click(object sender, EventArgs e)
    {
        string format = Convert.ToString(Session["MDateFormat"]);
        bool single = rbSingleDayYes.Checked;
        DateTime from, to;
        // A single day parses the same text for both ends, so from equals to; for a range, an out
        // date before the in date is rejected, so the 10th to the 8th fails.
        if (!DateTime.TryParseExact((single ? txt_ShiftDate.Text : txt_InDate.Text).Trim(), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out from)
            || !DateTime.TryParseExact((single ? txt_ShiftDate.Text : txt_OutDate.Text).Trim(), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out to)
            || to < from || (single && (!IsTime(txt_ShiftIn.Text) || !IsTime(txt_ShiftOut.Text))))
        {
            Message(rm.GetString("Alert_PleaseentervalidDateandTime"));
            return;
        }
        if (txt_Reason.Text.Trim() == "")
        {
            Message(rm.GetString("Validator_ManualTimeEntry_Reason"));
            return;
        }
        string code = lbl_EmpId.Text, status = Convert.ToString(ViewState["Status"]), reason = txt_Reason.Text.Trim().Replace("'", "''");
        string[] punch = (string[])ViewState["Punch"];
        DateTime entryDate = (DateTime)ViewState["Entry"];
        int user = Convert.ToInt32(Session["EmpAutoID"]);
        // Mode "U" updates this application and keeps the status read in Fill; multi-day
        // applications save empty times because each day's times come from its shift.
        entries.InsertOnDutyEntryForTable("U", (int)id, code, entryDate, single ? 1 : 2, rbIncludingWeeklyOff.Checked ? 1 : 2, from.ToString("yyyy-MM-dd"), single ? txt_ShiftIn.Text : "",
            to.ToString("yyyy-MM-dd"), single ? txt_ShiftOut.Text : "", reason, status, user, ddl_SessionFrom.SelectedValue, ddl_SessionTo.SelectedValue);
        // For a single day the loop runs once with the typed times and shift "0"; for a range,
        // days without a shift are skipped.
        for (DateTime day = from; day <= to; day = day.AddDays(1))
        {
            string inTime = txt_ShiftIn.Text, outTime = txt_ShiftOut.Text, shiftId = "0";
            if (!single)
            {
                DataRow shift = ShiftOf(code, day);
                if (shift == null) continue;
                shiftId = Convert.ToString(shift["ShiftId"]);
                // Example: a range from the 4th to the 6th with From "Second half" and To "First
                // half" gives the 4th its second-half start, the 5th the full shift, and the 6th
                // its first-half end.
                inTime = Convert.ToString(shift[day == from && ddl_SessionFrom.SelectedValue == "Second half" ? "Shift_SecondHalf_StartTime" : "Shift_StartTime"]);
                outTime = Convert.ToString(shift[day == to && ddl_SessionTo.SelectedValue == "First half" ? "Shift_FirstHalf_EndTime" : "Shift_EndTime"]);
            }
            // An out time at or before the in time is taken as crossing midnight: in 22:00 and out
            // 06:00 on the 4th stores the out punch on the 5th, and equal times also move to the
            // next day.
            DateTime outDay = DateTime.Parse(outTime, CultureInfo.InvariantCulture).TimeOfDay <= DateTime.Parse(inTime, CultureInfo.InvariantCulture).TimeOfDay ? day.AddDays(1) : day;
            entries.InsertOnDutyEntry(code, entryDate, day.ToString("yyyy-MM-dd"), inTime, punch[0], outDay.ToString("yyyy-MM-dd"), outTime, punch[1], Convert.ToInt32(punch[2]),
                Convert.ToInt32(punch[3]), reason, 0, status, user, "", 1, shiftId, day.ToString("yyyy-MM-dd"), (int)id);
        }
        DateTime oldFrom = (DateTime)ViewState["From"], oldTo = (DateTime)ViewState["To"];
        // Reprocesses from the earlier start to the day after the later end of the old and new
        // periods, so days the edit dropped are recomputed too: old 3rd–5th and new 4th–7th cover
        // the 3rd up to the 8th.
        entries.ReprocessEmployeeData(oldFrom < from ? oldFrom : from, (oldTo > to ? oldTo : to).AddDays(1), code);
        MessageWithReplace(rm.GetString("Alert_SavedSuccessfully"), "TA_UI_Transactions_OnDutyList.aspx");
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Returns to the entry view of the same application without saving anything.
        Response.Redirect("TA_UI_Transactions_OnDutyEntryView.aspx?MID=" + id);
    }
}
