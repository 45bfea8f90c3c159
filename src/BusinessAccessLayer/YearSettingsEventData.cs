using System;
using System.Data;
using System.Globalization;
using DataAccessLayer;

/// <summary>Year settings: the years (periods of up to twelve months) the organization works in, one of them active.</summary>
public partial class YearSettingsEventData
{
    // A year's period as the pages show it, e.g. "January 2026 - December 2026".
    internal const string Period = "concat(monthname(From_Date),' ',year(From_Date),' - ',monthname(To_Date),' ',year(To_Date))";

    /// <summary>The active year: YearSettings_Id, StartMonth, StartYear, EndMonth, EndYear, YearSetting, FromDate, ToDate; no row when none is active.</summary>
    public DataSet GetActiveYearSettings()
    {
        return DBHelper.ExecuteDataSet("select YearSettings_Id, monthname(From_Date) as StartMonth, year(From_Date) as StartYear, monthname(To_Date) as EndMonth, " +
            "year(To_Date) as EndYear, " + Period + " as YearSetting, From_Date as FromDate, To_Date as ToDate, From_Date as YearSettingFromDate, To_Date as YearSettingToDate from TA_Tbl_YearSettings where Is_Active=1 order by YearSettings_Id desc limit 1");
    }

    /// <summary>Every year (YearSettings_Id, YearSetting), earliest first.</summary>
    public DataSet GetYearsettings()
    {
        return DBHelper.ExecuteDataSet("select YearSettings_Id, " + Period + " as YearSetting from TA_Tbl_YearSettings order by From_Date");
    }

