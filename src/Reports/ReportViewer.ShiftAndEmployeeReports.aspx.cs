/*
 * Prepares the data behind several Crystal Reports views of attendance, shift and employee
 * records. The page's filter fields and Session["UserGroupName"] must already be set. Each Load
 * method builds a one-row "Header" table from hdrTable.CreateHeader, holding the report title and
 * the display dates returned by rptEmp.GetDateMonth. It then queries rptEmp with the filter
 * fields. On success it stores the header, the detail table and the mapped .rpt path in dtHdr,
 * dtSource and rptFileName, and copies them, plus a parent-level header table, into
 * report-specific Session keys. When nothing is found it sets blnCheckDataExits to false and
 * registers a script that alerts and closes the window. The shift and shift-allocation reports
 * also merge permanent, temporary and unallocated shift rows, or turn day columns into shift
 * names, before storing.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessAccessLayer;
using CrystalDecisions.Shared;
using System.ComponentModel.Design;
using System.Resources;
using System.Globalization;

public partial class Reports_ReportViewer : System.Web.UI.Page
{
    #region total days report
    /// <summary>
    /// Builds the total-days-worked report. The row check and the Session writes follow the same
    /// pattern the other simple loaders use.
    /// </summary>
    public void LoadTotalDaysReport()
    {
        DataTable dtHeader = new DataTable();
        // The header table's schema comes from hdrTable, so every column written below must exist
        // in it, or the indexer throws.
        dtHeader = hdrTable.CreateHeader();
        dtHeader.TableName = "Header";

        DataRow dr = dtHeader.NewRow();
        dr["Link"] = 1;
        dr["Hdr1"] = "";
        dr["Hdr2"] = "";
        dr["Address1"] = "";
        dr["Address2"] = "";
        dr["ReportName"] = "Total Days Report";
        // GetDateMonth is read as one row whose first two columns are the display from and to
        // dates. If it returns no rows, both header dates become empty strings instead of failing.
        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            dr["FromDate"] = dtDate.Rows[0][0];
            dr["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            dr["ToDate"] = "";
            dr["FromDate"] = "";
        }

        // The row is added only after all its fields are set, so the header table always holds
        // exactly one row.
        dtHeader.Rows.Add(dr);
        // Every filter goes to the query, and several are converted here. Designation and
        // strEmpAutoId must parse as integers and ParentLevelid as a 16-bit integer, or Convert
        // throws before any query runs.
        dsEmp = rptEmp.SelectTotalDaysWorkedReport(dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, NoOfDays, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, TotalDays, Convert.ToInt32(strEmpAutoId));
        // The detail rows are looked up by the name "Table". Tables["Table"] returns null rather
        // than throwing when no table has that name, so a missing table and an empty one both
        // count as no data.
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strScript = "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            strScript = strScript + "</script>";
            // The script shows the localized no-record message and then closes the window. Because
            // the key is fixed, a second registration with the same key on the same page is
            // ignored by ASP.NET.
            this.Page.RegisterStartupScript("Display Message", strScript);
        }
        else
        {
            DataSet dsHdr = new DataSet();
            DataTable dtHeaderTable = new DataTable();
            // A nonzero ParentLevelid loads a header table for that level. Zero stores an empty
            // DataTable under the same Session key, so the key is always set once data was found.
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                dtHeaderTable = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
                Session["Ses_rptHeader_TotalDays"] = dtHeaderTable;
            }
            else
            {
                Session["Ses_rptHeader_TotalDays"] = dtHeaderTable;
            }
            // The page fields feed the viewer on this request, and the Session copies keep the
            // same objects under names unique to this report so other requests can reach them.
            dtHdr = dtHeader;
            dtSource = dsEmp.Tables[0];
            // The .rpt file name comes from the resource manager for the current culture ci, and
            // MapPath turns it into a physical path.
            rptFileName = Server.MapPath(rm.GetString("rptTotalDays", ci));
            Session["Ses_dtHdr_TotalDays"] = dtHdr;
            Session["Ses_dtSource_TotalDays"] = dtSource;
            Session["Ses_rptFileName_TotalDays"] = rptFileName;
        }
    }
    #endregion
    #region punctuality late
    /// <summary>
    /// Builds the punctuality report. It has two data sources and two layouts, chosen by whether
    /// the request comes from a schedule and by the Normal flag.
    /// </summary>
    public void LoadPunctualityReport()
    {
        DataTable dtHeader = new DataTable();
        dtHeader = hdrTable.CreateHeader();
        dtHeader.TableName = "Header";

        DataRow dr = dtHeader.NewRow();
        dr["Link"] = 1;
        dr["Hdr1"] = "";
        dr["Hdr2"] = "";
        dr["Address1"] = "";
        dr["Address2"] = "";
        dr["ReportName"] = "Punctuality Report";
        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            dr["FromDate"] = dtDate.Rows[0][0];
            dr["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            dr["ToDate"] = "";
            dr["FromDate"] = "";
        }

        dtHeader.Rows.Add(dr);
        // A ScheduleId query parameter switches to the stored-filter query, which uses Filters,
        // ReportName and ReportType instead of the individual filter fields.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            // Normal is compared as the exact string "True". Any other value, including "true",
            // selects the late-punctuality graph query.
            if (Normal == "True")
            {
                dsEmp = rptEmp.SelectPunctuality(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType, Session["UserGroupName"].ToString(), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt64(strEmpAutoId), 1);
            }
            else
            {
                // The graph query takes fewer filters than the normal one, so grade, designation,
                // gender and parent level do not narrow this variant.
                dsEmp = rptEmp.Select_Graph_Late_PunctualityReport(empId, Level, dtFrom, dtTo, employeeName, shft, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt32(strEmpAutoId));
            }
        }
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strScript = "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            strScript = strScript + "</script>";
            this.Page.RegisterStartupScript("Display Message", strScript);
        }
        else
        {
            DataSet dsHdr = new DataSet();
            DataTable dtHeaderSource = new DataTable();
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                dtHeaderSource = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
                Session["Ses_rptHeader_Punctuality"] = dtHeaderSource;
            }
            else
            {
                Session["Ses_rptHeader_Punctuality"] = dtHeaderSource;
            }

            dtHdr = dtHeader;
            dtSource = dsEmp.Tables[0];

            // The layout follows the same flag as the query, so normal data always goes to the
            // localized punctuality layout and graph data to the graph layout.
            if (Normal == "True")
            {
                rptFileName = Server.MapPath(rm.GetString("rptPunctuality", ci));
            }
            else
            {
                // This file name is not taken from resources, so MapPath resolves it relative to
                // the page's own folder.
                rptFileName = Server.MapPath("LatePunctualityGraph.rpt");
            }

            Session["Ses_dtHdr_Punctuality"] = dtHdr;
            Session["Ses_dtSource_Punctuality"] = dtSource;
            Session["Ses_rptFileName_Punctuality"] = rptFileName;
        }
    }
    #endregion
    #region Discrepancy Report
    /// <summary>
    /// Builds the discrepancy report. Its scheduled/interactive split matches the punctuality
    /// report without the graph option.
    /// </summary>
    public void LoadDiscrepancyReport()
    {
        DataTable dtHeader = new DataTable();
        dtHeader = hdrTable.CreateHeader();
        dtHeader.TableName = "Header";

        DataRow dr = dtHeader.NewRow();
        dr["Link"] = 1;
        dr["Hdr1"] = "";
        dr["Hdr2"] = "";
        dr["Address1"] = "";
        dr["Address2"] = "";
        dr["ReportName"] = "Discrepancy Report";
        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            dr["FromDate"] = dtDate.Rows[0][0];
            dr["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            dr["ToDate"] = "";
            dr["FromDate"] = "";
        }
        dtHeader.Rows.Add(dr);
        // Scheduled requests ignore the on-page filters and use only the stored filter set.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            dsEmp = rptEmp.SelectDiscrepancy(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt64(strEmpAutoId), 1);
        }
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strScript = "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            strScript = strScript + "</script>";
            this.Page.RegisterStartupScript("Display Message", strScript);
        }
        else
        {
            DataSet dsHdr = new DataSet();
            DataTable dtHeaderSource = new DataTable();
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                dtHeaderSource = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
                Session["Ses_rptHeader_Discrepancy"] = dtHeaderSource;
            }
            else
            {
                Session["Ses_rptHeader_Discrepancy"] = dtHeaderSource;
            }

            dtHdr = dtHeader;
            dtSource = dsEmp.Tables[0];
            // The layout path comes from the "discrepancyReport" resource for culture ci.
            rptFileName = Server.MapPath(rm.GetString("discrepancyReport", ci));
            Session["Ses_dtHdr_Discrepancy"] = dtHdr;
            Session["Ses_dtSource_Discrepancy"] = dtSource;
            Session["Ses_rptFileName_Discrepancy"] = rptFileName;
        }
    }
    #endregion
    #region Shift Report
    /// <summary>
    /// Builds a one-day shift report as of dtFrom. It lists employees from the permanent shift
    /// query, overlays temporary shifts, and adds employees with no shift for that day as "Not
    /// Allocated".
    /// </summary>
    public void LoadShiftReport()
    {
        DataTable dtHeader = new DataTable();
        dtHeader = hdrTable.CreateHeader();
        dtHeader.TableName = "Header";

        DataRow dr = dtHeader.NewRow();
        dr["Link"] = 1;
        dr["Hdr1"] = "";
        dr["Hdr2"] = "";
        dr["Address1"] = "";
        dr["Address2"] = "";
        dr["ReportName"] = "Shift Report";
        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            // Only FromDate is filled, because all shift lookups below use dtFrom alone.
            dr["FromDate"] = dtDate.Rows[0][0];
        }
        else
        {
            dr["FromDate"] = "";
        }
        dtHeader.Rows.Add(dr);

        // This local declaration hides the page field dsEmp within this method, so the field keeps
        // whatever value it had before.
        DataSet dsEmp = new DataSet();
        // The employee list is taken for today's date and "Active" status, with shift 0. Its rows
        // are what the unallocated check below loops over.
        dsEmp = rptEmp.SelectEmployeeShiftNotAlloc("", System.DateTime.Now.ToShortDateString(), empId, 0, employeeName, Level, EmployeeCategory, EmployeeType, "Active", Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt64(strEmpAutoId));

        // Copy the result into a DataTable 
        dsEmp.Tables[0].DefaultView.RowFilter = "Report_Exclude = False";
        // ToTable copies only the rows that pass the filter. A null Report_Exclude does not match
        // "= False", so those rows are dropped too. Clearing and re-adding makes Tables[0] the
        // filtered copy.
        DataTable dtResult = new System.Data.DataTable();
        dtResult = dsEmp.Tables[0].DefaultView.ToTable();
        dsEmp.Tables.Clear();

        // Add the DataTable to DataSet. 
        dsEmp.Tables.Add(dtResult);

        // to get the shift un listed employees.

        string strShiftDate = string.Empty;
        string strShiftNotAllocatedEmployees = string.Empty;
        string strShiftUnListedEmployees = string.Empty;
        int intShiftAlloctedCount = 0;
        // This table uses the same column names as the shift query results, so its rows can later
        // be copied into the merged table by name.
        DataTable dtShiftNotAllocated = new DataTable();
        dtShiftNotAllocated.TableName = "dtShiftNotAllocated";
        DataColumn ShiftId = new DataColumn("ShiftId", System.Type.GetType("System.Int32"));
        DataColumn EmployeeId = new DataColumn("EmployeeId", System.Type.GetType("System.Int32"));
        DataColumn Employee_Code_Id = new DataColumn("Employee_Code_Id");
        DataColumn Shift_ShortName = new DataColumn("Shift_ShortName");
        DataColumn empname = new DataColumn("empname");
        DataColumn name = new DataColumn("name");
        DataColumn TitleName = new DataColumn("TitleName");
        DataColumn GenderColumn = new DataColumn("Gender");



        dtShiftNotAllocated.Columns.Add(ShiftId);
        dtShiftNotAllocated.Columns.Add(EmployeeId);
        dtShiftNotAllocated.Columns.Add(Employee_Code_Id);
        dtShiftNotAllocated.Columns.Add(Shift_ShortName);
        dtShiftNotAllocated.Columns.Add(empname);
        dtShiftNotAllocated.Columns.Add(name);
        dtShiftNotAllocated.Columns.Add(TitleName);
        dtShiftNotAllocated.Columns.Add(GenderColumn);

        DataRow drShiftNotAllocated;

        #region List the employees who have no shift allocated on the start date
        foreach (DataRow drEmployees in dsEmp.Tables[0].Rows)
        {
            // The column name is built from the day of dtFrom; for example, a from date on the 7th
            // gives "Day7Shift". Year and month are passed separately so the lookup targets that
            // month's record.
            strShiftDate = "Day" + DateTime.Parse(dtFrom).Day + "Shift";
                intShiftAlloctedCount = rptEmp.SelectShiftNotAllocatedEmployees(strShiftDate, Convert.ToInt32(drEmployees["empAutoId"]), DateTime.Parse(dtFrom).Year, DateTime.Parse(dtFrom).Month);

                // A count of zero means the employee has no shift in that day's column, so a row
                // with ShiftId 0 and the label "Not Allocated" is recorded.
                if (intShiftAlloctedCount == 0)
                {
                    drShiftNotAllocated = dtShiftNotAllocated.NewRow();
                    drShiftNotAllocated["ShiftId"] = 0;
                    drShiftNotAllocated["EmployeeId"] = Convert.ToInt32(drEmployees["empAutoId"]);
                    drShiftNotAllocated["Employee_Code_Id"] = drEmployees["Employee_Id"];
                    drShiftNotAllocated["Shift_shortName"] = "Not Allocated";
                    drShiftNotAllocated["empname"] = drEmployees["empname"];
                    drShiftNotAllocated["name"] = drEmployees["name"];
                    drShiftNotAllocated["TitleName"] = drEmployees["TitleName"];
                    drShiftNotAllocated["Gender"] = drEmployees["Gender"];
                    drShiftNotAllocated.EndEdit();
                    dtShiftNotAllocated.Rows.Add(drShiftNotAllocated);
                }
        }
        #endregion

        DataSet dsPermShift = new DataSet();
        // Permanent and temporary shift rows are fetched separately for dtFrom with the same
        // filters. The temporary rows later override or extend the permanent ones.
        dsPermShift = rptEmp.SelectPermanentShiftReport(dtFrom, Level, empId, employeeName, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, shft, Convert.ToInt64(strEmpAutoId));
        DataSet dsTempShift = new DataSet();
        dsTempShift = rptEmp.SelectTempShiftReport(dtFrom, Level, empId, employeeName, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, shft, Convert.ToInt64(strEmpAutoId));

        DataSet dsHdr = new DataSet();
        DataTable dtHeaderSource = new DataTable();
        // The parent-level header is stored before the branch that may return early, so the
        // Session key is set even when no rows are found.
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeaderSource = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_Shift"] = dtHeaderSource;
        }
        else
        {
            Session["Ses_rptHeader_Shift"] = dtHeaderSource;
        }

        DataTable dtShiftCommon = new DataTable();
        // When permanent shifts are empty, the report can still come from temporary shifts or from
        // the unallocated list. Only when the unallocated list is also empty does it alert and
        // stop.
        if ((dsPermShift.Tables["Table"] == null || dsPermShift.Tables["Table"].Rows.Count == 0) && (dsTempShift != null || dsTempShift.Tables.Count != 0))
        {
            if (dtShiftNotAllocated.Rows.Count == 0)
            {
                blnCheckDataExits = false;
                string strScript = "<script language='javascript'>";
                strScript = strScript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
                strScript = strScript + "</script>";
                this.Page.RegisterStartupScript("Display Message", strScript);
                return;
            }
            else
            {
                // With temporary rows present they become the base table. Otherwise dtShiftCommon
                // stays a column-less empty table and is replaced by the unallocated list further
                // down.
                if (dsTempShift.Tables.Count > 0 && dsTempShift.Tables[0].Rows.Count > 0)
                {
                    dsPermShift = dsTempShift;
                    dtShiftCommon = dsTempShift.Tables[0].Copy();
                }
                else if (dtShiftNotAllocated.Rows.Count == 0)
                {
                    blnCheckDataExits = false;
                    string strScript = "<script language='javascript'>";
                    strScript = strScript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
                    strScript = strScript + "</script>";
                    this.Page.RegisterStartupScript("Display Message", strScript);
                    return;
                }
            }
        }
        else
        {

            //Convert the result into common DataTable "dtShiftCommon". 
            dtShiftCommon = dsPermShift.Tables["Table"].Copy();
            // ShiftId -1 is shown as the localized "Off" label and 0 as the localized
            // not-allocated text. Any other id keeps the name from the query.
            foreach (DataRow drCommon in dtShiftCommon.Rows)
            {
                if (Convert.ToInt32(drCommon["ShiftId"]) == -1)
                {
                    drCommon["Shift_ShortName"] = rm.GetString("lbl_Off", ci);
                }
                else if (Convert.ToInt32(drCommon["ShiftId"]) == 0)
                {
                    drCommon["Shift_ShortName"] = rm.GetString("Report_ShiftNotAllocated", ci);
                }
            }
        }
        DataTable dtShiftTemp = new DataTable();
        // With no temporary rows, dtShiftTemp stays an empty table, so the overlay and append
        // loops below do nothing.
        if (dsTempShift.Tables["Table"] == null || dsTempShift.Tables["Table"].Rows.Count == 0)
        {
        }
        else
        {
            dtShiftTemp = dsTempShift.Tables["Table"].Copy();
            foreach (DataRow dtRow in dtShiftTemp.Rows)
            {
                // Temporary rows get the same -1 and 0 relabelling, so names copied across stay
                // consistent.
                if (Convert.ToInt32(dtRow["ShiftId"]) == -1)
                {
                    dtRow["Shift_ShortName"] = rm.GetString("lbl_Off", ci);
                }
                else if (Convert.ToInt32(dtRow["ShiftId"]) == 0)
                {
                    dtRow["Shift_ShortName"] = rm.GetString("Report_ShiftNotAllocated", ci);
                }
            }
        }
        // Each base row takes the shift id and name of any temporary row for the same EmployeeId
        // whose ShiftId is not 0. If several match, the last one wins.
        foreach (DataRow dPreRow in dtShiftCommon.Rows)
        {
            foreach (DataRow dtTemRow in dtShiftTemp.Rows)
            {
                if (Convert.ToInt32(dtTemRow["EmployeeId"]) == Convert.ToInt32(dPreRow["EmployeeId"]))
                {
                    if (Convert.ToInt32(dtTemRow["ShiftId"]) != 0)
                    {
                        dPreRow["Shift_ShortName"] = dtTemRow["Shift_ShortName"];
                        dPreRow["ShiftId"] = dtTemRow["ShiftId"];
                    }
                }
            }
        }
        // Temporary rows for employees missing from the base table are appended. For example, a
        // filter of "EmployeeId=42" that yields no rows adds employee 42.
        foreach (DataRow dtTemRow in dtShiftTemp.Rows)
        {
            // The RowFilter stays set on DefaultView after the loop. Rows.Count below is
            // unaffected because it counts the table's rows, not the view.
            dtShiftCommon.DefaultView.RowFilter = "EmployeeId=" + Convert.ToInt32(dtTemRow["EmployeeId"]);
            if (dtShiftCommon.DefaultView.Count == 0)
            {
                DataRow dtCommRow = dtShiftCommon.NewRow();
                dtCommRow["ShiftId"] = Convert.ToInt32(dtTemRow["ShiftId"]);
                dtCommRow["EmployeeId"] = Convert.ToInt32(dtTemRow["EmployeeId"]);
                dtCommRow["Employee_Code_Id"] = dtTemRow["Employee_Code_Id"];
                dtCommRow["Shift_shortName"] = dtTemRow["Shift_shortName"];
                dtCommRow["empname"] = dtTemRow["empname"];
                dtCommRow["name"] = dtTemRow["name"];
                dtCommRow["TitleName"] = dtTemRow["TitleName"];
                dtCommRow["Gender"] = dtTemRow["Gender"];
                dtCommRow.EndEdit();
                dtShiftCommon.Rows.Add(dtCommRow);
            }
        }
        // The viewer and .rpt expect the detail table to be named "Table". The copy below replaces
        // the object, so the name is set again on the copy.
        dtShiftCommon.TableName = "Table";
        // An empty merged table is replaced by a copy of the unallocated list, so the report then
        // shows only "Not Allocated" rows.
        if (dtShiftCommon.Rows.Count == 0)
        {
            dtShiftCommon = dtShiftNotAllocated.Copy();
            dtShiftCommon.TableName = "Table";
        }
        else
        {
            // Otherwise, unallocated employees not already present are appended with ShiftId 0, so
            // every unallocated employee from the start-date check appears once.
            foreach (DataRow dtIsNotAllocated in dtShiftNotAllocated.Rows)
            {
                dtShiftCommon.DefaultView.RowFilter = "EmployeeId=" + Convert.ToInt32(dtIsNotAllocated["EmployeeId"]);
                if (dtShiftCommon.DefaultView.Count == 0)
                {
                    DataRow dtCommRow = dtShiftCommon.NewRow();
                    dtCommRow["ShiftId"] = 0;
                    dtCommRow["EmployeeId"] = Convert.ToInt32(dtIsNotAllocated["EmployeeId"]);
                    dtCommRow["Employee_Code_Id"] = dtIsNotAllocated["Employee_Code_Id"];
                    dtCommRow["Shift_shortName"] = "Not Allocated";
                    dtCommRow["empname"] = dtIsNotAllocated["empname"];
                    dtCommRow["name"] = dtIsNotAllocated["name"];
                    dtCommRow["TitleName"] = dtIsNotAllocated["TitleName"];
                    dtCommRow["Gender"] = dtIsNotAllocated["Gender"];
                    dtCommRow.EndEdit();
                    dtShiftCommon.Rows.Add(dtCommRow);
                }
            }
        }

        // No empty check happens here. By this point the earlier branches have either returned or
        // left at least one source of rows.
        dtHdr = dtHeader;
        dtSource = dtShiftCommon;
        rptFileName = Server.MapPath(rm.GetString("rptShift", ci));
        Session["Ses_dtHdr_Shift"] = dtHdr;
        Session["Ses_dtSource_Shift"] = dtSource;
        Session["ses_rptFileName_Shift"] = rptFileName;
    }
    #endregion
    #region Shift Allocation Report
    /// <summary>
    /// Builds a month-grid shift allocation report. Each source row holds an employee's shift ids
    /// per day of a month, and these are copied into a table whose day columns show shift short
    /// names, limited to the dtFrom to dtTo range.
    /// </summary>
    public void LoadEmployeeShiftAllocationReport()
    {
        DataSet dsShiftAllocation = new DataSet();
        DataTable dtTempShiftAllocation = new DataTable();
        DataTable dtShiftHeader = new DataTable();
        dtShiftHeader = hdrTable.CreateHeader();
        dtShiftHeader.TableName = "Header";

        DataRow dr = dtShiftHeader.NewRow();
        dr["Link"] = 1;
        dr["Hdr1"] = "";
        dr["Hdr2"] = "";
        dr["Address1"] = "";
        dr["Address2"] = "";
        dr["ReportName"] = "Shift Allocation Report";
        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            dr["FromDate"] = dtDate.Rows[0][0];
            dr["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            dr["ToDate"] = "";
            dr["FromDate"] = "";
        }
        dtShiftHeader.Rows.Add(dr);
        // Scheduled requests read only stored report data. dtTempShiftAllocation then stays an
        // empty, non-null table, so it adds nothing to the merge.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsShiftAllocation = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            dsShiftAllocation = rptEmp.SelectShiftAllocationReport(dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, 0, Convert.ToInt64(strEmpAutoId));
            // TempShiftAllocation gives a table in the same grid shape, later used to override or
            // add rows by Employee Id, Year and Month.
            dtTempShiftAllocation = TempShiftAllocation(dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender);
        }
        DataSet dsShiftSet = new DataSet();
        DataTable dtHeaderSource = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeaderSource = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_EmployeeShiftAllocation"] = dtHeaderSource;
        }
        else
        {
            Session["Ses_rptHeader_EmployeeShiftAllocation"] = dtHeaderSource;
        }
        DataTable dtAllocation = new DataTable();

        // When only temporary allocations exist, that table is used as it stands, with no date
        // trimming or shift-name lookup.
        if ((dsShiftAllocation.Tables["Table"] == null || dsShiftAllocation.Tables["Table"].Rows.Count == 0) && (dtTempShiftAllocation != null && dtTempShiftAllocation.Rows.Count != 0))
        {
            dtAllocation = dtTempShiftAllocation;
        }
        else
        {
            // With neither source holding rows, the page alerts and returns before any Session
            // data for the detail table is written.
            if ((dsShiftAllocation.Tables["Table"] == null || dsShiftAllocation.Tables["Table"].Rows.Count == 0) && (dtTempShiftAllocation == null || dtTempShiftAllocation.Rows.Count == 0))
            {
                blnCheckDataExits = false;
                string strScript = "<script language='javascript'>";
                strScript = strScript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
                strScript = strScript + "</script>";
                this.Page.RegisterStartupScript("Display Message", strScript);
                return;
            }
            int yearFrom = 0, monthFrom = 0, dayFrom = 0, yearTo = 0, monthTo = 0, dayTo = 0;
            DataTable dateTable = new DataTable();
            // GetDateMonthYear is read as two rows, from date then to date, each with columns
            // year, month and day. When it returns no rows, all six values stay 0, so no trimming
            // below ever matches.
            dateTable = rptEmp.GetDateMonthYear(dtFrom, dtTo);
            if (dateTable.Rows.Count > 0)
            {
                yearFrom = Convert.ToInt32(dateTable.Rows[0][0]);
                monthFrom = Convert.ToInt32(dateTable.Rows[0][1]);
                dayFrom = Convert.ToInt32(dateTable.Rows[0][2]);
                // Reading Rows[1] requires a second row whenever the first exists.
                monthTo = Convert.ToInt32(dateTable.Rows[1][1]);
                yearTo = Convert.ToInt32(dateTable.Rows[1][0]);
                dayTo = Convert.ToInt32(dateTable.Rows[1][2]);
            }
            int rowsCount = 0;
            DataTable dtshiftShortName = new DataTable();
            // The lookup maps Shift_Id values to Shift_ShortName and is scanned for every day
            // cell.
            dtshiftShortName = rptEmp.GetShiftShortNameWithOutTime();
            // The output has Count-4 columns. For example, a 40-column source gives indexes 0 to
            // 35: name, id, year and month at 0–3, day columns "1" to "31" at 4–34, and "Gender"
            // at 35. Column i holds day i-3.
            for (int i = 0; i <= (dsShiftAllocation.Tables[0].Columns.Count - 5); i++)
            {
                if (i == 0)
                {
                    dtAllocation.Columns.Add("Employee Name");
                }
                else if (i == 1)
                {
                    dtAllocation.Columns.Add("Employee Id");
                }
                else if (i == 2)
                {
                    dtAllocation.Columns.Add("Year");
                }
                else if (i == 3)
                {
                    dtAllocation.Columns.Add("Month");
                }
                else if (i == (dsShiftAllocation.Tables[0].Columns.Count - 5))
                {
                    dtAllocation.Columns.Add("Gender");
                }
                else
                {
                    dtAllocation.Columns.Add(Convert.ToString(i - 3));
                }
            }
            // Each source row adds one output row, which is then addressed as rowsCount-1.
            foreach (DataRow dr1 in dsShiftAllocation.Tables[0].Rows)
            {
                rowsCount++;
                dtAllocation.Rows.Add();
                for (int i = 0; i <= (dsShiftAllocation.Tables[0].Columns.Count - 5); i++)
                {
                    // For the month and year of dtFrom, the loop jumps so earlier days stay empty.
                    // For example, dayFrom 10 sets i to 13, the column for day 10. In other months
                    // i stays 4.
                    if (i == 4 && Convert.ToInt32(dr1["Month"]) == monthFrom)
                    {
                        if (Convert.ToInt32(dr1["Year"]) != yearFrom)
                        {
                        }
                        else
                        {
                            i = dayFrom + 3;
                        }
                    }
                    // A day cell shows the short name whose Shift_Id matches the stored value, or
                    // the localized Off label for -1. Values matching neither, such as 0, leave
                    // the cell empty.
                    if (i > 3 && i < (dsShiftAllocation.Tables[0].Columns.Count - 5))
                    {
                        foreach (DataRow drshiftName in dtshiftShortName.Rows)
                        {
                            if (Convert.ToString(dr1[i]) == Convert.ToString(drshiftName["Shift_Id"]))
                            {
                                dtAllocation.Rows[rowsCount - 1][i] = drshiftName["Shift_ShortName"];
                            }
                            else if (Convert.ToString(dr1[i]) == "-1")
                            {
                                dtAllocation.Rows[rowsCount - 1][i] = rm.GetString("lbl_Off", ci);
                            }
                        }
                    }
                    else if (i == 3)
                    {
                        // The month number is turned into an English month name with the en-US
                        // culture, whatever ci is, so the Month column holds text like "March".
                        DateTimeFormatInfo mfi = new System.Globalization.CultureInfo("EN-US", true).DateTimeFormat;
                        string strMonthName = mfi.GetMonthName(Convert.ToInt32(dr1[i]));
                        dtAllocation.Rows[rowsCount - 1][i] = strMonthName;
                    }
                    else if (i == (dsShiftAllocation.Tables[0].Columns.Count - 5))
                    {

                        // Gender is copied by column name, because its position in the source
                        // differs from the output index.
                        dtAllocation.Rows[rowsCount - 1][i] = dr1["Gender"];
                    }
                    else
                    {
                        dtAllocation.Rows[rowsCount - 1][i] = dr1[i];
                    }
                    // After the cell for dayTo in the end month and year, i is set to Count-6. The
                    // loop's increment then lands on the Gender column, skipping later days. For
                    // example, with 40 columns and dayTo 20, i goes from 23 to 34, then 35.
                    if (((dayTo + 3) == i) && (Convert.ToInt32(dr1["Month"]) == monthTo) && (Convert.ToInt32(dr1["Year"]) == yearTo))
                    {
                        i = (dsShiftAllocation.Tables[0].Columns.Count - 6);
                    }
                }
            }
            bool blnCheck = false;
            // Temporary allocations override permanent ones cell by cell for the same Employee Id,
            // Year and Month, compared as strings.
            if (dtTempShiftAllocation != null)
            {
                foreach (DataRow dt1 in dtTempShiftAllocation.Rows)
                {
                    blnCheck = false;
                    foreach (DataRow dt2 in dtAllocation.Rows)
                    {
                        if ((Convert.ToString(dt1["Employee Id"]) == Convert.ToString(dt2["Employee Id"])) && (Convert.ToString(dt1["Year"]) == Convert.ToString(dt2["Year"])) && (Convert.ToString(dt1["Month"]) == Convert.ToString(dt2["Month"])))
                        {
                            blnCheck = true;
                            for (int p = 0; p <= dtTempShiftAllocation.Columns.Count - 1; p++)
                            {
                                // Only day columns (index above 3) are overwritten, and only with
                                // values that are neither "0" nor empty, so a blank temporary day
                                // keeps the permanent shift.
                                if (p > 3)
                                {
                                    if (Convert.ToString(dt1[p]) == "0" || Convert.ToString(dt1[p]) == "")
                                    {
                                    }
                                    else
                                    {
                                        dt2[p] = dt1[p];
                                    }
                                }
                            }
                        }
                    }
                    // A temporary row with no matching output row is imported. ImportRow copies
                    // values into columns whose names match, so it keeps the temporary table's
                    // values without the name lookup.
                    if (blnCheck == false)
                    {
                        DataRow row = dt1;
                        dtAllocation.ImportRow(row);
                    }
                }
            }
        }
        // The viewer and layout expect the detail table to be called "Table", in both the
        // temporary-only and merged paths.
        dtAllocation.TableName = "Table";

        dtHdr = dtShiftHeader;
        dtSource = dtAllocation;
        rptFileName = Server.MapPath(rm.GetString("shiftAllocationReport", ci));
        Session["Ses_dtHdr_EmployeeShiftAllocation"] = dtHdr;
        Session["Ses_dtSource_EmployeeShiftAllocation"] = dtSource;
        Session["Ses_rptFileName_EmployeeShiftAllocation"] = rptFileName;
    }
    #endregion
    #region Employee Details Report
    /// <summary>
    /// Builds the employee details report. Unlike the others, its query also takes EmpStatus and
    /// strSwipOpt.
    /// </summary>
    public void LoadEmployeeDetailsReport()
    {
        DataTable dtHeader = new DataTable();
        dtHeader = hdrTable.CreateHeader();
        dtHeader.TableName = "Header";

        DataRow dr = dtHeader.NewRow();
        dr["Link"] = 1;
        dr["Hdr1"] = "";
        dr["Hdr2"] = "";
        dr["Address1"] = "";
        dr["Address2"] = "";
        dr["ReportName"] = "Employee Report";
        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            dr["FromDate"] = dtDate.Rows[0][0];
            dr["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            dr["ToDate"] = "";
            dr["FromDate"] = "";
        }

        dtHeader.Rows.Add(dr);
        // strEmpAutoId goes in as a 32-bit integer here, so values beyond Int32 range throw in
        // this report.
        dsEmp = rptEmp.SelectEmployee(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType, EmpStatus, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipOpt, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strScript = "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            strScript = strScript + "</script>";
            this.Page.RegisterStartupScript("Display Message", strScript);
        }
        else
        {
            // The no-record branch writes no Session keys for this report, so earlier values under
            // these keys stay as they were.
            DataSet dsHdr = new DataSet();
            DataTable dtHeaderSource = new DataTable();
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                dtHeaderSource = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
                Session["Ses_rptHeader_EmployeeDetails"] = dtHeaderSource;
            }
            else
            {
                Session["Ses_rptHeader_EmployeeDetails"] = dtHeaderSource;
            }
            dtHdr = dtHeader;
            dtSource = dsEmp.Tables[0];
            rptFileName = Server.MapPath(rm.GetString("rptEmployee", ci));
            Session["Ses_dtHdr_EmployeeDetails"] = dtHdr;
            Session["Ses_dtSource_EmployeeDetails"] = dtSource;
            Session["Ses_rptFileName_EmployeeDetails"] = rptFileName;
        }
    }
    #endregion
    #region Document Expiry Report

    /// <summary>
    /// Builds the document expiry report. Its header row carries fixed text for both header lines
    /// and the address fields instead of empty strings.
    /// </summary>
    public void LoadDocumentExpiryReport()
    {
        DataTable dtHeader = new DataTable();
        dtHeader = hdrTable.CreateHeader();
        dtHeader.TableName = "Header";

        DataRow dr = dtHeader.NewRow();
        dr["Link"] = 1;
        dr["Hdr1"] = "Sample Company Ltd";
        dr["Hdr2"] = "SAMPLECO";
        dr["Address1"] = "HeadOffice";
        dr["Address2"] = "Springfield";
        dr["ReportName"] = "Early Exit Report";
        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            dr["FromDate"] = dtDate.Rows[0][0];
            dr["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            dr["ToDate"] = "";
            dr["FromDate"] = "";
        }

        dtHeader.Rows.Add(dr);
        // The query takes the shared filter set, with strEmpAutoId converted to a 32-bit integer.
        dsEmp = rptEmp.SelectDocumentExpiry(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strScript = "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            strScript = strScript + "</script>";
            this.Page.RegisterStartupScript("Display Message", strScript);
        }
        else
        {
            DataSet dsHdr = new DataSet();
            DataTable dtHeaderSource = new DataTable();
            // A zero ParentLevelid stores an empty header table, as in the other reports.
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                dtHeaderSource = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
                Session["Ses_rptHeader_DocumentExpiry"] = dtHeaderSource;
            }
            else
            {
                Session["Ses_rptHeader_DocumentExpiry"] = dtHeaderSource;
            }
            dtHdr = dtHeader;
            dtSource = dsEmp.Tables[0];
            // The layout path comes from the "rptDocExpiry" resource, and the three Session keys
            // use the DocumentExpiry suffix.
            rptFileName = Server.MapPath(rm.GetString("rptDocExpiry", ci));
            Session["Ses_dtHdr_DocumentExpiry"] = dtHdr;
            Session["Ses_dtSource_DocumentExpiry"] = dtSource;
            Session["Ses_rptFileName_DocumentExpiry"] = rptFileName;
        }
    }

    #endregion

}
