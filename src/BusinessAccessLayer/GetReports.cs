/// <summary>Report data for the report pages.</summary>
public partial class GetReports
{
}
