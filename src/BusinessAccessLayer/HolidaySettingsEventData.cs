using System;
using System.Data;
using DataAccessLayer;

/// <summary>Holiday settings of the active year: the most global holiday days, and the most restricted holidays an employee may take.</summary>
public partial class HolidaySettingsEventData
{
    /// <summary>The days of the active year's live global holidays.</summary>
    public int GetNumberofGlobalHolidays()
    {
        return HolidayEventData.Days("G", 0);
    }

    /// <summary>The days of the active year's live restricted holidays.</summary>
    public int GetNumberofYearlyHolidays()
    {
        return HolidayEventData.Days("Y", 0);
    }

    /// <summary>The active year's settings (Global_Maxdays, Yearly_Maxdays); no row when they were never saved.</summary>
    public DataSet GetHolidaySettings()
    {
        return DBHelper.ExecuteDataSet("select s.Global_Maxdays, s.Yearly_Maxdays from TA_Tbl_HolidaySettings s join TA_Tbl_YearSettings y on y.YearSettings_Id=s.YearSettings_Id and y.Is_Active=1");
    }

    /// <summary>The most restricted holidays of the active year that one employee has taken.</summary>
    public int GetNumberOfRestrictedHolidaysCount()
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar(
            "select coalesce(max(n), 0) from (select count(*) as n from TA_Tbl_LeaveRestrictedHoliday t join TA_Tbl_Holiday h on h.Holiday_Id=t.Holiday_Id and h.Is_Deleted=0 " +
            "join TA_Tbl_YearSettings y on y.YearSettings_Id=h.YearSettings_Id and y.Is_Active=1 group by t.Employee_Auto_Id) c"));
    }

    /// <summary>Saves a year's settings (adds or replaces them).</summary>
    public void InsertHolidaySettings(int globalMaxDays, int yearlyMaxDays, int yearSettingsId)
    {
        DBHelper.ExecuteNonQuery("replace into TA_Tbl_HolidaySettings(YearSettings_Id, Global_Maxdays, Yearly_Maxdays) values(@Year, @Global, @Yearly)",
            "@Year", yearSettingsId, "@Global", globalMaxDays, "@Yearly", yearlyMaxDays);
    }
}
