/*
 * Prepares the data for several attendance, leave, late-exit, overtime and worked-days reports on
 * the report viewer page. Each loader builds a one-row "Header" table with the report name and
 * date range, then fetches a DataSet from rptEmp, using either the scheduled path (ScheduleId in
 * the query string) or a query built from the page's filter fields. When no rows come back, it
 * clears blnCheckDataExits and registers a script that alerts and closes the window. Otherwise it
 * stores the header table, source rows, organisation-level header and mapped report file path in
 * Session under report-specific keys, for the later rendering step to read.
 */
using System;
using System.Data;
using System.Resources;

public partial class Reports_ReportViewer : System.Web.UI.Page
{
    #region Load Late Exit Report Records
    /// <summary>
    /// Builds the late-exit report. Session keys carry the _LateExit suffix, so this loader never
    /// overwrites another report's cached tables.
    /// </summary>
    public void LoadLateExitReport()
    {
        //Get Header Table
        DataTable objHeaderTable = new DataTable();
        // CreateHeader supplies the schema whose column names are filled below, so the empty
        // DataTable created just above is discarded at once.
        objHeaderTable = hdrTable.CreateHeader();
        objHeaderTable.TableName = "Header";

        // The header table gets exactly one row; "Link" is set to 1 on every report, and the
        // printed header and address fields are left blank.
        DataRow newRow = objHeaderTable.NewRow();
        newRow["Link"] = 1;
        newRow["Hdr1"] = "";
        newRow["Hdr2"] = "";
        newRow["Address1"] = "";
        newRow["Address2"] = "";
        newRow["ReportName"] = "Late Exit Report";

        // GetDateMonth turns the raw from/to strings into display values; only the first row's
        // first two columns are read, as from and to respectively.
        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        // When GetDateMonth returns no rows, both dates print as empty strings rather than leaving
        // DBNull in the header row.
        if (dtDate.Rows.Count > 0)
        {
            newRow["FromDate"] = dtDate.Rows[0][0];
            newRow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            newRow["ToDate"] = "";
            newRow["FromDate"] = "";
        }

        // The row must be added after all its fields are set; NewRow only creates a detached row
        // with the table's schema.
        objHeaderTable.Rows.Add(newRow);

        // A ScheduleId in the query string means a scheduled run, so the stored
        // Filters/ReportName/ReportType drive the query and every on-screen filter is ignored.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            // A MinExceptHours query value overrides the MinExceptkHours field; when it is absent
            // the field keeps its current value.
            if (Request.QueryString["MinExceptHours"] != null)
                MinExceptkHours = Convert.ToString(Request.QueryString["MinExceptHours"]);

            // ParentLevelid, Designation and strEmpAutoId are strings converted inline, so a
            // non-numeric value throws a FormatException here before any query runs.
            dsEmp = rptEmp.SelectLateExit(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, (short)Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, MinExceptkHours, Convert.ToInt32(strEmpAutoId));
        }
        // The table must exist and hold rows; the null check comes first so Rows is never read on
        // a missing table.
        if (dsEmp.Tables["Table"] == null ||
             dsEmp.Tables["Table"].Rows.Count == 0)
        {
            // Clearing this flag is how the rest of the page learns that there is nothing to
            // render.
            blnCheckDataExits = false;
            string message = "<script language='javascript'>";
            // The alert text comes from the resource manager in culture ci, then window.close()
            // shuts the viewer once the user dismisses it.
            message = message + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            message = message + "</script>";
            // RegisterStartupScript emits the script block once per key, so all loaders share the
            // "Display Message" key and at most one such alert is written per page.
            Page.RegisterStartupScript("Display Message", message);
        }
        else
        {
            DataSet TempDs = new DataSet();
            DataTable TempTable = new DataTable();
            // A non-zero parent level loads that level's report header; for zero, an empty
            // DataTable is still stored, so the key is always replaced on a successful load.
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                TempTable = rptEmp.getHeader((short)Convert.ToInt16(ParentLevelid));
                Session["Ses_rptHeader_LateExit"] = TempTable;
            }
            else
            {
                Session["Ses_rptHeader_LateExit"] = TempTable;
            }


