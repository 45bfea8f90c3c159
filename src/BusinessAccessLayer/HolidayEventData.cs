using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using DataAccessLayer;

/// <summary>Holidays: global (type G) and restricted (Y) holidays of a year, for the whole organization (unit 0) or for organization units.</summary>
public partial class HolidayEventData
{
    // Live holidays from–to (except one) that apply to a unit: with unit 0 every one, else those of the whole organization or of that unit.
    const string Overlapping = "select count(distinct h.Holiday_Id) from TA_Tbl_Holiday h join TA_Tbl_Holiday_Levels l on l.Holiday_Id=h.Holiday_Id " +
        "where h.Is_Deleted=0 and h.Holiday_FromDate<=@To and h.Holiday_ToDate>=@From and h.Holiday_Id<>@Id and (@Level=0 or l.LevelId in (0, @Level))";

    /// <summary>The active year's holiday settings (Global_Maxdays, Yearly_Maxdays); no row when they were never saved.</summary>
    public DataSet MaxHoliday()
    {
        return new HolidaySettingsEventData().GetHolidaySettings();
    }

    /// <summary>The days of the active year's live holidays of a type.</summary>
    public int HoildayCount(string holidayType)
    {
        return Days(holidayType, 0);
    }

    /// <summary>The days of the active year's live holidays of a type, but for one holiday.</summary>
    public int HoildayCountUpdate(int holidayId, string holidayType)
    {
        return Days(holidayType, holidayId);
    }

    /// <summary>How many live holidays overlap from–to (yyyy-MM-dd) and apply to the unit (0: the whole organization).</summary>
    public int checkHoliday(string holidayType, string fromDate, string toDate, string description, int levelId)
    {
        return checkHolidayUp(0, holidayType, fromDate, toDate, description, levelId);
    }

