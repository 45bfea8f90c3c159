/*
 * Shows one employee's leave balances in a popup. On the first load it reads the employee, year
 * setting and to-date from the query string, then fills two grids (leave quota and LOP leave) and
 * two labels (restricted holidays and comp-off days) from LeaveApplicationEventData. Localized
 * captions and the language-dependent stylesheets are set on every request. Each grid's table is
 * kept in Session, so paging and sorting on postback rebind from Session without querying again.
 * Both grids share one sort direction held in ViewState.
 */
using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Web.UI.WebControls;

public partial class Transactions_PopUp_EmployeeLeaveQuota : Base.BasePage
{
    /// <summary>
    /// Built from the Session language name on each request, and rebuilt inside loadcss.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    /// <summary>
    /// Assigned only on the first load and stays 0 on postbacks, where only the paging and sorting
    /// handlers use data, and they read Session.
    /// </summary>
    private int EmployeeId;
    private LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    private cls_Common objClassCommon = new cls_Common();
    /// <summary>
    /// Set by LoadLeaves and read by the other three loaders, so LoadLeaves must run before them.
    /// </summary>
    private int intYearSettingId = 0;
    private string strToDate = string.Empty;

    /// <summary>
    /// Starts as Ascending on first read. Because both grids share it, sorting one grid changes
    /// which direction the other grid's next sort takes.
    /// </summary>
    public SortDirection gridviewsortdirection
    {
        get
        {
            if (ViewState["sortdirection"] == null)
            {
                ViewState["sortdirection"] = SortDirection.Ascending;
            }
            return (SortDirection)ViewState["sortdirection"];
        }
        set
        {
            ViewState["sortdirection"] = value;
        }
    }

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The captions and stylesheets are set before the IsPostBack check, so they are present on
        // postbacks as well.
        string activeLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(activeLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        loadcss();
        if (!IsPostBack)
        {
            EmployeeId = Convert.ToInt32(Request.QueryString["EmpId"]);
            // An individual user applies for their own employee only: another employee's balances are not shown.
            if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin" && Convert.ToString(Session["IndividualUsers"]) == "True" && EmployeeId != Convert.ToInt32(Session["EmpAutoId"]))
            {
                // Returning here skips every loader, so the grids and labels keep their markup
                // contents.
                return;
            }
            string dateFormat = Session["MDateFormat"].ToString();
            // If the converted date is not empty, it is reparsed with the current culture and
            // reformatted as a short date; a value DateTime.Parse cannot read throws.
            strToDate = objClassCommon.DateConvertion(dateFormat, Convert.ToString(Request.QueryString["ToDate"]));
            if (strToDate != string.Empty)
            {
                strToDate = DateTime.Parse(strToDate).ToShortDateString();
            }
            // Order matters: LoadLeaves sets intYearSettingId, which the following calls pass to
            // their queries.
            LoadLeaves();
            LoadLOPLeaves();
            LoadRestrictedHolidays();
            LoadCompOffDays();
        }
    }

    private void LoadStrings(CultureInfo ci)
    {
        lblLeave.Text = rm.GetString("MonthClosure_LeaveDays", ci);
        grvLeaveQuota.Columns[0].HeaderText = rm.GetString("lbl_leavetype", ci);
        grvLeaveQuota.Columns[1].HeaderText = rm.GetString("LeaveSanction_NumberOfDays", ci);
        lblLOPLeave.Text = rm.GetString("Caption_LOPLeaveDays", ci);
        grvLOPLeave.Columns[0].HeaderText = rm.GetString("lbl_leavetype", ci);
        grvLOPLeave.Columns[1].HeaderText = rm.GetString("LeaveSanction_NumberOfDays", ci);
        lblRestrictedHoliday.Text = rm.GetString("Holiday_RestrictedHoliday", ci);
        lblCompOff.Text = rm.GetString("Caption_CompOffDays", ci);
        lblbalance.Text = rm.GetString("lbl_BalanceLeaveDetails", ci);
        lblOtherDetails.Text = rm.GetString("lbl_Otherdetails", ci);
    }

    public void LoadLeaves()
    {
        // A missing or empty ApplicationYearsetting leaves intYearSettingId at 0 and the quota
        // grid unbound; a non-numeric value makes Convert.ToInt32 throw.
        if (Request.QueryString["ApplicationYearsetting"] != string.Empty && Request.QueryString["ApplicationYearsetting"] != null)
        {
            intYearSettingId = Convert.ToInt32(Request.QueryString["ApplicationYearsetting"].ToString());
        }
        if (intYearSettingId != 0)
        {
            DataSet dsLeaves = objLeaveApplicationEventData.GetRemainingNumberOfLeavesForLeaveApplication(EmployeeId, -1, intYearSettingId);
            // Only the first table is used. When it has no rows, the grid is not bound and
            // Session["grvLeaveQuota"] keeps whatever it held before.
            if (dsLeaves.Tables.Count > 0 && dsLeaves.Tables[0].Rows.Count > 0)
            {
                grvLeaveQuota.DataSource = dsLeaves.Tables[0];
                Session["grvLeaveQuota"] = dsLeaves.Tables[0];
                grvLeaveQuota.DataBind();
            }
        }
    }

