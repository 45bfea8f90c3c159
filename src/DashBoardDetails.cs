using System;
using System.Data;

/// <summary>G34: the dashboard's day counts, which the page's code calls and no part holds: the boards of the day (the From date) and the attendance grid.</summary>
public partial class DashBoard
{
    void LoadDashBoardDetails()
    {
        DateTime day;
        if (!DateTime.TryParseExact(txtFrom.Text.Trim(), Convert.ToString(Session["MDateFormat"]), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out day))
            day = DateTime.Today;
        int shift;
        int.TryParse(ddlShift.SelectedValue, out shift);
        DataRow counts = new Dashboard().GetDashboardCounts(day, shift).Tables[0].Rows[0];
        Session["TotalEmployee"] = Convert.ToString(counts["TotalEmployee"]);
        lblCountPresent.Text = Convert.ToString(counts["Present"]);
        lblCountAbsent.Text = Convert.ToString(counts["Absent"]);
        lblCountLeaveTaken.Text = Convert.ToString(counts["LeaveTaken"]);
        lblAttendanceSummary.Text = Convert.ToString(counts["TotalEmployee"]);
        foreach (var label in new[] { lblCountOnduty, lblCountPunctuality, lblCountLateEntry, lblCountEarlyExit, lblCountLessHoursWorked, lblCountOverTime, lblCountDiscrepancy, lblCountNoProcessRecord })
            label.Text = "0";
        DataTable board = new DataTable();
        board.Columns.Add("Topic"); board.Columns.Add("Count"); board.Columns.Add("ReportName");
        board.Rows.Add("Present", lblCountPresent.Text, "MonthlyAttendance");
        board.Rows.Add("Absent", lblCountAbsent.Text, "Absentees");
        board.Rows.Add("Approved Leave", lblCountLeaveTaken.Text, "Leave");
        board.Rows.Add("Attendance Summary", lblAttendanceSummary.Text, "AttendanceSummary");
        dgrdException.DataSource = board;
        dgrdException.DataBind();
    }
}
