/*
 * Shows one shift record, chosen by the ShiftId query string, as read-only labels, and offers
 * modify, soft delete, permanent delete and restore actions on it. Page_Load runs on every
 * request: it builds the resource manager and culture, fills the static captions, checks the
 * user's rights and stylesheet direction, and then sets which action buttons show or are enabled.
 * The row data is loaded into the labels only on the first request; later requests are button
 * postbacks. The click handlers depend on Page_Load having already set rm, ci, ShiftId and
 * auEmpId. They recheck with the shift data object before deleting or restoring, then navigate
 * back to the shift list.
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
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Threading;

public partial class Masters_TA_UI_Master_ShiftView : Base.BasePage
{
    /// <summary>
    /// Used once per request by UserRights; its result is stored in ds_Checkuser.
    /// </summary>
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    private cls_Common objCommon = new cls_Common();
    private DataSet ds_Checkuser = new DataSet();
    private ShiftEvenData obj_Shift = new ShiftEvenData();
    private String gstrUserGroupName = string.Empty;
    /// <summary>
    /// Set on every request from the license check; 1 hides the shift-type rows.
    /// </summary>
    private int payrollConfig = 0;

    #region Controls
    /// <summary>
    /// Server control fields; each name must match a control ID in the page markup so ASP.NET can
    /// bind it before Page_Load runs.
    /// </summary>
    protected HtmlLink stylebootstrap;
    protected HtmlLink stylefontawesome;
    protected HtmlLink styleAdminLTE;
    protected HtmlLink stylecustom;
    protected HtmlLink stylefonts;
    protected HtmlHead Head1;
    protected Label lbl_General;
    protected Label lbl_OrganizationLevel;
    protected Label lbl_OrgLevel;
    protected Label lblDefaultShift;
    protected Label lblYesNo;
    protected Label lbl_ShiftName1;
    protected Label lbl_ShiftName;
    protected Label lbl_ShiftShortName1;
    protected Label lblShiftShortName;
    protected Label lbl_ShiftDescription;
    protected Label lbl_ShiftDescr;
    protected Label lblSeriveType;
    /// <summary>
    /// Generic HTML container for the shift-type caption; it is hidden with CSS rather than
    /// Visible, so it is still rendered.
    /// </summary>
    protected HtmlGenericControl lblshiftType;
    protected Label lblServiceTypeData;
    protected HtmlGenericControl lblshiftType1;
    protected Label lbl_ShiftTimings;
    protected Label lbl_ShiftTiming1;
    protected Label lbl_ShiftTiming;
    protected Label lbl24HrsShift;
    protected Label lbl24HrsShift_Data;
    protected Label lbl_FirstHalfTimings;
    protected Label lblFirstHalfTimings;
    protected Label lbl_SecondHalfTimings;
    protected Label lblSecondHalfTimings;
    protected Label lblFirstHalfWorkHrs;
    protected Label lblFirstHalfWorkHrsData;
    protected Label lblSecondHalfWorkHrs;
    protected Label lblSecondHalfWorkHrsData;
    protected Label lbl_GraceShiftIn1;
    protected Label lbl_GraceShiftin;
    protected Label lbl_GraceShiftOut1;
    protected Label lbl_GraceShiftout;
    protected Label lbl_BreakTimings1;
    protected Label lbl_StartTime1;
    protected Label lbl_brkin1;
    protected Label lbl_EndTime1;
    protected Label lbl_brkout1;
    protected Label lbl_StartTime2;
    protected Label lbl_brkin2;
    protected Label lbl_EndTime2;
    protected Label lbl_brkout2;
    protected Label lbl_StartTime3;
    protected Label lbl_brkin3;
    protected Label lbl_EndTime3;
    protected Label lbl_brkout3;
    protected Label lbl_OverTime;
    protected Label lbl_MinimumExtraTimeforOT;
    protected Label lbl_MinOt;
    protected Label lbl_MaximumExtraTimeforOT;
    protected Label lbl_MaxOt;
    protected Label lbl_OvertimeOnWorkingDays;
    protected Label lbl_OtWorkingday;
    protected Label lbl_TotalWorkingHours;
    protected Label lbl_TotalWorkinghrs;
    protected Label lblDeleted;
    protected Label lblDeletedData;
    protected Label lblError;
    protected Label lbl_HeaderShiftTiming;
    protected Button btn_Modify;
    protected Button btn_Delete;
    protected Button btn_Restore;
    protected Button btn_PermanentDelete;
    protected Button btn_Cancel;
    protected HtmlForm form1;
    protected HtmlGenericControl htmlShift;
    #endregion

    #region Declaration

    /// <summary>
    /// Built in Page_Load from the session language name and rebuilt in loadcss; every caption,
    /// alert and localized True/False text comes from it.
    /// </summary>
    ResourceManager rm;
    /// <summary>
    /// Taken from the thread culture in Page_Load; the button handlers use it as the lookup culture
    /// for their messages.
    /// </summary>
    CultureInfo ci;
    /// <summary>
    /// Read from the query string on every request, so postbacks act on the same shift shown on the
    /// first load.
    /// </summary>
    int ShiftId;
    /// <summary>
    /// The logged-in employee's id from session, passed to delete and restore calls.
    /// </summary>
    int auEmpId;
    #endregion

    #region Page Load
    /// <summary>
    /// Captions must be loaded after rm and ci are set. UserRights must run before the SuperAdmin
    /// check, because that check overrides the Restore and Permanent Delete visibility UserRights
    /// set. For a SuperAdmin, both show even without delete rights.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The session value is used as the resource base name, for example "Resources.Resource_AR"
        // in loadcss, not as a culture code.
        string strCultureName = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strCultureName, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        // Throws if the EmpAutoID session entry is missing, so the page needs a logged-in session.
        auEmpId = Convert.ToInt32(Session["EmpAutoID"].ToString());
        // UserRights may redirect, and Response.Redirect(url) ends the response, so nothing after
        // this line runs for a user without view rights.
        UserRights();
        loadcss();
        // A missing ShiftId parameter converts to 0. A value outside the Int16 range, such as
        // 40000, throws an OverflowException.
        ShiftId = Convert.ToInt16(Request.QueryString["ShiftId"]);

        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        if (gstrUserGroupName != "SuperAdmin")
        {
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
            // For non-SuperAdmin users the deleted-status row is hidden as well, so only a
            // SuperAdmin sees whether the shift is soft-deleted.
            lblDeleted.Visible = false;
            lblDeletedData.Visible = false;
        }
        else
        {
            btn_Restore.Visible = true;
            btn_PermanentDelete.Visible = true;
        }
        // A positive count from this check disables all three removal buttons, but they stay
        // visible. The click handlers repeat the check at click time.
        int intShift = obj_Shift.CheckShift_Delete(ShiftId);

        if (intShift > 0)
        {
            btn_Delete.Enabled = false;
            btn_PermanentDelete.Enabled = false;
            btn_Restore.Enabled = false;
        }
        // Row data, focus and confirm prompts are set only on the first request, so a postback
        // does not reload the shift from the database.
        if (!IsPostBack)
        {
            GetShiftDetails();
            btn_Modify.Focus();
            btn_Modify.Style.Add("outline", "none");
            // The confirm result is returned from the client click; choosing Cancel returns false,
            // which stops the postback, so the server handler never runs.
            btn_Delete.OnClientClick = "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')";
            btn_Restore.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
            btn_PermanentDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";
            objCommon.menu("ShiftMaster", "19");
        }
        
        // Runs on postbacks too, so the shift-type rows stay hidden on every request when the
        // license check returns 1.
        payrollConfig = objCommon.CheckPageExistsInLicense(185);
        if (payrollConfig == 1)
        {
            lblshiftType.Style.Add("display", "none");
            lblshiftType1.Style.Add("display", "none");
        }
    }

    /// <summary>
    /// Reads only the first row of the first table. With no rows, every label keeps its markup text
    /// and nothing is hidden here. Empty strings are used as the "no value" test, because a DBNull
    /// column converts to "" with ToString, so null times are left blank instead of parsed.
    /// </summary>
    private void GetShiftDetails()
    {
        DataSet ds = obj_Shift.SelectShiftById(ShiftId);
        if (ds.Tables[0].Rows.Count > 0)
        {

            lbl_OrgLevel.Text = ds.Tables[0].Rows[0]["Name"].ToString();

            lbl_ShiftName.Text = Convert.ToString(ds.Tables[0].Rows[0]["Shift_Name"]);

            if (ds.Tables[0].Rows[0]["Shift_ShortName"] != null)
                lblShiftShortName.Text = ds.Tables[0].Rows[0]["Shift_ShortName"].ToString();
            else
                lblShiftShortName.Text = "";

            lbl_ShiftDescr.Text = Convert.ToString(ds.Tables[0].Rows[0]["Shift_Description"]);

            // Only the exact text "False" gives "No"; any other value, including an empty one from
            // DBNull, shows "Yes".
            if (ds.Tables[0].Rows[0]["DefaultShift"].ToString() == "False")
            {
                lblYesNo.Text = "No";
            }
            else
            { 
                lblYesNo.Text = "Yes"; 
            }

            // Initialised to default so the conditional parses below leave a known value when a
            // column is empty.
            DateTime sttime, entime, breakst1, breaken1, breakst2, breaken2, breakst3, breaken3, FirstStarttime, FirstEndtime, SecondStarttime, SecondEndtime;

            sttime = default(DateTime);
            entime = default(DateTime);
            breakst1 = default(DateTime);
            breaken1 = default(DateTime);
            breakst2 = default(DateTime);
            breaken2 = default(DateTime);
            breakst3 = default(DateTime);
            breaken3 = default(DateTime);
            FirstStarttime = default(DateTime);
            FirstEndtime = default(DateTime);
            SecondStarttime = default(DateTime);
            SecondEndtime = default(DateTime);

            // Both ends must be present before the range is shown; a start time with no end time
            // leaves the label blank. Parsing uses the current culture.
            if ((ds.Tables[0].Rows[0]["Shift_StartTime"].ToString() != "") && (ds.Tables[0].Rows[0]["Shift_EndTime"].ToString()) != "")
            {
                entime = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_EndTime"].ToString());
                sttime = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_StartTime"].ToString());
                // The session time format is a .NET custom format string. With a format such as
                // "HH:mm", a 09:00 to 18:00 shift shows as "09:00 TO 18:00".
                lbl_ShiftTiming.Text = sttime.ToString(Session["MTimeFormat"].ToString()) + " TO " + entime.ToString(Session["MTimeFormat"].ToString());
            }

            if ((ds.Tables[0].Rows[0]["Shift_FirstHalf_StartTime"].ToString() != "") && (ds.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString()) != "")
            {
                FirstStarttime = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_FirstHalf_StartTime"].ToString());
                FirstEndtime = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString());
                lblFirstHalfTimings.Text = FirstStarttime.ToString(Session["MTimeFormat"].ToString()) + " TO " + FirstEndtime.ToString(Session["MTimeFormat"].ToString());
            }

            if ((ds.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString() != "") && (ds.Tables[0].Rows[0]["Shift_SecondHalf_EndTime"].ToString()) != "")
            {
                SecondStarttime = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString());
                SecondEndtime = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_SecondHalf_EndTime"].ToString());
                lblSecondHalfTimings.Text = SecondStarttime.ToString(Session["MTimeFormat"].ToString()) + " TO " + SecondEndtime.ToString(Session["MTimeFormat"].ToString());
            }

            // Grace times, overtime and working hours are shown exactly as stored, with no time
            // formatting.
            lbl_GraceShiftin.Text = Convert.ToString(ds.Tables[0].Rows[0]["Shift_GraceInTime"]);
            lbl_GraceShiftout.Text = Convert.ToString(ds.Tables[0].Rows[0]["Shift_GraceOutTime"]);

            // Each break start and end is checked and formatted on its own, so a break with only
            // one end set shows just that time.
            if (ds.Tables[0].Rows[0]["Shift_BreakStartTime1"].ToString() != "")
            {
                breakst1 = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_BreakStartTime1"].ToString());
                lbl_brkin1.Text = breakst1.ToString(Session["MTimeFormat"].ToString());
            }

            if (ds.Tables[0].Rows[0]["Shift_BreakEndTime1"].ToString() != "")
            {
                breaken1 = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_BreakEndTime1"].ToString());
                lbl_brkout1.Text = breaken1.ToString(Session["MTimeFormat"].ToString());
            }

            if (ds.Tables[0].Rows[0]["Shift_BreakStartTime2"].ToString() != "")
            {
                breakst2 = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_BreakStartTime2"].ToString());
                lbl_brkin2.Text = breakst2.ToString(Session["MTimeFormat"].ToString());
            }

            if (ds.Tables[0].Rows[0]["Shift_BreakEndTime2"].ToString() != "")
            {
                breaken2 = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_BreakEndTime2"].ToString());
                lbl_brkout2.Text = breaken2.ToString(Session["MTimeFormat"].ToString());
            }

            if (ds.Tables[0].Rows[0]["Shift_BreakStartTime3"].ToString() != "")
            {
                breakst3 = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_BreakStartTime3"].ToString());
                lbl_brkin3.Text = breakst3.ToString(Session["MTimeFormat"].ToString());
            }

            if (ds.Tables[0].Rows[0]["Shift_BreakEndTime3"].ToString() != "")
            {
                breaken3 = Convert.ToDateTime(ds.Tables[0].Rows[0]["Shift_BreakEndTime3"].ToString());
                lbl_brkout3.Text = breaken3.ToString(Session["MTimeFormat"].ToString());
            }

            if (ds.Tables[0].Rows[0]["Shift_FirstHalfWorkingHours"].ToString() != "")
            {
                lblFirstHalfWorkHrsData.Text = ds.Tables[0].Rows[0]["Shift_FirstHalfWorkingHours"].ToString();
            }
            if (ds.Tables[0].Rows[0]["Shift_SecondHalfWorkingHours"].ToString() != "")
            {
                lblSecondHalfWorkHrsData.Text = ds.Tables[0].Rows[0]["Shift_SecondHalfWorkingHours"].ToString();
            }
            // The button choice is made before the text is translated, matching either the raw
            // database value or the localized Grid text. A deleted shift hides Delete, and an
            // active one hides Restore.
            if (ds.Tables[0].Rows[0]["Isdeleted"].ToString() != "")
            {
                lblDeletedData.Text = ds.Tables[0].Rows[0]["Isdeleted"].ToString();

                if ((lblDeletedData.Text == "True") || (lblDeletedData.Text == rm.GetString("Grid_True", ci)))
                {
                    btn_Delete.Visible = false;
                }
                else if ((lblDeletedData.Text == "False") || (lblDeletedData.Text == rm.GetString("Grid_False", ci)))
                {
                    btn_Restore.Visible = false;
                }

                // Only raw "True" or "False" values are replaced with localized text; any other
                // stored value is shown unchanged.
                if (lblDeletedData.Text == "True")
                {
                    lblDeletedData.Text = rm.GetString("Grid_True", ci);
                }
                else if (lblDeletedData.Text == "False")
                {
                    lblDeletedData.Text = rm.GetString("Grid_False", ci);
                }

            }
            // A null ShiftType leaves the label with its markup text; true means "Free Scan" and
            // false means "Function Key", shown in English regardless of language.
            if (ds.Tables[0].Rows[0]["ShiftType"] != DBNull.Value)
            {
                if (Convert.ToBoolean(ds.Tables[0].Rows[0]["ShiftType"]))
                {
                    lblServiceTypeData.Text = "Free Scan";
                }
                else
                {
                    lblServiceTypeData.Text = "Function Key";
                }
            }
            // Same null handling as ShiftType. The English "Yes"/"No" text is used here rather
            // than resource strings.
            if (ds.Tables[0].Rows[0]["24HrsShift"] != DBNull.Value)
            {
                if (Convert.ToBoolean(ds.Tables[0].Rows[0]["24HrsShift"]))
                {
                    lbl24HrsShift_Data.Text = "Yes";
                }
                else
                {
                    lbl24HrsShift_Data.Text= "No";
                }
            }

            lbl_MinOt.Text = Convert.ToString(ds.Tables[0].Rows[0]["Shift_MinTimeOT"]);
            lbl_MaxOt.Text = Convert.ToString(ds.Tables[0].Rows[0]["Shift_MaxTimeOT"]);
            lbl_OtWorkingday.Text = Convert.ToString(ds.Tables[0].Rows[0]["Shift_WorkingDay_OverTime"]);
            lbl_TotalWorkinghrs.Text = Convert.ToString(ds.Tables[0].Rows[0]["Shift_TotalWorkingHours"]);

        }
    }
    #endregion

    #region  Button Click Events

    protected void btn_Modify_Click(object sender, EventArgs e)
    {
        // Passes the shift id under the SID parameter name that the modify page reads, not
        // ShiftId.
        Response.Redirect("TA_UI_Master_ShiftModify.aspx?SID=" + ShiftId);
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_ShiftDetails.aspx");
    }
    #endregion

    protected void ImageButton1_Click(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Checks the delete condition again on the server, so a request that reaches this handler
    /// while the shift is blocked gets the "cannot delete" message and nothing changes.
    /// </summary>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {

        int intShift = obj_Shift.CheckShift_Delete(ShiftId);

        if (intShift > 0)
        {
            Message(rm.GetString("Master_Shift_Cannot_delete", ci));
        }
        else
        {
            // The soft delete passes the id as a string, the mode text "TemporaryDelete" and the
            // acting employee id. The user then goes back to the shift list.
            obj_Shift.DeleteShiftAll(ShiftId.ToString(), "TemporaryDelete", auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Shiftdeletedsuccessfully", ci), "TA_UI_Master_ShiftDetails.aspx");
        }

      
    }

    #region Load Strings
    /// <summary>
    /// Sets only static captions, so it can safely run on every request before the data is loaded.
    /// Some captions are reused: both break end labels share the OnDuty_OutTime text.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_OrganizationLevel.Text = rm.GetString("EntranceMaster_Company", ci);
        lbl_BreakTimings1.Text = rm.GetString("ShiftTiming_BreakTimings", ci);
        lbl_EndTime1.Text = rm.GetString("OnDuty_OutTime", ci);
        lbl_EndTime2.Text = rm.GetString("OnDuty_OutTime", ci);
        lbl_EndTime3.Text = rm.GetString("OnDuty_OutTime", ci);
        lbl_ShiftTiming1.Text = rm.GetString("ShiftTiming_ShiftTimings", ci);
        lbl_FirstHalfTimings.Text = rm.GetString("ShiftTiming_FirstHalfTimings", ci);
        lbl_SecondHalfTimings.Text = rm.GetString("ShiftTiming_SecondHalfTimings", ci);
        lbl_GraceShiftIn1.Text = rm.GetString("ShiftTiming_GraceShiftIn", ci);
        lbl_GraceShiftOut1.Text = rm.GetString("ShiftTiming_GraceShiftOut", ci);
        lbl_MaximumExtraTimeforOT.Text = rm.GetString("ShiftTiming_MaximumExtraTimeForOT", ci);
        lbl_MinimumExtraTimeforOT.Text = rm.GetString("ShiftTiming_MinimumExtraTimeForOT", ci);
        lbl_OvertimeOnWorkingDays.Text = rm.GetString("ShiftTiming_OverTimeOnWorkingDays", ci);
        lbl_ShiftDescription.Text = rm.GetString("ShiftTiming_ShiftDescription", ci);
        lbl_ShiftName1.Text = rm.GetString("ShiftTiming_ShiftName", ci);
        lbl_ShiftShortName1.Text = rm.GetString("ShiftTiming_ShiftShortName", ci);
        lbl_StartTime1.Text = rm.GetString("OnDuty_InTime", ci);
        lbl_StartTime2.Text = rm.GetString("Lunch_StartTime", ci);
        lbl_StartTime3.Text = rm.GetString("OnDuty_InTime", ci);
        lbl_TotalWorkingHours.Text = rm.GetString("ShiftTiming_TotalWorkingHours", ci);
        lbl_HeaderShiftTiming.Text = rm.GetString("Masters_Shift_ShiftTiming", ci);
        btn_Modify.Text = rm.GetString("btn_Modify", ci);
        // The leading non-breaking spaces space the button text away from its icon; they are
        // rendered as HTML in the button's text.
        btn_Delete.Text = "&nbsp;&nbsp;"+ rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;"+ rm.GetString("btn_Back", ci);
        lblDeleted.Text = rm.GetString("DeleteStatus", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        lblFirstHalfWorkHrs.Text = rm.GetString("Masters_Shift_FirstHalfWorkHours", ci); 
        lblSecondHalfWorkHrs.Text = rm.GetString("Masters_Shift_SecondHalfWorkHours", ci); 
        lblDefaultShift.Text = rm.GetString("Masters_Shift_DefaultShift", ci); 
        lblSeriveType.Text = rm.GetString("ShiftType", ci);
        lbl_General.Text = rm.GetString("Shift_General", ci);
        lbl24HrsShift.Text = rm.GetString("Shift_24Hrs", ci);
        lbl_ShiftTimings.Text = rm.GetString("ShiftTiming_ShiftTimings", ci);
        lbl_OverTime.Text = rm.GetString("Menu_Reports_OverTime", ci);
        
    }

    /// <summary>
    /// The check reads the first row of the result. Missing view rights (null or not 1) sends the
    /// user to the shift list. An empty result sends the user to the master landing page. Modify
    /// and the three removal buttons are shown only when their rights value is exactly 1.
    /// </summary>
    private void UserRights()
    {
        // A missing userGroup_Id session value converts to 0 and is passed on as group 0.
        ds_Checkuser = objCheckUser.checkRights(19, Convert.ToInt32(this.Session["userGroup_Id"]), "");

        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {

            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)
            {
                Response.Redirect("TA_UI_Master_ShiftDetails.aspx");
            }
            // A null rights value counts as no right; the null test comes first so Convert.ToInt32
            // never sees DBNull.
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                btn_Modify.Visible = true;
            }
            else
            {
                btn_Modify.Visible = false;
            }
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                btn_Delete.Visible = true;
                btn_PermanentDelete.Visible = true;
                btn_Restore.Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
            }
        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion

    /// <summary>
    /// Sets the root element's text direction and picks either the right-to-left or the standard
    /// stylesheets. The choice depends only on whether the session resource name equals
    /// "Resources.Resource_AR".
    /// </summary>
    private void loadcss()
    {
        string strCultureName = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strCultureName, Assembly.Load("App_GlobalResources"));

        // This local ci hides the field of the same name; it holds the same thread culture, so the
        // field is not changed.
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        htmlShift.Attributes.Add("dir", rm.GetString("Direction", ci));

        if (strCultureName == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            // The fonts stylesheet is the same in both branches; only the other four switch
            // between the standard and right-to-left versions.
            stylefonts.Href = "../dist/css/fonts.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css"; 
        }

    }
    /// <summary>
    /// Uses the same check as the soft delete, so a shift that blocks a temporary delete also
    /// blocks a permanent one. If allowed, it calls the permanent delete with mode
    /// "PermanentDelete" and returns to the list.
    /// </summary>
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        int intShift = obj_Shift.CheckShift_Delete(ShiftId);
        if (intShift > 0)
        {
            Message(rm.GetString("Master_Shift_Cannot_delete", ci));
        }
        else
        {
            obj_Shift.PermanentDeleteShiftAll(ShiftId.ToString(), "PermanentDelete" ,auEmpId);

            MessageWithRedirect(rm.GetString("Alert_Shiftdeletedsuccessfully", ci), "TA_UI_Master_ShiftDetails.aspx");
        }
    }
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        // Restore uses its own check, CheckShift_Restore. A positive result blocks the restore,
        // shows a message and keeps the user on this page.
        int intShift = obj_Shift.CheckShift_Restore(ShiftId);
        if (intShift > 0)
        {
            Message(rm.GetString("Message_Cannot_Restore", ci)); 
        }
        else
        {
            // The mode text "Restore" and the acting employee id are passed with the id as a
            // string, in the same shape as the two delete calls.
            obj_Shift.RestoreShiftAll(ShiftId.ToString(), "Restore", auEmpId);

            MessageWithRedirect(rm.GetString("Alert_Shiftrestoredsuccessfully", ci), "TA_UI_Master_ShiftDetails.aspx");
        }
    }
}