    public void LoadLOPLeaves()
    {
        // Passes the current time as both date arguments, plus the year setting from LoadLeaves,
        // which may still be 0.
        DataSet dsLOP = objLeaveApplicationEventData.GetRemainingNoOfLOP(EmployeeId, -1, DateTime.Now.ToString(), DateTime.Now.ToString(), intYearSettingId);
        if (dsLOP.Tables.Count > 0 && dsLOP.Tables[0].Rows.Count > 0)
        {
            grvLOPLeave.DataSource = dsLOP.Tables[0];
            Session["grvLOPLeave"] = dsLOP.Tables[0];
            grvLOPLeave.DataBind();
        }
    }

    public void LoadRestrictedHolidays()
    {
        DataSet dsHolidays = objLeaveApplicationEventData.GetNumberOfHolidaysTaken(EmployeeId, -1, intYearSettingId);
        if (dsHolidays.Tables.Count > 0 && dsHolidays.Tables[0].Rows.Count > 0)
        {
            // Only the first row's NumberOfDays is shown; with no rows the label keeps its markup
            // text.
            lblRestrictedHolidayData.Text = dsHolidays.Tables[0].Rows[0]["NumberOfDays"].ToString();
        }
    }

    public void LoadCompOffDays()
    {
        DataSet dsCompOff = objLeaveApplicationEventData.GetCompOffDays(EmployeeId, intYearSettingId, strToDate);
        if (dsCompOff.Tables.Count > 0 && dsCompOff.Tables[0].Rows.Count > 0)
        {
            // Only the first row's CompOffDays is shown; with no rows the label is left unchanged.
            lblCompensationOffData.Text = dsCompOff.Tables[0].Rows[0]["CompOffDays"].ToString();
        }
    }

    protected void grvLeaveQuota_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Rebinds from the Session copy, which holds the sorted order if the grid was sorted; if
        // the entry is missing, the grid binds to null and shows no rows.
        DataTable dtLeaves = (DataTable)Session["grvLeaveQuota"];
        grvLeaveQuota.DataSource = dtLeaves;
        grvLeaveQuota.PageIndex = e.NewPageIndex;
        grvLeaveQuota.DataBind();
    }

    protected void grvLeaveQuota_Sorting(object sender, GridViewSortEventArgs e)
    {
        try
        {
            if (Session["grvLeaveQuota"] != null)
            {
                string sortExpression = e.SortExpression;
                // Toggles before sorting, so the first sort after load goes DESC (the default is
                // Ascending), the next goes ASC, and so on.
                if (gridviewsortdirection == SortDirection.Ascending)
                {
                    gridviewsortdirection = SortDirection.Descending;
                    sortgridview(sortExpression, "DESC");
                }
                else
                {
                    gridviewsortdirection = SortDirection.Ascending;
                    sortgridview(sortExpression, "ASC");
                }
            }
        }
        catch (Exception)
        {
        }
    }

    protected void grvLOPLeave_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        DataTable dtLOP = (DataTable)Session["grvLOPLeave"];
        grvLOPLeave.DataSource = dtLOP;
        grvLOPLeave.PageIndex = e.NewPageIndex;
        grvLOPLeave.DataBind();
    }

    protected void grvLOPLeave_Sorting(object sender, GridViewSortEventArgs e)
    {
        try
        {
            if (Session["grvLOPLeave"] != null)
            {
                // Same toggle as the quota grid, using the shared direction property.
                string sortExpression = e.SortExpression;
                if (gridviewsortdirection == SortDirection.Ascending)
                {
                    gridviewsortdirection = SortDirection.Descending;
                    sortgridview1(sortExpression, "DESC");
                }
                else
                {
                    gridviewsortdirection = SortDirection.Ascending;
                    sortgridview1(sortExpression, "ASC");
                }
            }
        }
        catch (Exception)
        {
        }
    }

    public void sortgridview(string sortexpression, string direction)
    {
        DataTable dtLeaves = Session["grvLeaveQuota"] as DataTable;
        DataView dvLeaves = new DataView(dtLeaves);
        // The DataView sort string is the column expression, a space and the direction, e.g.
        // expression X with DESC gives "X DESC".
        dvLeaves.Sort = sortexpression + " " + direction;
        // Stores a sorted copy back into Session so later page changes keep the sorted order.
        Session["grvLeaveQuota"] = dvLeaves.ToTable();
        grvLeaveQuota.DataSource = dvLeaves;
        grvLeaveQuota.DataBind();
    }

    public void sortgridview1(string sortexpression, string direction)
    {
        DataTable dtLOP = Session["grvLOPLeave"] as DataTable;
        DataView dvLOP = new DataView(dtLOP);
        // Same sort string construction as sortgridview, applied to the LOP table.
        dvLOP.Sort = sortexpression + " " + direction;
        // Saves the sorted copy so LOP paging rebinds in sorted order.
        Session["grvLOPLeave"] = dvLOP.ToTable();
        grvLOPLeave.DataSource = dvLOP;
        grvLOPLeave.DataBind();
    }

    private void loadcss()
    {
        string activeLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(activeLanguage, Assembly.Load("App_GlobalResources"));
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // Sets the page's dir attribute from the "Direction" resource string of the active
        // language.
        htmlEmpLeavePop.Attributes.Add("dir", rm.GetString("Direction", culture));
        // Only the exact name "Resources.Resource_AR" selects the right-to-left stylesheets; every
        // other language gets the left-to-right set, and fonts.css is the same in both branches.
        if (activeLanguage == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
    }
}
