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
using System.Data.SqlClient;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Net.Mail;
using System.Text;
using System.Collections.Generic;
using DevExpress.Web;
using Base;
using BusinessAccessLayer;

public partial class Transactions_TA_UI_Transactions_LeaveSanctionViewForBulkApproval_Angler : Base.BasePage
{
    //Intialise
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Filled by UserRights from checkRights; an empty first table sends the user away before any
    /// filter is read.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Data layer for leave applications, shared by the grid query, the sanction updates, the
    /// conversation history and the mail scripts.
    /// </summary>
    LeaveApplicationEventData_Angler objLeaveApplicationEventData = new LeaveApplicationEventData_Angler();
    YearSettingsEventData objYearSettingsEventData = new YearSettingsEventData();
    cls_Common objcls_Common = new cls_Common();
    Rpt_Common rptcommon = new Rpt_Common();
    /// <summary>
    /// Result of the grid query in bindLeaveSanctionDetails; the same table also goes to ViewState
    /// for sorting and to Session["vSLeaveDetails"].
    /// </summary>
    DataTable dtLeaveTransactionView = new DataTable();
    DataSet dsYearSetting = new DataSet();
    /// <summary>
    /// Filter values: each one comes from Session or, failing that, from the query string, and is
    /// then passed to the grid query.
    /// </summary>
    string strSwipeCardNo = string.Empty;
    string strEmployeeName = string.Empty;
    string strEmployeeCodeId = string.Empty;
    PermissionEventData objPermissionEventData = new PermissionEventData();
    /// <summary>
    /// Application rows for the id being processed. SanctionViewDetails(int) fills this field;
    /// btnForward_Click and btnApprove_Click use a local table of the same name instead.
    /// </summary>
    DataTable dtSanctionView = new DataTable();
    DataSet ds_EmailIdOfSanctionAuthority = new DataSet();
    DataSet dsEmailIdOfReportingTo = new DataSet();
    DataSet dsRecordsCount = new DataSet();
    /// <summary>
    /// Starts true and is set false when a mail method fails or when an application has no address
    /// to mail. Nothing shown sets it back to true, so once it is false in a request it stays false
    /// for every later application in the same bulk loop.
    /// </summary>
    bool checkEmail = true;
    /// <summary>
    /// Comma-separated employee codes whose approval mail failed in btnSave_Click, with no repeats;
    /// shown in one alert after the loop.
    /// </summary>
    string NotSendedEmployeeCodeId = "";
    DataSet ds_ReportingToSanctionAuthorityList = new DataSet();
    string Employee_Code_Id = string.Empty;
    /// <summary>
    /// Authority level of the logged-in user for the current application: 1 for the reporting
    /// person, 2 for the sanction authority, 3 for anyone else when both roles belong to one
    /// person. Stored in ViewState["vsCommentsBy"] for the conversation record.
    /// </summary>
    int intApproval = 0;
    int intAuthorityLevel = 0;
    /// <summary>
    /// Employee ids of the reporting person (first level) and the sanction authority (second
    /// level). They change only when a lookup returns a non-empty email, so otherwise they keep the
    /// previous application's values.
    /// </summary>
    int intFirstLevelAuthorityId = 0;
    int intSecondLevelAuthorityId = 0;
    CCGroupEventData_Angler objCCGroup = new CCGroupEventData_Angler();
    /// <summary>
    /// Conversation history HTML built by ControlCreation and placed at
    /// &lt;&lt;divMailThread&gt;&gt; in SendMail. It is set only when the application has
    /// conversation rows, so otherwise it keeps whatever the previous application left.
    /// </summary>
    string strHtml = string.Empty;
    string ChkBoxIDs = string.Empty;
    LeaveEventData objLeave = new LeaveEventData();
    DataTable dtLeaveavailedinMonth = new DataTable();
    string leaveType = string.Empty;
    string strTypeOfLeave = string.Empty;
    string intimationType = string.Empty;
    /// <summary>
    /// Set to "Yes" when the rows of one application start in different months; this chooses the
    /// cross-date mail script and its two-month placeholders. Cleared after each application in
    /// btnForward_Click and btnApprove_Click.
    /// </summary>
    string strCrossDate = string.Empty;
    /// <summary>
    /// Days availed and month names taken from LoadEmployeeLeaveAvailedinMonth; the mail body uses
    /// the second pair only for cross-date applications.
    /// </summary>
    string strLeaveavailedinFirstMonth = string.Empty;
    string strLeaveavailedinSecondMonth = string.Empty;
    string strLeaveavailedinFirstMonthName = string.Empty;
    string strLeaveavailedinSecondMonthName = string.Empty;
    /// <summary>
    /// Month number of the first row's LeaveFrom, as text, used to spot a month change among later
    /// rows; cleared together with strCrossDate.
    /// </summary>
    string strMonthValue = string.Empty;
    string strLeaveStatus = string.Empty;
    string strLeaveAvailedYear = string.Empty;
    int intLoginEmpId = 0;
    string strApprovalCC = string.Empty;
    org_levelsEventData getOrg = new org_levelsEventData();
    DataSet ds_getOrg = new DataSet();
    DataSet ds_LeaveSanctionSettings = new DataSet();
    DataTable dt_LeaveSettings = new DataTable();
    DataTable dt_ApprovalAuthority = new DataTable();
    DataSet dsDepartmentMailIds = new DataSet();
    string levelName = string.Empty;
    int gintCompanyId = 0;
    /// <summary>
    /// HTML table of the application's leave rows made by buildPage after columns are trimmed and
    /// renamed; placed at &lt;&lt;divMailLeaveThread&gt;&gt;.
    /// </summary>
    string strHtmlLeaveDetails = string.Empty;
    /// <summary>
    /// Gate for UpdateLeaveApplicationSanction in btnForward_Click and btnApprove_Click; it starts
    /// true.
    /// </summary>
    bool boolChkLeave = true;
    /// <summary>
    /// Year-setting rows from GetYearsetting; the first row gives the range that GetLeaveSummary
    /// needs.
    /// </summary>
    DataSet dsYear = new DataSet();
    int intCommentsBy = 0;
    DataSet dsLeaveConversation = new DataSet();
    string source_Language;
    /// <summary>
    /// Resource manager and culture for the active session language; set in Page_Load and again in
    /// gdLeaveSanctionView_HtmlRowCreated, and read by every localized label and message.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Month number from MonthValue, reused first for the start month and then for the end month.
    /// </summary>
    int vmonthValue;
    /// <summary>
    /// Default filter start in "M/1/yyyy" form, built from the active year's start month and year.
    /// </summary>
    string startDate;
    bool checkRecordExists;
    /// <summary>
    /// Default filter end in "M/d/yyyy" form, using the last day of the end month.
    /// </summary>
    string endDate;
    string gstrDateFormat;
    /// <summary>
    /// Level filter. The value "0" becomes null before the grid query.
    /// </summary>
    string LevelId;
    /// <summary>
    /// Status filter from Session or the query string. In btnSave_Click, btnForward_Click and
    /// btnApprove_Click it is overwritten with each application's next status.
    /// </summary>
    string Status;
    string From_Date;
    string To_Date;
    string StartMonth;
    string EndMonth;
    string StartYear;
    string EndYear;
    int intCount;
    /// <summary>
    /// Id of the application being processed. ControlCreation and the Forwarded link in SendMail
    /// read it, so callers set it before calling them.
    /// </summary>
    int LeaveApplication_Id;
    int Employee_Id;
    int LeaveTypeId;
    string Remarks;
    /// <summary>
    /// Email addresses of the sanction authority and the reporting person for the current
    /// applicant, used to address the mail.
    /// </summary>
    string strEmailIdSanctionAuthority;
    string strEmailIdReportingTo;
    string EmployeeName;
    string EmployeeEamilId;
    string strLeaveApplicationDate;
    string strNoOfDays;
    string Leave_FromDate;
    string Leave_ToDate;
    double NumberOfDays;
    /// <summary>
    /// Application ids taken from hdnSelectRow by btnForward_Click and btnApprove_Click.
    /// </summary>
    string[] chkBoxIDs;
    double dblLeaveAvailedYear;
    /// <summary>
    /// Year range from the first GetYearsetting row. Both stay null when no row exists, and the
    /// page then sends the browser to the year settings page.
    /// </summary>
    string strYearSettingsFromdate;
    string strYearSettingsTodate;
    /// <summary>
    /// Result of the license check that picks which menu id Page_Load passes to objcls_Common.menu.
    /// </summary>
    int payrollConfig;

    //Page Load
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page load runs first. On first load only, a zero result from
        // CheckPageExistsInLicense for the given page id selects one menu id and any other result
        // selects the other.
        base.Page_Load(sender, e);
        if (!IsPostBack)
        {
            payrollConfig = objcls_Common.CheckPageExistsInLicense(185);
            if (payrollConfig == 0)
            {
                objcls_Common.menu("LeaveTransaction", "248");
            }
            else
            {
                objcls_Common.menu("LeaveTransaction", "260");
            }
        }
        // Session["Session_ActiveLanguage"] is the base name of the resource set in
        // App_GlobalResources; if the key is missing this line throws, and every later
        // rm.GetString depends on it.
        source_Language = Session["Session_ActiveLanguage"].ToString();
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        // Must follow the rm and ci assignments, because LoadStrings reads captions through them.
        LoadStrings(ci);

        #region UserRights

        // Runs before the filters are read; without the view right, Response.Redirect ends the
        // request here.
        UserRights();

        // The same pattern repeats for each filter: a value in Session wins; otherwise the query
        // string value, or "" if absent, is used and saved to Session so later postbacks keep the
        // filter without the query string.
        if (Session["levelId"] != string.Empty && Session["levelId"] != null)
        {
            LevelId = Session["levelId"].ToString();
        }
        else
        {
            if (Request.QueryString["LevelId"] != null)
            {
                LevelId = Request.QueryString["LevelId"].ToString();

                // The numeric query-string level goes through Convert.ToInt16, so non-numeric text
                // or a value above 32767 throws. rptcommon.getNodes, called with "0", returns the
                // string that becomes the level filter.
                LevelId = (rptcommon.getNodes(Convert.ToInt16(LevelId), "0"));
            }
            else
            {
                LevelId = "";
            }
            Session["levelId"] = LevelId;
        }
        // A status stored earlier in Session takes priority over a different Status in the query
        // string until clearAllSession blanks it.
        if (Session["LeaveSanctionStatus"] != string.Empty && Session["LeaveSanctionStatus"] != null)
        {
            Status = Session["LeaveSanctionStatus"].ToString();
        }
        else
        {
            if (Request.QueryString["Status"] != null)
            {
                Status = Request.QueryString["Status"].ToString();
            }
            else
            {
                Status = "";
            }
            Session["LeaveSanctionStatus"] = Status;
        }

        if (Session["strSwipeCardNo"] != string.Empty && Session["strSwipeCardNo"] != null)
        {
            strSwipeCardNo = Session["strSwipeCardNo"].ToString();
        }
        else
        {
            if (Request.QueryString["strSwipeCardNo"] != null)
            {
                strSwipeCardNo = Request.QueryString["strSwipeCardNo"].ToString();
            }
            else
            {
                strSwipeCardNo = "";
            }
            Session["strSwipeCardNo"] = strSwipeCardNo;
        }
        if (Session["strEmployeeName"] != string.Empty && Session["strEmployeeName"] != null)
        {
            strEmployeeName = Session["strEmployeeName"].ToString();
        }
        else
        {
            if (Request.QueryString["strEmployeeName"] != null)
            {
                strEmployeeName = Request.QueryString["strEmployeeName"].ToString();
            }
            else
            {
                strEmployeeName = "";
            }
            Session["strEmployeeName"] = strEmployeeName;
        }
        if (Session["strEmployeeCodeId"] != string.Empty && Session["strEmployeeCodeId"] != null)
        {
            strEmployeeCodeId = Session["strEmployeeCodeId"].ToString();
        }
        else
        {
            if (Request.QueryString["strEmployeeCodeId"] != null)
            {
                strEmployeeCodeId = Request.QueryString["strEmployeeCodeId"].ToString();
            }
            else
            {
                strEmployeeCodeId = "";
            }
            Session["strEmployeeCodeId"] = strEmployeeCodeId;
        }

        // Session date format, needed to convert the filter dates and to format every date shown
        // or mailed on this page.
        gstrDateFormat = Session["MDateFormat"].ToString();
        if (Session["LeaveFrom_Date"] != null && Session["LeaveFrom_Date"] != string.Empty)
        {
            From_Date = Session["LeaveFrom_Date"].ToString();
        }
        else
        {
            if (Request.QueryString["From_Date"] != null)
            {
                From_Date = Request.QueryString["From_Date"].ToString();
            }
            else
            {
                From_Date = "";
            }
            Session["LeaveFrom_Date"] = From_Date;
        }
        if (Session["LeaveTo_Date"] != null && Session["LeaveTo_Date"] != string.Empty)
        {
            To_Date = Session["LeaveTo_Date"].ToString();
        }
        else
        {
            if (Request.QueryString["To_Date"] != null)
            {
                To_Date = Request.QueryString["To_Date"].ToString();
            }
            else
            {
                To_Date = "";
            }
            Session["LeaveTo_Date"] = To_Date;
        }
        // Only non-empty dates are converted with the session format; empty ones are later
        // replaced by the year bounds.
        if (From_Date != "")
        {
            From_Date = objcls_Common.DateConvertion(gstrDateFormat, From_Date);
        }
        if (To_Date != "")
        {
            To_Date = objcls_Common.DateConvertion(gstrDateFormat, To_Date);
        }

        #endregion

        // With no year setting, a script alerts the user and replaces the location with the year
        // settings page. The rest of Page_Load still runs on the server; the redirect happens in
        // the browser.
        dsYear = objcls_Common.GetYearsetting();
        if (dsYear.Tables[0].Rows.Count <= 0)
        {
            string strScriptPunchApproval = "";
            strScriptPunchApproval += "<script language='javascript'>";
            strScriptPunchApproval += "alert('" + rm.GetString("Alert_DefineYearSettinginOrganizationSettings", ci) + "');";
            strScriptPunchApproval += "location.replace('../Organization Settings/Organization_YearSetting.aspx')";
            strScriptPunchApproval += "</script>";
            Page.RegisterStartupScript("AlertLeavePolicyYear", strScriptPunchApproval);
        }
        else
        {
            strYearSettingsFromdate = dsYear.Tables[0].Rows[0]["FromDate"].ToString();
            strYearSettingsTodate = dsYear.Tables[0].Rows[0]["ToDate"].ToString();
            dsYear.Dispose();
        }

