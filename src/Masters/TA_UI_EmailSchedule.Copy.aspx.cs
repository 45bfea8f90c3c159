/*
 * Lets a user create or edit a scheduled report email: the report, the frequency with its send day
 * or date and reporting range, the send time, file type, link-or-attachment delivery, login
 * requirement, subject, body, and To/CC recipient lists. Page_Load localises the page and, when a
 * ScheduleId is in the query string, fills the controls from the stored schedule and locks the
 * frequency choice. btnSave_Click validates the semicolon-separated addresses first, then saves
 * the schedule details, then the template and filters keyed by the schedule id, then the
 * recipients. btnChooseFilters_Click opens the selected report's own page in a client window to
 * pick filters, using session keys to carry filter state between the two pages.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UtilitFactor;


public partial class Master_TA_UI_EmailSchedule : Base.BasePage
{

    /// <summary>
    /// Resource lookup for the language held in Session["Session_ActiveLanguage"]; rebuilt on every
    /// request in Page_Load and used by every handler for captions and alert texts.
    /// </summary>
    ResourceManager rm;
    /// <summary>
    /// Culture passed to each GetString call; taken from the current thread in Page_Load.
    /// </summary>
    CultureInfo ci;


    /// <summary>
    /// Data access object for schedules, templates, filters and recipient rows; shared by all
    /// handlers in one request.
    /// </summary>
    EmailConfiguration objEmailConfiguration = new EmailConfiguration();
    cls_Common objcommon = new cls_Common();

   /// <summary>
   /// Integer values written to and read from the schedule's Authentication column: NO is 0 and YES
   /// is 1.
   /// </summary>
   private enum LoginRequired
    {
        NO = 0,
        YES = 1
    }

   /// <summary>
   /// Integer values of the EmailSendType column: LINK is 0 and ATTACHMENT is 1.
   /// </summary>
   private enum EmailSendtype
   {
       LINK = 0,
       ATTACHMENT = 1
   }


    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page's load runs first, before any session or resource use here.
        base.Page_Load(sender, e);

        String strActiveLang = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strActiveLang, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        // With no active language in session, the page shows a session-expired alert, closes its
        // own window and skips all remaining setup.
        if (Session["Session_ActiveLanguage"] == null)
        {
            string SessionExpireMessage = "<script language='javascript' type='text/javascript'>";
            SessionExpireMessage = SessionExpireMessage + "alert('" + rm.GetString("Alert_SessionExpired", ci) + "');" + "self.close();";
            SessionExpireMessage = SessionExpireMessage + " </script>";
            this.RegisterStartupScript("closeScript1", SessionExpireMessage);
            return;
        }

        // Hands the client-side validation its localised messages through SetAlertMessages, in a
        // fixed order (report, schedule name, filters, time, To ids, subject, day-to, save
        // confirmation), so the script must read them positionally in the same order.
        String strAlert;
        strAlert = "";
        strAlert += "<script language='javascript'>";
        strAlert += "SetAlertMessages('" + rm.GetString("Alert_Selectreportname", ci) + "'";
        strAlert += ",'" + rm.GetString("Alert_EnterScheduleName", ci) + "'";
        strAlert += ",'" + rm.GetString("Alert_SelectChooseFilters", ci) + "'";
        strAlert += ",'" + rm.GetString("Alert_EnterTimeToSend", ci) + "'";
        strAlert += ",'" + rm.GetString("Alert_EnterToMailIds", ci) + "'";
        strAlert += ",'" + rm.GetString("Alert_EnterSubject", ci) + "'";
        strAlert += ",'" + rm.GetString("Alert_SelectDayTo", ci) + "'";
        strAlert += ",'" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "'";
        strAlert += ");";
        strAlert += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strAlert);

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Runs on every request, postbacks included, so captions always come from the current
        // resource set.
        LoadStrings(ci);
        // Gives client script the user's time format for checking the send time.
        hiddenTime.Value = Convert.ToString(Session["ITimeFormat"]);
        if (!Page.IsPostBack)
        {
            // Binds the report list before the edit branch below, which sets
            // ddlReportName.SelectedValue and needs the items to exist.
            LoadReportName();
           
            // An empty marker means no report has had its filters opened yet;
            // btnChooseFilters_Click compares against it.
            ViewState["Report"] = string.Empty;
            objcommon.menu("Masters_EmailConfiguration","177");
        }

        String strIsalertpresentOrnot;
        strIsalertpresentOrnot = string.Empty;

        strIsalertpresentOrnot = "<script language='javascript'>";

        // Registered on every request, so the length-limit message and the login-required state
        // are applied again after each postback.
        strIsalertpresentOrnot = strIsalertpresentOrnot + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');SetAuthentication();";

        strIsalertpresentOrnot += "</script>";
        Page.RegisterStartupScript("MaxLengthh", strIsalertpresentOrnot);

        if (!Page.IsPostBack)
        {
            // Edit mode: a ScheduleId in the query string loads that schedule; without it
            // Session["ScheduleId"] is set to 0 to mark a new schedule.
            if (Request.QueryString["ScheduleId"] != null)
            {
                btnChooseFilters.Enabled = true;
                // The report is fixed in edit mode; only its filters can be reopened.
                ddlReportName.Enabled = false;

                DataSet ds = new DataSet();
                ds = objEmailConfiguration.SelectEmailScheduleBasedOnId(Convert.ToInt32(Request.QueryString["ScheduleId"]));

                // An id with no stored row leaves the form empty and Session["ScheduleId"] unset
                // on this request.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Session["ScheduleId"] = Convert.ToString(Request.QueryString["ScheduleId"]);
                    txtScheduleName.Text = Convert.ToString(ds.Tables[0].Rows[0]["ScheduleName"]);
                    txtTimeToSend.Text = Convert.ToString(ds.Tables[0].Rows[0]["TimeToSend"]);
                    int Authentication = Convert.ToInt32(ds.Tables[0].Rows[0]["Authentication"]);
                    ddlReportName.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["ReportId"]);
                    ddlFileType.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["FileType"]);
                    string Frequency = Convert.ToString(ds.Tables[0].Rows[0]["Frequency"]);
                    ddlDateTo.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["DateTo"]);

                    int EmailSendType = Convert.ToInt32(ds.Tables[0].Rows[0]["EmailSendType"]);
                  
                    txtSubject.Text = Convert.ToString(ds.Tables[0].Rows[0]["Subject"]);
                    editor.Text = Convert.ToString(ds.Tables[0].Rows[0]["EmailContent"]);

                    txtApprovalTO.Text = Convert.ToString(ds.Tables[0].Rows[0]["ToEmailList"]);
                    txtApprovalCC.Text = Convert.ToString(ds.Tables[0].Rows[0]["CCEmailList"]);


                    // Stored filters, report type and company id go into hidden fields so
                    // btnSave_Click can write them back unchanged unless the filter page replaces
                    // them.
                    hdnFilters.Value = Convert.ToString(ds.Tables[0].Rows[0]["Filters"]);
                    hdnReportType.Value = Convert.ToString(ds.Tables[0].Rows[0]["ReportType"]);
                    hdnCompanyId.Value = Convert.ToString(ds.Tables[0].Rows[0]["CompanyId"]);
                    // Session["parentLevelId_modify"] carries the schedule's company id to other
                    // pages.
                    Session["parentLevelId_modify"] = hdnCompanyId.Value;
                    // Any Frequency other than "Daily" or "Monthly" is treated as weekly; the two
                    // unchosen radio buttons are disabled so the frequency cannot change while
                    // editing.
                    if (Frequency == "Daily")
                    {
                        rbDaily.Checked = true;
                        rbWeekly.Checked = false;
                        rbMonthly.Checked = false;

                        rbWeekly.Enabled = false;
                        rbMonthly.Enabled = false;
                    }
                    else if (Frequency == "Monthly")
                    {
                        rbMonthly.Checked = true;
                        rbWeekly.Checked = false;
                        rbDaily.Checked = false;

                        rbWeekly.Enabled = false;
                        rbDaily.Enabled = false;

                        // Monthly schedules restore numeric date values; ddlDateTo is set again
                        // here with the same stored value.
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

                        // Weekly schedules store day names, which SelectDropDownItem turns into
                        // list values, e.g. "Wednesday" becomes "4".
                        ddlDayToSend.SelectedValue = SelectDropDownItem(Convert.ToString(ds.Tables[0].Rows[0]["DayToSend"]));

                        ddlDayFrom.SelectedValue = SelectDropDownItem(Convert.ToString(ds.Tables[0].Rows[0]["DayFrom"]));

                        ddlDayTo.SelectedValue = SelectDropDownItem(Convert.ToString(ds.Tables[0].Rows[0]["DayTo"]));
                    }

                    // The stored integer is compared with the enum value, so 1 selects Attachment
                    // and any other number selects Link.
                    if (Convert.ToInt32(EmailSendtype.ATTACHMENT) == EmailSendType)
                    {
                        rbAttachment.Checked = true;
                        rbLink.Checked = false;
                    }
                    else
                    {
                        rbLink.Checked = true;
                        rbAttachment.Checked = false;
                    }

                    // Likewise 1 selects Yes for login required and any other number selects No.
                    if (Convert.ToInt32(LoginRequired.YES) == Authentication)
                    {
                        rbYes.Checked = true;
                        rbNo.Checked = false;
                    }
                    else
                    {
                        rbNo.Checked = true;
                        rbYes.Checked = false;
                    }

                    String strScript;
                    strScript = string.Empty;
                    strScript = "<script language='javascript'>";
                    // Lets client script show the panels that match the restored frequency and
                    // authentication settings.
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

    }
    /// <summary>
    /// Sets every caption from the resource manager for the given culture; button captions get two
    /// leading non-breaking spaces, presumably for spacing beside an icon.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lblApprovalTO.Text = rm.GetString("Caption_ToMailIds", ci);
        lblApprovalCC.Text = rm.GetString("Caption_CcMailIds", ci);
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci); 
        btnApprovalTO.Text = rm.GetString("Caption_To", ci);
        btnApprovalCC.Text = rm.GetString("Caption_CC", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lblSelectEmployee.Text = rm.GetString("lblSelectEmployee", ci);
        lbl_EmailSchedule.Text = rm.GetString("Masters_EmailConfiguration",ci);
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
        lblDayTo.Text =rm.GetString("email_ToDate",ci);
        lblSample.Text = rm.GetString("lblEmailSample", ci);
        lblDateToSend.Text = rm.GetString("lblEmailDateToSend", ci);
        lblDateFrom.Text = rm.GetString("lblEmailPreviousMonth", ci);
        lblDateTo.Text = rm.GetString("email_ToDate", ci);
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

    public void LoadReportName()
    {
        DataSet ds = new DataSet();
        // Reports offered depend on Session["UserGroupName"].
        ds = objEmailConfiguration.SelectReportsForEmailSchedule(Convert.ToString(Session["UserGroupName"]));
        if (ds.Tables[0].Rows.Count > 0)
        {
            // The table is cached in view state so btnChooseFilters_Click can later find the page
            // path of the selected report by its pageId.
            ViewState["ReportNames"] = ds.Tables[0];
            ddlReportName.DataSource = ds;
            ddlReportName.DataValueField = "pageId";
            ddlReportName.DataTextField = "displayName";
            ddlReportName.DataBind();
        }

        // Item texts from the data source are resource keys and are replaced by their localised
        // text, looked up without an explicit culture; one key gets a fixed English caption
        // instead.
        foreach (ListItem li in ddlReportName.Items)
        {
            if (li.Text == "Report_CountFactor_WorkingDays")
            {
                li.Text = "Count factor Working days";
            }
            else
            {
                li.Text = Convert.ToString(rm.GetString(li.Text));
            }
                   
                
        }
    }


    protected void btnSave_Click(object sender, EventArgs e)
    {
        String ToInvalidMailIds = string.Empty;
        String CCInvalidMailIds = string.Empty;
        String frequency = string.Empty;

        char[] splitter = { ';' };

        if (txtApprovalTO.Text != string.Empty)
        {
            String invalidMailIds;
            invalidMailIds = txtApprovalTO.Text;
            string[] Ids = invalidMailIds.Split(splitter);
            // Finds the first To entry that fails ValidateEmailID and stops there. Entries are
            // tested untrimmed here, while the save pass below trims them before storing; an empty
            // segment is tested like any other entry.
            foreach (string invalidMailId in Ids)
            {
                if (ValidateEmailID(invalidMailId) == false)
                {
                    if (ToInvalidMailIds == string.Empty)
                    {
                        ToInvalidMailIds = invalidMailId;
                        break;
                    }
                }
            }
        }
        if (txtApprovalCC.Text != string.Empty)
        {
            String CCinvalidMailIds;
            CCinvalidMailIds = txtApprovalCC.Text;
            string[] CCIds = CCinvalidMailIds.Split(splitter);
            // Same first-invalid search for the CC list.
            foreach (string CCinvalidMailId in CCIds)
            {
                if (ValidateEmailID(CCinvalidMailId) == false)
                {
                    if (CCInvalidMailIds == string.Empty)
                    {
                        CCInvalidMailIds = CCinvalidMailId;
                        break;
                    }
                }
            }
        }

        // A bad To address is reported first and saving stops; CC is checked only when every To
        // entry passes.
        if (ToInvalidMailIds != string.Empty )
        {
            String InvalidMailAlertScript;
            InvalidMailAlertScript = "<script language='javascript'>";
            InvalidMailAlertScript = InvalidMailAlertScript + "alert('" + rm.GetString("Alert_EnterValidEmailIdinToMailIds", ci) + "');";
            InvalidMailAlertScript += "</script>";
            Page.RegisterStartupScript("Inserted successfully", InvalidMailAlertScript);
            return;
        }
        if (CCInvalidMailIds != string.Empty)
        {
            String InvalidMailAlertScript;
            InvalidMailAlertScript = "<script language='javascript'>";
            InvalidMailAlertScript = InvalidMailAlertScript + "alert('" + rm.GetString("Alert_EnterValidEmailIdinCcMailIds", ci) + "');";
            InvalidMailAlertScript += "</script>";
            Page.RegisterStartupScript("Inserted successfully", InvalidMailAlertScript);
            return;
        }

        
        // With neither Daily nor Weekly checked the schedule is saved as Monthly.
        if (rbDaily.Checked)
        {
            frequency = "Daily";
        }
        else if (rbWeekly.Checked)
        {
            frequency = "Weekly";
        }
        else
        {
            frequency = "Monthly";
        }


        // Delivery and login flags default to LINK (0) and NO (1 is YES), and change only when the
        // matching radio button is checked.
        int EmailSendType = Convert.ToInt32(EmailSendtype.LINK);
        if (rbAttachment.Checked)
        {
            EmailSendType = Convert.ToInt32(EmailSendtype.ATTACHMENT);
        }

        int AutenticationRequired = Convert.ToInt32(LoginRequired.NO);
        if (rbYes.Checked)
        {
            AutenticationRequired = Convert.ToInt32(LoginRequired.YES);
        }

    

        int resultOfscheduleId=0;
        string ReportName = "";

       

        // No ScheduleId means insert: the details call gets id 0 and mode "I", and its returned id
        // keys the template, filters and recipients.
        if (Request.QueryString["ScheduleId"] == null)
        {
            // Report type "0" with page id 183 is saved under the name "RawDataDetailed"; every
            // other case stores the report's displayed text.
            if (Convert.ToString(hdnReportType.Value) == "0" && Convert.ToInt32(ddlReportName.SelectedValue) == 183)
            {
                ReportName= "RawDataDetailed";
            }
            else
            {
                ReportName = Convert.ToString(ddlReportName.SelectedItem.Text);
            }

            // Every day and date dropdown is passed whatever the frequency: day fields as their
            // text (day names), date fields as integers. The trailing arguments are the creating
            // user from Session["EmpAutoId"], the two flags, file type, the literal 1, the
            // schedule id and the mode.
            resultOfscheduleId = objEmailConfiguration.InsertUpdateEmailScheduleDetails(txtScheduleName.Text, Convert.ToInt32(ddlReportName.SelectedValue), frequency, Convert.ToString(ddlDayToSend.SelectedItem.Text), Convert.ToString(ddlDayFrom.SelectedItem.Text), Convert.ToString(ddlDayTo.SelectedItem.Text), Convert.ToInt32(ddlDateToSend.SelectedValue), Convert.ToInt32(ddlDateFrom.SelectedValue), Convert.ToInt32(ddlDateTo.SelectedValue), txtTimeToSend.Text, Convert.ToInt32(Session["EmpAutoId"]), EmailSendType, AutenticationRequired, ddlFileType.SelectedValue, 1, 0, "I",ReportName);

            // A result of 0 is shown as "schedule name already exists" and nothing else is
            // written, so no template, filters or recipients are left without a schedule.
            if (resultOfscheduleId == 0)
            {
                string Triggerscript;
                Triggerscript = "<script language='javascript'>";
                Triggerscript = Triggerscript + "alert('" + rm.GetString("Alert_ScheduleNamealreadyexists", ci) + "');";
                Triggerscript += "</script>";
                Page.RegisterStartupScript("inserted successfully", Triggerscript);
                return;
            }

            objEmailConfiguration.InsertUpdateEmailTemplate(resultOfscheduleId, txtSubject.Text, editor.Text, "I");

            // Convert.ToInt32 on hdnCompanyId needs the hidden field to hold an integer, normally
            // set from the stored schedule or by client script.
            objEmailConfiguration.InsertUpdateEmailScheduleFilters(resultOfscheduleId, hdnFilters.Value, hdnReportType.Value, "I",Convert.ToInt32(hdnCompanyId.Value));
        }
        else
        {                     
            
            if (Convert.ToString(hdnReportType.Value) == "0" && Convert.ToInt32(ddlReportName.SelectedValue) == 183)
            {
                ReportName = "RawDataDetailed";
            }
            else
            {
                ReportName = Convert.ToString(ddlReportName.SelectedItem.Text);
            }

            // Update mode passes the query-string id with mode "U"; the return value is only
            // checked for 0, since later calls use the query-string id.
            resultOfscheduleId = objEmailConfiguration.InsertUpdateEmailScheduleDetails(txtScheduleName.Text, Convert.ToInt32(ddlReportName.SelectedValue), frequency, Convert.ToString(ddlDayToSend.SelectedItem.Text), Convert.ToString(ddlDayFrom.SelectedItem.Text), Convert.ToString(ddlDayTo.SelectedItem.Text), Convert.ToInt32(ddlDateToSend.SelectedValue), Convert.ToInt32(ddlDateFrom.SelectedValue), Convert.ToInt32(ddlDateTo.SelectedValue), txtTimeToSend.Text, Convert.ToInt32(Session["EmpAutoId"]), EmailSendType, AutenticationRequired, ddlFileType.SelectedValue, 1, Convert.ToInt32(Request.QueryString["ScheduleId"]), "U",ReportName);

            if (resultOfscheduleId == 0)
            {
                string Triggerscript;
                Triggerscript = "<script language='javascript'>";
                Triggerscript = Triggerscript + "alert('" + rm.GetString("Alert_ScheduleNamealreadyexists", ci) + "');";
                Triggerscript += "</script>";
                Page.RegisterStartupScript("inserted successfully", Triggerscript);
                return;
            }
            objEmailConfiguration.InsertUpdateEmailTemplate(Convert.ToInt32(Request.QueryString["ScheduleId"]), txtSubject.Text, editor.Text, "U");

            objEmailConfiguration.InsertUpdateEmailScheduleFilters(Convert.ToInt32(Request.QueryString["ScheduleId"]), hdnFilters.Value, hdnReportType.Value, "U", Convert.ToInt32(hdnCompanyId.Value));

            // Removes the schedule's existing recipient rows so the insert loops below replace
            // them rather than adding to them; this must run before those loops.
            objEmailConfiguration.DeleteMailIDBeforeInserting(Convert.ToInt32(Request.QueryString["ScheduleId"])); 
        }
    



        // Second pass over To: each entry that passes validation is trimmed and stored as a "To"
        // row under the new id (insert) or the query-string id (update). The check above already
        // stopped any save with an invalid entry.
        if (txtApprovalTO.Text != string.Empty)
        {
            string invalidMailIds;
            invalidMailIds = txtApprovalTO.Text;
            string[] Ids = invalidMailIds.Split(splitter);
            foreach (string invalidMailId in Ids)
            {
                if (ValidateEmailID(invalidMailId) == true)
                {
                    if (Request.QueryString["ScheduleId"] == null)
                    {
                        objEmailConfiguration.InsertMailIds(resultOfscheduleId, "To", invalidMailId.Trim());
                    }
                    else
                    {
                        objEmailConfiguration.InsertMailIds(Convert.ToInt32(Request.QueryString["ScheduleId"]), "To", invalidMailId.Trim());
                    }
                }
            }
        }
        // Same storing pass for CC entries, stored with type "CC".
        if (txtApprovalCC.Text != string.Empty)
        {
            string CCinvalidMailIds;
            CCinvalidMailIds = txtApprovalCC.Text;
            string[] CCIds = CCinvalidMailIds.Split(splitter);
            foreach (string CCinvalidMailId in CCIds)
            {
                if (ValidateEmailID(CCinvalidMailId) == true)
                {
                    if (Request.QueryString["ScheduleId"] == null)
                    {
                        objEmailConfiguration.InsertMailIds(resultOfscheduleId, "CC", CCinvalidMailId.Trim());
                    }
                    else
                    {
                        objEmailConfiguration.InsertMailIds(Convert.ToInt32(Request.QueryString["ScheduleId"]), "CC", CCinvalidMailId.Trim());
                    }
                }
            }

        }


        if (Request.QueryString["ScheduleId"] == null)
        {
            String strAddScript;
            strAddScript = "<script language='javascript'>";
            // On success the alert is followed by location.replace to the schedule list, so the
            // saved form is not left in browser history.
            strAddScript = strAddScript + "alert('" + rm.GetString("Alert_EmailSchedulerSavedSuccessfully", ci) + "');location.replace('TA_UI_EmailScheduleList.aspx');";
            strAddScript += "</script>";
            Page.RegisterStartupScript("inserted successfully", strAddScript);


            // Clears filter state left in session by the filter page so the next schedule starts
            // empty.
            Session["hdnReportFilters"] = null;

        }
        else
        {
            String strUpdateScript;
            strUpdateScript = "<script language='javascript'>";
            strUpdateScript = strUpdateScript + "alert('" + rm.GetString("Alert_EmailSchedulerUpdatedSuccessfully", ci) + "');location.replace('TA_UI_EmailScheduleList.aspx');";
            strUpdateScript += "</script>";
            Page.RegisterStartupScript("updated successfully", strUpdateScript);
            

            Session["hdnReportFilters"] = null;

            
        }

    }
    public bool ValidateEmailID(string EmailID)
    {
        // Default pattern: a local part of letters, digits, underscore, hyphen or dot, then "@",
        // then either a bracketed three-part dotted number or one or more dotted labels, ending in
        // 2 to 4 letters or 1 to 3 digits and an optional "]". The whole string must match, so
        // surrounding spaces fail.
        string TestExpression = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                                  @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                                  @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
        // A non-null value in the hfemail hidden field replaces the default pattern, so the client
        // page can supply its own expression.
        TestExpression = hfemail.Value != null ? Convert.ToString(hfemail.Value) : TestExpression;

        Regex rex = new Regex(TestExpression);
        if (rex.IsMatch(EmailID))
        {
            return true;
        }

        return false;
    }
    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_EmailScheduleList.aspx");
    }
    protected void btnChooseFilters_Click(object sender, EventArgs e)
    {

        // "0" is the no-report value of the report list; it shows a "select report first" alert
        // instead of opening filters.
        if (ddlReportName.SelectedValue != "0")
        {
            // ViewState["Report"] remembers which report's filters were last opened. Reopening the
            // same report leaves the session filter keys as they are, so earlier picks carry over;
            // choosing a different report clears them and records the new id.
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
                // First opening on this page clears three of the filter keys and records the
                // report; Session["LateReportName"] is left as it is in this path.
                ViewState["Report"] = ddlReportName.SelectedValue;
                Session["hdnReportFilters"] = string.Empty;
                Session["EMailParentId"] = string.Empty;
                Session["ReportTypeID"] = string.Empty;
            }

            DataTable dtReport = new DataTable();
            // Filters the cached report table to the selected pageId and takes the first match's
            // path; this needs the list to have been bound from that table so a matching row
            // exists.
            dtReport = (DataTable)ViewState["ReportNames"];
            dtReport.DefaultView.RowFilter = "pageId='" + ddlReportName.SelectedValue + "'";
            if (Request.QueryString["ScheduleId"] != null)
            {
                string LateInphase;
                LateInphase = "<script language='javascript'>";
                // In edit mode the report page is opened with Source=Email and the schedule id so
                // it can load that schedule's saved filters; otherwise with Source=Email only.
                LateInphase = LateInphase + "openURL('" + Convert.ToString(dtReport.DefaultView.ToTable().Rows[0]["path"]) + "?Source=Email&ScheduleId=" + Convert.ToInt32(Request.QueryString["ScheduleId"]) + "');";
                LateInphase += "</script>";
                Page.RegisterStartupScript("open report window", LateInphase);
            }
            else
            {
                string LateInphase;
                LateInphase = "<script language='javascript'>";
                LateInphase = LateInphase + "openURL('" + Convert.ToString(dtReport.DefaultView.ToTable().Rows[0]["path"]) + "?Source=Email');";
                LateInphase += "</script>";
                Page.RegisterStartupScript("open report window", LateInphase);
            }
        }
        else
        {
            string AlertScript;
            AlertScript = "<script language='javascript' type='text/javascript'>";
            AlertScript = AlertScript + "alert('" + rm.GetString("Alert_Selectreportnamefirst", ci) + "');";
            AlertScript += " </script>";

            RegisterStartupScript("Select Report Name", AlertScript);
        }

    }

    protected void ddlDayFrom_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void ddlDayTo_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Builds the seven weekdays, numbered Sunday 1 to Saturday 7, and removes the row whose Value
    /// equals itemID, returning the other six in a new DataSet; e.g. itemID 3 drops Tuesday. An id
    /// outside 1 to 7 removes nothing.
    /// </summary>
    public DataSet dropdownItem(int itemID)
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("Text", typeof(String));
        dt.Columns.Add("Value", typeof(String));

        dt.Rows.Add("Sunday", 1);
        dt.Rows.Add("Monday", 2);
        dt.Rows.Add("Tuesday", 3);
        dt.Rows.Add("Wednesday", 4);
        dt.Rows.Add("Thursday", 5);
        dt.Rows.Add("Friday", 6);
        dt.Rows.Add("Saturday", 7);

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // The filter compares with the quoted id, so itemID 5 gives Value='5'.
            DataRow[] rows = dt.Select("Value='"+itemID+"'");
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
    /// Rebinds ddlDayTo with every day except itemID, then preselects the day before it, wrapping
    /// at the start of the week: 1 (Sunday) selects 7 (Saturday), 2 selects 1 and so on. That day
    /// is always in the list, since only itemID was removed.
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


        // An itemID outside 1 to 7 matches no case and leaves the list's default selection.
        switch (itemID)
        {
            case 1 :
                ddlDayTo.SelectedValue = "7";
                break;

            case 2 :
                ddlDayTo.SelectedValue = "1";
                break;
            case 3:
                ddlDayTo.SelectedValue = "2";
                break;
            case 4 :
                ddlDayTo.SelectedValue = "3";
                break;
            case 5 :
                ddlDayTo.SelectedValue = "4";
                break;
            case 6 :
                ddlDayTo.SelectedValue = "5";
                break;
            case 7 :
                ddlDayTo.SelectedValue = "6";
                break;
        }

    }

    private void BindPreviousWeekDates(int Frequency,string DayFrom,string DayTo,int DateFrom,int DateTo )
    {
    }

    /// <summary>
    /// Maps a stored English day name to its list value on the same Sunday 1 to Saturday 7
    /// numbering that dropdownItem uses; any other text, including an empty string or another
    /// language, yields "1".
    /// </summary>
    private string SelectDropDownItem(string WeekName)
    {
        string SelectedValue = "1";
        switch (WeekName)
        {
            case "Sunday" :
                SelectedValue = "1";
                break;
            case "Monday" :
                SelectedValue = "2";
                break;
            case "Tuesday" :
                SelectedValue = "3";
                break;
            case "Wednesday":
                SelectedValue = "4";
                break;
            case "Thursday":
                SelectedValue = "5";
                break;
            case "Friday":
                SelectedValue = "6";
                break;
            case "Saturday":
                SelectedValue = "7";
                break;
        }

        return SelectedValue;
    }

}
