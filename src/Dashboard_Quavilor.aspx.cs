/*
 * Runs a dashboard page whose buttons each ask the Dashboard data layer for a DataSet, keyed by a
 * short flag code (A, DD, BE, WD, MD, QD, ED), date text and section flags. Page_Load first checks
 * the session, redirecting when no language is set or a SanctionUrl is present. On the first
 * request it fills the date boxes and the year list, then makes an initial request with flag A.
 * Search buttons pass their values to BindChartControls with export 0. Export buttons call
 * getDashboardDatas with export 1, copy one result table into Session["Export_ExcelData"] and
 * redirect to Reports/Excel_Export.aspx. Every call depends on the session keys MDateFormat,
 * EmpAutoID and UserGroupName.
 */
using System;
using System.Data;
using Base;
using Resources;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using Common;
using DevExpress.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ServiceProcess;
using BusinessAccessLayer;
using System.Data.SqlClient;
using Npgsql;


public partial class Dashboard_Quavilor : Base.BasePage
{
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Data-layer object; its GetDashboardData_Quavilor call supplies the DataSet for each export
    /// in this page.
    /// </summary>
    Dashboard objDash = new Dashboard();
    /// <summary>
    /// Rebuilt in Page_Load on every request from the active language name, so it never carries
    /// over between requests.
    /// </summary>
    private System.Resources.ResourceManager rm;
    private System.Globalization.CultureInfo ci;
    /// <summary>
    /// Holds MDateFormat when the session has a non-empty one; otherwise it stays empty.
    /// </summary>
    string gstrDateFormat = "";
    string source_Language;

