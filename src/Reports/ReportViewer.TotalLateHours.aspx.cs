/*
 * Builds a one-row "Header" table holding the report name and two date values from the date
 * lookup, then runs the total-hours query with the page's filters. With no rows it clears
 * blnCheckDataExits and registers a script that alerts and closes the window. Otherwise it puts
 * the header, the first result table and the mapped report file path into session.
 */
using System;
using System.Data;

/// <summary>The report viewer's loader for the total late hours list, in the way of its neighbours.</summary>
public partial class Reports_ReportViewer
{
    /// <summary>Stores its results under session keys ending in "_TotalLateHoursList"; no rows: the no-record alert.</summary>
    public void LoadTotalLateHoursList()
    {
        DataTable dtHeader = hdrTable.CreateHeader();
        dtHeader.TableName = "Header";
        DataRow dr = dtHeader.NewRow();
        dr["Link"] = 1;
        dr["Hdr1"] = "";
        dr["Hdr2"] = "";
        dr["Address1"] = "";
        dr["Address2"] = "";
        dr["ReportName"] = "Total Late Hours List";
        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        // When the date lookup returns no rows, both dates fall back to empty strings instead of
        // indexing an empty table.
        dr["FromDate"] = dtDate.Rows.Count > 0 ? dtDate.Rows[0][0] : "";
        dr["ToDate"] = dtDate.Rows.Count > 0 ? dtDate.Rows[0][1] : "";
        dtHeader.Rows.Add(dr);
        dsEmp = rptEmp.SelectTotalHrsList_Angler(MinWorkHours, dtFrom, dtTo, empId, employeeName, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]),
            GradeLevel, Convert.ToInt64(strEmpAutoId), Convert.ToString(Request.QueryString["BreakLate"]), Convert.ToInt16(ParentLevelid), Designation, Gender);
        // A result with no table named "Table" is treated the same as one with zero rows.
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
            // A ParentLevelid of zero stores an empty table instead of calling getHeader.
            Session["Ses_rptHeader_TotalLateHoursList"] = Convert.ToInt16(ParentLevelid) != 0 ? rptEmp.getHeader(Convert.ToInt16(ParentLevelid)) : new DataTable();
            dtHdr = dtHeader;
            dtSource = dsEmp.Tables[0];
            rptFileName = Server.MapPath(rm.GetString("rptTotalLateHoursList", ci));
            Session["Ses_dtHdr_TotalLateHoursList"] = dtHdr;
            Session["Ses_dtSource_TotalLateHoursList"] = dtSource;
            Session["Ses_rptFileName_TotalLateHoursList"] = rptFileName;
        }
    }
}
