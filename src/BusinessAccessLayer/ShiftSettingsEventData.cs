/*
 * Reads and writes a company's shift settings row, its OT round-off ranges and four report-period
 * settings, all through DBHelper with named parameters. A settings save builds one parameter per
 * column from two fixed column lists. It inserts every column for a new row but updates only one
 * tab's columns when the row already exists, then reads back the setting id. Round-off ranges hang
 * off that id.
 */
using System;
using System.Data;
using System.Linq;
using DataAccessLayer;

/// <summary>A company's shift settings, their OT round-off ranges, and the report week and month.</summary>
public partial class ShiftSettingsEventData
{
    // The columns each tab of the shift settings page saves: the general tab ("Gen"), the overtime and comp-off tab ("OT").
    static readonly string[] GeneralColumns = { "maxHoursBeforeShift", "maxHoursAfterShift", "ShiftBreak", "ShiftMaxBreak", "WorkingHoursMonth", "WorkingHoursWeek",
        "MaxHoursBeforeShift_24HrsShift", "WeeklyOffStartHours_24HrsShift", "DefaultMonthClosureDate", "WeeklyOffStartHours", "IgnoreDuplicatePunch", "PunchInterval",
        "NoOfSuccessiveDaysInYear", "LateEntry", "EarlyEntry", "EarlyExit", "LateExit", "IsLunchDeduction", "LunchDeductionHours", "CumulativeWeekStartDay",
        "CumulativeWeekEndDay", "DefaultLunchHours", "MaxLunchHours", "MaxWorkPlaceInHours", "FirstAndLast", "No_Instances", "No_LeaveDeduction" };
    /// <summary>
    /// With GeneralColumns this forms the 47 names that insertShiftSetting pairs with its values
    /// array by position, so any column added, removed or reordered here must change that array at
    /// the same index.
    /// </summary>
    static readonly string[] OverTimeColumns = { "HolidayOT", "WeekOffOT", "otOption", "IsFlexible", "FlexibleFlag", "OTRoundoffEnable", "FullDayAttendance",
        "halfdayAttendance", "AfterShiftTime", "BeforeShiftTime", "DefinedWorkhrs", "CompensationValitityDays", "HalfDayCompOff", "FullDayCompOff", "VaildityCompOffDays",
        "Flexi_AfterShiftTime", "Flexi_BeforeShiftTime", "Flexi_DefinedWorkhrs", "Carry_Forward_COff_Year", "isRequestingforCompOff" };

    /// <summary>The company's settings row (Tables[0], none when never saved) and how many OT round-off ranges it has (Tables[1].RecordCount).</summary>
    public DataSet GetShiftSettingsByComId(int companyId)
    {
        // Two statements run in one call, so the adapter returns two tables. The count joins
        // through ShiftSettingId, so it is 0 when the company has no row or no ranges.
        return DBHelper.ExecuteDataSet("select * from TA_Tbl_ShiftSettings where CompanyId=@Company; " +
            "select count(r.OTRoundoff_Id) as RecordCount from TA_Tbl_ShiftSettings s join TA_Tbl_OTRoundoff r on r.ShiftSettingId=s.ShiftSettingId where s.CompanyId=@Company",
            "@Company", companyId);
    }

    /// <summary>The OT round-off ranges of a setting (StartTime, EndTime, RoundedAs), earliest first.</summary>
    public DataSet GetOTRoundoffByShiftSettingId(int shiftSettingId)
    {
        // Sorts by StartMinutes, which is not returned, so the numeric minutes decide the order
        // rather than the StartTime text.
        return DBHelper.ExecuteDataSet("select StartTime, EndTime, RoundedAs from TA_Tbl_OTRoundoff where ShiftSettingId=@Id order by StartMinutes", "@Id", shiftSettingId);
    }

    public void DeleteOTRoundoffSetting(int shiftSettingId)
    {
        // Removes every range of the setting at once. The insert below never checks for overlap or
        // duplicates, so a rewrite deletes first and then inserts each range.
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_OTRoundoff where ShiftSettingId=@Id", "@Id", shiftSettingId);
    }

