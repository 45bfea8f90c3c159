using System;
using System.Data;
using DataAccessLayer;

/// <summary>The years as the year closure reads them.</summary>
public partial class YearSettingsEventData
{
    /// <summary>A year: YearSettings_Id, FromDate, ToDate (no row for an unknown id).</summary>
    public DataSet GetYearSettingsByID(int yearSettingsId)
    {
        return DBHelper.ExecuteDataSet("select YearSettings_Id, From_Date as FromDate, To_Date as ToDate from TA_Tbl_YearSettings where YearSettings_Id=@Id", "@Id", yearSettingsId);
    }

    /// <summary>How many other years (not in the comma list) start between the closed year's end and the successive year's start.</summary>
    public int CheckYearSettingExistsWhileYearClosing(string successiveFrom, string closedTo, string yearSettingIds)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_YearSettings where not find_in_set(YearSettings_Id, @Ids) and From_Date>@To and From_Date<@From",
            "@Ids", (yearSettingIds ?? "").Replace(" ", ""), "@To", DateTime.Parse(closedTo).Date, "@From", DateTime.Parse(successiveFrom).Date));
    }
}
