/*
 * Edits one stored shift record. Page_Load sets up localisation and checks modify rights, then
 * reads the shift id from the SID query value. On the first request only, it binds the company
 * list, copies the stored shift into the form and hands localised alert texts to client script;
 * every request then re-locks fields through DisableControls and applies the licence check. Saving
 * runs a fixed chain: total-hours text, company, ValidateShiftHalfTimes, FindTotalBreakTime, name
 * and short-name uniqueness, an optional default-shift confirmation, then UpdateShift and a script
 * redirect to the list. The confirmation takes two requests: UpdateDefaultShift registers a dialog
 * that writes its answer into DefaultShiftCount and clicks Save again. The validators and save
 * share class-level DateTime and "hh:mm tt" fields, which each of them overwrites.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;

public partial class Masters_TA_UI_Master_ShiftModify : Base.BasePage
{
    /// <summary>
    /// Used only by UserRights, which asks it whether the user's group holds the modify right for
    /// screen 19; the DataSet it returns is kept in ds_Checkuser.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Replaced on every request by the result of checkRights, so the empty DataSet created here is
    /// never read. Its first table's row count decides whether the user may stay on the page.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Built fresh in Page_Load from the session language before anything else reads it.
    /// LoadStrings, the client alert script and every server-side alert take their text from it, so
    /// a method run before Page_Load assigns it would hit a null reference.
    /// </summary>
    ResourceManager rm;
    /// <summary>
    /// Taken from the request thread's culture, not from the session language. Most GetString calls
    /// pass it, while the SetAlertMessages block calls GetString without it and so resolves against
    /// the thread's UI culture instead.
    /// </summary>
    CultureInfo ci;
    /// <summary>
    /// obj_Shift serves the read side: SelectShiftById for filling the form and CheckShift_Delete
    /// for the field lock.
    /// </summary>
    ShiftEvenData obj_Shift = new ShiftEvenData();
    /// <summary>
    /// objShift serves the lookups and the write that save needs: the company list, name and
    /// short-name uniqueness, the default-shift count and UpdateShift itself.
    /// </summary>
    ShiftEvenData objShift = new ShiftEvenData();
    /// <summary>
    /// Shared helper used for the menu highlight and for the licence lookup that can hide the shift
    /// type choice.
    /// </summary>
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Filled from the session in Page_Load before CompanyBinding runs, because the company query
    /// filters by this group name.
    /// </summary>
    string gstrUserGroupName = string.Empty;
    /// <summary>
    /// Set on every request from the SID query value, so the load on the first request, the lock
    /// check on each request and the update on save all target the same shift.
    /// </summary>
    int ShiftId;
    /// <summary>
    /// Read from the session on each request and handed to UpdateShift as text; a missing session
    /// entry converts to 0 rather than throwing.
    /// </summary>
    int Emp_ID;
    /// <summary>
    /// Working values for FindTotalBreakTime. Each branch there reassigns the ones it uses, so a
    /// value from one branch never feeds another, but days added inside one call carry on into that
    /// call's later checks.
    /// </summary>
    DateTime dt_ShitBin1, dt_ShiftBout1, dt_ShiftBin2, dt_ShiftBout2, dt_ShiftBin3, dt_ShiftBout3, ShiftIn, ShiftOut;
    /// <summary>
    /// count receives the name and short-name duplicate counts in save. DisableControls declares
    /// its own local count, which hides this field there. CheckBrk holds the break check result,
    /// where 1 means valid.
    /// </summary>
    int count, CheckBrk;
    /// <summary>
    /// Twelve-hour "hh:mm tt" texts. FindTotalBreakTime and ValidateShiftHalfTimes overwrite them
    /// while checking, and btn_Save_Click rebuilds all six break strings from the boxes just before
    /// UpdateShift, so only those fresh values are stored.
    /// </summary>
    string strshiftIn, strShiftout, strbrkIn1, strbrkOut1, strbrkIn2, strbrkOut2, strbrkIn3, strbrkOut3;
    /// <summary>
    /// Overtime limits as sent to UpdateShift. Both are set only inside btn_Save_Click, where
    /// "00:00" stands for an empty box.
    /// </summary>
    string maxot, minot;
    /// <summary>
    /// Result of the licence check for page 185, refreshed on every request. Only the value 1
    /// changes anything on the page.
    /// </summary>
    int payrollConfig=0;

    #region declaration
    protected Label lbl_ShiftTiming;
    protected SiteMapPath site;
    protected Label lbl_IndicatesMandatoryFields;
    /// <summary>
    /// Carries the session's input time format to client script. No server code in this class reads
    /// it back.
    /// </summary>
    protected HiddenField Hidden1;
    /// <summary>
    /// Empty until the default-shift confirm dialog writes "true" or "cancel" into it.
    /// btn_Save_Click reads it to decide whether to prompt at all and whether to keep the default
    /// flag.
    /// </summary>
    protected HiddenField DefaultShiftCount;
    protected Label lbl_General;
    protected Label lblCompany;
    protected DropDownList ddlCompany;
    protected Label lblDefaultShift;
    protected RadioButton rbtnYes;
    protected RadioButton rbtnNo;
    protected Label lbl24HrsShift;
    protected RadioButton rb24HrsShiftYes;
    protected RadioButton rb24HrsShiftNo;
    protected Label lbl_ShiftName;
    protected TextBox txt_ShiftName;
    protected Label lbl_ShiftShortName;
    protected TextBox txtShiftShortName;
    protected Label lbl_ShiftDescription;
    protected TextBox txt_ShiftDescription;
    protected Label lblService;
    /// <summary>
    /// Declared as generic HTML elements so that Page_Load can hide them with an inline display
    /// style when the licence check returns 1.
    /// </summary>
    protected HtmlGenericControl lblshiftType;
    protected RadioButton rbFreeScan;
    protected RadioButton rbFunctionKey;
    protected HtmlGenericControl lblshiftType1;
    protected Label lbl_ShiftTimings;
    protected Label lbl_ShiftIn;
    protected TextBox txt_ShiftInTime;
    protected Label lbl_ShiftOut;
    protected TextBox txt_ShiftOuttime;
    protected Label lbl_GraceShiftIn;
    protected TextBox txt_GraceShiftIn;
    protected Label lbl_GraceShiftOut;
    protected TextBox txt_GraceShiftOut;
    protected Label lbl_FirstHalfStartTime;
    protected TextBox txt_FirstHalfStartTime;
    protected Label lbl_FirstHalfEndTime;
    protected TextBox txt_FirstHalfEndTime;
    protected Label lbl_SecondHalfStartTime;
    protected TextBox txt_SecondHalfStartTime;
    protected Label lbl_SecondHalfEndTime;
    protected TextBox txt_SecondHalfEndTime;
    protected Label lblFirstHalfWorkHrs;
    protected TextBox txtFirstHalfWorkHrs;
    protected Label Label1;
    protected Label lblSecondHalfWorkHrs;
    protected TextBox txtSecondHalfWorkHrs;
    protected Label Label2;
    protected Label lbl_BreakTimings;
    protected Label lbl_StartTime1;
    protected TextBox txt_BreakStratTime1;
    protected Label lbl_EndTime1;
    protected TextBox txt_BreakEndTime1;
    protected Label lbl_StartTime2;
    protected TextBox txt_BreakStartTime2;
    protected Label lbl_EndTime2;
    protected TextBox txt_BreakEndTime2;
    protected Label lbl_StartTime3;
    protected TextBox txt_BreakStartTime3;
    protected Label lbl_EndTime3;
    protected TextBox txt_BreakEndTime3;
    protected Label lbl_OverTime;
    protected Label lbl_MinimumExtraTimeforOT;
    protected TextBox txt_MinOTtmie;
    protected Label lbl_MaximumExtraTimeforOT;
    protected TextBox txt_MaxOTtime;
    protected Label lbl_OvertimeOnWorkingDays;
    protected TextBox txt_OverTimeWorkingDays;
    protected RangeValidator RngOverTimeWorkingDays;
    protected Label lbl_TotalWorkingHours;
    /// <summary>
    /// Holds the total hours as "H:M" text. Save splits it on the colon and refuses to continue
    /// unless it yields at least two parts.
    /// </summary>
    protected TextBox txt_TotalWorkingHourrs;
    protected Label lbl_hrs3;
    protected LinkButton btnCalculateHrs;
    protected LinkButton btn_Save;
    protected LinkButton btn_Cancel;
    #endregion

    /// <summary>
    /// Hides the base Profile with a typed view of Context.Profile. The cast through object
    /// compiles for any profile object and throws at run time if the configured profile is not a
    /// DefaultProfile.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(object)(Context.Profile)); }
    }

    /// <summary>
    /// Typed access to the application object from Global.asax, obtained by casting
    /// Context.ApplicationInstance.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)(Context.ApplicationInstance); }
    }

    /// <summary>
    /// Runs on every request, postbacks included, so the resource manager, labels, rights check,
    /// shift id and field locking are all in place before any click handler runs.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page's load logic runs first, so whatever it prepares is in place before the
        // language, rights and shift id are set up here.
        base.Page_Load(sender, e);

        // The session holds the base name of the active language's resource set. Every later
        // rm.GetString call depends on rm being built here, so it has to come before LoadStrings
        // and before the alert scripts.
        String strPath = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strPath, Assembly.Load("App_GlobalResources"));
        // The culture chosen here decides which culture-specific entries GetString returns, while
        // strPath chose the resource set. The two come from different sources: the thread and the
        // session.
        ci = Thread.CurrentThread.CurrentCulture;
        // The site map provider name comes from the session, so the breadcrumb path in site is
        // resolved against the provider chosen for this user.
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // LoadStrings writes to ddlCompany.Items[0], so the drop-down must already hold at least
        // one item from the markup before CompanyBinding adds the companies.
        LoadStrings(ci);
        // Convert.ToInt32 turns a missing session entry into 0 rather than throwing, so a lost
        // session yields Emp_ID 0, and that value is still sent on save.
        Emp_ID = Convert.ToInt32(Session["EmpAutoID"]);
        // A missing session value becomes an empty string, which is passed unchanged to the
        // company query.
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        // UserRights redirects away when the user's group lacks modify rights on screen 19, so
        // nothing below it runs for such a user.
        UserRights();

        // SID is read as a 16-bit value. A missing SID converts to 0, which then drives both the
        // load and the lock check.
        ShiftId = Convert.ToInt16(Request.QueryString["SID"]);

        // Loading the shift only on the first request keeps the user's edits from being
        // overwritten by database values on postback.
        if (!Page.IsPostBack)
        {
            // Hidden1 passes the session's input time format to client script. Server-side display
            // uses MTimeFormat instead.
            Hidden1.Value = Convert.ToString(Session["ITimeFormat"]);
            // Focus is set only when the page first opens.
            ddlCompany.Focus();
            // Companies are bound only on the first request. The list is not rebound on postback,
            // and the per-item title attributes added inside CompanyBinding are set only on this
            // pass.
            CompanyBinding();
            // Fills the form from the database once. After this the boxes hold the user's values,
            // and save reads only those.
            GetShiftDetails();

            // Localised alert texts are handed to client-side functions once, so client validation
            // shows messages in the active language. The order of the SetAlertMessages arguments
            // must match the parameter order of the script function.
            string script = "";

            // The literal script tags are needed because Page.RegisterStartupScript writes the
            // string into the page exactly as given, without wrapping it.
            script += "<script language='javascript'>";
            // ChMaxLengthh, InvalidFun and MaxLengthh each receive one localised message as a
            // single-quoted string argument.
            script += "ChMaxLengthh('" + rm.GetString("Alert_Maximumlengthis250", ci) + "');";
            script += "InvalidFun('" + rm.GetString("Alert_InvalidBreaTime", ci) + "');";
            script += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            // Thirty-one strings are passed by position. For each break the end-time message comes
            // before the start-time message, and Alert_MaximumExtraTimeForOTMinimum appears twice,
            // so the client function's parameter list decides what each copy is used for.
            script += "SetAlertMessages('" + rm.GetString("Alert_Select_Company") + "','" + rm.GetString("Alert_EnterShiftName") + "','" + rm.GetString("Alert_EnterShiftShortName") + "','" + rm.GetString("Alert_EnterShiftIntime") + "','" + rm.GetString("Alert_EnterShiftOuttime") + "','" + rm.GetString("Alert_Selectfirsthalfstarttime") + "'," +
                    "'" + rm.GetString("Alert_Selectfirsthalfendtime") + "','" + rm.GetString("Alert_Selectsecondhalfstarttime") + "','" + rm.GetString("Alert_Selectsecondhalfendtime") + "','" + rm.GetString("Alert_SelectBreakEndTime1") + "','" + rm.GetString("Alert_SelectBreakStartTime1") + "','" + rm.GetString("Alert_SelectBreakEndTime2") + "'," +
                    "'" + rm.GetString("Alert_SelectBreakStartTime2") + "','" + rm.GetString("Alert_SelectBreakEndTime3") + "','" + rm.GetString("Alert_SelectBreakStartTime3") + "','" + rm.GetString("Alert_ClickCalculateHours") + "','" + rm.GetString("Alert_ConfirmSave") + "','" + rm.GetString("Alert_InValidTimeFormat") + "','" + rm.GetString("GraceShiftIn") + "','" + rm.GetString("GraceShiftOut") + "','" + rm.GetString("EnterminOT") + "','" + rm.GetString("EntermaxOT") + "','" + rm.GetString("Alert_EntervalidGraceShiftIn") + "','" + rm.GetString("Alert_EntervalidGraceShiftOut") + "','" + rm.GetString("Alert_EntervalidMinimumExtraTimeForOT") + "','" + rm.GetString("Alert_EnterMaximumExtraTimeForOT") + "','" + rm.GetString("Alert_MaximumExtraTimeForOTMinimum") + "','" + rm.GetString("Alert_EnterOverTimeOnWorkingDays") + "','" + rm.GetString("Alert_EntervaliddatainOverTimeOnWorkingDays") + "','" + rm.GetString("Alert_EnterMinimumExtraTimeForOT") + "','" + rm.GetString("Alert_MaximumExtraTimeForOTMinimum") + "');";
            script += "</script>";
            // Registration is keyed by "SetAlertMessages", so within one request this block is
            // written at most once. Because it sits inside the first-request test, postbacks do
            // not register it again.
            Page.RegisterStartupScript("SetAlertMessages", script);

            // The menu id "19" matches the screen id used in the rights check.
            objCommon.menu("ShiftMaster", "19");
        }
        // Runs on postbacks too because field Enabled states are reapplied every request. It
        // follows GetShiftDetails so the "No Shift"/"NOS" name checks see the loaded text on the
        // first request.
        DisableControls();
        // A return of 1 from the licence check for page 185 hides the shift type (free scan /
        // function key) choice.
        payrollConfig = objCommon.CheckPageExistsInLicense(185);
        // Only the exact result 1 hides the choice; any other return leaves both shift-type radio
        // buttons visible.
        if (payrollConfig == 1)
        {
            // Hiding uses an inline CSS style, so the controls still render and post back.
            // Whichever shift-type radio button is checked is still sent to UpdateShift as
            // FreeScan.
            lblshiftType.Style.Add("display", "none");
            lblshiftType1.Style.Add("display", "none");
        }
    }
   
    /// <summary>
    /// Fills the company list with the companies visible to this user group and level rights. If
    /// the query returns no rows, only the items already in the markup remain.
    /// </summary>
    private void CompanyBinding()
    {
        // The new DataSet is replaced at once by the query result, so only the returned object
        // matters.
        DataSet ds = new DataSet();
        // Filters by the user group name and the session's level rights as text; the third
        // argument is passed as 0 here.
        ds = objShift.SelectCompany(gstrUserGroupName, Convert.ToString(Session["LevelRights"]),0);
        // A null result or an empty first table skips binding entirely, leaving the list exactly
        // as the markup declared it.
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The whole DataSet is the source. With no DataMember set, the list binds to the
                // DataSet's first table.
                ddlCompany.DataSource = ds;
                ddlCompany.DataTextField = "CompanyName";
                // CompanyId becomes each item's value. Save converts the selected value with
                // Convert.ToInt32 and treats "0" as no choice, so real ids must be integers other
                // than 0.
                ddlCompany.DataValueField = "CompanyId";
                ddlCompany.DataBind();
            }
        }
        // Copies each item's text into a title attribute so long company names still show in full
        // as a tooltip.
        foreach (ListItem item in ddlCompany.Items)
        {
            // ListItem attributes are not kept in view state, so these tooltips exist only on
            // responses where CompanyBinding ran, which is the first request.
            item.Attributes.Add("title", item.Text);
        }
    }

    /// <summary>
    /// When CheckShift_Delete reports a count above zero for this shift, most timing, overtime,
    /// type and default fields are locked. The name and short name are locked only when they hold
    /// "No Shift" and "NOS".
    /// </summary>
    private void DisableControls()
    {
        // The check runs on every request, so the lock reflects the database at each postback, not
        // only at first load. A local count hides the class field of the same name.
        int count = obj_Shift.CheckShift_Delete(ShiftId);
        if (count > 0)
        {
            // The company cannot be changed while the shift is locked. Save still reads
            // SelectedValue, which then stays at the company loaded from Level_Id.
            ddlCompany.Enabled = false;
            txt_FirstHalfEndTime.Enabled = false;
            txt_FirstHalfEndTime.Enabled = false;
            txt_MaxOTtime.Enabled = false;
            txt_SecondHalfEndTime.Enabled = false;
            txt_SecondHalfStartTime.Enabled = false;
            txt_ShiftDescription.Enabled = false;
            txt_ShiftInTime.Enabled = false;
            // The comparisons are exact and case-sensitive, so only a name of "No Shift" and a
            // short name of "NOS" are frozen. Any other name stays editable even when the rest of
            // the shift is locked.
            if (txt_ShiftName.Text == "No Shift")
            {
                txt_ShiftName.Enabled = false;
            }
            txt_ShiftOuttime.Enabled = false;
            if (txtShiftShortName.Text == "NOS")
            {
                txtShiftShortName.Enabled = false;
            }
            txt_MinOTtmie.Enabled = false;
            txt_OverTimeWorkingDays.Enabled = false;
            txt_FirstHalfStartTime.Enabled = false;
            // Shift type and the default-shift choice are frozen. The 24-hour radio buttons, grace
            // times, break boxes, half-day hour boxes and total hours are not touched here and
            // stay editable.
            rbFreeScan.Enabled = false;
            rbFunctionKey.Enabled = false; 
            rbtnYes.Enabled = false;
            rbtnNo.Enabled = false;
        }
    }

    /// <summary>
    /// Copies the stored shift into the form. Any failure while reading or converting is swallowed,
    /// which leaves the form partly filled.
    /// </summary>
    private void GetShiftDetails()
    {
        try
        {
            // Only the first row is read. When the query returns no rows, the form keeps its
            // markup defaults and no message is shown.
            DataSet ds = obj_Shift.SelectShiftById(ShiftId);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Level_Id is the company the shift belongs to. Setting SelectedValue requires
                // that company to be among the items bound by CompanyBinding.
                ddlCompany.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["Level_Id"]);
                // Names and description are HTML-decoded for editing. Save doubles single quotes
                // but does not re-encode HTML.
                txt_ShiftName.Text = Server.HtmlDecode(Convert.ToString(ds.Tables[0].Rows[0]["Shift_Name"]));
                // Each HtmlDecode turns stored entities back into characters, so the boxes show
                // readable text rather than entity codes.
                txtShiftShortName.Text = Server.HtmlDecode(Convert.ToString(ds.Tables[0].Rows[0]["Shift_ShortName"]));
                txt_ShiftDescription.Text = Server.HtmlDecode(Convert.ToString(ds.Tables[0].Rows[0]["Shift_Description"]));
                // Only the exact text "False" selects No. Any other value, including DBNull,
                // selects Yes.
                if ((Convert.ToString(ds.Tables[0].Rows[0]["DefaultShift"]) == "False"))
                {
                    rbtnNo.Checked = true;
                }
                else
                {
                    rbtnYes.Checked = true;
                }

                // Twelve DateTime locals serve only as parse targets. Each starts at
                // DateTime.MinValue and is overwritten before it is formatted.
                DateTime dt1 = new DateTime();
                DateTime dt2 = new DateTime();
                DateTime dt3 = new DateTime();
                DateTime dt4 = new DateTime();
                DateTime dt5 = new DateTime();
                DateTime dt6 = new DateTime();
                DateTime dt7 = new DateTime();
                DateTime dt8 = new DateTime();
                DateTime dt9 = new DateTime();
                DateTime dt10 = new DateTime();
                DateTime dt11 = new DateTime();
                DateTime dt12 = new DateTime();

                // Each time column is filled only when non-empty, so a NULL break time leaves its
                // box blank. FindTotalBreakTime and save treat a blank box as "no break".
                if ((Convert.ToString(ds.Tables[0].Rows[0]["Shift_StartTime"]) != ""))
                {
                    // Convert.ToDateTime accepts either a DateTime column value or text. Text is
                    // parsed under the current culture, and only the time of day survives the
                    // formatting below.
                    dt1 = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_StartTime"]);
                    // Displayed with the session's MTimeFormat. Every later parse of these boxes
                    // goes through Convert.ToDateTime with the current culture, so the format must
                    // round-trip under that culture.
                    txt_ShiftInTime.Text = dt1.ToString(Convert.ToString(Session["MTimeFormat"]));
                }

                // Shift end is formatted the same way as shift start, so both boxes share the
                // session's display format.
                if ((Convert.ToString(ds.Tables[0].Rows[0]["Shift_EndTime"]) != ""))
                {
                    dt2 = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_EndTime"]);
                    txt_ShiftOuttime.Text = dt2.ToString(Convert.ToString(Session["MTimeFormat"]));
                }
                // The four half-day boundaries follow the same pattern. ValidateShiftHalfTimes
                // later requires the first half to start at shift in and the second half to end at
                // shift out.
                if ((Convert.ToString(ds.Tables[0].Rows[0]["Shift_FirstHalf_StartTime"]) != ""))
                {
                    dt9 = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_FirstHalf_StartTime"]);
                    txt_FirstHalfStartTime.Text = dt9.ToString(Convert.ToString(Session["MTimeFormat"]));
                }
                if ((Convert.ToString(ds.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"]) != ""))
                {
                    dt10 = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"]);
                    txt_FirstHalfEndTime.Text = dt10.ToString(Convert.ToString(Session["MTimeFormat"]));
                }
                if ((Convert.ToString(ds.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"]) != ""))
                {
                    dt11 = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"]);
                    txt_SecondHalfStartTime.Text = dt11.ToString(Convert.ToString(Session["MTimeFormat"]));
                }
                if ((Convert.ToString(ds.Tables[0].Rows[0]["Shift_SecondHalf_EndTime"]) != ""))
                {
                    dt12 = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_SecondHalf_EndTime"]);
                    txt_SecondHalfEndTime.Text = dt12.ToString(Convert.ToString(Session["MTimeFormat"]));
                }
                
                // Grace times are copied as stored, with no time formatting.
                txt_GraceShiftIn.Text = Convert.ToString(ds.Tables[0].Rows[0]["Shift_GraceInTime"]);
                txt_GraceShiftOut.Text = Convert.ToString(ds.Tables[0].Rows[0]["Shift_GraceOutTime"]);

                // Break boxes are filled one column at a time in the same way. A NULL start with a
                // non-null end leaves a half-filled pair, which FindTotalBreakTime skips.
                if ((Convert.ToString(ds.Tables[0].Rows[0]["Shift_BreakStartTime1"]) != ""))
                {
                    dt3 = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_BreakStartTime1"]);
                    txt_BreakStratTime1.Text = dt3.ToString(Convert.ToString(Session["MTimeFormat"]));
                }
                if ((Convert.ToString(ds.Tables[0].Rows[0]["Shift_BreakEndTime1"]) != ""))
                {
                    dt4 = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_BreakEndTime1"]);
                    txt_BreakEndTime1.Text = dt4.ToString(Convert.ToString(Session["MTimeFormat"]));
                }
                if ((Convert.ToString(ds.Tables[0].Rows[0]["Shift_BreakStartTime2"]) != ""))
                {
                    dt5 = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_BreakStartTime2"]);
                    txt_BreakStartTime2.Text = dt5.ToString(Convert.ToString(Session["MTimeFormat"]));
                }
                if ((Convert.ToString(ds.Tables[0].Rows[0]["Shift_BreakEndTime2"]) != ""))
                {
                    dt6 = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_BreakEndTime2"]);
                    txt_BreakEndTime2.Text = dt6.ToString(Convert.ToString(Session["MTimeFormat"]));
                }
                if ((Convert.ToString(ds.Tables[0].Rows[0]["Shift_BreakStartTime3"]) != ""))
                {
                    dt7 = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_BreakStartTime3"]);
                    txt_BreakStartTime3.Text = dt7.ToString(Convert.ToString(Session["MTimeFormat"]));
                }
                if ((Convert.ToString(ds.Tables[0].Rows[0]["Shift_BreakEndTime3"]) != ""))
                {
                    dt8 = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_BreakEndTime3"]);
                    txt_BreakEndTime3.Text = dt8.ToString(Convert.ToString(Session["MTimeFormat"]));
                }
                // The half-day hour totals are copied as stored, without reformatting, and save
                // sends back exactly what the boxes then hold.
                if ((Convert.ToString(ds.Tables[0].Rows[0]["Shift_FirstHalfWorkingHours"]) != ""))
                {
                    txtFirstHalfWorkHrs.Text = Convert.ToString(ds.Tables[0].Rows[0]["Shift_FirstHalfWorkingHours"]);
                }
                if ((Convert.ToString(ds.Tables[0].Rows[0]["Shift_SecondHalfWorkingHours"]) != ""))
                {
                    txtSecondHalfWorkHrs.Text = Convert.ToString(ds.Tables[0].Rows[0]["Shift_SecondHalfWorkingHours"]);
                }

                // Convert.ToString never returns null, so this test always passes. A DBNull here
                // makes Convert.ToBoolean throw, which is caught by the method's catch and stops
                // the load at this point.
                if (Convert.ToString(ds.Tables[0].Rows[0]["ShiftType"]) != null)
                {
                    // True means free scan. Save sends FreeScan = 1 for this radio button.
                    if (Convert.ToBoolean(ds.Tables[0].Rows[0]["ShiftType"]))
                    {
                        // Both radio buttons are set explicitly, so the pair never shows two
                        // choices at once, whatever the markup defaulted to.
                        rbFreeScan.Checked = true;
                        rbFunctionKey.Checked = false;
                    }
                    else
                    {
                        rbFunctionKey.Checked = true;
                        rbFreeScan.Checked = false;
                    }
                }

                // The column name starts with a digit, so it is reached through the string
                // indexer. As with ShiftType, a DBNull here makes Convert.ToBoolean throw, and the
                // load ends early.
                if (Convert.ToString(ds.Tables[0].Rows[0]["24HrsShift"]) != null)
                {
                    // The 24-hour flag decides at save time whether half-day and break validation
                    // run at all.
                    if (Convert.ToBoolean(ds.Tables[0].Rows[0]["24HrsShift"]))
                    {
                        rb24HrsShiftYes.Checked = true;
                        rb24HrsShiftNo.Checked = false;
                    }
                    else
                    {
                        rb24HrsShiftYes.Checked = false;
                        rb24HrsShiftNo.Checked = true;
                    }
                }

                // "00:00" is what save writes for an empty min/max overtime, so it is shown as
                // blank again. This keeps an unset value from appearing as a zero limit.
                if (Convert.ToString(ds.Tables[0].Rows[0]["Shift_MinTimeOT"]) != "" && Convert.ToString(ds.Tables[0].Rows[0]["Shift_MinTimeOT"]) != "00:00")
                    txt_MinOTtmie.Text = Convert.ToString(ds.Tables[0].Rows[0]["Shift_MinTimeOT"]);

                // Maximum overtime follows the same rule as the minimum: empty or "00:00" leaves
                // the box blank, and any other stored text is shown as is.
                if (Convert.ToString(ds.Tables[0].Rows[0]["Shift_MaxTimeOT"]) != "" && Convert.ToString(ds.Tables[0].Rows[0]["Shift_MaxTimeOT"]) != "00:00")
                    txt_MaxOTtime.Text = Convert.ToString(ds.Tables[0].Rows[0]["Shift_MaxTimeOT"]);

                // A NULL value becomes an empty box, which save then sends as 0.
                txt_OverTimeWorkingDays.Text = Convert.ToString(ds.Tables[0].Rows[0]["Shift_WorkingDay_OverTime"]);
                // Total hours is shown as stored. Save requires it in "H:M" form, which the
                // Calculate Hours step produces.
                txt_TotalWorkingHourrs.Text = Convert.ToString(ds.Tables[0].Rows[0]["Shift_TotalWorkingHours"]);
            }
        }
        catch
        {

        }
    }

    /// <summary>
    /// Validates break timings against the shift and each other. Returns 1 when valid and 0 after
    /// queuing an alert. Only the set of breaks that are filled is checked: all three, 1+2, 1+3,
    /// 2+3, or a single one. When neither box of a pair is filled, or a pair is half filled,
    /// nothing is checked for that break. Any exception is swallowed and the method returns 1.
    /// </summary>
    private int FindTotalBreakTime()
    {
        // The branches run from most breaks to fewest: all three, then 1+2, 1+3 and 2+3, then
        // single breaks. Exactly one branch runs per call, chosen by which pairs of boxes are
        // completely filled.
        try
        {
            // Each branch works from the times on the date Convert.ToDateTime gives a bare time,
            // then pushes times past midnight onto the next day so that later comparisons are
            // ordered.
            if (txt_BreakStratTime1.Text != "" && txt_BreakEndTime1.Text != "" && txt_BreakStartTime2.Text != "" && txt_BreakEndTime2.Text != "" && txt_BreakStartTime3.Text != "" && txt_BreakEndTime3.Text != "")
            {
                // Equal start and end would give a zero-length break. The text is compared, so
                // equal times entered in different text formats are not caught here.
                if (txt_BreakStratTime1.Text == txt_BreakEndTime1.Text)
                {
                    // Each failed check queues an alert under the shared key "Alert" and returns 0
                    // at once, so at most one message reaches the user per save.
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartandEndTimeshouldnotbeequal", ci) + "');", true);
                    return 0;
                }
                // Breaks two and three get the same text-equality test as break one.
                if (txt_BreakStartTime2.Text == txt_BreakEndTime2.Text)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartandEndTimeshouldnotbeequal", ci) + "');", true);
                    return 0;
                }
                if (txt_BreakStartTime3.Text == txt_BreakEndTime3.Text)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartandEndTimeshouldnotbeequal", ci) + "');", true);
                    return 0;
                }
                // A break may not begin at the exact minute the previous break ends. Touching
                // breaks are rejected as one break.
                if (txt_BreakEndTime1.Text == txt_BreakStartTime2.Text)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_FirstBreakTimeNotEqualToSecondBreakTime", ci) + "');", true);
                    return 0;
                }
                if (txt_BreakEndTime2.Text == txt_BreakStartTime3.Text)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SecondBreakTimeNotEqualToThirdBreakTime", ci) + "');", true);
                    return 0;
                }

                // Shift in and shift out are parsed again here, so these checks also enforce the
                // shift's own order. Every parsed value carries today's date because the boxes
                // hold only times.
                ShiftIn = Convert.ToDateTime(txt_ShiftInTime.Text);
                ShiftOut = Convert.ToDateTime(txt_ShiftOuttime.Text);
                // Break values are parsed once for the date comparisons and again below for the
                // AM/PM texts. Both parses read the same box, so they agree on the time.
                dt_ShitBin1 = Convert.ToDateTime(txt_BreakStratTime1.Text);
                dt_ShiftBout1 = Convert.ToDateTime(txt_BreakEndTime1.Text);
                dt_ShiftBin2 = Convert.ToDateTime(txt_BreakStartTime2.Text);
                dt_ShiftBout2 = Convert.ToDateTime(txt_BreakEndTime2.Text);
                dt_ShiftBin3 = Convert.ToDateTime(txt_BreakStartTime3.Text);
                dt_ShiftBout3 = Convert.ToDateTime(txt_BreakEndTime3.Text);

                // "hh:mm tt" always yields a two-digit hour, so Substring(6) reads the AM/PM
                // designator. For example, 22:30 becomes "10:30 PM", and Substring(6) gives "PM".
                strshiftIn = (Convert.ToDateTime(txt_ShiftInTime.Text)).ToString("hh:mm tt");
                // Under a culture whose designators are not AM and PM, Substring(6) never matches
                // either text, and every branch takes its same-day path.
                strShiftout = (Convert.ToDateTime(txt_ShiftOuttime.Text)).ToString("hh:mm tt");
                strbrkIn1 = (Convert.ToDateTime(txt_BreakStratTime1.Text)).ToString("hh:mm tt");
                strbrkOut1 = (Convert.ToDateTime(txt_BreakEndTime1.Text)).ToString("hh:mm tt");
                strbrkIn2 = (Convert.ToDateTime(txt_BreakStartTime2.Text)).ToString("hh:mm tt");
                strbrkOut2 = (Convert.ToDateTime(txt_BreakEndTime2.Text)).ToString("hh:mm tt");
                strbrkIn3 = (Convert.ToDateTime(txt_BreakStartTime3.Text)).ToString("hh:mm tt");
                // After this all eight texts are available, and every later pattern test reads
                // only their designators.
                strbrkOut3 = (Convert.ToDateTime(txt_BreakEndTime3.Text)).ToString("hh:mm tt");

                // An evening start with a morning end is taken as an overnight shift, and its end
                // moves to the next day. For example, 10:00 PM to 06:00 AM becomes today 22:00 to
                // tomorrow 06:00, an 8-hour span. Any other order with the end before the start is
                // rejected.
                if (strshiftIn.Substring(6) == "PM" && strShiftout.Substring(6) == "AM")
                    ShiftOut = ShiftOut.AddDays(1);
                else if (ShiftIn > ShiftOut)
                {
                    // Reached only when in is after out and the pair cannot be read as overnight.
                    // For example, in at 11:00 AM and out at 08:00 AM are both AM, so this is
                    // rejected.
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_ShiftInTimeShouldbelessthanShiftOutTime", ci) + "');", true);
                    return 0;
                }

                // For overnight shifts the breaks are moved onto the day they fall on. Breaks in
                // the morning belong to the next day, and a break starting PM and ending AM
                // crosses midnight. Each pattern below lists which break times get the extra day.
                if (strshiftIn.Substring(6) == "PM" && strShiftout.Substring(6) == "AM")
                {
                    // All six break times in the morning means every break comes after midnight,
                    // so every one is moved forward a day before checking it lies inside the
                    // shift.
                    if (strbrkIn1.Substring(6) == "AM" && strbrkOut1.Substring(6) == "AM" && strbrkIn2.Substring(6) == "AM" && strbrkOut2.Substring(6) == "AM" && strbrkIn3.Substring(6) == "AM" && strbrkOut3.Substring(6) == "AM")
                    {
                        // With every break after midnight, all six times move to tomorrow
                        // together, so their order among themselves is unchanged.
                        dt_ShitBin1 = dt_ShitBin1.AddDays(1);
                        dt_ShiftBout1 = dt_ShiftBout1.AddDays(1);
                        dt_ShiftBin2 = dt_ShiftBin2.AddDays(1);
                        dt_ShiftBout2 = dt_ShiftBout2.AddDays(1);
                        dt_ShiftBin3 = dt_ShiftBin3.AddDays(1);
                        dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                        // The containment test is strict. A break may not start at shift in or end
                        // at shift out.
                        if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut && dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (strbrkIn1.Substring(6) == "PM" && strbrkOut1.Substring(6) == "AM" && strbrkIn2.Substring(6) == "AM" && strbrkOut2.Substring(6) == "AM" && strbrkIn3.Substring(6) == "AM" && strbrkOut3.Substring(6) == "AM")
                    {
                        // Only these five values move; break one's start keeps today's date
                        // because it lies before midnight.
                        dt_ShiftBout1 = dt_ShiftBout1.AddDays(1);
                        dt_ShiftBin2 = dt_ShiftBin2.AddDays(1);
                        dt_ShiftBout2 = dt_ShiftBout2.AddDays(1);
                        dt_ShiftBin3 = dt_ShiftBin3.AddDays(1);
                        dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                        if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut && dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }

                    // The first break is entirely evening, and breaks two and three are after
                    // midnight.
                    if (strbrkIn1.Substring(6) == "PM" && strbrkOut1.Substring(6) == "PM" && strbrkIn2.Substring(6) == "AM" && strbrkOut2.Substring(6) == "AM" && strbrkIn3.Substring(6) == "AM" && strbrkOut3.Substring(6) == "AM")
                    {
                        // The three pattern groups match different AM/PM combinations, so within
                        // this containment pass each break time is moved forward at most once.
                        dt_ShiftBin2 = dt_ShiftBin2.AddDays(1);
                        dt_ShiftBout2 = dt_ShiftBout2.AddDays(1);
                        dt_ShiftBin3 = dt_ShiftBin3.AddDays(1);
                        dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                        // All six times are tested again after the move, including break one's
                        // unmoved evening times.
                        if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut && dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (strbrkIn1.Substring(6) == "PM" && strbrkOut1.Substring(6) == "PM" && strbrkIn2.Substring(6) == "PM" && strbrkOut2.Substring(6) == "AM" && strbrkIn3.Substring(6) == "AM" && strbrkOut3.Substring(6) == "AM")
                    {
                        dt_ShiftBout2 = dt_ShiftBout2.AddDays(1);
                        dt_ShiftBin3 = dt_ShiftBin3.AddDays(1);
                        dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                        if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut && dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }

                    // Breaks one and two are in the evening, and break three is after midnight.
                    if (strbrkIn1.Substring(6) == "PM" && strbrkOut1.Substring(6) == "PM" && strbrkIn2.Substring(6) == "PM" && strbrkOut2.Substring(6) == "PM" && strbrkIn3.Substring(6) == "AM" && strbrkOut3.Substring(6) == "AM")
                    {
                        // Example: shift 08:00 PM to 04:00 AM with breaks 09:00–09:30 PM,
                        // 10:00–10:30 PM and 01:00–01:30 AM. Break one passes the first group,
                        // breaks one and two pass the second, and here break three moves to
                        // tomorrow 01:00–01:30, inside today 20:00 to tomorrow 04:00.
                        dt_ShiftBin3 = dt_ShiftBin3.AddDays(1);
                        dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                        if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut && dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (strbrkIn1.Substring(6) == "PM" && strbrkOut1.Substring(6) == "PM" && strbrkIn2.Substring(6) == "PM" && strbrkOut2.Substring(6) == "PM" && strbrkIn3.Substring(6) == "PM" && strbrkOut3.Substring(6) == "AM")
                    {
                        dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                        // The check covers all three breaks, with only break three's end on
                        // tomorrow's date.
                        if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut && dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut && dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }
                }
                else
                {
                    // In a same-day shift all times stay on today. Example: with a shift of 09:00
                    // AM–06:00 PM, a break of 08:30–09:15 AM fails because its start is not after
                    // 09:00.
                    if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }
                    if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }
                    // The widest test covers all three breaks at once; any break starting or
                    // ending outside the shift fails here with the same message.
                    if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut && dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }
                }
                // A break from PM to AM crosses midnight, so its end moves a day forward. For
                // example, 11:30 PM to 12:15 AM becomes 23:30 to 00:15 the next day. The end must
                // then not precede the start.
                if (strbrkIn1.Substring(6) == "PM" && strbrkOut1.Substring(6) == "AM")
                {
                    dt_ShiftBout1 = dt_ShiftBout1.AddDays(1);
                    if (dt_ShiftBout1 < dt_ShitBin1)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime1shouldbelessthanBreakendTime1", ci) + "');", true);
                        return 0;
                    }
                }
                else
                {
                    // Outside the PM-to-AM case a break may not end before it starts on its
                    // current date. For example, 03:00 PM to 02:00 PM fails.
                    if (dt_ShiftBout1 < dt_ShitBin1)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime1shouldbelessthanBreakendTime1", ci) + "');", true);
                        return 0;
                    }
                }

                // Break two gets the same midnight handling as break one.
                if (strbrkIn2.Substring(6) == "PM" && strbrkOut2.Substring(6) == "AM")
                {
                    dt_ShiftBout2 = dt_ShiftBout2.AddDays(1);
                    if (dt_ShiftBout2 < dt_ShiftBin2)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime2shouldbelessthanBreakendTime2", ci) + "');", true);
                        return 0;
                    }
                }
                else
                {
                    // An equal start and end cannot reach this test, because the text-equality
                    // check above already returned.
                    if (dt_ShiftBout2 < dt_ShiftBin2)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime2shouldbelessthanBreakendTime2", ci) + "');", true);
                        return 0;
                    }
                }
                if (strbrkIn3.Substring(6) == "PM" && strbrkOut3.Substring(6) == "AM")
                {
                    dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                    if (dt_ShiftBout3 < dt_ShiftBin3)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime3shouldbelessthanBreakendTime3", ci) + "');", true);
                        return 0;
                    }
                }
                else
                {
                    // Break three's own order is checked last, after both earlier breaks passed.
                    if (dt_ShiftBout3 < dt_ShiftBin3)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime3shouldbelessthanBreakendTime3", ci) + "');", true);
                        return 0;
                    }
                }
                // Checks the breaks run in order: break two starts no earlier than break one ends,
                // and break three no earlier than break two ends. The break times are read again
                // and the same day moves are applied so that overnight breaks compare correctly.
                if (strshiftIn.Substring(6) == "PM" && strShiftout.Substring(6) == "AM")
                {
                    // Reading the boxes again discards every day move made above, so each pattern
                    // below starts again from today's date.
                    dt_ShitBin1 = Convert.ToDateTime(txt_BreakStratTime1.Text);
                    dt_ShiftBout1 = Convert.ToDateTime(txt_BreakEndTime1.Text);
                    dt_ShiftBin2 = Convert.ToDateTime(txt_BreakStartTime2.Text);
                    dt_ShiftBout2 = Convert.ToDateTime(txt_BreakEndTime2.Text);
                    dt_ShiftBin3 = Convert.ToDateTime(txt_BreakStartTime3.Text);
                    dt_ShiftBout3 = Convert.ToDateTime(txt_BreakEndTime3.Text);
                    if (strbrkIn1.Substring(6) == "AM" && strbrkOut1.Substring(6) == "AM" && strbrkIn2.Substring(6) == "AM" && strbrkOut2.Substring(6) == "AM" && strbrkIn3.Substring(6) == "AM" && strbrkOut3.Substring(6) == "AM")
                    {
                        // With every break after midnight, all times share one date, so they
                        // compare directly without moving.
                        if (dt_ShiftBin2 < dt_ShiftBout1)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime2shouldbegreaterthanBreakEndTime1", ci) + "');", true);
                            return 0;
                        }
                        if (dt_ShiftBin3 < dt_ShiftBout2)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime3shouldbegreaterthanBreakEndTime2", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (strbrkIn1.Substring(6) == "PM" && strbrkOut1.Substring(6) == "AM" && strbrkIn2.Substring(6) == "AM" && strbrkOut2.Substring(6) == "AM" && strbrkIn3.Substring(6) == "AM" && strbrkOut3.Substring(6) == "AM")
                    {
                        dt_ShiftBout1 = dt_ShiftBout1.AddDays(1);
                        dt_ShiftBin2 = dt_ShiftBin2.AddDays(1);
                        dt_ShiftBout2 = dt_ShiftBout2.AddDays(1);
                        dt_ShiftBin3 = dt_ShiftBin3.AddDays(1);
                        dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                        if (dt_ShiftBin2 < dt_ShiftBout1)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime2shouldbegreaterthanBreakEndTime1", ci) + "');", true);
                            return 0;
                        }
                        if (dt_ShiftBin3 < dt_ShiftBout2)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime3shouldbegreaterthanBreakEndTime2", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (strbrkIn1.Substring(6) == "PM" && strbrkOut1.Substring(6) == "PM" && strbrkIn2.Substring(6) == "PM" && strbrkOut2.Substring(6) == "AM" && strbrkIn3.Substring(6) == "AM" && strbrkOut3.Substring(6) == "AM")
                    {
                        dt_ShiftBout2 = dt_ShiftBout2.AddDays(1);
                        dt_ShiftBin3 = dt_ShiftBin3.AddDays(1);
                        dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                        if (dt_ShiftBin2 < dt_ShiftBout1)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime2shouldbegreaterthanBreakEndTime1", ci) + "');", true);
                            return 0;
                        }
                        if (dt_ShiftBin3 < dt_ShiftBout2)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime3shouldbegreaterthanBreakEndTime2", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (strbrkIn1.Substring(6) == "AM" && strbrkOut1.Substring(6) == "AM" && strbrkIn2.Substring(6) == "AM" && strbrkOut2.Substring(6) == "AM" && strbrkIn3.Substring(6) == "PM" && strbrkOut3.Substring(6) == "AM")
                    {
                        dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                        // Breaks one and two are compared on today's date, then break three's
                        // start is compared with break two's end.
                        if (dt_ShiftBin2 < dt_ShiftBout1)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime2shouldbegreaterthanBreakEndTime1", ci) + "');", true);
                            return 0;
                        }
                        if (dt_ShiftBin3 < dt_ShiftBout2)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime3shouldbegreaterthanBreakEndTime2", ci) + "');", true);
                            return 0;
                        }
                    }
                }
                else
                {
                    // In a same-day shift the plain times are compared directly.
                    if (dt_ShiftBin2 < dt_ShiftBout1)
                    {
                        // Equal times pass, because break two may start exactly when break one
                        // ends once the texts differ in format.
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime2shouldbegreaterthanBreakEndTime1", ci) + "');", true);
                        return 0;
                    }
                    if (dt_ShiftBin3 < dt_ShiftBout2)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime3shouldbegreaterthanBreakEndTime2", ci) + "');", true);
                        return 0;
                    }
                }
            }

            #region total working hrs

            else if (txt_BreakStratTime1.Text != "" && txt_BreakEndTime1.Text != "" && txt_BreakStartTime2.Text != "" && txt_BreakEndTime2.Text != "")
            {
                // Handles breaks one and two only. Break three is at most half filled here, or the
                // first branch would have run.
                if (txt_BreakStratTime1.Text == txt_BreakEndTime1.Text)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartandEndTimeshouldnotbeequal", ci) + "');", true);
                    return 0;
                }
                if (txt_BreakStartTime2.Text == txt_BreakEndTime2.Text)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartandEndTimeshouldnotbeequal", ci) + "');", true);
                    return 0;
                }
                // Text equality catches touching breaks only when both boxes were typed in the
                // same format.
                if (txt_BreakEndTime1.Text == txt_BreakStartTime2.Text)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_FirstBreakTimeNotEqualToSecondBreakTime", ci) + "');", true);
                    return 0;
                }

                // Unlike the three-break case, this branch runs the own-order tests before the
                // containment tests, so a PM-to-AM end is already one day ahead when containment
                // starts.
                ShiftIn = Convert.ToDateTime(txt_ShiftInTime.Text);
                ShiftOut = Convert.ToDateTime(txt_ShiftOuttime.Text);
                dt_ShitBin1 = Convert.ToDateTime(txt_BreakStratTime1.Text);
                dt_ShiftBout1 = Convert.ToDateTime(txt_BreakEndTime1.Text);
                dt_ShiftBin2 = Convert.ToDateTime(txt_BreakStartTime2.Text);
                dt_ShiftBout2 = Convert.ToDateTime(txt_BreakEndTime2.Text);
                strshiftIn = (Convert.ToDateTime(txt_ShiftInTime.Text)).ToString("hh:mm tt");
                strShiftout = (Convert.ToDateTime(txt_ShiftOuttime.Text)).ToString("hh:mm tt");
                strbrkIn1 = (Convert.ToDateTime(txt_BreakStratTime1.Text)).ToString("hh:mm tt");
                strbrkOut1 = (Convert.ToDateTime(txt_BreakEndTime1.Text)).ToString("hh:mm tt");

                strbrkIn2 = (Convert.ToDateTime(txt_BreakStartTime2.Text)).ToString("hh:mm tt");
                strbrkOut2 = (Convert.ToDateTime(txt_BreakEndTime2.Text)).ToString("hh:mm tt");

                // An overnight shift moves its out time to tomorrow here, before any break is
                // compared with it.
                if (strshiftIn.Substring(6) == "PM" && strShiftout.Substring(6) == "AM")
                    ShiftOut = ShiftOut.AddDays(1);
                else if (ShiftIn > ShiftOut)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_ShiftInTimeShouldbelessthanShiftOutTime", ci) + "');", true);
                    return 0;
                }

                if (strbrkIn1.Substring(6) == "PM" && strbrkOut1.Substring(6) == "AM")
                {
                    dt_ShiftBout1 = dt_ShiftBout1.AddDays(1);
                    if (dt_ShiftBout1 < dt_ShitBin1)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime1shouldbelessthanBreakendTime1", ci) + "');", true);
                        return 0;
                    }
                }
                else
                {
                    // A same-day break with its end before its start is rejected.
                    if (dt_ShiftBout1 < dt_ShitBin1)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime1shouldbelessthanBreakendTime1", ci) + "');", true);
                        return 0;
                    }
                }
                if (strbrkIn2.Substring(6) == "PM" && strbrkOut2.Substring(6) == "AM")
                {
                    // Moving break two's end now means later containment sees it on tomorrow's
                    // date.
                    dt_ShiftBout2 = dt_ShiftBout2.AddDays(1);
                    if (dt_ShiftBout2 < dt_ShiftBin2)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime2shouldbelessthanBreakendTime2", ci) + "');", true);
                        return 0;
                    }
                }
                else
                {
                    // Break two's own order is rejected the same way as break one's.
                    if (dt_ShiftBout2 < dt_ShiftBin2)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime2shouldbelessthanBreakendTime2", ci) + "');", true);
                        return 0;
                    }
                }

                // Containment for an overnight shift, grouped by the two breaks' AM/PM pattern as
                // in the three-break case.
                if (strshiftIn.Substring(6) == "PM" && strShiftout.Substring(6) == "AM")
                {
                    if (strbrkIn1.Substring(6) == "AM" && strbrkOut1.Substring(6) == "AM" && strbrkIn2.Substring(6) == "AM" && strbrkOut2.Substring(6) == "AM")
                    {
                        dt_ShitBin1 = dt_ShitBin1.AddDays(1);
                        dt_ShiftBout1 = dt_ShiftBout1.AddDays(1);
                        dt_ShiftBin2 = dt_ShiftBin2.AddDays(1);
                        dt_ShiftBout2 = dt_ShiftBout2.AddDays(1);
                        // Both breaks after midnight: neither end was moved by the own-order
                        // tests, so all four times move one day here.
                        if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut))
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (strbrkIn1.Substring(6) == "PM" && strbrkOut1.Substring(6) == "AM" && strbrkIn2.Substring(6) == "AM" && strbrkOut2.Substring(6) == "AM")
                    {
                        // Adds the day only if the earlier own-order check has not already moved
                        // this end time, so the end is never pushed two days.
                        if (dt_ShiftBout1.Date == dt_ShitBin1.Date)
                        {
                            // Without this guard, the move already made for break one's own order
                            // would push its end to the day after tomorrow.
                            dt_ShiftBout1 = dt_ShiftBout1.AddDays(1);
                        }
                        dt_ShiftBin2 = dt_ShiftBin2.AddDays(1);
                        dt_ShiftBout2 = dt_ShiftBout2.AddDays(1);
                        if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut))
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }

                    if (strbrkIn1.Substring(6) == "PM" && strbrkOut1.Substring(6) == "PM" && strbrkIn2.Substring(6) == "AM" && strbrkOut2.Substring(6) == "AM")
                    {
                        // Break one in the evening and break two after midnight: only break two
                        // moves.
                        dt_ShiftBin2 = dt_ShiftBin2.AddDays(1);
                        dt_ShiftBout2 = dt_ShiftBout2.AddDays(1);
                        if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut))
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }
                }
                else
                {
                    if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }
                    // In a same-day shift both breaks must lie strictly inside the shift on
                    // today's date.
                    if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }
                }

                if (strshiftIn.Substring(6) == "PM" && strShiftout.Substring(6) == "AM")
                {
                    if (strbrkIn1.Substring(6) == "AM" && strbrkOut1.Substring(7) == "AM" && strbrkIn2.Substring(6) == "AM" && strbrkOut2.Substring(6) == "AM")
                    {
                        if (dt_ShiftBin2 < dt_ShiftBout1)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime2shouldbegreaterthanBreakEndTime1", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (strbrkIn1.Substring(6) == "PM" && strbrkOut1.Substring(7) == "AM" && strbrkIn2.Substring(6) == "AM" && strbrkOut2.Substring(6) == "AM")
                    {
                        dt_ShiftBout1 = dt_ShiftBout1.AddDays(1);
                        dt_ShiftBin2 = dt_ShiftBin2.AddDays(1);
                        if (dt_ShiftBin2 < dt_ShiftBout1)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime2shouldbegreaterthanBreakEndTime1", ci) + "');", true);
                            return 0;
                        }
                    }
                    else
                    {
                        if (dt_ShiftBin2 < dt_ShiftBout1)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime2shouldbegreaterthanBreakEndTime1", ci) + "');", true);
                            return 0;
                        }
                    }
                }
                else
                {
                    // In a same-day shift the plain times are compared. For example, break one at
                    // 01:00–01:30 PM with break two starting at 01:15 PM is rejected.
                    if (dt_ShiftBin2 < dt_ShiftBout1)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime2shouldbegreaterthanBreakEndTime1", ci) + "');", true);
                        return 0;
                    }
                }
            }
            else if (txt_BreakStratTime1.Text != "" && txt_BreakEndTime1.Text != "" && txt_BreakStartTime3.Text != "" && txt_BreakEndTime3.Text != "")
            {
                // Breaks one and three, with break two at most half filled. Break three takes
                // break two's place in every test, with its own message keys.
                if (txt_BreakStratTime1.Text == txt_BreakEndTime1.Text)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartandEndTimeshouldnotbeequal", ci) + "');", true);
                    return 0;
                }
                if (txt_BreakStartTime3.Text == txt_BreakEndTime3.Text)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartandEndTimeshouldnotbeequal", ci) + "');", true);
                    return 0;
                }
                // Break three may not begin at the exact time break one ends.
                if (txt_BreakEndTime1.Text == txt_BreakStartTime3.Text)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_FirstBreakTimeNotEqualToThirdBreakTime", ci) + "');", true);
                    return 0;
                }
                // Break two's fields are not assigned in this branch, and none of its tests read
                // them.
                ShiftIn = Convert.ToDateTime(txt_ShiftInTime.Text);
                ShiftOut = Convert.ToDateTime(txt_ShiftOuttime.Text);
                dt_ShitBin1 = Convert.ToDateTime(txt_BreakStratTime1.Text);
                dt_ShiftBout1 = Convert.ToDateTime(txt_BreakEndTime1.Text);
                dt_ShiftBin3 = Convert.ToDateTime(txt_BreakStartTime3.Text);
                dt_ShiftBout3 = Convert.ToDateTime(txt_BreakEndTime3.Text);
                strshiftIn = (Convert.ToDateTime(txt_ShiftInTime.Text)).ToString("hh:mm tt");
                strShiftout = (Convert.ToDateTime(txt_ShiftOuttime.Text)).ToString("hh:mm tt");
                strbrkIn1 = (Convert.ToDateTime(txt_BreakStratTime1.Text)).ToString("hh:mm tt");
                strbrkOut1 = (Convert.ToDateTime(txt_BreakEndTime1.Text)).ToString("hh:mm tt");
                strbrkIn3 = (Convert.ToDateTime(txt_BreakStartTime3.Text)).ToString("hh:mm tt");
                strbrkOut3 = (Convert.ToDateTime(txt_BreakEndTime3.Text)).ToString("hh:mm tt");

                // The shift order test is the same as in every other branch.
                if (strshiftIn.Substring(6) == "PM" && strShiftout.Substring(6) == "AM")
                    ShiftOut = ShiftOut.AddDays(1);
                else if (ShiftIn > ShiftOut)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_ShiftInTimeShouldbelessthanShiftOutTime", ci) + "');", true);
                    return 0;
                }

                // Own-order tests come first, as in the 1+2 branch, so the guarded move below sees
                // any day already added to break one's end.
                if (strbrkIn1.Substring(6) == "PM" && strbrkOut1.Substring(6) == "AM")
                {
                    dt_ShiftBout1 = dt_ShiftBout1.AddDays(1);
                    if (dt_ShiftBout1 < dt_ShitBin1)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime1shouldbelessthanBreakendTime1", ci) + "');", true);
                        return 0;
                    }
                }
                else
                {
                    if (dt_ShiftBout1 < dt_ShitBin1)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime1shouldbelessthanBreakendTime1", ci) + "');", true);
                        return 0;
                    }
                }
                // Break three's own order gets the same midnight handling.
                if (strbrkIn3.Substring(6) == "PM" && strbrkOut3.Substring(6) == "AM")
                {
                    dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                    if (dt_ShiftBout3 < dt_ShiftBin3)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime3shouldbelessthanBreakendTime3", ci) + "');", true);
                        return 0;
                    }
                }
                else
                {
                    if (dt_ShiftBout3 < dt_ShiftBin3)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime3shouldbelessthanBreakendTime3", ci) + "');", true);
                        return 0;
                    }
                }

                if (strshiftIn.Substring(6) == "PM" && strShiftout.Substring(6) == "AM")
                {
                    if (strbrkIn1.Substring(6) == "AM" && strbrkOut1.Substring(6) == "AM" && strbrkIn3.Substring(6) == "AM" && strbrkOut3.Substring(6) == "AM")
                    {
                        dt_ShitBin1 = dt_ShitBin1.AddDays(1);
                        dt_ShiftBout1 = dt_ShiftBout1.AddDays(1);
                        dt_ShiftBin3 = dt_ShiftBin3.AddDays(1);
                        dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                        // Both breaks after midnight: all four times are already on tomorrow
                        // before this test.
                        if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (strbrkIn1.Substring(6) == "PM" && strbrkOut1.Substring(6) == "AM" && strbrkIn3.Substring(6) == "AM" && strbrkOut3.Substring(6) == "AM")
                    {
                        // Same guard as for break one in the 1+2 case: move the end at most once.
                        if (dt_ShiftBout1.Date == dt_ShitBin1.Date)
                        {
                            dt_ShiftBout1 = dt_ShiftBout1.AddDays(1);
                        }
                        // Break three lies wholly after midnight in this pattern, so both its
                        // times move.
                        dt_ShiftBin3 = dt_ShiftBin3.AddDays(1);
                        dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                        if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }
                    if (strbrkIn1.Substring(6) == "PM" && strbrkOut1.Substring(6) == "PM" && strbrkIn3.Substring(6) == "AM" && strbrkOut3.Substring(6) == "AM")
                    {
                        // Break one in the evening and break three after midnight: only break
                        // three moves.
                        dt_ShiftBin3 = dt_ShiftBin3.AddDays(1);
                        dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                        if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }
                }
                else
                {
                    if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }
                    // In a same-day shift, breaks one and three must sit strictly inside the
                    // shift.
                    if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut && dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }
                }
                if (strshiftIn.Substring(6) == "PM" && strShiftout.Substring(6) == "AM")
                {
                    if (strbrkIn1.Substring(6) == "AM" && strbrkOut1.Substring(7) == "AM" && strbrkIn3.Substring(6) == "AM" && strbrkOut3.Substring(6) == "AM")
                    {
                        if (dt_ShiftBin3 < dt_ShiftBout1)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime3shouldbegreaterthanBreakEndTime1", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (strbrkIn1.Substring(6) == "PM" && strbrkOut1.Substring(7) == "AM" && strbrkIn3.Substring(6) == "AM" && strbrkOut3.Substring(6) == "AM")
                    {
                        dt_ShiftBout1 = dt_ShiftBout1.AddDays(1);
                        dt_ShiftBin3 = dt_ShiftBin3.AddDays(1);
                        if (dt_ShiftBin3 < dt_ShiftBout1)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime3shouldbegreaterthanBreakEndTime1", ci) + "');", true);
                            return 0;
                        }
                    }
                    else
                    {
                        if (dt_ShiftBin3 < dt_ShiftBout1)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime3shouldbegreaterthanBreakEndTime1", ci) + "');", true);
                            return 0;
                        }
                    }
                }
                else
                {
                    // In a same-day shift, break three may not start before break one ends.
                    if (dt_ShiftBin3 < dt_ShiftBout1)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime3shouldbegreaterthanBreakEndTime1", ci) + "');", true);
                        return 0;
                    }
                }
            }
            else if (txt_BreakStartTime2.Text != "" && txt_BreakEndTime2.Text != "" && txt_BreakStartTime3.Text != "" && txt_BreakEndTime3.Text != "")
            {
                // Breaks two and three, reached only when break one is not fully filled. It
                // follows the same order as the 1+2 branch: equality, own order, containment, then
                // break-to-break order.
                if (txt_BreakStartTime2.Text == txt_BreakEndTime2.Text)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartandEndTimeshouldnotbeequal", ci) + "');", true);
                    return 0;
                }
                if (txt_BreakStartTime3.Text == txt_BreakEndTime3.Text)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartandEndTimeshouldnotbeequal", ci) + "');", true);
                    return 0;
                }
                // Break three may not begin at the exact time break two ends.
                if (txt_BreakEndTime2.Text == txt_BreakStartTime3.Text)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SecondBreakTimeNotEqualToThirdBreakTime", ci) + "');", true);
                    return 0;
                }
                // Break one's fields stay untouched here.
                ShiftIn = Convert.ToDateTime(txt_ShiftInTime.Text);
                ShiftOut = Convert.ToDateTime(txt_ShiftOuttime.Text);
                dt_ShiftBin2 = Convert.ToDateTime(txt_BreakStartTime2.Text);
                dt_ShiftBout2 = Convert.ToDateTime(txt_BreakEndTime2.Text);
                dt_ShiftBin3 = Convert.ToDateTime(txt_BreakStartTime3.Text);
                dt_ShiftBout3 = Convert.ToDateTime(txt_BreakEndTime3.Text);
                strshiftIn = (Convert.ToDateTime(txt_ShiftInTime.Text)).ToString("hh:mm tt");
                strShiftout = (Convert.ToDateTime(txt_ShiftOuttime.Text)).ToString("hh:mm tt");
                strbrkIn2 = (Convert.ToDateTime(txt_BreakStartTime2.Text)).ToString("hh:mm tt");
                strbrkOut2 = (Convert.ToDateTime(txt_BreakEndTime2.Text)).ToString("hh:mm tt");
                strbrkIn3 = (Convert.ToDateTime(txt_BreakStartTime3.Text)).ToString("hh:mm tt");
                strbrkOut3 = (Convert.ToDateTime(txt_BreakEndTime3.Text)).ToString("hh:mm tt");

                // An overnight shift moves its out time to tomorrow before any break is compared
                // with it.
                if (strshiftIn.Substring(6) == "PM" && strShiftout.Substring(6) == "AM")
                    ShiftOut = ShiftOut.AddDays(1);
                else if (ShiftIn > ShiftOut)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_ShiftInTimeShouldbelessthanShiftOutTime", ci) + "');", true);
                    return 0;
                }

                if (strbrkIn2.Substring(6) == "PM" && strbrkOut2.Substring(6) == "AM")
                {
                    dt_ShiftBout2 = dt_ShiftBout2.AddDays(1);
                    if (dt_ShiftBout2 < dt_ShiftBin2)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime2shouldbelessthanBreakendTime2", ci) + "');", true);
                        return 0;
                    }
                }
                else
                {
                    // A same-day break two with its end before its start is rejected.
                    if (dt_ShiftBout2 < dt_ShiftBin2)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime2shouldbelessthanBreakendTime2", ci) + "');", true);
                        return 0;
                    }
                }
                if (strbrkIn3.Substring(6) == "PM" && strbrkOut3.Substring(6) == "AM")
                {
                    // Moving break three's end now means containment sees it on tomorrow's date.
                    dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                    if (dt_ShiftBout3 < dt_ShiftBin3)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime3shouldbelessthanBreakendTime3", ci) + "');", true);
                        return 0;
                    }
                }
                else
                {
                    if (dt_ShiftBout3 < dt_ShiftBin3)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime3shouldbelessthanBreakendTime3", ci) + "');", true);
                        return 0;
                    }
                }
                if (strshiftIn.Substring(6) == "PM" && strShiftout.Substring(6) == "AM")
                {
                    if (strbrkIn2.Substring(6) == "AM" && strbrkOut2.Substring(6) == "AM" && strbrkIn3.Substring(6) == "AM" && strbrkOut3.Substring(6) == "AM")
                    {
                        dt_ShiftBin2 = dt_ShiftBin2.AddDays(1);
                        dt_ShiftBout2 = dt_ShiftBout2.AddDays(1);
                        dt_ShiftBin3 = dt_ShiftBin3.AddDays(1);
                        dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                        // Both breaks after midnight: all four times move to tomorrow before the
                        // containment test.
                        if (!(dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut && dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (strbrkIn2.Substring(6) == "PM" && strbrkOut2.Substring(6) == "AM" && strbrkIn3.Substring(6) == "AM" && strbrkOut3.Substring(6) == "AM")
                    {
                        // Moves break two's end at most once, matching the earlier own-order
                        // check.
                        if (dt_ShiftBout2.Date == dt_ShiftBin2.Date)
                        {
                            dt_ShiftBout2 = dt_ShiftBout2.AddDays(1);
                        }
                        // Break three lies after midnight in this pattern, so both its times move.
                        dt_ShiftBin3 = dt_ShiftBin3.AddDays(1);
                        dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                        if (!(dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut && dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (!(dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }

                    // Break two in the evening and break three after midnight: only break three
                    // moves.
                    if (strbrkIn2.Substring(6) == "PM" && strbrkOut2.Substring(6) == "PM" && strbrkIn3.Substring(6) == "AM" && strbrkOut3.Substring(6) == "AM")
                    {
                        dt_ShiftBin3 = dt_ShiftBin3.AddDays(1);
                        dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                        if (!(dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut && dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (!(dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut && dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }
                }
                else
                {
                    if (!(dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }
                    // In a same-day shift, both breaks are checked on today's date.
                    if (!(dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut && dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }
                }
                if (strshiftIn.Substring(6) == "PM" && strShiftout.Substring(6) == "AM")
                {
                    if (strbrkIn2.Substring(6) == "AM" && strbrkOut2.Substring(7) == "AM" && strbrkIn3.Substring(6) == "AM" && strbrkOut3.Substring(6) == "AM")
                    {
                        if (dt_ShiftBin3 < dt_ShiftBout2)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime3shouldbegreaterthanBreakEndTime2", ci) + "');", true);
                            return 0;
                        }
                    }
                    else if (strbrkIn2.Substring(6) == "PM" && strbrkOut2.Substring(7) == "AM" && strbrkIn3.Substring(6) == "AM" && strbrkOut3.Substring(6) == "AM")
                    {
                        dt_ShiftBout2 = dt_ShiftBout2.AddDays(1);
                        dt_ShiftBin3 = dt_ShiftBin3.AddDays(1);
                        if (dt_ShiftBin3 < dt_ShiftBout2)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime3shouldbegreaterthanBreakEndTime2", ci) + "');", true);
                            return 0;
                        }
                    }
                    else
                    {
                        if (dt_ShiftBin3 < dt_ShiftBout2)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime3shouldbegreaterthanBreakEndTime2", ci) + "');", true);
                            return 0;
                        }
                    }
                }
                else
                {
                    // In a same-day shift, break three may not start before break two ends.
                    if (dt_ShiftBin3 < dt_ShiftBout2)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime3shouldbegreaterthanBreakEndTime2", ci) + "');", true);
                        return 0;
                    }
                }
            }
            else
            {
                // Single-break cases, tried in the order break one, two, three. At most one pair
                // is complete here; when none is, nothing runs and the method returns 1.
                if (txt_BreakStratTime1.Text != "" && txt_BreakEndTime1.Text != "")
                {
                    // Only the start/end equality test and the shift-relative tests apply; no
                    // other break is compared.
                    if (txt_BreakStratTime1.Text == txt_BreakEndTime1.Text)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartandEndTimeshouldnotbeequal", ci) + "');", true);
                        return 0;
                    }
                    ShiftIn = Convert.ToDateTime(txt_ShiftInTime.Text);
                    ShiftOut = Convert.ToDateTime(txt_ShiftOuttime.Text);
                    dt_ShitBin1 = Convert.ToDateTime(txt_BreakStratTime1.Text);
                    dt_ShiftBout1 = Convert.ToDateTime(txt_BreakEndTime1.Text);
                    strshiftIn = (Convert.ToDateTime(txt_ShiftInTime.Text)).ToString("hh:mm tt");
                    strShiftout = (Convert.ToDateTime(txt_ShiftOuttime.Text)).ToString("hh:mm tt");
                    strbrkIn1 = (Convert.ToDateTime(txt_BreakStratTime1.Text)).ToString("hh:mm tt");
                    strbrkOut1 = (Convert.ToDateTime(txt_BreakEndTime1.Text)).ToString("hh:mm tt");
                    // The shift order test runs here as in the multi-break branches.
                    if (strshiftIn.Substring(6) == "PM" && strShiftout.Substring(6) == "AM")
                        ShiftOut = ShiftOut.AddDays(1);
                    else if (ShiftIn > ShiftOut)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_ShiftInTimeShouldbelessthanShiftOutTime", ci) + "');", true);
                        return 0;
                    }

                    // In an overnight shift, a single break wholly in the evening is checked only
                    // by its start. Its end is checked by the own-order test that follows.
                    if (strshiftIn.Substring(6) == "PM" && strShiftout.Substring(6) == "AM")
                    {
                        // A morning break in an overnight shift moves wholly to tomorrow. Example:
                        // shift 10:00 PM–06:00 AM with a break of 02:00–02:30 AM becomes tomorrow
                        // 02:00–02:30, inside today 22:00 to tomorrow 06:00.
                        if (strbrkIn1.Substring(6) == "AM" && strbrkOut1.Substring(6) == "AM")
                        {
                            dt_ShitBin1 = dt_ShitBin1.AddDays(1);
                            dt_ShiftBout1 = dt_ShiftBout1.AddDays(1);
                            // The containment test is strict, so a break starting at exactly shift
                            // in fails.
                            if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                                return 0;
                            }
                        }
                        else if (strbrkIn1.Substring(6) == "PM" && strbrkOut1.Substring(6) == "AM")
                        {
                            dt_ShiftBout1 = dt_ShiftBout1.AddDays(1);
                            if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                                return 0;
                            }
                        }
                        else
                        {
                            if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                                return 0;
                            }
                        }
                    }
                    else
                    {
                        // In a same-day shift, the break must lie strictly inside the shift.
                        if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut))
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                            return 0;
                        }
                        if (!(dt_ShitBin1 > ShiftIn && dt_ShitBin1 < ShiftOut && dt_ShiftBout1 > ShiftIn && dt_ShiftBout1 < ShiftOut))
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                            return 0;
                        }
                    }

                    // The own-order test comes after containment; a PM-to-AM break has its end
                    // moved before the comparison.
                    if (strbrkIn1.Substring(6) == "PM" && strbrkOut1.Substring(6) == "AM")
                    {
                        dt_ShiftBout1 = dt_ShiftBout1.AddDays(1);
                        if (dt_ShiftBout1 < dt_ShitBin1)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime1shouldbelessthanBreakendTime1", ci) + "');", true);
                            return 0;
                        }
                    }
                    else
                    {
                        // A same-day break ending before it starts is rejected.
                        if (dt_ShiftBout1 < dt_ShitBin1)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime1shouldbelessthanBreakendTime1", ci) + "');", true);
                            return 0;
                        }
                    }
                }
                else if (txt_BreakStartTime2.Text != "" && txt_BreakEndTime2.Text != "")
                {
                    // Break two alone, handled with the same sequence as break one.
                    if (txt_BreakStartTime2.Text == txt_BreakEndTime2.Text)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartandEndTimeshouldnotbeequal", ci) + "');", true);
                        return 0;
                    }
                    // Only break two's fields are assigned in this case.
                    ShiftIn = Convert.ToDateTime(txt_ShiftInTime.Text);
                    ShiftOut = Convert.ToDateTime(txt_ShiftOuttime.Text);
                    dt_ShiftBin2 = Convert.ToDateTime(txt_BreakStartTime2.Text);
                    dt_ShiftBout2 = Convert.ToDateTime(txt_BreakEndTime2.Text);
                    strshiftIn = (Convert.ToDateTime(txt_ShiftInTime.Text)).ToString("hh:mm tt");
                    strShiftout = (Convert.ToDateTime(txt_ShiftOuttime.Text)).ToString("hh:mm tt");
                    strbrkIn2 = (Convert.ToDateTime(txt_BreakStartTime2.Text)).ToString("hh:mm tt");
                    strbrkOut2 = (Convert.ToDateTime(txt_BreakEndTime2.Text)).ToString("hh:mm tt");

                    // The shift order test runs here as in the other cases.
                    if (strshiftIn.Substring(6) == "PM" && strShiftout.Substring(6) == "AM")
                        ShiftOut = ShiftOut.AddDays(1);
                    else if (ShiftIn > ShiftOut)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_ShiftInTimeShouldbelessthanShiftOutTime", ci) + "');", true);
                        return 0;
                    }

                    // Unlike the break-one and break-three cases, a wholly evening break two in an
                    // overnight shift has both its start and end checked here.
                    if (strshiftIn.Substring(6) == "PM" && strShiftout.Substring(6) == "AM")
                    {
                        if (strbrkIn2.Substring(6) == "AM" && strbrkOut2.Substring(6) == "AM")
                        {
                            dt_ShiftBin2 = dt_ShiftBin2.AddDays(1);
                            dt_ShiftBout2 = dt_ShiftBout2.AddDays(1);
                            if (!(dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                                return 0;
                            }
                        }
                        else if (strbrkIn2.Substring(6) == "PM" && strbrkOut2.Substring(6) == "AM")
                        {
                            // A PM-to-AM break two keeps its start on today and moves its end.
                            dt_ShiftBout2 = dt_ShiftBout2.AddDays(1);
                            if (!(dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                                return 0;
                            }
                        }
                        else
                        {
                            if (!(dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                                return 0;
                            }
                        }
                    }
                    else if (!(dt_ShiftBin2 > ShiftIn && dt_ShiftBin2 < ShiftOut && dt_ShiftBout2 > ShiftIn && dt_ShiftBout2 < ShiftOut))
                    {
                        // In a same-day shift, the single break must lie strictly inside the
                        // shift.
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }

                    if (strbrkIn2.Substring(6) == "PM" && strbrkOut2.Substring(6) == "AM")
                    {
                        // The own-order test moves a PM-to-AM end before comparing.
                        dt_ShiftBout2 = dt_ShiftBout2.AddDays(1);
                        if (dt_ShiftBout2 < dt_ShiftBin2)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime2shouldbelessthanBreakendTime2", ci) + "');", true);
                            return 0;
                        }
                    }
                    else
                    {
                        if (dt_ShiftBout2 < dt_ShiftBin2)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime2shouldbelessthanBreakendTime2", ci) + "');", true);
                            return 0;
                        }
                    }
                }
                else if (txt_BreakStartTime3.Text != "" && txt_BreakEndTime3.Text != "")
                {
                    // Break three alone, reached when neither break one nor break two is fully
                    // filled.
                    if (txt_BreakStartTime3.Text == txt_BreakEndTime3.Text)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartandEndTimeshouldnotbeequal", ci) + "');", true);
                        return 0;
                    }
                    // Only break three's fields are assigned in this case.
                    ShiftIn = Convert.ToDateTime(txt_ShiftInTime.Text);
                    ShiftOut = Convert.ToDateTime(txt_ShiftOuttime.Text);
                    dt_ShiftBin3 = Convert.ToDateTime(txt_BreakStartTime3.Text);
                    dt_ShiftBout3 = Convert.ToDateTime(txt_BreakEndTime3.Text);
                    strshiftIn = (Convert.ToDateTime(txt_ShiftInTime.Text)).ToString("hh:mm tt");
                    strShiftout = (Convert.ToDateTime(txt_ShiftOuttime.Text)).ToString("hh:mm tt");
                    strbrkIn3 = (Convert.ToDateTime(txt_BreakStartTime3.Text)).ToString("hh:mm tt");
                    strbrkOut3 = (Convert.ToDateTime(txt_BreakEndTime3.Text)).ToString("hh:mm tt");

                    // The shift order test runs here as in the other cases.
                    if (strshiftIn.Substring(6) == "PM" && strShiftout.Substring(6) == "AM")
                        ShiftOut = ShiftOut.AddDays(1);
                    else if (ShiftIn > ShiftOut)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_ShiftInTimeShouldbelessthanShiftOutTime", ci) + "');", true);
                        return 0;
                    }

                    if (strshiftIn.Substring(6) == "PM" && strShiftout.Substring(6) == "AM")
                    {
                        // A morning break in an overnight shift has both its times moved to
                        // tomorrow.
                        if (strbrkIn3.Substring(6) == "AM" && strbrkOut3.Substring(6) == "AM")
                        {
                            dt_ShiftBin3 = dt_ShiftBin3.AddDays(1);
                            dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                            if (!(dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                                return 0;
                            }
                        }
                        else if (strbrkIn3.Substring(6) == "PM" && strbrkOut3.Substring(6) == "AM")
                        {
                            // A PM-to-AM break three keeps its start on today and moves its end.
                            dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                            if (!(dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                                return 0;
                            }
                        }
                        else
                        {
                            if (!(dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut))
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                                return 0;
                            }
                        }
                    }
                    else if (!(dt_ShiftBin3 > ShiftIn && dt_ShiftBin3 < ShiftOut && dt_ShiftBout3 > ShiftIn && dt_ShiftBout3 < ShiftOut))
                    {
                        // In a same-day shift, the break must lie strictly inside the shift.
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidBreakTimings", ci) + "');", true);
                        return 0;
                    }

                    if (strbrkIn3.Substring(6) == "PM" && strbrkOut3.Substring(6) == "AM")
                    {
                        // The own-order test moves a PM-to-AM end before comparing.
                        dt_ShiftBout3 = dt_ShiftBout3.AddDays(1);
                        if (dt_ShiftBout3 < dt_ShiftBin3)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime3shouldbelessthanBreakendTime3", ci) + "');", true);
                            return 0;
                        }
                    }
                    else
                    {
                        // A same-day break three ending before it starts is rejected.
                        if (dt_ShiftBout3 < dt_ShiftBin3)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakstartTime3shouldbelessthanBreakendTime3", ci) + "');", true);
                            return 0;
                        }
                    }
                }
            }
            #endregion
        }
        catch
        {

        }
        // Reached when every check of the chosen branch passes, or when no branch applies because
        // no break pair is complete.
        return 1;
    }

    /// <summary>
    /// Checks the half-day times against the shift and against the breaks. Returns 1 when valid and
    /// 0 after queuing an alert. The first half must start at shift in and the second half must end
    /// at shift out. The gap between the halves must be either zero or exactly one of the entered
    /// breaks. Save skips this for 24-hour shifts.
    /// </summary>
    private int ValidateShiftHalfTimes()
    {
        // All values are reduced to "hh:mm tt" text, so equality tests compare minutes and the
        // AM/PM designator, and ignore dates and seconds.
        string shiftInTime = (Convert.ToDateTime(txt_ShiftInTime.Text)).ToString("hh:mm tt");
        // Every half-time box must hold a time that parses. This method has no try, so an empty or
        // malformed box throws out of btn_Save_Click.
        string shiftOutTime = (Convert.ToDateTime(txt_ShiftOuttime.Text)).ToString("hh:mm tt");
        // The first half's bounds are kept as text for the equality tests and later used again for
        // the break comparisons.
        string firstHalfStartTime = (Convert.ToDateTime(txt_FirstHalfStartTime.Text)).ToString("hh:mm tt");
        string firstHalfEndTime = (Convert.ToDateTime(txt_FirstHalfEndTime.Text)).ToString("hh:mm tt");
        // The second half's bounds are handled the same way.
        string secondHalfStartTime = (Convert.ToDateTime(txt_SecondHalfStartTime.Text)).ToString("hh:mm tt");
        string secondHalfEndTime = (Convert.ToDateTime(txt_SecondHalfEndTime.Text)).ToString("hh:mm tt");

        // These are re-parsed from the 12-hour text, so both land on the same date. That lets them
        // be compared to break times that went through the same conversion.
        DateTime firstHalfEndTime1 = DateTime.Parse((Convert.ToDateTime(txt_FirstHalfEndTime.Text)).ToString("hh:mm tt"));
        // Example: a first half ending 01:00 PM and a second half starting 02:00 PM parse onto the
        // same date one hour apart. They are not equal, so a break must fill the gap.
        DateTime secondHalfStartTime2 = DateTime.Parse((Convert.ToDateTime(txt_SecondHalfStartTime.Text)).ToString("hh:mm tt"));
        // Becomes true when the halves meet or when a break fills the gap between them; once set,
        // it is never cleared.
        Boolean BrkCancel = false;

        // A zero-length half is rejected before any date arithmetic.
        if (firstHalfStartTime == firstHalfEndTime)
        {
            // Equality is tested on the twelve-hour text, so 01:00 PM and 13:00, typed in
            // different formats, still count as equal here.
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_FirstHalfEndTimeandShiftInTimeshouldnotbeequal", ci) + "');", true);
            return 0;
        }
        if (secondHalfStartTime == secondHalfEndTime)
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SecondHalfStartTimeandShiftOutTimeshouldnotbeequal", ci) + "');", true);
            return 0;
        }

        // Each half time is given a real date: today, or tomorrow for times after midnight in an
        // overnight shift. This lets the order checks below span midnight. For example, a first
        // half from 10:00 PM to 02:00 AM becomes today 22:00 to tomorrow 02:00.
        DateTime shiftInTimeOn = new DateTime();
        DateTime firstHalfEndTimeOn = new DateTime();
        DateTime secondHalfStartTimeOn = new DateTime();
        DateTime secondHalfEndTimeOn = new DateTime();

        // For an overnight shift, a time in the morning is placed on tomorrow. A first-half start
        // in the morning and a second-half end in the evening keep the default DateTime value.
        if (shiftInTime.Substring(6) == "PM" && shiftOutTime.Substring(6) == "AM")
        {
            // The first half's start gets today's date only when it falls in the evening.
            if (firstHalfStartTime.Substring(6) == "PM")
            {
                // The box text is appended to today's short date string and parsed again, so the
                // box must hold text the current culture can read after a date.
                shiftInTimeOn = Convert.ToDateTime(DateTime.Now.ToShortDateString() + " " + txt_FirstHalfStartTime.Text);
            }
            if (firstHalfEndTime.Substring(6) == "PM")
            {
                firstHalfEndTimeOn = Convert.ToDateTime(DateTime.Now.ToShortDateString() + " " + txt_FirstHalfEndTime.Text);
            }
            else
            {
                // A morning first-half end lies after midnight, so it goes on tomorrow's date.
                DateTime tommorowFHET;
                tommorowFHET = DateTime.Now;
                tommorowFHET = tommorowFHET.AddDays(1);
                firstHalfEndTimeOn = Convert.ToDateTime(tommorowFHET.ToShortDateString() + " " + txt_FirstHalfEndTime.Text);
            }
            // An evening second-half start stays on today; a morning one moves to tomorrow.
            if (secondHalfStartTime.Substring(6) == "PM")
            {
                secondHalfStartTimeOn = Convert.ToDateTime(DateTime.Now.ToShortDateString() + " " + txt_SecondHalfStartTime.Text);
            }
            else
            {
                DateTime tommorowSHST;
                tommorowSHST = DateTime.Now;
                tommorowSHST = tommorowSHST.AddDays(1);
                secondHalfStartTimeOn = Convert.ToDateTime(tommorowSHST.ToShortDateString() + " " + txt_SecondHalfStartTime.Text);
            }
            if (secondHalfEndTime.Substring(6) == "AM")
            {
                DateTime tommorowSHET;
                tommorowSHET = DateTime.Now;
                tommorowSHET = tommorowSHET.AddDays(1);
                secondHalfEndTimeOn = Convert.ToDateTime(tommorowSHET.ToShortDateString() + " " + txt_SecondHalfEndTime.Text);
            }
        }
        else
        {
            // For a same-day shift every half time falls on today.
            shiftInTimeOn = Convert.ToDateTime(DateTime.Now.ToShortDateString() + " " + txt_FirstHalfStartTime.Text);
            // All four values share today's date, so the checks below are plain clock comparisons.
            firstHalfEndTimeOn = Convert.ToDateTime(DateTime.Now.ToShortDateString() + " " + txt_FirstHalfEndTime.Text);
            secondHalfStartTimeOn = Convert.ToDateTime(DateTime.Now.ToShortDateString() + " " + txt_SecondHalfStartTime.Text);
            secondHalfEndTimeOn = Convert.ToDateTime(DateTime.Now.ToShortDateString() + " " + txt_SecondHalfEndTime.Text);
        }

        // Shift in must equal first half start and shift out must equal second half end. Otherwise
        // the final else rejects the timings.
        if ((shiftInTime == firstHalfStartTime) && (shiftOutTime == secondHalfEndTime))
        {
            // Each order check is skipped when the shift is flagged as 24-hour.
            if (shiftInTimeOn > firstHalfEndTimeOn)
            {
                // Example: shift 10:00 PM–06:00 AM with halves 10:00 PM–02:00 AM and 02:30–06:00
                // AM gives today 22:00, tomorrow 02:00, tomorrow 02:30 and tomorrow 06:00. All
                // three order checks pass, and a 02:00–02:30 AM break is then required.
                if (rb24HrsShiftYes.Checked == false)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_FirstHalfStartTimeShouldbelessthanFirstHalfEndTime", ci) + "');", true);
                    return 0;
                }
            }
            // The second half may start exactly when the first half ends. Only an earlier start is
            // rejected.
            if (secondHalfStartTimeOn < firstHalfEndTimeOn)
            {
                if (rb24HrsShiftYes.Checked == false)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SecondHalfStartTimeGreaterthanOrEqualToFirstHalfEndTime", ci) + "');", true);
                    return 0;
                }
            }
            if (secondHalfStartTimeOn > secondHalfEndTimeOn)
            {
                if (rb24HrsShiftYes.Checked == false)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SecondHalfStartTimeShouldbelessthanSecondHalfEndTime", ci) + "');", true);
                    return 0;
                }
            }

            // Halves that meet need no break. Otherwise some break must run exactly from first
            // half end to second half start. For example, halves of 09:00–13:00 and 14:00–18:00
            // need a break of 01:00 PM–02:00 PM.
            if (firstHalfEndTime1 == secondHalfStartTime2)
            {
                // Halves that meet leave no gap, so no break needs to bridge them; the break
                // boundary checks below still run.
                BrkCancel = true;
            }
            else
            {
                // Each complete break is reduced to the same format-then-parse form as the half
                // times, so only clock time is compared.
                if (txt_BreakStratTime1.Text != "" && txt_BreakEndTime1.Text != "")
                {
                    DateTime BrkStartTime1 = new DateTime();
                    DateTime BrkEndTime1 = new DateTime();
                    BrkStartTime1 = Convert.ToDateTime(txt_BreakStratTime1.Text);
                    DateTime BrkS1 = DateTime.Parse((Convert.ToDateTime(BrkStartTime1)).ToString("hh:mm tt"));
                    BrkEndTime1 = Convert.ToDateTime(txt_BreakEndTime1.Text);
                    DateTime BrkE1 = DateTime.Parse((Convert.ToDateTime(BrkEndTime1)).ToString("hh:mm tt"));
                    // A break counts only when it starts exactly at the first half's end and ends
                    // exactly at the second half's start. A break that merely overlaps the gap
                    // does not count.
                    if ((firstHalfEndTime1 == BrkS1) && (secondHalfStartTime2 == BrkE1))
                    {
                        BrkCancel = true;
                    }
                }
                if (txt_BreakStartTime2.Text != "" && txt_BreakEndTime2.Text != "")
                {
                    DateTime BrkStartTime2 = new DateTime();
                    DateTime BrkEndTime2 = new DateTime();
                    BrkStartTime2 = Convert.ToDateTime(txt_BreakStartTime2.Text);
                    DateTime BrkS2 = DateTime.Parse((Convert.ToDateTime(BrkStartTime2)).ToString("hh:mm tt"));
                    BrkEndTime2 = Convert.ToDateTime(txt_BreakEndTime2.Text);
                    DateTime BrkE2 = DateTime.Parse((Convert.ToDateTime(BrkEndTime2)).ToString("hh:mm tt"));
                    // Several breaks may match; one match is enough.
                    if ((firstHalfEndTime1 == BrkS2) && (secondHalfStartTime2 == BrkE2))
                    {
                        BrkCancel = true;
                    }
                }
                if (txt_BreakStartTime3.Text != "" && txt_BreakEndTime3.Text != "")
                {
                    DateTime BrkStartTime3 = new DateTime();
                    DateTime BrkEndTime3 = new DateTime();
                    BrkStartTime3 = Convert.ToDateTime(txt_BreakStartTime3.Text);
                    DateTime BrkS3 = DateTime.Parse((Convert.ToDateTime(BrkStartTime3)).ToString("hh:mm tt"));
                    BrkEndTime3 = Convert.ToDateTime(txt_BreakEndTime3.Text);
                    DateTime BrkE3 = DateTime.Parse((Convert.ToDateTime(BrkEndTime3)).ToString("hh:mm tt"));
                    if ((firstHalfEndTime1 == BrkS3) && (secondHalfStartTime2 == BrkE3))
                    {
                        BrkCancel = true;
                    }
                }
            }
            // Once the halves are linked, no break may start at either half's start or end at
            // either half's end. The message keys name the start times even for the end checks.
            if (BrkCancel == false)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_GiveABreakTime", ci) + "');", true);
                return 0;
            }
            else
            {
                // Example: halves 09:00 AM–01:00 PM and 02:00–06:00 PM with break one at
                // 01:00–02:00 PM. The start 01:00 PM differs from 09:00 AM and 02:00 PM, and the
                // end 02:00 PM differs from 01:00 PM and 06:00 PM, so nothing is rejected.
                if (txt_BreakStratTime1.Text != "")
                {
                    strbrkIn1 = (Convert.ToDateTime(txt_BreakStratTime1.Text)).ToString("hh:mm tt");
                    if (firstHalfStartTime == strbrkIn1)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime1shouldnotbeequaltoFirstHalfStartTime", ci) + "');", true);
                        return 0;
                    }
                    // A break may not start at the moment the second half begins.
                    if (secondHalfStartTime == strbrkIn1)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime1shouldnotbeequaltoSecondHalfStartTime", ci) + "');", true);
                        return 0;
                    }
                }
                // End times are compared with each half's end. A lone end time with an empty start
                // is still checked here.
                if (txt_BreakEndTime1.Text != "")
                {
                    strbrkOut1 = (Convert.ToDateTime(txt_BreakEndTime1.Text)).ToString("hh:mm tt");
                    if (firstHalfEndTime == strbrkOut1)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakEndTime1shouldnotbeequaltoFirstHalfStartTime", ci) + "');", true);
                        return 0;
                    }
                    if (secondHalfEndTime == strbrkOut1)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakEndTime1shouldnotbeequaltoSecondHalfStartTime", ci) + "');", true);
                        return 0;
                    }
                }
                // Break two's start gets the same two checks as break one's.
                if (txt_BreakStartTime2.Text != "")
                {
                    strbrkIn2 = (Convert.ToDateTime(txt_BreakStartTime2.Text)).ToString("hh:mm tt");
                    if (firstHalfStartTime == strbrkIn2)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime2shouldnotbeequaltoFirstHalfStartTime", ci) + "');", true);
                        return 0;
                    }
                    if (secondHalfStartTime == strbrkIn2)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime2shouldnotbeequaltoSecondHalfStartTime", ci) + "');", true);
                        return 0;
                    }
                }
                if (txt_BreakEndTime2.Text != "")
                {
                    strbrkOut2 = (Convert.ToDateTime(txt_BreakEndTime2.Text)).ToString("hh:mm tt");
                    if (firstHalfEndTime == strbrkOut2)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakEndTime2shouldnotbeequaltoFirstHalfStartTime", ci) + "');", true);
                        return 0;
                    }
                    if (secondHalfEndTime == strbrkOut2)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakEndTime2shouldnotbeequaltoSecondHalfStartTime", ci) + "');", true);
                        return 0;
                    }
                }
                // Break three's start gets the same two checks.
                if (txt_BreakStartTime3.Text != "")
                {
                    strbrkIn3 = (Convert.ToDateTime(txt_BreakStartTime3.Text)).ToString("hh:mm tt");
                    if (firstHalfStartTime == strbrkIn3)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime3shouldnotbeequaltoFirstHalfStartTime", ci) + "');", true);
                        return 0;
                    }
                    if (secondHalfStartTime == strbrkIn3)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakStartTime3shouldnotbeequaltoSecondHalfStartTime", ci) + "');", true);
                        return 0;
                    }
                }
                // Break three's end is the last boundary checked before success.
                if (txt_BreakEndTime3.Text != "")
                {
                    strbrkOut3 = (Convert.ToDateTime(txt_BreakEndTime3.Text)).ToString("hh:mm tt");
                    if (firstHalfEndTime == strbrkOut3)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakEndTime3shouldnotbeequaltoFirstHalfStartTime", ci) + "');", true);
                        return 0;
                    }
                    if (secondHalfEndTime == strbrkOut3)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_BreakEndTime3shouldnotbeequaltoSecondHalfStartTime", ci) + "');", true);
                        return 0;
                    }
                }
                // The only success path of this method; FindTotalBreakTime must still pass before
                // the shift is saved.
                return 1;
            }
        }
        else
        {
            // Example: a shift of 09:00 AM–06:00 PM with a first half starting 09:30 AM ends here,
            // because the first half must start at shift in.
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidShiftandShiftHalfTimes", ci) + "');", true);
            return 0;
        }
    }

    #region LoadStrings

    /// <summary>
    /// Fills every label and button with text from the active language's resources. It is called on
    /// every request, so text follows a language change without reloading the shift.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lblCompany.Text = rm.GetString("EntranceMaster_Company", ci);
        lbl_BreakTimings.Text = rm.GetString("ShiftTiming_BreakTimings", ci);
        // The three break end labels share one key, so they always read the same.
        lbl_EndTime1.Text = rm.GetString("OnDuty_OutTime", ci);
        lbl_EndTime2.Text = rm.GetString("OnDuty_OutTime", ci);
        lbl_EndTime3.Text = rm.GetString("OnDuty_OutTime", ci);

        // Grace labels come from the same ShiftTiming_ key group as the main timing labels.
        lbl_GraceShiftIn.Text = rm.GetString("ShiftTiming_GraceShiftIn", ci);
        lbl_GraceShiftOut.Text = rm.GetString("ShiftTiming_GraceShiftOut", ci);
        lbl_MaximumExtraTimeforOT.Text = rm.GetString("ShiftTiming_MaximumExtraTimeForOT", ci);
        lbl_MinimumExtraTimeforOT.Text = rm.GetString("ShiftTiming_MinimumExtraTimeForOT", ci);
        lbl_OvertimeOnWorkingDays.Text = rm.GetString("ShiftTiming_OverTimeOnWorkingDays", ci);
        lbl_ShiftDescription.Text = rm.GetString("ShiftTiming_ShiftDescription", ci);
        lbl_ShiftIn.Text = rm.GetString("ShiftTiming_ShiftIn", ci);
        lbl_ShiftName.Text = rm.GetString("ShiftTiming_ShiftName", ci);
        lbl_ShiftOut.Text = rm.GetString("ShiftTiming_ShiftOut", ci);
        lbl_ShiftShortName.Text = rm.GetString("ShiftTiming_ShiftShortName", ci);
        lbl_FirstHalfStartTime.Text = rm.GetString("ShiftTiming_FirstHalfStartTime", ci);
        lbl_FirstHalfEndTime.Text = rm.GetString("ShiftTiming_FirstHalfEndTime", ci);
        lbl_SecondHalfStartTime.Text = rm.GetString("ShiftTiming_SecondHalfStartTime", ci);
        lbl_SecondHalfEndTime.Text = rm.GetString("ShiftTiming_SecondHalfEndTime", ci);
        lbl_StartTime1.Text = rm.GetString("OnDuty_InTime", ci);
        // Break two's start label uses a different key from breaks one and three.
        lbl_StartTime2.Text = rm.GetString("Lunch_StartTime", ci);
        lbl_StartTime3.Text = rm.GetString("OnDuty_InTime", ci);
        lbl_TotalWorkingHours.Text = rm.GetString("ShiftTiming_TotalWorkingHours", ci);

        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_ShiftTiming.Text = rm.GetString("Masters_Shift_ShiftTiming", ci);
        lbl_hrs3.Text = rm.GetString("ShiftHrs", ci);
        lblFirstHalfWorkHrs.Text = rm.GetString("Masters_Shift_FirstHalfWorkHours", ci);
        lblSecondHalfWorkHrs.Text = rm.GetString("Masters_Shift_SecondHalfWorkHours", ci);
        lblDefaultShift.Text = rm.GetString("Masters_Shift_DefaultShift", ci);
        // The default-shift Yes/No texts reuse the same keys as the 24-hour Yes/No texts set
        // further down.
        rbtnYes.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnNo.Text = rm.GetString("ShiftSetting_No", ci);

        // The shift type labels are filled even when the licence check hides them.
        lblService.Text = rm.GetString("ShiftType", ci);
        rbFreeScan.Text = rm.GetString("FreeScan", ci);
        rbFunctionKey.Text = rm.GetString("FunctionKey", ci);

        // Label1 and Label2 show the same ShiftHrs text as lbl_hrs3 beside the hour boxes.
        Label1.Text = rm.GetString("ShiftHrs", ci);
        Label2.Text = rm.GetString("ShiftHrs", ci);

        // The leading non-breaking spaces leave room before the link text, which is set as HTML.
        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btnCalculateHrs.Text = "&nbsp;&nbsp;" + rm.GetString("Calculate_Hours", ci);

        // Only the first item's text changes; the company names bound from the database keep their
        // stored text.
        ddlCompany.Items[0].Text = rm.GetString("Select", ci);
        lbl_General.Text = rm.GetString("Shift_General", ci);
        lbl24HrsShift.Text = rm.GetString("Shift_24Hrs",ci);
        lbl_ShiftTimings.Text = rm.GetString("ShiftTiming_ShiftTimings", ci);
        // The overtime section heading reuses a report menu key.
        lbl_OverTime.Text = rm.GetString("Menu_Reports_OverTime", ci);
        rb24HrsShiftYes.Text = rm.GetString("ShiftSetting_Yes", ci);
        rb24HrsShiftNo.Text = rm.GetString("ShiftSetting_No", ci);
    }

    #endregion

    #region UserRights

    /// <summary>
    /// Requires a "modifyPrv" right row for screen 19 and the user's group. If there is none, the
    /// user is redirected. Response.Redirect ends the request, so the rest of Page_Load does not
    /// run.
    /// </summary>
    void UserRights()
    {

        // A missing userGroup_Id converts to 0, which is then sent to the rights query like any
        // other id.
        ds_Checkuser = objCheckUser.checkRights(19, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    #endregion

    #region Events

    /// <summary>
    /// Save order: total hours, company, hour range, half times, breaks, unique name, unique short
    /// name, default-shift confirmation, update. Each failed step queues an alert and stops, so a
    /// later check never runs on data that failed an earlier one.
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        // tok receives the colon-separated parts of the total hours text.
        string[] tok;

        // Total hours must be "H:M" text from Calculate Hours. Fewer than two colon-separated
        // parts means it was not calculated. Non-numeric parts make Convert.ToInt32 throw.
        string tottime = txt_TotalWorkingHourrs.Text;
        // Example: "7:30" splits into "7" and "30"; "7:30:15" gives three parts, of which only the
        // first two are read; "730" gives one part and stops the save here.
        tok = tottime.Split(':');
        if (!(tok.Length >= 2))
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_ClickCalculateHours", ci) + "');", true);
            return;
        }
        // Both parts must be whole numbers. "7.5:00" or an empty part throws here, and nothing in
        // this method catches it.
        int step1 = Convert.ToInt32(tok[0]);
        int step2 = Convert.ToInt32(tok[1]);
        // The company id stored with the shift; it also scopes the uniqueness and default-shift
        // lookups.
        int strLevelId = 0;

        // "0" is the value of the prompt item, so it means no company is chosen.
        if (ddlCompany.SelectedValue != "0")
        {
            // The value comes from the bound CompanyId column, so Convert.ToInt32 expects an
            // integer.
            strLevelId = Convert.ToInt32(ddlCompany.SelectedValue);
        }
        else
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Select_Company", ci) + "');", true);
            return;
        }

        // Example: "-1:30" gives step1 = -1 and is rejected. Only the hour part has an upper bound
        // below.
        if (!(step1 >= 0 && step2 >= 0))
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Totalhoursshouldnotbeinnegative", ci) + "');", true);
            return;
        }
        // 24 or more whole hours is rejected. For example, "23:59" passes and "24:00" fails.
        if (step1 >= 24)
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Totalworkhoursshouldlessthan23Hrs", ci) + "');", true);
            return;
        }

        int ret_validateShiftHalfTimes;
        // A 24-hour shift bypasses both the half-time and the break validation.
        if (rb24HrsShiftYes.Checked == true)
        {
            ret_validateShiftHalfTimes = 1;
        }
        else
        {
            // Half times are checked before breaks, so a failed half-time check shows its own
            // message and the breaks are never examined.
            ret_validateShiftHalfTimes = ValidateShiftHalfTimes();
        }
        if (ret_validateShiftHalfTimes == 1)
        {
            if (rb24HrsShiftYes.Checked == true)
            {
                // With the 24-hour flag set, both validators are skipped, so half and break times
                // are saved without any server check.
                CheckBrk = 1;
            }
            else
            {
                CheckBrk = FindTotalBreakTime();
            }
            if (CheckBrk == 1)
            {
                // Name and short name must be unique within the company, ignoring this shift
                // itself. Single quotes are doubled before being sent, so names containing an
                // apostrophe still compare and store as typed.
                count = objShift.CheckShiftNameUpdate(strLevelId, ShiftId, txt_ShiftName.Text.Trim().Replace("'", "''"));
                if (count == 0)
                {
                    // The short-name check runs only after the name passes, so a save with both
                    // values duplicated reports only the name.
                    count = objShift.CheckShiftShortNameUpdate(strLevelId, ShiftId, txtShiftShortName.Text.Trim().Replace("'", "''"));
                    if (count == 0)
                    {
                        // An empty overtime limit is stored as "00:00". GetShiftDetails shows
                        // "00:00" as blank again.
                        if (txt_MaxOTtime.Text == "")
                        {
                            maxot = "00:00";
                        }
                        else
                        {
                            maxot = txt_MaxOTtime.Text;
                        }
                        if (txt_MinOTtmie.Text == "")
                        {
                            minot = "00:00";
                        }
                        else
                        {
                            minot = txt_MinOTtmie.Text;
                        }
                        string OverTimeWDays = "";
                        // An empty overtime-on-working-days value is sent as 0. Non-numeric text
                        // makes Convert.ToSingle throw.
                        if (txt_OverTimeWorkingDays.Text.Trim() == "")
                        {
                            OverTimeWDays = "0";
                        }
                        else
                        {
                            // The trimmed text goes through Convert.ToSingle under the current
                            // culture, so its decimal separator must match that culture.
                            OverTimeWDays = txt_OverTimeWorkingDays.Text.Trim();
                        }

                        // Break times are sent as "hh:mm tt" text, or as an empty string when the
                        // box is blank, so the stored value matches what GetShiftDetails expects
                        // to read back.
                        if (txt_BreakStratTime1.Text != "")
                        {
                            // Example: a box holding 13:05 is stored as "01:05 PM"; the format the
                            // user typed is not kept.
                            strbrkIn1 = (Convert.ToDateTime(txt_BreakStratTime1.Text)).ToString("hh:mm tt");
                        }
                        else
                        {
                            strbrkIn1 = "";
                        }
                        if (txt_BreakStartTime2.Text != "")
                        {
                            strbrkIn2 = (Convert.ToDateTime(txt_BreakStartTime2.Text)).ToString("hh:mm tt");
                        }
                        else
                        {
                            strbrkIn2 = "";
                        }
                        if (txt_BreakStartTime3.Text != "")
                        {
                            strbrkIn3 = (Convert.ToDateTime(txt_BreakStartTime3.Text)).ToString("hh:mm tt");
                        }
                        else
                        {
                            strbrkIn3 = "";
                        }

                        if (txt_BreakEndTime1.Text != "")
                        {
                            strbrkOut1 = (Convert.ToDateTime(txt_BreakEndTime1.Text)).ToString("hh:mm tt");
                        }
                        else
                        {
                            strbrkOut1 = "";
                        }
                        if (txt_BreakEndTime2.Text != "")
                        {
                            strbrkOut2 = (Convert.ToDateTime(txt_BreakEndTime2.Text)).ToString("hh:mm tt");
                        }
                        else
                        {
                            strbrkOut2 = "";
                        }
                        if (txt_BreakEndTime3.Text != "")
                        {
                            strbrkOut3 = (Convert.ToDateTime(txt_BreakEndTime3.Text)).ToString("hh:mm tt");
                        }
                        else
                        {
                            strbrkOut3 = "";
                        }

                        // decide is passed to UpdateShift as the default-shift flag: 1 when this
                        // shift is to become the company default, 0 otherwise.
                        int decide = 0;

                        // When the default option is chosen, decide starts at 1 and is cleared
                        // only when the user declines to replace the existing default.
                        if (rbtnYes.Checked == true)
                        {
                            #region DefaultShiftCheck
                            decide = 1;

                            int chkDefaultShift = 0;
                            // When the company already has a different default shift, the first
                            // save click stops here. It asks the user through a confirm dialog and
                            // posts back. The dialog writes "true" or "cancel" into
                            // DefaultShiftCount, so the second pass skips the prompt.
                            chkDefaultShift = objShift.SelectDefaultShiftcountForUpdate(strLevelId, ShiftId);
                            if (chkDefaultShift > 0)
                            {
                                // The hidden field is posted with every later submit, so after one
                                // answer this prompt does not appear again while the page stays
                                // open, even on a later save.
                                if (DefaultShiftCount.Value == string.Empty)
                                {
                                    // Returning here means the first click writes nothing. The
                                    // confirm script's own click produces the second request that
                                    // finishes the save.
                                    UpdateDefaultShift();
                                    return;
                                }
                            }
                            #endregion
                            // A declined replacement still saves the shift, but as a non-default
                            // shift.
                            if (DefaultShiftCount.Value == "cancel")
                            {
                                decide = 0;
                            }
                        }
                        else
                        {
                            decide = 0;
                        }
                        // FreeScan defaults to 0, so with neither radio button checked the shift
                        // is saved as function key.
                        int FreeScan = 0;
                        if (rbFreeScan.Checked == true)
                        {
                            FreeScan = 1;
                        }
                        // Times are normalised to "hh:mm tt" before storing, whatever format they
                        // were typed in. Emp_ID is sent as text, and FreeScan as 1 for free scan
                        // and 0 for function key.
                        objShift.UpdateShift(strLevelId, ShiftId, txt_ShiftName.Text.Trim().Replace("'", "''"), txtShiftShortName.Text.Trim().Replace("'", "''"), txt_ShiftDescription.Text.Replace("'", "''"), Convert.ToDateTime(txt_ShiftInTime.Text).ToString("hh:mm tt"), Convert.ToDateTime(txt_ShiftOuttime.Text).ToString("hh:mm tt"), Convert.ToDateTime(txt_FirstHalfStartTime.Text).ToString("hh:mm tt"), Convert.ToDateTime(txt_FirstHalfEndTime.Text).ToString("hh:mm tt"), Convert.ToDateTime(txt_SecondHalfStartTime.Text).ToString("hh:mm tt"), Convert.ToDateTime(txt_SecondHalfEndTime.Text).ToString("hh:mm tt"), txt_GraceShiftIn.Text, txt_GraceShiftOut.Text, strbrkIn1, strbrkOut1, strbrkIn2, strbrkOut2, strbrkIn3, strbrkOut3, minot, maxot, Convert.ToSingle(OverTimeWDays), txt_TotalWorkingHourrs.Text, txtFirstHalfWorkHrs.Text, txtSecondHalfWorkHrs.Text, Convert.ToString(Emp_ID), decide, FreeScan);
                        // The success script is built only after UpdateShift returns. If it
                        // throws, no success message or redirect is produced.
                        string strScript = "";
                        strScript += "<script language='javascript'>";
                        strScript += "alert('" + rm.GetString("Alert_Shiftsavedsuccessfully", ci) + "');";
                        // location.replace sends the user back to the list without leaving this
                        // page in history, so Back does not resubmit the form.
                        strScript += "location.replace('TA_UI_Master_ShiftDetails.aspx');";
                        strScript += "</script>";
                        // The script text already holds its own tags, so addScriptTags is false.
                        // It shares the "Alert" key with every failure alert, and only one is
                        // registered per request because each path stops after its message.
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Shiftshortnamealreadyexists", ci) + "');", true);
                    }
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Shiftnamealreadyexists", ci) + "');", true);
                }
            }
        }
    }

    protected void btn_Delete_Click(object sender, EventArgs e)
    {
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Leaves without saving or validating anything; Response.Redirect ends the request.
        Response.Redirect("TA_UI_Master_ShiftDetails.aspx");

    }

    #endregion
    #region Function

    /// <summary>
    /// Registers a script that runs on page load. It asks whether to replace the company's existing
    /// default shift, stores the answer ("true" or "cancel") in DefaultShiftCount, and clicks Save
    /// again so btn_Save_Click runs a second time with that answer. The question text is fixed
    /// English and does not come from the resources.
    /// </summary>
    private void UpdateDefaultShift()
    {
        string strScript;
        // ClientID values are written into the script, so it finds the rendered hidden field and
        // button whatever naming container wraps them.
        strScript = "<script language='javascript' type='text/javascript'>" +
        "window.onload=function()" +
        "{" +
        "    objHiddenField = document.getElementById('" + DefaultShiftCount.ClientID + "');" +
        "    objSubmit = document.getElementById('" + btn_Save.ClientID + "');" +
        "    if(confirm('Default Shift Already Defined For This Company,Do You want to replace?') == true)" +
        "    {" +
        "        objHiddenField.value = 'true';" +
        "        objSubmit.click();" +
        "    }" +
        "    else" +
        "    {" +
        "        objHiddenField.value = 'cancel';" +
        "        objSubmit.click();" +
        "    }" +
        "}" +
        "</script>";
        // Registered through Page.ClientScript under the key "Confirm", with the tags already in
        // the string. Assigning window.onload replaces any handler set earlier through that
        // property, and the dialog appears only after the page finishes loading.
        Page.ClientScript.RegisterStartupScript(GetType(), "Confirm", strScript);
    }
    #endregion

}
