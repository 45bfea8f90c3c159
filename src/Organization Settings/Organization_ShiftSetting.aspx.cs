/*
 * Backs a tabbed settings page for shift and overtime rules, comp-off, report week and month
 * boundaries, per-company approval switches, outgoing mail, and user preferences such as date and
 * time format, domain sign-in and a customer logo. Every request rebuilds the resource manager and
 * culture, localized captions, client alert text, license-driven visibility and user rights. First
 * loads also bind the company lists and read session and web.config values into the controls. The
 * save handlers all read rm and ci set during Page_Load, then write through data classes, session
 * keys and, for mail and domain settings, the web.config file itself.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.DirectoryServices;
using Cryptographys;


public partial class Organization_Settings_Organization_ShiftSetting : Base.BasePage
{
    #region Variable Declaration

    /// <summary>
    /// Rebuilt from the active language on every request in Page_Load, before LoadStrings and any
    /// event handler reads it.
    /// </summary>
    System.Resources.ResourceManager rm;
    System.Globalization.CultureInfo ci;
    /// <summary>
    /// Data access used by CompanyBinding to list companies and by btnSaveApprovalSet_Click to
    /// store the approval switches.
    /// </summary>
    ShiftEvenData objShift = new ShiftEvenData();
    cls_Common objClassCommon = new cls_Common();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Filled by UserRights with the rights row for page 51 on each request.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Read from session in Page_Load before CompanyBinding runs, which passes it with the level
    /// rights to filter which companies the lists offer.
    /// </summary>
    string gstrUserGroupName = string.Empty;
    /// <summary>
    /// License flag for page 185; zero hides the lunch and exception-hour inputs and seeds their
    /// defaults.
    /// </summary>
    int payrollConfig = 0;
    /// <summary>
    /// License flags for the approval rows. All stay 0 unless page 228 is licensed, because
    /// Page_Load only queries them inside that branch, so an unlicensed approval page also hides
    /// every row.
    /// </summary>
    int shiftPatternExists = 0, shiftRosterExists = 0, otApprovalExists = 0, leaveSanctionExists = 0, permissionSanctionExists = 0, manualEntryExists = 0, OnDutyEntryExists = 0, approvalPage = 0;
    int ApprovalExists = 0;
    string strPathName = string.Empty;
    string strPreviewPath = string.Empty;
    string strDestinationPath = string.Empty;
    string strTxtDataForLoad = string.Empty;
    string strClassnameForLoad = string.Empty;
    string[] delim = { "\r\n" };
    /// <summary>
    /// Set in btn_Add_Click from the month closure box, converted through the session date format
    /// before saving.
    /// </summary>
    string strMonthClosureDate;
    string gstrDateFormat;
    string gstrHeaderBgColorCode = string.Empty;
    EmployeeEventData ObjEmployeeEventData = new EmployeeEventData();
    ShiftExchange objshift = new ShiftExchange();
    BrandingEventdata obj_Branding = new BrandingEventdata();
    /// <summary>
    /// Chosen date and time format labels: filled from session on first load by
    /// DateandTimeFormatWhilePageLoading, or from the checked radios in lnkbtnmyReferences_Click,
    /// then handed to InsertOrUpdate.
    /// </summary>
    string strDate, strTime;
    /// <summary>
    /// Logo upload state used only inside lnkbtnmyReferences_Click; findex holds the position of
    /// the last dot in the uploaded file name.
    /// </summary>
    byte[] img_Cuslogo;
    int findex;
    string str_imgType,strFileName;
    bool blnStyleSheetModified;
    #endregion

    #region Events

    protected override void Page_Load(object sender, EventArgs e)
    {

        // The base page load runs first, so its own work is done before this page touches session
        // or controls.
        base.Page_Load(sender, e);
        if (!Page.IsPostBack)
        {
            //Authentication - Menu
            objClassCommon.menu("Configuration", "51");
            // The session format values go into hidden fields, so client script can check dates
            // and times in the same format the server converts with.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            Hidden2.Value = Convert.ToString(Session["ITimeFormat"]);
            //Authentication - Menu
            CheckPages(51);
            // Cleared on first load, so client script starts with no remembered control.
            hdf_controlID.Value = "";
        }

        // Resource lookup is rebuilt on every request because page fields do not survive between
        // postbacks; the session language name selects the resource set and the thread culture
        // picks the variant.
        string strlangCode = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(strlangCode, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        // LoadStrings must follow the resource setup; it also sets the validator message that is
        // blanked again further down.
        LoadStrings(ci);

        // Each message is dropped into a single-quoted JavaScript literal and passed by position,
        // so adding or removing one shifts every later argument the client function receives.
        string strMessage = "";
        strMessage += "<script language='javascript'>";
        strMessage += "SetAlertMessages('" 
            + rm.GetString("Alert_Select_Company", ci) + "','"
            + rm.GetString("Alert_Enter_Before_Shift_Maximum_Hours", ci) + "','"
            + rm.GetString("Alert_Enter_valid_Before_Shift_Maximum_Hours", ci) + "','"
            + rm.GetString("Alert_Enter_Weekly_Off_Shift_Start_Hours", ci) + "','"
            + rm.GetString("Alert_Enter_valid_Weekly_Off_Shift_Start_Hours", ci) + "','"
            + rm.GetString("Alert_Enter_After_Shift_Maximum_Hours", ci) + "','"
            + rm.GetString("Alert_Enter_valid_After_Shift_Maximum_Hours", ci) + "','"
            + rm.GetString("Alert_Enter_valid_Time_Interval", ci) + "','"
            + rm.GetString("Alert_Enter_Time_Interval", ci) + "','"
            + rm.GetString("Alert_Enter_Default_Monthclosure_Date", ci) + "','"
            + rm.GetString("Alert_Enter_all_the_three_OT_Roundoff_values", ci) + "','"
            + rm.GetString("Alert_Add_the_OT_Roundoff_values_by_clicking_ADD_button", ci) + "','"
            + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "','"
            + rm.GetString("Alert_Enter_Before_Shift_Max_Hours", ci) + "','"
            + rm.GetString("Alert_Enter_After_Shift_Max_Hours", ci) + "','"
            + rm.GetString("Alert_Enter_Shift_Break", ci) + "','"
            + rm.GetString("Alert_Enter_Shift_Max_Break_Hours", ci) + "','"
            + rm.GetString("Alert_Enter_No_of_Working_hours_Weekly", ci) + "','"
            + rm.GetString("Alert_Enter_No_of_Working_hours_Monthly", ci) + "','"
            + rm.GetString("Alert_Enter_all_the_three_OT_Roundoff_values", ci) + "','"
            + rm.GetString("Alert_NoDetailsfoundd", ci) + "','"
            + rm.GetString("Alert_Enter_HalfDayComoff", ci) + "','"
            + rm.GetString("Alert_Enter_FullDayComoff", ci) + "', '"
            + rm.GetString("Alert_Enter_ValidsDays", ci) + "','"
            + rm.GetString("Alert_Enter_Lunch_Deduction_Hours", ci) + "','"
            + rm.GetString("Alert_Enter_Valid_Lunch_Deduction_Hours", ci) + "', '"
            + rm.GetString("Alert_Vaild_HalfDayComoff", ci) + "', '"
            + rm.GetString("Alert_Enter_ValidRange_Lunch_Deduction_Hours", ci) + "','"
            + rm.GetString("Alert_EnterBeforeShiftMaxHrsfor24HrsShift", ci) + "','"
            + rm.GetString("Alert_Select_a_Company_to_Save_Approval_Settings", ci) + "','"
            + rm.GetString("Alert_PleaseEnterNumberofSuccessiveDays", ci) + "','"
            + rm.GetString("Alert_NumberofSuccessiveDaysisnotmorethan365", ci) + "','"
            + rm.GetString("Alert_PleaseselectGifJPEGJPGBMPFiles", ci) + "','"
            + rm.GetString("Alert_EnterValidEmailId", ci) + "','"
            + rm.GetString("Alert_EnterUserName", ci) + "','"
            + rm.GetString("Alert_EnterPassword", ci) + "');";

        // Date and time validation texts for the client checker, again positional; the repeated
        // entries near the end each occupy their own argument slot.
        strMessage += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','"
                    + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','"
                    + rm.GetString("Alert_Invalidyearentry", ci) + "','"
                    + rm.GetString("Alert_Invalidmonthentry", ci) + "','"
                    + rm.GetString("Alert_Invaliddateentry", ci) + "','"
                    + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','"
                    + rm.GetString("Alert_Entertime", ci) + "','"
                    + rm.GetString("Alert_Invalidvalueforhours", ci) + "','"
                    + rm.GetString("Alert_Invalidvalueforminites", ci) + "','"
                    + rm.GetString("Alert_Invalidtimeformat1", ci) + "','"
                     + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','"
                    + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','"
                    + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','"
                    + rm.GetString("Alert_PleaseentervalidDateandTime", ci)  + "','"
                    + rm.GetString("Alert_Invalidvalueforhours", ci) + "','"
                    + rm.GetString("Alert_Invalidvalueforminites", ci)
                    + "');";

        // Messages for the mail settings tab: admin mail id, host, port and save confirmation, in
        // that order.
        strMessage += "SetMyreferencesAlertMessages('"
                    + rm.GetString("Alert_EnterAdminEmailId", ci) + "','"
                    + rm.GetString("Alert_EnterIPAddressHostName", ci) + "','"
                    + rm.GetString("Alert_EnterPortNumber", ci) + "','"
                    + rm.GetString("Alert_ConfirmSave", ci)
                    + "');";
        strMessage += "</script>";

        // All three client setup calls share one startup key, so they render as one script block
        // per request.
        Page.RegisterStartupScript("SetAlertMessages", strMessage);

       // Must be read before CompanyBinding, which passes it on to filter the company list.
       gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        // Blanking the text set by LoadStrings keeps the validator from printing its own message;
        // CompareTodate reports a future date through an alert instead.
        CVMonthClosureDate.ErrorMessage = "";
        
        // A non-zero result means page 228 is in the license; the approval tab, the comp-off block
        // and the per-feature checks below all depend on it.
        approvalPage = objClassCommon.CheckPageExistsInLicense(228);

        if (approvalPage != 0)
        {
            liApproval.Style.Add("display", "block");
            DivCompoff.Style.Add("display", "block");
            // Each check covers one approval row; a zero hides that row on first load further
            // down.
            shiftPatternExists = objClassCommon.CheckPageExistsInLicense(20);
            shiftRosterExists = objClassCommon.CheckPageExistsInLicense(69);
            otApprovalExists = objClassCommon.CheckPageExistsInLicense(97);
            leaveSanctionExists = objClassCommon.CheckPageExistsInLicense(24);
            permissionSanctionExists = objClassCommon.CheckPageExistsInLicense(25);
            manualEntryExists = objClassCommon.CheckPageExistsInLicense(98);
            OnDutyEntryExists = objClassCommon.CheckPageExistsInLicense(174);
            ApprovalExists = objClassCommon.CheckPageExistsInLicense(248);
        }
        else
        {
            // Without the approval page, the tab and comp-off block are hidden and every feature
            // flag keeps its zero default.
            liApproval.Style.Add("display", "none");
            DivCompoff.Style.Add("display", "none");
        }

        if (!Page.IsPostBack)
        {
            // First load opens the General tab; btn_Delete_Click later switches the active tab to
            // My Preferences after a logo delete.
            liGeneral.Attributes.Add("Class", "active");
            tab1.Attributes.Add("Class", "tab-pane active");

            //Approval Settings -> Company Drop Down
            ddlCompany.Focus();
            // Fills the general, approval and overtime company lists from one query.
            CompanyBinding();

            // Empty session values fall back to defaults and are written back, so the week runs
            // from day 1 to 7 and the month from 1 to 31 until btn_Save_Click stores other values.
            if (Convert.ToString(Session["WeekStartDay"]) == "")
            {
                ddlWeekStartDay.SelectedValue = "1";
                Session["WeekStartDay"] = "1";
            }
            else
                ddlWeekStartDay.SelectedValue = Convert.ToString(Session["WeekStartDay"]);
            if (Convert.ToString(Session["WeekEndDay"]) == "")
            {
                ddlWeekEndDay.SelectedValue = "7";
                Session["WeekEndDay"] = "7";
            }
            else
            {
                ddlWeekEndDay.SelectedValue = Convert.ToString(Session["WeekEndDay"]);
            }
            if (Convert.ToString(Session["MonthStartDay"]) == "")
            {
                ddlMonthStrDate.SelectedValue = "1";
                Session["MonthStartDay"] = "1";
            }
            else
            {
                ddlMonthStrDate.SelectedValue = Convert.ToString(Session["MonthStartDay"]);
            }
            if (Convert.ToString(Session["MonthEndDay"]) == "")
            {
                ddlMonthEndDate.SelectedValue = "31";
                Session["MonthEndDay"] = "31";
            }
            else
            {
                ddlMonthEndDate.SelectedValue = Convert.ToString(Session["MonthEndDay"]);
            }

            // Client functions recompute the day counts shown beside the week and month selectors
            // once the selections are in place.
            string strHeaderMessage = "";
            strHeaderMessage += "<script language='javascript'>";
            strHeaderMessage += "GetWeekCount(); GetMonthCount();";
            strHeaderMessage += "</script>";

            Page.RegisterStartupScript("SetCounts", strHeaderMessage);


            // Rows for unlicensed features are hidden only on the first request; with page 228
            // unlicensed every flag is 0, so all eight rows are hidden.
            if (shiftPatternExists == 0)
            {
                trPattern.Style.Add("display", "none");
            }
            if (shiftRosterExists == 0)
            {
                trRoster.Style.Add("display", "none");
            }
            if (otApprovalExists == 0)
            {
                trOTApproval.Style.Add("display", "none");
            }
            if (leaveSanctionExists == 0)
            {
                trLeaveSanction.Style.Add("display", "none");
            }
            if (permissionSanctionExists == 0)
            {
                trPermissionSanction.Style.Add("display", "none");
            }
            if (manualEntryExists == 0)
            {
                trManualEntry.Style.Add("display", "none");
            }
            if (OnDutyEntryExists == 0)
            {
                trOnDutyEntry.Style.Add("display", "none");
            }
            if (ApprovalExists == 0)
            {
                trApproval.Style.Add("display", "none");
            }
            //Mail Configuration
            DateandTimeFormatWhilePageLoading();
            // Session values were placed first; this call then reads web.config and overwrites the
            // domain name, admin user and domain choice, so the file wins when both hold a value.
            LoadMailConfiguration();
        }

        // Rights are rechecked on every request, including postbacks, and may redirect away from
        // the page.
        UserRights();

        // Express demo sessions hide the overtime and comp-off rows but still fill the comp-off
        // boxes, because btn_Add_Click converts them with Convert.ToDateTime whether or not they
        // are visible; 08:00 comes back as 08:00 after that round trip.
        if ((Session["Demo"] != null) && (Convert.ToString(Session["Demo"]) == "Express"))
        {
            Compoff.Style.Add("display", "none");
            trException.Style.Add("display", "none");
            trOverTime.Style.Add("display", "none");
            trWkOff.Style.Add("display", "none");
            trHoliWkOff.Style.Add("display", "none");
            trOvertimehead.Style.Add("display", "none");
            trFullDayComoff.Style.Add("display", "none");
            trHalfDayComoff.Style.Add("display", "none");
            trOTCompOffSettings.Style.Add("display", "none");
            trOTRoundOff.Style.Add("display", "none");
            txtFullDayComoff.Text = "08:00";
            txtHalfDayComoff.Text = "04:00";
            trFlexiOverTime.Style.Add("display", "none");
            NonFlexiSettings.Style.Add("display", "none");
        }
        // When page 185 is absent, the hidden lunch and exception boxes get fixed values so the
        // save still sends parseable times; the flag is kept in session as 0 or 1.
        payrollConfig = objClassCommon.CheckPageExistsInLicense(185);

        if (payrollConfig == 0)
        {
            divDefaultlunch.Style.Add("display", "none");
            lblExceptionHrs.Style.Add("display", "none");
            txtExceptionHrs.Style.Add("display", "none");
            txtExceptionHours.Text = "00:40";
            txtDefaultLunch.Text = "01:00";
            txtLunchHrs.Text = "00:10";
            lblMandat.Text = "8 No.";
            Session["payrollConfig"] = 0;
        }
        else
        {
            lblMandat.Text = "11 No.";
            Session["payrollConfig"] = 1;
        }
    }

    //Company Drop Down
    private void CompanyBinding()
    {
        // Binds one company query to three lists, each with CompanyId as value. ddlCompany and
        // ddlCompanyOT treat the value "0" as no choice, while the approval save treats index 0
        // that way.
        DataSet ds_Company = new DataSet();

        ds_Company = objShift.SelectCompany(gstrUserGroupName, Convert.ToString(Session["LevelRights"]), 0);

        // A null result skips binding; a non-null set must contain at least one table or the row
        // check throws.
        if (ds_Company != null)
        {
            if (ds_Company.Tables[0].Rows.Count > 0)
            {
                ddlCompany.DataSource = ds_Company;
                ddlCompany.DataTextField = "CompanyName";
                ddlCompany.DataValueField = "CompanyId";
                ddlCompany.DataBind();

                ddlApprovalCompany.DataSource = ds_Company;
                ddlApprovalCompany.DataTextField = "CompanyName";
                ddlApprovalCompany.DataValueField = "CompanyId";
                ddlApprovalCompany.DataBind();
                ddlCompanyOT.DataSource = ds_Company;
                ddlCompanyOT.DataTextField = "CompanyName";
                ddlCompanyOT.DataValueField = "CompanyId";
                ddlCompanyOT.DataBind();
            }

            // Titles let the browser show each full company name on hover. ListItem attributes are
            // not kept in view state, so these titles render only on the request that binds the
            // lists.
            foreach (ListItem company in ddlApprovalCompany.Items)
            {
                
                company.Attributes.Add("title", company.Text);
            }
            foreach (ListItem company in ddlCompanyOT.Items)
            {
                
                company.Attributes.Add("title", company.Text);
            }
        }
    }

    /// <summary>
    /// Resets the general and comp-off text inputs to empty and hides the flexible parameter panel;
    /// radios and checkboxes keep their states.
    /// </summary>
    protected void ClearValues()//Clear all the values in the text boxes
    {
        txtBeforeShiftMax.Text = string.Empty;
        txtAfterShiftMax.Text = string.Empty;
        txtShiftBreak.Text = string.Empty;
        txtShiftMaxBreak.Text = string.Empty;
        txtWorkingHoursWeek.Text = string.Empty;
        txtWorkingHoursMonth.Text = string.Empty;
        txt_OvertmeOnholidays.Text = string.Empty;
        txt_OvertimeOnWeeklyOff.Text = string.Empty;
        txtMonthClosureDate.Text = string.Empty;
        txtWeekOffStartHours.Text = string.Empty;
        divFlexibleParameter.Visible = false;
        txtBeforeShiftMax_24HrsShift.Text = string.Empty;
        txtWeekOffStartHours_24HrsShift.Text = string.Empty;
        txtHalfDayComoff.Text  = txtFullDayComoff.Text  = txtValidsDays.Text = string.Empty;

    }

    #endregion

    #region UserDefined Functions

    /// <summary>
    /// Runs on every request right after the resource manager is built, so captions follow the
    /// session language on postbacks too. Where a control is assigned more than once, the later
    /// assignment is what renders.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        chkboxFreescan.Text = rm.GetString("lbl_FreescanConsiderday", ci); 
        lbl_Header.Text = rm.GetString("Menu_Org_Settings", ci);
        lblEmailSettingsConfig.Text = rm.GetString("lbl_EmailSettingConfigurations", ci);
        Label11.Text = rm.GetString("lbl_TestEmailFunctionality", ci);
        lbl_EmailIDTest.Text = rm.GetString("Alert_EnterValidEmailId", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_IndicatesMandatoryFields2.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_IndicatesMandatoryFields3.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_IndicatesMandatoryFields4.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_IndicatesMandatoryFields5.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_IndicatesMandatoryFields6.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lblApprovalCompany.Text = lblCompany.Text = rm.GetString("EntranceMaster_Company", ci);
        lblCompany2.Text = rm.GetString("EntranceMaster_Company", ci);
        lbl_ShiftMax.Text = rm.GetString("ShiftSetting_BeforeShiftMaxHrs", ci);
        lbl_AfterShiftmax.Text = rm.GetString("ShiftSetting_AfterShiftMaxHrs", ci);
        lbl_ShiftBreak.Text = rm.GetString("ShiftSetting_ShiftBreak", ci);
        lbl_ShitMaxbreak.Text = rm.GetString("ShiftSetting_ShiftMaxBreakHrs", ci);
        lbl_WeeklyWorkinghrs.Text = rm.GetString("ShiftSetting_NoOfWorkingHrsWeekly", ci);
        lbl_MonthlyWorkinghrs.Text = rm.GetString("ShiftSetting_NoOfWorkingHrsMonthly", ci);
        lblAfterShiftTime.Text = rm.GetString("AfterShiftTime", ci);
        lblBeforeShiftTime.Text = rm.GetString("BeforeShiftTime", ci);
        lblConsiderDefinedWorkHours.Text = rm.GetString("ConsiderDefinedWorkHours", ci);
        lblNoOfSuccessiveDays.Text = rm.GetString("NoOfSuccessiveDays", ci);
        lbl_OverTimeOnHolidays.Text = rm.GetString("ShiftTiming_OverTimeOnHolidays", ci);
        lbl_OverTimeOnWeeklyOff.Text = rm.GetString("ShiftTiming_OverTimeOnWeeklyOff", ci);
        lblHoliWeek.Text = rm.GetString("lblHolidayWeekOff", ci);
        lbl_MonthClosureDate.Text = rm.GetString("lbl_MonthClosureDate", ci);
        lblFullDay.Text = rm.GetString("Full_Day_Attendance", ci);
        lblHalfDay.Text = rm.GetString("Half_Day_Attendance", ci);
        lblCompensation.Text = rm.GetString("ShiftSetting_Compensation", ci);


        //General
        lblDataProcess.Text = rm.GetString("ShiftTiming_DataProcessSetting", ci);
        lblFlexibleHours.Text = rm.GetString("ShiftTiming_FlexibleShiftTimingsSetting", ci);
        lblOverTimeSettings.Text = rm.GetString("ShiftTiming_OverTimeSetting", ci);
        lblOption.Text = rm.GetString("Option", ci);
        lblOTRoundOff.Text = rm.GetString("OT_Roundoff", ci);
        lblWeeklyOffStartHours.Text= rm.GetString("Weekly_Off_Start_Hours", ci);
        lblWeekOffStartHours.Text = rm.GetString("Weekly_Off_Start_Hours", ci);
        lblFlexible.Text = rm.GetString("FlexibleTimings", ci);
        lblStartTime.Text = rm.GetString("OnDuty_InTime", ci);
        lblEndTime.Text = rm.GetString("OnDuty_OutTime", ci);
        btnAdd.Text = "&nbsp;&nbsp" + rm.GetString("btn_Add", ci);
        rbFullDayNo.Text = rm.GetString("ShiftSetting_No", ci); 
        rbFullDayYes.Text= rm.GetString("ShiftSetting_Yes", ci);
        rbtnDefinedWorkHoursYes.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnDefinedWorkHoursNo.Text = rm.GetString("ShiftSetting_No", ci);
        rbHalfDayNo.Text = rm.GetString("ShiftSetting_No", ci);
        rbHalfDayYes.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnHoliday.Text = rm.GetString("Masters_Holidays_Holidays", ci);
        rbtnIndividualEmployee.Text = rm.GetString("ShiftSetting_IndividualEmployee", ci);
        rbtnNo.Text = rm.GetString("ShiftSetting_No", ci); 
        rbtnOrganization.Text= rm.GetString("ShiftSetting_Organization", ci);
        rbtnOTDisable.Text = rm.GetString("SMSTemplateList_btnDisable", ci);
        rbtnOTEnable.Text = rm.GetString("SMSTemplateList_btnEnable", ci);
        rbtnWeekoff.Text = rm.GetString("ShiftSetting_WeeklyOff", ci);
        rbtnYes.Text = rm.GetString("ShiftSetting_Yes", ci);
        Label1.Text = rm.GetString("ShiftSetting_hhmm", ci);
        Label2.Text = rm.GetString("ShiftSetting_hhmm", ci);
        Label3.Text = rm.GetString("ShiftSetting_hhmm", ci);
        rbtCompoffRequestYes.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtCompoffRequestNo.Text = rm.GetString("ShiftSetting_No", ci);
        lblCompoffRequest.Text = rm.GetString("lbl_CompoffRequest", ci);
        lbl_Comoffcarry.Text = rm.GetString("lbl_CarryForwardtheCompOff", ci);
        rbtnCompCarryYes.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnCompCarryNo.Text = rm.GetString("ShiftSetting_No", ci);
        lblTimeInterval.Text = rm.GetString("TimeInterval_ShiftSettings", ci);
        lblIgnoreDuplicatePunches.Text = rm.GetString("IgnoreDuplicatePunches_ShiftSettings", ci);
        rbtIgnoreDuplicatesYes.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtIgnoreDuplicatesNo.Text = rm.GetString("ShiftSetting_No", ci);
        lblRoundedAs.Text = rm.GetString("ShiftSetting_RoundedAs", ci);
        CVMonthClosureDate.ErrorMessage = rm.GetString("Custome_Month_Closure_date_should_not_be_future_date", ci);
        RngOverTimeOnHolidays.ErrorMessage = rm.GetString("RngOver_TimeOnHolidays", ci);
        RngOverTimeOnWeeklyOff.ErrorMessage = rm.GetString("RngOver_TimeOnWeeklyOff", ci);
        // Item 0 must already exist when this runs, since LoadStrings precedes CompanyBinding on
        // first load.
        ddlCompany.Items[0].Text = rm.GetString("Select", ci);
        lblHalfDayComoff.Text = rm.GetString("Min_Hrs_HalfDay_Comoff", ci);
        lblFullDayComoff.Text = rm.GetString("Min_Hrs_FullDay_Comoff", ci);
        lblValidsDays.Text = rm.GetString("CompOff_Validity_Days", ci);
        lblOTCompOffSettings.Text = rm.GetString("OT_CompOff_Settings", ci);
        lblLuchDeductionSettings.Text = rm.GetString("ShiftTiming_LunchDeductionSettings", ci);
        lblisLunchDeduct.Text = rm.GetString("ShiftTiming_LunchDeductionSettingsOnWeeklyOffHoliday", ci);
        rbtnYesLunch.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnNoLunch.Text = rm.GetString("ShiftSetting_No", ci);
        lblDeductionHours.Text = rm.GetString("ShiftTiming_LunchDeductionSettings_Hours", ci);
        lblNonFlexiSettings.Text = rm.GetString("Non_Flexible_Over_Time_Settings", ci);
        lblFlexSettings.Text = rm.GetString("Flexible_Over_Time_Settings", ci);
        lblflexAfter.Text = rm.GetString("AfterShiftTime", ci);
        lblflexBefore.Text = rm.GetString("BeforeShiftTime", ci);


        // Five buttons get the same save caption here; btn_Add and lnkbtnmyReferences are
        // reassigned further down with different spacing, and those later values are what render.
        lnkMailConfig.Text = btn_Add.Text = btnSaveShiftSetting.Text = btnSaveApprovalSet.Text = btn_Save.Text= "&nbsp;&nbsp" + rm.GetString("btn_Save", ci);
        lnkTestEmail.Text = "&nbsp;&nbsp" + rm.GetString("btn_lnkTestEmail", ci);
        lbl_ReportCon.Text = rm.GetString("lbl_EmailDateFilterCon", ci);
        lbl_ReportCon1.Text = rm.GetString("lbl_EmailDateFilterCon1", ci);
        lbl_DayCount1.Text = rm.GetString("lbl_DayCount", ci);
        lbl_DayCount2.Text = rm.GetString("lbl_DayCount", ci);
        lbl_CusLogo.Text = rm.GetString("BrandingandPersonalization_CustomerLogo", ci);
        lblCompany.Text = rm.GetString("EntranceMaster_Company", ci);
        lnkbtnmyReferences.Text = btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        lbl_Pattern.Text = rm.GetString("OrganisationSettings_ApprovalSettings_Pattern", ci);
        lbl_Roster.Text = rm.GetString("OrganisationSettings_ApprovalSettings_Roster", ci);
        lbl_OTApproval.Text = rm.GetString("lblOVerTimeApproval", ci);
        lbl_LeaveSanction.Text = rm.GetString("OrganisationSettings_ApprovalSettings_LeaveSanction", ci);
        lbl_PermissionSanction.Text = rm.GetString("OrganisationSettings_ApprovalSettings_PermissionSanction", ci);
        lbl_ManualEntry.Text = rm.GetString("OrganisationSettings_ApprovalSettings_ManualEntry", ci);
        lbl_OnDutyEntry.Text = rm.GetString("OnDutyApproval_Header", ci);
        lblApproval.Text = rm.GetString("OrganisationSettings_ApprovalSettings_Approval", ci);
        rbtnNoLeaveSanction.Text = rm.GetString("ShiftSetting_No", ci);
        rbtnNoManualEntry.Text = rm.GetString("ShiftSetting_No", ci);
        rbtnNoOnDutyEntry.Text = rm.GetString("ShiftSetting_No", ci);
        rbtnNoOTApproval.Text = rm.GetString("ShiftSetting_No", ci);
        rbtnNoApproval.Text = rm.GetString("ShiftSetting_No", ci);
        rbtnNoPattern.Text = rm.GetString("ShiftSetting_No", ci);
        rbtnNoRoster.Text = rm.GetString("ShiftSetting_No", ci);
        rbtnNoPermissionSanction.Text = rm.GetString("ShiftSetting_No", ci);
        rbtnYesLeaveSanction.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnYesManualEntry.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnYesOnDutyEntry.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnYesOTApproval.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnYesApproval.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnYesPattern.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnYesRoster.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnYesPermissionSanction.Text = rm.GetString("ShiftSetting_Yes", ci);
        ddlApprovalCompany.Items[0].Text = rm.GetString("Select", ci);
        lbl_Man.Text = rm.GetString("IndicatesMandatoryFields", ci);



        lbl_CompanyDetails.Text=rm.GetString("Shift_CompanyDetails",ci);
        lbl_CompanyDetails1.Text = rm.GetString("Shift_CompanyDetails", ci);
        lbl_LeaveOnSuc.Text = rm.GetString("Shift_Leave_On_Successive_Year", ci);
        lbl_ShiftMax_24HrsShift.Text = rm.GetString("Shift_Max24hrs",ci);
        lblWeekOffStartHours_24HrsShift.Text=rm.GetString("Shift_WeekOffStart24Hrs",ci);
        chkboxAfterShiftTime.Text = rm.GetString("AfterShiftTime", ci);
        chkboxBeforeShiftTime.Text = rm.GetString("BeforeShiftTime", ci);
        chkflexAfter.Text = rm.GetString("AfterShiftTime", ci);
        chkflexBefore.Text = rm.GetString("BeforeShiftTime", ci);
        
        lbl_WeekStartDay.Text=rm.GetString("Shift_WeekStartDay",ci);
        lbl_WeekEndDay.Text=rm.GetString("Shift_WeekEndDay",ci);
        lblMonthStartDate.Text=rm.GetString("Shift_MonthStartDate",ci);
        lblMonthEndDate.Text=rm.GetString("Shift_MonthEndDate",ci);
        lbl_Branding.Text=rm.GetString("System_Branding",ci);
        lblExceptionDetails.Text=rm.GetString("Shift_ExceptionDet",ci);
        lbl_Note.Text=rm.GetString("Shift_Note",ci);
        // The four items are read back by position in btn_Add_Click as exception flags one to
        // four, so this order and that code must change together.
        chkboxExceptionDetails.Items[0].Text = rm.GetString("Dashboard_Late", ci);
        chkboxExceptionDetails.Items[1].Text = rm.GetString("Report_EarlyEntry", ci);
        chkboxExceptionDetails.Items[2].Text = rm.GetString("Report_Early_Exit", ci);
        chkboxExceptionDetails.Items[3].Text = rm.GetString("Report_Late_Exit", ci);

        lbl_HeaderDateandTimeFormat.Text = rm.GetString("Menu_SystemSettings_DateandTimeFormat", ci);
        lnkbtnmyReferences.Text = "&nbsp;&nbsp" + rm.GetString("btn_Save", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
       //LDAP
        lblUserName.Text = rm.GetString("EmployeeMaster_UserName", ci);
        lblPassword.Text = rm.GetString("Caption_Password", ci);

        //Mail
        lblMailId.Text = rm.GetString("Admin_Mail_Id", ci);
        lblServerIP.Text = rm.GetString("ServerIP_HostName", ci);
        lblSMTPPort.Text = rm.GetString("SMTP_Port", ci);
        lblSSLEnable.Text = rm.GetString("SSL_Enable", ci);
        lblAuthentication.Text = rm.GetString("Authentication", ci);
        rbtnAuthenticationNo.Text = rm.GetString("ShiftSetting_No", ci);
        rbtnAuthenticationYes.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnSSLNo.Text = rm.GetString("ShiftSetting_No", ci);
        rbtnSSLYes.Text = rm.GetString("ShiftSetting_Yes", ci);

        //Tab
        lblGeneralTab.Text=rm.GetString("Shift_General",ci);
        lblOTCompTab.Text=rm.GetString("Shift_OTCompOff",ci);
        lblReportConfigTab.Text=rm.GetString("Shift_ReportConfig",ci);
        lblApprovalTab.Text=rm.GetString("Shift_Approval",ci);
        lblMailTab.Text=rm.GetString("Shift_MailConfig",ci);
        lblMyPrefTab.Text=rm.GetString("Shift_MyPreferences",ci);
        lnhbtnTestDomain.Text = "&nbsp;&nbsp;" + rm.GetString("btn_VerifyConnection", ci);
        lblDomain.Text = rm.GetString("lbl_Domain_Name", ci);

    }

    //Date and Time Format
    private void DateandTimeFormatWhilePageLoading()
    {
        // Selects the radio whose visible text equals the stored format, so the format strings are
        // the radio captions themselves, and lnkbtnmyReferences_Click reads the same Text back. A
        // value matching no caption leaves every radio as the markup set it.
        strDate = Convert.ToString(Session["MDateFormat"]);
        strTime = Convert.ToString(Session["MTimeFormat"]);

        // The domain choice and account come from session here, but LoadMailConfiguration runs
        // right after and replaces them with the web.config values.
        rbtDomain.SelectedValue = Convert.ToString(Session["IsDomain"]);
        txt_DomainName.Text = Convert.ToString(Session["DomainName"]);
        txt_AdminUserName.Text = Convert.ToString(Session["DomainAdminUserName"]);
        string strMessage = "";
        
        // The admin password is never shown; GetDomainAdminPassword falls back to stored values
        // while this box stays empty.
        txt_AdminPassword.Text = "";

    
        if (strDate.Equals(rbtnddmmyyyy.Text))
        {
            rbtnddmmyyyy.Checked = true;
        }
        if (strDate.Equals(rbtnmmddyyyy.Text))
        {
            rbtnmmddyyyy.Checked = true;
        }
        if (strDate.Equals(rbtnddmmmyy.Text))
        {
            rbtnddmmmyy.Checked = true;
        }
        if (strTime.Equals(rbtnhhmmsstt.Text))
        {
            rbtnhhmmsstt.Checked = true;
        }
        if (strTime.Equals(rbtnHHmmss.Text))
        {
            rbtnHHmmss.Checked = true;
        }
    }

    //Converting Hours:Minutes to Minutes
    private int ConvertHoursMinsToMinutes(string inHoursMins)
    {
        // Turns "hh:mm" into total minutes: "01:30" splits into 1 and 30, giving 1 * 60 + 30 = 90.
        // Text without a colon fails on temp[1], and each part must parse as a short.
        int in_Minutes = 0;
        int Strll_Hrs = 0;
        int Strll_Mins = 0;
        string[] temp;
        temp = inHoursMins.Split(new char[] { ':' });
        Strll_Hrs = short.Parse(temp[0]);
        Strll_Mins = short.Parse(temp[1]);

        in_Minutes = ((Strll_Hrs * 60) + Strll_Mins);

        return in_Minutes;

    }

    private string GetDomainAdminPassword()
    {
        // Picks the domain admin password in order: text typed now, then the encrypted web.config
        // value, then the encrypted session value, else an empty string. The two stored sources
        // use different cipher classes and keys, so each is decrypted with its own.
        if (txt_AdminPassword.Text != "")
            return txt_AdminPassword.Text;
        string strStored = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings.Get("LDAAuthenticalUserPwd"));
        if (strStored != "")
            return Cryptographys.Cryptography.Decrypt(strStored, "ENCRYPTION_KEY_PLACEHOLDER");
        if (Convert.ToString(Session["DomainAdminPassword"]) != "")
            return Encryption.Decrypt(Convert.ToString(Session["DomainAdminPassword"]), "DOMAIN_KEY_PLACEHOLDER");
        return "";
    }

    private static string EscapeLdapFilterValue(string value)
    {
        // Escapes LDAP filter specials as a backslash plus hex code; the backslash goes first so
        // the backslashes added by later replacements are not escaped again. For example a*b
        // becomes a\2ab, and null becomes an empty string.
        if (value == null)
            return string.Empty;
        return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
    }

    #endregion



    #region CustomValidator
    //Month Closure Date
    public void CompareTodate(object s, ServerValidateEventArgs e)
    {
        try
        {
            // Converts the entered date from the session display format into a string
            // DateTime.Parse accepts, then compares whole days against today.
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            string strMonthClosureDateafterFormat = objClassCommon.DateTimeConvertion(gstrDateFormat, txtMonthClosureDate.Text, "D");

            // Round-tripping today's short date drops the time, so both values sit at midnight and
            // the difference counts whole days.
            DateTime dtCurrentDate = DateTime.Parse(DateTime.Now.ToShortDateString());
            DateTime dtMonthClosureafterFormat = DateTime.Parse(strMonthClosureDateafterFormat);

            TimeSpan ts = dtMonthClosureafterFormat.Subtract(dtCurrentDate);
            int Monthcntr = ts.Days;

            // Only a positive gap fails: today gives 0 and passes, tomorrow gives 1 and raises the
            // alert. If conversion or parsing throws, the empty catch leaves e.IsValid as the
            // validator passed it in.
            if (Monthcntr > 0)
            {
                Message(rm.GetString("Custome_Month_Closure_date_should_not_be_future_date", ci));
                e.IsValid = false;
            }
            else
            e.IsValid = true;
        }
        catch { }

    }

    /// <summary>
    /// Queues a browser alert under the fixed key setScript; only one script per key and type is
    /// kept per request, so a second call in the same request shows nothing.
    /// </summary>
    private void Message(string messageContent)
    {
        string headElem, strScriptString;
        headElem = "<script language='javascript' type='text/javascript'>";

        headElem = headElem + "alert('" + messageContent + "');";
        strScriptString = " </script>";
        headElem += strScriptString;
        Page.RegisterStartupScript("setScript", headElem);
      
    }
    
    #endregion

    #region User Rights

    //User Group Rights
    public void UserRights()
    {

        // Loads the rights row for page 51 and sets button visibility from it; a view flag of 0 or
        // no row sends the user to the landing page, while a null view flag leaves them here.
        try
        {
            //Check for User Rights
            ds_Checkuser = objCheckUser.checkRights(51, Convert.ToInt32(Session["userGroup_Id"]), "");
            if (ds_Checkuser.Tables[0].Rows.Count > 0)
            {
                if ((ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != System.DBNull.Value) && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 0))
                {
                    // Response.Redirect ends the request by aborting the thread; the empty catch
                    // below catches that abort, but the runtime raises it again, so the redirect
                    // still happens.
                    Response.Redirect("OrganizationLandingPage.aspx");
                }

                // Add rights gate all three general save buttons together; anything other than 1,
                // including null, hides them.
                if ((ds_Checkuser.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value) && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1))
                {
                    btn_Add.Visible = true;
                    btnSaveShiftSetting.Visible = true;
                    btnSaveApprovalSet.Visible = true;

                }
                else
                {
                    btn_Add.Visible = false;
                    btnSaveShiftSetting.Visible = false;
                    btnSaveApprovalSet.Visible = false;
                }
                //Modify Rights
                if ((ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value) && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1))
                {
                    // Modify rights control only the preferences save link.
                    lnkbtnmyReferences.Visible = true;
                }
                else
                {
                    lnkbtnmyReferences.Visible = false;
                }
            }
            else
            {
                Response.Redirect("OrganizationLandingPage.aspx");
            }
        }
        catch
        {
        }
    }

    #endregion





    /// <summary>
    /// Handles two save links: btn_Add saves overtime and comp-off settings as type OT for the
    /// company in ddlCompanyOT, and any other sender saves general settings as type Gen for
    /// ddlCompany. Both paths send the same long argument list, differing in the type, the company
    /// list and the last two values.
    /// </summary>
    protected void btn_Add_Click(object sender, EventArgs e)
    {

        if (Page.IsValid)
        {
            ShiftSettingsEventData objShiftSetting = new ShiftSettingsEventData();
            int in_AfterShift = 0, in_BeforeShift = 0, in_SDefinedEnable = 0, in_FreescanConsider = 0;
            int in_CompoffRequest = 0,in_SuccessiveDays=0,in_CompensationDays=0;
            bool blnYesLunch = false;
            string strLunchDeductHrs = "00:00";
            // The sender must be a LinkButton, since its ID picks the company list and the save
            // type.
            LinkButton lnkBtn = (LinkButton)sender;
            

            try
            {
                int nCompanyId = 0;
                // A company value of "0" stops the save with an error label before anything is
                // written.
                if (lnkBtn.ID.ToString() == "btn_Add")
                {
                    if (ddlCompanyOT.SelectedValue != "0")
                    {
                        nCompanyId = Convert.ToInt32(ddlCompanyOT.SelectedValue);
                    }
                    else
                    {
                        lbl_Error.Text =rm.GetString("Alert_Select_Company", ci);
                        return;
                    }
                }
                else
                {
                if (ddlCompany.SelectedValue != "0")
                {
                    nCompanyId = Convert.ToInt32(ddlCompany.SelectedValue);
                }
                else
                {
                    lbl_Error.Text = rm.GetString("Alert_Select_Company", ci);
                    return;
                }
                }
                // Blank optional fields get defaults that later conversions accept: blank overtime
                // boxes become 0, blank comp-off hours become 00:00, and blank validity days
                // becomes 0.
                if (txt_OvertimeOnWeeklyOff.Text == string.Empty)
                {
                    txt_OvertimeOnWeeklyOff.Text = "0";
                }

                if (txt_OvertmeOnholidays.Text == string.Empty)
                {
                    txt_OvertmeOnholidays.Text = "0";
                }
                if (txtHalfDayComoff.Text == "") txtHalfDayComoff.Text = "00:00";
                if (txtFullDayComoff.Text == "") txtFullDayComoff.Text = "00:00";
                if (txtValidsDays.Text == "") txtValidsDays.Text = "0";


                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
                // Converts the closure date from the session format into the form the save call
                // receives.
                strMonthClosureDate = objClassCommon.DateConvertion(gstrDateFormat, txtMonthClosureDate.Text);

                // Anything but the weekly-off radio saves Holiday.
                string strHoliWeekOff = "Holiday";

                if (rbtnWeekoff.Checked == true)
                {
                    strHoliWeekOff = "WeeklyOff";
                }
                // Overtime flexibility Yes with Organization gives type 1, Yes with the other
                // choice gives type 2, and No gives flexibility 0 and type 0.
                int intOTFlexibility = 0,intOTFlexiType=0;
                if (rbtnYes.Checked == true)
                {
                    if (rbtnOrganization.Checked == true)
                    {
                        intOTFlexiType = 1;
                    }
                    else
                    {
                        intOTFlexiType = 2;
                    }
                    intOTFlexibility = 1;
                }
                else
                {
                    intOTFlexibility = 0;
                    intOTFlexiType = 0;
                }

                int in_OTRoundOffEnable = 0;
                if (rbtnOTEnable.Checked == true)
                {
                    in_OTRoundOffEnable = 1;
                }
                else
                    in_OTRoundOffEnable = 0;

                // The full-day count starts at 1 and drops to 0 when its No radio is checked; the
                // half-day value starts at 0 and becomes 1 with its Yes radio.
                int in_FlexibleCount = 1;
                int in_HalfDefShift = 0;
                int in_CompOffCarry = 0;
                if (rbFullDayNo.Checked == true)
                {
                    in_FlexibleCount = 0;
                }
                if (rbHalfDayYes.Checked == true)
                {
                    in_HalfDefShift = 1;
                }
                in_FreescanConsider = (rbtIgnoreDuplicatesYes.Checked == true ? 1 : 0);
                in_CompOffCarry = (rbtnCompCarryYes.Checked == true ? 1 : 0);
                in_CompoffRequest = (rbtCompoffRequestYes.Checked == true ? 1 : 0);

                // With flexibility off, both values are forced to 1 whatever their radios say; for
                // example, flexibility No with full-day No still saves in_FlexibleCount as 1.
                if (intOTFlexibility == 0)
                {
                    in_FlexibleCount = 1;
                    in_HalfDefShift = 1;

                }
                
                if (chkboxAfterShiftTime.Checked == true)
                {
                    in_AfterShift = 1;
                }
                if (chkboxBeforeShiftTime.Checked == true)
                {
                    in_BeforeShift = 1;
                }
                if (rbtnDefinedWorkHoursYes.Checked == true)
                {
                    in_SDefinedEnable = 1;
                }

                // Blank successive or compensation days save as 0; other text must be a whole
                // number or Convert.ToInt32 throws and the catch rethrows it.
                if (txtNoOfSuccessiveDays.Text == "")
                {
                    in_SuccessiveDays = 0;
                }
                else
                {
                    in_SuccessiveDays = Convert.ToInt32(txtNoOfSuccessiveDays.Text);
                }
                if (txtCompensationDays.Text == "")
                {
                    in_CompensationDays = 0;
                }
                else
                {
                    in_CompensationDays = Convert.ToInt32(txtCompensationDays.Text);
                }

                // Lunch deduction hours come from the box only when the Yes radio is checked;
                // otherwise 00:00 goes with a false flag.
                if (rbtnYesLunch.Checked == true)
                {
                    blnYesLunch = true;
                    strLunchDeductHrs = txtDeductionHours.Text.Trim();
                }

                // Each exception item becomes a 0 or 1 flag by position, in the order LoadStrings
                // captions them.
                int in_SettingException1Chkbox=0;
                if (chkboxExceptionDetails.Items[0].Selected)
                {
                    in_SettingException1Chkbox = 1;
                }
                int in_SettingException2Chkbox = 0;
                if (chkboxExceptionDetails.Items[1].Selected)
                {
                    in_SettingException2Chkbox = 1;
                }

                int in_SettingException3Chkbox = 0;
                if (chkboxExceptionDetails.Items[2].Selected)
                {
                    in_SettingException3Chkbox = 1;
                }

                int in_SettingException4Chkbox = 0;
                if (chkboxExceptionDetails.Items[3].Selected)
                {
                    in_SettingException4Chkbox = 1;
                }
                
                int in_Ret = 0;
                if (lnkBtn.ID.ToString() == "btn_Add")
                {
                    //Updating the Shift Settings
                    if ((Session["Demo"] != null) && (Convert.ToString(Session["Demo"]) != "Express"))
                    {
                        // The half and full comp-off boxes pass through Convert.ToDateTime and
                        // back to HH:mm, so 7:30 is saved as 07:30.
                        in_Ret = objShiftSetting.insertShiftSetting("OT", nCompanyId, Convert.ToString(txtBeforeShiftMax.Text),
                                                           Convert.ToString(txtAfterShiftMax.Text),
                                                           Convert.ToString(txtShiftBreak.Text), Convert.ToString(txtShiftMaxBreak.Text),
                                                           Convert.ToString(txtWorkingHoursMonth.Text), Convert.ToString(txtWorkingHoursWeek.Text),
                                                           Convert.ToString(Session["EmpAutoID"]), Convert.ToString(txt_OvertmeOnholidays.Text),
                                                          Convert.ToString(txt_OvertimeOnWeeklyOff.Text.Trim()), Convert.ToString(txtBeforeShiftMax_24HrsShift.Text),
                                                          Convert.ToString(txtWeekOffStartHours_24HrsShift.Text), strHoliWeekOff, strMonthClosureDate, intOTFlexibility, intOTFlexiType,
                                                          in_OTRoundOffEnable, in_FlexibleCount,
                                                          in_HalfDefShift, Convert.ToString(txtWeekOffStartHours.Text), in_FreescanConsider,
                                                          txtTimeInterval.Text, in_AfterShift, in_BeforeShift, in_SDefinedEnable, in_SuccessiveDays, in_CompensationDays,
                                                          Convert.ToDateTime(txtHalfDayComoff.Text).ToString("HH:mm"), Convert.ToDateTime(txtFullDayComoff.Text).ToString("HH:mm"), (Int16)Convert.ToInt16(txtValidsDays.Text), in_SettingException1Chkbox, in_SettingException2Chkbox, in_SettingException3Chkbox, in_SettingException4Chkbox, blnYesLunch, strLunchDeductHrs, Convert.ToInt32(chkflexAfter.Checked ? 1 : 0), Convert.ToInt32(chkflexBefore.Checked ? 1 : 0), 0, ddlWeekStartDay.SelectedValue.ToString(), ddlWeekEndDay.SelectedValue.ToString(), Convert.ToString(txtDefaultLunch.Text), Convert.ToString(txtLunchHrs.Text.Trim()), Convert.ToString(txtExceptionHours.Text), in_CompOffCarry, in_CompoffRequest, chkboxFreescan.Checked, 0, 0);
                    }
                    else
                    {
                        in_Ret = objShiftSetting.insertShiftSetting("OT", nCompanyId, Convert.ToString(txtBeforeShiftMax.Text),
                                                          Convert.ToString(txtAfterShiftMax.Text),
                                                          Convert.ToString(txtShiftBreak.Text), Convert.ToString(txtShiftMaxBreak.Text),
                                                          Convert.ToString(txtWorkingHoursMonth.Text), Convert.ToString(txtWorkingHoursWeek.Text),
                                                          Convert.ToString(Session["EmpAutoID"]), Convert.ToString(txt_OvertmeOnholidays.Text),
                                                         Convert.ToString(txt_OvertimeOnWeeklyOff.Text.Trim()), Convert.ToString(txtBeforeShiftMax_24HrsShift.Text),
                                                          Convert.ToString(txtWeekOffStartHours_24HrsShift.Text), strHoliWeekOff, strMonthClosureDate, intOTFlexibility, intOTFlexiType,
                                                          in_OTRoundOffEnable, in_FlexibleCount,
                                                          in_HalfDefShift, Convert.ToString(txtWeekOffStartHours.Text), in_FreescanConsider,
                                                          txtTimeInterval.Text, in_AfterShift, in_BeforeShift, in_SDefinedEnable, in_SuccessiveDays, in_CompensationDays,
                                                          Convert.ToDateTime(txtHalfDayComoff.Text).ToString("HH:mm"), Convert.ToDateTime(txtFullDayComoff.Text).ToString("HH:mm"), 100, in_SettingException1Chkbox, in_SettingException2Chkbox, in_SettingException3Chkbox, in_SettingException4Chkbox, blnYesLunch, strLunchDeductHrs,0,0,0, ddlWeekStartDay.SelectedValue.ToString(), ddlWeekEndDay.SelectedValue.ToString(), Convert.ToString(txtDefaultLunch.Text), Convert.ToString(txtLunchHrs.Text.Trim()), Convert.ToString(txtExceptionHours.Text), in_CompOffCarry, in_CompoffRequest, chkboxFreescan.Checked, 0, 0);
                    }
                }
                else
                {
                    //Updating the Shift Settings
                    if ((Session["Demo"] != null) && (Convert.ToString(Session["Demo"]) != "Express"))
                    {
                        // The general save also sends the instance count and leave deduction
                        // parsed from their boxes, where the overtime save sends 0 and 0; blank
                        // text in either box makes the conversion throw.
                        in_Ret = objShiftSetting.insertShiftSetting("Gen", nCompanyId, Convert.ToString(txtBeforeShiftMax.Text),
                                                           Convert.ToString(txtAfterShiftMax.Text),
                                                           Convert.ToString(txtShiftBreak.Text), Convert.ToString(txtShiftMaxBreak.Text),
                                                           Convert.ToString(txtWorkingHoursMonth.Text), Convert.ToString(txtWorkingHoursWeek.Text),
                                                           Convert.ToString(Session["EmpAutoID"]), Convert.ToString(txt_OvertmeOnholidays.Text),
                                                          Convert.ToString(txt_OvertimeOnWeeklyOff.Text.Trim()), Convert.ToString(txtBeforeShiftMax_24HrsShift.Text),
                                                          Convert.ToString(txtWeekOffStartHours_24HrsShift.Text), strHoliWeekOff, strMonthClosureDate, intOTFlexibility, intOTFlexiType,
                                                          in_OTRoundOffEnable, in_FlexibleCount,
                                                          in_HalfDefShift, Convert.ToString(txtWeekOffStartHours.Text), in_FreescanConsider,
                                                         txtTimeInterval.Text, in_AfterShift, in_BeforeShift, in_SDefinedEnable, in_SuccessiveDays, in_CompensationDays,
                                                          Convert.ToDateTime(txtHalfDayComoff.Text).ToString("HH:mm"), Convert.ToDateTime(txtFullDayComoff.Text).ToString("HH:mm"), (Int16)Convert.ToInt16(txtValidsDays.Text), in_SettingException1Chkbox, in_SettingException2Chkbox, in_SettingException3Chkbox, in_SettingException4Chkbox, blnYesLunch, strLunchDeductHrs, Convert.ToInt32(chkflexAfter.Checked ? 1 : 0), Convert.ToInt32(chkflexBefore.Checked ? 1 : 0), 0, ddlWeekStartDay.SelectedValue.ToString(), ddlWeekEndDay.SelectedValue.ToString(), Convert.ToString(txtDefaultLunch.Text), Convert.ToString(txtLunchHrs.Text.Trim()), Convert.ToString(txtExceptionHours.Text), in_CompOffCarry, in_CompoffRequest, chkboxFreescan.Checked, Convert.ToInt32(txtNoInstances.Text), Convert.ToDouble(txtNoLeaveDeduction.Text));
                    }
                    else
                    {
                        in_Ret = objShiftSetting.insertShiftSetting("Gen", nCompanyId, Convert.ToString(txtBeforeShiftMax.Text),
                                                          Convert.ToString(txtAfterShiftMax.Text),
                                                          Convert.ToString(txtShiftBreak.Text), Convert.ToString(txtShiftMaxBreak.Text),
                                                          Convert.ToString(txtWorkingHoursMonth.Text), Convert.ToString(txtWorkingHoursWeek.Text),
                                                          Convert.ToString(Session["EmpAutoID"]), Convert.ToString(txt_OvertmeOnholidays.Text),
                                                         Convert.ToString(txt_OvertimeOnWeeklyOff.Text.Trim()), Convert.ToString(txtBeforeShiftMax_24HrsShift.Text),
                                                          Convert.ToString(txtWeekOffStartHours_24HrsShift.Text), strHoliWeekOff, strMonthClosureDate, intOTFlexibility, intOTFlexiType,
                                                          in_OTRoundOffEnable, in_FlexibleCount,
                                                          in_HalfDefShift, Convert.ToString(txtWeekOffStartHours.Text), in_FreescanConsider,
                                                          txtTimeInterval.Text, in_AfterShift, in_BeforeShift, in_SDefinedEnable, in_SuccessiveDays, in_CompensationDays,
                                                          Convert.ToDateTime(txtHalfDayComoff.Text).ToString("HH:mm"), Convert.ToDateTime(txtFullDayComoff.Text).ToString("HH:mm"), 100, in_SettingException1Chkbox, in_SettingException2Chkbox, in_SettingException3Chkbox, in_SettingException4Chkbox, blnYesLunch, strLunchDeductHrs,0,0,0, ddlWeekStartDay.SelectedValue.ToString(), ddlWeekEndDay.SelectedValue.ToString(), Convert.ToString(txtDefaultLunch.Text), Convert.ToString(txtLunchHrs.Text.Trim()), Convert.ToString(txtExceptionHours.Text), in_CompOffCarry, in_CompoffRequest, chkboxFreescan.Checked, Convert.ToInt32(txtNoInstances.Text), Convert.ToDouble(txtNoLeaveDeduction.Text));
                    }
                }

                // A non-zero result marks success and is also the id the round-off rows are stored
                // under.
                if (in_Ret != 0)
                {

                    if (rbtnOTEnable.Checked == true)
                    {
                        // Round-off rows arrive from the client as entries split by '*', each
                        // holding start,end,id. For 00:10,00:20,5*00:20,00:40,6 two rows are
                        // written, with starts of 10 and 20 minutes and ends of 20 and 40.
                        string strOTRoundofValues = hdf_OTRoundoff.Value;
                        if (strOTRoundofValues != string.Empty && strOTRoundofValues != null)
                        {
                            string[] strOTset = strOTRoundofValues.Split('*');
                            for (int i = 0; i < strOTset.Length; i++)
                            {
                                string str = strOTset[i].ToString();
                                string[] strOt = str.Split(new char[] { ',' });

                                string rdiStarttime = strOt[0].ToString();
                                string lblEndtime = strOt[1].ToString();
                                string rid = strOt[2].ToString();
                                float iStarttime = ConvertHoursMinsToMinutes(rdiStarttime);
                                float iEndtime = ConvertHoursMinsToMinutes(lblEndtime);
                                // Old rows for this id are deleted just before the first insert,
                                // so they are replaced only when at least one new entry exists; an
                                // empty hidden value or disabled round-off keeps them.
                                if (i == 0)
                                {
                                    objShiftSetting.DeleteOTRoundoffSetting(in_Ret);
                                }
                                objShiftSetting.InsertOTRoundoffSetting(in_Ret, rdiStarttime, lblEndtime, iStarttime, iEndtime, rid);
                            }
                        }
                    }
                    // The alert is followed by location.replace, which reloads the page without
                    // adding a history entry, so going back does not repost the form.
                    if (lnkBtn.ID.ToString() == "btn_Add")
                    {
                        string strMessage = "alert('" + rm.GetString("Alert_OTCompOff_Settings_saved_successfully", ci) + "');location.replace('Organization_shiftSetting.aspx')";
                        ClientScript.RegisterStartupScript(GetType(), "alertBox", strMessage, true);
                    }
                    else
                    {
                        string strMessage = "alert('" + rm.GetString("Alert_Shift_Settings_saved_successfully", ci) + "');location.replace('Organization_shiftSetting.aspx')";
                        ClientScript.RegisterStartupScript(GetType(), "alertBox", strMessage, true);
                    }

                }

            } //Try End
            catch (Exception)
            {
                // throw; passes the exception on with its original stack trace.
                throw;
            }
        }
    }

    protected void btn_Save_Click(object sender, EventArgs e)
    {
        // Stores the four report boundaries, then mirrors them into session only when the call
        // returns non-zero; Page_Load reads those session keys on the next first load, and a zero
        // result shows nothing.
        ShiftSettingsEventData objShiftSetting1 = new ShiftSettingsEventData();

        int iRes = 0;
        iRes = objShiftSetting1.UpdateShiftReportSetting(Convert.ToString(ddlWeekStartDay.SelectedValue), Convert.ToString(ddlWeekEndDay.SelectedValue), Convert.ToString(ddlMonthStrDate.SelectedValue), Convert.ToString(ddlMonthEndDate.SelectedValue));
        if (iRes != 0)
        {
            Session["WeekStartDay"] = Convert.ToString(ddlWeekStartDay.SelectedValue);
            Session["WeekEndDay"] = Convert.ToString(ddlWeekEndDay.SelectedValue);
            Session["MonthStartDay"] = Convert.ToString(ddlMonthStrDate.SelectedValue);
            Session["MonthEndDay"] = Convert.ToString(ddlMonthEndDate.SelectedValue);
            string strMessage = "alert('" + rm.GetString("Alert_Report_Settings_saved_successfully", ci) + "');location.replace('Organization_shiftSetting.aspx')";
            ClientScript.RegisterStartupScript(GetType(), "alertBox", strMessage, true);
        }
    }

    protected void btnSaveApprovalSet_Click(object sender, EventArgs e)
    {
        int intCompanyId=0;
        int intShiftPatternRequired= 0;
        int intShiftRosterRequired= 0;
        int intOverTimeApprovalRequired= 0;
        int intLeaveSanctionRequired= 0;
        int intPermissionSanctionRequired= 0;
        int intManualEntryRequired= 0;
        int intOnDutyRequired= 0;
        int intApprovalRequired = 0;

        // Index 0 is the Select entry; choosing it only shows an alert.
        if (ddlApprovalCompany.SelectedIndex == 0)
        {
            base.Message(rm.GetString("Alert_Select_a_Company_to_Save_Approval_Settings", ci));
        }
        else
        {
            intCompanyId = Convert.ToInt32(ddlApprovalCompany.SelectedValue);
            // Each Yes radio becomes 1 and anything else 0; all eight switches are saved with the
            // current user id before the page reloads with a confirmation.
            intShiftPatternRequired = rbtnYesPattern.Checked ? 1 : 0;
            intShiftRosterRequired = rbtnYesRoster.Checked ? 1 : 0;
            intOverTimeApprovalRequired = rbtnYesOTApproval.Checked ? 1 : 0;
            intLeaveSanctionRequired = rbtnYesLeaveSanction.Checked ? 1 : 0;
            intPermissionSanctionRequired = rbtnYesPermissionSanction.Checked ? 1 : 0;
            intManualEntryRequired = rbtnYesManualEntry.Checked ? 1 : 0;
            intOnDutyRequired = rbtnYesOnDutyEntry.Checked ? 1 : 0;
            intApprovalRequired = rbtnYesApproval.Checked ? 1 : 0;
            objShift.InsertUpdateApprovalSettings(intCompanyId, intShiftPatternRequired, intShiftRosterRequired, intOverTimeApprovalRequired, intLeaveSanctionRequired, intPermissionSanctionRequired, intManualEntryRequired, intOnDutyRequired, intApprovalRequired, Convert.ToInt32(Session["EmpAutoID"]));
            base.MessageWithRedirect(rm.GetString("Alert_Approval_Settings_Saved_Successfully", ci), "Organization_shiftSetting.aspx");
        }

    }


    #region Mail Configuration
    protected void lnkMailConfig_Click(object sender, EventArgs e) 
    {
        try
        {
            if (Page.IsValid)
            {
                // When authentication is on, a blank user name or password stops the save; the
                // client script re-enables the credential boxes so they can be filled.
                if (rbtnAuthenticationYes.Checked == true)
                {
                    if (txtUserName.Text.Trim() == string.Empty)
                    {
                        ScriptManager.RegisterStartupScript(this.Page, GetType(), "Javascript", "javascript:AuthenticateUserEnableDisable(1); ", true);
                        base.Message(rm.GetString("Alert_EnterUserName", ci));
                        return;
                    }
                    else if (txtPassword.Text.Trim() == string.Empty)
                    {
                        ScriptManager.RegisterStartupScript(this.Page, GetType(), "Javascript", "javascript:AuthenticateUserEnableDisable(1); ", true);

                        base.Message(rm.GetString("Alert_EnterPassword", ci));
                        return;
                    }
                }
                // Each call loads, edits and saves web.config separately, seven rewrites in all,
                // and ASP.NET restarts the application whenever web.config changes. For the mail
                // keys the value written comes from the controls inside the switch, not from the
                // first argument.
                OverwriteApplicationConnectionString(Convert.ToString(txtMailId.Text), "FromId");
                OverwriteApplicationConnectionString(Convert.ToString(txtIPAddress.Text), "SMTPClientHost");
                OverwriteApplicationConnectionString(Convert.ToString(txtSMTPPort.Text), "SMTPPort");
                OverwriteApplicationConnectionString(Convert.ToString(rbtnSSLYes.Checked), "SSLEnable");
                OverwriteApplicationConnectionString(Convert.ToString(rbtnAuthenticationYes.Checked), "MailAuthentication");
                OverwriteApplicationConnectionString(Convert.ToString(txtUserName.Text), "MailAuthenticateUser");
                OverwriteApplicationConnectionString(Convert.ToString(txtPassword.Text), "MailAuthenticatePassword");

                int nSSLSelect = 0;
                if (rbtnSSLYes.Checked == true)
                {
                    nSSLSelect = 1;
                }

                int nMailAuthentication = 0;
                if (rbtnAuthenticationYes.Checked == true)
                {
                    nMailAuthentication = 1;
                }

                string strPassword = string.Empty;

                // The database copy of the password is encrypted here; a blank box stores an empty
                // string.
                if (txtPassword.Text != string.Empty)
                    strPassword = Cryptographys.Cryptography.Encrypt(txtPassword.Text.Trim(), "ENCRYPTION_KEY_PLACEHOLDER");

                ShiftExchange objshift = new ShiftExchange();
                objshift.InsertMailConfiguration(txtMailId.Text, txtIPAddress.Text, txtSMTPPort.Text, nSSLSelect, nMailAuthentication, txtUserName.Text, strPassword);

                // After saving, the user is sent to the index page with a confirmation.
                base.MessageWithRedirect(rm.GetString("Alert_MailConfigurationSavedSuccessfully", ci), "../Index.aspx");
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    //web.config configurations
    public void OverwriteApplicationConnectionString(string ConnStr, string strValue)
    {
        // Rewrites one appSettings key inside the location elements of the site's web.config. Only
        // an existing add node whose key equals strValue changes; a missing key is not created,
        // and keys outside the switch are left as they are. Every add node needs a key attribute
        // or the comparison throws.
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        // With no resolver, loading the file does not fetch external DTDs or entities.
        doc.XmlResolver = null;
        string strFilePath = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(Request.ApplicationPath).FilePath;
        doc.Load(strFilePath);
        System.Xml.XmlNodeList list = doc.SelectNodes("configuration/location/appSettings/add");

        for (int i = 0; i < list.Count; i++)
        {
            System.Xml.XmlAttribute xKey = list[i].Attributes["key"];
            System.Xml.XmlAttribute xVal = list[i].Attributes["value"];

            if (xKey.Value == strValue)
            {
                switch (xKey.Value)
                {
                    case "FromId":
                        xVal.Value = txtMailId.Text;
                        break;

                    case "SMTPClientHost":
                        xVal.Value = txtIPAddress.Text;
                        break;

                    case "SMTPPort":
                        xVal.Value = txtSMTPPort.Text;
                        break;

                    // Radio states are stored as 1 or 0, the form LoadMailConfiguration compares
                    // against "0".
                    case "SSLEnable":
                        int nSSLSelect = 0;
                        if (rbtnSSLYes.Checked == true)
                        {
                            nSSLSelect = 1;
                        }
                        xVal.Value = nSSLSelect.ToString();
                        break;

                    case "MailAuthentication":
                        int nMailAuthentication = 0;
                        if (rbtnAuthenticationYes.Checked == true)
                        {
                            nMailAuthentication = 1;
                        }
                        xVal.Value = nMailAuthentication.ToString();
                        break;

                    // With authentication off the stored user and password are cleared; otherwise
                    // the user name is stored as typed and the password encrypted.
                    case "MailAuthenticateUser":
                        if (rbtnAuthenticationNo.Checked == true)
                        {
                            xVal.Value = string.Empty;
                        }
                        else
                        {
                            xVal.Value = txtUserName.Text;
                        }
                        break;

                    case "MailAuthenticatePassword":
                        if (rbtnAuthenticationNo.Checked == true)
                        {
                            xVal.Value = string.Empty;
                        }
                        else
                        { 
                            xVal.Value = Cryptographys.Cryptography.Encrypt(txtPassword.Text.Trim(), "ENCRYPTION_KEY_PLACEHOLDER");
                        }
                        break;
                        //LDAP
                    case "LDAPDomainName":  
                        xVal.Value = ConnStr;  
                        break;
                    case "LDAAuthenticalUser":
                        xVal.Value = ConnStr;  
                        break;
                    case "LDAAuthenticalUserPwd":
                        xVal.Value = Cryptographys.Cryptography.Encrypt(ConnStr, "ENCRYPTION_KEY_PLACEHOLDER");
                        break;

                    case "LDAPrequired":
                        xVal.Value = ConnStr;  
                        break;
                 
                }
            }
        }
        doc.Save(strFilePath);
    }

    /// <summary>
    /// Applies the chosen preferences in a fixed order: session formats, database row, web.config
    /// domain keys, then session cleanup and a reload of the index page.
    /// </summary>
    private void InsertOrUpdate(string strDate, string strTime)
    {

        // The I- session values are the appSettings entries keyed by the chosen format label; the
        // M- values keep the label itself, which DateandTimeFormatWhilePageLoading matches against
        // radio captions.
        Session["IDateFormat"] = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings[strDate]);
        Session["ITimeFormat"] = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings[strTime]);
        Session["MDateFormat"] = strDate;
        Session["MTimeFormat"] = strTime;

        int EmpId = Convert.ToInt32(Session["EmpAutoID"]);

        // The admin password is picked by GetDomainAdminPassword and, when non-empty, re-encrypted
        // with the Encryption class for the database; an empty result stores an empty string.
        string adminpwd = "";
        string strAdminPassword = GetDomainAdminPassword();
        if (strAdminPassword != "")
            adminpwd = Encryption.Encrypt(strAdminPassword, "DOMAIN_KEY_PLACEHOLDER");

        objshift.InsertorUpdate_DateandTimeFormat(strDate, strTime, EmpId, Convert.ToInt32(rbtDomain.SelectedValue), Convert.ToString(txt_DomainName.Text), Convert.ToString(txt_AdminUserName.Text), adminpwd);

        // web.config receives the plain password, which OverwriteApplicationConnectionString
        // encrypts with the other cipher; LDAPrequired is 1 when the first domain option is
        // selected.
        OverwriteApplicationConnectionString(Convert.ToString(txt_DomainName.Text), "LDAPDomainName"); 
        OverwriteApplicationConnectionString(Convert.ToString(txt_AdminUserName.Text), "LDAAuthenticalUser");
        OverwriteApplicationConnectionString(Convert.ToString(strAdminPassword), "LDAAuthenticalUserPwd"); 
        OverwriteApplicationConnectionString(rbtDomain.Items[0].Selected == true ? "1" : "0", "LDAPrequired");
        // When the user's cache entry is present, the logout time is recorded, the entry removed
        // by the upper-cased employee id, and the session cleared before the alert sends the
        // browser to the index page.
        if (Session["EmployeeId"] != null)
        {
            string Empid = Convert.ToString(Session["EmployeeId"]);
            string strCachedValue = Convert.ToString(Page.Cache[Session["EmployeeId"].ToString().ToUpper()]);

            if (strCachedValue != null && strCachedValue != string.Empty)
            {
                ObjEmployeeEventData.InsertUpdateLastLogout(Empid);
                HttpContext.Current.Cache.Remove(Convert.ToString(Session["EmployeeId"]).ToUpper());
                Session.Clear();
            }
        }
        string strScrip4 = "";
        strScrip4 += "<script language='javascript'>";
        // GetString without ci resolves against the thread's UI culture rather than the culture
        // used elsewhere on the page.
        strScrip4 = strScrip4 + "alert('" + rm.GetString("Alert_SaveMyReferences") + "');location.replace('../Index.aspx');";
        strScrip4 += "</script>";
        Page.RegisterStartupScript("AlertLogOut", strScrip4);
     
    }

    /// <summary>
    /// Points every default document entry at index.aspx and flips IIS authentication by the domain
    /// choice: value "0" disables anonymous and enables Windows authentication, and any other value
    /// does the opposite.
    /// </summary>
    private void LoadDefaultPage()
    {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.XmlResolver = null;
        string strFilePath = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(Request.ApplicationPath).FilePath;
        doc.Load(strFilePath);
        System.Xml.XmlNodeList list = doc.SelectNodes("configuration/location/system.webServer/defaultDocument/files/add");
        for (int i = 0; i < list.Count; i++)
        {
            System.Xml.XmlAttribute xVal = list[i].Attributes["value"];
            xVal.Value = "index.aspx";
        }

        list = doc.SelectNodes("configuration/location/system.webServer/security/authentication/anonymousAuthentication");
        for (int i = 0; i < list.Count; i++)
        {
            System.Xml.XmlAttribute xVal = list[i].Attributes["enabled"];
            if (rbtDomain.SelectedValue == "0")
                xVal.Value = "false";
            else
                xVal.Value = "true";               
        }

        list = doc.SelectNodes("configuration/location/system.webServer/security/authentication/windowsAuthentication");
        for (int i = 0; i < list.Count; i++)
        {
            System.Xml.XmlAttribute xVal = list[i].Attributes["enabled"];
            if (rbtDomain.SelectedValue == "0")
                xVal.Value = "true";
            else
                xVal.Value = "false";  
        }
        doc.Save(strFilePath);
    }

    /// <summary>
    /// Fills the mail and domain controls from the appSettings entries inside location elements;
    /// unknown keys are skipped, and the final control state follows the order the keys appear in
    /// the file.
    /// </summary>
    private void LoadMailConfiguration()
    {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.XmlResolver = null;
        string strFilePath = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(Request.ApplicationPath).FilePath;
        doc.Load(strFilePath);
        System.Xml.XmlNodeList list = doc.SelectNodes("configuration/location/appSettings/add");

        for (int i = 0; i < list.Count; i++)
        {
            System.Xml.XmlAttribute xKey = list[i].Attributes["key"];
            System.Xml.XmlAttribute xVal = list[i].Attributes["value"];

                switch (xKey.Value)
                {
                    case "FromId":
                        txtMailId.Text = xVal.Value.ToString();
                        break;

                    case "SMTPClientHost":
                        txtIPAddress.Text = xVal.Value.ToString();
                        break;

                    case "SMTPPort":
                        txtSMTPPort.Text = xVal.Value.ToString();
                        break;

                    // Only "0" counts as off; any other stored text checks the Yes radio.
                    case "SSLEnable":
                        if (xVal.Value.ToString() == "0")
                        {
                            rbtnSSLNo.Checked = true;
                        }
                        else
                        {
                            rbtnSSLYes.Checked = true;
                        }
                        break;

                    case "MailAuthentication":
                        // Authentication "0" greys both credential boxes and disables the user
                        // box; anything else enables both.
                        if (xVal.Value.ToString() == "0")
                        {
                            rbtnAuthenticationNo.Checked = true;
                            txtUserName.BackColor = System.Drawing.ColorTranslator.FromHtml("#d3dbe7");
                            txtPassword.BackColor = System.Drawing.ColorTranslator.FromHtml("#d3dbe7");
                            txtUserName.Enabled = false;
                    }
                        else
                        {
                            rbtnAuthenticationYes.Checked = true;
                            txtUserName.Enabled = true;
                            txtPassword.Enabled = true;
                    }
                        break;

                    case "MailAuthenticateUser":
                        txtUserName.Text = xVal.Value.ToString();
                        break;

                    // The password box receives the stored value exactly as written, which is the
                    // encrypted form produced by OverwriteApplicationConnectionString.
                    case "MailAuthenticatePassword":
                        txtPassword.Enabled= true;
                        txtPassword.Text = xVal.Value.ToString();
                        break;


                        case "LDAPDomainName":
                        txt_DomainName.Text = xVal.Value.ToString();
                        break;

                    case "LDAAuthenticalUser":
                        txt_AdminUserName.Text = xVal.Value.ToString();
                        break;

                    // The stored domain password is never shown, leaving GetDomainAdminPassword to
                    // reuse it on save unless a new one is typed.
                    case "LDAAuthenticalUserPwd":
                        txt_AdminPassword.Text = string.Empty;
                        break;

                    case "LDAPrequired":
                        // "1" selects the first domain option and enables the domain fields;
                        // anything else selects the second and disables them.
                        if (xVal.Value.ToString() == "1")
                        {
                            rbtDomain.Items[0].Selected = true;
                            rbtDomain.Items[1].Selected = false;
                            txt_AdminUserName.Enabled = true;
                            txt_AdminPassword.Enabled = true;
                            txt_DomainName.Enabled = true;
                    }
                        else
                        {
                            rbtDomain.Items[0].Selected =false;
                            rbtDomain.Items[1].Selected =true;
                            txt_AdminUserName.Enabled = false;
                            txt_AdminPassword.Enabled = false;
                            txt_DomainName.Enabled = false;
                    }
                        break;



                }
        }
    }
    #endregion

    protected void lnkbtnmyReferences_Click(object sender, EventArgs e)
    {
        try
        {
            if (Page.IsValid)
            {
                // With the domain choice at "0", the admin account is searched in the directory
                // before anything is saved; any bind or search error is shown and the save stops.
                // The result set is not inspected, so success only means the query ran.
                if (rbtDomain.SelectedValue == "0")
                {



                    try
                    {
                        string strRoot = "";

                        DirectoryEntry en = new DirectoryEntry();
                        DirectorySearcher adSearcher = new DirectorySearcher();
                        strRoot = txt_DomainName.Text;
                        // DirectoryEntry binds lazily, so a wrong host or wrong credentials
                        // surface at FindAll rather than here.
                        en = new DirectoryEntry("LDAP://" + strRoot, Convert.ToString(txt_AdminUserName.Text), Convert.ToString(GetDomainAdminPassword()));
                        // The user name is escaped before entering the filter, so its star,
                        // parenthesis and backslash characters match literally.
                        adSearcher = new DirectorySearcher(en, "(&(SAMAccountName=" + EscapeLdapFilterValue(Convert.ToString(txt_AdminUserName.Text)) + ")(objectClass=user)(objectCategory=person))");
                        SearchResultCollection results = adSearcher.FindAll();
                    }
                    catch (Exception ex)
                    {
                        base.Message(ex.Message.ToString());
                        return;
                    }

                }
                        // The last checked radio in each group wins; with none checked on a
                        // postback, strDate or strTime stays null, since the first-load values are
                        // not kept between requests.
                        if (rbtnddmmyyyy.Checked)
                        {
                            strDate = rbtnddmmyyyy.Text;
                        }
                        if (rbtnmmddyyyy.Checked)
                        {
                            strDate = rbtnmmddyyyy.Text;
                        }
                        if (rbtnddmmmyy.Checked)
                        {
                            strDate = rbtnddmmmyy.Text;
                        }
                        if (rbtnhhmmsstt.Checked)
                        {
                            strTime = rbtnhhmmsstt.Text;
                        }
                        if (rbtnHHmmss.Checked)
                        {
                            strTime = rbtnHHmmss.Text;
                        }
                    
                // Only an uploaded file with a JPEG, JPG, BMP or GIF extension is stored; the
                // check takes the text after the last dot, upper-cased, so logo.Jpg yields JPG,
                // and a name with no dot yields the whole name. A rejected file stops before the
                // preferences are saved.
                if (fp_Upload.FileName != String.Empty)
                {
                    findex = fp_Upload.FileName.LastIndexOf(".");
                    strFileName = fp_Upload.FileName;
                    str_imgType = strFileName.Substring(findex + 1).ToUpper();
                    if (str_imgType == "JPEG" || str_imgType == "JPG" || str_imgType == "BMP" || str_imgType == "GIF")
                    {
                        img_Cuslogo = fp_Upload.FileBytes;
                        obj_Branding.InsertCustomerLogo(img_Cuslogo);
                    }
                    else
                    {
                        base.Message(rm.GetString("Alert_PleaseselectGifJPEGJPGBMPFiles", ci));
                        return;
                    }
                }
                        // Runs only after the directory check and any logo upload have passed.
                        InsertOrUpdate(strDate, strTime);


            }
        }//Try
        catch (Exception ex)
        {
            throw ex;
        }
    }
    
    /// <summary>
    /// Sets the mode attribute of every system.web authentication element outside location blocks.
    /// The attribute is fetched by name, so the switch always lands on mode; an element without it
    /// throws on xVal.Name.
    /// </summary>
    private void WriteAuthenticationModeToWebConfig(string modeValue)
    {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.XmlResolver = null;
        string strFilePath = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(Request.ApplicationPath).FilePath;
        doc.Load(strFilePath);
        System.Xml.XmlNodeList list = doc.SelectNodes("configuration/system.web/authentication");

        for (int i = 0; i < list.Count; i++)
        {
            System.Xml.XmlAttribute xVal = list[i].Attributes["mode"];
            string s = xVal.Name;
            switch (xVal.Name)
            {
                case "mode":
                    xVal.Value = modeValue;
                    break;
            }
        }
        doc.Save(strFilePath);
    }

    /// <summary>
    /// After a successful delete, the My Preferences tab and pane are made active and all others
    /// cleared, so the postback returns to the tab the user was on.
    /// </summary>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        int result = 0;
        result = obj_Branding.DeleteLogo();

        if (result>0)
        {
            liMyPref.Attributes.Add("Class", "active");
            liMailConfig.Attributes.Add("Class", "");
            liGeneral.Attributes.Add("Class", "");
            liApproval.Attributes.Add("Class", "");
            liOTCompoff.Attributes.Add("Class", "");
            lirepConfig.Attributes.Add("Class", "");
            tab5.Attributes.Add("Class", "tab-pane active");

            tab1.Attributes.Add("Class", "tab-pane");
            tab2.Attributes.Add("Class", "tab-pane");
            tab3.Attributes.Add("Class", "tab-pane");
            tab4.Attributes.Add("Class", "tab-pane");
            tab6.Attributes.Add("Class", "tab-pane");


            string strMessage ="alert('" + rm.GetString("Alert_Customerlogodeletedsuccessfully", ci) + "');";
            ClientScript.RegisterStartupScript(GetType(), "alertBox", strMessage, true);
        }

    }

    protected void lnhbtnTestDomain_Click(object sender, EventArgs e)
    {
      
    }

    /// <summary>
    /// Checks the mail fields in order and stops at the first blank one with an alert, then
    /// validates the test address and sends by the method in mailSendingmethod: 1 uses the shared
    /// mail helper, 2 and 3 their own routines, and anything else EmailTriggering1.
    /// </summary>
    protected void lnkTestEmail_Click(object sender, EventArgs e)
    {
        try
        {
            if (txtMailId.Text == "" || txtMailId.Text == string.Empty)
            {
                string strMessageAdminMailId = "alert('Admin Mail Id');";
                ClientScript.RegisterStartupScript(GetType(), "alertBox", strMessageAdminMailId, true);
                txtMailId.Focus();
                return;
            }
            if (txtIPAddress.Text == "" || txtIPAddress.Text == string.Empty)
            {
                string strMessageAdminMailId = "alert('Server IP/Host Name');";
                ClientScript.RegisterStartupScript(GetType(), "alertBox", strMessageAdminMailId, true);
                txtIPAddress.Focus();
                return;
            }
            if (txtSMTPPort.Text == "" || txtSMTPPort.Text == string.Empty)
            {
                string strMessageAdminMailId = "alert('Server IP/Host Name');";
                ClientScript.RegisterStartupScript(GetType(), "alertBox", strMessageAdminMailId, true);
                txtSMTPPort.Focus();
                return;
            }
            if (rbtnAuthenticationYes.Checked == true)
            {
            if (txtUserName.Text == "" || txtUserName.Text == string.Empty)
            {
                string strMessageAdminMailId = "alert('Enter the User Name');";
                ClientScript.RegisterStartupScript(GetType(), "alertBox", strMessageAdminMailId, true);
                txtUserName.Focus();
                    return;
                    }
                }

            if( txtEmailIDTest.Text == "" || txtEmailIDTest.Text == string.Empty)
            {
                string strMessageAdminMailId = "alert('Email ID can not be empty');";
                ClientScript.RegisterStartupScript(GetType(), "alertBox", strMessageAdminMailId, true);
                txtSMTPPort.Focus();
                return;
            }

            // isValidEmail rejects ';', so only one recipient reaches the senders even though
            // EmailTriggering2 can split lists.
            bool res = isValidEmail(txtEmailIDTest.Text);
            if (res == false)
            {
                string strMessageAdminMailId = "alert('Enter Valid Email Id');";
                ClientScript.RegisterStartupScript(GetType(), "alertBox", strMessageAdminMailId, true);
                txtEmailIDTest.Focus();
                return;
            }

            String test = mailSendingmethod.Text;
            switch (test)
            {
                // Method 1 builds the message from the form but leaves host, port and credentials
                // to objClassCommon.SendMail.
                case "1":
                    System.Net.Mail.MailMessage messagetest = new System.Net.Mail.MailMessage();
                    messagetest.From = new System.Net.Mail.MailAddress(Convert.ToString(txtMailId.Text));
                    messagetest.To.Add(new System.Net.Mail.MailAddress(Convert.ToString(txtEmailIDTest.Text)));
                    messagetest.Subject = rm.GetString("Testemail_Subject", ci);
                    messagetest.Body = (rm.GetString("Testemail_Body", ci) + "<br/><br/> Regards <br/> TimeCheck");
                    objClassCommon.SendMail(messagetest);

                    string strConnMessageAlert = "alert('Mail Send Successfully');";
                    ClientScript.RegisterStartupScript(GetType(), "alertBox", strConnMessageAlert, true);
                    break;
                case "2":
                    EmailTriggering2();
                    break;
                case "3":
                    EmailTriggering3();
                    break;

                default:
                    EmailTriggering1();
                    break;
            }
            // The test address is cleared after any send path that did not throw out to here; the
            // routines for 2, 3 and the default catch their own errors.
            txtEmailIDTest.Text = "";
        }
        catch (Exception ex1)
        {
            // Line breaks are stripped so the message stays inside one JavaScript string literal.
            string strMessage = Convert.ToString(ex1.Message);

            string strConnMessageAlert = "alert('Email sending failure :\"" + strMessage.Replace("\r", "").Replace("\n", "") + "\"');";
            ClientScript.RegisterStartupScript(GetType(), "alertBox", strConnMessageAlert, true);
            return;

        }

    }

    /// <summary>
    /// Accepts a local part of letters, digits, underscore, hyphen and dot, then either a bracketed
    /// dotted numeric prefix or one or more dotted labels, ending in two to four letters or one to
    /// three digits. A host with no dot fails, and so does a last label of five letters. Null input
    /// makes IsMatch throw.
    /// </summary>
    public static bool isValidEmail(string inputEmail)
    {
        string strRegex = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";

        System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(strRegex);
            if (re.IsMatch(inputEmail))
                return true;
            else
                return false;
    }

    #region Email Triggering
    /// <summary>
    /// Sends the test message with host, port, SSL and login choice taken from the form, but the
    /// password from web.config, so it uses the password last saved rather than the one in the box.
    /// </summary>
    private void EmailTriggering1()
    {
        string strMessageAdminMailId = string.Empty;


        System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage();

        string strToAddress = string.Empty;

        try
        {
            message.From = new System.Net.Mail.MailAddress(Convert.ToString(txtMailId.Text));
            message.To.Add(new System.Net.Mail.MailAddress(Convert.ToString(txtEmailIDTest.Text)));
            message.Subject = rm.GetString("Testemail_Subject", ci);
            message.Body = (rm.GetString("Testemail_Body", ci) + "<br/><br/> Regards <br/> TimeCheck");

            string strExPort = Convert.ToString(txtSMTPPort.Text);

            // Host and port are both set again below, so the form's host and port are what the
            // send uses; a non-numeric port throws here and lands in the catch.
            System.Net.Mail.SmtpClient Client = new System.Net.Mail.SmtpClient(strExPort, Convert.ToInt32(strExPort));

            Client.Host = Convert.ToString(txtIPAddress.Text);

            string strSmptHost = Convert.ToString(txtIPAddress.Text);
            string strSmptPort = rbtnSSLYes.Checked == true ? "1" : "2";
            string strAthenLogIn = rbtnAuthenticationYes.Checked == true ? "1" : "0";
            string strMailAuthUser = Convert.ToString(txtUserName.Text);
            // The stored password is decrypted only when authentication is on; otherwise it is not
            // used.
            string strMailAuthPass = System.Configuration.ConfigurationManager.AppSettings.Get("MailAuthenticatePassword");

            if (strAthenLogIn == "1")
                strMailAuthPass = Cryptographys.Cryptography.Decrypt(strMailAuthPass, "ENCRYPTION_KEY_PLACEHOLDER");

            Client.Port = Convert.ToInt32(strExPort);

            if (strSmptPort == "1")
                Client.EnableSsl = true;
            else
                Client.EnableSsl = false;

            // Authentication off uses default credentials; on clears them and supplies the user
            // name and decrypted password.
            if (strAthenLogIn == "0")
                Client.UseDefaultCredentials = true;
            else
                Client.UseDefaultCredentials = false;

            message.IsBodyHtml = true;

            if (strAthenLogIn == "1")
            {
                Client.Credentials = (System.Net.ICredentialsByHost)new System.Net.NetworkCredential(strMailAuthUser, strMailAuthPass);

                Client.Send(message);
                string strConnMessageAlert = "alert('Mail Send Successfully');";
                ClientScript.RegisterStartupScript(GetType(), "alertBox", strConnMessageAlert, true);
            }
            else
            {
                Client.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
                Client.Send(message);
                string strConnMessageAlert = "alert('Mail Send Successfully');";
                ClientScript.RegisterStartupScript(GetType(), "alertBox", strConnMessageAlert, true);
            }
        }
        catch (Exception ex)
        {
            // Failures become a browser alert instead of propagating to lnkTestEmail_Click.
            string strMessage = Convert.ToString(ex.Message);
            string strConnMessageAlert = "alert('Email sending failure :\"" + strMessage.Replace("\r", "").Replace("\n", "") + "\"');";
            ClientScript.RegisterStartupScript(GetType(), "alertBox", strConnMessageAlert, true);
        }
    }

    //Option 2
    public void EmailTriggering2()
    {
        // Sends through the form's host and port, adding credentials only when both the user box
        // and the stored password are non-empty; that branch also turns SSL on, while without
        // credentials SSL stays at its default off.
        string strMailId = string.Empty;
        string strSMTPHost = string.Empty;
        string strSMTPPort = string.Empty;
        string strUserName = string.Empty;
        string strMailPass = string.Empty;

        System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage();

        try
        {
            strMailId = Convert.ToString(txtMailId.Text);
            strSMTPHost = Convert.ToString(txtIPAddress.Text);
            strSMTPPort = Convert.ToString(txtSMTPPort.Text);
            strUserName = Convert.ToString(txtUserName.Text);
            strMailPass = System.Configuration.ConfigurationManager.AppSettings.Get("MailAuthenticatePassword");
            System.Net.NetworkCredential mailAuthentication = new System.Net.NetworkCredential();

            System.Net.Mail.SmtpClient Client = new System.Net.Mail.SmtpClient(strSMTPHost, Convert.ToInt32(strSMTPPort));

            if (strUserName != string.Empty && strMailPass != string.Empty)
            {
                Client.UseDefaultCredentials = false;
                Client.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
                strMailPass = Cryptographys.Cryptography.Decrypt(strMailPass, "ENCRYPTION_KEY_PLACEHOLDER");
                mailAuthentication = new System.Net.NetworkCredential(strUserName, strMailPass);
                Client.Credentials = mailAuthentication;
                Client.EnableSsl = true;
            }

            message.IsBodyHtml = true;
            message.Subject = rm.GetString("Testemail_Subject", ci);
            message.Body = (rm.GetString("Testemail_Body", ci) + "<br/><br/> Regards <br/> TimeCheck");
            message.From = new System.Net.Mail.MailAddress(strMailId);
            // Recipients are split on ';' and empty parts skipped, so a;;b gives two addresses.
            char[] splitter = { ';' };

            string[] lstMailTo = Convert.ToString(txtEmailIDTest.Text).Split(splitter);

            foreach (string strMisMailID in lstMailTo)
            {
                if (strMisMailID != string.Empty)
                {
                    message.To.Add(strMisMailID);
                }
            }

            Client.Send(message);
            string strConnMessageAlert = "alert('Mail Send Successfully');";
            ClientScript.RegisterStartupScript(GetType(), "alertBox", strConnMessageAlert,true);
        }
        catch (Exception ex)
        {
            string strMessage = Convert.ToString(ex.Message);
            string strConnMessageAlert = "alert('Email sending failure :\"" + strMessage.Replace("\r", "").Replace("\n", "") + "\"');";
            ClientScript.RegisterStartupScript(GetType(), "alertBox", strConnMessageAlert, true);
        }
    }

    private void EmailTriggering3()//STARTTLS VERSION -LATEST
    {
        // Sends the test with an HTML alternate view of the same body while IsBodyHtml stays
        // unset. SSL follows the form radio, and the stored password is decrypted only when
        // authentication is on.
        string strMsg = string.Empty;

        System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage();

        System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient();
        System.Net.Mime.ContentType mimeType = new System.Net.Mime.ContentType("text/plain");
        System.Net.Mime.ContentType mimeHTMLType = new System.Net.Mime.ContentType("text/html");
        string strToAddress = string.Empty;

        System.Net.Mail.AlternateView htmlView = null;

        try
        {
            message.From = new System.Net.Mail.MailAddress(Convert.ToString(txtMailId.Text));
            message.To.Add(new System.Net.Mail.MailAddress(Convert.ToString(txtEmailIDTest.Text)));
            message.Subject = rm.GetString("Testemail_Subject", ci);
            message.Body = (rm.GetString("Testemail_Body", ci) + "<br/><br/> Regards <br/> TimeCheck");


            htmlView = System.Net.Mail.AlternateView.CreateAlternateViewFromString(message.Body, mimeHTMLType);
            message.AlternateViews.Add(htmlView);


            smtpClient.Host = Convert.ToString(txtIPAddress.Text);

            string strSmptHost = Convert.ToString(txtIPAddress.Text);
            string strSmptPort = Convert.ToString(txtSMTPPort.Text);
            string strSmptEnable = rbtnSSLYes.Checked == true ? "1" : "2";
            string strAthenLogIn = rbtnAuthenticationYes.Checked == true ? "1" : "0";
            string strMailAuthUser = Convert.ToString(txtUserName.Text);
            string strMailAuthPass = System.Configuration.ConfigurationManager.AppSettings.Get("MailAuthenticatePassword");

            if (strAthenLogIn == "1")
            {
                strMailAuthPass = Cryptographys.Cryptography.Decrypt(strMailAuthPass, "ENCRYPTION_KEY_PLACEHOLDER");
            }

            smtpClient.Port = Convert.ToInt32(strSmptPort);

            if (strSmptEnable == "1")
            {
                smtpClient.EnableSsl = true;
            }
            else
            {
                smtpClient.EnableSsl = false;
            }

            if (strAthenLogIn == "0")
            {
                smtpClient.UseDefaultCredentials = true;
            }
            else
            {
                smtpClient.UseDefaultCredentials = false;
            }

            if (strAthenLogIn == "1")
            {
                // The credential carries the host as its domain and is registered under five
                // schemes for the same host and port; the NTLM entry read back is that same
                // credential object.
                System.Net.NetworkCredential credentials = new System.Net.NetworkCredential(strMailAuthUser, strMailAuthPass, strSmptHost);      //- STARTTLS CHANGES
                System.Net.CredentialCache cache = new System.Net.CredentialCache();

                cache.Add(strSmptHost, Convert.ToInt32(strSmptPort), "Basic", credentials);
                cache.Add(strSmptHost, Convert.ToInt32(strSmptPort), "NTLM", credentials);
                cache.Add(strSmptHost, Convert.ToInt32(strSmptPort), "Digest", credentials);
                cache.Add(strSmptHost, Convert.ToInt32(strSmptPort), "Kerberos", credentials);
                cache.Add(strSmptHost, Convert.ToInt32(strSmptPort), "Negotiate", credentials);

                smtpClient.Credentials = cache.GetCredential(strSmptHost, Convert.ToInt32(strSmptPort), "NTLM");
            }

            // Network delivery is set explicitly before sending.
            smtpClient.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
            smtpClient.Send(message);

            string strConnMessageAlert = "alert('Mail Send Successfully');";
            ClientScript.RegisterStartupScript(GetType(), "alertBox", strConnMessageAlert, true);
        }
        catch (Exception ex)
        {
            // Unlike the other senders, failures are written into the response body rather than
            // shown as an alert.
            Response.Write(ex.ToString());
        }
    }//STARTTLS - LATEST
    #endregion
}
