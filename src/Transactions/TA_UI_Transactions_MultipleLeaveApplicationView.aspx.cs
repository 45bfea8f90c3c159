/*
 * Shows one multi-row leave application with its conversation history, and lets the user cancel
 * either the whole application or single date rows, then mails a cancellation notice. Page_Load
 * checks the referrer, rights and login and reads the application id from the query string. On the
 * first load only, it runs ViewDetails, GetEmployeeName and ControlCreation in that order, because
 * each reads values the one before it set. ViewDetails keeps status, employee id, approver
 * addresses and related values in ViewState so the postback handlers can work without reloading
 * that data. Both cancel paths call Delete_LeaveApplication and then SendMail, which turns the
 * leave rows into an HTML table with buildPage, picks the To and CC recipients and fills an e-mail
 * template.
 */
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
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Data;

using System.Text;
using System.Net.Mail;
using System.Net.Mime;
using System.Collections.Generic;

public partial class Transactions_TA_UI_Transactions_MultipleLeaveApplicationView : Base.BasePage
{
    #region Declarations

    /// <summary>
    /// UserRights uses this object and the DataSet below to look up view and delete rights for the
    /// session's user group.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Filled by GetEmployeeName and also stored in ViewState, because SendMail runs on a postback,
    /// when this field is a fresh empty DataSet.
    /// </summary>
    DataSet ds_EmployeeDetails = new DataSet();
    LeaveApplicationEventData_Angler objLeaveApplicationEventData = new LeaveApplicationEventData_Angler();
    EmployeeEventData objEmployeeEventData = new EmployeeEventData();
    PermissionEventData objPermissionEventData = new PermissionEventData();
    CCGroupEventData_Angler objCCGroup = new CCGroupEventData_Angler();

    /// <summary>
    /// Set in SendMail from buildPage's output and put into the template's
    /// &lt;&lt;divMailThread&gt;&gt; placeholder.
    /// </summary>
    string strHtmlLeaveDetails = string.Empty;
    string strHtml = string.Empty;

    /// <summary>
    /// The session date format, read on every request and used by the grid's date comparison
    /// through DateConvertion.
    /// </summary>
    string gstrDateFormat = string.Empty;

    cls_Common objClassCommon = new cls_Common();

    /// <summary>
    /// Created in Page_Load from the session's active language on every request, so any method that
    /// uses rm or ci must run after Page_Load has set them.
    /// </summary>
    System.Resources.ResourceManager rm;
    System.Globalization.CultureInfo ci;

    /// <summary>
    /// Parsed from the LeaveApplication_Id query value on every request; ViewDetails and
    /// ControlCreation read this field rather than ViewState.
    /// </summary>
    int iLeaveApplication_Id = 0;
    /// <summary>
    /// Set only inside ViewDetails, which runs on the first load; on postbacks it stays 0, which is
    /// why the later handlers read ViewState["iEmployeeID"] instead.
    /// </summary>
    int iEmployeeID = 0;

    /// <summary>
    /// Starts true on every request. SendMail clears it when no reporting-to address is found, when
    /// every recipient source is empty, or when building or sending the mail throws. Once false it
    /// stays false for the rest of the request.
    /// </summary>
    bool blnCheckEmail = true;

    System.Resources.ResourceManager objResourceManager;
    System.Globalization.CultureInfo objCultureInfo;


    #endregion
    #region PageLoad

    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page load runs first, before any of this page's session checks or redirects.
        base.Page_Load(sender, e);
        string strLanguage;
        // A request with no referrer, such as a typed URL, is sent back to the list page.
        // Response.Redirect with one argument ends the response, so nothing below runs in that
        // case.
        if (Request.UrlReferrer != null)
        {
            //To handle the Back and Cancel button
            string test = Request.UrlReferrer.ToString();
        }
        else
        {
            //if the page is accessed directly by entering the URL
            Response.Redirect("TA_UI_Transactions_LeaveApplication.aspx");
        }

        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        strLanguage = Session["Session_ActiveLanguage"].ToString();
        // The resource set name is the active language stored in session, and the strings are
        // looked up in the App_GlobalResources assembly.
        rm = new System.Resources.ResourceManager(strLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        // UserRights runs before the session user check below, so the rights lookup uses whatever
        // userGroup_Id the session holds and may redirect first.
        UserRights();
        if (Session["User"] == null)
        {
            Response.Redirect("../index.aspx");
        }
        if (Session["User"].ToString() == "")
        {
            Response.Redirect("../index.aspx");
        }

        //Setting the LeaveApplicationId to Local variable
        iLeaveApplication_Id = int.Parse(Request.QueryString["LeaveApplication_Id"].ToString());
        // Kept in ViewState so SendMail and the redirect to the modify page can still get the id
        // on postbacks.
        ViewState["vsLeaveApplicationId"] = iLeaveApplication_Id;
        // Data is bound only on the first request; postbacks rely on ViewState and the grid's own
        // state. The order matters: ViewDetails sets iEmployeeID for GetEmployeeName, and
        // GetEmployeeName fills lbl_EmployeeName, which ControlCreation shows for the applicant's
        // comments.
        if (!this.Page.IsPostBack)
        {
            ViewDetails();
            GetEmployeeName();
            ControlCreation();
        }
    }
    #endregion

    #region DynamicControlCreation

