/*
 * Runs a scheduled report from its stored filter text. The "name=value" pairs are parsed into a
 * case-insensitive dictionary. Each filter is then read under any of the names the different pages
 * used. The report name and type choose the report method. A filter missing from the text becomes
 * an empty string or 0.
 */
using System;
using System.Collections.Generic;
using System.Data;

/// <summary>A scheduled report's data (the schedule list's preview and the viewer's ScheduleId paths).</summary>
public partial class GetReports
{
    /// <summary>The report (the schedule's name for it; the late and early reports by their type) asked through the method that its page's viewer asks,
    /// with the filters that the page kept for the schedule: "@Name=value," pairs ('~' for a comma in a value), the period's dates in place of
    /// " Duration_From " and " Duration_To ". A report whose page keeps no filters: no rows.</summary>
    public DataSet SelectReportData(string filters, string reportName, string reportType)
    {
        var kept = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // Every comma splits a pair, which is why a comma inside a value is stored as '~' and
        // restored here; doubled quotes are undone too. "@LevelID=3,@Gender=M" gives LevelID "3"
        // and Gender "M". A pair with no '=' or with '=' first is skipped, and a repeated name
        // keeps its last value.
        foreach (string pair in (filters ?? "").Split(','))
        {
            int eq = pair.IndexOf('=');
            if (eq > 0) kept[pair.Substring(0, eq).Trim().TrimStart('@')] = pair.Substring(eq + 1).Trim().Replace('~', ',').Replace("''", "'");
        }
        // Returns the first '|'-separated name that is present, so "FromDate|fromDat" reads
        // fromDat when FromDate is absent, and "" when neither is present.
        Func<string, string> s = names => { foreach (string name in names.Split('|')) if (kept.ContainsKey(name)) return kept[name]; return ""; };
        // A missing or non-numeric value gives 0.
        Func<string, int> n = names => { int v; return int.TryParse(s(names), out v) ? v : 0; };
        // LevelID "0" is passed on as an empty level.
        string from = s("FromDate|fromDat|FromDate1|Date"), to = s("ToDate|ToDat|ToDate1"), emp = s("EmployeeId|empId"), empName = s("EmployeeName"),
            level = s("LevelID") == "0" ? "" : s("LevelID"), group = s("UserGroupName"), grade = s("GradeLevel"), card = s("EmpSwipeCard"), gender = s("Gender"), minHours = s("MINExceptionHOURS");
        int shft = n("shift|Shiftid"), category = n("EmployeeCategory"), type = n("EmployeeType"), parent = n("ParentId"), designation = n("DesignationID"), self = n("EmpAutoId");
        switch (reportName)
        {
            case "Report_Late_Entry":
            case "Report_Early_Exit":
            case "Report_EarltEntry":
            case "Report_Late_Exit":
                // All four late and early names share this branch; the report type alone picks the
                // method, and any other type falls through to the late instance report.
                if (reportType == "EarlyExit")
                    return SelectEarlyOutReportNew(from, to, emp, shft, empName, level, category, type, group, grade, card, parent, designation, gender, 1, minHours, self);
                if (reportType == "EarlyEntry")
                    return SelectEarlyEntryReport(emp, level, from, to, empName, shft, category, type, group, grade, card, parent, designation, gender, 1, minHours, self);
                if (reportType == "LateExit")
                    return SelectLateExit(from, to, emp, shft, empName, level, category, type, group, grade, card, parent, designation, gender, minHours, self);
                return SelectLateInstanceReport(emp, level, from, to, empName, shft, category, type, group, grade, card, parent, designation, gender, self, 1, minHours, n("NumberofDays"), "");
            case "Report_Monthly_Attendance":
                if (reportType == "1")
                    return SelectMonthlyAttendanceDetailReport(s("MinWorkHours"), from, to, empName, level, emp, category, type, group, grade, card, parent, designation, gender, shft, n("DataLoading"), self);
                return SelectMonthlyAttendanceReport(s("MinWorkHours"), from, to, empName, level, emp, category, type, group, grade, card, parent, designation, gender, shft, n("DataLoading"), self, 0);
            case "MustoRollReport":
                if (reportType == "0")
                    return SelectInOutEmployeeSummary(emp, empName, level, category.ToString(), type.ToString(), group, grade, card, parent, from, to, designation, gender, self);
                return SelectInOutEmployeeNew(emp, empName, level, category.ToString(), type.ToString(), group, grade, card, parent, from, to, designation, gender, self);
            case "Report_Detailed_Attendance":
                return SelectDetailAttend(from, to, emp, empName, level, group, grade, card, parent, designation, gender, category, type, self);
            case "Report_Overtime":
                if (reportType == "OTCompOff")
                    return SelectOverTimeCompOff(from, to, emp, shft, empName, level, category, type, group, grade, s("Status"), card, parent, designation, gender, self);
                return SelectOverTime(from, to, emp, shft, empName, level, category, type, group, grade, s("Status"), card, parent, designation, gender, reportType, self);
            case "Report_All_Swipes":
                int swipes = n("AllSwipesReportType");
                // Types 2 and 4 go to the matched-pairs method; every other value, including a
                // missing one (0), goes to SelectMovementsEntryReport.
                if (swipes == 2 || swipes == 4)
                    return SelectMatchedMovementsEntryReport(emp, level, from, to, empName, shft, category, type, group, grade, card, parent, designation, gender, s("InTime"), s("OutTime"), swipes, self, 0);
                return SelectMovementsEntryReport(emp, level, from, to, empName, shft, category, type, group, grade, card, parent, designation, gender, s("InTime"), s("OutTime"), swipes, s("punchTypeValue"), self, 0);
            case "Report_LessHoursWorked":
                // Report type "0" is passed as "D", and anything else as "s".
                return SelectLessHoursWorkedReport(emp, from, to, empName, shft, category, type, group, grade, card, parent, designation, gender, reportType == "0" ? "D" : "s", self);
            case "Report_SummaryReport":
                // Only the from date, group, parent level, shift and employee reach the summary
                // report.
                return SelectSummaryReport(from, group, (short)parent, shft, 1, self);
            case "Report_RawData":
            case "RawDataDetailed":
                return RawData(from, to, emp, empName, group, parent, category, type, designation, gender, n("ProcessType"), self);
        }
        // Reached for any report name not listed above.
        return NoRows(2);
    }
}
