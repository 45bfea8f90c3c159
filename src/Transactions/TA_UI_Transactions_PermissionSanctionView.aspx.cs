/*
 * Shows a grid of permission sanction records filtered by level, status, employee fields and a
 * date range, and lets the user page, sort and go back. Page_Load reads each filter from session
 * state first and the query string second, and writes query values back to session so postbacks
 * keep them. It then fills empty dates with the active year's bounds and binds the grid through
 * bindpermissionsanctiondetails. That method caches the fetched table in view state, which
 * SortGrid later re-sorts without another fetch. Row events merge the from and to times into one
 * duration text and translate status words through the resource manager built from the session's
 * language.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Web.Security;
using System.Web.SessionState;
using DevExpress.Web;
using DevExpress.Web.Rendering;
public partial class Transactions_TA_UI_Transactions_PermissionSanctionView : Base.BasePage
{
    /// <summary>
    /// Rights lookup used by UserRights; ds_Checkuser holds its result.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    PermissionEventData objPermissionEventData = new PermissionEventData();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    YearSettingsEventData objYearSettingsEventData = new YearSettingsEventData();
    cls_Common objcls_Common = new cls_Common();
    Rpt_Common rptcommon = new Rpt_Common();
    /// <summary>
    /// Last fetched rows; the same table is also put in view state so sorting on a later postback
    /// can reuse it.
    /// </summary>
    DataTable dtPermissionSanctionView = new DataTable();
    /// <summary>
    /// Level filter passed to the data query; after Page_Load it holds the text returned by
    /// getNodes, or null when it was "0" on a non-dashboard visit.
    /// </summary>
    string LevelId = "";
    DataSet dsYearSetting = new DataSet();
    /// <summary>
    /// Reused for both the start and the end month number.
    /// </summary>
    int vmonthValue;
    /// <summary>
    /// Year bounds as month/day/year text, e.g. "4/1/2023"; used only when no date filter was
    /// given.
    /// </summary>
    string startDate;
    string endDate;

    /// <summary>
    /// Built in Page_Load with the session's active language as the resource base name, and rebuilt
    /// in HtmlRowCreated.
    /// </summary>
    private System.Resources.ResourceManager rm;
    private CultureInfo ci;
    string gstrDateFormat;
    string strSwipeCardNo = string.Empty;
    string strEmployeeName = string.Empty;
    string strEmployeeCodeId = string.Empty;
    string Status;
    string StartMonth;
    string EndMonth;
    string StartYear;
    string EndYear;
    string From_Date;
    string To_Date;
    string source_Language;
    /// <summary>
    /// Taken from the query string only, never stored in session, and handed back to the dashboard
    /// by the back button.
    /// </summary>
    string SelectedShift = string.Empty;
    /// <summary>
    /// Runs on every request, postbacks included, so the filter fields are rebuilt before any event
    /// handler such as btnBack_Click or the paging handlers reads them.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        gdPermissionSanctionView.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        // UserRights may redirect away when the user group lacks view rights.
        UserRights();

        if (!IsPostBack)
        {
            // The approvals menu is set only on the first request, not on postbacks.
            objcls_Common.menu("Approvals", "248");
        }

        // With no stored level, the query string LevelId must be present and numeric, because it
        // is read with ToString and Convert.ToInt16; getNodes then expands it with the session's
        // level rights and the result is cached.
        if ((this.Session["LevelId"] == string.Empty) || (this.Session["LevelId"] == null))
        {
            LevelId = Request.QueryString["LevelId"].ToString();
            LevelId = rptcommon.getNodes(Convert.ToInt16(LevelId), Convert.ToString(this.Session["LevelRights"]));
            Session["LevelId"] = LevelId;
        }
        else
        {
            // A super admin arriving from a notification gets the level refreshed from the query
            // string here; other users keep the stored level.
            if ((Request.QueryString["isNotification"] != null))
            {
                if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")
                {
                    LevelId = Request.QueryString["LevelId"].ToString();
                    LevelId = rptcommon.getNodes(Convert.ToInt16(LevelId), Convert.ToString(this.Session["LevelRights"]));
                    Session["LevelId"] = LevelId;
                }
            }
            LevelId = Convert.ToString(Session["LevelId"]);
        }


        // Status prefers session over the query string, so a stored status survives postbacks that
        // carry no query string.
        if ((this.Session["PermissionSanctionStatus"] != string.Empty) && (this.Session["PermissionSanctionStatus"] != null))
        {
            Status = Convert.ToString(this.Session["PermissionSanctionStatus"]);
        }
        else
        {
            Status = Request.QueryString["Status"].ToString();
            Session["PermissionSanctionStatus"] = Status;
        }

        // Convert.ToString of a missing query value gives null, so this branch runs only for
        // notification links; it then overrides both the level and the status from the query
        // string for any user group, replacing what the earlier branches chose.
        if (Convert.ToString(Request.QueryString["isNotification"]) != null)
        {
            LevelId = rptcommon.getNodes(Convert.ToInt16(Request.QueryString["LevelId"]), Convert.ToString(this.Session["LevelRights"]));
            Session["LevelId"] = LevelId;
            Status = Request.QueryString["Status"].ToString();
            Session["PermissionSanctionStatus"] = Status;
        }

        // Each employee filter follows the same order: session value, else query value, else empty
        // string, and the chosen value is stored back in session.
        if ((this.Session["strSwipeCardNo"] != string.Empty) && (this.Session["strSwipeCardNo"] != null))
        {
            strSwipeCardNo = Convert.ToString(this.Session["strSwipeCardNo"]);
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

        if (Request.QueryString["Shift"] != null)
        {
            SelectedShift = Convert.ToString(Request.QueryString["Shift"]);
        }

        if ((this.Session["strEmployeeName"] != string.Empty) && (this.Session["strEmployeeName"] != null))
        {
            strEmployeeName = Convert.ToString(this.Session["strEmployeeName"]);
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
        if ((this.Session["strEmployeeCodeId"] != string.Empty) && (this.Session["strEmployeeCodeId"] != null))
        {
            strEmployeeCodeId = Convert.ToString(this.Session["strEmployeeCodeId"]);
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
        // MDateFormat must be in session; it drives both date conversion here and the display
        // formats in the row events.
        gstrDateFormat = Session["MDateFormat"].ToString();


        // The from and to dates are cached in session in their raw query form and converted on
        // every request, so session holds the unconverted text.
        if (this.Session["PermissionFrom_Date"] == null || this.Session["PermissionFrom_Date"] == string.Empty)
        {

            if (Request.QueryString["From_Date"] != null)
            {
                From_Date = Request.QueryString["From_Date"].ToString();
            }
            else
            {
                From_Date = "";
            }
            Session["PermissionFrom_Date"] = From_Date;
        }
        else
        {
            From_Date = Convert.ToString(Session["PermissionFrom_Date"]);
        }

        if (this.Session["PermissionTo_Date"] == null || this.Session["PermissionTo_Date"] == string.Empty)
        {

            if (Request.QueryString["To_Date"] != null)
            {
                To_Date = Request.QueryString["To_Date"].ToString();
            }
            else
            {
                To_Date = "";
            }
            Session["PermissionTo_Date"] = To_Date;
        }
        else
        {
            To_Date = Convert.ToString(Session["PermissionTo_Date"]);
        }


        // Only non-empty dates are converted; the defaults set later from the year settings are
        // already month/day/year and skip this step.
        if (From_Date != "")
        {
            From_Date = objcls_Common.DateConvertion(gstrDateFormat, From_Date);
        }

        if (To_Date != "")
        {
            To_Date = objcls_Common.DateConvertion(gstrDateFormat, To_Date);
        }


        // Without an active year setting the page returns before binding, leaving the grid
        // unbound.
        dsYearSetting = objYearSettingsEventData.GetActiveYearSettings();
        if (dsYearSetting.Tables[0].Rows.Count == 0)
        {
            return;
        }
        StartMonth = dsYearSetting.Tables[0].Rows[0]["StartMonth"].ToString();
        StartYear = dsYearSetting.Tables[0].Rows[0]["StartYear"].ToString();
        vmonthValue = MonthValue(StartMonth);
        // E.g. StartMonth "April" and StartYear "2023" give "4/1/2023"; an unrecognised month name
        // yields month 0, as in "0/1/2023".
        startDate = vmonthValue.ToString() + "/1/" + StartYear;

        EndMonth = dsYearSetting.Tables[0].Rows[0]["EndMonth"].ToString();
        EndYear = dsYearSetting.Tables[0].Rows[0]["EndYear"].ToString();
        vmonthValue = MonthValue(EndMonth);
        // The end day is the last day of the month, e.g. EndMonth "March" and EndYear "2024"
        // give "3/31/2024", and "June" gives day 30. An unrecognised month or year keeps day 31.
        int endYearValue;
        int endDay = (vmonthValue >= 1 && vmonthValue <= 12 && int.TryParse(EndYear, out endYearValue) && endYearValue >= 1 && endYearValue <= 9999) ? DateTime.DaysInMonth(endYearValue, vmonthValue) : 31;
        endDate = vmonthValue.ToString() + "/" + endDay.ToString() + "/" + EndYear;

        // A level of "0" becomes null, except when the page was opened from the dashboard, where
        // "0" is passed on unchanged.
        if (Convert.ToString(Session["isDashBoard"]) != "Yes")
        {
            if (LevelId == "0")
                LevelId = null;
        }

        // The dropdown placeholder text is treated as no status filter.
        if (Status == "-Select Status-")
            Status = null;

        if (From_Date == "")
            From_Date = startDate;

        if (To_Date == "")
            To_Date = endDate;

        bindpermissionsanctiondetails();
    }


    /// <summary>
    /// Empties every stored filter so the next visit reads its filters from the query string again;
    /// the sort order in session is left as it is.
    /// </summary>
    public void clearAllSession()
    {
        Session["LevelId"] = string.Empty;
        Session["PermissionSanctionStatus"] = string.Empty;
        Session["strSwipeCardNo"] = string.Empty;
        Session["strEmployeeName"] = string.Empty;
        Session["strEmployeeCodeId"] = string.Empty;
        Session["PermissionFrom_Date"] = string.Empty;
        Session["PermissionTo_Date"] = string.Empty;
    }
    /// <summary>
    /// Captions are set by column position, so the first five grid columns must stay in this order:
    /// employee id, name, applied date, duration, status.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lbl_HeaderPermissionSanction.Text = rm.GetString("Transaction_PermissionSanction_PermissionSanction", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        gdPermissionSanctionView.Columns[0].Caption = rm.GetString("email_EmployeeId", ci);
        gdPermissionSanctionView.Columns[1].Caption = rm.GetString("email_EmployeeName", ci);
        gdPermissionSanctionView.Columns[2].Caption = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        gdPermissionSanctionView.Columns[3].Caption = rm.GetString("Report_Duration", ci);
        gdPermissionSanctionView.Columns[4].Caption = rm.GetString("email_Status", ci);
    }
    /// <summary>
    /// Matches only exact, case-sensitive English month names, e.g. "March" gives 3 while "march"
    /// or "Mar" gives 0.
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
        return 0;
    }
    /// <summary>
    ///  Sorting The Grid
    /// </summary>
    /// <param name="SortColumn"></param>
    /// <param name="SortOrder"></param>
    public void SortGrid(string SortColumn, string SortOrder)
    {
        DataTable dt = new DataTable();
        DataView dv = new DataView();

        // Reads the table cached by bindpermissionsanctiondetails, so sorting works on the rows of
        // the last fetch, not on fresh data.
        dt = (DataTable)ViewState["DataPermissionSanction"];
        dv.Table = dt;
        // The sort text is the column from the sort event followed by "Asc" or "Desc".
        dv.Sort = SortColumn + " " + SortOrder;
        gdPermissionSanctionView.DataSource = dv;
        gdPermissionSanctionView.DataBind();
    }

    //Check User Rights
    private void UserRights()
    {
        // Checks view rights for menu id 248; an empty result sends the user to the transaction
        // landing page, and Response.Redirect ends the current response.
        ds_Checkuser = objCheckUser.checkRights(248, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }
    /// <summary>
    /// Super admins and users whose session flag HasSpecialRights is "True" use the super admin
    /// query; everyone else uses the regular one. Both receive the same filters and the two
    /// trailing zeros, and both results are bound and cached in view state.
    /// </summary>
    public void bindpermissionsanctiondetails()
    {
        if ((Convert.ToString(Session["UserGroupName"]) == "SuperAdmin") || (Convert.ToString(Session["HasSpecialRights"]) == "True"))
        {
            dtPermissionSanctionView = objPermissionEventData.GetPermissionSanctionDetailsForSuperAdmin(Convert.ToInt32(Session["EmpAutoID"]), LevelId, Status, From_Date, To_Date, strSwipeCardNo, strEmployeeName, strEmployeeCodeId, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]), 0, 0);
            gdPermissionSanctionView.DataSource = dtPermissionSanctionView;
            ViewState["DataPermissionSanction"] = dtPermissionSanctionView;
            gdPermissionSanctionView.DataBind();
        }
        else
        {
            dtPermissionSanctionView = objPermissionEventData.GetPermissionSanctionDetails(Convert.ToInt32(Session["EmpAutoId"]), LevelId, Status, Convert.ToString(From_Date), Convert.ToString(To_Date), strSwipeCardNo, strEmployeeName, strEmployeeCodeId, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]), 0, 0);
            gdPermissionSanctionView.DataSource = dtPermissionSanctionView;
            ViewState["DataPermissionSanction"] = dtPermissionSanctionView;
            gdPermissionSanctionView.DataBind();
        }


    }
    /// <summary>
    /// Is called when empty grid.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void GetEmptyText(object sender, EventArgs e)
    {
        // The sender must be a Label, otherwise the cast throws; it gets the localized no-records
        // text.
        Label lblEmptyMsg = (Label)sender;
        lblEmptyMsg.Text = rm.GetString("Alert_Norecordsfound", ci);
    }
    /// <summary>
    /// The Page Index Changed event is raised when the Pager buttons are clicked, before the GridView control handles the paging operation.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gdPermissionSanctionView_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
    {
        // Rebinding fetches unsorted rows; any saved sort is reapplied afterwards in
        // gdPermissionSanctionView_PageIndexChanged.
        gdPermissionSanctionView.PageIndex = e.NewPageIndex;
        bindpermissionsanctiondetails();
    }
    /// <summary>
    /// This method is called when the SortExpression property of a GridView control changes, before the GridView control handles the sort operation. 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>

    protected void gdPermissionSanctionView_Sorting(object sender, System.Web.UI.WebControls.GridViewSortEventArgs e)
    {
        // The column is kept in view state for reuse after paging, while the direction lives in
        // session, so it carries over to later visits in the same session.
        ViewState["SortExpression"] = e.SortExpression;
        // Toggles the direction: empty gives "Asc", then each click flips between "Asc" and
        // "Desc", whichever column is clicked.
        if (Convert.ToString(Session["SortOrder"]) == string.Empty)
        {
            Session["SortOrder"] = "Asc";
        }
        else
        {
            if (Convert.ToString(Session["SortOrder"]) == "Asc")
            {
                Session["SortOrder"] = "Desc";
            }
            else
            {
                Session["SortOrder"] = "Asc";
            }
        }
        SortGrid(e.SortExpression, Convert.ToString(Session["SortOrder"]));
    }
    /// <summary>
    /// This function is for mapping the duration field tenms from FormTime and ToTime
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gdPermissionSanctionView_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        // Header, footer and pager rows are skipped; only data rows hold these labels.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblDuartion = (Label)e.Row.FindControl("lbl_Duration");
            Label lblPermissionAppliedDate = (Label)e.Row.FindControl("PermissionAppliedDate");
            Label lbl_FromTime = (Label)e.Row.FindControl("Lbl_FromTime");
            Label lbl_EndTime = (Label)e.Row.FindControl("Lbl_EndTime");

            // starttime holds the end time in the current culture's short time pattern, e.g. from
            // "2024-03-05 09:00" to "2024-03-05 11:30" with formats "dd/MM/yyyy" and "HH:mm" give
            // "05/03/2024&nbsp;&nbsp;&nbsp;09:00 To 11:30 AM" under an en-US culture.
            string starttime = DateTime.Parse(lbl_EndTime.Text).ToShortTimeString();
            string duration = DateTime.Parse(lbl_FromTime.Text).ToString(Session["MDateFormat"].ToString()) + "&nbsp;&nbsp;&nbsp;" + DateTime.Parse(lbl_FromTime.Text).ToString(Session["MTimeFormat"].ToString());
            lblDuartion.Text = duration + " To " + starttime;



            // Parsing uses the current culture, so the stored applied date must be readable in it.
            string daspdate = Convert.ToDateTime(lblPermissionAppliedDate.Text).ToString(Session["MDateFormat"].ToString());
            lblPermissionAppliedDate.Text = daspdate;

            // The reformatted label is added to the third cell, the applied date column.
            e.Row.Cells[2].Controls.Add(lblPermissionAppliedDate);

            Label lblpermissionstatus = (Label)e.Row.FindControl("lblPermissionStatus");

            // Only these four status words are translated; any other status text is shown as
            // stored.
            if (lblpermissionstatus.Text == "Approved")
            {
                lblpermissionstatus.Text = rm.GetString("btn_Approved", ci);
            }
            else if (lblpermissionstatus.Text == "Forwarded")
            {
                lblpermissionstatus.Text = rm.GetString("btn_Forwarded", ci);
            }
            else if (lblpermissionstatus.Text == "Pending")
            {
                lblpermissionstatus.Text = rm.GetString("btn_Pending", ci);
            }
            else if (lblpermissionstatus.Text == "Rejected")
            {
                lblpermissionstatus.Text = rm.GetString("btn_Reject", ci);
            }
        }
    }

    protected void gdPermissionSanctionView_PageIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // Runs after PageIndexChanging has rebound unsorted data, so a saved sort column is
            // reapplied to the cached table with the session's direction.
            if (ViewState["SortExpression"] != null)
            {
                string SortColumn = Convert.ToString(ViewState["SortExpression"]);
                string SortOrder = Convert.ToString(Session["SortOrder"]);
                SortGrid(SortColumn, SortOrder);
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    /// <summary>
    /// This function is for back button it will redirect to Transaction sanction page
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Page_Load has already run on this postback, so From_Date is the converted or
        // year-default date when it is passed to the dashboard.
        clearAllSession();
    // Non-dashboard visits return to the sanctions list for permissions; dashboard visits return
    // with the original LevelId from the query string, the date and the shift.
    if(Convert.ToString(Session["isDashBoard"])!="Yes")
        Response.Redirect("../Transactions/TA_UI_Transaction_Sanctions.aspx?Type=Permission");
    else
        Response.Redirect("../DashBoard.aspx?LevelId=" + Request.QueryString["LevelId"] + "&From_Date=" + From_Date + "&Shift=" + SelectedShift);
    }
    protected void gdPermissionSanctionView_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        // For each data row the resource manager and culture are rebuilt from the session language
        // before translating.
        if (e.RowType == GridViewRowType.Data)
        {
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new System.Resources.ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = System.Threading.Thread.CurrentThread.CurrentCulture;

            // Values come straight from the bound data fields; both time fields must be parseable
            // by DateTime.Parse.
            string AppDate = Convert.ToString(e.GetValue("Permission_AppliedDate"));
            string FormTime = Convert.ToString(e.GetValue("Permission_FromTime"));
            string ToTime = Convert.ToString(e.GetValue("Permission_ToTime"));
            string starttime = DateTime.Parse(ToTime).ToShortTimeString();
            string duration = DateTime.Parse(FormTime).ToString(Session["MDateFormat"].ToString()) + "&nbsp;" + DateTime.Parse(FormTime).ToString(Session["MTimeFormat"].ToString());
            // The fourth cell, the duration column, gets plain text with one non-breaking space
            // between date and time, unlike the three used in RowDataBound.
            e.Row.Cells[3].Text = duration + " To " + starttime;
            // A null column makes the lookup search the row's template cells for the status label.
            Label lblpermissionstatus = (Label)gdPermissionSanctionView.FindRowCellTemplateControl(e.VisibleIndex, null, "lblPermissionStatus");
            if (lblpermissionstatus.Text == "Approved")
            {
                lblpermissionstatus.Text = rm.GetString("btn_Approved", ci);
            }
            else if (lblpermissionstatus.Text == "Forwarded")
            {
                lblpermissionstatus.Text = rm.GetString("btn_Forwarded", ci);
            }
            else if (lblpermissionstatus.Text == "Pending")
            {
                lblpermissionstatus.Text = rm.GetString("btn_Pending", ci);
            }
            else if (lblpermissionstatus.Text == "Rejected")
            {
                lblpermissionstatus.Text = rm.GetString("btn_Reject", ci);
            }
        }
    }
}