    public void InsertOTRoundoffSetting(int shiftSettingId, string startTime, string endTime, float startMinutes, float endMinutes, string roundedAs)
    {
        // StartMinutes and EndMinutes are stored beside the text times and decide the sort order
        // in GetOTRoundoffByShiftSettingId.
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_OTRoundoff(ShiftSettingId, StartTime, EndTime, StartMinutes, EndMinutes, RoundedAs) values(@Id, @S, @E, @SM, @EM, @R)",
            "@Id", shiftSettingId, "@S", startTime, "@E", endTime, "@SM", startMinutes, "@EM", endMinutes, "@R", roundedAs);
    }

    /// <summary>Saves a company's settings: a new company's row gets every value, an existing one only the columns of the tab ("Gen" or "OT"). Returns the setting's id.</summary>
    public int insertShiftSetting(string mode, int companyId, string beforeShiftMax, string afterShiftMax, string shiftBreak, string shiftMaxBreak, string workingHoursMonth,
        string workingHoursWeek, string modifiedBy, string holidayOT, string weekOffOT, string beforeShiftMax24Hrs, string weekOffStart24Hrs, string holidayOrWeekOff,
        string monthClosureDate, int otFlexibility, int otFlexiType, int otRoundOffEnable, int fullDayAttendance, int halfDayAttendance, string weekOffStartHours,
        int ignoreDuplicatePunch, string punchInterval, int afterShiftTime, int beforeShiftTime, int definedWorkHours, int successiveDays, int compensationDays,
        string halfDayCompOff, string fullDayCompOff, int compOffValidityDays, int lateEntry, int earlyEntry, int earlyExit, int lateExit, bool lunchDeduction,
        string lunchDeductionHours, int flexiAfterShift, int flexiBeforeShift, int flexiDefinedWorkHours, string weekStartDay, string weekEndDay, string defaultLunchHours,
        string maxLunchHours, string maxWorkPlaceInHours, int compOffCarryForward, int compOffRequest, bool firstAndLast, int noOfInstances, double noOfLeaveDeduction)
    {
        DateTime closure;
        // Values run in the exact order of GeneralColumns then OverTimeColumns: the first 27
        // belong to the general tab and the last 20 to the OT tab. For example, index 8, the
        // closure date, goes to DefaultMonthClosureDate. An empty or unparseable closure date
        // becomes null, which DBHelper sends as DBNull; a parsed one keeps only its date part.
        object[] values = { beforeShiftMax, afterShiftMax, shiftBreak, shiftMaxBreak, workingHoursMonth, workingHoursWeek, beforeShiftMax24Hrs, weekOffStart24Hrs,
            DateTime.TryParse(monthClosureDate, out closure) ? (object)closure.Date : null, weekOffStartHours, ignoreDuplicatePunch, punchInterval, successiveDays,
            lateEntry, earlyEntry, earlyExit, lateExit, lunchDeduction, lunchDeductionHours, weekStartDay, weekEndDay, defaultLunchHours, maxLunchHours,
            maxWorkPlaceInHours, firstAndLast, noOfInstances, noOfLeaveDeduction,
            holidayOT, weekOffOT, holidayOrWeekOff, otFlexibility, otFlexiType, otRoundOffEnable, fullDayAttendance, halfDayAttendance, afterShiftTime, beforeShiftTime,
            definedWorkHours, compensationDays, halfDayCompOff, fullDayCompOff, compOffValidityDays, flexiAfterShift, flexiBeforeShift, flexiDefinedWorkHours,
            compOffCarryForward, compOffRequest };
        string[] columns = GeneralColumns.Concat(OverTimeColumns).ToArray();
        // Starts with the company and modifier parameters, then adds "@column", value pairs, so
        // every column name doubles as its parameter name.
        var args = new System.Collections.Generic.List<object> { "@Company", companyId, "@By", modifiedBy };
        for (int i = 0; i < columns.Length; i++)
        {
            args.Add("@" + columns[i]);
            args.Add(values[i]);
        }
        // Turns names into "a=@a, b=@b", which both the insert part and the update part reuse.
        Func<string[], string> set = cols => string.Join(", ", cols.Select(c => c + "=@" + c));
        // The insert part always lists all 47 columns. When it collides with an existing unique
        // key, MySQL runs the update part instead. That part sets only OverTimeColumns for mode
        // "OT" and only GeneralColumns for any other mode, leaving the other tab's stored values
        // untouched. The trailing select looks the id up by CompanyId.
        return Convert.ToInt32(DBHelper.ExecuteScalar("insert into TA_Tbl_ShiftSettings set CompanyId=@Company, Modified_By=@By, Modified_Date=now(), " + set(columns) +
            " on duplicate key update Modified_By=@By, Modified_Date=now(), " + set(mode == "OT" ? OverTimeColumns : GeneralColumns) +
            "; select ShiftSettingId from TA_Tbl_ShiftSettings where CompanyId=@Company", args.ToArray()));
    }

    /// <summary>Keeps the week (1-7) and month days (1-31) the reports count from and to; the number of settings written.</summary>
    public int UpdateShiftReportSetting(string weekStartDay, string weekEndDay, string monthStartDay, string monthEndDay)
    {
        // REPLACE writes the four named settings in one statement. The returned count is MySQL's
        // affected rows, where a row replaced over an existing key counts twice, so it can exceed
        // four. The values are stored as given, with no check of the 1-7 or 1-31 ranges.
        return DBHelper.ExecuteNonQuery("replace into TA_Tbl_Settings(Setting_Name, Setting_Value) values('WeekStartDay', @WS), ('WeekEndDay', @WE), " +
            "('MonthStartDay', @MS), ('MonthEndDay', @ME)", "@WS", weekStartDay, "@WE", weekEndDay, "@MS", monthStartDay, "@ME", monthEndDay);
    }
}
