/*
 * Shows one stored leave application read-only, chosen by the LeaveApplication_Id query value, and
 * lets a user with delete rights remove it. Page_Load checks the referrer, rights and session. On
 * first load, ViewDetails fills the labels and keeps the employee id, raw type, status, leave type
 * id, raw dates and borrow flag in ViewState, GetEmployeeName adds the employee code and name, and
 * ControlCreation builds the comment history table. The delete click reads those ViewState values
 * back and uses the licence and approval settings to decide whether approval applies. It then
 * deletes the record, adjusts year-closure data through YearClosureUpdate, and mails the reporting
 * person through MailToReportingTo and SendMail. All captions and mail text come from rm and ci,
 * so Page_Load must set them before any other method runs.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net.Mail;
using System.Resources;
using System.Threading;
using System.Reflection;
using System.Globalization;
using System.Data.SqlClient;

public partial class Transactions_TA_UI_Transactions_LeaveApplicationView : Base.BasePage
{
    #region "Declaration"
    /// <summary>
    /// Rights lookup used by UserRights; ds_Checkuser holds the row whose viewPrv and deletePrv
    /// columns gate the page and the delete button.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();

    cls_Common objcls_Common = new cls_Common();

    /// <summary>
    /// Data helpers: the leave helper reads, deletes, adjusts balances, lists the conversation and
    /// queues failed mail; the employee helper gives code and names; the permission helper gives
    /// the reporting and sanction email addresses.
    /// </summary>
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    EmployeeEventData objEmployeeEventData = new EmployeeEventData();
    PermissionEventData objPermissionEventData = new PermissionEventData();

    DataSet ds_LeaveType = new DataSet();
    DataSet ds_PermissionApplication = new DataSet();

    DataSet ds_RemainingDays = new DataSet();
    DataSet ds_HoursAlreadyTaken = new DataSet();
    DataSet ds_CheckLeaveApplication = new DataSet();
    DataSet ds_MaxNoOfHours = new DataSet();

    /// <summary>
    /// Filled only by MailToReportingTo while it gathers the addresses and the applicant's details.
    /// </summary>
    DataSet dsEmailIdOfSanctionAuthority = new DataSet();
    DataSet ds_EmailIdOfReportingTo = new DataSet();
    DataSet ds_EmployeeDetails = new DataSet();
    

    /// <summary>
    /// Set in Page_Load on every request before LoadStrings, loadcss or any handler reads them.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;

    /// <summary>
    /// Parsed from the query string on every request, postbacks included, so the delete handler and
    /// ControlCreation always have it without ViewState.
    /// </summary>
    int iLeaveApplication_Id = 0;
    /// <summary>
    /// Backed by ViewState so the value from ViewDetails survives until the delete postback; a
    /// missing entry converts to 0.
    /// </summary>
    int YearSettingID { get { return Convert.ToInt32(ViewState["YearSettingID"]); } set { ViewState["YearSettingID"] = value; } }

    /// <summary>
    /// Assigned only in ViewDetails on first load, so on postbacks it stays 0; the delete path
    /// reads ViewState["iEmployeeID"] instead.
    /// </summary>
    int iEmployeeID = 0;
    string strEmailIdReportingTo;

    string strReason = string.Empty;

    /// <summary>
    /// Cleared by SendMail when sending fails and the message is queued in the email trigger table.
    /// </summary>
    bool blnCheckEmail = true;

    /// <summary>
    /// Set by MailToReportingTo; strlevelName goes into both the mail call and the fallback
    /// subject.
    /// </summary>
    string gstrDateFormat;
    string gstrTimeFormat;
    string strStatusType = string.Empty;
    string strlevelName;
    #endregion

    protected override void Page_Load(Object sender, EventArgs e)
    {
        // A request with no referrer, such as a typed URL, goes back to the list page;
        // Response.Redirect ends the response, so nothing below runs.
        if (Request.UrlReferrer != null)
        {
            string refer = Request.UrlReferrer.ToString();   
        }
        else
        {
            Response.Redirect("TA_UI_Transactions_LeaveApplication.aspx");
        }
        base.Page_Load(sender, e);
        string strLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language value is the resource base name, for example
        // "Resources.Resource_AR" as checked in loadcss, loaded from the App_GlobalResources
        // assembly.
        rm = new ResourceManager(strLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        loadcss();
        string strScript = "";

        strScript += "<script language='javascript'>";
        // Passes ten localized alert texts, in this fixed order, to the client-side
        // SetAlertMessages function.
        strScript += "SetAlertMessages('" + rm.GetString("Alert_LeaveType", ci) + "','" + rm.GetString("Alert_LeaveRestictHoliday", ci) + "','" + rm.GetString("Alert_Fromdate", ci) + "','" + rm.GetString("Alert_ToDate", ci) + "','" + rm.GetString("Alert_FromSession", ci) + "','" + rm.GetString("Alert_ToSession", ci) + "','" + rm.GetString("Alert_FillReasons", ci) + "','" + rm.GetString("Alert_DayEmpty", ci) + "','" + rm.GetString("Alert_DaysZero", ci) + "','" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "');";
        strScript += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strScript);
        // Runs before the session check and may redirect when the user group lacks view rights or
        // has no rights row.
        UserRights();
        // A missing or empty user session sends the browser to the login page.
        if (Session["User"] == null)
        {
            Response.Redirect("../index.aspx");
        }
        else if (Session["User"].ToString() == "")
        {
            Response.Redirect("../index.aspx");
        }
        // Int32.Parse throws when the query value is missing or not numeric; this runs on every
        // request.
        iLeaveApplication_Id = Int32.Parse(Request.QueryString["LeaveApplication_Id"].ToString());
        // Details and the conversation table are built only on first load; the labels keep their
        // text across postbacks through view state, but the dynamic table does not, which is why
        // the refused-delete branch rebuilds it.
        if (!Page.IsPostBack)
        {
            // ViewDetails must run before GetEmployeeName because it sets iEmployeeID.
            ViewDetails();
            GetEmployeeName();
            ControlCreation();
            // The browser confirm returns false on cancel, which stops the postback before
            // btn_Delete_Click runs.
            btn_Delete.OnClientClick = "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')";
        }
    }
    #region Function
    /// <summary>
    /// Fills the static captions from the resource set on every request, so they follow a language
    /// change made during the session.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_EmployeeID1.Text = rm.GetString("email_EmployeeId", ci);
        lbl_EmployeeName1.Text = rm.GetString("email_EmployeeName", ci);
        lbl_From.Text = rm.GetString("LeaveApplication_From_New", ci);
        lbl_LeaveApplicationDate1.Text = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        lbl_LeaveRestrictedHoliday.Text = rm.GetString("LeaveApplication_LeaveRestrictedHoliday", ci);
        lbl_LeaveType.Text = rm.GetString("lbl_leavetype", ci);
        lbl_Numberofdaysapplied.Text = rm.GetString("LeaveApplication_NumberOfDaysApplied", ci);
        lbl_Reason.Text = rm.GetString("email_Reason", ci);
        lbl_To.Text = rm.GetString("LeaveApplication_To_New", ci);
        lbl_HeaderLeaveApplication.Text = rm.GetString("Transactions_LeaveApplication", ci);
        lbl_FromSession.Text = rm.GetString("Transactions_FromSession", ci);
        lbl_ToSession.Text = rm.GetString("Transactions_ToSession", ci);
        // Non-breaking spaces put a gap between the button icon area and the caption.
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
    }

     /// <summary>
     /// Acts only when strLeaveStatus is "ApprovalNotRequired"; for any other value nothing
     /// changes. All inputs come from ViewState or view-state-restored labels, because the fields
     /// are empty on the delete postback.
     /// </summary>
     public void YearClosureUpdate(string strLeaveStatus)
    {
        if (strLeaveStatus == "ApprovalNotRequired")
        {
            int iEmployeeId = Convert.ToInt32(ViewState["iEmployeeID"]);
            string strLeaveType = ViewState["lblType"].ToString();
            // Compares the raw stored type, not lblType.Text, which holds the translated caption.
            if (strLeaveType == "Leave")
            {
                // The day count comes from the label restored from view state, for example "1.5"
                // gives 1.5.
                double dDays = Convert.ToDouble(lblNumberofdaysapplied.Text);
                int iLeaveTypeId = Convert.ToInt32(ViewState["LeaveTypeId"]);
                bool bisBorrow = Convert.ToBoolean(ViewState["IsBorrow"]);
                // IsBorrow was stored as the string of a database value ("True" or "False"); false
                // passes code "R" and true passes "RB", with the acting user's EmpAutoId and the
                // YearSettingID from ViewState. An empty stored string would make
                // Convert.ToBoolean throw.
                if (!bisBorrow)
                {
                    objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(dDays, iLeaveTypeId, iEmployeeId, "R", Convert.ToInt32(Session["EmpAutoId"]),YearSettingID);
                }
                else
                {
                    objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(dDays, iLeaveTypeId, iEmployeeId, "RB", Convert.ToInt32(Session["EmpAutoId"]),YearSettingID);
                }
            }
            // The processed-data flag update runs for every type, not only Leave, using the raw
            // date strings saved by ViewDetails and a flag value of 0.
            objLeaveApplicationEventData.UpdateProcessedDataFlag(iEmployeeId, ViewState["LeaveFromDate"].ToString(), ViewState["LeaveToDate"].ToString(), 0);
        }       
    }

     /// <summary>
     /// Reads only row 0 of the first table; an id with no row makes Rows[0] throw. Every value the
     /// delete postback needs is copied into ViewState here.
     /// </summary>
     public void ViewDetails()
     {
      
            DataSet ds = new DataSet();
            ds = objLeaveApplicationEventData.SelectLeaveApplication(iLeaveApplication_Id);
            // GetEmployeeName, called next, depends on this field.
            iEmployeeID = Convert.ToInt32(ds.Tables[0].Rows[0]["Employee_Id"]);
             YearSettingID = Convert.ToInt32(ds.Tables[0].Rows[0]["YearSettings_Id"]);
            ViewState["iEmployeeID"] = iEmployeeID.ToString();
            // Read by btn_Delete_Click to choose which delete branch applies.
            ViewState["StatusOfApplication"] = ds.Tables[0].Rows[0]["Status"].ToString(); // For Deletion of Records
            lblType.Text = ds.Tables[0].Rows[0]["Type"].ToString();
            // The raw type is stored before the label is translated, because YearClosureUpdate
            // compares against "Leave".
            ViewState["lblType"] = ds.Tables[0].Rows[0]["Type"].ToString();
            // Known types are replaced by resource captions; any other stored value is shown as
            // is.
            if (lblType.Text == "Leave")
            {
                lblType.Text = rm.GetString("LeaveApplication_Leave", ci);
            }
            else if (lblType.Text == "Restricted Holiday")
            {
                lblType.Text = rm.GetString("Holiday_RestrictedHoliday", ci);
            }
             else if (lblType.Text == "Comp Off")
            {
                lblType.Text = rm.GetString("Caption_CompOff", ci);
            }
            else if (lblType.Text == "LOP") 
                {
                lblType.Text = rm.GetString("lbl_LOP", ci);
                 }
            else if (lblType.Text == "ESI")
            {
                lblType.Text = rm.GetString("Caption_ESI", ci);
            }
            lblLeaveType.Text = ds.Tables[0].Rows[0]["LeaveType"].ToString();
            ViewState["LeaveTypeId"] = ds.Tables[0].Rows[0]["LeaveType_Id"].ToString();
            // Dates are shown in the session's MDateFormat, while the raw strings go to ViewState
            // for the later data calls.
            lbl_LeaveApplicationDate.Text = DateTime.Parse(ds.Tables[0].Rows[0]["Leave_ApplicationDate"].ToString()).ToString(Session["MDateFormat"].ToString());
            lblFromDate.Text = DateTime.Parse(ds.Tables[0].Rows[0]["Leave_FromDate"].ToString()).ToString(Session["MDateFormat"].ToString());
            ViewState["LeaveFromDate"] = ds.Tables[0].Rows[0]["Leave_FromDate"].ToString();
            lblToDate.Text = DateTime.Parse(ds.Tables[0].Rows[0]["Leave_ToDate"].ToString()).ToString(Session["MDateFormat"].ToString());
            ViewState["LeaveToDate"] = ds.Tables[0].Rows[0]["Leave_ToDate"].ToString();
            lblSessionFrom.Text = ds.Tables[0].Rows[0]["Leave_SessionFrom"].ToString();
            // Only the literal values "First half" and "Second half" are translated; other session
            // values are shown unchanged.
            if (lblSessionFrom.Text == "First half")
            {
                lblSessionFrom.Text = rm.GetString("Caption_Firsthalf", ci);
            }
            else if (lblSessionFrom.Text == "Second half")
            {
                lblSessionFrom.Text = rm.GetString("Caption_Secondhalf", ci);
            } 
            lblSessionTo.Text = ds.Tables[0].Rows[0]["Leave_SessionTo"].ToString();
            if (lblSessionTo.Text == "First half")
            {
                lblSessionTo.Text = rm.GetString("Caption_Firsthalf", ci);
            }
            else if (lblSessionTo.Text == "Second half")
            {
                lblSessionTo.Text = rm.GetString("Caption_Secondhalf", ci);
            } 
            // The reason is HTML-encoded because the Label renders its text as markup; this
            // encoded text is also what goes into the mail body.
            lblReason.Text = HttpUtility.HtmlEncode(ds.Tables[0].Rows[0]["Reason"].ToString());
            lblNumberofdaysapplied.Text = ds.Tables[0].Rows[0]["NumberOfDays"].ToString();
            ViewState["IsBorrow"] = ds.Tables[0].Rows[0]["IsBorrow"].ToString();

            // A rejected application is deletable here only by SuperAdmin; for other groups the
            // button is disabled. For any status other than Rejected, Enabled is left as the
            // markup sets it.
            if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")
            {

                if (ds.Tables[0].Rows[0]["Status"].ToString() == "Rejected")
                {
                    btn_Delete.Enabled = true;
                }
            }
            else
            {
                if (ds.Tables[0].Rows[0]["Status"].ToString() == "Rejected")
                {
                    
                    btn_Delete.Enabled = false;
                }
            }
     }
	 
    /// <summary>
    /// Shows the employee code and "first last" name of the applicant found in ViewDetails; row 0
    /// is read without a count check.
    /// </summary>
    public void GetEmployeeName()
    {
        if(Session["user"] == null || Session["user"].ToString() == "")
        {
            Response.Redirect("../Index.aspx");
            return;
        }

        DataSet ds = new DataSet();
        ds = objEmployeeEventData.Select_EmployeeDetailsNewbyId(iEmployeeID);
        string fname = ds.Tables[0].Rows[0]["Employee_FirstName"].ToString();
        string lname = ds.Tables[0].Rows[0]["Employee_LastName"].ToString();
        lbl_EmployeeID.Text = ds.Tables[0].Rows[0]["Employee_Code_Id"].ToString();

        lbl_EmployeeName.Text = fname + " " + lname;
    }
    /// <summary>
    /// Checks the rights for page id 22 and the session user group (a missing group converts to 0),
    /// then either redirects or sets the delete button's visibility.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(22, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A null or non-1 view right sends the user to the list page.
            if ((ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value) || (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1))
            {
                Response.Redirect("TA_UI_Transactions_LeaveApplication.aspx");
            }
            // The delete button is shown only when deletePrv is exactly 1; null or any other value
            // hides it.
            if ((ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value) && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1))
            {
               btn_Delete.Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
            } 
        }
        else
        {
            // No rights row at all for the group goes to the transaction landing page.
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }
    /// <summary>
    /// Sets the page's dir attribute from the "Direction" resource and picks right-to-left
    /// stylesheets only for the Arabic resource set; the fonts sheet is the same in both cases.
    /// </summary>
    private void loadcss()
    {
        string strLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strLanguage, Assembly.Load("App_GlobalResources"));
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        htmlLeaveView.Attributes.Add("dir", rm.GetString("Direction", ci));
        if (strLanguage == "Resources.Resource_AR")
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
    #endregion
    /// <summary>
    /// The outcome depends on the stored status and the approval setting: rejected records are
    /// simply deleted; pending records, or any record when approval is not required, are deleted
    /// with balance and mail updates unless borrowed leave overlaps; other statuses are deletable
    /// only by SuperAdmin or special-rights users.
    /// </summary>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        string strLeaveStatus = string.Empty;
        int iCheckPageInLicense = 0;
        // When page 228 is licensed, the company approval setting decides; when it is not
        // licensed, approval is treated as not required.
        iCheckPageInLicense = objcls_Common.CheckPageExistsInLicense(228);

        if (iCheckPageInLicense == 1)
        {
            // The employee id comes from ViewState because iEmployeeID is 0 on this postback.
            int iCompanyId = GetCompanyId(Convert.ToInt32(ViewState["iEmployeeID"]));
            DataSet dsApprovalsettings = new DataSet();
            ShiftEvenData objShiftEvenData = new ShiftEvenData();
            dsApprovalsettings = objShiftEvenData.SelectApprovalSettings(iCompanyId);
            // A null dataset or one with no tables leaves strLeaveStatus empty, so approval still
            // counts as required; a table with no rows stops the delete with a message.
            if (dsApprovalsettings != null)
            {
                if (dsApprovalsettings.Tables.Count > 0)
                {
                    if (dsApprovalsettings.Tables[0].Rows.Count > 0)
                    {
                        // Approval = false marks approval as not required; true leaves the status
                        // empty.
                        if (Convert.ToBoolean(dsApprovalsettings.Tables[0].Rows[0]["Approval"]) == false)
                        {
                            strLeaveStatus = "ApprovalNotRequired";
                        }
                    }
                    else
                    {
                        Message(rm.GetString("Msg_ApprovalSettings", ci));
                        return;
                    }
                }
            }
        }
        else
        {
            strLeaveStatus = "ApprovalNotRequired";
        }


        // A rejected record is deleted with no borrow check, no year-closure update and no mail.
        if (ViewState["StatusOfApplication"].ToString() == "Rejected")
    {
             objLeaveApplicationEventData.Delete_LeaveApplication(iLeaveApplication_Id, Convert.ToInt32(Session["EmpAutoId"]));
            string strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("Alert_LeaveApplicationDeleted", ci) + "');";
            strScript += "location.replace('TA_UI_Transactions_LeaveApplication.aspx');";
            strScript += "</script>";
            this.Page.RegisterStartupScript("AlertLDel65507866", strScript);
        }
        else if (ViewState["StatusOfApplication"].ToString() == "Pending" || strLeaveStatus == "ApprovalNotRequired")
        {
            // A positive count means borrowed leave exists for this range, type and employee, so
            // nothing is deleted; for example CheckLeave = 2 shows the message and stops.
            int CheckLeave = objLeaveApplicationEventData.CheckBorrowLeaveExists(ViewState["LeaveFromDate"].ToString(), ViewState["LeaveToDate"].ToString(), Convert.ToInt32(ViewState["LeaveTypeId"]), Convert.ToInt32(ViewState["iEmployeeID"]));
            
            if(CheckLeave>0)
            {
                 Message(rm.GetString("Msg_BorrowLeavesareavailabletodelete", ci));
            }
            else
            {
                // The order is delete, then balance and flag update, then mail. The mail reads
                // labels restored from view state, so it still has the deleted record's details.
                objLeaveApplicationEventData.Delete_LeaveApplication(iLeaveApplication_Id, Convert.ToInt32(Session["EmpAutoId"]));
                YearClosureUpdate(strLeaveStatus);
                MailToReportingTo();
                string strScript = "";
                strScript += "<script language='javascript'>";
                strScript += "alert('" + rm.GetString("Alert_LeaveApplicationDeleted", ci) + "');";
                strScript += "location.replace('TA_UI_Transactions_LeaveApplication.aspx');";
                strScript += "</script>";
                this.Page.RegisterStartupScript("AlertLDel65507866", strScript);
            }

        }
        else if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            // Reached for statuses such as Approved while approval is required, and only for
            // SuperAdmin or users whose HasSpecialRights session value is "True"; it takes the
            // same steps as the branch above.
            int CheckLeave = objLeaveApplicationEventData.CheckBorrowLeaveExists(ViewState["LeaveFromDate"].ToString(), ViewState["LeaveToDate"].ToString(), Convert.ToInt32(ViewState["LeaveTypeId"]), Convert.ToInt32(ViewState["iEmployeeID"]));

            if(CheckLeave>0)
            {
                Message(rm.GetString("Msg_BorrowLeavesareavailabletodelete", ci));
                return;
            }
            else
            {
                objLeaveApplicationEventData.Delete_LeaveApplication(iLeaveApplication_Id, Convert.ToInt32(Session["EmpAutoId"]));
                YearClosureUpdate(strLeaveStatus);

                MailToReportingTo();
                string strScript = "";
                strScript += "<script language='javascript'>";
                strScript += "alert('" + rm.GetString("Alert_LeaveApplicationDeleted", ci) + "');";
                strScript += "location.replace('TA_UI_Transactions_LeaveApplication.aspx');";
                strScript += "</script>";
                this.Page.RegisterStartupScript("AlertLDel65507866", strScript);
            }
        }
        else
        {
            // The conversation table is rebuilt because dynamic controls are lost on postback;
            // without this, the page would show no history beside the refusal alert.
            ControlCreation();
            Page.RegisterStartupScript("statusalert", "<script language='javascript'>alert('" + rm.GetString("Alert_Cannotdeletethisrecordd", ci) + "');</script>");
        }
    }
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Transactions_LeaveApplication.aspx");
    }
    
    /// <summary>
    /// Gathers the applicant's email and level, the reporting person's email and the sanction
    /// authority's email, then sends only when the reporting email is present and non-empty.
    /// Otherwise nothing is sent and nothing is queued.
    /// </summary>
    private void MailToReportingTo()
    {
        string strEmailId = string.Empty;
        string strSanctionMailId = string.Empty;

        gstrDateFormat = Session["MDateFormat"].ToString();
        gstrTimeFormat = Session["MTimeFormat"].ToString();

        strStatusType = "deleted";

        ds_EmployeeDetails = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(ViewState["iEmployeeID"]));
        // With no employee row, strEmailId stays empty, so SendMail adds no CC.
        if (ds_EmployeeDetails.Tables[0].Rows.Count > 0)
        {
            strlevelName = ds_EmployeeDetails.Tables[0].Rows[0]["levelName"].ToString();
            strEmailId = ds_EmployeeDetails.Tables[0].Rows[0]["emailId"].ToString();
        }
        
        ds_EmailIdOfReportingTo = objPermissionEventData.SelectMailIdOfReportingTo(Convert.ToInt32(ViewState["iEmployeeID"]));
        dsEmailIdOfSanctionAuthority = objPermissionEventData.SelectMailIdOfSanctionAuthority(Convert.ToInt32(ViewState["iEmployeeID"]));
        // The sanction address stays empty unless every level exists and the value is non-null and
        // non-empty.
        strSanctionMailId = string.Empty;
        if (dsEmailIdOfSanctionAuthority != null)
        {
            if (dsEmailIdOfSanctionAuthority.Tables.Count > 0)
            {
                if (dsEmailIdOfSanctionAuthority.Tables[0].Rows.Count > 0)
                {
                    if (dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"] != DBNull.Value)
                    {
                        if (dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"].ToString() != "")
                        {
                            strSanctionMailId = dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"].ToString();
                        }
                    }
                }
            }
        }
        // Assumes the reporting query returns at least one table; no row, a null value or an empty
        // address means no mail.
        if (ds_EmailIdOfReportingTo.Tables[0].Rows.Count > 0)
        {
            if (ds_EmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"] != DBNull.Value)
            {
                if (ds_EmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                {
                    strEmailIdReportingTo = ds_EmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"].ToString();
                    // Passes the label texts as displayed: formatted dates, the translated type
                    // and the HTML-encoded reason.
                    SendMail(strEmailId, strEmailIdReportingTo, strSanctionMailId, Convert.ToDouble(lblNumberofdaysapplied.Text), lblFromDate.Text, lblToDate.Text, lbl_LeaveApplicationDate.Text, lbl_EmployeeName.Text, lbl_EmployeeID.Text, lblReason.Text, strlevelName, lblLeaveType.Text); 
                }
            }
        }
    }
    /// <summary>
    /// Builds a fresh table with a header row and one row per conversation entry, then adds it to
    /// divLeaveConversation. When there are no entries, nothing is added.
    /// </summary>
    private void ControlCreation()
    {
        DataSet ds = objLeaveApplicationEventData.GetLeaveConversation(iLeaveApplication_Id);
        if (ds.Tables[0].Rows.Count > 0)
        {
            Table tbl = new Table();
            tbl.Width = Unit.Percentage(100);
            tbl.CssClass = "table das-table1";

            TableHeaderRow theaderrow = new TableHeaderRow();

            TableHeaderCell headercell1 = new TableHeaderCell();
            headercell1.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
            headercell1.HorizontalAlign = HorizontalAlign.Left;
            theaderrow.Cells.Add(headercell1);


            TableHeaderCell headercell2 = new TableHeaderCell();
            headercell2.Text = rm.GetString("leaveConversationHeading1", ci);
            headercell2.HorizontalAlign = HorizontalAlign.Left;
            theaderrow.Cells.Add(headercell2);

            TableHeaderCell headercell3 = new TableHeaderCell();
            headercell3.Text = rm.GetString("leaveConversationHeading2", ci);
            headercell3.HorizontalAlign = HorizontalAlign.Left;
            theaderrow.Cells.Add(headercell3);

            theaderrow.CssClass = "empheader";

            tbl.Rows.Add(theaderrow);

            #region

          
            if (ds != null && ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The counter makes the label IDs unique within the table, for example
                    // lblLeaveConversationComments0, lblLeaveConversationComments1.
                    int j = 0;
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                       

                        TableRow tbr = new TableRow();

                        TableCell cell = new TableCell();
                        Label label = new Label();
                        cell.Width = 200;
                        label.ID = "lblLeaveConversationRepliedOn" + j;
                        // Shows the timestamp as the session date format, two spaces, then the
                        // session time format.
                        label.Text = Convert.ToDateTime(dr["TimeStamp"]).ToString(Session["MDateFormat"].ToString())
                                               + "  " + Convert.ToDateTime(dr["TimeStamp"]).ToString(Session["MTimeFormat"].ToString());
                        cell.Controls.Add(label);
                        tbr.Cells.Add(cell);

                        TableCell cell1 = new TableCell();
                        Label label1 = new Label();
                        cell1.Width = 200;
                        label1.ID = "lblLeaveConversationCommentsBy" + j;
                        // Looks up the commenter's name once per row and HTML-encodes it along
                        // with the comment text.
                        label1.Text = HttpUtility.HtmlEncode(objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"].ToString())));
                        cell1.Controls.Add(label1);
                        tbr.Cells.Add(cell1);

                        TableCell cell2 = new TableCell();
                        Label label2 = new Label();
                        label2.ID = "lblLeaveConversationComments" + j;
                        label2.Text = HttpUtility.HtmlEncode(dr["Comments"].ToString());
                        cell2.Controls.Add(label2);
                        tbr.Cells.Add(cell2);

                        tbl.Rows.Add(tbr);
                        j = j + 1;
                    }
                }
            }
            divLeaveConversation.Controls.Add(tbl);

            #endregion
        }
    }

    /// <summary>
    /// Localizes the leave type, loads the "New Leave Application Form" template, fills its
    /// placeholders, and sends the mail through objcls_Common.SendMail. Any exception, including a
    /// missing template row or a bad address, is caught, and the message is queued in the email
    /// trigger table.
    /// </summary>
    private void SendMail(string strEmployeeEmailId, string ToMailId, string SanctionMailId, double NumberOfDaysApplied, string FromDate, string ToDate, string ApplicationDate, string EmployeeName, string Employee_Code_Id, string strReason, string strlevelName,string strLeaveType)
    {
        string email = string.Empty;
        MailMessage SendEmail = new MailMessage();
        SmtpClient smtpMail = new SmtpClient();

        System.Net.Mime.ContentType textPlainDeptType = new System.Net.Mime.ContentType("text/plain");
        System.Net.Mime.ContentType htmlPlainDeptType = new System.Net.Mime.ContentType("text/html");
        // This local variable hides the field of the same name; the catch uses this local, which
        // is still empty if the failure happens before "Deleted" is assigned.
        string strStatusType = string.Empty;

        try
        {

            // Exact matches are replaced by a caption; LOP and Leave are substituted inside the
            // name, so "Casual Leave" becomes "Casual " plus the translated word. LOP is tested
            // first, so a name containing both is only LOP-substituted.
            if (strLeaveType == "Restricted Holiday")
            {
                strLeaveType = rm.GetString("Holiday_RestrictedHoliday", ci);
            }
            else if (strLeaveType == "Comp Off")
            {
                strLeaveType = rm.GetString("Caption_CompOff", ci);
            }
            else if (strLeaveType.Contains("LOP"))
            {
                strLeaveType = strLeaveType.Replace("LOP", rm.GetString("lbl_LOP", ci));
            }
            else if (strLeaveType == "ESI")
            {
                strLeaveType = rm.GetString("Caption_ESI", ci);
            }
            else if (strLeaveType.Contains("Leave"))
            {
                strLeaveType = strLeaveType.Replace("Leave", rm.GetString("LeaveApplication_Leave", ci));
            }



            DataTable dtEmail = new DataTable();
            string strFormName = "New Leave Application Form";
            dtEmail = objLeaveApplicationEventData.GetEmailScripts(strFormName);

            // Uses the first template row; an empty result throws and falls through to the catch.
            string HTMLBody = Convert.ToString(dtEmail.Rows[0]["ScriptText"]);

            #region "Intialize Mail Credentials"

            // The sender is the logged-in user's email when the session has one, otherwise the
            // FromId app setting; email keeps the same address for the fallback record.
            if(Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
            { 
                SendEmail.From = new MailAddress(Convert.ToString(Session["loginEmailId"]));
                email = Convert.ToString(Session["loginEmailId"]);
            }
            else
            {
                SendEmail.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
                email = Convert.ToString(ConfigurationManager.AppSettings.Get("FromId"));
            }

            SendEmail.To.Add(new MailAddress(ToMailId));

            strStatusType = "Deleted";

            // The applicant is copied only when their address is non-empty and differs from the
            // sender's address text, so an applicant who deletes their own leave does not get a
            // CC.
            if (Convert.ToString(SendEmail.From) != strEmployeeEmailId)
            {
                if (strEmployeeEmailId != string.Empty)
                {
                    SendEmail.CC.Add(new MailAddress(strEmployeeEmailId));
                }
            }

            SendEmail.Subject = rm.GetString("email_YourLeaveApplicationFor", ci) + " - " + FromDate + " - " + ToDate + " | " + strStatusType;

            // Each Replace swaps every occurrence of a <<placeholder>> token in the template; a
            // token missing from the template is simply left out.
            SendEmail.Body = HTMLBody.Replace("<<lblLeaveApplicationForm>>", rm.GetString("email_LeaveApplicationForm", ci));
            
            SendEmail.Body = SendEmail.Body.Replace("<<ltr_rtl>>", rm.GetString("Direction", ci));

            SendEmail.Body = SendEmail.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            SendEmail.Body = SendEmail.Body.Replace("<<EmployeeId>>", Employee_Code_Id);

            SendEmail.Body = SendEmail.Body.Replace("<<EmployeeName>>", EmployeeName);
            SendEmail.Body = SendEmail.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));

            SendEmail.Body = SendEmail.Body.Replace("<<ApplicationDate>>", ApplicationDate);
            SendEmail.Body = SendEmail.Body.Replace("<<lblApplicationDate>>", rm.GetString("email_LeaveApplicationDate", ci));

            SendEmail.Body = SendEmail.Body.Replace("<<LeaveType>>", strLeaveType);
            SendEmail.Body = SendEmail.Body.Replace("<<lblLeaveType>>", rm.GetString("lbl_leavetype", ci));
            
            SendEmail.Body = SendEmail.Body.Replace("<<NumberDaysApplied>>", Convert.ToString(NumberOfDaysApplied));
            SendEmail.Body = SendEmail.Body.Replace("<<lblNumberDaysApplied>>", rm.GetString("email_NumberOfDaysApplied", ci));

            SendEmail.Body = SendEmail.Body.Replace("<<lblLeaveDate>>", rm.GetString("email_LeaveDate", ci));
            SendEmail.Body = SendEmail.Body.Replace("<<FromDate>>", FromDate);
            
            SendEmail.Body = SendEmail.Body.Replace("<<lblFromDate>>", rm.GetString("email_FromDate", ci));
            SendEmail.Body = SendEmail.Body.Replace("<<ToDate>>", ToDate);
            
            SendEmail.Body = SendEmail.Body.Replace("<<lblToDate>>", rm.GetString("email_ToDate", ci));

            SendEmail.Body = SendEmail.Body.Replace("<<lblSession>>", rm.GetString("email_Session", ci));
            SendEmail.Body = SendEmail.Body.Replace("<<FromSession>>", lblSessionFrom.Text);
            
            SendEmail.Body = SendEmail.Body.Replace("<<lblFromSession>>", rm.GetString("email_FromDate", ci));
            SendEmail.Body = SendEmail.Body.Replace("<<ToSession>>", lblSessionTo.Text);
            
            SendEmail.Body = SendEmail.Body.Replace("<<lblToSession>>", rm.GetString("email_ToDate", ci));

            SendEmail.Body = SendEmail.Body.Replace("<<Reason>>", strReason);
            SendEmail.Body = SendEmail.Body.Replace("<<lblReason>>", rm.GetString("email_Reason", ci));

            // Sending happens last, so any earlier failure skips it and goes to the queue instead.
            objcls_Common.SendMail(SendEmail);

            #endregion
        }
        catch
            {
                // Records the failure, then stores the sender, recipient, applicant address, a
                // subject built from the form title, application date, code, name, level and
                // status, and the body as far as it was filled, under the "LeaveApplication" type.
                blnCheckEmail = false;

                objLeaveApplicationEventData.InsertLeaveApplicationDetailsInEmailTrigger(iLeaveApplication_Id, email, ToMailId,
                                                                                                strEmployeeEmailId, rm.GetString("email_LeaveApplicationForm", ci) + " - "
                                                                                                                    + ApplicationDate + " | "
                                                                                                                    + Employee_Code_Id + " - "
                                                                                                                    + EmployeeName + " | "
                                                                                                                    + strlevelName + " - "
                                                                                                                    + strStatusType, Convert.ToString(SendEmail.Body), "", "LeaveApplication");
            }
    }
}