    /// <summary>
    /// Builds the conversation table in code and adds it to divLeaveConversation. Because the table
    /// is created at run time, it is not restored on postback; it only reappears when this method
    /// is called again, as btnModify_Click does.
    /// </summary>
    private void ControlCreation()
    {
        DataSet objDataSet = objLeaveApplicationEventData.GetLeaveConversation(iLeaveApplication_Id);
        // With no conversation rows, nothing is added to the page, not even the header row.
        if (objDataSet.Tables[0].Rows.Count > 0)
        {
            Table tblLeaveConversation = new Table();
            tblLeaveConversation.Width = Unit.Percentage(100);
            tblLeaveConversation.CssClass = "table das-table1";

            TableHeaderRow thhLeaveConversation = new TableHeaderRow();

            TableHeaderCell thcLeaveSubmittedDateTime = new TableHeaderCell();
            thcLeaveSubmittedDateTime.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
            thcLeaveSubmittedDateTime.HorizontalAlign = HorizontalAlign.Left;
            thhLeaveConversation.Cells.Add(thcLeaveSubmittedDateTime);

            TableHeaderCell thcCommentsBy = new TableHeaderCell();
            thcCommentsBy.Text = rm.GetString("leaveConversationHeading1", ci);
            thcCommentsBy.HorizontalAlign = HorizontalAlign.Left;
            thhLeaveConversation.Cells.Add(thcCommentsBy);

            TableHeaderCell thcFeedback = new TableHeaderCell();
            thcFeedback.Text = rm.GetString("leaveConversationHeading2", ci);
            thcFeedback.HorizontalAlign = HorizontalAlign.Left;
            thhLeaveConversation.Cells.Add(thcFeedback);

            thhLeaveConversation.CssClass = "empheader";

            tblLeaveConversation.Rows.Add(thhLeaveConversation);

            // Repeats the checks above, so the loop only runs for a first table that has rows.
            if (objDataSet != null && objDataSet.Tables.Count > 0)
            {
                if (objDataSet.Tables[0].Rows.Count > 0)
                {
                    int intCount = 0;
                    foreach (DataRow dr in objDataSet.Tables[0].Rows)
                    {
                        TableRow tr_Template = new TableRow();
                        TableCell td_identificationNumber = new TableCell();

                        Label lblLeaveSubmittedDateTime = new Label();
                        // The counter suffix keeps each label ID unique within the table: row 0
                        // gets lblLeaveConversationRepliedOn0, row 1 gets
                        // lblLeaveConversationRepliedOn1, and so on.
                        lblLeaveSubmittedDateTime.ID = "lblLeaveConversationRepliedOn" + intCount;
                        // Date and time are formatted separately with the session date and time
                        // formats and joined by two spaces.
                        lblLeaveSubmittedDateTime.Text = Convert.ToDateTime(dr["TimeStamp"]).ToString(Session["MDateFormat"].ToString()) + "  " + Convert.ToDateTime(dr["TimeStamp"]).ToString(Session["MTimeFormat"].ToString());

                        td_identificationNumber.Controls.Add(lblLeaveSubmittedDateTime);
                        tr_Template.Cells.Add(td_identificationNumber);

                        TableCell tdCommentsBy = new TableCell();

                        Label lblCommentsBy = new Label();
                        lblCommentsBy.ID = "lblLeaveConversationCommentsBy" + intCount;

                        // CommentsBy 0 takes the applicant name already shown on the page. Values
                        // 1, 2 and 3 look the name up by Emp_Id. Any other value leaves the label
                        // empty.
                        if (dr["CommentsBy"].ToString() == "0")
                        {
                            //This user is the one who Created the Leave
                            lblCommentsBy.Text = lbl_EmployeeName.Text;
                        }
                        else if (dr["CommentsBy"].ToString() == "1")
                        {
                            //User is the Reporting Authrotiy
                            lblCommentsBy.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"].ToString()));
                        }
                        else if (dr["CommentsBy"].ToString() == "2")
                        {
                            //User is the Sanctioning Authrotiy
                            lblCommentsBy.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"].ToString()));
                        }
                        else if (dr["CommentsBy"].ToString() == "3")
                        {
                            lblCommentsBy.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"].ToString()));
                        }

                        tdCommentsBy.Controls.Add(lblCommentsBy);
                        tr_Template.Cells.Add(tdCommentsBy);

                        TableCell tdComments = new TableCell();
                        Label lblComments = new Label();
                        lblComments.ID = "lblLeaveConversationComments" + intCount;
                        // Comments are HTML-encoded before going into the label, so any markup in
                        // a comment is shown as text.
                        lblComments.Text = HttpUtility.HtmlEncode(dr["Comments"].ToString());
                        tdComments.Controls.Add(lblComments);
                        tr_Template.Cells.Add(tdComments);

                        tblLeaveConversation.Rows.Add(tr_Template);
                        intCount = intCount + 1;
                    }
                }
            }
            divLeaveConversation.Controls.Add(tblLeaveConversation);
        }
    }

    #endregion

    #region StringResources

    /// <summary>
    /// Fills the static captions from rm, so it must run after Page_Load creates rm. btn_Delete's
    /// text is set twice and keeps the second value, lbl_CancelLeave.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_EmployeeID1.Text = rm.GetString("email_EmployeeId", ci);
        lbl_EmployeeName1.Text = rm.GetString("email_EmployeeName", ci);
        lbl_Reason.Text = rm.GetString("email_Reason", ci);
        lbl_HeaderLeaveApplication.Text = rm.GetString("Transactions_LeaveApplication", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("lbl_CancelLeave", ci);
    }

    #endregion

    #region UserDefinedFunctions

    /// <summary>
    /// Delete Leave Application
    /// </summary>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        string strComments = string.Empty;
        DataSet creturn;

        string strScript = string.Empty;

        // An empty or whitespace-only reason stops the cancel before anything is changed.
        if (txtReasonForCancel.Text.Trim() == string.Empty)
        {
            Message("Enter Reason");
            return;
        }

        // Single quotes are doubled before the length check, so the limit counts the doubled form.
        // For example, a 999-character reason with two quotes becomes 1001 characters and is
        // refused.
        strComments = txtReasonForCancel.Text.Trim().Replace("'", "''");

        if (strComments.Length > 1000)
        {
            Message("Maximum character for Reason is 1000");
            return;
        }

        creturn = new DataSet();
        // Cancels the whole application: flag "A", the current time for both dates and empty
        // session values. The string round-trip drops fractions of a second. The reason text is
        // not passed here; it only reaches the mail body through txtReasonForCancel.
        creturn = objLeaveApplicationEventData.Delete_LeaveApplication(
            Convert.ToInt32(iLeaveApplication_Id),
            Convert.ToInt32(Session["EmpAutoId"]),
            Convert.ToDateTime(DateTime.Now.ToString()),
            Convert.ToDateTime(DateTime.Now.ToString()),
            string.Empty, string.Empty, "A");

        // The status was captured by ViewDetails on the first load, so this is the status before
        // the cancellation. For Approved applications a non-null sanction value is passed so
        // SendMail swaps in the stored address; otherwise null keeps the sanctioning authority out
        // of the mail.
        if (ViewState["StatusOfApplication"].ToString() == "Approved")
        {
            SendMail(Convert.ToInt32(ViewState["vsLeaveApplicationId"]), 1, 1, 1, "Reporting Mail", "Sanction Mail");
        }
        else
        {
            SendMail(Convert.ToInt32(ViewState["vsLeaveApplicationId"]), 1, 1, 1, "Reporting Mail", null);
        }


