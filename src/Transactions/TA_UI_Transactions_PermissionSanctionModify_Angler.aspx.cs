/*
 * Shows one permission request, chosen by the Permission_Id query value, to the person who must
 * act on it, lets them pick a new status with remarks, stores the change and mails the people
 * involved. Page_Load sets up resources and, on the first request only, checks rights, builds the
 * side menu and calls SanctionViewDetails, which fills the labels and works out from the approval
 * chain which status buttons stay enabled. ControlCreation runs on every request to rebuild the
 * conversation table and keeps an HTML copy of it in strHtml. btn_Save_Click re-reads the request,
 * re-checks authority, writes the conversation entry and the sanction, then calls SendMail, which
 * embeds strHtml in the message. Values needed after a postback travel in ViewState (CompanyId,
 * StatusOnLoad, vsCommentsBy, dtSanctionView) and in Session.
 */
using System;
using Resources;
using TimeSheet;
using System.Data;
using System.Collections;
using System.Globalization;
using System.Configuration;
using System.Resources;
using System.Web.Security;
using System.Text;
using System.Net.Mail;
using System.Net.Mime;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using BusinessAccessLayer;
using System.Threading;
using System.Reflection;

public partial class Transactions_TA_UI_Transactions_PermissionSanctionModify_Angler : Base.BasePage,System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Single-row result of GetPermissionByPermissionId. It is filled on the first load and again
    /// on save, and a copy is kept in ViewState so SendMail can read LevelId and DesignationId from
    /// it during a postback.
    /// </summary>
    DataTable dtSanctionView = new DataTable();

    /// <summary>
    /// Data-access objects for the leave, permission and leave-settings queries; every page
    /// instance creates its own set.
    /// </summary>
    LeaveApplicationEventData_Angler objLeaveApplicationEventData = new LeaveApplicationEventData_Angler();
    PermissionEventData_Angler objPermissionEventData = new PermissionEventData_Angler();
    LeaveSettingsEventData_Angler objLeaveSettingsEventData = new LeaveSettingsEventData_Angler();

    /// <summary>
    /// Shared helper used here for the menu call, date conversions and the actual sending of mail
    /// messages.
    /// </summary>
    cls_Common objClassCommon = new cls_Common();

    /// <summary>
    /// Holds the checkRights result read by Userrights; any returned row lets the user stay on the
    /// page.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Result sets read in btn_Save_Click to find the mail address and employee id of the sanction
    /// authority and of the reporting person.
    /// </summary>
    DataSet ds_EmailIdOfSanctionAuthority = new DataSet();
    CCGroupEventData_Angler objCCGroup = new CCGroupEventData_Angler();

    DataSet dsEmailIdOfReportingTo = new DataSet();
    DataSet dsRecordsCount = new DataSet();

    /// <summary>
    /// Receives the buildPage output from ControlCreation and stays empty when the request has no
    /// conversation rows; SendMail substitutes it for the &lt;&lt;divMailThread&gt;&gt;
    /// placeholder.
    /// </summary>
    string strHtml = string.Empty;
    /// <summary>
    /// Starts true on every request. It turns false when the authority addresses are missing or
    /// when a send method catches an exception, and btn_Save_Click reads it afterwards to choose
    /// between the two saved alerts.
    /// </summary>
    bool checkEmail = true;
    #region Local Variables

    /// <summary>
    /// Built in Page_Load before LoadStrings, ControlCreation or the mail methods read it; ci is
    /// the thread's current culture, not one derived from the chosen language.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Read from the query string in SanctionViewDetails and again in btn_Save_Click;
    /// Convert.ToInt32 turns a missing value into 0, which then reaches the lookup.
    /// </summary>
    int Permission_Id;
    int Employee_Id;
    int gintCompanyId;
    /// <summary>
    /// Filled by btn_Save_Click from the checked radio button and the trimmed remarks box.
    /// </summary>
    string Status = null;
    string Remarks = null;
    /// <summary>
    /// Set on the first load and again on save from the record's EmailId, then used as the
    /// applicant address in the mails.
    /// </summary>
    string EmployeeEamilId;
    /// <summary>
    /// These stay null until btn_Save_Click finds a non-empty address, so the null test before
    /// sending catches the case where neither authority has one.
    /// </summary>
    string strEmailIdReportingTo;
    string strEmailIdSanctionAuthority;
    string EmployeeName;
    string Employee_Code_Id;

    /// <summary>
    /// Copied from the session's date and time format strings during save and used to convert the
    /// displayed times back.
    /// </summary>
    string gstrDateFormat;
    string strlevelName;
    string gstrTimeFormat;
    string reportingToEmployee;
    string sanctioningEmployee;
    #endregion
    
    /// <summary>
    /// Base processing runs first, then the edition check, then the resource manager, because
    /// LoadStrings and everything after it read rm and ci.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // A session whose Edition is "1" is sent straight to the landing page; Response.Redirect
        // ends the response, so nothing below runs.
        if (Convert.ToString(Session["Edition"]) == "1")
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
        string strPreference;
        //// To set Culture

        strPreference = Session["Session_ActiveLanguage"].ToString();
        // The session value is the resource base name, for example "Resources.Resource_AR" as
        // tested in loadMenu, and the resources are loaded from the App_GlobalResources assembly.
        rm = new ResourceManager(strPreference, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);

        // Rights, menu and record details are set only on the first request; on postbacks the
        // labels and radio states come back from view state.
        if (!IsPostBack)
        {
            Userrights();

            // The menu is built only while Session["TopMenuPrevious"] is empty; loadMenu fills it,
            // so later requests in the same session reuse the stored menu HTML.
            if (Convert.ToString(Session["TopMenuPrevious"]) == "")
            {
                GenerateMenu();
                loadMenu();
                LoadYear();
                // Passes this page's key and the same page number used by Userrights to the common
                // menu helper.
                objClassCommon.menu("PermissionTransaction", "261");
            }
            SanctionViewDetails();
        }
        // Controls added in code are not recreated by the framework on a postback, so the
        // conversation table is rebuilt on every request, and strHtml is filled here for a later
        // SendMail call.
        ControlCreation();
        
    }
    /// <summary>
    /// Loads the request, stores what the save path needs in ViewState, decides the caller's
    /// authority level and fills the display. The level comes from comparing the logged-in id with
    /// the applicant's reporting person and sanction authority, and it then drives which status
    /// buttons are enabled and whether access is refused by script.
    /// </summary>
    private void SanctionViewDetails()
    {
        Boolean IsDeleted = false;
        DataSet dsIsLeaveGroupUser = new DataSet();
        DataSet dsCommon = new DataSet();
        DataTable SettingsTable = new DataTable();

        DataTable dtGetApprovalAuthorityIds = new DataTable();

        int LoggedInEmployeeId = 0;
        int EmployeeId = 0;

        // Ends up 0 when the caller has no role in the chain, 1 for the reporting person, 2 for
        // the sanction authority and 3 for an administrator when both roles belong to one other
        // person.
        int Flag_FirstSecond_Level = 0;
        int intReportingTo = 0;
        int intLeaveSantionAuthority = 0;

        // The group of the logged-in employee decides whether all status buttons and the remarks
        // box are opened before any other rule applies.
        dsIsLeaveGroupUser = objLeaveApplicationEventData.GetEmployeeGroupName(Convert.ToInt32(Session["EmpAutoId"]));
        if (dsIsLeaveGroupUser.Tables[0].Rows.Count > 0)
        {
            if (dsIsLeaveGroupUser.Tables[0].Rows[0]["GroupName"].ToString() == "SuperAdmin" || Session["HasSpecialRights"].ToString() == "True")
            {
                rbApproved.Enabled = true;
                rbForwarded.Enabled = true;
                rbPending.Enabled = true;
                rbRejected.Enabled = true;
                rbReply.Enabled = true;
                rbResend.Enabled = true;
                txtRemarks.ReadOnly = false;
            }
        }

        // A missing Permission_Id becomes 0, and a lookup that returns no rows takes the "No
        // records found" branch below.
        Permission_Id = Convert.ToInt32(Request.QueryString["Permission_Id"]);
        dtSanctionView = objPermissionEventData.GetPermissionByPermissionId(Permission_Id);

        // The script only runs in the browser, so server processing finishes normally; the method
        // simply skips the detail logic in the else branch.
        if (dtSanctionView.Rows.Count == 0)
        {
            String sb3 = string.Empty;
            sb3 += ("<script language='javascript'>");
            sb3 += ("alert('No records found');");
            sb3 += ("location.replace('TA_UI_Transactions_PermissionSanction_Angler.aspx')");
            sb3 += ("</script>");
            // The literal key keeps the script from being registered twice on the same response.
            this.Page.RegisterStartupScript("AlertPA5dd3674", sb3);
        }
        else
        {
            // Stored so that SendMail, which runs during a postback, can read LevelId and
            // DesignationId without another database call.
            ViewState["dtSanctionView"] = dtSanctionView;

            // A cancelled request is still displayed; the alert at the end of this method then
            // sends the browser away.
            if (dtSanctionView.Rows[0]["IsDeleted"].ToString() == "True")
            {
                IsDeleted = true;
            }

            // Employee_Id is the applicant; it is compared with the logged-in id and used to look
            // up the approval chain.
            if (dtSanctionView.Rows[0]["Employee_Id"] != DBNull.Value)
            {
                EmployeeId = int.Parse(dtSanctionView.Rows[0]["Employee_Id"].ToString());
            }
            if (dtSanctionView.Rows[0]["Emp_Id"] != DBNull.Value)
            {
                LoggedInEmployeeId = int.Parse(dtSanctionView.Rows[0]["Emp_Id"].ToString());
            }

            int IsApprovalSendMail = 0;
            org_levelsEventData orgLevelsEventData = new org_levelsEventData();
            DataSet dsParentLevelDetails = new DataSet();
            DataSet objds_Activelevels = new DataSet();

            // The level's department mail settings are read from Rows[0] with no row-count check,
            // so the query is expected to return a row for every level.
            objds_Activelevels = objLeaveSettingsEventData.GetDepartmentMailIds(Convert.ToInt32(dtSanctionView.Rows[0]["LevelId"]));
            ViewState["vsStrApprovalToDept"] = objds_Activelevels.Tables[0].Rows[0]["ToMailIds"].ToString();
            ViewState["vsStrApprovalCCDept"] = objds_Activelevels.Tables[0].Rows[0]["CCMailIds"].ToString();

            // Get EmployeeLevel(level Id)

            orgLevelsEventData.GetOrgParentLevels_FromID(Convert.ToInt32(dtSanctionView.Rows[0]["LevelId"]));
            dsParentLevelDetails = orgLevelsEventData.GetOrgParentLevels();
            // The first row of the parent-level list supplies the company id, and it is kept in
            // ViewState because btn_Save_Click reads it back to load the same settings.
            gintCompanyId = Convert.ToInt32(dsParentLevelDetails.Tables[0].Rows[0]["LevelID"].ToString());

            ViewState["CompanyId"] = gintCompanyId;

            dsCommon = objLeaveSettingsEventData.GetLeaveSettingsByComId(gintCompanyId);
            if (dsCommon.Tables.Count > 0)
            {
                SettingsTable = dsCommon.Tables[0];
            }

            #region Applying LeaveApplications Permissions


            // The Approval setting maps "True" to 1 and "False" to 0; any other text, null or an
            // empty value leaves IsApprovalSendMail at 0.
            if (SettingsTable.Rows.Count > 0)
            {

                if (SettingsTable.Rows[0]["Approval"] != DBNull.Value && SettingsTable.Rows[0]["Approval"].ToString() != string.Empty)
                {

                    if (SettingsTable.Rows[0]["Approval"].ToString() == "False")
                    {
                        IsApprovalSendMail = 0;
                    }
                    else if (SettingsTable.Rows[0]["Approval"].ToString() == "True")
                    {
                        IsApprovalSendMail = 1;
                    }
                }

                // ApprovalCC is stored as an empty string rather than null when the setting is
                // missing, so later reads can call ToString safely on the ViewState value.
                if (SettingsTable.Rows[0]["ApprovalCC"] != DBNull.Value && SettingsTable.Rows[0]["ApprovalCC"].ToString() != string.Empty)
                {
                    ViewState["vsStrApprovalCC"] = SettingsTable.Rows[0]["ApprovalCC"].ToString();
                }
                else
                {
                    ViewState["vsStrApprovalCC"] = string.Empty;
                }
            }

            int LoggedIn_EmpAutoId = Convert.ToInt32(Session["EmpAutoId"]);
            // An applicant may not act on their own request and is sent to the landing page; the
            // redirect ends the response here.
            if (EmployeeId == LoggedIn_EmpAutoId)
            {
                Response.Redirect("TransactionLandingPage.aspx");
            }

            // A missing row, null or empty column leaves the matching id at 0 and the matching
            // name unset.
            dtGetApprovalAuthorityIds = objLeaveApplicationEventData.GetApprovalAuthorityIds(EmployeeId);
            if (dtGetApprovalAuthorityIds.Rows.Count > 0)
            {
                if (dtGetApprovalAuthorityIds.Rows[0]["Reporting_To"] != DBNull.Value && dtGetApprovalAuthorityIds.Rows[0]["Reporting_To"].ToString() != string.Empty)
                {
                    intReportingTo = int.Parse(dtGetApprovalAuthorityIds.Rows[0]["Reporting_To"].ToString());
                    reportingToEmployee = dtGetApprovalAuthorityIds.Rows[0]["ReportingToEmployee"].ToString();
                    ViewState["reportingToEmployee"] = reportingToEmployee;

                }
                if (dtGetApprovalAuthorityIds.Rows[0]["Leave_Sanc_Authority"] != DBNull.Value && dtGetApprovalAuthorityIds.Rows[0]["Leave_Sanc_Authority"].ToString() != string.Empty)
                {
                    intLeaveSantionAuthority = int.Parse(dtGetApprovalAuthorityIds.Rows[0]["Leave_Sanc_Authority"].ToString());
                    sanctioningEmployee = dtGetApprovalAuthorityIds.Rows[0]["SanctioningEmployee"].ToString();
                    ViewState["sanctioningEmployee"] = sanctioningEmployee;

                }
            }


            // Example with reporting person 10 and sanction authority 20: caller 10 gives 1,
            // caller 20 gives 2, caller 30 gives 0. If both roles are person 15, caller 15 gives 2
            // and any other caller gives 0, or 3 when the session is SuperAdmin or has special
            // rights.
            if (intReportingTo != intLeaveSantionAuthority)
            {
                if (LoggedIn_EmpAutoId == intReportingTo)
                {
                    Flag_FirstSecond_Level = 1;
                }
                else if (LoggedIn_EmpAutoId == intLeaveSantionAuthority)
                {
                    Flag_FirstSecond_Level = 2;
                }
            }
            else
            {
                if (intReportingTo == intReportingTo)
                {
                    if (LoggedIn_EmpAutoId == intLeaveSantionAuthority)
                    {
                        Flag_FirstSecond_Level = 2;
                    }
                    else
                    {
                        Flag_FirstSecond_Level = ((this.Session["UserGroupName"].ToString() != "SuperAdmin") && (this.Session["HasSpecialRights"].ToString() == "False")) ? 0 : 3;
                    }
                }
                else
                {
                    Flag_FirstSecond_Level = 3;
                }

            }

            // Saved for btn_Save_Click, which writes it as the CommentsBy value of the
            // conversation entry; ControlCreation later maps 0 to the applicant and 1 to 3 to the
            // employee named by Emp_Id.
            ViewState["vsCommentsBy"] = Flag_FirstSecond_Level;

            if (Flag_FirstSecond_Level == 1)
            {

                rblStatus.Items.Clear();
                if (IsApprovalSendMail == 1)
                {
                    rbApproved.Enabled = true;
                    rbForwarded.Enabled = true;
                    rbPending.Enabled = true;
                    rbRejected.Enabled = true;
                    rbReply.Enabled = true;
                    rbResend.Enabled = true;
                }
                else
                {
                    rbApproved.Enabled = false;
                    rbForwarded.Enabled = true;
                    rbPending.Enabled = true;
                    rbRejected.Enabled = true;
                    rbReply.Enabled = true;
                    rbResend.Enabled = true;
                }
            }
            else if (Flag_FirstSecond_Level == 2)
            {
                if (IsApprovalSendMail == 1)
                {
                    rbApproved.Enabled = true;
                    rbForwarded.Enabled = false;
                    rbPending.Enabled = true;
                    rbRejected.Enabled = true;
                    rbReply.Enabled = true;
                    rbResend.Enabled = true;
                }
                else
                {
                    rbApproved.Enabled = true;
                    rbForwarded.Enabled = false;
                    rbPending.Enabled = false;
                    rbRejected.Enabled = true;
                    rbReply.Enabled = true;
                    rbResend.Enabled = true;
                }


             }
            rbApproved.Enabled = true;
            rbForwarded.Enabled = true;
            rbPending.Enabled = true;
            rbRejected.Enabled = true;
            rbReply.Enabled = true;
            rbResend.Enabled = true;
            #endregion
            // A null last name becomes an empty string, so the label shows the first name followed
            // by a space.
            string strEmployeeLastName = "";
            if (dtSanctionView.Rows[0]["Employee_LastName"] != DBNull.Value)
            {
                strEmployeeLastName = dtSanctionView.Rows[0]["Employee_LastName"].ToString();
            }
            lbl_EmployeeName.Text = dtSanctionView.Rows[0]["Employee_FirstName"].ToString() + " " + strEmployeeLastName;
            lblLevel.Text = dtSanctionView.Rows[0]["name"].ToString();
            lblEmpID.Text = dtSanctionView.Rows[0]["Employee_code_id"].ToString();
            EmployeeEamilId = dtSanctionView.Rows[0]["EmailId"].ToString();
            ViewState["vsEmployeeEamilId"] = EmployeeEamilId;
            // Both session format strings are joined with a space, so the applied time shows date
            // and time in the user's chosen formats.
            lblPermissionApplicationDateData.Text = System.Convert.ToDateTime(dtSanctionView.Rows[0]["Permission_AppliedDate"]).ToString(Session["MDateFormat"].ToString() + " " + Session["MTimeFormat"].ToString());
            lblPermissionDate.Text = System.Convert.ToDateTime(dtSanctionView.Rows[0]["Permission_Date"]).ToString(Session["MDateFormat"].ToString());

            lblAppliedHours.Text = dtSanctionView.Rows[0]["Permission_Hours"].ToString();

            // The stored value is split on spaces and must have at least three parts: date, time
            // and day-period designator, for example "<date> 2:30:00 PM". The date part is
            // reformatted with MDateFormat, and "2:30:00 PM" is parsed with the current culture
            // and reformatted with MTimeFormat.
            string[] arrPermissionFromTime = dtSanctionView.Rows[0]["Permission_FromTime"].ToString().Split(" ".ToCharArray());
            //time
            string strTimeFrom = arrPermissionFromTime[1].ToString() + " " + arrPermissionFromTime[2].ToString();

            lblPermissionFromTime.Text = System.Convert.ToDateTime(arrPermissionFromTime[0]).ToString(Session["MDateFormat"].ToString()) + " " + DateTime.Parse(strTimeFrom).ToString(Session["MTimeFormat"].ToString());

            string[] arrPermissionToTime = dtSanctionView.Rows[0]["Permission_ToTime"].ToString().Split(" ".ToCharArray());
            //time
            string strTimeTo = arrPermissionToTime[1].ToString() + " " + arrPermissionToTime[2].ToString();

            lblPermissionToTime.Text = System.Convert.ToDateTime(arrPermissionToTime[0]).ToString(Session["MDateFormat"].ToString()) + " " + DateTime.Parse(strTimeTo).ToString(Session["MTimeFormat"].ToString());

            // The formatted from and to texts are also kept in ViewState along with the labels.
            ViewState["vPermissionFromTime"] = lblPermissionFromTime.Text;
            ViewState["vPermissionToTime"] = lblPermissionToTime.Text;
            // The reason is HTML-encoded once here; SendMail later copies this already encoded
            // label text into the mail body.
            lblReason.Text = HttpUtility.HtmlEncode(dtSanctionView.Rows[0]["Permission_Reason"].ToString());

            // btn_Save_Click compares the chosen status with this value and refuses to save when
            // they are equal.
            ViewState["StatusOnLoad"] = dtSanctionView.Rows[0]["Permission_Status"].ToString();

            // The stored status checks the matching button, and every status except Pending also
            // makes the remarks box editable; an unknown status checks nothing.
            if (dtSanctionView.Rows[0]["Permission_Status"].ToString() == "Pending")
            {
                rbPending.Checked = true;
            }
            else if (dtSanctionView.Rows[0]["Permission_Status"].ToString() == "Forwarded")
            {
                rbForwarded.Checked = true;
                txtRemarks.ReadOnly = false;
            }
            else if (dtSanctionView.Rows[0]["Permission_Status"].ToString() == "Rejected")
            {
                rbRejected.Checked = true;
                txtRemarks.ReadOnly = false;
            }
            else if (dtSanctionView.Rows[0]["Permission_Status"].ToString() == "Approved")
            {
                rbApproved.Checked = true;
                txtRemarks.ReadOnly = false;
            }
            else if (dtSanctionView.Rows[0]["Permission_Status"].ToString() == "Resend")
            {
                rbResend.Checked = true;
                txtRemarks.ReadOnly = false;
            }
            else if (dtSanctionView.Rows[0]["Permission_Status"].ToString() == "Reply")
            {
                rbReply.Checked = true;
                txtRemarks.ReadOnly = false;
            }
            // Only the SuperAdmin group, not special rights, enables the status list and the
            // remarks box here.
            if (dsIsLeaveGroupUser.Tables[0].Rows.Count > 0)
            {
                if (dsIsLeaveGroupUser.Tables[0].Rows[0]["GroupName"].ToString() == "SuperAdmin")
                {
                    rblStatus.Enabled = true;
                    txtRemarks.ReadOnly = false;
                }
            }
            // The button for the current status is disabled so the same status cannot be chosen
            // again, and an Approved record is remembered in isChecked.
            Boolean isChecked = false;
            if (rbApproved.Checked == true)
            {
                rbApproved.Enabled = false;
                isChecked = true;
            }
            if (rbForwarded.Checked == true)
            {
                rbForwarded.Enabled = false;
            }
            if (rbPending.Checked == true)
            {
                rbPending.Enabled = false;
            }
            if (rbRejected.Checked == true)
            {
                rbRejected.Enabled = false;
            }
            if (rbReply.Checked == true)
            {
                rbReply.Enabled = false;
            }
            if (rbResend.Checked == true)
            {
                rbResend.Enabled = false;
                divStatus.Visible = false;
            }

            // Pending and Reply are never offered from this point, and the sanction authority
            // cannot forward. Example for a Pending request: level 1 ends with Forwarded and
            // Resend enabled, and level 2 ends with Approved, Rejected and Resend enabled.
            rbPending.Enabled = false;
            rbReply.Enabled = false;
            if (Flag_FirstSecond_Level == 2)
            {
                rbForwarded.Enabled = false;
            }
            // Once a request is Approved, Rejected is the only status left enabled.
            if (isChecked == true)
            {
                rbRejected.Enabled = true;
                rbApproved.Enabled = false;
                rbForwarded.Enabled = false;
                rbPending.Enabled = false;
                rbRejected.Enabled = true;
                rbReply.Enabled = false;
                rbResend.Enabled = false;
            }

            // The reporting person can neither approve nor reject, which runs after the Approved
            // rule and so also disables Rejected for them.
            if (Flag_FirstSecond_Level == 1)
            {
                rbApproved.Enabled = false;
                rbRejected.Enabled = false;
            }
            // These hidden fields are set only for a sanction authority viewing a Pending request;
            // the values are read on the client side.
            if (Flag_FirstSecond_Level == 2)
            {
                if ((dtSanctionView.Rows[0]["Permission_Status"].ToString()) == "Pending")
                {
                    hdnStatusofApplication.Value = "Pending";
                    hdnAutorityLevel.Value = "2";
                }
            }

            // Ordinary users with no role in the chain get an alert and a redirect; returning here
            // also skips the cancelled-request check.
            if ((this.Session["UserGroupName"].ToString() != "SuperAdmin") && (this.Session["HasSpecialRights"].ToString() == "False"))
            {
                if (Flag_FirstSecond_Level == 0)
                {
                    String sb4 = string.Empty;
                    sb4 += ("<script language='javascript'>");
                    sb4 += ("alert('You do not have rights to access this Permission Request!');");
                    sb4 += ("location.replace('TransactionLandingPage.aspx')");
                    sb4 += ("</script>");
                    this.Page.RegisterStartupScript("AlertPerA5dd3674access", sb4);
                    return;
                }
            }

            // The cancelled alert is registered after the display has been filled, so the form
            // renders briefly before the browser leaves.
            if (IsDeleted == true)
            {
                String sb5 = string.Empty;
                sb5 += ("<script language='javascript'>");
                sb5 += ("alert('Permission already cancelled');");
                sb5 += ("location.replace('TransactionLandingPage.aspx')");
                sb5 += ("</script>");
                this.Page.RegisterStartupScript("AlertPerA5dd3674", sb5);
            }
        }
    }

    /// <summary>
    /// Subtracts the parsed times and drops the seconds from the TimeSpan text. Example: 09:00 to
    /// 11:30 gives "02:30:00", and cutting at the last colon leaves "02:30". A span over a day
    /// keeps its day prefix, as in "1.02:00", and a negative span keeps its minus sign, as in
    /// "-01:00".
    /// </summary>
    public string CalculateNumberOfHoursApplied(string startTime, string EndTime)
    {
        TimeSpan TimeDifference = default(TimeSpan);
        DateTime StartTime = DateTime.Parse(startTime);
        TimeDifference = DateTime.Parse(EndTime).Subtract(StartTime);
        string strTimeDifference = TimeDifference.ToString();
        int indexOfDotHours = strTimeDifference.LastIndexOf(':');
        string Actualdiffrence = strTimeDifference.Remove(indexOfDotHours);

        return Actualdiffrence;
    }

    #region Save button click
    /// <summary>
    /// Validates the remarks, re-reads the request, re-checks authority, writes the new status and
    /// conversation entry, flags the day's data for processing and mails the chain. It shows
    /// "Please change the status" when the chosen status equals the one loaded.
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        if (txtRemarks.Text == string.Empty)
        {
            Message("Remarks is required");
        }
        else
        {

            // Single quotes are doubled before length checking and storage, so "it's" becomes
            // "it''s" and counts as 5. A 999-character text with one apostrophe passes at 1000,
            // and the same text with two apostrophes fails at 1001.
            string strRemarks = txtRemarks.Text.Trim().Replace("'", "''");
            if (strRemarks.Length > 1000)
            {
                Message("Maximum character for Reason is 1000");
            }
            else
            {
                DataSet ds;
                DataTable SettingsTable;

                // The record is read again from the database instead of trusting page state; the
                // fields filled here feed the mail call.
                Permission_Id = Convert.ToInt32(Request.QueryString["Permission_Id"]);

                dtSanctionView = objPermissionEventData.GetPermissionByPermissionId(Permission_Id);

                if (dtSanctionView.Rows.Count > 0)
                {
                    if (dtSanctionView.Rows[0]["EmailId"] != DBNull.Value)
                    {
                        EmployeeEamilId = dtSanctionView.Rows[0]["EmailId"].ToString();
                    }
                    if (dtSanctionView.Rows[0]["Employee_Id"] != DBNull.Value)
                    {
                        Employee_Id = Convert.ToInt32(dtSanctionView.Rows[0]["Employee_Id"]);
                    }
                    if (dtSanctionView.Rows[0]["Employee_Code_Id"] != DBNull.Value)
                    {
                        Employee_Code_Id = dtSanctionView.Rows[0]["Employee_Code_Id"].ToString();
                    }
                    if (dtSanctionView.Rows[0]["Employee_FirstName"] != DBNull.Value)
                    {
                        EmployeeName = dtSanctionView.Rows[0]["Employee_FirstName"].ToString();
                    }
                    if (dtSanctionView.Rows[0]["name"] != DBNull.Value)
                    {
                        strlevelName = dtSanctionView.Rows[0]["name"].ToString();
                    }
                    // The server repeats the authority check because the buttons alone do not
                    // prevent a post. SuperAdmin or special rights bypass it; anyone else must be
                    // the applicant's reporting person or sanction authority.
                    if ((this.Session["UserGroupName"].ToString() != "SuperAdmin") && (this.Session["HasSpecialRights"].ToString() == "False") && !IsApprovalAuthority(Employee_Id, Convert.ToInt32(Session["EmpAutoId"])))
                    {
                        Message("You do not have rights to access this Permission Request!");
                        return;
                    }


                    #region " Getting the Email ids To and CC "

                    ds = new DataSet();
                    SettingsTable = new DataTable();
                    string strApprovalCC = string.Empty;

                    // The company id comes from ViewState, which was set during the first load of
                    // this page.
                    gintCompanyId = int.Parse(ViewState["CompanyId"].ToString());
                    ds = objLeaveSettingsEventData.GetLeaveSettingsByComId(gintCompanyId);
                    if (ds.Tables.Count > 0)
                    {
                        SettingsTable = ds.Tables[0];

                    }
                    if (SettingsTable.Rows.Count > 0)
                    {
                        if (SettingsTable.Rows[0]["ApprovalCC"] != DBNull.Value && SettingsTable.Rows[0]["ApprovalCC"].ToString() != string.Empty)
                        {
                            strApprovalCC = SettingsTable.Rows[0]["ApprovalCC"].ToString();
                        }
                    }
                    gstrDateFormat = Session["MDateFormat"].ToString();
                    gstrTimeFormat = Session["MTimeFormat"].ToString();
                    string sPermissionFromTime = string.Empty;
                    string sPermissionToTime = string.Empty;
                    // The label texts and the combined session format go through
                    // DateTimeConvertion, and the results are parsed by DateTime.Parse in
                    // CalculateNumberOfHoursApplied, so they must be in a form the current culture
                    // accepts.
                    sPermissionFromTime = objClassCommon.DateTimeConvertion(gstrDateFormat + ' ' + gstrTimeFormat, lblPermissionFromTime.Text, "B");
                    sPermissionToTime = objClassCommon.DateTimeConvertion(gstrDateFormat + ' ' + gstrTimeFormat, lblPermissionToTime.Text, "B");
                    string strTotalHours = string.Empty;
                    strTotalHours = CalculateNumberOfHoursApplied(sPermissionFromTime, sPermissionToTime);

                    // The first checked button in this fixed order wins; the change handlers keep
                    // only one checked, and none checked gives an empty status.
                    if (rbApproved.Checked)
                        Status = "Approved";
                    else if (rbForwarded.Checked)
                        Status = "Forwarded";
                    else if (rbPending.Checked)
                        Status = "Pending";
                    else if (rbRejected.Checked)
                        Status = "Rejected";
                    else if (rbReply.Checked)
                        Status = "Reply";
                    else if (rbResend.Checked)
                        Status = "Resend";
                    else
                        Status = string.Empty;

                    #endregion

                    if (Status == "")
                    {
                        Message("Choose an option");
                        return;
                    }
                    else
                    {
                        Remarks = txtRemarks.Text.Trim().Replace("'", "''");
                        try
                        {
                            // Nothing is written when the status is unchanged, so a save always
                            // records a transition.
                            if (this.ViewState["StatusOnLoad"].ToString() != Status)
                            {
                                // The conversation entry is written before the sanction row, both
                                // with the logged-in employee's id, and the entry carries the
                                // authority level decided at load time.
                                objPermissionEventData.UpdatePermissionApplicationConversation(Permission_Id, Status, Convert.ToInt32(this.ViewState["vsCommentsBy"].ToString()), Remarks, Convert.ToInt32(Session["EmpAutoId"]));

                                objPermissionEventData.UpdatePermissionSanction(Permission_Id, Status, Remarks, Convert.ToInt32(Session["EmpAutoId"]));

                                cls_Common objGetDateFormat = new cls_Common();
                                // The displayed permission date is converted back from the session
                                // format and passed as both bounds of the range.
                                string sSanctionDate = objGetDateFormat.DateConvertion(gstrDateFormat, lblPermissionDate.Text);

                                objLeaveApplicationEventData.UpdateProcessedDataFlag(Employee_Id, sSanctionDate, sSanctionDate, 0);

                                #region " Getting Email Ids of sanctioning authority and reconfirmnaton authority "
                                int intReportingTo = 0;
                                int intSanctioningAuthority = 0;

                                // The sanction authority's address is required: a missing row, a
                                // null or an empty address turns off all mail, even when the
                                // reporting person has an address.
                                ds_EmailIdOfSanctionAuthority = objPermissionEventData.SelectMailIdOfSanctionAuthority(Employee_Id);
                                if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows.Count > 0)
                                {
                                    if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"] != DBNull.Value)
                                    {
                                        if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"].ToString() != "")
                                        {
                                            intSanctioningAuthority = int.Parse(ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["Employee_Id"].ToString());
                                            strEmailIdSanctionAuthority = ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"].ToString();
                                        }
                                        else
                                        { checkEmail = false; }
                                    }
                                    else
                                    { checkEmail = false; }
                                }
                                else
                                { checkEmail = false; }

                                // The reporting person's address is optional; when it is missing
                                // the field stays null and checkEmail is not changed here.
                                dsEmailIdOfReportingTo = objPermissionEventData.SelectMailIdOfReportingTo(Employee_Id);
                                if (dsEmailIdOfReportingTo.Tables[0].Rows.Count > 0)
                                {
                                    if (dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"] != DBNull.Value)
                                    {
                                        if (dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                                        {
                                            intReportingTo = int.Parse(dsEmailIdOfReportingTo.Tables[0].Rows[0]["Employee_Id"].ToString());
                                            strEmailIdReportingTo = dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"].ToString();
                                        }
                                    }
                                }
                                if (strEmailIdSanctionAuthority == string.Empty && strEmailIdReportingTo == string.Empty)
                                {
                                    checkEmail = false;
                                }
                                if (strEmailIdSanctionAuthority == null && strEmailIdReportingTo == null)
                                {
                                    checkEmail = false;
                                }
                                if (checkEmail == true)
                                {
                                    // The conversation is rebuilt after the new entry was written,
                                    // so both the page table and strHtml, which SendMail embeds,
                                    // include it.
                                    ControlCreation();
                                    // The hours shown in the mail come from the stored
                                    // Permission_Hours label, and the remarks passed have their
                                    // quotes doubled.
                                    SendMail(intReportingTo, intSanctioningAuthority, strEmailIdReportingTo, strEmailIdSanctionAuthority, EmployeeEamilId, Status, Employee_Code_Id, EmployeeName, txtRemarks.Text.Trim().Replace("'", "''"), lblAppliedHours.Text, strlevelName, strApprovalCC);
                                }
                                #endregion
                                // This test runs after SendMail, whose catch can set checkEmail to
                                // false, so a failed send shows the "Email not sent" alert even
                                // though the data was saved.
                                if (checkEmail == true)
                                {
                                    string Message = string.Empty;
                                    Message += ("<script language='javascript'>");
                                    Message += ("alert('Permission Application saved');");
                                    // RedirectionFunction is a client-side function that the page
                                    // markup must define.
                                    Message += ("RedirectionFunction();");
                                    Message += ("</script>");
                                    this.Page.RegisterStartupScript("AlertPsaved36774", Message);
                                }
                                else
                                {
                                    string Message = string.Empty;
                                    Message += ("<script language='javascript'>");
                                    Message += ("alert('Permission Application saved,Email not sent');");
                                    Message += ("RedirectionFunction();");
                                    Message += ("</script>");
                                    this.Page.RegisterStartupScript("AlertPAdd3674", Message);
                                }
                            }
                            else
                            {
                                Message("Please change the status");
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure during the writes or the mail preparation is rethrown
                            // after the status may already have been partly stored.
                            throw ex;
                        }
                    }


                }
            }
        }
    }
    #endregion
    #region "Send mail to applicant"
    /// <summary>
    /// Builds a mail to the applicant alone from the script named "Permission Application Sanction
    /// By Reporting to Person", with the sender taken from the FromId app setting. Each
    /// &lt;&lt;...&gt;&gt; placeholder is replaced with a localized caption or a value from the
    /// page labels, and the remarks are HTML-encoded. Any exception, including a missing script row
    /// or a bad address, is swallowed and clears checkEmail.
    /// </summary>
    private void SendMailToApplicant(string EmployeeEamilId, string Status, string Remarks, string EmployeeCodeId, string TotalHours, string levelName)
    {
        try
        {
            MailMessage message = new MailMessage();
            SmtpClient smtpMail = new SmtpClient();
            ContentType mimeType = new ContentType("text/plain");
            ContentType mimeType1 = new ContentType("text/html");

            AlternateView av1 = null;
            AlternateView av2 = null;
            string sContent;
            DataTable dtContent = new DataTable();
            string strScriptName = "Permission Application Sanction By Reporting to Person";
            dtContent = objLeaveApplicationEventData.GetEmailScripts(strScriptName);
            sContent = dtContent.Rows[0]["ScriptText"].ToString();

            message.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
            message.To.Add(new MailAddress(EmployeeEamilId));
            message.Subject = "TimeCheck : " + rm.GetString("email_YourPermissionApplicationFor", ci) + " - " + lblPermissionDate.Text + " | " + Status;
            message.Body = sContent.Replace("<<lblPermissionSanction>>", rm.GetString("email_PermissionForm", ci));
            message.Body = message.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            message.Body = message.Body.Replace("<<EmployeeId>>", EmployeeCodeId);
            message.Body = message.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            message.Body = message.Body.Replace("<<EmployeeName>>", lbl_EmployeeName.Text);
            message.Body = message.Body.Replace("<<lblPermissionDate>>", rm.GetString("Permission_PermissionDate", ci));
            message.Body = message.Body.Replace("<<PermissionDate>>", lblPermissionDate.Text);
            message.Body = message.Body.Replace("<<lblNumberOfHoursApplied>>", rm.GetString("email_NumberOfHoursApplied", ci));
            message.Body = message.Body.Replace("<<NumberOfHoursApplied>>", TotalHours);
            message.Body = message.Body.Replace("<<lblPermission>>", rm.GetString("Dash_Permission", ci));
            message.Body = message.Body.Replace("<<lblFromTime>>", rm.GetString("email_FromDate", ci));
            message.Body = message.Body.Replace("<<FromTime>>", (lblPermissionFromTime.Text));
            message.Body = message.Body.Replace("<<lblToTime>>", rm.GetString("email_ToDate", ci));
            message.Body = message.Body.Replace("<<ToTime>>", (lblPermissionToTime.Text));
            message.Body = message.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            message.Body = message.Body.Replace("<<Status>>", Status);
            message.Body = message.Body.Replace("<<lblRemarks>>", rm.GetString("email_Remarks", ci));
            message.Body = message.Body.Replace("<<Remarks>>", HttpUtility.HtmlEncode(Remarks));
            objClassCommon.SendMail(message);
        }
        catch
        {
            checkEmail = false;
        }
    }

    #endregion

    #region "Send mail"
    /// <summary>
    /// Chooses sender, recipient and copy list from who the caller is and what status was chosen,
    /// adds department, typed and group copies, removes duplicates, fills the "Forwarded Permission
    /// Application Sanction" template and sends it. Any exception is swallowed and clears
    /// checkEmail, which btn_Save_Click reads afterwards.
    /// </summary>
    private void SendMail(int FirstLevelAuthorityId, int SecondLevelAuthorityId, string strEmailIdReportingTo, string strEmailIdSanctionAuthority, string ApplicantEmailId, string Status, string EmployeeCodeId, string EmployeeName, string Remarks, string TotalHours, string levelName, string ApprovalCC)
    {
        try
        {
            MailMessage message = new MailMessage();
            SmtpClient smtpMail = new SmtpClient();
            ContentType mimeType = new ContentType("text/plain");
            ContentType mimeType1 = new ContentType("text/html");

            AlternateView av1 = null;
            AlternateView av2 = null;
            string sContent;
            DataTable dtContent = new DataTable();
            string strScriptName = "Forwarded Permission Application Sanction";
            dtContent = objLeaveApplicationEventData.GetEmailScripts(strScriptName);
            // The template must exist; without a row, Rows[0] throws and the catch marks the mail
            // as not sent.
            sContent = dtContent.Rows[0]["ScriptText"].ToString();
            int EmployeeIId = 0;

            string strCC = string.Empty;
            EmployeeIId = Convert.ToInt32(Session["EmpAutoId"]);
            // The sanction authority check comes first, so when one person holds both roles they
            // are treated as the sanction authority. That person writes to the applicant with the
            // reporting person in copy for Pending, Rejected, Approved and Resend.
            if (EmployeeIId == SecondLevelAuthorityId)
            {

                if (Status == "Pending")
                {
                    message.From = new MailAddress(strEmailIdSanctionAuthority);
                    message.To.Add(new MailAddress(ApplicantEmailId));
                    strCC = strEmailIdReportingTo;
                }

                else if (Status == "Rejected")
                {
                    message.From = new MailAddress(strEmailIdSanctionAuthority);
                    message.To.Add(new MailAddress(ApplicantEmailId));
                    strCC = strEmailIdReportingTo;
                }
                else if (Status == "Approved")
                {
                    message.From = new MailAddress(strEmailIdSanctionAuthority);
                    message.To.Add(new MailAddress(ApplicantEmailId));
                    strCC = strEmailIdReportingTo;
                }
                else if (Status == "Resend")
                {
                    message.From = new MailAddress(strEmailIdSanctionAuthority);
                    message.To.Add(new MailAddress(ApplicantEmailId));
                    strCC = strEmailIdReportingTo;
                }
            }
            else if (EmployeeIId == FirstLevelAuthorityId)
            {
                // The reporting person forwards to the sanction authority with the applicant in
                // copy, or writes to the applicant alone for Resend and Rejected.
                if (Status == "Forwarded")
                {
                    message.From = new MailAddress(strEmailIdReportingTo);
                    message.To.Add(new MailAddress(strEmailIdSanctionAuthority));
                    strCC = ApplicantEmailId;
                }
                else if (Status == "Resend")
                {
                    message.From = new MailAddress(strEmailIdReportingTo);
                    message.To.Add(new MailAddress(ApplicantEmailId));
                }
                else if (Status == "Rejected")
                {
                    message.From = new MailAddress(strEmailIdReportingTo);
                    message.To.Add(new MailAddress(ApplicantEmailId));
                }
            }
            else
            {
                // Anyone else, such as an administrator, sends from the session's login address. A
                // status with no matching branch here or above, such as Reply, leaves From unset
                // and To empty.
                if (Status == "Pending" || Status == "Rejected")
                {
                    message.From = new MailAddress(Session["loginEmailId"].ToString());
                    message.To.Add(new MailAddress(ApplicantEmailId));
                    strCC = strEmailIdReportingTo;
                }
                else if (Status == "Forwarded")
                {
                    message.From = new MailAddress(Session["loginEmailId"].ToString());
                    message.To.Add(new MailAddress(strEmailIdSanctionAuthority));
                    strCC = strEmailIdReportingTo + ";" + ApplicantEmailId;
                }
                else if (Status == "Approved")
                {
                    message.From = new MailAddress(Session["loginEmailId"].ToString());
                    message.To.Add(new MailAddress(ApplicantEmailId));
                    strCC = strEmailIdSanctionAuthority + ";" + strEmailIdReportingTo;
                }
                else if (Status == "Resend")
                {
                    message.From = new MailAddress(Session["loginEmailId"].ToString());
                    message.To.Add(new MailAddress(ApplicantEmailId));
                    strCC = strEmailIdSanctionAuthority + ";" + strEmailIdReportingTo;
                }
            }
            // For Approved only, the group addresses for the request's level and designation, with
            // the type "O", are added to CC. Convert.ToInt16 throws for ids above 32767, which the
            // catch turns into a failed mail.
            if (Status == "Approved")
            {
                #region " If saved using overseas login save group/department emailids in cc"
                DataSet dsEmailIds = new DataSet();
                DataRow row;
                dtSanctionView = (DataTable)ViewState["dtSanctionView"];
                dsEmailIds = objCCGroup.GetCCEmailIds(Convert.ToInt16(dtSanctionView.Rows[0]["LevelId"].ToString()), Convert.ToInt16(dtSanctionView.Rows[0]["DesignationId"].ToString()), "O");
                if (dsEmailIds != null)
                {
                    if (dsEmailIds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow r in dsEmailIds.Tables[0].Rows)
                        {
                            row = r;
                            MailAddressCollection maccc = message.CC;

                            // Rows with an empty address are skipped, so a group list with gaps
                            // still works.
                            if (row["EmailId"].ToString() != string.Empty)
                            {
                                MailAddress ra = new MailAddress(row["EmailId"].ToString());
                                maccc.Add(ra);
                            }
                        }
                    }
                }
                #endregion
            }
            // The semicolon-separated copy list is split and every part must be a valid address;
            // new MailAddress throws on an empty or malformed part, and the catch then marks the
            // mail as not sent.
            if (strCC != string.Empty)
            {
                string[] arrCCToIds = SplitCCTo(strCC);
                MailAddressCollection maccc = message.CC;

                for (int i = 0; i < arrCCToIds.Length; i++)
                {
                    MailAddress ra = new MailAddress(arrCCToIds[i]);
                    maccc.Add(ra);
                }
            }

            // Extra copies typed into the approval CC box are added the same way, with the same
            // need for valid addresses.
            string strCCTo = txtApprovalCC.Text;
            if (strCCTo != string.Empty)
            {
                string[] arrCCToIds = SplitCCTo(strCCTo);
                MailAddressCollection maccc = message.CC;

                for (int i = 0; i < arrCCToIds.Length; i++)
                {
                    MailAddress ra = new MailAddress(arrCCToIds[i]);
                    maccc.Add(ra);
                }
            }

            // Remove duplicate ids.

            Hashtable hashTo = new Hashtable();
            // To is deduplicated first, then CC keeps only addresses that are neither repeated nor
            // already in To. Example: To a, CC a;b;b gives To a and CC b. Hashtable enumeration
            // order is not insertion order, so recipients may be re-added in a different order.
            Hashtable hashCC = new Hashtable();
            int k = 0, l = 0;
            foreach (MailAddress ra in message.To)
            {
                if (!hashTo.ContainsValue(ra))
                {
                    hashTo.Add(k++, ra);
                }
            }
            foreach (MailAddress ra in message.CC)
            {
                if (!hashCC.ContainsValue(ra))
                {
                    if (!hashTo.ContainsValue(ra))
                    {
                        hashCC.Add(l++, ra);
                    }
                }
            }

            // Remove the original recepient and CC's & again add non duplicated ids to them.
            message.To.Clear();
            message.CC.Clear();
            foreach (DictionaryEntry idTo in hashTo)
            {
                // Addresses are re-added from their string form after the collections are cleared.
                message.To.Add(idTo.Value.ToString());
            }
            foreach (DictionaryEntry idCC in hashCC)
            {
                message.CC.Add(idCC.Value.ToString());
            }


            // The subject joins the level name, employee name, employee code, the word Permission
            // and the new status.
            message.Subject = "TimeCheck : " + levelName + " | " + lbl_EmployeeName.Text + " - " + EmployeeCodeId + " | Permission  | " + Status;
            message.Body = sContent.Replace("<<lblPermissionSanction>>", rm.GetString("email_PermissionForm", ci));
            message.Body = message.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            message.Body = message.Body.Replace("<<EmployeeId>>", EmployeeCodeId);
            message.Body = message.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            message.Body = message.Body.Replace("<<EmployeeName>>", lbl_EmployeeName.Text);
            message.Body = message.Body.Replace("<<lblDepartment>>","Department");
            message.Body = message.Body.Replace("<<Department>>", levelName);
            message.Body = message.Body.Replace("<<lblPermissionDate>>", rm.GetString("Permission_PermissionDate", ci));
            message.Body = message.Body.Replace("<<PermissionDate>>", lblPermissionDate.Text);
            message.Body = message.Body.Replace("<<lblNumberOfHoursApplied>>", rm.GetString("email_NumberOfHoursApplied", ci));
            message.Body = message.Body.Replace("<<NumberOfHoursApplied>>", TotalHours);
            message.Body = message.Body.Replace("<<lblPermission>>", rm.GetString("Dash_Permission", ci));
            message.Body = message.Body.Replace("<<lblFromTime>>", rm.GetString("email_FromDate", ci));
            message.Body = message.Body.Replace("<<FromTime>>", (lblPermissionFromTime.Text));
            message.Body = message.Body.Replace("<<lblToTime>>", rm.GetString("email_ToDate", ci));
            message.Body = message.Body.Replace("<<ToTime>>", (lblPermissionToTime.Text));
            message.Body = message.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            message.Body = message.Body.Replace("<<Status>>", Status);
            message.Body = message.Body.Replace("<<lblReason>>", rm.GetString("email_Reason", ci));
            // The reason label is already HTML-encoded, so it is inserted without encoding it
            // again.
            message.Body = message.Body.Replace("<<Reason>>", lblReason.Text);
            // Inserts the conversation HTML built by ControlCreation; it is empty when the request
            // had no conversation rows.
            message.Body = message.Body.Replace("<<divMailThread>>", (strHtml));

            string serverIP = string.Empty;
            // The ServerIP app setting must exist; a missing key makes ToString throw and the mail
            // is reported as not sent.
            serverIP = ConfigurationManager.AppSettings["ServerIP"].ToString();
            // Only Forwarded mails keep the approval link, built from the session's host URL and
            // the current Permission_Id with LevelId fixed at "1". Other statuses remove the exact
            // anchor markup, so a template whose anchor differs by even one character keeps its
            // placeholder text.
            if (Status == "Forwarded")
            {

                string linkUrl = "1";
                message.Body = message.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?Permission_Id=" + Convert.ToInt32(Request.QueryString["Permission_Id"]) + "&LevelId=" + linkUrl + "&ApprovalType=Permission&Status=All&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Angler=1");
            }
            else
            {
                string strLinkData = "<font face=\"Arial\" size=\"2\"><a href=\"<<LinkData>>\">Click here for approval</a></font>";
                message.Body = message.Body.Replace(strLinkData, string.Empty);
            }
            objClassCommon.SendMail(message);
        }
        catch
        {
            checkEmail = false;
        }
    }
    #endregion
    #region "Cancel"
    /// <summary>
    /// Goes back to the bulk page when the session's status filter equals the localized Pending or
    /// Forwarded button text, and to the view page otherwise.
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        if (Convert.ToString(Session["PermissionSanctionStatus"]) == rm.GetString("btn_Pending", ci) || Convert.ToString(Session["PermissionSanctionStatus"]) == rm.GetString("btn_Forwarded", ci))
        {

            // All eight query values, from Permission_Id to strEmployeeCodeId, are copied to the
            // target page; if any of them is missing, ToString throws.
            Response.Redirect("../Transactions/TA_UI_Transactions_PermissionBulkSanction_Angler.aspx?" + "Permission_Id=" + Request.QueryString["Permission_Id"].ToString() + "&LevelId=" + Request.QueryString["LevelId"].ToString() + "&Status=" + Request.QueryString["Status"].ToString() + "&From_Date=" + Request.QueryString["From_Date"].ToString() + "&To_Date=" + Request.QueryString["To_Date"].ToString() + "&strSwipeCardNo=" + Request.QueryString["strSwipeCardNo"].ToString() + "&strEmployeeName=" + Request.QueryString["strEmployeeName"].ToString() + "&strEmployeeCodeId=" + Request.QueryString["strEmployeeCodeId"].ToString() + "");

        }
        else
        {
            Response.Redirect("../Transactions/TA_UI_Transactions_PermissionSanctionView_Angler.aspx?" + "Permission_Id=" + Request.QueryString["Permission_Id"].ToString() + "&LevelId=" + Request.QueryString["LevelId"].ToString() + "&Status=" + Request.QueryString["Status"].ToString() + "&From_Date=" + Request.QueryString["From_Date"].ToString() + "&To_Date=" + Request.QueryString["To_Date"].ToString() + "&strSwipeCardNo=" + Request.QueryString["strSwipeCardNo"].ToString() + "&strEmployeeName=" + Request.QueryString["strEmployeeName"].ToString() + "&strEmployeeCodeId=" + Request.QueryString["strEmployeeCodeId"].ToString() + "");
        }


    }
    #endregion

    #region "Loadstrings"
    /// <summary>
    /// Sets the fixed captions from the resource manager, so it must run after rm is built; the two
    /// buttons get two non-breaking space entities in front of their text.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {

        lbl_Header.Text = rm.GetString("Transaction_PermissionSanction_PermissionSanction", ci);
        lbl_EmpName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_Permissiondate.Text = rm.GetString("Permission_PermissionDate", ci);
        lbl_PermissionFromTime.Text = rm.GetString("PermissionSanction_PermissionFromTime", ci);
        lbl_PermissionToTime.Text = rm.GetString("PermissionSanction_PermissionToTime", ci);
        lbl_Reason.Text = rm.GetString("email_Reason", ci);
        lbl_Remarks.Text = rm.GetString("email_Remarks", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
    }
    #endregion

    private void ControlCreation()
    {
        DataTable dtEmailNotificationReplyResend = new DataTable();
        // The column names become the header cells of the mail's conversation table through
        // buildPage, and each row here mirrors the row shown on the page.
        dtEmailNotificationReplyResend.TableName = "dtReplyResend";
        DataColumn dcDateTime = new DataColumn("Date");
        DataColumn dcCommentsBy = new DataColumn("Comments By");
        DataColumn dcComments = new DataColumn("Comments");
        dtEmailNotificationReplyResend.Columns.Add(dcDateTime);
        dtEmailNotificationReplyResend.Columns.Add(dcCommentsBy);
        dtEmailNotificationReplyResend.Columns.Add(dcComments);


        // Clearing first matters because btn_Save_Click calls this a second time in the same
        // request; without it the table would appear twice.
        divLeaveConversation.Controls.Clear();
        DataRow row;
        DataSet ds = new DataSet();
        // The conversation list is read from the query string's Permission_Id, so it is current on
        // every request, including right after a save.
        ds = objPermissionEventData.GetPermissionConversation(Convert.ToInt32(Request.QueryString["Permission_Id"]));


        // With no conversation rows, nothing is added to the div and strHtml stays empty.
        if (ds != null && ds.Tables[0].Rows.Count > 0)
        {
            Table tbl = new Table();
            tbl.BorderWidth = 1;
            tbl.CellPadding = 5;
            tbl.CellSpacing = 0;
            tbl.CssClass = "table das-table1";


            tbl.Attributes.Add("border", "1");
            TableHeaderRow headerRow = new TableHeaderRow();
            headerRow.CssClass = "empheader";

            TableHeaderCell hc1 = new TableHeaderCell();
            hc1.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
            hc1.HorizontalAlign = HorizontalAlign.Left;
            headerRow.Cells.Add(hc1);
            TableHeaderCell hc2 = new TableHeaderCell();
            hc2.Text = rm.GetString("leaveConversationHeading1", ci);
            hc2.HorizontalAlign = HorizontalAlign.Left;
            headerRow.Cells.Add(hc2);
            TableHeaderCell hc3 = new TableHeaderCell();
            hc3.Text = rm.GetString("leaveConversationHeading2", ci);
            hc3.HorizontalAlign = HorizontalAlign.Left;
            headerRow.Cells.Add(hc3);

            tbl.Rows.Add(headerRow);
            if (ds.Tables[0].Rows.Count > 0)
            {
                int Count = 0;
                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    row = dtEmailNotificationReplyResend.NewRow();


                    TableRow tableHeaderRow = new TableRow();
                    TableCell tableCell1 = new TableCell();
                    Label lblDateTime = new Label();
                    tableCell1.BorderWidth = 1;
                    tableCell1.Width = 200;
                    tableCell1.BorderColor = System.Drawing.Color.White;
                    // The row counter makes every generated label ID unique within the div.
                    lblDateTime.ID = "lblLeaveConversationRepliedOn" + Count;


                    // The timestamp is shown as the session date format, a space, then the session
                    // time format, both on the page and in the mail table.
                    lblDateTime.Text = Convert.ToDateTime(r["TimeStamp"]).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(r["TimeStamp"]).ToString(Session["MTimeFormat"].ToString());
                    row["Date"] = Convert.ToDateTime(r["TimeStamp"]).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(r["TimeStamp"]).ToString(Session["MTimeFormat"].ToString());

                    tableCell1.Controls.Add(lblDateTime);
                    tableHeaderRow.Cells.Add(tableCell1);
                    TableCell tableCell2 = new TableCell();
                    Label lblCommentsBy = new Label();
                    tableCell2.Width = 200;
                    lblCommentsBy.ID = "lblLeaveConversationCommentsBy" + Count;
                    // A CommentsBy of 0 is the applicant and uses the name already on the page;
                    // values 1, 2 and 3 look up the name of the employee in Emp_Id, and any other
                    // value leaves the name blank.
                    if (r["CommentsBy"].ToString() == "0")
                    {
                        lblCommentsBy.Text = lbl_EmployeeName.Text;
                        row["Comments By"] = lbl_EmployeeName.Text;
                    }
                    else if (r["CommentsBy"].ToString() == "1")
                    {
                        lblCommentsBy.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(r["Emp_Id"].ToString()));
                        row["Comments By"] = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(r["Emp_Id"].ToString()));
                    }

                    else if (r["CommentsBy"].ToString() == "2")
                    {
                        lblCommentsBy.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(r["Emp_Id"].ToString()));
                        row["Comments By"] = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(r["Emp_Id"].ToString()));
                    }

                    else if (r["CommentsBy"].ToString() == "3")
                    {
                        lblCommentsBy.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(r["Emp_Id"].ToString()));
                        row["Comments By"] = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(r["Emp_Id"].ToString()));
                    }

                    tableCell2.Controls.Add(lblCommentsBy);
                    tableHeaderRow.Cells.Add(tableCell2);
                    TableCell tableCell3 = new TableCell();
                    Label CreateControlSpace3 = new Label();
                    CreateControlSpace3.ID = "lblLeaveConversationComments" + Count;
                    // Comments are HTML-encoded before they reach either the page label or the
                    // mail table, because buildPage inserts cell text without encoding.
                    CreateControlSpace3.Text = HttpUtility.HtmlEncode(r["Comments"].ToString());
                    row["Comments"] = HttpUtility.HtmlEncode(r["Comments"].ToString());
                    tableCell3.Controls.Add(CreateControlSpace3);
                    tableHeaderRow.Cells.Add(tableCell3);
                    tbl.Rows.Add(tableHeaderRow);

                    Count++;
                    dtEmailNotificationReplyResend.Rows.Add(row);
                }
            }
            divLeaveConversation.Controls.Add(tbl);
        }

        if (ds.Tables[0].Rows.Count > 0)
        {
            // The title "Test" only fills the title tag of the generated HTML document.
            strHtml = buildPage("Test", dtEmailNotificationReplyResend);
        }
    }

    /// <summary>
    /// Writes a complete HTML document containing one table: a header row from the column names,
    /// then one row per data row, with the third column given 60% of the width. Cell values are
    /// inserted as they are, so any encoding must already have been done by the caller.
    /// </summary>
    public string buildPage(string strPageTitle, DataTable myDT)
    {
        StringBuilder s = new StringBuilder();
        s.Append("<html>");
        s.Append("<head>");
        s.Append("<title>");
        s.Append(strPageTitle);
        s.Append("</title>");
        s.Append("<style type='text/css'>");
        s.Append(".Header {color: #FFFFFF; font-family: Arial;font-size: x-small;font-weight: bold;}");
        s.Append(".rows {font-family: Arial; font-size: x-small;background-color:#FFE3B9}");
        s.Append(".rowsNew {font-family: Arial; font-size: x-small;background-color:#FFEED5}");
        s.Append("</style>");
        s.Append("</head>");
        s.Append("<body>");
        s.Append("<table border='1' cellpadding='2' style='border-collapse: collapse' bordercolor='#666666' width='700'>");

        s.Append("  <tr bgcolor='#003466'>");
        foreach (DataColumn myColumn in myDT.Columns)
        {
            s.Append("<td><span class='Header'>" + myColumn.ColumnName.ToString() + "</span></td>");
        }
        s.Append("  </tr>");


        int i;
        int k = 0;
        foreach (DataRow myRow in myDT.Rows)
        {
            i = 0;
            if (k % 2 == 0)
                s.Append("  <tr>");
            else
                s.Append("  <tr>");
            foreach (DataColumn myColumn in myDT.Columns)
            {
                if (i == 2)
                {
                    s.Append("<td width='60%'><font face='Arial' size='2'>" + myRow[myColumn.ColumnName].ToString() + "</font></td>");
                }
                else
                    s.Append("<td><font face='Arial' size='2'>" + myRow[myColumn.ColumnName].ToString() + "</font></td>");
                i = i + 1;
            }
            s.Append("  </tr>");
            k = k + 1;
        }
        s.Append("</table>");
        s.Append("</body>");
        s.Append("</html>");
        return s.ToString();
    }
    /// <summary>
    /// Returns true only when the logged-in id matches the first row's reporting person or sanction
    /// authority, compared as strings. Example: Reporting_To 10 and LoggedInId 10 gives true. A
    /// null column becomes an empty string and never matches, and no row gives false.
    /// </summary>
    private bool IsApprovalAuthority(int EmployeeId, int LoggedInId)
    {
        DataTable dtAuthority = objLeaveApplicationEventData.GetApprovalAuthorityIds(EmployeeId);
        if (dtAuthority.Rows.Count == 0)
        {
            return false;
        }
        return dtAuthority.Rows[0]["Reporting_To"].ToString() == LoggedInId.ToString() || dtAuthority.Rows[0]["Leave_Sanc_Authority"].ToString() == LoggedInId.ToString();
    }
    /// <summary>
    /// The list is split on semicolons with no trimming and no removal of empty parts, so "a;b;"
    /// yields three entries, the last one empty.
    /// </summary>
    private string[] SplitCCTo(string CCTo)
    {
        string S = CCTo;
        string[] arr = S.Split(';');
        return arr;
    }

    /// <summary>
    /// Access depends only on whether checkRights for page 261 and the session's user group returns
    /// a row; with no row the user goes to the landing page.
    /// </summary>
    private void Userrights()
    {
        ds_Checkuser = objCheckUser.checkRights(261, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
            {

            }
        }
        else
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }
    #region Radio button checked change events
    /// <summary>
    /// Each change handler checks its own button and clears the other five, so exactly one is
    /// checked and btn_Save_Click's first-match order reads that status.
    /// </summary>
    protected void rbRejected_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = false;
        rbForwarded.Checked = false;
        rbPending.Checked = false;
        rbRejected.Checked = true;
        rbReply.Checked = false;
        rbResend.Checked = false;
    }
    protected void rbPending_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = false;
        rbForwarded.Checked = false;
        rbPending.Checked = true;
        rbRejected.Checked = false;
        rbReply.Checked = false;
        rbResend.Checked = false;
    }
    protected void rbForwarded_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = false;
        rbForwarded.Checked = true;
        rbPending.Checked = false;
        rbRejected.Checked = false;
        rbReply.Checked = false;
        rbResend.Checked = false;
    }
    protected void rbApproved_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = true;
        rbForwarded.Checked = false;
        rbPending.Checked = false;
        rbRejected.Checked = false;
        rbReply.Checked = false;
        rbResend.Checked = false;
    }
    protected void rbResend_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = false;
        rbForwarded.Checked = false;
        rbPending.Checked = false;
        rbRejected.Checked = false;
        rbReply.Checked = false;
        rbResend.Checked = true;
    }
    protected void rbReply_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = false;
        rbForwarded.Checked = false;
        rbPending.Checked = false;
        rbRejected.Checked = false;
        rbReply.Checked = true;
        rbResend.Checked = false;
    }
    #endregion
    #region loadmenu
    /// <summary>
    /// Reads the active year settings into Session and keeps a display text such as "StartMonth
    /// StartYear - EndMonth EndYear" in the application cache under ActiveYearSetting for LoadYear.
    /// </summary>
    protected void GenerateMenu()
    {
        cls_Common objGetYearSetting = new cls_Common();
        DataSet dsactive = new DataSet();
        string strActiveYear = string.Empty;
        string strYearFrom = string.Empty;
        string strYearTo = string.Empty;
        string strMonthFrom = string.Empty;
        string strMonthTo = string.Empty;

        dsactive = objGetYearSetting.GetYearsetting();
        if (dsactive.Tables[0].Rows.Count > 0)
        {
            Session["YearSettingsId"] = Convert.ToInt32(dsactive.Tables[0].Rows[0]["YearSettings_Id"]);
            Session["YearSettingFromDate"] = Convert.ToString(dsactive.Tables[0].Rows[0]["YearSettingFromDate"]);
            Session["YearSettingToDate"] = Convert.ToString(dsactive.Tables[0].Rows[0]["YearSettingToDate"]);
            strYearFrom = dsactive.Tables[0].Rows[0]["StartYear"].ToString();
            strMonthFrom = dsactive.Tables[0].Rows[0]["StartMonth"].ToString();
            strYearTo = dsactive.Tables[0].Rows[0]["EndYear"].ToString();
            strMonthTo = dsactive.Tables[0].Rows[0]["EndMonth"].ToString();
            Session["SearchFromDate"] = Convert.ToDateTime(dsactive.Tables[0].Rows[0]["FromDate"]);
            strActiveYear = strMonthFrom + " " + strYearFrom + " - " + strMonthTo + " " + strYearTo;
            // Convert.ToString turns a missing cache entry into an empty string, so the empty test
            // is what finds an unset entry.
            string ActiveYearSetting = Convert.ToString(Cache["ActiveYearSetting"]);
            if (ActiveYearSetting == null || ActiveYearSetting == string.Empty)
            {
                // TimeSpan(days, hours, minutes, seconds, ms) makes the sliding expiry equal to
                // the session timeout in minutes, for example 20 minutes for a timeout of 20;
                // DateTime.MaxValue means there is no absolute expiry.
                TimeSpan cacheduration = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
                HttpContext.Current.Cache.Insert("ActiveYearSetting", strActiveYear, null, DateTime.MaxValue, cacheduration, System.Web.Caching.CacheItemPriority.NotRemovable, null);
            }
            else
            {
                // The entry is replaced only when the text changed, and since the cache is shared
                // by all users, every session then sees the new year.
                if (strActiveYear != ActiveYearSetting)
                {
                    TimeSpan cacheduration = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
                    HttpContext.Current.Cache.Remove("ActiveYearSetting");
                    HttpContext.Current.Cache.Insert("ActiveYearSetting", strActiveYear, null, DateTime.MaxValue, cacheduration, System.Web.Caching.CacheItemPriority.NotRemovable, null);
                }
            }
        }
        else
        {
            // With no active year the cache holds an empty string, which makes LoadYear clear the
            // year label, and the search start falls back to today's date formatted with
            // MDateFormat.
            TimeSpan cacheduration = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
            HttpContext.Current.Cache.Remove("ActiveYearSetting");
            HttpContext.Current.Cache.Insert("ActiveYearSetting", "", null, DateTime.MaxValue, cacheduration, System.Web.Caching.CacheItemPriority.NotRemovable, null);
            Session["SearchFromDate"] = DateTime.Now.Date.ToString(Session["MDateFormat"].ToString());
        }
    }
    private void LoadYear()
    {
        // Both labels belong to the master page, so this needs a master page that contains lblYear
        // and lblYearData.
        Label lblYearMain = (Label)Master.FindControl("lblYear");
        Label lblYearMainData = (Label)Master.FindControl("lblYearData");

        string ActiveYearSetting = Convert.ToString(Cache["ActiveYearSetting"]);

        if (ActiveYearSetting != null && ActiveYearSetting != "")
        {
            lblYearMain.Text = rm.GetString("Year", ci);
            lblYearMainData.Text = ActiveYearSetting;

            // Each full month name is shortened to three letters, so "April X - March Y" is shown
            // as "Apr X - Mar Y".
            if (lblYearMainData.Text.Contains("January"))
            {
                lblYearMainData.Text = lblYearMainData.Text.Replace("January", "Jan");
            }
            if (lblYearMainData.Text.Contains("February"))
            {
                lblYearMainData.Text = lblYearMainData.Text.Replace("February", "Feb");
            }
            if (lblYearMainData.Text.Contains("March"))
            {
                lblYearMainData.Text = lblYearMainData.Text.Replace("March", "Mar");
            }
            if (lblYearMainData.Text.Contains("April"))
            {
                lblYearMainData.Text = lblYearMainData.Text.Replace("April", "Apr");
            }
            if (lblYearMainData.Text.Contains("May"))
            {
                lblYearMainData.Text = lblYearMainData.Text.Replace("May", "May");
            }
            if (lblYearMainData.Text.Contains("June"))
            {
                lblYearMainData.Text = lblYearMainData.Text.Replace("June", "Jun");
            }
            if (lblYearMainData.Text.Contains("July"))
            {
                lblYearMainData.Text = lblYearMainData.Text.Replace("July", "Jul");
            }
            if (lblYearMainData.Text.Contains("August"))
            {
                lblYearMainData.Text = lblYearMainData.Text.Replace("August", "Aug");
            }
            if (lblYearMainData.Text.Contains("September"))
            {
                lblYearMainData.Text = lblYearMainData.Text.Replace("September", "Sep");
            }
            if (lblYearMainData.Text.Contains("October"))
            {
                lblYearMainData.Text = lblYearMainData.Text.Replace("October", "Oct");
            }
            if (lblYearMainData.Text.Contains("November"))
            {
                lblYearMainData.Text = lblYearMainData.Text.Replace("November", "Nov");
            }
            if (lblYearMainData.Text.Contains("December"))
            {
                lblYearMainData.Text = lblYearMainData.Text.Replace("December", "Dec");
            }

        }
        else
        {
            lblYearMainData.Text = string.Empty;
        }
    }    
    /// <summary>
    /// Builds the side menu HTML from the menu tables for the session's user group and stores it in
    /// Session["TopMenu"] and Session["TopMenuPrevious"]; Page_Load skips menu building once the
    /// latter is set. Captions, titles and icons are looked up as resource keys derived from each
    /// row's displayName.
    /// </summary>
    private void loadMenu()
    {
        System.Globalization.CultureInfo ci;

        string ActiveLng = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(ActiveLng, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        string Demo = string.Empty;
        // Only "Standard" or "Express" is passed on to the menu queries; any other session value
        // becomes an empty string.
        if (Session["Demo"] != null)
        {
            if (Session["Demo"].ToString() == "Standard")
            {
                Demo = "Standard";
            }
            else if (Session["Demo"].ToString() == "Express")
            {
                Demo = "Express";
            }
        }

        cls_Common myclass = new cls_Common();
        DataSet dsParentMenu = new DataSet();
        DataSet dsChildMenu = new DataSet();
        DataSet dsReportMenu = new DataSet();
        DataSet dsReportsChildMenu = new DataSet();

        int rootNodeCounter = 1;
        string StrMenu = string.Empty;
        // The Arabic resource set takes its own markup path, in which the third menu level comes
        // from getReportMenu instead of getUserMenu.
        if (ActiveLng == "Resources.Resource_AR")
        {
            StrMenu += "<ul class='sidebar-menu' id='MainMenu' runat='server'>";

            StrMenu = "<ul class='treeview-menu'>";
            // A user group id of 0 gets no menu items, only the surrounding markup.
            if (Convert.ToInt16(Session["userGroup_Id"]) != 0)
            {
                // A parent id of 0 returns the top-level entries; each entry's pageid is then
                // passed back in to get its children.
                dsParentMenu = myclass.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), Demo);
                for (int i = 0; i <= dsParentMenu.Tables[0].Rows.Count - 1; i++)
                {
                    string strParentMenu = dsParentMenu.Tables[0].Rows[i]["displayName"].ToString();
                    StrMenu += "<li class='hasmore'><a href='" + dsParentMenu.Tables[0].Rows[i]["path"] + "' title='" + rm.GetString(strParentMenu, ci) + " '><span>" + rm.GetString(strParentMenu, ci) + "</span> </a>";
                    dsChildMenu = myclass.getUserMenu(Convert.ToInt32(dsParentMenu.Tables[0].Rows[i]["pageid"]), Convert.ToInt16(Session["userGroup_Id"]), Demo);
                    StrMenu = StrMenu + ("<ul class='treeview-menu'>");
                    for (int j = 0; j <= dsChildMenu.Tables[0].Rows.Count - 1; j++)
                    {
                        string strChildMenu = dsChildMenu.Tables[0].Rows[j]["displayName"].ToString();
                        string[] pathParent = dsParentMenu.Tables[0].Rows[i]["path"].ToString().Split('/');
                        if (dsChildMenu.Tables[0].Rows[j]["path"].ToString() != string.Empty)
                        {
                            StrMenu += "<li class='hasmore'><a href='" + dsChildMenu.Tables[0].Rows[j]["path"] + "' title='" + rm.GetString(strChildMenu, ci) + " '>" + rm.GetString(strChildMenu, ci) + " </a>";
                        }
                        else
                        {
                            StrMenu += "<li class='hasmore'><a title='" + rm.GetString(strChildMenu, ci) + " '><span class='nav-arrow'>" + rm.GetString(strChildMenu, ci) + " </span></a>";
                        }
                        // The report menu list is fetched again for every child, and a child gets
                        // a dropdown only when its pageId equals a report row's
                        // ParentIdForSubMenu.
                        dsReportMenu = myclass.getReportMenu("ReportsMenu", Convert.ToInt16(Session["userGroup_Id"]));

                        for (int intCount = 0; intCount <= dsReportMenu.Tables[0].Rows.Count - 1; intCount++)
                        {

                            if (dsChildMenu.Tables[0].Rows[j]["pageId"].ToString() == dsReportMenu.Tables[0].Rows[intCount]["ParentIdForSubMenu"].ToString())
                            {
                                dsReportsChildMenu = myclass.getReportMenu(dsReportMenu.Tables[0].Rows[intCount]["ParentIdForSubMenu"].ToString(), Convert.ToInt16(Session["userGroup_Id"]));
                                StrMenu += "<ul class='dropdown'>";
                                for (int intReportChildCount = 0; intReportChildCount <= dsReportsChildMenu.Tables[0].Rows.Count - 1; intReportChildCount++)
                                {
                                    string strReportsChildMenu = dsReportsChildMenu.Tables[0].Rows[intReportChildCount]["displayName"].ToString();

                                    StrMenu = StrMenu + "<li class='hasmore'><a href='" + dsReportsChildMenu.Tables[0].Rows[intReportChildCount]["path"] + "' title='" + rm.GetString(strReportsChildMenu, ci) + " '>" + rm.GetString(strReportsChildMenu, ci) + "</a></li>";
                                }
                                StrMenu += "</ul>";
                            }
                        }
                        StrMenu += "</li>";
                    }
                    StrMenu += ("</ul>");
                    StrMenu = StrMenu + ("</li>");
                    dsChildMenu.Dispose();
                    rootNodeCounter = rootNodeCounter + 1;
                }
            }
            StrMenu += "</ul>";
            StrMenu += "</div>";
        }
        else
        {
            if (Convert.ToInt16(Session["userGroup_Id"]) != 0)
            {
                // Parents are read with parent id 0, children with the parent's pageid, and a
                // third level with the child's pageId.
                dsParentMenu = myclass.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), Demo);

                for (int i = 0; i <= dsParentMenu.Tables[0].Rows.Count - 1; i++)
                {
                    //Parent Menu
                    string strParentMenu = Convert.ToString(dsParentMenu.Tables[0].Rows[i]["displayName"]);
                    // Titles and icons use the resource keys displayName_Title and
                    // displayName_Icon, so every menu name needs those two entries in the resource
                    // set.
                    string strParent_Title = strParentMenu + "_Title";
                    string strParentMenuImagePath = strParentMenu + "_Icon";
                    dsChildMenu = myclass.getUserMenu(Convert.ToInt32(dsParentMenu.Tables[0].Rows[i]["pageid"]), Convert.ToInt16(Session["userGroup_Id"]), Demo);

                    // A parent with children gets the right-arrow icon and an opening nested list,
                    // which is closed after the child loop only under the same condition.
                    if (dsChildMenu.Tables[0].Rows.Count > 0)
                    {
                        StrMenu += "<li id='" + Convert.ToString(dsParentMenu.Tables[0].Rows[i]["displayName"]) + "'>" +
                                    "<a class='menu-hed' href='" + dsParentMenu.Tables[0].Rows[i]["path"] + "' id='" + Convert.ToString(dsParentMenu.Tables[0].Rows[i]["pageid"]) + "' title='" + rm.GetString(strParent_Title, ci) + " '><img class='icon' src='dist/img/" + rm.GetString(strParentMenuImagePath, ci) + "'><span>" + rm.GetString(strParentMenu, ci) + "</span><i class='fa fa-angle-right pull-right'></i></a>";
                        StrMenu += "<ul class='treeview-menu'>";
                    }
                    else
                    {
                        //else not need an arrow icon if there are no children
                        StrMenu += "<li id='" + Convert.ToString(dsParentMenu.Tables[0].Rows[i]["displayName"]) + "'>" +
                                  "<a class='menu-hed' href='" + dsParentMenu.Tables[0].Rows[i]["path"] + "' id='" + Convert.ToString(dsParentMenu.Tables[0].Rows[i]["pageid"]) + "' title='" + rm.GetString(strParent_Title, ci) + " '><img class='icon' src='dist/img/" + rm.GetString(strParentMenuImagePath, ci) + "'><span>" + rm.GetString(strParentMenu, ci) + "</span></a>";
                    }

                    for (int j = 0; j <= dsChildMenu.Tables[0].Rows.Count - 1; j++)
                    {
                        //Child Menu
                        string strChildMenu = Convert.ToString(dsChildMenu.Tables[0].Rows[j]["displayName"]);
                        string strChild_Title = strChildMenu + "_Title" ;

                        string[] pathParent = dsParentMenu.Tables[0].Rows[i]["path"].ToString().Split('/');
                        // A child with no path is rendered without an href and with a right-arrow
                        // icon, since it only opens its own sublist.
                        if (dsChildMenu.Tables[0].Rows[j]["path"].ToString() != string.Empty)
                        {
                            StrMenu += "<li id='" + Convert.ToString(dsChildMenu.Tables[0].Rows[j]["displayName"]) + "'><a href='" + dsChildMenu.Tables[0].Rows[j]["path"] + "' id='" + Convert.ToString(dsChildMenu.Tables[0].Rows[j]["pageid"]) + "' title='" + rm.GetString(strChild_Title, ci) + " '><i class='fa fa-circle-o'></i>" + rm.GetString(strChildMenu, ci) + " </a>";
                        }
                        else
                        {
                            StrMenu += "<li id='" + Convert.ToString(dsChildMenu.Tables[0].Rows[j]["displayName"]) + "'><a id='" + Convert.ToString(dsChildMenu.Tables[0].Rows[j]["pageid"]) + "' title='" + rm.GetString(strChild_Title, ci) + " '><i class='fa fa-circle-o'></i>" + rm.GetString(strChildMenu, ci) + " <i class='fa fa-angle-right pull-right' style='padding-left:10px' ></i></a>";
                        }

                        //Report Menu
                        dsReportMenu = myclass.getUserMenu(Convert.ToInt32(dsChildMenu.Tables[0].Rows[j]["pageId"]), Convert.ToInt16(Session["userGroup_Id"]), Demo);

                        // A third-level list is written only when the child has entries, and
                        // exactly two entries get an extra separator item at the end.
                        if (dsReportMenu.Tables[0].Rows.Count > 0)
                        {
                            StrMenu = StrMenu + ("<ul class='treeview-menu' id='" + dsChildMenu.Tables[0].Rows[j]["displayname"].ToString() + "' style='padding:10px'>");
                            for (int ReportChildCount = 0; ReportChildCount <= dsReportMenu.Tables[0].Rows.Count - 1; ReportChildCount++)
                            {
                                string strReportChildMenu = Convert.ToString(dsReportMenu.Tables[0].Rows[ReportChildCount]["displayName"]);
                                string strReport_Title = strReportChildMenu + "_Title" ;

                                StrMenu = StrMenu + "<li class='active' id='" + Convert.ToString(dsReportMenu.Tables[0].Rows[ReportChildCount]["displayName"]) + "' style='padding-left:8px'><a href='" + dsReportMenu.Tables[0].Rows[ReportChildCount]["path"] + "' id='" + Convert.ToString(dsReportMenu.Tables[0].Rows[ReportChildCount]["pageid"]) + "' title='" + rm.GetString(strReport_Title, ci) + " '><i class='fa fa-circle-o'></i>" + rm.GetString(strReportChildMenu, ci) + "</a></li>";
                            }
                            if (dsReportMenu.Tables[0].Rows.Count == 2)
                            {
                                StrMenu += "<li class='line-spec'></li>";
                            }
                            StrMenu += ("</ul>");
                        }
                        //Report Menu
                        StrMenu += ("</li>");

                    }


                    //End Child Menu
                    if (dsChildMenu.Tables[0].Rows.Count > 0)
                    {
                        StrMenu += ("</ul>");
                    }
                    StrMenu += ("</li>");
                    dsChildMenu.Dispose();
                    rootNodeCounter = rootNodeCounter + 1;
                }
            }
        }

        // The parent data set is released before the finished string is stored in both session
        // keys.
        dsParentMenu.Clear();
        dsParentMenu.Dispose();
        Session["TopMenu"] = StrMenu;
        Session["TopMenuPrevious"] = StrMenu;
    }
    #endregion
}
