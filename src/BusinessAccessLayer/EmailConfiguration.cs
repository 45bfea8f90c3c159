using System.Data;

/// <summary>Mail configuration and scheduled report mails.</summary>
public partial class EmailConfiguration
{
    /// <summary>A report mail schedule: the e-mail schedules (G38) are not kept yet, so none.</summary>
    public DataSet SelectEmailScheduleBasedOnId(int scheduleId)
    {
        var ds = new DataSet();
        ds.Tables.Add("Table");
        return ds;
    }
}
