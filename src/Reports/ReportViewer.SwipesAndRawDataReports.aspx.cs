/*
 * Prepares data for several attendance and swipe reports that are rendered with Crystal Reports.
 * Each Load method builds a one-row header table, resolves the date range through
 * rptEmp.GetDateMonth, obtains the report rows, and stores the header, the source table and the
 * .rpt path in session under keys specific to that report. Depending on the method, the rows come
 * from a DataSet cached in session, from rptEmp.SelectReportData when the query string carries a
 * ScheduleId, or from a direct rptEmp query built from the page's filter fields. The methods share
 * page fields such as dsEmp, dtDate, dtHdr, dtSource, rptFileName and blnCheckDataExits, so they
 * must run after those filter fields are populated. When no rows come back, blnCheckDataExits is
 * set to false and a startup script shows the localized "no record" alert and closes the browser
 * window.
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
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Text;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using BusinessAccessLayer;
using System.Resources;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.VisualBasic;
using CrystalDecisions.Web;

public partial class Reports_ReportViewer : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{

    /// <summary>
    /// Builds the employee in/out report. Rows come from the session key EmployeeInOutData when it
    /// is present, otherwise from rptEmp.EmployeeInOutDetails using the page's filter fields.
    /// </summary>
    public void LoadInOutReport()
    {
        // hdrTable.CreateHeader supplies the column layout, so the empty DataTable created here is
        // replaced at once.
        DataTable g_dt_Header = new DataTable();
        g_dt_Header = hdrTable.CreateHeader();
        g_dt_Header.TableName = "Header";
        DataRow l_dr_HeaderRow = g_dt_Header.NewRow();
        // Only ReportName and the two date columns carry content; Link is fixed at 1 and the other
        // text columns are blanked.
        l_dr_HeaderRow["Link"] = 1;
        l_dr_HeaderRow["Hdr1"] = "";
        l_dr_HeaderRow["Hdr2"] = "";
        l_dr_HeaderRow["Address1"] = "";
        l_dr_HeaderRow["Address2"] = "";
        l_dr_HeaderRow["ReportName"] = "Employee In Out Report";

        // GetDateMonth returns a table whose first row holds the from and to dates in columns 0
        // and 1. When it returns no rows, both header dates fall back to empty strings.
        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            l_dr_HeaderRow["FromDate"] = dtDate.Rows[0][0];
            l_dr_HeaderRow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            l_dr_HeaderRow["ToDate"] = "";
            l_dr_HeaderRow["FromDate"] = "";
        }
        g_dt_Header.Rows.Add(l_dr_HeaderRow);
        // A cached table is copied into the existing dsEmp because a DataTable can belong to only
        // one DataSet, and the copy leaves the session instance untouched. The later check looks
        // the table up by the name "Table", so the cached table is expected to carry that name.
        if (Session["EmployeeInOutData"] != null)
        {
            DataTable dt = (DataTable)Session["EmployeeInOutData"];
            dsEmp.Tables.Add(dt.Copy());
        }
        else
        {
            // ParentLevelid is converted to Int16, and Designation and strEmpAutoId to Int32.
            // These fields must therefore hold numeric text, or Convert throws a FormatException.
            dsEmp = rptEmp.EmployeeInOutDetails(empId, dtFrom, dtTo, employeeName, shft, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender,Convert.ToInt32(strEmpAutoId));
        }
        // On an empty result this call writes none of the InOutReport session keys; only
        // blnCheckDataExits and the alert script change.
        if (dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strMsg = "<script language='javascript'>";
            // The alert text is read from the resource manager rm for culture ci, and the script
            // closes the window right after the alert.
            strMsg = strMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            strMsg = strMsg + "</" + "script>";
            // ASP.NET emits only the first startup script registered under a given key, so only
            // one "Display Message" alert is sent per request.
            Page.RegisterStartupScript("Display Message", strMsg);
        }
        else
        {
            DataSet dsHdr = new DataSet();
            DataTable dtHeader = new DataTable();

            // A non-zero ParentLevelid loads level-specific header details through getHeader. With
            // zero, an empty DataTable is stored instead, so the session key is overwritten either
            // way and never keeps an earlier request's header.
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
                Session["Ses_rptHeader_InOutReport"] = dtHeader;
            }
            else
            {
                Session["Ses_rptHeader_InOutReport"] = dtHeader;
            }


            dtHdr = g_dt_Header;
            // Only the first table of dsEmp is handed to the report, while the emptiness check
            // above looked up the table named "Table".
            dtSource = dsEmp.Tables[0];
            // The .rpt path is looked up in the resources by key and then mapped to a physical
            // path with Server.MapPath.
            rptFileName = Server.MapPath(rm.GetString("EmployeeInOut_ReportFile", ci));
            // The _InOutReport suffix keeps these entries apart from the other reports' header,
            // source and file entries in the same session.
            Session["Ses_dtHdr_InOutReport"] = dtHdr;
            Session["Ses_dtSource_InOutReport"] = dtSource;
            Session["Ses_rptFileName_InOutReport"] = rptFileName;
        }
    }

    /// <summary>
    /// Builds the all-swipes report from a scheduled-report lookup or from the DataSet cached in
    /// session as AllSwipesData. It runs no filter query of its own.
    /// </summary>
    public void LoadAllSwipesReport()
    {
        DataTable g_dt_Header = new DataTable();
        g_dt_Header = hdrTable.CreateHeader();
        g_dt_Header.TableName = "Header";
        DataRow l_dr_HeaderRow = g_dt_Header.NewRow();
        l_dr_HeaderRow["Link"] = 1;
        l_dr_HeaderRow["Hdr1"] = "";
        l_dr_HeaderRow["Hdr2"] = "";
        l_dr_HeaderRow["Address1"] = "";
        l_dr_HeaderRow["Address2"] = "";
        l_dr_HeaderRow["ReportName"] = "All Swipes Report";

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            l_dr_HeaderRow["FromDate"] = dtDate.Rows[0][0];
            l_dr_HeaderRow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            l_dr_HeaderRow["ToDate"] = "";
            l_dr_HeaderRow["FromDate"] = "";
        }
        g_dt_Header.Rows.Add(l_dr_HeaderRow);

        // A ScheduleId in the query string marks a scheduled run. Filters, ReportName and
        // ReportType then select the stored data, and the session cache is not consulted.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);

        }
        else
        {
            // Without a cached DataSet the method alerts and returns early, so no header, source
            // or file session keys are written. A cached DataSet that exists but has no rows
            // passes this test.
            if (Session["AllSwipesData"] != null)
            {
                dsEmp = (DataSet)Session["AllSwipesData"];
            }
            else
            {
                blnCheckDataExits = false;
                string strMsg = "<script language='javascript'>";
                strMsg = strMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
                strMsg = strMsg + "</" + "script>";
                Page.RegisterStartupScript("Display Message", strMsg);
                return;
            }
        }

        DataSet dsHdr = new DataSet();
        DataTable dtHeader = new DataTable();

        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_AllSwipes"] = dtHeader;
        }
        else
        {
            Session["Ses_rptHeader_AllSwipes"] = dtHeader;
        }

        dtHdr = g_dt_Header;
        dtSource = dsEmp.Tables[0];
        // AllSwipesReportType picks the layout. The value 3 selects the resource key
        // rptAllSwipesWithOutMatched, 1 selects rptAllSwipesFirstAndLast, and any other value,
        // including 2, selects rptAllSwipes.
        if (AllSwipesReportType == 3)
        {
            rptFileName = Server.MapPath(rm.GetString("rptAllSwipesWithOutMatched", ci));
        }
        else if (AllSwipesReportType == 1)
        {
            rptFileName = Server.MapPath(rm.GetString("rptAllSwipesFirstAndLast", ci));
        }
        else
        {
            rptFileName = Server.MapPath(rm.GetString("rptAllSwipes", ci));
        }
        Session["Ses_dtHdr_AllSwipes"] = dtHdr;
        Session["Ses_dtSource_AllSwipes"] = dtSource;
        Session["Ses_rptFileName_AllSwipes"] = rptFileName;
    }

    /// <summary>
    /// Follows the non-scheduled all-swipes path, reading AllSwipesData from session. It stores its
    /// results under MatchedAllSwipes keys and chooses between two movement-entry layouts.
    /// </summary>
    public void LoadMatchedAllSwipesReport()
    {
        DataTable g_dt_Header = new DataTable();
        g_dt_Header = hdrTable.CreateHeader();
        g_dt_Header.TableName = "Header";
        DataRow l_dr_HeaderRow = g_dt_Header.NewRow();
        l_dr_HeaderRow["Link"] = 1;
        l_dr_HeaderRow["Hdr1"] = "";
        l_dr_HeaderRow["Hdr2"] = "";
        l_dr_HeaderRow["Address1"] = "";
        l_dr_HeaderRow["Address2"] = "";
        l_dr_HeaderRow["ReportName"] = "All Swipes Report With Matched Punches";

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            l_dr_HeaderRow["FromDate"] = dtDate.Rows[0][0];
            l_dr_HeaderRow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            l_dr_HeaderRow["ToDate"] = "";
            l_dr_HeaderRow["FromDate"] = "";
        }
        g_dt_Header.Rows.Add(l_dr_HeaderRow);

        if (Session["AllSwipesData"] != null)
        {
            dsEmp = (DataSet)Session["AllSwipesData"];
        }
        else
        {
            blnCheckDataExits = false;
            string strMsg = "<script language='javascript'>";
            strMsg = strMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            strMsg = strMsg + "</" + "script>";
            Page.RegisterStartupScript("Display Message", strMsg);
            return;
        }

        DataSet dsHdr = new DataSet();
        DataTable dtHeader = new DataTable();

        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_MatchedAllSwipes"] = dtHeader;
        }
        else
        {
            Session["Ses_rptHeader_MatchedAllSwipes"] = dtHeader;
        }
            
        dtHdr = g_dt_Header;
        dtSource = dsEmp.Tables[0];
        // AllSwipesReportType 2 selects RptMatchedMovementsEntry; every other value selects
        // RptOtherMovementsEntry.
        if (AllSwipesReportType == 2)
            rptFileName = Server.MapPath(rm.GetString("RptMatchedMovementsEntry", ci));
        else
            rptFileName = Server.MapPath(rm.GetString("RptOtherMovementsEntry", ci));

       
        Session["Ses_dtHdr_MatchedAllSwipes"] = dtHdr;
        Session["Ses_dtSource_MatchedAllSwipes"] = dtSource;
        Session["Ses_rptFileName_MatchedAllSwipes"] = rptFileName;
    }

    /// <summary>
    /// Builds the leave-policy-not-allocated report. It always queries
    /// rptEmp.LeavePolicyNotAllocationReport with the page filters and has no session-cache or
    /// schedule path.
    /// </summary>
    public void LoadLeavePolicyNotAllocatedReport()
    {
        DataTable g_dt_Header = new DataTable();
        g_dt_Header = hdrTable.CreateHeader();
        g_dt_Header.TableName = "Header";
        DataRow l_dr_HeaderRow = g_dt_Header.NewRow();
        l_dr_HeaderRow["Link"] = 1;
        l_dr_HeaderRow["Hdr1"] = "";
        l_dr_HeaderRow["Hdr2"] = "";
        l_dr_HeaderRow["Address1"] = "";
        l_dr_HeaderRow["Address2"] = "";
        l_dr_HeaderRow["ReportName"] = "Leave Policy Not Allocated Report";
        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            l_dr_HeaderRow["FromDate"] = dtDate.Rows[0][0];
            l_dr_HeaderRow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            l_dr_HeaderRow["ToDate"] = "";
            l_dr_HeaderRow["FromDate"] = "";
        }
        g_dt_Header.Rows.Add(l_dr_HeaderRow);

        DataSet dsHdr = new DataSet();
        DataTable dtHeader = new DataTable();

        // The header is stored before the data query runs, so
        // Ses_rptHeader_LeavePolicyNotAllocated is written even when the query finds no rows.
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_LeavePolicyNotAllocated"] = dtHeader;
        }
        else
        {
            Session["Ses_rptHeader_LeavePolicyNotAllocated"] = dtHeader;
        }

        DataSet dtLeavePolicyNot_allocation = new DataSet();

        dtLeavePolicyNot_allocation = rptEmp.LeavePolicyNotAllocationReport(dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
        // Emptiness is judged on the first table by index. The "<= 0" test behaves like "== 0"
        // because Rows.Count is never negative.
        if (dtLeavePolicyNot_allocation.Tables[0].Rows.Count <= 0)
        {
            blnCheckDataExits = false;
            string strMsg = "<script language='javascript'>";
            strMsg = strMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            strMsg = strMsg + "</" + "script>";
            Page.RegisterStartupScript("Display Message", strMsg);
        }
        else
        {
            dtHdr = g_dt_Header;
            dtSource = dtLeavePolicyNot_allocation.Tables[0];
            rptFileName = Server.MapPath(rm.GetString("LeavePolicyNotAllocatedReport", ci));
            Session["Ses_dtHdr_LeavePolicyNotAllocated"] = dtHdr;
            Session["Ses_dtSource_LeavePolicyNotAllocated"] = dtSource;
            Session["Ses_rptFileName_LeavePolicyNotAllocated"] = rptFileName;
        }
    }

    /// <summary>
    /// Builds the cumulative weekly work hours report in either its detailed or its summary form.
    /// </summary>
    public void LoadWeeklyWorkHours()
    {
        // The sub-type starts from the ReportType query value and defaults to WeeklyWorkHours.
        // Spaces are turned back into '+' because URL decoding of a query string turns an
        // unescaped '+' into a space.
        string ReportSubType = (Request.QueryString["ReportType"] == null ? "WeeklyWorkHours" : Request.QueryString["ReportType"].Replace(" ", "+"));
        DataTable dtHeader = new DataTable();
        dtHeader = hdrTable.CreateHeader();
        dtHeader.TableName = "Header";
        DataRow dataRowHeader = dtHeader.NewRow();
        dataRowHeader["Link"] = 1;
        dataRowHeader["Hdr1"] = "";
        dataRowHeader["Hdr2"] = "";
        dataRowHeader["Address1"] = "";
        dataRowHeader["Address2"] = "";
        // The title reads "Detailed" only for the exact value WeeklyWorkHours; any other value,
        // such as SummaryReport, gives the Summary title. The title is fixed here, before the
        // scheduled branch below can rewrite ReportSubType.
        dataRowHeader["ReportName"] = (ReportSubType == "WeeklyWorkHours" ? "Cumulative Weekly Work Hours Detailed" : "Cumulative Weekly Work Hours Summary");

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            dataRowHeader["FromDate"] = dtDate.Rows[0][0];
            dataRowHeader["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            dataRowHeader["ToDate"] = "";
            dataRowHeader["FromDate"] = "";
        }
        dtHeader.Rows.Add(dataRowHeader);
        empName = employeeName;
        // In a scheduled run, the ReportType field value "0" maps to DetailedReport and anything
        // else maps to SummaryReport. This affects only the .rpt choice and
        // Session["Report_Type"], not the title already set.
        if (Request.QueryString["ScheduleId"] != null)
        {
            if (ReportType == "0")
            {
                ReportSubType = "DetailedReport";
            }
            else
            {
                ReportSubType = "SummaryReport";
            }
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);

        }
        else
        {
            // This call takes GradeLevel from Session["GradeLevel"] rather than from the page
            // field, and passes Designation without an Int32 conversion.
            dsEmp = rptEmp.SelectWeeklyWorkHours(empId, Level, dtFrom, dtTo, empName, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strSwipeCard, Convert.ToInt16(ParentLevelid), shft, Designation, Gender, Convert.ToInt32(strEmpAutoId));
        }
        // DataSet.Tables[string] returns null when no table has that name, so the null test covers
        // a result that lacks a "Table" table.
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strMsg = "<script language='javascript'>";
            strMsg = strMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            strMsg = strMsg + "</" + "script>";
            Page.RegisterStartupScript("Display Message", strMsg);
        }
        else
        {
            DataSet dsHdr = new DataSet();
            DataTable dtHeader1 = new DataTable();

            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                dtHeader1 = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
                Session["Ses_rptHeader_Cumulative"] = dtHeader1;
            }
            else
            {
                Session["Ses_rptHeader_Cumulative"] = dtHeader1;
            }

            // Two result tables are used. Table1 becomes the main report source, and Table holds
            // the detail rows stored as Ses_dtSourceDetails_Cumulative. Both are copies, so
            // session keeps tables independent of dsEmp.
            DataTable dt = dsEmp.Tables["Table1"].Copy();
            dtHdr = dtHeader;
            dtSource = dt;

            DataTable dtDetails = dsEmp.Tables["Table"].Copy();

            // Only a ReportSubType of exactly SummaryReport selects WeeklyWorkHoursSummary. For
            // example, a query value "Summary Report" becomes "Summary+Report", which gives the
            // Summary title but the WeeklyWorkHours file.
            rptFileName = Server.MapPath(rm.GetString(ReportSubType == "SummaryReport" ? "WeeklyWorkHoursSummary" : "WeeklyWorkHours", ci));
            // Report_Type is stored under a key without a report-specific suffix, so any later
            // writer of that key replaces it.
            Session["Report_Type"] = ReportSubType;
            Session["Ses_dtHdr_Cumulative"] = dtHdr;
            Session["Ses_dtSource_Cumulative"] = dtSource;
            Session["Ses_rptFileName_Cumulative"] = rptFileName;
            Session["Ses_dtSourceDetails_Cumulative"] = dtDetails;
        }
    }

    /// <summary>
    /// Builds the raw data report titled "Form 25 Report", either through rptEmp.RawData or through
    /// rptEmp.RawDataDashBoard, or from stored data on a scheduled run.
    /// </summary>
    public void RawData()
    {
        string empCat = string.Empty;
        string ModeOfEntry = string.Empty;
        DataTable dtDateTable = new DataTable();

        DataTable dtHeader = new DataTable();
        dtHeader = hdrTable.CreateHeader();
        dtHeader.TableName = "Header";
        DataRow r = dtHeader.NewRow();
        r["Link"] = 1;
        r["Hdr1"] = "";
        r["Hdr2"] = "";
        r["Address1"] = "";
        r["Address2"] = "";
        r["ReportName"] = "Form 25 Report";

        string flag = "";
        string strEmpCodeMachineCode = "";
        String fromDate = "";
        String ToDate = "";

        // fromDate and ToDate are read from the query string on every path, including scheduled
        // runs. These locals, not the dtFrom and dtTo fields, go to GetDateMonth and to both
        // rptEmp queries below.
        fromDate = Convert.ToString(Request.QueryString["dtFrom"]);
            ToDate = Convert.ToString(Request.QueryString["dtTo"]);
        dtDate = rptEmp.GetDateMonth(fromDate, ToDate);
            if (dtDate.Rows.Count > 0)
            {
                r["FromDate"] = dtDate.Rows[0][0];
                r["ToDate"] = dtDate.Rows[0][1];
            }
            else
            {
                r["ToDate"] = "";
                r["FromDate"] = "";
            }
        
        dtHeader.Rows.Add(r);
        string empName = "";
        string empId = "";


        empName = Convert.ToString(Request.QueryString["EmpName"]);
            empId = Convert.ToString(Request.QueryString["empid"]);
        // Both the drop-down placeholder "-Select-" and an empty value leave empCat empty. The
        // EmpType check below treats ModeOfEntry the same way.
        if (Convert.ToString(Request.QueryString["EmpCategory"]) != "-Select-" && Convert.ToString(Request.QueryString["EmpCategory"]) != "")
        {
            empCat = Convert.ToString(Request.QueryString["EmpCategory"]);
        }
        else
        {
            empCat = string.Empty;
        }
        if (Convert.ToString(Request.QueryString["EmpType"]) != "-Select-" && Convert.ToString(Request.QueryString["EmpType"]) != "")
        {
            ModeOfEntry = Convert.ToString(Request.QueryString["EmpType"]);
        }
        else
        {
            ModeOfEntry = string.Empty;
        }



        DataSet dsHdr = new DataSet();
        DataTable dtHeader1 = new DataTable();

        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeader1 = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_RawData"] = dtHeader1;
        }
        else
        {
            Session["Ses_rptHeader_RawData"] = dtHeader1;
        }

        // This local dsEmp hides the page-level dsEmp field, so the raw data result is not visible
        // to other methods through that field.
        DataSet dsEmp = new DataSet();
        DataTable dtTable = new DataTable();
        // Scheduled runs always use the ReportFile_RawData layout, whatever the value of
        // RawDataDashboard.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
            dtTable = dsEmp.Tables["Table"].Copy();
            rptFileName = Server.MapPath(rm.GetString("ReportFile_RawData", ci));

        }
        else
        {
            // A RawDataDashboard value of 1 calls rptEmp.RawData with ProcessType and uses the
            // ReportFile_RawData resource. Any other value calls rptEmp.RawDataDashBoard and maps
            // the literal RptRawDataDashboard.rpt relative to the current request's folder.
            if (RawDataDashboard == 1)
            {
                dsEmp = rptEmp.RawData(fromDate, ToDate, empId, employeeName, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(ParentLevelid), EmployeeCategory, EmployeeType, Convert.ToInt32(Designation), Gender, ProcessType,Convert.ToInt32(strEmpAutoId));
                dtTable = dsEmp.Tables["Table"].Copy();
                rptFileName = Server.MapPath(rm.GetString("ReportFile_RawData", ci));
            }
            else
            {
                dsEmp = rptEmp.RawDataDashBoard(fromDate, ToDate, empId, employeeName, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(ParentLevelid), EmployeeCategory, EmployeeType, Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
                dtTable = dsEmp.Tables["Table"].Copy();
                rptFileName = Server.MapPath("RptRawDataDashboard.rpt");

            }
        }
        // The session keys are written before the emptiness check, so on an empty result the
        // RawData keys still hold the empty table and the file path.
        dtHdr = dtHeader;
        dtSource = dtTable;
        Session["Ses_dtHdr_RawData"] = dtHdr;
        Session["Ses_dtSource_RawData"] = dtSource;
        Session["Ses_rptFileName_RawData"] = rptFileName;
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strMsg = "<script language='javascript'>";
            strMsg = strMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            strMsg = strMsg + "</" + "script>";
            Page.RegisterStartupScript("Display Message", strMsg);
        }
    }

    /// <summary>
    /// Works like RawData but stores under _RawData_Latest keys. It passes the dtFrom and dtTo
    /// fields rather than locals and resolves both layouts through resource keys.
    /// </summary>
    public void RawData_Latest()
    {
        string empCat = string.Empty;
        string ModeOfEntry = string.Empty;
        DataTable dtDateTable = new DataTable();

        DataTable dtHeader = new DataTable();
        dtHeader = hdrTable.CreateHeader();
        dtHeader.TableName = "Header";
        DataRow r = dtHeader.NewRow();
        r["Link"] = 1;
        r["Hdr1"] = "";
        r["Hdr2"] = "";
        r["Address1"] = "";
        r["Address2"] = "";
        r["ReportName"] = "Form 25 Report";

        string fromDate = string.Empty;
        string ToDate = string.Empty;
        // Only outside a scheduled run are the dtFrom and dtTo fields overwritten from the query
        // string. A scheduled run keeps whatever values those fields already hold, and other
        // methods later see any overwritten values.
        if (Request.QueryString["ScheduleId"] == null)
        {
            dtFrom = "";
            dtTo = "";
            dtFrom = Convert.ToString(Request.QueryString["dtFrom"]);
            dtTo = Convert.ToString(Request.QueryString["dtTo"]);
        }
        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            r["FromDate"] = dtDate.Rows[0][0];
            r["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            r["ToDate"] = "";
            r["FromDate"] = "";
        }
        dtHeader.Rows.Add(r);

        string empName = "";
        string empId = "";


        empName = Convert.ToString(Request.QueryString["EmpName"]);


        if (Convert.ToString(Request.QueryString["EmpCategory"]) != "-Select-" && Convert.ToString(Request.QueryString["EmpCategory"]) != "")
        {
            empCat = Convert.ToString(Request.QueryString["EmpCategory"]);
        }
        else
        {
            empCat = string.Empty;
        }
        if (Convert.ToString(Request.QueryString["EmpType"]) != "-Select-" && Convert.ToString(Request.QueryString["EmpType"]) != "")
        {
            ModeOfEntry = Convert.ToString(Request.QueryString["EmpType"]);
        }
        else
        {
            ModeOfEntry = string.Empty;
        }


        empId = Convert.ToString(Request.QueryString["empid"]);


        DataSet dsHdr = new DataSet();
        DataTable dtHeader1 = new DataTable();

        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeader1 = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_RawData_Latest"] = dtHeader1;
        }
        else
        {
            Session["Ses_rptHeader_RawData_Latest"] = dtHeader1;
        }

        DataSet dsEmp = new DataSet();
        DataTable dtTable = new DataTable();

        // Scheduled runs always use the ReportFile_RawDataLatest layout.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
            dtTable = dsEmp.Tables["Table"].Copy();
            rptFileName = Server.MapPath(rm.GetString("ReportFile_RawDataLatest", ci));

        }
        else
        {
            // The value 1 calls RawData with ProcessType and ReportFile_RawDataLatest; any other
            // value calls RawDataDashBoard with the ReportFile_RptRawDataDashboard resource.
            if (RawDataDashboard == 1)
            {
                dsEmp = rptEmp.RawData(dtFrom, dtTo, empId, employeeName, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(ParentLevelid), EmployeeCategory, EmployeeType, Convert.ToInt32(Designation), Gender, ProcessType,Convert.ToInt32(strEmpAutoId));
                dtTable = dsEmp.Tables["Table"].Copy();
                rptFileName = Server.MapPath(rm.GetString("ReportFile_RawDataLatest", ci));
            }
            else
            {
                dsEmp = rptEmp.RawDataDashBoard(dtFrom, dtTo, empId, employeeName, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(ParentLevelid), EmployeeCategory, EmployeeType, Convert.ToInt32(Designation), Gender,Convert.ToInt32(strEmpAutoId));
                dtTable = dsEmp.Tables["Table"].Copy();
                rptFileName = Server.MapPath(rm.GetString("ReportFile_RptRawDataDashboard", ci));

            }
        }
        // As in RawData, the session keys are set before the emptiness check, so they are written
        // even when the alert fires.
        dtHdr = dtHeader;
        dtSource = dtTable;
        Session["Ses_dtHdr_RawData_Latest"] = dtHdr;
        Session["Ses_dtSource_RawData_Latest"] = dtSource;
        Session["Ses_rptFileName_RawData_Latest"] = rptFileName;
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strMsg = "<script language='javascript'>";
            strMsg = strMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            strMsg = strMsg + "</" + "script>";
            Page.RegisterStartupScript("Display Message", strMsg);
        }
    }


    /// <summary>
    /// Builds a single-date summary or details report. Only FromDate is filled in the header, and
    /// ToDate keeps the column's default value.
    /// </summary>
    public void LoadSummaryReport()
    {
        
        DataTable g_dt_Header = new DataTable();
        g_dt_Header = hdrTable.CreateHeader();
        g_dt_Header.TableName = "Header";
        DataRow l_dr_HeaderRow = g_dt_Header.NewRow();
        l_dr_HeaderRow["Link"] = 1;
        l_dr_HeaderRow["Hdr1"] = "";
        l_dr_HeaderRow["Hdr2"] = "";
        l_dr_HeaderRow["Address1"] = "";
        l_dr_HeaderRow["Address2"] = "";
        l_dr_HeaderRow["ReportName"] = "Summary Report";

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            l_dr_HeaderRow["FromDate"] = dtDate.Rows[0][0];
        }
        else
        {
            l_dr_HeaderRow["FromDate"] = "";
        }
        g_dt_Header.Rows.Add(l_dr_HeaderRow);

        DataSet dsHdr = new DataSet();
        DataTable dtHeader = new DataTable();

        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_Summary"] = dtHeader;
        }
        else
        {
            Session["Ses_rptHeader_Summary"] = dtHeader;
        }

        DataSet dtTimeSum = new DataSet();
        DataTable dt;
        // Scheduled runs always use the SummaryReport layout and store Tables[1] as the shift
        // source, Ses_dtSource_SummaryShift.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dtTimeSum = rptEmp.SelectReportData(Filters, ReportName, ReportType);
            rptFileName = Server.MapPath(rm.GetString("SummaryReport", ci));
            dt = new DataTable();
            dt = dtTimeSum.Tables[1];
            Session["Ses_dtSource_SummaryShift"] = dt;
        }
        else
        {
            // ReportType "SummaryReport" calls SelectSummaryReport with dtFrom and a literal 1,
            // then stores Tables[1] as the shift source. "DetailsReport" calls SelectDetailsReport
            // and writes no shift table.
            if (ReportType == "SummaryReport")
            {
                dtTimeSum = rptEmp.SelectSummaryReport(dtFrom, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(ParentLevelid), shft, 1,Convert.ToInt32(strEmpAutoId));
                rptFileName = Server.MapPath(rm.GetString("SummaryReport", ci));
                dt = new DataTable();
                dt = dtTimeSum.Tables[1];
                Session["Ses_dtSource_SummaryShift"] = dt;
             }
            else if (ReportType == "DetailsReport")
            {
                dtTimeSum = rptEmp.SelectDetailsReport(dtFrom, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(ParentLevelid), shft, Convert.ToInt32(strEmpAutoId));

                rptFileName = Server.MapPath(rm.GetString("DetailsReport", ci));
            }
        }
        // Emptiness is judged on Tables[0] alone. A shift table already stored in session stays
        // there even when the alert fires.
        if (dtTimeSum.Tables[0].Rows.Count <= 0)
        {
            blnCheckDataExits = false;
            string strMsg = "<script language='javascript'>";
            strMsg = strMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            strMsg = strMsg + "</" + "script>";
            Page.RegisterStartupScript("Display Message", strMsg);
        }
        else
        {
            // Tables[0] becomes the main source, and its header and file path are written only
            // when rows exist.
            dtHdr = g_dt_Header;
            dtSource = dtTimeSum.Tables[0];
            Session["Ses_dtHdr_Summary"] = dtHdr;
            Session["Ses_dtSource_Summary"] = dtSource;
            Session["Ses_rptFileName_Summary"] = rptFileName;
        }


    }

}
