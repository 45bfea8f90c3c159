/*
 * Code-behind for the page that records a manual compensation (comp-off) credit for a duty date.
 * Each load checks the group's add right for menu 254, loads culture-specific labels and alert
 * texts, and shows either an admin panel with an employee search or the signed-in employee's own
 * ID and name. Server validators check that the duty date is not in the past. The Save handler
 * then walks a chain of checks: leave-policy and half-day status from hidden fields, and a company
 * comp-off setting. Only after these does it insert the entry, send notification mail and redirect
 * to the list page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Net.Mail;
using System.Threading;
using System.Resources;
using System.Globalization;

public partial class Transactions_TA_UI_Transactions_ManualCompensationEntry_Add : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region variable declaration...
    #region public variables

    #endregion

    #region Protected variables

    protected System.Web.UI.WebControls.HiddenField hdfStartTime;
    protected System.Web.UI.WebControls.HiddenField hdfStartEnd;
    protected System.Web.UI.WebControls.Label lblHeaderLeaveApplication;
    protected System.Web.UI.WebControls.SiteMapPath site;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdnEmployeeId;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdnTxtLeaveTypeId;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdnNumberofDaysApplied;
    protected System.Web.UI.WebControls.HiddenField hdnDayCompStatus;
    protected System.Web.UI.WebControls.HiddenField hdnLeavePolicyStatus;
    protected System.Web.UI.WebControls.Label lblIndicatesMandatoryFields;
    protected System.Web.UI.WebControls.Label lblManCount;
    protected System.Web.UI.WebControls.HiddenField hdnDateFormat;
    protected System.Web.UI.WebControls.HiddenField hdnEmployeeName;
    protected System.Web.UI.WebControls.Label lblError;
    protected System.Web.UI.WebControls.Label lblSelectEmployee;
    protected System.Web.UI.HtmlControls.HtmlGenericControl iframePopup;
    protected System.Web.UI.WebControls.Label lblEmployeeIDLabel;
    protected System.Web.UI.WebControls.TextBox txt_EmployeeId;
    protected System.Web.UI.WebControls.LinkButton btn_Search;
    protected System.Web.UI.WebControls.Label lblEmployeeNameLabel;
    protected System.Web.UI.WebControls.TextBox txt_Name;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divAdmin;
    protected System.Web.UI.WebControls.Label lblEmployeeIDLabel1;
    protected System.Web.UI.WebControls.Label lblEmployeeIdData;
    protected System.Web.UI.WebControls.Label lblEmployeeNameLabel1;
    protected System.Web.UI.WebControls.Label lblEmployeeNameData;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divEmployees;
    protected System.Web.UI.WebControls.Label lblLeaveApplicationDate;
    protected System.Web.UI.WebControls.Label lblLeaveApplicationDateData;
    protected System.Web.UI.WebControls.Label lblFromDate;
    protected System.Web.UI.WebControls.TextBox txtFromDate;
    protected System.Web.UI.WebControls.Label lblToDate;
    protected System.Web.UI.WebControls.Label Label4;
    protected System.Web.UI.WebControls.Label lblType;
    protected System.Web.UI.WebControls.Label lbl_InTime;
    protected System.Web.UI.WebControls.TextBox lbl_InPunchTime;
    protected System.Web.UI.WebControls.Label lbl_outTime;
    protected System.Web.UI.WebControls.TextBox lbl_outPunchTime;
    protected System.Web.UI.WebControls.HiddenField hdfInPunchTime;
    protected System.Web.UI.WebControls.HiddenField hdfDayWorked;
    protected System.Web.UI.WebControls.HiddenField hdfoutPunchTime;
    protected System.Web.UI.WebControls.HiddenField hdfTotalWorkedHrs;
    protected System.Web.UI.WebControls.HiddenField hdfProcess_Rec_ID;
    protected System.Web.UI.WebControls.HiddenField hdfEmployee_Id;
    protected System.Web.UI.WebControls.HiddenField hdfLevelName;
    protected System.Web.UI.WebControls.HiddenField hdfOverTimeStatus;
    protected System.Web.UI.WebControls.HiddenField hdfTopLevelID;
    protected System.Web.UI.WebControls.HiddenField hdfExtraMins;
    protected System.Web.UI.WebControls.Label lbl_DayWorked;
    protected System.Web.UI.WebControls.TextBox Txt_OTType;
    protected System.Web.UI.WebControls.Label lbl_WorkedHrs;
    protected System.Web.UI.WebControls.TextBox lbl_TotalWorkedHrs;
    protected System.Web.UI.WebControls.Label lblReason;
    protected System.Web.UI.WebControls.TextBox txtReason;
    protected System.Web.UI.WebControls.LinkButton btnAdd;
    protected System.Web.UI.WebControls.LinkButton btnCancel;
    #endregion

    #region private variables
    /// <summary>
    /// Data-access and helper objects are created with each page instance, so nothing in them
    /// carries over between requests.
    /// </summary>
    private EmployeeEventData objEmployeeEventData = new EmployeeEventData();
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    private LeaveApplicationEventData objLeaveApplication = new LeaveApplicationEventData();
    private Email_Triggering ObjEmailTrigger = new Email_Triggering();
    private OTEventData objOT = new OTEventData();
    private cls_Common objClassCommon = new cls_Common();
    private DataSet ds_Checkuser = new DataSet();

    private DateTime dtCurrentDate;
    private DateTime dtApplicationDate;
    private DateTime dtFromDate;

    private DateTime dtExpiryDate;

    private DataSet dsEmployeeDetails = new DataSet();
    private DataSet dsCompensation = new DataSet();
    private string strFromDateTime;
    private string strApplicationDate;
    private string strApplyDate;
    /// <summary>
    /// Stays false unless mail is actually attempted in btnAdd_Click, which makes the "saved, email
    /// not sent" message the default outcome.
    /// </summary>
    private bool blnCheckEmail;
    private string gstrDateFormat = string.Empty;
    /// <summary>
    /// Reference date for users with special rights or in the IndividualUsers group in
    /// CompareCurrentdate; it is read there but not assigned anywhere in this class.
    /// </summary>
    private DateTime gdtmBackDate;
    /// <summary>
    /// Result of CheckIndividualUser, refreshed in every Page_Load so btnAdd_Click, which runs
    /// after load, sees the current value.
    /// </summary>
    private int intIndividualUser = 0;
    /// <summary>
    /// rm and ci are set in Page_Load and used by every later handler and validator to build
    /// localized labels and alerts.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    private int intEmployeeId;
    private string strEmpFirstName;
    private string strEmpLastName;
    private string strEmailIdSanctioningAuthority;
    private string strEmailIdReportingTo;
    private string strEmployeeCodeId;
    private string strEmployeeName;
    private string strlevelName;
    private string strEmailID;
    #endregion
    #endregion

    #region PageLoad
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        if (!Page.IsPostBack)
        {
            // The menu setup runs only on the first GET; postbacks skip it.
            objClassCommon.menu("OverTime", "254");
        }
        // Runs on every request, postbacks included, so a group without the add right is
        // redirected before any handler can save.
        UserRights();
        string strPreferedLanguage = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language is used as the resource base name inside the App_GlobalResources
        // assembly, so each language needs its own resource set there.
        rm = new ResourceManager(strPreferedLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        string strFromToDateAlert = "";
        strFromToDateAlert += "<script language='javascript'>";
        // Hands six localized messages to the client-side SetAlertMessages function in a fixed
        // order: employee ID, duty date, empty worked hours, zero worked hours, reason, save
        // confirmation. The client script depends on this positional order.
        strFromToDateAlert = strFromToDateAlert + "SetAlertMessages('" + rm.GetString("Alert_EntertheEmployeeID", ci) + "','" + rm.GetString("Alert_SelectDutyDate", ci) + "','" + rm.GetString("Alert_WorkedHoursShouldnotbeempty", ci) + "','" + rm.GetString("Alert_WorkedHoursShouldnotbe0hrs", ci) + "','" + rm.GetString("Validator_ManualTimeEntry_Reason", ci) + "','" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "');";
     
        strFromToDateAlert += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strFromToDateAlert);


        // Round-trips today's date through the current culture's short date string, giving today
        // at midnight with no time part.
        dtCurrentDate = System.Convert.ToDateTime(DateTime.Today.Date.ToShortDateString());
        lblLeaveApplicationDateData.Text = dtCurrentDate.ToString(Session["MDateFormat"].ToString());
        hdnDateFormat.Value = System.Convert.ToString(Session["IDateFormat"]);
        DataSet dsIndUserDetails = new DataSet();

        intIndividualUser = objCheckUser.CheckIndividualUser(System.Convert.ToString(Session["UserGroupName"]));
        Session["intIndividualUser"] = intIndividualUser;

        hdnEmployeeId.Value = "0";
        // Double negation: the admin panel is shown when the group is SuperAdmin or
        // CheckIndividualUser returned 0. For example, group "HR" with a result of 0 gets the
        // search panel, while any non-SuperAdmin with a non-zero result gets the own-employee
        // view.
        if (!((!(System.Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")) && (!(intIndividualUser == 0))))
        {
            divEmployees.Visible = false;
            divAdmin.Visible = true;
            lblManCount.Text = "3";
        }
        else
        {
            divEmployees.Visible = true;
            divAdmin.Visible = false;
            // In the own-employee view, the hidden employee ID is the session's EmpAutoId;
            // otherwise it stays "0" from the reset above.
            hdnEmployeeId.Value = System.Convert.ToString(Session["EmpAutoId"]);
            lblManCount.Text = "2";
            GetEmployeeName();
        }
    }
    #endregion

    /// <summary>
    /// Server validator for the duty date. It converts the entered text with the session's
    /// MDateFormat, parses it, and measures it against a reference date. It relies on rm and ci
    /// from Page_Load, which runs before server validation.
    /// </summary>
    public void CompareCurrentdate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = System.Convert.ToString(Session["MDateFormat"]);
            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtFromDate.Text, "D");
            DateTime dtFromDateTime = DateTime.Parse(strFromDateTime);
            TimeSpan oDiff;

            // Users with special rights and the IndividualUsers group are measured from
            // gdtmBackDate; everyone else is measured from the current date and time.
            if ((System.Convert.ToString(Session["HasSpecialRights"]) == "True") || (System.Convert.ToString(Session["UserGroupName"]) == "IndividualUsers"))
            {
                oDiff = dtFromDateTime.Subtract(gdtmBackDate);
            }
            else
            {
                DateTime dt = DateTime.Now;
                oDiff = dtFromDateTime.Subtract(dt);
            }
            // TimeSpan.Days truncates toward zero. At 10:30 today, a duty date of today is 10.5
            // hours earlier and gives Days = 0, so it is valid. Yesterday gives -34.5 hours, Days
            // = -1, and fails.
            int FromDateDebit = oDiff.Days;
            if (FromDateDebit >= 0) e.IsValid = true;
            else
            {
                e.IsValid = false;
            }
            // SuperAdmin overrides the result, so past dates are always accepted for that group.
            if (System.Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")
            {
                e.IsValid = true;
            }
            if (e.IsValid == false)
            {
                // The past-entry alert is emitted only on failure, under the key "setScript".
                string strScript = "<script language='javascript' type='text/javascript'>";
                strScript = strScript + "alert('" + rm.GetString("Alert_Pastentriesarenotallowed", ci) + "');";
                strScript += " </script>";
                this.RegisterStartupScript("setScript", strScript);
            }
        }
        catch (Exception f)
        {
            // A date that cannot be converted or parsed counts as invalid, but no alert script is
            // registered for it.
            e.IsValid = false;
        }
    }
    /// <summary>
    /// Fills the static captions from the resource manager. The ID and name captions are set twice
    /// because both the admin panel and the own-employee panel carry their own copies.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lblEmployeeIDLabel.Text = rm.GetString("email_EmployeeId", ci);
        lblEmployeeIDLabel1.Text = rm.GetString("email_EmployeeId", ci);
        lblEmployeeNameLabel.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeNameLabel1.Text = rm.GetString("email_EmployeeName", ci);
        lblLeaveApplicationDate.Text = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        lblFromDate.Text = rm.GetString("lbl_DutyDate", ci);
        lbl_InTime.Text = rm.GetString("ManualTimeEntry_In_Time", ci);
        lbl_outTime.Text = rm.GetString("ManualTimeEntry_Out_Time", ci);
        lbl_DayWorked.Text = rm.GetString("lbl_Dayworked", ci);
        lbl_WorkedHrs.Text = rm.GetString("lbl_ExtraWorkedHrs", ci);
        // The non-breaking spaces pad the localized text inside the link buttons.
        btnAdd.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci); ;
        btnCancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblReason.Text = rm.GetString("email_Reason", ci);
        lblHeaderLeaveApplication.Text = rm.GetString("Transaction_CompensationEntry", ci);
    }
    /// <summary>
    /// Converts and parses the duty date the same way as CompareCurrentdate but never sets
    /// e.IsValid. Parse errors are written into the response instead.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = System.Convert.ToString(Session["MDateFormat"]);

            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtFromDate.Text, "D");
            DateTime dtFromDateTime = DateTime.Parse(strFromDateTime);
        }
        catch (Exception f)
        {
            Response.Write(f.ToString());
        }
    }
    #region button Save Click

    /// <summary>
    /// Save handler. The checks run in order: page validators, then the leave-policy hidden flag,
    /// then the half-day hours flag, then the company comp-off setting. Each failure shows an alert
    /// and restores the page through client script. Only the last branch writes to the database.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        string AlertmessageforWH;
        if (Page.IsValid)
        {
            // hdnLeavePolicyStatus and hdnDayCompStatus are hidden fields, so their values come
            // from what the browser posts back.
            if (hdnLeavePolicyStatus.Value == "LeavePolicyNotAssign")
            {
                // The employee name box is refilled from the hidden field before the alert
                // re-renders the page. The EmpName and EmpNameForCompensationEntry client calls
                // re-run the client lookups with the date format.
                txt_Name.Text = System.Convert.ToString(hdnEmployeeName.Value);
                AlertmessageforWH = "";
                AlertmessageforWH += "<script language='javascript'>";
                AlertmessageforWH = AlertmessageforWH + "alert('" + rm.GetString("Alert_LeavePolicynotallocatedforthisemployee", ci) + "');";
                AlertmessageforWH += "EmpName('CompOff');";
                AlertmessageforWH = AlertmessageforWH + "EmpNameForCompensationEntry('date', '" + hdnDateFormat.Value + "');";
                AlertmessageforWH += "</script>";
                Page.RegisterStartupScript("Alertalreadyapplied", AlertmessageforWH);
            }
            else
            {
                if (hdnDayCompStatus.Value == "Not Reached")
                {
                    txt_Name.Text = System.Convert.ToString(hdnEmployeeName.Value);
                    AlertmessageforWH = "";
                    AlertmessageforWH += "<script language='javascript'>";
                    AlertmessageforWH = AlertmessageforWH + "alert('" + rm.GetString("Alert_Definedhalfdaycompoffhoursnotreached", ci) + "');";
                    AlertmessageforWH += "EmpName('CompOff');";
                    AlertmessageforWH = AlertmessageforWH + "EmpNameForCompensationEntry('date', '" + hdnDateFormat.Value + "');";
                    AlertmessageforWH += "</script>";
                    Page.RegisterStartupScript("Alertalreadyapplied", AlertmessageforWH);
                }
                else
                {
                    int iCompensationFlag=0;
                    // Reads the comp-off setting for the company in hdfTopLevelID; only a value of
                    // 1 lets the entry through. Any other value shows the "request not allowed"
                    // alert.
                    iCompensationFlag = objOT.GetShiftSettingsByComIdForCompOff(System.Convert.ToInt32(hdfTopLevelID.Value));
                    if (iCompensationFlag == 1)
                    {
                        #region Apply compensation
                        gstrDateFormat = System.Convert.ToString(Session["MDateFormat"]);
                        // strApplicationDate is the duty date typed by the user. strApplyDate, set
                        // further down, is today's date taken back from the label. Both are
                        // converted with the same MDateFormat.
                        strApplicationDate = objClassCommon.DateConvertion(gstrDateFormat, txtFromDate.Text);
                        // The same test as the own-employee branch of Page_Load. For those users
                        // the employee ID and the hours come from the server rather than from the
                        // posted hidden fields.
                        if ((!(System.Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")) && (!(intIndividualUser == 0)))
                        {
                            // An individual user saves for himself, with the extra hours that his processed data holds for the duty date.
                            hdfEmployee_Id.Value = System.Convert.ToString(Session["EmpAutoId"]);
                            DataTable dtDutyDate = new ManualEntryEventData().SelectEmployeeShiftDateDetails(System.Convert.ToString(Session["EmployeeCodeId"]), strApplicationDate);
                            hdfTotalWorkedHrs.Value = dtDutyDate.Rows.Count > 0 ? System.Convert.ToString(dtDutyDate.Rows[0]["Ot"]) : "";
                            // When no processed row exists for the date, the extra minutes default
                            // to "0" so the Convert.ToInt32 in the insert call has a number to
                            // parse. The worked hours become an empty string.
                            hdfExtraMins.Value = dtDutyDate.Rows.Count > 0 ? System.Convert.ToString(dtDutyDate.Rows[0]["ExtraMins"]) : "0";
                        }

                        strApplyDate = objClassCommon.DateConvertion(gstrDateFormat, lblLeaveApplicationDateData.Text);
                        // The first cell of the first returned table is the outcome. "1" means
                        // inserted and "0" means an entry already exists for that duty date.
                        dsCompensation = objOT.InsertCompoff(System.Convert.ToInt32(hdfProcess_Rec_ID.Value),
                            System.Convert.ToInt32(hdfEmployee_Id.Value), strApplyDate, strApplicationDate, System.Convert.ToString(hdfTotalWorkedHrs.Value), System.Convert.ToInt32(hdfExtraMins.Value), System.Convert.ToString(hdfOverTimeStatus.Value),System.Convert.ToInt32(hdfTopLevelID.Value), System.Convert.ToString(hdfDayWorked.Value), System.Convert.ToString(hdfInPunchTime.Value), System.Convert.ToString(hdfoutPunchTime.Value), System.Convert.ToString(txtReason.Text), 0, "I");

                        // On success the employee's record is reloaded by ID to address the
                        // notification mail.
                        if (dsCompensation.Tables[0].Rows[0][0].ToString() == "1")
                        {


                            #region email trigger code
                            // Trigger email
                            dsEmployeeDetails = objLeaveApplication.GetEmployeeDetails(System.Convert.ToInt32(hdfEmployee_Id.Value));

                            if (dsEmployeeDetails.Tables.Count > 0)
                            {
                                if (dsEmployeeDetails.Tables[0].Rows.Count > 0)
                                {
                                    // A DBNull reporting or approval address leaves that field
                                    // null for SendMailCompOff.
                                    if (dsEmployeeDetails.Tables[0].Rows[0]["ReportingToEmailID"] != System.DBNull.Value)
                                    {
                                        strEmailIdReportingTo = System.Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["ReportingToEmailID"]);
                                    }

                                    if (dsEmployeeDetails.Tables[0].Rows[0]["ApprovalAuthorityEmailID"] != System.DBNull.Value)
                                    {
                                        strEmailIdSanctioningAuthority = System.Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["ApprovalAuthorityEmailID"]);
                                    }
                                    strEmpFirstName = System.Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Employee_FirstName"]);
                                    strEmpLastName = System.Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Employee_LastName"]);
                                    strEmployeeCodeId = System.Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Employee_Code_Id"]);
                                    strEmployeeName = strEmpFirstName + " " + strEmpLastName;
                                    strlevelName = System.Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["levelName"]);
                                    strEmailID = System.Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["EmailId"]);
                                    // Mail is sent only when employee details come back with at
                                    // least one row; otherwise blnCheckEmail keeps its false
                                    // default.
                                    blnCheckEmail = ObjEmailTrigger.SendMailCompOff(strEmailID, strEmailIdReportingTo,
                                    strEmailIdSanctioningAuthority, strEmployeeCodeId,
                                    strEmployeeName, System.Convert.ToString(lblLeaveApplicationDateData.Text), System.Convert.ToString(txtFromDate.Text),
                                    System.Convert.ToString(hdfInPunchTime.Value), System.Convert.ToString(hdfoutPunchTime.Value),
                                    System.Convert.ToString(hdfDayWorked.Value), System.Convert.ToString(hdfTotalWorkedHrs.Value), System.Convert.ToString(txtReason.Text),
                                    System.Convert.ToString(hdfOverTimeStatus.Value),
                                    strlevelName, "Add");
                                }
                            }
                            #endregion
                            // Both outcomes confirm the save and replace the browser location with
                            // the list page. The replace keeps this form out of history, so Back
                            // does not resubmit it. Only the message says whether the mail went
                            // out.
                            if (blnCheckEmail == true)
                            {
                                AlertmessageforWH = "";
                                AlertmessageforWH += "<script language='javascript'>";
                                AlertmessageforWH = AlertmessageforWH + "alert('" + rm.GetString("Alert_COffCreditApplicationSavedSuccessfully", ci) + "');";
                                AlertmessageforWH += "location.replace('TA_UI_Transactions_ManualCompensationEntry.aspx');";
                                AlertmessageforWH += "</script>";
                                Page.RegisterStartupScript("AlertPAdd65507866", AlertmessageforWH);
                            }
                            else
                            {
                                AlertmessageforWH = "";
                                AlertmessageforWH += "<script language='javascript'>";
                                AlertmessageforWH = AlertmessageforWH + "alert('" + rm.GetString("Alert_COffCreditApplicationSavedSuccessfullyEmailNot", ci) + "');";
                                AlertmessageforWH += "location.replace('TA_UI_Transactions_ManualCompensationEntry.aspx');";
                                AlertmessageforWH += "</script>";
                                Page.RegisterStartupScript("AlertPAdd65507866", AlertmessageforWH);
                            }
                        }
                        else if (dsCompensation.Tables[0].Rows[0][0].ToString() == "0")
                        {
                            // Duplicate entry: the form is restored the same way as the earlier
                            // rejections, and nothing is saved.
                            txt_Name.Text = System.Convert.ToString(hdnEmployeeName.Value);
                            AlertmessageforWH = "";
                            AlertmessageforWH += "<script language='javascript'>";
                            AlertmessageforWH = AlertmessageforWH + "alert('" + rm.GetString("Alert_CompensationEntryisalreadyapplied", ci) + "');";
                            AlertmessageforWH += "EmpName('CompOff');";
                            AlertmessageforWH = AlertmessageforWH + "EmpNameForCompensationEntry('date', '" + hdnDateFormat.Value + "');";
                            AlertmessageforWH += "</script>";
                            Page.RegisterStartupScript("Alertalreadyapplied", AlertmessageforWH);

                        }
                        #endregion
                    }
                    else
                    {
                        #region Apply compensation is off
                        // The company setting was not 1, so no insert is attempted.
                        AlertmessageforWH = "";
                        AlertmessageforWH += "<script language='javascript'>";
                        AlertmessageforWH = AlertmessageforWH + "alert('" + rm.GetString("Alert_CompensationEntryRequestisnotallowed", ci) + "');";
                        AlertmessageforWH += "EmpName('CompOff');";
                        AlertmessageforWH = AlertmessageforWH + "EmpNameForCompensationEntry('date', '" + hdnDateFormat.Value + "');";
                        AlertmessageforWH += "</script>";
                        Page.RegisterStartupScript("AlertRequestisnot", AlertmessageforWH);
                        #endregion
                    }
                }
            }
        }
    }
    #endregion

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Returns to the compensation entry list without saving.
        Response.Redirect("../Transactions/TA_UI_Transactions_ManualCompensationEntry.aspx");
    }

    private void UserRights()
    {
        // Asks for the group's "addPrv" right on menu 254. An empty first table means no right and
        // sends the user to the transactions landing page.
        ds_Checkuser = objCheckUser.checkRights(Convert.ToInt32(254), Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }
    /// <summary>
    /// Fills the own-employee panel. The ID comes straight from the session's EmployeeCodeId and
    /// the name is looked up by EmpAutoId.
    /// </summary>
    public void GetEmployeeName()
    {
        DataSet dsEmp = new DataSet();
        // A missing or empty session user means the session is gone, so the page sends the browser
        // to the login page.
        if ((Session["user"] == null) || (Session["user"].ToString() == ""))
        {
            // Redirect to Login page
            Response.Redirect("../Index.aspx");
        }
        else
        {
                lblEmployeeIdData.Text = this.Session["EmployeeCodeId"].ToString();
                intEmployeeId = System.Convert.ToInt32(Session["EmpAutoId"]);
                dsEmp = new DataSet();
                dsEmp = objEmployeeEventData.Select_EmployeeDetailsNewbyId(intEmployeeId);
                // If the lookup returns no row, the name label is left as it was.
                if (dsEmp.Tables[0].Rows.Count > 0)
                {
                    strEmpFirstName = System.Convert.ToString(dsEmp.Tables[0].Rows[0]["Employee_FirstName"]);
                    strEmpLastName = System.Convert.ToString(dsEmp.Tables[0].Rows[0]["Employee_LastName"]);
                    lblEmployeeNameData.Text = strEmpFirstName + " " + strEmpLastName;
                }
        }
    }
}
