/*
 * Shows a read-only, pageable and sortable grid of manual time entry sanction records, filtered by
 * a level, status and date range taken from the query string. Each request checks view rights,
 * localizes the labels, reads the filters and maps placeholder values to null. It also fills any
 * empty date from the active year settings, then queries and binds. The fetched table is kept in
 * ViewState so that sorting can reorder it without a new query. The sort direction lives in
 * Session and flips on each sort click.
 */
using System;
using System.Data;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Security.Cryptography;
using System.Web.UI.WebControls;

public class Transactions_TA_UI_Transactions_ManualTimeEntrySanctionView : Base.BasePage
{
    #region Variable Declaration

    protected Label lbl_Header;
    protected GridView gdManualEntrySanctionView;
    protected Button btnBack;

    Cls_CheckUser objCheckUser = new Cls_CheckUser();

    ManualEntryEventData objManualEntryEventData = new ManualEntryEventData();

    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();

    YearSettingsEventData objYearSettingsEventData = new YearSettingsEventData();


    /// <summary>
    /// Set in Page_Load and read later by LoadStrings and GetEmptyText, so both depend on Page_Load
    /// having run first.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;

    DataTable dtManualEntrySanctionView = new DataTable();

    cls_Common objcls_Common = new cls_Common();

    Rpt_Common rptcommon = new Rpt_Common();

    DataSet dsYearSetting = new DataSet();
    /// <summary>
    /// Reused for both the start and end month numbers; it holds the end month once Page_Load
    /// finishes.
    /// </summary>
    int vmonthValue;
    string startDate;
    string endDate;
    DataSet ds_Checkuser = new DataSet();

    string gstrDateFormat;
    string LevelId;
    string Status;
    /// <summary>
    /// Holds the raw query value first, then the converted date, then the year-setting default when
    /// the value was empty.
    /// </summary>
    string From_Date;
    string To_Date;
    string StartMonth;
    string EndMonth;
    string StartYear;
    string EndYear;
    #endregion

    #region "Base Class Procedures"

    //************Base Class Procedures**************

    /// <summary>
    /// Page Loaded event used to 
    /// load the rights of the user, read the query string values,
    /// fill data grid
    /// </summary>
    protected override void Page_Load(Object sender, EventArgs e)
    {
        // Page_Load has no IsPostBack check, so the rights check, filter parsing and grid query
        // run again on every postback before any control event.
        base.Page_Load(sender, e);
        #region Language
        // Get Language for Resource Manager
        String strVal = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strVal, System.Reflection.Assembly.Load("App_GlobalResources"));
        // Current Locale
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        #endregion

        UserRights();
        // ToString on a missing query key throws, so the caller must always supply LevelId,
        // Status, From_Date and To_Date.
        LevelId = Request.QueryString["LevelId"].ToString();
        // The level is replaced by whatever getNodes returns for it under the session's level
        // rights; the "0" test below is made on that result.
        LevelId = rptcommon.getNodes(Convert.ToInt16(LevelId), Convert.ToString(Session["LevelRights"]));
        Status = Request.QueryString["Status"].ToString();
        gstrDateFormat = Session["MDateFormat"].ToString();
        From_Date = Request.QueryString["From_Date"].ToString();
        To_Date = Request.QueryString["To_Date"].ToString();
        if (From_Date != string.Empty)
        {
            From_Date = objcls_Common.DateConvertion(gstrDateFormat, From_Date);
        }
        if (To_Date != string.Empty)
        {
            To_Date = objcls_Common.DateConvertion(gstrDateFormat, To_Date);
        }
        dsYearSetting = objYearSettingsEventData.GetActiveYearSettings();
        // With no active year setting the method returns here, so the grid is never bound and the
        // date defaults are never computed.
        if (dsYearSetting.Tables[0].Rows.Count <= 0)
        {
            return;
        }

