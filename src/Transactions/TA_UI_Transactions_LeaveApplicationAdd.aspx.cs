/*
 * Handles the page that records a new leave, restricted holiday, Comp Off, ESI or LOP application
 * for one employee, then notifies approvers by email and SMS. Page_Load localizes the page, checks
 * rights and year settings, and fills the hidden fields that the client script and the save
 * handler read. On save, btn_add_Click checks days, balances, leave policy and clashes with
 * permissions, using PermissionStatusonShift and CheckRestrictedHolidayCount. It then inserts the
 * record, updates balances when the record is approved at once, and calls SendMail. Instance
 * fields carry values between these steps within one request only, so values needed across
 * postbacks live in ViewState or in controls.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Web;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Web.SessionState;
using System.Web.Configuration;
using System.Reflection;
using BusinessAccessLayer;

public partial class Transactions_TA_UI_Transactions_LeaveApplicationAdd : Base.BasePage, IRequiresSessionState
{
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();

    private DataSet dsCheckuser = new DataSet();
    /// <summary>
    /// Rebuilt on every load from the session language in Page_Load, so each GetString call in this
    /// class, including those in SendMail and the save alerts, depends on Page_Load having run
    /// first in the same request.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo objCultureInfo;
    EmployeeEventData objEmployeeEventData = new EmployeeEventData();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    LeaveEventData objLeaveEventData = new LeaveEventData();
    PermissionEventData objPermissionEventData = new PermissionEventData();
    HolidayEventData objHoliday = new HolidayEventData();
    SMSNotification objsms = new SMSNotification();
    cls_Common objClassCommon = new cls_Common();

    /// <summary>
    /// Gate for saving. At 0 the insert block near the end of btn_add_Click runs; at -1 it returns
    /// without saving. The checks in btn_add_Click set it, and CheckRestrictedHolidayCount can set
    /// it to -1 even after the holiday date checks passed.
    /// </summary>
    private int intInsertFlag = 0;
    private int intHalfDayCount = 0;
    DataSet dsLeaveType = new DataSet();
    DataSet dsRemainingDays = new DataSet();
    DataSet dsLeaveApplication = new DataSet();
    DataSet dsLeavePolicyDetails = new DataSet();
    /// <summary>
    /// 0 when the current-year radio button is checked and 1 for the successive-year button. It is
    /// passed unchanged to InsertLeaveApplication.
    /// </summary>
    private int intSuccessiveyear = 0;
    DataSet dsSpellCount = new DataSet();
    DataSet dsEmployeeDetails = new DataSet();
    DataSet dsMaxNoOfLeaves = new DataSet();
    DataSet dsEmailIdOfSanctionAuthority = new DataSet();
    DataSet dsEmailIdOfReportingTo = new DataSet();
    string strApplicationDate;
    string strTypeOfLeave;
    string strFromDate;
    string strToDate;
    string strSessionFrom;
    string strSessionTo;
    string strReason;
    string strEmailIdReportingTo;
    string strEmailIdSanctioningAuthority;
    string strEmployeeName;
    string strEmployeeCodeId;
    string strEmpFirstName;
    string strEmpLastName;
    string gstrDateFormat;
    int intEmployeeId;
    int intLeaveTypeId;
    int gintCount;
    /// <summary>
    /// Both flags start true on each request. SendMail clears blnCheckEmail when sending throws,
    /// and the SMS block clears blnCheckSMS on a failed send or a missing mobile number. Together
    /// they pick which saved message the user sees.
    /// </summary>
    bool blnCheckEmail = true;
    bool blnCheckSMS = true;
    DataSet dsYear = new DataSet();
    DataSet dsHolidayDetails = new DataSet();
    /// <summary>
    /// Holds the successive-year setting loaded in Page_Load. The SMS block in btn_add_Click
    /// declares its own local ds, which hides this field inside that block.
    /// </summary>
    DataSet ds = new DataSet();
    int intStartYear;
    int intEndYear;
    DateTime dtCurrentDate;
    string strFromDateTime;
    string strToDateTime;
    /// <summary>
    /// Computed in btn_add_Click from the dates and sessions. The same value is checked against the
    /// balance and the policy limits, stored by the insert, and shown in the email and SMS.
    /// </summary>
    double dblNumberOfDaysApplied;
    /// <summary>
    /// Despite its name, this field holds the days still available for the chosen type. For a
    /// Restricted Holiday that is the maximum minus the days taken; otherwise it is the
    /// NumberOfDays returned by the remaining-days query.
    /// </summary>
    double dblNoOfDaysTaken;
    double dblTotalDays;
    /// <summary>
    /// Set from the insert result. The failure log in SendMail reads this field rather than its own
    /// id parameter, and the caller sets both to the same value before calling.
    /// </summary>
    int intLeaveApplicationId = 0;
    int LevelID;
    string strlevelName;

    /// <summary>
    /// The status returned by the insert. It goes into the email subject, the approval link and the
    /// choice of SMS template.
    /// </summary>
    string LeaveApplicationStatus = string.Empty;

    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page's load runs before anything here reads the session or builds scripts.
        base.Page_Load(sender, e);

        // The role menu is set up only on the first request, not on postbacks.
        if (!Page.IsPostBack)
        {
            // Added for Role Management
            objClassCommon.menu("LeaveTransaction", "22");
        }
        // To get language from session.
        string sLanguage;
        // The session language is used as the base name of the resource set loaded from
        // App_GlobalResources. Every localized text on this page comes from that set.
        sLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);

        // Create an instance of ResourceManager.
        rm = new ResourceManager(sLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));

        // Take the culture of the current thread.
        objCultureInfo = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        string strScript1 = "";


        // Passes localized alert texts to client functions so the browser-side checks alert in the
        // active language. Each text is placed between single quotes exactly as the resource
        // returns it.
        strScript1 += "<script language='javascript'>";



        strScript1 = strScript1 + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", objCultureInfo) + "');";
        strScript1 = strScript1 + "SelectEmployee('" + rm.GetString("Alert_SelectanEmployee", objCultureInfo) + "');";
        strScript1 = strScript1 + "Emp('" + rm.GetString("Alert_Norecordsfound", objCultureInfo) + "','" + rm.GetString("Alert_Errorinretrivingdetails", objCultureInfo) + "','" + rm.GetString("Select", objCultureInfo) + "','" + rm.GetString("Employee_Others", objCultureInfo) + "');";
        strScript1 = strScript1 + "SetAlertMessages('" + rm.GetString("Alert_LeaveType", objCultureInfo) + "','" + rm.GetString("Alert_LeaveRestictHoliday", objCultureInfo) + "','" + rm.GetString("Alert_Fromdate", objCultureInfo) + "','" + rm.GetString("Alert_ToDate", objCultureInfo) + "','" + rm.GetString("Alert_FromSession", objCultureInfo) + "','" + rm.GetString("Alert_ToSession", objCultureInfo) + "','" + rm.GetString("Alert_FillReasons", objCultureInfo) + "','" + rm.GetString("Alert_DayEmpty", objCultureInfo) + "','" + rm.GetString("Alert_DaysZero", objCultureInfo) + "','" + rm.GetString("Alert_RemainingZero", objCultureInfo) + "','" + rm.GetString("Alert_DaysNotExceed", objCultureInfo) + "','" + rm.GetString("InvalidApplicationDate", objCultureInfo) + "','" + rm.GetString("Alert_ConfirmSave", objCultureInfo) + "','" + rm.GetString("Alert_CompOffDaysNotExceed", objCultureInfo) + "');";
        strScript1 = strScript1 + "SetAlertMessagesAjax_Leave('" + rm.GetString("Alert_Selectvalidfromsessionandtosession", objCultureInfo) + "','" + rm.GetString("Alert_Halfdayisnotallowed", objCultureInfo) + "','" + rm.GetString("Master_Holiday_Select_Valid_Year", objCultureInfo) + "','" + rm.GetString("Alert_LeaveFromDateshouldnotbegreaterthanLeaveToDate", objCultureInfo) + "','" + rm.GetString("Alert_Leaveshouldnotbeappliedbeforedateofjoining", objCultureInfo) + "','" + rm.GetString("Alert_NoLeavePolicyexistsforthisLeaveFromDateorToDate", objCultureInfo) + "','" + rm.GetString("Alert_Leaveshouldbeappliedapplicableafterdays", objCultureInfo) + "','" + rm.GetString("Alert_YouareselectingHoliday", objCultureInfo) + "','" + rm.GetString("Alert_YouareselectingWeeklyOffinFromdate", objCultureInfo) + "','" + rm.GetString("Alert_YouareselectingWeeklyOffinTodate", objCultureInfo) + "','" + rm.GetString("Alert_YouareselectingWeeklyOff", objCultureInfo) + "','" + rm.GetString("Alert_LeaveApplicationcannotberaisedduringWeeklyOffGlobalHoliday", objCultureInfo) + "','" + rm.GetString("Alert_SelectLeaveandLeaveTypeId", objCultureInfo) + "','" + rm.GetString("Alert_Shiftnotallocated", objCultureInfo) + "','" + rm.GetString("ALert_SelectValidFromDateandToDate", objCultureInfo) + "','" + rm.GetString("Alert_YouhavechoosedafterweeklyOffOneDayAdded", objCultureInfo) + "','" + rm.GetString("ALert_YouhavechoosedBeforeweeklyOffOneDayAdded", objCultureInfo) + "','" + rm.GetString("Alert_YouhaveselectedInterveningweeklyOffGlobalHoliday", objCultureInfo) + "','" + rm.GetString("Alert_DayDeducted", objCultureInfo) + "','" + rm.GetString("Alert_Dayincluded", objCultureInfo) + "','" + rm.GetString("Alert_SelectanEmployee", objCultureInfo) + "','" + rm.GetString("Alert_LOPnotdefined", objCultureInfo) + "','" + rm.GetString("Alert_RestrictedHolidaynotdefined", objCultureInfo) + "','" + rm.GetString("Alert_LeavePolicynotdefined", objCultureInfo) + "','" + rm.GetString("Select_leavefrom_and_todate", objCultureInfo) + "','" + rm.GetString("Alert_Selectleavefromdate", objCultureInfo) + "','" + rm.GetString("Alert_Selectleavetodate", objCultureInfo) + "','" + rm.GetString("Alert_Theleavedurationcrossestheleavepolicy", objCultureInfo) + "');";

        strScript1 = strScript1 + "SetAlertCheckDate('" + rm.GetString("Alert_Validdatemonthfourdigit", objCultureInfo) + "','" + rm.GetString("Alert_Invalidyearentry", objCultureInfo) + "','" + rm.GetString("ExceedsSuccessiveDays", objCultureInfo) + "','" + rm.GetString("Alert_Invalidmonthentry", objCultureInfo) + "','" + rm.GetString("Alert_Invaliddateentry", objCultureInfo) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", objCultureInfo) + "','" + rm.GetString("Alert_Entertime", objCultureInfo) + "','" + rm.GetString("Alert_Invalidvalueforhours", objCultureInfo) + "','" + rm.GetString("Alert_Invalidvalueforminites", objCultureInfo) + "','" + rm.GetString("Alert_Invalidtimeformat1", objCultureInfo) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", objCultureInfo) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", objCultureInfo) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", objCultureInfo) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", objCultureInfo) + "','" + rm.GetString("Alert_Invalidvalueforhours", objCultureInfo) + "','" + rm.GetString("Alert_Invalidvalueforminites", objCultureInfo) + "');";




        strScript1 += "</script>";
        // Registered under the key SetAlertMessages, so a second registration with that key in the
        // same request would be ignored.
        Page.RegisterStartupScript("SetAlertMessages", strScript1);

        // Must follow the creation of rm and objCultureInfo above, because LoadStrings reads both.
        LoadStrings(objCultureInfo);

        // Redirects away when the user group lacks the add right. Response.Redirect ends the
        // request, so the rest of the load then does not run.
        UserRights();


        dsYear = objClassCommon.GetYearsetting();
        // Without a year-settings row, the page shows an alert and sends the browser to the year
        // setting page. Server-side processing still continues, and ViewState keeps no year id.
        if (dsYear.Tables[0].Rows.Count <= 0)
        {
            string Script = "";
            Script += "<script language='javascript'>";
            Script = Script + "alert('" + rm.GetString("Alert_DefineYearSettinginOrganizationSettings", objCultureInfo) + "');location.replace('../Organization Settings/Organization_YearSetting.aspx')";
            Script += "</script>";
            Page.RegisterStartupScript("AlertLeavePolicyYear", Script);
        }
        else
        {
            // YearSettings_Id is kept in ViewState. btn_add_Click reads it for the remaining-days
            // queries and the holiday lookup.
            intStartYear = Convert.ToInt32(dsYear.Tables[0].Rows[0]["StartYear"]);
            intEndYear = Convert.ToInt32(dsYear.Tables[0].Rows[0]["EndYear"]);
            ViewState["YearSettings_Id"] = Convert.ToString(dsYear.Tables[0].Rows[0]["YearSettings_Id"]);
            dsYear.Dispose();
        }

        // The input date format for client-side date parsing.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]) ;

        ListItem li1 = new ListItem();
        li1.Value = "-Select-";
        li1.Text = rm.GetString("Select", objCultureInfo);

         // Today's date shown in the session display format. btn_add_Click converts this label
         // text back into the application date, so the label is the source of that value.
         dtCurrentDate = Convert.ToDateTime(DateTime.Today.Date.ToShortDateString());
         lblLeaveApplicationDateData.Text = dtCurrentDate.ToString(Session["MDateFormat"].ToString());

         // Redirects to the login page when the session has no user or an empty one.
         if (Session["User"] == null)
         {
             Response.Redirect("../index.aspx");
         }
         else if (Convert.ToString(Session["User"]) == "")
         {
             Response.Redirect("../index.aspx");
         }

         // Both client divs are hidden on every load, including postbacks.
         Page.RegisterStartupScript("HideBorrow", "<script>hidedivBorrow();</script>");
         Page.RegisterStartupScript("hideLeaveProcess", "<script>hidedivLeaveProcess();</script>");

         // The successive-year setting decides whether the successive-year radio button is
         // enabled. Its first column is copied into hdnSuccessiveYear for the client.
         ds = objClassCommon.GetSuccessiveYearsetting();
         hdnApplicationYear.Value = Convert.ToString(ViewState["YearSettings_Id"]);


         // SuperAdmin users, and any user whose IndividualUsers flag is not "True", get the admin
         // view. In that view hdnEmployeeId is not filled here, so the save handler alerts until
         // an employee has been chosen on the client.
         if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["IndividualUsers"]) != "True")
         {
             divEmployees.Visible = false;
             divAdmin.Visible = true;

             if (ds.Tables.Count > 0)
             {
                 if (ds.Tables[0].Rows.Count > 0)
                 {
                     hdnSuccessiveYear.Value = Convert.ToString(ds.Tables[0].Rows[0][0]);
                     rbtnSuccessiveYear.Enabled = true;
                 }
                 else
                 {
                     rbtnSuccessiveYear.Enabled = false;
                 }
             }
         }
         else
         {
             // The employee view applies to the logged-in user only. The employee id comes from
             // the session, and the quota window opens for that employee.
             divEmployees.Visible = true;
             divAdmin.Visible = false;
             if (ds.Tables.Count > 0)
             {
                 if (ds.Tables[0].Rows.Count > 0)
                 {
                     hdnSuccessiveYear.Value = Convert.ToString(ds.Tables[0].Rows[0][0]);
                     // On a postback the checked radio button decides which hidden field is
                     // refreshed. Both fields hold the same values already set above.
                     if (rbtnCurrentYear.Checked == true)
                     {
                         hdnApplicationYear.Value = Convert.ToString(ViewState["YearSettings_Id"]);
                     }
                     else if (rbtnSuccessiveYear.Checked == true)
                     {
                         hdnSuccessiveYear.Value = Convert.ToString(ds.Tables[0].Rows[0][0]);
                     }

                     rbtnSuccessiveYear.Enabled = true;
                 }
                 else
                 {
                     rbtnSuccessiveYear.Enabled = false;
                 }
             }
             else
             {
                 rbtnSuccessiveYear.Enabled = false;
             }
            // GetEmployeeName must run before the quota script below, because it sets
            // intEmployeeId, which the script embeds.
            hdnEmployeeId.Value = Convert.ToString(Session["EmpAutoId"]);

            GetEmployeeName();

             string Script = "";
             Script += "<script language='javascript'>";
             // This script uses the same key as the missing-year alert. When that alert was
             // registered in this request, this script is not added.
             Script = Script + "OpenWindowLeaveQuota(" + intEmployeeId + ");";
             Script += "</script>";
             Page.RegisterStartupScript("AlertLeavePolicyYear", Script);
         }

    btnAdd.Focus();
    }
    /// <summary>
    /// Fills the employee id and name labels for the logged-in user and sets intEmployeeId from
    /// EmpAutoId. It redirects to the login page when the session has no user. When the employee
    /// query returns no row, the name label keeps its current text.
    /// </summary>
    public void GetEmployeeName()
    {
        if (Session["user"] == null || Convert.ToString(Session["user"]) == "")
        {
            Response.Redirect("../Index.aspx");

        }
        else
        {
            lblEmployeeIdData.Text = Convert.ToString(Session["EmployeeCodeId"]);
            hfEmployeeCode.Value = Convert.ToString(Session["EmployeeCodeId"]);
            intEmployeeId = Convert.ToInt32(Session["EmpAutoId"]);

            DataSet dsGetEmpName = new DataSet();

            dsGetEmpName = objEmployeeEventData.Select_EmployeeDetailsNewbyId(intEmployeeId);
            if (dsGetEmpName.Tables[0].Rows.Count > 0)
            {
                strEmpFirstName = Convert.ToString(dsGetEmpName.Tables[0].Rows[0]["Employee_FirstName"]);
                strEmpLastName = Convert.ToString(dsGetEmpName.Tables[0].Rows[0]["Employee_LastName"]);
                lblEmployeeNameData.Text = strEmpFirstName + " " + strEmpLastName;
            }

        }
    }

    /// <summary>
    /// Save handler. It runs the checks in order: employee and type eligibility, days applied,
    /// remaining balance, leave policy or restricted-holiday range, clashes with permissions, and
    /// duplicates. Then it decides the approval status, inserts, updates balances when the record
    /// is approved, and sends email and SMS. Each failed check registers an alert and stops without
    /// saving.
    /// </summary>
    protected void btn_add_Click(object sender, EventArgs e)//On button save click
    {
        // The server validators (CompareDate, CompareCurrentdate, CompareTodate) have already run
        // by this point. The handler does nothing while any of them is invalid.
        if (Page.IsValid)
        {


            string strHostPath = Request.Url.Scheme + "://" + Request.Url.Host;


        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        
            // Each date goes from the session display format through DateConvertion, then
            // DateTime.Parse, then back to the server's short date string. All three dates are
            // normalized the same way, so later string comparisons such as strFromDate ==
            // strToDate and the DateTime.Parse calls agree.
            strApplicationDate = objClassCommon.DateConvertion(gstrDateFormat, lblLeaveApplicationDateData.Text);
            strApplicationDate=DateTime.Parse( strApplicationDate).ToShortDateString();
            strFromDate = objClassCommon.DateConvertion(gstrDateFormat, txtFromDate.Text);
            strFromDate = DateTime.Parse(strFromDate).ToShortDateString();
            strToDate = objClassCommon.DateConvertion(gstrDateFormat, txtToDate.Text);
            strToDate = DateTime.Parse(strToDate).ToShortDateString();
            // Later checks compare these values with the literal texts "First half" and "Second
            // half".
            strSessionFrom = ddl_SessionFrom.SelectedValue;
            strSessionTo = ddl_SessionTo.SelectedValue;
            int fromYear = DateTime.Parse(strFromDate).Year, toYear = DateTime.Parse(strToDate).Year;



            if (rbtnCurrentYear.Checked == true)
            {
                intSuccessiveyear = 0;
            }
            else
                if (rbtnSuccessiveYear.Checked == true)
                {
                    intSuccessiveyear = 1;
                }



            // An empty hidden employee id means no employee was chosen in the admin view. Nothing
            // is saved.
            if (hdnEmployeeId.Value == "")
            {
                intInsertFlag = -1;
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SelectanEmployee", objCultureInfo) + "');", true);
                ddl_Type.SelectedIndex = 0;
            }
            else
            {
                //To Get Employee mail id
                dsEmployeeDetails = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(hdnEmployeeId.Value));

                // The first row supplies the name, code and level used in email and SMS, and the
                // CompOff_Eligible and ESI_Eligible flags checked next. Without a row the save
                // stops.
                if (dsEmployeeDetails.Tables[0].Rows.Count > 0)
                {


                    strEmpFirstName = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Employee_FirstName"]);
                    strEmpLastName = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Employee_LastName"]);
                    strEmployeeCodeId = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Employee_Code_Id"]);
                    strEmployeeName = strEmpFirstName + " " + strEmpLastName;
                    strlevelName = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["levelName"]);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("lblSelectEmployee", objCultureInfo) + "');", true);
                    ddl_Type.SelectedIndex = 0;

                    return;
                }
                // Type rules. Comp Off and ESI require the matching eligibility flag to be
                // non-zero. When ddl_LeaveType is "Others", no further check is made. Every other
                // type needs a leave type id in hdnTxtLeaveTypeId, which is set on the client.
                if (ddl_Type.SelectedValue == "Comp Off")
                {
                    if (Convert.ToInt32(dsEmployeeDetails.Tables[0].Rows[0]["CompOff_Eligible"]) == 0)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_NoCompOff", objCultureInfo) + "');", true);
                        intInsertFlag = -1;
                        ddl_Type.SelectedIndex = 0;

                        return;
                    }
                }
                else if (ddl_LeaveType.SelectedValue == "Others") //Other Leaves - not added in input validation
                {
                    
                }
                else if (ddl_Type.SelectedValue == "ESI")
                {
                    if (Convert.ToInt32(dsEmployeeDetails.Tables[0].Rows[0]["ESI_Eligible"]) == 0)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_NoESI", objCultureInfo) + "');", true);
                        intInsertFlag = -1;
                        ddl_Type.SelectedIndex = 0;
                        return;
                    }
                }
                else
                {
                    if (hdnTxtLeaveTypeId.Value == "")
                    {
                 
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_SelLeaveType", objCultureInfo) + "');", true);
                        intInsertFlag = -1;
                        ddl_Type.SelectedIndex = 0;
                        return;
                    }
                }

                // The days applied, counted as the page's script shows them: the days from the from date to the to date, less half a day for a from date in its second half or a to date in its first half.
                dblNumberOfDaysApplied = (DateTime.Parse(strToDate) - DateTime.Parse(strFromDate)).TotalDays + 1 - (strSessionFrom == "Second half" ? 0.5 : 0) - (strSessionTo == "First half" ? 0.5 : 0);
                // Worked example: from the 1st to the 3rd, with the from session "Second half" and
                // the to session "First half", gives 2 + 1 - 0.5 - 0.5 = 2 days. A single day from
                // "Second half" to "First half" gives 0, which is rejected here. After this alert
                // nothing else in the handler runs.
                if (dblNumberOfDaysApplied <= 0)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_DaysShouldGreater", objCultureInfo) + "');", true);
                    intInsertFlag = -1;
                    ddl_Type.SelectedIndex = 0;
                }
                else
                {

                    //Check wheteher number of days applied is greater than number of days remaining
                    if (ddl_Type.SelectedValue != "Comp Off" && ddl_Type.SelectedValue != "ESI")
                    {
             
                        // The days remaining, from the business methods of the page's remaining-days answers (AjaxRemainingNoOfLeaves, AjaxRemainingNoOfLOPDays, AjaxRemainingNoOfHolidays) for the page's year.
                        int intYearSettingsId = Convert.ToInt32(ViewState["YearSettings_Id"]);
                        // Restricted Holiday balance is the year's RetrictedHolidays maximum minus
                        // HolidaysTaken for this employee and type. For example, 3 allowed and 1
                        // taken leaves 2.
                        if (ddl_Type.SelectedValue == "Restricted Holiday")
                        {
                            dblNoOfDaysTaken = Convert.ToDouble(objLeaveApplicationEventData.GetMaximumNoOfHolidays(intYearSettingsId).Tables[0].Rows[0]["RetrictedHolidays"]) - Convert.ToDouble(objLeaveApplicationEventData.GetNumberOfHolidaysTaken(Convert.ToInt32(hdnEmployeeId.Value), Convert.ToInt32(hdnTxtLeaveTypeId.Value), intYearSettingsId).Tables[0].Rows[0]["HolidaysTaken"]);
                        }
                        else
                        {
                            // LOP asks for the remaining days for the requested dates; other types
                            // ask for the year's remaining leave. When the query returns no row,
                            // the balance counts as 0, so any positive request then fails the next
                            // check.
                            dsRemainingDays = ddl_Type.SelectedValue == "LOP" ? objLeaveApplicationEventData.GetRemainingNoOfLOP(Convert.ToInt32(hdnEmployeeId.Value), Convert.ToInt32(hdnTxtLeaveTypeId.Value), strFromDate, strToDate, intYearSettingsId) : objLeaveApplicationEventData.GetRemainingNumberOfLeavesForLeaveApplication(Convert.ToInt32(hdnEmployeeId.Value), Convert.ToInt32(hdnTxtLeaveTypeId.Value), intYearSettingsId);
                            dblNoOfDaysTaken = dsRemainingDays.Tables[0].Rows.Count > 0 ? Convert.ToDouble(dsRemainingDays.Tables[0].Rows[0]["NumberOfDays"]) : 0;
                        }


                        // Example: 1.5 days remaining and 2 applied gives -0.5, so the save stops.
                        // With 2 remaining and 2 applied the difference is 0 and the application
                        // continues.
                        if ((dblNoOfDaysTaken - dblNumberOfDaysApplied) < 0)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_NoOfdayslessToRemining", objCultureInfo) + "');", true);
                            intInsertFlag = -1;
                            return;
                        }
                        else
                        {
                            dblTotalDays = dblNoOfDaysTaken - dblNumberOfDaysApplied;
                        }


                        //Leave policy checks for all types except Restricted Holidays
                        if (ddl_Type.SelectedValue != "Restricted Holiday")
                        {
                            if ((dblNoOfDaysTaken - dblNumberOfDaysApplied) >= 0)
                            {
                                // The policy row is looked up for the employee, the leave type and
                                // the requested dates. The spell count is how many spells of this
                                // type the employee already has. Both are read below.
                                dsLeavePolicyDetails = objLeaveApplicationEventData.GetLeavePolicyDetailsLeaveApplication(Convert.ToInt32(hdnEmployeeId.Value), Convert.ToInt32(hdnTxtLeaveTypeId.Value), DateTime.Parse(strFromDate), DateTime.Parse(strToDate));
                                dsSpellCount = objLeaveApplicationEventData.GetSpellCountByLeaveType(Convert.ToInt32(hdnEmployeeId.Value), Convert.ToInt32(hdnTxtLeaveTypeId.Value));

                                if (dsLeavePolicyDetails.Tables[0].Rows.Count > 0)
                                {

                                    //Compare w.r.t maximum no of leaves that can be applied by an employee

                                    if (Convert.ToInt32(dsLeavePolicyDetails.Tables[0].Rows[0]["MaxDays_Avail"]) != 0)
                                    {
                                        // Reached only when MaxDays_Avail is non-zero; a zero
                                        // means no maximum. For example, a maximum of 5 accepts 5
                                        // days and rejects 5.5.
                                        if (dblNumberOfDaysApplied <= Convert.ToDouble(dsLeavePolicyDetails.Tables[0].Rows[0]["MaxDays_Avail"]))
                                        {
                                            intInsertFlag = 0;
                                        }
                                        else
                                        {
                                            intInsertFlag = -1;
                                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_Maxdaysexceed", objCultureInfo) + "');", true);
                                            ddl_Type.SelectedIndex = 0;
                                            return;
                                        }
                                    }
                                    // The minimum applies only when MinDays_Avail is present and
                                    // not "0". For example, a minimum of 2 rejects a 1.5-day
                                    // request.
                                    if (dsLeavePolicyDetails.Tables[0].Rows[0]["MinDays_Avail"] != DBNull.Value && Convert.ToString(dsLeavePolicyDetails.Tables[0].Rows[0]["MinDays_Avail"]) != String.Empty && Convert.ToString(dsLeavePolicyDetails.Tables[0].Rows[0]["MinDays_Avail"]) != "0")
                                    {
                                        if (dblNumberOfDaysApplied >= Convert.ToDouble(dsLeavePolicyDetails.Tables[0].Rows[0]["MinDays_Avail"]))
                                        {
                                            intInsertFlag = 0;
                                        }
                                        else
                                        {
                                            intInsertFlag = -1;
                                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_MinDayslimit", objCultureInfo) + "');", true);
                                            ddl_Type.SelectedIndex = 0;
                                            return;
                                        }
                                    }

                                    // A non-zero Spells value is a limit the existing spell count
                                    // must stay strictly below. With Spells 3, a count of 2 passes
                                    // and a count of 3 is rejected.
                                    if (Convert.ToInt32(dsLeavePolicyDetails.Tables[0].Rows[0]["Spells"]) != 0)
                                    {
                                        if (Convert.ToInt32(dsSpellCount.Tables[0].Rows[0]["SpellCount"]) < Convert.ToInt32(dsLeavePolicyDetails.Tables[0].Rows[0]["Spells"]))
                                        {
                                        }
                                        else
                                        {
                                            intInsertFlag = -1;
                                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_exceedSpell", objCultureInfo) + "');", true);
                                            ddl_Type.SelectedIndex = 0;
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        intInsertFlag = 0;
                                    }
                                }
                                else
                                {
                                    // No policy row covering these dates for this type means the
                                    // leave cannot be saved.
                                    intInsertFlag = -1;
                                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_NoPolicyLeave", objCultureInfo) + "');", true);
                                    ddl_Type.SelectedIndex = 0;
                                    return;
                                }
                                
                            }
                            else
                            {
                                intInsertFlag = -1;
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_exceedLeave", objCultureInfo) + "');", true);
                                ddl_Type.SelectedIndex = 0;
                               
                            }
                            
                        }
                        else if (ddl_Type.SelectedIndex == 2) //Restricted Holidays - Count Check
                        {
                            // Index 2 of ddl_Type is the Restricted Holiday item, in the item
                            // order set in LoadStrings. Changing that order changes which branch
                            // runs here.
                            int HolidayTypeID = Convert.ToInt32(hdnTxtLeaveTypeId.Value);

                            string HolidayName = string.Empty;

                            // The holiday is looked up by the chosen type id, an empty name and
                            // the page's year.
                            dsHolidayDetails = objHoliday.SelectHolidayDetailsById(HolidayTypeID, HolidayName,Convert .ToInt32(ViewState["YearSettings_Id"]));

                            // When no holiday row comes back, nothing in this branch changes
                            // intInsertFlag. The save then continues with its current value.
                            if (dsHolidayDetails.Tables[0].Rows.Count > 0)
                            {
                                string HolidayFromDate = Convert.ToString(dsHolidayDetails.Tables[0].Rows[0]["Holiday_FromDate"]);
                                string HolidayToDate = Convert.ToString(dsHolidayDetails.Tables[0].Rows[0]["Holiday_ToDate"]);

                                // Both the from and to dates must fall inside the holiday's
                                // inclusive date range. A range only partly inside the holiday
                                // gets the to-date message; a from date outside it gets the
                                // valid-holiday message.
                                if (DateTime.Parse(strFromDate) >= DateTime.Parse(HolidayFromDate) && DateTime.Parse(strFromDate) <= DateTime.Parse(HolidayToDate))
                                {
                                    if (DateTime.Parse(strToDate) >= DateTime.Parse(HolidayFromDate) && DateTime.Parse(strToDate) <= DateTime.Parse(HolidayToDate))
                                    {

                                        if ((dblNoOfDaysTaken - dblNumberOfDaysApplied) >= 0)
                                        {
                                            intInsertFlag = 0;

                                            // Runs only after the range and balance checks pass.
                                            // It can still block the save when this holiday has
                                            // already been applied for.
                                            CheckRestrictedHolidayCount();
                                        }
                                        else
                                        {
                                            intInsertFlag = -1;
                                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_exceedRestrictHoliday", objCultureInfo) + "');", true);
                                        }

                                    }
                                    else
                                    {
                                        intInsertFlag = -1;
                                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_SelectHolidayToDate", objCultureInfo) + "');", true);
                                    }
                                }
                                else
                                {
                                    intInsertFlag = -1;
                                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_SelectValidHoliday", objCultureInfo) + "');", true);
                                }

                            }
                        }
                    }
                    //Check whether Leaves are applied already or not
                    int intLeaveFlag = 0;
                    DataSet dsLeaveFlag = new DataSet();
                    DataSet dsLeaveFlags = new DataSet();
                    DataSet dsLeaveFlagss = new DataSet();
                    DateTime dtLeavePermissionDate = new DateTime();
                    DateTime dtLeaveFromtime = new DateTime();
                    DateTime dtLeaveTotime = new DateTime();
                    string strLvShiftStatus = string.Empty;
                    int intLvShiftId;


                    DataSet dsPermissionperiod = new DataSet();

                    // The employee's permission policy. Its PermissionBeforeLeave and
                    // PermissionAfterLeave flags decide which of the two clash checks below run.
                    dsPermissionperiod = objPermissionEventData.GetMaxNoOfHours_ByLeavePolicy(Convert.ToInt32(hdnEmployeeId.Value));
                                
                    
                        if (dsPermissionperiod.Tables[0].Rows.Count > 0)
                    {

                        // The bit column is compared through its string form, so only a stored
                        // false (text "False") turns this check on.
                        if (Convert.ToString(dsPermissionperiod.Tables[0].Rows[0]["PermissionBeforeLeave"]) == "False")
                        {

                            // Looks for a permission linked to the leave dates in the
                            // "LeaveAfterPermission" sense. Only the first returned row is
                            // examined.
                            dsLeaveFlag = objLeaveApplicationEventData.CheckLeaveBeforeAfterWithPermission(DateTime.Parse(strFromDate).ToShortDateString(), DateTime.Parse(strToDate).ToShortDateString(), "LeaveAfterPermission", Convert.ToInt32(hdnEmployeeId.Value));


                            if (dsLeaveFlag.Tables.Count > 0)
                            {
                                if (dsLeaveFlag.Tables[0].Rows.Count > 0)
                                {
                                    dtLeavePermissionDate = Convert.ToDateTime(dsLeaveFlag.Tables[0].Rows[0]["permission_Date"]);
                                    dtLeaveFromtime = Convert.ToDateTime(dsLeaveFlag.Tables[0].Rows[0]["Permission_FromTime"]);
                                    dtLeaveTotime = Convert.ToDateTime(dsLeaveFlag.Tables[0].Rows[0]["Permission_ToTime"]);

                                    // The shift for the permission date is found from the employee
                                    // code and the date's parts. The first cell of the first row
                                    // is taken as the shift id, so a row must exist.
                                    dsLeaveFlags = objPermissionEventData.GetShiftID(strEmployeeCodeId, dtLeavePermissionDate.Year, dtLeavePermissionDate.Month, dtLeavePermissionDate.Day);
                                    intLvShiftId = Convert.ToInt32(dsLeaveFlags.Tables[0].Rows[0][0]);

                                    string strDate = dtLeavePermissionDate.ToShortDateString();

                                    strLvShiftStatus = PermissionStatusonShift(strDate, intLvShiftId, dtLeaveFromtime, dtLeaveTotime);

                                    // If the permission is not wholly in the shift's first half
                                    // (including the case where it fits neither half), a leave
                                    // starting in the first half is rejected.
                                    if (strLvShiftStatus != "First Half")
                                    {
                                        if (Convert.ToString(ddl_SessionFrom.SelectedValue) == "First half")
                                        {
                                            Message(rm.GetString("Msg_LeaveAfterPermission", objCultureInfo));
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                        // This check runs separately from the one above. Both can apply when both
                        // policy flags are "False".
                        if (dsPermissionperiod.Tables[0].Rows.Count > 0)
                        {

                            if (Convert.ToString(dsPermissionperiod.Tables[0].Rows[0]["PermissionAfterLeave"]) == "False")
                            {
                                dsLeaveFlag = objLeaveApplicationEventData.CheckLeaveBeforeAfterWithPermission(DateTime.Parse(strFromDate).ToShortDateString(), DateTime.Parse(strToDate).ToShortDateString(), "LeaveBeforePermission", Convert.ToInt32(hdnEmployeeId.Value));

                                if (dsLeaveFlag.Tables.Count > 0)
                                {
                                    if (dsLeaveFlag.Tables[0].Rows.Count > 0)
                                    {

                                        dtLeavePermissionDate = Convert.ToDateTime(dsLeaveFlag.Tables[0].Rows[0]["permission_Date"]);
                                        dtLeaveFromtime = Convert.ToDateTime(dsLeaveFlag.Tables[0].Rows[0]["Permission_FromTime"]);
                                        dtLeaveTotime = Convert.ToDateTime(dsLeaveFlag.Tables[0].Rows[0]["Permission_ToTime"]);

                                        dsLeaveFlags = objPermissionEventData.GetShiftID(strEmployeeCodeId, dtLeavePermissionDate.Year, dtLeavePermissionDate.Month, dtLeavePermissionDate.Day);
                                        intLvShiftId = Convert.ToInt32(dsLeaveFlags.Tables[0].Rows[0][0]);

                                        string strDate = dtLeavePermissionDate.ToShortDateString();

                                        strLvShiftStatus = PermissionStatusonShift(strDate, intLvShiftId, dtLeaveFromtime, dtLeaveTotime);

                                        // When the permission lies in the first half, the leave
                                        // must end in a first half. A one-day leave must run from
                                        // "First half" to "First half"; a longer leave must have
                                        // its to session set to "First half".
                                        if (strLvShiftStatus == "First Half")
                                        {

                                            // This string comparison works because both dates were
                                            // normalized to the same short date format at the
                                            // start of the handler.
                                            if (strFromDate == strToDate)
                                            {

                                                if (Convert.ToString(ddl_SessionFrom.SelectedValue) == "First half" && Convert.ToString(ddl_SessionTo.SelectedValue) == "First half")
                                                {
                                                }
                                                else
                                                {
                                                    Message(rm.GetString("Msg_LeaveBeforePermission", objCultureInfo));
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                if (Convert.ToString(ddl_SessionTo.SelectedValue) != "First half")
                                                {
                                                    Message(rm.GetString("Msg_LeaveBeforePermission", objCultureInfo));
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        DataSet dsPermpolicyflag = new DataSet();
                        // Any permission falling on the leave dates blocks the save, whatever the
                        // policy flags say.
                        dsPermpolicyflag = objLeaveApplicationEventData.CheckLeaveBeforeAfterWithPermission(DateTime.Parse(strFromDate).ToShortDateString(), DateTime.Parse(strToDate).ToShortDateString(), "LeaveOnPermission", Convert.ToInt32(hdnEmployeeId.Value));

                        if (dsPermpolicyflag.Tables.Count > 0)
                        {

                            if (dsPermpolicyflag.Tables[0].Rows.Count > 0)
                            {
                                Message(rm.GetString("Msg_PermissionApplied", objCultureInfo));
                                return;
                            }
                       

                    }

                        // Only when every earlier check left the flag at 0 do the duplicate checks
                        // and the insert run; otherwise the handler returns.
                        if (intInsertFlag == 0)
                        {
                            // The save goes ahead when either the overlapping-leave count or the
                            // half-day count is zero. The already-applied alert appears only when
                            // both are non-zero.
                            intLeaveFlag = objLeaveApplicationEventData.CheckLeaveApplication(Convert.ToInt32(hdnEmployeeId.Value), strFromDate, strToDate);
                            intHalfDayCount = objLeaveApplicationEventData.CheckHalfDayLeave(Convert.ToInt32(hdnEmployeeId.Value), strFromDate, strToDate, strSessionFrom, strSessionTo);
                            int permsCount = 0;
                            // Any permission within the leave range stops the save, even when the
                            // duplicate checks pass.
                            permsCount = objLeaveApplicationEventData.CheckLeaveWithPermission(strFromDate, strToDate, Convert.ToInt32(hdnEmployeeId.Value));

                            if (permsCount > 0)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_PermissionappliedDates", objCultureInfo) + "');", true);
                                return;
                            }
                            if ((intLeaveFlag == 0 || intHalfDayCount == 0))
                            {
                                intEmployeeId = Convert.ToInt32(hdnEmployeeId.Value);
                                // Comp Off and ESI are stored with leave type id 0. Every other
                                // type uses the id chosen on the client.
                                if (ddl_Type.SelectedValue == "Comp Off" || ddl_Type.SelectedValue == "ESI")
                                {
                                    intLeaveTypeId = 0;
                                }
                                else
                                {
                                    intLeaveTypeId = Convert.ToInt32(hdnTxtLeaveTypeId.Value);
                                }

                                strTypeOfLeave = ddl_Type.SelectedValue;
                                // The reason is trimmed and its apostrophes are doubled. The
                                // doubled text is also what SendMail puts in the email body.
                                strReason = txtReason.Text.Trim().Replace("'", "''");
                                int intborrowLeave = 0;
                                if (chkBorrowLeave.Checked == true)
                                {
                                    intborrowLeave = 1;
                                }



                                string strApprovalStatus = string.Empty;
                                string strApprovalSqlStatus = string.Empty;

                                int intClosurePageExists = 0;
                                int intApprovalFlowPageExists = 0;

                                // Each license check returns 1 when the page id is licensed, and
                                // only the value 1 counts below.
                                intClosurePageExists = objClassCommon.CheckPageExistsInLicense(248);
                                intApprovalFlowPageExists = objClassCommon.CheckPageExistsInLicense(228);

                                // Status rules. When the first license check is not 1, the leave
                                // is "Approved" at once. When both checks are 1, the company's
                                // approval settings decide. When only the first is 1, the status
                                // stays an empty string and is passed to the insert as such.
                                if (intClosurePageExists == 1)
                                {
                                    if (intApprovalFlowPageExists == 1)
                                    {

                                        // The approval settings are per company, found from the
                                        // employee's company id.
                                        int intLoggedIncompId = base.GetCompanyId(intEmployeeId);

                                        DataSet dsApprovalSettings = new DataSet();
                                        ShiftEvenData objEmployeeData = new ShiftEvenData();

                                        dsApprovalSettings = objEmployeeData.SelectApprovalSettings(intLoggedIncompId);

                                        if (dsApprovalSettings != null)
                                        {
                                            if (dsApprovalSettings.Tables.Count > 0)
                                            {
                                                if (dsApprovalSettings.Tables[0].Rows.Count > 0)
                                                {
                                                    // With approval turned off for the company, the
                                                    // leave is saved as Approved. Otherwise the status
                                                    // comes from GetApprovalStatus for the logged-in
                                                    // user and the chosen employee. A null or empty
                                                    // result leaves the status empty.
                                                    if (!Convert.ToBoolean(dsApprovalSettings.Tables[0].Rows[0]["Approval"]))
                                                    {
                                                        strApprovalSqlStatus = "Approved";
                                                    }
                                                    else
                                                    {
                                                        strApprovalStatus = objEmployeeData.GetApprovalStatus(Convert.ToInt32(Session["EmpAutoID"]), Convert.ToString(hdnEmployeeId.Value), Convert.ToBoolean(Session["ReportsBasedOn"]));

                                                        if (strApprovalStatus != string.Empty && strApprovalStatus != null)
                                                        {
                                                            strApprovalSqlStatus = strApprovalStatus;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // A company without an approval settings row cannot
                                                    // save. The handler stops before the insert.
                                                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_ApprovalSettings", objCultureInfo) + "');", true);
                                                    return;
                                                }
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    strApprovalSqlStatus = "Approved";
                                }

                                             DataSet dsInsert = new DataSet();



                                             string strEmpEmailId = string.Empty;
                                             DataSet dsSolistYearid = new DataSet();
                                             // The year id is found for the leave range. When the
                                             // result is the marker text compared below, the user
                                             // is told to apply separately for the from and to
                                             // dates. No row means the dates lie outside any year
                                             // setting. Either way nothing is saved.
                                             dsSolistYearid = objEmployeeEventData.GetYearSettingsId(strFromDate, strToDate);
                                             if (dsSolistYearid.Tables[0].Rows.Count > 0)
                                             {
                                                 if (Convert.ToString(dsSolistYearid.Tables[0].Rows[0][0]) != "Apply Induvial records")
                                                 {
                                                     // The day count is converted to decimal through its
                                                     // string form. The year id passed is the one found
                                                     // for the dates, not the page's ViewState year.
                                                     dsInsert = objLeaveApplicationEventData.InsertLeaveApplication(intEmployeeId, strApplicationDate, intLeaveTypeId, strTypeOfLeave,
                                                             strFromDate, strToDate, strSessionFrom, strSessionTo, decimal.Parse(dblNumberOfDaysApplied.ToString()), strReason,
                                                             intborrowLeave, Convert.ToString(Session["EmpAutoId"]),
                                                             Convert.ToString(dsSolistYearid.Tables[0].Rows[0][0]), strApprovalSqlStatus, intSuccessiveyear, Convert.ToString(Intervening.Value));

                                                 }
                                                 else
                                                 {
                                                     ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_ApplySeparateLeaveforFromdateandToDate", objCultureInfo) + "');", true);
                                                     return;
                                                 }
                                             }
                                             else
                                             {
                                                 ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_ApplyLeaveonavailableYearsettingsDays", objCultureInfo) + "');", true);
                                                 return;
                                             }




                                             // The insert's first row returns the new id, its
                                             // status and its approval level. The email link and
                                             // the SMS template choice depend on these values.
                                             intLeaveApplicationId = Convert.ToInt32(dsInsert.Tables[0].Rows[0]["LeaveApplicationId"]);
                                             LeaveApplicationStatus = Convert.ToString(dsInsert.Tables[0].Rows[0]["LeaveApplicationStatus"]);
                                             LevelID = Convert.ToInt32(dsInsert.Tables[0].Rows[0]["LevelID"]);



                                             DataTable dtGetLeaveDetailsByLeaveApplicationID = new DataTable();
                                             // The saved record is read back for the leave type
                                             // text, the employee's email address and, later, the
                                             // mobile number and first name used by SMS.
                                             dtGetLeaveDetailsByLeaveApplicationID = objLeaveApplicationEventData.GetLeaveApplicationByLeaveApplicationId(intLeaveApplicationId);

                                             string strLeaveType = Convert.ToString(dtGetLeaveDetailsByLeaveApplicationID.Rows[0]["LeaveType"]);
                                             strEmpEmailId = Convert.ToString(dtGetLeaveDetailsByLeaveApplicationID.Rows[0]["emailId"]);


                                             // Only an immediately approved application touches
                                             // balances. Type "Leave" updates the year closure,
                                             // passing "AB" when borrowing and "A" otherwise. The
                                             // processed-data flag for the date range is reset to
                                             // 0 for every approved type.
                                             if (strApprovalSqlStatus == "Approved")
                                             {
                                                 if (strTypeOfLeave == "Leave")
                                                 {
                                                     if (intborrowLeave == 0)
                                                     {
                                                         objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(Convert.ToDouble(dblNumberOfDaysApplied), intLeaveTypeId, intEmployeeId, "A", Convert.ToInt32(Session["EmpAutoId"]), ((short)Convert.ToInt16(dsSolistYearid.Tables[0].Rows[0][0])));
                                                     }
                                                     else
                                                     {
                                                         objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(Convert.ToDouble(dblNumberOfDaysApplied), intLeaveTypeId, intEmployeeId, "AB", Convert.ToInt32(Session["EmpAutoId"]), ((short)Convert.ToInt16(dsSolistYearid.Tables[0].Rows[0][0])));
                                                     }
                                                 }
                                                 objLeaveApplicationEventData.UpdateProcessedDataFlag(intEmployeeId, strFromDate, strToDate, 0); //To reveret Processed Flag into '0'
                                             }



                                             // The reporting-to address becomes the recipient. The
                                             // sanction authority address is used only to choose
                                             // the pending or forwarded text in SendMail.
                                             dsEmailIdOfReportingTo = objPermissionEventData.SelectMailIdOfReportingTo(intEmployeeId);
                                             dsEmailIdOfSanctionAuthority = objPermissionEventData.SelectMailIdOfSanctionAuthority(intEmployeeId);
                                             strEmailIdSanctioningAuthority = string.Empty;

                                             // The sanction address stays empty unless the first
                                             // row has a non-null, non-empty EmailId.
                                             if (dsEmailIdOfSanctionAuthority != null)
                                             {
                                                 if (dsEmailIdOfSanctionAuthority.Tables.Count > 0)
                                                 {
                                                     if (dsEmailIdOfSanctionAuthority.Tables[0].Rows.Count > 0)
                                                     {
                                                         if (dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"] != DBNull.Value)
                                                         {
                                                             if (Convert.ToString(dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"]) != "")
                                                             {
                                                                 strEmailIdSanctioningAuthority = Convert.ToString(dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"]);
                                                             }
                                                         }
                                                     }
                                                 }
                                             }



                                             if (dsEmailIdOfReportingTo != null)
                                             {
                                                 if (dsEmailIdOfReportingTo.Tables.Count > 0)
                                                 {
                                                     if (dsEmailIdOfReportingTo.Tables[0].Rows.Count > 0)
                                                     {
                                                         if (dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"] != DBNull.Value)
                                                         {
                                                             if (Convert.ToString(dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"]) != "")
                                                             {
                                                                 strEmailIdReportingTo = Convert.ToString(dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"]);

                                                                 // Mail goes out only when the reporting-to address
                                                                 // exists. Without it no mail is tried and
                                                                 // blnCheckEmail stays true, so the plain saved
                                                                 // message is shown.
                                                                 SendMail(intLeaveApplicationId, LevelID, strEmpEmailId, strEmailIdReportingTo, strEmailIdSanctioningAuthority, dblNumberOfDaysApplied, txtFromDate.Text, txtToDate.Text, lblLeaveApplicationDateData.Text, strEmployeeName, strEmployeeCodeId, strReason, strlevelName, strLeaveType, LeaveApplicationStatus);
                                                             }
                                                         }
                                                     }
                                                 }
                                             }


                                             //To Check the Page_ID is in Licensed or not
                                             //To Check the SMS Service is on or not for that page

                                           
                                             
                                             try
                                             {
                                                 int intSMSLicence = 0;
                                                 // SMS is tried only when this license check returns
                                                 // a positive value. Otherwise blnCheckSMS is set to
                                                 // true.
                                                 intSMSLicence = objClassCommon.CheckPageExistsInLicense(244);
                                                 
                                                 
                                                 if (intSMSLicence > 0)
                                                 {

                                                     DataSet ds = new DataSet();
                                                     DataSet dsTemplate = new DataSet();
                                                     bool blnSendToEmployee = false;
                                                     string strDestKey = string.Empty;
                                                     string strMsgKey = string.Empty;
                                                     string strurl = string.Empty;
                                                     string receiverMobileNo = string.Empty;
                                                     string receiverName = string.Empty;
                                                     string strEmpCode = string.Empty;
                                                     bool blnEmpCodeExists = false;
                                                     string strMessage = string.Empty;

                                                     // The template key follows the saved status:
                                                     // Pending, Forwarded or Approved. Each maps to its
                                                     // own template name.
                                                     if (LeaveApplicationStatus == "Pending")
                                                     {
                                                         strEmpCode = "Leave Application - Apply";
                                                     }
                                                     else if (LeaveApplicationStatus == "Forwarded")
                                                     {
                                                         strEmpCode = "Leave Application - Forward";
                                                     }
                                                     else if (LeaveApplicationStatus == "Approved" )
                                                     {
                                                         strEmpCode = "Leave Application - Approved";
                                                     }
                                                     dsTemplate = objsms.GetTemplateStauts(strEmpCode);

                                                     strMessage = string.Empty;
                                                     if (dsTemplate.Tables.Count > 0)
                                                     {
                                                         if (dsTemplate.Tables[0].Rows.Count > 0)
                                                         {
                                                             // SMS goes out only when the template's Status is
                                                             // true. The gateway URL and key names come from the
                                                             // first gateway row.
                                                             if (Convert.ToBoolean(dsTemplate.Tables[0].Rows[0]["Status"]) == true)
                                                             {
                                                                 ds = objsms.SelectGatewayDetails();
                                                                 if (ds.Tables.Count > 0)
                                                                 {
                                                                     if (ds.Tables[0].Rows.Count > 0)
                                                                     {
                                                                         if (ds.Tables[0].Rows[0]["ServiceUrl"] != null)
                                                                         {
                                                                             strurl = Convert.ToString(ds.Tables[0].Rows[0]["ServiceUrl"]);
                                                                         }
                                                                         if (ds.Tables[0].Rows[0]["DestinationKey"] != null)
                                                                         {
                                                                             strDestKey = Convert.ToString(ds.Tables[0].Rows[0]["DestinationKey"]);
                                                                         }
                                                                         if (ds.Tables[0].Rows[0]["MessageKey"] != null)
                                                                         {
                                                                             strMsgKey = Convert.ToString(ds.Tables[0].Rows[0]["MessageKey"]);
                                                                         }
                                                                         if (dsTemplate.Tables[0].Rows[0]["ToEmployee"] != null)
                                                                         {
                                                                             blnSendToEmployee = Convert.ToBoolean(dsTemplate.Tables[0].Rows[0]["ToEmployee"]);
                                                                         }

                                                                         // When the template also targets the employee, the
                                                                         // mobile number and first name come from the
                                                                         // read-back leave record.
                                                                         if (blnSendToEmployee)
                                                                         {
                                                                             if (dtGetLeaveDetailsByLeaveApplicationID.Rows.Count > 0)
                                                                             {
                                                                                 if (dtGetLeaveDetailsByLeaveApplicationID.Rows[0]["Mobile_Number"] != null)
                                                                                 {
                                                                                     receiverMobileNo = Convert.ToString(dtGetLeaveDetailsByLeaveApplicationID.Rows[0]["Mobile_Number"]);
                                                                                 }
                                                                                 if (dtGetLeaveDetailsByLeaveApplicationID.Rows[0]["Employee_FirstName"] != null)
                                                                                 {
                                                                                     receiverName = Convert.ToString(dtGetLeaveDetailsByLeaveApplicationID.Rows[0]["Employee_FirstName"]);
                                                                                 }
                                                                             }
                                                                         }

                                                                         DataSet dsMsg = new DataSet();
                                                                         // Only the text before the first '/' of the stored
                                                                         // leave type goes into the message. For example,
                                                                         // "A/B" gives "A", and a text without '/' is used
                                                                         // whole.
                                                                         string[] strLeaveTypeVals = strLeaveType.Split('/');
                                                                         // The result's first table holds the message text
                                                                         // and its second table the receivers. The first
                                                                         // message row is used for every receiver.
                                                                         dsMsg = objsms.GetReceiversDetails(strEmpCode, strEmployeeCodeId, strEmployeeName, strFromDate + " To " + strToDate, strLeaveTypeVals[0], Convert.ToString(dblNumberOfDaysApplied));

                                                                         if (dsMsg.Tables.Count > 0)
                                                                         {
                                                                             if (dsMsg.Tables[1].Rows.Count > 0)
                                                                             {
                                                                                 // Each receiver with a mobile number gets an SMS,
                                                                                 // and the last send result decides blnCheckSMS. A
                                                                                 // receiver whose SwipeCardNo equals the employee
                                                                                 // code marks the employee as already covered.
                                                                                 foreach (DataRow dr in dsMsg.Tables[1].Rows)
                                                                                 {
                                                                                     if (Convert.ToString(dr["Mobile_Number"]) != "")
                                                                                     {
                                                                                         blnCheckSMS = objsms.SendSMSNotifications(strurl, strDestKey, strMsgKey, dr["Receivers"].ToString(), dsMsg.Tables[0].Rows[0]["Message"].ToString(), dr["Mobile_Number"].ToString(), strEmployeeCodeId, strEmpCode, dr["SwipeCardNo"].ToString());
                                                                                         if (Convert.ToString(dr["SwipeCardNo"]) == strEmployeeCodeId)
                                                                                         {
                                                                                             blnEmpCodeExists = true;
                                                                                         }
                                                                                     }
                                                                                     else
                                                                                     {
                                                                                         // A receiver without a mobile number is logged as
                                                                                         // failed, and blnCheckSMS is set false. The logged
                                                                                         // text has {User Name} replaced only when the
                                                                                         // message contains that placeholder.
                                                                                         if (dsMsg.Tables[0].Rows[0]["Message"] != null)
                                                                                         {
                                                                                             if (Convert.ToString(dsMsg.Tables[0].Rows[0]["Message"]).Contains("{User Name}"))
                                                                                             {
                                                                                                 strMessage = Convert.ToString(dsMsg.Tables[0].Rows[0]["Message"]).Replace("{User Name}", Convert.ToString(dr["Receivers"]));
                                                                                             }
                                                                                         }
                                                                                         objsms.InsertLogDetails(strEmpCode, Convert.ToString(dr["SwipeCardNo"]), strEmployeeCodeId, false, Convert.ToString(strMessage), "Mobile Number is not configured in employee master");
                                                                                         blnCheckSMS = false;
                                                                                     }
                                                                                 }

                                                                             }
                                                                         }

                                                                         // The employee is messaged separately only when not
                                                                         // already covered among the receivers. With no
                                                                         // mobile number, a failure is logged only if the
                                                                         // template targets the employee.
                                                                         if (!(receiverMobileNo == string.Empty) && !blnEmpCodeExists)
                                                                         {
                                                                             blnCheckSMS = objsms.SendSMSNotifications(strurl, strDestKey, strMsgKey, receiverName, dsMsg.Tables[0].Rows[0]["Message"].ToString(), receiverMobileNo, strEmployeeCodeId, strEmpCode, strEmployeeCodeId);
                                                                         }
                                                                         else if (receiverMobileNo == string.Empty && !blnEmpCodeExists)
                                                                         {
                                                                             if (blnSendToEmployee)
                                                                             {
                                                                                 objsms.InsertLogDetails(strEmpCode, Convert.ToString(strEmployeeCodeId), strEmployeeCodeId, false, Convert.ToString(dsMsg.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                                                 blnCheckSMS = false;
                                                                             }
                                                                         }
                                                                     }
                                                                 }
                                                             }
                                                         }
                                                     }
                                                 }
                                                 else
                                                 {
                                                     blnCheckSMS = true;
                                                 }
                                             }
                                             catch (Exception ex)
                                             {
                                                 // Any error in the SMS block is rethrown after the
                                                 // application has already been saved.
                                                 throw ex;
                                             }


                                             string strJavaScript2 = "";
                                             // Each case redirects to the list page after its
                                             // alert. When both email and SMS failed, the
                                             // email-not-sent message is shown.
                                             if (blnCheckEmail == true && blnCheckSMS == true)
                                             {
                                                 strJavaScript2 += "<script language='javascript'>";
                                                 strJavaScript2 = strJavaScript2 + "alert('" + rm.GetString("Alert_LeaveApplicationSaved", objCultureInfo) + "');";
                                                 strJavaScript2 += "location.replace('TA_UI_Transactions_LeaveApplication.aspx');";
                                                 strJavaScript2 += "</script>";
                                             }
                                             else if (blnCheckEmail == false && blnCheckSMS == true)
                                             {
                                                 strJavaScript2 += "<script language='javascript'>";
                                                 strJavaScript2 = strJavaScript2 + "alert('" + rm.GetString("Alert_LeaveApplicationSavedEmailnotsent", objCultureInfo) + "');";
                                                 strJavaScript2 += "location.replace('TA_UI_Transactions_LeaveApplication.aspx');";
                                                 strJavaScript2 += "</script>";
                                             }
                                             else if (blnCheckEmail == true && blnCheckSMS == false)
                                             {
                                                 strJavaScript2 += "<script language='javascript'>";
                                                 strJavaScript2 = strJavaScript2 + "alert('" + rm.GetString("Alert_LeaveApplicationSavedbutSMSisnottriggered", objCultureInfo) + "');";
                                                 strJavaScript2 += "location.replace('TA_UI_Transactions_LeaveApplication.aspx');";
                                                 strJavaScript2 += "</script>";
                                             }
                                             else
                                             {
                                                 strJavaScript2 += "<script language='javascript'>";
                                                 strJavaScript2 = strJavaScript2 + "alert('" + rm.GetString("Alert_LeaveApplicationSavedEmailnotsent", objCultureInfo) + "');";
                                                 strJavaScript2 += "location.replace('TA_UI_Transactions_LeaveApplication.aspx');";
                                                 strJavaScript2 += "</script>";
                                             }


                                             // The script already contains its own script tags, so
                                             // none are added here.
                                             ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strJavaScript2, false);

                            }
                            else
                            {
                                // Both duplicate counts were non-zero, so nothing is saved and the
                                // type selector is reset.
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_AlreadyApplied", objCultureInfo) + "');", true);
                                ddl_Type.SelectedIndex = 0;
                            }
                        }

                        else
                        {
                            return;
                        }
                }

            }
        }
    }
    /// <summary>
    /// Classifies a permission against the employee's shift halves. It returns "First Half" when
    /// both times lie within the first half, "Second Half" when both lie within the second, and an
    /// empty string otherwise. The capital H differs from the session values "First half", and the
    /// callers compare with this spelling.
    /// </summary>
    protected string PermissionStatusonShift(string PermissionDate, int shiftId, DateTime PermissionFromTime, DateTime PermissionToTime)
    {

        DataSet dsShift = new DataSet();

        String strStartTime = string.Empty;
        String strEndTime = string.Empty;
        String strFHStartTime = string.Empty;
        String strFHEndTime = string.Empty;
        String strSHStartTime = string.Empty;
        String strSHEndTime = string.Empty;

        String FHStatus = string.Empty;

        DateTime FHStartTime = new DateTime();
        DateTime FHEndTime = new DateTime();
        DateTime SHStartTime = new DateTime();
        DateTime SHEndTime = new DateTime();

        // When no shift row comes back, all four bounds stay at DateTime.MinValue. No real
        // permission time fits either range, so the result is empty.
        dsShift = objPermissionEventData.GetShiftTime(shiftId);

        if (dsShift.Tables.Count > 0)
        {
            if (dsShift.Tables[0].Rows.Count > 0)
            {
                if (dsShift.Tables[0].Rows[0]["shift_StartTime"] != DBNull.Value)
                {
                    strStartTime = Convert.ToString(dsShift.Tables[0].Rows[0]["shift_StartTime"]);
                }
                if (dsShift.Tables[0].Rows[0]["shift_EndTime"] != DBNull.Value)
                {
                    strEndTime = Convert.ToString(dsShift.Tables[0].Rows[0]["shift_EndTime"]);
                }
                if (dsShift.Tables[0].Rows[0]["Shift_FirstHalf_StartTime"] != DBNull.Value)
                {
                    // Each half bound is built by parsing the permission date joined with the
                    // stored time text. This places every bound on the permission date before any
                    // overnight adjustment.
                    FHStartTime = (DateTime.Parse(PermissionDate + " " + (Convert.ToString(dsShift.Tables[0].Rows[0]["Shift_FirstHalf_StartTime"]))));
                    strFHStartTime = Convert.ToString(dsShift.Tables[0].Rows[0]["Shift_FirstHalf_StartTime"]);
                }
                if (dsShift.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"] != DBNull.Value)
                {
                    FHEndTime = DateTime.Parse(PermissionDate + " " + (Convert.ToString(dsShift.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"])));
                    strFHEndTime = Convert.ToString(dsShift.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"]);
                }
                if (dsShift.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"] != DBNull.Value)
                {
                    SHStartTime = DateTime.Parse(PermissionDate + " " + (Convert.ToString(dsShift.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"])));
                    strSHStartTime = Convert.ToString(dsShift.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"]);
                }
                if (dsShift.Tables[0].Rows[0]["Shift_SecondHalf_EndTime"] != DBNull.Value)
                {
                    SHEndTime = DateTime.Parse(PermissionDate + " " + (Convert.ToString(dsShift.Tables[0].Rows[0]["Shift_SecondHalf_EndTime"])));
                    strSHEndTime = Convert.ToString(dsShift.Tables[0].Rows[0]["Shift_SecondHalf_EndTime"]);
                }

                // Characters 6 and 7 of the time text are read as the AM/PM marker, as in "10:00
                // PM". A shift starting PM and ending AM crosses midnight, so AM bounds move to
                // the next day. For example, with a 10:00 PM to 06:00 AM shift and a first half
                // ending at 02:00 AM, the end becomes the next day's 2:00 AM.
                if (strStartTime.Substring(6, 2) == "PM" && strEndTime.Substring(6, 2) == "AM")
                {
                    if (strFHEndTime != string.Empty)
                    {
                        if (strFHEndTime.Substring(6, 2) == "AM")
                        {
                            FHEndTime = FHEndTime.AddDays(1);
                        }
                    }
                    if (strSHStartTime != string.Empty)
                    {
                        if (strSHStartTime.Substring(6, 2) == "AM")
                        {
                            SHStartTime = SHStartTime.AddDays(1);
                        }
                    }
                    if (strSHEndTime != string.Empty)
                    {
                        if (strSHEndTime.Substring(6, 2) == "AM")
                        {
                            SHEndTime = SHEndTime.AddDays(1);
                        }
                    }

                }
            }
        }


        // Both times must fall inside one half, bounds included. A permission straddling the
        // boundary between halves matches neither and returns empty.
        if (PermissionFromTime >= FHStartTime && PermissionFromTime <= FHEndTime && PermissionToTime >= FHStartTime && PermissionToTime <= FHEndTime)
        {
            FHStatus = "First Half";

        }
        else if (PermissionFromTime >= SHStartTime && PermissionFromTime <= SHEndTime && PermissionToTime >= SHStartTime && PermissionToTime <= SHEndTime)
        {
            FHStatus = "Second Half";
        }
        return FHStatus;
    }
    /// <summary>
    /// Leaves without saving and returns to the leave application list.
    /// </summary>
    protected void btn_cancel_Click(object sender, EventArgs e)//On Cancel button click
    {
        Response.Redirect("TA_UI_Transactions_LeaveApplication.aspx");
    }
    /// <summary>
    /// Server validator: the to date must not be earlier than the from date. Both dates are
    /// converted from the session format with the "D" option before comparing.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)//To Chech Whether ToDate is Greater Than or Equal to From Date
    {
        try
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtFromDate.Text, "D");
            strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtToDate.Text, "D");
            DateTime dtToDate = DateTime.Parse(strToDateTime);
            DateTime dtFromDate = DateTime.Parse(strFromDateTime);
            TimeSpan ts = dtToDate.Subtract(dtFromDate);
            // TimeSpan.Days truncates toward zero, so only a difference of at least a whole
            // negative day marks the input invalid.
            int intDaysCount = ts.Days;
            if (intDaysCount >= 0)
                e.IsValid = true;
            else
            {
                e.IsValid = false;
            }
        }
        catch (Exception ex)
        {
            // On a conversion or parse error, the exception text is written into the response. The
            // validity stays as it was passed in.
            Response.Write(ex.ToString());
        }
       
    }

    /// <summary>
    /// Server validator: the from date must not be earlier than today. SuperAdmin users and users
    /// with special rights always pass.
    /// </summary>
    public void CompareCurrentdate(object s, ServerValidateEventArgs e)//To Check Whether FromDate is not before the Current Date
    {
        try
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtFromDate.Text, "D");

            DateTime dtattenddateFrom = DateTime.Now;
            DateTime dtFromDate = DateTime.Parse(strFromDateTime);
            TimeSpan ts = dtFromDate.Subtract(dtattenddateFrom);
            // The from date is compared with the current time, not with midnight. Today's date
            // (midnight minus now, for example -0.4 days) truncates to 0 and passes. Yesterday
            // gives about -1.4, truncates to -1, and fails.
            int intDaysCount = ts.Days;
            if (intDaysCount >= 0)
                e.IsValid = true;
            else
            {
                e.IsValid = false;
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex.ToString());
        }
        // Applied after the try block, so these users pass even when the date could not be parsed.
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            e.IsValid = true;
        }
    }
    /// <summary>
    /// Server validator: the to date must not be earlier than today. It uses the same truncation
    /// and the same SuperAdmin or special-rights override as CompareCurrentdate.
    /// </summary>
    public void CompareTodate(object s, ServerValidateEventArgs e)//To Check Whether ToDate is not before the Current Date
    {
        try
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtToDate.Text, "D");

            DateTime dtattenddateFrom = DateTime.Now;
            DateTime dtToDate = DateTime.Parse(strToDateTime);
            TimeSpan ts = dtToDate.Subtract(dtattenddateFrom);
            int intDaysCount = ts.Days;
            if (intDaysCount >= 0)
                e.IsValid = true;
            else
            {
                e.IsValid = false;
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex.ToString());
        }
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            e.IsValid = true;
        }
    }

    /// <summary>
    /// Blocks the save when the employee already has an application for the chosen restricted
    /// holiday type. It sets intInsertFlag to -1 and shows a message.
    /// </summary>
    public void CheckRestrictedHolidayCount()
    {
        // This local variable hides the intLeaveTypeId field, which is not changed here.
        int intLeaveTypeId = Convert.ToInt32(hdnTxtLeaveTypeId.Value);

        gintCount = objLeaveApplicationEventData.CheckLeaveApplicationRestrictedHolidays(Convert.ToInt32(hdnEmployeeId.Value),  intLeaveTypeId);

        if (gintCount > 0)
        {
            intInsertFlag = -1;
            // Calls the base page's Message, not the private Message method of this class.
            base.Message(rm.GetString("Msg_RestirctHolidays", objCultureInfo));
        }
        // The count is cleared after use, so later readers of gintCount see 0.
        gintCount = 0;
    }

    /// <summary>
    /// Builds the notification from the "New Leave Application Form" template and sends it through
    /// cls_Common. Any failure, including a missing template row, sets blnCheckEmail false and
    /// records the mail in the email trigger table instead.
    /// </summary>
    private void SendMail(int LeaveApplicationID ,int LevelID, string strEmployeeEmailId, string ToMailId, string SanctionMailId, double NumberOfDaysApplied, string FromDate, string ToDate, string ApplicationDate, string EmployeeName, string Employee_Code_Id, string strReason,string strlevelName ,string strLeaveType, string LeaveApplicationStatus)
    {
        string FromId = string.Empty;

        MailMessage myMessage = new MailMessage();
        string ApprovalStatus = string.Empty;
        AlternateView av = null;

        try
        {
            // The leave type text is localized for the mail. The tests run in this order, so a
            // text containing both "LOP" and "Leave" gets only its LOP part replaced.
            if (strLeaveType == "Restricted Holiday")
            {
                strLeaveType = rm.GetString("Holiday_RestrictedHoliday", objCultureInfo);
            }
            else if (strLeaveType == "Comp Off")
            {
                strLeaveType = rm.GetString("Caption_CompOff", objCultureInfo);
            }
            else if (strLeaveType.Contains("LOP"))
            {
                strLeaveType = strLeaveType.Replace("LOP", rm.GetString("lbl_LOP", objCultureInfo));
            }
            else if (strLeaveType == "ESI")
            {
                strLeaveType = rm.GetString("Caption_ESI", objCultureInfo);
            }
            else if (strLeaveType.Contains("Leave"))
            {
                strLeaveType = strLeaveType.Replace("Leave", rm.GetString("LeaveApplication_Leave", objCultureInfo));
            }
            
            
                DataTable dt;
                string strScriptText;

                string StrScriptName = "New Leave Application Form";

                dt = objLeaveApplicationEventData.GetEmailScripts(StrScriptName);

                strScriptText = Convert.ToString(dt.Rows[0]["ScriptText"]);

                // The sender is the logged-in user's email address when the session has one.
                // Otherwise it is the FromId application setting.
                if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
                {
                    myMessage.From = new System.Net.Mail.MailAddress(Convert.ToString(Session["loginEmailId"]));
                    FromId = Convert.ToString(Session["loginEmailId"]);
                }
                else
                {
                    myMessage.From = new System.Net.Mail.MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
                    FromId = Convert.ToString(ConfigurationManager.AppSettings.Get("FromId"));
                }

                // The reporting-to address is the sole recipient. The employee is copied in only
                // when the record has an email address.
                myMessage.To.Add(new System.Net.Mail.MailAddress(ToMailId));

                // The pending text is used when reporting-to differs from the sanction authority,
                // and the forwarded text when they match. This value appears only in the subject
                // of the failure log.
                if (ToMailId != SanctionMailId)
                {
                    ApprovalStatus = rm.GetString("btn_Pending", objCultureInfo);
                }
                else
                {
                    ApprovalStatus = rm.GetString("btn_Forwarded", objCultureInfo);
                }

                if (strEmployeeEmailId != string.Empty)
                {
                    myMessage.CC.Add(new System.Net.Mail.MailAddress(strEmployeeEmailId));
                }

                // The subject joins the application date, the employee code and name, the level
                // name and the saved status.
                myMessage.Subject = rm.GetString("email_LeaveApplicationForm", objCultureInfo) + " - " + ApplicationDate + " | " + Employee_Code_Id + " - " + EmployeeName + " | " + strlevelName + " - " + LeaveApplicationStatus;

                // Each <<...>> placeholder in the template is replaced in turn. A placeholder
                // missing from the template is simply left out, and one not listed here stays in
                // the body as written.
                myMessage.Body = strScriptText.Replace("<<lblleaveapplicationform>>", rm.GetString("email_LeaveApplicationForm", objCultureInfo));
                myMessage.Body = myMessage.Body.Replace("<<ltr_rtl>>", rm.GetString("Direction", objCultureInfo));
                myMessage.Body = myMessage.Body.Replace("<<lblemployeeid>>", rm.GetString("email_EmployeeId", objCultureInfo));
                myMessage.Body = myMessage.Body.Replace("<<employeeid>>", Employee_Code_Id);
                myMessage.Body = myMessage.Body.Replace("<<employeename>>", EmployeeName);
                myMessage.Body = myMessage.Body.Replace("<<lblemployeename>>", rm.GetString("email_EmployeeName", objCultureInfo));
                myMessage.Body = myMessage.Body.Replace("<<applicationdate>>", ApplicationDate);
                myMessage.Body = myMessage.Body.Replace("<<lblapplicationdate>>", rm.GetString("email_LeaveApplicationDate", objCultureInfo));
                myMessage.Body = myMessage.Body.Replace("<<leavetype>>", strLeaveType);
                myMessage.Body = myMessage.Body.Replace("<<lblleavetype>>",rm.GetString("lbl_leavetype", objCultureInfo) );
                myMessage.Body = myMessage.Body.Replace("<<numberdaysapplied>>", Convert.ToString(NumberOfDaysApplied));
                myMessage.Body = myMessage.Body.Replace("<<lblnumberdaysapplied>>", rm.GetString("email_NumberOfDaysApplied", objCultureInfo));
                myMessage.Body = myMessage.Body.Replace("<<lblleavedate>>", rm.GetString("email_LeaveDate", objCultureInfo));
                myMessage.Body = myMessage.Body.Replace("<<fromdate>>", FromDate);
                myMessage.Body = myMessage.Body.Replace("<<lblfromdate>>", rm.GetString("email_FromDate", objCultureInfo));
                myMessage.Body = myMessage.Body.Replace("<<todate>>", ToDate);
                myMessage.Body = myMessage.Body.Replace("<<lbltodate>>", rm.GetString("email_ToDate", objCultureInfo));
                myMessage.Body = myMessage.Body.Replace("<<lblsession>>", rm.GetString("email_Session", objCultureInfo));
                myMessage.Body = myMessage.Body.Replace("<<fromsession>>", ddl_SessionFrom.SelectedItem.Text);
                myMessage.Body = myMessage.Body.Replace("<<lblfromsession>>", rm.GetString("email_FromDate", objCultureInfo));
                myMessage.Body = myMessage.Body.Replace("<<tosession>>", ddl_SessionTo.SelectedItem.Text);
                myMessage.Body = myMessage.Body.Replace("<<lbltosession>>", rm.GetString("email_ToDate", objCultureInfo));
                myMessage.Body = myMessage.Body.Replace("<<reason>>", strReason);
                myMessage.Body = myMessage.Body.Replace("<<lblreason>>", rm.GetString("email_Reason", objCultureInfo));
                // The approval link carries the application id, level, status and approval type on
                // the HostServerURL taken from the session.
                myMessage.Body = myMessage.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?LeaveApplication_Id=" + Convert.ToString(LeaveApplicationID) + "&LevelId=" + LevelID + "&Status=" + LeaveApplicationStatus + "&ApprovalType=" + "Leave");

                objClassCommon.SendMail(myMessage);
         
        }
        catch
        {
            // The failure is logged with the page's intLeaveApplicationId field and the body built
            // so far. The body is empty if building failed before the first replacement.
            blnCheckEmail = false;
            objLeaveApplicationEventData.InsertLeaveApplicationDetailsInEmailTrigger(intLeaveApplicationId, FromId, ToMailId, strEmployeeEmailId, rm.GetString("email_LeaveApplicationForm", objCultureInfo) + " - " + ApplicationDate + " | " + Employee_Code_Id + " - " + EmployeeName + " | " + strlevelName + " - " + ApprovalStatus, Convert.ToString(myMessage.Body), "", "LeaveApplication");

        }
    }
    /// <summary>
    /// Sets every caption from the resource set for the given culture. The item indexes used below
    /// assume the drop-downs already hold at least that many items.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        //Assigning Strings in Multilanguage.
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);

       

        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblempname.Text = rm.GetString("email_EmployeeName", ci);

        lblFromDate.Text = rm.GetString("email_FromDate", ci);
        lblLeave.Text = rm.GetString("LeaveApplication_Leave", ci);
        lblLeaveApplicationDate.Text = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        lblLeaveRestrictedHoliday.Text = rm.GetString("LeaveApplication_LeaveRestrictedHoliday", ci);
        lblLeaveType.Text = rm.GetString("lbl_leavetype", ci);
        lblNumberofdaysapplied.Text = rm.GetString("LeaveApplication_NumberOfDaysApplied", ci);

        

        lblReason.Text = rm.GetString("email_Reason", ci);
        lblRemainingNumberofLeave.Text =rm.GetString("LeaveApplication_RemainingNumberOfLeave",ci);
        lblToDate.Text =rm.GetString("email_ToDate", ci);
        lblIndicatesMandatoryFields.Text=rm.GetString("IndicatesMandatoryFields", ci);
        CustomValidator1.ErrorMessage=rm.GetString("Alert_SelectvalidFromDate", ci);
        cus_ComDate.ErrorMessage=rm.GetString("Msg_GrearterThanFrmDate", ci);
        CustomValidator2.ErrorMessage=rm.GetString("Alert_SelectvalidToDate", ci);
        lbl_HeaderLeaveApplication.Text = rm.GetString("Transactions_LeaveApplication", ci);
        chkBorrowLeave.Text = rm.GetString("Transactions_LeaveBorrow", ci);
        lblApplicationYear.Text = rm.GetString("Transactions_LeaveApplicationYear", ci);
        btnAdd.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btnCancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblSelectEmployee.Text =rm.GetString("lblSelectEmployee", ci);
        btnQuota.Text =  rm.GetString("LeaveQuota", ci);

        rbtnCurrentYear.Text = rm.GetString("YearSetting_CurrentYear", ci);
        rbtnSuccessiveYear.Text = rm.GetString("Transaction_SucessiveYear", ci);

        // Load item strings in DropDownLists. 
        ddl_SessionFrom.Items[0].Text = rm.GetString("Select", ci);
        // Items 1 and 2 show the localized half-day captions. Their values, compared in
        // btn_add_Click, stay as they are.
        ddl_SessionFrom.Items[1].Text = rm.GetString("Caption_Firsthalf", ci);
        ddl_SessionFrom.Items[2].Text = rm.GetString("Caption_Secondhalf", ci);

        ddl_SessionTo.Items[0].Text = rm.GetString("Select", ci);
        ddl_SessionTo.Items[1].Text = rm.GetString("Caption_Firsthalf", ci);
        ddl_SessionTo.Items[2].Text = rm.GetString("Caption_Secondhalf", ci);
        lblSession.Text = rm.GetString("email_Session", ci);

        // The item order is Select, Leave, Restricted Holiday, Comp Off, LOP. btn_add_Click relies
        // on index 2 being Restricted Holiday.
        ddl_Type.Items[0].Text = rm.GetString("Select", ci);
        ddl_Type.Items[1].Text = rm.GetString("LeaveApplication_Leave", ci);
        ddl_Type.Items[2].Text = rm.GetString("Holiday_RestrictedHoliday", ci);
        ddl_Type.Items[3].Text = rm.GetString("Caption_CompOff", ci);
        ddl_Type.Items[4].Text = rm.GetString("lbl_LOP", ci);
       

        ddl_LeaveType.Items[0].Text = rm.GetString("Select", ci);

        lblLoading.Text = rm.GetString("ProgressBarText", ci);
        lblEmpId.Text = rm.GetString("email_EmployeeId", ci);
       
        
    }
    /// <summary>
    /// Checks the add right for page 22 for the session's user group. No row sends the user to the
    /// transactions landing page.
    /// </summary>
    private void UserRights()
    {
        dsCheckuser = objCheckUser.checkRights(22, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (dsCheckuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }
    /// <summary>
    /// Shows an alert with the given text. The text is placed between single quotes as is.
    /// </summary>
    private void Message(string messageContent)
    {
        String strRedirectPageJavaScript = "<script language='javascript' type='text/javascript'>";
        strRedirectPageJavaScript = strRedirectPageJavaScript + "alert('" + messageContent + "');";
        strRedirectPageJavaScript += " </script>";
        // It uses the same "Alert" key as the other alerts in btn_add_Click. ScriptManager keeps
        // only the first script registered for a given type and key.
        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strRedirectPageJavaScript, false);
    }
}
