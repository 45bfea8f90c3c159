using System.Data;

/// <summary>A scheduled report's data.</summary>
public partial class EmailConfiguration
{
    /// <summary>The scheduled report's data, as the report viewer's ScheduleId paths get it (GetReports.SelectReportData).</summary>
    public DataSet SelectReportData(string filters, string reportName, string reportType)
    {
        return new GetReports().SelectReportData(filters, reportName, reportType);
    }
}
