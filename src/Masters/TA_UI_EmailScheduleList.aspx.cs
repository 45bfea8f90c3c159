/*
 * Code-behind for a page that lists scheduled report emails in a DevExpress grid, lets the user
 * delete, enable or disable schedules, and previews the report a schedule would send. Page_Load
 * sets a ResourceManager for the session language, sets the captions, and shows or hides the add
 * and delete buttons from the rights row for menu 177. Grid row events collect the enabled and
 * disabled schedule ids into hidden fields. The bulk buttons pass the hidden selection value to
 * UpdateScheduleStatus and then reload the page through a startup script. A preview click reads
 * one schedule, turns its Daily, Weekly or Monthly frequency into a date range, and hands it to
 * LoadReport, which fills a Crystal report and either exports it through PreviewReport or opens a
 * viewer popup.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.Globalization;
using System.Resources;
using System.Threading;
using BusinessAccessLayer;
using System.IO;
using System.Text;
using System.Reflection;
using DevExpress.Web;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Net;


public partial class Master_TA_UI_EmailScheduleList : Base.BasePage
{
    #region Declarations

    /// <summary>
    /// Data-access object for schedules; status changes, the lookup of a schedule by id, and every
    /// report data query go through it.
    /// </summary>
    private EmailConfiguration objEmailConfiguration = new EmailConfiguration();
    /// <summary>
    /// Supplies the company header table bound as Table_1 and, for the muster roll, the count of
    /// working days in a month.
    /// </summary>
    private GetReports objGetReports = new GetReports();
    /// <summary>
    /// Rights lookup used by UserRights; its result is stored in ds_Checkuser and replaced on every
    /// request.
    /// </summary>
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objcommon = new cls_Common();
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Shared buffer for alert script blocks; each use first resets it to empty and then appends,
    /// so text from an earlier alert in the same request never leaks in.
    /// </summary>
    string strScript = string.Empty;
    /// <summary>
    /// Absolute disk path of the file PreviewReport last exported; each export overwrites it.
    /// </summary>
    string strFileNameandPath = string.Empty;
    int intPreviewShown = 0;
    /// <summary>
    /// rm and ci are set in Page_Load on every request, and Page_Load runs before postback event
    /// handlers, so every handler that builds an alert can read them.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    /// <summary>
    /// Starts as null; the first += gives just the appended text, because string concatenation
    /// treats null as empty.
    /// </summary>
    private string strSetAlert;
    private int auEmpId;
    /// <summary>
    /// Session language value, used as the ResourceManager base name, so it selects which resource
    /// set is read from the App_GlobalResources assembly.
    /// </summary>
    private string source_Language;


    #endregion
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        // The grid stylesheet path is read from the session on every request, postbacks included,
        // so the grid keeps its style after each round trip; a missing entry becomes an empty
        // string through Convert.ToString.
        gvEmailSchedule.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        // The page check and the menu setup run only on the first GET; postbacks rely on them
        // having passed on that load.
        if (!Page.IsPostBack)
        {
            CheckPages(136);
            objcommon.menu("Masters_EmailConfiguration", "177");
        }


        #region Language

        // The resource set and culture are resolved here, before LoadStrings and before any event
        // handler runs, because every caption and alert text comes through rm and ci.
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        // The thread's current culture picks the localized variant within the resource set that
        // the session language names.
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // Runs on every request, after rm and ci are assigned, since LoadStrings reads both
        // fields.
        LoadStrings(ci);
        #endregion

        // The session must hold EmpAutoID; calling ToString on a missing entry throws here, before
        // the rights check runs.
        auEmpId = Convert.ToInt32(Session["EmpAutoID"].ToString());
        // Rights are checked on every request, not only the first, so a user with no rights row is
        // redirected even on a postback, and button visibility follows the current group rights.
        this.UserRights();
        btn_add.Focus();
        
        if (!IsPostBack)
        {
            // Registered only on the first load. The script calls a client-side function named
            // MaxLengthh with the localized maximum-length message, so that function must exist on
            // the rendered page.
            strSetAlert += "<script language='javascript'>";
            strSetAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert += "</script>";
            Page.RegisterStartupScript("MaxLengthh", strSetAlert);
        }
    }
    #region Events

    /// <summary>
    /// Adding a schedule happens on a separate page; this list has no insert logic of its own.
    /// </summary>
    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_EmailSchedule.aspx");
    }

    /// <summary>
    /// Cancel and Back both go to the email configuration page.
    /// </summary>
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_EmailConfiguration.aspx");
    }

    /// <summary>
    /// Bulk delete. hdnSelectRow holds the selection written on the client, and its value goes to
    /// UpdateScheduleStatus unchanged, so its format is whatever the client writes and the data
    /// layer accepts.
    /// </summary>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        if(hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            // The action word "Delete" is passed as text; the data layer decides what that does to
            // each schedule.
            objEmailConfiguration.UpdateScheduleStatus(hdnSelectRow.Value, "Delete");

            // The alert is followed by location.replace, which loads the list again with a fresh
            // GET. The grid then shows the new state, and the history entry of the postback is
            // replaced instead of added.
            string message = "alert('" + rm.GetString("Alert_Emailscheduledeletedsuccessfully", ci) + "');" +
                "location.replace('TA_UI_EmailScheduleList.aspx');";
            // The key "alertBox" is shared with the other handlers and the report error alerts; a
            // page keeps one script per type and key, which is enough because one postback runs
            // one of these paths.
            ClientScript.RegisterStartupScript(this.GetType(), "alertBox", message, true);
        }
        else
        {
            // With an empty selection only an alert is shown, and nothing reaches the data layer.
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("Alert_Norecordstodelete", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }

    /// <summary>
    /// Per-row delete. The clicked LinkButton's CommandName holds the schedule id.
    /// </summary>
    protected void btn_delete_Click_1(object sender, EventArgs e)
    {
        LinkButton lnk = sender as LinkButton;

        // Parsing to int and back to text makes a non-numeric CommandName throw a FormatException
        // before any update is sent.
        int ScheduleId = Convert.ToInt32(lnk.CommandName);

        objEmailConfiguration.UpdateScheduleStatus(Convert.ToString(ScheduleId), "Delete");

        string message = "alert('" + rm.GetString("Alert_Emailscheduledeletedsuccessfully", ci) + "');" +
                        "location.replace('TA_UI_EmailScheduleList.aspx');";
        ClientScript.RegisterStartupScript(this.GetType(), "alertBox", message, true);
    }

    #endregion

    #region Functions

    /// <summary>
    /// GetString returns null for a missing key, and null concatenates as empty, so a button whose
    /// key is missing shows only the two non-breaking spaces.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_HeaderTemplate.Text = rm.GetString("Masters_EmailConfiguration", ci);
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btnEnable.Text = "&nbsp;&nbsp;" + rm.GetString("SMSTemplateList_btnEnable", ci);
        btnDisable.Text = "&nbsp;&nbsp;" + rm.GetString("SMSTemplateList_btnDisable", ci);

        #region gvEmailSchedule
        // Columns 1 to 5 are captioned by index, so any reordering of grid columns in the markup
        // must be matched here; column 0 keeps the caption it has in the markup.
        gvEmailSchedule.Columns[1].Caption = rm.GetString("lblEmailScheduleName", ci);
        gvEmailSchedule.Columns[2].Caption = rm.GetString("lblEmailReportName", ci);
        gvEmailSchedule.Columns[3].Caption = rm.GetString("lblEmailFrequency", ci);
        gvEmailSchedule.Columns[4].Caption = rm.GetString("lblEmailCreatedby", ci);
        gvEmailSchedule.Columns[5].Caption = rm.GetString("email_Status", ci);
        #endregion
    }

    /// <summary>
    /// Reads the rights of the session's user group for menu 177 and looks only at the first row.
    /// Only the add and delete buttons are governed here; enable and disable stay as they are in
    /// the markup.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(177, Convert.ToInt32(Session["userGroup_Id"]), "");
        // No rights row means no access. Response.Redirect ends the request, so the rest of
        // Page_Load does not run.
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // Add is shown only when addPrv is exactly 1; DBNull, 0 or any other value hides it.
            // The DBNull test comes first because Convert.ToInt32 throws on DBNull.
            if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
            {
                btn_add.Visible = true;
            }
            else
            {
                btn_add.Visible = false;
            }

            // Delete follows the same rule with deletePrv.
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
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
            Response.Redirect("MasterLandingPage.aspx");
        }

    }

    #endregion

    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_EmailConfiguration.aspx");
    }
    /// <summary>
    /// Runs for each rendered grid row; header, footer and group rows are skipped by the row-type
    /// test.
    /// </summary>
    protected void gvEmailSchedule_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == GridViewRowType.Data)
        {
            // rm and ci are assigned again from the same sources Page_Load uses, so they end up
            // with the same values.
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            Label reportName = (Label)gvEmailSchedule.FindRowCellTemplateControl(e.VisibleIndex, null, "lblReportName");
            LinkButton preview = (LinkButton)gvEmailSchedule.FindRowCellTemplateControl(e.VisibleIndex, null, "lbPreview");

            // The status label's bound text decides which hidden list the row's ScheduleId joins;
            // text other than exactly "Enabled" or "Disabled" joins neither list.
            Label lbl_IsActive = (Label)gvEmailSchedule.FindRowCellTemplateControl(e.VisibleIndex, null, "lblStatus");
            if (lbl_IsActive != null)
            {
                if (lbl_IsActive.Text == "Enabled")
                {
                    lbl_IsActive.Text = "Enabled";
                    // Ids are joined with commas: the first is written alone and later ones are
                    // appended after a comma. For example, ids 3 then 7 give "3,7".
                    if (hdnEnabledData.Value == string.Empty)
                    {
                        hdnEnabledData.Value = e.GetValue("ScheduleId").ToString();
                    }
                    else
                    {
                        // The Contains test on the joined text stops an id from being appended
                        // again when rows are prepared once more, for example on a postback.
                        // Hidden field values are posted back, so the lists persist across round
                        // trips.
                        if (!hdnEnabledData.Value.Contains(e.GetValue("ScheduleId").ToString()))
                        {
                            hdnEnabledData.Value = hdnEnabledData.Value + "," + e.GetValue("ScheduleId").ToString();
                        }
                    }
                }
                else if (lbl_IsActive.Text == "Disabled")
                {
                    // Disabled rows build their own list in hdnDisabledData with the same comma
                    // rule.
                    if (hdnDisabledData.Value == string.Empty)
                    {
                        hdnDisabledData.Value = e.GetValue("ScheduleId").ToString();
                    }
                    else
                    {
                        if (!hdnDisabledData.Value.Contains(e.GetValue("ScheduleId").ToString()))
                        {
                            hdnDisabledData.Value = hdnDisabledData.Value + "," + e.GetValue("ScheduleId").ToString();
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same flow as the bulk delete, with the action word "Enable" and its own success and
    /// empty-selection messages.
    /// </summary>
    protected void btnEnable_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            objEmailConfiguration.UpdateScheduleStatus(hdnSelectRow.Value, "Enable");

            string message = "alert('" + rm.GetString("Alert_Emailscheduleenabledsuccessfully", ci) + "');" +
                "location.replace('TA_UI_EmailScheduleList.aspx');";
            ClientScript.RegisterStartupScript(this.GetType(), "alertBox", message, true);
        }
        else
        {
            // Reuses the "DelAlert1" key; one registration per key takes effect per request.
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("Alert_Norecordstoenable", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }
    /// <summary>
    /// Same flow again, with the action word "Disable".
    /// </summary>
    protected void btnDisable_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            objEmailConfiguration.UpdateScheduleStatus(hdnSelectRow.Value, "Disable");

            string message = "alert('" + rm.GetString("Alert_Emailscheduledisabledsuccessfully", ci) + "');" +
                "location.replace('TA_UI_EmailScheduleList.aspx');";
            ClientScript.RegisterStartupScript(this.GetType(), "alertBox", message, true);
        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("Alert_Norecordstodisable", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }
    /// <summary>
    /// Preview for one schedule row. The LinkButton sits in a grid template cell, and that cell's
    /// container exposes the row's key.
    /// </summary>
    protected void lbPreview_Click(object sender, EventArgs e)
    {
        LinkButton lnk = sender as LinkButton;
        GridViewDataItemTemplateContainer templateContainer = lnk.NamingContainer as GridViewDataItemTemplateContainer;
        // KeyValue is the grid key field of the clicked row; Convert.ToInt32 throws if it is not
        // numeric.
        int ScheduleId = Convert.ToInt32(templateContainer.KeyValue);

        string FromDateAdded = string.Empty;
        string ToDateAdded = string.Empty;

        string FromDateForReport = string.Empty;
        string ToDateForReport = string.Empty;


        // Both formats must be in the session; ToString on a missing entry throws before any
        // report work begins.
        string DateFormat = Session["MDateFormat"].ToString();
        string TimeFormat = Session["ITimeFormat"].ToString();

        DataSet ds = new DataSet();
        ds = objEmailConfiguration.SelectEmailScheduleBasedOnId(ScheduleId);
        // A missing DataSet, no tables or no rows all end the preview silently.
        if (ds != null)
        {
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // A Daily schedule previews today only: the start and end are both today's
                    // date.
                    if (ds.Tables[0].Rows[0]["Frequency"].ToString() == "Daily")
                    {
                        FromDateAdded = System.DateTime.Now.ToString("yyyy-MM-dd");
                        ToDateAdded = System.DateTime.Now.ToString("yyyy-MM-dd");
                    }
                    else if (ds.Tables[0].Rows[0]["Frequency"].ToString() == "Weekly")
                    {
                        // DayFrom and DayTo are compared with DayOfWeek.ToString(), so they must
                        // be English day names such as "Monday". The walk below ends only after
                        // both names have matched.
                        string DayFrom = ds.Tables[0].Rows[0]["DayFrom"].ToString();
                        string DayTo = ds.Tables[0].Rows[0]["DayTo"].ToString();

                        DateTime DateOfLastWeek = new DateTime();

                        // Each offset lands on the Monday of the previous Monday-to-Sunday week.
                        // For example, Wednesday minus 2 is this week's Monday, and 7 more gives
                        // 9. Sunday minus 6 is this week's Monday, and 7 more gives 13.
                        switch (System.DateTime.Now.Date.DayOfWeek.ToString())
                        {
                            case "Monday": DateOfLastWeek = System.DateTime.Now.Date.AddDays(-7); break;
                            case "Tuesday": DateOfLastWeek = System.DateTime.Now.Date.AddDays(-8); break;
                            case "Wednesday": DateOfLastWeek = System.DateTime.Now.Date.AddDays(-9); break;
                            case "Thursday": DateOfLastWeek = System.DateTime.Now.Date.AddDays(-10); break;
                            case "Friday": DateOfLastWeek = System.DateTime.Now.Date.AddDays(-11); break;
                            case "Saturday": DateOfLastWeek = System.DateTime.Now.Date.AddDays(-12); break;
                            case "Sunday": DateOfLastWeek = System.DateTime.Now.Date.AddDays(-13); break;
                        }

                        // Walks forward one day at a time from that Monday. From is set on a day
                        // named DayFrom. To is set only after From is set, on a day named DayTo,
                        // and that ends the loop. With Wednesday and Tuesday, From is last week's
                        // Wednesday and To is this week's Tuesday. Equal names set both on the
                        // same day.
                        int LoopIndex = 0;
                        while (LoopIndex == 0)
                        {
                            if (DateOfLastWeek.DayOfWeek.ToString() == DayFrom)
                            {
                                FromDateAdded = DateOfLastWeek.ToString("yyyy-MM-dd");
                            }

                            if (FromDateAdded != string.Empty && DateOfLastWeek.DayOfWeek.ToString() == DayTo)
                            {
                                ToDateAdded = DateOfLastWeek.ToString("yyyy-MM-dd");
                                LoopIndex = 1;
                            }

                            DateOfLastWeek = DateOfLastWeek.AddDays(1);
                        }

                    }
                    else if (ds.Tables[0].Rows[0]["Frequency"].ToString() == "Monthly")
                    {
                        // A Monthly schedule covers days DateFrom to DateTo of the previous
                        // calendar month. Each date is built as "M/D/YYYY" text and parsed with
                        // the invariant culture, which reads the month first.
                        DateTime dt = System.DateTime.Now.Date;
                        int Month = dt.Month;
                        int DateFrom = Convert.ToInt32(ds.Tables[0].Rows[0]["DateFrom"]);
                        int DateTo = Convert.ToInt32(ds.Tables[0].Rows[0]["DateTo"]);
                        int Year = System.DateTime.Now.Year;


                        // For any month but January, the previous month falls in the current year,
                        // so Year stays as it is.
                        if (Month != 1)
                        {
                            dt = System.DateTime.Now.Date.AddMonths(-1);
                            Month = dt.Month;

                            //From
                            if (DateFrom <= 28)
                            {
                                // Days up to 28 exist in every month and are used as given. For
                                // example, a run in March with DateFrom 5 gives 2/5 of the current
                                // year.
                                dt = Convert.ToDateTime(Month + "/" + DateFrom + "/" + Year, CultureInfo.InvariantCulture);
                                // dt.ToString() formats with the current culture; after the
                                // frequency branches the text is parsed back with that same
                                // culture and then reformatted.
                                FromDateAdded = dt.ToString();
                            }
                            else
                            {
                                // Days 29 to 31 are fitted to the month's length: in April, June,
                                // September and November, 31 becomes 30, while 29 and 30 are kept.
                                if (Month == 4 || Month == 6 || Month == 9 || Month == 11)
                                {
                                    if (DateFrom == 31)
                                    {
                                        dt = Convert.ToDateTime(Month + "/" + "30" + "/" + Year, CultureInfo.InvariantCulture);
                                        FromDateAdded = dt.ToString();
                                    }
                                    else
                                    {
                                        dt = Convert.ToDateTime(Month + "/" + DateFrom + "/" + Year, CultureInfo.InvariantCulture);
                                        FromDateAdded = dt.ToString();
                                    }
                                }
                                else if (Month == 2 && Year % 4 == 0)
                                {
                                    if (DateFrom >= 29)
                                    {
                                        // February in a year divisible by 4: any start day from 29
                                        // up becomes the 29th.
                                        dt = Convert.ToDateTime(Month + "/" + "29" + "/" + Year, CultureInfo.InvariantCulture);
                                        FromDateAdded = dt.ToString();
                                    }
                                }
                                else if (Month == 2 && Year % 4 != 0)
                                {
                                    // February in other years: any start day above 28 becomes the
                                    // 28th.
                                    dt = Convert.ToDateTime(Month + "/" + 28 + "/" + Year, CultureInfo.InvariantCulture);
                                    FromDateAdded = dt.ToString();
                                }
                                else
                                {
                                    // The remaining months have 31 days, so 29 to 31 are used as
                                    // given.
                                    dt = Convert.ToDateTime(Month + "/" + DateFrom + "/" + Year, CultureInfo.InvariantCulture);
                                    FromDateAdded = dt.ToString();
                                }
                            }


                            //To
                            if (DateTo <= 28)
                            {
                                // The end day is fitted by the same rules. For example, a run in
                                // March with DateTo 31 gives 2/29 when the year divides by 4 and
                                // 2/28 otherwise.
                                dt = Convert.ToDateTime(Month + "/" + DateTo + "/" + Year, CultureInfo.InvariantCulture);
                                ToDateAdded = dt.ToString();
                            }
                            else
                            {
                                if (Month == 4 || Month == 6 || Month == 9 || Month == 11)
                                {
                                    if (DateTo == 31)
                                    {
                                        dt = Convert.ToDateTime(Month + "/" + "30" + "/" + Year, CultureInfo.InvariantCulture);
                                        ToDateAdded = dt.ToString();
                                    }
                                    else
                                    {
                                        dt = Convert.ToDateTime(Month + "/" + DateTo + "/" + Year, CultureInfo.InvariantCulture);
                                        ToDateAdded = dt.ToString();
                                    }
                                }
                                else if (Month == 2 && Year % 4 == 0)
                                {
                                    if (DateTo >= 29)
                                    {
                                        dt = Convert.ToDateTime(Month + "/" + "29" + "/" + Year, CultureInfo.InvariantCulture);
                                        ToDateAdded = dt.ToString();
                                    }
                                }
                                else if (Month == 2 && Year % 4 != 0)
                                {
                                    dt = Convert.ToDateTime(Month + "/" + 28 + "/" + Year, CultureInfo.InvariantCulture);
                                    ToDateAdded = dt.ToString();
                                }
                                else
                                {
                                    dt = Convert.ToDateTime(Month + "/" + DateTo + "/" + Year, CultureInfo.InvariantCulture);
                                    ToDateAdded = dt.ToString();
                                }
                            }
                        }
                        else
                        {
                            // In January the previous month is December of the year before, so
                            // Month becomes 12 and Year drops by one.
                            dt = System.DateTime.Now.Date.AddMonths(-1);
                            Month = dt.Month;
                            Year = Year - 1;

                            //From
                            if (DateFrom <= 28)
                            {
                                // For example, a run in January with DateFrom 10 gives 12/10 of
                                // the previous year.
                                dt = Convert.ToDateTime(Month + "/" + DateFrom + "/" + Year, CultureInfo.InvariantCulture);
                                FromDateAdded = dt.ToString();
                            }
                            else
                            {
                                // Month is 12 in this branch, so the 30-day test and both February
                                // tests never match, and days 29 to 31 reach the final else, which
                                // uses them as given.
                                if (Month == 4 || Month == 6 || Month == 9 || Month == 11)
                                {
                                    if (DateFrom == 31)
                                    {
                                        dt = Convert.ToDateTime(Month + "/" + "30" + "/" + Year, CultureInfo.InvariantCulture);
                                        FromDateAdded = dt.ToString();
                                    }
                                }
                                else if (Month == 2 && Month % 4 == 0)
                                {
                                    if (DateFrom > 29)
                                    {
                                        dt = Convert.ToDateTime(Month + "/" + "29" + "/" + Year, CultureInfo.InvariantCulture);
                                        FromDateAdded = dt.ToString();
                                    }
                                }
                                else if (Month == 2 && Month % 4 != 0)
                                {
                                    dt = Convert.ToDateTime(Month + "/" + 28 + "/" + Year, CultureInfo.InvariantCulture);
                                    FromDateAdded = dt.ToString();
                                }
                                else
                                {
                                    dt = Convert.ToDateTime(Month + "/" + DateFrom + "/" + Year, CultureInfo.InvariantCulture);
                                    FromDateAdded = dt.ToString();
                                }
                            }

                            //To
                            if (DateTo <= 28)
                            {
                                // The end day for December follows the same path; for example,
                                // DateTo 31 gives 12/31 of the previous year.
                                dt = Convert.ToDateTime(Month + "/" + DateTo + "/" + Year, CultureInfo.InvariantCulture);
                                ToDateAdded = dt.ToString();
                            }
                            else
                            {
                                if (Month == 4 || Month == 6 || Month == 9 || Month == 11)
                                {
                                    if (DateTo == 31)
                                    {
                                        dt = Convert.ToDateTime(Month + "/" + "30" + "/" + Year, CultureInfo.InvariantCulture);
                                        ToDateAdded = dt.ToString();
                                    }
                                }
                                else if (Month == 2 && Month % 4 == 0)
                                {
                                    if (DateTo > 29)
                                    {
                                        dt = Convert.ToDateTime(Month + "/" + "29" + "/" + Year, CultureInfo.InvariantCulture);
                                        ToDateAdded = dt.ToString();
                                    }
                                }
                                else if (Month == 2 && Month % 4 != 0)
                                {
                                    dt = Convert.ToDateTime(Month + "/" + 28 + "/" + Year, CultureInfo.InvariantCulture);
                                    ToDateAdded = dt.ToString();
                                }
                                else
                                {
                                    dt = Convert.ToDateTime(Month + "/" + DateTo + "/" + Year, CultureInfo.InvariantCulture);
                                    ToDateAdded = dt.ToString();
                                }
                            }
                        }
                    }

                    // Each date text is parsed with the current culture and then written in two
                    // forms: the session date format for the report header, and yyyy-MM-dd for the
                    // filter and the viewer link. A frequency other than the three names leaves
                    // the text empty, and parsing an empty string throws here, outside any catch.
                    DateTime reportDate = Convert.ToDateTime(FromDateAdded);
                    FromDateForReport = reportDate.ToString(DateFormat);
                    FromDateAdded = reportDate.ToString("yyyy-MM-dd");

                    reportDate = Convert.ToDateTime(ToDateAdded);
                    ToDateForReport = reportDate.ToString(DateFormat);
                    ToDateAdded = reportDate.ToString("yyyy-MM-dd");

                    // Every column named here must exist in the schedule row. A DBNull in
                    // ScheduleId, CompanyId or EmailSendType makes Convert throw before LoadReport
                    // starts.
                    LoadReport(ds.Tables[0].Rows[0]["displayName"].ToString(),
                                ds.Tables[0].Rows[0]["Filters"].ToString(),
                                FromDateAdded,
                                ToDateAdded,
                                ds.Tables[0].Rows[0]["ToEmailList"].ToString(),
                                ds.Tables[0].Rows[0]["CCEmailList"].ToString(),
                                Convert.ToInt32(ds.Tables[0].Rows[0]["ScheduleId"]),
                                DateFormat,
                                TimeFormat,
                                ds.Tables[0].Rows[0]["Subject"].ToString(),
                                ds.Tables[0].Rows[0]["EmailContent"].ToString(),
                                FromDateForReport,
                                ToDateForReport,
                                Convert.ToInt32(ds.Tables[0].Rows[0]["CompanyId"]),
                                ds.Tables[0].Rows[0]["ReportType"].ToString(),
                                Convert.ToInt16(ds.Tables[0].Rows[0]["EmailSendType"]),
                                ds.Tables[0].Rows[0]["FileType"].ToString()
                                );
                }
            }
        }
    }

    /// <summary>
    /// Builds the Crystal report for one schedule. Every case makes a one-row header table, queries
    /// data with the substituted filter and, only when the first result table has rows, loads the
    /// layout named by a resource key, binds Header, Table and Table_1 and sets DtFormat and
    /// TimeFormat. With EmailSendType 1 it goes to PreviewReport. Each case catches its own
    /// exceptions and shows a generic alert.
    /// </summary>
    public void LoadReport(string ReportName, string Filters,
        string FromDate, string ToDate,
        string ToEmail, string CCEmail,
        int ScheduleId, string DateFormat,
        string TimeFormat, string Subject,
        string EmailContent, string FromDateInReport,
        string ToDateInReport, int CompanyId,
        string ReportType, int EmailSendType,
        string FileFormat)
    {
        ReportDocument rpt = new ReportDocument();
        HeaderInformation objHeader = new HeaderInformation();
        DataTable dtHeaderUploaded = new DataTable();
        // The company header table is fetched once, before the switch, and bound as Table_1 in
        // every case except the detailed attendance one, which fetches its own copy.
        dtHeaderUploaded = objGetReports.getHeader(CompanyId);
        DataSet Ds = new DataSet();


        // The placeholders carry a space on each side, and those spaces are part of the match, so
        // the saved filter must contain " Duration_From " and " Duration_To " exactly as written.
        // The inserted values are the yyyy-MM-dd dates, with no surrounding spaces left.
        Filters = Filters.Replace(" Duration_From ", FromDate);
        Filters = Filters.Replace(" Duration_To ", ToDate);
        // ReportName is matched exactly, case included, against the stored displayName. A name
        // that matches no case builds nothing, and the empty document is only closed.
        switch (ReportName)
        {
            // Absent report. This case is the only one with a branch for EmailSendType values
            // other than 1, and the only one that tells the user when no rows came back.
            case "Report_Absent":
                try
                {
                    DataTable ds = new DataTable();
                    // CreateHeader supplies the column layout of the report's Header table. One
                    // row is filled: Link 1, empty header and address fields, the report title,
                    // and the two dates in display format.
                    ds = objHeader.CreateHeader();
                    ds.TableName = "Absent";
                    DataRow dr = ds.NewRow();
                    dr["Link"] = 1;
                    dr["Hdr1"] = "";
                    dr["Hdr2"] = "";
                    dr["Address1"] = "";
                    dr["Address2"] = "";
                    dr["ReportName"] = "Absent Report";
                    dr["FromDate"] = FromDateInReport;
                    dr["ToDate"] = ToDateInReport;
                    ds.Rows.Add(dr);

                    // ReportType is passed through to the data layer unchanged. This case does not
                    // branch on it.
                    Ds = objEmailConfiguration.SelectReportData(Filters, ReportName, ReportType);
                    if (Ds != null)
                    {
                        if (Ds.Tables.Count > 0)
                        {
                            if (Ds.Tables[0].Rows.Count > 0)
                            {
                                // The .rpt file name comes from the resource set, so each language
                                // can point at its own layout. Server.MapPath resolves it relative
                                // to this page's folder.
                                rpt.Load(Server.MapPath("../Reports/" + rm.GetString("absentReport", ci)));
                                rpt.Database.Tables["Header"].SetDataSource(ds);
                                rpt.Database.Tables["Table"].SetDataSource(Ds.Tables[0]);
                                rpt.Database.Tables["Table_1"].SetDataSource(dtHeaderUploaded);
                                rpt.SetParameterValue("DtFormat", DateFormat);
                                rpt.SetParameterValue("TimeFormat", TimeFormat);


                                // EmailSendType 1 exports the file through PreviewReport; any
                                // other value opens the report viewer page in a popup instead.
                                if (EmailSendType == 1)
                                {
                                    this.PreviewReport(FileFormat, ReportName, rpt);
                                }
                                else
                                {
                                    // Application root URL: scheme, host with port, then the
                                    // application path with any trailing slash trimmed, and one
                                    // slash added back.
                                    string URLString = Request.Url.Scheme + "://" + Request.Url.Authority + Request.ApplicationPath.TrimEnd('/') + "/";
                                    // The schedule id and both yyyy-MM-dd dates travel encrypted
                                    // in the query string, so the viewer page has to reverse them
                                    // with the matching Encryption routine.
                                    string Address = "Reports/TA_UI_Report_ReportViewer.aspx?ScheduleId=" + Encryption.Encrypt(ScheduleId.ToString(), "") + "&FromDate=" + Encryption.Encrypt(FromDate.ToString(), "") + "&ToDate=" + Encryption.Encrypt(ToDate.ToString(), "");
                                    string UrlToAddress = URLString + Address;
                                    string s = "pop_window=window.open('" + UrlToAddress + "'";
                                    s = s + ", 'pop_window','width=800,height=600'); pop_window.focus();";
                                    // Registered as a client script block under the key "s", the
                                    // same key PreviewReport uses; a page keeps only the first
                                    // block for each type and key.
                                    this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "s", s, true);
                                }

                            }
                            else
                            {
                                // Empty result for this report: a localized "no records" alert
                                // replaces the preview.
                                strScript = "";
                                strScript += "<script language='javascript'>";
                                strScript += "alert('" + rm.GetString("Alert_Norecordsfound", ci) + "')";
                                strScript += "</script>";
                                Page.RegisterStartupScript("DelAlert1", strScript);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception detail is dropped; the user sees only the localized generic
                    // error.
                    ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + rm.GetString("Alert_Errorretrievingdata", ci) + "');", true);
                }
                break;


            // Early entry report. The case label must match the stored name exactly as it is
            // spelled here. An empty result or an EmailSendType other than 1 renders nothing.
            case "Report_EarltEntry":
                try
                {

                    DataTable ds = new DataTable();
                    ds = objHeader.CreateHeader();
                    ds.TableName = "Early Entry";
                    DataRow dr = ds.NewRow();
                    dr["Link"] = 1;
                    dr["Hdr1"] = "";
                    dr["Hdr2"] = "";
                    dr["Address1"] = "";
                    dr["Address2"] = "";
                    dr["ReportName"] = "Early Entry Report";
                    dr["FromDate"] = FromDateInReport;
                    dr["ToDate"] = ToDateInReport;
                    ds.Rows.Add(dr);

                    Ds = objEmailConfiguration.SelectReportData(Filters, ReportName, ReportType);
                    if (Ds != null)
                    {
                        if (Ds.Tables.Count > 0)
                        {
                            if (Ds.Tables[0].Rows.Count > 0)
                            {
                                // Layout from the ReportFile_Earlyentry resource key; the bindings
                                // and parameters are the same as for the absent report.
                                rpt.Load(Server.MapPath("../Reports/" + rm.GetString("ReportFile_Earlyentry", ci)));
                                rpt.Database.Tables["Header"].SetDataSource(ds);
                                rpt.Database.Tables["Table"].SetDataSource(Ds.Tables[0]);
                                rpt.Database.Tables["Table_1"].SetDataSource(dtHeaderUploaded);
                                rpt.SetParameterValue("DtFormat", DateFormat);
                                rpt.SetParameterValue("TimeFormat", TimeFormat);

                                if (EmailSendType == 1)
                                {
                                    this.PreviewReport(FileFormat, ReportName, rpt);
                                }

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + rm.GetString("Alert_Errorretrievingdata", ci) + "');", true);
                }
                break;

            // Late entry report, built the same way with its own title and the rptLateEntry layout
            // key.
            case "Report_Late_Entry":
                try
                {
                    DataTable ds = new DataTable();
                    ds = objHeader.CreateHeader();
                    ds.TableName = "Late Entry";
                    DataRow dr = ds.NewRow();
                    dr["Link"] = 1;
                    dr["Hdr1"] = "";
                    dr["Hdr2"] = "";
                    dr["Address1"] = "";
                    dr["Address2"] = "";
                    dr["ReportName"] = "Late Entry Report";
                    dr["FromDate"] = FromDateInReport;
                    dr["ToDate"] = ToDateInReport;
                    ds.Rows.Add(dr);

                    Ds = objEmailConfiguration.SelectReportData(Filters, ReportName, ReportType);
                    if (Ds != null)
                    {
                        if (Ds.Tables.Count > 0)
                        {
                            if (Ds.Tables[0].Rows.Count > 0)
                            {
                                rpt.Load(Server.MapPath("../Reports/" + rm.GetString("rptLateEntry", ci)));
                                rpt.Database.Tables["Header"].SetDataSource(ds);
                                rpt.Database.Tables["Table"].SetDataSource(Ds.Tables[0]);
                                rpt.Database.Tables["Table_1"].SetDataSource(dtHeaderUploaded);
                                rpt.SetParameterValue("DtFormat", DateFormat);
                                rpt.SetParameterValue("TimeFormat", TimeFormat);

                                if (EmailSendType == 1)
                                {
                                    this.PreviewReport(FileFormat, ReportName, rpt);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + rm.GetString("Alert_Errorretrievingdata", ci) + "');", true);
                }
                break;

            // Early exit report, with the rptEarlyExit layout key and the title "Early Exit
            // Report".
            case "Report_Early_Exit":
                try
                {
                    DataTable ds = new DataTable();
                    ds = objHeader.CreateHeader();
                    ds.TableName = "Absent";
                    DataRow dr = ds.NewRow();
                    dr["Link"] = 1;
                    dr["Hdr1"] = "";
                    dr["Hdr2"] = "";
                    dr["Address1"] = "";
                    dr["Address2"] = "";
                    dr["ReportName"] = "Early Exit Report";
                    dr["FromDate"] = FromDateInReport;
                    dr["ToDate"] = ToDateInReport;
                    ds.Rows.Add(dr);

                    Ds = objEmailConfiguration.SelectReportData(Filters, ReportName, ReportType);
                    if (Ds != null)
                    {
                        if (Ds.Tables.Count > 0)
                        {
                            if (Ds.Tables[0].Rows.Count > 0)
                            {
                                rpt.Load(Server.MapPath("../Reports/" + rm.GetString("rptEarlyExit", ci)));
                                rpt.Database.Tables["Header"].SetDataSource(ds);
                                rpt.Database.Tables["Table"].SetDataSource(Ds.Tables[0]);
                                rpt.Database.Tables["Table_1"].SetDataSource(dtHeaderUploaded);
                                rpt.SetParameterValue("DtFormat", DateFormat);
                                rpt.SetParameterValue("TimeFormat", TimeFormat);

                                if (EmailSendType == 1)
                                {
                                    this.PreviewReport(FileFormat, ReportName, rpt);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + rm.GetString("Alert_Errorretrievingdata", ci) + "');", true);
                }
                break;

            // Late exit report, with the rptLateExit layout key.
            case "Report_Late_Exit":
                try
                {
                    DataTable ds = new DataTable();
                    ds = objHeader.CreateHeader();
                    ds.TableName = "Late Exit";
                    DataRow dr = ds.NewRow();
                    dr["Link"] = 1;
                    dr["Hdr1"] = "";
                    dr["Hdr2"] = "";
                    dr["Address1"] = "";
                    dr["Address2"] = "";
                    dr["ReportName"] = "Late Exit Report";
                    dr["FromDate"] = FromDateInReport;
                    dr["ToDate"] = ToDateInReport;
                    ds.Rows.Add(dr);

                    Ds = objEmailConfiguration.SelectReportData(Filters, ReportName, ReportType);
                    if (Ds != null)
                    {
                        if (Ds.Tables.Count > 0)
                        {
                            if (Ds.Tables[0].Rows.Count > 0)
                            {
                                rpt.Load(Server.MapPath("../Reports/" + rm.GetString("rptLateExit", ci)));
                                rpt.Database.Tables["Header"].SetDataSource(ds);
                                rpt.Database.Tables["Table"].SetDataSource(Ds.Tables[0]);
                                rpt.Database.Tables["Table_1"].SetDataSource(dtHeaderUploaded);
                                rpt.SetParameterValue("DtFormat", DateFormat);
                                rpt.SetParameterValue("TimeFormat", TimeFormat);

                                if (EmailSendType == 1)
                                {
                                    this.PreviewReport(FileFormat, ReportName, rpt);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + rm.GetString("Alert_Errorretrievingdata", ci) + "');", true);
                }
                break;

            // Leave report, with the leaveReport layout key.
            case "Report_Leave":
                try
                {
                    DataTable ds = new DataTable();
                    ds = objHeader.CreateHeader();
                    ds.TableName = "Leave";
                    DataRow dr = ds.NewRow();
                    dr["Link"] = 1;
                    dr["Hdr1"] = "";
                    dr["Hdr2"] = "";
                    dr["Address1"] = "";
                    dr["Address2"] = "";
                    dr["ReportName"] = "Leave Report";
                    dr["FromDate"] = FromDateInReport;
                    dr["ToDate"] = ToDateInReport;
                    ds.Rows.Add(dr);

                    Ds = objEmailConfiguration.SelectReportData(Filters, ReportName, ReportType);
                    if (Ds != null)
                    {
                        if (Ds.Tables.Count > 0)
                        {
                            if (Ds.Tables[0].Rows.Count > 0)
                            {
                                rpt.Load(Server.MapPath("../Reports/" + rm.GetString("leaveReport", ci)));
                                rpt.Database.Tables["Header"].SetDataSource(ds);
                                rpt.Database.Tables["Table"].SetDataSource(Ds.Tables[0]);
                                rpt.Database.Tables["Table_1"].SetDataSource(dtHeaderUploaded);
                                rpt.SetParameterValue("DtFormat", DateFormat);
                                rpt.SetParameterValue("TimeFormat", TimeFormat);

                                if (EmailSendType == 1)
                                {
                                    this.PreviewReport(FileFormat, ReportName, rpt);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + rm.GetString("Alert_Errorretrievingdata", ci) + "');", true);
                }
                break;

            // All swipes report, with the rptAllSwipes layout key.
            case "Report_All_Swipes":
                try
                {
                    DataTable ds = new DataTable();
                    ds = objHeader.CreateHeader();
                    ds.TableName = "All Swipes";
                    DataRow dr = ds.NewRow();
                    dr["Link"] = 1;
                    dr["Hdr1"] = "";
                    dr["Hdr2"] = "";
                    dr["Address1"] = "";
                    dr["Address2"] = "";
                    dr["ReportName"] = "All Swipes Report";
                    dr["FromDate"] = FromDateInReport;
                    dr["ToDate"] = ToDateInReport;
                    ds.Rows.Add(dr);

                    Ds = objEmailConfiguration.SelectReportData(Filters, ReportName, ReportType);
                    if (Ds != null)
                    {
                        if (Ds.Tables.Count > 0)
                        {
                            if (Ds.Tables[0].Rows.Count > 0)
                            {
                                rpt.Load(Server.MapPath("../Reports/" + rm.GetString("rptAllSwipes", ci)));
                                rpt.Database.Tables["Header"].SetDataSource(ds);
                                rpt.Database.Tables["Table"].SetDataSource(Ds.Tables[0]);
                                rpt.Database.Tables["Table_1"].SetDataSource(dtHeaderUploaded);
                                rpt.SetParameterValue("DtFormat", DateFormat);
                                rpt.SetParameterValue("TimeFormat", TimeFormat);

                                if (EmailSendType == 1)
                                {
                                    this.PreviewReport(FileFormat, ReportName, rpt);
                                }

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + rm.GetString("Alert_Errorretrievingdata", ci) + "');", true);
                }
                break;


            // Detailed attendance. The data has a variable number of columns, so this case maps
            // them onto fixed names and also passes the original names in a HeaderLabels table.
            case "Report_Detailed_Attendance":
                try
                {


                    DataTable ds = new DataTable();
                    ds = objHeader.CreateHeader();
                    ds.TableName = "Detailed Attendance";
                    DataRow dr = ds.NewRow();
                    dr["Link"] = 1;
                    dr["Hdr1"] = "";
                    dr["Hdr2"] = "";
                    dr["Address1"] = "";
                    dr["Address2"] = "";
                    dr["ReportName"] = "Detailed Attendance Report";
                    dr["FromDate"] = FromDateInReport;
                    dr["ToDate"] = ToDateInReport;
                    ds.Rows.Add(dr);

                    Ds = objEmailConfiguration.SelectReportData(Filters, ReportName, ReportType);
                    // iField numbers the renamed data columns from 1; icolCounter numbers the
                    // added padding columns from 0.
                    int iField = 1;
                    int icolCounter = 0;
                    if (Ds != null)
                    {
                        if (Ds.Tables.Count > 0)
                        {
                            if (Ds.Tables[0].Rows.Count > 0)
                            {
                                DataTable HeaderDT = new DataTable();
                                HeaderDT.TableName = "HeaderLabels";
                                DataTable DT = new DataTable();
                                DT = Ds.Tables[0];

                                DataTable newDT = new DataTable();

                                DataTable dtHeader_userUploaded = new DataTable();

                                dtHeader_userUploaded = objGetReports.getHeader(CompanyId);


                                // Labels and renaming happen only when the data has more than 11
                                // columns. Otherwise HeaderLabels is bound with no columns and no
                                // rows.
                                if (Ds.Tables[0].Columns.Count > 11)
                                {
                                    // Fewer than 17 columns are padded to exactly 16 with string
                                    // columns named iField0, iField1 and so on. Exactly 16 adds
                                    // none, and more than 16 skips padding. For example, 13
                                    // columns get iField0 to iField2.
                                    if (Ds.Tables[0].Columns.Count < 17)
                                    {
                                        int ColCount = 16 - Ds.Tables[0].Columns.Count;
                                        for (int ColIndex = 0; ColIndex < ColCount; ColIndex++)
                                        {
                                            Ds.Tables[0].Columns.Add(new DataColumn("iField" + icolCounter, System.Type.GetType("System.String")));
                                            icolCounter++;
                                        }
                                    }

                                    // HeaderLabels gets one string column per data column, named
                                    // Header1, Header2 and so on, and a single row holding the
                                    // current column names in order, padding names included.
                                    DataRow newDR = HeaderDT.NewRow();
                                    int jField = 1;
                                    for (int i = 0; i < Ds.Tables[0].Columns.Count; i++)
                                    {



                                        HeaderDT.Columns.Add(new DataColumn("Header" + jField, System.Type.GetType("System.String")));

                                        if (Ds.Tables[0].Columns[i].ColumnName != "Others")
                                        {
                                            newDR[i] = Ds.Tables[0].Columns[i].ColumnName;


                                        }
                                        else if (Ds.Tables[0].Columns[i].ColumnName == "Others")
                                        {
                                            newDR[i] = Ds.Tables[0].Columns[i].ColumnName;

                                        }
                                        jField++;
                                    }

                                    int otFlag = 0;
                                    // The label row is inserted at position 0 and is the only row
                                    // in the table.
                                    HeaderDT.Rows.InsertAt(newDR, 0);

                                    // From index 13 on, every column except one named "Others" is
                                    // renamed Field1, Field2 and so on. For example, 14 columns
                                    // padded to 16 turn index 13 into Field1 and iField0 and
                                    // iField1 into Field2 and Field3. The labels were captured
                                    // before the renaming.
                                    for (int j = 13; j < Ds.Tables[0].Columns.Count; j++)
                                    {
                                        if (Ds.Tables[0].Columns[j].ColumnName != "Others")
                                        {
                                            Ds.Tables[0].Columns[j].ColumnName = "Field" + iField;
                                            iField++;
                                        }
                                        else
                                        {
                                            otFlag = 1;
                                        }
                                    }

                                }
                                // Binds the header table fetched inside this case as Table_1, plus
                                // HeaderLabels, a table no other layout receives.
                                rpt.Load(Server.MapPath("../Reports/" + rm.GetString("detailedAttendanceReport", ci)));
                                rpt.Database.Tables["Header"].SetDataSource(ds);
                                rpt.Database.Tables["Table"].SetDataSource(Ds.Tables[0]);
                                rpt.Database.Tables["Table_1"].SetDataSource(dtHeader_userUploaded);
                                rpt.Database.Tables["HeaderLabels"].SetDataSource(HeaderDT);
                                rpt.SetParameterValue("DtFormat", DateFormat);
                                rpt.SetParameterValue("TimeFormat", TimeFormat);

                                if (EmailSendType == 1)
                                {
                                    this.PreviewReport(FileFormat, ReportName, rpt);
                                }

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + rm.GetString("Alert_Errorretrievingdata", ci) + "');", true);
                }
                break;

            // Monthly attendance report. It shares the common steps, and only the layout depends
            // on ReportType.
            case "Report_Monthly_Attendance":
                try
                {
                    DataTable ds = new DataTable();
                    ds = objHeader.CreateHeader();
                    ds.TableName = "Monthly Attendance";
                    DataRow dr = ds.NewRow();
                    dr["Link"] = 1;
                    dr["Hdr1"] = "";
                    dr["Hdr2"] = "";
                    dr["Address1"] = "";
                    dr["Address2"] = "";
                    dr["ReportName"] = "Monthly Attendance Report";
                    dr["FromDate"] = FromDateInReport;
                    dr["ToDate"] = ToDateInReport;
                    ds.Rows.Add(dr);

                    Ds = objEmailConfiguration.SelectReportData(Filters, ReportName, ReportType);
                    if (Ds != null)
                    {
                        if (Ds.Tables.Count > 0)
                        {
                            if (Ds.Tables[0].Rows.Count > 0)
                            {
                                // ReportType "0" loads the rptMonthlyAttendance layout; any other
                                // value loads rptMonthlyAttendanceDetail.
                                if (ReportType == "0")
                                {
                                    rpt.Load(Server.MapPath("../Reports/" + rm.GetString("rptMonthlyAttendance", ci)));
                                }
                                else
                                {
                                    rpt.Load(Server.MapPath("../Reports/" + rm.GetString("rptMonthlyAttendanceDetail", ci)));
                                }
                                rpt.Database.Tables["Header"].SetDataSource(ds);
                                rpt.Database.Tables["Table"].SetDataSource(Ds.Tables[0]);
                                rpt.Database.Tables["Table_1"].SetDataSource(dtHeaderUploaded);
                                rpt.SetParameterValue("DtFormat", DateFormat);
                                rpt.SetParameterValue("TimeFormat", TimeFormat);

                                if (EmailSendType == 1)
                                {
                                    this.PreviewReport(FileFormat, ReportName, rpt);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + rm.GetString("Alert_Errorretrievingdata", ci) + "');", true);
                }
                break;

            // Punctuality report, with the rptPunctuality layout key.
            case "Report_Punctuality":
                try
                {

                    DataTable ds = new DataTable();
                    ds = objHeader.CreateHeader();
                    ds.TableName = "Punctuality";
                    DataRow dr = ds.NewRow();
                    dr["Link"] = 1;
                    dr["Hdr1"] = "";
                    dr["Hdr2"] = "";
                    dr["Address1"] = "";
                    dr["Address2"] = "";
                    dr["ReportName"] = "Punctuality Report";
                    dr["FromDate"] = FromDateInReport;
                    dr["ToDate"] = ToDateInReport;
                    ds.Rows.Add(dr);

                    Ds = objEmailConfiguration.SelectReportData(Filters, ReportName, ReportType);
                    if (Ds != null)
                    {
                        if (Ds.Tables.Count > 0)
                        {
                            if (Ds.Tables[0].Rows.Count > 0)
                            {
                                rpt.Load(Server.MapPath("../Reports/" + rm.GetString("rptPunctuality", ci)));
                                rpt.Database.Tables["Header"].SetDataSource(ds);
                                rpt.Database.Tables["Table"].SetDataSource(Ds.Tables[0]);
                                rpt.Database.Tables["Table_1"].SetDataSource(dtHeaderUploaded);
                                rpt.SetParameterValue("DtFormat", DateFormat);
                                rpt.SetParameterValue("TimeFormat", TimeFormat);

                                if (EmailSendType == 1)
                                {
                                    this.PreviewReport(FileFormat, ReportName, rpt);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + rm.GetString("Alert_Errorretrievingdata", ci) + "');", true);
                }
                break;

            // Discrepancy report, with the discrepancyReport layout key.
            case "Report_Discrepancy":
                try
                {
                    DataTable ds = new DataTable();
                    ds = objHeader.CreateHeader();
                    ds.TableName = "Discrepancy";
                    DataRow dr = ds.NewRow();
                    dr["Link"] = 1;
                    dr["Hdr1"] = "";
                    dr["Hdr2"] = "";
                    dr["Address1"] = "";
                    dr["Address2"] = "";
                    dr["ReportName"] = "Discrepancy Report";
                    dr["FromDate"] = FromDateInReport;
                    dr["ToDate"] = ToDateInReport;
                    ds.Rows.Add(dr);

                    Ds = objEmailConfiguration.SelectReportData(Filters, ReportName, ReportType);
                    if (Ds != null)
                    {
                        if (Ds.Tables.Count > 0)
                        {
                            if (Ds.Tables[0].Rows.Count > 0)
                            {
                                rpt.Load(Server.MapPath("../Reports/" + rm.GetString("discrepancyReport", ci)));
                                rpt.Database.Tables["Header"].SetDataSource(ds);
                                rpt.Database.Tables["Table"].SetDataSource(Ds.Tables[0]);
                                rpt.Database.Tables["Table_1"].SetDataSource(dtHeaderUploaded);
                                rpt.SetParameterValue("DtFormat", DateFormat);
                                rpt.SetParameterValue("TimeFormat", TimeFormat);

                                if (EmailSendType == 1)
                                {
                                    this.PreviewReport(FileFormat, ReportName, rpt);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + rm.GetString("Alert_Errorretrievingdata", ci) + "');", true);
                }
                break;

            // Permission report, with the PermissionReport layout key.
            case "Report_Permission":
                try
                {

                    DataTable ds = new DataTable();
                    ds = objHeader.CreateHeader();
                    ds.TableName = "Permission";
                    DataRow dr = ds.NewRow();
                    dr["Link"] = 1;
                    dr["Hdr1"] = "";
                    dr["Hdr2"] = "";
                    dr["Address1"] = "";
                    dr["Address2"] = "";
                    dr["ReportName"] = "Permission Report";
                    dr["FromDate"] = FromDateInReport;
                    dr["ToDate"] = ToDateInReport;
                    ds.Rows.Add(dr);

                    Ds = objEmailConfiguration.SelectReportData(Filters, ReportName, ReportType);
                    if (Ds != null)
                    {
                        if (Ds.Tables.Count > 0)
                        {
                            if (Ds.Tables[0].Rows.Count > 0)
                            {
                                rpt.Load(Server.MapPath("../Reports/" + rm.GetString("PermissionReport", ci)));
                                rpt.Database.Tables["Header"].SetDataSource(ds);
                                rpt.Database.Tables["Table"].SetDataSource(Ds.Tables[0]);
                                rpt.Database.Tables["Table_1"].SetDataSource(dtHeaderUploaded);
                                rpt.SetParameterValue("DtFormat", DateFormat);
                                rpt.SetParameterValue("TimeFormat", TimeFormat);

                                if (EmailSendType == 1)
                                {
                                    this.PreviewReport(FileFormat, ReportName, rpt);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + rm.GetString("Alert_Errorretrievingdata", ci) + "');", true);
                }
                break;

            // Manual time entry report, with the rptManualTimeEntry layout key.
            case "Report_ManualTimeEntry":
                try
                {
                    DataTable ds = new DataTable();
                    ds = objHeader.CreateHeader();
                    ds.TableName = "Manual Time Entry";
                    DataRow dr = ds.NewRow();
                    dr["Link"] = 1;
                    dr["Hdr1"] = "";
                    dr["Hdr2"] = "";
                    dr["Address1"] = "";
                    dr["Address2"] = "";
                    dr["ReportName"] = "Manual Time Entry Report";
                    dr["FromDate"] = FromDateInReport;
                    dr["ToDate"] = ToDateInReport;
                    ds.Rows.Add(dr);

                    Ds = objEmailConfiguration.SelectReportData(Filters, ReportName, ReportType);
                    if (Ds != null)
                    {
                        if (Ds.Tables.Count > 0)
                        {
                            if (Ds.Tables[0].Rows.Count > 0)
                            {
                                rpt.Load(Server.MapPath("../Reports/" + rm.GetString("rptManualTimeEntry", ci)));
                                rpt.Database.Tables["Header"].SetDataSource(ds);
                                rpt.Database.Tables["Table"].SetDataSource(Ds.Tables[0]);
                                rpt.Database.Tables["Table_1"].SetDataSource(dtHeaderUploaded);
                                rpt.SetParameterValue("DtFormat", DateFormat);
                                rpt.SetParameterValue("TimeFormat", TimeFormat);

                                if (EmailSendType == 1)
                                {
                                    this.PreviewReport(FileFormat, ReportName, rpt);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + rm.GetString("Alert_Errorretrievingdata", ci) + "');", true);
                }
                break;

            // Muster roll. The Header row fields are reused for other data: Address2 holds the
            // month's working-day count, FromDate holds the year and ToDate holds the month
            // number, all taken from FromDate.
            case "MustoRollReport":
                try
                {
                    int DaysInMonth = 0;

                    DataSet ds_TotalDays = new DataSet();

                    // The working days are looked up for the month and year of FromDate. A missing
                    // result, no rows or a DBNull value leaves DaysInMonth at 0.
                    ds_TotalDays = objGetReports.SelectTotalWorkingDays(Convert.ToDateTime(FromDate).Month.ToString(), Convert.ToDateTime(FromDate).Year.ToString());
                    if (ds_TotalDays != null && ds_TotalDays.Tables.Count > 0 && ds_TotalDays.Tables[0].Rows.Count > 0 && ds_TotalDays.Tables[0].Rows[0]["TotalWokingDays"] != DBNull.Value)
                    {
                        DaysInMonth = Convert.ToInt32(ds_TotalDays.Tables[0].Rows[0]["TotalWokingDays"]);
                    }

                    DataTable dtSource = new DataTable();
                    DataTable ds = new DataTable();
                    ds = objHeader.CreateHeader();
                    ds.TableName = "Header";
                    DataRow dr = ds.NewRow();
                    dr["Link"] = 1;
                    dr["Hdr1"] = "";
                    dr["Hdr2"] = "";
                    dr["Address1"] = "";
                    dr["Address2"] = DaysInMonth;
                    dr["ReportName"] = "Form 25 Report";
                    dr["FromDate"] = Convert.ToDateTime(FromDate).Year.ToString();
                    dr["ToDate"] = Convert.ToDateTime(FromDate).Month.ToString();
                    ds.Rows.Add(dr);


                    DataSet dsList = new DataSet();
                    string month = Convert.ToDateTime(FromDate).Month.ToString();
                    string year = Convert.ToDateTime(FromDate).Year.ToString();

                    DataTable newDT = new DataTable();
                    // Define DataColumn and various columns
                    DataColumn column = default(DataColumn);
                    column = new DataColumn();
                    column.ColumnName = "Name";
                    newDT.Columns.Add(column);
                    column = new DataColumn();
                    column.ColumnName = "FatherName";
                    newDT.Columns.Add(column);
                    column = new DataColumn();
                    column.ColumnName = "Designation";
                    newDT.Columns.Add(column);
                    column = new DataColumn();
                    column.ColumnName = "Employee_Code_Id";
                    newDT.Columns.Add(column);
                    column = new DataColumn();
                    column.ColumnName = "Present";
                    newDT.Columns.Add(column);
                    column = new DataColumn();
                    column.ColumnName = "Absent";
                    newDT.Columns.Add(column);
                    column = new DataColumn();
                    column.ColumnName = "Leave";
                    newDT.Columns.Add(column);
                    column = new DataColumn();
                    column.ColumnName = "Holiday";
                    newDT.Columns.Add(column);
                    column = new DataColumn();
                    column.ColumnName = "TotalOT";
                    newDT.Columns.Add(column);


                    for (int i = 1; i <= 31; i++)
                    {
                        column = new DataColumn();
                        column.ColumnName = "Day" + i;
                        newDT.Columns.Add(column);
                    }


                    DataSet ds1 = new DataSet();
                    DataSet ds2 = new DataSet();

                    TimeSpan ts = Convert.ToDateTime(ToDate).Subtract(Convert.ToDateTime(FromDate));
                    int tmp_diff = (int)(ts.TotalDays) + 1;

                    // ReportType "Summary" loads the rptEmployeeInOutSummary layout; any other
                    // value loads rptEmployeeInOut. Both run the same query with the same
                    // bindings.
                    if (ReportType == "Summary")
                    {

                        if (tmp_diff > 31)
                        {
                            FromDate = Convert.ToDateTime(FromDate).AddDays(tmp_diff - 31).ToString();
                        }
                        dsList = objEmailConfiguration.SelectReportData(Filters, ReportName, ReportType);
                        if (dsList != null)
                        {
                            if (dsList.Tables.Count > 0)
                            {
                                if (dsList.Tables[0].Rows.Count > 0)
                                {
                                    rpt.Load(Server.MapPath("../Reports/" + rm.GetString("rptEmployeeInOutSummary", ci)));
                                    rpt.Database.Tables["Header"].SetDataSource(ds);
                                    rpt.Database.Tables["Table"].SetDataSource(dsList.Tables[0]);
                                    rpt.Database.Tables["Table_1"].SetDataSource(dtHeaderUploaded);
                                    rpt.SetParameterValue("DtFormat", DateFormat);
                                    rpt.SetParameterValue("TimeFormat", TimeFormat);

                                    if (EmailSendType == 1)
                                    {
                                        this.PreviewReport(FileFormat, ReportName, rpt);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {

                        dsList = objEmailConfiguration.SelectReportData(Filters, ReportName, ReportType);
                        if (dsList != null)
                        {
                            if (dsList.Tables.Count > 0)
                            {
                                if (dsList.Tables[0].Rows.Count > 0)
                                {
                                    rpt.Load(Server.MapPath("../Reports/" + rm.GetString("rptEmployeeInOut", ci)));
                                    rpt.Database.Tables["Header"].SetDataSource(ds);
                                    rpt.Database.Tables["Table"].SetDataSource(dsList.Tables[0]);
                                    rpt.Database.Tables["Table_1"].SetDataSource(dtHeaderUploaded);
                                    rpt.SetParameterValue("DtFormat", DateFormat);
                                    rpt.SetParameterValue("TimeFormat", TimeFormat);

                                    if (EmailSendType == 1)
                                    {
                                        this.PreviewReport(FileFormat, ReportName, rpt);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + rm.GetString("Alert_Errorretrievingdata", ci) + "');", true);
                }
                break;

            // Summary report. Its layout needs two result tables from one query.
            case "Report_SummaryReport":
                try
                {

                    DataTable ds = new DataTable();
                    ds = objHeader.CreateHeader();
                    ds.TableName = "Summary Entry";
                    DataRow dr = ds.NewRow();
                    dr["Link"] = 1;
                    dr["Hdr1"] = "";
                    dr["Hdr2"] = "";
                    dr["Address1"] = "";
                    dr["Address2"] = "";
                    dr["ReportName"] = "Summary Report";
                    dr["FromDate"] = FromDateInReport;
                    dr["ToDate"] = ToDateInReport;
                    ds.Rows.Add(dr);


                    DataSet dsList1 = new DataSet();
                    DataSet dsList2 = new DataSet();

                    dsList1 = objEmailConfiguration.SelectReportData(Filters, ReportName, ReportType);
                    if (dsList1 != null)
                    {
                        if (dsList1.Tables.Count > 0)
                        {
                            if (dsList1.Tables[0].Rows.Count > 0)
                            {
                                rpt.Load(Server.MapPath("../Reports/" + rm.GetString("SummaryReport", ci)));
                                rpt.Database.Tables["Header"].SetDataSource(ds);
                                rpt.Database.Tables["Table"].SetDataSource(dsList1.Tables[0]);
                                rpt.Database.Tables["Table_1"].SetDataSource(dtHeaderUploaded);
                                // The second result table is bound as Table1. If the query returns
                                // only one table, Tables[1] throws, and the catch shows the
                                // generic error.
                                rpt.Database.Tables["Table1"].SetDataSource(dsList1.Tables[1]);
                                rpt.SetParameterValue("DtFormat", DateFormat);
                                rpt.SetParameterValue("TimeFormat", TimeFormat);

                                if (EmailSendType == 1)
                                {
                                    this.PreviewReport(FileFormat, ReportName, rpt);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + rm.GetString("Alert_Errorretrievingdata", ci) + "');", true);
                }
                break;

            // Overtime report, with two layouts chosen by ReportType.
            case "Report_Overtime":
                try
                {

                    DataTable ds = new DataTable();
                    ds = objHeader.CreateHeader();
                    ds.TableName = "Over Time";
                    DataRow dr = ds.NewRow();
                    dr["Link"] = 1;
                    dr["Hdr1"] = "";
                    dr["Hdr2"] = "";
                    dr["Address1"] = "";
                    dr["Address2"] = "";
                    dr["ReportName"] = "Over Time Report";
                    dr["FromDate"] = FromDateInReport;
                    dr["ToDate"] = ToDateInReport;
                    ds.Rows.Add(dr);

                    DataSet dsList = new DataSet();
                    DataSet dsList1 = new DataSet();

                    // Only the exact value "OverTime" loads the overTimeReport layout; every other
                    // ReportType loads CompensationReport.
                    if (ReportType == "OverTime")
                    {
                        dsList = objEmailConfiguration.SelectReportData(Filters, ReportName, ReportType);
                        if (dsList != null)
                        {
                            if (dsList.Tables.Count > 0)
                            {
                                if (dsList.Tables[0].Rows.Count > 0)
                                {
                                    rpt.Load(Server.MapPath("../Reports/" + rm.GetString("overTimeReport", ci)));
                                    rpt.Database.Tables["Header"].SetDataSource(ds);
                                    rpt.Database.Tables["Table"].SetDataSource(dsList.Tables[0]);
                                    rpt.Database.Tables["Table_1"].SetDataSource(dtHeaderUploaded);
                                    rpt.SetParameterValue("DtFormat", DateFormat);
                                    rpt.SetParameterValue("TimeFormat", TimeFormat);

                                    if (EmailSendType == 1)
                                    {
                                        this.PreviewReport(FileFormat, ReportName, rpt);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {

                        dsList1 = objEmailConfiguration.SelectReportData(Filters, ReportName, ReportType);
                        if (dsList1 != null)
                        {
                            if (dsList1.Tables.Count > 0)
                            {
                                if (dsList1.Tables[0].Rows.Count > 0)
                                {
                                    rpt.Load(Server.MapPath("../Reports/" + rm.GetString("CompensationReport", ci)));
                                    rpt.Database.Tables["Header"].SetDataSource(ds);
                                    rpt.Database.Tables["Table"].SetDataSource(dsList1.Tables[0]);
                                    rpt.Database.Tables["Table_1"].SetDataSource(dtHeaderUploaded);
                                    rpt.SetParameterValue("DtFormat", DateFormat);
                                    rpt.SetParameterValue("TimeFormat", TimeFormat);

                                    if (EmailSendType == 1)
                                    {
                                        this.PreviewReport(FileFormat, ReportName, rpt);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + rm.GetString("Alert_Errorretrievingdata", ci) + "');", true);
                }
                break;

            // Less hours worked report. Its header table is named "Header", and the layout depends
            // on ReportType.
            case "Report_LessHoursWorked":
                try
                {
                    DataTable ds = new DataTable();
                    ds = objHeader.CreateHeader();
                    ds.TableName = "Header";
                    DataRow dr = ds.NewRow();
                    dr["Link"] = 1;
                    dr["Hdr1"] = "";
                    dr["Hdr2"] = "";
                    dr["Address1"] = "";
                    dr["Address2"] = "";
                    dr["ReportName"] = "LessHoursWorked";
                    dr["FromDate"] = FromDateInReport;
                    dr["ToDate"] = ToDateInReport;
                    ds.Rows.Add(dr);

                    Ds = objEmailConfiguration.SelectReportData(Filters, ReportName, ReportType);
                    if (Ds != null)
                    {
                        if (Ds.Tables.Count > 0)
                        {
                            if (Ds.Tables[0].Rows.Count > 0)
                            {
                                // "D" loads the rptLessHoursWorked layout; any other value loads
                                // the summary layout.
                                if (ReportType == "D")
                                {
                                    rpt.Load(Server.MapPath("../Reports/" + rm.GetString("rptLessHoursWorked", ci)));
                                }
                                else
                                {
                                    rpt.Load(Server.MapPath("../Reports/" + rm.GetString("rptLessHoursWorked_Summary", ci)));
                                }
                                rpt.Database.Tables["Header"].SetDataSource(ds);
                                rpt.Database.Tables["Table"].SetDataSource(Ds.Tables[0]);
                                rpt.Database.Tables["Table_1"].SetDataSource(dtHeaderUploaded);
                                rpt.SetParameterValue("DtFormat", DateFormat);
                                rpt.SetParameterValue("TimeFormat", TimeFormat);

                                if (EmailSendType == 1)
                                {
                                    this.PreviewReport(FileFormat, ReportName, rpt);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + rm.GetString("Alert_Errorretrievingdata", ci) + "');", true);
                }
                break;
        }
        // The document is closed and disposed after the switch, so any export has to finish inside
        // the case. PreviewReport writes its file before it returns.
        rpt.Close();
        rpt.Dispose();
    }

    /// <summary>
    /// Exports the report into an EmailReports folder under this page's folder, named after
    /// ReportName with the format's extension, then registers a popup that opens the same file
    /// through its public URL. The name depends only on the report and the format, so previews of
    /// the same report in the same format use the same path.
    /// </summary>
    public void PreviewReport(string FileFormat, string ReportName, ReportDocument rptDoc)
    {
        try
        {
            // Root URL built the same way as for the viewer link in LoadReport.
            string URLString = Request.Url.Scheme + "://" + Request.Url.Authority + Request.ApplicationPath.TrimEnd('/') + "/";

            // This URL path and Server.MapPath(".") plus EmailReports must name the same folder,
            // or the popup will not reach the exported file.
            string Address = "Masters/EmailReports/";
            // Format names are matched exactly; any other value, lower case included, exports
            // nothing and opens nothing.
            switch (FileFormat)
            {
                case "PDF":
                    {
                        strFileNameandPath = Server.MapPath(".") + "\\EmailReports\\" + ReportName + ".pdf";
                        FileInfo file = new FileInfo(strFileNameandPath);
                        // Only the PDF branch deletes an earlier file before exporting.
                        if (file.Exists)
                        {
                            // file exists
                            System.IO.File.Delete(strFileNameandPath);
                        }
                        rptDoc.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, Server.MapPath(".") + "\\EmailReports\\" + ReportName + ".pdf");

                        string UrlToAddress = URLString + Address + ReportName + ".pdf";

                        string Path = strFileNameandPath;
                        // Given a local path, WebClient reads the file from disk, so the read
                        // confirms the export landed there; a missing file throws, and the
                        // exception reaches the catch below.
                        WebClient client = new WebClient();
                        byte[] buffer = client.DownloadData(Path);
                        if (buffer != null)
                        {
                            string s = "pop_window=window.open('" + UrlToAddress + "'";
                            // The PDF popup is 1200 pixels wide; the other formats open at 600.
                            s = s + ", 'pop_window','width=1200,height=600'); pop_window.focus();";
                            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "s", s, true);
                        }
                    }
                    break;

                case "Excel":
                    {
                        // Excel export writes an .xls file to the same folder; the steps after it
                        // match the PDF branch.
                        rptDoc.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.Excel, Server.MapPath(".") + "\\EmailReports\\" + ReportName + ".xls");

                        strFileNameandPath = Server.MapPath(".") + "\\EmailReports\\" + ReportName + ".xls";

                        string UrlToAddress = URLString + Address + ReportName + ".xls";

                        string Path = strFileNameandPath;
                        WebClient client = new WebClient();
                        byte[] buffer = client.DownloadData(Path);
                        if (buffer != null)
                        {
                            string s = "pop_window=window.open('" + UrlToAddress + "'";
                            s = s + ", 'pop_window','width=600,height=600'); pop_window.focus();";
                            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "s", s, true);
                        }
                    }
                    break;

                case "RichText":
                    {
                        // Rich text export writes an .rtf file.
                        rptDoc.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.RichText, Server.MapPath(".") + "\\EmailReports\\" + ReportName + ".rtf");
                        strFileNameandPath = Server.MapPath(".") + "\\EmailReports\\" + ReportName + ".rtf";

                        string UrlToAddress = URLString + Address + ReportName + ".rtf";

                        string Path = strFileNameandPath;
                        WebClient client = new WebClient();
                        byte[] buffer = client.DownloadData(Path);
                        if (buffer != null)
                        {
                            string s = "pop_window=window.open('" + UrlToAddress + "'";
                            s = s + ", 'pop_window','width=600,height=600'); pop_window.focus();";
                            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "s", s, true);
                        }
                    }
                    break;

                case "Word":
                    {
                        // Word export writes a .doc file.
                        rptDoc.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.WordForWindows, Server.MapPath(".") + "\\EmailReports\\" + ReportName + ".doc");

                        strFileNameandPath = Server.MapPath(".") + "\\EmailReports\\" + ReportName + ".doc";

                        string UrlToAddress = URLString + Address + ReportName + ".doc";

                        string Path = strFileNameandPath;
                        WebClient client = new WebClient();
                        byte[] buffer = client.DownloadData(Path);
                        if (buffer != null)
                        {
                            string s = "pop_window=window.open('" + UrlToAddress + "'";
                            s = s + ", 'pop_window','width=600,height=600'); pop_window.focus();";
                            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "s", s, true);
                        }
                    }
                    break;
            }
        }
        catch (Exception ex)
        {
            // Passed up to the caller; in LoadReport, each case's catch turns it into the generic
            // error alert.
            throw ex;
        }
        finally
        { }
    }

    protected void Page_UnLoad(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Runs once per data cell, so a row's status label is found and colored once for each of its
    /// cells, with the same result each time. The label is used without a null test, so every data
    /// row must contain the lblStatus template control.
    /// </summary>
    protected void gvEmailSchedule_HtmlDataCellPrepared(object sender, ASPxGridViewTableDataCellEventArgs e)
    {
        Label lbl_IsActive = (Label)gvEmailSchedule.FindRowCellTemplateControl(e.VisibleIndex, null, "lblStatus");
        if (lbl_IsActive.Text.ToString() == "Disabled")
        {
            lbl_IsActive.ForeColor = System.Drawing.Color.Red;
        }
    }
}