            dtHdr = objHeaderTable;
            dtSource = dsEmp.Tables[0];
            // The resource entry holds a virtual path to the report file, and MapPath turns it
            // into a physical path on the server.
            rptFileName = Server.MapPath(rm.GetString("rptLateExit", ci));
            Session["Ses_dtHdr_LateExit"] = dtHdr;
            Session["Ses_dtSource_LateExit"] = dtSource;
            Session["Ses_rptFileName_LateExit"] = rptFileName;
        }

    }
    #endregion


    #region Load OverTime Report Records
    /// <summary>
    /// Builds the overtime report, whose report name, query and report file all depend on
    /// SanctionType.
    /// </summary>
    public void LoadOverTimeReport()
    {
        //Get Header Table
        DataTable objHeaderTable = new DataTable();
        objHeaderTable = hdrTable.CreateHeader();
        objHeaderTable.TableName = "Header";

        DataRow newRow = objHeaderTable.NewRow();
        newRow["Link"] = 1;
        newRow["Hdr1"] = "";
        newRow["Hdr2"] = "";
        newRow["Address1"] = "";
        newRow["Address2"] = "";
        // Only "OTCompOff" gets the CompOff title; every other SanctionType value prints "Over
        // Time Report".
        newRow["ReportName"] = SanctionType == "OTCompOff" ? "Over Time - CompOff Report" : "Over Time Report";

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            newRow["FromDate"] = dtDate.Rows[0][0];
            newRow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            newRow["ToDate"] = "";
            newRow["FromDate"] = "";
        }

        objHeaderTable.Rows.Add(newRow);

        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            // "OTCompOff" uses the dedicated CompOff query, while any other value goes to
            // SelectOverTime, which also receives SanctionType itself.
            if (SanctionType == "OTCompOff")
                dsEmp = rptEmp.SelectOverTimeCompOff(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, Status, strSwipeCard, (short)Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
            else
                dsEmp = rptEmp.SelectOverTime(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, Status, strSwipeCard, (short)Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, SanctionType, (long)Convert.ToInt32(strEmpAutoId));
        }
        //Get Records to the Dataset

        if (dsEmp.Tables["Table"] == null ||
             dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string message = "<script language='javascript'>";
            message = message + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            message = message + "</script>";
            Page.RegisterStartupScript("Display Message", message);
        }
        else
        {
            DataSet TempDs = new DataSet();
            DataTable TempTable = new DataTable();
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                TempTable = rptEmp.getHeader((short)Convert.ToInt16(ParentLevelid));
                Session["Ses_rptHeader_OverTime"] = TempTable;
            }
            else
            {
                Session["Ses_rptHeader_OverTime"] = TempTable;
            }


            dtHdr = objHeaderTable;
            dtSource = dsEmp.Tables[0];
            // The file is picked for "CompOff", "OverTime" and "OTCompOff" only; any other
            // SanctionType leaves rptFileName holding the value it had before this call.
            if (SanctionType == "CompOff")
            {
                rptFileName = Server.MapPath(rm.GetString("CompensationReport", ci));
            }
            else if (SanctionType == "OverTime")
            {
                rptFileName = Server.MapPath(rm.GetString("overTimeReport", ci));
            }
            else if (SanctionType == "OTCompOff")
            {
                rptFileName = Server.MapPath(rm.GetString("OTCompensationReport", ci));
            }
            // These header and source keys are the same ones LoadOverTimewithAmountReport writes,
            // so whichever of the two runs last decides their contents. The file name key differs
            // between them.
            Session["Ses_dtHdr_OverTimewithAmount"] = dtHdr;
            Session["Ses_dtSource_OverTimewithAmount"] = dtSource;
            Session["Ses_rptFileName_OverTimeAmount"] = rptFileName;
        }

    }
    #endregion

    #region Load WorkDone Details Report Records
    /// <summary>
    /// Builds the worked-days report. Dates are formatted locally, and the header level is resolved
    /// through the organisation hierarchy instead of from ParentLevelid directly.
    /// </summary>
    public void LoadWorkedDaysDetails()
    {
        // This local ReportType hides any member of the same name inside this method and defaults
        // to 1 when the query string has no ReportType.
        int ReportType = Request.QueryString["ReportType"] == null ? 1 : Convert.ToInt32(Request.QueryString["ReportType"]);

        //Get Header Table
        DataTable objHeaderTable = new DataTable();
        objHeaderTable = hdrTable.CreateHeader();
        objHeaderTable.TableName = "Header";

        DataRow newRow = objHeaderTable.NewRow();
        newRow["Link"] = 1;
        newRow["Hdr1"] = "";
        newRow["Hdr2"] = "";
        newRow["Address1"] = "";
        newRow["Address2"] = "";
        newRow["ReportName"] = "Worked Days Report";

        // An empty dtFrom prints blank; any other value must be parseable by DateTime.Parse under
        // the current culture or an exception is thrown.
        if (dtFrom != "")
        {
            DateTime Fdate = DateTime.Parse(dtFrom);
            // "dd-MMM-yyyy" gives a two-digit day, an abbreviated month name and a four-digit
            // year.
            newRow["FromDate"] = Fdate.ToString("dd-MMM-yyyy");
        }
        else
            newRow["FromDate"] = "";

        if (dtTo != "")
        {
            DateTime Tdate = DateTime.Parse(dtTo);
            newRow["ToDate"] = Tdate.ToString("dd-MMM-yyyy");
        }
        else
            newRow["ToDate"] = "";


        objHeaderTable.Rows.Add(newRow);

        // There is no scheduled-run branch here; this query always runs. Session["UserGroupName"]
        // and Session["GradeLevel"] are read with ToString, so a missing entry throws a
        // NullReferenceException.
        dsEmp = rptEmp.SelectWorkedDaysDetailsWithDeviations_Angler(empId, Level,
                                                                    dtFrom, dtTo, employeeName, EmployeeCategory, EmployeeType, Session["UserGroupName"].ToString(),
                                                                    Session["GradeLevel"].ToString(), strSwipeCard, Convert.ToInt32(strEmpAutoId),
                                                                    Designation, (short)Convert.ToInt16(ParentLevelid), Gender);

        // Only the first table's row count is checked; Tables[0] must exist.
        if (dsEmp.Tables[0].Rows.Count > 0)
        {
            int TempID = Convert.ToInt32(ParentLevelid);
            // With no parent level selected, the smallest level id from getMinLevel is used; if
            // that query returns no row or a DBNull minID, TempID stays 0.
            if (TempID == 0)
            {
                DataSet dsminLevel = new System.Data.DataSet();
                dsminLevel = rptEmp.getMinLevel();

                if (dsminLevel.Tables[0].Rows.Count > 0)
                {
                    if (dsminLevel.Tables[0].Rows[0]["minID"] != System.DBNull.Value)
                    {
                        // Convert.ToInt16 throws an OverflowException for a minID outside the
                        // short range (-32768 to 32767).
                        TempID = Convert.ToInt16(dsminLevel.Tables[0].Rows[0]["minID"]);
                    }
                }
            }

            int LevelID = 0;
            org_levelsEventData objParentLevels = new org_levelsEventData();
            // The level id is loaded into objParentLevels first, and GetOrgParentLevels then
            // returns the parent chain for it; the call order matters.
            objParentLevels.GetOrgParentLevels_FromID(TempID);
            DataSet dsParentLevelNames = new DataSet();
            dsParentLevelNames = objParentLevels.GetOrgParentLevels();

            if (dsParentLevelNames.Tables[0].Rows.Count > 0)
            {
                // The first returned row's levelID becomes the header level; with no rows, LevelID
                // stays 0 and getHeader is called with 0.
                LevelID = Convert.ToInt16(dsParentLevelNames.Tables[0].Rows[0]["levelID"]);
            }

            //Search for the Parent LEVEL HEADERS

            DataTable TempTable = new DataTable();
            TempTable = rptEmp.getHeader((short)LevelID);
            rptHeader = TempTable;
            // To merge the Header information and the employee Selected Records

            dtHdr = objHeaderTable;
            // Copy detaches the rows from dsEmp, so the table kept in Session is not affected by
            // later changes to that DataSet.
            dtSource = dsEmp.Tables["Table"].Copy();

            rptFileName = Server.MapPath(rm.GetString("WorkedDaysReport", ci));
            dtHdr = objHeaderTable;
            Session["Ses_rptFileName_WorkedDaysNew"] = rptFileName;
            Session["Ses_dtHdr_WorkedDaysNew"] = dtHdr;
            Session["Ses_dtSource_WorkedDaysNew"] = dtSource;
            // Unlike the other loaders, this one caches the header in the rptHeader member as well
            // as in Session.
            Session["Ses_rptHeader_WorkedDaysNew"] = rptHeader;

        }
        else
        {
            blnCheckDataExits = false;
            string message = "<script language='javascript'>";
            message = message + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            message = message + "</script>";
            Page.RegisterStartupScript("Display Message", message);
        }
    }
    #endregion

    #region Load OverTime withAmount Report Records
    /// <summary>
    /// Builds the overtime-with-amount report in Details or Summary form. OverTimeReportType picks
    /// the query and the report file together.
    /// </summary>
    public void LoadOverTimewithAmountReport()
    {
        //Get Header Table
        DataTable objHeaderTable = new DataTable();
        objHeaderTable = hdrTable.CreateHeader();
        objHeaderTable.TableName = "Header";


        DataRow newRow = objHeaderTable.NewRow();

        newRow["Link"] = 1;
        newRow["Hdr1"] = "";
        newRow["Hdr2"] = "";
        newRow["Address1"] = "";
        newRow["Address2"] = "";
        newRow["ReportName"] = "Over Time withAmount Report";

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            newRow["FromDate"] = dtDate.Rows[0][0];
            newRow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            newRow["ToDate"] = "";
            newRow["FromDate"] = "";
        }
        objHeaderTable.Rows.Add(newRow);

        // Zero is passed as the amount argument to the Details query and is not changed anywhere
        // in this method.
        decimal OverTimeAmount = 0;

        // There is no ScheduleId branch. If OverTimeReportType is neither "Details" nor "Summary",
        // dsOverTimewithAmount and rptFileName keep their earlier values.
        if (OverTimeReportType == "Details")
        {
            dsOverTimewithAmount = rptEmp.SelectOverTimewithAmountDetails(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, Status, strSwipeCard, (short)Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, OverTimeAmount, Convert.ToInt32(strEmpAutoId));
            rptFileName = Server.MapPath(rm.GetString("OverTimewithAmount_DetailsReport", ci));
        }
        else if (OverTimeReportType == "Summary")
        {
            // The Summary query takes no filter arguments, so the page's date range and employee
            // filters do not reach it.
            dsOverTimewithAmount = rptEmp.SelectOverTimewithAmountSummary();
            rptFileName = Server.MapPath(rm.GetString("OverTime_withAmount_SummaryReport", ci));
        }

        // Get Records to the Dataset

        if (dsOverTimewithAmount.Tables["Table"] == null ||
             dsOverTimewithAmount.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string message = "<script language='javascript'>";
            message = message + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            message = message + "</script>";
            Page.RegisterStartupScript("Display Message", message);
        }
        else
        {
            DataSet TempDs = new DataSet();
            DataTable TempTable = new DataTable();
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                TempTable = rptEmp.getHeader((short)Convert.ToInt16(ParentLevelid));
                Session["Ses_rptHeader_OverTimewithAmount"] = TempTable;
            }
            else
            {
                Session["Ses_rptHeader_OverTimewithAmount"] = TempTable;
            }
            dtHdr = objHeaderTable;
            dtSource = dsOverTimewithAmount.Tables[0];

            // The header and source keys match the ones LoadOverTimeReport uses. The file name
            // goes under its own "_OverTimewithAmount" key.
            Session["Ses_dtHdr_OverTimewithAmount"] = dtHdr;
            Session["Ses_dtSource_OverTimewithAmount"] = dtSource;
            Session["Ses_rptFileName_OverTimewithAmount"] = rptFileName;

        }
    }
    #endregion

    #region Load Leave Report Records
    /// <summary>
    /// Builds the leave application report. In the scheduled path, the report file is chosen from
    /// ReportType; otherwise it is chosen from LeaveReportType.
    /// </summary>
    public void LoadLeaveReport()
    {
        //Get Header Table
        DataTable objHeaderTable = new DataTable();
        objHeaderTable = hdrTable.CreateHeader();
        objHeaderTable.TableName = "Header";

        DataRow newRow = objHeaderTable.NewRow();
        newRow["Link"] = 1;
        newRow["Hdr1"] = "";
        newRow["Hdr2"] = "";
        newRow["Address1"] = "";
        newRow["Address2"] = "";
        newRow["ReportName"] = "Leave Application Report";

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            newRow["FromDate"] = dtDate.Rows[0][0];
            newRow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            newRow["ToDate"] = "";
            newRow["FromDate"] = "";
        }
        objHeaderTable.Rows.Add(newRow);
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
            // For scheduled runs, ReportType "0" means the detail layout; any other value uses the
            // summary layout.
            if (ReportType == "0")
            {
                rptFileName = Server.MapPath(rm.GetString("leaveReport", ci));
            }
            else
            {
                rptFileName = Server.MapPath(rm.GetString("RptLeave_SummaryReport", ci));
            }
        }
        else
        {



            // Details passes Level to its query and Summary does not; both query calls receive the
            // LeaveType and Status filters.
            if (LeaveReportType == "Details")
            {
                dsEmp = rptEmp.SelectLeave(dtFrom, dtTo, empId, shft, employeeName, Level, LeaveType, Status, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, (short)Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
                rptFileName = Server.MapPath(rm.GetString("leaveReport", ci));
            }
            else if (LeaveReportType == "Summary")
            {
                dsEmp = rptEmp.SelectLeaveSummary(dtFrom, dtTo, empId, shft, employeeName, LeaveType, Status, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, (short)Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
                rptFileName = Server.MapPath(rm.GetString("RptLeave_SummaryReport", ci));

            }
        }
        // Get Records to the Dataset

        if (dsEmp.Tables["Table"] == null ||
             dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string message = "<script language='javascript'>";
            message = message + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            message = message + "</script>";
            Page.RegisterStartupScript("Display Message", message);
        }
        else
        {
            DataSet TempDs = new DataSet();
            DataTable TempTable = new DataTable();
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                TempTable = rptEmp.getHeader((short)Convert.ToInt16(ParentLevelid));

                // Leave headers share the "_Leave" key suffix with LoadLeaveReport_Angler, so the
                // two overwrite each other's cached tables.
                Session["Ses_rptHeader_Leave"] = TempTable;
            }
            else
            {
                Session["Ses_rptHeader_Leave"] = TempTable;
            }
            dtHdr = objHeaderTable;
            dtSource = dsEmp.Tables[0];
            Session["Ses_dtHdr_Leave"] = dtHdr;
            Session["Ses_dtSource_Leave"] = dtSource;
            Session["Ses_rptFileName_Leave"] = rptFileName;

        }
    }
    #endregion


    #region Load Leave Report Records_Angler
    /// <summary>
    /// Builds the leave report variant whose title refers to unplanned leave. The dates are
    /// formatted with the session's date format, and chkunplan selects the report layout.
    /// </summary>
    public void LoadLeaveReport_Angler()
    {
        //Get Header Table
        DataTable objHeaderTable = new DataTable();
        objHeaderTable = hdrTable.CreateHeader();
        objHeaderTable.TableName = "Header";

        DataRow newRow = objHeaderTable.NewRow();
        newRow["Link"] = 1;
        newRow["Hdr1"] = "";
        newRow["Hdr2"] = "";
        newRow["Address1"] = "";
        newRow["Address2"] = "";
        newRow["ReportName"] = " Unplanned (WI And WOI) Leave Report";

        if (dtFrom != "")
        {
            DateTime Fdate = DateTime.Parse(dtFrom);
            // Session["MDateFormat"] must be present and must be a valid DateTime format string; a
            // missing entry throws a NullReferenceException.
            newRow["FromDate"] = Fdate.ToString(Session["MDateFormat"].ToString());
        }
        else
            newRow["FromDate"] = "";

        if (dtTo != "")
        {
            DateTime Tdate = DateTime.Parse(dtTo);
            newRow["ToDate"] = Tdate.ToString(Session["MDateFormat"].ToString());
        }
        else
            newRow["ToDate"] = "";


        objHeaderTable.Rows.Add(newRow);

        if (LeaveReportType == "Details")
        {
            // strEmpAutoId is converted to Int64 here, unlike the Int32 conversions in most other
            // loaders, and chkunplan is passed through to the query.
            dsEmp = rptEmp.SelectLeave_Angler(dtFrom, dtTo, empId, shft, employeeName, Level, LeaveType, Status, EmployeeCategory, EmployeeType, Session["UserGroupName"].ToString(), GradeLevel, strSwipeCard, Convert.ToInt64(strEmpAutoId), chkunplan, (short)Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender);
            // chkunplan of 0 selects the "leaveReport_Angler" layout; any other value selects
            // "UnPlanedLeaveReport".
            rptFileName = Server.MapPath(rm.GetString((chkunplan == 0 ? "leaveReport_Angler" : "UnPlanedLeaveReport"), ci));
        }
        else if (LeaveReportType == "Summary")
        {
            // The Summary branch only sets the report file and runs no query.
            rptFileName = Server.MapPath(rm.GetString("RptLeave_SummaryReport", ci));
        }

        // Get Records to the Dataset

        if (dsEmp.Tables["Table"] == null ||
             dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string message = "<script language='javascript'>";
            message = message + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            message = message + "</script>";
            Page.RegisterStartupScript("Display Message", message);
        }
        else
        {
            DataSet TempDs = new DataSet();
            DataTable TempTable = new DataTable();
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                TempTable = rptEmp.getHeader((short)Convert.ToInt16(ParentLevelid));

                Session["Ses_rptHeader_Leave"] = TempTable;
            }
            else
            {
                Session["Ses_rptHeader_Leave"] = TempTable;
            }

            // Details takes the month names from the second result table, "Table1", which must
            // exist; Summary reuses the main "Table".
            if (LeaveReportType == "Details")
            {
                dtMonthName = dsEmp.Tables["Table1"].Copy();
                // Session.Add replaces any existing "Session_dtMonthName" entry, and the copy
                // keeps that table separate from dsEmp.
                Session.Add("Session_dtMonthName", dtMonthName);
            }
            else if (LeaveReportType == "Summary")
            {
                dtMonthName = dsEmp.Tables["Table"].Copy();
                Session.Add("Session_dtMonthName", dtMonthName);
            }


            dtHdr = objHeaderTable;
            dtSource = dsEmp.Tables[0];
            Session["Ses_dtHdr_Leave"] = dtHdr;
            Session["Ses_dtSource_Leave"] = dtSource;
            Session["Ses_rptFileName_Leave"] = rptFileName;

        }

    }
    #endregion

    #region Load Detailed Attendance Report Records
    /// <summary>
    /// Builds the detailed attendance report. Its dynamic trailing columns are renamed to generic
    /// FieldN names, and their original names are kept in a separate header-labels table.
    /// </summary>
    public void LoadDetailedAttendanceReport()
    {
        // 0 selects the newer query and column layout; the license check below can switch it to
        // the older one.
        int chekNewQuery = 0;

        //Get Header Table
        DataTable objHeaderTable = new DataTable();
        objHeaderTable = hdrTable.CreateHeader();
        objHeaderTable.TableName = "Header";

        DataRow newRow = objHeaderTable.NewRow();
        newRow["Link"] = 1;
        newRow["Hdr1"] = "";
        newRow["Hdr2"] = "";
        newRow["Address1"] = "";
        newRow["Address2"] = "";
        newRow["ReportName"] = "Detailed Attendance";

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            newRow["FromDate"] = dtDate.Rows[0][0];
            newRow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            newRow["ToDate"] = "";
            newRow["FromDate"] = "";
        }
        objHeaderTable.Rows.Add(newRow);

        if (Request.QueryString["ScheduleId"] != null)
        {
            // Scheduled runs never change chekNewQuery, so they always use the 0 layout rules in
            // the column handling below.
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
            rptFileName = Server.MapPath(rm.GetString("detailedAttendanceReport", ci));
        }
        else
        {
            // The license check result chooses the branch: 0 runs SelectDetailAttend, and any
            // other value runs SelectDetailAttend_Old with its own report file.
            chekNewQuery = objCommon.CheckPageExistsInLicense(185);

            if (chekNewQuery == 0)
            {
                dsEmp = rptEmp.SelectDetailAttend(dtFrom, dtTo, empId, employeeName, Level, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, (short)Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, (int)Convert.ToInt16(EmployeeCategory), (int)Convert.ToInt16(EmployeeType), Convert.ToInt32(strEmpAutoId));

                // Normal must be exactly the string "True" to get the tabular layout; any other
                // value selects the graph report.
                if (Normal == "True")
                {

                    rptFileName = Server.MapPath(rm.GetString("detailedAttendanceReport", ci));
                }
                else
                {
                    rptFileName = Server.MapPath(rm.GetString("rptDetailedAttendanceGraph", ci));
                }

                // These three columns are removed before the column count is checked below, so
                // they are not counted and get no header label.
                dsEmp.Tables[0].Columns.Remove("EmployeeCategory");
                dsEmp.Tables[0].Columns.Remove("EmpCategory");
                dsEmp.Tables[0].Columns.Remove("EmployeeType");
            }
            else
            {
                dsEmp = rptEmp.SelectDetailAttend_Old(dtFrom, dtTo, empId, employeeName, Level, Session["UserGroupName"].ToString(), Session["GradeLevel"].ToString(), strSwipeCard, Convert.ToInt64(strEmpAutoId), Convert.ToInt32(Designation), Gender, (short)Convert.ToInt16(ParentLevelid), 0);
                rptFileName = Server.MapPath(rm.GetString("detailedAttendanceReport_Angler", ci));
            }

        }


        if (dsEmp.Tables["Table"] == null ||
            dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string message = "<script language='javascript'>";
            message = message + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            message = message + "</script>";
            Page.RegisterStartupScript("Display Message", message);
        }
        else
        {
            int i = 1;
            int j = 0;
            DataTable dtMain = new DataTable();
            dtMain.TableName = "HeaderLabels";

            // The padding, label and rename steps run only when there are more than 11 columns.
            // Otherwise dtMain stays an empty table with no columns.
            if (dsEmp.Tables[0].Columns.Count > 11)
            {
                if (chekNewQuery == 0)
                {
                    // The newer layout pads the table to 20 columns. For example, 14 columns gives
                    // TempColCount 6, which adds iField0 to iField5. A table that already has 20
                    // columns gets nothing.
                    if (dsEmp.Tables[0].Columns.Count < 21)
                    {
                        int TempColCount = 20 - dsEmp.Tables[0].Columns.Count;
                        for (int l = 0; l < TempColCount; l++)
                        {
                            dsEmp.Tables[0].Columns.Add(new DataColumn("iField" + j, typeof(string)));
                            j++;
                        }
                    }
                }
                else
                {
                    // The older layout pads to 16 columns in the same way. For example, 13 columns
                    // adds iField0 to iField2.
                    if (dsEmp.Tables[0].Columns.Count < 17)
                    {
                        int TempColCount = 16 - dsEmp.Tables[0].Columns.Count;
                        for (int l = 0; l < TempColCount; l++)
                        {
                            dsEmp.Tables[0].Columns.Add(new DataColumn("iField" + j, typeof(string)));
                            j++;
                        }
                    }
                }

                //using the Labels for the 11th field
                DataRow dr2 = dtMain.NewRow();
                // Each source column gets a matching HeaderK label column. Its value is the source
                // column's name, and "Others" is replaced by the localized "Employee_Others" text.
                int k = 1;
                for (int iCount = 0; iCount < dsEmp.Tables[0].Columns.Count; iCount++)
                {
                    //Creating the Columns for HEadings Table
                    dtMain.Columns.Add(new DataColumn("Header" + k, typeof(string)));
                    if (dsEmp.Tables[0].Columns[iCount].ColumnName != "Others")
                        dr2[iCount] = dsEmp.Tables[0].Columns[iCount].ColumnName;
                    else if (dsEmp.Tables[0].Columns[iCount].ColumnName == "Others")
                    {
                        dr2[iCount] = rm.GetString("Employee_Others", ci);
                    }
                    k++;
                }
                int TempExists = 0;
                // The label row is filled before the renaming loops below run, so it keeps the
                // original column names while the data columns become generic.
                dtMain.Rows.InsertAt(dr2, 0);
                if (chekNewQuery == 0)
                {
                    // From index 16 onward, columns are renamed Field1, Field2 and so on, and an
                    // "Others" column keeps its name. For example, with 20 columns and no
                    // "Others", indexes 16 to 19 become Field1 to Field4.
                    for (int iCount = 16; iCount < dsEmp.Tables[0].Columns.Count; iCount++)
                    {
                        // Changing the Dsplay column Name , to avoid same column name id ssue in the Report
                        if (dsEmp.Tables[0].Columns[iCount].ColumnName != "Others")
                        {
                            dsEmp.Tables[0].Columns[iCount].ColumnName = "Field" + i;
                            i++;
                        }
                        else
                        {
                            TempExists = 1;
                        }
                    }
                }
                else
                {
                    // The older layout starts renaming at index 21. With that layout padded only
                    // to 16 columns, this loop renames only when the query returns more than 21
                    // columns.
                    for (int iCount = 21; iCount < dsEmp.Tables[0].Columns.Count; iCount++)
                    {
                        // Changing the Dsplay column Name , to avoid same column name id ssue in the Report
                        if (dsEmp.Tables[0].Columns[iCount].ColumnName != "Others")
                        {
                            dsEmp.Tables[0].Columns[iCount].ColumnName = "Field" + i;
                            i++;
                        }
                        else
                        {
                            TempExists = 1;
                        }
                    }
                }
            }
            // The labels table is assigned whether or not it was filled, and it is cached under
            // its own key next to the data.
            rptHeaderLabels = dtMain;

            DataSet TempDs = new DataSet();
            DataTable TempTable = new DataTable();
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                TempTable = rptEmp.getHeader((short)Convert.ToInt16(ParentLevelid));

                Session["Ses_rptHeader_DetailedAttendance"] = TempTable;
            }
            else
            {
                Session["Ses_rptHeader_DetailedAttendance"] = TempTable;
            }

            dtHdr = objHeaderTable;
            dtSource = dsEmp.Tables[0];

            if (rptFileName.IndexOf("detailedAttendance.rpt") > 0)
            {
                rptHeaderLabels = dtMain;
            }
            if (rptFileName.IndexOf("detailedAttendance_AR.rpt") > 0)
            {
                rptHeaderLabels = dtMain;
            }
            Session["Ses_dtHdr_DetailedAttendance"] = dtHdr;
            Session["Ses_dtSource_DetailedAttendance"] = dtSource;
            Session["Ses_rptFileName_DetailedAttendance"] = rptFileName;
            Session["Ses_rptHeaderLabels_DetailedAttendance"] = rptHeaderLabels;
        }
    }
    #endregion

    #region Load Monthly Attendance Report Records
    /// <summary>
    /// Builds the monthly attendance report. The query depends on whether the Dashboard value is
    /// "MonthlyAtt", and the report file is chosen by a license check only after data is found.
    /// </summary>
    public void LoadMonthlyAttendanceReport()
    {
        // These two date variables are initialised but not read again in this method.
        DateTime Fdate = DateTime.Now;
        DateTime TDate = DateTime.Now;
        //Get Header Table
        DataTable objHeaderTable = new DataTable();
        objHeaderTable = hdrTable.CreateHeader();
        objHeaderTable.TableName = "Header";
        int chkIsAngler = 0;

        DataRow newRow = objHeaderTable.NewRow();
        newRow["Link"] = 1;
        newRow["Hdr1"] = "";
        newRow["Hdr2"] = "";
        newRow["Address1"] = "";
        newRow["Address2"] = "";
        newRow["ReportName"] = "Monthly Attendance Report";

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            newRow["FromDate"] = dtDate.Rows[0][0];
            newRow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            newRow["ToDate"] = "";
            newRow["FromDate"] = "";
        }
        objHeaderTable.Rows.Add(newRow);

        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            if (Dashboard == "MonthlyAtt")
            {
                // The dashboard and regular queries take the same filters, including MinWorkHours
                // and MonthlydataLoading; the regular call also passes a trailing 0.
                dsEmp = rptEmp.SelectMonthlyAttendanceReportDashboard(MinWorkHours, dtFrom, dtTo, employeeName, Level, empId,
                                              EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]),
                                      GradeLevel, strSwipeCard, (short)Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, shft,
                                      MonthlydataLoading, Convert.ToInt64(strEmpAutoId));
            }
            else
            {
                dsEmp = rptEmp.SelectMonthlyAttendanceReport(MinWorkHours, dtFrom, dtTo, employeeName, Level, empId,
                                          EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]),
                                          GradeLevel, strSwipeCard, (short)Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, shft,
                                          MonthlydataLoading, Convert.ToInt64(strEmpAutoId), 0);
            }
        }

        // Get Records to the Dataset
        if (dsEmp.Tables["Table"] == null ||
             dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string message = "<script language='javascript'>";
            message = message + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            message = message + "</script>";
            Page.RegisterStartupScript("Display Message", message);
        }
        else
        {
            DataSet TempDs = new DataSet();
            DataTable TempTable = new DataTable();
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                TempTable = rptEmp.getHeader((short)Convert.ToInt16(ParentLevelid));
                Session["Ses_rptHeader_MonthlyAttendance"] = TempTable;
            }
            else
            {
                Session["Ses_rptHeader_MonthlyAttendance"] = TempTable;
            }

            dtHdr = objHeaderTable;

            // This runs only when rows exist. A result of 1 picks the "_Angler" report file, and
            // any other value picks the standard one.
            chkIsAngler = objCommon.CheckPageExistsInLicense(185);
            if (chkIsAngler == 1)
            {

                rptFileName = Server.MapPath(rm.GetString("rptMonthlyAttendance_Angler", ci));
            }
            else
            {
                rptFileName = Server.MapPath(rm.GetString("rptMonthlyAttendance", ci));
            }
            Session["Ses_dtHdr_MonthlyAttendance"] = dtHdr;
            // dsEmp.Tables[0] is stored directly, so the session holds the same table instance as
            // dsEmp rather than a copy.
            Session["Ses_dtSource_MonthlyAttendance"] = dsEmp.Tables[0];
            Session["Ses_rptFileName_MonthlyAttendance"] = rptFileName;

        }
    }
    #endregion

    #region Load Monthly Attendance Report Detail Records
    /// <summary>
    /// Builds the monthly attendance detail report from a DataSet cached in Session under
    /// "MonthlyAttendanceHorizontal", unless the run is scheduled.
    /// </summary>
    public void LoadMonthlyAttendanceReportDetail()
    {
        //Get Header Table
        DataTable objHeaderTable = new DataTable();
        objHeaderTable = hdrTable.CreateHeader();
        objHeaderTable.TableName = "Header";

        DataRow newRow = objHeaderTable.NewRow();
        newRow["Link"] = 1;
        newRow["Hdr1"] = "";
        newRow["Hdr2"] = "";
        newRow["Address1"] = "";
        newRow["Address2"] = "";
        newRow["ReportName"] = "Monthly Attendance Report Detail";

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            newRow["FromDate"] = dtDate.Rows[0][0];
            newRow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            newRow["ToDate"] = "";
            newRow["FromDate"] = "";
        }
        objHeaderTable.Rows.Add(newRow);

        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            // That session entry is produced elsewhere and cast to DataSet; without it, the
            // no-record alert is shown and the method returns before any session keys are written.
            if (Session["MonthlyAttendanceHorizontal"] != null)
            {
                dsEmp = (DataSet)Session["MonthlyAttendanceHorizontal"];
            }
            else
            {
                blnCheckDataExits = false;
                string message = "<script language='javascript'>";
                message = message + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
                message = message + "</script>";
                Page.RegisterStartupScript("Display Message", message);
                // The early return matters: without it, the code below would read Tables from a
                // dsEmp that was never loaded by this call.
                return;
            }



        }
        DataSet TempDs = new DataSet();
        DataTable TempTable = new DataTable();
        // Here the header is stored only for a non-zero parent level, so a zero level leaves any
        // earlier value under this key unchanged.
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            TempTable = rptEmp.getHeader((short)Convert.ToInt16(ParentLevelid));

            Session["Ses_rptHeader_MonthlyAttendanceDetail"] = TempTable;
        }

        DataTable dt = new DataTable();
        // The dataset is not checked for rows; "Table" and a second table at index 1 must both
        // exist, or the lines below throw.
        dt = dsEmp.Tables["Table"].Copy();

        DataTable dt2 = new DataTable();
        // The second table is stored without copying, under both "sessTable3" and the "Data2" key
        // below.
        dt2 = dsEmp.Tables[1];
        Session["sessTable3"] = dt2;

        dtHdr = objHeaderTable;
        dtSource = dt;
        rptFileName = Server.MapPath(rm.GetString("rptMonthlyAttendanceDetail", ci));
        Session["Ses_dtHdr_MonthlyAttendanceDetail"] = dtHdr;
        Session["Ses_dtSource_MonthlyAttendanceDetail"] = dtSource;
        Session["Ses_rptFileName_MonthlyAttendanceDetail"] = rptFileName;

        Session["Ses_dtSource_MonthlyAttendanceDetailData2"] = dt2;
    }
    #endregion
}
