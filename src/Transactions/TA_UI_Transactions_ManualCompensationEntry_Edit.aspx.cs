/*
 * Edits an existing compensation entry picked by the CoffId query string. Each request checks add
 * rights for menu 254, loads localized labels and alert texts, and shows today's date. On the
 * first request, GetEmployeeName fills labels, text boxes and hidden fields from the stored
 * record; those hidden fields then carry the record's ids and values into the save postback. On
 * save, btnAdd_Click checks the client status and the shift setting, then calls InsertCompoff. If
 * that succeeds, it loads the employee's details, sends a "Modify" mail, alerts and returns to the
 * list page.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessAccessLayer;
using System.Globalization;
using System.Resources;
public partial class Transactions_TA_UI_Transactions_ManualCompensationEntry_Edit : Base.BasePage
{
    Email_Triggering ObjEmailTrigger = new Email_Triggering();

    LeaveApplicationEventData objLeaveApplication = new LeaveApplicationEventData();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    OTEventData objOT = new OTEventData();
    cls_Common objClassCommon = new cls_Common();
    DataSet ds_Checkuser = new DataSet();
    DataSet dsCompensation = new DataSet();
    DataSet dsEmployeeDetails = new DataSet();
    /// <summary>
    /// Recomputed from the user group on every request. A nonzero value sends non-SuperAdmin users
    /// down the individual-user branch of btnAdd_Click.
    /// </summary>
    int intIndividualUser = 0;
    /// <summary>
    /// Filled from the CoffId query string on each request. GetEmployeeName passes it to
    /// Convert.ToInt32, so the first request needs an integer here.
    /// </summary>
    string strCompoffID = string.Empty;
    string gstrDateFormat = string.Empty;
    private DateTime gdtmBackDate;
    DateTime dtCurrentDate;
    DateTime dtApplicationDate;
    DateTime dtFromDate;
    DateTime dtExpiryDate;
    private ResourceManager rm;
    private CultureInfo ci;
    /// <summary>
    /// Starts false and stays false if no employee row is found. The save then still succeeds, but
    /// the "email not sent" alert is shown.
    /// </summary>
    private bool blnCheckEmail;
    /// <summary>
    /// Like strEmailIdReportingTo, stays null when the database column holds DBNull.
    /// </summary>
    private string strEmailIdSanctioningAuthority;
    private string strEmailIdReportingTo;
    private string strEmployeeCodeId;
    private string strEmployeeName;
    private string strlevelName;
    private string strEmailID;
    private string strEmpFirstName;
    private string strEmpLastName;
    private string strFromDateTime;
    private string strApplicationDate;
    private string strApplyDate;
    /// <summary>
    /// Runs before any click handler, so rm and ci are ready for the alert scripts the handlers
    /// build. Order: base load, menu on first request, rights check, resources and labels, client
    /// alert texts, dates, user flag, query string, then the record load on first request only.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strLanguageId;
        StringBuilder sbrScript = new StringBuilder();

        if (!Page.IsPostBack)
        {
            objClassCommon.menu("OverTime", "254");
        }
        // Runs on postbacks too, so a user without add rights cannot save through a posted form.
        // The redirect ends the request.
        UserRights();
        strLanguageId = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        // The active language id in the session is the resource base name. The resources come from
        // the App_GlobalResources assembly.
        rm = new System.Resources.ResourceManager(strLanguageId, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        LoadStrings(ci);
        sbrScript.Append("<script language='javascript'>");
        // The six texts go into single-quoted JavaScript arguments, in the order the client
        // function SetAlertMessages takes them.
        sbrScript.Append("SetAlertMessages('" + rm.GetString("Alert_EntertheEmployeeID", ci) + "','" + rm.GetString("Alert_SelectDutyDate", ci) + "','" + rm.GetString("Alert_WorkedHoursShouldnotbeempty", ci) + "','" + rm.GetString("Alert_WorkedHoursShouldnotbe0hrs", ci) + "','" + rm.GetString("Validator_ManualTimeEntry_Reason", ci) + "','" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "');");
        sbrScript.Append("</script>");
        Page.RegisterStartupScript("SetAlertMessages", sbrScript.ToString());

        // Round-trips today's date through its short string, which gives today at midnight.
        dtCurrentDate = Convert.ToDateTime(DateTime.Today.Date.ToShortDateString());
        // View state is restored before Page_Load, but this line runs again on postbacks. So
        // btnAdd_Click reads today's date from this label, not the stored application date that
        // GetEmployeeName shows on the first request.
        lblLeaveApplicationDateData.Text = dtCurrentDate.ToString(Session["MDateFormat"].ToString());
        hdnDateFormat.Value = System.Convert.ToString(Session["IDateFormat"]);

        intIndividualUser = objCheckUser.CheckIndividualUser(System.Convert.ToString(Session["UserGroupName"]));
        Session["intIndividualUser"] = intIndividualUser;
        hdnEmployeeId.Value = "0";
        if (Request.QueryString["CoffId"] != null)
        {
            strCompoffID = Request.QueryString["CoffId"].ToString();
        }

        // Postbacks keep the loaded values through view state and hidden fields, so the record is
        // read only once.
        if (!IsPostBack)
        {
            GetEmployeeName();
        }
    }

    /// <summary>
    /// Server validator for the duty date. The date is converted from the MDateFormat pattern and
    /// compared with gdtmBackDate for special-rights users and the IndividualUsers group, and with
    /// the current time for everyone else. For example, if it is now 10:00, today's date gives −10
    /// hours, so Days is 0 and the date is valid. Yesterday gives −34 hours, so Days is −1 and the
    /// date is rejected.
    /// </summary>
    public void CompareCurrentdate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = System.Convert.ToString(Session["MDateFormat"]);
            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtFromDate.Text, "D");
            DateTime dtFromDateTime = DateTime.Parse(strFromDateTime);
            TimeSpan DayDiff;
            if (Convert.ToString(Session["HasSpecialRights"]) == "True" || Convert.ToString(Session["UserGroupName"]) == "IndividualUsers")
            {
                DayDiff = dtFromDateTime.Subtract(gdtmBackDate);
            }
            else
            {
                DateTime dtm = DateTime.Now;
                DayDiff = dtFromDateTime.Subtract(dtm);
            }
            int daysdiff = DayDiff.Days;
            if (daysdiff >= 0)
                e.IsValid = true;
            else
            {
                e.IsValid = false;
            }
            // SuperAdmin overrides whatever the date comparison decided.
            if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")
            {
                e.IsValid = true;
            }
            if (e.IsValid == false)
            {
                string script = "<script language='javascript' type='text/javascript'>";
                script = script + "alert('" + rm.GetString("Alert_Pastentriesarenotallowed", ci) + "');";
                script += " </script>";
                base.RegisterStartupScript("setScript", script);
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex.ToString());
        }
    }
    private void LoadStrings(CultureInfo ci)
    {
        lblEmployeeIDLabel1.Text = rm.GetString("email_EmployeeId", ci);
        lblEmployeeNameLabel1.Text = rm.GetString("email_EmployeeName", ci);
        lblLeaveApplicationDate.Text = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        lblFromDate.Text = rm.GetString("lbl_DutyDate", ci);
        lbl_InTime.Text = rm.GetString("ManualTimeEntry_In_Time", ci);
        lbl_outTime.Text = rm.GetString("ManualTimeEntry_Out_Time", ci);
        lbl_DayWorked.Text = rm.GetString("lbl_Dayworked", ci);
        lbl_WorkedHrs.Text = rm.GetString("lbl_ExtraWorkedHrs", ci);
        btnAdd.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btnCancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblReason.Text = rm.GetString("email_Reason", ci);
        lbl_Status.Text = rm.GetString("email_Status", ci);
        lblHeaderLeaveApplication.Text = rm.GetString("Transaction_CompensationEntry", ci);
    }
    /// <summary>
    /// Parses the duty date the same way as CompareCurrentdate but leaves e.IsValid as it was. Only
    /// a failed parse shows, through the exception text.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = System.Convert.ToString(Session["MDateFormat"]);
            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtFromDate.Text, "D");
            DateTime dtFromDateTime = DateTime.Parse(strFromDateTime);
        }
        catch (Exception ex)
        {
            Response.Write(ex.ToString());
        }
    }

    /// <summary>
    /// Saves only when every validator passed. The hidden day-comp status, then the shift setting
    /// for hdfTopLevelID, decide whether InsertCompoff is called at all.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {

        if (Page.IsValid)
        {
            string strScript;
            // The save stops here. The alert is followed by calls to the client functions EmpName
            // and EmpNameForCompensationEntry, as in the other rejection branches.
            if ((hdnDayCompStatus.Value == "Not Reached"))
            {
                strScript = "";
                strScript += "<script language='javascript'>";
                strScript = strScript + "alert('"+rm.GetString("Alert_Definedhalfdaycompoffhoursnotreached", ci) + "');";
                strScript += "EmpName('CompOff');";
                strScript = strScript + "EmpNameForCompensationEntry('date', '"+hdnDateFormat.Value+"');";
                strScript += "</script>";
                this.Page.RegisterStartupScript("Alertalreadyapplied", strScript);
            }
            else
            {
                int intShiftSettings = 0;
                // Only a setting of 1 allows the save; any other value shows the not-allowed
                // alert. hdfTopLevelID must hold an integer, or the conversion throws.
                intShiftSettings = objOT.GetShiftSettingsByComIdForCompOff(Convert.ToInt32(hdfTopLevelID.Value));
                if (intShiftSettings == 1)
                {
                    gstrDateFormat = System.Convert.ToString(Session["MDateFormat"]);
                    // Converts the duty date text from the MDateFormat pattern before it goes to
                    // InsertCompoff.
                    strApplicationDate = objClassCommon.DateConvertion(gstrDateFormat, txtFromDate.Text);
                    if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin" && intIndividualUser != 0)
                    {
                        // An individual user saves for himself, with the extra hours that his processed data holds for the duty date.
                        hdfEmployee_Id.Value = Convert.ToString(Session["EmpAutoId"]);
                        DataTable dtDutyDate = new ManualEntryEventData().SelectEmployeeShiftDateDetails(Convert.ToString(Session["EmployeeCodeId"]), strApplicationDate);
                        // With no processed row, worked hours become blank and extra minutes
                        // become "0". That keeps the later Convert.ToInt32 of hdfExtraMins valid.
                        hdfTotalWorkedHrs.Value = dtDutyDate.Rows.Count > 0 ? Convert.ToString(dtDutyDate.Rows[0]["Ot"]) : "";
                        hdfExtraMins.Value = dtDutyDate.Rows.Count > 0 ? Convert.ToString(dtDutyDate.Rows[0]["ExtraMins"]) : "0";
                    }
                    strApplyDate = objClassCommon.DateConvertion(gstrDateFormat, lblLeaveApplicationDateData.Text);

                    // Every hidden value converted with Convert.ToInt32 must hold integer text, or
                    // a FormatException is thrown. The first cell of the first returned table is
                    // the result: "1" means saved, "0" means already applied, and any other value
                    // shows no message.
                    dsCompensation = objOT.InsertCompoff(Convert.ToInt32(hdfProcess_Rec_ID.Value), Convert.ToInt32(hdfEmployee_Id.Value), strApplyDate, strApplicationDate,
                       Convert.ToString(hdfTotalWorkedHrs.Value), Convert.ToInt32(hdfExtraMins.Value), Convert.ToString(hdfOverTimeStatus.Value), Convert.ToInt32(hdfTopLevelID.Value),
                       Convert.ToString(hdfDayWorked.Value), Convert.ToString(hdfInPunchTime.Value), Convert.ToString(hdfoutPunchTime.Value), Convert.ToString(txtReason.Text), Convert.ToInt32(hdfCompOffID.Value), "D");

                    if (dsCompensation.Tables[0].Rows[0][0].ToString() == "1")
                    {
                        // The mail is attempted only when details come back with at least one row.
                        dsEmployeeDetails = objLeaveApplication.GetEmployeeDetails(Convert.ToInt32(hdfEmployee_Id.Value));
                        if (dsEmployeeDetails.Tables.Count > 0)
                        {
                            if (dsEmployeeDetails.Tables[0].Rows.Count > 0)
                            {
                                // DBNull checks keep the email fields null instead of turning them
                                // into empty strings.
                                if (!object.ReferenceEquals(dsEmployeeDetails.Tables[0].Rows[0]["ReportingToEmailID"], DBNull.Value))
                                {
                                    strEmailIdReportingTo = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["ReportingToEmailID"]);
                                }
                                if (!object.ReferenceEquals(dsEmployeeDetails.Tables[0].Rows[0]["ApprovalAuthorityEmailID"], DBNull.Value))
                                {
                                    strEmailIdSanctioningAuthority = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["ApprovalAuthorityEmailID"]);
                                }
                                strEmpFirstName = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Employee_FirstName"]);
                                strEmpLastName = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Employee_LastName"]);
                                strEmployeeCodeId = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Employee_Code_Id"]);
                                strEmployeeName = strEmpFirstName + " " + strEmpLastName;
                                strlevelName = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["levelName"]);
                                strEmailID = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["EmailId"]);

                                // The mail result alone chooses which success alert follows. The
                                // record is saved either way.
                                blnCheckEmail = ObjEmailTrigger.SendMailCompOff(strEmailID, strEmailIdReportingTo, strEmailIdSanctioningAuthority, strEmployeeCodeId, strEmployeeName, Convert.ToString(lblLeaveApplicationDateData.Text),
                                    Convert.ToString(txtFromDate.Text), Convert.ToString(hdfInPunchTime.Value), Convert.ToString(hdfoutPunchTime.Value), Convert.ToString(hdfDayWorked.Value), Convert.ToString(hdfTotalWorkedHrs.Value), Convert.ToString(txtReason.Text), Convert.ToString(hdfOverTimeStatus.Value), strlevelName, "Modify");
                            }
                        }

                        // Both branches use the same script key and location.replace, so the edit
                        // form is replaced in the browser history by the list page.
                        if (blnCheckEmail == true)
                        {
                            strScript = "";
                            strScript += "<script language='javascript'>";
                            strScript = strScript + "alert('" + rm.GetString("Alert_COffCreditApplicationSavedSuccessfully", ci) + "');";
                            strScript += "location.replace('TA_UI_Transactions_ManualCompensationEntry.aspx');";
                            strScript += "</script>";
                            this.Page.RegisterStartupScript("AlertPAdd65507866", strScript);
                        }
                        else
                        {
                            strScript = "";
                            strScript += "<script language='javascript'>";
                            strScript = strScript + "alert('" + rm.GetString("Alert_COffCreditApplicationSavedSuccessfullyEmailNot", ci) + "');";
                            strScript += "location.replace('TA_UI_Transactions_ManualCompensationEntry.aspx');";
                            strScript += "</script>";
                            this.Page.RegisterStartupScript("AlertPAdd65507866", strScript);
                        }
                    }
                    else if (dsCompensation.Tables[0].Rows[0][0].ToString() == "0")
                    {
                        // Refills the name label from hdnEmployeeName before the already-applied
                        // alert.
                        lblEmployeeNameData.Text = Convert.ToString(hdnEmployeeName.Value);
                        strScript = "";
                        strScript += "<script language='javascript'>";
                        strScript = strScript + "alert('" + rm.GetString("Alert_CompensationEntryisalreadyapplied", ci) + "');";
                        strScript += "EmpName('CompOff');";
                        strScript = strScript + "EmpNameForCompensationEntry('date', '" + hdnDateFormat.Value + "');";
                        strScript += "</script>";
                        this.Page.RegisterStartupScript("Alertalreadyapplied", strScript);
                    }
                }
                else
                {
                    strScript = "";
                    strScript += "<script language='javascript'>";
                    strScript = strScript + "alert('" + rm.GetString("Alert_CompensationEntryRequestisnotallowed", ci) + "');";
                    strScript += "EmpName('CompOff');";
                    strScript = strScript + "EmpNameForCompensationEntry('date', '"+hdnDateFormat.Value+"');";
                    strScript += "</script>";
                    this.Page.RegisterStartupScript("AlertRequestisnot", strScript);
                }
            }
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Returns to the list page without saving anything.
        Response.Redirect("../Transactions/TA_UI_Transactions_ManualCompensationEntry.aspx");
    }

    /// <summary>
    /// Asks for the "addPrv" right on menu 254 for the user's group. An empty first table sends the
    /// user to the transactions landing page, which ends the request.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(254, System.Convert.ToInt32(Session["userGroup_Id"]), "addPrv");

        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }

    /// <summary>
    /// Loads the record on the first request only. It fills the display controls and the hidden
    /// fields that btnAdd_Click later passes to InsertCompoff.
    /// </summary>
    public void GetEmployeeName()
    {
        if (Session["user"] == null || Session["user"].ToString() == "")
            Response.Redirect("../Index.aspx");
        else
        {
            dsCompensation = objLeaveApplication.SelectCompensationDatabyid(Convert.ToInt32(strCompoffID));
            // Same check as in Page_Load, repeated here.
            intIndividualUser = objCheckUser.CheckIndividualUser(System.Convert.ToString(Session["UserGroupName"]));

            if (dsCompensation.Tables[0].Rows.Count > 0)
            {
                lblEmployeeIdData.Text = dsCompensation.Tables[0].Rows[0]["Employee_Id"].ToString();
                lblEmployeeNameData.Text = dsCompensation.Tables[0].Rows[0]["Employee_FirstName"].ToString();
                // Shows the stored application date as text. Page_Load's today's date applies
                // again on later postbacks.
                lblLeaveApplicationDateData.Text = dsCompensation.Tables[0].Rows[0]["ApplicationDate"].ToString();
                txtFromDate.Text = dsCompensation.Tables[0].Rows[0]["FromDate"].ToString();
                Txt_OTType.Text = dsCompensation.Tables[0].Rows[0]["DayWorked"].ToString();
                lbl_InPunchTime.Text = dsCompensation.Tables[0].Rows[0]["InTime"].ToString();
                lbl_outPunchTime.Text = dsCompensation.Tables[0].Rows[0]["OutTime"].ToString();
                lbl_TotalWorkedHrs.Text = dsCompensation.Tables[0].Rows[0]["WorkedHours"].ToString();
                // Worked hours go into a hidden field, which is the value saved and mailed for
                // users outside the individual-user branch.
                hdfTotalWorkedHrs.Value = dsCompensation.Tables[0].Rows[0]["WorkedHours"].ToString();
                lblStatus.Text = dsCompensation.Tables[0].Rows[0]["Comp_Status"].ToString();
                hdfCompOffID.Value = dsCompensation.Tables[0].Rows[0]["Compensation_Id"].ToString();
                txtReason.Text = dsCompensation.Tables[0].Rows[0]["Reason"].ToString();
                // E_Employee_ID and Process_RecID are the ids passed to InsertCompoff. Employee_Id
                // only fills the display label.
                hdfEmployee_Id.Value = dsCompensation.Tables[0].Rows[0]["E_Employee_ID"].ToString();
                hdfProcess_Rec_ID.Value = dsCompensation.Tables[0].Rows[0]["Process_RecID"].ToString();

                string strScript = "";
                strScript += "<script language='javascript'>";
                // Uses hdnDateFormat, which Page_Load sets from IDateFormat before this method
                // runs.
                strScript = strScript + "EmpNameForCompensationEntry('date', '" + hdnDateFormat.Value + "');";
                strScript += "</script>";
                this.Page.RegisterStartupScript("AlertRequestisnot", strScript);
            }
            else
                gstrDateFormat = System.Convert.ToString(Session["MDateFormat"]);
        }
    }

}
