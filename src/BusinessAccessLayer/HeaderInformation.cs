using System.Data;

/// <summary>Report header tables.</summary>
public partial class HeaderInformation
{
    /// <summary>The empty header table of a report (Link, Hdr1, Hdr2, Address1, Address2, ReportName, FromDate, ToDate).</summary>
    public DataTable CreateHeader()
    {
        var dt = new DataTable("Header");
        foreach (string c in new[] { "Link", "Hdr1", "Hdr2", "Address1", "Address2", "ReportName", "FromDate", "ToDate" }) dt.Columns.Add(c);
        return dt;
    }
}
