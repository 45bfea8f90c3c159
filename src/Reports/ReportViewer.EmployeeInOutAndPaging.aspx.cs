/*
 * Builds the monthly attendance grid behind the "Form 25 Report" and hands it to a Crystal Reports
 * viewer. LoadEmployeeInOutReport reads month, year, employee and filter values from the query
 * string and looks up the working-day count and organisation level. It then queries the matching
 * employees and, for each one, that employee's daily attendance, turning the daily rows into one
 * grid row with Day1 to Day31 columns. The header table, grid and report path are left in
 * page-level fields for binding, and the organisation header goes into Session. The paging buttons
 * move the viewer, and page unload closes the report document.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using CrystalDecisions.CrystalReports.Engine;
using System.Data.SqlClient;
using System.Text;
using CrystalDecisions.Shared;
using System.Resources;
using CrystalDecisions.Web;


public partial class Reports_ReportViewer : System.Web.UI.Page
{
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// The report document is created for each request, and Page_Unload closes and disposes it.
    /// </summary>
    private ReportDocument rptDoc = new ReportDocument();
    GetReports rptEmp = new GetReports();
    HeaderInformation hdrTable = new HeaderInformation();
    Rpt_Common rptcommon = new Rpt_Common();
    EmailConfiguration objEmailConfiguration = new EmailConfiguration();
    CrystalReportViewer rptview = new CrystalReportViewer();

    #region integer variables

    /// <summary>
    /// Page-level state shared by the page's report-building code; LoadEmployeeInOutReport reads
    /// Level and strSwipeCard from this group as query filters.
    /// </summary>
    int shft = 0;
    int absentType = 0;
    int EmployeeCategory = 0;
    int EmployeeType = 0;
    int ProcessType = 0;

    #endregion

    #region string variables

    string Level = string.Empty;
    string employeeName = string.Empty;
    string empName = string.Empty;
    string empId = string.Empty;
    int ParentLevelid = 0;

    string strSwipOpt = "";
    string strSwipeCard = "";
    string strMaxDeviationHrs = string.Empty;
    string strPunchType = string.Empty;
    string Gender = string.Empty;
    string ReportType = string.Empty;
    string TotalDays = string.Empty;
    string OverTimeReportType = string.Empty;
    string LeaveReportType = string.Empty;
    string SanctionType = string.Empty;
    string SummaryOrDetail = string.Empty;
    string strReportType = string.Empty;

    #endregion

    #region boolean variables

    /// <summary>
    /// Stays true unless LoadEmployeeInOutReport finds no employee rows, when it is set to false
    /// and no report source is assigned.
    /// </summary>
    bool blnCheckDataExits = true;

    #endregion

    #region object variables

    DataSet dsEmp = new DataSet();
    DataSet dsOverTimewithAmount = new DataSet();

    int MonthlydataLoading = 0;
    string punchTypeValue = "All";

    DataTable dtDate = new DataTable();

    string Dashboard = "";

    string Filters = string.Empty;
    string strEmpAutoId = "0";
    string strLeavePlanned = string.Empty;
    string strLeaveWI = string.Empty;
    string strLeaveWOI = string.Empty;
    int chkunplan = 0;
    string MinExceptkHours = "";

    #endregion


    public void LoadEmployeeInOutReport()
    {
         string empCategory = string.Empty;
         string empType = string.Empty;
        int totalDays = 0;
        DataSet dstwork = new DataSet();
        // The total defaults to 0 when the lookup returns no table, no row or a null
        // TotalWokingDays value.
        dstwork = rptEmp.SelectTotalWorkingDays(Convert.ToString(Request.QueryString["dtMonth"]), Convert.ToString(Request.QueryString["dtYear"]));
        if (dstwork != null && dstwork.Tables.Count > 0
        && dstwork.Tables[0].Rows.Count > 0
        && dstwork.Tables[0].Rows[0]["TotalWokingDays"] != DBNull.Value)
        {
            totalDays = Convert.ToInt32(dstwork.Tables[0].Rows[0]["TotalWokingDays"]);

        }

        DataTable dtReportgHdr = new DataTable();

        DataTable Hdr = new DataTable();
        // The single header row below carries the report's title block. Its Address2 column holds
        // the working-day total, FromDate holds the year and ToDate holds the "mon" query value.
        Hdr = hdrTable.CreateHeader();
        Hdr.TableName = "Header";
        DataRow dr = Hdr.NewRow();
        // Link is 1 here, matching the Link column of 1 that is added to every grid row before
        // binding.
        dr["Link"] = 1;
        dr["Hdr1"] = "";
        dr["Hdr2"] = "";
        dr["Address1"] = "";
        dr["Address2"] = totalDays;
        dr["ReportName"] = "Form 25 Report";


        dr["FromDate"] = Convert.ToString(Request.QueryString["dtYear"]);
        dr["ToDate"] = Convert.ToString(Request.QueryString["mon"]);
        Hdr.Rows.Add(dr);


        #region "Filter"

        string Filter = "";
        string filter = "";
        string filterValue = "";
        string filterWith = "";

        filterValue = Convert.ToString(Request.QueryString["EmpName"]);
        filterWith = Convert.ToString(Request.QueryString["empid"]);

        // "-Select-" or an empty value means no category filter, so an empty string is passed to
        // the queries. EmpType below follows the same rule.
        if (Convert.ToString(Request.QueryString["EmpCategory"]) != "-Select-" && Convert.ToString(Request.QueryString["EmpCategory"]) != "")
        {

            empCategory = Convert.ToString(Request.QueryString["EmpCategory"]);
        }
        else
        {
            empCategory = string.Empty;
        }

        if (Convert.ToString(Request.QueryString["EmpType"]) != "-Select-" && Convert.ToString(Request.QueryString["EmpType"]) != "")
        {

            empType = Convert.ToString(Request.QueryString["EmpType"]);
        }
        else
        {
            empType = string.Empty;
        }

        #endregion

        DataSet dsOrgReportHeader = new DataSet();
        int mon = 1;


        // Single quotes are doubled so the name can sit inside a quoted SQL string literal.
        string strEmployeeName = (Convert.ToString(Request.QueryString["EmpName"]).Replace("'", "''"));
        string month = Convert.ToString(Request.QueryString["dtMonth"]);
        string year = Convert.ToString(Request.QueryString["dtYear"]);
        // Convert.ToInt16 gives 0 for a missing value, which selects the fallback to the minimum
        // level below. A value outside the Int16 range throws OverflowException.
        int levelId = Convert.ToInt16(Request.QueryString["ParentLevelId"]);
        Session["parentLevelId"] = null;
        DataSet dsOrgLevelName;
        if (levelId == 0)
        {

            dsOrgLevelName = new DataSet();
            dsOrgLevelName = rptEmp.getMinLevel();
            if (dsOrgLevelName.Tables[0].Rows.Count > 0)
            {
                if (dsOrgLevelName.Tables[0].Rows[0]["minID"] != DBNull.Value)
                {
                    levelId = Convert.ToInt16(dsOrgLevelName.Tables[0].Rows[0]["minID"]);
                }
            }
        }
        int nextLevelIDName = 0;
        org_levelsEventData objorglevel = new org_levelsEventData();
        // The level is loaded into the org-level object first, so the following GetOrgParentLevels
        // call returns parents of that level. The first row's levelID is used for the header.
        objorglevel.GetOrgParentLevels_FromID(levelId);
        DataSet dsOrgParent = new DataSet();
        dsOrgParent = objorglevel.GetOrgParentLevels();
        if (dsOrgParent.Tables[0].Rows.Count > 0)
        {
            nextLevelIDName = Convert.ToInt16(dsOrgParent.Tables[0].Rows[0]["levelID"]);
        }
        DataSet dsheader = new DataSet();
        DataTable reportHeader = new DataTable();


        // The header is fetched only when the ParentLevelid field is nonzero. Otherwise an empty
        // table is stored, so Session["reportHeader"] is always replaced on each load.
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            reportHeader = rptEmp.getHeader(nextLevelIDName);
            Session["reportHeader"] = reportHeader;
        }
        else
        {
            Session["reportHeader"] = reportHeader;
        }
        Session["parentLevelId"] = null;


        // Grid schema: identity columns, summary counts, TotalOT and then Day1 to Day31. All
        // columns are untyped strings, so the summary values are stored as text.
        DataTable dtInOut = new DataTable();

        string dateValue = "";
        DataColumn dcName = new DataColumn();
        dcName.ColumnName = "Name";
        dtInOut.Columns.Add(dcName);
        DataColumn dcFName = new DataColumn();
        dcFName.ColumnName = "FatherName";
        dtInOut.Columns.Add(dcFName);
        DataColumn dcDesignation = new DataColumn();
        dcDesignation.ColumnName = "Designation";
        dtInOut.Columns.Add(dcDesignation);
        DataColumn dcEmp = new DataColumn();
        dcEmp.ColumnName = "Employee_Code_Id";
        dtInOut.Columns.Add(dcEmp);
        DataColumn dcPresent = new DataColumn();
        dcPresent.ColumnName = "Present";
        dtInOut.Columns.Add(dcPresent);
        DataColumn dcAbsent = new DataColumn();
        dcAbsent.ColumnName = "Absent";
        dtInOut.Columns.Add(dcAbsent);
        DataColumn dcLeave = new DataColumn();
        dcLeave.ColumnName = "Leave";
        dtInOut.Columns.Add(dcLeave);
        DataColumn dcHoliday = new DataColumn();
        dcHoliday.ColumnName = "Holiday";
        dtInOut.Columns.Add(dcHoliday);

        DataColumn dcTotalOT = new DataColumn();
        dcTotalOT.ColumnName = "TotalOT";
        dtInOut.Columns.Add(dcTotalOT);

        int i = 1;

        while (i <= 31)
        {

            DataColumn dc = new DataColumn();
            dc.ColumnName = "Day" + i;
            dtInOut.Columns.Add(dc);
            i++;

        }

        DataSet dsInOutEmployee = new DataSet();
        // Returns the employees that match the filters. Each employee is then queried one at a
        // time below, so a month with N employees makes N further database calls.
        dsInOutEmployee = rptEmp.SelectInOutEmployee(month, year, filterWith, strEmployeeName, Level, empCategory, empType, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strSwipeCard);

        if (dsInOutEmployee.Tables[0].Rows.Count > 0)
        {
            for (int g = 0; g < dsInOutEmployee.Tables[0].Rows.Count; g++)
            {


                DataSet dsInOut = new DataSet();

                DataRow dr1 = dtInOut.NewRow();

                // Table 1 of the result is read as the summary counts and Table 0 as one row per
                // attendance date.
                dsInOut = rptEmp.SelectInOut(month, year, Convert.ToString(dsInOutEmployee.Tables[0].Rows[g]["Employee_code_id"]), strEmployeeName, Level, empCategory, empType);
              
                if (dsInOut.Tables.Count > 0)
                {

                    if (dsInOut.Tables[1] != null)
                    {
                        if (dsInOut.Tables[1].Rows.Count > 0)
                        {
                            // Each null summary value becomes 0, so the report never shows a blank
                            // count for an employee that has a summary row.
                            if (dsInOut.Tables[1].Rows[0]["Present"] != DBNull.Value)
                            {
                                dr1["Present"] = Convert.ToString(dsInOut.Tables[1].Rows[0]["Present"]);
                            }
                            else
                            {
                                dr1["Present"] = 0;
                            }
                            if (dsInOut.Tables[1].Rows[0]["Absent"] != DBNull.Value)
                            {
                                dr1["Absent"] = Convert.ToString(dsInOut.Tables[1].Rows[0]["Absent"]);
                            }
                            else
                            {
                                dr1["Absent"] = 0;
                            }
                            if (dsInOut.Tables[1].Rows[0]["Leave"] != DBNull.Value)
                            {
                                dr1["Leave"] = Convert.ToString(dsInOut.Tables[1].Rows[0]["Leave"]);
                            }
                            else
                            {
                                dr1["Leave"] = 0;
                            }
                            if (dsInOut.Tables[1].Rows[0]["Holiday"] != DBNull.Value)
                            {
                                dr1["Holiday"] = Convert.ToString(dsInOut.Tables[1].Rows[0]["Holiday"]);
                            }
                            else
                            {
                                dr1["Holiday"] = 0;
                            }

                            if (dsInOut.Tables[1].Rows[0]["TotalOT"] != DBNull.Value)
                            {
                                dr1["TotalOT"] = Convert.ToString(dsInOut.Tables[1].Rows[0]["TotalOT"]);
                            }
                            else
                            {
                                dr1["TotalOT"] = 0 ;
                            }
                        }
                    }

                    // Employees with no daily rows are skipped entirely and do not appear in the
                    // grid.
                    if (dsInOut.Tables[0].Rows.Count > 0)
                    {
                        int dd = 0;
                        dr1["Name"] = Convert.ToString(dsInOut.Tables[0].Rows[0]["EmpName"]);
                        dr1["FatherName"] = Convert.ToString(dsInOut.Tables[0].Rows[0]["Father_Name"]);
                        dr1["Designation"] = Convert.ToString(dsInOut.Tables[0].Rows[0]["Designation"]);
                        dr1["Employee_Code_Id"] = Convert.ToString(dsInOut.Tables[0].Rows[0]["Employee_Code_Id"]);
                        #region For loading Remaining Days
                        DateTime dttempDate = Convert.ToDateTime(dsInOut.Tables[0].Rows[0]["date"]);
                        // Steps back to the first of the month. For 17 March this subtracts 16
                        // days to give 1 March, and lastDay is then 1 April minus one day, which
                        // is 31 March.
                        DateTime firstDay = dttempDate.AddDays(-1 * (dttempDate.Day - 1));
                        DateTime lastDay = firstDay.AddMonths(1).AddDays(-1);
                        
                        // Each calendar date with no attendance row gets a blank row, so after
                        // sorting the Nth row is day N of the month.
                        for (DateTime from = firstDay; from <= lastDay; from = from.AddDays(1))
                        {
                            dsInOut.Tables[0].DefaultView.RowFilter = "date='" + from + "'";
                            if (dsInOut.Tables[0].DefaultView.Count == 0)
                            {
                                DataRow drow = dsInOut.Tables[0].NewRow();
                                drow["Date"] = from;
                                drow["Attendance"] = "";
                                dsInOut.Tables[0].Rows.Add(drow);
                            }
                        }

                        // "1=1" clears the date filter so the view sees every row again, including
                        // the blank ones just added, before sorting by date.
                        dsInOut.Tables[0].DefaultView.RowFilter = "1=1";
                        DataView dtview = new DataView();
                        dtview = dsInOut.Tables[0].DefaultView;
                        dtview.Sort = "date";

                        // The old table must be removed first because ToTable keeps the source
                        // name "Table", and adding a second table with that name would throw. The
                        // sorted copy replaces it under the same name, so Tables["Table"] below
                        // reads the date-ordered rows.
                        dsInOut.Tables.Remove("Table");
                        dsInOut.Tables.Add(dtview.ToTable());
                        #endregion

                        int j = 1;
                        // Each day column is filled by position. In February of a non-leap year
                        // only 28 rows exist, so Day29 to Day31 stay empty strings.
                        while (j <= 31)
                        {
                            dd++;
                            if (j <= dsInOut.Tables["Table"].Rows.Count)
                            {
                                dr1["Day" + j] = Convert.ToString(dsInOut.Tables["Table"].Rows[j - 1]["Attendance"]).Trim();
                            }
                            else
                            {
                                dr1["Day" + j] = "";
                            }
                            j++;
                        }

                        dtInOut.Rows.Add(dr1);
                    }
                }
            }

        }
        // With no grid rows, the page shows a no-record alert through a startup script and closes
        // the window. The report source fields are then left unassigned.
        if (dtInOut.Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strErrorMsg = "<script language='javascript'>";
            strErrorMsg = strErrorMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            strErrorMsg = strErrorMsg + "</script>";
            this.Page.RegisterStartupScript("Display Message", strErrorMsg);
        }
        else
        {
            // Link is added only after the rows exist, so each row is set to 1 explicitly to match
            // the header row's Link.
            DataColumn dcLink = new DataColumn("Link", System.Type.GetType("System.Int32"));
            dtInOut.Columns.Add(dcLink);
            int intLoop1 = 0;
            for (; intLoop1 < dtInOut.Rows.Count; intLoop1++)
            {
                dtInOut.Rows[intLoop1]["Link"] = 1;
            }
            dtInOut.TableName = "Table";

            // The report file is resolved relative to the page's own folder.
            rptFileName = Server.MapPath("EmployeeInOut.rpt");

            // The binding code reads these three fields, so they must be set before the viewer is
            // bound. dtReportgHdr is passed on empty.
            dtHdr = Hdr;
            dtSource = dtInOut;
            rptHeader = dtReportgHdr;
        }
    }
    /// <summary>
    /// Each paging button only forwards to the matching page move on the report viewer.
    /// </summary>
    protected void btnFirst_Click(object sender, EventArgs e)
    {
        rptViewer.ShowFirstPage();
    }
    protected void btnPrevious_Click(object sender, EventArgs e)
    {
        rptViewer.ShowPreviousPage();
    }
    protected void btnNext_Click(object sender, EventArgs e)
    {
        rptViewer.ShowNextPage();
    }
    protected void btnLast_Click(object sender, EventArgs e)
    {
        rptViewer.ShowLastPage();
    }
    protected void rptViewer_Init(object sender, EventArgs e)
    {

    }
    protected void rptViewer_Navigate(object source, NavigateEventArgs e)
    {
    }



    protected void Page_Unload(object sender, EventArgs e)
    {
        // Closing and then disposing releases the report engine's resources at the end of each
        // request. Setting the field to null makes any later unload call skip this block.
        if (rptDoc != null)
        {
            rptDoc.Close();
            rptDoc.Dispose();
            rptDoc = null;


        }
    }
}