    /// <summary>Mode 'P': how many years overlap the period from–to (M/d/yyyy); mode 'A': 1 when the year is the active one, else 0.</summary>
    public int CheckYearSettingExists(string fromDate, string toDate, char mode, int yearSettingsId)
    {
        if (mode == 'A')
            return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_YearSettings where YearSettings_Id=@Id and Is_Active=1", "@Id", yearSettingsId));
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_YearSettings where From_Date<=@To and To_Date>=@From and YearSettings_Id<>@Id",
            "@From", UsDate(fromDate), "@To", UsDate(toDate), "@Id", yearSettingsId));
    }

    /// <summary>Adds a year from–to (M/d/yyyy) and returns its id; it becomes the active year when no year is active.</summary>
    public int InsertYearsettingDetails(string startMonth, int startYear, string endMonth, int endYear, string fromDate, string toDate, string empId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar(
            "insert into TA_Tbl_YearSettings(From_Date, To_Date, Is_Active, Modified_By) select @From, @To, not exists(select 1 from TA_Tbl_YearSettings where Is_Active=1), @Emp; " +
            "select last_insert_id()", "@From", UsDate(fromDate), "@To", UsDate(toDate), "@Emp", Convert.ToInt32(empId)));
    }

    /// <summary>Makes a year the active one (the others inactive).</summary>
    public void UpdateYearSettingId(int yearSettingsId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_YearSettings set Is_Active=(YearSettings_Id=@Id) where exists(select 1 from (select YearSettings_Id from TA_Tbl_YearSettings where YearSettings_Id=@Id) y)",
            "@Id", yearSettingsId);
    }

    /// <summary>Copies a year's holiday settings and live holidays (with their units) into a new year, moved by the months between the two years' starts; holidays that fall outside the new year stay behind.</summary>
    public void AutoInsertHoliday(int fromYearId, int toYearId)
    {
        DBHelper.ExecuteNonQuery(
            "select timestampdiff(month, f.From_Date, t.From_Date), t.From_Date, t.To_Date into @Shift, @Start, @End from TA_Tbl_YearSettings f join TA_Tbl_YearSettings t on t.YearSettings_Id=@To where f.YearSettings_Id=@From; " +
            "insert ignore into TA_Tbl_HolidaySettings(YearSettings_Id, Global_Maxdays, Yearly_Maxdays) select @To, Global_Maxdays, Yearly_Maxdays from TA_Tbl_HolidaySettings where YearSettings_Id=@From; " +
            "insert into TA_Tbl_Holiday(Holiday_Type, Holiday_FromDate, Holiday_ToDate, Holiday_Description, YearSettings_Id, Copied_From, Modified_Date) " +
            "select Holiday_Type, Holiday_FromDate + interval @Shift month, Holiday_ToDate + interval @Shift month, Holiday_Description, @To, Holiday_Id, now() from TA_Tbl_Holiday " +
            "where YearSettings_Id=@From and Is_Deleted=0 and Holiday_FromDate + interval @Shift month>=@Start and Holiday_ToDate + interval @Shift month<=@End; " +
            "insert into TA_Tbl_Holiday_Levels(Holiday_Id, LevelId) select h.Holiday_Id, l.LevelId from TA_Tbl_Holiday h join TA_Tbl_Holiday_Levels l on l.Holiday_Id=h.Copied_From where h.YearSettings_Id=@To",
            "@From", fromYearId, "@To", toYearId);
    }

    /// <summary>Carries the shift allocations forward into a new year: each live employee's last allocated shift before the year (permanent allocation) fills the
    /// year's days up to toDate (M/d/yyyy), the weekdays of the list (1 Sunday .. 7 Saturday) off; days already allocated stay. Answers how many employees were carried.</summary>
    public int AutoInsertShiftAllocation(string toDate, int yearSettingsId, string userGroupName, string levelRights, string empId, string weeklyOffDays)
    {
        DateTime from = Convert.ToDateTime(DBHelper.ExecuteScalar("select From_Date from TA_Tbl_YearSettings where YearSettings_Id=@Id", "@Id", yearSettingsId)), to = UsDate(toDate);
        string[] off = (weeklyOffDays ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        string last = "", days = "", sql = "";
        for (int i = 31; i >= 1; i--) last += (i == 31 ? "" : ", ") + "if(a.Day" + i + "Shift>0, a.Day" + i + "Shift, null)";
        for (DateTime d = from; d <= to; d = d.AddDays(1))
        {
            days += (days == "" ? "" : ", ") + "Day" + d.Day + "Shift=if(Day" + d.Day + "Shift<>0, Day" + d.Day + "Shift, " + (Array.IndexOf(off, ((int)d.DayOfWeek + 1).ToString()) >= 0 ? "-1" : "@Shift") + ")";
            if (d == to || d.AddDays(1).Day == 1)
            {
                sql += "insert ignore into TA_Tbl_PermanentShiftAllocation(EmployeeId, Year, Month) values(@E, " + d.Year + ", " + d.Month + "); " +
                    "update TA_Tbl_PermanentShiftAllocation set " + days + " where EmployeeId=@E and Year=" + d.Year + " and Month=" + d.Month + "; ";
                days = "";
            }
        }
        DataTable carried = DBHelper.ExecuteDataTable("select EmployeeId, Shift from (select a.EmployeeId, coalesce(" + last + ") as Shift, row_number() over (partition by a.EmployeeId " +
            "order by a.Year desc, a.Month desc) as n from TA_Tbl_PermanentShiftAllocation a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.EmployeeId and e.Is_Deleted=0 " +
            "where a.Year*12+a.Month<@Start and coalesce(" + last + ") is not null) c where n=1", "@Start", from.Year * 12 + from.Month);
        foreach (DataRow r in carried.Rows)
            DBHelper.ExecuteNonQuery(sql, "@E", r["EmployeeId"], "@Shift", r["Shift"]);
        return carried.Rows.Count;
    }

    /// <summary>Removes the shift allocations of the months, the holidays (with their units) and holiday settings of a year that is not the active one.</summary>
    public void DeleteShiftHolidayYearSetting(int yearSettingsId)
    {
        DBHelper.ExecuteNonQuery(
            "delete a from TA_Tbl_PermanentShiftAllocation a join TA_Tbl_YearSettings y on a.Year*12+a.Month between year(y.From_Date)*12+month(y.From_Date) and year(y.To_Date)*12+month(y.To_Date) " +
            "where y.YearSettings_Id=@Id and y.Is_Active=0; " +
            "delete l from TA_Tbl_Holiday_Levels l join TA_Tbl_Holiday h on h.Holiday_Id=l.Holiday_Id join TA_Tbl_YearSettings y on y.YearSettings_Id=h.YearSettings_Id where y.YearSettings_Id=@Id and y.Is_Active=0; " +
            "delete h from TA_Tbl_Holiday h join TA_Tbl_YearSettings y on y.YearSettings_Id=h.YearSettings_Id where y.YearSettings_Id=@Id and y.Is_Active=0; " +
            "delete s from TA_Tbl_HolidaySettings s join TA_Tbl_YearSettings y on y.YearSettings_Id=s.YearSettings_Id where y.YearSettings_Id=@Id and y.Is_Active=0", "@Id", yearSettingsId);
    }

    /// <summary>Deletes a year that is not the active one.</summary>
    public void DeleteYearSettingYearSetting(int yearSettingsId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_YearSettings where YearSettings_Id=@Id and Is_Active=0", "@Id", yearSettingsId);
    }

    // The pages give dates as month/day/year.
    static DateTime UsDate(string date)
    {
        return DateTime.ParseExact(date, "M/d/yyyy", CultureInfo.InvariantCulture);
    }
}