    protected override void Page_Load(object sender, EventArgs e)
    {

        // Without an active language the visitor is sent to index.aspx; Response.Redirect(string)
        // ends the response, so nothing below runs for such a request.
        if (Session["Session_ActiveLanguage"] == null)
        {
            Response.Redirect("index.aspx");
        }
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // Resources are looked up under a base name equal to the language string inside the
        // App_GlobalResources assembly, so each language needs a resource set of exactly that
        // name.
        rm = new System.Resources.ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));

        ci = Thread.CurrentThread.CurrentCulture;
        // Convert.ToString turns a missing session value into an empty string, so these checks
        // skip absent and blank formats alike.
        if (Convert.ToString(Session["IDateFormat"]) != "")
        {
            // IDateFormat goes only into the hidden field; MDateFormat is the format used for
            // every date box filled on the server.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
        }
        if (Convert.ToString(Session["MDateFormat"]) != "")
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        }
        // A set SanctionUrl redirects every request, postback or not, before any control is
        // filled.
        if (Session["SanctionUrl"] != null)
        {
            Response.Redirect(Convert.ToString(Session["SanctionUrl"]));
        }
        // Defaults are set only on the first request; on postbacks the controls keep what the user
        // entered.
        if (!IsPostBack)
        {
            CheckDemoVersion();
            ViewState["Board"] = "Bootstrap";
            if (Session["SessionDashboardType"] == null)
            {
                // Creates the key with an empty value, so a later read of it returns an empty
                // string rather than null.
                Session.Add("SessionDashboardType", "");
            }
            Session["isDashBoard"] = "No";
            objCommon.menu("Dashboard_Quavilor", "312");
            UserRights();
            // Yesterday and today are formatted with the session format; the ToShortDateString
            // round trip drops the time of day, so both are midnight values. An empty MDateFormat
            // falls back to the general date and time pattern.
            txtFromdate1.Text = System.Convert.ToDateTime(System.DateTime.Now.AddDays(-1).ToShortDateString()).ToString(Convert.ToString(Session["MDateFormat"]));
            txtFromdate2.Text = System.Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Convert.ToString(Session["MDateFormat"]));
            // Must run before the request below, which reads txtFromdate3 as filled here.
            BindWeekStartDate_WeeklyDeviation();
            
            // Must also precede the request below, which reads ddlStartYear.SelectedItem; with
            // nothing chosen a DropDownList reports its first item, the current year.
            BindYears_MonthlyDeviation();
            
            // The first request uses flag A, only the week start date, no end date or employee,
            // all five section flags at 1 and export 0.
            BindChartControls("A", System.Convert.ToString(txtFromdate3.Text), "", "", System.Convert.ToString(Session["EmpAutoID"]), System.Convert.ToString(Session["UserGroupName"]), 1, 1, 1, 1, 1, 0, Convert.ToInt32(ddlStartYear.SelectedItem.Value));
        }
    }
  
    protected void CheckDemoVersion()
    {
        // The expiry warning is considered only when at least one .lic file is in the LicenseFile
        // folder; Directory.GetFiles throws if that folder does not exist.
        string[] files = System.IO.Directory.GetFiles(Server.MapPath("LicenseFile"), "*.lic");
        int fCount = files.Length;
        if (fCount > 0)
        {
            // A missing sExpiryDays converts to 0, which leads to the expires-today message.
            int numDays = Convert.ToInt32(Session["sExpiryDays"]);
            string ExpDate = Convert.ToString(Session["sExpiryDate"]);
            // Only 0 to 5 days produce a warning: 3 gives "within 3 day(s)", while -1 or 6 show
            // nothing.
            if (numDays <= 5 && numDays >= 0)
            {
                if (numDays == 0)
                {
                    Message("Your Software License will be expired Today, Please update license On / Before " + ExpDate);
                }
                else
                {
                    Message("Your Software License will be expired within " + Convert.ToString(numDays) + " day(s) , Please update license On / Before " + ExpDate);
                }
            }
        }
    }

    private void UserRights()
    {
    }

    public DataSet getDashboardDatas(string flag, string fromdate, string todate, string empcardNo, string loginEmpId, string usergroupName, int daily, int present, int weekly, int quarterly, int absent,int isExport,int selectedYear)
    {
        DataSet ds = new DataSet();
        // Both dates arrive as text in the session display format and are rewritten by
        // DateConvertion from that format before the data layer receives them.
        string strdate = Convert.ToString(Session["MDateFormat"]);
        fromdate = objCommon.DateConvertion(strdate, fromdate);
        todate = objCommon.DateConvertion(strdate, todate);

        // isExport is 0 from the initial request and the search buttons and 1 from every export
        // button; flag is the only argument that selects the dashboard section by code.
        ds = objDash.GetDashboardData_Quavilor(flag, fromdate, todate, empcardNo, loginEmpId, usergroupName, daily, present, weekly, quarterly, absent, isExport, selectedYear);

        return ds;
    }

    public DataTable GetData()
    {
        // Builds a fixed in-memory table of five region and sales rows; it reads no session and no
        // database.
        DataTable table = new DataTable();
        table.Columns.AddRange(new DataColumn[2] { new DataColumn("Region", typeof(string)), new DataColumn("Sales", typeof(decimal)) });
        table.Rows.Add("Asia", 5.289m);
        table.Rows.Add("North America", 4.182m);
        table.Rows.Add("Europe", 3.725m);
        table.Rows.Add("Australia", 2.272m);
        table.Rows.Add("South America", 2.117m);

        return table;
    }

    public void getdatas(DataSet ds)
    {
        DataTable dt1 = new DataTable();
        // Only the third table of the set is charted.
        dt1 = ds.Tables[2];

        // All four weekly charts are cleared, but only the daily deviation chart receives the new
        // series, so the other three stay empty after this call.
        devxBarChar_Weekly_DailyDeviation.Series.Clear();
        devxBarChar_Weekly_Present.Series.Clear();
        devxBarChar_Weekly_Absent.Series.Clear();
        devxBarChar_Weekly_Weekly.Series.Clear();


        DevExpress.XtraCharts.Series serie1 = new DevExpress.XtraCharts.Series("Series1", DevExpress.XtraCharts.ViewType.Bar);
        serie1.DataSource = dt1;

        // The cast relies on ViewType.Bar creating a BarSeriesView; a width of 0.25 is a fraction
        // of each argument's slot, and ColorEach gives every bar its own color.
        DevExpress.XtraCharts.BarSeriesView view1 = serie1.View as DevExpress.XtraCharts.BarSeriesView;
        view1.BarWidth = 0.25;
        view1.ColorEach = true;
        
        serie1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Qualitative;
        serie1.ValueScaleType = DevExpress.XtraCharts.ScaleType.Numerical;

        // Exactly seven rows are read. Each argument is four characters of column 4 starting at
        // index 1, so "A1234B" becomes "1234", and each value is column 0. Fewer than seven rows,
        // or a column 4 text shorter than five characters, throws.
        serie1.Points.Add(new DevExpress.XtraCharts.SeriesPoint(Convert.ToString(dt1.Rows[0][4]).Substring(1, 4), dt1.Rows[0][0]));
        serie1.Points.Add(new DevExpress.XtraCharts.SeriesPoint(Convert.ToString(dt1.Rows[1][4]).Substring(1, 4), dt1.Rows[1][0]));
        serie1.Points.Add(new DevExpress.XtraCharts.SeriesPoint(Convert.ToString(dt1.Rows[2][4]).Substring(1, 4), dt1.Rows[2][0]));
        serie1.Points.Add(new DevExpress.XtraCharts.SeriesPoint(Convert.ToString(dt1.Rows[3][4]).Substring(1, 4), dt1.Rows[3][0]));
        serie1.Points.Add(new DevExpress.XtraCharts.SeriesPoint(Convert.ToString(dt1.Rows[4][4]).Substring(1, 4), dt1.Rows[4][0]));
        serie1.Points.Add(new DevExpress.XtraCharts.SeriesPoint(Convert.ToString(dt1.Rows[5][4]).Substring(1, 4), dt1.Rows[5][0]));
        serie1.Points.Add(new DevExpress.XtraCharts.SeriesPoint(Convert.ToString(dt1.Rows[6][4]).Substring(1, 4), dt1.Rows[6][0]));
        serie1.PointOptions.PointView = DevExpress.XtraCharts.PointView.Argument;
        serie1.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
        // Points are sorted by argument text, so bars appear in string order rather than row
        // order.
        serie1.SeriesPointsSortingKey = DevExpress.XtraCharts.SeriesPointKey.Argument;
        serie1.Label.Visible = true;
        ((DevExpress.XtraCharts.FillStyle2D)(serie1.Label.FillStyle)).FillMode = DevExpress.XtraCharts.FillMode.Solid;
        // {V:0} shows each value with no decimals, so 12.6 is displayed as 13.
        serie1.PointOptions.Pattern = "{V:0}";
        
        devxBarChar_Weekly_DailyDeviation.Legend.Visible = false;
        devxBarChar_Weekly_DailyDeviation.Series.Add(serie1);

        
    }

    #region  BIND DATAS TO CONTROLS

    private void BindWeekStartDate_WeeklyDeviation()
    {
        DateTime curntDate = System.DateTime.Now;

        int t = 1;
        if (t == 1)
        {
            DateTime firstday = curntDate;
            DateTime lastday = curntDate;
            // WeekStartDay uses 1 for Sunday through 7 for Saturday. lastday steps back from today
            // until it lands on that weekday, so when today already matches it takes zero steps.
            // An unmatched value leaves today.
            switch (Convert.ToString(Session["WeekStartDay"]))
            {
                case "1":
                    while (lastday.DayOfWeek != DayOfWeek.Sunday)
                        lastday = lastday.AddDays(-1);
                    break;

                case "2":
                    while (lastday.DayOfWeek != DayOfWeek.Monday)
                        lastday = lastday.AddDays(-1);
                    break;

                case "3":
                    while (lastday.DayOfWeek != DayOfWeek.Tuesday)
                        lastday = lastday.AddDays(-1);
                    break;

                case "4":
                    while (lastday.DayOfWeek != DayOfWeek.Wednesday)
                        lastday = lastday.AddDays(-1);
                    break;

                case "5":
                    while (lastday.DayOfWeek != DayOfWeek.Thursday)
                        lastday = lastday.AddDays(-1);
                    break;

                case "6":
                    while (lastday.DayOfWeek != DayOfWeek.Friday)
                        lastday = lastday.AddDays(-1);
                    break;

                case "7":
                    while (lastday.DayOfWeek != DayOfWeek.Saturday)
                        lastday = lastday.AddDays(-1);
                    break;
            }

            // The end search starts from the found start day, not from today, so the end falls on
            // or after it and at most six days later.
            firstday = lastday;

            // Example: today a Wednesday, WeekStartDay "2" and WeekEndDay "1" give lastday as the
            // Monday two days back and firstday as the Sunday six days after that Monday.
            switch (Convert.ToString(Session["WeekEndDay"]))
            {
                case "1":
                    while (firstday.DayOfWeek != DayOfWeek.Sunday)
                        firstday = firstday.AddDays(1);
                    break;

                case "2":
                    while (firstday.DayOfWeek != DayOfWeek.Monday)
                        firstday = firstday.AddDays(1);
                    break;

                case "3":
                    while (firstday.DayOfWeek != DayOfWeek.Tuesday)
                        firstday = firstday.AddDays(1);
                    break;

                case "4":
                    while (firstday.DayOfWeek != DayOfWeek.Wednesday)
                        firstday = firstday.AddDays(1);
                    break;

                case "5":
                    while (firstday.DayOfWeek != DayOfWeek.Thursday)
                        firstday = firstday.AddDays(1);
                    break;

                case "6":
                    while (firstday.DayOfWeek != DayOfWeek.Friday)
                        firstday = firstday.AddDays(1);
                    break;

                case "7":
                    while (firstday.DayOfWeek != DayOfWeek.Saturday)
                        firstday = firstday.AddDays(1);
                    break;
            }

            // lastday, the week start, fills txtFromdate3; firstday, the week end, fills
            // txtFromdate4.
            txtFromdate3.Text = System.Convert.ToDateTime(lastday).ToString(Convert.ToString(Session["MDateFormat"]));
            txtFromdate4.Text = System.Convert.ToDateTime(firstday).ToString(Convert.ToString(Session["MDateFormat"]));
        }
    }

    private void BindYears_MonthlyDeviation()
    {
        DateTime curntDate = System.DateTime.Now;

        int currentYear = curntDate.Year;

        DateTime curntDate1 = System.DateTime.Now;
        // The list gets eleven years, newest first: for a current year Y it runs Y, Y-1, down to
        // Y-10.
        int year = curntDate1.Year - 10;

        for (int i = currentYear; i >= year; i--)
        {
            ddlStartYear.Items.Add(i.ToString());
        }
    }
    #endregion

    #region CHART CONTROLS
    /// <summary>
    /// daily deviation chart
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDailyDeviation_Click(object sender, EventArgs e)
    {
        try
        {
            // Searches take the section flags from the shared checkboxes. Any exception, including
            // a failed conversion of the selected year, becomes a browser alert through
            // ShowErrorAlert.
            BindChartControls("DD", System.Convert.ToString(txtFromdate1.Text), System.Convert.ToString(txtFromdate2.Text), System.Convert.ToString(txtEmployeeID_Daily.Text), System.Convert.ToString(Session["EmpAutoID"]), System.Convert.ToString(Session["UserGroupName"]), chkboxDaily.Checked ? 1 : 0, chkboxPresent.Checked ? 1 : 0, chkboxWeekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0, chkboxAbsent.Checked ? 1 : 0, 0, Convert.ToInt32(ddlStartYear.SelectedItem.Value));

        }
        catch (Exception ex)
        {
            ShowErrorAlert(ex);
        }
    }

    protected void btnDailyDeviationExport_Click(object sender, EventArgs e)
    {
        try
        {
            DataSet ds = new DataSet();
            // Same request as the daily search but with export 1, made through getDashboardDatas
            // directly, so the charts are not touched.
            ds = getDashboardDatas("DD", System.Convert.ToString(txtFromdate1.Text), System.Convert.ToString(txtFromdate2.Text), System.Convert.ToString(txtEmployeeID_Daily.Text), System.Convert.ToString(Session["EmpAutoID"]), System.Convert.ToString(Session["UserGroupName"]), chkboxDaily.Checked ? 1 : 0, chkboxPresent.Checked ? 1 : 0, chkboxWeekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0, chkboxAbsent.Checked ? 1 : 0, 1, Convert.ToInt32(ddlStartYear.SelectedItem.Value));

            // An empty set and an empty first table end in the same no-record alert.
            if (ds.Tables.Count > 0)
            {
                DataTable dt = new DataTable();
                dt = ds.Tables[0];

                if (dt.Rows.Count > 0)
                {
                    DataSet ds1 = new DataSet();
                    // A DataTable can belong to only one DataSet, so adding Tables[0] itself would
                    // throw; the copy is a detached table that can be placed in the new set.
                    ds1.Tables.Add(dt.Copy());
                    // The rows are left under this session key before the redirect; the query
                    // string holds only a report name and date text.
                    Session["Export_ExcelData"] = ds1;
                    Response.Redirect("Reports/Excel_Export.aspx?ReportName=Daily Deviation&FrmDate=" + System.Convert.ToString(txtFromdate1.Text) + "&toDate=" + System.Convert.ToString(txtFromdate1.Text));
                }
                else
                {
                    string script = "alert('There is no record.');";
                    // Registering through ScriptManager with the clicked control lets the alert
                    // run on the page rendered after this postback.
                    ScriptManager.RegisterClientScriptBlock(sender as Control, GetType(), "alert", script, true);
                }
            }
            else
            {
                string script = "alert('There is no record.');";
                ScriptManager.RegisterClientScriptBlock(sender as Control, GetType(), "alert", script, true);
            }
        }
        catch (Exception ex)
        {
            ShowErrorAlert(ex);
        }
    }
    /// <summary>
    /// blocked employees search by employeecardno/currentdate
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnBlockedsearch_Click(object sender, EventArgs e)
    {
        try
        {
            // The blocked search sends txtFromdate2, today by default, as both from and to date,
            // so it covers a single day.
            BindChartControls("BE", System.Convert.ToString(txtFromdate2.Text), System.Convert.ToString(txtFromdate2.Text), System.Convert.ToString(txtEmployeeID_Blocked.Text), System.Convert.ToString(Session["EmpAutoID"]), System.Convert.ToString(Session["UserGroupName"]), chkboxDaily.Checked ? 1 : 0, chkboxPresent.Checked ? 1 : 0, chkboxWeekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0, chkboxAbsent.Checked ? 1 : 0, 0, Convert.ToInt32(ddlStartYear.SelectedItem.Value));
        }
        catch (Exception ex)
        {
            ShowErrorAlert(ex);
        }
    }

    protected void btnBlockedExport_Click(object sender, EventArgs e)
    {
        try
        {
            DataSet ds = new DataSet();
            // The export repeats that single-day request with export 1.
            ds = getDashboardDatas("BE", System.Convert.ToString(txtFromdate2.Text), System.Convert.ToString(txtFromdate2.Text), System.Convert.ToString(txtEmployeeID_Blocked.Text), System.Convert.ToString(Session["EmpAutoID"]), System.Convert.ToString(Session["UserGroupName"]), chkboxDaily.Checked ? 1 : 0, chkboxPresent.Checked ? 1 : 0, chkboxWeekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0, chkboxAbsent.Checked ? 1 : 0, 1, Convert.ToInt32(ddlStartYear.SelectedItem.Value));

            if (ds.Tables.Count > 0)
            {
                DataTable dt = new DataTable();
                dt = ds.Tables[0];

                if (dt.Rows.Count > 0)
                {
                    DataSet ds1 = new DataSet();
                    ds1.Tables.Add(dt.Copy());
                    Session["Export_ExcelData"] = ds1;
                    Response.Redirect("Reports/Excel_Export.aspx?ReportName=Today Blocked & Active Employees &FrmDate=" + System.Convert.ToString(txtFromdate1.Text) + "&toDate=" + System.Convert.ToString(txtFromdate1.Text));
                }
                else
                {
                    string script = "alert('There is no record.');";
                    ScriptManager.RegisterClientScriptBlock(sender as Control, GetType(), "alert", script, true);
                }
            }
            else
            {
                string script = "alert('There is no record.');";
                ScriptManager.RegisterClientScriptBlock(sender as Control, GetType(), "alert", script, true);
            }
        }
        catch (Exception ex)
        {
            ShowErrorAlert(ex);
        }
    }

    protected void btnWeekSearch_Click(object sender, EventArgs e)
    {
        try
        {
            // The weekly range comes from txtFromdate3 and txtFromdate4, which BindWeekStartDate
            // fills on the first request.
            BindChartControls("WD", System.Convert.ToString(txtFromdate3.Text), System.Convert.ToString(txtFromdate4.Text), System.Convert.ToString(txtEmployeeID_Weekly.Text), System.Convert.ToString(Session["EmpAutoID"]), System.Convert.ToString(Session["UserGroupName"]), chkboxDaily.Checked ? 1 : 0, chkboxPresent.Checked ? 1 : 0, chkboxWeekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0, chkboxAbsent.Checked ? 1 : 0, 0, Convert.ToInt32(ddlStartYear.SelectedItem.Value));
        }
        catch (Exception ex)
        {
            ShowErrorAlert(ex);
        }
    }

    protected void btnWeekExport_Click(object sender, EventArgs e)
    {
        try
        {
            DataSet ds = new DataSet();
            // Unlike the weekly search, this export takes the daily, present, weekly and absent
            // flags from the weekly section's own checkboxes; the quarterly flag still comes from
            // the shared one.
            ds = getDashboardDatas("WD", System.Convert.ToString(txtFromdate3.Text), System.Convert.ToString(txtFromdate4.Text), System.Convert.ToString(txtEmployeeID_Weekly.Text), System.Convert.ToString(Session["EmpAutoID"]), System.Convert.ToString(Session["UserGroupName"]), chkbox_Weekly_Daily.Checked ? 1 : 0, chkbox_Weekly_Present.Checked ? 1 : 0, chkbox_Weekly_Weekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0, chkbox_Weekly_Absent.Checked ? 1 : 0, 1, Convert.ToInt32(ddlStartYear.SelectedItem.Value));

            if (ds.Tables.Count > 0)
            {
                DataTable dt = new DataTable();
                dt = ds.Tables[0];

                if (dt.Rows.Count > 0)
                {

                    DataSet ds1 = new DataSet();
                    ds1.Tables.Add(dt.Copy());
                    Session["Export_ExcelData"] = ds1;
                    Response.Redirect("Reports/Excel_Export.aspx?ReportName=Weekly Deviated&FrmDate=" + System.Convert.ToString(txtFromdate3.Text) + "&toDate=" + System.Convert.ToString(txtFromdate3.Text));



                }
                else
                {
                    string script = "alert('There is no record.');";
                    ScriptManager.RegisterClientScriptBlock(sender as Control, GetType(), "alert", script, true);
                }
            }
            else
            {
                string script = "alert('There is no record.');";
                ScriptManager.RegisterClientScriptBlock(sender as Control, GetType(), "alert", script, true);
            }
        }
        catch (Exception ex)
        {
            ShowErrorAlert(ex);
        }
    }

    /// <summary>
    /// Monthly deviation search,export buttons
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnMonthSearch_Click(object sender, EventArgs e)
    {
        try
        {
            // The monthly search sends txtFromdate2 as both dates; the chosen year travels
            // separately as selectedYear from ddlStartYear.
            BindChartControls("MD", System.Convert.ToString(txtFromdate2.Text), System.Convert.ToString(txtFromdate2.Text), System.Convert.ToString(txtEmployeeID_Monthly.Text), System.Convert.ToString(Session["EmpAutoID"]), System.Convert.ToString(Session["UserGroupName"]), chkboxDaily.Checked ? 1 : 0, chkboxPresent.Checked ? 1 : 0, chkboxWeekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0, chkboxAbsent.Checked ? 1 : 0, 0, Convert.ToInt32(ddlStartYear.SelectedItem.Value));
        }
        catch (Exception ex)
        {
            ShowErrorAlert(ex);
        }
    }

    protected void btnMonthExport_Click(object sender, EventArgs e)
    {
        try
        {
            DataSet ds = new DataSet();
            // The monthly checkboxes fill the daily, present, weekly and absent flags, and the
            // quarterly flag still comes from the shared checkbox.
            ds = getDashboardDatas("MD", System.Convert.ToString(txtFromdate1.Text), System.Convert.ToString(txtFromdate1.Text), System.Convert.ToString(txtEmployeeID_Monthly.Text), System.Convert.ToString(Session["EmpAutoID"]), System.Convert.ToString(Session["UserGroupName"]), chkboxMonth_Daily.Checked ? 1 : 0, chkboxMonth_Present.Checked ? 1 : 0, chkboxMonth_Weekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0, chkboxMonth_Absent.Checked ? 1 : 0, 1, Convert.ToInt32(ddlStartYear.SelectedItem.Value));

            if (ds.Tables.Count > 0)
            {
                DataTable dt = new DataTable();
                dt = ds.Tables[0];

                if (dt.Rows.Count > 0)
                {
                    DataSet ds1 = new DataSet();
                    ds1.Tables.Add(dt.Copy());
                    Session["Export_ExcelData"] = ds1;
                    Response.Redirect("Reports/Excel_Export.aspx?ReportName=Monthly Deviated&FrmDate=" + System.Convert.ToString(txtFromdate1.Text) + "&toDate=" + System.Convert.ToString(txtFromdate1.Text));
                }
                else
                {
                    string script = "alert('There is no record.');";
                    ScriptManager.RegisterClientScriptBlock(sender as Control, GetType(), "alert", script, true);
                }
            }
            else
            {
                string script = "alert('There is no record.');";
                ScriptManager.RegisterClientScriptBlock(sender as Control, GetType(), "alert", script, true);
            }
        }
        catch (Exception ex)
        {
            // Unlike the other handlers, an exception here leaves the handler instead of being
            // shown as an alert.
            throw ex;
        }
    }
    protected void btnQuarterExport_Click(object sender, EventArgs e)
    {
        try
        {
            DataSet ds = new DataSet();

            DateTime currentdate = DateTime.Now;
            string fromdate = "", todate = "";

            #region ONE QUARTER

            // Months are grouped in fours: 1 to 4, 5 to 8 and 9 to 12.
            if (currentdate.Month == 1 || currentdate.Month == 2 || currentdate.Month == 3 || currentdate.Month == 4)
            {
                DateTime newdate = DateTime.Now;
                // The start is the first day of the current month, moved back to the group's first
                // month. On day 17 of month 6, AddDays(-17 + 1) lands on day 1 of month 6, and in
                // the branch for months 5 to 8 AddMonths(-(6 - 5)) lands on day 1 of month 5.
                fromdate = System.Convert.ToDateTime(newdate.AddDays(-System.DateTime.Now.Day + 1).AddMonths(-(currentdate.Month - 1)).ToShortDateString()).ToString(Convert.ToString(Session["MDateFormat"]));
            }
            else if (currentdate.Month == 5 || currentdate.Month == 6 || currentdate.Month == 7 || currentdate.Month == 8)
            {
                DateTime newdate = DateTime.Now;
                fromdate = System.Convert.ToDateTime(newdate.AddDays(-System.DateTime.Now.Day + 1).AddMonths(-(currentdate.Month - 5)).ToShortDateString()).ToString(Convert.ToString(Session["MDateFormat"]));
            }
            else if (currentdate.Month == 9 || currentdate.Month == 10 || currentdate.Month == 11 || currentdate.Month == 12)
            {
                DateTime newdate = DateTime.Now;
                fromdate = System.Convert.ToDateTime(newdate.AddDays(-System.DateTime.Now.Day + 1).AddMonths(-(currentdate.Month - 9)).ToShortDateString()).ToString(Convert.ToString(Session["MDateFormat"]));
            }

            // todate is the current moment in the session format. fromdate and todate appear only
            // in the export link, while the data request below uses txtFromdate1.
            todate = currentdate.ToString(Convert.ToString(Session["MDateFormat"]));
            #endregion One Quarter             

            // The quarterly export sends no employee filter and txtFromdate1 as both dates.
            ds = getDashboardDatas("QD", System.Convert.ToString(txtFromdate1.Text), System.Convert.ToString(txtFromdate1.Text), "", System.Convert.ToString(Session["EmpAutoID"]), System.Convert.ToString(Session["UserGroupName"]), chkboxDaily.Checked ? 1 : 0, chkboxPresent.Checked ? 1 : 0, chkboxWeekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0 , chkboxAbsent.Checked ? 1 : 0, 1, Convert.ToInt32(ddlStartYear.SelectedItem.Value));

            if (ds.Tables.Count > 0)
            {
                DataTable dt = new DataTable();
                dt = ds.Tables[0];

                if (dt.Rows.Count > 0)
                {
                    DataSet ds1 = new DataSet();
                    ds1.Tables.Add(dt.Copy());
                    Session["Export_ExcelData"] = ds1;
                    Response.Redirect("Reports/Excel_Export.aspx?ReportName=Quarterly Deviated&FrmDate=" + System.Convert.ToString(fromdate) + "&toDate=" + System.Convert.ToString(todate));

                }
                else
                {
                    string script = "alert('There is no record.');";
                    ScriptManager.RegisterClientScriptBlock(sender as Control, GetType(), "alert", script, true);
                }
            }
            else
            {
                string script = "alert('There is no record.');";
                ScriptManager.RegisterClientScriptBlock(sender as Control, GetType(), "alert", script, true);
            }
        }
        catch (Exception ex)
        {
            ShowErrorAlert(ex);
        }
    }

    protected void btnExpectedExport_Click(object sender, EventArgs e)
    {
        try
        {
            DataSet ds = new DataSet();
            // The expected export sends no employee filter and txtFromdate1 as both dates.
            ds = getDashboardDatas("ED", System.Convert.ToString(txtFromdate1.Text), System.Convert.ToString(txtFromdate1.Text), "", System.Convert.ToString(Session["EmpAutoID"]), System.Convert.ToString(Session["UserGroupName"]), chkboxDaily.Checked ? 1 : 0, chkboxPresent.Checked ? 1 : 0, chkboxWeekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0, chkboxAbsent.Checked ? 1 : 0, 1, Convert.ToInt32(ddlStartYear.SelectedItem.Value));

            if (ds.Tables.Count > 0)
            {
                DataTable dt = new DataTable();
                // This export reads the fifth table. The guard above checks only that some table
                // exists, so a set with fewer than five tables throws, and the exception ends in
                // ShowErrorAlert.
                dt = ds.Tables[4];

                if (dt.Rows.Count > 0)
                {
                    DataSet ds1 = new DataSet();
                    ds1.Tables.Add(dt.Copy());
                    Session["Export_ExcelData"] = ds1;
                    Response.Redirect("Reports/Excel_Export.aspx?ReportName=Expected Deviated&FrmDate=" + System.Convert.ToString(txtFromdate1.Text) + "&toDate=" + System.Convert.ToString(txtFromdate1.Text));
                }                
                else
                {
                    string script = "alert('There is no record.');";
                    ScriptManager.RegisterClientScriptBlock(sender as Control, GetType(), "alert", script, true);
                }
            }
            else
            {
                string script = "alert('There is no record.');";
                ScriptManager.RegisterClientScriptBlock(sender as Control, GetType(), "alert", script, true);
            }
        }
        catch (Exception ex)
        {
            ShowErrorAlert(ex);
        }
    }

    private void ShowErrorAlert(Exception ex)
    {
        // JavaScriptStringEncode with true escapes the message and wraps it in double quotes, so
        // text with an apostrophe or a line break still gives a valid call such as alert("can't").
        string script = "alert(" + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message, true) + ");";
        // Registered as a startup script on the page under the key "alert"; a second registration
        // with the same type and key in one request is ignored.
        ScriptManager.RegisterStartupScript(this, GetType(), "alert", script, true);
    }
    #endregion

    protected void devxBarChar_Weekly_DailyDeviation_CustomDrawSeriesPoint(object sender, DevExpress.XtraCharts.CustomDrawSeriesPointEventArgs e)
    {

    }
    protected void devxChart_Expected_CustomDrawSeries(object sender, DevExpress.XtraCharts.CustomDrawSeriesEventArgs e)
    {

    }
}
