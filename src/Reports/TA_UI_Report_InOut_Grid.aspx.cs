/*
 * Shows an employee in/out report grid built from filters passed in the query string. On the first
 * request it fetches the data through GetReports, keeps the first result table in Session and
 * binds it to the grid. Sorting and paging later read that Session table back, sort it by the
 * field and order held in ViewState, and write the sorted copy back to Session. Row binding
 * replaces gender text with localized labels and reformats dates. The view button writes a script
 * that opens the report viewer in a new window with the same filters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessAccessLayer;
using Base;

public partial class Reports_TA_UI_Report_InOut_Grid : BasePage
{
    #region Declarations
    /// <summary>
    /// Rebuilt on every request from the session language in Page_Load. LoadStrings, GetEmptyText
    /// and RowDataBound read it together with ci, so both must be set before any of these run.
    /// </summary>
    private System.Resources.ResourceManager rm;
    private System.Globalization.CultureInfo ci;
    GetReports rptEmp = new GetReports();
    string EmpID = string.Empty;
    int shiftID = 0;
    string fromDate = string.Empty;
    string toDate = string.Empty;
    string Empname = string.Empty;
    int employeeCategory = 0;
    int employeeType = 0;
    string userGroupName = string.Empty;
    string gradeLevel = string.Empty;
    string strReportType = string.Empty;
    string ParentLevelid=string.Empty;
    string strSwipeCard = string.Empty;
    string Gender = string.Empty;
    string Designation = string.Empty;
    #endregion

    #region Page Load
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page load runs before any language or query string handling here.
        base.Page_Load(sender, e);

        //Language
        string _Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the session's active language string, looked up in the
        // App_GlobalResources assembly.
        rm = new System.Resources.ResourceManager(_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        // Runs only after rm and ci are assigned, because it reads both to set button, label and
        // grid header text.
        LoadStrings(ci);
        
        //Query String
        EmpID = Convert.ToString(Request.QueryString["empid"]);
        // Convert.ToInt32 turns a missing value into 0, but a value that is not a number throws a
        // FormatException.
        shiftID = Convert.ToInt32(Request.QueryString["shft"]);
        fromDate = Convert.ToString(Request.QueryString["dtFrom"]);
        toDate = Convert.ToString(Request.QueryString["dtTo"]);
        Empname = Convert.ToString(Request.QueryString["EmpName"]);
        ParentLevelid = Request.QueryString["ParentLevelId"].ToString();
        employeeCategory = Convert.ToInt32(Request.QueryString["EmpCategory"]);
        employeeType = Convert.ToInt32(Request.QueryString["EmpType"]);
        userGroupName = Convert.ToString(Request.QueryString["UserGroupName"]);
        gradeLevel = Convert.ToString(Request.QueryString["GradeLevel"]);
        strSwipeCard = Convert.ToString(Request.QueryString["SwipeCard"]);
        Gender = Convert.ToString(Request.QueryString["Gender"]);
        Designation = Convert.ToString(Request.QueryString["Designation"]);

        // Only the first request queries the report. Postbacks work from the Session table and the
        // grid's own state instead.
        if (!IsPostBack)
        {
            DataSet ds = new DataSet();
            // ParentLevelid and Designation arrive as strings and are converted to int here. A
            // missing EmpAutoID in Session becomes 0.
            ds = rptEmp.EmployeeInOutDetails(EmpID, fromDate, toDate, Empname, shiftID, employeeCategory, employeeType, userGroupName, gradeLevel, strSwipeCard, Convert.ToInt32(ParentLevelid),Convert.ToInt32(Designation), Gender, Convert.ToInt32(Session["EmpAutoID"]));
            
            // Only the first table of the result is kept. LoadEmployeeInOutGrid reads it back on
            // every later sort or page change.
            Session["EmployeeInOutData"] = ds.Tables[0];
            grvEmployeeInOut.DataSource = ds;
            grvEmployeeInOut.DataBind();
        }
    }
    #endregion

    #region Button Events
    protected void btn_View_Click(object sender, EventArgs e)
    {
        try
        {
            if (Page.IsValid)
            {
                string strScript = "";
                strScript = "<script language='javascript'>";
                // Text filters are URL-encoded, while the numeric shift, category and type values
                // are added as they are.
                strScript = strScript + "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=InOutReport&dtFrom=" + HttpUtility.UrlEncode(fromDate) + "&dtTo=" + HttpUtility.UrlEncode(toDate) + "" +
                                      "&empid=" + HttpUtility.UrlEncode(EmpID) + "&shft=" + shiftID + "" +
                                      "&EmpName=" + HttpUtility.UrlEncode(Empname) + "" +
                                      "&EmpCategory=" + employeeCategory +
                                      "&EmpType=" + employeeType + "&ParentLevelId=" + HttpUtility.UrlEncode(ParentLevelid) +
                                      "&UserGroupName=" + HttpUtility.UrlEncode(userGroupName) + "&GradeLevel=" + HttpUtility.UrlEncode(gradeLevel) + "&SwipeCard=" + HttpUtility.UrlEncode(strSwipeCard) + "','',"+
                                      "'left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                strScript = strScript + "</script>";
                // The script is written straight into the response, so the browser runs
                // window.open when it parses the page.
                Response.Write(strScript);
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    #endregion

    #region Load Language
    /// <summary>
    /// To Load language
    /// </summary>
    /// <param name="ci"></param>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
            //button text
            btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
            btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
            //label
            lblEmployeeInOut.Text = rm.GetString("Report_EmployeeInOut", ci);
            ////gridheader text

            grvEmployeeInOut.Columns[0].HeaderText = rm.GetString("email_EmployeeId", ci);
            grvEmployeeInOut.Columns[1].HeaderText = rm.GetString("email_EmployeeName", ci);
            grvEmployeeInOut.Columns[2].HeaderText = rm.GetString("EmployeeMaster_Designation", ci);
            grvEmployeeInOut.Columns[3].HeaderText = rm.GetString("LevelDetails_LevelName", ci);
            grvEmployeeInOut.Columns[4].HeaderText = rm.GetString("Reports_Date", ci);
            grvEmployeeInOut.Columns[5].HeaderText = rm.GetString("ManualTimeEntry_In_Time",ci);
            grvEmployeeInOut.Columns[6].HeaderText = rm.GetString("ManualTimeEntry_Out_Time",ci);
            grvEmployeeInOut.Columns[7].HeaderText = rm.GetString("EmployeeMaster_Gender", ci);

    }
    #endregion

    #region Grid Functions
    /// <summary>
    /// To Load The Employee In Out Grid
    /// </summary>
    protected void LoadEmployeeInOutGrid()
    {
        DataTable dataTableEmployeeInOutGrid = new DataTable();
        dataTableEmployeeInOutGrid = (DataTable)Session["EmployeeInOutData"];
        DataView dataViewEmployeeInOutGrid = new DataView(dataTableEmployeeInOutGrid);
        // Sort_Field and Sort_Order are always set together by the Sorting handler, for example
        // giving the sort string "Date Asc".
        if (this.ViewState["Sort_Field"] != null)
        {
            // Because the sorted table is saved back to Session, the next sort starts from the
            // data already in that order.
            dataViewEmployeeInOutGrid.Sort = this.ViewState["Sort_Field"].ToString() + " " +
                                     this.ViewState["Sort_Order"].ToString();
        }
        grvEmployeeInOut.DataSource = dataViewEmployeeInOutGrid; 
        grvEmployeeInOut.DataBind();

        //The sorted table is kept in the session so later paging and sorting work on the sorted data
        Session["EmployeeInOutData"] = dataViewEmployeeInOutGrid.ToTable();
    }
    public void GetEmptyText(object sender, EventArgs e)
    {
        // The sender is the label shown when the grid has no rows. Its text comes from the
        // localized resources.
        Label lblEmptyGrid = (Label)sender;
        lblEmptyGrid.Text = rm.GetString("Alert_Norecordsfound", ci);
    }
    protected void grvEmployeeInOut_Sorting(object sender, GridViewSortEventArgs e)
    {
        this.ViewState["Sort_Field"] = e.SortExpression;
        // Clicking a column toggles the order no matter which field was clicked last. For example,
        // the first click gives Asc, the second Desc and the third Asc.
        if (this.ViewState["Sort_Order"] == null)
            this.ViewState["Sort_Order"] = "Asc";
        else if (this.ViewState["Sort_Order"].ToString() == "Asc")
            this.ViewState["Sort_Order"] = "Desc";
        else
            this.ViewState["Sort_Order"] = "Asc";
        // Going back to the first page means a new sort always starts its display at the first
        // row.
        if (grvEmployeeInOut.PageCount > 0)
            grvEmployeeInOut.PageIndex = 0;
        LoadEmployeeInOutGrid();
    }
    protected void grvEmployeeInOut_PageIndexChanging(Object sender, GridViewPageEventArgs e)
    {
        // The grid is bound here with the old page index. The new index is then set and bound
        // again, so the requested page shows from the Session data.
        LoadEmployeeInOutGrid();
        grvEmployeeInOut.PageIndex = e.NewPageIndex;
        grvEmployeeInOut.DataBind();
    }
    protected void grvEmployeeInOut_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblGender = (Label)e.Row.FindControl("lblGender");

            // Only "Male" and "MALE" (or "Female" and "FEMALE") are matched after trimming. Any
            // other spelling, such as "male", is shown unchanged.
            if (lblGender.Text.Trim() == "Male" || lblGender.Text.Trim() == "MALE")
            {
                lblGender.Text= rm.GetString("rbtn_EmployeeMaster_Male", ci);
            }
            else if (lblGender.Text.Trim() == "Female" || lblGender.Text.Trim() == "FEMALE")
            {
                lblGender.Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);
            }

            Label lblDate = (Label)e.Row.FindControl("lblDate");

            if (lblDate.Text != "")
            {
                // The date is parsed using the current culture and then reformatted with the
                // session's MDateFormat pattern. Empty dates are skipped.
                lblDate.Text = Convert.ToDateTime(lblDate.Text.ToString()).ToString(Session["MDateFormat"].ToString());
            }
            
        }
    }
    #endregion
}
