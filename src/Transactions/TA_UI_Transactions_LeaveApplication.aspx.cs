/*
 * Lists leave applications in a grid and lets the user add, search, clear and delete them, with
 * the data source and visible columns chosen by license and by role. Page_Load rebuilds the
 * resource manager and culture on every request, sends localized alert texts to client script,
 * applies rights through UserRights, reads the year setting, and picks one of four object data
 * sources. That choice is recorded in ViewState["GroupName"], which grid_RestoreDefault and
 * FillGrid_Search read on later postbacks. A delete first runs ViewDetails, which copies the
 * application's fields into ViewState; the delete handler, YearClosureUpdate, MailToReportingTo
 * and SendMail all read those keys, so ViewDetails must run first. SendMail fills a stored HTML
 * template and, if anything throws, records the message through
 * InsertLeaveApplicationDetailsInEmailTrigger instead.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Profile;
using System.Resources;
using System.Net.Mail;
using System.Globalization;
using System.Net;
using DevExpress.Web;

public partial class Transactions_TA_UI_Transactions_LeaveApplication : Base.BasePage
{
    #region Variables

    /// <summary>
    /// Rights lookup used only by UserRights; its result lands in ds_Checkuser.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();

    #region Declarations

    LeaveApplicationEventData objLeaveHolidays = new LeaveApplicationEventData();
    cls_Common objClassCommon = new cls_Common();
    DataSet dsLeaveHolidays = new System.Data.DataSet();
    /// <summary>
    /// Filled in Page_Load by GetYearsetting; only its first row is read, for StartYear, EndYear
    /// and YearSettings_Id.
    /// </summary>
    DataSet ds_Year = new DataSet();

    #endregion Declarations

    #region Global Variables

    /// <summary>
    /// Shared data object for the group lookup, loading and deleting applications, year-closure
    /// updates, the email template and the failed-mail log.
    /// </summary>
    private LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    /// <summary>
    /// Used only by MailToReportingTo to look up the reporting-to and sanction-authority email rows
    /// for an employee.
    /// </summary>
    PermissionEventData objPermissionEventData = new PermissionEventData();
    DataSet dsEmailIdOfSanctionAuthority = new DataSet();
    /// <summary>
    /// Set from the delete link's CommandName at the start of btn_delete_Click_1. ViewDetails reads
    /// it, and so does the failed-mail log in SendMail. Being a plain field, it holds its value
    /// only for the current request.
    /// </summary>
    int iLeaveApplication_Id;
    /// <summary>
    /// Set by ViewDetails. The same value is also stored in ViewState["iEmployeeID"], which is the
    /// copy the rest of the delete flow reads.
    /// </summary>
    int iEmployeeID;
    /// <summary>
    /// Set by ViewDetails and passed to UpdateYearClosureByLeaveSanction. It holds a value only
    /// when ViewDetails has already run in the same request.
    /// </summary>
    int YearSettingID;

    private DataSet ds_EmailIdOfReportingTo = new DataSet();
    private DataSet ds_EmployeeDetails = new DataSet();
    private string strEmailIdReportingTo;

    private string gstrDateFormat;
    private string gstrTimeFormat;

    private string strlevelName;

    private string strStatusType;
    private bool blnCheckEmail;
    string strReason = string.Empty;
    private DataSet dsEmployeeGroup = new DataSet();
    /// <summary>
    /// Set in Page_Load to the result of CheckPageExistsInLicense(185). The value 1 switches to
    /// ObjectDataSource3 or ObjectDataSource4, the multiple-leave add page, column 11 instead of
    /// column 10, and the LeaveSanction approval flag. Button and grid handlers run after
    /// Page_Load, so they see the value already set.
    /// </summary>
    int payrollConfig = 0;
    #endregion Global Variables

    #region Resource Reader

    /// <summary>
    /// Recreated in every Page_Load and again per grid row in HtmlRowCreated. Every localized
    /// string on the page and in the email comes from it.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    string source_Language;

    #endregion Resource Reader

    #region Header Menu Declarations
    int StartYear;
    int EndYear;
    #endregion Header Menu Declarations

    #endregion Variables

    #region Events
    /// <summary>
    /// Event Declarations
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    /// 
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page's load logic runs before anything here reads Session or sets up controls.
        base.Page_Load(sender, e);
        // The grid stylesheet path is reapplied on every request from Session["GridCSS"]. An empty
        // string results if the key is absent.
        grv_LeaveApplication.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        if (!Page.IsPostBack)
        {
            // Page check, menu setup and focus happen only on the first GET, not on postbacks.
            CheckPages(0);
            objClassCommon.menu("LeaveTransaction", "22");
            btn_Add.Focus();
        }
        
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);

        // The resource base name is the active language held in session, loaded from the
        // App_GlobalResources assembly. This must run before LoadStrings and before any
        // rm.GetString call below.
        rm = new ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));

        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        this.LoadStrings(ci);
        // The license check must run before UserRights, because UserRights reads payrollConfig to
        // decide between columns 10 and 11.
        payrollConfig = objClassCommon.CheckPageExistsInLicense(185);
        string strMaxLength = "";
        // Builds one startup script that passes localized alert texts to the client functions
        // MaxLengthh, SetAlertMessages and SetAlertCheckDate. Each text is wrapped in single
        // quotes, in the order those functions expect.
        strMaxLength += "<script language='javascript'>";
        strMaxLength += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strMaxLength += "SetAlertMessages('" + rm.GetString("Alert_FillDetails", ci) + "','" + rm.GetString("Alert_FillFromToDate", ci) + "');";
        strMaxLength += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) +
                       "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) +
                       "','" + rm.GetString("Alert_Invalidyearentry", ci) +
                       "','" + rm.GetString("Alert_Invalidmonthentry", ci) +
                       "','" + rm.GetString("Alert_Invaliddateentry", ci) +
                       "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) +
                    "','" + rm.GetString("Alert_Entertime", ci) +
                    "','" + rm.GetString("Alert_Invalidvalueforhours", ci) +
                    "','" + rm.GetString("Alert_Invalidvalueforminites", ci) +
                    "','" + rm.GetString("Alert_Invalidtimeformat1", ci) +
                    "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) +
                    "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) +
                    "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) +
                    "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) +
                    "','" + rm.GetString("Alert_Invalidvalueforhours", ci) +
                    "','" + rm.GetString("Alert_Invalidvalueforminites", ci) +
                       "');";
        strMaxLength += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strMaxLength);
      
        // Runs after payrollConfig is known. The payroll block at the end of Page_Load runs after
        // this and overrides the visibility of columns 10, 11 and 12.
        UserRights();
        // Hidden fields carry the session's input date and time formats to client-side validation.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
        Hidden2.Value = Convert.ToString(Session["ITimeFormat"]);
        this.ds_Year = objClassCommon.GetYearsetting();
        // With no year-setting row, the user gets an alert and is sent to the organization
        // year-setting page. StartYear, EndYear and YearSettings_Id stay unset for this request.
        if (ds_Year.Tables[0].Rows.Count <= 0)
        {
            string strLeavePolicyYear = string.Empty;
            strLeavePolicyYear += "<script language='javascript'>";
            strLeavePolicyYear += "alert('" + rm.GetString("Msg_DefineYearSettinginOrganizationSettings", ci) + "');location.replace('../Organization Settings/Organization_YearSetting.aspx')";
            strLeavePolicyYear += "</script>";
            Page.RegisterStartupScript("AlertLeavePolicyYear", strLeavePolicyYear);
            
        }
        else
        {
            StartYear = Convert.ToInt32(ds_Year.Tables[0].Rows[0]["StartYear"]);
            EndYear = Convert.ToInt32(ds_Year.Tables[0].Rows[0]["EndYear"]);
            // YearSettings_Id is kept in ViewState as a string so it survives postbacks.
            ViewState["YearSettings_Id"] = Convert.ToString(ds_Year.Tables[0].Rows[0]["YearSettings_Id"]);
            ds_Year.Dispose();
        }
        

               // The group row is looked up for the logged-in employee (Session["EmpAutoId"]).
               // Only Tables[0] row 0's GroupName is read.
               dsEmployeeGroup = objLeaveApplicationEventData.GetEmployeeGroupName(Convert.ToInt32(Session["EmpAutoId"])); // Rno:14505

            if ((dsEmployeeGroup.Tables[0].Rows.Count > 0))
            {
                // Someone is treated as a super admin when their group is named exactly
                // "SuperAdmin" or when Session["HasSpecialRights"] is the string "True".
                if ((Convert.ToString(dsEmployeeGroup.Tables[0].Rows[0]["GroupName"]) == "SuperAdmin") || (Convert.ToString(Session["HasSpecialRights"]) == "True"))
                {
                    // DataSourceID is cleared before it is reassigned. Super admins get
                    // ObjectDataSource4 in payroll mode and ObjectDataSource2 otherwise.
                    grv_LeaveApplication.DataSourceID = "";
                    grv_LeaveApplication.DataSourceID = payrollConfig == 1 ? ObjectDataSource4.ID : ObjectDataSource2.ID;
                    ViewState["GroupName"] = "SuperAdmin";
                }
                else
                {
                    // Normal users get ObjectDataSource3 or ObjectDataSource1, and columns 2 to 4
                    // (employee id, employee name, level name, going by the captions in
                    // LoadStrings) are hidden.
                    grv_LeaveApplication.DataSourceID = payrollConfig == 1 ? ObjectDataSource3.ID : ObjectDataSource1.ID;
                    grv_LeaveApplication.Columns[2].Visible = false;
                    grv_LeaveApplication.Columns[3].Visible = false;
                    grv_LeaveApplication.Columns[4].Visible = false;
                    ViewState["GroupName"] = "Normal";
                }
            }
            else
            {
                // An employee with no group row is handled exactly like a normal user.
                grv_LeaveApplication.DataSourceID = payrollConfig == 1 ? ObjectDataSource3.ID : ObjectDataSource1.ID;
                grv_LeaveApplication.Columns[2].Visible = false;
                grv_LeaveApplication.Columns[3].Visible = false;
                grv_LeaveApplication.Columns[4].Visible = false;
                ViewState["GroupName"] = "Normal";

            }

            // Non-admin users do not get the swipe-card and employee-detail filter rows.
            if ((Convert.ToString(ViewState["GroupName"]) == "Normal"))
            {
                trSwipeCardNo.Visible = false;
                trEmployeeDetails.Visible = false;
            }
            // This comes after UserRights, so in payroll mode column 11 is always shown and column
            // 12 always hidden, whatever viewPrv and deletePrv say.
            if (payrollConfig == 1)
            {
                grv_LeaveApplication.Columns[10].Visible = false;
                grv_LeaveApplication.Columns[11].Visible = true;
                grv_LeaveApplication.Columns[12].Visible = false;
            }
    }

    protected void btn_Add_Click(object sender, EventArgs e)
    {
        // This local shadows the field and repeats the same license check, so the redirect does
        // not rely on Page_Load's value.
        int payrollConfig = 0;
        payrollConfig = objClassCommon.CheckPageExistsInLicense(185);
        if (payrollConfig == 1)
        {
            // When the license check returns 1, the multiple-leave add page is used; otherwise the
            // single-leave add page. Response.Redirect(url) ends the current response.
            Response.Redirect("TA_UI_Transactions_MultipleLeaveApplicationAdd.aspx");
        }
        else
        {
            Response.Redirect("TA_UI_Transactions_LeaveApplicationAdd.aspx");
        }
    }

    protected void btn_Clear_Click(object sender, EventArgs e)
    {
        // Clears all filters and returns the grid to the unfiltered source for the current mode
        // and group. Any earlier error text is then removed.
        grid_RestoreDefault();
        lbl_Error.Text = string.Empty;
    }

    protected void btn_Search_Click(object sender, EventArgs e)
    {        
        // Applies the filter, then blocks the request thread for 1000 ms before the response
        // continues.
        FillGrid_Search();
        
         System.Threading.Thread.Sleep(1000);
        
    }

    #endregion Events


    #region Methods

    /// <summary>
    /// Method Declarations
    /// </summary>
    /// <param name="ci"></param>
    /// 

    private void LoadStrings(CultureInfo ci)
    {
        // Sets header, label and button captions from resources. Grid captions are set by column
        // index, so columns 1 to 9 must keep their order in the markup.
        lbl_Header.Text = rm.GetString("Transactions_LeaveApplication", ci);
        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblTimePeriod.Text = rm.GetString("ShiftExchange_DateRange", ci);
        lblLeaveStartDate.Text = rm.GetString("email_FromDate", ci);
        lblLeaveEndDate.Text = rm.GetString("email_ToDate", ci);

        lblTimePeriod.Text = rm.GetString("ShiftExchange_DateRange", ci);
        // The two non-breaking spaces put a gap before the button text.
        btn_Search.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Search", ci);
        btn_Clear.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Clear", ci);
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        
        // Column 0 gets no caption here. Columns 10 to 12 are the action columns whose visibility
        // UserRights controls.
        grv_LeaveApplication.Columns[1].Caption = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        grv_LeaveApplication.Columns[2].Caption = rm.GetString("email_EmployeeId", ci);
        grv_LeaveApplication.Columns[3].Caption = rm.GetString("email_EmployeeName", ci);
        grv_LeaveApplication.Columns[4].Caption = rm.GetString("LevelDetails_LevelName", ci);
        grv_LeaveApplication.Columns[5].Caption = rm.GetString("Report_Duration", ci);
        grv_LeaveApplication.Columns[6].Caption = rm.GetString("Type_Of_Leave", ci);
        grv_LeaveApplication.Columns[7].Caption = rm.GetString("email_Status", ci);
        grv_LeaveApplication.Columns[8].Caption = rm.GetString("email_Reason", ci);
        grv_LeaveApplication.Columns[9].Caption = rm.GetString("email_Remarks", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);

        lblFilter.Text = rm.GetString("lblFilter", ci);
        lblDataView.Text = rm.GetString("lblDataView", ci);
    }

    /// <summary>
    /// Event Handler defination for 'EmptyDataTemplate' in gridview
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void GetEmptyText(Object sender, EventArgs e)
    {
        // Bound to the grid's empty-data label. The sender must be a Label, or the cast throws
        // InvalidCastException.
        Label objLbl_Control = (Label)sender;
        objLbl_Control.Text = rm.GetString("Alert_Norecordsfound", ci);

    }

    private void UserRights()
    {
        // Rights are read for form 22 and the user group in Session["userGroup_Id"]; only the
        // first row's addPrv, viewPrv and deletePrv are used.
        ds_Checkuser = objCheckUser.checkRights(22, Convert.ToInt32(Session["userGroup_Id"]), "");
        // With no rights row at all, the user is sent to TransactionLandingPage.aspx.
        // Response.Redirect ends the response there.
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A DBNull flag is treated as no right; only the value 1 grants it.
            if ((ds_Checkuser.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value) && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1))
            {
                btn_Add.Visible = true;
            }
            else
            {
                btn_Add.Visible = false;
            }

            // With the view right, payroll mode shows column 11 and hides column 10, and the other
            // mode does the reverse.
            if ((ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != System.DBNull.Value) && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1))
            {
                if (payrollConfig == 1)
                {
                    grv_LeaveApplication.Columns[11].Visible = true;
                    grv_LeaveApplication.Columns[10].Visible = false;
                }
                else
                {
                    grv_LeaveApplication.Columns[11].Visible = false;
                    grv_LeaveApplication.Columns[10].Visible = true;
                }
            }
            else
            {
                // Without the view right, both columns 10 and 11 are hidden in either mode.
                if (payrollConfig == 1)
                {
                    grv_LeaveApplication.Columns[11].Visible = false;
                    grv_LeaveApplication.Columns[10].Visible = false;
                }
                else
                {
                    grv_LeaveApplication.Columns[11].Visible = false;
                    grv_LeaveApplication.Columns[10].Visible = false;
                }
            }
            // Column 12 follows deletePrv. In payroll mode, Page_Load hides it again afterwards.
            if ((ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value) && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1))
            {
                grv_LeaveApplication.Columns[12].Visible = true;

            }
            else
            {
                grv_LeaveApplication.Columns[12].Visible = false;

            }
        }
        else
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }

    /// <summary>
    /// Empties every filter box and goes back to the first page. The data source is picked with the
    /// same mapping as Page_Load: payroll with SuperAdmin gives 4, payroll otherwise 3, non-payroll
    /// SuperAdmin 2, otherwise 1.
    /// </summary>
    private void grid_RestoreDefault()
    {
        txt_EmpName.Text = string.Empty;
        txtEmployeeId.Text = string.Empty;
        txtLeaveStartDate.Text = string.Empty;
        txtLeaveEndDate.Text = string.Empty;
        txtSwipeCard.Text = string.Empty;
        grv_LeaveApplication.PageIndex = 0;

        // Reads the group from ViewState, which Page_Load has already set in this request.
        if (payrollConfig == 1)
        {
            if (Convert.ToString(this.ViewState["GroupName"]) == "SuperAdmin")
            {
                grv_LeaveApplication.DataSourceID = ObjectDataSource4.ID;
            }
            else
            {
                grv_LeaveApplication.DataSourceID = ObjectDataSource3.ID;

            }
        }
        else
        {
            if (Convert.ToString(this.ViewState["GroupName"]) == "SuperAdmin")
            {
                grv_LeaveApplication.DataSourceID = ObjectDataSource2.ID;
            }
            else
            {
                grv_LeaveApplication.DataSourceID = ObjectDataSource1.ID;

            }
        }

    }

    private void FillGrid_Search()
    {
        // The trimmed name and id are written back into the text boxes, so the grid filter sees
        // them without surrounding spaces.
        string strEmpName = txt_EmpName.Text.Trim();
        txt_EmpName.Text = strEmpName;        
        string strEmpID = txtEmployeeId.Text.Trim();
        txtEmployeeId.Text = strEmpID;

        bool blnRecordFound = true;
        string strFromDate = string.Empty, strToEmployee = string.Empty;
        // Both dates are converted from the session's display format with DateConvertion. The
        // results are tested for empty and later parsed with Convert.ToDateTime under the current
        // culture.
        string strDateFormat = Convert.ToString(Session["MDateFormat"]);//Rno:14346
        strFromDate = objClassCommon.DateConvertion(strDateFormat, Convert.ToString(txtLeaveStartDate.Text));// Rno:14346
        strToEmployee = objClassCommon.DateConvertion(strDateFormat, Convert.ToString(txtLeaveEndDate.Text));// Rno:14346
        string strSwipeCard = "";
        // The swipe-card text is trimmed and each single quote doubled; the result lives only in
        // this local.
        strSwipeCard = Convert.ToString(txtSwipeCard.Text).Trim().Replace("'", "''");        
        // blnRecordFound starts true and becomes false when both dates are empty or both are given
        // in order. If exactly one date is filled, it stays true and grid_RestoreDefault clears
        // every filter, the filled date included.
        if (strFromDate == string.Empty && strToEmployee == string.Empty)
        {
            blnRecordFound = false;
        }
        else if (strFromDate != string.Empty && strToEmployee != string.Empty)
        {
            // An end date earlier than the start date shows Alert_FromDateLessThanToDate and
            // clears DataSourceID, so the grid binds to nothing until the next search or clear.
            if (Convert.ToDateTime(strToEmployee).Date < Convert.ToDateTime(strFromDate).Date)
            {
                // This lookup passes no culture, so the resource manager uses the current UI
                // culture rather than ci.
                base.Message(rm.GetString("Alert_FromDateLessThanToDate"));
                grv_LeaveApplication.DataSourceID = "";
                return;
            }
            else
            {
                blnRecordFound = false;
            }
        }

        if (blnRecordFound == true)
        {
            grid_RestoreDefault();
        }
        else
        {

            // The error text is cleared and the grid reset to page 0, so filtered results start at
            // their first page. The data source is reassigned with the same four-way mapping used
            // elsewhere.
            lbl_Error.Text = string.Empty;            
            grv_LeaveApplication.PageIndex = 0;
            if (payrollConfig == 1)
            {
                if (Convert.ToString(this.ViewState["GroupName"]) == "SuperAdmin")
                {
                    grv_LeaveApplication.DataSourceID = ObjectDataSource4.ID;
                }
                else
                {
                    grv_LeaveApplication.DataSourceID = ObjectDataSource3.ID;

                }
            }
            else
            {
                if (Convert.ToString(this.ViewState["GroupName"]) == "SuperAdmin")
                {
                    grv_LeaveApplication.DataSourceID = ObjectDataSource2.ID;
                }
                else
                {
                    grv_LeaveApplication.DataSourceID = ObjectDataSource1.ID;

                }
            }          
          

        }

    }
    #endregion Methods

    #region Grid Events

    /// <summary>
    /// Grid Event Defination 
    /// </summary>
    protected void grv_LeaveApplication_HtmlRowCreated(object sender,ASPxGridViewTableRowEventArgs e)
    {
        // Runs the base page's Page_Load on every row-created event, before the row-type check.
        base.Page_Load(sender, e);
        // Only data rows are translated; header, footer and group rows pass through unchanged.
        if (e.RowType == GridViewRowType.Data)
        {
            //Following code for implementing language change for "Status" column
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            // The resource manager and culture are rebuilt from the session language for each data
            // row.
            rm = new ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));

            ci = System.Threading.Thread.CurrentThread.CurrentCulture;

            string strDtToDate = Convert.ToString(e.GetValue("Leave_ApplicationDate"));

            // The status label is found by the row's visible index in the template column holding
            // "lbl_Status". Only the exact English values Approved, Forwarded, Pending and
            // Rejected are replaced; any other text is left as stored.
            Label lblStatus = (Label)grv_LeaveApplication.FindRowCellTemplateControl(((ASPxGridViewRowEventArgs)(e)).VisibleIndex, null, "lbl_Status");
            if (lblStatus.Text == "Approved")
            {
                lblStatus.Text = rm.GetString("btn_Approved", ci);
            }
            else if (lblStatus.Text == "Forwarded")
            {
                lblStatus.Text = rm.GetString("btn_Forwarded", ci);
            }
            else if (lblStatus.Text == "Pending")
            {
                lblStatus.Text = rm.GetString("btn_Pending", ci);
            }
            else if (lblStatus.Text == "Rejected")
            {
                lblStatus.Text = rm.GetString("btn_Reject", ci);
            }

            // Only the first matching branch applies. Exact matches (Restricted Holiday, Comp Off,
            // ESI) replace the whole text, while the LOP and Leave branches replace just that
            // word. For example, "Sick Leave" becomes "Sick " plus the localized word for Leave,
            // and a text containing both "LOP" and "Leave" is changed only at "LOP".
            Label lblLeaveType = (Label)grv_LeaveApplication.FindRowCellTemplateControl(((ASPxGridViewRowEventArgs)(e)).VisibleIndex, null, "lbl_LeaveType");

            if (lblLeaveType.Text == "Restricted Holiday")
            {
                lblLeaveType.Text = rm.GetString("Holiday_RestrictedHoliday", ci);
            }
            else if (lblLeaveType.Text == "Comp Off")
            {
                lblLeaveType.Text = rm.GetString("Caption_CompOff", ci);
            }
            else if (lblLeaveType.Text.Contains("LOP"))
            {
                lblLeaveType.Text = lblLeaveType.Text.Replace("LOP", rm.GetString("lbl_LOP", ci));
            }
            else if (lblLeaveType.Text == "ESI")
            {
                lblLeaveType.Text = rm.GetString("Caption_ESI", ci);
            }
            else if (lblLeaveType.Text.Contains("Leave"))
            {
                lblLeaveType.Text = lblLeaveType.Text.Replace("Leave", rm.GetString("LeaveApplication_Leave", ci));
            }

        }
    }

    /// <summary>
    /// Event Defination For Delete Button
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_delete_Click_1(object sender, EventArgs e)
    {

        // The delete link carries the application id in CommandName, the employee code in
        // ValidationGroup and the employee name in CommandArgument. A sender that is not a
        // LinkButton gives null and a NullReferenceException on the next line.
        LinkButton lnkDelete = sender as LinkButton;

        iLeaveApplication_Id = Convert.ToInt32(lnkDelete.CommandName);
        // Must run before any ViewState key below is read. It loads status, dates, leave type,
        // days and borrow flag for this application into ViewState.
        this.ViewDetails();
        // These are overwritten from the employee record if MailToReportingTo runs later in this
        // request.
        ViewState["EmpID"] = lnkDelete.ValidationGroup.ToString();
        ViewState["EmpName"] = lnkDelete.CommandArgument;
        // Start of Approval Required Or Not

        string strLeaveStatus = string.Empty;
        // Whether approval applies depends on license check 110 in payroll mode and 228 otherwise.
        // A result other than 1 means no approval is needed.
        int CheckPageExists = 0;

        // To check whether Page exists in License
        if (payrollConfig == 1)
        {
            CheckPageExists = objClassCommon.CheckPageExistsInLicense(110);
        }
        else
        {
            CheckPageExists = objClassCommon.CheckPageExistsInLicense(228);
        }

        if (CheckPageExists == 1)
        {
            // Approval settings are read per company, using the company of the application's
            // employee rather than of the logged-in user.
            int iCompanyID = GetCompanyId(Convert.ToInt32(ViewState["iEmployeeID"]));
            DataSet ds_ApprovalSettings = new DataSet();
            ShiftEvenData objSEvent = new ShiftEvenData();
            ds_ApprovalSettings = objSEvent.SelectApprovalSettings(iCompanyID);
            // If the settings DataSet is null or has no tables, strLeaveStatus stays empty, which
            // is handled as approval required.
            if (ds_ApprovalSettings != null)
            {
                if (ds_ApprovalSettings.Tables.Count > 0)
                {
                    if (ds_ApprovalSettings.Tables[0].Rows.Count > 0)
                    {
                        if (payrollConfig == 1)
                        {
                            // Payroll mode reads the LeaveSanction flag, the other mode the
                            // Approval flag. A false value marks the application as
                            // ApprovalNotRequired, which later triggers the year-closure update.
                            if (Convert.ToBoolean(ds_ApprovalSettings.Tables[0].Rows[0]["LeaveSanction"]) == false)
                            {
                                strLeaveStatus = "ApprovalNotRequired";
                            }
                        }
                        else
                        {
                            if (Convert.ToBoolean(ds_ApprovalSettings.Tables[0].Rows[0]["Approval"]) == false)
                            {
                                strLeaveStatus = "ApprovalNotRequired";
                            }
                        }
                    }
                    else
                    {
                        // An empty settings table stops the delete with a message; nothing is
                        // deleted.
                        base.Message(rm.GetString("Msg_ApprovalSettings", ci));
                        return;
                    }
                }
            }
        }
        else
        {
            // Without the licensed approval page, every deletable application counts as not
            // needing approval.
            strLeaveStatus = "ApprovalNotRequired";
        }
        // End of Approval Required Or Not
        
        if (this.ViewState["StatusOfApplication"].ToString() == "Rejected")
        {
            if ((Convert.ToString(Session["UserGroupName"]) == "SuperAdmin") || (Convert.ToString(Session["HasSpecialRights"]) == "True"))
			{
                // In payroll mode a rejected application is deleted straight away, with no borrow
                // check, year-closure update or mail.
                if (payrollConfig == 1)
                {
                    objLeaveApplicationEventData.Delete_LeaveApplication(iLeaveApplication_Id, Convert.ToInt32(Session["EmpAutoId"]));

                    // Every successful delete ends with the same startup script: an alert, then
                    // location.replace back to this list page, so the grid reloads on a fresh GET.
                    string strLeaveApplicationDeleted = "";
                    strLeaveApplicationDeleted += "<script language='javascript'>";
                    strLeaveApplicationDeleted += "alert('" + rm.GetString("Alert_LeaveApplicationDeleted", ci) + "');";
                    strLeaveApplicationDeleted += "location.replace('TA_UI_Transactions_LeaveApplication.aspx');";
                    strLeaveApplicationDeleted += "</script>";
                    Page.RegisterStartupScript("AlertLDel65507866", strLeaveApplicationDeleted);
                }
                else
                {
				
				// Outside payroll mode, the "True" setting of Session["IndividualUsers"] blocks
				// the delete, using a fixed English alert text.
				if (Convert.ToString(Session["IndividualUsers"]) == "True")
				{
					Page.RegisterStartupScript("statusalert", "<script language='javascript'>alert('Rejected Leave Application Cannot be Deleted');</script>");
				}
				else
				{
  					objLeaveApplicationEventData.Delete_LeaveApplication(iLeaveApplication_Id,Convert.ToInt32(Session["EmpAutoId"]));
					string strLeaveApplicationDeleted = "";
					strLeaveApplicationDeleted += "<script language='javascript'>";
					strLeaveApplicationDeleted += "alert('" + rm.GetString("Alert_LeaveApplicationDeleted", ci) + "');";
					strLeaveApplicationDeleted += "location.replace('TA_UI_Transactions_LeaveApplication.aspx');";
					strLeaveApplicationDeleted += "</script>";
					Page.RegisterStartupScript("AlertLDel65507866", strLeaveApplicationDeleted);	//Rno:14346


				}
                }
			}
			else
			{
				// Users who are neither super admin nor special get the same fixed English alert.
				Page.RegisterStartupScript("statusalert", "<script language='javascript'>alert('Rejected Leave Application Cannot be Deleted');</script>");
			}
		}
		else
		{
            // A pending application, or any application not needing approval, can be deleted by
            // any user who sees the delete link. This happens only if no borrowed leave exists for
            // the same dates, leave type and employee.
            if (this.ViewState["StatusOfApplication"].ToString() == "Pending" || strLeaveStatus == "ApprovalNotRequired")
			{
                int BorrowLeaveCount = objLeaveApplicationEventData.CheckBorrowLeaveExists(this.ViewState["LeaveFromDate"].ToString(), this.ViewState["LeaveToDate"].ToString(), Convert.ToInt32(this.ViewState["LeaveTypeId"]), Convert.ToInt32(this.ViewState["iEmployeeID"]));
                if (BorrowLeaveCount > 0)
                {
                    // Any borrow record (count above 0) blocks the delete and only shows a
                    // message.
                    base.Message(rm.GetString("Msg_BorrowLeavesareavailabletodelete", ci));
                }
                else
                {
                    // The order matters: the row is deleted first, then the year closure is
                    // adjusted, then mail is sent. All three read the values ViewDetails put into
                    // ViewState.
                    objLeaveApplicationEventData.Delete_LeaveApplication(iLeaveApplication_Id, Convert.ToInt32(Session["EmpAutoId"]));

                    //Update YearClosure table,release pending leaves when the application is deleted
                    YearClosureUpdate(strLeaveStatus);
                    //Code for mailing to user on deletion of leave application   
                    this.MailToReportingTo();

                    string strLeaveApplicationDeleted = "";
                    strLeaveApplicationDeleted += "<script language='javascript'>";
                    strLeaveApplicationDeleted += "alert('" + rm.GetString("Alert_LeaveApplicationDeleted", ci) + "');";
                    strLeaveApplicationDeleted += "location.replace('TA_UI_Transactions_LeaveApplication.aspx');";
                    strLeaveApplicationDeleted += "</script>";
                    Page.RegisterStartupScript("AlertLDel65507866", strLeaveApplicationDeleted);
                }
			}
			else
			{
				// Any other status (for example Approved or Forwarded) needs super admin or
				// special rights. Others get Alert_Cannotdeletethisrecordd.
				if ((Convert.ToString(Session["UserGroupName"]) == "SuperAdmin") || (Convert.ToString(Session["HasSpecialRights"]) == "True"))
				{
                    if (payrollConfig == 1)
                    {
                        // In payroll mode, super admins go through the same borrow check, delete,
                        // year-closure and mail steps as a pending delete.
                        int BorrowLeaveCount = objLeaveApplicationEventData.CheckBorrowLeaveExists(this.ViewState["LeaveFromDate"].ToString(), this.ViewState["LeaveToDate"].ToString(), Convert.ToInt32(this.ViewState["LeaveTypeId"]), Convert.ToInt32(this.ViewState["iEmployeeID"]));
                        if (BorrowLeaveCount > 0)
                        {
                            base.Message(rm.GetString("Msg_BorrowLeavesareavailabletodelete", ci));
                            return;
                        }
                        objLeaveApplicationEventData.Delete_LeaveApplication(iLeaveApplication_Id, Convert.ToInt32(Session["EmpAutoId"]));
                        YearClosureUpdate(strLeaveStatus);
                        //Code for mailing to user on deletion of leave application   
                        this.MailToReportingTo();

                        string strLeaveApplicationDeleted = "";
                        strLeaveApplicationDeleted += "<script language='javascript'>";
                        strLeaveApplicationDeleted += "alert('" + rm.GetString("Alert_LeaveApplicationDeleted", ci) + "');";
                        strLeaveApplicationDeleted += "location.replace('TA_UI_Transactions_LeaveApplication.aspx');";
                        strLeaveApplicationDeleted += "</script>";
                        Page.RegisterStartupScript("AlertLDel65507866", strLeaveApplicationDeleted);
                    }
                    else
                    {
				
					// Outside payroll mode, the IndividualUsers setting blocks even super admins,
					// here with the localized message.
					if (Convert.ToString(Session["IndividualUsers"]) == "True")
					{
                        Page.RegisterStartupScript("statusalert", "<script language='javascript'>alert('" + rm.GetString("Alert_Cannotdeletethisrecordd", ci) + "');</script>");
					}
					else
					{
						// Same borrow check as for pending applications; a positive count stops
						// the handler before anything is deleted.
						int BorrowLeaveCount=objLeaveApplicationEventData.CheckBorrowLeaveExists(this.ViewState["LeaveFromDate"].ToString(),this.ViewState["LeaveToDate"].ToString(),Convert.ToInt32(this.ViewState["LeaveTypeId"]),Convert.ToInt32(this.ViewState["iEmployeeID"]));
						if(BorrowLeaveCount > 0)
						{
							base.Message(rm.GetString("Msg_BorrowLeavesareavailabletodelete", ci));
							return;
						}
                        objLeaveApplicationEventData.Delete_LeaveApplication(iLeaveApplication_Id, Convert.ToInt32(Session["EmpAutoId"]));
                        YearClosureUpdate(strLeaveStatus);
						//Code for mailing to user on deletion of leave application   
						 this.MailToReportingTo();	
						string strLeaveApplicationDeleted="";
						strLeaveApplicationDeleted += "<script language='javascript'>";
						strLeaveApplicationDeleted += "alert('" + rm.GetString("Alert_LeaveApplicationDeleted", ci) + "');";
						strLeaveApplicationDeleted += "location.replace('TA_UI_Transactions_LeaveApplication.aspx');";
						strLeaveApplicationDeleted += "</script>";
						Page.RegisterStartupScript("AlertLDel65507866",strLeaveApplicationDeleted);
                    }
                    }
				}
				else
				{
                    Page.RegisterStartupScript("statusalert", "<script language='javascript'>alert('" + rm.GetString("Alert_Cannotdeletethisrecordd", ci) + "');</script>");

				}
			}
		}
	}
    public void ViewDetails()
    {
        DataSet Get_LeaveApplication = new DataSet();
        // Only row 0 of the first table is read. An unknown id with no rows throws when it is
        // indexed.
        Get_LeaveApplication = objLeaveApplicationEventData.SelectLeaveApplication(iLeaveApplication_Id);
        this.iEmployeeID = Convert.ToInt32(Get_LeaveApplication.Tables[0].Rows[0]["Employee_Id"]);
        YearSettingID = Convert.ToInt32(Get_LeaveApplication.Tables[0].Rows[0]["YearSettings_Id"]);
        this.ViewState["iEmployeeID"] = iEmployeeID.ToString();
        this.ViewState["StatusOfApplication"] = Get_LeaveApplication.Tables[0].Rows[0]["Status"].ToString();
        this.ViewState["lblType"] = Get_LeaveApplication.Tables[0].Rows[0]["Type"].ToString();
        this.ViewState["LeaveTypeId"] = Get_LeaveApplication.Tables[0].Rows[0]["LeaveType_Id"].ToString();
        this.ViewState["LeaveFromDate"] = Get_LeaveApplication.Tables[0].Rows[0]["Leave_FromDate"].ToString();
        this.ViewState["LeaveToDate"] = Get_LeaveApplication.Tables[0].Rows[0]["Leave_ToDate"].ToString();
        this.ViewState["IsBorrow"] = Get_LeaveApplication.Tables[0].Rows[0]["IsBorrow"].ToString();
        this.ViewState["NumberOfDays"] = Get_LeaveApplication.Tables[0].Rows[0]["NumberOfDays"].ToString();
        this.ViewState["Application_Date"] = Get_LeaveApplication.Tables[0].Rows[0]["Leave_ApplicationDate"].ToString();
        this.ViewState["Leave_Reason"] = Get_LeaveApplication.Tables[0].Rows[0]["Reason"].ToString();
        this.ViewState["Leave_Type"] = Get_LeaveApplication.Tables[0].Rows[0]["LeaveType"].ToString();
        this.ViewState["From_session"] = Get_LeaveApplication.Tables[0].Rows[0]["Leave_SessionFrom"].ToString();
        this.ViewState["To_session"] = Get_LeaveApplication.Tables[0].Rows[0]["Leave_SessionTo"].ToString();
    }

    public void YearClosureUpdate(string strLeaveStatus)
    {
        // if approval Is Not Required then Update The Yearclosure on Deletion Of Record 
        if (strLeaveStatus == "ApprovalNotRequired")
        {
            // Runs only for ApprovalNotRequired. When approval is required, the balance and
            // processed data are left untouched.
            int intEmployee_Id = Convert.ToInt32(this.ViewState["iEmployeeID"]);
            string strType = this.ViewState["lblType"].ToString();
            // Only records of Type "Leave" adjust the year-closure balance; other types skip
            // straight to resetting the processed-data flag.
            if (strType == "Leave")
            {

                double NumberOfDays = Convert.ToDouble(this.ViewState["NumberOfDays"]);
                int LeaveTypeID = Convert.ToInt32(this.ViewState["LeaveTypeId"]);
                // NumberOfDays goes back to the balance with mode "R", or "RB" when IsBorrow
                // parses as true. IsBorrow must be a string Convert.ToBoolean accepts, such as
                // "True" or "False".
                if (Convert.ToBoolean(this.ViewState["IsBorrow"]) == false)
                    objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(NumberOfDays, LeaveTypeID, intEmployee_Id,
                        "R", Convert.ToInt32(Session["EmpAutoId"]), YearSettingID);
                else
                    objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(NumberOfDays, LeaveTypeID, intEmployee_Id, "RB", Convert.ToInt32(Session["EmpAutoId"]), YearSettingID);    
            }
            // The processed-data flag is set to 0 for the employee over the application's stored
            // from and to dates, whatever the type.
            objLeaveApplicationEventData.UpdateProcessedDataFlag(intEmployee_Id, this.ViewState["LeaveFromDate"].ToString(), this.ViewState["LeaveToDate"].ToString(),0);

        }
    }    
  
    #region MailToReportingTo
    /// <summary>
    /// To Send mail  to Reportingmgrs
    /// </summary>
    private void MailToReportingTo()
    {

        //Getting EmployeeEmailId from DataBase   

        string strEmployeeEmailId = string.Empty;
        string strSanctionEmailID = string.Empty;
        // ToString on the session values throws if MDateFormat or MTimeFormat is missing from the
        // session.
        gstrDateFormat = this.Session["MDateFormat"].ToString();
        gstrTimeFormat = this.Session["MTimeFormat"].ToString();

        strStatusType = "deleted";

        // Employee details are read again for the application's employee. If a row exists, EmpID
        // and EmpName are replaced with the stored code and "FirstName LastName".
        ds_EmployeeDetails = objLeaveApplicationEventData.GetEmployeeDetails
            (Convert.ToInt32(this.ViewState["iEmployeeID"]));
        if (ds_EmployeeDetails.Tables[0].Rows.Count > 0)
        {
            strlevelName = ds_EmployeeDetails.Tables[0].Rows[0]["levelName"].ToString();
            strEmployeeEmailId = ds_EmployeeDetails.Tables[0].Rows[0]["emailId"].ToString();
            
            this.ViewState["EmpID"] = Convert.ToString(ds_EmployeeDetails.Tables[0].Rows[0]["Employee_Code_Id"]);
            this.ViewState["EmpName"] = Convert.ToString(ds_EmployeeDetails.Tables[0].Rows[0]["Employee_FirstName"]) + " " + Convert.ToString(ds_EmployeeDetails.Tables[0].Rows[0]["Employee_LastName"]);

            strlevelName = Convert.ToString(ds_EmployeeDetails.Tables[0].Rows[0]["levelName"]);
        }
        //Getting the MailAdress of ReportingTo
        ds_EmailIdOfReportingTo = objPermissionEventData.SelectMailIdOfReportingTo(Convert.ToInt32(this.ViewState["iEmployeeID"]));    
        // The sanction-authority address is optional. It stays an empty string unless the first
        // row has a non-null, non-empty EmailId.
        dsEmailIdOfSanctionAuthority = objPermissionEventData.SelectMailIdOfSanctionAuthority(Convert.ToInt32(this.ViewState["iEmployeeID"]));
        strSanctionEmailID = string.Empty;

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
                            strSanctionEmailID = dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"].ToString();  
                        }
                    }
                }
            }
        }


        // Mail is sent only when the reporting-to person has a non-empty email. Otherwise nothing
        // is sent and nothing is recorded in the email trigger.
        if (ds_EmailIdOfReportingTo.Tables[0].Rows.Count > 0)
        {
            if (ds_EmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"] !=
                System.DBNull.Value)
            {
                if (ds_EmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                {
                    strEmailIdReportingTo =
                        ds_EmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"].ToString();
                    //Code For Sending an Email to ReportingTo In case of InsertMode
                    this.SendMail(strEmployeeEmailId, strEmailIdReportingTo, strSanctionEmailID, Convert.ToDouble(this.ViewState["NumberOfDays"]), Convert.ToString(this.ViewState["LeaveFromDate"]), Convert.ToString(this.ViewState["LeaveToDate"]), Convert.ToString(this.ViewState["Application_Date"]), Convert.ToString(this.ViewState["EmpName"]), Convert.ToString(this.ViewState["EmpID"]), Convert.ToString(this.ViewState["Leave_Reason"]), strlevelName, Convert.ToString(this.ViewState["Leave_Type"]));
                }
            }
        }
    }
    #endregion MailToReportingTo

    #region SendMail
    /// <summary>
    /// To send leave application as an email
    /// </summary>
    /// <param name="ToMailId">To Email Address</param>
    private void SendMail(string strEmployeeEmailId, string ToMailId, string SanctionMailId, double NumberOfDaysApplied, string FromDate, string ToDate, string ApplicationDate, string EmployeeName, string Employee_Code_Id, string strReason, string strlevelName, string strLeaveType)
    {

        // The sender address is kept in a local as well, so the catch block can record it if
        // sending fails.
        string FromMailId = string.Empty;
        //Declaring MailMessage
        System.Net.Mail.MailMessage Email = new System.Net.Mail.MailMessage();
        // Declaring SMTP Client
        SmtpClient SMTPClient = new SmtpClient();
        System.Net.Mime.ContentType mimeType = new System.Net.Mime.ContentType("text/plain");
        System.Net.Mime.ContentType htmlType = new System.Net.Mime.ContentType("text/html");


        // Set to "Deleted" only just before the subject is built. If an earlier step throws, the
        // logged subject ends with an empty status.
        string status = string.Empty;
        AlternateView htmlView = null;
      

        try
        {

            // Same mapping as the grid's leave-type column, so the email shows the same localized
            // wording.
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



            DataTable dtEmailScripts = new DataTable();

            // The body comes from the stored "New Leave Application Form" template, and only its
            // first row's ScriptText is used. If no row exists, indexing it throws and the message
            // is logged instead of sent.
            string strTemplateName = "New Leave Application Form";

            dtEmailScripts = objLeaveApplicationEventData.GetEmailScripts(strTemplateName);
            string strHtmlString = Convert.ToString(dtEmailScripts.Rows[0]["ScriptText"]);

            // The sender is the logged-in user's email when the session holds a non-empty one;
            // otherwise the FromId app setting.
            if (this.Session["loginEmailId"] != null)
                {
                    if (Convert.ToString(Session["loginEmailId"])!=string.Empty)
                    {
                        Email.From = new MailAddress(Convert.ToString(Session["loginEmailId"]));
                        FromMailId = Convert.ToString(Session["loginEmailId"]);
                    }
                    else
                    {
                        Email.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
                        FromMailId = Convert.ToString(ConfigurationManager.AppSettings.Get("FromId"));
                    }
                }
                else
                {
                    Email.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
                    FromMailId = Convert.ToString(ConfigurationManager.AppSettings.Get("FromId"));
                }
            
            Email.To.Add(new MailAddress(ToMailId));
            status = "Deleted";
                    // The subject has the form "<localized prefix> - <application date> | <code> -
                    // <name> | <level> - Deleted". For example, an application by code E01 at
                    // level L1 ends with "| E01 - A B | L1 - Deleted".
                    Email.Subject = rm.GetString("email_YourLeaveApplicationFor", ci) + " - " + DateTime.Parse(ApplicationDate).ToString(this.Session["MDateFormat"].ToString()) + " | " + Employee_Code_Id + " - " + EmployeeName + " | " + strlevelName + " - " + status;
            // The employee is copied only when their address is non-empty and differs, as text,
            // from the sender.
            if (Convert.ToString(Email.From) != strEmployeeEmailId)
            {
                if (strEmployeeEmailId != string.Empty)
                {
                    Email.CC.Add(new MailAddress(strEmployeeEmailId));
                }
            }

            // Each <<placeholder>> in the template is replaced everywhere it occurs: labels with
            // localized strings, values with the parameters and the ViewState session fields. The
            // dates are parsed with DateTime.Parse and printed in the session's MDateFormat.
            Email.Body = strHtmlString.Replace("<<lblleaveapplicationform>>", rm.GetString("email_LeaveApplicationForm", ci));


            Email.Body = Email.Body.Replace("<<ltr_rtl>>", rm.GetString("Direction", ci));

            Email.Body = Email.Body.Replace("<<lblemployeeid>>", rm.GetString("email_EmployeeId", ci));
            Email.Body = Email.Body.Replace("<<employeeid>>", Employee_Code_Id);
            Email.Body = Email.Body.Replace("<<employeename>>", EmployeeName);
            Email.Body = Email.Body.Replace("<<lblemployeename>>", rm.GetString("email_EmployeeName", ci));
            Email.Body = Email.Body.Replace("<<applicationdate>>", DateTime.Parse(ApplicationDate).ToString(this.Session["MDateFormat"].ToString()));
            Email.Body = Email.Body.Replace("<<lblapplicationdate>>", rm.GetString("email_LeaveApplicationDate", ci));
            Email.Body = Email.Body.Replace("<<leavetype>>", strLeaveType);
            Email.Body = Email.Body.Replace("<<lblleavetype>>", rm.GetString("lbl_leavetype", ci));
            Email.Body = Email.Body.Replace("<<numberdaysapplied>>", Convert.ToString(NumberOfDaysApplied));
            Email.Body = Email.Body.Replace("<<lblnumberdaysapplied>>", rm.GetString("email_NumberOfDaysApplied", ci));
            Email.Body = Email.Body.Replace("<<lblleavedate>>", rm.GetString("email_LeaveDate", ci));

            Email.Body = Email.Body.Replace("<<fromdate>>", DateTime.Parse(FromDate).ToString(this.Session["MDateFormat"].ToString()));
            Email.Body = Email.Body.Replace("<<lblfromdate>>", rm.GetString("email_FromDate", ci));
            Email.Body = Email.Body.Replace("<<todate>>", DateTime.Parse(ToDate).ToString(this.Session["MDateFormat"].ToString()));
            Email.Body = Email.Body.Replace("<<lbltodate>>", rm.GetString("email_ToDate", ci));
            Email.Body = Email.Body.Replace("<<lblsession>>", rm.GetString("email_Session", ci));
            Email.Body = Email.Body.Replace("<<fromsession>>", Convert.ToString(this.ViewState["From_session"]));
            // Both session labels reuse the from-date and to-date captions.
            Email.Body = Email.Body.Replace("<<lblfromsession>>", rm.GetString("email_FromDate", ci));
            Email.Body = Email.Body.Replace("<<tosession>>", Convert.ToString(this.ViewState["To_session"]));
            Email.Body = Email.Body.Replace("<<lbltosession>>", rm.GetString("email_ToDate", ci));
            Email.Body = Email.Body.Replace("<<reason>>", strReason);
            Email.Body = Email.Body.Replace("<<lblreason>>", rm.GetString("email_Reason", ci));
                  
            // The approval link is removed only where the template contains this exact markup,
            // character for character; any other form of it stays in the body.
            string dummy = "<a href=<<LinkData>>><font face=\"Arial\" size=\"2\">Click here for approval</font></a>";
            Email.Body = Email.Body.Replace(dummy, string.Empty);


            // The filled body is also attached as a text/html alternate view, so mail clients
            // render its markup.
            htmlView = AlternateView.CreateAlternateViewFromString(Email.Body, htmlType);
            //Including HTML tags in the EmailBody
            Email.AlternateViews.Add(htmlView);

            //Code to get values from webConfig file and assigning to variables.
            SMTPClient.Host = ConfigurationManager.AppSettings.Get("SMTPClientHost");
            // SMTP settings all come from app settings. SSLEnable "1" turns on SSL,
            // MailAuthentication "0" uses default credentials, and "1" uses the configured user
            // and password.
            string strHost = ConfigurationManager.AppSettings.Get("SMTPClientHost");
            string strPort = ConfigurationManager.AppSettings.Get("SMTPPort");
            string strEnableSSL = ConfigurationManager.AppSettings.Get("SSLEnable");
            string strAuthentication = ConfigurationManager.AppSettings.Get("MailAuthentication");
            string strMailAuthenticateUser = ConfigurationManager.AppSettings.Get("MailAuthenticateUser");
            string strMailAuthenticatePassword = ConfigurationManager.AppSettings.Get("MailAuthenticatePassword");
            if (strAuthentication == "1")
            {
                // With authentication "1", the configured password is stored encrypted and
                // decrypted here before use.
                strMailAuthenticatePassword = Cryptographys.Cryptography.Decrypt(strMailAuthenticatePassword, "<ENCRYPTION_KEY>");
            }

            // A missing or non-numeric SMTPPort throws here, which sends control to the outer
            // catch and the email-trigger log.
            SMTPClient.Port = Convert.ToInt32(strPort);
            if (strEnableSSL == "1")
            {
                SMTPClient.EnableSsl = true;
            }
            else
            {
                SMTPClient.EnableSsl = false;
            }

            if (strAuthentication == "0")
            {
                SMTPClient.UseDefaultCredentials = true;
            }
            else
            {
                SMTPClient.UseDefaultCredentials = false;
            }

            if (strAuthentication == "1")
            {
                NetworkCredential cr = new NetworkCredential(strMailAuthenticateUser, strMailAuthenticatePassword,
                                                             strHost);
                // The same credential is registered for several schemes, but only the NTLM entry
                // is read back and assigned to the client.
                var credentialCache = new CredentialCache();
                try
                {
                    credentialCache.Add(strHost, Convert.ToInt32(strPort), "Basic", cr);
                    credentialCache.Add(strHost, Convert.ToInt32(strPort), "NTLM", cr);
                    credentialCache.Add(strHost, Convert.ToInt32(strPort), "Digest", cr);
                    credentialCache.Add(strHost, Convert.ToInt32(strPort), "Kerberos", cr);
                    credentialCache.Add(strHost, Convert.ToInt32(strPort), "Negotiate", cr);
                    SMTPClient.Credentials = credentialCache.GetCredential(strHost, Convert.ToInt32(strPort), "NTLM");
                }
                catch (Exception)
                {
                    // A failure while building the credential cache is swallowed here, and the
                    // send still goes ahead.
                    blnCheckEmail = false;
                }
            }
            SMTPClient.DeliveryMethod = SmtpDeliveryMethod.Network;
            // Any exception from Send, or from any step above, lands in the outer catch.
            SMTPClient.Send(Email);
           
        }
        catch
        {
            blnCheckEmail = false;

            

            #region New Code
            // A failed mail is recorded with the application id, sender, recipient, employee
            // address, a subject and whatever Body was built so far, under the type
            // "LeaveApplication". This subject uses the email_LeaveApplicationForm label and the
            // raw, unformatted ApplicationDate string.
            objLeaveApplicationEventData.InsertLeaveApplicationDetailsInEmailTrigger
                (iLeaveApplication_Id, FromMailId, ToMailId, strEmployeeEmailId, rm.GetString("email_LeaveApplicationForm", ci) + " - " + ApplicationDate + " | " + Employee_Code_Id + " - " + EmployeeName + " | " + strlevelName + " - " + status, Convert.ToString(Email.Body), "", "LeaveApplication");
            #endregion New Code

        }



    }

    #endregion SendMail


    #endregion Grid Events





}
