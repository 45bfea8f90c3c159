/*
 * Shows one permission (time-off) application picked from the permission list and lets the user
 * either move on to the modify page or cancel it and notify people by mail. Page_Load reads the id
 * and the session date and time formats on every request. On the first load only, it runs
 * UserRights, then ViewDetails, then ControlCreation. ViewDetails fills the labels and saves
 * employee, level, status and mail data in ViewState. The modify and delete handlers and SendMail
 * later read those values back, so they depend on that first-load order.
 */
#region Using

using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using System.Net.Mime;
using System.Resources;
using System.Globalization;
using System.Threading;

#endregion

public partial class Transactions_TA_UI_Transactions_LeavePermissionView : System.Web.UI.Page
{
    #region Variables

    /// <summary>
    /// Holds the application row loaded by ViewDetails; the other methods read the copies kept in
    /// labels and ViewState, not this DataSet.
    /// </summary>
    DataSet ds_PermissionApplication = new DataSet();
    PermissionEventData_Angler objPermissionEventData = new PermissionEventData_Angler();
    /// <summary>
    /// Parsed from the query string on every request, so it is available on postbacks as well. A
    /// missing parameter converts to 0.
    /// </summary>
    int gintPermissionId;
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    LeaveApplicationEventData_Angler objLeaveApplicationEventData = new LeaveApplicationEventData_Angler();
    CCGroupEventData_Angler objCCGroup = new CCGroupEventData_Angler();
    
    /// <summary>
    /// Set back to true before each SendMail call; SendMail's catch block sets it to false so the
    /// delete handler can pick the matching alert text.
    /// </summary>
    bool checkEmail = true;

    cls_Common objClassCommon = new cls_Common();

    /// <summary>
    /// Both are set in Page_Load before any handler runs, and every localized string on the page
    /// and in the mail is read through them.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Taken from the session on each request; DateConvertion and DateTimeConvertion use them to
    /// turn displayed label text back into parseable dates.
    /// </summary>
    string gstrDateFormat;
    string gstrTimeFormat;

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // The modify redirect uses this field, while the delete handler uses the copy saved in
        // ViewState on the first load.
        gintPermissionId = Convert.ToInt32(Request.QueryString["Permission_Id"]);

        gstrDateFormat = Session["MDateFormat"].ToString();
        gstrTimeFormat = Session["MTimeFormat"].ToString();
        
        // A request with no referrer, such as typing the address directly, is sent back to the
        // permission list. The one-argument Redirect ends the response, so nothing below runs in
        // that case.
        if (Request.UrlReferrer != null)
        {
            string urlrefer = Request.UrlReferrer.ToString();
        }
        else
        {
            Response.Redirect("TA_UI_Transactions_LeavePermission.aspx");
        }

        
        //Resource Manager && Culture Info
        string strActiveLang = Session["Session_ActiveLanguage"].ToString();
        // The session language names the resource set inside App_GlobalResources; LoadStrings must
        // follow this line because it reads through rm.
        rm = new ResourceManager(strActiveLang, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);

