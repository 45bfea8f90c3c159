/*
 * Builds the all-swipes report from raw punches. MovementPunches loads the employees' punches
 * ordered by employee and time and drops those outside the time-of-day window; one of the two
 * public methods then shapes them into rows. PunchKind sorts each punch type into in, out or
 * other. Matches pairs an in with the directly following out of the same employee and day.
 * MovementRow writes one row from an in side and an out side. Every report type returns a DataSet
 * holding one table named "Table" with the MovementColumns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DataAccessLayer;

/// <summary>The movements (all swipes) report: the raw punches of the reports' employees, as they are, first and last, or paired in and out.</summary>
public partial class GetReports
{
    /// <summary>
    /// MovementRow builds column names from these, for example "In" + " Reader ID" and "Clk_" +
    /// "Out" + "PunchType", so renaming an entry here breaks those lookups.
    /// </summary>
    static readonly string[] MovementColumns = { "Employee Id", "Employee Name", "Designation", "Level Name", "Gender", "Shift_ShortName", "Date",
        "In Reader ID", "In Punch Type", "In Date", "In Time", "Out Reader ID", "Out Punch Type", "Out Date", "Out Time", "Remarks", "InTime", "OutTime", "Clk_InPunchType", "Clk_OutPunchType" };

    /// <summary>A punch's kind from its type name: 1 in, 2 out, 0 other.</summary>
    public static int PunchKind(string punchType)
    {
        // Null becomes empty and case is ignored, so " out " counts as an out.
        string t = (punchType ?? "").Trim().ToUpperInvariant();
        // OUT is checked first, so "IN/OUT" gives 2, "IN" gives 1 and "BREAK" gives 0.
        return t.Contains("OUT") || t == "O" ? 2 : t.StartsWith("IN") || t == "I" ? 1 : 0;
    }

    /// <summary>Report types 0 (all punches), 1 (first and last of each day) and 3 (punches without a match); punch type "All" or one type name.</summary>
    public DataSet SelectMovementsEntryReport(string empId, string levels, string fromDate, string toDate, string empName, int shift, int category, int type, string userGroupName,
        string gradeLevel, string swipeCard, int parentLevelId, int designation, string gender, string inTime, string outTime, int reportType, string punchTypeValue, long empAutoId, int exportType)
    {
        // The list arrives ordered by employee and time; both the daily grouping and Matches rely
        // on that order.
        var punches = MovementPunches(empId, levels, fromDate, toDate, empName, shift, category, type, userGroupName, parentLevelId, designation, gender, inTime, outTime, empAutoId);
        // Any value other than empty or "All" keeps only the punches whose type name equals it
        // exactly.
        if (!string.IsNullOrEmpty(punchTypeValue) && punchTypeValue != "All")
            punches = punches.Where(p => Convert.ToString(p["PunchType"]) == punchTypeValue).ToList();
        var result = MovementTable();
        if (reportType == 1)
        {
            // Groups by employee code and date; because the punches are in time order, First is
            // the day's earliest punch and Last its latest.
            foreach (var day in punches.GroupBy(p => Convert.ToString(p["Employee_Code_Id"]) + "|" + ((DateTime)p["PunchTime"]).Date.ToString("yyyyMMdd")))
            {
                // A day with a single punch gets an in side only; these rows are never remarked
                // "Ignored".
                MovementRow(result, day.First(), day.Count() > 1 ? day.Last() : null, false);
            }
        }
        else
        {
            // For type 3, every punch that Matches paired goes into a set so it can be skipped;
            // other types use an empty set, so nothing is skipped.
            var matched = reportType == 3 ? new HashSet<DataRow>(Matches(punches).SelectMany(m => new[] { m.Key, m.Value })) : new HashSet<DataRow>();
            // Type 3 keeps only unpaired ins and outs and drops the other kinds; type 0 and any
            // other value keep every punch. Each row holds one punch: an out on the out side,
            // anything else on the in side.
            foreach (var p in punches)
                if (reportType != 3 || (!matched.Contains(p) && PunchKind(Convert.ToString(p["PunchType"])) != 0))
                    MovementRow(result, PunchKind(Convert.ToString(p["PunchType"])) == 2 ? null : p, PunchKind(Convert.ToString(p["PunchType"])) == 2 ? p : null, true);
        }
        return Wrap(result);
    }

    /// <summary>Report types 2 (in punches matched with the next punch of the day when that is an out) and 4 (punches of other types than in and out).</summary>
    public DataSet SelectMatchedMovementsEntryReport(string empId, string levels, string fromDate, string toDate, string empName, int shift, int category, int type, string userGroupName,
        string gradeLevel, string swipeCard, int parentLevelId, int designation, string gender, string inTime, string outTime, int reportType, long empAutoId, int exportType)
    {
        // This method does not filter by punch type; both of its report types read every punch.
        var punches = MovementPunches(empId, levels, fromDate, toDate, empName, shift, category, type, userGroupName, parentLevelId, designation, gender, inTime, outTime, empAutoId);
        var result = MovementTable();
        if (reportType == 4)
        {
            // Type 4 writes one row per punch that PunchKind rates 0, on the in side, remarked
            // "Ignored" when void.
            foreach (var p in punches.Where(p => PunchKind(Convert.ToString(p["PunchType"])) == 0)) MovementRow(result, p, null, true);
        }
        else
        {
            // Any type other than 4 lists the matched pairs, one row each, without remarks; an in
            // with no out right after it gets no row.
            foreach (var m in Matches(punches)) MovementRow(result, m.Key, m.Value, false);
        }
        return Wrap(result);
    }

    /// <summary>Each in punch paired with the employee's next punch of the same day when that one is an out.</summary>
    static List<KeyValuePair<DataRow, DataRow>> Matches(List<DataRow> punches)
    {
        var pairs = new List<KeyValuePair<DataRow, DataRow>>();
        // Only neighbours are compared, and the last punch can never start a pair.
        for (int i = 0; i + 1 < punches.Count; i++)
        {
            DataRow a = punches[i], b = punches[i + 1];
            if (PunchKind(Convert.ToString(a["PunchType"])) == 1 && PunchKind(Convert.ToString(b["PunchType"])) == 2 && Convert.ToString(a["Employee_Code_Id"]) == Convert.ToString(b["Employee_Code_Id"])
                && ((DateTime)a["PunchTime"]).Date == ((DateTime)b["PunchTime"]).Date)
            {
                pairs.Add(new KeyValuePair<DataRow, DataRow>(a, b));
                // Skips the out just used so it cannot join another pair. For in 09:00, in 09:05,
                // out 18:00 on one day, only the 09:05 in pairs with the out.
                i++;
            }
        }
        return pairs;
    }

    static DataTable MovementTable()
    {
        // No column type is given, so every column is a string and dates and times are stored as
        // formatted text.
        var t = new DataTable("Table");
        foreach (string c in MovementColumns) t.Columns.Add(c);
        return t;
    }

    static DataSet Wrap(DataTable t)
    {
        var ds = new DataSet();
        ds.Tables.Add(t);
        return ds;
    }

    /// <summary>Adds a row from an in side and an out side punch (either may be null); ignored punches are remarked.</summary>
    static void MovementRow(DataTable t, DataRow inPunch, DataRow outPunch, bool remark)
    {
        // At least one side must be non-null; the employee columns and Date come from the in side
        // when it is present.
        DataRow any = inPunch ?? outPunch, r = t.NewRow();
        r["Employee Id"] = any["Employee_Code_Id"]; r["Employee Name"] = any["Employee_Name"]; r["Designation"] = any["Designation"]; r["Level Name"] = any["LevelName"];
        r["Gender"] = any["Gender"]; r["Shift_ShortName"] = any["Shift"]; r["Date"] = ((DateTime)any["PunchTime"]).ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
        foreach (var side in new[] { new { P = inPunch, S = "In" }, new { P = outPunch, S = "Out" } })
        {
            if (side.P == null) continue;
            DateTime at = (DateTime)side.P["PunchTime"];
            r[side.S + " Reader ID"] = side.P["Terminal_Id"]; r[side.S + " Punch Type"] = side.P["PunchType"]; r["Clk_" + side.S + "PunchType"] = side.P["PunchType"];
            r[side.S + " Date"] = at.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
            // Writes the same 24-hour HH:mm:ss text to both the display column and its twin, for
            // example "In Time" and "InTime".
            r[side.S + " Time"] = r[side.S + "Time"] = at.ToString("HH:mm:ss");
        }
        // Only rows built with remark true can read "Ignored", and only when IsVoid of the in side
        // (or of the out side when there is no in) is true.
        r["Remarks"] = remark && Convert.ToBoolean(any["IsVoid"]) ? "Ignored" : "";
        t.Rows.Add(r);
    }

    /// <summary>The punches (TA_Tbl_RawData by card) of the reports' employees between the dates (open when empty) and the times of day, in order of employee and time.</summary>
    static List<DataRow> MovementPunches(string empId, string levels, string fromDate, string toDate, string empName, int shift, int category, int type, string userGroupName,
        int parentLevelId, int designation, string gender, string inTime, string outTime, long empAutoId)
    {
        // A date that RptDate returns as null leaves that end of the range open in the query.
        DateTime? from = RptDate(fromDate), to = RptDate(toDate);
        DateTime t;
        // An empty or unparsable time widens that end to the day's edge, 00:00:00 or 23:59:59, so
        // inTime "08:00" with an empty outTime keeps punches from 08:00 onward.
        TimeSpan start = DateTime.TryParse(inTime, out t) ? t.TimeOfDay : TimeSpan.Zero, end = DateTime.TryParse(outTime, out t) ? t.TimeOfDay : new TimeSpan(23, 59, 59);
        // Joins punches to employees by card, so an employee without a card has no punches. The
        // type name comes from the terminal's mapping of the punch value, or the raw value when it
        // is unmapped. "+ interval 1 day" makes the to date inclusive. The shift filter applies
        // only when shift > 0 and uses the processed day's shift.
        var table = DBHelper.ExecuteDataTable("select e.Employee_Code_Id, " + RptName + " as Employee_Name, ifnull(t.TitleName,'') as Designation, ifnull(o.Level_Name,'') as LevelName, " +
            "ifnull(e.Gender,'') as Gender, ifnull(s.Shift_ShortName,'') as Shift, r.PunchTime, r.Terminal_Id, ifnull(pt.PunchType, r.PunchValue) as PunchType, r.IsVoid " +
            RptEmployees.Replace("where e.Is_Deleted=0", "join TA_Tbl_RawData r on r.SwipeCardNo=e.SwipeCardNo and ifnull(e.SwipeCardNo,'')<>'' " +
            "left join (select Terminal_Id, `Value`, min(PunchType) as PunchType from TA_Tbl_PunchTypes where IsDeleted=0 group by Terminal_Id, `Value`) pt on pt.Terminal_Id=r.Terminal_Id and pt.`Value`=r.PunchValue " +
            "left join TA_Tbl_ProcessedData p on p.Employee_Code_Id=e.SwipeCardNo and p.`Date`=date_format(r.PunchTime,'%d/%m/%Y') left join TA_Tbl_Shift s on s.Shift_Id=p.Shift_Id where e.Is_Deleted=0") +
            "and (@From is null or r.PunchTime>=@From) and (@To is null or r.PunchTime<@To + interval 1 day) and (@Shift<=0 or p.Shift_Id=@Shift) " +
            "order by Employee_Name, e.Employee_Code_Id, r.PunchTime, r.RawData_Id",
            RptArgs(empId, (empName ?? "").Replace("''", "'"), levels, parentLevelId, userGroupName, category, type, "", designation, gender, empAutoId, "@From", from, "@To", to, "@Shift", shift));
        // Applies the time-of-day window in memory, inclusive at both ends.
        return table.Rows.Cast<DataRow>().Where(r => ((DateTime)r["PunchTime"]).TimeOfDay >= start && ((DateTime)r["PunchTime"]).TimeOfDay <= end).ToList();
    }
}
