/*
 * Shows one on-duty entry, picked by the MID query-string id, as read-only labels along with its
 * comment history. It also lets the user open the modify page or delete the entry. Page_Load loads
 * localized text and stylesheets and checks the group's rights on every request, and on the first
 * request only it fills the labels from SelectODEntryById and builds the conversation table. The
 * labels then carry the entry's details across postbacks through view state, because the delete
 * handler reads dates, type and status back from them instead of reloading the record. A delete
 * removes the row, reprocesses the employee's attendance over the entry's dates, mails the
 * reporting and approval contacts, and sends the browser back to the list.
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
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Text;
using System.Globalization;
using System.Web.Profile;
using System.Web.SessionState;
using BusinessAccessLayer;
using System.Net.Mail;
using System.Net.Mime;


public partial class Transactions_TA_UI_Transactions_OnDutyEntryView : Base.BasePage,System.Web.SessionState.IRequiresSessionState 
{
    #region Global Variables
    /// <summary>
    /// Data-access helpers and the common utility object. The page object is rebuilt on every
    /// request, so none of these fields outlives a postback.
    /// </summary>
    ManualEntryEventData objManualTimeEntry = new ManualEntryEventData();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    cls_Common objCommon = new cls_Common();

    string NewTimeFormat = string.Empty;
    /// <summary>
    /// Filled by the delete handler from the GetEmployeeDetails row and passed to SendMail. They
    /// start empty, so if no details row is found the mail check in the delete handler sees empty
    /// addresses and skips sending.
    /// </summary>
    string strEmployeeEmailId = string.Empty;
    string strEmployeeIds = string.Empty;
    string strEmailIdSanctioningAuthority = string.Empty;
    string strEmailIdReportingTo = string.Empty;
    string strEmployeeName = string.Empty;
    /// <summary>
    /// SendMail sets this to false when building or sending the message throws.
    /// </summary>
    bool blnCheckEmail = true;
    string strScript = string.Empty;

    /// <summary>
    /// Set in Page_Load before any other step. LoadStrings, ControlCreation, SendMail and both
    /// click handlers look up text through them, so they must be assigned first.
    /// </summary>
    System.Resources.ResourceManager rm;
    System.Globalization.CultureInfo ci;

    /// <summary>
    /// Re-read from the MID query string on every request, including postbacks, so the redirect to
    /// the modify page and the delete both use the id in the URL.
    /// </summary>
    long gintManualTimeEntryId;
    long gintUserId;
    DataSet dsManualTimeEntry;

    /// <summary>
    /// Filled by the delete handler from the single-day or multi-day labels, depending on the type
    /// label text.
    /// </summary>
    string strInDate;
    string strOutDate;
    int LevelID;
    string strEmpFirstName;
    string strEmpLastName;
    string strEmployeeCodeId;
    string strlevelName;
    string OndutyType;
    string strIncludeWeekOff;
    #endregion Global Variables

    /// <summary>
    /// Runs on every request. The resources are loaded first because LoadStrings and loadcss need
    /// them, and UserRights runs before the record is read. A redirect inside UserRights ends the
    /// response, so nothing after it runs for a user without view rights.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        //Reading Language File
        string language;
        // Holds the resource base name, which loadcss also compares to choose right-to-left
        // stylesheets. A missing value becomes an empty string through Convert.ToString.
        language = Convert.ToString(Session["Session_ActiveLanguage"]);

        rm = new System.Resources.ResourceManager(language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        LoadStrings(ci);

        loadcss();
        UserRights();
        // Convert.ToInt64 turns a missing MID into 0, and a non-numeric MID throws a
        // FormatException.
        gintManualTimeEntryId = Convert.ToInt64(Request.QueryString["MID"]);
        // The session must hold EmpAutoID. Its value is recorded as the acting user when an entry
        // is deleted.
        gintUserId = int.Parse(Session["EmpAutoID"].ToString());        

        btn_Modify.Focus();

        // Maps the session's strftime-style "%H:%M" to the .NET 24-hour pattern. Any other value
        // selects the 12-hour pattern with an AM/PM designator.
        if (Session["ITimeFormat"].ToString() == "%H:%M")
            NewTimeFormat = "HH:mm:ss";
        else
            NewTimeFormat = "hh:mm:ss tt";
                
        // Only the first request reads the record and builds the conversation table. On postbacks
        // the labels keep their earlier text from view state, and the click handlers depend on
        // that.
        if (Page.IsPostBack == false)
        {
            GetManualEntryDetails();
            ControlCreation();
        }

            // When CheckIndividualUser returns one or more for the session's group name, button
            // state follows the status label. Pending or Rejected entries can be deleted but not
            // modified, and any other status disables delete. On a postback the label holds the
            // value kept from the first render.
            int intChkUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));

            if (intChkUser >= 1)
            {
                if ((lbl_Status.Text == "Pending") || (lbl_Status.Text == "Rejected"))
                {
                    btn_Modify.Enabled = false;
                    btn_Delete.Enabled = true;
                }
                else
                {
                    btn_Delete.Enabled = false;
                }
            }
    }

    /// <summary>
    /// Copies the first row of SelectODEntryById into the labels. A column is copied only when it
    /// is neither DBNull nor empty, so a missing value leaves the label's markup default in place.
    /// An empty table leaves every label untouched, but Tables[0] must exist.
    /// </summary>
    private void GetManualEntryDetails()
    {
        dsManualTimeEntry = new DataSet();
        DataTable objTable = new DataTable();
               

        dsManualTimeEntry = objManualTimeEntry.SelectODEntryById(gintManualTimeEntryId);

        objTable = dsManualTimeEntry.Tables[0];

        if (objTable.Rows.Count > 0)
        {
            if ((objTable.Rows[0]["Employee_Code_Id"] != System.DBNull.Value) && (objTable.Rows[0]["Employee_Code_Id"].ToString() != string.Empty))
            {
                lbl_EmpId.Text = Convert.ToString(objTable.Rows[0]["Employee_Code_Id"]);
                
            }
            if ((objTable.Rows[0]["Employee_Id"] != System.DBNull.Value) && (objTable.Rows[0]["Employee_Id"].ToString() != string.Empty))
            {
                hdnEmployeeId.Value = Convert.ToString(objTable.Rows[0]["Employee_Id"]);
            }
            if ((objTable.Rows[0]["Employee_Name"] != System.DBNull.Value) && (objTable.Rows[0]["Employee_Name"].ToString() != string.Empty))
            {
                // Label.Text is written to the page unencoded, so the free-text name is
                // HTML-encoded here.
                lbl_EmpName.Text = HttpUtility.HtmlEncode(Convert.ToString(objTable.Rows[0]["Employee_Name"]));
            }
            if ((objTable.Rows[0]["Onduty_EntryDate"] != System.DBNull.Value) && (objTable.Rows[0]["Onduty_EntryDate"].ToString() != string.Empty))
            {
                lbl_EntryDate.Text = Convert.ToString(objTable.Rows[0]["Onduty_EntryDate"]);
            }
            if ((objTable.Rows[0]["Onduty_FromDate"] != System.DBNull.Value) && (objTable.Rows[0]["Onduty_FromDate"].ToString() != string.Empty))
            {
                lbl_InDate.Text = Convert.ToString(objTable.Rows[0]["Onduty_FromDate"]);
            }
            if ((objTable.Rows[0]["Onduty_FromTime"] != System.DBNull.Value) && (objTable.Rows[0]["Onduty_FromTime"].ToString() != string.Empty))
            {
                lbl_InTime.Text = Convert.ToString(objTable.Rows[0]["Onduty_FromTime"]);
            }
            if ((objTable.Rows[0]["Onduty_ToDate"] != System.DBNull.Value) && (objTable.Rows[0]["Onduty_ToDate"].ToString() != string.Empty))
            {
                lbl_OutDate.Text = Convert.ToString(objTable.Rows[0]["Onduty_ToDate"]);
            }
            if ((objTable.Rows[0]["Onduty_ToTime"] != System.DBNull.Value) && (objTable.Rows[0]["Onduty_ToTime"].ToString() != string.Empty))
            {
                lbl_OutTime.Text = Convert.ToString(objTable.Rows[0]["Onduty_ToTime"]);
            }
            if ((objTable.Rows[0]["Onduty_Reason"] != System.DBNull.Value) && (objTable.Rows[0]["Onduty_Reason"].ToString() != string.Empty))
            {
                // The reason is encoded for display. The tooltip gets the raw text because it is
                // rendered as an attribute. The delete handler later mails lbl_Reason.Text, which
                // is the encoded form.
                lbl_Reason.Text = HttpUtility.HtmlEncode(Convert.ToString(objTable.Rows[0]["Onduty_Reason"]));
                lbl_Reason.ToolTip = Convert.ToString(objTable.Rows[0]["Onduty_Reason"]);
            }
            if ((objTable.Rows[0]["Onduty_Status"] != System.DBNull.Value) && (objTable.Rows[0]["Onduty_Status"].ToString() != string.Empty))
            {
                lbl_Status.Text = Convert.ToString(objTable.Rows[0]["Onduty_Status"]);
            }
            if ((objTable.Rows[0]["Onduty_Type"] != System.DBNull.Value) && (objTable.Rows[0]["Onduty_Type"].ToString() != string.Empty))
            {
                // Type 1 shows the single-day panel, and any other number shows the multi-day
                // panel with sessions. The exact label texts "Single Day" and "Multiple Days" are
                // what btn_Delete_Click compares to choose its dates, so changing them changes
                // which dates a delete uses.
                int Type = Convert.ToInt32(objTable.Rows[0]["Onduty_Type"]);

                if (Type == 1)
                {
                    divSingle.Visible = true;
                    divMulti.Visible = false;
                    lblOnDutyTypeName.Text = "Single Day";
                }
                else
                {
                    divSingle.Visible = false;
                    divMulti.Visible = true;
                    lblOnDutyTypeName.Text = "Multiple Days";

                    // These two are copied without the DBNull check, so a null column becomes an
                    // empty label.
                    lblFromDate.Text = objTable.Rows[0]["Onduty_FromDate"].ToString();
                    lblToDate.Text = objTable.Rows[0]["Onduty_ToDate"].ToString();

                    if ((objTable.Rows[0]["From_Session"] != System.DBNull.Value) && (objTable.Rows[0]["From_Session"].ToString() != string.Empty))
                    {
                        lblFromSession.Text = objTable.Rows[0]["From_Session"].ToString();
                    }
                    if ((objTable.Rows[0]["To_Session"] != System.DBNull.Value) && (objTable.Rows[0]["To_Session"].ToString() != string.Empty))
                    {
                        lblTosession.Text = objTable.Rows[0]["To_Session"].ToString();
                    }
                }
            }
        }
    }
    

    /// <summary>
    /// A SuperAdmin always goes to the modify page. Any other user is stopped with a message when
    /// the status label reads "Approved". The MID passed on is the id taken from this page's own
    /// query string.
    /// </summary>
    protected void btn_Modify_Click(object sender, EventArgs e)
    {
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")
        {
            Response.Redirect("../Transactions/TA_UI_Transactions_OnDutyEntryModify.aspx?MID=" + gintManualTimeEntryId);
        }
        else
        {
            if (lbl_Status.Text == "Approved")
                Message(rm.GetString("Msg_ApprovedOnDutyEntryCannotbemodified", ci));
            else
                Response.Redirect("../Transactions/TA_UI_Transactions_OnDutyEntryModify.aspx?MID=" + gintManualTimeEntryId);
        }
    }
    /// <summary>
    /// Returns to the on-duty list without changing anything.
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Transactions/TA_UI_Transactions_OnDutyList.aspx");
    }


    /// <summary>
    /// Sets the fixed captions from resource keys. ResourceManager.GetString returns null for a
    /// missing key, which leaves that caption empty. The delete and back buttons get two leading
    /// &amp;nbsp; entities for spacing.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {

        this.lbl_Header.Text = rm.GetString("UserGroups_ManualODEntry", ci);

        this.lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        this.lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        this.lbl_EntranceName1.Text = rm.GetString("EntranceMaster_Entrance_Name", ci);
        this.lbl_InDate1.Text = rm.GetString("OnDuty_InDate", ci);
        this.lbl_InTime1.Text = rm.GetString("OnDuty_InTime", ci);
        this.lbl_InPunchType1.Text = rm.GetString("ManualTimeEntry_InPunchType", ci);
        this.lbl_ManualTimeEntryDate.Text = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        this.lbl_OutDate1.Text = rm.GetString("OnDuty_OutDate", ci);
        this.lbl_OutTime1.Text = rm.GetString("OnDuty_OutTime", ci);
        this.lbl_OutPunchType1.Text = rm.GetString("ManualTimeEntry_OutPunchType", ci);
        this.lbl_Reason1.Text = rm.GetString("email_Reason", ci);
        this.lbl_Status1.Text = rm.GetString("email_Status", ci);

        this.lblEntryType.Text = rm.GetString("ManualTimeEntryType", ci);

        this.btn_Modify.Text = rm.GetString("btn_Modify", ci);
        this.btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        this.btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        this.lbl_Shiftname1.Text = rm.GetString("ShiftTiming_ShiftShortName", ci);

        this.lblFromDate1.Text = rm.GetString("OnDuty_InDate", ci);
        // This caption comes from a fixed key whatever the entry's type, while lblOnDutyTypeName
        // shows the actual type.
        this.lbl_OnDutyType.Text = rm.GetString("lbl_SingleDay", ci);
        this.lblToDate1.Text = rm.GetString("OnDuty_OutDate", ci);
        this.lblFromSession1.Text = rm.GetString("lbl_FromSession", ci);
        this.lblTosession1.Text = rm.GetString("lbl_ToSession", ci);

    }

    /// <summary>
    /// Reads the group's rights through checkRights with 173 and the session's userGroup_Id. A null
    /// or non-1 viewPrv redirects to the manual time entry page, and modifyPrv and deletePrv only
    /// show or hide their buttons. If no rights row exists, the user is sent to the transaction
    /// landing page.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(173, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if ((ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != System.DBNull.Value) && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1))
            {
            }
            else
            {
                Response.Redirect("TA_UI_Transactions_ManualTimeEntry.aspx");
            }
            if ((ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value) && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1))
            {
                this.btn_Modify.Visible = true;
            }
            else
            {
                this.btn_Modify.Visible = false;
            }
            if ((ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value) && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1))
            {
                this.btn_Delete.Visible = true;
            }
            else
            {
                this.btn_Delete.Visible = false;
            }

        }
        else
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }

    /// <summary>
    /// Creates rm again from the same session language, sets the page's dir attribute from the
    /// Direction resource, and picks either the right-to-left or the left-to-right stylesheet set.
    /// fonts.css is the same in both cases.
    /// </summary>
    private void loadcss()
    {
        //Reading Language File
        string language;
        language = Convert.ToString(Session["Session_ActiveLanguage"]);

        rm = new System.Resources.ResourceManager(language, Assembly.Load("App_GlobalResources"));
        System.Globalization.CultureInfo ci1 = Thread.CurrentThread.CurrentCulture;

        htmlODView.Attributes.Add("dir", rm.GetString("Direction", ci1));
        // Only the Resources.Resource_AR base name selects the -rtl files, and every other
        // language gets the default sheets.
        if (language == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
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
    /// Passes the date range and employee through to ReprocessEmployeeData. The employee argument
    /// used by both delete branches is the code text from lbl_EmpId, not the numeric Employee_Id
    /// held in hdnEmployeeId.
    /// </summary>
    private void Reprocess_Data(DateTime strFromDate, DateTime strToDate, string employeeID)
    {
        objManualTimeEntry.ReprocessEmployeeData(strFromDate, strToDate, employeeID);
    }

    
    /// <summary>
    /// Both branches follow the same order: delete the row, reprocess the employee's attendance
    /// over the entry's range, mail the contacts, then register an alert that sends the browser to
    /// the list. A SuperAdmin deletes whatever the status is, while other users are stopped when
    /// the status label reads "Approved".
    /// </summary>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")
        {
            string mScript = string.Empty;
            string mDateFormat = string.Empty;
            mDateFormat = Convert.ToString(Session["MDateFormat"]);

            // Picks the range from the multi-day or single-day labels by the type label text. If
            // neither text matches, strInDate and strOutDate stay null.
            if (lblOnDutyTypeName.Text == "Multiple Days")
            {
                strInDate = lblFromDate.Text;
                strOutDate = lblToDate.Text;
            }
            if (lblOnDutyTypeName.Text == "Single Day")
            {
                strInDate = lbl_InDate.Text;
                strOutDate = lbl_OutDate.Text;
            }

            mScript = string.Empty;

            objManualTimeEntry.DeleteOndutyEntry(gintManualTimeEntryId, gintUserId);
            // This branch converts the dates only for the reprocess call, so strInDate and
            // strOutDate keep the label format when they are passed to SendMail. The other branch
            // converts them up front, so its mail gets the converted strings.
            Reprocess_Data(Convert.ToDateTime(objCommon.DateConvertion(mDateFormat, strInDate)), Convert.ToDateTime(objCommon.DateConvertion(mDateFormat, strOutDate)), lbl_EmpId.Text);
            
            //SendMail
            DataSet dsEmpDetails = new DataSet();

            // hdnEmployeeId must hold the numeric Employee_Id set on the first load.
            // Convert.ToInt32 throws on an empty value.
            dsEmpDetails = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(hdnEmployeeId.Value));
            if (dsEmpDetails.Tables[0].Rows.Count > 0)
            {
                strEmpFirstName = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["Employee_FirstName"]);
                strEmpLastName = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["Employee_LastName"]);
                strEmployeeCodeId = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["Employee_Code_Id"]);

                strEmployeeName = strEmpFirstName + " " + strEmpLastName;
                strlevelName = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["levelName"]);

                strEmployeeEmailId = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["EmailID"]);
                strEmailIdSanctioningAuthority = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["ApprovalAuthorityEmailID"]);
                strEmailIdReportingTo = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["ReportingToEmailID"]);
                // Convert.ToInt32 throws on a DBNull LevelID, so the details row must carry a
                // level.
                LevelID = Convert.ToInt32(dsEmpDetails.Tables[0].Rows[0]["LevelID"]);
            }


            // Mail is attempted when either contact address is non-empty. For example, an empty
            // approval address with a filled reporting address still sends, with the reporting
            // address as the To recipient.
            if ((strEmailIdSanctioningAuthority != "") || (strEmailIdReportingTo != ""))
            {
                string EntryDate = lbl_EntryDate.Text;
                SendMail(strEmployeeEmailId, strEmailIdReportingTo, strEmailIdSanctioningAuthority, strInDate, lbl_InTime.Text, strOutDate, lbl_OutTime.Text, EntryDate, strEmployeeName, strEmployeeCodeId, lbl_Reason.Text, strlevelName, "Deleted");
            }

            // The alert fires on the next render, and location.replace then loads the list in
            // place of this page in the browser history.
            mScript += "<script language='javascript'>";
            mScript += "alert('" + rm.GetString("Alert_OnDutyEntryhasbeendeletedsucessfully", ci) + "');";
            mScript += "location.replace('TA_UI_Transactions_OnDutyList.aspx')";
            mScript += "</script>";
            // Registered under the key "Alert", so it is only output once per page.
            Page.RegisterStartupScript("Alert", mScript);

        }
        else
        {
            string mScript = string.Empty;
            string mDateFormat = string.Empty;
            mDateFormat = Convert.ToString(Session["MDateFormat"]);

            if (lblOnDutyTypeName.Text == "Multiple Days")
            {
                // Here the dates are converted with DateConvertion before use, and the same
                // converted strings go both to reprocess and to the mail body.
                strInDate = objCommon.DateConvertion(Convert.ToString(Session["MDateFormat"]), lblFromDate.Text);
                strOutDate = objCommon.DateConvertion(Convert.ToString(Session["MDateFormat"]), lblToDate.Text);
            }
            if (lblOnDutyTypeName.Text == "Single Day")
            {
                strInDate = objCommon.DateConvertion(Convert.ToString(Session["MDateFormat"]), lbl_InDate.Text);
                strOutDate = objCommon.DateConvertion(Convert.ToString(Session["MDateFormat"]), lbl_OutDate.Text);

            }


            // An approved entry is never deleted by this branch. Only the message is shown, and no
            // reprocess or mail happens.
            if (lbl_Status.Text == "Approved")
                Message(rm.GetString("Alert_ApprovedOnDutyEntryCannotbedeleted", ci));
            else
            {
                mScript = string.Empty;
                objManualTimeEntry.DeleteOndutyEntry(gintManualTimeEntryId, gintUserId);
                Reprocess_Data(Convert.ToDateTime(strInDate), Convert.ToDateTime(strOutDate), lbl_EmpId.Text);
                //SendMail
                DataSet dsEmpDetails = new DataSet();

                dsEmpDetails = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(hdnEmployeeId.Value));
                if (dsEmpDetails.Tables[0].Rows.Count > 0)
                {
                    strEmpFirstName = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["Employee_FirstName"]);
                    strEmpLastName = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["Employee_LastName"]);
                    strEmployeeCodeId = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["Employee_Code_Id"]);

                    strEmployeeName = strEmpFirstName + " " + strEmpLastName;
                    strlevelName = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["levelName"]);

                    strEmployeeEmailId = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["EmailID"]);
                    strEmailIdSanctioningAuthority = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["ApprovalAuthorityEmailID"]);
                    strEmailIdReportingTo = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["ReportingToEmailID"]);
                    LevelID = Convert.ToInt32(dsEmpDetails.Tables[0].Rows[0]["LevelID"]);
                }


                if ((strEmailIdSanctioningAuthority != "") || (strEmailIdReportingTo != ""))
                {
                    string EntryDate = lbl_EntryDate.Text;
                    SendMail(strEmployeeEmailId, strEmailIdReportingTo, strEmailIdSanctioningAuthority, strInDate, lbl_InTime.Text, strOutDate, lbl_OutTime.Text, EntryDate, strEmployeeName, strEmployeeCodeId, lbl_Reason.Text, strlevelName, "Deleted");
                }

                mScript += "<script language='javascript'>";
                mScript += "alert('" + rm.GetString("Alert_OnDutyEntryhasbeendeletedsucessfully", ci) + "');";
                mScript += "location.replace('TA_UI_Transactions_OnDutyList.aspx')";
                mScript += "</script>";
                Page.RegisterStartupScript("Alert", mScript);

            }
        }
    }

    /// <summary>
    /// Builds and sends the deletion notice from the "Onduty Application From" template. Any
    /// exception, such as a template table with no rows or an empty or malformed address that
    /// MailAddress rejects, is caught. In that case blnCheckEmail is cleared and the delete still
    /// completes. SanctionMailId is used only to pick Status.
    /// </summary>
    private void SendMail(string strEmployeeEmailId, string ToMailId, string SanctionMailId, string FromDate, string FromTime, string ToDate, string ToTime, string ApplicationDate, string EmployeeName, string Employee_Code_Id, string strReason, string strlevelName, string OndutyStatus)
    {
        string From = string.Empty;

        MailMessage msg = new MailMessage();
        System.Net.Mime.ContentType plainText = new System.Net.Mime.ContentType("text/plain");
        System.Net.Mime.ContentType HTML = new System.Net.Mime.ContentType("text/html");
        string Status = string.Empty;

        AlternateView htmlView = null;

        try
        {
            string ScriptText;
            DataTable dt = new DataTable();
            string ScriptType = "Onduty Application From";
            dt = objLeaveApplicationEventData.GetEmailScripts(ScriptType);
            ScriptText = Convert.ToString(dt.Rows[0]["ScriptText"]);


            // The sender is the logged-in user's email when the session has one. Otherwise the
            // FromId app setting is used.
            if ((this.Session["loginEmailId"] != null) && (Convert.ToString(this.Session["loginEmailId"]) != string.Empty))
            {
                msg.From = new System.Net.Mail.MailAddress(Convert.ToString(this.Session["loginEmailId"]));
                From = Convert.ToString(this.Session["loginEmailId"]);
            }
            else
            {
                msg.From = new System.Net.Mail.MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
                From = Convert.ToString(ConfigurationManager.AppSettings.Get("FromId"));
            }
            // The reporting-to address is the only To recipient.
            msg.To.Add(new System.Net.Mail.MailAddress(ToMailId));

            if (ToMailId != SanctionMailId)
            {
                Status = rm.GetString("btn_Pending", ci);
            }
            else
            {
                Status = rm.GetString("btn_Forwarded", ci);
            }

            // The employee is copied in unless their address equals the sender's.
            // MailAddress.ToString gives the bare address when there is no display name, and the
            // comparison is exact and case-sensitive.
            if (Convert.ToString(msg.From) != strEmployeeEmailId)
            {
                if (strEmployeeEmailId != string.Empty)
                {
                    msg.CC.Add(new System.Net.Mail.MailAddress(strEmployeeEmailId));
                }
            }


            // Produces "caption - entry date | employee code - name | level - Deleted". The suffix
            // is fixed, while OndutyStatus is used only in the body.
            msg.Subject = rm.GetString("email_OndutyApplicationForm", ci) + " - " + ApplicationDate + " | " + Employee_Code_Id + " - " + EmployeeName + " | " + strlevelName + " - Deleted";

            #region HTML part
            // Each Replace swaps every occurrence of a <<...>> placeholder. Caption placeholders
            // take resource text, and value placeholders take the passed strings. The from and to
            // values join date and time with a space.
            msg.Body = ScriptText.Replace("<<lblOndutyForm>>", rm.GetString("email_OndutyApplicationForm", ci));
            msg.Body = msg.Body.Replace("<<ltr_rtl>>", rm.GetString("Direction", ci));
            msg.Body = msg.Body.Replace("<<lblEmployeeID>>", rm.GetString("email_EmployeeId", ci));
            msg.Body = msg.Body.Replace("<<EmployeeID>>", Employee_Code_Id);
            msg.Body = msg.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            msg.Body = msg.Body.Replace("<<EmployeeName>>", EmployeeName);
            msg.Body = msg.Body.Replace("<<lblApplicationDate>>", rm.GetString("ODEntry_ODEntryDate", ci));
            msg.Body = msg.Body.Replace("<<ApplicationDate>>", ApplicationDate);
            msg.Body = msg.Body.Replace("<<lblODDate>>", rm.GetString("OnDutyDate", ci));
            msg.Body = msg.Body.Replace("<<lblFromDate>>", rm.GetString("email_FromDate", ci));
            msg.Body = msg.Body.Replace("<<FromDate>>", FromDate + " " + FromTime);
            msg.Body = msg.Body.Replace("<<lblToDate>>", rm.GetString("email_ToDate", ci));
            msg.Body = msg.Body.Replace("<<ToDate>>", ToDate + " " + ToTime);
            msg.Body = msg.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            msg.Body = msg.Body.Replace("<<Status>>", OndutyStatus);
            msg.Body = msg.Body.Replace("<<lblReason>>", rm.GetString("email_Reason", ci));
            msg.Body = msg.Body.Replace("<<Reason>>", strReason);

            string GString;
            // Removed only when the template contains this exact markup, placeholder included, so
            // the deletion notice carries no approval link. Any difference in spacing or case
            // leaves the link in place.
            GString = "<font face=\"Arial\" size=\"2\"><a href=\"<<LinkData>>\">Click here for approval </a></font>";


            msg.Body = msg.Body.Replace(GString, string.Empty);

            #endregion HTML part



            // Delivery is done by the common helper, and its exceptions land in the catch below.
            objCommon.SendMail(msg);


        }
        catch
        {
            blnCheckEmail = false;
        }
    }

    /// <summary>
    /// Builds the comment history as a server-side table inside divLeaveConversation. It runs only
    /// on the first request, after rm and ci are set. When GetOndutyConversation returns no rows,
    /// nothing is added.
    /// </summary>
    private void ControlCreation()
    {
        DataSet ds = objManualTimeEntry.GetOndutyConversation(gintManualTimeEntryId);
        if (ds.Tables[0].Rows.Count > 0)
        {
            Table tbl = new Table();
            tbl.Width = Unit.Percentage(100);
            tbl.CssClass = "table das-table1";

            // The header row holds three localized columns: time, who commented, and the comment.
            TableHeaderRow th = new TableHeaderRow();
            TableHeaderCell th1 = new TableHeaderCell();
            th1.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
            th1.HorizontalAlign = HorizontalAlign.Left;
            th.Cells.Add(th1);

            TableHeaderCell th2 = new TableHeaderCell();
            th2.Text = rm.GetString("leaveConversationHeading1", ci);
            th2.HorizontalAlign = HorizontalAlign.Left;
            th.Cells.Add(th2);

            TableHeaderCell th3 = new TableHeaderCell();
            th3.Text = rm.GetString("leaveConversationHeading2", ci);
            th3.HorizontalAlign = HorizontalAlign.Left;
            th.Cells.Add(th3);

            th.CssClass = "empheader";

            tbl.Rows.Add(th);

            if (ds != null && ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The row index is appended to each label id so that ids stay unique within
                    // the table.
                    int ir = 0;
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        TableRow r = new TableRow();
                        TableCell c1 = new TableCell();
                        Label lbl1 = new Label();
                        c1.Width = 200;
                        lbl1.ID = "lblLeaveConversationRepliedOn" + ir;
                        // MDateFormat and MTimeFormat are used as .NET custom format strings,
                        // joined by two spaces. For example, with "dd/MM/yyyy" and "HH:mm", a
                        // 14:05 timestamp shows the date, two spaces, then "14:05".
                        lbl1.Text = Convert.ToDateTime(row["TimeStamp"]).ToString(this.Session["MDateFormat"].ToString()) + "  " + Convert.ToDateTime(row["TimeStamp"]).ToString(this.Session["MTimeFormat"].ToString());
                        c1.Controls.Add(lbl1);

                        r.Cells.Add(c1);

                        TableCell c2 = new TableCell();
                        Label lbl2 = new Label();
                        c2.Width = 200;
                        lbl2.ID = "lblLeaveConversationCommentsBy" + ir;
                        // Looks up the commenter's name with one GetEmployeeName call per row, and
                        // encodes it because Label.Text is written raw.
                        lbl2.Text = HttpUtility.HtmlEncode(objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(row["Emp_Id"].ToString())));
                        c2.Controls.Add(lbl2);

                        r.Cells.Add(c2);

                        TableCell c3 = new TableCell();
                        Label lbl3 = new Label();
                        lbl3.ID = "lblLeaveConversationComments" + ir;
                        // Comments are free text and are encoded before display.
                        lbl3.Text = HttpUtility.HtmlEncode(row["Comments"].ToString());
                        c3.Controls.Add(lbl3);

                        r.Cells.Add(c3);

                        tbl.Rows.Add(r);

                        ir = ir + 1;

                    }
                }
            }
            // The finished table is added to the placeholder div. It is not rebuilt on postbacks.
            divLeaveConversation.Controls.Add(tbl);
        }
    }



}
