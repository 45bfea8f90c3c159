/*
 * Shows a read-only payroll preview for one month closure, identified by the MonthClose_Id query
 * string and filtered by employee id and name. Page_Load localizes all labels and grid headers for
 * the session language. It also checks view rights for menu 27 and redirects users who lack them.
 * btn_View_Click queries the rows and caches the first table in ViewState. Paging and sorting
 * rebind from that cache instead of querying again. The sort column is kept in ViewState and the
 * direction in Session, so PageIndexChanged can reapply the current sort after each page change.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Resources;
using System.Threading;
using BusinessAccessLayer.Base;
using BusinessAccessLayer.TA;
using System.Data;
using Common;
using Base;


public partial class Transactions_TA_UI_Transactions_MonthClosurePreview : BasePage
{
    protected override void Page_Load(Object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // Page checks and menu setup run only on the first request, not on postbacks.
        if (!Page.IsPostBack)
        {
            CheckPages(0);
            objClassCommon.menu("ExportTran","27");
        }
        string strCurrentSelectedValue = Convert.ToString(Session["Session_ActiveLanguage"]);
        // Rebuilt on every request from the session's language name, which serves as the resource
        // base name; LoadStrings and GetEmptyText both depend on it.
        objResourceManager = new ResourceManager(strCurrentSelectedValue, System.Reflection.Assembly.Load("App_GlobalResources"));
        objCultureInfo = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(objCultureInfo);
        UserRights();
        // A missing query value converts to 0; a non-numeric one throws FormatException.
        gintMonthClosureId = Convert.ToInt32(Request.QueryString["MonthClose_Id"]);
    }

    protected void btn_View_Click(object sender, EventArgs e)
    {
        DataSet dstPayroll = new DataSet();
        string strEmpName = string.Empty;
        string fromNo = string.Empty;
        string strEmpNumber= string.Empty;
        fromNo = txtEmployeeId.Text.Trim().ToString();
        // Single quotes are doubled and each space becomes %, so "Ann Lee" is passed as "Ann%Lee".
        strEmpName = txtEmployeeName.Text.Replace("'", "''");
        strEmpName = strEmpName.Replace(' ', '%');

        dstPayroll = objMonthClosure.SelectTempPayrollDetails(gintMonthClosureId,fromNo,strEmpName);
        grvPayrollProcessDetails.DataSource = dstPayroll;
        // The paging and sorting handlers read this cached table back, so they rely on View having
        // been clicked earlier.
        ViewState["DataPayroll"] = dstPayroll.Tables[0];
        grvPayrollProcessDetails.DataBind();
    }

    #region "gridView events"

    protected void grvPayrollProcessDetails_PageIndexChanging(Object sender, GridViewPageEventArgs e)
    {
        // The new page index is set before rebinding so the grid shows the requested page from the
        // unsorted cached table.
        grvPayrollProcessDetails.PageIndex = e.NewPageIndex;
        DataTable dt = new DataTable();
        DataView dv = new DataView();
        dt = (DataTable)ViewState["DataPayroll"];
        dv.Table = dt;
        grvPayrollProcessDetails.DataSource = dv;
        grvPayrollProcessDetails.DataBind();
    }

    protected void grvPayrollProcessDetails_PageIndexChanged(Object sender, EventArgs e)
    {
        try
        {
            // A sort is reapplied only after a column has been sorted; the direction is read from
            // Session without being toggled again.
            if (ViewState["SortExpression"] != null)
            {
                string sortExpression = Convert.ToString(ViewState["SortExpression"]);
                string sortDirection = Convert.ToString(Session["SortOrderPayroll"]);
                this.SortGrid(sortExpression, sortDirection);
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    protected void grvPayrollProcessDetails_Sorting(object sender, GridViewSortEventArgs e)
    {
        ViewState["SortExpression"] = e.SortExpression;
        // Toggle rule: empty becomes Asc, Asc becomes Desc, and anything else becomes Asc. Because
        // one Session key is shared, the direction flips on every sort click, even when the user
        // switches columns.
        if (Convert.ToString(Session["SortOrderPayroll"]) == string.Empty)
            Session["SortOrderPayroll"] = "Asc";
        else if (Convert.ToString(Session["SortOrderPayroll"]) == "Asc")
            Session["SortOrderPayroll"] = "Desc";
        else
            Session["SortOrderPayroll"] = "Asc";

        SortGrid(e.SortExpression, Convert.ToString(Session["SortOrderPayroll"]));
    }

    public void SortGrid(string SortColumn, string SortOrder)
    {
        DataTable dt = new DataTable();
        DataView dv = new DataView();
        dt = (DataTable)ViewState["DataPayroll"];
        dv.Table = dt;
        // DataView sort string, e.g. column ColA with order Desc gives "ColA Desc".
        dv.Sort = SortColumn + " " + SortOrder;
        grvPayrollProcessDetails.DataSource = dv;
        grvPayrollProcessDetails.DataBind();
    }
    #endregion
    
    //To Add Language

    private void LoadStrings(CultureInfo ci)
    {
        lblMonthClosure.Text = objResourceManager.GetString("UserGroups_MonthClosure", ci);
        lblEmployeeName.Text = objResourceManager.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = objResourceManager.GetString("email_EmployeeId", ci);
        // Two non-breaking spaces pad the localized caption.
        btn_View.Text = "&nbsp;&nbsp;" + objResourceManager.GetString("btn_View", ci);
        btnBack.Text = "&nbsp;&nbsp;" + objResourceManager.GetString("btn_Back", ci);

        // Indexes 0 to 13 must match the column order declared in the grid markup, or headers land
        // on the wrong columns.
        grvPayrollProcessDetails.Columns[0].HeaderText = objResourceManager.GetString("email_EmployeeId", ci);
        grvPayrollProcessDetails.Columns[1].HeaderText = objResourceManager.GetString("email_EmployeeName", ci);
        grvPayrollProcessDetails.Columns[2].HeaderText = objResourceManager.GetString("MonthClosure_HoursWorked", ci);
        grvPayrollProcessDetails.Columns[3].HeaderText = objResourceManager.GetString("NormalOT", ci);
        grvPayrollProcessDetails.Columns[4].HeaderText = objResourceManager.GetString("OTSanction_WeeklyoffOt", ci);
        grvPayrollProcessDetails.Columns[5].HeaderText = objResourceManager.GetString("OTSanction_HolidayOt", ci);
        grvPayrollProcessDetails.Columns[6].HeaderText = objResourceManager.GetString("MonthClosure_LateInHours", ci);
        grvPayrollProcessDetails.Columns[7].HeaderText = objResourceManager.GetString("MonthClosure_EarlyOutHours", ci);
        grvPayrollProcessDetails.Columns[8].HeaderText = objResourceManager.GetString("MonthClosure_PresentDays", ci);
        grvPayrollProcessDetails.Columns[9].HeaderText = objResourceManager.GetString("MonthClosure_LeaveDays", ci);
        grvPayrollProcessDetails.Columns[10].HeaderText = objResourceManager.GetString("Menu_Masters_Holidays", ci);
        grvPayrollProcessDetails.Columns[11].HeaderText = objResourceManager.GetString("MonthClosure_AbsentDays", ci);
        grvPayrollProcessDetails.Columns[12].HeaderText = objResourceManager.GetString("MonthClosure_LOPDays", ci);
        grvPayrollProcessDetails.Columns[13].HeaderText = objResourceManager.GetString("MonthClosurePermissionHours", ci);
    }
    //=========================
    //User Rights
    //=========================
    private void UserRights()
    {
        bool blnCanView = false;
        try
        {
            // Rights for menu 27 and the session's user group; an empty result, a null viewPrv or
            // any exception leaves blnCanView false.
            ds_Checkuser = objCheckUser.checkRights(27, Convert.ToInt32(Session["userGroup_Id"]), string.Empty);
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
            {
                blnCanView = true;
            }
        }
        catch
        {
        }
        if (!blnCanView)
        {
            // The redirect sits outside the try, so the empty catch cannot swallow it;
            // Response.Redirect(url) also ends the current response.
            Response.Redirect("TA_UI_Transactions_MonthClosure.aspx");
        }
    }

    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Transactions_MonthClosure.aspx");
    }

    //To Set Norecords to Gridview
    public void GetEmptyText(object sender, EventArgs e)
    {
        // Expects sender to be a Label and uses the culture captured in Page_Load.
        Label lbl = (Label)sender;
        lbl.Text = objResourceManager.GetString("Alert_Norecordsfound", objCultureInfo);
    }
    #region Variables

    private ResourceManager objResourceManager;
    private CultureInfo objCultureInfo;

    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    MonthClosureEventData objMonthClosure = new MonthClosureEventData();
    EmployeeEventData objEmployeeEventData = new EmployeeEventData();
    DataSet ds_Checkuser = new DataSet();

    /// <summary>
    /// Set from the query string on every request and not persisted between postbacks.
    /// </summary>
    int gintMonthClosureId = 0;
    cls_Common objClassCommon = new cls_Common();
    
    #endregion
}