        StartMonth = dsYearSetting.Tables[0].Rows[0]["StartMonth"].ToString();
        StartYear = dsYearSetting.Tables[0].Rows[0]["StartYear"].ToString();
        vmonthValue = MonthValue(StartMonth);
        // Month-first text; a start month of April with start year 2024 gives "4/1/2024", which
        // the invariant-culture parse later reads as 1 April.
        startDate = vmonthValue.ToString() + "/1/" + StartYear;


        EndMonth = dsYearSetting.Tables[0].Rows[0]["EndMonth"].ToString();
        EndYear = dsYearSetting.Tables[0].Rows[0]["EndYear"].ToString();
        vmonthValue = MonthValue(EndMonth);
        // The day is the month's last; with an end month of June and year 2024 this gives
        // "6/30/2024".
        endDate = vmonthValue.ToString() + "/" + DateTime.DaysInMonth(Convert.ToInt32(EndYear), vmonthValue) + "/" + EndYear;

        // A level of "0", the status placeholder and "All" all become null, which is how this page
        // asks the data calls for no filter on that field.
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
            Status = null;
        }
        if (From_Date == string.Empty)
        {

            // An empty date falls back to the first day of the active year's start month or the
            // last day of its end month.
            From_Date = startDate;

        }
        if (To_Date == string.Empty)
        {

            To_Date = endDate;

        }
        BindManualEntrySanctionDetails();
    }

    #endregion

    #region "Methods"
    //****************************Methods********************************

    public void BindManualEntrySanctionDetails()
    {
        // As the approval popup lists them (194), for the level, status and dates of the page load (month first, or yyyy-MM-dd
        // when typed), without its employee filters. The table is kept for sorting.
        DateTime fromDate = DateTime.Parse(From_Date, CultureInfo.InvariantCulture), toDate = DateTime.Parse(To_Date, CultureInfo.InvariantCulture);
        // Only the SuperAdmin group or the special-rights flag takes the first call, which
        // receives the dates as yyyy-MM-dd strings; the other call gets DateTime values.
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            dtManualEntrySanctionView = objManualEntryEventData.GetManualEntrySanctionDetailsForSuperAdmin(Convert.ToInt32(Session["EmpAutoId"]), LevelId, Status, "", "", 0, 0, fromDate.ToString("yyyy-MM-dd"), toDate.ToString("yyyy-MM-dd"), "", Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]));
        }
        else
        {
            dtManualEntrySanctionView = objManualEntryEventData.GetManualEntrySanctionDetails(Convert.ToInt32(Session["EmpAutoId"]), LevelId, Status, "", "", 0, 0, fromDate, toDate, "", Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]));
        }
        // Sorting reads this saved copy instead of querying again.
        ViewState["DataManualEntrySanction"] = dtManualEntrySanctionView;
        gdManualEntrySanctionView.DataSource = dtManualEntrySanctionView;
        gdManualEntrySanctionView.DataBind();
    }



    /// <summary>
    /// Matches exact English month names only, case-sensitive; any other text, including "january"
    /// or "Jan", returns 0.
    /// </summary>
    public int MonthValue(string monthName)
    {
        if (monthName == "January")
            return 1;
        else if (monthName == "February")
            return 2;
        else if (monthName == "March")
            return 3;
        else if (monthName == "April")
            return 4;
        else if (monthName == "May")
            return 5;
        else if (monthName == "June")
            return 6;
        else if (monthName == "July")
            return 7;
        else if (monthName == "August")
            return 8;
        else if (monthName == "September")
            return 9;
        else if (monthName == "October")
            return 10;
        else if (monthName == "November")
            return 11;
        else if (monthName == "December")
            return 12;
        else
            return 0;

    }
    #endregion

    #region "Control Events"
    /// <summary>
    ///  buttonback click
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Transactions_ManualTimeEntrySanction.aspx");
    }

    #endregion

    #region Userdefined Functions
    //***************** User Defined Functions*********************

    /// <summary>
    /// LoadStrings
    /// To Reload all TextMessage From Resources
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        // The column indexes 0 to 4 must match the grid's column order, and the grid must have at
        // least five columns or this throws.
        lbl_Header.Text = rm.GetString("UserGroups_ManualTimeEntrySanction", ci);

        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        gdManualEntrySanctionView.Columns[0].HeaderText = rm.GetString("email_EmployeeName", ci);
        gdManualEntrySanctionView.Columns[1].HeaderText = rm.GetString("ManualTimeEntry_ManualTimeEntryDate", ci);
        gdManualEntrySanctionView.Columns[2].HeaderText = rm.GetString("ManualTimeEntrySanction_InEntry", ci);
        gdManualEntrySanctionView.Columns[3].HeaderText = rm.GetString("ManualTimeEntrySanction_OutEntry", ci);
        gdManualEntrySanctionView.Columns[4].HeaderText = rm.GetString("email_Status", ci);
    }

    /// <summary>
    /// UserRights
    /// to check Rights
    /// </summary>
    private void UserRights()
    {
        //--for checing previlages
        ds_Checkuser = objCheckUser.checkRights(98, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");

        // Without a view privilege row for form 98 and the session's user group, the user is sent
        // away; Response.Redirect ends the response, so the rest of Page_Load does not run.
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }


    #endregion

    #region "Grid Events"
    //***************** Grid Events *********************

    protected void gdManualEntrySanctionView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Rebinding here shows the new page unsorted; PageIndexChanged then reapplies any saved
        // sort.
        gdManualEntrySanctionView.PageIndex = e.NewPageIndex;
        BindManualEntrySanctionDetails();
    }


    protected void gdManualEntrySanctionView_Sorting(object sender, GridViewSortEventArgs e)
    {
        ViewState["SortExpression"] = e.SortExpression;
        // Sort order cycles empty to Asc, Asc to Desc, then Desc to Asc. The value is kept per
        // session, not per column, so clicking a new column continues from the last direction.
        if (Convert.ToString(Session["SortOrderManualEntrySanction"]) == string.Empty)
        {
            Session["SortOrderManualEntrySanction"] = "Asc";
        }
        else if (Convert.ToString(Session["SortOrderManualEntrySanction"]) == "Asc")
        {
            Session["SortOrderManualEntrySanction"] = "Desc";
        }
        else
        {
            Session["SortOrderManualEntrySanction"] = "Asc";
        }
        SortGrid(e.SortExpression, Convert.ToString(Session["SortOrderManualEntrySanction"]));
    }




    public void SortGrid(string SortColumn, string SortOrder)
    {
        DataTable dt = new DataTable();
        DataView dataview = new DataView();
        dt = (DataTable)ViewState["DataManualEntrySanction"];
        dataview.Table = dt;
        // Builds a DataView sort string such as "ColumnName Desc"; the expression must name a
        // column of the saved table or setting Sort throws.
        dataview.Sort = SortColumn + " " + SortOrder;

        gdManualEntrySanctionView.DataSource = dataview;
        gdManualEntrySanctionView.DataBind();

    }

    protected void gdManualEntrySanctionView_PageIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // Sort is reapplied only after at least one header click in this page's ViewState;
            // otherwise the rebind from PageIndexChanging stands.
            if (ViewState["SortExpression"] != null)
            {
                String sortExpression = Convert.ToString(ViewState["SortExpression"]);
                String sortDirection = Convert.ToString(Session["SortOrderManualEntrySanction"]);
                SortGrid(sortExpression, sortDirection);

            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }


    public void GetEmptyText(object sender, EventArgs e)
    {
        // The sender is cast directly, so this handler must be attached only to a Label.
        Label lbl = (Label)sender;
        lbl.Text = rm.GetString("Alert_Norecordsfound", ci);
    }
    #endregion
    
    
}
