/*
 * Edits one SMS notification template, chosen by the TemplateId query-string value. On first load,
 * bindTemplateDetails reads the stored template through objsms. It fills the text boxes and hidden
 * fields, shows only the input blocks that suit the template name, and fills the tag list through
 * BindTags. Every request registers localized alert texts for client script, relabels controls
 * through LoadStrings, and rebuilds the add-receivers link. Saving checks the fields in a fixed
 * order that depends on the template name, stops at the first empty one, then sends all values to
 * UpdatingSMSTemplateDetails, clears a fixed set of session keys and returns to the list page.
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
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
/// <summary>
/// Base.BasePage.Page_Load runs first on every request, because the override below calls it before
/// doing anything else.
/// </summary>
public class Masters_SMS_TemplateModify : Base.BasePage
{
    protected Label lbl_Header;
    protected SiteMapPath site;
    protected Label lbl_ReportName;
    protected HtmlGenericControl iframeReport;
    protected Label lblreceivershdr;
    protected HtmlGenericControl iframe1;
    /// <summary>
    /// These two hidden fields carry the template's stored filters and report type from the first
    /// load to btn_save_Click, which passes them back unchanged unless the client changes them.
    /// </summary>
    protected HiddenField hdnFilters;
    protected HiddenField hdnReportType;
    protected HiddenField hdnCompanyId;
    protected Label lblTemplatename;
    protected TextBox txtTemplateName;
    protected LinkButton lnkbtnChooseFilter;
    protected Label lblReceivers;
    protected TextBox txtReceivers;
    protected LinkButton btn_AddReceivers;
    protected Label lbllateNotifcation;
    protected TextBox txtlateNotification;
    protected Label lbllateNotification1;
    /// <summary>
    /// These containers are made visible only by bindTemplateDetails, which adds display:block to
    /// the ones that suit the loaded template name.
    /// </summary>
    protected HtmlGenericControl lateEntry;
    protected Label lblContinuousabsent;
    protected TextBox txtContinuousabsent;
    protected Label lblDays;
    protected HtmlGenericControl ContinuousAbsent;
    protected Label lblContinuousLateEntry;
    protected TextBox txtContinuousLateEntry;
    protected Label lblContinuousLateEntry1;
    protected HtmlGenericControl Continuous_lateEntry;
    protected Label lbllessHoursLimit;
    protected TextBox txtlessHoursLimit;
    protected HtmlGenericControl LessHours;
    protected Label lblEmployeeNotification;
    /// <summary>
    /// bindTemplateDetails selects value "1" or "0" from the ToEmployee column; btn_save_Click
    /// reads only whether the first item is selected.
    /// </summary>
    protected RadioButtonList rbtnEmployeeNotification;
    protected HtmlGenericControl EmployeeNotification;
    protected Label lblMessage;
    protected TextBox txtMessage;
    protected Label lblTags;
    protected TextBox txtTags;
    /// <summary>
    /// BindTags rebuilds this list, and it always starts with an "Insert Tags" item of value "0".
    /// </summary>
    protected DropDownList ddlTags;
    protected Label lblSample;
    protected Label lblSampleData;
    protected LinkButton smsbtn_save;
    protected LinkButton smsbtnBack;

    cls_Common objCommon = new cls_Common();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();

    /// <summary>
    /// The one data object behind the template read, the tag lookup and the update.
    /// </summary>
    SMSNotification objsms = new SMSNotification();

    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// rm and ci are set in Page_Load on every request, before postback event handlers run, so the
    /// handlers can use them for alert texts.
    /// </summary>
    System.Resources.ResourceManager rm;
    CultureInfo ci;
    string source_Language;
    DataSet ds_Templates = new DataSet();
    string gstrUserGroupName = string.Empty;
    int EmployeeID = 0;
    string strScript = string.Empty;
    string Status = "";
    /// <summary>
    /// Assigned only on the first load; the click handlers read TemplateId from the query string
    /// again instead of using this field.
    /// </summary>
    int TemplateID;
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The session's active-language value is the resource base name looked up in the
        // App_GlobalResources assembly, so the language switches with the session.
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        string strScript = "";
        strScript = "<script language='javascript'>";
        // Twelve localized alert texts are passed to the client function SetAlertMessages in a
        // fixed order. Reordering them here changes which message each client-side check shows.
        strScript += "SetAlertMessages('" + rm.GetString("Alert_ChooseSMSReceiver", ci) + "','" + rm.GetString("Alert_SelectNotificationtriggeraftervalue", ci) + "','" + rm.GetString("Alert_EntervalidNotificationtriggeraftervalue", ci) + "','" + rm.GetString("Alert_EntervalidNotificationtriggereveryvalue", ci) + "','" + rm.GetString("Alert_EntervalidLessHoursLimitation", ci) + "','" + rm.GetString("Alert_SelectLessHoursLimitation", ci) + "','" + rm.GetString("Alert_EnterNumberofdaysfieldvalue", ci) + "','" + rm.GetString("Alert_EntervalidNumberinNumberofdays", ci) + "','" + rm.GetString("Alert_EnterMessage", ci) + "','" + rm.GetString("Alert_SelectTags", ci) + "','" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "','" + rm.GetString("Alert_SelectNotificationtriggereveryvalue", ci) + "');";
        strScript += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strScript);

        // The menu is built only on the first load, not on postbacks.
        if (!IsPostBack) objCommon.menu("Configuration", "244");

        // Load the Strings based on the selected language
        LoadStrings(ci);
        // A missing session value becomes an empty string, and Convert.ToInt32 rejects that with a
        // FormatException. The page therefore expects an employee id in session.
        EmployeeID = Convert.ToInt32(Convert.ToString(Session["EmpAutoID"]));
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);

        if (!IsPostBack)
        {
            // A missing TemplateId becomes null, which Convert.ToInt32 turns into 0, and
            // bindTemplateDetails is then called with 0.
            TemplateID = Convert.ToInt32(Request.QueryString["TemplateId"]);
            bindTemplateDetails(TemplateID);
        }
        // Rebuilt on every request so the link always carries the current TemplateId. The click
        // returns navi's result, which lets the client decide whether the postback goes ahead.
        btn_AddReceivers.OnClientClick = "return navi('SMSReceivers.aspx?TemplateID=" + Convert.ToInt32(Request.QueryString["TemplateId"]) + "')";

    }
    /// <summary>
    /// Event for Go the report To choose the filters
    /// to the corresponding Template
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnChooseFilters_Click(object sender, EventArgs e)
    {

        string strScript = "";
        strScript = "<script language='javascript'>";
        // Template names are matched against exact English strings read from storage. For example,
        // "Early Exit" gives ReportType "EarlyExit" and opens the late-instance report with
        // TemplateName=EarlyExit.
        if (txtTemplateName.Text == "Late Entry" || txtTemplateName.Text == "Early Exit")
        {
            String ReportType =
                (txtTemplateName.Text == "Late Entry" ? "LateEntry" : "EarlyExit");
            strScript += "openURL('../Reports/TA_UI_Report_LateInstance.aspx?Source=SMSTemplate&TemplateName=" + ReportType +
                       "&TemplateId=" + Convert.ToInt32(Request.QueryString["TemplateId"]) + "');";
        }
        else if (txtTemplateName.Text == "Less Hours Worked")
        {
            strScript += "openURL('../Reports/TA_UI_Report_LessHoursWorked.aspx?Source=SMSTemplate&TemplateName=LessHours&TemplateId=" +
                        Convert.ToInt32(Request.QueryString["TemplateId"]) + "');";
        }
        else if (txtTemplateName.Text == "Absent - Single Day" || txtTemplateName.Text == "Continuous Absent")
        {
            // Both absent templates open the same absences report with TemplateName=AbsentSingle.
            strScript += "openURL('../Reports/TA_UI_Report_Absentes.aspx?Source=SMSTemplate&TemplateName=AbsentSingle&TemplateId=" +
                        Convert.ToInt32(Request.QueryString["TemplateId"]) + "');";
        }
        // Other names, such as the leave, permission and on-duty templates, add no openURL call,
        // so the script opens nothing. bindTemplateDetails also disables this link for those
        // templates.
        strScript += "</script>";

        this.Page.RegisterStartupScript("open report window", strScript);
    }

    /// <summary>
    /// Event for Go Back
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // These are the same session keys that btn_save_Click clears after a successful update.
        Session["hdnfldUsergroup"] = "";
        Session["strUsergrpName"] = "";
        Session["ExistingTemplate"] = "";
        Session["EMailParentId"] = "";
        Session["hdnSMSFilters"] = "";
        Response.Redirect("SMS_TemplateList.aspx");
    }



    /// <summary>
    /// Event for Click to confirm the Modified changes and Update in the child tables
    /// based on selected template
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_save_Click(object sender, EventArgs e)
    {
        string strScript = "";
        // The checks run in this order: name, receivers, the trigger-after value for the five
        // report templates, the one extra field for the template type, then message and tags. Only
        // the first failing check shows an alert.
        if (txtTemplateName.Text == "")
        {
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("Alert_Templatenameshouldnotbeempty", ci) + "');";
            strScript += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
        }
        else if (txtReceivers.Text == "")
        {
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("Alert_Enterthereceivers", ci) + "');";
            strScript += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
        }
        else
        {

            // Leave, permission and on-duty templates skip this check, because bindTemplateDetails
            // disables the trigger box for them.
            if (txtTemplateName.Text == "Late Entry" || txtTemplateName.Text == "Early Exit" ||
                txtTemplateName.Text == "Less Hours Worked" || txtTemplateName.Text == "Continuous Absent" || txtTemplateName.Text == "Absent - Single Day")
            {
                if (txtlateNotification.Text == "")
                {
                    strScript += "<script language='javascript'>";
                    strScript += "alert('" + rm.GetString("Alert_EntertheNotificationtriggeraftervalue", ci) + "');";
                    strScript += "</script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
                    return;
                }

            }
            // Only Late Entry, Less Hours Worked and Continuous Absent have a second required
            // field. Early Exit and Absent - Single Day need nothing further here.
            if (txtTemplateName.Text == "Late Entry")
            {
                if (txtContinuousLateEntry.Text == "")
                {
                    strScript += "<script language='javascript'>";
                    strScript += "alert('" + rm.GetString("Alert_EntertheNotificationtriggereveryvalue", ci) + "');";
                    strScript += "</script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
                    return;
                }

            }
            else if (txtTemplateName.Text == "Less Hours Worked")
            {
                if (txtlessHoursLimit.Text == "")
                {
                    strScript += "<script language='javascript'>";
                    strScript += "alert('" + rm.GetString("Alert_EntertheLessHoursLimitation", ci) + "');";
                    strScript += "</script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
                    return;
                }

            }
            else if (txtTemplateName.Text == "Continuous Absent")
            {
                if (txtContinuousabsent.Text == "")
                {
                    strScript += "<script language='javascript'>";
                    strScript += "alert('" + rm.GetString("Alert_Enterthecontinuousabsentfieldvalue", ci) + "');";
                    strScript += "</script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
                    return;
                }

            }
            if (txtMessage.Text == "")
            {
                strScript += "<script language='javascript'>";
                strScript += "alert('" + rm.GetString("Alert_EntertheMessage", ci) + "');";
                strScript += "</script>";
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
                return;
            }
            else if (txtTags.Text == "")
            {
                strScript += "<script language='javascript'>";
                strScript += "alert('" + rm.GetString("Alert_SelectTags", ci) + "');";
                strScript += "</script>";
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
                return;
            }
            // Gives 1 when the first radio item is selected and 0 in every other case.
            int EmployeeCheckList = ((rbtnEmployeeNotification.Items[0].Selected) ? 1 : 0);
            int EmailParentID = 0;


            // Continuous-absent days are the only numeric conversion here. Empty text sends 0, and
            // "3" sends 3. Non-numeric text, or a value outside -32768..32767, throws before the
            // update. The other numeric-looking fields are sent as strings.
            objsms.UpdatingSMSTemplateDetails(Convert.ToInt32(Request.QueryString["TemplateId"]), Convert.ToString(txtReceivers.Text), Convert.ToString(txtlateNotification.Text), Convert.ToString(txtContinuousLateEntry.Text), Convert.ToString(txtMessage.Text), Convert.ToString(EmployeeID), EmployeeCheckList, Convert.ToString(txtlessHoursLimit.Text), (string.IsNullOrEmpty(txtContinuousabsent.Text) ? Convert.ToInt16(0) : Convert.ToInt16(txtContinuousabsent.Text)), Convert.ToString(hdnFilters.Value), Convert.ToString(hdnReportType.Value), Convert.ToString(txtTags.Text));
            Session["hdnfldUsergroup"] = "";
            Session["strUsergrpName"] = "";
            Session["ExistingTemplate"] = "";
            Session["EMailParentId"] = "";
            Session["hdnSMSFilters"] = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("Alert_SMSTemplateModifiedSuccessfully", ci) + "');";
            // location.replace swaps the current history entry for the list page, so Back does not
            // return to this form after the success alert.
            strScript = strScript + "location.replace('SMS_TemplateList.aspx');";
            strScript += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
        }

    }
    /// <summary>
    /// Loading strings in changed language
    /// </summary>
    /// <param name="ci"></param>

    private void LoadStrings(CultureInfo ci)
    {
        // Runs on every request, including postbacks, so the labels always follow the session
        // language. Link-button texts get two non-breaking spaces in front of the resource text.
        lblTemplatename.Text = rm.GetString("lblTemplatename", ci);
        lnkbtnChooseFilter.Text = "&nbsp;&nbsp;" + rm.GetString("lnkbtnChooseFilter", ci);
        lblReceivers.Text = rm.GetString("lblReceivers", ci);
        btn_AddReceivers.Text = "&nbsp;&nbsp;" + rm.GetString("btn_AddReceivers", ci);
        lbllateNotifcation.Text = rm.GetString("lbllateNotifcation", ci);
        // The header is a fixed English text and does not come from the resources.
        lbl_Header.Text = "SMS Template Modify";
        lblContinuousabsent.Text = rm.GetString("lblContinuousabsent", ci);
        lblDays.Text = rm.GetString("lblDays", ci);
        lblContinuousLateEntry.Text = rm.GetString("lblContinuousLateEntry", ci);
        lblContinuousLateEntry1.Text = rm.GetString("lblContinuousLateEntry1", ci);
        lbllessHoursLimit.Text = rm.GetString("lbllessHoursLimit", ci);
        lblEmployeeNotification.Text = rm.GetString("lblEmployeeNotification", ci);
        lblTags.Text = rm.GetString("lblTags", ci);
        smsbtn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        smsbtnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblMessage.Text = rm.GetString("lblMessage", ci);
        lblreceivershdr.Text = rm.GetString("AddReceivers", ci);
    }

    /// <summary>
    /// User rights
    /// </summary>
    private void UserRights()
    {
        // Checks the modifyPrv right for menu id 244, the same id used for the menu, for the
        // session's user group. No rows in the first table sends the user to the landing page.
        ds_Checkuser = objCheckUser.checkRights(244, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // User has Modify Rights
        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    /// <summary>
    /// Event to Bind the templatedetails in the page load
    /// </summary>
    /// <param name="TempID"></param>
    private void bindTemplateDetails(int TempID)
    {
        // If there are no tables or no rows, every control keeps its default and no tags are
        // bound.
        DataSet ds = new DataSet();
        ds = objsms.SelectTemplateDetails(TempID);
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                txtTemplateName.Text = Convert.ToString(ds.Tables[0].Rows[0]["TemplateName"]);
                txtReceivers.Text = Convert.ToString(ds.Tables[0].Rows[0]["Receivers"]);
                txtMessage.Text = Convert.ToString(ds.Tables[0].Rows[0]["Message"]);
                hdnFilters.Value = Convert.ToString(ds.Tables[0].Rows[0]["Filters"]);
                hdnReportType.Value = Convert.ToString(ds.Tables[0].Rows[0]["ReportType"]);
                txtTags.Text = Convert.ToString(ds.Tables[0].Rows[0]["Tags"]);

                // Each template name shows its own set of blocks and fills the matching trigger
                // fields. For example, Late Entry shows the trigger-after and trigger-every
                // blocks, fills them from First_TriggeringTime and Second_TriggeringTime, and
                // loads the "LateEntry" tags.
                if (txtTemplateName.Text == "Late Entry")
                {
                    lateEntry.Style.Add("display", "block");
                    lbllateNotification1.Style.Add("display", "block");
                    Continuous_lateEntry.Style.Add("display", "block");
                    lbllateNotification1.Text = rm.GetString("lbllateNotification1", ci);
                    txtlateNotification.Text = Convert.ToString(ds.Tables[0].Rows[0]["First_TriggeringTime"]);
                    txtContinuousLateEntry.Text = Convert.ToString(ds.Tables[0].Rows[0]["Second_TriggeringTime"]);
                    BindTags("LateEntry");
                }
                else if (txtTemplateName.Text == "Early Exit")
                {
                    lateEntry.Style.Add("display", "block");
                    lbllateNotification1.Style.Add("display", "block");
                    lbllateNotification1.Text = rm.GetString("EarlyNotification", ci);
                    txtlateNotification.Text = Convert.ToString(ds.Tables[0].Rows[0]["First_TriggeringTime"]);
                    BindTags("EarlyExit");
                }
                else if (txtTemplateName.Text == "Less Hours Worked")
                {
                    LessHours.Style.Add("display", "block");
                    lateEntry.Style.Add("display", "block");
                    lbllateNotification1.Style.Add("display", "block");
                    // Less Hours Worked uses the EarlyNotification label text, the same as Early
                    // Exit, and also shows the limit block filled from LessHrsLimitation.
                    lbllateNotification1.Text = rm.GetString("EarlyNotification", ci);
                    txtlateNotification.Text = Convert.ToString(ds.Tables[0].Rows[0]["First_TriggeringTime"]);
                    txtlessHoursLimit.Text = Convert.ToString(ds.Tables[0].Rows[0]["LessHrsLimitation"]);
                    BindTags("LessHours");
                }
                else if (txtTemplateName.Text == "Absent - Single Day")
                {
                    lateEntry.Style.Add("display", "block");
                    lbllateNotification1.Style.Add("display", "block");
                    lbllateNotification1.Text = rm.GetString("lbllateNotification1", ci);
                    txtlateNotification.Text = Convert.ToString(ds.Tables[0].Rows[0]["First_TriggeringTime"]);
                    BindTags("AbsentSingleDay");
                }
                else if (txtTemplateName.Text == "Continuous Absent")
                {
                    // Continuous Absent fills the day count from Continue_AbsentDays, which
                    // btn_save_Click later converts to Int16.
                    ContinuousAbsent.Style.Add("display", "block");
                    lateEntry.Style.Add("display", "block");
                    lbllateNotification1.Style.Add("display", "block");
                    lbllateNotification1.Text = rm.GetString("lbllateNotification1", ci);
                    txtlateNotification.Text = Convert.ToString(ds.Tables[0].Rows[0]["First_TriggeringTime"]);
                    txtContinuousabsent.Text = Convert.ToString(ds.Tables[0].Rows[0]["Continue_AbsentDays"]);
                    BindTags("AbsentContinuousDay");
                }
                else if (txtTemplateName.Text == "Leave Application - Apply" || txtTemplateName.Text == "Leave Application - Forward" || txtTemplateName.Text == "Leave Application - Approved" ||
                         txtTemplateName.Text == "Leave Application - Rejected")
                {
                    // Leave templates show the employee-notification choice but disable both the
                    // trigger box and the filter link. The stored trigger time is not loaded into
                    // the box for them.
                    EmployeeNotification.Style.Add("display", "block");
                    lateEntry.Style.Add("display", "block");
                    lnkbtnChooseFilter.Enabled = false;
                    txtlateNotification.Enabled = false;
                    lbllateNotification1.Text = rm.GetString("lbllateNotification1", ci);
                    BindTags("LeaveApplication");
                }
                else if (txtTemplateName.Text == "Permission Application - Apply" ||
                         txtTemplateName.Text == "Permission Application - Forward" || txtTemplateName.Text == "Permission Application - Approved" ||
                txtTemplateName.Text == "Permission Application - Rejected")
                {
                    // Permission templates get the same treatment as the leave templates, but with
                    // their own tag set.
                    EmployeeNotification.Style.Add("display", "block");
                    lateEntry.Style.Add("display", "block");
                    lbllateNotification1.Style.Add("display", "block");
                    txtlateNotification.Enabled = false;
                    lbllateNotification1.Text = rm.GetString("lbllateNotification1", ci);
                    lnkbtnChooseFilter.Enabled = false;
                    BindTags("PermissionApplication");
                }
                else if (txtTemplateName.Text == "OnDuty - Apply" || txtTemplateName.Text == "OnDuty - Forward" || txtTemplateName.Text == "OnDuty - Approved" ||
                txtTemplateName.Text == "OnDuty - Rejected")
                {
                    EmployeeNotification.Style.Add("display", "block");
                    lateEntry.Style.Add("display", "block");
                    lbllateNotification1.Style.Add("display", "block");
                    txtlateNotification.Enabled = false;
                    lbllateNotification1.Text = rm.GetString("lbllateNotification1", ci);
                    lnkbtnChooseFilter.Enabled = false;
                    BindTags("OnDuty");
                }
                // A boolean column converts to "True" or "False". Any other text, or a DBNull,
                // selects "0". The list must contain items with values "1" and "0", or setting
                // SelectedValue throws.
                if (Convert.ToString(ds.Tables[0].Rows[0]["ToEmployee"]) == "True")
                {
                    rbtnEmployeeNotification.SelectedValue = "1";
                }
                else
                {
                    rbtnEmployeeNotification.SelectedValue = "0";
                }
            }
        }

    }
    /// <summary>
    /// Event to Bind Tags in based on corresponding templates
    /// </summary>
    /// <param name="TemplateName"></param>
    private void BindTags(string TemplateName)
    {
        // Clearing first keeps repeated calls from piling up items.
        ddlTags.Items.Clear();
        DataSet ds = new DataSet();
        ds = objsms.SelectTagDetailsUsingTemplate(TemplateName);
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Binding to the DataSet uses its first table. The Tags column serves as both the
                // text and the value of each item.
                ddlTags.DataSource = ds;
                ddlTags.DataValueField = "Tags";
                ddlTags.DataTextField = "Tags";
                ddlTags.DataBind();
            }
        }
        // The placeholder is inserted at index 0 even when the lookup returns no rows, so the list
        // always has at least this item.
        ListItem li = new ListItem();
        li.Value = "0";
        li.Text = "Insert Tags";
        ddlTags.Items.Insert(0, li);

    }
}
