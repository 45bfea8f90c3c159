/*
 * Prepares attendance reports for a Crystal Reports viewer page and exports the loaded report.
 * Each Load method builds a one-row header table from hdrTable.CreateHeader with a report name and
 * date range. It fetches rows from rptEmp using filters from page members and the query string,
 * and picks a report file through the resource manager rm with culture ci, mapped to a server
 * path. Header, source and file name go both to the page members dtHdr, dtSource and rptFileName
 * and to report-specific Session keys. When no rows come back, several of them clear
 * blnCheckDataExits and register a script that alerts and closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Resources;
using BusinessAccessLayer;
using Bdev.Net.Dal;
using TA_SubP.Employee.Reports;
using System.Drawing.Printing;


public partial class Reports_ReportViewer : System.Web.UI.Page
{
    #region Export PDF

    /// <summary>
    /// Streams rptDoc, which must already hold a loaded report, in the format named by Filetype:
    /// Word, PDF or Excel. Any other text keeps the enum's zero value from new ExportFormatType().
    /// </summary>
    public void ExportMethod(string Reportname, string Filetype)
    {
        try
        {
            ExportFormatType exportType = new ExportFormatType();
            switch (Filetype)
            {
                case "Word": exportType = ExportFormatType.WordForWindows; break;
                case "PDF": exportType = ExportFormatType.PortableDocFormat; break;
                case "Excel": exportType = ExportFormatType.Excel; break;
            }
            // true sends the file as an attachment named Reportname.
            rptDoc.ExportToHttpResponse(exportType, Response, true, Reportname);
            Response.Flush();
            // SuppressContent keeps the page's own markup out of the exported file, and
            // CompleteRequest skips the rest of the pipeline without aborting the thread as
            // Response.End would.
            Response.SuppressContent = true;
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }
        catch (Exception Ex) { }
    }

    #endregion



    #region Weekly WorkHours Angler

    /// <summary>
    /// Loads the cumulative weekly work hours report; the title and report file depend on
    /// ReportType, and its session keys end in _Cumulative.
    /// </summary>
    public void LoadWeeklyWorkHours_Angler()
    {
        // A '+' in a query string decodes to a space, so spaces are turned back into '+'; when
        // ReportType is absent the type defaults to WeeklyWorkHours_Angler.
        string rprotType = Request.QueryString["ReportType"] == null ? "WeeklyWorkHours_Angler" : Request.QueryString["ReportType"].Replace(" ", "+");
        DataTable reportHeader = new DataTable();
        //'---------Create Report Header---------
        reportHeader = hdrTable.CreateHeader();
        reportHeader.TableName = "Header";
        DataRow hdrRow = reportHeader.NewRow();
        hdrRow["Link"] = 1;
        hdrRow["Hdr1"] = "";
        hdrRow["Hdr2"] = "";
        hdrRow["Address1"] = "";
        hdrRow["Address2"] = "";
        // Only the default type is titled Detailed; every other type, including SummaryReport, is
        // titled Summary.
        hdrRow["ReportName"] = rprotType == "WeeklyWorkHours_Angler" ? "Cumulative Weekly Work Hours Detailed" : "Cumulative Weekly Work Hours Summary";

        if (dtFrom != "")
        {
            DateTime fromdate = DateTime.Parse(dtFrom);
            // Dates are parsed with DateTime.Parse and reformatted with the pattern in
            // Session["MDateFormat"]; an empty dtFrom or dtTo leaves that header date empty.
            hdrRow["FromDate"] = fromdate.ToString(Session["MDateFormat"].ToString());
        }
        else
            hdrRow["FromDate"] = "";

        if (dtTo != "")
        {
            DateTime todate = DateTime.Parse(dtTo);
            hdrRow["ToDate"] = todate.ToString(Session["MDateFormat"].ToString());
        }
        else
            hdrRow["ToDate"] = "";

        reportHeader.Rows.Add(hdrRow);
        // EmpName from the query string replaces the page member empName before the query runs.
        empName = Convert.ToString(Request.QueryString["EmpName"]);
        // The result must carry Table, which holds the detail rows and is checked for emptiness,
        // and Table1, which becomes the main source.
        dsEmp = rptEmp.SelectWeeklyWorkHours_Angler(empId, Level, dtFrom, dtTo, empName, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strSwipeCard, Convert.ToInt32(strEmpAutoId), (int)Convert.ToInt16(ParentLevelid), shft);
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string str = "<script language='javascript'>";
            str = str + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            str = str + "</script>";
            // The alert text comes from the resource Alert_Thereisnorecord, and the script closes
            // the window after the alert.
            this.Page.RegisterStartupScript("Display Message", str);
        }
        else
        {
            DataSet dsPunches = new DataSet();
            DataTable rptHeader = new DataTable();
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                Session["Ses_rptHeader_Cumulative"] = rptHeader;
            }
            else
            {
                Session["Ses_rptHeader_Cumulative"] = rptHeader;
            }

            // The copies detach both tables from dsEmp before they are kept in session.
            DataTable dt = dsEmp.Tables["Table1"].Copy();
            dtHdr = reportHeader;
            dtSource = dt;
            dtSourceDetails = dsEmp.Tables["Table"].Copy();
            // Only SummaryReport selects the WeeklyWorkHoursSummary_Angler file; for example,
            // ReportType=Summary gets the Summary title but the WeeklyWorkHours_Angler file.
            rptFileName = Server.MapPath(rm.GetString(rprotType == "SummaryReport" ? "WeeklyWorkHoursSummary_Angler" : "WeeklyWorkHours_Angler", ci));
            Session["Ses_dtHdr_Cumulative"] = dtHdr;
            Session["Ses_dtSource_Cumulative"] = dtSource;
            Session["Ses_rptFileName_Cumulative"] = rptFileName;
            // The detail table is stored under the key Ses_rptFileName_CumulativeDetails.
            Session["Ses_rptFileName_CumulativeDetails"] = dtSourceDetails;
        }
    }

    #endregion


    #region Employee In-Out Report

    /// <summary>
    ///  Employee In-Out Report
    /// </summary>
    public void LoadEmployeeInOutReportNew()
    {
        string strEmpCategory = string.Empty;
        string strEmpType = string.Empty;
        Int32 iTotalWorkingDays = 0;

        //Get total no of working days
        DataSet dsCount = new DataSet();
        // Working days come from the dtMonth and dtYear query values; a missing, empty or DBNull
        // result leaves 0, which goes into the header's Address2 column.
        dsCount = rptEmp.SelectTotalWorkingDays(Convert.ToString(Request.QueryString["dtMonth"]), Convert.ToString(Request.QueryString["dtYear"]));
        if (dsCount != null && dsCount.Tables.Count > 0 && dsCount.Tables[0].Rows.Count > 0
            && dsCount.Tables[0].Rows[0]["TotalWokingDays"] != DBNull.Value)
        {
            iTotalWorkingDays = Convert.ToInt32(dsCount.Tables[0].Rows[0]["TotalWokingDays"]);
        }

        DataTable rptHeader = new DataTable();
        DataTable reportHeader = new DataTable();

        //---------Create Report Header---------
        reportHeader = hdrTable.CreateHeader();
        reportHeader.TableName = "Header";
        DataRow hdrRow = reportHeader.NewRow();
        hdrRow["Link"] = 1;
        hdrRow["Hdr1"] = "";
        hdrRow["Hdr2"] = "";
        hdrRow["Address1"] = "";
        hdrRow["Address2"] = iTotalWorkingDays;
        hdrRow["ReportName"] = "Form 25 Report";

        string sFromDate = string.Empty;
        string sToDate = string.Empty;

        // Query-string dates take precedence over the page's dtFrom and dtTo.
        if (Request.QueryString["dtFrom"] != null)
            sFromDate = Convert.ToString(Request.QueryString["dtFrom"]);
        else
            sFromDate = Convert.ToString(dtFrom);

        if (Request.QueryString["dtTo"] != null)
            sToDate = Convert.ToString(Request.QueryString["dtTo"]);
        else
            sToDate = Convert.ToString(dtTo);

        DateTime FromDate = new DateTime();
        DateTime ToDate = new DateTime();

        // GetDateMonth returns the display dates in columns 0 and 1 of its first row; without a
        // row both header dates are empty.
        dtDate = rptEmp.GetDateMonth(sFromDate, sToDate);

        if (dtDate.Rows.Count > 0)
        {
            hdrRow["FromDate"] = dtDate.Rows[0][0];
            hdrRow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            hdrRow["ToDate"] = "";
            hdrRow["FromDate"] = "";
        }

        reportHeader.Rows.Add(hdrRow);
        string empName = "";
        string empId = "";

        if (Request.QueryString["EmpName"] != null)
            empName = Convert.ToString(Request.QueryString["EmpName"]);

        if (Request.QueryString["empid"] != null)
            empId = Convert.ToString(Request.QueryString["empid"]);

        // An EmpCategory or EmpType of -Select- or empty means no filter; EmpType is read only
        // when EmpCategory is in the query string.
        if (Request.QueryString["EmpCategory"] != null)
        {
            if (Convert.ToString(Request.QueryString["EmpCategory"]) != "-Select-" && Convert.ToString(Request.QueryString["EmpCategory"]) != "")
            {
                strEmpCategory = Convert.ToString(Request.QueryString["EmpCategory"]);
            }
            else
            {
                strEmpCategory = string.Empty;
            }
            if (Convert.ToString(Request.QueryString["EmpType"]) != "-Select-" && Convert.ToString(Request.QueryString["EmpType"]) != "")
            {
                strEmpType = Convert.ToString(Request.QueryString["EmpType"]);
            }
            else
            {
                strEmpType = string.Empty;
            }
        }
        else
        {
            strEmpType = string.Empty;
        }

        DataSet dsPunches = new DataSet();
        int iDeleted = 1;
        string sEmpName = "";
        string iMonth = "";
        string iYear = "";
        if (Request.QueryString["EmpName"] != null)
        {
            // Single quotes are doubled before the name is passed on; the name, month and year
            // stay empty when EmpName is absent.
            sEmpName = Convert.ToString(Request.QueryString["EmpName"]).Replace("'", "''");
            iMonth = Convert.ToString(Request.QueryString["dtMonth"]);
            iYear = Convert.ToString(Request.QueryString["dtYear"]);
        }


        DataSet ds = new DataSet();

        // A nonzero ParentLevelid loads that level's header from rptEmp.getHeader; zero stores an
        // empty table under reportHeader.
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            rptHeader = rptEmp.getHeader((int)Convert.ToInt16(ParentLevelid));
            Session["reportHeader"] = rptHeader;
        }
        else
        {
            Session["reportHeader"] = rptHeader;
        }
        DataTable dtEmp = new DataTable();
        string EarylLate = "";
        // The nine fixed columns and Day1 to Day31 shape dtEmp only while no data arrives; once
        // rows exist, dtEmp is replaced by the fetched table.
        dtEmp.Columns.Add(new DataColumn("Name"));
        dtEmp.Columns.Add(new DataColumn("FatherName"));
        dtEmp.Columns.Add(new DataColumn("Designation"));
        dtEmp.Columns.Add(new DataColumn("Employee_Code_Id"));
        dtEmp.Columns.Add(new DataColumn("Present"));
        dtEmp.Columns.Add(new DataColumn("Absent"));
        dtEmp.Columns.Add(new DataColumn("Leave"));
        dtEmp.Columns.Add(new DataColumn("Holiday"));
        dtEmp.Columns.Add(new DataColumn("TotalOT"));

        for (int j = 1; j <= 31; j++)
        {
            DataColumn dtColumn = new DataColumn();
            dtColumn.ColumnName = "Day" + j;
            dtEmp.Columns.Add(dtColumn);
        }


        DataSet dsTableHolidays = new System.Data.DataSet();
        DataTable dt = new DataTable();
        DataTable hd1 = new DataTable();



        DataSet dsReport = new DataSet();
        // A ScheduleId means a scheduled run: data comes from SelectReportData with the stored
        // Filters, ReportName and ReportType, and strReportType only chooses the file.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsReport = rptEmp.SelectReportData(Filters, ReportName, ReportType);
            if (strReportType == "Summary")
                rptFileName = Server.MapPath(rm.GetString("rptEmployeeInOutSummary", ci));
            else if (strReportType == "Details")
                rptFileName = Server.MapPath(rm.GetString("rptEmployeeInOut", ci));
        }
        else
        {
            // Interactive runs call the summary or details query; a strReportType other than
            // Summary or Details loads nothing and leaves rptFileName as it was.
            if (strReportType == "Summary")
            {
                dsReport = rptEmp.SelectInOutEmployeeSummary(empId, sEmpName, Level, strEmpCategory, strEmpType, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strSwipeCard, (int)Convert.ToInt16(ParentLevelid), sFromDate, sToDate, Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
                rptFileName = Server.MapPath(rm.GetString("rptEmployeeInOutSummary", ci));
            }
            else if (strReportType == "Details")
            {
                dsReport = rptEmp.SelectInOutEmployeeNew(empId, sEmpName, Level, strEmpCategory, strEmpType, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strSwipeCard, (int)Convert.ToInt16(ParentLevelid), sFromDate, sToDate, Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
                rptFileName = Server.MapPath(rm.GetString("rptEmployeeInOut", ci));
            }
        }

        if (dsReport.Tables[0].Rows.Count > 0)
        {

            // Each pass assigns the same table, so the result is dtEmp = dsReport.Tables[0].
            foreach (DataRow dr in dsReport.Tables[0].Rows)
            {
                dtEmp = dsReport.Tables[0];
            }
        }
        // An empty result keeps the prebuilt dtEmp, which has columns but no rows, so the
        // no-record alert runs.
        if (dtEmp.Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string str = "<script language='javascript'>";
            str = str + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            str = str + "</script>";
            this.Page.RegisterStartupScript("Display Message", str);

        }
        else
        {
            dt = dsReport.Tables[0];
            // The first result table is kept in session as SessTable2 and the second as
            // sessTable3.
            hd1 = dsReport.Tables[1];
            Session["SessTable2"] = dt;
            Session["sessTable3"] = hd1;
            dtHdr = reportHeader;
            dtSource = dtEmp;
            // this.rptHeader is the page member; the local of the same name holds the level
            // header.
            this.rptHeader = rptHeader;
            Session["Ses_rptFileName_EmployeeInOut"] = rptFileName;
            Session["Ses_dtHdr_EmployeeInOut"] = dtHdr;
            Session["Ses_dtSource_EmployeeInOut"] = dtSource;
            Session["Ses_rptHeader_EmployeeInOut"] = this.rptHeader;

            DataColumn col;
            // Every row gets Link = 1, matching the Link value set in the header row.
            col = new DataColumn("Link", System.Type.GetType("System.Int32"));
            dtEmp.Columns.Add(col);
            for (int i = 0; i < dtEmp.Rows.Count; i++)
            {
                dtEmp.Rows[i]["Link"] = 1;
            }
            dtEmp.TableName = "Table";
            dtHdr = reportHeader;
            // dt and dtEmp are the same table, so this second set of session writes stores the
            // same objects, now with the Link column.
            dtSource = dt;
            this.rptHeader = rptHeader;
            Session["Ses_rptFileName_EmployeeInOut"] = rptFileName;
            Session["Ses_dtHdr_EmployeeInOut"] = dtHdr;
            Session["Ses_dtSource_EmployeeInOut"] = dtSource;
            Session["Ses_rptHeader_EmployeeInOut"] = this.rptHeader;
        }
    }

    /// <summary>
    /// Follows the same flow as LoadEmployeeInOutReportNew, but reads dates, name and filters from
    /// the query string unconditionally and takes the employee id from Session["EmpAutoID"]. It has
    /// no scheduled path and adds no Link column.
    /// </summary>
    public void LoadEmployeeInOutReportNew_0()
    {
        string strEmpCategory = string.Empty;
        string strEmpType = string.Empty;
        Int32 iTotalWorkingDays = 0;

        //Get total no of working days
        DataSet dsCount = new DataSet();
        dsCount = rptEmp.SelectTotalWorkingDays(Convert.ToString(Request.QueryString["dtMonth"]), Convert.ToString(Request.QueryString["dtYear"]));
        if (dsCount != null && dsCount.Tables.Count > 0 && dsCount.Tables[0].Rows.Count > 0
            && dsCount.Tables[0].Rows[0]["TotalWokingDays"] != DBNull.Value)
        {
            iTotalWorkingDays = Convert.ToInt32(dsCount.Tables[0].Rows[0]["TotalWokingDays"]);
        }

        DataTable rptHeader = new DataTable();
        DataTable reportHeader = new DataTable();

        //---------Create Report Header---------
        reportHeader = hdrTable.CreateHeader();
        reportHeader.TableName = "Header";
        DataRow hdrRow = reportHeader.NewRow();
        hdrRow["Link"] = 1;
        hdrRow["Hdr1"] = "";
        hdrRow["Hdr2"] = "";
        hdrRow["Address1"] = "";
        hdrRow["Address2"] = iTotalWorkingDays;
        hdrRow["ReportName"] = "Form 25 Report";

        string sFromDate = string.Empty;
        string sToDate = string.Empty;
        sFromDate = Convert.ToString(Request.QueryString["dtFrom"]);
        sToDate = Convert.ToString(Request.QueryString["dtTo"]);

        DateTime FromDate = new DateTime();
        DateTime ToDate = new DateTime();

        // Both dates must parse, so a malformed dtFrom or dtTo throws here; the parsed values are
        // not used further.
        FromDate = DateTime.Parse(sFromDate);
        ToDate = DateTime.Parse(sToDate);

        dtDate = rptEmp.GetDateMonth(sFromDate, sToDate);

        if (dtDate.Rows.Count > 0)
        {
            hdrRow["FromDate"] = dtDate.Rows[0][0];
            hdrRow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            hdrRow["ToDate"] = "";
            hdrRow["FromDate"] = "";
        }
        reportHeader.Rows.Add(hdrRow);
        string empName = "";
        string empId = "";

        empName = Convert.ToString(Request.QueryString["EmpName"]);
        empId = Convert.ToString(Request.QueryString["empid"]);

        if (Convert.ToString(Request.QueryString["EmpCategory"]) != "-Select-" && Convert.ToString(Request.QueryString["EmpCategory"]) != "")
        {
            strEmpCategory = Convert.ToString(Request.QueryString["EmpCategory"]);
        }
        else
        {
            strEmpCategory = string.Empty;
        }
        if (Convert.ToString(Request.QueryString["EmpType"]) != "-Select-" && Convert.ToString(Request.QueryString["EmpType"]) != "")
        {
            strEmpType = Convert.ToString(Request.QueryString["EmpType"]);
        }
        else
        {
            strEmpType = string.Empty;
        }

        DataSet dsPunches = new DataSet();
        string sEmpName = "";
        string iMonth = "";
        string iYear = "";
        sEmpName = Convert.ToString(Request.QueryString["EmpName"]).Replace("'", "''");
        iMonth = Convert.ToString(Request.QueryString["dtMonth"]);
        iYear = Convert.ToString(Request.QueryString["dtYear"]);

        DataSet ds = new DataSet();

        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            rptHeader = rptEmp.getHeader((int)Convert.ToInt16(ParentLevelid));
            Session["reportHeader"] = rptHeader;
        }
        else
        {
            Session["reportHeader"] = rptHeader;
        }
        DataTable dtEmp = new DataTable();
        // Clears any parentLevelId left in session.
        Session["parentLevelId"] = null;


        dtEmp.Columns.Add(new DataColumn("Name"));
        dtEmp.Columns.Add(new DataColumn("FatherName"));
        dtEmp.Columns.Add(new DataColumn("Designation"));
        dtEmp.Columns.Add(new DataColumn("Employee_Code_Id"));
        dtEmp.Columns.Add(new DataColumn("Present"));
        dtEmp.Columns.Add(new DataColumn("Absent"));
        dtEmp.Columns.Add(new DataColumn("Leave"));
        dtEmp.Columns.Add(new DataColumn("Holiday"));
        dtEmp.Columns.Add(new DataColumn("TotalOT"));

        for (int j = 1; j <= 31; j++)
        {
            DataColumn dtColumn = new DataColumn();
            dtColumn.ColumnName = "Day" + j;
            dtEmp.Columns.Add(dtColumn);
        }

        DataSet ds1 = new DataSet();

        if (strReportType == "Summary")
        {
            // An unmatched strReportType leaves ds1 as an empty set and rptFileName unchanged.
            ds1 = rptEmp.SelectInOutEmployeeSummary(empId, sEmpName, Level, strEmpCategory, strEmpType, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strSwipeCard, (int)Convert.ToInt16(ParentLevelid), sFromDate, sToDate, Convert.ToInt32(Designation), Gender, Convert.ToInt32(Session["EmpAutoID"]));
            rptFileName = Server.MapPath(rm.GetString("rptEmployeeInOutSummary", ci));
        }
        else if (strReportType == "Details")
        {
            ds1 = rptEmp.SelectInOutEmployeeNew(empId, sEmpName, Level, strEmpCategory, strEmpType, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strSwipeCard, (int)Convert.ToInt16(ParentLevelid), sFromDate, sToDate, Convert.ToInt32(Designation), Gender, Convert.ToInt32(Session["EmpAutoID"]));
            rptFileName = Server.MapPath(rm.GetString("rptEmployeeInOut", ci));
        }

        if (ds1.Tables[0].Rows.Count > 0)
        {

            foreach (DataRow dr in ds1.Tables[0].Rows)
            {
                dtEmp = ds1.Tables[0];
            }
        }

        if (dtEmp.Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string str = "<script language='javascript'>";
            str = str + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            str = str + "</script>";
            this.Page.RegisterStartupScript("Display Message", str);

        }
        else
        {
            dtHdr = reportHeader;
            dtSource = dtEmp;
            this.rptHeader = rptHeader;
            Session["Ses_rptFileName_EmployeeInOut"] = rptFileName;
            Session["Ses_dtHdr_EmployeeInOut"] = dtHdr;
            Session["Ses_dtSource_EmployeeInOut"] = dtSource;
            Session["Ses_rptHeader_EmployeeInOut"] = this.rptHeader;
            // The table name is set after the table is stored; the session holds the same object,
            // so the name applies there too.
            dtEmp.TableName = "Table";
        }
    }

    #endregion


    #region Early Entry Report



    /// <summary>
    /// Loads the early entry report under the _EarlyEntry session keys; scheduled runs use
    /// SelectReportData.
    /// </summary>
    public void LoadEarlyEntryReport()
    {

        //-------Report Header------
        DataTable reportHeader = new DataTable();

        //---------Create Report Header---------
        reportHeader = hdrTable.CreateHeader();
        reportHeader.TableName = "Header";
        DataRow hdrRow = reportHeader.NewRow();

        // This header carries fixed text in Hdr1, Hdr2, Address1 and Address2 instead of the empty
        // values the other reports use.
        hdrRow["Link"] = 1;
        hdrRow["Hdr1"] = "Briletia Laboratories Limited";
        hdrRow["Hdr2"] = "BRILETIA";
        hdrRow["Address1"] = "HeadOffice";
        hdrRow["Address2"] = "Hyderabad";
        hdrRow["ReportName"] = "Early Entry Report";

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);

        if (dtDate.Rows.Count > 0)
        {
            hdrRow["FromDate"] = dtDate.Rows[0][0];
            hdrRow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            hdrRow["ToDate"] = "";
            hdrRow["FromDate"] = "";
        }


        reportHeader.Rows.Add(hdrRow);

        DataSet ds = new DataSet();
        DataTable rptHeader = new DataTable();

        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            rptHeader = rptEmp.getHeader((int)Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_EarlyEntry"] = rptHeader;
        }
        else
        {
            Session["Ses_rptHeader_EarlyEntry"] = rptHeader;
        }

        DataSet dsPunches = new DataSet();

        if (Request.QueryString["ScheduleId"] != null)
        {
            dsPunches = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            // MinExceptkHours keeps its current value unless MinExceptHours is in the query
            // string.
            if (Request.QueryString["MinExceptHours"] != null)
                MinExceptkHours = Convert.ToString(Request.QueryString["MinExceptHours"]);

            dsPunches = rptEmp.SelectEarlyEntryReport(empId, Level, dtFrom, dtTo, employeeName, shft, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, (int)Convert.ToInt16(ParentLevelid), Designation, Gender, 1, MinExceptkHours, Convert.ToInt32(Session["EmpAutoID"]));
        }


        DataTable dt = new DataTable();
        // Table is copied before the Link column is added, so the fetched set is left unchanged.
        dt = dsPunches.Tables["Table"].Copy();

        DataColumn col;

        col = new DataColumn("Link", System.Type.GetType("System.Int32"));
        dt.Columns.Add(col);
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            dt.Rows[i]["Link"] = 1;
        }

        rptFileName = Server.MapPath(rm.GetString("ReportFile_Earlyentry", ci));
        dtHdr = reportHeader;
        dtSource = dt;
        // Header, source and file are stored before the emptiness check, so they stay in session
        // even when no rows arrive.
        Session["Ses_dtHdr_EarlyEntry"] = dtHdr;
        Session["Ses_dtSource_EarlyEntry"] = dtSource;
        Session["Ses_rptFileName_EarlyEntry"] = rptFileName;

        if (dsPunches.Tables["Table"] == null || dsPunches.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string str = "<script language='javascript'>";
            str = str + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            str = str + "</script>";
            this.Page.RegisterStartupScript("Display Message", str);
        }

    }

    #endregion


    #region  Late Entry Report

    /// <summary>
    /// Loads All Late Entry Reports
    /// </summary>
    public void LoadLateEntryReport()
    {
        DataTable reportHeader = new DataTable();

        //---------Create Report Header---------
        reportHeader = hdrTable.CreateHeader();
        reportHeader.TableName = "Header";
        DataRow hdrRow = reportHeader.NewRow();

        hdrRow["Link"] = 1;
        hdrRow["Hdr1"] = "";
        hdrRow["Hdr2"] = "";
        hdrRow["Address1"] = "";
        hdrRow["Address2"] = "";
        hdrRow["ReportName"] = "Late Entry Report";

        // The late entry report uses the same GetDateMonth date lookup and the same empty fallback
        // as the other reports.
        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);

        if (dtDate.Rows.Count > 0)
        {
            hdrRow["FromDate"] = dtDate.Rows[0][0];
            hdrRow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            hdrRow["ToDate"] = "";
            hdrRow["FromDate"] = "";
        }

        reportHeader.Rows.Add(hdrRow);

        DataSet ds = new DataSet();
        DataTable rptHeader = new DataTable();

        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            rptHeader = rptEmp.getHeader((int)Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_LateEntry"] = rptHeader;
        }
        else
        {
            Session["Ses_rptHeader_LateEntry"] = rptHeader;
        }

        DataSet dsPunches = new DataSet();

        if (Request.QueryString["ScheduleId"] != null)
        {
            dsPunches = rptEmp.SelectReportData(Filters, ReportName,ReportType);
        }
        else
        {
            int MinDaysRange = 0;

            // No_Days is converted with ToInt16 and defaults to 0 when absent.
            if (Request.QueryString["No_Days"] != null)
                MinDaysRange = Convert.ToInt16(Request.QueryString["No_Days"]);

            if (Request.QueryString["MinExceptHours"] != null)
                MinExceptkHours = Convert.ToString(Request.QueryString["MinExceptHours"]);

            dsPunches = rptEmp.SelectLateInstanceReport(empId, Level, dtFrom, dtTo, employeeName, shft,
            EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard,
            (int)Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt64(strEmpAutoId), 1, MinExceptkHours, MinDaysRange,"");
        }

        // Normal set to Graph selects the graph layout; any other value uses the tabular late
        // entry file.
        if (Normal == "Graph")
        {
            rptFileName = Server.MapPath(rm.GetString("rptLateEntryGraph", ci));
        }
        else
        {
            rptFileName = Server.MapPath(rm.GetString("rptLateEntry", ci));
        }
        dtHdr = reportHeader;
        // The first result table becomes the source whatever its name.
        dtSource = dsPunches.Tables[0];
        Session["Ses_dtHdr_LateEntry"] = dtHdr;
        Session["Ses_dtSource_LateEntry"] = dtSource;
        Session["Ses_rptFileName_LateEntry"] = rptFileName;
    }

    #endregion


    #region Exception Report

    /// <summary>
    /// Loads ExceptionReport Reports
    /// </summary>
    public void LoadExceptionReport()
    {
        DataTable reportHeader = new DataTable();
        //---------Create Report Header---------
        reportHeader = hdrTable.CreateHeader();
        reportHeader.TableName = "Header";
        DataRow hdrRow = reportHeader.NewRow();

        hdrRow["Link"] = 1;
        hdrRow["Hdr1"] = "";
        hdrRow["Hdr2"] = "";
        hdrRow["Address1"] = "";
        hdrRow["Address2"] = "";
        hdrRow["ReportName"] = "Exception Report";

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);

        if (dtDate.Rows.Count > 0)
        {
            hdrRow["FromDate"] = dtDate.Rows[0][0];
            hdrRow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            hdrRow["ToDate"] = "";
            hdrRow["FromDate"] = "";
        }

        reportHeader.Rows.Add(hdrRow);

        DataSet dsPunches = new DataSet();

        // A ScheduleId leaves dsPunches empty, so the check below finds no Table and shows the
        // no-record alert.
        if (Request.QueryString["ScheduleId"] != null)
        {
        }
        else
        {
            if (Request.QueryString["MinExceptHours"] != null)
                MinExceptkHours = Convert.ToString(Request.QueryString["MinExceptHours"]);

            dsPunches = rptEmp.SelectExceptionReport(empId, Level, dtFrom, dtTo, employeeName, shft,
            EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard,
            (int)Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, MinExceptkHours,Convert.ToInt32(strEmpAutoId));
        }

        if (dsPunches.Tables["Table"] == null || dsPunches.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string str = "<script language='javascript'>";
            str = str + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            str = str + "</script>";
            this.Page.RegisterStartupScript("Display Message", str);
        }
        else
        {
            DataSet ds = new DataSet();
            DataTable rptHeader = new DataTable();

            // The level header is fetched only when data exists.
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                rptHeader = rptEmp.getHeader((int)Convert.ToInt16(ParentLevelid));
                Session["Ses_rptHeader_Exception"] = rptHeader;
            }
            else
            {
                Session["Ses_rptHeader_Exception"] = rptHeader;
            }

            rptFileName = Server.MapPath(rm.GetString("rptExceptionReport", ci));
            dtHdr = reportHeader;
            dtSource = dsPunches.Tables[0];
            Session["Ses_dtHdr_Exception"] = dtHdr;
            Session["Ses_dtSource_Exception"] = dtSource;
            Session["Ses_rptFileName_Exception"] = rptFileName;
        }
    }

    #endregion

    #region  Early EXIT Report

    /// <summary>
    /// Loads All Early Exit Reports
    /// </summary>
    public void LoadEarlyExitReport()
    {
        DataTable reportHeader = new DataTable();

        //---------Create Report Header---------
        reportHeader = hdrTable.CreateHeader();
        reportHeader.TableName = "Header";
        DataRow hdrRow = reportHeader.NewRow();

        hdrRow["Link"] = 1;
        hdrRow["Hdr1"] = "";
        hdrRow["Hdr2"] = "";
        hdrRow["Address1"] = "";
        hdrRow["Address2"] = "";
        hdrRow["ReportName"] = "Early Exit Report";

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);

        if (dtDate.Rows.Count > 0)
        {
            hdrRow["FromDate"] = dtDate.Rows[0][0];
            hdrRow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            hdrRow["ToDate"] = "";
            hdrRow["FromDate"] = "";
        }

        reportHeader.Rows.Add(hdrRow);

        DataSet ds = new DataSet();
        DataTable rptHeader = new DataTable();

        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            rptHeader = rptEmp.getHeader((int)Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_EarlyExit"] = rptHeader;
        }
        else
        {
            Session["Ses_rptHeader_EarlyExit"] = rptHeader;
        }

        DataSet dsPunches = new DataSet();

        if (Request.QueryString["ScheduleId"] != null)
        {
            dsPunches = rptEmp.SelectReportData(Filters,ReportName,ReportType);
        }
        else
        {
            if (Request.QueryString["MinExceptHours"] != null)
                MinExceptkHours = Convert.ToString(Request.QueryString["MinExceptHours"]);

            // This query takes the dates first and the employee id after them, unlike the other
            // report queries.
            dsPunches = rptEmp.SelectEarlyOutReportNew(dtFrom, dtTo, empId, shft, employeeName, Level,
            EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel,
            strSwipeCard, (int)Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, 1, MinExceptkHours, Convert.ToInt32(strEmpAutoId));
        }

        // Graph selects the graph file, as in the late entry report.
        if (Normal == "Graph")
        {
            rptFileName = Server.MapPath(rm.GetString("rptEarlyExitGraph", ci));
        }
        else
        {
            rptFileName = Server.MapPath(rm.GetString("rptEarlyExit", ci));
        }
        dtHdr = reportHeader;
        // The first result table becomes the source; no emptiness check follows.
        dtSource = dsPunches.Tables[0];
        Session["Ses_rptFileName_EarlyExit"] = rptFileName;
        Session["Ses_dtHdr_EarlyExit"] = dtHdr;
        Session["Ses_dtSource_EarlyExit"] = dtSource;
    }
    #endregion

}
