/*
 * Prepares the data for a group of attendance, closure and entry reports in the report viewer
 * page, with one loader method per report. Each loader fills a one-row header table with fixed
 * titles and the date range from GetDateMonth. It then fetches rows through rptEmp: several
 * loaders use the shared SelectReportData when the query string carries a ScheduleId, and
 * otherwise call a report-specific query. It picks the layout file through the resource manager.
 * Results go to the shared page fields dtHdr, dtSource and rptFileName, and to Session under keys
 * suffixed with the report name, together with a parent-level header table. When no rows come
 * back, blnCheckDataExits is cleared and a startup script shows a localized alert and closes the
 * window; two helpers build and fill a single-row logo table.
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
using System.Drawing;
using System.IO;


public partial class Reports_ReportViewer : System.Web.UI.Page
{

    //------------------------------------------------Audit Trail Report Details---------------------------------------------------------------------//
    public void LoadAuditTrailReport()
    {
        // The header schema comes from hdrTable.CreateHeader. This method writes Link, Hdr1, Hdr2,
        // Address1, Address2, ReportName, FromDate and ToDate into its single row, and every
        // loader below follows the same pattern.
        DataTable dt = new DataTable(); dt = hdrTable.CreateHeader(); dt.TableName = "Header";
        DataRow rw = dt.NewRow();
        // Link is set to 1, the same value this method later writes into the Link column it adds
        // to every data row.
        rw["Link"] = 1; rw["Hdr1"] = " "; rw["Hdr2"] = " "; rw["Address1"] = " "; rw["Address2"] = " "; rw["ReportName"] = ("Audit Trail Report");

        // GetDateMonth turns the chosen range into display values, and only its first row is read:
        // column 0 becomes FromDate and column 1 becomes ToDate. An empty result sets both to
        // empty strings, so the header columns are never left unset.
        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        { rw["FromDate"] = dtDate.Rows[0][0]; rw["ToDate"] = dtDate.Rows[0][1]; }
        else
        { rw["ToDate"] = ""; rw["FromDate"] = ""; }
        // The row is added only after both dates are filled, so the header table ends up holding
        // exactly one complete row.
        dt.Rows.Add(rw);

        // Unlike most loaders here, this one ignores ScheduleId and always queries by date range,
        // table description and operation.
        dsEmp = rptEmp.SelectAuditTrailReport(dtFrom, dtTo, TableDescription, Operation);
        // The DataSet indexer returns null when no table is named Table, so a missing table and an
        // empty one both count as no data.
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            // Clearing blnCheckDataExits tells the caller that no report was prepared. On this
            // path dtHdr, dtSource, rptFileName and the session entries are not assigned, so they
            // keep whatever they held before.
            blnCheckDataExits = false;
            // The script alerts the localized Alert_Thereisnorecord text and then closes the
            // browser window. RegisterStartupScript emits it to run as the page loads, and a
            // second registration under the same key in one request is ignored.
            string scr = "<script language='javascript'>";
            scr += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            scr += "</script>";
            Page.RegisterStartupScript("Display Message", scr);
        }
        else
        {

            DataSet dsHdr = new DataSet();
            DataTable dtHeader = new DataTable();
            // Convert.ToInt16 throws OverflowException for values outside -32768..32767. A nonzero
            // id loads its header through getHeader, while zero stores an empty DataTable so the
            // session key is still set.
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid)); Session["Ses_rptHeader_AuditTrail"] = dtHeader;
            }
            else
            {
                Session["Ses_rptHeader_AuditTrail"] = dtHeader;
            }

            DataTable dtsrc = new DataTable();
            // Copy duplicates both schema and rows, so adding the Link column below leaves the
            // table inside dsEmp unchanged.
            dtsrc = dsEmp.Tables["Table"].Copy();

            // A column added to a table that already has rows starts as DBNull in each of them,
            // which is why the loop below fills it.
            DataColumn PTypeColumn = new DataColumn("Link", System.Type.GetType("System.Int32"));
            dtsrc.Columns.Add(PTypeColumn);

            // Every row gets Link 1. For example, three audit rows all end up with Link 1, equal
            // to the header row's Link.
            for (int i = 0; i < dtsrc.Rows.Count; i++)
            {
                dtsrc.Rows[i]["Link"] = 1;
            }


            // The page fields hold only the latest report prepared in this request. The session
            // copies are keyed per report, so different reports do not overwrite each other's
            // entries.
            dtHdr = dt;
            dtSource = dtsrc;
            // The resource key rptAuditTrail yields a virtual path, which Server.MapPath turns
            // into a physical file path on the server.
            rptFileName = Server.MapPath((string)rm.GetString("rptAuditTrail", ci));
            Session["Ses_dtHdr_AuditTrail"] = dtHdr;
            Session["Ses_dtSource_AuditTrail"] = dtSource;
            Session["Ses_rptFileName_AuditTrail"] = rptFileName;

        }

    }
    //------------------------------------------------End Audit Trail Report Details---------------------------------------------------------------------//   

    //------------------------------------------------Month Closure Report Details---------------------------------------------------------------------//
    public void LoadMonthClosureReport()
    {
        DataTable dt = new DataTable(); dt = hdrTable.CreateHeader(); dt.TableName = "Header";

        DataRow rw = dt.NewRow();
        // Unlike the audit and entry reports, this header carries fixed organisation text in Hdr1,
        // Hdr2, Address1 and Address2.
        rw["Link"] = 1; rw["Hdr1"] = "Northwind Pharma Ltd"; rw["Hdr2"] = "NORTHWIND";
        rw["Address1"] = "HeadOffice"; rw["Address2"] = "Central City";
        rw["ReportName"] = ("Early Exit Report");

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        { rw["FromDate"] = dtDate.Rows[0][0]; rw["ToDate"] = dtDate.Rows[0][1]; }
        else { rw["ToDate"] = ""; rw["FromDate"] = ""; }



        dt.Rows.Add(rw);

        // Month closure data comes from SelectPayrollReport, keyed by MonthClosureId plus the
        // employee filters and the user's group name from Session; this report has no scheduled
        // path. Designation and strEmpAutoId go through Convert.ToInt32, which throws if they
        // cannot be read as numbers.
        dsEmp = rptEmp.SelectPayrollReport(this.Level, this.employeeName, this.MonthClosureId, this.empId, this.EmployeeCategory, this.EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender,Convert.ToInt32(strEmpAutoId));


        // The no-data rule is the same as in the audit report: a missing or empty Table ends here
        // with the alert.
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string scr = "<script language='javascript'>";
            scr += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            scr += "</script>";
            Page.RegisterStartupScript("Display Message", scr);
        }
        else
        {
            DataSet dsHdr = new DataSet();
            DataTable dtHeader = new DataTable();

            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid)); Session["Ses_rptHeader_MonthClosure"] = dtHeader;
            }
            else
            {
                Session["Ses_rptHeader_MonthClosure"] = dtHeader;
            }

            dtHdr = dt;
            // The data is read from Tables[0], while the check above reads Tables["Table"]. Both
            // refer to the same table whenever the first table carries Table, the default name
            // DataAdapter.Fill gives it.
            dtSource = dsEmp.Tables[0];
            // PayRollrpt is the resource key for the month closure layout file.
            rptFileName = Server.MapPath((string)rm.GetString("PayRollrpt", ci));
            Session["Ses_dtHdr_MonthClosure"] = dtHdr;
            Session["Ses_dtSource_MonthClosure"] = dtSource;
            Session["Ses_rptFileName_MonthClosure"] = rptFileName;

        }

    }
    //------------------------------------------------End Month Closure Report Details---------------------------------------------------------------------//    

    //------------------------------------------------Year Closure Report Details---------------------------------------------------------------------//
    public void LoadYearClosureReport()
    {
        DataTable dt = new DataTable(); dt = hdrTable.CreateHeader(); dt.TableName = "Header";

        DataRow rw = dt.NewRow();
        rw["Link"] = 1; rw["Hdr1"] = "Northwind Pharma Ltd"; rw["Hdr2"] = "NORTHWIND";
        rw["Address1"] = "HeadOffice"; rw["Address2"] = "Central City";
        rw["ReportName"] = ("Early Exit Report");

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            rw["FromDate"] = dtDate.Rows[0][0]; rw["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            rw["ToDate"] = "";
            rw["FromDate"] = "";
        }

        dt.Rows.Add(rw);

        // Year closure queries SelectYearClosureReport keyed by YearSettingsId, with the same
        // employee filters and conversions as the month closure loader.
        dsEmp = rptEmp.SelectYearClosureReport(this.Level, this.employeeName, this.YearSettingsId, this.empId, this.EmployeeCategory, this.EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16( ParentLevelid), Convert.ToInt32(Designation), Gender ,Convert.ToInt32(strEmpAutoId));


        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string scr = "<script language='javascript'>";
            scr += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            scr += "</script>";
            Page.RegisterStartupScript("Display Message", scr);
        }
        else
        {
            DataSet dsHdr = new DataSet();
            DataTable dtHeader = new DataTable();
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid)); Session["Ses_rptHeader_YearClosure"] = dtHeader;
            }
            else
            {
                Session["Ses_rptHeader_YearClosure"] = dtHeader;
            }

            dtHdr = dt;
            dtSource = dsEmp.Tables[0];
            // rptYearClosure names the layout file. The session keys below use the YearClosure
            // suffix so they stay apart from the MonthClosure entries.
            rptFileName = Server.MapPath((string)rm.GetString("rptYearClosure", ci));
            Session["Ses_dtHdr_YearClosure"] = dtHdr;
            Session["Ses_dtSource_YearClosure"] = dtSource;
            Session["Ses_rptFileName_YearClosure"] = rptFileName;

        }

    }
    //------------------------------------------------End Year Closure Report Details---------------------------------------------------------------------//    

    //------------------------------------------------Permission Report Details---------------------------------------------------------------------//
    public void LoadPermissionReport()
    {
        DataTable dt = new DataTable(); dt = hdrTable.CreateHeader(); dt.TableName = "Header";
        DataRow rw = dt.NewRow();
        // The title and address fields are empty strings here, whereas the audit report writes
        // single spaces into them.
        rw["Link"] = 1; rw["Hdr1"] = ""; rw["Hdr2"] = ""; rw["Address1"] = ""; rw["Address2"] = "";
        rw["ReportName"] = ("Permission Report");


        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        { rw["FromDate"] = dtDate.Rows[0][0]; rw["ToDate"] = dtDate.Rows[0][1]; }
        else
        { rw["ToDate"] = ""; rw["FromDate"] = ""; }



        dt.Rows.Add(rw);

        // When a ScheduleId is in the query string, SelectReportData runs with the stored Filters,
        // ReportName and ReportType instead of the on-screen filters. Only the presence of the key
        // matters, not its value.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            // The interactive query passes the date range, the employee filters, Status and the
            // user's group name from Session. Here strEmpAutoId goes through Convert.ToInt64, not
            // Convert.ToInt32.
            dsEmp = rptEmp.SelectPermissionReport(dtFrom, dtTo, (string)employeeName, (string)Level, (string)empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), (string)GradeLevel, Status, (string)strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), (string)Gender , Convert.ToInt64(strEmpAutoId));
        }
        
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string scr = "<script language='javascript'>";
            scr += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            scr += "</script>";
            Page.RegisterStartupScript("Display Message", scr);
        }
        else
        {

            DataSet dsHdr = new DataSet();
            DataTable dtHeader = new DataTable();

            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid)); Session["Ses_rptHeader_Permission"] = dtHeader;
            }
            else
            {
                Session["Ses_rptHeader_Permission"] = dtHeader;
            }

            dtHdr = dt;
            dtSource = dsEmp.Tables[0];
            // PermissionReport is the resource key for this layout file, and the session keys use
            // the Permission suffix.
            rptFileName = Server.MapPath((string)rm.GetString("PermissionReport", ci));
            Session["Ses_dtHdr_Permission"] = dtHdr;
            Session["Ses_dtSource_Permission"] = dtSource;
            Session["Ses_rptFileName_Permission"] = rptFileName;

        }

    }
    //------------------------------------------------End Permission Report Details---------------------------------------------------------------------//  

    //------------------------------------------------Manual Time Entry Report Details---------------------------------------------------------------------//
    public void LoadManualTimeEntryReport()
    {
        DataTable dt = new DataTable(); dt = hdrTable.CreateHeader(); dt.TableName = "Header";



        DataRow rw = dt.NewRow();
        rw["Link"] = 1; rw["Hdr1"] = ""; rw["Hdr2"] = ""; rw["Address1"] = ""; rw["Address2"] = "";
        rw["ReportName"] = ("Manual Entry Report");


        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        { rw["FromDate"] = dtDate.Rows[0][0]; rw["ToDate"] = dtDate.Rows[0][1]; }
        else
        { rw["ToDate"] = ""; rw["FromDate"] = ""; }



        dt.Rows.Add(rw);
        // Scheduled runs use SelectReportData. Otherwise SelectManualTimeEntryReport filters by
        // employee, range, level, category, type, group, grade, Status, swipe card, parent level,
        // designation and gender.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            dsEmp = rptEmp.SelectManualTimeEntryReport(employeeName, empId, dtFrom, dtTo, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, Status, (string)strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender,Convert.ToInt32( strEmpAutoId));
        }


        if (dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string scr = "<script language='javascript'>";
            scr += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            scr += "</script>";
            Page.RegisterStartupScript("Display Message", scr);
        }
        else
        {


            DataSet dsHdr = new DataSet();
            DataTable dtHeader = new DataTable();
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid)); Session["Ses_rptHeader_ManualTimeEntry"] = dtHeader;
            }
            else
            {
                Session["Ses_rptHeader_ManualTimeEntry"] = dtHeader;
            }

            dtHdr = dt;
            dtSource = dsEmp.Tables[0];
            // rptManualTimeEntry names the layout, and all four session entries for this report
            // use the ManualTimeEntry suffix.
            rptFileName = Server.MapPath((string)rm.GetString("rptManualTimeEntry", ci));
            Session["Ses_dtHdr_ManualTimeEntry"] = dtHdr;
            Session["Ses_dtSource_ManualTimeEntry"] = dtSource;
            Session["Ses_rptFileName_ManualTimeEntry"] = rptFileName;

        }

    }
    //------------------------------------------------End Manual Time Entry Report Details---------------------------------------------------------------------//   

    //------------------------------------------------OnDuty Entry Report Details---------------------------------------------------------------------//    
    public void LoadOnDutyEntryReport()
    {
        DataTable dt = new DataTable(); dt = hdrTable.CreateHeader(); dt.TableName = "Header";

        DataRow rw = dt.NewRow();
        rw["Link"] = 1; rw["Hdr1"] = ""; rw["Hdr2"] = ""; rw["Address1"] = ""; rw["Address2"] = "";
        rw["ReportName"] = ("OnDuty Entry Report");


        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        { rw["FromDate"] = dtDate.Rows[0][0]; rw["ToDate"] = dtDate.Rows[0][1]; }
        else
        { rw["ToDate"] = ""; rw["FromDate"] = ""; }



        dt.Rows.Add(rw);
        // This is the same scheduled-or-interactive split as the manual entry loader, with
        // SelectOnDutyEntryReport taking the same parameter list.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            dsEmp = rptEmp.SelectOnDutyEntryReport(employeeName, empId, dtFrom, dtTo, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, Status, (string)strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
        }

        if (dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string scr = "<script language='javascript'>";
            scr += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            scr += "</script>";
            Page.RegisterStartupScript("Display Message", scr);
        }
        else
        {
            DataSet dsHdr = new DataSet();
            DataTable dtHeader = new DataTable();
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid)); Session["Ses_rptHeader_OnDutyEntry"] = dtHeader;
            }
            else
            {
                Session["Ses_rptHeader_OnDutyEntry"] = dtHeader;
            }

            dtHdr = dt;
            dtSource = dsEmp.Tables[0];
            // rptOnDutyEntry names the layout, and the session entries use the OnDutyEntry suffix.
            rptFileName = Server.MapPath((string)rm.GetString("rptOnDutyEntry", ci));
            Session["Ses_dtHdr_OnDutyEntry"] = dtHdr;
            Session["Ses_dtSource_OnDutyEntry"] = dtSource;
            Session["Ses_rptFileName_OnDutyEntry"] = rptFileName;

        }

    }
    //------------------------------------------------End OnDuty Entry Report Details---------------------------------------------------------------------//   

    //------------------------------------------------Shift Not Allocated Report Details---------------------------------------------------------------------//
    public void LoadShiftNotAllocatedReport()
    {

        DataTable dt = new DataTable(); dt = hdrTable.CreateHeader(); dt.TableName = "Header";



        DataRow rw = dt.NewRow();
        rw["Link"] = 1; rw["Hdr1"] = ""; rw["Hdr2"] = ""; rw["Address1"] = ""; rw["Address2"] = "";
        rw["ReportName"] = ("Shift Not Allocated Report");


        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        { rw["FromDate"] = dtDate.Rows[0][0]; rw["ToDate"] = dtDate.Rows[0][1]; }
        else
        { rw["ToDate"] = ""; rw["FromDate"] = ""; }



        dt.Rows.Add(rw);

        DataSet dsHdr = new DataSet();
        DataTable dtHeader = new DataTable();

        // Here the parent-level header is stored in Session before the data is fetched, so
        // Ses_rptHeader_ShiftNotAllocated is set even when no rows come back.
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid)); Session["Ses_rptHeader_ShiftNotAllocated"] = dtHeader;
        }
        else
        {
            Session["Ses_rptHeader_ShiftNotAllocated"] = dtHeader;
        }
        // The result goes into a local DataSet rather than dsEmp, so dsEmp keeps its previous
        // contents after this loader runs.
        DataSet ds = new DataSet();
        if (Request.QueryString["ScheduleId"] != null)
        {
            ds = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            // SelectNotAllocationReport takes no Status argument, and strEmpAutoId is converted
            // with Convert.ToInt64.
            ds = rptEmp.SelectNotAllocationReport(dtFrom, dtTo, (string)employeeName, (string)Level, (string)empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), (string)GradeLevel, (string)strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt64(strEmpAutoId));
        }

        if (!(ds.Tables[0].Rows.Count > 0))
        {
            blnCheckDataExits = false;
            string scr = "<script language='javascript'>";
            scr += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            scr += "</script>";
            Page.RegisterStartupScript("Display Message", scr);
        }

        else
        {

            dtHdr = dt;
            dtSource = ds.Tables[0];
            // shiftNotAllocatedReport is the resource key for the layout, used only when rows
            // exist.
            rptFileName = Server.MapPath((string)rm.GetString("shiftNotAllocatedReport", ci));
            Session["Ses_dtHdr_ShiftNotAllocated"] = dtHdr;
            Session["Ses_dtSource_ShiftNotAllocated"] = dtSource;
            Session["Ses_rptFileName_ShiftNotAllocated"] = rptFileName;

        }

    }
    //------------------------------------------------End Shift Not Allocated Report Details---------------------------------------------------------------------//   

    //------------------------------------------------Absent Report Details---------------------------------------------------------------------//   
    public void LoadAbsentReport()
    {
        DataTable dt = new DataTable(); dt = hdrTable.CreateHeader(); dt.TableName = "Header";

        DataRow rw = dt.NewRow();
        rw["Link"] = 1; rw["Hdr1"] = ""; rw["Hdr2"] = ""; rw["Address1"] = ""; rw["Address2"] = "";
        rw["ReportName"] = ("Absentes Report");


        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        { rw["FromDate"] = dtDate.Rows[0][0]; rw["ToDate"] = dtDate.Rows[0][1]; }
        else
        { rw["ToDate"] = ""; rw["FromDate"] = ""; }



        dt.Rows.Add(rw);
        // The condition is reversed compared with the other loaders, but the effect is the same:
        // without a ScheduleId, SelectAbsent runs and also receives shft, absentType and a
        // trailing 0 argument.
        if (Request.QueryString["ScheduleId"] == null)
        {
            dsEmp = rptEmp.SelectAbsent(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, (string)strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, absentType, Convert.ToInt64(strEmpAutoId),0);
        }
        else
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }

        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string scr = "<script language='javascript'>";
            scr += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            scr += "</script>";
            Page.RegisterStartupScript("Display Message", scr);
        }
        else
        {
            DataSet dsHdr = new DataSet();
            DataTable dtHeader = new DataTable();
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid)); Session["Ses_rptHeader_Absentees"] = dtHeader;
            }
            else
            {
                Session["Ses_rptHeader_Absentees"] = dtHeader;
            }

            dtHdr = dt;
            dtSource = dsEmp.Tables[0];
            // The tabular absentReport layout is used when Normal equals exactly "True", or for
            // any scheduled run. Any other Normal value, such as "False" or null, picks the
            // rptAbsentGraph layout.
            if (Normal == "True" || Request.QueryString["ScheduleId"] != null)
            {
                rptFileName = Server.MapPath((string)rm.GetString("absentReport", ci));
            }
            else
            {
                rptFileName = Server.MapPath((string)rm.GetString("rptAbsentGraph", ci));

            }
            // Whichever layout was chosen, the same three Absentees session keys receive it, so a
            // later run overwrites the earlier choice.
            Session["Ses_dtHdr_Absentees"] = dtHdr;
            Session["Ses_dtSource_Absentees"] = dtSource;
            Session["Ses_rptFileName_Absentees"] = rptFileName;
        }



    }
    //------------------------------------------------End Absent Report Details---------------------------------------------------------------------//   

    //------------------------------------------------Less Hours Worked Report Details---------------------------------------------------------------------//   
    public void LoadLessHoursWorkedReport()
    {

        DataTable dt = new DataTable(); dt = hdrTable.CreateHeader(); dt.TableName = "Header";

        DataRow rw = dt.NewRow();
        rw["Link"] = 1; rw["Hdr1"] = ""; rw["Hdr2"] = ""; rw["Address1"] = ""; rw["Address2"] = "";
        rw["ReportName"] = ("LessHoursWorked");

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        { rw["FromDate"] = dtDate.Rows[0][0]; rw["ToDate"] = dtDate.Rows[0][1]; }
        else
        { rw["ToDate"] = ""; rw["FromDate"] = ""; }
        dt.Rows.Add(rw);


        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            // SummaryOrDetail goes to the query and also chooses the layout below, so a single
            // flag selects both the data and the file.
            dsEmp = rptEmp.SelectLessHoursWorkedReport(empId, dtFrom, dtTo, employeeName, shft, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, (string)strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, SummaryOrDetail, Convert.ToInt64(strEmpAutoId));
        }

        DataSet dsHdr = new DataSet();
        DataTable dtHeader = new DataTable();

        // The header table is stored before the no-data check, so it is set whether or not rows
        // were returned.
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid)); Session["Ses_rptHeader_LessHoursWorked"] = dtHeader;
        }
        else
        {
            Session["Ses_rptHeader_LessHoursWorked"] = dtHeader;
        }

        dtHdr = dt;
        dtSource = dsEmp.Tables[0];
        // Only the exact value "D" selects the detail layout; "S", an empty string or any other
        // value falls through to rptLessHoursWorked_Summary.
        if (SummaryOrDetail == "D")
        {
            rptFileName = Server.MapPath((string)rm.GetString("rptLessHoursWorked", ci));
        }
        else
        {
            rptFileName = Server.MapPath((string)rm.GetString("rptLessHoursWorked_Summary", ci));
        }
        Session["Ses_dtHdr_LessHoursWorked"] = dtHdr;
        Session["Ses_dtSource_LessHoursWorked"] = dtSource;
        Session["Ses_rptFileName_LessHoursWorked"] = rptFileName;
        // The page fields and session entries are written before this check. On an empty result
        // they therefore hold this run's empty table and file path, while blnCheckDataExits is
        // cleared.
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string scr = "<script language='javascript'>";
            scr += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            scr += "</script>";
            Page.RegisterStartupScript("Display Message", scr);
        }

    }
    //------------------------------------------------End Less Hours Worked Report Details---------------------------------------------------------------------//   

    //-----------------------------------------------Countfactor Workingdays Report Details--------------------------------------------------------//

    public void LoadCountfactorWorkingdays()
    {

        // This loader reverses the usual order. The data and report file are stored first, then
        // the parent-level header, then the header row, and the no-data check runs last, so every
        // session entry is set even when no rows come back.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            dsEmp = rptEmp.SelectCountfactorWorkingdays(employeeName, empId, dtFrom, dtTo, this.Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), this.Gender, Convert.ToInt32(this.strEmpAutoId));
        }

        // Tables[0] is read before any check, and its rows go to the page field and Session as
        // returned.
        dtSource = dsEmp.Tables[0];
        rptFileName = Server.MapPath((string)rm.GetString("rptCountfactorWorkingDays", ci));
        Session["Ses_dtSource_CountfactorWorkingdays"] = dtSource;
        Session["Ses_rptFileName_CountfactorWorkingdays"] = rptFileName;


        DataTable dtHeader = new DataTable();

        if (Convert.ToInt16(this.ParentLevelid) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(this.ParentLevelid)); Session["Ses_rptHeader_CountfactorWorkingdays"] = dtHeader;
        }
        else
        {
            Session["Ses_rptHeader_CountfactorWorkingdays"] = dtHeader;
        }




        // The header row is built after the data, but its content depends only on dtFrom and dtTo,
        // not on the query result.
        DataTable dt = new DataTable(); dt = hdrTable.CreateHeader(); dt.TableName = "Header";

        DataRow rw = dt.NewRow();
        rw["Link"] = 1; rw["Hdr1"] = ""; rw["Hdr2"] = ""; rw["Address1"] = ""; rw["Address2"] = "";
        rw["ReportName"] = ("CountfactorWorkingdays");

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        { rw["FromDate"] = dtDate.Rows[0][0]; rw["ToDate"] = dtDate.Rows[0][1]; }
        else
        { rw["ToDate"] = ""; rw["FromDate"] = ""; }
        dt.Rows.Add(rw);

        dtHdr = dt;



        // The Ses_dtHdr_CountfactorWorkingdays key is set last among the session entries, just
        // before the no-data check.
        Session["Ses_dtHdr_CountfactorWorkingdays"] = dtHdr;


        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string scr = "<script language='javascript'>";
            scr += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            scr += "</script>";
            Page.RegisterStartupScript("Display Message", scr);
        }




    }

    /// <summary>
    /// Builds an empty table named dt_Logo with a Byte[] logo column and string name and city
    /// columns; LoadImages fills one row of it.
    /// </summary>
    private DataTable getDTImage()
    {
        DataTable dt = new DataTable();
        dt.Columns.Add(new DataColumn("logo", System.Type.GetType("System.Byte[]")));
        dt.Columns.Add(new DataColumn("name", System.Type.GetType("System.String")));
        dt.Columns.Add(new DataColumn("city", System.Type.GetType("System.String")));
        dt.TableName = "dt_Logo";
        return dt;
    }


    /// <summary>
    /// Copies the first row of dtOrg into one new row of dtImg and returns that same dtImg
    /// instance. dtOrg must have at least one row, or Rows[0] throws, and a DBNull logo fails the
    /// byte[] cast.
    /// </summary>
    private DataTable LoadImages(DataTable dtImg, DataTable dtOrg)
    {


        DataRow drImg = dtImg.NewRow();

        Byte[] imgData = (byte[])dtOrg.Rows[0]["logo"];
        MemoryStream stmBLOBData = new MemoryStream(imgData);
        // Image.FromStream throws ArgumentException when the bytes are not a readable image, so
        // bad logo data stops the method before any row is added.
        System.Drawing.Image newLogo = System.Drawing.Image.FromStream(stmBLOBData);
        // The raw bytes, not a decoded image, go into the row, matching the Byte[] column type set
        // by getDTImage.
        drImg["logo"] = imgData;
        // Convert.ToString turns a DBNull name or city into an empty string, so those two columns
        // never receive DBNull from here.
        drImg["name"] = Convert.ToString(dtOrg.Rows[0]["name"]);
        drImg["city"] = Convert.ToString(dtOrg.Rows[0]["city"]);
        dtImg.Rows.Add(drImg);
        return dtImg;
    }

    //------------------------------------------------ Employee History Report Details---------------------------------------------------------------------// 
    public void LoadEmployeeHistoryReport()
    {



        DataTable dt = new DataTable(); dt = hdrTable.CreateHeader(); dt.TableName = "Header";

        DataRow rw = dt.NewRow();
        rw["Link"] = 1; rw["Hdr1"] = ""; rw["Hdr2"] = ""; rw["Address1"] = ""; rw["Address2"] = "";
        rw["ReportName"] = ("Employee History Report");

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        { rw["FromDate"] = dtDate.Rows[0][0]; rw["ToDate"] = dtDate.Rows[0][1]; }
        else
        { rw["ToDate"] = ""; rw["FromDate"] = ""; }
        dt.Rows.Add(rw);


        // The active-language session value picks either the English or the Arabic history query.
        // The comparison is an exact, case-sensitive match on the two resource names.
        if (Convert.ToString(Session["Session_ActiveLanguage"]) == "Resources.Resource_EN")
        {
            dsEmp = rptEmp.SelectEmployeeHistory(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, (string)strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender,Convert.ToInt32(strEmpAutoId));
        }

        else if (Convert.ToString(Session["Session_ActiveLanguage"]) == "Resources.Resource_AR")
        {
            dsEmp = rptEmp.SelectEmployeeHistory_Arabic(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, (string)strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
        }

        // The no-data rule is the same as elsewhere: a missing or empty Table shows the alert and
        // clears blnCheckDataExits.
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string scr = "<script language='javascript'>";
            scr += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            scr += "</script>";
            Page.RegisterStartupScript("Display Message", scr);
        }
        else
        {
            DataSet dsHdr = new DataSet();
            DataTable dtHeader = new DataTable();
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid)); Session["Ses_rptHeader_EmployeeHistory"] = dtHeader;
            }
            else
            {
                Session["Ses_rptHeader_EmployeeHistory"] = dtHeader;
            }


            dtHdr = dt;
            dtSource = dsEmp.Tables[0];

            // rptEmployeeHistory names the layout file. The same layout is used for both
            // languages, with only the query differing.
            rptFileName = Server.MapPath((string)rm.GetString("rptEmployeeHistory", ci));

            Session["Ses_dtHdr_EmployeeHistory"] = dtHdr;
            Session["Ses_dtSource_EmployeeHistory"] = dtSource;
            Session["Ses_rptFileName_EmployeeHistory"] = rptFileName;
        }




    }
    //------------------------------------------------End Employee History Report Details---------------------------------------------------------------------// 
}