        // The alert and location.replace run when the response loads; replace keeps this view out
        // of the browser history. A mail failure does not stop this, because SendMail catches its
        // own exceptions.
        strScript = "";
        strScript += "<script language='javascript'>";
        strScript += "alert('Leave Application Cancelled');";
        strScript += "location.replace('TA_UI_Transactions_LeaveApplication.aspx');";
        strScript += "</script>";
        this.Page.RegisterStartupScript("AlertLDel65507866", strScript);
    }

    /// <summary>
    /// View Details.
    /// </summary>
    public void ViewDetails()
    {
        DataSet ds_Temp = new DataSet();

        ds_Temp = objLeaveApplicationEventData.SelectLeaveApplication(iLeaveApplication_Id);

        // Table 0 holds the leave rows and table 1 the application status. When table 0 is empty,
        // nothing on the page is filled or changed.
        if (ds_Temp.Tables[0].Rows.Count > 0)
        {
            DataTable dt_Temp1 = new DataTable();
            DataTable dt_Temp2 = new DataTable();

            dt_Temp1 = ds_Temp.Tables[0];
            dt_Temp2 = ds_Temp.Tables[1];

            // The sort only affects DefaultView; ToTable copies the rows into a new table in
            // LeaveFrom order. Both tables are removed first because a DataTable can belong to
            // only one DataSet, so re-adding dt_Temp2 without Clear would throw. Afterwards table
            // 0 is the sorted copy and table 1 is still the status table.
            dt_Temp1.DefaultView.Sort = "LeaveFrom asc";

            ds_Temp.Tables.Clear();
            ds_Temp.Tables.Add(dt_Temp1.DefaultView.ToTable());
            ds_Temp.Tables.Add(dt_Temp2);

            // Values read from Rows[0] come from the earliest leave row, because of the sort.
            iEmployeeID = Convert.ToInt32(ds_Temp.Tables[0].Rows[0]["Employee_Id"]);

            string strIntimationType = ds_Temp.Tables[0].Rows[0]["Intimationtype"].ToString();

            ViewState["iEmployeeID"] = iEmployeeID.ToString();

            // auEmpId is the application's Emp_Id. The grid compares it with the logged-in
            // EmpAutoID to decide who may cancel rows.
            ViewState["auEmpId"] = Convert.ToInt32(ds_Temp.Tables[0].Rows[0]["Emp_Id"]);
            DataSet ds_RF = objPermissionEventData.SelectMailIdOfReportingTo(Convert.ToInt32(ViewState["iEmployeeID"]));
            DataSet ds_SA = objPermissionEventData.SelectMailIdOfSanctionAuthority(Convert.ToInt32(ViewState["iEmployeeID"]));


            // bLoginEqualsApprover is true only when the reporting-to and sanctioning-authority
            // lookups both return a non-null, non-empty EmailId and the two strings are equal; the
            // logged-in user is not looked at. If both lookups return the same address the flag is
            // true; if either is blank it stays false.
            bool bLoginEqualsApprover = false;
            if (ds_RF.Tables[0].Rows.Count > 0 && ds_SA.Tables[0].Rows.Count > 0)
            {
                if (ds_RF.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value && ds_SA.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
                {
                    if (ds_RF.Tables[0].Rows[0]["EmailId"].ToString() != "" && ds_SA.Tables[0].Rows[0]["EmailId"].ToString() != "")
                    {
                        // The sanctioning address is stored only when both addresses are present.
                        // SendMail reads it as the sanction recipient and for Forwarded and
                        // Pending cases.
                        ViewState["EmailId_SanctioningAuthority"] = ds_SA.Tables[0].Rows[0]["EmailId"].ToString();
                        if (ds_RF.Tables[0].Rows[0]["EmailId"].ToString() == ds_SA.Tables[0].Rows[0]["EmailId"].ToString())
                        {
                            bLoginEqualsApprover = true;
                        }
                    }
                }
            }

            ViewState["StatusOfApplication"] = ds_Temp.Tables[1].Rows[0]["Status"].ToString();

            txtApprovalCC.Text = ds_Temp.Tables[0].Rows[0]["CCMail"].ToString();



            // Button rules by status: Reply leaves delete on only for SuperAdmin, Rejected turns
            // delete off, and Pending or Resend turn modify on. Reply also falls into the else
            // branch below, so modify can be turned back on for a Reply application when the two
            // approver addresses match.
            if (ds_Temp.Tables[1].Rows[0]["Status"].ToString() == "Reply")
            {
                if (Session["UserGroupName"].ToString() == "SuperAdmin")
                {
                    btn_Delete.Enabled = true;
                }
                else
                {
                    btn_Delete.Enabled = false;
                    // Clearing OnClientClick also drops any client script set on the button, not
                    // just its enabled state.
                    btn_Delete.OnClientClick = null;
                }
                btnModify.Enabled = false;
            }

            if (ds_Temp.Tables[1].Rows[0]["Status"].ToString() == "Rejected")
            {
                btn_Delete.Enabled = false;
                btn_Delete.OnClientClick = null;
            }
            if (ds_Temp.Tables[1].Rows[0]["Status"].ToString() == "Pending" || ds_Temp.Tables[1].Rows[0]["Status"].ToString() == "Resend")
            {
                btnModify.Enabled = true;
                //Due to client's request, need to allow Modify even if the status is Pending
            }
            else
            {
                //Due to client's request, the Modify button needs to be streamlined based on the fact if the login user
                //and the current setting user are differnent
                if (bLoginEqualsApprover && ds_Temp.Tables[1].Rows[0]["Status"].ToString() != "Approved")
                    btnModify.Enabled = true;
                else
                    btnModify.Enabled = false;
            }

            // Binding raises grv_LeaveApplication_RowDataBound for each row, and that handler
            // reads the ViewState status and auEmpId stored above, so they must be set before this
            // call.
            grv_LeaveApplication.DataSource = ds_Temp;
            grv_LeaveApplication.DataBind();


            // These ViewState values carry the first row's details to SendMail on later postbacks.
            ViewState["EmployeeEmailId"] = ds_Temp.Tables[0].Rows[0]["emailId"].ToString();
            ViewState["LeaveTypeId"] = ds_Temp.Tables[0].Rows[0]["LeaveType_Id"].ToString();
            ViewState["LeaveFromDate"] = ds_Temp.Tables[0].Rows[0]["LeaveFrom"].ToString();
            ViewState["LeaveToDate"] = ds_Temp.Tables[0].Rows[0]["LeaveTo"].ToString();
            // The reason is HTML-encoded so stored markup is shown as text.
            lblReason.Text = HttpUtility.HtmlEncode(ds_Temp.Tables[0].Rows[0]["Reason"].ToString());
            ViewState["IsBorrow"] = ds_Temp.Tables[0].Rows[0]["IsBorrow"].ToString();

            LblLevelData.Text = ds_Temp.Tables[0].Rows[0]["LevelName"].ToString();


            org_levelsEventData objOrgLevelsEventData = new org_levelsEventData();
            LeaveSettingsEventData_Angler objLeaveSettingsEventData = new LeaveSettingsEventData_Angler();

            DataSet ds_Temp1 = new DataSet();
            DataSet ds_Temp2 = new DataSet();
            DataTable dt_Temp3 = new DataTable();

            DataSet dsLevelDeptMailIds = new DataSet();
            // Row 0 of the department mail list for the application's level is read directly, so
            // the level is expected to have such a row.
            dsLevelDeptMailIds = objLeaveSettingsEventData.GetDepartmentMailIds(Convert.ToInt32(ds_Temp.Tables[0].Rows[0]["LevelId"]));
            ViewState["vsStrApprovalToDept"] = dsLevelDeptMailIds.Tables[0].Rows[0]["ToMailIds"].ToString();
            ViewState["vsStrApprovalCCDept"] = dsLevelDeptMailIds.Tables[0].Rows[0]["CCMailIds"].ToString();


            // The return value is discarded. The parameterless GetOrgParentLevels call below reads
            // from the same objOrgLevelsEventData object, so the two calls must stay together and
            // in this order. Row 0 of that result gives the LevelID used to fetch the leave
            // settings.
            objOrgLevelsEventData.GetOrgParentLevels_FromID(Convert.ToInt32(ds_Temp.Tables[0].Rows[0]["LevelId"]));

            ds_Temp1 = objOrgLevelsEventData.GetOrgParentLevels();

            ds_Temp2 = objLeaveSettingsEventData.GetLeaveSettingsByComId(Convert.ToInt32(ds_Temp1.Tables[0].Rows[0]["LevelID"].ToString()));
            if (ds_Temp2.Tables.Count > 0)
            {
                dt_Temp3 = ds_Temp2.Tables[0];
            }

            // ApprovalCC is kept only for an Approved application whose setting is non-empty. In
            // every other case where settings exist it is set to empty, and with no settings row
            // it is left unchanged.
            if (dt_Temp3.Rows.Count > 0)
            {
                if (dt_Temp3.Rows[0]["ApprovalCC"] != DBNull.Value && dt_Temp3.Rows[0]["ApprovalCC"].ToString() != string.Empty)
                {
                    if (ds_Temp.Tables[1].Rows[0]["Status"].ToString() == "Approved")
                    {
                        ViewState["vsStrApprovalCC"] = dt_Temp3.Rows[0]["ApprovalCC"].ToString();
                    }
                    else
                    {
                        ViewState["vsStrApprovalCC"] = string.Empty;
                    }
                }
                else
                {
                    ViewState["vsStrApprovalCC"] = string.Empty;
                }
            }

            // Final override when the intimation type is not P and the user is neither SuperAdmin
            // nor has special rights: delete is always turned off, and modify is turned off unless
            // the status is Resend. This runs last, so it wins over the status rules above.
            if (strIntimationType != "P" && Session["UserGroupName"].ToString() != "SuperAdmin" && Session["HasSpecialRights"].ToString() != "True")
            {
                if (ViewState["StatusOfApplication"].ToString() != "Resend")
                {
                    btnModify.Enabled = false;
                }
                btn_Delete.Enabled = false;
                btn_Delete.OnClientClick = null;
            }
        }
    }
    /// <summary>
    /// Gets EmployeeName by Id.
    /// </summary>
    public void GetEmployeeName()
    {
        // Reads iEmployeeID, which ViewDetails sets, so it must run after ViewDetails; row 0 of
        // the employee lookup is read directly. The DataSet is also kept in ViewState because
        // SendMail needs LevelId and DesignationId on a postback.
        if (Session["user"] == null || (Session["user"].ToString() == ""))
        {
            Response.Redirect("../Index.aspx");
        }
        else
        {
            ds_EmployeeDetails = objEmployeeEventData.Select_EmployeeDetailsNewbyId(iEmployeeID);
            ViewState["ds_EmployeeDetails"] = ds_EmployeeDetails;
            string FirstName = ds_EmployeeDetails.Tables[0].Rows[0]["Employee_FirstName"].ToString();
            string LastName = ds_EmployeeDetails.Tables[0].Rows[0]["Employee_LastName"].ToString();
            lbl_EmployeeID.Text = ds_EmployeeDetails.Tables[0].Rows[0]["Employee_Code_Id"].ToString();
            // SendMail reads both of these labels on postback to build the mail subject and body.
            lbl_EmployeeName.Text = FirstName + " " + LastName;
        }
    }

    /// <summary>
    /// Cancel_Click.
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Transactions_LeaveApplication.aspx");
    }

    /// <summary>
    /// Loads the group's rights with checkRights. A missing viewPrv, or any value other than 1,
    /// sends the user to the list page. A deletePrv of 1 shows btn_Delete and anything else hides
    /// it. With no rights row the user goes to TransactionLandingPage.aspx. Visibility is set on
    /// every request, so later Enabled changes only matter for users with delete rights.
    /// </summary>
    void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(22, Convert.ToInt32(Session["userGroup_Id"]), "");

        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            ////For View
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)
            {
                Response.Redirect("TA_UI_Transactions_LeaveApplication.aspx");
            }
            ////For Delete
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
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
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }


    // Send Mail
    private void SendMail(long LeaveApplicationId, long LevelId, int intFirstLevelAuthorityId, int intSecondLevelAuthorityId, string strEmailIdReportingTo, string strEmailIdSanctionAuthority)
    {
        DataSet DsLeaveApplication = new DataSet();
        DsLeaveApplication = objLeaveApplicationEventData.SelectLeaveApplicationWithCancellation(Convert.ToInt32(ViewState["vsLeaveApplicationId"]));

        // IntimationType and the first row's status are read before the loop rewrites Status and
        // before the IntimationType column is dropped.
        string strIntimationType = DsLeaveApplication.Tables[0].Rows[0]["IntimationType"].ToString();
        string strStatus = DsLeaveApplication.Tables[0].Rows[0]["Status"].ToString();

        //Set the IsDeleted for the user to understand that the status as CANCELLED

        foreach (DataRow dr in DsLeaveApplication.Tables[0].Rows)
        {
            // IsDeleted rows show as Cancelled in the mailed table, and LOP rows show "-" as their
            // leave type.
            if (dr["IsDeleted"].ToString() == "True")
            {
                dr["Status"] = "Cancelled";
            }

            if (dr["Leave Category"].ToString() == "LOP")
            {
                dr["Leave Type"] = "-";
            }

            // From and To are rewritten as strings in the session date format, so the mail shows
            // the same date form as the page.
            DateTime dtF = Convert.ToDateTime(DateTime.Parse(dr["LeaveFrom"].ToString()));
            DateTime dtT = Convert.ToDateTime(DateTime.Parse(dr["LeaveTo"].ToString()));

            string szF = dtF.ToString(Session["MDateFormat"].ToString());
            string szT = dtT.ToString(Session["MDateFormat"].ToString());

            dr["From"] = szF;
            dr["To"] = szT;
        }
        // The columns are removed after the loop so they stay out of buildPage's output; every
        // remaining column name becomes a header in the mail.
        DsLeaveApplication.Tables[0].Columns.Remove("IsDeleted");
        DsLeaveApplication.Tables[0].Columns.Remove("LeaveFrom");
        DsLeaveApplication.Tables[0].Columns.Remove("LeaveTo");
        DsLeaveApplication.Tables[0].Columns.Remove("IntimationType");

        strHtmlLeaveDetails = buildPage("Leave Details", DsLeaveApplication.Tables[0]);


        // A reporting-to address found here replaces the strEmailIdReportingTo argument. If the
        // lookup returns no row, or a row without a usable EmailId, no mail is sent at all.
        DataSet ds1 = objPermissionEventData.SelectMailIdOfReportingTo(Convert.ToInt32(ViewState["iEmployeeID"]));
        if (ds1 != null)
        {
            if (ds1.Tables.Count > 0)
            {
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    if (ds1.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
                    {
                        if (ds1.Tables[0].Rows[0]["EmailId"].ToString() != "")
                        {
                            intFirstLevelAuthorityId = int.Parse(ds1.Tables[0].Rows[0]["Employee_Id"].ToString());
                            strEmailIdReportingTo = ds1.Tables[0].Rows[0]["EmailId"].ToString();
                        }
                        else
                        {
                            blnCheckEmail = false;
                        }
                    }
                    else
                    {
                        blnCheckEmail = false;
                    }
                }
                else
                {
                    blnCheckEmail = false;
                }
            }
        }

        // Only a non-null argument is replaced with the stored sanctioning address, so callers
        // that pass null keep the sanctioning authority out of the recipients.
        if (strEmailIdSanctionAuthority != null)
        {
            if (ViewState["EmailId_SanctioningAuthority"] != null)
            {
                strEmailIdSanctionAuthority = ViewState["EmailId_SanctioningAuthority"].ToString();
            }
        }
        string strEmailIdForwardedTo = string.Empty;
        // For a Forwarded application, the stored sanctioning address becomes the forwarded-to
        // recipient.
        if (ViewState["StatusOfApplication"].ToString() == "Forwarded")
        {
            strEmailIdForwardedTo = Convert.ToString(ViewState["EmailId_SanctioningAuthority"]);
        }
        // Nulls become empty strings so the checks below can compare with string.Empty.
        if (strEmailIdSanctionAuthority == null)
        {
            strEmailIdSanctionAuthority = string.Empty;
        }
        if (strEmailIdReportingTo == null)
        {
            strEmailIdReportingTo = string.Empty;
        }

        // Mail is skipped when there is no sanctioning address, no reporting address and no
        // approval CC text.
        if (strEmailIdSanctionAuthority == string.Empty && strEmailIdReportingTo == string.Empty && txtApprovalCC.Text == string.Empty)
        {
            blnCheckEmail = false;
        }
        if (blnCheckEmail)
        {
            string fromDate = string.Empty;
            string toDate = string.Empty;
            double NumberOfDays = 0;
            try
            {
                MailMessage objMail = new MailMessage();

                SmtpClient client = new SmtpClient();
                ContentType ct = new ContentType("text/plain");
                ContentType ct1 = new ContentType("text/html");
                AlternateView avtView = null;
                AlternateView avtView1 = null;

                string body = string.Empty;

                DataTable dtMailContent = new DataTable();
                string strScriptname = "Leave Cancellation";
                // The body starts as the stored script text for "Leave Cancellation"; at least one
                // script row is required.
                dtMailContent = objLeaveApplicationEventData.GetEmailScripts(strScriptname);

                body = dtMailContent.Rows[0]["ScriptText"].ToString();
                {
                    // Sender choice: the login address when it differs from the applicant's
                    // address, otherwise the applicant's address, and the FromId app setting when
                    // that is empty.
                    if (Session["loginEmailId"].ToString() != string.Empty || Session["loginEmailId"] != null)
                    {
                        if (Session["loginEmailId"].ToString() != ViewState["EmployeeEmailId"].ToString())
                            objMail.From = new System.Net.Mail.MailAddress(Session["loginEmailId"].ToString());
                        else if (ViewState["EmployeeEmailId"].ToString() != string.Empty)
                            objMail.From = new System.Net.Mail.MailAddress(ViewState["EmployeeEmailId"].ToString());
                        else
                            objMail.From = new System.Net.Mail.MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
                    }
                    else
                    {
                        objMail.From = new System.Net.Mail.MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
                    }
                }
                    // The applicant is always copied. If the applicant also ends up in To, the
                    // de-duplication below drops them from CC.
                    objMail.CC.Add(new System.Net.Mail.MailAddress(ViewState["EmployeeEmailId"].ToString()));

                string cancelled = "Cancelled";
                // The subject reads "TimeCheck : <level> | <first last> <code> | Leave  -
                // Cancelled", with the level and employee parts taken from the page labels.
                objMail.Subject = "TimeCheck : " + LblLevelData.Text + " | " + lbl_EmployeeName.Text + " " + lbl_EmployeeID.Text + " | Leave  - " + cancelled;

                string strApprovalCC = txtApprovalCC.Text;
                {
                    // Traced recipient rules: if the reporting and sanctioning addresses are equal
                    // and non-empty, that one address is To. Otherwise the sanctioning address is
                    // To when present, else the reporting address is To unless the application is
                    // Forwarded. Approved adds the reporting address to CC. Forwarded adds the
                    // forwarded-to address to To and the reporting address to CC.
                    if (strEmailIdReportingTo != string.Empty && strEmailIdSanctionAuthority != string.Empty && strEmailIdReportingTo == strEmailIdSanctionAuthority)
                    {
                        objMail.To.Add(strEmailIdReportingTo);
                    }
                    else
                    {
                        if (strEmailIdSanctionAuthority != string.Empty)
                        {
                            objMail.To.Add(strEmailIdSanctionAuthority);
                        }
                        else if (strEmailIdReportingTo != string.Empty && strEmailIdForwardedTo == string.Empty)
                        {
                            objMail.To.Add(strEmailIdReportingTo);
                        }

                        if (ViewState["StatusOfApplication"].ToString() == "Approved" && strEmailIdReportingTo != string.Empty)
                        {
                            objMail.CC.Add(new System.Net.Mail.MailAddress(strEmailIdReportingTo));
                        }

                        if (ViewState["StatusOfApplication"].ToString() == "Forwarded")
                        {
                            objMail.To.Add(new System.Net.Mail.MailAddress(strEmailIdForwardedTo));
                            objMail.CC.Add(new System.Net.Mail.MailAddress(strEmailIdReportingTo));
                        }
                    }
                }

                DataSet dscc = new DataSet();

                // Restored from ViewState because the field is empty on a postback. LevelId and
                // DesignationId go through Convert.ToInt16, so values outside -32768 to 32767
                // throw and end in the catch below, and nothing is sent.
                ds_EmployeeDetails = (DataSet)ViewState["ds_EmployeeDetails"];


                bool bNotifyBCCPeople = false;
                // Planned applications (P) look up CC groups with "P" and all others with "U". The
                // MailTo_SecondLevel flag in the second table decides whether the sanctioning
                // authority is copied.
                if (strIntimationType == "P")
                {
                    dscc = objCCGroup.GetCCEmailIds(
                    (int)Convert.ToInt16(ds_EmployeeDetails.Tables[0].Rows[0]["LevelId"].ToString()),
                    (int)Convert.ToInt16(ds_EmployeeDetails.Tables[0].Rows[0]["DesignationId"].ToString()), "P");
                    if (dscc != null && dscc.Tables.Count > 0)
                    {
                        if (dscc.Tables[1].Rows.Count > 0)
                        {
                            if (Convert.ToBoolean(dscc.Tables[1].Rows[0]["MailTo_SecondLevel_Planned"].ToString()))
                            {
                                bNotifyBCCPeople = true;
                            }
                        }
                    }

                }
                else
                {
                    dscc = objCCGroup.GetCCEmailIds(
                     (int)Convert.ToInt16(ds_EmployeeDetails.Tables[0].Rows[0]["LevelId"].ToString()),
                     (int)Convert.ToInt16(ds_EmployeeDetails.Tables[0].Rows[0]["DesignationId"].ToString()), "U");
                    if (dscc != null && dscc.Tables.Count > 0)
                    {
                        if (dscc.Tables[1].Rows.Count > 0)
                        {
                            if (Convert.ToBoolean(dscc.Tables[1].Rows[0]["MailTo_SecondLevel_UnPlanned"].ToString()))
                            {
                                bNotifyBCCPeople = true;
                            }
                        }
                    }
                }

                // The second-level copy is added only while the reloaded status is Pending.
                if (strStatus == "Pending")
                {
                    if (bNotifyBCCPeople)
                    {
                        //Notify the 2Level
                        objMail.CC.Add(ViewState["EmailId_SanctioningAuthority"].ToString());
                    }
                }


                // For Approved applications the addresses of the "O" group are appended to table 0
                // of the CC result. Rows.Add with one value fills that table's first column, so
                // the loop below sees them only when EmailId is the first column.
                if (strStatus == "Approved")
                {
                    DataSet dsOrig = new DataSet();
                    DataTable dtOrig = new DataTable();

                    dsOrig = objCCGroup.GetCCEmailIds(
                    (int)Convert.ToInt16(ds_EmployeeDetails.Tables[0].Rows[0]["LevelId"].ToString()),
                    (int)Convert.ToInt16(ds_EmployeeDetails.Tables[0].Rows[0]["DesignationId"].ToString()), "O");

                    if (dsOrig.Tables.Count > 0)
                    {
                        dtOrig = dsOrig.Tables[0];
                        foreach (DataRow dr in dtOrig.Rows)
                        {
                            dscc.Tables[0].Rows.Add(dr["EmailId"].ToString());
                        }
                    }
                }


                // Every non-empty EmailId in table 0 becomes a CC address.
                if (dscc != null)
                {
                    if (dscc.Tables.Count > 0)
                    {
                        if (dscc.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in dscc.Tables[0].Rows)
                            {
                                System.Net.Mail.MailAddressCollection ccc = objMail.CC;
                                if (dr["EmailId"].ToString() != string.Empty)
                                {
                                    System.Net.Mail.MailAddress CC1 = new System.Net.Mail.MailAddress(dr["EmailId"].ToString());
                                    ccc.Add(CC1);
                                }
                            }
                        }
                    }
                }

                // De-duplication: each To address is kept once, and a CC address is kept only if
                // it is not already in CC or To, using MailAddress equality. For example, To {a}
                // and CC {b, a, b} end as To {a} and CC {b}. Both collections are then cleared and
                // rebuilt from the hashtables.
                Hashtable htTo = new Hashtable();
                Hashtable htCC = new Hashtable();

                int iToID = 0, iCCID = 0;

                foreach (System.Net.Mail.MailAddress ma in objMail.To)
                {
                    if (htTo.ContainsValue(ma) == false)
                    {
                        htTo.Add(iToID++, ma);
                    }
                }
                foreach (System.Net.Mail.MailAddress ma in objMail.CC)
                {
                    if (htCC.ContainsValue(ma) == false)
                    {
                        if (htTo.ContainsValue(ma) == false)
                        {
                            htCC.Add(iCCID++, ma);
                        }
                    }
                }

                objMail.To.Clear();
                objMail.CC.Clear();

                foreach (DictionaryEntry de in htTo)
                {
                    objMail.To.Add(de.Value.ToString());
                }
                foreach (DictionaryEntry de in htCC)
                {
                    objMail.CC.Add(de.Value.ToString());
                }

                // Placeholders written as <<name>> are replaced one at a time; any the template
                // lacks are simply unaffected.
                body = body.Replace("<<lblLeaveApplicationForm>>", rm.GetString("email_LeaveApplicationForm", ci));
                body = body.Replace("<<ltr_rtl>>", rm.GetString("Direction", objCultureInfo));
                body = body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
                body = body.Replace("<<EmployeeId>>", lbl_EmployeeID.Text);
                body = body.Replace("<<EmployeeName>>", lbl_EmployeeName.Text);
                body = body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));

                body = body.Replace("<<Department>>", LblLevelData.Text);
                body = body.Replace("<<lblDepartment>>", "Department");

                // The leave-availed counts are blanked. The date and day-count placeholders get
                // the local fromDate, toDate and NumberOfDays, which are still empty and 0 here.
                // The session placeholders get fixed First Half and Second Half texts.
                body = body.Replace("<<NoOfLeaveAvailedMonth>>", "");
                body = body.Replace("<<lblNoOfLeaveAvailedMonth>>", "");
                body = body.Replace("<<NoOfLeaveAvailedYear>>", "");
                body = body.Replace("<<lblNoOfLeaveAvailedYear>>", "");

                System.DateTime dtApp;
                // The application date is today, formatted with the session date format.
                dtApp = Convert.ToDateTime(System.DateTime.Now.ToShortDateString());
                body = body.Replace("<<ApplicationDate>>", dtApp.ToString(Session["MDateFormat"].ToString()));
                body = body.Replace("<<lblApplicationDate>>", rm.GetString("email_LeaveApplicationDate", ci));
                body = body.Replace("<<NumberDaysApplied>>", Convert.ToString(NumberOfDays));
                body = body.Replace("<<lblNumberDaysApplied>>", rm.GetString("email_NumberOfDaysApplied", ci));
                body = body.Replace("<<lblLeaveDate>>", rm.GetString("email_LeaveDate", ci));
                body = body.Replace("<<FromDate>>", fromDate);
                body = body.Replace("<<lblFromDate>>", rm.GetString("email_FromDate", ci));
                body = body.Replace("<<ToDate>>", toDate);
                body = body.Replace("<<lblToDate>>", rm.GetString("email_ToDate", ci));
                body = body.Replace("<<lblSession>>", rm.GetString("email_Session", ci));
                body = body.Replace("<<FromSession>>", "First Half");
                body = body.Replace("<<lblFromSession>>", rm.GetString("email_FromDate", ci));
                body = body.Replace("<<ToSession>>", "Second Half");
                body = body.Replace("<<lblToSession>>", rm.GetString("email_ToDate", ci));
                body = body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
                body = body.Replace("<<Status>>", cancelled);
                // The reason is read from the text box again with single quotes doubled, the same
                // form that btn_Delete_Click length-checked.
                body = body.Replace("<<Reason>>", txtReasonForCancel.Text.Replace("'", "''"));
                body = body.Replace("<<lblReason>>", "Reason for Cancellation");

                // The detail table that buildPage built above becomes the mail thread section.
                body = body.Replace("<<divMailThread>>", strHtmlLeaveDetails);
                body = body.Replace("<<LinkData>>", "");

                objMail.Body = body;
                objClassCommon.SendMail(objMail);
            }
            catch
            {
                // Any exception while building or sending, including an invalid address, lands
                // here, and the only effect is clearing blnCheckEmail. Callers never see it, so
                // the cancellation flow goes on.
                blnCheckEmail = false;
            }

        }
    }

    /// <summary>
    /// Repeats the address comparison from ViewDetails, because that flag is not kept between
    /// requests. Pending, Resend or matching addresses redirect to the modify page with the id from
    /// ViewState; unlike the button rule in ViewDetails, Approved is not excluded here. Otherwise
    /// the conversation table is rebuilt, because run-time controls are lost on postback, and a
    /// message is shown.
    /// </summary>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        DataSet ds_RF = objPermissionEventData.SelectMailIdOfReportingTo(Convert.ToInt32(ViewState["iEmployeeID"]));
        DataSet ds_SA = objPermissionEventData.SelectMailIdOfSanctionAuthority(Convert.ToInt32(ViewState["iEmployeeID"]));

        bool bLoginEqualsApprover = false;
        if (ds_RF.Tables[0].Rows.Count > 0 && ds_SA.Tables[0].Rows.Count > 0)
        {
            if (ds_RF.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value && ds_SA.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
            {
                if (ds_RF.Tables[0].Rows[0]["EmailId"].ToString() != "" && ds_SA.Tables[0].Rows[0]["EmailId"].ToString() != "")
                {
                    if (ds_RF.Tables[0].Rows[0]["EmailId"].ToString() == ds_SA.Tables[0].Rows[0]["EmailId"].ToString())
                    {
                        bLoginEqualsApprover = true;
                    }
                }
            }
        }


        if (ViewState["StatusOfApplication"].ToString() == "Pending" ||
            ViewState["StatusOfApplication"].ToString() == "Resend")
        {
            Response.Redirect("TA_UI_Transactions_MultipleLeaveApplicationModify.aspx" +
                "?leaveApplicationId=" + ViewState["vsLeaveApplicationId"].ToString());
        }
        else if (bLoginEqualsApprover)
        {
            Response.Redirect("TA_UI_Transactions_MultipleLeaveApplicationModify.aspx" +
                "?leaveApplicationId=" + ViewState["vsLeaveApplicationId"].ToString());
        }
        else
        {
            ControlCreation();
            Message("Cannot modify this Leave");
        }
    }

    protected void grv_LeaveApplication_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The labels arrive with the raw bound values and are reformatted with the session
            // date format, so their text must parse as a date.
            Label lblLeaveFrom = (Label)e.Row.Cells[0].FindControl("lblLeaveFrom");
            lblLeaveFrom.Text = Convert.ToDateTime(lblLeaveFrom.Text).ToString(Session["MDateFormat"].ToString());

            Label lblLeaveTo = (Label)e.Row.Cells[0].FindControl("lblLeaveTo");
            lblLeaveTo.Text = Convert.ToDateTime(lblLeaveTo.Text).ToString(Session["MDateFormat"].ToString());

            LinkButton lnkBtn = e.Row.Cells[0].FindControl("lbCancel") as LinkButton;

            lnkBtn.Text = "&nbsp;&nbsp;Cancel Leave";

            // A Rejected application turns off both the row link and btn_Delete.
            if (Convert.ToString(ViewState["StatusOfApplication"]).Trim() == "Rejected")
            {
                lnkBtn.OnClientClick = "";
                lnkBtn.Enabled = false;
                btn_Delete.Enabled = false;
                btn_Delete.OnClientClick = null;
            }

            // Users who are not the application's own employee, comparing auEmpId with EmpAutoID,
            // lose both cancel controls unless they are SuperAdmin or have special rights.
            if (
                (Convert.ToInt32(ViewState["auEmpId"]) != Convert.ToInt32(Session["EmpAutoID"]))
                && (Session["UserGroupName"].ToString() != "SuperAdmin") && (Session["HasSpecialRights"].ToString() != "True")
                )
            {
                lnkBtn.OnClientClick = "";
                lnkBtn.Enabled = false;
                btn_Delete.Enabled = false;
                btn_Delete.OnClientClick = null;
            }

            // Today, the leave start and the leave end are all formatted and passed through
            // DateConvertion with the session date format before parsing, so all three are
            // compared in the same form.
            string time = DateTime.Now.ToString(Session["MDateFormat"].ToString());
            string fromDate;
            string toDate;
            fromDate = objClassCommon.DateConvertion(gstrDateFormat, lblLeaveFrom.Text);
            time = objClassCommon.DateConvertion(gstrDateFormat, time);
            toDate = objClassCommon.DateConvertion(gstrDateFormat, lblLeaveTo.Text);

            // If the start or end date is before today, SuperAdmin and special-rights users get
            // both controls turned back on, which overrides the Rejected and ownership rules above
            // for them. Everyone else has them turned off. btn_Delete is shared by the whole page,
            // so one past row turns it off for the page for other users.
            if (Convert.ToDateTime(fromDate) < Convert.ToDateTime(time) ||
                Convert.ToDateTime(toDate) < Convert.ToDateTime(time))
            {
                if (Session["UserGroupName"].ToString() == "SuperAdmin" || Session["HasSpecialRights"].ToString() == "True")
                {
                    lnkBtn.Enabled = true;
                    btn_Delete.Enabled = true;
                }
                else
                {
                    // The alert script is overwritten on the next line, so the link ends up with
                    // no client script.
                    lnkBtn.OnClientClick = "javascript:alert('Cannot cancel this leave')";
                    lnkBtn.OnClientClick = "";
                    lnkBtn.Enabled = false;
                    btn_Delete.Enabled = false;
                    btn_Delete.OnClientClick = null;
                }
            }
        }
    }

    protected void grv_LeaveApplication_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // The Cancel command argument must have five comma-separated parts, in this order: id,
        // from date, to date, from session, to session. Fewer parts make the indexing below throw.
        if (e.CommandName == "Cancel")
        {
            string arg = e.CommandArgument.ToString();
            string[] strArr = arg.Split(',');
            string leaveApplicationId = strArr[0].ToString();
            string fromDate = strArr[1].ToString();
            string toDate = strArr[2].ToString();
            string fromSession = strArr[3].ToString();
            string toSession = strArr[4].ToString();

            DataSet creturn;
            creturn = new DataSet();
            // Cancels only this row's date range, with flag "I", unlike the whole-application call
            // with "A" in btn_Delete_Click.
            creturn = objLeaveApplicationEventData.Delete_LeaveApplication(
                Convert.ToInt32(leaveApplicationId),
                Convert.ToInt32(Session["EmpAutoId"]),
                Convert.ToDateTime(fromDate),
                Convert.ToDateTime(toDate),
                fromSession.ToString(),
                toSession.ToString(),
                "I");

            // The mail is sent before the result is checked, so one goes out for each row
            // cancelled.
            if (ViewState["StatusOfApplication"].ToString() == "Approved")
            {
                SendMail(Convert.ToInt32(ViewState["vsLeaveApplicationId"]), 1, 1, 1, "Reporting Mail", "Sanction Mail");
            }
            else
            {
                SendMail(Convert.ToInt32(ViewState["vsLeaveApplicationId"]), 1, 1, 1, "Reporting Mail", null);
            }

            // When the first result row's LeaveCount comes back as "0", the page alerts and
            // returns to the list; any other value keeps the user on this view.
            if (creturn.Tables[0].Rows[0]["LeaveCount"].ToString().Equals("0"))
            {
                string strScript = "";
                strScript += "<script language='javascript'>";
                strScript += "alert('Leave Application Cancelled');";
                strScript += "location.replace('TA_UI_Transactions_LeaveApplication.aspx');";
                strScript += "</script>";
                // This uses the same script key as btn_Delete_Click; only one of the two runs in a
                // request.
                this.Page.RegisterStartupScript("AlertLDel65507866", strScript);
            }
        }
    }

    /// <summary>
    /// A GridView command named Cancel also raises this event after RowCommand. So after a row is
    /// cancelled, the grid leaves edit mode, the reason box is cleared and ViewDetails rebinds the
    /// remaining rows and button states.
    /// </summary>
    protected void grv_LeaveApplication_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        grv_LeaveApplication.EditIndex = -1;
        txtReasonForCancel.Text = string.Empty;
        ViewDetails();
    }
    /// <summary>
    /// Splits a semicolon-separated list and keeps empty entries, so "a;b;" gives three elements,
    /// the last one empty.
    /// </summary>
    private string[] SplitCCTo(string CCTo)
    {
        string strCC = string.Empty;
        string[] strinfo;
        char[] splitter = { ';' };

        strCC = CCTo;
        strinfo = strCC.Split(splitter);
        return strinfo;
    }

    #region GenerateHTML

    /// <summary>
    /// Renders a DataTable as a standalone HTML page. Column names become the header row and every
    /// cell value is written as-is, without HTML encoding. The column set depends on what the
    /// caller left in the table.
    /// </summary>
    public string buildPage(string strPageTitle, DataTable myDT)
    {
        StringBuilder str = new StringBuilder();

        str.Append("<html>");
        str.Append("<head>");
        str.Append("<title>");
        str.Append(strPageTitle);
        str.Append("</title>");

        str.Append("<style type='text/css'>");
        str.Append(".Header {color: #FFFFFF; font-family: Arial;font-size: x-small;font-weight: bold;}");
        str.Append(".rows {font-family: Arial; font-size: x-small;background-color:#FFE3B9}");
        str.Append(".rowsNew {font-family: Arial; font-size: x-small;background-color:#FFEED5}");

        str.Append("</style>");

        str.Append("</head>");

        str.Append("<body>");

        str.Append("<table border='1' cellpadding='2' style='border-collapse: collapse' bordercolor='#666666' width='700'>");
        str.Append("  <tr bgcolor='#003466' >");
        foreach (DataColumn myField in myDT.Columns)
        {
            str.Append("<td><span class='Header'>" + myField.ColumnName.ToString() + "</span></td>");
        }
        str.Append("  </tr>");
        int j = 0;
        int style = 0;
        foreach (DataRow myRow in myDT.Rows)
        {
            // Both branches write the same row tag, so every data row gets the same markup
            // whatever the counter's parity.
            if ((style % 2) == 0)
            {
                str.Append("<tr>");
            }
            else
            {
                str.Append("<tr>");
            }

            foreach (DataColumn myField in myDT.Columns)
            {
                str.Append("<td><font face='Arial' size='2'>" + myRow[myField.ColumnName].ToString() + "</font></td>");
            }
            str.Append("  </tr>");
            style++;
        }
        str.Append("</table>");

        str.Append("</body>");

        str.Append("</html>");

        return str.ToString();
    }

    #endregion
    #endregion
}
