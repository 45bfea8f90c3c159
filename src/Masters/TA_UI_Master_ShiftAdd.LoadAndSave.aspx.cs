/*
 * Loads and saves the add-shift form. The page load sets the language and culture, checks rights
 * and applies texts on every request, binds the company and category lists only on the first
 * request, and then registers the client script. Saving checks several things in order: the
 * calculated total hours, the company, a 24-hour limit, the twelve time fields, and unique name
 * and short name. It may stop to ask whether to replace the current default shift. Otherwise it
 * calls SaveShift with id 0 and moves to the shift list.
 */
using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Web.UI.WebControls;

/// <summary>The shift add page: the first commit brings its texts, rights check, category list and script (ShiftAdd.aspx.cs), not its
/// page load or save; these are here, saving as the modify page saves (the hours come from the remote's calculation).</summary>
public partial class Masters_TA_UI_Master_ShiftAdd
{
    ResourceManager localizer;
    CultureInfo culture;
    EmployeeEventData employeeEventService;
    Cls_CheckUser userRightsChecker;
    cls_Common commonUtilities;
    DataSet userRights;
    ShiftEvenData shiftEventRepository;
    string statusMessage;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The localizer and culture must be set before CheckUserRights, ApplyLocalizedText and any
        // Alert, because all of them read these two fields.
        localizer = new ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), Assembly.Load("App_GlobalResources"));
        culture = Thread.CurrentThread.CurrentCulture;
        CheckUserRights();
        ApplyLocalizedText(culture);
        if (!IsPostBack)
        {
            // Companies are listed for the session's group name and level rights, with 0 as the
            // last argument. The value "0" in this list is later treated as "no company chosen".
            ddlCompany.DataSource = shiftEventRepository.SelectCompany(Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["LevelRights"]), 0);
            ddlCompany.DataTextField = "CompanyName";
            ddlCompany.DataValueField = "CompanyId";
            ddlCompany.DataBind();
            BindEmployeeCategories();
            commonUtilities.menu("ShiftMaster", "19");
        }
        RegisterClientScript();
    }

    protected void btn_Add_Click(object sender, EventArgs e)
    {
        // The total must come from the hours calculation as "H:MM". For example, "08:30" splits
        // into two parts, giving hours = 8, which passes. "8" alone, or text that is not a number
        // before the colon, asks the user to calculate first.
        string[] total = txt_TotalWorkingHourrs.Text.Split(':');
        int hours;
        if (total.Length < 2 || !int.TryParse(total[0], out hours)) { Alert("Alert_ClickCalculateHours"); return; }
        if (ddlCompany.SelectedValue == "0") { Alert("Alert_Select_Company"); return; }
        // This check runs after the company check. A total of "24:00" gives hours = 24 and is
        // refused, while "23:59" is allowed.
        if (hours >= 24) { Alert("Alert_Totalworkhoursshouldlessthan23Hrs"); return; }
        // The first six boxes hold the shift in/out and half-day times, and these are required.
        // The six break boxes from index 6 on may be left empty and are then saved as "".
        TextBox[] boxes = { txt_ShiftInTime, txt_ShiftOuttime, txt_FirstHalfStartTime, txt_FirstHalfEndTime, txt_SecondHalfStartTime, txt_SecondHalfEndTime,
            txt_BreakStratTime1, txt_BreakEndTime1, txt_BreakStartTime2, txt_BreakEndTime2, txt_BreakStartTime3, txt_BreakEndTime3 };
        string[] times = new string[boxes.Length];
        for (int i = 0; i < boxes.Length; i++)
        {
            DateTime time;
            // A filled box must parse as a time, and it is re-written in 12-hour form. For
            // example, "14:05" becomes "02:05 PM". One bad box stops the whole save.
            if (boxes[i].Text.Trim() == "" && i >= 6) times[i] = "";
            else if (DateTime.TryParse(boxes[i].Text, out time)) times[i] = time.ToString("hh:mm tt");
            else { Alert("Alert_InValidTimeFormat"); return; }
        }
        int company = Convert.ToInt32(ddlCompany.SelectedValue);
        // Id 0 checks the name and short name against every shift of the company. Quotes are
        // doubled the same way as in the saved values.
        if (shiftEventRepository.CheckShiftNameUpdate(company, 0, txt_ShiftName.Text.Trim().Replace("'", "''")) > 0) { Alert("Alert_Shiftnamealreadyexists"); return; }
        if (shiftEventRepository.CheckShiftShortNameUpdate(company, 0, txtShiftShortName.Text.Trim().Replace("'", "''")) > 0) { Alert("Alert_Shiftshortnamealreadyexists"); return; }
        // This prompt appears only while the hidden DefaultShiftCount field is empty. Once it
        // holds a value the prompt is skipped, and the value "cancel" saves this shift as
        // non-default, while any other value saves it as default.
        if (rbtnYes.Checked && DefaultShiftCount.Value == "" && shiftEventRepository.SelectDefaultShiftcountForUpdate(company, 0) > 0)
        {
            ClientScript.RegisterStartupScript(GetType(), "Confirm", "ConfirmDefaultShift('" + localizer.GetString("Alert_ReplaceDefaultShift", culture) + "');", true);
            return;
        }
        // An empty overtime field counts as 0. Any other text must parse as a float, or
        // Convert.ToSingle throws.
        float overTime = txt_OverTimeWorkingDays.Text.Trim() == "" ? 0 : Convert.ToSingle(txt_OverTimeWorkingDays.Text.Trim());
        // Id 0 makes this a new shift. Empty minimum and maximum OT times are sent as "00:00". The
        // grace times and the half-day hours are passed exactly as typed.
        shiftEventRepository.SaveShift(company, 0, txt_ShiftName.Text.Trim().Replace("'", "''"), txtShiftShortName.Text.Trim().Replace("'", "''"), txt_ShiftDescription.Text.Replace("'", "''"),
            times, txt_GraceShiftIn.Text, txt_GraceShiftOut.Text, txt_MinOTtmie.Text == "" ? "00:00" : txt_MinOTtmie.Text, txt_MaxOTtime.Text == "" ? "00:00" : txt_MaxOTtime.Text,
            overTime, txt_TotalWorkingHourrs.Text, txtFirstHalfWorkHrs.Text, txtSecondHalfWorkHrs.Text, Convert.ToString(Session["EmpAutoID"]),
            rbtnYes.Checked && DefaultShiftCount.Value != "cancel" ? 1 : 0, rbFreeScan.Checked ? 1 : 0, rb24HrsShiftYes.Checked ? 1 : 0);
        MessageWithReplace(localizer.GetString("Alert_Shiftsavedsuccessfully", culture), "TA_UI_Master_ShiftDetails.aspx");
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_ShiftDetails.aspx");
    }

    /// <summary>
    /// Looks up the resource key in the current culture and shows it through Message, so every
    /// refusal in the save uses the user's language.
    /// </summary>
    void Alert(string key)
    {
        Message(localizer.GetString(key, culture));
    }
}

/// <summary>The rights that a page asks checkRights for.</summary>
public static class ConstAssignSecurity
{
    /// <summary>
    /// This is the same right name that the punch type add page passes to checkRights.
    /// </summary>
    public const string ADD = "addPrv";
}
