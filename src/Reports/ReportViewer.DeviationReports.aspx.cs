/*
 * Prepares the data for several attendance and deviation reports on the report viewer page. Each
 * loader builds a one-row header table holding the report name, company fields and a formatted
 * date range. It then fetches rows through rptEmp, or takes a DataSet already held in Session, and
 * picks a report file path from a resource string or a literal file name. Results are passed on by
 * writing the header, source table, organisation header and file path into Session under keys with
 * a per-report suffix. When no rows come back, most loaders clear blnCheckDataExits and register a
 * script that shows a localized alert and closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Resources;
using BusinessAccessLayer;
using CrystalDecisions.CrystalReports.Engine;
using BusinessAccessLayer.Admin;


public partial class Reports_ReportViewer : System.Web.UI.Page
{
    #region Cyclic Shift

    /// <summary>
    /// Turns the shift allocation result into one column per day and replaces shift ids with short
    /// names. Returns null when the query gives no rows. On an exception the message is written to
    /// the response, and whatever part of the table was already built is returned.
    /// </summary>
    private DataTable TempShiftAllocation(string dtFrom, string dtTo, string employeeName, string levelId, string EmployeeId, int employeeCategory, int employeeType, string userGroupName, string gradeLevel, string strSwipeCard, int ParentId, int DesignationId, string Gender)
    {
        DataTable dtFinal = new DataTable();

        try
        {
            DataSet ds = new DataSet();

            // The group name sent to the query is read from Session, and a fixed 1 is passed
            // before the employee auto id, which is converted to Int64.
            ds = rptEmp.SelectTempShiftAllocationReport(dtFrom, dtTo, employeeName, levelId, EmployeeId, employeeCategory, employeeType, Convert.ToString(Session["UserGroupName"]), gradeLevel, strSwipeCard, ParentId, DesignationId, Gender, 1, Convert.ToInt64(strEmpAutoId));

            // Checks the table named "Table" for rows, while the code below reads Tables[0].
            if (ds.Tables["Table"] == null || ds.Tables["Table"].Rows.Count == 0)
            {
                dtFinal = null;
            }
            else
            {
                // DateTime.Parse uses the current culture. A string it cannot parse throws and
                // ends up in the catch block.
                int FromDate = DateTime.Parse(dtFrom).Day;
                int FromMonth = DateTime.Parse(dtFrom).Month;
                int FromYear = DateTime.Parse(dtFrom).Year;

                int ToDate = DateTime.Parse(dtTo).Day;
                int ToMonth = DateTime.Parse(dtTo).Month;
                int ToYear = DateTime.Parse(dtTo).Year;


                // Rec counts the source rows, so Rows[Rec - 1] is always the row added for the
                // current source row.
                int Rec = 0;

                DataTable dtGetShift = new DataTable();

                // Lookup table mapping Shift_Id to Shift_ShortName, scanned for every day cell.
                dtGetShift = rptEmp.GetShiftShortNameWithOutTime();

                // Layout example: with 40 source columns this loop runs for columns 0 to 35.
                // Columns 0 to 3 are the name, id, year and month, 4 to 34 are days "1" to "31",
                // and 35 is Gender. The 4 trailing source columns get no output column.
                for (int Col = 0; Col <= ds.Tables[0].Columns.Count - 5; Col++)      //the last columns hold shift names and are not needed
                {
                    if (Col == 0)
                    {
                        dtFinal.Columns.Add("Employee Name");
                    }
                    else if (Col == 1)
                    {
                        dtFinal.Columns.Add("Employee Id");
                    }
                    else if (Col == 2)
                    {
                        dtFinal.Columns.Add("Year");
                    }
                    else if (Col == 3)
                    {
                        dtFinal.Columns.Add("Month");
                    }
                    else if (Col == ds.Tables[0].Columns.Count - 5)
                    {
                        dtFinal.Columns.Add("Gender");
                    }
                    else
                    {
                        // Day numbering is the column index minus 3, so index 4 becomes "1".
                        dtFinal.Columns.Add(Convert.ToString(Col - 3));
                    }
                }

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    Rec = Rec + 1;

                    // A new row starts with every cell DBNull. Days skipped by the jumps below
                    // stay blank.
                    dtFinal.Rows.Add();

                    for (int Col = 0; Col <= ds.Tables[0].Columns.Count - 5; Col++)  //the last columns hold shift names and are not needed
                    {
                        // In the row for the start month and year, the loop skips the days before
                        // the start day. With a start day of 15, Col becomes 18, which is column
                        // "15". Day columns 1 to 14 are left empty.
                        if (Col == 4)               //if Column index is 4 then it contains Month
                        {
                            if (Convert.ToInt32(dr["Month"]) == FromMonth)  //First Row that contains Current month
                            {
                                if (Convert.ToInt32(dr["Year"]) == FromYear)
                                {
                                    Col = FromDate + 3;              //To assign days in different columns as we have to take from top
                                }
                            }
                        }

                        // Only columns strictly between Month and Gender are day cells.
                        if (Col > 3 && Col < ds.Tables[0].Columns.Count - 5)
                        {
                            // A value matching a Shift_Id gets that short name. A value of "-1"
                            // gets the localized off label. Any other value leaves the cell empty.
                            // An empty shift table leaves every day blank.
                            foreach (DataRow drS in dtGetShift.Rows)
                            {
                                if (Convert.ToString(dr[Col]) == Convert.ToString(drS["Shift_Id"]))
                                {
                                    dtFinal.Rows[Rec - 1][Col] = drS["Shift_ShortName"];
                                }
                                else if (Convert.ToString(dr[Col]) == "-1")
                                {
                                    dtFinal.Rows[Rec - 1][Col] = rm.GetString("lbl_Off", ci);
                                }
                            }
                        }
                        else if (Col == 3)    //month column holds the month index, so convert it to the month name
                        {
                            // Month numbers become en-US month names, for example 3 becomes
                            // "March". A value of 0, or a value above 13, makes GetMonthName
                            // throw.
                            System.Globalization.DateTimeFormatInfo mfi = new System.Globalization.CultureInfo("en-US", true).DateTimeFormat;
                            string MonthName = mfi.GetMonthName(Convert.ToInt32(dr[Col]));

                            dtFinal.Rows[Rec - 1][Col] = MonthName;
                        }
                        else if (Col == ds.Tables[0].Columns.Count - 5)
                        {
                            // Gender is read by column name, not by position.
                            dtFinal.Rows[Rec - 1][Col] = dr["Gender"];
                        }
                        else
                        {

                            dtFinal.Rows[Rec - 1][Col] = dr[Col];
                        }

                        // In the row for the end month and year, the loop stops after the end day.
                        // With an end day of 20, the cell for column 23 is written first. Col is
                        // then set to N - 6, so the loop increment lands on the Gender column.
                        if (ToDate + 3 == Col && Convert.ToInt32(dr["Month"]) == ToMonth && Convert.ToInt32(dr["Year"]) == ToYear)
                        {
                            Col = ds.Tables[0].Columns.Count - 6;          //Last col index is 6 less than that
                        }
                    }
                }
            }
        }
        catch (Exception Ex)
        {
            // Only the message reaches the page. The method still returns dtFinal.
            Response.Write(Ex.Message);
        }

        return dtFinal;
    }

    #endregion

    #region GeneralMonthlyAttendance

    /// <summary>
    /// Loads the general monthly attendance data and leaves the header, source, organisation header
    /// and report path in Session under the GeneralMonthlyAttendance keys.
    /// </summary>
    public void LoadGeneralMonthlyAttendanceReport()
    {
        DataTable dt = new DataTable();
        // CreateHeader supplies the schema. The columns filled below must exist in it, or the
        // assignments throw.
        dt = hdrTable.CreateHeader();
        dt.TableName = "Header";

        DataRow newrow = dt.NewRow();

        newrow["Link"] = 1;
        newrow["Hdr1"] = "";
        newrow["Hdr2"] = "";
        newrow["Address1"] = "";
        newrow["Address2"] = "";
        newrow["ReportName"] = "General Monthly Attendance Report";

        // GetDateMonth returns the display from and to dates in columns 0 and 1 of its first row.
        // Without a row, both are left blank.
        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            newrow["FromDate"] = dtDate.Rows[0][0];
            newrow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            newrow["ToDate"] = "";
            newrow["FromDate"] = "";
        }
        dt.Rows.Add(newrow);

        // A ScheduleId in the query string switches to the stored filter set of a scheduled report
        // instead of the page's own filter fields.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            dsEmp = rptEmp.SelectGeneralMonthlyAttendanceReport(dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, shft,Convert.ToInt32(strEmpAutoId));
        }
        // An empty result registers a localized alert that also closes the browser window, and
        // nothing is written to Session.
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            String strErr = "<script language='javascript'>";
            strErr = strErr + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            strErr += "</script>";

            Page.RegisterStartupScript("Display Message", strErr);
        }
        else
        {
            DataSet ResultShiftDuration, dsemp1;
            DataTable dtHeader;
            dsemp1 = new DataSet();
            dtHeader = new DataTable();

            // A ParentLevelid of 0 stores an empty organisation header table rather than none.
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
                Session["Ses_rptHeader_GeneralMonthlyAttendance"] = dtHeader;
            }
            else
            {
                Session["Ses_rptHeader_GeneralMonthlyAttendance"] = dtHeader;
            }
            dtHdr = dt;
            dtSource = dsEmp.Tables[0];
            // The report path is a resource string resolved through Server.MapPath.
            rptFileName = Server.MapPath(rm.GetString("rptGeneralMonthlyAttendance", ci));
            Session["Ses_dtHdr_GeneralMonthlyAttendance"] = dtHdr;
            Session["Ses_dtSource_GeneralMonthlyAttendance"] = dtSource;
            Session["Ses_rptFileName_GeneralMonthlyAttendance"] = rptFileName;
        }
    }
    #endregion

    #region System Log Details
    /// <summary>
    /// Builds the system log report from a DataSet that must already be in
    /// Session["systemLogdetails"].
    /// </summary>
    public void GetSystemLogDetails()
    {
        DataTable dt = new DataTable();
        dt = hdrTable.CreateHeader();
        dt.TableName = "Header";

        DataRow newrow = dt.NewRow();

        newrow["Link"] = 1;
        newrow["Hdr1"] = "";
        newrow["Hdr2"] = "";
        newrow["Address1"] = "";
        newrow["Address2"] = "";
        newrow["ReportName"] = "System Log Details Report";

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            newrow["FromDate"] = dtDate.Rows[0][0];
            newrow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            newrow["ToDate"] = "";
            newrow["FromDate"] = "";
        }

        dt.Rows.Add(newrow);

        // Convert.ToString turns a missing session entry into an empty string, so a missing entry
        // takes the no-record path and returns early.
        if (Convert.ToString(Session["systemLogdetails"]) != string.Empty)
        {
            dsEmp = (DataSet)Session["systemLogdetails"];
        }
        else
        {
            blnCheckDataExits = false;
            String strErr = "<script language='javascript'>";
            strErr = strErr + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            strErr += "</script>";
            Page.RegisterStartupScript("Display", strErr);
            return;
        }

        DataTable dtHeader = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_systemLogs"] = dtHeader;
        }
        else
        {
            Session["Ses_rptHeader_systemLogs"] = dtHeader;
        }
        // A reportType of 0 selects the detail layout and any other number selects the summary
        // layout. Without the parameter, the detail layout is used.
        if (Request.QueryString["reportType"] != null)
        {
            if (Convert.ToInt16(Request.QueryString["reportType"]) == 0)
                rptFileName = Server.MapPath(rm.GetString("SystemLogDetailReport", ci));
            else
                rptFileName = Server.MapPath(rm.GetString("SystemLogsummaryReport", ci));
        }
        else
            rptFileName = Server.MapPath(rm.GetString("SystemLogDetailReport", ci));

        dtHdr = dt;
        Session["Ses_rptFileName_systemLogs"] = rptFileName;
        Session["Ses_dtHdr_systemLogs"] = dtHdr;
        // Only the first table of the cached DataSet is handed to the report.
        Session["Ses_dtSource_systemLogs"] = dsEmp.Tables[0];
    }
    #endregion

    #region Nearest Shift Details

    /// <summary>
    /// Builds the nearest shift report from the DataSet in Session["NearestShiftDetails"]. It
    /// follows the same header and session pattern as the system log loader.
    /// </summary>
    public void NearestShiftDetails()
    {
        DataTable dt = new DataTable();
        dt = hdrTable.CreateHeader();
        dt.TableName = "Header";

        DataRow newrow = dt.NewRow();

        newrow["Link"] = 1;
        newrow["Hdr1"] = "";
        newrow["Hdr2"] = "";
        newrow["Address1"] = "";
        newrow["Address2"] = "";
        newrow["ReportName"] = "Nearest Shift Report";

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            newrow["FromDate"] = dtDate.Rows[0][0];
            newrow["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            newrow["ToDate"] = "";
            newrow["FromDate"] = "";
        }

        dt.Rows.Add(newrow);

        // A missing entry becomes an empty string through Convert.ToString and ends the method
        // with the no-record alert.
        if (Convert.ToString(Session["NearestShiftDetails"]) != string.Empty)
        {
            dsEmp = (DataSet)Session["NearestShiftDetails"];
        }
        else
        {
            blnCheckDataExits = false;
            String strErr = "<script language='javascript'>";
            strErr = strErr + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            strErr += "</script>";
            Page.RegisterStartupScript("Display", strErr);
            return;
        }

        DataTable dtHeader = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_NearestShift"] = dtHeader;
        }
        else
        {
            Session["Ses_rptHeader_NearestShift"] = dtHeader;
        }
        // Only one report layout exists for this report, so no query parameter is consulted.
        rptFileName = Server.MapPath(rm.GetString("NearestShiftReport", ci));

        dtHdr = dt;
        Session["Ses_rptFileName_NearestShift"] = rptFileName;
        Session["Ses_dtHdr_NearestShift"] = dtHdr;
        Session["Ses_dtSource_NearestShift"] = dsEmp.Tables[0];

    }

    #endregion

    #region Deviation Work Hours

    /// <summary>
    /// Loads the monthly and cumulative work hours deviation data. The organisation header comes
    /// from the resolved level rather than directly from ParentLevelid.
    /// </summary>
    public void LoadDeviationWorkHours()
    {
        // A missing ReportType defaults to 1. A non-numeric value makes Convert.ToInt32 throw.
        int iReptType = Request.QueryString["ReportType"] == null ? 1 : Convert.ToInt32(Request.QueryString["ReportType"]);

        DataTable dt = new DataTable();
        dt = hdrTable.CreateHeader();
        dt.TableName = "Header";

        DataRow newrow = dt.NewRow();

        newrow["Link"] = 1;
        newrow["Hdr1"] = "";
        newrow["Hdr2"] = "";
        newrow["Address1"] = "";
        newrow["Address2"] = "";
        newrow["ReportName"] = "ARMIS And Cumulative Work Hours Deviation Report";

        if (dtFrom != "")
        {
            DateTime dtFromday = DateTime.Parse(dtFrom);
            // Dates are shown as a two-digit day, a three-letter month and a four-digit year. The
            // month name follows the current culture.
            newrow["FromDate"] = dtFromday.ToString("dd-MMM-yyyy");
        }
        else
            newrow["FromDate"] = "";

        if (dtTo != "")
        {
            DateTime dtToday = DateTime.Parse(dtTo);
            newrow["ToDate"] = dtToday.ToString("dd-MMM-yyyy");
        }
        else
            newrow["ToDate"] = "";

        dt.Rows.Add(newrow);

        // Unlike the Convert.ToString calls elsewhere, .ToString() here throws if UserGroupName or
        // GradeLevel is missing from Session.
        dsEmp = rptEmp.SelectMonthlyDeviationHrs(empId, Level, dtFrom, dtTo, empName, EmployeeCategory, EmployeeType, Session["UserGroupName"].ToString(), Session["GradeLevel"].ToString(), strSwipeCard, Convert.ToInt32(strEmpAutoId),iReptType, Convert.ToInt16(ParentLevelid));

     if (dsEmp.Tables[0].Rows.Count > 0)
     {
        int parentLevelId = Convert.ToInt32(ParentLevelid);


        // With no parent level chosen, the minID from getMinLevel is used when it is present and
        // not DBNull. Otherwise the level stays 0.
        if (parentLevelId == 0)
        {
            DataSet dsOrg = new DataSet();
            dsOrg = rptEmp.getMinLevel();
            if (dsOrg.Tables[0].Rows.Count > 0 && dsOrg.Tables[0].Rows[0]["minID"] != System.DBNull.Value)
            {
                parentLevelId = Convert.ToInt16(dsOrg.Tables[0].Rows[0]["minID"]);
            }
        }

        int levelId = 0;
        // The level id reaches the lookup only through GetOrgParentLevels_FromID.
        // GetOrgParentLevels, which takes no arguments, is called after it on the same object.
        org_levelsEventData objOrgLevel = new org_levelsEventData();
        objOrgLevel.GetOrgParentLevels_FromID(parentLevelId);
        DataSet dstOrg1 = new DataSet();
        dstOrg1 = objOrgLevel.GetOrgParentLevels();
        if (dstOrg1.Tables[0].Rows.Count > 0)
        {
            // The first row's levelID selects the header. With no rows, levelId stays 0.
            levelId = Convert.ToInt16(dstOrg1.Tables[0].Rows[0]["levelID"]);
        }


        DataTable dtHeader = new DataTable();

        dtHeader = rptEmp.getHeader(levelId);
        rptHeader = dtHeader;
        dtHdr = dt;
        // A copy is stored, so the Session entry does not share the table instance held by dsEmp.
        dtSource = dsEmp.Tables["Table"].Copy();
        rptFileName = Server.MapPath(rm.GetString("DeviationWorkHours", ci));
        dtHdr = dt;
        Session["Ses_rptFileName_Deviation"] = rptFileName;
        Session["Ses_dtHdr_Deviation"] = dtHdr;
        Session["Ses_dtSource_Deviation"] = dtSource;
        Session["Ses_rptHeader_Deviation"] = rptHeader;
     }
     else
     {
         blnCheckDataExits = false;
         String strErr = "<script language='javascript'>";
         strErr = strErr + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
         strErr += "</script>";

         Page.RegisterStartupScript("Display Message", strErr);
     }

    }

    #endregion

    #region Daily Minimum Work Hours Deviation

    /// <summary>
    /// Loads the daily minimum work hours deviation data. A DataSet already held in
    /// Session["dsDailyDeviation"] is preferred over a new query.
    /// </summary>
    public void LoadDailyDeviationReport()
    {
        DataTable dt = new DataTable();
        dt = hdrTable.CreateHeader();
        dt.TableName = "Header";

        DataRow newrow = dt.NewRow();

        newrow["Link"] = 1;
        // The company and address lines are fixed text here, unlike the other loaders, which leave
        // them blank.
        newrow["Hdr1"] = "Briletia Laboratories Limited";
        newrow["Hdr2"] = "BRILETIA";
        newrow["Address1"] = "HeadOffice";
        newrow["Address2"] = "Springfield";
        newrow["ReportName"] = "Daily Minimum Work Hours Deviation Report";

        if (dtFrom != "")
        {
            DateTime dtFromday = DateTime.Parse(dtFrom);
            // The display format comes from Session["MDateFormat"]. If it is missing, an empty
            // format string gives DateTime's general "G" format.
            newrow["FromDate"] = dtFromday.ToString(Convert.ToString(Session["MDateFormat"]));
        }
        else
            newrow["FromDate"] = "";

        if (dtTo != "")
        {
            DateTime dtToday = DateTime.Parse(dtTo);
            newrow["ToDate"] = dtToday.ToString(Convert.ToString(Session["MDateFormat"]));
        }
        else
            newrow["ToDate"] = "";

        dt.Rows.Add(newrow);

        // With no cached DataSet, the report is queried with a final argument of 0. Otherwise the
        // cached one is reused as is.
        if (Session["dsDailyDeviation"] == null)
        {
            dsEmp = rptEmp.SelectDailyDeviationReport(dtFrom, dtTo,
                employeeName, Level, empId, EmployeeCategory, EmployeeType, UserGroupName,
                GradeLevel, strSwipeCard, Convert.ToInt64(strEmpAutoId), Convert.ToInt16(ParentLevelid), Designation,Gender,0);
        }
        else
        {
            if (Session["dsDailyDeviation"] != null)
            {
                dsEmp = (DataSet)Session["dsDailyDeviation"];
            }
            else
            {
                blnCheckDataExits = false;
                String strErr = "<script language='javascript'>";
                strErr = strErr + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
                strErr += "</script>";

                Page.RegisterStartupScript("Display Message", strErr);
                return;
            }
        }


        int parentLevelId = Convert.ToInt16(ParentLevelid);
        if (parentLevelId == 0)
        {
            DataSet dsOrg = new DataSet();
            dsOrg = rptEmp.getMinLevel();
            if (dsOrg.Tables[0].Rows.Count > 0 && dsOrg.Tables[0].Rows[0]["minID"] != System.DBNull.Value)
            {
                parentLevelId = Convert.ToInt16(dsOrg.Tables[0].Rows[0]["minID"]);
            }
        }

        int levelId = 0;
        org_levelsEventData objOrgLevel = new org_levelsEventData();
        objOrgLevel.GetOrgParentLevels_FromID(parentLevelId);
        DataSet dstOrg1 = new DataSet();
        dstOrg1 = objOrgLevel.GetOrgParentLevels();
        if (dstOrg1.Tables[0].Rows.Count > 0)
        {
            levelId = Convert.ToInt16(dstOrg1.Tables[0].Rows[0]["levelID"]);
        }

        DataSet dsHeader = new DataSet();
        DataTable dtHeader = new DataTable();
        // The organisation header is chosen from ParentLevelid and also stored under
        // Session["reportHeader"]. A value of 0 gives an empty table.
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["reportHeader"] = dtHeader;
        }
        else
        {
            Session["reportHeader"] = dtHeader;
        }


        DataTable FyHdr = new DataTable();
        FyHdr = dtHeader;
        // rptHeader gets the same table instance that was stored in Session["reportHeader"].
        rptHeader = FyHdr;

        DataTable dttbl1 = new DataTable();

        // The query result is copied before the Link column is added, so the cached or returned
        // DataSet keeps its original columns.
        dttbl1 = dsEmp.Tables["Table"].Copy();

        // Each data row gets the same Link value of 1 as the single header row.
        DataColumn dc2 = new DataColumn("Link", Type.GetType("System.Int32"));
        dttbl1.Columns.Add(dc2);
        for (int i = 0; i < dttbl1.Rows.Count; i++)
        {
            dttbl1.Rows[i]["Link"] = 1;
        }



        // The empty check comes after the copy, so an empty cached DataSet also ends in the alert.
        if (dttbl1.Rows.Count == 0)
        {
            blnCheckDataExits = false;
            String strErr = "<script language='javascript'>";
            strErr = strErr + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            strErr += "</script>";

            Page.RegisterStartupScript("Display Message", strErr);


        }
        else
        {
            dtHdr = dt;
            dtSource = dttbl1;
            rptFileName = Server.MapPath(rm.GetString("rptDailyDeviation", ci));
            Session["Ses_rptFileName_DailyDeviation"] = rptFileName;
            Session["Ses_dtHdr_DailyDeviation"] = dtHdr;
            Session["Ses_dtSource_DailyDeviation"] = dtSource;
            Session["Ses_rptHeader_DailyDeviation"] = rptHeader;
        }
    }

    #endregion

    #region LeaveAnalysisReport
    /// <summary>
    /// Loads the leave analysis data and shortens the permission, leave and absence date lists in
    /// each row before storing them. No alert is raised for an empty result.
    /// </summary>
    public void LoadLeaveAnalysisReport()
    {
        // The organisation header is stored before any data is fetched.
        DataTable dtHeader = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_LeaveAnalysis"] = dtHeader;
        }
        else
        {
            Session["Ses_rptHeader_LeaveAnalysis"] = dtHeader;
        }

        DataTable dt = new DataTable();
        dt = hdrTable.CreateHeader();
        dt.TableName = "Header";

        DataRow newrow = dt.NewRow();

        newrow["Link"] = 1;
        newrow["Hdr1"] = "";
        newrow["Hdr2"] = "";
        newrow["Address1"] = "";
        // Address2 carries the remarks text from Session instead of an address.
        newrow["Address2"] = Convert.ToString(Session["Remarks"]);
        newrow["ReportName"] = "Leave Analysis Report";

        if (dtFrom != "")
        {
            DateTime dtFromday = DateTime.Parse(dtFrom);
            newrow["FromDate"] = dtFromday.ToString("dd-MMM-yyyy");
        }
        else
            newrow["FromDate"] = "";

        if (dtTo != "")
        {
            DateTime dtToday = DateTime.Parse(dtTo);
            newrow["ToDate"] = dtToday.ToString("dd-MMM-yyyy");
        }
        else
            newrow["ToDate"] = "";

        dt.Rows.Add(newrow);

        DataSet ds = new DataSet();
        // The three leave filter strings also decide the report layout chosen at the end.
        ds = rptEmp.SelectLeaveAnalysis(dtFrom, dtTo, empId, employeeName, Level,
            UserGroupName, GradeLevel, strLeavePlanned, strLeaveWI, strLeaveWOI, Convert.ToInt64(strEmpAutoId));

        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            string strPDT = string.Empty;
            string strLDT = string.Empty;
            string strADT = string.Empty;
            if (dr["PermiDate"] != System.DBNull.Value)
            {
                // Each comma-separated entry is trimmed and cut to its first 2 characters plus
                // everything from index 11 on. For the 14-character entry "0123456789abcd", that
                // gives "01" + "bcd". An entry shorter than 11 characters makes Substring throw.
                string[] s1 = dr["PermiDate"].ToString().Split(',');
                for (int i = 0; i < s1.Length; i++)
                {
                    string strDt = s1[i].Trim().Substring(0, 2) + s1[i].Trim().Substring(11);
                    if (strPDT == string.Empty)
                    {
                        strPDT = strDt;
                        dr["PermiDate"] = strPDT;
                    }
                    else
                    {
                        strPDT = strPDT + ", " + strDt;
                        dr["PermiDate"] = strPDT;
                    }
                }
            }

            if (dr["LeaveDate"] != System.DBNull.Value)
            {
                // Leave entries are shortened by length. The length is measured before trimming,
                // while the cuts are made on the trimmed text.
                string[] s1 = dr["LeaveDate"].ToString().Split(',');
                for (int i = 0; i < s1.Length; i++)
                {
                    string strDt = string.Empty;
                    if (s1[i] != string.Empty)
                    {
                        // A long entry keeps characters 0–1, then "-", then characters 14–15, then
                        // everything from index 25 on. For "0123456789abcdefghijklmnopqr", that
                        // gives "01-ef" + "pqr".
                        if (s1[i].Length > 20)
                        {
                            string dt1 = s1[i].Trim().Substring(0, 2);
                            string dt2 = s1[i].Trim().Substring(14, 2) + s1[i].Trim().Substring(25);
                            strDt = dt1 + "-" + dt2;
                        }
                        else
                        {
                            strDt = s1[i].Trim().Substring(0, 2) + s1[i].Trim().Substring(11);
                        }
                    }
                    // An empty entry still joins the list as an empty item, so "a,,b" becomes "a,
                    // , b" after shortening.
                    if (strLDT == string.Empty)
                    {
                        strLDT = strDt;
                        dr["LeaveDate"] = strLDT;
                    }
                    else
                    {
                        strLDT = strLDT + ", " + strDt;
                        dr["LeaveDate"] = strLDT;
                    }
                }
            }

            if (dr["AbsentDate"] != System.DBNull.Value)
            {
                string[] s1 = dr["AbsentDate"].ToString().Split(',');

                // More than 12 absences are replaced by a count. With 13 entries, the cell reads
                // "Absent Occurences : 13". Twelve or fewer are left unchanged.
                if (s1.Length > 12)
                {
                    dr["AbsentDate"] = "Absent Occurences : " + s1.Length;
                }
            }
        }

        int parentLevelId = Convert.ToInt16(ParentLevelid);
        if (parentLevelId == 0)
        {
            DataSet dsOrg = new DataSet();
            dsOrg = rptEmp.getMinLevel();
            if (dsOrg.Tables[0].Rows.Count > 0 && dsOrg.Tables[0].Rows[0]["minID"] != System.DBNull.Value)
            {
                parentLevelId = Convert.ToInt16(dsOrg.Tables[0].Rows[0]["minID"]);
            }
        }

        int levelId = 0;
        org_levelsEventData objOrgLevel = new org_levelsEventData();
        objOrgLevel.GetOrgParentLevels_FromID(parentLevelId);
        DataSet dstOrg1 = new DataSet();
        dstOrg1 = objOrgLevel.GetOrgParentLevels();
        if (dstOrg1.Tables[0].Rows.Count > 0)
        {
            levelId = Convert.ToInt16(dstOrg1.Tables[0].Rows[0]["levelID"]);
        }

        DataTable dttbl1 = new DataTable();
        // The edited rows are in ds, so the copy carries the shortened date text.
        dttbl1 = ds.Tables["Table"].Copy();

        DataColumn dc2 = new DataColumn("Link", Type.GetType("System.Int32"));
        dttbl1.Columns.Add(dc2);
        for (int ichk = 0; ichk < dttbl1.Rows.Count; ichk++)
        {
            dttbl1.Rows[ichk]["Link"] = 1;
        }

        Session["Ses_dtHdr_LeaveAnalysis"] = dt;
        Session["Ses_dtSource_LeaveAnalysis"] = dttbl1;

        // With all three leave filters empty the plain layout is used, otherwise the _WI layout.
        // The relative file name is resolved against the current request's folder.
        if (strLeavePlanned == string.Empty && strLeaveWI == string.Empty && strLeaveWOI == string.Empty)
        {
            Session["Ses_rptFileName_LeaveAnalysis"] = Server.MapPath("LeaveAnalysis.rpt");
        }
        else
        {
            Session["Ses_rptFileName_LeaveAnalysis"] = Server.MapPath("LeaveAnalysis_WI.rpt");
        }
    }
    #endregion

    /// <summary>
    /// Loads the in-punch deviation hours data filtered by the maximum deviation and punch type. It
    /// stores the results under the InPunchDeviationHrs session keys.
    /// </summary>
    public void LoadInPunchDeviationHrs()
    {
        DataTable dt = new DataTable();
        dt = hdrTable.CreateHeader();
        dt.TableName = "Header";

        DataRow newrow = dt.NewRow();

        newrow["Link"] = 1;
        newrow["Hdr1"] = "";
        newrow["Hdr2"] = "";
        newrow["Address1"] = "";
        newrow["Address2"] = "";
        newrow["ReportName"] = "In Punch Deviation Hours Report";

        if (dtFrom != "")
        {
            DateTime dtFromday = DateTime.Parse(dtFrom);
            // As in the daily deviation loader, a missing MDateFormat gives the general "G"
            // format.
            newrow["FromDate"] = dtFromday.ToString(Convert.ToString(Session["MDateFormat"]));
        }
        else
            newrow["FromDate"] = "";

        if (dtTo != "")
        {
            DateTime dtToday = DateTime.Parse(dtTo);
            newrow["ToDate"] = dtToday.ToString(Convert.ToString(Session["MDateFormat"]));
        }
        else
            newrow["ToDate"] = "";

        dt.Rows.Add(newrow);



        DataSet ResultPunchReport;


        // The organisation header is stored before the query runs, so it is in Session even when
        // no rows come back.
        DataTable dtHeader = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_InPunchDeviationHrs"] = dtHeader;
        }
        else
        {
            Session["Ses_rptHeader_InPunchDeviationHrs"] = dtHeader;
        }


        // Every colon in the punch type string becomes a single quote before it is passed to the
        // query.
        ResultPunchReport = rptEmp.GetFirstInPunchDifference(empId, Level, dtFrom, dtTo,
            employeeName, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]),
            GradeLevel, Convert.ToInt32(strEmpAutoId), strMaxDeviationHrs, strPunchType.Replace(":", "'"), Convert.ToInt16(ParentLevelid));


        // Only the first table of the result is checked and used as the report source.
        if (ResultPunchReport.Tables[0].Rows.Count > 0)
        {

            dtHdr = dt;
            dtSource = ResultPunchReport.Tables[0];
            rptFileName = Server.MapPath(rm.GetString("InPunchDeviationHrsReport", ci));
            Session["Ses_dtHdr_InPunchDeviationHrs"] = dtHdr;
            Session["Ses_dtSource_InPunchDeviationHrs"] = dtSource;
            Session["Ses_rptFileName_InPunchDeviationHrs"] = rptFileName;
        }
        else
        {
            blnCheckDataExits = false;
            String strErr = "<script language='javascript'>";
            strErr = strErr + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            strErr += "</script>";

            Page.RegisterStartupScript("Display Message", strErr);

        }

    }
}