    /// <summary>As checkHoliday, leaving out the holiday being modified.</summary>
    public int checkHolidayUp(int holidayId, string holidayType, string fromDate, string toDate, string description, int levelId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar(Overlapping, "@From", fromDate, "@To", toDate, "@Id", holidayId, "@Level", levelId));
    }

    /// <summary>How many live temporary weekdays fall in from–to.</summary>
    public int checkHolidayTempWeekDay(string fromDate, string toDate)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Temporary_WeeklyOff where Is_Deleted=0 and Temporary_FromDate<=@To and Temporary_ToDate>=@From",
            "@From", fromDate, "@To", toDate));
    }

    /// <summary>How many live holidays clash with a deleted holiday's dates and units, so that it can't be restored.</summary>
    public int checkHolidayRestore(int holidayId, string holidayType, string fromDate, string toDate, string description)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar(
            "select count(distinct o.Holiday_Id) from TA_Tbl_Holiday h join TA_Tbl_Holiday_Levels hl on hl.Holiday_Id=h.Holiday_Id " +
            "join TA_Tbl_Holiday o on o.Is_Deleted=0 and o.Holiday_Id<>h.Holiday_Id and o.Holiday_FromDate<=h.Holiday_ToDate and o.Holiday_ToDate>=h.Holiday_FromDate " +
            "join TA_Tbl_Holiday_Levels ol on ol.Holiday_Id=o.Holiday_Id and (hl.LevelId=0 or ol.LevelId in (0, hl.LevelId)) where h.Holiday_Id=@Id", "@Id", holidayId));
    }

    /// <summary>Adds a holiday (dates yyyy-MM-dd, the description with doubled quotes) for "0" (the whole organization) or the units of a level list (XML) and returns its id.</summary>
    public int InsertHoliday(string holidayType, string fromDate, string toDate, string description, string yearSettingsId, string empId, string levels)
    {
        List<object> args = new List<object> { "@Type", holidayType, "@From", fromDate, "@To", toDate, "@Desc", description.Replace("''", "'"),
            "@Year", Convert.ToInt32(yearSettingsId), "@Emp", Convert.ToInt32(empId) };
        return Convert.ToInt32(DBHelper.ExecuteScalar(
            "insert into TA_Tbl_Holiday(Holiday_Type, Holiday_FromDate, Holiday_ToDate, Holiday_Description, YearSettings_Id, Modified_By, Modified_Date) values(@Type, @From, @To, @Desc, @Year, @Emp, now()); " +
            "set @Holiday=last_insert_id(); " + LevelInsert("TA_Tbl_Holiday_Levels", "@Holiday", levels, args) + "select @Holiday", args.ToArray()));
    }

    /// <summary>Changes a holiday and its units as InsertHoliday takes them.</summary>
    public void UpdateHolidayDetails(int holidayId, string holidayType, string fromDate, string toDate, string description, string yearSettingsId, string empId, string levels)
    {
        List<object> args = new List<object> { "@Id", holidayId, "@Type", holidayType, "@From", fromDate, "@To", toDate, "@Desc", description.Replace("''", "'"),
            "@Year", Convert.ToInt32(yearSettingsId), "@Emp", Convert.ToInt32(empId) };
        DBHelper.ExecuteNonQuery(
            "update TA_Tbl_Holiday set Holiday_Type=@Type, Holiday_FromDate=@From, Holiday_ToDate=@To, Holiday_Description=@Desc, YearSettings_Id=@Year, Modified_By=@Emp, Modified_Date=now() where Holiday_Id=@Id; " +
            "delete from TA_Tbl_Holiday_Levels where Holiday_Id=@Id; " + LevelInsert("TA_Tbl_Holiday_Levels", "@Id", levels, args), args.ToArray());
    }

    /// <summary>Marks the processed attendance of from–to for processing again; no processed attendance is kept yet (data processing brings it).</summary>
    public void UpdateProcessedDataFlag(string fromDate, string toDate)
    {
    }

    /// <summary>How many employees took a (restricted) holiday.</summary>
    public int GetRestrictedHolidayCount(int holidayId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_LeaveRestrictedHoliday where Holiday_Id=@Id", "@Id", holidayId));
    }

    /// <summary>Deletes ("TemporaryDelete"), deletes for good ("PermanentDelete") or restores ("Restore") the holidays of a comma separated id list.</summary>
    public void DeleteHolidayDetails(string holidayIds, string mode, int empId)
    {
        List<object> args = new List<object> { "@Emp", empId };
        string ids = InList(holidayIds, args);
        if (mode == "PermanentDelete")
            DBHelper.ExecuteNonQuery("delete from TA_Tbl_Holiday_Levels where Holiday_Id in (" + ids + "); delete from TA_Tbl_Holiday where Holiday_Id in (" + ids + ")", args.ToArray());
        else
            DBHelper.ExecuteNonQuery("update TA_Tbl_Holiday set Is_Deleted=" + (mode == "Restore" ? "0" : "1") + ", Modified_By=@Emp, Modified_Date=now() where Holiday_Id in (" + ids + ")", args.ToArray());
    }

    /// <summary>A holiday with its type's name ("Global Holiday", "Restricted Holiday") and its dates in the display format.</summary>
    public DataSet GetHolidayDetailsByHolidayID(int holidayId)
    {
        DataSet ds = DBHelper.ExecuteDataSet("select Holiday_Id, case Holiday_Type when 'G' then 'Global Holiday' else 'Restricted Holiday' end as Holiday_Type, Holiday_Description, " +
            "Holiday_FromDate, Holiday_ToDate from TA_Tbl_Holiday where Holiday_Id=@Id", "@Id", holidayId);
        FormatDates(ds.Tables[0], "Holiday_FromDate", "Holiday_ToDate");
        return ds;
    }

    /// <summary>A holiday (Holiday_Type G or Y, dates, description), one row for each of its units (LevelId, 0: the whole organization), in the year given (0: any) and with an extra condition when one is given.</summary>
    public DataSet SelectHolidayDetailsById(int holidayId, string strWhere, int yearSettingsId)
    {
        return DBHelper.ExecuteDataSet("select h.Holiday_Id, h.Holiday_Type, h.Holiday_FromDate, h.Holiday_ToDate, h.Holiday_Description, l.LevelId from TA_Tbl_Holiday h " +
            "left join TA_Tbl_Holiday_Levels l on l.Holiday_Id=h.Holiday_Id where h.Holiday_Id=@Id and (@Year=0 or h.YearSettings_Id=@Year)" +
            (string.IsNullOrEmpty(strWhere) ? "" : " and " + strWhere) + " order by l.LevelId", "@Id", holidayId, "@Year", yearSettingsId);
    }

    /// <summary>The holidays of a year for the list (deleted ones for SuperAdmin only): Holiday_Id, IsDeleted, Holiday_Date, Holiday_Description, Holiday_Type, Holiday_Days, Levels.</summary>
    public DataTable SelectHoliday(string userGroupName, int yearSettingsId)
    {
        DataTable table = DBHelper.ExecuteDataTable(
            "select h.Holiday_Id, h.Is_Deleted as IsDeleted, h.Holiday_FromDate, h.Holiday_ToDate, h.Holiday_Description, " +
            "case h.Holiday_Type when 'G' then 'Global Holiday' else 'Restricted Holiday' end as Holiday_Type, datediff(h.Holiday_ToDate, h.Holiday_FromDate)+1 as Holiday_Days, " +
            "coalesce(group_concat(o.Level_Name order by o.Level_Name separator ', '), 'All') as Levels from TA_Tbl_Holiday h " +
            "left join TA_Tbl_Holiday_Levels l on l.Holiday_Id=h.Holiday_Id left join TA_Tbl_OrgLevel o on o.Level_Id=l.LevelId " +
            "where h.YearSettings_Id=@Year and (h.Is_Deleted=0 or @Group='SuperAdmin') group by h.Holiday_Id order by h.Holiday_FromDate", "@Year", yearSettingsId, "@Group", userGroupName ?? "");
        FormatDates(table, "Holiday_FromDate", "Holiday_ToDate");
        table.Columns.Add("Holiday_Date", typeof(string));
        foreach (DataRow row in table.Rows)
            row["Holiday_Date"] = row["Holiday_FromDate"].Equals(row["Holiday_ToDate"]) ? row["Holiday_FromDate"] : row["Holiday_FromDate"] + " - " + row["Holiday_ToDate"];
        return table;
    }

    /// <summary>The days of the active year's live holidays of a type, leaving one holiday out.</summary>
    internal static int Days(string holidayType, int exceptId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select coalesce(sum(datediff(h.Holiday_ToDate, h.Holiday_FromDate)+1), 0) from TA_Tbl_Holiday h " +
            "join TA_Tbl_YearSettings y on y.YearSettings_Id=h.YearSettings_Id and y.Is_Active=1 where h.Is_Deleted=0 and h.Holiday_Type=@Type and h.Holiday_Id<>@Id",
            "@Type", holidayType, "@Id", exceptId));
    }

    /// <summary>The ids in a comma separated list, or the numbers in a level list (XML of the pages' level tables); none gives 0 (the whole organization).</summary>
    internal static List<int> Ids(string list)
    {
        List<int> ids = new List<int>();
        foreach (Match m in Regex.Matches(list ?? "", @"(?<![\w.])\d+(?![\w.])"))
            if (!ids.Contains(int.Parse(m.Value))) ids.Add(int.Parse(m.Value));
        if (ids.Count == 0) ids.Add(0);
        return ids;
    }

    /// <summary>Parameters @I0, @I1... for the ids of a list, as an SQL "in" list.</summary>
    internal static string InList(string list, List<object> args)
    {
        List<string> names = new List<string>();
        foreach (int id in Ids(list))
        {
            names.Add("@I" + names.Count);
            args.Add(names[names.Count - 1]);
            args.Add(id);
        }
        return string.Join(", ", names);
    }

    /// <summary>The statement that adds a row (owner, unit) to a level table for each unit of a level list.</summary>
    internal static string LevelInsert(string table, string owner, string levels, List<object> args)
    {
        List<string> rows = new List<string>();
        foreach (int id in Ids(levels))
        {
            rows.Add("(" + owner + ", @L" + rows.Count + ")");
            args.Add("@L" + (rows.Count - 1));
            args.Add(id);
        }
        return "insert ignore into " + table + " values " + string.Join(", ", rows) + "; ";
    }

    /// <summary>Turns date columns into text in the display date format (setting MDateFormat).</summary>
    internal static void FormatDates(DataTable table, params string[] columns)
    {
        string format = Convert.ToString(DBHelper.ExecuteScalar("select Setting_Value from TA_Tbl_Settings where Setting_Name='MDateFormat'"));
        if (format == "") format = "dd-MMM-yyyy";
        foreach (string name in columns)
        {
            DataColumn date = table.Columns[name], text = table.Columns.Add(name + "_Text", typeof(string));
            foreach (DataRow row in table.Rows)
                row[text] = row[date] is DateTime ? ((DateTime)row[date]).ToString(format, CultureInfo.InvariantCulture) : "";
            int ordinal = date.Ordinal;
            table.Columns.Remove(date);
            text.ColumnName = name;
            text.SetOrdinal(ordinal);
        }
    }
}