        // The active year settings store month names and years, which are turned into the default
        // date range below.
        dsYearSetting = objYearSettingsEventData.GetActiveYearSettings();
        if (dsYearSetting.Tables[0].Rows.Count <= 0)
        {
        }
        else
        {
            StartMonth = dsYearSetting.Tables[0].Rows[0]["StartMonth"].ToString();
            StartYear = dsYearSetting.Tables[0].Rows[0]["StartYear"].ToString();
            // An unknown month name gives 0 from MonthValue, so startDate becomes "0/1/<year>".
            vmonthValue = MonthValue(StartMonth);
            startDate = vmonthValue.ToString() + "/1/" + StartYear;


            EndMonth = dsYearSetting.Tables[0].Rows[0]["EndMonth"].ToString();
            EndYear = dsYearSetting.Tables[0].Rows[0]["EndYear"].ToString();

            vmonthValue = MonthValue(EndMonth);
            int endYearValue;
            // Uses the real month length for the end month. For example, February with EndYear
            // "2024" gives 29 and endDate "2/29/2024". A month value of 0 or a year that does not
            // parse falls back to 31.
            int endDay = (vmonthValue >= 1 && vmonthValue <= 12 && int.TryParse(EndYear, out endYearValue) && endYearValue >= 1 && endYearValue <= 9999) ? DateTime.DaysInMonth(endYearValue, vmonthValue) : 31;
            endDate = vmonthValue.ToString() + "/" + endDay.ToString() + "/" + EndYear;


            // Level "0" means no level filter. bindLeaveSanctionDetails later passes the null
            // through Convert.ToInt16, which returns 0 for a null string.
            if (LevelId == "0")
            {
                LevelId = null;
            }

            // The placeholder status means no status filter; it is also blanked in Session because
            // the grid query reads the status from Session, not from this field.
            if (Status == "-Select Status-")
            {
                Status = null;
                Session["LeaveSanctionStatus"] = string.Empty;
            }
            else if (Status == "All")
            {
                Status = "All";
            }


            // Missing filter dates default to the active year, for example "4/1/2024" to
            // "3/31/2025" for an April to March year.
            if (From_Date == "")
            {
                From_Date = startDate;
            }
            if (To_Date == "")
            {
                To_Date = endDate;
            }
            // The Forwarded list has already passed the first level, so forwarding from it is
            // switched off.
            if (Status == "Forwarded")
            {
                btnForward.Enabled = false;
            }
            // Binds on every request, postbacks included. Page_Load runs before click handlers, so
            // btnSave_Click compares its selection with the grid as bound here.
            bindLeaveSanctionDetails();

            // First load only: sets which action controls the user can see.
            if (!IsPostBack)
            {
                Session["LeaveChecked"] = null;
                dvRemarks.Visible = false;
                divMandatory.Visible = false;
                btnForward.Visible = false;
                btnApprove.Visible = false;
                // Session keys are case-insensitive, so "EmpAutoID" reads the same entry as
                // "EmpAutoId" used elsewhere.
                int vsSanctionAuthorityId = Convert.ToInt32(Session["EmpAutoID"].ToString());
                DataSet dsSancAuth = new DataSet();
                DataSet dsReport = new DataSet();
                // A positive first cell from CheckSanctioningPerson makes the user a sanction
                // authority, who gets Approve and the remarks area. Otherwise CheckReportingPerson
                // decides whether Forward is offered; if neither role applies, the selection
                // column is hidden.
                dsSancAuth = objPermissionEventData.CheckSanctioningPerson(vsSanctionAuthorityId);
                if (dsSancAuth != null && dsSancAuth.Tables.Count > 0)
                {
                    if (dsSancAuth.Tables[0].Rows.Count > 0)
                    {
                        if (dsSancAuth.Tables[0].Rows[0][0] != System.DBNull.Value && Convert.ToInt16(dsSancAuth.Tables[0].Rows[0][0]) > 0)
                        {
                            btnApprove.Visible = true;
                            dvRemarks.Visible = true;
                            divMandatory.Visible = true;
                        }
                        else
                        {
                            btnApprove.Visible = false;
                            dsReport = objPermissionEventData.CheckReportingPerson(vsSanctionAuthorityId);
                            // The reporting check reads the first row without testing the row
                            // count, so it relies on CheckReportingPerson returning at least one
                            // row.
                            if (dsReport.Tables[0].Rows[0][0] != System.DBNull.Value && (Convert.ToInt16(dsReport.Tables[0].Rows[0][0]) > 0) && Status != "Forwarded")
                            {
                                btnForward.Visible = true;
                                dvRemarks.Visible = true;
                                divMandatory.Visible = true;
                            }
                            else
                            {
                                btnForward.Visible = false;
                                gdLeaveSanctionView.Columns[0].Visible = false;
                            }
                        }
                    }
                }

                // An empty grid hides all actions and the selection column whatever the role.
                if (gdLeaveSanctionView.VisibleRowCount == 0)
                {
                    dvRemarks.Visible = false;
                    divMandatory.Visible = false;
                    btnForward.Visible = false;
                    btnApprove.Visible = false;
                    gdLeaveSanctionView.Columns[0].Visible = false;
                }
                // Finished or conversation statuses leave nothing to act on, so every action
                // control is hidden.
                if (Status == "All" || Status == "Approved" || Status == "Rejected" || Status == "Resend" || Status == "Reply")
                {

                    dvRemarks.Visible = false;
                    divMandatory.Visible = false;
                    btnForward.Visible = false;
                    btnApprove.Visible = false;
                    gdLeaveSanctionView.Columns[0].Visible = false;

                }
                // Only Pending and Forwarded lists keep actions. A null status, left after the
                // placeholder reset, also hides them here.
                if (Status != "Pending" && Status != "Forwarded")
                {
                    dvRemarks.Visible = false;
                    divMandatory.Visible = false;
                    btnForward.Visible = false;
                    btnApprove.Visible = false;
                    gdLeaveSanctionView.Columns[0].Visible = false;
                }


            }
        }
    }
    /// <summary>
    /// This is used to construct the HTML of the leave conversation.
    /// </summary>
    private void ControlCreation()
    {

        // Builds the conversation for one application twice: as a server Table and as this
        // three-column DataTable. buildPage turns the DataTable into strHtml, and its column names
        // become the mail table headings.
        DataTable dtReplyResend = new DataTable();
        dtReplyResend.TableName = "dtReplyResend";
        DataColumn colDate = new DataColumn("Date");
        DataColumn colCommentsBy = new DataColumn("Comments By");
        DataColumn colComments = new DataColumn("Comments");
        dtReplyResend.Columns.Add(colDate);
        dtReplyResend.Columns.Add(colCommentsBy);
        dtReplyResend.Columns.Add(colComments);
        // Reads the LeaveApplication_Id field, so the caller must set it for the wanted
        // application first.
        dsLeaveConversation = objLeaveApplicationEventData.GetLeaveConversation(LeaveApplication_Id);
        DataRow dr;
        // Assumes GetLeaveConversation returns at least one table; no rows means neither the table
        // nor strHtml is built.
        if (dsLeaveConversation.Tables[0].Rows.Count > 0)
        {
            //Generate Dynamic Control 
            Table myTable = new Table();
            myTable.BorderWidth = 1;
            myTable.BorderColor = System.Drawing.Color.White;
            myTable.CellPadding = 5;
            myTable.CellSpacing = 0;
            myTable.Width = Unit.Pixel(720);
            myTable.CssClass = "td";
            myTable.Attributes.Add("border", "1");

            TableHeaderRow thTransaction = new TableHeaderRow();

            TableHeaderCell cell_Date = new TableHeaderCell();
            cell_Date.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
            cell_Date.Width = 120;
            cell_Date.HorizontalAlign = HorizontalAlign.Left;
            thTransaction.Cells.Add(cell_Date);

            TableHeaderCell cell_CommentsBy = new TableHeaderCell();
            cell_CommentsBy.Width = 100;
            cell_CommentsBy.Text = rm.GetString("leaveConversationHeading1", ci);
            cell_CommentsBy.HorizontalAlign = HorizontalAlign.Left;
            thTransaction.Cells.Add(cell_CommentsBy);

            TableHeaderCell cell_Comments = new TableHeaderCell();
            cell_Comments.Text = rm.GetString("leaveConversationHeading2", ci);
            cell_Comments.Width = 500;
            cell_Comments.HorizontalAlign = HorizontalAlign.Left;
            thTransaction.Cells.Add(cell_Comments);
            myTable.Rows.Add(thTransaction);


            if (dsLeaveConversation != null && dsLeaveConversation.Tables.Count > 0)
            {
                if (dsLeaveConversation.Tables[0].Rows.Count > 0)
                {
                    int i = 0;
                    foreach (DataRow dtrow in dsLeaveConversation.Tables[0].Rows)
                    {
                        dr = dtReplyResend.NewRow();

                        TableRow newRow = new TableRow();

                        TableCell cellLeaveConversationRepliedOn = new TableCell();
                        Label lblLeaveConversationRepliedOn = new Label();
                        cellLeaveConversationRepliedOn.BorderWidth = 1;
                        cellLeaveConversationRepliedOn.BorderColor = System.Drawing.Color.White;
                        lblLeaveConversationRepliedOn.ID = "lblLeaveConversationRepliedOn" + i;
                        // Date and time are formatted separately with the session formats and
                        // joined by a space, for example "05/03/2025 14:30" for the formats
                        // "dd/MM/yyyy" and "HH:mm".
                        lblLeaveConversationRepliedOn.Text = Convert.ToDateTime(dtrow["TimeStamp"]).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(dtrow["TimeStamp"]).ToString(Session["MTimeFormat"].ToString());
                        dr["Date"] = Convert.ToDateTime(dtrow["TimeStamp"]).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(dtrow["TimeStamp"]).ToString(Session["MTimeFormat"].ToString());
                        cellLeaveConversationRepliedOn.Controls.Add(lblLeaveConversationRepliedOn);
                        newRow.Cells.Add(cellLeaveConversationRepliedOn);

                        TableCell cellLeaveConversationCommentsBy = new TableCell();
                        Label lblLeaveConversationCommentsBy = new Label();
                        cellLeaveConversationCommentsBy.BorderWidth = 1;
                        cellLeaveConversationCommentsBy.BorderColor = System.Drawing.Color.White;
                        lblLeaveConversationCommentsBy.ID = "lblLeaveConversationCommentsBy" + i;
                        // CommentsBy codes "0" to "3" all show the employee name looked up from
                        // Emp_Id. Any other code leaves "Comments By" unset, and buildPage then
                        // renders it as an empty cell.
                        if (dtrow["CommentsBy"].ToString() == "0")
                        {
                            lblLeaveConversationCommentsBy.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dtrow["Emp_Id"].ToString()));
                            dr["Comments By"] = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dtrow["Emp_Id"].ToString()));
                        }
                        else if (dtrow["CommentsBy"].ToString() == "1")
                        {
                            lblLeaveConversationCommentsBy.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dtrow["Emp_Id"].ToString()));
                            dr["Comments By"] = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dtrow["Emp_Id"].ToString()));
                        }
                        else if (dtrow["CommentsBy"].ToString() == "2")
                        {
                            lblLeaveConversationCommentsBy.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dtrow["Emp_Id"].ToString()));
                            dr["Comments By"] = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dtrow["Emp_Id"].ToString()));
                        }
                        else if (dtrow["CommentsBy"].ToString() == "3")
                        {
                            lblLeaveConversationCommentsBy.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dtrow["Emp_Id"].ToString()));
                            dr["Comments By"] = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dtrow["Emp_Id"].ToString()));
                        }
                        cellLeaveConversationCommentsBy.Controls.Add(lblLeaveConversationCommentsBy);
                        newRow.Cells.Add(cellLeaveConversationCommentsBy);

                        TableCell cellLeaveConversationComments = new TableCell();
                        Label lblLeaveConversationComments = new Label();
                        cellLeaveConversationComments.BorderWidth = 1;
                        cellLeaveConversationComments.BorderColor = System.Drawing.Color.White;
                        lblLeaveConversationComments.ID = "lblLeaveConversationComments" + i;
                        lblLeaveConversationComments.Text = dtrow["Comments"].ToString();
                        dr["Comments"] = dtrow["Comments"].ToString();
                        cellLeaveConversationComments.Controls.Add(lblLeaveConversationComments);
                        newRow.Cells.Add(cellLeaveConversationComments);

                        myTable.Rows.Add(newRow);
                        i = i + 1;
                        // The row is added only after all three columns are set, keeping the
                        // DataTable rows in the same order as the server table rows.
                        dtReplyResend.Rows.Add(dr);

                    }
                }
            }
        }

        // strHtml changes only when conversation rows exist, so an application without history
        // keeps the previous value.
        if (dsLeaveConversation.Tables[0].Rows.Count > 0)
        {
            strHtml = buildPage("ReplyResend", dtReplyResend);
        }
    }
    /// <summary>
    /// This is used to construct a HTML page with the data from a datatable.
    /// </summary>
    public string buildPage(string strPageTitle, DataTable myDT)
    {
        // Renders myDT as a standalone HTML page: the title, one header row taken from the column
        // names, then one row per DataRow with every value written through ToString. Both the
        // conversation and the leave-details tables use it, so renaming a column in a caller
        // changes the heading in the mail.
        StringBuilder sb = new StringBuilder();
        sb.Append("<html>");
        sb.Append("<head>");
        sb.Append("<title>");
        sb.Append(strPageTitle);
        sb.Append("</title>");
        sb.Append("<style type='text/css'>");
        sb.Append(".Header {color: #FFFFFF; font-family: Arial;font-size: x-small;font-weight: bold;}");
        sb.Append(".rows {font-family: Arial; font-size: x-small;background-color:#FFE3B9}");
        sb.Append(".rowsNew {font-family: Arial; font-size: x-small;background-color:#FFEED5}");
        sb.Append("</style>");
        sb.Append("</head>");
        sb.Append("<body>");
        sb.Append("<table border='1' cellpadding='2' style='border-collapse: collapse' bordercolor='#666666' width='700'>");
        sb.Append("  <tr bgcolor='#003466'>");
        // Headings come straight from ColumnName, which is why btnForward_Click and
        // btnApprove_Click rename columns before calling this method.
        foreach (DataColumn myColumn in myDT.Columns)
        {
            sb.Append(@"<td><span class='Header'>" + myColumn.ColumnName.ToString() + "</span></td>");
        }
        sb.Append("  </tr>");
        int i = 0;
        int j = 0;
        // A DBNull value renders as an empty cell because its ToString is "".
        foreach (DataRow myRow in myDT.Rows)
        {
            i = 0;
            if (j % 2 == 0)
            {
                sb.Append("  <tr>");
            }
            else
            {
                sb.Append("  <tr>");
            }
            foreach (DataColumn myColumn in myDT.Columns)
            {

                if (i == 2)
                {
                    sb.Append(@"<td><font face='Arial' size='2'>" + myRow[myColumn.ColumnName].ToString() + "</font></td>");
                }
                else
                {
                    sb.Append(@"<td><font face='Arial' size='2'>" + myRow[myColumn.ColumnName].ToString() + "</font></td>");
                }
                i = i + 1;

            }
            sb.Append("  </tr>");
            j = j + 1;
        }
        sb.Append("</table>");
        sb.Append("</body>");
        sb.Append("</html>");

        return sb.ToString();
    }
    /// <summary>
    /// This is used to split a semicolon separated list of mail ids.
    /// </summary>
    private string[] SplitCCTo(string CCTo)
    {
        string split = CCTo;
        string[] MailIdList = split.Split(';');
        return MailIdList;
    }

    /// <summary>
    /// This is used to send email.
    /// </summary>
    private void SendMail(int FirstLevelAuthorityId, int SecondLevelAuthorityId, string FirstLevelAuthorityEmailId, string SecondLevelAuthorityEmailId, string ApplicantEmailId, string EmployeeCodeId, string EmployeeName, string Status, string Remarks, string LeaveApplicationDate, string NoOfDays, string strLeaveType, string levelName, string ApprovalCC, string IntimationType)
    {
        // Every step runs inside one try: any failure, such as a missing mail script row, an
        // invalid address or an SMTP error, only sets checkEmail false, and the caller then
        // reports the item as saved without mail.
        try
        {
            //Generate Link for Mail
            string strPath = (Request.UrlReferrer ?? Request.Url).ToString();
            int n = strPath.LastIndexOf('/');
            strPath = strPath.Substring(0, n - 1);
            n = strPath.LastIndexOf('/');
            strPath = strPath.Substring(0, n + 1);

            string[] link = strPath.Split('/');
            string server = string.Empty;
            server = System.Configuration.ConfigurationManager.AppSettings["ServerIP"].ToString();
            strPath = strPath.Replace(link[2].ToString(), server);

            MailMessage myMessage;
            myMessage = new MailMessage();
            SmtpClient smtpClient = new SmtpClient();
            System.Net.Mime.ContentType contentTypeTextPlain = new System.Net.Mime.ContentType("text/plain");
            System.Net.Mime.ContentType contentTypeTextHtml = new System.Net.Mime.ContentType("text/html");
            AlternateView textPlainView = null;
            AlternateView textHtmlView = null;


            string strScript;
            DataTable dtMailScripts = new DataTable();
            // Requires SanctionViewDetails to have stored the employee code in ViewState for this
            // application; a missing entry throws and is caught below.
            string strEmpCodeId = ViewState["Employee_code_Id"].ToString();

            string strconaim;

            #region ------MailContenet

            // Cross-date applications use a different mail script whose template has two month
            // placeholders; the first row of GetEmailScripts is assumed to exist.
            if (strCrossDate == "Yes")
            {
                strconaim = "Forwarded CrossDate Leave Application Sanction";

            }
            else
            {
                strconaim = "Forwarded Leave Application Sanction";
            }
            #endregion

            dtMailScripts = objLeaveApplicationEventData.GetEmailScripts(strconaim);
            strScript = dtMailScripts.Rows[0]["ScriptText"].ToString();

            // The configured FromId is the default sender; the branches below may replace it.
            myMessage.From = new MailAddress(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
            int loginUser = 0;
            string FirstLevelAuthEmailId = string.Empty;
            loginUser = Convert.ToInt32(Session["EmpAutoId"]);
            // The sender and recipients depend on who is logged in. The callers pass the reporting
            // person as the first level and the sanction authority as the second. The second-level
            // test comes first, so when one person holds both roles, this branch applies: the mail
            // goes from the sanction authority to the applicant, with the reporting person in CC.
            if (loginUser == SecondLevelAuthorityId)
            {
                if (Status == "Pending")
                {
                    myMessage.From = new MailAddress(SecondLevelAuthorityEmailId);
                    myMessage.To.Add(new MailAddress(ApplicantEmailId));
                    FirstLevelAuthEmailId = FirstLevelAuthorityEmailId;
                }
                else if (Status == "Rejected")
                {
                    myMessage.From = new MailAddress(SecondLevelAuthorityEmailId);
                    myMessage.To.Add(new MailAddress(ApplicantEmailId));
                    FirstLevelAuthEmailId = FirstLevelAuthorityEmailId;
                }
                else if (Status == "Approved")
                {
                    myMessage.From = new MailAddress(SecondLevelAuthorityEmailId);
                    myMessage.To.Add(new MailAddress(ApplicantEmailId));
                    FirstLevelAuthEmailId = FirstLevelAuthorityEmailId;
                }
                else if (Status == "Resend")
                {
                    myMessage.From = new MailAddress(SecondLevelAuthorityEmailId);
                    myMessage.To.Add(new MailAddress(ApplicantEmailId));
                    FirstLevelAuthEmailId = FirstLevelAuthorityEmailId;
                }
                else if (Status == "Forwarded")
                {
                    myMessage.From = new MailAddress(SecondLevelAuthorityEmailId);
                    myMessage.To.Add(new MailAddress(ApplicantEmailId));
                    FirstLevelAuthEmailId = FirstLevelAuthorityEmailId;
                }
            }
            else if (loginUser == FirstLevelAuthorityId)
            {
                if (Status == "Forwarded")
                {
                    myMessage.From = new MailAddress(FirstLevelAuthorityEmailId);
                    myMessage.To.Add(new MailAddress(SecondLevelAuthorityEmailId));
                    FirstLevelAuthEmailId = ApplicantEmailId;
                }
                else if (Status == "Resend")
                {
                    myMessage.From = new MailAddress(FirstLevelAuthorityEmailId);
                    myMessage.To.Add(new MailAddress(ApplicantEmailId));
                }
                else if (Status == "Rejected")
                {
                    myMessage.From = new MailAddress(FirstLevelAuthorityEmailId);
                    myMessage.To.Add(new MailAddress(ApplicantEmailId));
                }
            }
            else
            {
                // Neither authority logged in, as for a special-rights user: the recipients follow
                // the status, and several CC addresses are joined with ';' so SplitCCTo can
                // separate them later.
                if (Status == "Pending" || Status == "Rejected")
                {
                    myMessage.To.Add(new MailAddress(ApplicantEmailId));
                    FirstLevelAuthEmailId = FirstLevelAuthorityEmailId;
                }
                else if (Status == "Forwarded")
                {
                    myMessage.To.Add(new MailAddress(SecondLevelAuthorityEmailId));
                    FirstLevelAuthEmailId = FirstLevelAuthorityEmailId + ";" + ApplicantEmailId;
                }
                else if (Status == "Approved")
                {
                    myMessage.To.Add(new MailAddress(ApplicantEmailId));
                    FirstLevelAuthEmailId = SecondLevelAuthorityEmailId + ";" + FirstLevelAuthorityEmailId;
                }
                else if (Status == "Resend")
                {
                    myMessage.To.Add(new MailAddress(ApplicantEmailId));
                    FirstLevelAuthEmailId = SecondLevelAuthorityEmailId + ";" + FirstLevelAuthorityEmailId;
                }
                // The sender is the logged-in user's address when it is non-empty, otherwise the
                // configured FromId.
                if (Session["loginEmailId"].ToString() != string.Empty && Session["loginEmailId"] != null)
                {
                    myMessage.From = new MailAddress(Session["loginEmailId"].ToString());
                }
                else
                {
                    myMessage.From = new MailAddress(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
                }
            }

            // Approved mail also copies the CC group for the applicant's level and designation.
            // These come from Session["dtSanctionView"], which btnApprove_Click sets before
            // calling; "O" is passed through as given.
            if (Status == "Approved")
            {
                DataSet dsCCGroupForwarded = new DataSet();
                dtSanctionView = (DataTable)Session["dtSanctionView"];
                dsCCGroupForwarded = objCCGroup.GetCCEmailIds(Convert.ToInt16(dtSanctionView.Rows[0]["levelid"].ToString()), Convert.ToInt16(dtSanctionView.Rows[0]["DesignationID"].ToString()), "O");

                if (dsCCGroupForwarded != null)
                {
                    if (dsCCGroupForwarded.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dtCCGroup in dsCCGroupForwarded.Tables[0].Rows)
                        {
                            System.Net.Mail.MailAddressCollection cc = myMessage.CC;
                            if (dtCCGroup["EmailId"].ToString() != string.Empty)
                            {
                                System.Net.Mail.MailAddress cc1 = new System.Net.Mail.MailAddress(dtCCGroup["EmailId"].ToString());
                                cc.Add(cc1);
                            }
                        }
                    }
                }
            }

            string strCcLastThreeMonths = string.Empty;

            // The first cell of the first row of GetPreviousLeaveDetails, called with 0, the
            // employee code and "M", fills <<divLeaveThread>>; no rows leaves it empty.
            if (Convert.ToString(strEmpCodeId) != string.Empty)
            {
                DataSet dsPreviousLeaveDetails = objLeaveApplicationEventData.GetPreviousLeaveDetails(Convert.ToInt16(0), strEmpCodeId, "M");
                if (dsPreviousLeaveDetails.Tables.Count > 0)
                {
                    strCcLastThreeMonths = dsPreviousLeaveDetails.Tables[0].Rows.Count > 0 ? Convert.ToString(dsPreviousLeaveDetails.Tables[0].Rows[0][0]) : string.Empty;
                }
            }
            // Adds the CC addresses chosen above, one per ';' entry.
            if (FirstLevelAuthEmailId != string.Empty)
            {
                string[] MailIdList = SplitCCTo(FirstLevelAuthEmailId);
                System.Net.Mail.MailAddressCollection cc = myMessage.CC;
                for (int i = 0; i < MailIdList.Length; i++)
                {
                    System.Net.Mail.MailAddress cc1 = new System.Net.Mail.MailAddress(MailIdList[i]);
                    cc.Add(cc1);
                }
            }

            // Extra To and CC addresses typed into the approval boxes, also ';'-separated, are
            // added on top of the automatic ones.
            string strApprovalTO = txtApprovalTO.Text;
            string strApprovalCC = txtApprovalCC.Text;

            if (strApprovalTO != string.Empty)
            {
                string[] MailIdList = SplitCCTo(strApprovalTO);
                System.Net.Mail.MailAddressCollection to = myMessage.To;
                for (int i = 0; i < MailIdList.Length; i++)
                {
                    System.Net.Mail.MailAddress cc1 = new System.Net.Mail.MailAddress(MailIdList[i]);
                    to.Add(cc1);
                }
            }

            if (strApprovalCC != string.Empty)
            {
                string[] MailIdList = SplitCCTo(strApprovalCC);
                System.Net.Mail.MailAddressCollection cc = myMessage.CC;
                for (int i = 0; i < MailIdList.Length; i++)
                {
                    System.Net.Mail.MailAddress cc1 = new System.Net.Mail.MailAddress(MailIdList[i]);
                    cc.Add(cc1);
                }
            }

            Hashtable htTo = new Hashtable();
            Hashtable htCC = new Hashtable();

            // Removes duplicates. ContainsValue uses MailAddress equality, so repeated addresses
            // collapse, and an address already in To is dropped from CC. For example, To
            // {applicant} with CC {applicant, reporting} leaves CC {reporting}. Re-adding follows
            // Hashtable enumeration order, which need not match the original order.
            int cnt = 0;
            int cntCC = 0;
            //To
            foreach (System.Net.Mail.MailAddress ToMail in myMessage.To)
            {
                if (!htTo.ContainsValue(ToMail))
                {
                    htTo.Add(cnt++, ToMail);
                }
            }
            //CC
            foreach (System.Net.Mail.MailAddress ToMail in myMessage.CC)
            {
                if (!htCC.ContainsValue(ToMail))
                {
                    if (!htTo.ContainsValue(ToMail))
                    {
                        htCC.Add(cntCC++, ToMail);
                    }
                }
            }

            myMessage.To.Clear();
            myMessage.CC.Clear();

            foreach (DictionaryEntry Add in htTo)
            {
                // Each kept address is re-added from its string form after the collections are
                // cleared.
                myMessage.To.Add(Add.Value.ToString());
            }

            foreach (DictionaryEntry Add in htCC)
            {
                myMessage.CC.Add(Add.Value.ToString());
            }

            // Only "P" is expanded, to "Planned"; any other intimation code appears in the subject
            // unchanged.
            if (IntimationType == "P")
            {
                IntimationType = "Planned";
            }

            // The subject reads, for example, "TimeCheck : <level> | <name> - <code> | Leave  -
            // Forwarded | Planned".
            myMessage.Subject = "TimeCheck : " + levelName + " | " + EmployeeName + " - " + strEmpCodeId + " | Leave  - " + Status + " | " + IntimationType ;
            // Each <<placeholder>> in the script is replaced with a localized label or a value; a
            // placeholder missing from the template is skipped without error.
            myMessage.Body = strScript.Replace("<<lblLeaveApplicationForm>>", rm.GetString("email_LeaveApplicationForm", ci));
            myMessage.Body = myMessage.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            myMessage.Body = myMessage.Body.Replace("<<EmployeeId>>", strEmpCodeId);
            myMessage.Body = myMessage.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            myMessage.Body = myMessage.Body.Replace("<<EmployeeName>>", EmployeeName);
            myMessage.Body = myMessage.Body.Replace("<<lblDepartment>>", "Department");
            myMessage.Body = myMessage.Body.Replace("<<Department>>", levelName);
            // Single-month templates get one availed-days pair; cross-date templates get the
            // first- and second-month pairs.
            if (strCrossDate != "Yes")
            {
                myMessage.Body = myMessage.Body.Replace("<<NoOfLeaveAvailedMonth>>", strLeaveavailedinFirstMonth);
                myMessage.Body = myMessage.Body.Replace("<<lblNoOfLeaveAvailedMonth>>", "Leave availed in " + strLeaveavailedinFirstMonthName);
            }
            else
            {
                myMessage.Body = myMessage.Body.Replace("<<NoOfLeaveAvailedInFirstMonth>>", strLeaveavailedinFirstMonth);
                myMessage.Body = myMessage.Body.Replace("<<lblNoOfLeaveAvailedinFirstMonth>>", "Leave availed in " + strLeaveavailedinFirstMonthName);
                myMessage.Body = myMessage.Body.Replace("<<NoOfLeaveAvailedinsecondMonth>>", strLeaveavailedinSecondMonth);
                myMessage.Body = myMessage.Body.Replace("<<lblNoOfLeaveAvailedinsecondMonth>>", "Leave availed in " + strLeaveavailedinSecondMonthName);
            }
            myMessage.Body = myMessage.Body.Replace("<<lblApplicationDate>>", rm.GetString("email_LeaveApplicationDate", ci));
            // The application date string is parsed with the current culture and re-formatted with
            // the session date format.
            DateTime dt = Convert.ToDateTime(LeaveApplicationDate);
            myMessage.Body = myMessage.Body.Replace("<<ApplicationDate>>", dt.ToString(Session["MDateFormat"].ToString()));
            myMessage.Body = myMessage.Body.Replace("<<lblLeaveType>>", rm.GetString("lbl_leavetype", ci));
            myMessage.Body = myMessage.Body.Replace("<<LeaveType>>", strLeaveType);
            myMessage.Body = myMessage.Body.Replace("<<lblLeaveDate>>", rm.GetString("email_LeaveDate", ci));
            myMessage.Body = myMessage.Body.Replace("<<lblFromDate>>", rm.GetString("email_FromDate", ci));
            myMessage.Body = myMessage.Body.Replace("<<lblToDate>>", rm.GetString("email_ToDate", ci));
            myMessage.Body = myMessage.Body.Replace("<<lblSession>>", rm.GetString("email_Session", ci));
            myMessage.Body = myMessage.Body.Replace("<<lblFromSession>>", rm.GetString("email_FromDate", ci));
            myMessage.Body = myMessage.Body.Replace("<<lblToSession>>", rm.GetString("email_ToDate", ci));
            myMessage.Body = myMessage.Body.Replace("<<lblNumberDaysApplied>>", rm.GetString("email_NumberOfDaysApplied", ci));
            myMessage.Body = myMessage.Body.Replace("<<NumberDaysApplied>>", NoOfDays);
            myMessage.Body = myMessage.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            myMessage.Body = myMessage.Body.Replace("<<Status>>", Status);
            myMessage.Body = myMessage.Body.Replace("<<lblReason>>", "Reason");
            // ViewState["vwReason"] must be set by the caller; btnForward_Click and
            // btnApprove_Click set it from the application's Reason.
            myMessage.Body = myMessage.Body.Replace("<<Reason>>", ViewState["vwReason"].ToString());
            myMessage.Body = myMessage.Body.Replace("<<divMailLeaveThread>>", strHtmlLeaveDetails);
            myMessage.Body = myMessage.Body.Replace("<<divLeaveThread>>", strCcLastThreeMonths);
            myMessage.Body = myMessage.Body.Replace("<<divMailThread>>", strHtml);
            // Only Forwarded mail keeps an approval link, pointing at the modify page with this
            // application id, LevelId "1" and empty filters. For other statuses the exact anchor
            // markup is removed, so a template whose anchor differs even in spacing keeps its
            // placeholder link.
            if (Status == "Forwarded")
            {
                string strForwardedLink = "1";

                myMessage.Body = myMessage.Body.Replace("<<LinkData>>", server + "Transactions/TA_UI_Transactions_LeaveSanctionModify_Angler.aspx?LeaveApplication_Id="
                    + LeaveApplication_Id.ToString() + "&LevelId=" + strForwardedLink + "&ApprovalType=Leave&Status=All&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Angler=1");
            }
            else
            {
                string strLink = "<font face=\"Arial\" size=\"2\"><a href=\"<<LinkData>>\">Click here for approval</a></font>";
                myMessage.Body = myMessage.Body.Replace(strLink, string.Empty);
            }

            // Delivery goes through cls_Common.SendMail; an exception from it lands in the catch
            // below like any other failure.
            objcls_Common.SendMail(myMessage);
        }
        catch
        {
            checkEmail = false;
        }


    }

    /// <summary>
    /// This is used to Sort the Grid values in Ascending / Descending Order
    /// </summary>
    /// <param name="Sort Column , Sort Order 1 / Sort Order 2"></param>
    public void SortGrid(string SortColumn, string SortOrder)
    {
        // Re-sorts the table saved in ViewState by bindLeaveSanctionDetails without querying
        // again; for example, "Status" with "Desc" gives the sort "Status Desc".
        DataTable dtData = new DataTable();
        DataView dvData = new DataView();

        dtData = (DataTable)ViewState["DataLeaveSanction"];

        dvData.Table = dtData;
        dvData.Sort = SortColumn + " " + SortOrder;


        gdLeaveSanctionView.DataSource = dvData;
        gdLeaveSanctionView.DataBind();
    }
    /// <summary>
    /// Handler that fills the grid's empty-data label with the localized "no records found" text.
    /// </summary>
    public void GetEmptyText(object sender, EventArgs e)
    {
        Label lblNoRecordsFound = (Label)sender;
        lblNoRecordsFound.Text = rm.GetString("Alert_Norecordsfound", ci);

    }

    /// <summary>
    /// This is used to load the Strings to the page in selected language.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        // Grid captions are set by column index: index 0 is the selection column, and indexes 1 to
        // 5 are name, application date, duration, leave type and status. Reordering the columns in
        // the markup moves these captions.
        lbl_Header.Text = rm.GetString("Menu_Transactions_LeaveSanction", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        gdLeaveSanctionView.Columns[1].Caption = rm.GetString("email_EmployeeName", ci);//EmployeeName,Date,Days, Status
        gdLeaveSanctionView.Columns[2].Caption = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        gdLeaveSanctionView.Columns[3].Caption = rm.GetString("Report_Duration", ci);
        gdLeaveSanctionView.Columns[4].Caption = rm.GetString("Type_Of_Leave", ci);
        gdLeaveSanctionView.Columns[4].CellStyle.ForeColor = System.Drawing.ColorTranslator.FromHtml("#5D5D5D");
        gdLeaveSanctionView.Columns[5].Caption = rm.GetString("email_Status", ci);



        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btnForward.Text = "&nbsp;&nbsp;" + rm.GetString("Sanction_Forward", ci);
        btnApprove.Text = "&nbsp;&nbsp;" + rm.GetString("Sanction_Approve", ci);

    }
    /// <summary>
    /// Exact, case-sensitive English month names map to 1 to 12; anything else, including
    /// abbreviations or other languages, returns 0.
    /// </summary>
    public int MonthValue(string monthName)
    {

        if (monthName == "January") return 1;

        if (monthName == "February") return 2;

        if (monthName == "March") return 3;

        if (monthName == "April") return 4;

        if (monthName == "May") return 5;

        if (monthName == "June") return 6;

        if (monthName == "July") return 7;

        if (monthName == "August") return 8;

        if (monthName == "September") return 9;

        if (monthName == "October") return 10;

        if (monthName == "November") return 11;

        if (monthName == "December") return 12;

        return 0;
    }

    /// <summary>
    /// Checks the view right for the given page id and the user's group; Response.Redirect ends the
    /// response, so Page_Load stops here for a user without rights.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(260, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
        else
        {
        }

    }
    /// <summary>
    /// Super admins and users with special rights get the unscoped query; everyone else gets only
    /// the applications routed to their EmpAutoId. Both read the status from Session, not from the
    /// Status field.
    /// </summary>
    public void bindLeaveSanctionDetails()
    {
        //if user is super admin
        if (Session["UserGroupName"].ToString() == "SuperAdmin" || Session["HasSpecialRights"].ToString() == "True")
        {
            dtLeaveTransactionView = objLeaveApplicationEventData.GetLeaveSanctionDetailsForSuperAdmin(LevelId,
                                                                                      Session["LeaveSanctionStatus"].ToString(),
                                                                                       From_Date,
                                                                                      To_Date,
                                                                                      strSwipeCardNo,
                                                                                      strEmployeeName,
                                                                                      strEmployeeCodeId,
                                                                                      Session["UserGroupName"].ToString(), Convert.ToInt16(LevelId));
            gdLeaveSanctionView.DataSource = dtLeaveTransactionView;

            ViewState["DataLeaveSanction"] = dtLeaveTransactionView;

            // The row count in Session gives the number of applications in the current list.
            Session["TotalLeaveApplication_Id"] = dtLeaveTransactionView.Rows.Count;

            gdLeaveSanctionView.DataBind();
            // An empty result marks that no records exist; the first-load code separately hides
            // the actions when the grid has no visible rows.
            if (dtLeaveTransactionView.Rows.Count == 0)
            {
                checkRecordExists = false;
            }
        }
        else
        {
            dtLeaveTransactionView = objLeaveApplicationEventData.GetLeaveSanctionDetails(Convert.ToInt32(Session["EmpAutoId"]), Convert.ToString(LevelId), Convert.ToString(Session["LeaveSanctionStatus"]), From_Date, To_Date, strSwipeCardNo, strEmployeeName, strEmployeeCodeId, Convert.ToString(Session["UserGroupName"]), Convert.ToInt32(LevelId));
            gdLeaveSanctionView.DataSource = dtLeaveTransactionView;

            ViewState["DataLeaveSanction"] = dtLeaveTransactionView;

            Session["TotalLeaveApplication_Id"] = dtLeaveTransactionView.Rows.Count;

            gdLeaveSanctionView.DataBind();
            if (dtLeaveTransactionView.Rows.Count == 0)
            {
                checkRecordExists = false;
            }
        }
        // btnForward_Click and btnApprove_Click compare their application table's column count
        // against this grid table before trimming columns for the mail.
        Session["vSLeaveDetails"] = (DataTable)gdLeaveSanctionView.DataSource;
    }
    /// <summary>
    /// This is used to Refreh Session values.
    /// </summary>
    public void clearAllSession()
    {
        // Blanks every filter so the next visit reads the query string again; the dates become
        // null, which Page_Load treats like empty.
        Session["levelId"] = string.Empty;
        Session["LeaveSanctionStatus"] = string.Empty;
        Session["strSwipeCardNo"] = string.Empty;
        Session["strEmployeeName"] = string.Empty;
        Session["strEmployeeCodeId"] = string.Empty;
        Session["LeaveFrom_Date"] = null;
        Session["LeaveTo_Date"] = null;
    }
    /// <summary>
    /// Copies the employee code, the status at load and the borrow flag from the first row of the
    /// dtSanctionView field already in memory.
    /// </summary>
    private void SanctionViewDetails()
    {
        ViewState["Employee_code_Id"] = dtSanctionView.Rows[0]["Employee_code_Id"].ToString();
        ViewState["StatusOnLoad"] = dtSanctionView.Rows[0]["Status"].ToString();
        ViewState["StatusBorrow"] = dtSanctionView.Rows[0]["IsBorrow"].ToString();

    }
    /// <summary>
    /// Reloads the application and caches in ViewState what later steps need: the employee code for
    /// the mails, the status at load and the borrow flag for the borrow checks, and the leave type
    /// name for the applicant mail. It assumes at least one row.
    /// </summary>
    private void SanctionViewDetails(int LeaveApplication_Id)
    {
        dtSanctionView = objLeaveApplicationEventData.GetLeaveApplicationByLeaveApplicationId(LeaveApplication_Id);
        ViewState["Employee_code_Id"] = dtSanctionView.Rows[0]["Employee_code_Id"].ToString();
        ViewState["StatusOnLoad"] = dtSanctionView.Rows[0]["Status"].ToString();
        ViewState["StatusBorrow"] = dtSanctionView.Rows[0]["IsBorrow"].ToString();
        ViewState["LeaveType"] = dtSanctionView.Rows[0]["LeaveType"].ToString();

    }
    /// <summary>
    /// Sends the "approved" notice used by btnSave_Click. When sending fails, it records the mail
    /// in the email trigger table instead and marks checkEmail false.
    /// </summary>
    private void SendMailToApplicant(string EmployeeEamilId, string strEmailIdReportingTo,
                                    string strEmailIdSanctionAuthority, string EmployeeName,
                                    string Status, string Remarks, string LeaveApplicationDate, string NoOfDays, string strLeaveType, string FromDate, string Todate
                                    , string FromSession, string ToSession)
    {
        MailMessage myMessage;
        myMessage = new MailMessage();
        SmtpClient smtpClient = new SmtpClient();
        System.Net.Mime.ContentType contentTypeTextPlain = new System.Net.Mime.ContentType("text/plain");
        System.Net.Mime.ContentType contentTypeTextHtml = new System.Net.Mime.ContentType("text/html");
        AlternateView textPlainView = null;//Convert to normal text to read quickly
        AlternateView textHtmlView = null;//Convert to HTML to read better
        string strScript;
        DataTable dtMailScripts = new DataTable();
        string from = string.Empty;
        try
        {
            // Localizes the leave type name. "Restricted Holiday" and "Comp Off" must match
            // exactly. Otherwise a name containing "LOP" has that part replaced, "ESI" must match
            // exactly, and a name containing "Leave" has that word replaced. The LOP test runs
            // first, so "LOP Leave" only has "LOP" translated.
            switch (strLeaveType)
            {
                case "Restricted Holiday":
                    strLeaveType = rm.GetString("Holiday_RestrictedHoliday", ci);
                    break;
                case "Comp Off":
                    strLeaveType = rm.GetString("Caption_CompOff", ci);
                    break;
                default:
                    if (strLeaveType.Contains("LOP"))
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
                    break;

            }
            #region ------MailContenet

            // Always uses the reporting-person sanction script, whatever the status.
            string strconaim = "Leave Application Sanction By Reporting to Person";

            #endregion



            dtMailScripts = objLeaveApplicationEventData.GetEmailScripts(strconaim);
            strScript = dtMailScripts.Rows[0]["ScriptText"].ToString();

            string EmployeeCodeId = ViewState["Employee_code_Id"].ToString();

            // The logged-in user's address is the sender when present, otherwise the configured
            // FromId; `from` keeps the same value for the trigger record in the catch.
            if (Session["loginEmailId"] != null && Session["loginEmailId"].ToString() != string.Empty)
            {
                myMessage.From = new MailAddress(Convert.ToString(Session["loginEmailId"]));
                from = Convert.ToString(Session["loginEmailId"]);
            }
            else
            {
                myMessage.From = new MailAddress(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
                from = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
            }

            // Recipients for a non-Forwarded status. If the two authority addresses differ and the
            // user is the sanction authority, the mail goes To the applicant with the reporting
            // person in CC. If the user is the reporting person, it goes only To the applicant. If
            // the user matches neither address, no recipient is added. With equal addresses or no
            // login address, only the applicant is added. Forwarded never adds a recipient.
            if (Session["loginEmailId"] != null && Session["loginEmailId"].ToString() != string.Empty)
            {
                if (strEmailIdSanctionAuthority != strEmailIdReportingTo)
                {
                    if (Status != "Forwarded")
                    {
                        if (Session["loginEmailId"].ToString() == strEmailIdSanctionAuthority)
                        {
                            if (EmployeeEamilId != string.Empty)
                            {
                                myMessage.To.Add(new MailAddress(EmployeeEamilId));
                            }
                            if (strEmailIdReportingTo != string.Empty)
                            {
                                myMessage.CC.Add(new MailAddress(strEmailIdReportingTo));
                            }
                        }
                        if (Session["loginEmailId"].ToString() == strEmailIdReportingTo)
                        {
                            if (EmployeeEamilId != string.Empty)
                            {
                                myMessage.To.Add(new MailAddress(EmployeeEamilId));
                            }
                        }
                    }
                }
                else
                {
                    if (Status != "Forwarded")
                    {
                        if (EmployeeEamilId != string.Empty)
                        {
                            myMessage.To.Add(new MailAddress(EmployeeEamilId));
                        }
                    }
                }

            }
            else
            {
                if (Status != "Forwarded")
                {
                    if (EmployeeEamilId != string.Empty)
                    {
                        myMessage.To.Add(new MailAddress(EmployeeEamilId));
                    }
                }
            }
            // The status text is always replaced with the localized approved label, so the subject
            // and body say approved whatever the caller passed.
            Status = rm.GetString("btn_Approved", ci);
            myMessage.Subject = rm.GetString("email_YourLeaveApplicationFor", ci) + " -  | " + Status;
            myMessage.Body = strScript.Replace("<<lblLeaveApplicationForm>>", rm.GetString("email_LeaveApplicationForm", ci));
            myMessage.Body = myMessage.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            myMessage.Body = myMessage.Body.Replace("<<EmployeeId>>", EmployeeCodeId);
            myMessage.Body = myMessage.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            myMessage.Body = myMessage.Body.Replace("<<EmployeeName>>", EmployeeName);
            myMessage.Body = myMessage.Body.Replace("<<lblApplicationDate>>", rm.GetString("email_LeaveApplicationDate", ci));
            // The application date goes in as the caller formatted it; btnSave_Click passes it
            // already in the session date format.
            myMessage.Body = myMessage.Body.Replace("<<ApplicationDate>>", LeaveApplicationDate);
            myMessage.Body = myMessage.Body.Replace("<<lblLeaveType>>", rm.GetString("lbl_leavetype", ci));
            myMessage.Body = myMessage.Body.Replace("<<LeaveType>>", strLeaveType);
            myMessage.Body = myMessage.Body.Replace("<<lblLeaveDate>>", rm.GetString("email_LeaveDate", ci));
            myMessage.Body = myMessage.Body.Replace("<<lblFromDate>>", rm.GetString("email_FromDate", ci));
            myMessage.Body = myMessage.Body.Replace("<<FromDate>>", FromDate);
            myMessage.Body = myMessage.Body.Replace("<<lblToDate>>", rm.GetString("email_ToDate", ci));
            myMessage.Body = myMessage.Body.Replace("<<ToDate>>", Todate);
            myMessage.Body = myMessage.Body.Replace("<<lblSession>>", rm.GetString("email_Session", ci));
            myMessage.Body = myMessage.Body.Replace("<<FromSession>>", FromSession);
            myMessage.Body = myMessage.Body.Replace("<<lblFromSession>>", rm.GetString("email_FromDate", ci));
            myMessage.Body = myMessage.Body.Replace("<<ToSession>>", ToSession);
            myMessage.Body = myMessage.Body.Replace("<<lblToSession>>", rm.GetString("email_ToDate", ci));
            myMessage.Body = myMessage.Body.Replace("<<lblNumberDaysApplied>>", rm.GetString("email_NumberOfDaysApplied", ci));
            myMessage.Body = myMessage.Body.Replace("<<NumberDaysApplied>>", NoOfDays);
            myMessage.Body = myMessage.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            myMessage.Body = myMessage.Body.Replace("<<Status>>", Status);
            myMessage.Body = myMessage.Body.Replace("<<lblReason>>", "Reason");
            myMessage.Body = myMessage.Body.Replace("<<lblRemarks>>", rm.GetString("email_Remarks", ci));
            myMessage.Body = myMessage.Body.Replace("<<Remarks>>", Remarks);
            // The body is attached as an HTML alternate view. The parameterless SmtpClient reads
            // its host and credentials from the application's mail configuration.
            textHtmlView = AlternateView.CreateAlternateViewFromString(myMessage.Body, contentTypeTextHtml);
            myMessage.AlternateViews.Add(textHtmlView);
            smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
            smtpClient.Send(myMessage);
        }
        catch
        {
            // On any failure, the mail is stored for later delivery with its sender, the
            // applicant, the reporting person, a subject with both leave dates in short date form,
            // and the body built so far. The status in that subject is localized only if the
            // failure came after it was replaced above.
            checkEmail = false;
            objLeaveApplicationEventData.InsertLeaveApplicationDetailsInEmailTrigger(
                                                                                       LeaveApplication_Id,
                                                                                        from,
                                                                                        EmployeeEamilId,
                                                                                        strEmailIdReportingTo,
                                                                                        rm.GetString("email_YourLeaveApplicationFor", ci) + " - " + Convert.ToDateTime(FromDate).ToShortDateString() + " - " + Convert.ToDateTime(Todate).ToShortDateString()+ " | " + Status,

                                                                                        myMessage.Body.ToString(),
                                                                                        "", "LeaveSanction");
        }
    }


    /// <summary>
    /// Splits on commas and copies each piece. For example, "12,15" gives ["12","15"], while
    /// "12,15," gives a trailing "" entry, which Convert.ToInt32 in btnSave_Click rejects with a
    /// FormatException.
    /// </summary>
    private string[] commaStringToArray(string strComma)
    {
        int i;
        string[] txt = strComma.Split(',');
        string[] strArray = new string[txt.Length];
        for (i = 0; i < txt.Length; i++)
            strArray[i] = Convert.ToString(txt[i]);

        return strArray;
    }

    /// <summary>
    /// Bulk sanction by the logged-in user: each selected application gets its next status, balance
    /// updates and an approval mail to the applicant.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {

      
        // hdnSelectRow holds the selected application ids as a comma-separated list; an empty
        // value shows the "select an application" alert instead.
        if (hdnSelectRow.Value != string.Empty && (hdnSelectRow.Value) != null)
        {
            string[] txt = commaStringToArray(hdnSelectRow.Value);
            DataTable dtTemp = (DataTable)Session["LeaveChecked"];


            for (int cnt = 0; cnt < txt.Length; cnt++)
            {
                string vsIntimationType = string.Empty;
                // The field is set for each id, so later calls that read LeaveApplication_Id act
                // on this application.
                LeaveApplication_Id = Convert.ToInt32(txt[cnt]);
                dtSanctionView = objLeaveApplicationEventData.GetLeaveApplicationByLeaveApplicationId(LeaveApplication_Id);
                // Caches the employee code, status at load, borrow flag and leave type in
                // ViewState; the borrow checks and SendMailToApplicant read them.
                SanctionViewDetails(LeaveApplication_Id);

                EmployeeName = dtSanctionView.Rows[0]["Employee_FirstName"].ToString();
                Employee_Id = Convert.ToInt32(dtSanctionView.Rows[0]["Employee_Id"]);
                Employee_Code_Id = Convert.ToString(dtSanctionView.Rows[0]["Employee_Code_Id"]);

                EmployeeEamilId = dtSanctionView.Rows[0]["EmailId"].ToString();

                // The application date is formatted with the session format here, before it goes
                // into the mail.
                strLeaveApplicationDate = DateTime.Parse(dtSanctionView.Rows[0]["Leave_ApplicationDate"].ToString()).ToString(Session["MDateFormat"].ToString());
                strNoOfDays = dtSanctionView.Rows[0]["NumberOfDays"].ToString();
                Leave_FromDate = dtSanctionView.Rows[0]["Leave_FromDate"].ToString();
                Leave_ToDate = dtSanctionView.Rows[0]["Leave_ToDate"].ToString();
                ViewState["LevelName"] = dtSanctionView.Rows[0]["LevelName"].ToString();
                Status = dtSanctionView.Rows[0]["Status"].ToString();
                string vsTypeOfLeave = dtSanctionView.Rows[0]["Type"].ToString();

                int vsYearSettings_Id = Convert.ToInt16(dtSanctionView.Rows[0]["YearSettings_Id"]);
                vsIntimationType = dtSanctionView.Rows[0]["IntimationType"].ToString();

                string vsFromDate = DateTime.Parse(dtSanctionView.Rows[0]["Leave_FromDate"].ToString()).ToString(Session["MDateFormat"].ToString());
                string vsToDate = DateTime.Parse(dtSanctionView.Rows[0]["Leave_ToDate"].ToString()).ToString(Session["MDateFormat"].ToString());
                string vsCheckCurrentDate = System.DateTime.Now.ToString(Session["MDateFormat"].ToString());

                // Dates are formatted with the session format and parsed back, which compares
                // whole days. A planned ("P") leave starting or ending before today is refused for
                // non-super-admin users without the past-entry right. The return stops the loop,
                // and applications earlier in the list stay updated.
                if (Convert.ToDateTime(vsFromDate) < Convert.ToDateTime(vsCheckCurrentDate) || Convert.ToDateTime(vsToDate) < Convert.ToDateTime(vsCheckCurrentDate))
                {
                    if (Session["UserGroupName"].ToString() != "SuperAdmin" && Session["AllowLeaveApprovalPastEntry"].ToString() != "True" && vsIntimationType == "P")
                    {
                        if (Status == "Pending" || Status == "Approved" || Status == "Forwarded")
                        {
                            base.Message("Leave Approvals should not be done for past days");
                            return;
                        }
                    }
                }

                // Next status for a non-super-admin: the same person as both reporting person and
                // sanction authority, or as the sanction authority alone, gives Approved; the
                // reporting person alone gives Forwarded; no match keeps the stored status. A
                // super admin moves one step, Forwarded to Approved and Pending to Forwarded.
                // Forwarded is tested first, so a Pending application does not jump straight to
                // Approved.
                ds_ReportingToSanctionAuthorityList = objLeaveApplicationEventData.SelectReportingToSanctionAuthority(LeaveApplication_Id);

                //Approval For Super Admin
                if (Session["UserGroupName"].ToString() != "SuperAdmin")
                {
                    if (ds_ReportingToSanctionAuthorityList.Tables.Count > 0)
                    {
                        if (ds_ReportingToSanctionAuthorityList.Tables[0].Rows.Count > 0)
                        {
                            if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"])
                                && Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                            {
                                Status = "Approved";
                            }
                            else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]))
                            {
                                Status = "Forwarded";
                            }
                            else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                            {
                                Status = "Approved";
                            }
                        }
                    }

                }
                else
                {

                    if (Status == "Forwarded")
                    {
                        Status = "Approved";
                    }
                    if (Status == "Pending")
                    {
                        Status = "Forwarded";
                    }
                }

                NumberOfDays = Convert.ToDouble(dtSanctionView.Rows[0]["NumberOfDays"]);
                LeaveTypeId = Convert.ToInt32(dtSanctionView.Rows[0]["LeaveType_id"]);
                Boolean boolLeaveFlag = true;
                int boolLeaveExistsInCurrentYear = 0;
                try
                {
                    // Balances change only for the "Leave" type. A non-borrowed leave that becomes
                    // Approved updates the year closure with "A". A borrowed leave whose status
                    // changed to Approved is skipped with a message if current-year applications
                    // already exist for those dates or if current-year quota remains; otherwise it
                    // updates with "AB".
                    if (vsTypeOfLeave == "Leave")
                    {
                        if (ViewState["StatusBorrow"].ToString() == "False")
                        {
                            if (Status == "Approved")
                            {
                                objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(NumberOfDays, LeaveTypeId, Employee_Id, "A", Convert.ToInt32(Session["EmpAutoId"]), vsYearSettings_Id);
                            }
                        }

                        if (ViewState["StatusBorrow"].ToString() == "True")
                        {
                            DataSet ds = new DataSet();
                            double vsRemainingLeaves = 0;

                            if (ViewState["StatusOnLoad"].ToString() != Status)
                            {
                                if (Status == "Approved")
                                {
                                    boolLeaveExistsInCurrentYear = objLeaveApplicationEventData.CheckLeaveExistsBeforeBorrow(Leave_FromDate, Leave_ToDate, LeaveTypeId, Employee_Id);
                                    if (boolLeaveExistsInCurrentYear > 0)
                                    {
                                        boolLeaveFlag = false;
                                        base.Message(rm.GetString("Msg_Alreadycurrentyearleaveapplicationsareavailabletoapprovereject", ci));
                                        // continue skips the sanction update and the mail for this
                                        // application only; the remaining ids are still processed.
                                        continue;
                                    }

                                    ds = objLeaveApplicationEventData.GetRemainingNumberOfLeaves(Employee_Id, LeaveTypeId);
                                    ds.Tables[0].TableName = "Details";
                                    if (ds.Tables.Count > 0)
                                    {
                                        if (ds.Tables[0].Rows.Count > 0)
                                        {
                                            vsRemainingLeaves = Convert.ToDouble(ds.Tables["Details"].Rows[0]["RemainingNoOfLeaves"]);
                                        }
                                    }
                                    if (vsRemainingLeaves > 0)
                                    {
                                        boolLeaveFlag = false;
                                        base.Message(rm.GetString("Msg_Currentyearquotaavailableforthisleavetype", ci));
                                        continue;
                                    }

                                   
                                    objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(NumberOfDays, LeaveTypeId, Employee_Id, "AB", Convert.ToInt32(Session["EmpAutoId"]), vsYearSettings_Id);
                                }
                            }
                            
                        }
                    }
                    if (boolLeaveFlag == true)
                    {
                        // The sanction is saved with the fixed remark "Ok".
                        objLeaveApplicationEventData.UpdateLeaveApplicationSanction(LeaveApplication_Id, Status, "Ok", Convert.ToInt32(Session["EmpAutoId"]), vsIntimationType);
                    }

                    // The employee's processed-data flag for the leave dates is set to 0 together
                    // with the sanction.
                    objLeaveApplicationEventData.UpdateProcessedDataFlag(Employee_Id, Leave_FromDate, Leave_ToDate, 0);

                    // Cleared for each application so one employee's authority address does not
                    // carry over to the next.
                    strEmailIdSanctionAuthority = string.Empty;
                    strEmailIdReportingTo = string.Empty;
                    ds_EmailIdOfSanctionAuthority = objPermissionEventData.SelectMailIdOfSanctionAuthority(Employee_Id);
                    if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows.Count > 0)
                    {
                        if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
                        {
                            if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                            {
                                strEmailIdSanctionAuthority = ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"].ToString();
                            }
                        }
                    }
                    dsEmailIdOfReportingTo = objPermissionEventData.SelectMailIdOfReportingTo(Employee_Id);
                    if (dsEmailIdOfReportingTo.Tables[0].Rows.Count > 0)
                    {
                        if (dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
                        {
                            if (dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                            {
                                strEmailIdReportingTo = dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"].ToString();
                            }
                        }
                    }
                    // The mail is sent with "Approved" and "Ok" whatever Status was chosen above,
                    // using the raw leave dates and sessions of the first row.
                    SendMailToApplicant(EmployeeEamilId, strEmailIdReportingTo, strEmailIdSanctionAuthority, EmployeeName,
                                        "Approved", "Ok", strLeaveApplicationDate, strNoOfDays, Convert.ToString(ViewState["LeaveType"]), dtSanctionView.Rows[0]["Leave_FromDate"].ToString(), dtSanctionView.Rows[0]["Leave_ToDate"].ToString()
                                        , dtSanctionView.Rows[0]["Leave_SessionFrom"].ToString(), dtSanctionView.Rows[0]["Leave_SessionTo"].ToString());
                    // Registration keys that are already registered are ignored, so one success
                    // script is emitted for the whole batch; it alerts and goes back to the
                    // sanction list.
                    if (checkEmail)
                    {
                        string strScript = string.Empty;
                        strScript += "<script language='javascript'>";
                        strScript += "alert('" + rm.GetString("Alert_LeaveSanctionApplicationSaved", ci) + "');";
                        strScript += "location.replace('TA_UI_Transactions_LeaveSanction_Angler.aspx');";
                        strScript += "</script>";
                        Page.RegisterStartupScript("AlertPAdd9975466", strScript);
                    }
                    else
                    {
                        // Collects the codes whose mail failed, without repeats. For example,
                        // failures for E1, E2 and then E1 again give "E1,E2".
                        if (NotSendedEmployeeCodeId == "")
                        {
                            NotSendedEmployeeCodeId = Convert.ToString(Employee_Code_Id);
                        }
                        else
                        {
                            string[] MyStringArray = NotSendedEmployeeCodeId.Split(',');
                            if (MyStringArray.Length > 0)
                            {
                                int index = Array.IndexOf(MyStringArray, Employee_Code_Id);
                                if (index <= -1)
                                {
                                    NotSendedEmployeeCodeId += ',' + Convert.ToString(Employee_Code_Id);
                                }
                            }

                        }

                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            // One alert lists every code whose mail failed, appended to the localized message.
            if ((NotSendedEmployeeCodeId) != "")
            {
                string strScript = string.Empty;
                strScript += "<script language='javascript'>";
                strScript += "alert('" + rm.GetString("Alert_LeaveSanctionApplicationSavedEmailnotsent_Bulk", ci) + NotSendedEmployeeCodeId + "');";
                strScript += "</script>";
                Page.RegisterStartupScript("AlertPAdd3674", strScript);
            }
            // Both branches rebind the grid so it shows the new statuses, and they clear the
            // stored selection.
            if (txt.Length == gdLeaveSanctionView.VisibleRowCount)
            {
                Session["LeaveChecked"] = null;
                bindLeaveSanctionDetails();
            }
            else
            {
                bindLeaveSanctionDetails();
                Session["LeaveChecked"] = null;
            }

        }
        else
        {
            string strScript = string.Empty;
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("PleaseSelectAnyOneLeaveApplication", ci) + "');";
                strScript += "</script>";
                            Page.RegisterStartupScript("AlertPAdd996266", strScript);
           
        }
        
    }
    /// <summary>
    /// Clears the filter Session values so the next list visit starts from the query string, then
    /// returns to the dashboard or the sanction list according to Session["isDashBoard"].
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        clearAllSession();

        if (Convert.ToString(Session["isDashBoard"]) != "Yes")
        {
            Response.Redirect("TA_UI_Transactions_LeaveSanction_Angler.aspx");
        }
        else
        {
            Response.Redirect("../Landing.aspx");
        }
    }

    /// <summary>
    /// Forwards each selected application. Every row is set to Forwarded, the sanction and
    /// conversation are saved with the typed remarks, and when mail is possible the conversation
    /// and a leave-details table go to the sanction authority.
    /// </summary>
    protected void btnForward_Click(object sender, EventArgs e)
    {
        string result = "";

        cls_Common objComm = new cls_Common();
        DataSet ds_ReportingToEmailIdList = new DataSet();
        DataSet ds_SanctionAuthorityEmailIdList = new DataSet();
        LeaveSettingsEventData_Angler objLeaveSettings = new LeaveSettingsEventData_Angler();
        DataTable dtSanctionView = new DataTable();
        string Remarks;
        // Remarks are required. Quotes are doubled before the length test, so each apostrophe
        // counts twice: 999 characters containing two apostrophes become 1001 and are refused.
        if (txtRemarks.Text == string.Empty)
        {
            base.Message("Remarks is required");
            return;
        }
        else
        {
            Remarks = txtRemarks.Text.Trim().Replace("'", "''");
            if (Remarks.Length > 1000)
            {
                base.Message("Maximum character for Reason is 1000");
                return;
            }
        }
        if (hdnSelectRow.Value != "")
        {
            chkBoxIDs = objLeave.commaStringToArray(hdnSelectRow.Value);

            for (int i = 0; i < chkBoxIDs.Length; i++)
            {
                LeaveApplication_Id = Convert.ToInt32(chkBoxIDs[i]);
                ViewState["Permission_Id"] = LeaveApplication_Id;
                dtSanctionView = objLeaveApplicationEventData.GetLeaveApplicationByLeaveApplicationId(LeaveApplication_Id);
                dtLeaveavailedinMonth = objLeaveApplicationEventData.LoadEmployeeLeaveAvailedinMonth(LeaveApplication_Id);
                // The application table is kept in ViewState here; SendMail reads
                // Session["dtSanctionView"] only for Approved mail, which this handler does not
                // send.
                ViewState["dtSanctionView"] = dtSanctionView;
                Int32 rowcnt = dtSanctionView.Rows.Count;
                SanctionViewDetails(LeaveApplication_Id);

                // One pass per row of the application, since a leave can have several rows, for
                // example one per month. Null columns keep the values from the previous row or
                // application.
                for (int forLoop = 0; forLoop < rowcnt; forLoop++)
                {
                    Status = "Forwarded";
                    if (dtSanctionView.Rows[forLoop]["Employee_FirstName"] != System.DBNull.Value)
                    {
                        EmployeeName = dtSanctionView.Rows[forLoop]["Employee_FirstName"].ToString();
                    }
                    if (dtSanctionView.Rows[forLoop]["Employee_Id"] != System.DBNull.Value)
                    {
                        Employee_Id = Convert.ToInt32(dtSanctionView.Rows[forLoop]["Employee_Id"]);
                    }
                    if (dtSanctionView.Rows[forLoop]["EmailId"] != System.DBNull.Value)
                    {
                        EmployeeEamilId = dtSanctionView.Rows[forLoop]["EmailId"].ToString();
                    }
                    if (dtSanctionView.Rows[forLoop]["Leave_ApplicationDate"] != System.DBNull.Value)
                    {
                        strLeaveApplicationDate = dtSanctionView.Rows[forLoop]["Leave_ApplicationDate"].ToString();
                    }
                    if (dtSanctionView.Rows[forLoop]["NumberOfDays"] != System.DBNull.Value)
                    {
                        strNoOfDays = dtSanctionView.Rows[forLoop]["NumberOfDays"].ToString();
                    }
                    if (dtSanctionView.Rows[forLoop]["LeaveFrom"] != System.DBNull.Value)
                    {
                        Leave_FromDate = dtSanctionView.Rows[forLoop]["LeaveFrom"].ToString();
                    }
                    if (dtSanctionView.Rows[forLoop]["LeaveTo"] != System.DBNull.Value)
                    {
                        Leave_ToDate = dtSanctionView.Rows[forLoop]["LeaveTo"].ToString();
                    }
                    if (dtSanctionView.Rows[forLoop]["LevelName"] != System.DBNull.Value)
                    {
                        levelName = dtSanctionView.Rows[forLoop]["LevelName"].ToString();
                    }
                    if (dtSanctionView.Rows[forLoop]["LeaveType"] != System.DBNull.Value)
                    {
                        leaveType = dtSanctionView.Rows[forLoop]["LeaveType"].ToString();
                    }
                    if (dtSanctionView.Rows[forLoop]["Type"] != System.DBNull.Value)
                    {
                        strTypeOfLeave = dtSanctionView.Rows[forLoop]["Type"].ToString();
                    }
                    if (dtSanctionView.Rows[forLoop]["NumberOfDays"] != System.DBNull.Value)
                    {
                        NumberOfDays = Convert.ToDouble(dtSanctionView.Rows[forLoop]["NumberOfDays"]);
                    }
                    if (dtSanctionView.Rows[forLoop]["LeaveType_id"] != System.DBNull.Value)
                    {
                        LeaveTypeId = Convert.ToInt32(dtSanctionView.Rows[forLoop]["LeaveType_id"]);
                    }
                    if (dtSanctionView.Rows[forLoop]["IntimationType"] != System.DBNull.Value)
                    {
                        intimationType = dtSanctionView.Rows[forLoop]["IntimationType"].ToString();
                    }
                    Remarks = txtRemarks.Text.Trim().Replace("'", "''");

                    // The past-date check always uses row 0's dates. Status is always Forwarded at
                    // this point, so a planned past leave is refused for users without super-admin
                    // or past-entry rights, stopping the batch.
                    string strLeaveFrom = DateTime.Parse(dtSanctionView.Rows[0]["LeaveFrom"].ToString()).ToString(Session["MDateFormat"].ToString());
                    string strLeaveTo = DateTime.Parse(dtSanctionView.Rows[0]["LeaveTo"].ToString()).ToString(Session["MDateFormat"].ToString());
                    string strCheckCurrentDate = System.DateTime.Now.ToString(Session["MDateFormat"].ToString());

                    if (Convert.ToDateTime(strLeaveFrom) < Convert.ToDateTime(strCheckCurrentDate) || Convert.ToDateTime(strLeaveTo) < Convert.ToDateTime(strCheckCurrentDate))
                    {
                        if (Session["UserGroupName"].ToString() != "SuperAdmin" && Session["AllowLeaveApprovalPastEntry"].ToString() != "True" && intimationType == "P")
                        {
                            if (Status == "Pending" || Status == "Approved" || Status == "Forwarded")
                            {
                                base.Message("Leave Approvals should not be done for past days");
                                return;
                            }
                        }
                    }

                    // Empty availed-month or availed-year values are stored as "0.0".
                    if (dtSanctionView.Rows[0]["LeaveAvailedMonth"].ToString() != string.Empty)
                    {
                        ViewState["vwLeaveAvailedMonthData"] = dtSanctionView.Rows[forLoop]["LeaveAvailedMonth"].ToString();
                    }
                    else
                    {
                        ViewState["vwLeaveAvailedMonthData"] = "0.0";
                    }
                    if (dtSanctionView.Rows[0]["LeaveAvailedYear"].ToString() != string.Empty)
                    {
                        ViewState["vwLeaveAvailedYearData"] = dtSanctionView.Rows[forLoop]["LeaveAvailedYear"].ToString();
                    }
                    else
                    {
                        ViewState["vwLeaveAvailedYearData"] = "0.0";
                    }
                    ViewState["vwReason"] = dtSanctionView.Rows[forLoop]["Reason"].ToString();
                    string strMonths = string.Empty;
                    string strMonth = string.Empty;
                    // The year total covers the range from GetYearsetting, so both range strings
                    // must have been set in Page_Load.
                    dblLeaveAvailedYear = objLeaveApplicationEventData.GetLeaveSummary(DateTime.Parse(strYearSettingsFromdate), DateTime.Parse(strYearSettingsTodate), Employee_Id);
                    strLeaveAvailedYear = dblLeaveAvailedYear.ToString();
                    //to get leave availed in cross dates
                    for (int i1 = 0; i1 < dtSanctionView.Rows.Count; i1++)
                    {
                        if (dtSanctionView.Rows[i1]["LeaveFrom"] != System.DBNull.Value)
                        {
                            strMonths = dtSanctionView.Rows[i1]["LeaveFrom"].ToString();

                        }
                        if (strMonthValue == "")
                        {
                            strMonthValue = System.Convert.ToDateTime(strMonths).Month.ToString();
                        }
                        else if (strMonthValue != "")
                        {
                            if (strMonthValue != (System.Convert.ToDateTime(strMonths).Month.ToString()))
                            {
                                strCrossDate = "Yes";
                            }
                        }
                    }
                    // Cross-date mail reads the first two rows of the month table, so it needs at
                    // least two rows; otherwise only the first row is used.
                    if (dtLeaveavailedinMonth.Rows.Count > 0)
                    {
                        if (strCrossDate == "Yes")
                        {
                            strLeaveavailedinFirstMonth = dtLeaveavailedinMonth.Rows[0]["NumberofDays"].ToString();
                            strLeaveavailedinSecondMonth = dtLeaveavailedinMonth.Rows[1]["NumberofDays"].ToString();
                            strLeaveavailedinFirstMonthName = dtLeaveavailedinMonth.Rows[0]["MonthName"].ToString();
                            strLeaveavailedinSecondMonthName = dtLeaveavailedinMonth.Rows[1]["MonthName"].ToString();

                        }
                        else
                        {
                            strLeaveavailedinFirstMonth = dtLeaveavailedinMonth.Rows[0]["NumberofDays"].ToString();
                            strLeaveavailedinFirstMonthName = dtLeaveavailedinMonth.Rows[0]["MonthName"].ToString();
                        }
                    }


                    ds_ReportingToEmailIdList = objPermissionEventData.SelectMailIdOfReportingTo(Employee_Id);
                    intLoginEmpId = System.Convert.ToInt32(Session["EmpAutoId"]);

                    #region LeaveSetting
                    // Department addresses, the company (the parent level's LevelID) and that
                    // company's leave settings are looked up from the application's level; each
                    // lookup reads the first row without checking it exists.
                    dsDepartmentMailIds = objLeaveSettings.GetDepartmentMailIds((System.Convert.ToInt32(dtSanctionView.Rows[0]["LevelId"])));
                    ViewState["vsStrApprovalToDept"] = dsDepartmentMailIds.Tables[0].Rows[0]["ToMailIds"].ToString();
                    ViewState["vsStrApprovalCCDept"] = dsDepartmentMailIds.Tables[0].Rows[0]["CCMailIds"].ToString();
                    getOrg.GetOrgParentLevels_FromID(System.Convert.ToInt32(dtSanctionView.Rows[0]["LevelId"]));
                    ds_getOrg = getOrg.GetOrgParentLevels();
                    gintCompanyId = System.Convert.ToInt32(ds_getOrg.Tables[0].Rows[0]["LevelID"].ToString());
                    ViewState["CompanyId"] = gintCompanyId;
                    ds_LeaveSanctionSettings = objLeaveSettings.GetLeaveSettingsByComId(gintCompanyId);
                    if (ds_LeaveSanctionSettings.Tables.Count > 0)
                    {
                        dt_LeaveSettings = ds_LeaveSanctionSettings.Tables[0];
                    }
                    if (dt_LeaveSettings.Rows.Count > 0)
                    {
                        if (dt_LeaveSettings.Rows[0]["Approval"] != System.DBNull.Value && dt_LeaveSettings.Rows[0]["Approval"].ToString() != string.Empty)
                        {
                            if (dt_LeaveSettings.Rows[0]["Approval"].ToString() == "False")
                            {
                                intApproval = 0;
                            }
                            else if (dt_LeaveSettings.Rows[0]["Approval"].ToString() == "True")
                            {
                                intApproval = 1;
                            }
                        }
                        // The company's approval CC address list is kept in ViewState for the mail
                        // call; a missing value stores "".
                        if (dt_LeaveSettings.Rows[0]["ApprovalCC"] != System.DBNull.Value && dt_LeaveSettings.Rows[0]["ApprovalCC"].ToString() != string.Empty)
                        {
                            strApprovalCC = dt_LeaveSettings.Rows[0]["ApprovalCC"].ToString();
                            ViewState["vsStrApprovalCC"] = strApprovalCC;
                        }
                        else
                        {
                            ViewState["vsStrApprovalCC"] = string.Empty;
                        }
                    }
                    #endregion

                    // The reporting person is the first level and the sanction authority the
                    // second level; an id is taken only with a non-empty email, so a missing email
                    // leaves the id and address from before.
                    ds_ReportingToEmailIdList = objPermissionEventData.SelectMailIdOfReportingTo(Employee_Id);
                    if (ds_ReportingToEmailIdList.Tables[0].Rows.Count > 0)
                    {
                        if (ds_ReportingToEmailIdList.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value && ds_ReportingToEmailIdList.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                        {
                            intFirstLevelAuthorityId = int.Parse(ds_ReportingToEmailIdList.Tables[0].Rows[0]["Employee_Id"].ToString());
                            strEmailIdReportingTo = ds_ReportingToEmailIdList.Tables[0].Rows[0]["EmailId"].ToString();
                        }
                    }
                    ds_SanctionAuthorityEmailIdList = objPermissionEventData.SelectMailIdOfSanctionAuthority(Employee_Id);
                    if (ds_SanctionAuthorityEmailIdList.Tables[0].Rows.Count > 0)
                    {
                        if (ds_SanctionAuthorityEmailIdList.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value && ds_SanctionAuthorityEmailIdList.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                        {
                            intSecondLevelAuthorityId = int.Parse(ds_SanctionAuthorityEmailIdList.Tables[0].Rows[0]["Employee_Id"].ToString());
                            strEmailIdSanctionAuthority = ds_SanctionAuthorityEmailIdList.Tables[0].Rows[0]["EmailId"].ToString();
                        }
                    }

                    // Different authorities: the reporting person gets level 1, the sanction
                    // authority level 2, and anyone else keeps the previous value. The same person
                    // in both roles: that person gets 2 and anyone else gets 3. For example, first
                    // 10 and second 20 with login 20 gives 2; first and second both 10 with login
                    // 5 gives 3.
                    if (intFirstLevelAuthorityId != intSecondLevelAuthorityId)
                    {
                        if (intLoginEmpId == intFirstLevelAuthorityId)
                        {
                            intAuthorityLevel = 1;
                        }
                        else if (intLoginEmpId == intSecondLevelAuthorityId)
                        {
                            intAuthorityLevel = 2;
                        }

                    }
                    else // both are same
                    {

                        if (intFirstLevelAuthorityId == intSecondLevelAuthorityId)
                        {
                            if (intLoginEmpId == intSecondLevelAuthorityId)
                            {
                                intAuthorityLevel = 2;
                            }
                            else
                            {
                                intAuthorityLevel = 3;
                            }
                        }
                        else
                        {
                            intAuthorityLevel = 3;
                        }

                    }

                    // Stored for UpdateLeaveApplicationConversation, which records who commented.
                    ViewState["vsCommentsBy"] = intAuthorityLevel;

                    if (strEmailIdSanctionAuthority == null)
                    {
                        strEmailIdSanctionAuthority = string.Empty;
                    }
                    if (strEmailIdReportingTo == null)
                    {
                        strEmailIdReportingTo = string.Empty;
                    }
                    // With no authority address and empty approval boxes there is nobody to mail,
                    // so mail is off for this and every later application in the request.
                    if ((strEmailIdSanctionAuthority == string.Empty) && (strEmailIdReportingTo == string.Empty) && (txtApprovalCC.Text == string.Empty) && (txtApprovalTO.Text == string.Empty))
                    {
                        checkEmail = false;
                    }
                    DataTable dt = new DataTable();
                    // Builds the leave-details table for the mail from a copy, leaving the
                    // application table untouched. Internal columns are removed by name, and
                    // Columns.Remove throws if any name is missing from the query result. If the
                    // copy has fewer columns than the grid table, it is rendered untrimmed.
                    dt = dtSanctionView.Copy();
                    if (((DataTable)Session["vSLeaveDetails"]).Columns.Count <= dt.Columns.Count)
                    {
                        dt.Columns.Remove("LeaveApplication_Id");
                        dt.Columns.Remove("Employee_Id");
                        dt.Columns.Remove("Emp_Id");
                        dt.Columns.Remove("IntimationType");
                        dt.Columns.Remove("Employee_Code_Id");
                        dt.Columns.Remove("emailId");
                        dt.Columns.Remove("Employee_FirstName");
                        dt.Columns.Remove("Leave_ApplicationDate");
                        dt.Columns.Remove("LeaveType_Id");
                        dt.Columns.Remove("Reason");
                        dt.Columns.Remove("Status");
                        dt.Columns.Remove("IsDeleted");
                        dt.Columns.Remove("Remarks");
                        dt.Columns.Remove("IsBorrow");
                        dt.Columns.Remove("LevelName");
                        dt.Columns.Remove("levelid");
                        dt.Columns.Remove("CCMail");
                        dt.Columns.Remove("LeaveAvailedMonth");
                        dt.Columns.Remove("LeaveAvailedYear");
                        dt.Columns.Remove("DesignationID");
                        dt.Columns.Remove("CheckedIDs");
                        dt.Columns.Remove("YearSettings_Id");
                        dt.Columns.Add("From");
                        dt.Columns.Add("To");
                        foreach (DataRow r in dt.Rows)
                        {
                            // The time part is dropped through ToShortDateString and the date
                            // formatted with the session format, for example "2025-03-04 00:00"
                            // becoming "04/03/2025" for "dd/MM/yyyy".
                            DateTime dtFrom = Convert.ToDateTime(DateTime.Parse(r["LeaveFrom"].ToString()).ToShortDateString());
                            strLeaveFrom = dtFrom.ToString(Session["MDateFormat"].ToString());
                            r["From"] = strLeaveFrom;
                            DateTime dtTo = Convert.ToDateTime(DateTime.Parse(r["LeaveTo"].ToString()).ToShortDateString());
                            strLeaveTo = dtTo.ToString(Session["MDateFormat"].ToString());
                            r["To"] = strLeaveTo;
                        }
                        dt.Columns.Remove("LeaveFrom");
                        dt.Columns.Remove("LeaveTo");
                        dt.Columns.Remove("InformTo");
                        // The renames and SetOrdinal moves are by position, so they depend on the
                        // column order left after the removals; a change in that query's column
                        // order would put the wrong headings on the columns.
                        dt.Columns[0].ColumnName = "Leave Category";
                        dt.Columns[1].ColumnName = "Leave Type";
                        dt.Columns[5].SetOrdinal(2);
                        dt.Columns[6].SetOrdinal(3);

                        dt.Columns[4].ColumnName = "Session From";
                        dt.Columns[5].ColumnName = "Session To";
                        dt.Columns[6].ColumnName = "No. of Days";
                        // LOP rows have no meaningful leave type, so their type shows "-".
                        DataRow[] result1 = dt.Select("[Leave Category] = 'LOP'");

                        foreach (DataRow row in result1)
                        {
                            row["Leave Type"] = "-";
                        }
                    }
                    strHtmlLeaveDetails = buildPage("LeaveDetails", dt);
                }
                // Runs once per application after the row loop, so it saves Forwarded with the
                // last row's values and the typed remarks.
                if (boolChkLeave == true)
                {
                    objLeaveApplicationEventData.UpdateLeaveApplicationSanction(LeaveApplication_Id, Status, Remarks, Convert.ToInt32(Session["EmpAutoId"]), intimationType);

                }
                // The conversation entry stores the status, the remarks and the authority level
                // from ViewState["vsCommentsBy"].
                objLeaveApplicationEventData.UpdateLeaveApplicationConversation(LeaveApplication_Id, Status, Convert.ToInt32(ViewState["vsCommentsBy"].ToString()), Remarks, Convert.ToInt32(Session["EmpAutoId"]));
                objLeaveApplicationEventData.UpdateProcessedDataFlag(Employee_Id, Leave_FromDate, Leave_ToDate, 0);
                if (checkEmail)
                {
                    if (Status == "Approved" || Status == "Forwarded" || Status == "Rejected" || Status == "Resend")
                    {
                        // ControlCreation must come first so strHtml holds this application's
                        // conversation before SendMail builds the body.
                        ControlCreation();
                        SendMail(intFirstLevelAuthorityId, intSecondLevelAuthorityId, strEmailIdReportingTo, strEmailIdSanctionAuthority, EmployeeEamilId, Convert.ToString(ViewState["Employee_code_Id"]), EmployeeName, Status, txtRemarks.Text.Trim().Replace("'", "''"), strLeaveApplicationDate, strNoOfDays, leaveType, levelName, Convert.ToString(ViewState["vsStrApprovalCC"]), intimationType);
                    }
                }
                // Cleared so the next application's cross-date check starts fresh.
                strMonthValue = string.Empty;
                strCrossDate = string.Empty;
                    // Only the first script registered under each key is emitted; the alert then
                    // calls RedirectionFunction.
                    if (checkEmail)
                    {
                        string strScript = string.Empty;
                        strScript += "<script language='javascript'>";
                        strScript += "alert('Leave Application saved');";
                        strScript += "RedirectionFunction();";
                        strScript += "</script>";
                        Page.RegisterStartupScript("AlertPsaved36774", strScript);
                    }
                    else
                    {
                        string strScript = string.Empty;
                        strScript += "<script language='javascript'>";
                        strScript += "alert('Leave Application saved,Email not sent');";
                        strScript += "RedirectionFunction();";
                        strScript += "</script>";
                        Page.RegisterStartupScript("AlertPAdd3674", strScript);
                    }

            }

        }
        else
        {

            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('Select any entry to change status.');", true);

        }

    }
    /// <summary>
    /// Approves or forwards each selected application by its stored status: Pending goes to
    /// Forwarded and anything else to Approved, with balance updates for normal and borrowed leave,
    /// then the sanction, conversation and mail are saved and sent as in btnForward_Click.
    /// </summary>
    protected void btnApprove_Click(object sender, EventArgs e)
    {
        string result = "";

        cls_Common objComm = new cls_Common();
        DataSet ds_ReportingToEmailIdList = new DataSet();
        DataSet ds_SanctionAuthorityEmailIdList = new DataSet();
        LeaveSettingsEventData_Angler objLeaveSettings = new LeaveSettingsEventData_Angler();
        DataTable dtSanctionView = new DataTable();
        string Remarks;
        if (txtRemarks.Text == string.Empty)
        {
            base.Message("Remarks is required");
            return;
        }
        else
        {
            Remarks = txtRemarks.Text.Trim().Replace("'", "''");
            if (Remarks.Length > 1000)
            {
                base.Message("Maximum character for Reason is 1000");
                return;
            }
        }
        if (hdnSelectRow.Value != "")
        {
            chkBoxIDs = objLeave.commaStringToArray(hdnSelectRow.Value);

            for (int i = 0; i < chkBoxIDs.Length; i++)
            {
                LeaveApplication_Id = Convert.ToInt32(chkBoxIDs[i]);
                ViewState["Permission_Id"] = LeaveApplication_Id;
                dtSanctionView = objLeaveApplicationEventData.GetLeaveApplicationByLeaveApplicationId(LeaveApplication_Id);
                dtLeaveavailedinMonth = objLeaveApplicationEventData.LoadEmployeeLeaveAvailedinMonth(LeaveApplication_Id);
                // Put in Session because SendMail reads the CC group's level and designation from
                // Session["dtSanctionView"] when the status is Approved.
                Session["dtSanctionView"] = dtSanctionView;
                Int32 rowcnt = dtSanctionView.Rows.Count;
                SanctionViewDetails(LeaveApplication_Id);

                for (int forLoop = 0; forLoop < rowcnt; forLoop++)
                {
                    if (dtSanctionView.Rows[forLoop]["Employee_FirstName"] != System.DBNull.Value)
                    {
                        EmployeeName = dtSanctionView.Rows[forLoop]["Employee_FirstName"].ToString();
                    }
                    if (dtSanctionView.Rows[forLoop]["Employee_Id"] != System.DBNull.Value)
                    {
                        Employee_Id = Convert.ToInt32(dtSanctionView.Rows[forLoop]["Employee_Id"]);
                    }
                    if (dtSanctionView.Rows[forLoop]["EmailId"] != System.DBNull.Value)
                    {
                        EmployeeEamilId = dtSanctionView.Rows[forLoop]["EmailId"].ToString();
                    }
                    if (dtSanctionView.Rows[forLoop]["Leave_ApplicationDate"] != System.DBNull.Value)
                    {
                        strLeaveApplicationDate = dtSanctionView.Rows[forLoop]["Leave_ApplicationDate"].ToString();
                    }
                    if (dtSanctionView.Rows[forLoop]["NumberOfDays"] != System.DBNull.Value)
                    {
                        strNoOfDays = dtSanctionView.Rows[forLoop]["NumberOfDays"].ToString();
                    }
                    if (dtSanctionView.Rows[forLoop]["LeaveFrom"] != System.DBNull.Value)
                    {
                        Leave_FromDate = dtSanctionView.Rows[forLoop]["LeaveFrom"].ToString();
                    }
                    if (dtSanctionView.Rows[forLoop]["LeaveTo"] != System.DBNull.Value)
                    {
                        Leave_ToDate = dtSanctionView.Rows[forLoop]["LeaveTo"].ToString();
                    }
                    if (dtSanctionView.Rows[forLoop]["LevelName"] != System.DBNull.Value)
                    {
                        levelName = dtSanctionView.Rows[forLoop]["LevelName"].ToString();
                    }
                    if (dtSanctionView.Rows[forLoop]["LeaveType"] != System.DBNull.Value)
                    {
                        leaveType = dtSanctionView.Rows[forLoop]["LeaveType"].ToString();
                    }
                    if (dtSanctionView.Rows[forLoop]["Type"] != System.DBNull.Value)
                    {
                        strTypeOfLeave = dtSanctionView.Rows[forLoop]["Type"].ToString();
                    }
                    if (dtSanctionView.Rows[forLoop]["NumberOfDays"] != System.DBNull.Value)
                    {
                        NumberOfDays = Convert.ToDouble(dtSanctionView.Rows[forLoop]["NumberOfDays"]);
                    }
                    if (dtSanctionView.Rows[forLoop]["LeaveType_id"] != System.DBNull.Value)
                    {
                        LeaveTypeId = Convert.ToInt32(dtSanctionView.Rows[forLoop]["LeaveType_id"]);
                    }
                    if (dtSanctionView.Rows[forLoop]["status"] != System.DBNull.Value)
                    {
                        strLeaveStatus = dtSanctionView.Rows[forLoop]["status"].ToString();
                    }
                    if (dtSanctionView.Rows[forLoop]["IntimationType"] != System.DBNull.Value)
                    {
                        intimationType = dtSanctionView.Rows[forLoop]["IntimationType"].ToString();
                    }



                    Remarks = txtRemarks.Text.Trim().Replace("'", "''");


                    // The year-settings id goes through Convert.ToInt16, so it must fit in a
                    // short.
                    int vsYearSettings_Id = Convert.ToInt16(dtSanctionView.Rows[forLoop]["YearSettings_Id"]);

                    string strLeaveFrom = DateTime.Parse(dtSanctionView.Rows[0]["LeaveFrom"].ToString()).ToString(Session["MDateFormat"].ToString());
                    string strLeaveTo = DateTime.Parse(dtSanctionView.Rows[0]["LeaveTo"].ToString()).ToString(Session["MDateFormat"].ToString());
                    string strCheckCurrentDate = System.DateTime.Now.ToString(Session["MDateFormat"].ToString());

                    if (Convert.ToDateTime(strLeaveFrom) < Convert.ToDateTime(strCheckCurrentDate) || Convert.ToDateTime(strLeaveTo) < Convert.ToDateTime(strCheckCurrentDate))
                    {
                        if (Session["UserGroupName"].ToString() != "SuperAdmin" && Session["AllowLeaveApprovalPastEntry"].ToString() != "True" && intimationType == "P")
                        {
                            // Status has not been set for this application yet: for the first id
                            // it still holds the list's status filter, and for later ids the
                            // previous application's new status.
                            if (Status == "Pending" || Status == "Approved" || Status == "Forwarded")
                            {
                                base.Message("Leave Approvals should not be done for past days");
                                return;
                            }
                        }
                    }
                    if (dtSanctionView.Rows[0]["LeaveAvailedMonth"].ToString() != string.Empty)
                    {
                        ViewState["vwLeaveAvailedMonthData"] = dtSanctionView.Rows[forLoop]["LeaveAvailedMonth"].ToString();
                    }
                    else
                    {
                        ViewState["vwLeaveAvailedMonthData"] = "0.0";
                    }
                    if (dtSanctionView.Rows[0]["LeaveAvailedYear"].ToString() != string.Empty)
                    {
                        ViewState["vwLeaveAvailedYearData"] = dtSanctionView.Rows[forLoop]["LeaveAvailedYear"].ToString();
                    }
                    else
                    {
                        ViewState["vwLeaveAvailedYearData"] = "0.0";
                    }

                    // Year total over the GetYearsetting range; it needs the range strings from
                    // Page_Load.
                    dblLeaveAvailedYear = objLeaveApplicationEventData.GetLeaveSummary(DateTime.Parse(strYearSettingsFromdate), DateTime.Parse(strYearSettingsTodate), Employee_Id);
                    strLeaveAvailedYear = dblLeaveAvailedYear.ToString();

                    ViewState["vwReason"] = dtSanctionView.Rows[forLoop]["Reason"].ToString();
                    string strMonths = string.Empty;

                    // Same month-change detection as in btnForward_Click: a row whose LeaveFrom
                    // month differs from the first row's sets strCrossDate to "Yes".
                    for (int i1 = 0; i1 < dtSanctionView.Rows.Count; i1++)
                    {
                        if (dtSanctionView.Rows[i1]["LeaveFrom"] != System.DBNull.Value)
                        {
                            strMonths = dtSanctionView.Rows[i1]["LeaveFrom"].ToString();

                        }
                        if (strMonthValue == "")
                        {
                            strMonthValue = System.Convert.ToDateTime(strMonths).Month.ToString();
                        }
                        else if (strMonthValue != "")
                        {
                            if (strMonthValue != (System.Convert.ToDateTime(strMonths).Month.ToString()))
                            {
                                strCrossDate = "Yes";
                            }
                        }
                    }
                    if (dtLeaveavailedinMonth.Rows.Count > 0)
                    {
                        if (strCrossDate == "Yes")
                        {
                            strLeaveavailedinFirstMonth = dtLeaveavailedinMonth.Rows[0]["NumberofDays"].ToString();
                            strLeaveavailedinSecondMonth = dtLeaveavailedinMonth.Rows[1]["NumberofDays"].ToString();
                            strLeaveavailedinFirstMonthName = dtLeaveavailedinMonth.Rows[0]["MonthName"].ToString();
                            strLeaveavailedinSecondMonthName = dtLeaveavailedinMonth.Rows[1]["MonthName"].ToString();

                        }
                        else
                        {
                            strLeaveavailedinFirstMonth = dtLeaveavailedinMonth.Rows[0]["NumberofDays"].ToString();
                            strLeaveavailedinFirstMonthName = dtLeaveavailedinMonth.Rows[0]["MonthName"].ToString();
                        }
                    }

                    // The next status comes from the stored status: Pending moves to Forwarded and
                    // Forwarded to Approved; any other status also becomes Approved.
                    Status = "Approved";
                    string strCurrentStatus = dtSanctionView.Rows[forLoop]["status"].ToString();
                    if (strCurrentStatus == "Pending")
                    {
                        Status = "Forwarded";
                        intCommentsBy = 1;
                    }
                    else if (strCurrentStatus == "Forwarded")
                    {
                        Status = "Approved";
                        intCommentsBy = 2;
                    }
                    int intLoginUser = 0;
                    intLoginUser = Convert.ToInt32(Session["EmpAutoId"]);

                    #region LeaveSetting
                    dsDepartmentMailIds = objLeaveSettings.GetDepartmentMailIds((System.Convert.ToInt32(dtSanctionView.Rows[0]["LevelId"])));
                    ViewState["vsStrApprovalToDept"] = dsDepartmentMailIds.Tables[0].Rows[0]["ToMailIds"].ToString();
                    ViewState["vsStrApprovalCCDept"] = dsDepartmentMailIds.Tables[0].Rows[0]["CCMailIds"].ToString();
                    getOrg.GetOrgParentLevels_FromID(System.Convert.ToInt32(dtSanctionView.Rows[0]["LevelId"]));
                    ds_getOrg = getOrg.GetOrgParentLevels();
                    dsDepartmentMailIds = objLeaveSettings.GetDepartmentMailIds((System.Convert.ToInt32(dtSanctionView.Rows[0]["LevelId"])));
                    ViewState["vsStrApprovalToDept"] = dsDepartmentMailIds.Tables[0].Rows[0]["ToMailIds"].ToString();
                    ViewState["vsStrApprovalCCDept"] = dsDepartmentMailIds.Tables[0].Rows[0]["CCMailIds"].ToString();
                    // The company id is the LevelID in the first row of the parent-level lookup,
                    // and the leave settings are fetched for that company.
                    gintCompanyId = System.Convert.ToInt32(ds_getOrg.Tables[0].Rows[0]["LevelID"].ToString());
                    ViewState["CompanyId"] = gintCompanyId;
                    ds_LeaveSanctionSettings = objLeaveSettings.GetLeaveSettingsByComId(gintCompanyId);
                    
                    if (ds_LeaveSanctionSettings.Tables.Count > 0)
                    {
                        dt_LeaveSettings = ds_LeaveSanctionSettings.Tables[0];
                    }
                    if (dt_LeaveSettings.Rows.Count > 0)
                    {
                        if (dt_LeaveSettings.Rows[0]["Approval"] != System.DBNull.Value && dt_LeaveSettings.Rows[0]["Approval"].ToString() != string.Empty)
                        {
                            if (dt_LeaveSettings.Rows[0]["Approval"].ToString() == "False")
                            {
                                intApproval = 0;
                            }
                            else if (dt_LeaveSettings.Rows[0]["Approval"].ToString() == "True")
                            {
                                intApproval = 1;
                            }
                        }
                        if (dt_LeaveSettings.Rows[0]["ApprovalCC"] != System.DBNull.Value && dt_LeaveSettings.Rows[0]["ApprovalCC"].ToString() != string.Empty)
                        {
                            strApprovalCC = dt_LeaveSettings.Rows[0]["ApprovalCC"].ToString();
                            ViewState["vsStrApprovalCC"] = strApprovalCC;
                        }
                        else
                        {
                            ViewState["vsStrApprovalCC"] = string.Empty;
                        }
                    }
                    #endregion

                    ds_ReportingToEmailIdList = objPermissionEventData.SelectMailIdOfReportingTo(Employee_Id);
                    if (ds_ReportingToEmailIdList.Tables[0].Rows.Count > 0)
                    {
                        if (ds_ReportingToEmailIdList.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value && ds_ReportingToEmailIdList.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                        {
                            intFirstLevelAuthorityId = int.Parse(ds_ReportingToEmailIdList.Tables[0].Rows[0]["Employee_Id"].ToString());
                            strEmailIdReportingTo = ds_ReportingToEmailIdList.Tables[0].Rows[0]["EmailId"].ToString();
                        }
                    }
                    ds_SanctionAuthorityEmailIdList = objPermissionEventData.SelectMailIdOfSanctionAuthority(Employee_Id);
                    if (ds_SanctionAuthorityEmailIdList.Tables[0].Rows.Count > 0)
                    {
                        if (ds_SanctionAuthorityEmailIdList.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value && ds_SanctionAuthorityEmailIdList.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                        {
                            intSecondLevelAuthorityId = int.Parse(ds_SanctionAuthorityEmailIdList.Tables[0].Rows[0]["Employee_Id"].ToString());
                            strEmailIdSanctionAuthority = ds_SanctionAuthorityEmailIdList.Tables[0].Rows[0]["EmailId"].ToString();
                        }
                    }
                    // Same authority-level rules as in btnForward_Click: 1 for the reporting
                    // person, 2 for the sanction authority, 3 for others when one person holds
                    // both roles.
                    if (intFirstLevelAuthorityId != intSecondLevelAuthorityId)
                    {
                        if (intLoginUser == intFirstLevelAuthorityId)
                        {
                            intAuthorityLevel = 1;
                        }
                        else if (intLoginUser == intSecondLevelAuthorityId)
                        {
                            intAuthorityLevel = 2;
                        }

                    }
                    else // both are same
                    {
                        if (intFirstLevelAuthorityId == intSecondLevelAuthorityId)
                        {
                            if (intLoginUser == intSecondLevelAuthorityId)
                            {
                                intAuthorityLevel = 2;
                            }
                            else
                            {
                                intAuthorityLevel = 3;
                            }
                        }
                        else
                        {
                            intAuthorityLevel = 3;
                        }


                    }

                    ViewState["vsCommentsBy"] = intAuthorityLevel;

                    if (strLeaveStatus == "Pending")
                    {
                        Status = "Forwarded";
                        intCommentsBy = 1;
                    }
                    else if (strLeaveStatus == "Forwarded")
                    {
                        Status = "Approved";
                        intCommentsBy = 2;
                    }

                    if (strEmailIdSanctionAuthority == null)
                    {
                        strEmailIdSanctionAuthority = string.Empty;
                    }
                    if (strEmailIdReportingTo == null)
                    {
                        strEmailIdReportingTo = string.Empty;
                    }
                    // Mail is turned off when neither authority has an address and both approval
                    // boxes are empty.
                    if ((strEmailIdSanctionAuthority == string.Empty) && (strEmailIdReportingTo == string.Empty) && (txtApprovalCC.Text == string.Empty) && (txtApprovalTO.Text == string.Empty))
                    {
                        checkEmail = false;
                    }
                    DataTable dt = new DataTable();
                    dt = dtSanctionView.Copy();
                    // Same trimming and renaming as in btnForward_Click; the From column is added
                    // before the last two removals, but each column is still moved and renamed by
                    // its position afterwards.
                    if (((DataTable)Session["vSLeaveDetails"]).Columns.Count <= dt.Columns.Count)
                    {
                        dt.Columns.Remove("LeaveApplication_Id");
                        dt.Columns.Remove("Employee_Id");
                        dt.Columns.Remove("Emp_Id");
                        dt.Columns.Remove("IntimationType");
                        dt.Columns.Remove("Employee_Code_Id");
                        dt.Columns.Remove("emailId");
                        dt.Columns.Remove("Employee_FirstName");
                        dt.Columns.Remove("Leave_ApplicationDate");
                        dt.Columns.Remove("LeaveType_Id");
                        dt.Columns.Remove("Reason");
                        dt.Columns.Remove("Status");
                        dt.Columns.Remove("IsDeleted");
                        dt.Columns.Remove("Remarks");
                        dt.Columns.Remove("IsBorrow");
                        dt.Columns.Remove("LevelName");
                        dt.Columns.Remove("levelid");
                        dt.Columns.Remove("CCMail");
                        dt.Columns.Remove("LeaveAvailedMonth");
                        dt.Columns.Remove("LeaveAvailedYear");
                        dt.Columns.Remove("DesignationID");
                        dt.Columns.Add("From");
                        dt.Columns.Remove("CheckedIDs");
                        dt.Columns.Remove("YearSettings_Id");
                        dt.Columns.Add("To");
                        foreach (DataRow r in dt.Rows)
                        {
                            DateTime dtFrom = Convert.ToDateTime(DateTime.Parse(r["LeaveFrom"].ToString()).ToShortDateString());
                            strLeaveFrom = dtFrom.ToString(Session["MDateFormat"].ToString());
                            r["From"] = strLeaveFrom;
                            DateTime dtTo = Convert.ToDateTime(DateTime.Parse(r["LeaveTo"].ToString()).ToShortDateString());
                            strLeaveTo = dtTo.ToString(Session["MDateFormat"].ToString());
                            r["To"] = strLeaveTo;
                        }
                        dt.Columns.Remove("LeaveFrom");
                        dt.Columns.Remove("LeaveTo");
                        dt.Columns.Remove("InformTo");
                        dt.Columns[0].ColumnName = "Leave Category";
                        dt.Columns[1].ColumnName = "Leave Type";
                        dt.Columns[5].SetOrdinal(2);
                        dt.Columns[6].SetOrdinal(3);

                        dt.Columns[4].ColumnName = "Session From";
                        dt.Columns[5].ColumnName = "Session To";
                        dt.Columns[6].ColumnName = "No. of Days";
                        DataRow[] result1 = dt.Select("[Leave Category] = 'LOP'");

                        foreach (DataRow row in result1)
                        {
                            row["Leave Type"] = "-";
                        }
                    }
                    strHtmlLeaveDetails = buildPage("LeaveDetails", dt);
                    int vsDataReadAffectedRows = 0;
                    try
                    {
                        #region BorrowWorking

                        // Balances change only for "Leave". A non-borrowed approval updates the
                        // year closure with "A"; a borrowed one that changed to Approved updates
                        // with "AB" once no current-year applications exist for those dates and no
                        // current-year quota remains.
                        if (strTypeOfLeave == "Leave")
                        {
                            if (this.ViewState["StatusBorrow"].ToString() == "False")
                            {
                                if (Status == "Approved")
                                {
                                    objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(NumberOfDays, LeaveTypeId, Employee_Id, "A", Convert.ToInt32(Session["EmpAutoId"]), vsYearSettings_Id);
                                }
                            }
                            if (this.ViewState["StatusBorrow"].ToString() == "True")
                            {
                                DataSet ds = new DataSet();
                                double strRemainingLeaves = 0;

                                if (this.ViewState["StatusOnLoad"].ToString() != Status)
                                {
                                    if (Status == "Approved")
                                    {
                                        vsDataReadAffectedRows = objLeaveApplicationEventData.CheckLeaveExistsBeforeBorrow(Leave_FromDate, Leave_ToDate, LeaveTypeId, Employee_Id);

                                        // Unlike btnSave_Click, a failed borrow check returns and
                                        // stops the whole batch; applications earlier in the list
                                        // stay updated.
                                        if (vsDataReadAffectedRows > 0)
                                        {
                                            boolChkLeave = false;
                                            base.Message("Already current year leave applications are available to approve/reject");
                                            return;
                                        }

                                        // The borrowed-leave remaining count is queried with the
                                        // application id from ViewState and the fixed date string
                                        // "01/01/1900", then its first row is read.
                                        ds = objLeaveApplicationEventData.GetRemainingNumberOfLeaves(Employee_Id, LeaveTypeId, Convert.ToInt32(this.ViewState["vsLeaveApplication_Id"]), "01/01/1900");
                                        ds.Tables[0].TableName = "Details";

                                        if (ds.Tables.Count > 0)
                                        {
                                            if (ds.Tables[0].Rows.Count > 0)
                                            {
                                                strRemainingLeaves = Convert.ToDouble(ds.Tables["Details"].Rows[0]["RemainingNoOfLeaves"]);
                                            }
                                        }
                                        if (strRemainingLeaves > 0)
                                        {
                                            boolChkLeave = false;
                                            base.Message("Current year quota available for this leave type");
                                            return;
                                        }

                                        objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(NumberOfDays, LeaveTypeId, Employee_Id, "AB", Convert.ToInt32(Session["EmpAutoId"]), vsYearSettings_Id);
                                    }
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    #endregion

                }
                // Saved once per application after the row loop, with the last row's status and
                // the typed remarks.
                if (boolChkLeave == true)
                {
                    objLeaveApplicationEventData.UpdateLeaveApplicationSanction(LeaveApplication_Id, Status, Remarks, Convert.ToInt32(Session["EmpAutoId"]), intimationType);

                }
                // Conversation entry with the authority level computed for this application.
                objLeaveApplicationEventData.UpdateLeaveApplicationConversation(LeaveApplication_Id, Status, Convert.ToInt32(ViewState["vsCommentsBy"].ToString()), Remarks, Convert.ToInt32(Session["EmpAutoId"]));
                objLeaveApplicationEventData.UpdateProcessedDataFlag(Employee_Id, Leave_FromDate, Leave_ToDate, 0);
                if (checkEmail)
                {
                    if (Status == "Approved" || Status == "Forwarded" || Status == "Rejected" || Status == "Resend")
                    {
                        // The conversation HTML must be built before SendMail; Approved mail also
                        // copies the CC group found through Session["dtSanctionView"].
                        ControlCreation();
                        SendMail(intFirstLevelAuthorityId, intSecondLevelAuthorityId, strEmailIdReportingTo, strEmailIdSanctionAuthority, EmployeeEamilId, Convert.ToString(ViewState["Employee_code_Id"]), EmployeeName, Status, txtRemarks.Text.Trim().Replace("'", "''"), strLeaveApplicationDate, strNoOfDays, leaveType, levelName, Convert.ToString(ViewState["vsStrApprovalCC"]), intimationType);
                    }
                }
                // Cleared so the next application's month check does not inherit this one's first
                // month.
                strMonthValue = string.Empty;
                strCrossDate = string.Empty;
                if (checkEmail)
                {
                    string strScript = string.Empty;
                    strScript += "<script language='javascript'>";
                    strScript += "alert('Leave Application saved');";
                    strScript += "RedirectionFunction();";
                    strScript += "</script>";
                    Page.RegisterStartupScript("AlertPsaved36774", strScript);
                }
                else
                {
                    string strScript = string.Empty;
                    strScript += "<script language='javascript'>";
                    strScript += "alert('Leave Application saved,Email not sent');";
                    strScript += "RedirectionFunction();";
                    strScript += "</script>";
                    Page.RegisterStartupScript("AlertPAdd3674", strScript);
                }

            }

        }
        else
        {

            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('Select any entry to change status.');", true);

        }

    }
    //Grid pageIndexChanged
    protected void gdLeaveSanctionView_PageIndexChanged(object sender, EventArgs e)
    {
        // Re-applies the last sort after paging, using the stored column and the Asc or Desc order
        // in Session; with no sort set it does nothing.
        try
        {
            if (ViewState["SortExpression"] != null)
            {
                string SortColumn = Convert.ToString(ViewState["SortExpression"]);
                string SortOrder = Convert.ToString(Session["SortOrderLeaveSanction"]);
                SortGrid(SortColumn, SortOrder);
            }
        }
        catch (Exception err)
        {
            throw err;
        }
    }
    //Grid rowDataBound
    protected void gdLeaveSanctionView_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Reformats the bound values of a data row: the application date, the duration and the
        // status text.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblDate = (Label)e.Row.Cells[1].FindControl("Label1");
            string strDate = Convert.ToDateTime(lblDate.Text).ToString(Session["MDateFormat"].ToString());
            lblDate.Text = strDate;

            Label lblDuration = (Label)e.Row.Cells[1].FindControl("Label3");
            // Split on the characters ' ' and '-', so "03/01/2025 - 03/05/2025" gives
            // ["03/01/2025", "", "", "03/05/2025"], which is why the end date is at index 3. A
            // date that itself contains '-' or a space would shift these indexes.
            string[] arrDates = lblDuration.Text.Split(" - ".ToCharArray());
            string strFromDate = Convert.ToDateTime(arrDates[0]).ToString(Session["MDateFormat"].ToString());
            string strToDate = Convert.ToDateTime(arrDates[3]).ToString(Session["MDateFormat"].ToString());
            lblDuration.Text = strFromDate + " - " + strToDate;
           

            Label lbl = (Label)e.Row.Cells[1].FindControl("Label2");
            // Only the four listed statuses are localized; any other status text is shown as
            // stored.
            if (lbl.Text == "Approved")
            {
                lbl.Text = rm.GetString("btn_Approved", ci);
            }
            else if (lbl.Text == "Forwarded")
            {
                lbl.Text = rm.GetString("btn_Forwarded", ci);
            }
            else if (lbl.Text == "Pending")
            {
                lbl.Text = rm.GetString("btn_Pending", ci);
            }
            else if (lbl.Text == "Rejected")
            {
                lbl.Text = rm.GetString("btn_Reject", ci);
            }

        }
    }
    //Grid Sorted
    protected void gdLeaveSanctionView_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Each sort click flips the order stored in Session: the first click gives Asc, then Desc,
        // then Asc again. The key does not depend on the column, so switching columns continues
        // from the last order.
        ViewState["SortExpression"] = e.SortExpression;

        if (Convert.ToString(Session["SortOrderLeaveSanction"]) == string.Empty)
        {
            Session["SortOrderLeaveSanction"] = "Asc";
        }
        else if (Convert.ToString(Session["SortOrderLeaveSanction"]) == "Asc")
        {
            Session["SortOrderLeaveSanction"] = "Desc";
        }
        else
        {
            Session["SortOrderLeaveSanction"] = "Asc";
        }

        SortGrid(e.SortExpression, Convert.ToString(Session["SortOrderLeaveSanction"]));
    }
    /// <summary>
    /// Formats data rows as the DevExpress grid renders them; it rebuilds rm and ci from the
    /// session language before using them.
    /// </summary>
    protected void gdLeaveSanctionView_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == GridViewRowType.Data)
        {
            source_Language = Session["Session_ActiveLanguage"].ToString();
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            Label lblDate = (Label)gdLeaveSanctionView.FindRowCellTemplateControl(e.VisibleIndex, null, "Label1");
            string strDate = Convert.ToDateTime(lblDate.Text).ToString(Session["MDateFormat"].ToString());
            // The application date label is parsed with the current culture and written into cell
            // 2 in the session date format.
            e.Row.Cells[2].Text = strDate;

            String cellText = Convert.ToString(e.GetValue("Duration"));
            // Same character split as in gdLeaveSanctionView_RowDataBound, so the end date is at
            // index 3.
            string[] arrDates = cellText.Split(" - ".ToCharArray());
            string strFromDate = Convert.ToDateTime(arrDates[0]).ToString(Session["MDateFormat"].ToString());
            string strToDate = Convert.ToDateTime(arrDates[3]).ToString(Session["MDateFormat"].ToString());
            cellText = strFromDate + " - " + strToDate;
            Label lblFormName = null;
            lblFormName = (Label)gdLeaveSanctionView.FindRowCellTemplateControl(e.VisibleIndex, null, "Label2");
            if (lblFormName.Text == "Approved")
            {
                lblFormName.Text = rm.GetString("btn_Approved", ci);
            }
            else if (lblFormName.Text == "Forwarded")
            {
                lblFormName.Text = rm.GetString("btn_Forwarded", ci);
            }
            else if (lblFormName.Text == "Pending")
            {
                lblFormName.Text = rm.GetString("btn_Pending", ci);
            }
            else if (lblFormName.Text == "Rejected")
            {
                lblFormName.Text = rm.GetString("btn_Reject", ci);
            }
            // When the selection checkbox is found, the formatted duration is written to cell 4;
            // otherwise it goes to cell 3.
            HtmlInputCheckBox chkAll = (HtmlInputCheckBox)gdLeaveSanctionView.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");
            if (chkAll != null)
            {
                e.Row.Cells[4].Text = cellText;
            }
            else
            {
                e.Row.Cells[3].Text = cellText;
            }
        }
    }
}
