/*
 * Shows late-in records in a grid, filtered by criteria passed in the query string, and lets a
 * user attach a reason to a row as an exemption request. Page_Load rebuilds all filter fields from
 * the query string on every request, because each grid event rebinds through BindGridViewData with
 * the same arguments. Saving a reason first decides the request's status from license checks and
 * the company's approval settings. It then stores the reason with ReasonEntry_LateIn, builds a
 * mail from a stored template and sends it to the employee's reporting person. The View button
 * instead opens the report viewer in a new window with the same filters.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Threading;
using System.Globalization;
using System.Net.Mail;
using System.Resources;
using System.Reflection;

using cls_Main;

using BusinessAccessLayer;
using DevExpress.Web;
using AdvanceAttendanceEventsArgs;

public partial class Reports_TA_UI_Report_LateInGrid : Base.BasePage
{
    /// <summary>
    /// objcommon supplies the license checks and the mail sending used when a reason is saved.
    /// </summary>
    private cls_Common objcommon = new cls_Common(); protected System.Web.UI.WebControls.Label lblLateEntry;
    protected System.Web.UI.WebControls.SiteMapPath site;
    protected System.Web.UI.WebControls.GridView grv_LateIn;
    protected System.Web.UI.WebControls.LinkButton btn_View;
    protected System.Web.UI.WebControls.LinkButton btnBack;
    protected System.Web.UI.WebControls.HiddenField hidLevels;
    private GetReports rptEmp = new GetReports();
    private Rpt_Common rptcommon = new Rpt_Common();

    #region Variable Declaration
    /// <summary>
    /// The filter values below are refilled from the query string on every Page_Load and passed
    /// unchanged to every BindGridViewData call.
    /// </summary>
    private string EmpID = string.Empty;
    private int shiftID = 0;
    private int No_Days = 0;
    private string levelID = string.Empty;
    private string from = string.Empty;
    private string to = string.Empty;
    private string Empname = string.Empty;
    private int employeeCategory = 0;
    private int employeeType = 0;
    private string userGroupName = string.Empty;
    private string gradeLevel = string.Empty;
    private string strReportType = string.Empty;
    private string ParentLevelid = string.Empty;
    private string strSwipeCard = string.Empty;
    private string Designation = string.Empty;
    private string Gender = string.Empty;
    private long EmpAutoID = 0;
    #endregion
    #region Page Load
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
    /// <summary>
    /// rm, ci and source_Language are set at the start of Page_Load; LoadStrings and
    /// PrepareMailBody read rm and ci.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    private string source_Language;
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        // The site map path uses the provider named in session.
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        LoadStrings(ci);

        EmpID = Convert.ToString(Request.QueryString["EmpID"]);

        shiftID = Convert.ToInt32(Request.QueryString["Shift"]);
        from = Convert.ToString(Request.QueryString["From"]);
        to = Convert.ToString(Request.QueryString["To"]);
        Empname = Convert.ToString(Request.QueryString["EmpName"]);
        ParentLevelid = Convert.ToString(Request.QueryString["ParentLevelId"]);
        // levelID is whatever getNodes returns for the ParentLevelId query value and the session's
        // LevelRights; a missing ParentLevelId converts to 0.
        levelID = rptcommon.getNodes(Convert.ToInt16(ParentLevelid), Convert.ToString(Session["LevelRights"]));

        employeeCategory = Convert.ToInt32(Request.QueryString["employeeCategory"]);
        employeeType = Convert.ToInt32(Request.QueryString["employeeType"]);
        userGroupName = Convert.ToString(Request.QueryString["userGroupName"]);
        gradeLevel = Convert.ToString(Request.QueryString["gradeLevel"]);
        strReportType = Convert.ToString(Request.QueryString["ReportType"]);
        strSwipeCard = Convert.ToString(Request.QueryString["SwipeCard"]);
        Designation = Convert.ToString(Request.QueryString["Designation"]);
        Gender = Convert.ToString(Request.QueryString["Gender"]);
        EmpAutoID = Convert.ToInt64(Request.QueryString["EmpAutoID"]);

        No_Days = Convert.ToInt32(Request.QueryString["No_Days"]);

        if (!IsPostBack)
        {
            // The grid is bound here only on the first request; later binds happen in the row
            // command and paging handlers. Designation and ParentLevelid must convert to integers,
            // with a missing value giving 0. Every call passes ExportType 1 and empty minExceptHrs
            // and status.
            BindGridViewData(EmpID, levelID, from, to, Empname, shiftID, employeeCategory, employeeType, userGroupName, gradeLevel, strSwipeCard, Convert.ToInt32(ParentLevelid),Convert.ToInt32(Designation), Gender, EmpAutoID, 1, "", No_Days, "");
        }
    }

    #endregion
    #region View Button Click Events

    /// <summary>
    /// Opens the report viewer in a new window with the same filters and leaves this page's grid
    /// untouched.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        try
        {
            if (this.Page.IsValid == true)
            {
                string strNewWindow = "";
                strNewWindow += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";                
                strNewWindow += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
                strNewWindow += "<script language='javascript'>";
                // Each string filter is URL-encoded into the query; Level and ParentLevelId both
                // carry ParentLevelid, and the report type is sent as Normal.
                string strReportUrl = "TA_UI_Report_ReportViewer.aspx?ReportName=LateEntry&dtFrom=" + HttpUtility.UrlEncode(from) + "&dtTo=" + HttpUtility.UrlEncode(to) +
                       "&No_Days=" + No_Days +
                       "&empid=" + HttpUtility.UrlEncode(EmpID) + "&shft=" + shiftID +
                       "&EmpName=" + HttpUtility.UrlEncode(Empname) + "&Level=" + HttpUtility.UrlEncode(ParentLevelid) +
                       "&EmpCategory=" + employeeCategory + "&EmpType=" + employeeType +
                       "&ParentLevelId=" + HttpUtility.UrlEncode(ParentLevelid) + "&UserGroupName=" + HttpUtility.UrlEncode(userGroupName) +
                       "&GradeLevel=" + HttpUtility.UrlEncode(gradeLevel) + "&Normal=" + HttpUtility.UrlEncode(strReportType) + "&SwipeCard=" + HttpUtility.UrlEncode(strSwipeCard) +
                       "&Designation=" + Convert.ToInt32(Designation) + "&Gender=" + HttpUtility.UrlEncode(Gender);
                // The finished URL is escaped for a JavaScript string literal before it is placed
                // inside window.open's quotes.
                strNewWindow += "window.open('" + HttpUtility.JavaScriptStringEncode(strReportUrl) +
                   "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                strNewWindow += "</script>";
                Response.Write(strNewWindow);
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    #endregion

    #region Language Translation

    /// <summary>
    /// Column headers are set by position, so reordering the grid's columns in markup means
    /// changing these indexes.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblLateEntry.Text = rm.GetString("Reports_LateEntry_Report", ci);
        grv_LateIn.Columns[0].HeaderText = rm.GetString("email_EmployeeId", ci);
        grv_LateIn.Columns[1].HeaderText = rm.GetString("email_EmployeeName", ci);
        grv_LateIn.Columns[2].HeaderText = rm.GetString("LevelDetails_LevelName", ci);
        grv_LateIn.Columns[3].HeaderText = rm.GetString("Reports_Date", ci);
        grv_LateIn.Columns[4].HeaderText = rm.GetString("ManualTimeEntry_In_Time", ci);
        grv_LateIn.Columns[5].HeaderText = rm.GetString("Late_Entry_LateBy", ci);
        grv_LateIn.Columns[6].HeaderText = rm.GetString("email_Reason", ci);
    }

    #endregion

    #region Helper Methods
    /// <summary>
    /// Returns true only when a record is found for recordID, it has a non-empty reportingTo
    /// address, the template yields a non-empty body and SendMail succeeds; any earlier miss
    /// returns false without sending.
    /// </summary>
    private bool GetReportingToDetails_SendMail(long recordID, string reason, string status)
    {
        bool success = false;
        string strToMail = string.Empty;
        DataSet ds = new DataSet();
        ds = rptcommon.GetEmployeeLateEntryDetailsUsingProcessID(recordID);
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                strToMail = Convert.ToString(ds.Tables[0].Rows[0]["reportingTo"]);
                if (strToMail != "")
                {
                    string strMailBody = PrepareMailBody(Convert.ToString(ds.Tables[0].Rows[0]["Employee_Code_Id"]), Convert.ToString(ds.Tables[0].Rows[0]["empName"]),
                                 Convert.ToString(ds.Tables[0].Rows[0]["Date"]), Convert.ToString(ds.Tables[0].Rows[0]["InTime"]), Convert.ToString(ds.Tables[0].Rows[0]["LateIn"]), reason);
                    if (strMailBody != "")
                        success = SendMail(strToMail, Convert.ToString(ds.Tables[0].Rows[0]["EmailId"]), strMailBody, Convert.ToString(ds.Tables[0].Rows[0]["Employee_Code_Id"]),
                                      Convert.ToString(ds.Tables[0].Rows[0]["empName"]), Convert.ToString(ds.Tables[0].Rows[0]["Date"]), status);
                }
            }
        }
        return success;
    }

    /// <summary>
    /// The sender is the logged-in user's email when the session has one, otherwise the FromId app
    /// setting. The employee's own address is copied only when it is not empty and differs from the
    /// sender's string form. Any exception, including one from an invalid address, makes the method
    /// return false.
    /// </summary>
    private bool SendMail(string toMail, string ccmail, string mailbody, string employeeid, string employeeName, string date, string status)
    {
        try
        {

            MailMessage mailmsg = new MailMessage();
            if(Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
                mailmsg.From = new MailAddress(Convert.ToString(Session["loginEmailId"]));
            else
                mailmsg.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
            mailmsg.To.Add(new MailAddress(toMail));
            // The subject reads: Exemption Request Form - date | employee id - name | status.
            mailmsg.Subject = "Exemption Request Form - " + date + " | " + employeeid + " - " + employeeName + " | " + status;
            mailmsg.Body = mailbody;
            if(Convert.ToString(mailmsg.From) != ccmail)
            {
                if (ccmail != string.Empty)
                    mailmsg.CC.Add(new MailAddress(ccmail));
            }            
            objcommon.SendMail(mailmsg);
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Loads the ExemptionRequest template and replaces each &lt;&lt;...&gt;&gt; placeholder, some
    /// labels from resources and some with fixed English text. It returns an empty string when no
    /// template row exists, and the caller then sends no mail.
    /// </summary>
    private string PrepareMailBody(string Employee_Code_Id, string EmployeeName, string ApplicationDate, string intime, string lateby, string strReason)
    {
        string strEmailScript = "";
        DataTable dt = new DataTable();
        LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
        dt = objLeaveApplicationEventData.GetEmailScripts("ExemptionRequest");
        if (dt.Rows.Count > 0)
        {
            strEmailScript = Convert.ToString(dt.Rows[0]["ScriptText"]);
            strEmailScript = strEmailScript.Replace("<<lblemployeeid>>", rm.GetString("email_EmployeeId", ci));
            strEmailScript = strEmailScript.Replace("<<employeeid>>", Employee_Code_Id);
            strEmailScript = strEmailScript.Replace("<<lblemployeename>>", rm.GetString("email_EmployeeName", ci));
            strEmailScript = strEmailScript.Replace("<<employeename>>", EmployeeName);
            strEmailScript = strEmailScript.Replace("<<lblapplicationdate>>", "Date");
            strEmailScript = strEmailScript.Replace("<<applicationdate>>", ApplicationDate);
            strEmailScript = strEmailScript.Replace("<<lblintime>>", "In Time");
            strEmailScript = strEmailScript.Replace("<<intime>>", intime);
            strEmailScript = strEmailScript.Replace("<<lbllateby>>", "Late By");
            strEmailScript = strEmailScript.Replace("<<lateby>>", lateby);
            strEmailScript = strEmailScript.Replace("<<reason>>", strReason);
            strEmailScript = strEmailScript.Replace("<<lblreason>>", rm.GetString("email_Reason", ci));
            // Every display:block in the template becomes display:none, which hides those elements
            // in the sent mail.
            strEmailScript = strEmailScript.Replace("display:block", "display:none");
        }
        return strEmailScript;
    }
    #endregion

    /// <summary>
    /// DevExpress grid handler: the Edit command button stays visible only for rows whose status is
    /// Pending, empty or -; any other status hides it.
    /// </summary>
    protected void grv_LateIn_CommandButtonInitialize(object sender, ASPxGridViewCommandButtonEventArgs e)
    {
        ASPxGridView grid = sender as ASPxGridView;
        string status = Convert.ToString(grid.GetRowValues(e.VisibleIndex, new string[] { "status" }));
        if (!((status == "Pending") || (status == null) || (status == "") || (status == "-")))
        {
            if (e.ButtonType == ColumnCommandButtonType.Edit)
                e.Visible = false;
        }
    }

    /// <summary>
    /// Handles the grid's custom row commands; each path ends by rebinding, because the grid's data
    /// is not kept between requests.
    /// </summary>
    protected void grv_LateIn_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "EditRow")
        {
            // The row index comes from the GridViewRow that contains the clicked link.
            int rowIndex = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
            grv_LateIn.EditIndex = rowIndex;
            // Rebinding after setting EditIndex renders that row in its edit template, so
            // txtReason can be found only after this call.
            BindGridViewData(EmpID, levelID, from, to, Empname, shiftID, employeeCategory, employeeType, userGroupName, gradeLevel, strSwipeCard, Convert.ToInt32(ParentLevelid), Convert.ToInt32(Designation), Gender, EmpAutoID, 1, "", No_Days, "");

            TextBox textBox = (TextBox)grv_LateIn.Rows[rowIndex].FindControl("txtReason");
            if (textBox != null)
                textBox.Focus();
        }
        else if (e.CommandName == "CancelUpdate")
        {
            grv_LateIn.EditIndex = -1;
            BindGridViewData(EmpID, levelID, from, to, Empname, shiftID, employeeCategory, employeeType, userGroupName, gradeLevel, strSwipeCard, Convert.ToInt32(ParentLevelid), Convert.ToInt32(Designation), Gender, EmpAutoID, 1, "", No_Days, "");
        }
        else if (e.CommandName == "UpdateRow")
        {
            int rowIndex = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
            // Reads the reason typed in the edit row; an empty reason saves nothing and puts focus
            // back in the box.
            string reason = ((TextBox)grv_LateIn.Rows[rowIndex].FindControl("txtReason")).Text;
            TextBox textBox = (TextBox)grv_LateIn.Rows[rowIndex].FindControl("txtReason");
            if (reason != "")
            {
                string transID = ((Label)grv_LateIn.Rows[rowIndex].FindControl("lblProcessRecID")).Text;
                string strEmpAutoId = ((Label)grv_LateIn.Rows[rowIndex].FindControl("lblEmpAutoID")).Text;
                string strStatus = "Pending";

                string strApprovalStatus = string.Empty;
                int result = 0;
                int empTypeApproval = 0;
                int companyApproval = 0;
                // Company approval settings are consulted only when both license checks return 1.
                // If 248 is not 1 the status becomes Approved; if 248 is 1 but 228 is not, the
                // status stays Pending.
                empTypeApproval = objcommon.CheckPageExistsInLicense(248);
                companyApproval = objcommon.CheckPageExistsInLicense(228);
                if (empTypeApproval == 1)
                {
                    if (companyApproval == 1)
                    {
                        int CompanyId = base.GetCompanyId(Convert.ToInt32(strEmpAutoId));
                        DataSet ds = new DataSet();
                        ShiftEvenData objShiftEvenData = new ShiftEvenData();
                        ds = objShiftEvenData.SelectApprovalSettings(CompanyId);
                        if (ds != null)
                        {
                            if (ds.Tables.Count > 0)
                            {
                                if (ds.Tables[0].Rows.Count > 0)
                                {
                                    // A company whose Approval flag is false gets Approved
                                    // directly. Otherwise GetApprovalStatus decides, given the
                                    // logged-in employee, the row's employee and ReportsBasedOn,
                                    // and Pending is kept when it returns empty.
                                    if (!Convert.ToBoolean(ds.Tables[0].Rows[0]["Approval"]))
                                        strStatus = "Approved";
                                    else
                                    {
                                        strApprovalStatus = objShiftEvenData.GetApprovalStatus(Convert.ToInt32(Session["EmpAutoID"]), Convert.ToString(strEmpAutoId), Convert.ToBoolean(Session["ReportsBasedOn"]));
                                        if (strApprovalStatus != string.Empty && strApprovalStatus != null)
                                            strStatus = strApprovalStatus;
                                    }
                                }
                                else
                                    strStatus = "Pending";
                            }
                        }
                    }
                }
                else
                    strStatus = "Approved";

                // A positive result means the reason was stored; only then is the mail attempted.
                result = rptEmp.ReasonEntry_LateIn(Convert.ToInt64(transID), reason, Convert.ToInt64(strEmpAutoId), strStatus);
                bool succ = false;

                if (result > 0)
                {
                    succ = GetReportingToDetails_SendMail(Convert.ToInt64(transID), Convert.ToString(reason), strStatus);
                }

                // The edit row is closed and the grid rebound before the message, so the saved
                // reason is shown.
                grv_LateIn.EditIndex = -1;
                BindGridViewData(EmpID, levelID, from, to, Empname, shiftID, employeeCategory, employeeType, userGroupName, gradeLevel, strSwipeCard, Convert.ToInt32(ParentLevelid),Convert.ToInt32(Designation), Gender, EmpAutoID, 1, "", No_Days, "");
                
                // Three outcomes are reported: not saved, saved and mailed, or saved but the mail
                // not sent.
                if (result <= 0)
                    Message("Exemption request could not be saved");
                else if (succ)
                    Message("Exemption request has been saved successfully");
                else
                    Message("Exemption request has been saved successfully, but email not send");
            }
            else
            {
                Message("Fill reason and then click save button");
                textBox.Focus();
            }
        }
    }

    /// <summary>
    /// Fetches late-in rows with SelectLateInstanceReport and binds them only when the first table
    /// has rows; an empty result does not rebind the grid.
    /// </summary>
    private void BindGridViewData(string Emp_Id, string levelID, string dtFromDate, string dtToDate, string empName, int shift, int employeeCategory, int employeeType, string userGroupName, string gradeLevel, string strSwipeCard, int ParentId, int DesignationId, string Gender, long strEmpAutoId, int ExportType, string minExceptHrs, int NumberofDays, string status)
    {
        DataSet ds = new DataSet();
        ds = rptEmp.SelectLateInstanceReport(Emp_Id, levelID, dtFromDate, dtToDate, empName, shift, employeeCategory, employeeType, userGroupName, gradeLevel, strSwipeCard, ParentId, DesignationId, Gender, strEmpAutoId, ExportType, minExceptHrs, NumberofDays, status);
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                grv_LateIn.DataSource = ds;
                grv_LateIn.DataBind();
            }
        }
    }

    /// <summary>
    /// For data rows whose status label is not -, the edit link is hidden from every user group
    /// except superadmin.
    /// </summary>
    protected void grv_LateIn_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblStatus = (Label)e.Row.FindControl("lblStatus");
            if (lblStatus != null)
            {
                if (lblStatus.Text != "-")
                {
                    LinkButton lnkbtnEdit = (LinkButton)e.Row.FindControl("lnkbtnEdit");
                    if (lnkbtnEdit != null)
                    {
                        if (Convert.ToString(Session["userGroupName"]) != "superadmin")
                            lnkbtnEdit.Visible = false;
                    }
                }
            }         
        }
    }

    /// <summary>
    /// Paging needs a rebind with the new page index, because the data source is not stored across
    /// postbacks.
    /// </summary>
    protected void grv_LateIn_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grv_LateIn.PageIndex = e.NewPageIndex;
        BindGridViewData(EmpID, levelID, from, to, Empname, shiftID, employeeCategory, employeeType, userGroupName, gradeLevel, strSwipeCard, Convert.ToInt32(ParentLevelid),Convert.ToInt32(Designation), Gender, EmpAutoID, 1, "", No_Days, "");
    }
}
