/*
 * Serves a page that lists leave applications for sanction in a DevExpress grid, filtered by
 * organisation level, status, date range and employee details. On each request Page_Load checks
 * view rights, loads localized captions, and resolves every filter from Session first, falling
 * back to the query string and writing the result back to Session so later requests keep it. It
 * then reads the active year settings to default an empty date range to the whole configured year
 * and calls bindLeaveSanctionDetails, which caches the fetched table in ViewState for SortGrid.
 * Row events localize dates and status text, and the Back button clears the cached filters before
 * redirecting.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Threading;
using DevExpress.Web;

public class Transactions_TA_UI_Transactions_View_Angler : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.WebControls.Label lbl_Header;
    protected System.Web.UI.WebControls.SiteMapPath site;
    protected System.Web.UI.WebControls.HiddenField hdnSelectRow;
    protected System.Web.UI.WebControls.HiddenField hdnGetAllid;
    protected DevExpress.Web.ASPxGridView gdLeaveSanctionView;
    protected System.Web.UI.WebControls.LinkButton btnBack;

    /// <summary>
    /// Helpers the page shares across its methods; each is created fresh per request because
    /// ASP.NET builds a new page instance for every request.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    LeaveApplicationEventData_Angler objLeaveApplicationEventData = new LeaveApplicationEventData_Angler();
    YearSettingsEventData objYearSettingsEventData = new YearSettingsEventData();
    cls_Common objcls_Common = new cls_Common();

    Rpt_Common rptcommon = new Rpt_Common();
    DataTable dtLeaveTransactionView = new DataTable();
    DataSet dsYearSetting = new DataSet();
    string strSwipeCardNo = string.Empty;
    string strEmployeeName = string.Empty;
    string strEmployeeCodeId = string.Empty;
    string SelectedShift = string.Empty;
    public Transactions_TA_UI_Transactions_View_Angler()
    {

    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    /// <summary>
    /// rm and ci are set in Page_Load before LoadStrings and the row handlers use them, so any
    /// method that calls GetString must run after that point.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    /// <summary>
    /// Scratch value reused for both the start and end month numbers while building startDate and
    /// endDate.
    /// </summary>
    private int vmonthValue;
    /// <summary>
    /// Built as month/day/year strings, for example StartMonth April gives "4/1/" followed by
    /// StartYear.
    /// </summary>
    private string startDate;
    private string endDate;
    private string gstrDateFormat;
    /// <summary>
    /// Filter values for the leave query; they are resolved from Session or the query string in
    /// Page_Load and normalised there before binding.
    /// </summary>
    private string LevelId;
    private string Status;
    private string From_Date;
    private string To_Date;
    private string StartMonth;
    private string EndMonth;
    private string StartYear;
    private string EndYear;
    string source_Language;
    #region System Generated Methods

    /// <summary>
    /// Runs on every request, postbacks included, so the grid is re-queried and rebound each time,
    /// not only on first load.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        if (!IsPostBack)
        {
            // The menu is set only on first load; 260 is the same screen id that UserRights
            // checks.
            objcls_Common.menu("LeaveTransaction", "260");
        }

        #region Language_Translation

        // The active language names a resource set in App_GlobalResources, and the captions are
        // read through it using the current thread culture.
        source_Language = this.Session["Session_ActiveLanguage"].ToString();
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);

        #endregion

        // Runs before any filter is read, so a user without view rights is redirected before any
        // query is made.
        UserRights();

        // A cached LevelId in Session takes priority; only when it is absent is the query-string
        // level passed to getNodes with the user's LevelRights and the result stored for later
        // requests.
        if (Session["LevelId"] == System.String.Empty || Session["LevelId"] == null)
        {
            LevelId = Request.QueryString["LevelId"].ToString();
            LevelId = rptcommon.getNodes(Convert.ToInt16(LevelId), Convert.ToString(Session["LevelRights"]));
            Session["LevelId"] = LevelId;
        }
        else
        {
            LevelId = Convert.ToString(Session["LevelId"]);
        }

        // A Status on the query string always replaces the cached one, so the check after this
        // block falls back to the query string only when neither source has a value.
        if (Request.QueryString["Status"] != null)
        {
            Session["LeaveSanctionStatus"] = Convert.ToString(Request.QueryString["Status"]);
        }
        if (Session["LeaveSanctionStatus"] == System.String.Empty || Session["LeaveSanctionStatus"] == null)
        {
            Status = Convert.ToString(Request.QueryString["Status"]);
            Session["LeaveSanctionStatus"] = Status;
        }
        else
        {
            Status = Convert.ToString(Session["LeaveSanctionStatus"]);
        }
        // For a notification link, the raw query-string LevelId and Status replace the session
        // values, bypassing getNodes; the local LevelId still holds the value resolved above for
        // this request.
        if (Convert.ToString(Request.QueryString["isNotification"]) != null)
        {
            Session["LevelId"] = Convert.ToString(Request.QueryString["LevelId"]);
            Status = Request.QueryString["Status"].ToString();
            Session["LeaveSanctionStatus"] = Status;
        }
        if (Request.QueryString["Shift"] != null)
        {
            SelectedShift = Convert.ToString(Request.QueryString["Shift"]);
        }
        // Employee filters follow the same pattern: use the session value if present, otherwise
        // take the query value or an empty string, and store it in Session so postbacks and paging
        // keep the same filter.
        if (Session["strSwipeCardNo"] == System.String.Empty || Session["strSwipeCardNo"] == null)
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
        else
        {
            strSwipeCardNo = Convert.ToString(Session["strSwipeCardNo"]);
        }
        if (Session["strEmployeeName"] == System.String.Empty || Session["strEmployeeName"] == null)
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
        else
        {
            strEmployeeName = Convert.ToString(Session["strEmployeeName"]);
        }
        if (Session["strEmployeeCodeId"] == System.String.Empty || Session["strEmployeeCodeId"] == null)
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
        else
        {
            strEmployeeCodeId = Convert.ToString(Session["strEmployeeCodeId"]);
        }
        // The user's date format drives both the conversion of incoming dates here and the display
        // format in the row handlers.
        gstrDateFormat = this.Session["MDateFormat"].ToString();
        if (Session["LeaveFrom_Date"] == null || Session["LeaveFrom_Date"]==string.Empty)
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
        else
        {
            From_Date = Convert.ToString(Session["LeaveFrom_Date"]);
        }
        if (Session["LeaveTo_Date"] == null || Session["LeaveTo_Date"] == string.Empty)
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
        else
        {
            To_Date = Convert.ToString(Session["LeaveTo_Date"]);
        }

        // Dashboard links override the date range with query values for this request only; these
        // are not written to Session.
        if (Request.QueryString["isDashBoard"] != null && Convert.ToString(Request.QueryString["isDashBoard"]) == "Yes")
        {
            From_Date = Request.QueryString["From_Date"].ToString();

            To_Date = Request.QueryString["To_Date"].ToString();



        }

        // Empty dates skip conversion so they can be replaced below by the active year's bounds.
        if (From_Date != "")
        {
            From_Date = objcls_Common.DateConvertion(gstrDateFormat, From_Date);
        }
        if (To_Date != "")
        {
            To_Date = objcls_Common.DateConvertion(gstrDateFormat, To_Date);
        }

        // Everything below, including binding the grid, happens only when an active year setting
        // row exists; otherwise the grid stays unbound.
        dsYearSetting = objYearSettingsEventData.GetActiveYearSettings();

        if (dsYearSetting.Tables[0].Rows.Count > 0)
        {
            StartMonth = dsYearSetting.Tables[0].Rows[0]["StartMonth"].ToString();
            StartYear = dsYearSetting.Tables[0].Rows[0]["StartYear"].ToString();

            vmonthValue = MonthValue(StartMonth);
            startDate = vmonthValue.ToString() + "/1/" + StartYear;

            EndMonth = dsYearSetting.Tables[0].Rows[0]["EndMonth"].ToString();
            EndYear = dsYearSetting.Tables[0].Rows[0]["EndYear"].ToString();

            vmonthValue = MonthValue(EndMonth);
            // The end date uses the last day of the end month, so EndMonth February with a leap
            // EndYear gives day 29.
            endDate = vmonthValue.ToString() + "/" + DateTime.DaysInMonth(Convert.ToInt32(EndYear), vmonthValue).ToString() + "/" + EndYear;

            // Level "0" and the placeholder status are turned into null so the data layer receives
            // no filter for them.
            if (LevelId == "0")
            {
                LevelId = null;
            }
            if (Status == "-Select Status-")
            {
                Status = null;
            }
            else if (Status == "All")
            {
                Status = "All";
            }
            if (Status != null && Status != "")
            {
                // Quotes are doubled and each comma becomes quote-comma-quote, so
                // "Approved,Pending" becomes Approved','Pending, a form that reads as a quoted
                // list once wrapped in outer quotes.
                Status = Status.Replace("'", "''").Replace(",", "','");
            }
            // With no date given, the range defaults to the full active year from startDate to
            // endDate.
            if (From_Date == "")
            {
                From_Date = startDate;
            }
            if (To_Date == "")
            {
                To_Date = endDate;
            }
            bindLeaveSanctionDetails();


        }


    }

    #endregion

    #region UserDefinedFunctions
    /// <summary>
    /// Sets the header, back button and the first four grid column captions, so the grid column
    /// order must match these indexes.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("Menu_Transactions_LeaveSanction", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        gdLeaveSanctionView.Columns[0].Caption = rm.GetString("email_EmployeeName", ci);
        gdLeaveSanctionView.Columns[1].Caption = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        gdLeaveSanctionView.Columns[2].Caption = rm.GetString("Report_Duration", ci);
        gdLeaveSanctionView.Columns[3].Caption = rm.GetString("email_Status", ci);

    }

    /// <summary>
    /// Matches only full English month names with exact case; any other spelling, including
    /// abbreviations or lowercase, returns 0.
    /// </summary>
    public int MonthValue(string monthName)
    {
        if (monthName == "January")
            return 1;
        if (monthName == "February")
            return 2;
        if (monthName == "March")
            return 3;
        if (monthName == "April")
            return 4;
        if (monthName == "May")
            return 5;
        if (monthName == "June")
            return 6;
        if (monthName == "July")
            return 7;
        if (monthName == "August")
            return 8;
        if (monthName == "September")
            return 9;
        if (monthName == "October")
            return 10;
        if (monthName == "November")
            return 11;
        if (monthName == "December")
            return 12;
        else
            return 0;
    }

    /// <summary>
    /// Sorts the table cached in ViewState by bindLeaveSanctionDetails, not a fresh query, so it
    /// reflects data as of the last bind; the sort string is the column name, a space, then Asc or
    /// Desc.
    /// </summary>
    public void SortGrid(string SortColumn, string SortOrder)
    {
        System.Data.DataTable dataTable = new DataTable();
        System.Data.DataView dataView = new DataView();
        dataTable = (DataTable)ViewState["DataLeaveSanction"];
        dataView.Table = dataTable;
        dataView.Sort = SortColumn + " " + SortOrder;
        gdLeaveSanctionView.DataSource = dataView;
        gdLeaveSanctionView.DataBind();
    }

    /// <summary>
    /// Handler that fills a label with the localized no-records text; it depends on rm and ci
    /// already being set in Page_Load.
    /// </summary>
    public void GetEmptyText(object sender, System.EventArgs e)
    {
        Label l = (Label)sender;
        l.Text = rm.GetString("Alert_Norecordsfound", ci);
    }

    #endregion

    #region Check User Rights

    /// <summary>
    /// checkRights is asked about the view privilege for screen 260 under the user's group; an
    /// empty result table sends the user to the landing page and ends the request there.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(260, Convert.ToInt32(this.Session["userGroup_Id"]), "viewPrv");

        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
            return;
        }

    }
    #endregion

    #region Bind Grid
    /// <summary>
    /// Super admins and users with special rights get the query without an employee id, while
    /// everyone else is filtered by their own EmpAutoId; both paths pass the same level, status,
    /// date and employee filters.
    /// </summary>
    public void bindLeaveSanctionDetails()
    {

        if (Session["UserGroupName"].ToString() == "SuperAdmin" || Session["HasSpecialRights"].ToString() == "True")
        {
            dtLeaveTransactionView = objLeaveApplicationEventData.GetLeaveSanctionDetailsForSuperAdmin(LevelId, Status, From_Date, To_Date, strSwipeCardNo, strEmployeeName, strEmployeeCodeId, Session["UserGroupName"].ToString(), Convert.ToInt16(Session["parentLevelId"]));

            gdLeaveSanctionView.DataSource = dtLeaveTransactionView;
            // The table is kept in ViewState so sorting and paging postbacks can sort it without
            // going back to the database.
            ViewState["DataLeaveSanction"] = dtLeaveTransactionView;
            gdLeaveSanctionView.DataBind();
            /*Bind GridView END*/
        }
        else
        {

            /*Bind GridView*/
            dtLeaveTransactionView = objLeaveApplicationEventData.GetLeaveSanctionDetails(Convert.ToInt32(Session["EmpAutoId"]), LevelId, Status, From_Date, To_Date, strSwipeCardNo, strEmployeeName, strEmployeeCodeId, Session["UserGroupName"].ToString(), Convert.ToInt16(Session["parentLevelId"]));
            gdLeaveSanctionView.DataSource = dtLeaveTransactionView;
            ViewState["DataLeaveSanction"] = dtLeaveTransactionView;
            gdLeaveSanctionView.DataBind();
            /*Bind GridView END*/
        }
    }
    #endregion

    #region ClearAllSession
    /// <summary>
    /// Emptying these keys makes the next visit resolve its filters from the query string again
    /// instead of reusing this visit's values.
    /// </summary>
    public void clearAllSession()
    {
        Session["LevelId"] = string.Empty;
        Session["LeaveSanctionStatus"] = string.Empty;
        Session["strSwipeCardNo"] = string.Empty;
        Session["strEmployeeName"] = string.Empty;
        Session["strEmployeeCodeId"] = string.Empty;
        Session["LeaveFrom_Date"] = string.Empty;
        Session["LeaveTo_Date"] = string.Empty;
    }
    #endregion

    #region GridView Events
    /// <summary>
    /// Reformats each data row into the user's date format and swaps English status text for
    /// localized labels.
    /// </summary>
    protected void gdLeaveSanctionView_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblApplicationDate;
            string strApplicationDat;
            lblApplicationDate = (Label)e.Row.Cells[1].FindControl("Label1");
            strApplicationDat = System.Convert.ToDateTime(lblApplicationDate.Text).ToString(this.Session["MDateFormat"].ToString());
            lblApplicationDate.Text = strApplicationDat;
            e.Row.Cells[1].Controls.Add(lblApplicationDate);

            Label lblDuration;
            string[] strSplitDuration;
            string strFromDate;
            string strToDate;
            lblDuration = (Label)e.Row.Cells[1].FindControl("Label3");
            // Splitting on the characters space and hyphen turns "01/02/2020 - 05/02/2020" into
            // four parts, the from date, two empty strings and the to date, which is why indexes 0
            // and 3 are read.
            strSplitDuration = lblDuration.Text.Split(" - ".ToCharArray());
            strFromDate = System.Convert.ToDateTime(strSplitDuration[0]).ToString(this.Session["MDateFormat"].ToString());
            strToDate = System.Convert.ToDateTime(strSplitDuration[3]).ToString(this.Session["MDateFormat"].ToString());
            lblDuration.Text = strFromDate + " - " + strToDate;
            e.Row.Cells[2].Controls.Add(lblDuration);

            Label lblStatus;
            lblStatus = (Label)e.Row.Cells[1].FindControl("Label1");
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
        }
    }

    /// <summary>
    /// Rebinding after the index change reloads the unsorted data; the sort is reapplied in
    /// PageIndexChanged.
    /// </summary>
    protected void gdLeaveSanctionView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gdLeaveSanctionView.PageIndex = e.NewPageIndex;
        bindLeaveSanctionDetails();

    }

    /// <summary>
    /// The sort order is kept in Session under one key for all columns, so each click flips it:
    /// empty gives Asc, then Desc, then Asc, even when a different column is clicked.
    /// </summary>
    protected void gdLeaveSanctionView_Sorting(object sender, GridViewSortEventArgs e)
    {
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
    /// Reapplies the last sort after paging, because the rebind in PageIndexChanging loses it;
    /// nothing is done until a column has been sorted once.
    /// </summary>
    protected void gdLeaveSanctionView_PageIndexChanged(object sender, EventArgs e)
    {
        try
        {
            if (ViewState["SortExpression"] != null)
            {
                string SortExpression = Convert.ToString(ViewState["SortExpression"]);
                string SortOrder = Convert.ToString(Session["SortOrderLeaveSanction"]);

                SortGrid(SortExpression, SortOrder);
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Runs for every data row as the DevExpress grid builds its HTML, reloading the resource
    /// manager and captions each time before formatting that row's labels.
    /// </summary>
    protected void gdLeaveSanctionView_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == GridViewRowType.Data)
        {
            #region Language_Translation

            source_Language = this.Session["Session_ActiveLanguage"].ToString();
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            LoadStrings(ci);

            #endregion

            Label lblApplicationDate;
            string strApplicationDat;
            // The template labels are found by the row's visible index, so this handler needs
            // Label1 and Label3 in the row cell templates.
            lblApplicationDate = (Label)gdLeaveSanctionView.FindRowCellTemplateControl(e.VisibleIndex, null, "Label1");
            strApplicationDat = System.Convert.ToDateTime(lblApplicationDate.Text).ToString(this.Session["MDateFormat"].ToString());
            lblApplicationDate.Text = strApplicationDat;
            e.Row.Cells[1].Controls.Add(lblApplicationDate);

            Label lblDuration;
            string[] strSplitDuration;
            string strFromDate;
            string strToDate;
            lblDuration = (Label)gdLeaveSanctionView.FindRowCellTemplateControl(e.VisibleIndex, null, "Label3");
            // Same split as the GridView handler: for "from - to" with slash-separated dates the
            // parts at indexes 0 and 3 hold the two dates.
            strSplitDuration = lblDuration.Text.Split(" - ".ToCharArray());
            strFromDate = System.Convert.ToDateTime(strSplitDuration[0]).ToString(this.Session["MDateFormat"].ToString());
            strToDate = System.Convert.ToDateTime(strSplitDuration[3]).ToString(this.Session["MDateFormat"].ToString());
            lblDuration.Text = strFromDate + " - " + strToDate;
            e.Row.Cells[2].Controls.Add(lblDuration);

            Label lblStatus;
            lblStatus = (Label)e.Row.Cells[1].FindControl("Label1");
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
        }
    }
    #endregion

    #region Button_Events
    /// <summary>
    /// Session filters are cleared before the redirect, so the dashboard path uses the page fields
    /// resolved in Page_Load, including the already converted From_Date.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        clearAllSession();
        if (Convert.ToString(Session["isDashBoard"]) == "Yes")
        {
            // The dashboard return URL carries the level, the start date and the shift read from
            // the query string; passing true ends the current response.
            Response.Redirect("../DashBoard.aspx?LevelId=" + LevelId + "&From_Date=" + From_Date + "&Shift=" + SelectedShift, true);

        }
        else
            Response.Redirect("TA_UI_Transactions_LeaveSanction_Angler.aspx");
    }


    #endregion


}
