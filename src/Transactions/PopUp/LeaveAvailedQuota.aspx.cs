/*
 * Shows an employee's availed leave in a grid and keeps the loaded table in view state, so paging
 * and sorting can rebind without querying again. Page_Load first calls loadcss to set the text
 * direction and stylesheets for the session language. On the first request only, it loads the rows
 * for the EmployeeId in the query string. Sorting flips a direction kept in view state and saves
 * the sorted table back, so later paging keeps that order. Row binding adds up the day counts and
 * writes the sum into the footer.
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
using System.Reflection;
using System.Threading;
using System.Globalization;
using System.Text;
using System.Web.Services;

public partial class Transactions_PopUp_LeaveAvailedQuota : Base.BasePage
{
    /// <summary>
    /// Set only on the first request; on postbacks it stays empty, because a new page instance is
    /// built for each request.
    /// </summary>
    private string Employee_code_Id = string.Empty;
    LeaveApplicationEventData_Angler objLeaveApplication = new LeaveApplicationEventData_Angler();
    DataSet dsLeaveAvailed = new DataSet();
    /// <summary>
    /// Starts at zero on every request and adds up over the data rows of one DataBind. The footer
    /// is bound after the data rows, so it sees the sum. With paging, only the shown page's rows
    /// are bound, so the total covers that page.
    /// </summary>
    double dblTotalDays = 0.0;
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        loadcss();
        if (!IsPostBack)
        {
            // If EmployeeId is missing from the query string, ToString throws a
            // NullReferenceException.
            Employee_code_Id = Request.QueryString["EmployeeId"].ToString();
            LoadAvailedLeaveofEmployees(Employee_code_Id);
        }
    }

    /// <summary>
    /// Load the Availed Leave details
    /// </summary>
    public void LoadAvailedLeaveofEmployees(string EmployeeId)
    {
        dsLeaveAvailed = objLeaveApplication.LoadEmployeeLeaveAvailed(EmployeeId);
        grv_LeaveAvailed.DataSource = dsLeaveAvailed.Tables[0];
        // The table kept here is the only source for paging and sorting on postbacks.
        ViewState["LeaveAvailed"] = dsLeaveAvailed.Tables[0];
        grv_LeaveAvailed.DataBind();    
    }

    protected void grv_LeaveAvailed_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        DataTable dtLeaveAvailed = new DataTable();
        dtLeaveAvailed = ViewState["LeaveAvailed"] as DataTable;
        grv_LeaveAvailed.DataSource = dtLeaveAvailed;
        // PageIndex must be set before DataBind, or the grid redraws the old page.
        grv_LeaveAvailed.PageIndex = e.NewPageIndex;
        grv_LeaveAvailed.DataBind();
    }
  
    /// <summary>
    /// For Sort Direction
    /// </summary>
    public SortDirection gridviewsortdirection
    {
        get
        {
            // Defaults to Ascending, so the first sort click on any column gives DESC and the
            // second gives ASC. One direction is shared by all columns.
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

    /// <summary>
    /// for Sort Grid
    /// </summary>
    protected void grv_LeaveAvailed_Sorting(object sender, GridViewSortEventArgs e)
    {
        try
        {
          
            // If no table is in view state, nothing is sorted.
            if (ViewState["LeaveAvailed"] != null)
            {
                string sortexpression = e.SortExpression;
                if (gridviewsortdirection == SortDirection.Ascending)
                {
                    gridviewsortdirection = SortDirection.Descending;
                    this.sortgridview(sortexpression, "DESC");
                }
                else
                {
                    gridviewsortdirection = SortDirection.Ascending;
                    this.sortgridview(sortexpression, "ASC");
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Sorting of Grid
    /// </summary>
    public void sortgridview(string sortexpression, string direction)
    {
        DataTable dtleaveAvalied = new DataTable();
        dtleaveAvalied = ViewState["LeaveAvailed"] as DataTable;
        DataView dvaleaveAvalied = new DataView((DataTable)dtleaveAvalied);
        // Builds a sort string such as "FromDate DESC" from the column's sort expression.
        dvaleaveAvalied.Sort = sortexpression + " " + direction;
        // Saves the sorted copy so that later page changes and sorts start from this order.
        ViewState["LeaveAvailed"] = dvaleaveAvalied.ToTable();
        grv_LeaveAvailed.DataSource = dvaleaveAvalied;
        grv_LeaveAvailed.DataBind();
    }

    /// <summary>
    /// To Calculate the Total of Number of days
    /// </summary>
    protected void grv_LeaveAvailed_RowDataBound(object sender, GridViewRowEventArgs e)
    {
            
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lbl_NumberofDays = (Label)e.Row.FindControl("lbl_NumberofDays");
            if (lbl_NumberofDays != null)
            {
                if (lbl_NumberofDays.Text != "")
                {
                    dblTotalDays += Convert.ToDouble(lbl_NumberofDays.Text);
                }
            } 
        }
        if (e.Row.RowType == DataControlRowType.Footer)
        {
            // Assumes the footer template holds this label; without it, the next line throws.
            Label lblNumeberofDaysinYear = (Label)e.Row.FindControl("lblNumeberofDaysinYear");
            lblNumeberofDaysinYear.Text = dblTotalDays.ToString();
        }                           
      
    }

    private CultureInfo ci;
    private ResourceManager rm;
    /// <summary>
    /// for loding style sheet
    /// </summary>
    private void loadcss()
    {
        string strLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language value is used as the base name of a resource set in the
        // App_GlobalResources assembly.
        rm = new ResourceManager(strLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        // Sets the page's dir attribute from the resource's "Direction" string.
        htmlLeaveQuota.Attributes.Add("dir", rm.GetString("Direction", ci));
        // Only this exact value selects the right-to-left stylesheets; any other value, including
        // an empty one, selects the left-to-right set.
        if (strLanguage == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styleselect2.Href = "../plugins/select2/select2.min-rtl.css";
            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew-rtl.css";

        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
           styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styleselect2.Href = "../plugins/select2/select2.min.css";
            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew.css";     

        }
    }
}
