/*
 * Shows a grid of late arrivals filtered by query-string values, lets a user enter a reason on a
 * row to raise an exemption request, and opens a report viewer window with the same filters.
 * Page_Load copies every filter into fields on each request, so the row-command, paging and view
 * handlers that run after it can reuse them. Saving a reason picks a status from licence checks
 * and company approval settings, stores it through rptEmp, then mails the reporting-to address a
 * body filled from a template. BindGridViewData is the only place the grid gets its data source,
 * so every change of edit row or page is followed by a call to it.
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
using System.Net.Mail;
using System.Resources;
using System.Threading;
using System.Globalization;


public partial class Reports_TA_UI_Report_LateInGrid : Base.BasePage
{

    /// <summary>
    /// Helper objects for shared utilities, report queries and report lookups; a new set is created
    /// for each request.
    /// </summary>
    cls_Common objcommon = new cls_Common();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    /// <summary>
    /// Filter values are rebuilt from the query string on every request, postbacks included,
    /// because Page_Load runs before the control event handlers that read them.
    /// </summary>
    string EmpID = string.Empty;
    string levelID = string.Empty;
    string from = string.Empty;
    string to = string.Empty;
    string Empname = string.Empty;
    string userGroupName = string.Empty;
    string gradeLevel = string.Empty;
    string strReportType = string.Empty;
    string ParentLevelid = string.Empty;
    string strSwipeCard = string.Empty;
    string Designation = string.Empty;
    string Gender = string.Empty;
    /// <summary>
    /// rm and ci are set in Page_Load and are used by LoadStrings and PrepareMailBody, so neither
    /// method can run before Page_Load has set them.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;

    int shiftID;
    int No_Days;
    int employeeCategory;
    int employeeType;
    string source_Language;
    long EmpAutoID;
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the session's active-language string, so the labels and mail
        // captions follow the language chosen for the session.
        rm = new ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // Runs on postbacks too, so the button texts and column headers are reloaded from
        // resources on every request.
        LoadStrings(ci);
        EmpID = Convert.ToString(Request.QueryString["EmpID"]);
        // Convert.ToInt32 turns a missing query value into 0 and throws FormatException on
        // non-numeric text; the other numeric filters below behave the same way.
        shiftID = Convert.ToInt32(Request.QueryString["Shift"]);
        from = Convert.ToString(Request.QueryString["From"]);
        to = Convert.ToString(Request.QueryString["To"]);
        Empname = Convert.ToString(Request.QueryString["EmpName"]);
        ParentLevelid = Convert.ToString(Request.QueryString["ParentLevelId"]);
        // ParentLevelid goes through Convert.ToInt16, so a missing value becomes 0 and a value
        // above 32767 throws OverflowException before any binding happens.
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

        // The grid is bound only on the first load; on postbacks it keeps its view-state rows
        // until a handler rebinds it.
        if (!IsPostBack)
        {
            // ExportType is fixed at 1, and minExceptHrs and status are passed as empty strings,
            // so the grid is never filtered by those two values; Designation becomes 0 when it is
            // missing.
            this.BindGridViewData(this.EmpID, this.levelID, this.from, this.to, this.Empname, this.shiftID, this.employeeCategory, this.employeeType, this.userGroupName, this.gradeLevel, this.strSwipeCard, (int)Convert.ToInt32(this.ParentLevelid), Convert.ToInt32(this.Designation), this.Gender, this.EmpAutoID, 1 ,"",No_Days ,"");
        }
    }
    /// <summary>
    /// Writes a small script that opens the report viewer in a new window instead of redirecting
    /// the current page.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        try
        {
            if (Page.IsValid == true)
            {

                string halfPath = "";
                halfPath = halfPath + "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                halfPath = halfPath + "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
                halfPath = halfPath + "<script language='javascript'>";
                // Text filters are URL-encoded while the integer ones are appended as they are;
                // ParentLevelid is sent as both Level and ParentLevelId, and strReportType travels
                // as Normal.
                halfPath = halfPath + "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=LateEntry&dtFrom=" + HttpUtility.UrlEncode(this.from) + "&dtTo=" + HttpUtility.UrlEncode(this.to) + "&No_Days=" + this.No_Days + "&empid=" + HttpUtility.UrlEncode(this.EmpID) + "&shft=" + this.shiftID + "&EmpName=" + HttpUtility.UrlEncode(this.Empname) + "&Level=" + HttpUtility.UrlEncode(this.ParentLevelid) + "&EmpCategory=" + this.employeeCategory + "&EmpType=" + this.employeeType + "&ParentLevelId=" + HttpUtility.UrlEncode(this.ParentLevelid) + "&UserGroupName=" + HttpUtility.UrlEncode(this.userGroupName) + "&GradeLevel=" + HttpUtility.UrlEncode(this.gradeLevel) + "&Normal=" + HttpUtility.UrlEncode(this.strReportType) + "&SwipeCard=" + HttpUtility.UrlEncode(this.strSwipeCard) + "&Designation=" + Convert.ToInt32(this.Designation) +
                    "&Gender=" + HttpUtility.UrlEncode(this.Gender) + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                halfPath = halfPath + "</script>";
                // Response.Write puts the script into the response ahead of the page markup, which
                // is why it carries its own doctype and compatibility meta tag.
                Response.Write(halfPath);
            }
        }
        catch (Exception exp)
        {
            throw exp;
        }
    }
    private void LoadStrings(CultureInfo ci)
    {
        // Two non-breaking spaces go in front of each button caption.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblLateEntry.Text = rm.GetString("Reports_LateEntry_Report", ci);


        // The header indexes 0 to 6 must match the column order in the markup: id, name, level,
        // date, in time, late by and reason.
        grv_LateIn.Columns[0].HeaderText = rm.GetString("email_EmployeeId", ci);
        grv_LateIn.Columns[1].HeaderText = rm.GetString("email_EmployeeName", ci);
        grv_LateIn.Columns[2].HeaderText = rm.GetString("LevelDetails_LevelName", ci);
        grv_LateIn.Columns[3].HeaderText = rm.GetString("Reports_Date", ci);
        grv_LateIn.Columns[4].HeaderText = rm.GetString("ManualTimeEntry_In_Time", ci);
        grv_LateIn.Columns[5].HeaderText = rm.GetString("Late_Entry_LateBy", ci);
        grv_LateIn.Columns[6].HeaderText = rm.GetString("email_Reason", ci);

    }
    /// <summary>
    /// Returns true only when the record's first row has a non-empty reportingTo, the template
    /// gives a non-empty body and SendMail succeeds; a missing table or row, or an empty address,
    /// returns false without sending anything. The employee's EmailId from the same row is passed
    /// on as the CC address.
    /// </summary>
    private bool GetReportingToDetails_SendMail(long recordID, string reason, string status)
    {

        bool ret = false;
        string ReportingTo = string.Empty;


        DataSet ds = new DataSet();
        ds = rptcommon.GetEmployeeLateEntryDetailsUsingProcessID(recordID);

        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {

                ReportingTo = Convert.ToString(ds.Tables[0].Rows[0]["reportingTo"]);


                if (ReportingTo != "")
                {
                    string mailStatus = PrepareMailBody(Convert.ToString(ds.Tables[0].Rows[0]["Employee_Code_Id"]), Convert.ToString(ds.Tables[0].Rows[0]["empName"]), Convert.ToString(ds.Tables[0].Rows[0]["Date"]), Convert.ToString(ds.Tables[0].Rows[0]["InTime"]), Convert.ToString(ds.Tables[0].Rows[0]["LateIn"]), reason);
                    if (mailStatus != "")
                    {
                        ret = SendMail(ReportingTo, Convert.ToString(ds.Tables[0].Rows[0]["EmailId"]), mailStatus, Convert.ToString(ds.Tables[0].Rows[0]["Employee_Code_Id"]), Convert.ToString(ds.Tables[0].Rows[0]["empName"]), Convert.ToString(ds.Tables[0].Rows[0]["Date"]), status);
                    }
                }
            }
        }

        return ret;
    }
    /// <summary>
    /// Sends from the logged-in user's session address when one is set, and from the FromId
    /// application setting otherwise. The subject looks like "Exemption Request Form - &lt;date&gt;
    /// | &lt;code&gt; - &lt;name&gt; | Pending". Any exception, from a bad address or a failed
    /// send, is caught and turned into false, so callers cannot tell the cases apart.
    /// </summary>
    private bool SendMail(string toMail, string ccmail, string mailbody, string employeeid, string employeeName, string date, string status)
    {

        bool ret = false;
        try
        {
            MailMessage mailMessage = new MailMessage();
            if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
            {
                mailMessage.From = new MailAddress(Convert.ToString(Session["loginEmailId"]));
            }
            else
            {
                mailMessage.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
            }

            mailMessage.To.Add(new MailAddress(toMail));
            mailMessage.Subject = "Exemption Request Form - " + date + " | " + employeeid + " - " + employeeName + " | " + status;

            mailMessage.Body = mailbody;

            // The CC is added only when it is non-empty and differs from the From text, so the
            // sender is not copied on its own mail.
            if (Convert.ToString(mailMessage.From) != ccmail && ccmail != string.Empty)
            {
                mailMessage.CC.Add(new MailAddress(ccmail));
            }
            objcommon.SendMail(mailMessage);
            ret = true;
        }
        catch
        {
            ret = false;
        }

        return ret;
    }
    /// <summary>
    /// Loads the "ExemptionRequest" template and fills its placeholders. It returns an empty string
    /// when no template row exists, and GetReportingToDetails_SendMail then skips the send.
    /// </summary>
    private string PrepareMailBody(string Employee_Code_Id, string EmployeeName, string ApplicationDate, string intime, string lateby, string strReason)
    {
        string mailbody = "";

        DataTable dt_mailScripts = new DataTable();
        LeaveApplicationEventData objleaves = new LeaveApplicationEventData();
        dt_mailScripts = objleaves.GetEmailScripts("ExemptionRequest");

        if (dt_mailScripts.Rows.Count > 0)
        {
            mailbody = Convert.ToString(dt_mailScripts.Rows[0]["ScriptText"]);
            // Some labels come from resources in the session culture, while Date, In Time and Late
            // By are fixed English text.
            mailbody = mailbody.Replace("<<lblemployeeid>>", rm.GetString("email_EmployeeId", ci));
            mailbody = mailbody.Replace("<<employeeid>>", Employee_Code_Id);
            mailbody = mailbody.Replace("<<lblemployeename>>", rm.GetString("email_EmployeeName", ci));
            mailbody = mailbody.Replace("<<employeename>>", EmployeeName);
            mailbody = mailbody.Replace("<<lblapplicationdate>>", "Date");
            mailbody = mailbody.Replace("<<applicationdate>>", ApplicationDate);
            mailbody = mailbody.Replace("<<lblintime>>", "In Time");
            mailbody = mailbody.Replace("<<intime>>", intime);
            mailbody = mailbody.Replace("<<lbllateby>>", "Late By");
            mailbody = mailbody.Replace("<<lateby>>", lateby);
            // The reason token and its label token are different strings, so the order of these
            // two replacements does not change the result.
            mailbody = mailbody.Replace("<<reason>>", strReason);
            mailbody = mailbody.Replace("<<lblreason>>", rm.GetString("email_Reason", ci));

            // Every "display:block" in the template becomes "display:none", so the template
            // sections styled that way are hidden in the mail.
            mailbody = mailbody.Replace("display:block", "display:none");
        }

        return mailbody;
    }

    /// <summary>
    /// Hides the Edit command button on any row whose "status" value is not Pending, null, empty or
    /// "-", so only rows that have no decided request can be edited.
    /// </summary>
    protected void grv_LateIn_CommandButtonInitialize(object sender, DevExpress.Web.ASPxGridViewCommandButtonEventArgs e)
    {
        DevExpress.Web.ASPxGridView myGridView = sender as DevExpress.Web.ASPxGridView;
        string reportingTo = Convert.ToString(myGridView.GetRowValues(e.VisibleIndex, new string[] { "status" }));
        if ((reportingTo != "Pending" && reportingTo != null && reportingTo != "" && reportingTo != "-") && (e.ButtonType == DevExpress.Web.ColumnCommandButtonType.Edit))
        {
            e.Visible = false;
        }
    }
    /// <summary>
    /// Handles the three row commands. EditRow and CancelUpdate only move the edit index and
    /// rebind, while UpdateRow saves the reason and sends the mail.
    /// </summary>
    protected void grv_LateIn_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "EditRow")
        {

            LinkButton btn1 = (LinkButton)e.CommandSource;
            GridViewRow myrow = (GridViewRow)btn1.NamingContainer;
            int rowindex = myrow.RowIndex;

            // The edit index has to be set before rebinding so that the row renders its edit
            // template; txtReason only exists in the row after that rebind.
            grv_LateIn.EditIndex = rowindex;
            this.BindGridViewData(this.EmpID, this.levelID, this.from, this.to, this.Empname, this.shiftID, this.employeeCategory, this.employeeType, this.userGroupName, this.gradeLevel, this.strSwipeCard, (int)Convert.ToInt32(this.ParentLevelid), Convert.ToInt32(this.Designation), this.Gender, this.EmpAutoID, 1, "",No_Days ,"");

            TextBox txtReason = (TextBox)grv_LateIn.Rows[rowindex].FindControl("txtReason");

            if (txtReason != null)
            {
                txtReason.Focus();
            }
        }
        else if (e.CommandName == "CancelUpdate")
        {
            // An edit index of -1 leaves edit mode, and the rebind then shows every row read-only
            // again.
            grv_LateIn.EditIndex = -1;
            this.BindGridViewData(this.EmpID, this.levelID, this.from, this.to, this.Empname, this.shiftID, this.employeeCategory, this.employeeType, this.userGroupName, this.gradeLevel, this.strSwipeCard, (int)Convert.ToInt32(this.ParentLevelid), Convert.ToInt32(this.Designation), this.Gender, this.EmpAutoID, 1, "",No_Days ,"");
        }
        else if (e.CommandName == "UpdateRow")
        {
            LinkButton btn1 = (LinkButton)e.CommandSource;
            GridViewRow myrow = (GridViewRow)btn1.NamingContainer;
            int rowindex = myrow.RowIndex;
            // The reason is read from the posted row before any rebind, because rebinding would
            // replace the row's controls.
            string reason = ((TextBox)grv_LateIn.Rows[rowindex].FindControl("txtReason")).Text;



            TextBox txtReason = (TextBox)grv_LateIn.Rows[rowindex].FindControl("txtReason");
            // An empty reason saves nothing; the page shows a prompt and puts focus back on the
            // text box.
            if (reason != "")
            {

                string processRecId = ((Label)grv_LateIn.Rows[rowindex].FindControl("lblProcessRecID")).Text;
                string strEmpAutoId = ((Label)grv_LateIn.Rows[rowindex].FindControl("lblEmpAutoID")).Text;
                string status = "Pending";

                string approvalStatus = string.Empty;
                int IsbioLicense = 0;
                int IsExceptionApprovalLicense = 0;


                // Each licence check returns 1 when the given page id is licensed. If the first is
                // not 1 the status is Approved; if it is 1 but the second is not, the status stays
                // Pending.
                IsbioLicense = objcommon.CheckPageExistsInLicense(248);
                IsExceptionApprovalLicense = objcommon.CheckPageExistsInLicense(228);

                if (IsbioLicense == 1)
                {
                    if (IsExceptionApprovalLicense == 1)
                    {
                        // The company is found from the row's employee, not from the logged-in
                        // user, so the approval settings of that employee's company apply.
                        int CompanyID = base.GetCompanyId(Convert.ToInt32(strEmpAutoId));
                        DataSet dsApproval = new DataSet();
                        var objApp = new ShiftEvenData();
                        dsApproval = objApp.SelectApprovalSettings(CompanyID);

                        // A null data set, no table or no settings row leaves the status as
                        // Pending. When Approval is false the request is approved at once;
                        // otherwise GetApprovalStatus, using the session user and the row's
                        // employee, decides, and an empty result keeps Pending.
                        if (dsApproval != null && dsApproval.Tables.Count > 0)
                        {
                            if (dsApproval.Tables[0].Rows.Count > 0)
                            {
                                if (Convert.ToBoolean(dsApproval.Tables[0].Rows[0]["Approval"]) == false)
                                {
                                    status = "Approved";
                                }
                                else
                                {
                                    approvalStatus = objApp.GetApprovalStatus(Convert.ToInt32(Session["EmpAutoID"]), Convert.ToString(strEmpAutoId), Convert.ToBoolean(Session["ReportsBasedOn"]));
                                    if (approvalStatus != string.Empty && approvalStatus != null)
                                    {
                                        status = approvalStatus;
                                    }
                                }
                            }
                            else
                            {
                                status = "Pending";
                            }
                        }
                    }
                }
                else
                {
                    status = "Approved";
                }

                int retValue = 0;
                // Mail is attempted only when the save returns a positive value.
                retValue = rptEmp.ReasonEntry_LateIn(Convert.ToInt64(processRecId), reason, Convert.ToInt64(strEmpAutoId), status);

                bool IsMailsend = false;
                if (retValue > 0)
                {
                    IsMailsend = GetReportingToDetails_SendMail(Convert.ToInt64(processRecId), Convert.ToString(reason), status);
                }



                // Leaves edit mode and rebinds, so the saved reason and status appear in the grid
                // and the edit controls are hidden.
                grv_LateIn.EditIndex = -1;
                this.BindGridViewData(this.EmpID, this.levelID, this.from, this.to, this.Empname, this.shiftID, this.employeeCategory, this.employeeType, this.userGroupName, this.gradeLevel, this.strSwipeCard, (int)Convert.ToInt32(this.ParentLevelid), Convert.ToInt32(this.Designation), this.Gender, this.EmpAutoID, 1, "", No_Days, "");


                // The message depends only on IsMailsend; when the save returns zero or less,
                // IsMailsend stays false and the second message is shown.
                if (IsMailsend == true)
                {
                    base.Message("Exemption request has been saved successfully");
                }
                else
                {
                    base.Message("Exemption request has been saved successfully, but email not send");
                }

            }
            else
            {
                base.Message("Fill reason and then click save button");
                txtReason.Focus();
            }
        }
    }

    /// <summary>
    /// Runs the late-entry query with the given filters. When it returns no table or no rows,
    /// DataBind is not called and the grid keeps whatever it showed before.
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
    /// On data rows whose status label is not "-", the edit link is hidden for every session group
    /// except "superadmin".
    /// </summary>
    protected void grv_LateIn_RowDataBound(Object sender, GridViewRowEventArgs e)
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
                        {
                            lnkbtnEdit.Visible = false;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// The new page index has to be set before the rebind, or the grid would show the old page
    /// again.
    /// </summary>
    protected void grv_LateIn_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grv_LateIn.PageIndex = e.NewPageIndex;
        this.BindGridViewData(this.EmpID, this.levelID, this.from, this.to, this.Empname, this.shiftID, this.employeeCategory, this.employeeType, this.userGroupName, this.gradeLevel, this.strSwipeCard, (int)Convert.ToInt32(this.ParentLevelid), Convert.ToInt32(this.Designation), this.Gender, this.EmpAutoID, 1, "",No_Days ,"");
    }
}
