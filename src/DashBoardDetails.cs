/*
 * Fills the dashboard for one day. It runs each report with that day as both start and end and
 * shows the number of rows returned as a count. Those counts then feed two topic grids and several
 * pie charts. The applications result's first three rows also label the leave, on-duty and
 * permission status buttons and draw their status charts. Session values supply the date format,
 * level rights, group, grade and whether reports are limited to the logged-in employee.
 */
using System;
using System.Data;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Web;

/// <summary>The dashboard's figures of the day (the From date), which the page's code calls and no part holds: each count is the rows of the report it opens,
/// asked with the filters the page's report links and exports pass; the three grids, the applications board and the charts with the rows and points their handlers read.</summary>
public partial class DashBoard
{
    /// <summary>
    /// The count labels are filled first because the grids and charts below read their text back
    /// instead of running the reports again.
    /// </summary>
    void LoadDashBoardDetails()
    {
        DateTime day;
        // An empty or badly formatted From date falls back to today.
        if (!DateTime.TryParseExact(txtFrom.Text.Trim(), Convert.ToString(Session["MDateFormat"]), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out day))
            day = DateTime.Today;
        int shift;
        // A non-numeric or empty shift selection leaves shift at 0.
        int.TryParse(ddlShift.SelectedValue, out shift);
        // Both session keys get the same total. The counts result must have a first row, or this
        // line throws.
        Session["TotalEmployee"] = Session["TotalEmployeePer"] = Convert.ToString(new Dashboard().GetDashboardCounts(day, shift).Tables[0].Rows[0]["TotalEmployee"]);

        string d = day.ToString("yyyy-MM-dd"), employeeId = GetReportEmployeeId(), group = Convert.ToString(Session["UserGroupName"]), grade = Convert.ToString(Session["GradeLevel"]);
        short parent = Convert.ToInt16(Session["parentLevelId"]);
        string levels = rptcommon.getNodes(parent, Convert.ToString(Session["LevelRights"]));
        // A value of 0 means reports are not limited to one employee. Only when ReportsBasedOn
        // holds something other than "False" is the logged-in EmpAutoID used, narrowed to int for
        // the reports that take one.
        long self = Session["ReportsBasedOn"] == null || Convert.ToString(Session["ReportsBasedOn"]) == "False" ? 0 : Convert.ToInt64(Session["EmpAutoID"]);
        // An empty result shows "0".
        Func<DataSet, string> count = ds => Convert.ToString(ds.Tables[0].Rows.Count);
        // Every report gets the day twice as its range, plus the same levels, group, grade and
        // "Both", so each count matches the rows its linked report shows for that day.
        lblCountPresent.Text = count(rptEmp.SelectMonthlyAttendanceReportDashboard("", d, d, "", levels, employeeId, 0, 0, group, grade, "", parent, 0, "Both", shift, 0, self));
        lblCountAbsent.Text = count(rptEmp.SelectAbsent(d, d, employeeId, shift, "", levels, 0, 0, group, grade, "", parent, 0, "Both", 3, self, 1));
        lblCountLeaveTaken.Text = count(rptEmp.SelectLeave(d, d, employeeId, shift, "", levels, "All", "Approved", 0, 0, group, grade, "", parent, 0, "Both", (int)self));
        lblCountOnduty.Text = count(rptEmp.SelectOnDutyEntryReport("", "", d, d, levels, 0, 0, group, grade, "Approved", "", parent, 0, "Both", (int)self));
        lblCountPunctuality.Text = count(rptEmp.SelectPunctuality(d, d, employeeId, shift, "", levels, 0, 0, group, grade, "", parent, 0, "Both", self, 1));
        lblAttendanceSummary.Text = count(rptEmp.SelectMonthlyAttendanceReport("", d, d, "", levels, employeeId, 0, 0, group, grade, "", parent, 0, "Both", shift, 0, self, 0));
        lblCountLateEntry.Text = count(rptEmp.SelectLateInstanceReport(employeeId, levels, d, d, "", shift, 0, 0, group, grade, employeeId, parent, 0, "Both", self, 1, "", 0, ""));
        lblCountEarlyExit.Text = count(rptEmp.SelectEarlyOutReportNew(d, d, employeeId, shift, "", levels, 0, 0, group, grade, employeeId, parent, 0, "Both", 1, "", (int)self));
        lblCountLessHoursWorked.Text = count(rptEmp.SelectLessHoursWorkedReport(employeeId, d, d, "", shift, 0, 0, group, grade, "", parent, 0, "Both", "D", self));
        lblCountOverTime.Text = count(rptEmp.SelectOverTime(d, d, employeeId, shift, "", levels, 0, 0, group, grade, "Approved", "", parent, 0, "Both", "OverTime", self));
        lblCountDiscrepancy.Text = count(rptEmp.SelectDiscrepancy(d, d, employeeId, shift, "", levels, 0, 0, group, grade, "", parent, 0, "Both", self, 1));
        lblCountNoProcessRecord.Text = count(rptEmp.RawData(d, d, employeeId, "", group, parent, 0, 0, 0, "Both", 2, (int)self));

        // Triples of topic, count text and report name; the name column is what the grid's row
        // handler reads to open the matching report.
        DataTable board = Board("Present", lblCountPresent.Text, "MonthlyAttendance", "Absent", lblCountAbsent.Text, "Absentees", "Approved Leave", lblCountLeaveTaken.Text, "Leave",
            "Approved OnDuty", lblCountOnduty.Text, "OnDuty", "Punctuality", lblCountPunctuality.Text, "Punctuality", "Attendance Summary", lblAttendanceSummary.Text, "AttendanceSummary");
        dgrdException.DataSource = board;
        dgrdException.DataBind();
        DataTable exceptions = Board("Late Entry", lblCountLateEntry.Text, "LateEntry", "Early Exit", lblCountEarlyExit.Text, "EarlyExit", "Less Hours Worked", lblCountLessHoursWorked.Text,
            "LessHoursWorked", "Approved Over Time", lblCountOverTime.Text, "OverTime", "Discrepancy", lblCountDiscrepancy.Text, "Discrepancy", "Non Processed Record", lblCountNoProcessRecord.Text, "Non Process");
        dgdLeaveDetails.DataSource = exceptions;
        dgdLeaveDetails.DataBind();
        DataTable applications = rptEmp.SelectDashboardApplications(d, employeeId, levels, group, parent, self).Tables[0];
        gvBoardDetails.DataSource = applications;
        gvBoardDetails.DataBind();

        var buttons = new[] { btnLeavePending, btnLeaveForwarded, btnLeaveApproved, btnOndutyPending, btnOndutyForwarded, btnOndutyApproved, btnPermissionPending, btnPermissionForwarded, btnPermissionApproved };
        var statusCharts = new[] { new[] { devChartLeave, WebChartControl1 }, new[] { devChartOnduty, WebChartControl2 }, new[] { devChartPermission, WebChartControl3 } };
        for (int i = 0; i < 3; i++)
        {
            // Rows 0, 1 and 2 are taken as leave, on-duty and permission. The applications result
            // needs at least three rows, or this throws.
            DataRow row = applications.Rows[i];
            // Columns 1 to 3 of each row set the three buttons in Pending, Forwarded, Approved
            // order. For example, row 1's column 2 becomes btnOndutyForwarded's text.
            for (int j = 0; j < 3; j++) buttons[i * 3 + j].Text = Convert.ToString(row[j + 1]);
            Chart(statusCharts[i][0], ViewType.Pie, "Pending", row["Pending"], "Forwarded", row["Forwarded"], "Approved", row["Approved"]);
            // Each status has two charts with the same points; only the leave pair draws both as
            // flat pies.
            Chart(statusCharts[i][1], i == 0 ? ViewType.Pie : ViewType.Pie3D, "Pending", row["Pending"], "Forwarded", row["Forwarded"], "Approved", row["Approved"]);
        }
        // Chart converts each label's text back to an int, so these calls rely on the labels
        // holding the digit strings set above.
        Chart(devPieChartAdd, ViewType.Pie, "Present", lblCountPresent.Text, "Absent", lblCountAbsent.Text, "LeaveTaken", lblCountLeaveTaken.Text, "OnDuty", lblCountOnduty.Text,
            "AttendanceSummary", lblAttendanceSummary.Text, "Punctuality", lblCountPunctuality.Text);
        Chart(devPieChartAssign, ViewType.Pie3D, "Present", lblCountPresent.Text, "Absent", lblCountAbsent.Text, "Approved Leave", lblCountLeaveTaken.Text, "Approved OnDuty", lblCountOnduty.Text,
            "AttendanceSummary", lblAttendanceSummary.Text, "Punctuality", lblCountPunctuality.Text);
        Chart(devChartException, ViewType.Pie, "Late Entry", lblCountLateEntry.Text, "Early Exit", lblCountEarlyExit.Text, "Less Hrs Work", lblCountLessHoursWorked.Text,
            "App Over Time", lblCountOverTime.Text, "Discrepancy", lblCountDiscrepancy.Text, "Non Process", lblCountNoProcessRecord.Text);
        Chart(devxchartException, ViewType.Pie3D, "Late Entry", lblCountLateEntry.Text, "Early Exit", lblCountEarlyExit.Text, "Less Hours Worked", lblCountLessHoursWorked.Text,
            "Approved Over Time", lblCountOverTime.Text, "Discrepancy", lblCountDiscrepancy.Text, "Non Processed Record", lblCountNoProcessRecord.Text);
    }

    /// <summary>A grid's rows from topic, count, report name triples.</summary>
    static DataTable Board(params string[] rows)
    {
        // Every cell is stored as text, counts included.
        DataTable board = new DataTable();
        board.Columns.Add("Topic"); board.Columns.Add("Count"); board.Columns.Add("ReportName");
        // rows.Length must be a multiple of three; one or two leftover values make rows[i + 1] or
        // rows[i + 2] throw.
        for (int i = 0; i < rows.Length; i += 3) board.Rows.Add(rows[i], rows[i + 1], rows[i + 2]);
        return board;
    }

    /// <summary>A chart's one series of argument, value pairs.</summary>
    static void Chart(WebChartControl chart, ViewType view, params object[] points)
    {
        Series series = new Series("", view);
        // Points come as argument, value pairs with a string argument. A DBNull value makes
        // Convert.ToInt32 throw.
        for (int i = 0; i < points.Length; i += 2) series.Points.Add(new SeriesPoint((string)points[i], Convert.ToInt32(points[i + 1])));
        // Clearing first keeps repeated loads from stacking series on the same chart.
        chart.Series.Clear();
        chart.Series.Add(series);
    }
}
