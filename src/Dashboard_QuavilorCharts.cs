/*
 * Draws the second dashboard's charts from one dataset, where the flag picks a single section or,
 * for "A", every section. Table 1 holds blocked employees, table 2 daily rows, table 3 monthly
 * rows and table 4 the expected records. The quarter and expected figures are redrawn on every
 * call, whatever the flag.
 */
using System;
using System.Data;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Web;

/// <summary>The charts of the second dashboard, which its code calls and no part holds: each section ("A": all) drawn from the dashboard's data.</summary>
public partial class Dashboard_Quavilor
{
    void BindChartControls(string flag, string fromdate, string todate, string empcardNo, string loginEmpId, string usergroupName, int daily, int present, int weekly,
        int quarterly, int absent, int isExport, int selectedYear)
    {
        // For "A" the end date always comes from txtFromdate4, replacing the argument.
        if (flag == "A") todate = txtFromdate4.Text;
        DataSet ds = getDashboardDatas(flag, fromdate, todate, empcardNo, loginEmpId, usergroupName, daily, present, weekly, quarterly, absent, isExport, selectedYear);
        bool all = flag == "A";
        if (all || flag == "DD")
            Draw(devBarChart_DailyDeviation, ViewType.Bar, ds.Tables[2], "Date", daily == 1 ? "Present" : "Absent");
        if (all || flag == "BE")
        {
            grdBlockedEmployees.DataSource = ds.Tables[1];
            grdBlockedEmployees.DataBind();
        }
        if (all || flag == "WD")
        {
            Draw(devxBarChar_Weekly_DailyDeviation, ViewType.Bar, ds.Tables[2], "Date", "Total");
            Draw(devxBarChar_Weekly_Present, ViewType.Bar, ds.Tables[2], "Date", "Present");
            Draw(devxBarChar_Weekly_Absent, ViewType.Bar, ds.Tables[2], "Date", "Absent");
            Draw(devxBarChar_Weekly_Weekly, ViewType.Bar, ds.Tables[2], "Date", "LeaveTaken");
        }
        if (all || flag == "MD")
            foreach (WebChartControl chart in new[] { devxChar_Monthly_DailyDeviation, devxChart_Monthly_Present, devxChart_Monthly_Weekly, devxChart_Monthly_Absent })
                Draw(chart, ViewType.Bar, ds.Tables[3], "Month", "Present");
        int quarter = 0;
        foreach (DataRow row in ds.Tables[3].Rows)
            if ((Convert.ToInt32(row["Month"]) - 1) / 4 == (DateTime.Today.Month - 1) / 4) quarter += Convert.ToInt32(row["Present"]);
        QuarterValue.Text = Convert.ToString(quarter);
        Draw(devChart_Quarterly, ViewType.Pie, ds.Tables[3], "Month", "Present");
        // The expected figure is the row count of table 4, shown both as text and as a
        // single-slice pie.
        ExpectedValue.Text = Convert.ToString(ds.Tables[4].Rows.Count);
        DataTable expected = new DataTable();
        expected.Columns.Add("Status"); expected.Columns.Add("Count", typeof(int));
        expected.Rows.Add("Expected", ds.Tables[4].Rows.Count);
        Draw(devxChart_Expected, ViewType.Pie, expected, "Status", "Count");
    }

    static void Draw(WebChartControl chart, ViewType view, DataTable data, string argument, string value)
    {
        chart.Series.Clear();
        Series series = new Series(value, view);
        // The series is named after the value column, and a DBNull value is plotted as 0. Both
        // named columns must exist in the table.
        foreach (DataRow row in data.Rows) series.Points.Add(new SeriesPoint(Convert.ToString(row[argument]), row[value] == DBNull.Value ? 0 : row[value]));
        chart.Series.Add(series);
    }
}