        // The order matters: UserRights may redirect before any data loads. ViewDetails fills
        // lbl_EmployeeName and the ViewState["EmployeeID"] that ControlCreation reads.
        if (!IsPostBack)
        {
            ViewState["vsPermissionId"] = Request.QueryString["Permission_Id"].ToString();
            UserRights();
            ViewDetails();
            ControlCreation();
        }
    }

    /// <summary>
    /// Sends the user to the modify page when the status allows it, otherwise shows an alert. It
    /// relies on the ViewState values written by ViewDetails on the first load.
    /// </summary>
    protected void btnModify_Click(object sender, EventArgs e)
    {

        //Check if the current date is greater than Permission Date then dont modify -- for employee only
        string mtimeForm = Session["MTimeFormat"].ToString();
        // The grace setting must be in TimeSpan text form such as "01:00" (one hour), or Parse
        // throws.
        string strGrace = System.Configuration.ConfigurationManager.AppSettings["PermissionApplyHours_Grace"].ToString();
        System.TimeSpan objStrGrace = new System.TimeSpan();
        objStrGrace = System.TimeSpan.Parse(strGrace);

        // SuperAdmin users skip the past-time check. For all other users it applies only to
        // applications in Resend status.
        if (Session["UserGroupName"].ToString() != "SuperAdmin")
        {
            if (this.ViewState["StatusOfApplication"].ToString() == "Resend")
            {
                // The from-time label is shown in the session formats; DateTimeConvertion turns it
                // back into text Convert.ToDateTime can read.
                string strPermissionDate = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, 
                    lblPermissionFromTime.Text, "B");
                DateTime dtPermissionDate = Convert.ToDateTime(strPermissionDate);
                
                DateTime dtCurrent = DateTime.Now;
                // Formats now with the time pattern only and parses it back. A time-only string
                // parses as that time on the current date, and any part the pattern leaves out,
                // such as seconds, is dropped.
                dtCurrent = Convert.ToDateTime(dtCurrent.ToString(mtimeForm));

                // Example: from-time 09:00, now 10:30 and grace 01:00 gives 09:00 < 09:30, so the
                // change is refused. A from-time of 09:45 would be allowed.
                if (dtPermissionDate < dtCurrent.Subtract(objStrGrace))
                {
                    Message("Cannot Modify the Permission for past Date & Time");
                    return; // Cursor should stay in the Same Page
                }
            }
        }
        
        DataSet ds_Approval = objPermissionEventData.SelectMailIdOfReportingTo(Convert.ToInt32(this.ViewState["EmployeeID"]));
        DataSet ds_Sanction = objPermissionEventData.SelectMailIdOfSanctionAuthority(Convert.ToInt32(this.ViewState["EmployeeID"]));
        // Becomes true only when both the reporting-to and the sanction authority lookups return a
        // non-null, non-empty address and the two addresses are the same person.
        bool checkEmployeeEmailId = false;

        if (ds_Approval.Tables[0].Rows.Count > 0 && ds_Sanction.Tables[0].Rows.Count > 0)
        {
            if (ds_Approval.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value && ds_Sanction.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
            {
                if (ds_Approval.Tables[0].Rows[0]["EmailId"].ToString() != "" && ds_Sanction.Tables[0].Rows[0]["EmailId"].ToString() != "")
                {
                    if (ds_Approval.Tables[0].Rows[0]["EmailId"].ToString() == ds_Sanction.Tables[0].Rows[0]["EmailId"].ToString())
                    {
                        checkEmployeeEmailId = true;
                    }
                }
            }
        }

        // Only the length of this text is checked here; the cancel reason itself is read again
        // from the textbox in SendMail.
        string txtFilterString = txtReasonForCancel.Text.Trim().Replace("'", "''");

        // Over 1000 characters only shows the message, and the user stays on this page.
        if (!(txtFilterString.Length <= 1000))
        {
            Message("Maximum character for Reason is 1000");
        }

        else
        {
            // For Pending and Resend applications - make it editable on screen
            if (lblStatus.Text == "Pending" || lblStatus.Text =="Resend")
            {
                Response.Redirect("TA_UI_Transactions_LeavePermissionModify.aspx?Permission_Id=" + gintPermissionId);
            }
            // For Approved and reporting To Equals Sanction Authorities  - make it editable on screen
            else if (checkEmployeeEmailId == true && lblStatus.Text != "Approved")
            {
                Response.Redirect("TA_UI_Transactions_LeavePermissionModify.aspx?Permission_Id=" + gintPermissionId);
            }
            else
            {
                // Every other case, including Approved, Rejected, Forwarded and Reply, ends here
                // with a localized alert and no redirect.
                string strAlert = string.Empty;
                strAlert += "<script language='javascript'>";
                strAlert += "alert('" + rm.GetString("Alert_CannotModifythePermission", ci) + "');";
                strAlert += "</script>";
                this.Page.RegisterStartupScript("AlertLeavePermission", strAlert);
            }
        }
    }

    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Transactions_LeavePermission.aspx");
    }

    #region User Defined Methods

    #region Name : ViewDetails()
    //To View the History of the LeavePermission details
    //selected in the TA_UI_Transactions_LeavePermission.aspx page
    public void ViewDetails()
    {
        // Stays 0 unless the row supplies UnPlanned; the value 1 later disables the modify and
        // delete buttons for ordinary users.
        int intUnPlanned = 0;

        // Select the employee's Details 
        ds_PermissionApplication = objPermissionEventData.SelectLeavePermissionByPermissionId(gintPermissionId);
        // Row 0 is read without a row-count check, so the id must match an existing application.
        lblAppliedHours.Text = ds_PermissionApplication.Tables[0].Rows[0]["Permission_Hours"].ToString(); 

        // LevelId and DesignationId are kept for SendMail, which uses them to look up the CC mail
        // groups.
        this.ViewState["LevelId"] = ds_PermissionApplication.Tables[0].Rows[0]["LevelId"].ToString();
        this.ViewState["DesignationId"] = ds_PermissionApplication.Tables[0].Rows[0]["DesignationId"].ToString();

        string strEmployeeId = ds_PermissionApplication.Tables[0].Rows[0]["Employee_Id"].ToString();
        // An individual user opens only their own employee's permissions, as their list holds them.
        if (Session["UserGroupName"].ToString() != "SuperAdmin" && Convert.ToString(Session["IndividualUsers"]) == "True" && strEmployeeId != Convert.ToString(Session["EmpAutoId"]))
        {
            // Redirect ends the response here, so the rest of the method never runs for someone
            // else's application.
            Response.Redirect("TransactionLandingPage.aspx");
        }
        this.ViewState["EmployeeID"] = Convert.ToString(strEmployeeId);
        lblEmployeeIdData.Text = ds_PermissionApplication.Tables[0].Rows[0]["Employee_Code_Id"].ToString();
        // The applicant's address is later used as a CC and possibly as the sender in SendMail;
        // the ViewState key name is kept as written.
        this.ViewState["vsEmployeeEamilId"] = ds_PermissionApplication.Tables[0].Rows[0]["emailId"].ToString();
        this.ViewState["vsLevelName"] = ds_PermissionApplication.Tables[0].Rows[0]["name"].ToString();

        this.ViewState["vsStrApprovalToDept"] = ds_PermissionApplication.Tables[0].Rows[0]["ToMailIds"].ToString();
        this.ViewState["vsStrApprovalCCDept"] = ds_PermissionApplication.Tables[0].Rows[0]["CCMailIds"].ToString();

        if (ds_PermissionApplication.Tables[0].Rows[0]["UnPlanned"] != null)
        {
            intUnPlanned = Convert.ToInt16(ds_PermissionApplication.Tables[0].Rows[0]["UnPlanned"]);
        }

        string strFirstName = ds_PermissionApplication.Tables[0].Rows[0]["Employee_FirstName"].ToString();
        lbl_EmployeeName.Text = strFirstName + " " + ds_PermissionApplication.Tables[0].Rows[0]["Employee_LastName"].ToString();
        lbl_PermissionApplicationDate.Text = DateTime.Parse(ds_PermissionApplication.Tables[0].Rows[0]["Permission_AppliedDate"].ToString()).ToString(Session["MDateFormat"].ToString() + " " +Session["MTimeFormat"].ToString());
        txtApprovalCC.Text = ds_PermissionApplication.Tables[0].Rows[0]["CCMail"].ToString();
        // Status and intimation type are kept in ViewState because the click handlers and SendMail
        // read them on postbacks, when this method does not run.
        this.ViewState["StatusOfApplication"] = ds_PermissionApplication.Tables[0].Rows[0]["Permission_Status"].ToString();
        this.ViewState["IntimationType"] = ds_PermissionApplication.Tables[0].Rows[0]["UnPlanned"].ToString();
        lblPermissionDate.Text = DateTime.Parse(ds_PermissionApplication.Tables[0].Rows[0]["Permission_Date"].ToString()).ToString(Session["MDateFormat"].ToString());

        // The delete button's Enabled state is set several times below, and each later rule
        // overrides the earlier ones. A rejected past-date application can therefore be enabled
        // again for SuperAdmin users or users with special rights.
        if (ds_PermissionApplication.Tables[0].Rows[0]["Permission_Status"].ToString() == "Rejected")
        {
            btn_Delete.Enabled = false;
        }

        // Get Sys Date
        string strSysDate = objClassCommon.DateConvertion(gstrDateFormat, DateTime.Now.ToString(Convert.ToString(Session["MDateFormat"])));
        string strPermissionDate = objClassCommon.DateConvertion(gstrDateFormat, lblPermissionDate.Text);

        // For a permission date before today, only SuperAdmin users or users with special rights
        // keep delete enabled.
        if (DateTime.Parse(strPermissionDate) < DateTime.Parse(strSysDate))
        {
            if ((Session["UserGroupName"].ToString() == "SuperAdmin") || (Session["HasSpecialRights"].ToString() == "True"))
            {
                btn_Delete.Enabled = true;
            }
            else
            {
                btn_Delete.Enabled = false;
            }
        }

        //  Permission From time
        string[] strPermissionFromTimeWithMsecond = ds_PermissionApplication.Tables[0].Rows[0]["Permission_FromTime"].ToString().Split(" ".ToCharArray());
        // The stored value is split on spaces and must give at least three parts: date, time and
        // designator. For example, the time part "9:30:00" and "AM" are joined back into "9:30:00
        // AM" and then reformatted with the session formats.
        string strPermissionFromTimeWithSlecond = strPermissionFromTimeWithMsecond[1].ToString() + " " + strPermissionFromTimeWithMsecond[2].ToString();
        lblPermissionFromTime.Text = Convert.ToDateTime(strPermissionFromTimeWithMsecond[0]).ToString(Session["MDateFormat"].ToString()) + " " + DateTime.Parse(strPermissionFromTimeWithSlecond).ToString(Session["MTimeFormat"].ToString());


        //  Permission To time
        string[] strPermissionToTimeWithMsecond = ds_PermissionApplication.Tables[0].Rows[0]["Permission_ToTime"].ToString().Split(" ".ToCharArray());
        string strPermissionToTimeWithSlecond = strPermissionToTimeWithMsecond[1].ToString() + " " + strPermissionToTimeWithMsecond[2].ToString();
        lblPermissionToTime.Text = Convert.ToDateTime(strPermissionToTimeWithMsecond[0]).ToString(Session["MDateFormat"].ToString()) + " " + DateTime.Parse(strPermissionToTimeWithSlecond).ToString(Session["MTimeFormat"].ToString()); 

        // Free-text reason and remarks are HTML-encoded before they go into the labels.
        lblReason.Text = HttpUtility.HtmlEncode(ds_PermissionApplication.Tables[0].Rows[0]["Permission_Reason"].ToString());
        lblRemarks.Text = HttpUtility.HtmlEncode(ds_PermissionApplication.Tables[0].Rows[0]["Remarks"].ToString());
        lblStatus.Text = ds_PermissionApplication.Tables[0].Rows[0]["Permission_Status"].ToString();

        org_levelsEventData objOrgLevelEventData = new org_levelsEventData();
        LeaveSettingsEventData_Angler objLandsEventData = new LeaveSettingsEventData_Angler();
        DataSet ds_OrgLevels = new DataSet();
        DataSet ds_Lands = new DataSet();
        DataTable dt_Lands = new DataTable();

        // The permission's LevelId is used to look up its parent levels. Row 0's LevelID from that
        // result selects the leave settings below.
        objOrgLevelEventData.GetOrgParentLevels_FromID(Convert.ToInt32(ds_PermissionApplication.Tables[0].Rows[0]["LevelId"]));
        ds_OrgLevels = objOrgLevelEventData.GetOrgParentLevels();

        ds_Lands = objLandsEventData.GetLeaveSettingsByComId(Convert.ToInt32(ds_OrgLevels.Tables[0].Rows[0]["LevelID"].ToString()));
        
        if (ds_Lands.Tables.Count > 0)
        {
            dt_Lands = ds_Lands.Tables[0];
        }

        // vsStrApprovalCC gets the configured ApprovalCC only for Approved applications and is
        // otherwise empty. If no settings row comes back, the key is not written at all.
        if (dt_Lands.Rows.Count > 0)
        {
            if (dt_Lands.Rows[0]["ApprovalCC"] != System.DBNull.Value && dt_Lands.Rows[0]["ApprovalCC"].ToString() != string.Empty)
            {
                if (lblStatus.Text == "Approved")
                {
                    this.ViewState["vsStrApprovalCC"] = dt_Lands.Rows[0]["ApprovalCC"].ToString();
                }
                else
                {
                    this.ViewState["vsStrApprovalCC"] = string.Empty;
                }
            }
            else
            {
                this.ViewState["vsStrApprovalCC"] = string.Empty;
            }
        }

        // Unplanned applications are locked for ordinary users: delete is always disabled, and
        // modify is disabled when the status is Resend.
        if ((intUnPlanned == 1) && (Session["UserGroupName"].ToString() != "SuperAdmin") && (Session["HasSpecialRights"].ToString() != "True"))
        {
            if (this.ViewState["StatusOfApplication"].ToString() == "Resend")
            {
                btnModify.Enabled = false;
            }

            btn_Delete.Enabled = false;
        }

        // Reply status disables modify for everyone and allows delete only for SuperAdmin,
        // overriding every earlier rule.
        if (this.ViewState["StatusOfApplication"].ToString() == "Reply")
        {
            if (Session["UserGroupName"].ToString() == "SuperAdmin")
            {
                btn_Delete.Enabled = true;
            }
            else
            {
                btn_Delete.Enabled = false;
            }

            btnModify.Enabled = false;
        }
    }
    #endregion

    #region Method: LoadStrings(CultureInfo ci)
    // Name         : LoadStrings(CultureInfo ci)
    // Descrption   : Loads the Strings values
    private void LoadStrings(CultureInfo ci)
    {
        // Fills the static captions from the resource set chosen in Page_Load. It runs on every
        // request, including postbacks.
        lbl_EmpName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_Permissiondate.Text = rm.GetString("Permission_PermissionDate", ci);
        lbl_PermissionFromTime.Text = rm.GetString("PermissionSanction_PermissionFromTime", ci);
        lbl_PermissionToTime.Text = rm.GetString("PermissionSanction_PermissionToTime", ci);
        lbl_Reason.Text = rm.GetString("email_Reason", ci);
        lbl_Remarks.Text = rm.GetString("email_Remarks", ci);
        lbl_Status.Text = rm.GetString("email_Status", ci);
        btnModify.Text = rm.GetString("btn_Modify", ci);
        btnBack.Text = rm.GetString("btn_Back", ci);
    }
    #endregion

    #region Name : ControlCreation()
    /// <summary>
    /// User defined function to create the table to diaplay the Leave Conversation
    /// </summary>
    private void ControlCreation()
    {
        // Both values are read from the authority lookup below but are not used anywhere in this
        // method.
        string appEmailID = null;
        string sancEmailID = null;

        // Get the IDs of the Approval Authority and the Sanctioning Authority
        DataTable dtIdApprovalSanction = new DataTable();
        dtIdApprovalSanction = objLeaveApplicationEventData.GetApprovalAuthorityIds(Convert.ToInt32(this.ViewState["EmployeeID"]));

        if (dtIdApprovalSanction.Rows.Count > 0)
        {
            if (dtIdApprovalSanction.Rows[0]["Reporting_To"] != System.DBNull.Value &&
                dtIdApprovalSanction.Rows[0]["Reporting_To"].ToString() != string.Empty)
            {
                // Get the Email ID of the Approval Authority
                appEmailID = dtIdApprovalSanction.Rows[0]["ReportingToEmployee"].ToString();
            }

            if (dtIdApprovalSanction.Rows[0]["Leave_Sanc_Authority"] != System.DBNull.Value &&
                dtIdApprovalSanction.Rows[0]["Leave_Sanc_Authority"].ToString() != string.Empty)
            {
                // Get the Email ID of the Sanctioning Authority
                sancEmailID = dtIdApprovalSanction.Rows[0]["SanctioningEmployee"].ToString();
            }
        }

        DataSet dsLeaveConversation = new DataSet();

        // The conversation is read from the database only on the first load. After that, the copy
        // kept in ViewState is used, so the whole DataSet travels with the page.
        if (!IsPostBack)
        {
            // Get the Leave Conversation details
            dsLeaveConversation = objPermissionEventData.GetPermissionConversation(gintPermissionId);

            // Store in View State
            this.ViewState["PermissionConversation"] = dsLeaveConversation;
        }

        if (this.ViewState["PermissionConversation"] != null)
        {
            dsLeaveConversation = (DataSet)this.ViewState["PermissionConversation"];
        }

        // Nothing is added to the page when there are no conversation rows; Tables[0] must exist
        // in the returned DataSet.
        if (dsLeaveConversation != null && dsLeaveConversation.Tables[0].Rows.Count > 0)
        {
            // Create a Table
            Table tableLeaveConversation = new Table();
            tableLeaveConversation.BorderWidth = 1;
            tableLeaveConversation.CellPadding = 5;
            tableLeaveConversation.CellSpacing = 0;
            tableLeaveConversation.Width = Unit.Pixel(465);
            tableLeaveConversation.CssClass = "td";
            tableLeaveConversation.Attributes.Add("border", "1");

            // Create a Header Row
            TableHeaderRow tableLeaveConversationHeaderRow = new TableHeaderRow();

            // Create a Header Cell
            TableHeaderCell tableLeaveConversationHeaderRowCell1 = new TableHeaderCell();
            // Three columns: time stamp, author and comment, with localized header texts.
            tableLeaveConversationHeaderRowCell1.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
            tableLeaveConversationHeaderRowCell1.HorizontalAlign = HorizontalAlign.Left;

            // Add the Cell to the Row
            tableLeaveConversationHeaderRow.Cells.Add(tableLeaveConversationHeaderRowCell1);

            // Add the Second Header Cell
            TableHeaderCell tableLeaveConversationHeaderRowCell2 = new TableHeaderCell();
            tableLeaveConversationHeaderRowCell2.Text = rm.GetString("leaveConversationHeading1", ci);
            tableLeaveConversationHeaderRowCell2.HorizontalAlign = HorizontalAlign.Left;

            // Add the Cell to the Row
            tableLeaveConversationHeaderRow.Cells.Add(tableLeaveConversationHeaderRowCell2);

            // Add the Third Header Cell
            TableHeaderCell tableLeaveConversationHeaderRowCell3 = new TableHeaderCell();
            tableLeaveConversationHeaderRowCell3.Text = rm.GetString("leaveConversationHeading2", ci);
            tableLeaveConversationHeaderRowCell3.HorizontalAlign = HorizontalAlign.Left;

            // Add the Cell to the Row
            tableLeaveConversationHeaderRow.Cells.Add(tableLeaveConversationHeaderRowCell3);

            // Add this Row to the Table
            tableLeaveConversation.Rows.Add(tableLeaveConversationHeaderRow);

            if (dsLeaveConversation.Tables[0].Rows.Count > 0)
            {
                // The counter suffixes each label ID so that the labels stay unique within the
                // table.
                int j = 0;

                foreach (DataRow dr in dsLeaveConversation.Tables[0].Rows)
                {
                    // Create a New Row to Add
                    TableRow tableLeaveConversationRow = new TableRow();

                    // Create a Cell to Add the Details
                    TableCell tablecell1 = new TableCell();
                    Label lblTempLabel1 = new Label();
                    tablecell1.BorderWidth = 1;
                    tablecell1.Width = 120;

                    lblTempLabel1.ID = "lblLeaveConversationRepliedOn" + j;
                    // The same time stamp is formatted twice, once with the date format and once
                    // with the time format, and the parts are joined with a space.
                    lblTempLabel1.Text = Convert.ToDateTime(dr["TimeStamp"]).ToString(Session["MDateFormat"].ToString()) + " " +
                                         Convert.ToDateTime(dr["TimeStamp"]).ToString(Session["MTimeFormat"].ToString());
                    tablecell1.Controls.Add(lblTempLabel1);
                    tableLeaveConversationRow.Cells.Add(tablecell1);

                    // Create a Cell to Add the Details
                    TableCell tablecell2 = new TableCell();
                    Label lblTempLabel2 = new Label();
                    tablecell2.Width = 95;

                    // Cell 2 
                    lblTempLabel2.ID = "lblLeaveConversationCommentsBy" + j;

                    // CommentsBy "0" uses the applicant name already shown in lbl_EmployeeName, so
                    // ViewDetails must run first. "1" to "3" look up the name by Emp_Id, and any
                    // other value leaves the author cell empty.
                    if (dr["CommentsBy"].ToString() == "0")
                    {
                        lblTempLabel2.Text = lbl_EmployeeName.Text;
                    }
                    else if (dr["CommentsBy"].ToString() == "1")
                    {
                        lblTempLabel2.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"].ToString()));
                    }
                    else if (dr["CommentsBy"].ToString() == "2")
                    {
                        lblTempLabel2.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"].ToString()));
                    }
                    else if (dr["CommentsBy"].ToString() == "3")
                    {
                        lblTempLabel2.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"].ToString()));
                    }

                    tablecell2.Controls.Add(lblTempLabel2);
                    tableLeaveConversationRow.Cells.Add(tablecell2);

                    // Create a Cell to Add the Details
                    TableCell tablecell3 = new TableCell();
                    Label lblTempLabel3 = new Label();

                    // Cell 3
                    lblTempLabel3.ID = "lblLeaveConversationComments" + j;
                    // Comment text is HTML-encoded before display, as the reason and remarks are.
                    lblTempLabel3.Text = HttpUtility.HtmlEncode(dr["Comments"].ToString());
                    tablecell3.Controls.Add(lblTempLabel3);
                    tableLeaveConversationRow.Cells.Add(tablecell3);

                    // Add this Row to the Table
                    tableLeaveConversation.Rows.Add(tableLeaveConversationRow);

                    j++;
                }
            }

            // Add the Table to the division
            divLeaveConversation.Controls.Add(tableLeaveConversation);
        }
    }
    #endregion

    #region "Name : UserRights()"

    /// <summary>
    /// Controls access to the page and the delete button's visibility, while ViewDetails later
    /// controls whether that button is enabled.
    /// </summary>
    private void UserRights()
    {
        // Check for Access Rights
        ds_Checkuser = objCheckUser.checkRights(23, Convert.ToInt32(Session["userGroup_Id"]),"");

        // Only row 0 of the rights result is read. A null or non-1 modifyPrv sends the user away,
        // and deletePrv equal to 1 shows the delete button.
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if ((ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] == System.DBNull.Value) || (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) != 1))
            {
                Response.Redirect("TransactionLandingPage.aspx");
            }
            if ((ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value) && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1))
            {
                btn_Delete.Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
            }
        }
        else //if the control has no rights then redirect the page
        {
            // A user group with no rights row at all is also redirected.
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }
    #endregion

    /// <summary>
    /// Deletes the application, recording the logged-in employee id, then sends the cancellation
    /// mail and shows an alert based on whether the mail went out.
    /// </summary>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // Runs before the mail is sent, so a mail failure does not undo the delete.
        objPermissionEventData.Delete_PermissionApplication(Convert.ToInt32(this.ViewState["vsPermissionId"].ToString()), Convert.ToInt32(Session["EmpAutoId"].ToString()));

        // Send a mail
        this.checkEmail = true;
        SendMail();

        // Display a message
        string strAlert = string.Empty;
        strAlert += "<script language='javascript'>";

        if (this.checkEmail == false)
        {
            strAlert += "alert('" + rm.GetString("Alert_PermissionApplicationCancelledEmailnotsent", ci) + "');";
        }
        else
        {
            strAlert += "alert('" + rm.GetString("Alert_PermissionApplicationCancelled", ci) + "');";
        }

        // location.replace runs after the alert and loads the list page without adding a browser
        // history entry.
        strAlert += "location.replace('TA_UI_Transactions_LeavePermission.aspx');";
        strAlert += "</script>";
        this.Page.RegisterStartupScript("AlertPAdd", strAlert);
    }

    /// <summary>
    /// Builds and sends the cancellation notice. Recipients depend on the status label, the two
    /// authority addresses and the configured CC groups. The body is a stored template whose
    /// &lt;&lt; &gt;&gt; placeholders are filled in. Any exception in the whole method only sets
    /// checkEmail to false.
    /// </summary>
    private void SendMail()
    {
        try
        {
            MailMessage mailMessage = new MailMessage();
            SmtpClient smtpClient = new SmtpClient();

            // Create the plain text and HTML content types
            ContentType mimeType = new System.Net.Mime.ContentType("text/plain");
            ContentType mimeTypeHtml = new System.Net.Mime.ContentType("text/html");

            // Create the plain text and HTML alternate view
            AlternateView alternate = null;
            AlternateView alternateHtml = null;

            string strMailFormat;

            DataTable dtLeaveMailDetails = new DataTable();
            // The template is looked up by event name, and row 0 of the result is read without a
            // row-count check.
            string eventName1 = "New Permission Form";
            string reason = "Cancelled";

            dtLeaveMailDetails = objLeaveApplicationEventData.GetEmailScripts(eventName1);
            strMailFormat = dtLeaveMailDetails.Rows[0]["ScriptText"].ToString();

            // The result of this call is not used in the body; the hours placeholder is filled
            // from lblAppliedHours instead.
            string strNumberOfHoursApplied = CalculateNumberOfHoursApplied(lblPermissionFromTime.Text, lblPermissionToTime.Text);

            DataSet ds_ApprovalEmailId = new DataSet();
            DataSet ds_SanctionEmailId = new DataSet();

            // Check for employee ID

            if (this.ViewState["EmployeeID"] != null && this.ViewState["EmployeeID"].ToString() != string.Empty)
            {
                ds_ApprovalEmailId = objPermissionEventData.SelectMailIdOfReportingTo(Convert.ToInt32(this.ViewState["EmployeeID"]));
                ds_SanctionEmailId = objPermissionEventData.SelectMailIdOfSanctionAuthority(Convert.ToInt32(this.ViewState["EmployeeID"]));
            }

            string strMailIDReportingto = string.Empty;
            string strMailIDSanctionTo = string.Empty;

            if (ds_ApprovalEmailId != null)
            {
                if (ds_ApprovalEmailId.Tables.Count > 0)
                {
                    if (ds_ApprovalEmailId.Tables[0].Rows.Count > 0)
                    {
                        if (ds_ApprovalEmailId.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
                        {
                            if (ds_ApprovalEmailId.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                            {
                                strMailIDReportingto = ds_ApprovalEmailId.Tables[0].Rows[0]["EmailId"].ToString();
                            }
                        }
                    }
                }
            }

            if (ds_SanctionEmailId != null)
            {
                if (ds_SanctionEmailId.Tables.Count > 0)
                {
                    if (ds_SanctionEmailId.Tables[0].Rows.Count > 0)
                    {
                        if (ds_SanctionEmailId.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
                        {
                            if (ds_SanctionEmailId.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                            {
                                strMailIDSanctionTo = ds_SanctionEmailId.Tables[0].Rows[0]["EmailId"].ToString();
                                // Saved because the Pending branch below adds the sanction
                                // authority as CC from this ViewState key.
                                this.ViewState["EmailId_SanctioningAuthority"] = strMailIDSanctionTo;
                            }
                        }
                    }
                }
            }

            string strApprovalMailTo = string.Empty;

            // A Forwarded application sends its main mail to the sanction authority. The sanction
            // address itself is kept only for Approved applications.
            if (lblStatus.Text == "Forwarded")
            {
                strApprovalMailTo = strMailIDSanctionTo;
            }

            if (lblStatus.Text != "Approved")
            {
                strMailIDSanctionTo = string.Empty;
            }

            // Example: status Forwarded, reporting-to a@x and sanction b@x. This sets
            // strApprovalMailTo to b@x and clears the sanction address, so the mail goes To b@x
            // with CC a@x. If the status is Approved and both addresses are the same, one To entry
            // is enough.
            if ((strMailIDReportingto != string.Empty) && (strMailIDSanctionTo != string.Empty) && (strMailIDReportingto == strMailIDSanctionTo))
            {
                mailMessage.To.Add(new MailAddress(strMailIDReportingto));
            }
            else
            {
                if (strMailIDSanctionTo != string.Empty)
                {
                    mailMessage.To.Add(new MailAddress(strMailIDSanctionTo));
                }
                else
                {
                    if (strMailIDReportingto != string.Empty && strApprovalMailTo == string.Empty)
                    {
                        mailMessage.To.Add(new MailAddress(strMailIDReportingto));
                    }
                }

                // For Approved applications the reporting-to person is copied in as well as the
                // sanction authority.
                if (lblStatus.Text == "Approved" && strMailIDReportingto != string.Empty)
                {
                    mailMessage.CC.Add(new MailAddress(strMailIDReportingto));
                }

                if (strApprovalMailTo != string.Empty)
                {
                    //email to HR confirmation
                    mailMessage.To.Add(new MailAddress(strApprovalMailTo));

                    //email to reporting to Confirmation
                    mailMessage.CC.Add(new MailAddress(strMailIDReportingto));
                }
            }

            mailMessage.Subject = "TimeCheck : " + Convert.ToString(this.ViewState["vsLevelName"]) + " | " + lbl_EmployeeName.Text
                + " " + lblEmployeeIdData.Text + " | Permission  | " + reason;

            // The sender is the logged-in user only when that user is the applicant. Otherwise it
            // is the applicant's address, and the FromId app setting when the applicant has none.
            if ((Session["loginEmailId"].ToString() != string.Empty) || (Session["loginEmailId"] != null))
            {
                if (Session["loginEmailId"].ToString() == this.ViewState["vsEmployeeEamilId"].ToString())
                {
                    mailMessage.From = new MailAddress(Session["loginEmailId"].ToString());
                }
                else
                {
                    if (this.ViewState["vsEmployeeEamilId"].ToString() != string.Empty)
                    {
                        mailMessage.From = new MailAddress(this.ViewState["vsEmployeeEamilId"].ToString());
                    }
                    else
                    {
                        mailMessage.From = new MailAddress(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
                    }
                }
            }
            else
            {
                mailMessage.From = new MailAddress(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
            }

            // The applicant is always copied in when an address is known.
            if (this.ViewState["vsEmployeeEamilId"].ToString() != string.Empty)
            {
                mailMessage.CC.Add(new MailAddress(this.ViewState["vsEmployeeEamilId"].ToString()));
            }

            DataSet ds_MailsAdd = new DataSet();
            bool blnCheck = false;

            // IntimationType "0" means planned and uses group type "P"; any other value uses "U".
            // In both cases the flag is read from Tables[1] of the result.
            if (this.ViewState["IntimationType"].ToString() == "0")
            {
                ds_MailsAdd = objCCGroup.GetCCEmailIds(Convert.ToInt16(this.ViewState["LevelId"].ToString()), Convert.ToInt16(this.ViewState["DesignationId"].ToString()), "P");

                if (ds_MailsAdd != null)
                {
                    if (ds_MailsAdd.Tables.Count > 0)
                    {
                        if (ds_MailsAdd.Tables[1].Rows.Count > 0)
                        {
                            if (Convert.ToBoolean(ds_MailsAdd.Tables[1].Rows[0]["MailTo_SecondLevel_Planned"].ToString()))
                            {
                                blnCheck = true;
                            }
                        }
                    }
                }
            }
            else
            {
                ds_MailsAdd = objCCGroup.GetCCEmailIds(Convert.ToInt16(this.ViewState["LevelId"].ToString()), Convert.ToInt16(this.ViewState["DesignationId"].ToString()), "U");

                if (ds_MailsAdd != null)
                {
                    if (ds_MailsAdd.Tables.Count > 0)
                    {
                        if (ds_MailsAdd.Tables[1].Rows.Count > 0)
                        {
                            if (Convert.ToBoolean(ds_MailsAdd.Tables[1].Rows[0]["MailTo_SecondLevel_UnPlanned"].ToString()))
                            {
                                blnCheck = true;
                            }
                        }
                    }
                }
            }

            // For Pending applications, the flag read above decides whether the sanction authority
            // also gets a copy. This needs the ViewState key set earlier in this method.
            if (this.ViewState["StatusOfApplication"].ToString() == "Pending")
            {
                if (blnCheck == true)
                {
                    mailMessage.CC.Add(this.ViewState["EmailId_SanctioningAuthority"].ToString());
                }
            }

            if (this.ViewState["StatusOfApplication"].ToString() == "Approved")
            {
                DataSet ds_Groups = new DataSet();
                DataTable dt_Groups = new DataTable();

                // Approved applications also copy the "O" group. Its addresses are appended as new
                // rows to ds_MailsAdd.Tables[0], and Rows.Add fills the first column, so EmailId
                // must come first in that table.
                ds_Groups = objCCGroup.GetCCEmailIds(Convert.ToInt16(this.ViewState["LevelId"].ToString()), Convert.ToInt16(this.ViewState["DesignationId"].ToString()), "O");
                if (ds_Groups.Tables.Count > 0)
                {
                    dt_Groups = ds_Groups.Tables[0];

                    foreach (DataRow dr in dt_Groups.Rows)
                    {
                        ds_MailsAdd.Tables[0].Rows.Add(dr["EmailId"].ToString());
                    }
                }
            }

            if (ds_MailsAdd != null)
            {
                if (ds_MailsAdd.Tables.Count > 0)
                {
                    if (ds_MailsAdd.Tables[0].Rows.Count > 0)
                    {
                        // Every non-empty EmailId row, from the planned or unplanned group and any
                        // appended "O" rows, is added as CC.
                        foreach (DataRow dr in ds_MailsAdd.Tables[0].Rows)
                        {
                            System.Net.Mail.MailAddressCollection collection1 = mailMessage.CC;

                            if (dr["EmailId"].ToString() != string.Empty)
                            {
                                System.Net.Mail.MailAddress mailAddress = new MailAddress(dr["EmailId"].ToString());
                                collection1.Add(mailAddress);
                            }
                        }
                    }
                }
            }

            // The To and CC lists are rebuilt without repeats. ContainsValue compares with each
            // address's Equals, and a CC address already present in To is dropped from CC.
            System.Collections.Hashtable hashTo_Distinct = new System.Collections.Hashtable();
            System.Collections.Hashtable hashCC_Distinct = new System.Collections.Hashtable();

            int hashToInt = 0;
            int hashCCInt = 0;

            foreach (MailAddress objMailAddress in mailMessage.To)
            {
                if (!hashTo_Distinct.ContainsValue(objMailAddress))
                {
                    hashTo_Distinct.Add(hashToInt++, objMailAddress);
                }
            }

            foreach (MailAddress objMailAddress in mailMessage.CC)
            {
                if (!hashCC_Distinct.ContainsValue(objMailAddress))
                {
                    if (!hashTo_Distinct.ContainsValue(objMailAddress))
                    {
                        hashCC_Distinct.Add(hashCCInt++, objMailAddress);
                    }
                }
            }

            // Both lists are cleared and refilled from the hashtables. Hashtable enumeration order
            // is not guaranteed, so the address order can change.
            mailMessage.To.Clear();
            mailMessage.CC.Clear();

            foreach (DictionaryEntry addTo in hashTo_Distinct)
            {
                mailMessage.To.Add(addTo.Value.ToString());
            }

            foreach (DictionaryEntry addCC in hashCC_Distinct)
            {
                mailMessage.CC.Add(addCC.Value.ToString());
            }

            // Each placeholder is replaced in turn. Placeholders missing from the template are
            // ignored, and a few captions such as Department are fixed English text.
            mailMessage.Body = strMailFormat.Replace("<<PermissionForm>>", rm.GetString("email_PermissionForm", ci));

            mailMessage.Body = mailMessage.Body.Replace("<<EmployeeId>>", lblEmployeeIdData.Text);
            mailMessage.Body = mailMessage.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            mailMessage.Body = mailMessage.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            mailMessage.Body = mailMessage.Body.Replace("<<EmployeeName>>", lbl_EmployeeName.Text);
            mailMessage.Body = mailMessage.Body.Replace("<<lblDepartment>>", "Department");
            mailMessage.Body = mailMessage.Body.Replace("<<Department>>", this.ViewState["vsLevelName"].ToString());
            mailMessage.Body = mailMessage.Body.Replace("<<lblApplicationDate>>", "Application Date");
            mailMessage.Body = mailMessage.Body.Replace("<<ApplicationDate>>", lbl_PermissionApplicationDate.Text);
            mailMessage.Body = mailMessage.Body.Replace("<<lblPermissionDate>>", rm.GetString("Permission_PermissionDate", ci));
            mailMessage.Body = mailMessage.Body.Replace("<<PermissionDate>>", lblPermissionDate.Text);
            mailMessage.Body = mailMessage.Body.Replace("<<lblNumberOfHoursApplied>>", rm.GetString("email_NumberOfHoursApplied", ci));
            mailMessage.Body = mailMessage.Body.Replace("<<NumberOfHoursApplied>>", lblAppliedHours.Text);
            mailMessage.Body = mailMessage.Body.Replace("<<lblPermission>>", rm.GetString("Dash_Permission", ci));
            mailMessage.Body = mailMessage.Body.Replace("<<lblFromTime>>", rm.GetString("email_FromDate", ci));
            mailMessage.Body = mailMessage.Body.Replace("<<FromTime>>", lblPermissionFromTime.Text);
            mailMessage.Body = mailMessage.Body.Replace("<<lblToTime>>", rm.GetString("email_ToDate", ci));
            mailMessage.Body = mailMessage.Body.Replace("<<ToTime>>", lblPermissionToTime.Text);
            mailMessage.Body = mailMessage.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            // The status placeholder always gets "Cancelled", since this mail is only sent on
            // delete.
            mailMessage.Body = mailMessage.Body.Replace("<<Status>>", reason);
            mailMessage.Body = mailMessage.Body.Replace("<<lblReason>>", "Remarks");
            mailMessage.Body = mailMessage.Body.Replace("<<Reason>>", txtReasonForCancel.Text.Trim().Replace(",", "''"));

            // Removes the approval link only when the template holds exactly this anchor markup
            // around <<LinkData>>.
            string strReqID = "<a href=\"" + "<<LinkData>>" + "\">" + "Click here for approval" + "</a>";
            mailMessage.Body = mailMessage.Body.Replace(strReqID, string.Empty);

            objClassCommon.SendMail(mailMessage);
        }
        catch
        {
            // The exception is swallowed; the caller sees only checkEmail, and the deletion has
            // already happened.
            this.checkEmail = false;
        }
    }

    /// <summary>
    /// Converts both display strings back with the date format, subtracts them, and returns the
    /// TimeSpan text without its seconds. For example, 09:00 to 10:30 gives "01:30:00",
    /// LastIndexOf(':') is 5, and the result is "01:30". Spans of a day or more keep the "d."
    /// prefix.
    /// </summary>
    public string CalculateNumberOfHoursApplied(string startTime, string EndTime)
    {
        System.TimeSpan noOfHrsApplied = new System.TimeSpan();

        startTime = objClassCommon.DateConvertion(gstrDateFormat, startTime);
        EndTime = objClassCommon.DateConvertion(gstrDateFormat, EndTime);

        DateTime sTime = DateTime.Parse(startTime);
        noOfHrsApplied = DateTime.Parse(EndTime).Subtract(sTime);

        string hourSent = noOfHrsApplied.ToString();
        int ichar = hourSent.LastIndexOf(':');
        string strHourSent = hourSent.Remove(ichar);
        return (strHourSent);
    }

    /// <summary>
    /// Splits a semicolon-separated address list as it is; empty entries, such as the one after a
    /// trailing ';', stay in the array.
    /// </summary>
    private string[] SplitCCTo(string CCTo)
    {
        string strToSplit = CCTo;
        string[] strSplit;

        // Split the strings
        strSplit = strToSplit.Split(';');
        return strSplit;
    }

    /// <summary>
    /// Every call uses the key "setScript", and a startup script already registered under a key is
    /// kept. Only the first message in a request is shown.
    /// </summary>
    private void Message(string messageContent)
    {
        string scriptstring = "<script language='javascript' type='text/javascript'>";
        scriptstring = scriptstring + "alert('" + messageContent + "');";

        scriptstring += " </script>";
        RegisterStartupScript("setScript", scriptstring);
    }
    #endregion
}
