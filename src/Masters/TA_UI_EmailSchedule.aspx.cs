/*
 * Drives a page for creating or editing a scheduled report email. Every request, Page_Load builds
 * a ResourceManager from the session language, localizes captions, and passes alert texts to
 * client script. On the first load it fills the report list and, when a ScheduleId is in the query
 * string, copies the stored schedule into the controls. btnSave_Click checks the
 * semicolon-separated To and CC lists, then writes the schedule, template, filters and recipients
 * through EmailConfiguration. btnChooseFilters_Click opens the chosen report's page and keeps or
 * clears filter values held in Session, based on the report recorded in ViewState.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;
using System.Text.RegularExpressions;

#endregion

public partial class Master_TA_UI_EmailSchedule : Base.BasePage
{
    #region Declarations

    /// <summary>
    /// All schedule reads and writes go through this object; the save path calls it in a fixed
    /// order: details, template, filters, then recipients.
    /// </summary>
    private EmailConfiguration objEmailConfiguration = new EmailConfiguration();
    /// <summary>
    /// Used only on the first load, to set up the menu entry.
    /// </summary>
    private cls_Common objcommon= new cls_Common();

    /// <summary>
    /// Integer stored in the schedule's EmailSendType column; LINK (0) is the default when saving
    /// and the fallback when loading any value other than 1.
    /// </summary>
    private enum EmailSendtype
    {
        LINK = 0,
        ATTACHMENT = 1
    }

    /// <summary>
    /// Integer stored in the schedule's Authentication column; on load, any value other than 1
    /// shows as NO.
    /// </summary>
    private enum LoginRequired
    {
        NO = 0,
        YES = 1
    }

    /// <summary>
    /// Set afresh in every Page_Load. The postback event handlers run after Page_Load, so they can
    /// use rm and ci.
    /// </summary>
    private System.Resources.ResourceManager rm; // declared the resource manager
    private System.Globalization.CultureInfo ci;

    #endregion

    #region Events

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // Convert.ToString turns a missing session value into an empty string, so the
        // ResourceManager is created before the null check below.
        string strActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the active language string, looked up in the
        // App_GlobalResources assembly.
        rm = new System.Resources.ResourceManager(strActiveLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        // With no active language in the session, the page only shows an alert and closes the
        // window; no controls are bound.
        if (Session["Session_ActiveLanguage"] == null)
        {
            string strScript = "<script language='javascript' type='text/javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_SessionExpired", ci) + "');self.close();";
            strScript += " </script>";
            RegisterStartupScript("closeScript1", strScript);
        }
        else
        {                
                #region Messagebox Scripts
                string qry = "";
                qry += "<script language='javascript'>";
                // Eight localized messages are passed by position, so their order must match the
                // parameters of the client SetAlertMessages function.
                qry += "SetAlertMessages('" + rm.GetString("Alert_Selectreportname", ci) + "','" + rm.GetString("Alert_EnterScheduleName", ci) + "','" +
                       rm.GetString("Alert_SelectChooseFilters", ci) + "','" + rm.GetString("Alert_EnterTimeToSend", ci) + "','" +
                       rm.GetString("Alert_EnterToMailIds", ci) + "','" + rm.GetString("Alert_EnterSubject", ci) + "','" +
                       rm.GetString("Alert_SelectDayTo", ci) + "','" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "');";
                qry += "</script>";
                Page.RegisterStartupScript("SetAlertMessages", qry);
                #endregion

            // The site control's sitemap provider name comes from the session on every request.
            site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
            // Captions are reapplied on every request, postbacks included.
            LoadStrings(ci);

            // Hands the session time format to client script through a hidden field.
            hiddenTime.Value = Convert.ToString(Session["ITimeFormat"]);

            if (!IsPostBack)
            {
                LoadReportName();
                // An empty value means no report has been chosen yet; btnChooseFilters_Click
                // treats that as a first choice.
                ViewState["Report"] = string.Empty;

                objcommon.menu("Masters_EmailConfiguration", "177");
            }

            string strMaaxLength = string.Empty;
            strMaaxLength += "<script language='javascript'>";
            // MaxLengthh and SetAuthentication are registered on every load, not only in modify
            // mode.
            strMaaxLength = strMaaxLength + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');SetAuthentication();";
            strMaaxLength += "</script>";
            Page.RegisterStartupScript("MaxLengthh", strMaaxLength);

            #region Bind values in Modify mode

            if (!IsPostBack)
            {
                // A ScheduleId in the query string means modify mode. The report can't be changed
                // there, and filters can be chosen right away.
                if (Request.QueryString["ScheduleId"] != null)
                {
                    btnChooseFilters.Enabled = true;
                    ddlReportName.Enabled = false;

                    DataSet ds = new DataSet();
                    // Convert.ToInt32 throws if the query-string value isn't an integer.
                    ds = objEmailConfiguration.SelectEmailScheduleBasedOnId(Convert.ToInt32(Request.QueryString["ScheduleId"]));

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Session["ScheduleId"] is set here only when the schedule row is found;
                        // create mode sets it to 0 further down.
                        Session["ScheduleId"] = Convert.ToString(Request.QueryString["ScheduleId"]);
                        txtScheduleName.Text = Convert.ToString(ds.Tables[0].Rows[0]["ScheduleName"]);
                        txtTimeToSend.Text = Convert.ToString(ds.Tables[0].Rows[0]["TimeToSend"]);

                        int intAuthentication = Convert.ToInt32(ds.Tables[0].Rows[0]["Authentication"]);

                        // Assigning SelectedValue needs the stored id to be among the items
                        // LoadReportName bound.
                        ddlReportName.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["ReportId"]);
                        ddlFileType.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["FileType"]);

                        string strFrequency = Convert.ToString(ds.Tables[0].Rows[0]["Frequency"]);
                        // Set for every frequency; the Monthly branch sets it again along with the
                        // other date fields.
                        ddlDateTo.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["DateTo"]);

                        int intEmailSendType = Convert.ToInt32(ds.Tables[0].Rows[0]["EmailSendType"]);

                        txtSubject.Text = Convert.ToString(ds.Tables[0].Rows[0]["Subject"]);
                        editor.Text = Convert.ToString(ds.Tables[0].Rows[0]["EmailContent"]);
                        txtApprovalTO.Text = Convert.ToString(ds.Tables[0].Rows[0]["ToEmailList"]);
                        txtApprovalCC.Text = Convert.ToString(ds.Tables[0].Rows[0]["CCEmailList"]);
                        hdnFilters.Value = Convert.ToString(ds.Tables[0].Rows[0]["Filters"]);
                        hdnReportType.Value = Convert.ToString(ds.Tables[0].Rows[0]["ReportType"]);
                        hdnCompanyId.Value = Convert.ToString(ds.Tables[0].Rows[0]["CompanyId"]);

                        // Makes the stored company id available to other pages through the
                        // session.
                        Session["parentLevelId_modify"]= hdnCompanyId.Value;
                       
                        // Frequency is stored as text. "Daily" and "Monthly" are matched exactly,
                        // and any other value is treated as Weekly. The other two options are
                        // disabled, so frequency can't change while editing.
                        if (strFrequency == "Daily")
                        {
                            rbDaily.Checked = true;
                            rbWeekly.Checked = false;
                            rbMonthly.Checked = false;

                            rbWeekly.Enabled = false;
                            rbMonthly.Enabled = false;

                        }
                        else if (strFrequency == "Monthly")
                        {
                            rbMonthly.Checked = true;
                            rbWeekly.Checked = false;
                            rbDaily.Checked = false;

                            rbWeekly.Enabled = false;
                            rbDaily.Enabled = false;

                            ddlDateToSend.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["DateToSend"]);
                            ddlDateFrom.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["DateFrom"]);
                            ddlDateTo.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["DateTo"]);
                        }
                        else
                        {
                            rbWeekly.Checked = true;
                            rbDaily.Checked = false;
                            rbMonthly.Checked = false;

                            rbDaily.Enabled = false;
                            rbMonthly.Enabled = false;

                            // Day names are stored as English text; SelectDropDownItem turns them
                            // into the 1–7 values of the day dropdowns, e.g. "Tuesday" becomes
                            // "3".
                            ddlDayToSend.SelectedValue = SelectDropDownItem(Convert.ToString(ds.Tables[0].Rows[0]["DayToSend"]));
                            ddlDayFrom.SelectedValue = SelectDropDownItem(Convert.ToString(ds.Tables[0].Rows[0]["DayFrom"]));
                            ddlDayTo.SelectedValue = SelectDropDownItem(Convert.ToString(ds.Tables[0].Rows[0]["DayTo"]));
                        }

                        // Only a stored value of 1 (ATTACHMENT) selects Attachment; everything
                        // else shows as Link.
                        if (Convert.ToInt32(EmailSendtype.ATTACHMENT) == intEmailSendType)
                        {
                            rbAttachment.Checked = true;
                            rbLink.Checked = false;
                        }
                        else
                        {
                            rbLink.Checked = true;
                            rbAttachment.Checked = false;
                        }

                        if (Convert.ToInt32(LoginRequired.YES) == intAuthentication)
                        {
                            rbYes.Checked = true;
                            rbNo.Checked = false;
                        }
                        else
                        {
                            rbNo.Checked = true;
                            rbYes.Checked = false;
                        }

                        string strScript = string.Empty;
                        strScript = "<script language='javascript'>";
                        // Runs the client SetFrequency and SetAuthentication functions once the
                        // server has set the radio buttons they read.
                        strScript += "SetFrequency();SetAuthentication();";
                        strScript += "</script>";
                        Page.RegisterStartupScript("Script", strScript);
                    }
                }
                else
                {
                    Session["ScheduleId"] = 0;
                }
            }
            #endregion
        }

    }

    /// <summary>
    /// Checks the recipients first and saves nothing if either list has a bad address. Otherwise it
    /// inserts or updates the schedule and its related rows, then sends the browser back to the
    /// list page.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string strTOMailIds = string.Empty;
        string strCCMailIds = string.Empty;

        string strFrequency = string.Empty;
        string strDayToSend = string.Empty;
        // Entries are split on ';' and checked untrimmed, so with the built-in pattern a space
        // after a separator makes that entry fail; trimming only happens when saving.
        char[] delimiterChars = { ';' };

        #region To List
        if (txtApprovalTO.Text != string.Empty)
        {
            string emailData = txtApprovalTO.Text;
            string[] emailMembers = emailData.Split(delimiterChars);

            foreach (string emailId in emailMembers)
            {
                if (!ValidateEmailID(emailId))
                {
                    if (strTOMailIds == string.Empty)
                    {
                        strTOMailIds = emailId;
                        break;
                    }
                }
            }
        }

        #endregion

        #region CC List
        if (txtApprovalCC.Text != string.Empty)
        {
            string emailData = txtApprovalCC.Text;
            string[] emailMembers = emailData.Split(delimiterChars);

            foreach (string emailId in emailMembers)
            {
                if (!ValidateEmailID(emailId))
                {
                    if (strCCMailIds == string.Empty)
                    {
                        strCCMailIds = emailId;
                        break;
                    }
                }
            }
        }

        #endregion

        // A bad To address is reported before any bad CC address; either one ends the handler
        // without saving.
        if (strTOMailIds != string.Empty)
        {
            string strScript = "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_EnterValidEmailIdinToMailIds", ci) + "');";
            strScript += "</script>";
            Page.RegisterStartupScript("Inserted successfully", strScript);
        }
        else if (strCCMailIds != string.Empty)
        {
            string strScript = "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_EnterValidEmailIdinCcMailIds", ci) + "');";
            strScript += "</script>";
            Page.RegisterStartupScript("Inserted successfully", strScript);
        }
        else
        {
            // Neither Daily nor Weekly checked means Monthly.
            if (rbDaily.Checked)
            {
                strFrequency = "Daily";
            }
            else if (rbWeekly.Checked)
            {
                strFrequency = "Weekly";
            }
            else
            {
                strFrequency = "Monthly";
            }

            // Send type and login flag start at LINK and NO, and change only when the other radio
            // button is checked.
            int intEmailSendType = Convert.ToInt32(EmailSendtype.LINK);

            if (rbAttachment.Checked)
            {
                intEmailSendType = Convert.ToInt32(EmailSendtype.ATTACHMENT);
            }

            int intLoginRequired = Convert.ToInt32(LoginRequired.NO);

            if (rbYes.Checked)
            {
                intLoginRequired = Convert.ToInt32(LoginRequired.YES);
            }

            int result = 0;
            string strReportName = "";

            // No ScheduleId in the query string means a new schedule is inserted.
            if (Request.QueryString["ScheduleId"] == null)
            {
                // Report type "0" with report id 183 is saved under the fixed name
                // "RawDataDetailed"; any other report is saved under the dropdown text, which
                // LoadReportName has already localized.
                if (Convert.ToString(hdnReportType.Value) == "0" && Convert.ToInt32(ddlReportName.SelectedValue) == 183)
                {
                    strReportName = "RawDataDetailed";
                }
                else
                {
                    strReportName = Convert.ToString(ddlReportName.SelectedItem.Text);
                }

                // Every day and date dropdown is sent whatever the frequency. Id 0 with mode "I"
                // inserts the row. A return of 0 signals a duplicate schedule name; any other
                // value is the new schedule id that the calls below use.
                result = objEmailConfiguration.InsertUpdateEmailScheduleDetails(txtScheduleName.Text, Convert.ToInt32(ddlReportName.SelectedValue),
                strFrequency, Convert.ToString(ddlDayToSend.SelectedItem.Text), Convert.ToString(ddlDayFrom.SelectedItem.Text),
                Convert.ToString(ddlDayTo.SelectedItem.Text), Convert.ToInt32(ddlDateToSend.SelectedValue), Convert.ToInt32(ddlDateFrom.SelectedValue),
                Convert.ToInt32(ddlDateTo.SelectedValue), txtTimeToSend.Text, Convert.ToInt32(Session["EmpAutoId"]),
                intEmailSendType, intLoginRequired, ddlFileType.SelectedValue, 1, 0, "I", strReportName);

                // Returns before the template, filters or recipients are written, so a rejected
                // name leaves no partial records from this request.
                if (result == 0)
                {
                    string strScript = "<script language='javascript'>";
                    strScript = strScript + "alert('" + rm.GetString("Alert_ScheduleNamealreadyexists", ci) + "');";
                    strScript += "</script>";
                    Page.RegisterStartupScript("inserted successfully", strScript);
                    return;
                }

                // Must come after the insert above, because the template and filter rows are keyed
                // by the id it returned.
                objEmailConfiguration.InsertUpdateEmailTemplate(result, txtSubject.Text, editor.Text, "I");
                // hdnCompanyId must hold an integer string, or Convert.ToInt32 throws after the
                // schedule row has already been written.
                objEmailConfiguration.InsertUpdateEmailScheduleFilters(result, hdnFilters.Value, hdnReportType.Value,"I",Convert.ToInt32(hdnCompanyId.Value));
            }
            else
            {

                if (Convert.ToString(hdnReportType.Value) == "0" && Convert.ToInt32(ddlReportName.SelectedValue) == 183)
                {
                    strReportName = "RawDataDetailed";
                }
                else
                {
                    strReportName = Convert.ToString(ddlReportName.SelectedItem.Text);
                }

                // Update uses the query-string id with mode "U". The result is checked only for 0
                // (duplicate name), and the calls below use the query-string id.
                result = objEmailConfiguration.InsertUpdateEmailScheduleDetails(txtScheduleName.Text, Convert.ToInt32(ddlReportName.SelectedValue),
                strFrequency, Convert.ToString(ddlDayToSend.SelectedItem.Text), Convert.ToString(ddlDayFrom.SelectedItem.Text),
                Convert.ToString(ddlDayTo.SelectedItem.Text), Convert.ToInt32(ddlDateToSend.SelectedValue), Convert.ToInt32(ddlDateFrom.SelectedValue),
                Convert.ToInt32(ddlDateTo.SelectedValue), txtTimeToSend.Text, Convert.ToInt32(Session["EmpAutoId"]),
                intEmailSendType, intLoginRequired, ddlFileType.SelectedValue, 1, Convert.ToInt32(Request.QueryString["ScheduleId"]), "U", strReportName);

                if (result == 0)
                {
                    string strScript = "<script language='javascript'>";
                    strScript = strScript + "alert('" + rm.GetString("Alert_ScheduleNamealreadyexists", ci) + "');";
                    strScript += "</script>";
                    Page.RegisterStartupScript("inserted successfully", strScript);
                    return;
                }

                objEmailConfiguration.InsertUpdateEmailTemplate(Convert.ToInt32(Request.QueryString["ScheduleId"]), txtSubject.Text, editor.Text, "U");
                objEmailConfiguration.InsertUpdateEmailScheduleFilters(Convert.ToInt32(Request.QueryString["ScheduleId"]), hdnFilters.Value, hdnReportType.Value, "U", Convert.ToInt32(hdnCompanyId.Value));
                // Removes the stored recipients so the inserts below replace the list instead of
                // adding to it; this has to happen before those inserts.
                objEmailConfiguration.DeleteMailIDBeforeInserting(Convert.ToInt32(Request.QueryString["ScheduleId"]));
            }

            #region For Inserting ToMailIds

            // Inserts each matching entry, trimmed. Entries that fail the pattern, such as an
            // empty one after a trailing ';', are skipped.
            if (txtApprovalTO.Text != string.Empty)
            {
                string emailData = txtApprovalTO.Text;
                string[] emailMembers = emailData.Split(delimiterChars);

                foreach (string emailId in emailMembers)
                {
                    if (ValidateEmailID(emailId))
                    {
                        // A new schedule takes its id from the insert result; an edited one takes
                        // it from the query string.
                        if (Request.QueryString["ScheduleId"] == null)
                        {
                            objEmailConfiguration.InsertMailIds(result, "To", emailId.Trim());
                        }
                        else
                        {
                            objEmailConfiguration.InsertMailIds(Convert.ToInt32(Request.QueryString["ScheduleId"]), "To", emailId.Trim());
                        }
                    }
                }
            }

            #endregion

            #region For Inserting CC Mail Ids

            if (txtApprovalCC.Text != string.Empty)
            {
                string emailData = txtApprovalCC.Text;
                string[] emailMembers = emailData.Split(delimiterChars);

                foreach (string emailId in emailMembers)
                {
                    if (ValidateEmailID(emailId))
                    {
                        if (Request.QueryString["ScheduleId"] == null)
                        {
                            objEmailConfiguration.InsertMailIds(result, "CC", emailId.Trim());
                        }
                        else
                        {
                            objEmailConfiguration.InsertMailIds(Convert.ToInt32(Request.QueryString["ScheduleId"]), "CC", emailId.Trim());
                        }
                    }
                }
            }

            #endregion

            // Shows the message, then replaces the page with the list page. The chosen filters are
            // cleared from the session so the next schedule starts fresh.
            if (Request.QueryString["ScheduleId"] == null)
            {
                string strScript = "<script language='javascript'>";
                strScript = strScript + "alert('" + rm.GetString("Alert_EmailSchedulerSavedSuccessfully", ci) + "');location.replace('TA_UI_EmailScheduleList.aspx');";
                strScript += "</script>";
                Page.RegisterStartupScript("inserted successfully", strScript);
                Session["hdnReportFilters"] = null;
            }
            else
            {
                string strScript = "<script language='javascript'>";
                strScript = strScript + "alert('" + rm.GetString("Alert_EmailSchedulerUpdatedSuccessfully", ci) + "');location.replace('TA_UI_EmailScheduleList.aspx');";
                strScript += "</script>";
                Page.RegisterStartupScript("updated successfully", strScript);
                Session["hdnReportFilters"] = null;
            }
        }
    }

    public bool ValidateEmailID(string EmailID)
    {
        string strEmailPattern = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" + @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" + @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
        strEmailPattern = hfemail.Value != null ? Convert.ToString(hfemail.Value) : strEmailPattern;

        Regex objEmailPattern = new Regex(strEmailPattern);
        if (objEmailPattern.IsMatch(EmailID))
        {
            return true;
        }
        else
        {
            return false;
        }   
    }

    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_EmailScheduleList.aspx");
    }

    /// <summary>
    /// ViewState["Report"] records the report whose filters were last opened. Opening the same
    /// report again keeps the session filter values, because the assignments below write each value
    /// back to itself. Picking a different report clears them and records the new id.
    /// </summary>
    protected void btnChooseFilters_Click(object sender, EventArgs e)
    {
        if (ddlReportName.SelectedValue != "0")
        {
            if (Convert.ToString(ViewState["Report"]) != string.Empty)
            {
                if (Convert.ToString(ViewState["Report"]) == Convert.ToString(ddlReportName.SelectedValue))
                {
                    Session["hdnReportFilters"] = Session["hdnReportFilters"];
                    Session["EMailParentId"] = Session["EMailParentId"];
                    Session["ReportTypeID"] = Session["ReportTypeID"];
                    Session["LateReportName"] = Session["LateReportName"];
                }
                else
                {
                    Session["hdnReportFilters"] = string.Empty;
                    Session["EMailParentId"] = string.Empty;
                    Session["ReportTypeID"] = string.Empty;
                    Session["LateReportName"] = string.Empty;
                    ViewState["Report"] = ddlReportName.SelectedValue;
                }
            }
            else
            {
                // First choice on this page: the report is recorded and three filter keys are
                // cleared; LateReportName is left unchanged on this path.
                ViewState["Report"] = ddlReportName.SelectedValue;
                Session["hdnReportFilters"] = string.Empty;
                Session["EMailParentId"] = string.Empty;
                Session["ReportTypeID"] = string.Empty;
            }

            DataTable dt = new DataTable();

            // The table is stored by LoadReportName only when reports were found. Filtering on
            // pageId leaves the selected report's row, whose path column holds the page to open.
            dt = (DataTable)ViewState["ReportNames"];

            dt.DefaultView.RowFilter = "pageId='" + ddlReportName.SelectedValue + "'";

            if (Request.QueryString["ScheduleId"] != null)
            {
                string strScript = "<script language='javascript'>";
                // In modify mode the schedule id is added to the report URL along with
                // Source=Email.
                strScript = strScript + "openURL('" + Convert.ToString(dt.DefaultView.ToTable().Rows[0]["path"]) + "?Source=Email&ScheduleId=" + Convert.ToInt32(Request.QueryString["ScheduleId"]) + "');";
                strScript += "</script>";
                Page.RegisterStartupScript("open report window", strScript);
            }
            else
            {
                string strScript = "<script language='javascript'>";
                strScript = strScript + "openURL('" + Convert.ToString(dt.DefaultView.ToTable().Rows[0]["path"]) + "?Source=Email');";
                strScript += "</script>";
                Page.RegisterStartupScript("open report window", strScript);
            }
        }
        else
        {
            string strScript = "<script language='javascript' type='text/javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_Selectreportnamefirst", ci) + "');";
            strScript += " </script>";
            RegisterStartupScript("Select Report Name", strScript);
        }
    }

    /// <summary>
    /// No handling is done when the from-day changes.
    /// </summary>
    protected void ddlDayFrom_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// No handling is done when the to-day changes.
    /// </summary>
    protected void ddlDayTo_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Builds the weekdays Sunday–Saturday with values 1–7 and drops the one equal to itemID; e.g.
    /// itemID 3 leaves six rows without Tuesday. The outer loop repeats the same Select, but after
    /// the first pass nothing matches. An itemID outside 1–7 removes nothing.
    /// </summary>
    public DataSet dropdownItem(int itemID)
    {
        DataTable dt = new DataTable();

        dt.Columns.Add("Text", typeof(string));
        dt.Columns.Add("Value", typeof(string));

        dt.Rows.Add("Sunday", 1);
        dt.Rows.Add("Monday", 2);
        dt.Rows.Add("Tuesday", 3);
        dt.Rows.Add("Wednesday", 4);
        dt.Rows.Add("Thursday", 5);
        dt.Rows.Add("Friday", 6);
        dt.Rows.Add("Saturday", 7);

        for (int count = 0; count < dt.Rows.Count; count++)
        {
            DataRow[] rows = dt.Select("Value='" + itemID + "'");
            foreach (DataRow row in rows)
            {
                dt.Rows.Remove(row);
            }
        }

        DataSet ds = new DataSet();

        ds.Tables.Add(dt);

        return ds;
    }

    /// <summary>
    /// Binds ddlDayTo with every day except itemID, then selects the day before it.
    /// </summary>
    public void BinddropdownItem(int itemID)
    {
        DataSet ds = new DataSet();
        ds = dropdownItem(itemID);

        if (ds.Tables[0].Rows.Count > 0)
        {
            ddlDayTo.DataSource = ds;
            ddlDayTo.DataValueField = "Value";
            ddlDayTo.DataTextField = "Text";
            ddlDayTo.DataBind();
        }

        // as this DD starts from one item higher than the ddlDayFrom, we subtract 1 from itemID(i.e from ddlDayFrom.

        switch (itemID)
        {
            // Sunday wraps to Saturday, because no day precedes value 1. For other ids, e.g. 4
            // (Wednesday), the day before is selected: "3" (Tuesday). Values outside 1–7 leave the
            // default selection.
            case 1:
                ddlDayTo.SelectedValue = "7";
                break;
            case 2:
                ddlDayTo.SelectedValue = "1";
                break;
            case 3:
                ddlDayTo.SelectedValue = "2";
                break;
            case 4:
                ddlDayTo.SelectedValue =  "3";
                break;
            case 5:
                ddlDayTo.SelectedValue = "4";
                break;
            case 6:
                ddlDayTo.SelectedValue = "5";
                break;
            case 7:
                ddlDayTo.SelectedValue = "6";
                break;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Has no body; nothing in this page calls it.
    /// </summary>
    private void BindPreviousWeekDates(int Frequency, string DayFrom, string DayTo, int DateFrom, int DateTo)
    {
    }

    /// <summary>
    /// Maps an English day name to its dropdown value "1"–"7". The match is case-sensitive, and any
    /// unknown or empty name falls back to "1" (Sunday).
    /// </summary>
    private string SelectDropDownItem(string WeekName)
    {
        string WeekID="1";

        switch (WeekName)
        {
            case "Sunday":
                WeekID = "1";
                break;
            case "Monday":
                WeekID = "2";
                break;
            case "Tuesday":
                WeekID = "3";
                break;
            case "Wednesday":
                WeekID = "4";
                break;
            case "Thursday":
                WeekID = "5";
                break;
            case "Friday":
                WeekID = "6";
                break;
            case "Saturday":
                WeekID = "7";
                break;
        }
        return WeekID;
    }

    /// <summary>
    /// Binds the reports allowed for the session's user group, with pageId as value and displayName
    /// as text. The table is kept in ViewState for btnChooseFilters_Click. Each item's text is then
    /// used as a resource key and replaced by the localized string.
    /// </summary>
    public void LoadReportName()
    {
        DataSet ds = new DataSet();
        ds = objEmailConfiguration.SelectReportsForEmailSchedule(Convert.ToString(Session["UserGroupName"]));

        if (ds.Tables[0].Rows.Count > 0)
        {
            ViewState["ReportNames"] = ds.Tables[0];

            ddlReportName.DataSource = ds;
            ddlReportName.DataValueField = "pageId";
            ddlReportName.DataTextField = "displayName";
            ddlReportName.DataBind();

            //(16-May-2015) For Localization
        }
        foreach (ListItem item in this.ddlReportName.Items)
        {
            // This one key is given fixed English text instead of a resource lookup. Every other
            // key goes through rm.GetString without a culture, so the current UI culture applies.
            // A key not found returns null, which Convert.ToString turns into empty text.
            if (item.Text == "Report_CountFactor_WorkingDays")
                item.Text = "Count factor Working days";
            else
                item.Text = Convert.ToString(rm.GetString(item.Text));
        }
}

    /// <summary>
    /// Fills captions from the resource manager for the given culture; button captions get two
    /// leading non-breaking spaces.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        //Page data
        lblApprovalTO.Text = rm.GetString("Caption_ToMailIds", ci);
        lblApprovalCC.Text = rm.GetString("Caption_CcMailIds", ci);

        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btnApprovalTO.Text = rm.GetString("Caption_To", ci);
        btnApprovalCC.Text = rm.GetString("Caption_CC", ci);

        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lblSelectEmployee.Text = rm.GetString("lblSelectEmployee", ci);
        lbl_EmailSchedule.Text = rm.GetString("Masters_EmailConfiguration", ci);
        lblScheduleName.Text = rm.GetString("lblEmailScheduleName", ci);
        lblReportName.Text = rm.GetString("lblEmailReportName", ci);
        lblFrequency.Text = rm.GetString("lblEmailFrequency", ci);
        btnChooseFilters.Text = "&nbsp;&nbsp;" + rm.GetString("lnkbtnChooseFilter", ci);
        rbDaily.Text = rm.GetString("lblEmailDaily", ci);
        rbWeekly.Text = rm.GetString("lblEmailWeekly", ci);
        rbMonthly.Text = rm.GetString("lblEmailMonthly", ci);
        lblTimeToSend.Text = rm.GetString("lblEmailTimeToSend", ci);
        lblDayToSend.Text = rm.GetString("lblEmailDayToSend", ci);
        lblDayFrom.Text = rm.GetString("lblEmailPreviousWeek", ci);
        lblDayTo.Text = rm.GetString("email_ToDate", ci);
        lblSample.Text = rm.GetString("lblEmailSample", ci);
        lblDateToSend.Text = rm.GetString("lblEmailDateToSend", ci);
        lblDateFrom.Text = rm.GetString("lblEmailPreviousMonth", ci);
        lblDateTo.Text = rm.GetString("email_ToDate", ci);
        // Label3 gets the same sample caption as lblSample.
        Label3.Text = rm.GetString("lblEmailSample", ci);
        lblEmailSendType.Text = rm.GetString("lblEmailEmailSendtype", ci);
        rbAttachment.Text = rm.GetString("lblEmailAttachment", ci);
        rbLink.Text = rm.GetString("lblEmailLink", ci);
        lblLoginRequired.Text = rm.GetString("lblEmailLoginRequired", ci);
        rbYes.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbNo.Text = rm.GetString("ShiftSetting_No", ci);
        lblEmailTemplate.Text = rm.GetString("lblEmailEmailTemplate", ci);
        lblSubject.Text = rm.GetString("lblEmailSubject", ci);
    }
    #endregion
}
