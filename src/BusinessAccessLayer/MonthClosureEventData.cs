using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DataAccessLayer;

/// <summary>Month closures and the processed payroll of a closure that the data export reads.</summary>
public partial class MonthClosureEventData
{
    static readonly string[] SummaryFields = { "employee_code", "employee_name", "pay_month", "pay_year", "PresentDays", "AbsentDays", "LeaveDays", "WeekOffDays",
        "HolidayDays", "WorkedHours", "NormOTMins", "WeekOffOTMins", "HolidayOTMins", "LateMins", "EarlyMins" };
    static readonly string[] DailyFields = { "employee_code", "employee_name", "pay_month", "pay_year", "Att_Date", "Attn_Code", "In_Time", "Out_Time", "WorkedHours", "OTMins" };
    static readonly string[] OTFields = { "employee_code", "pay_month", "pay_year", "ot_type", "ot_hours", "NormOTMins", "WeekOffOTMins", "HolidayOTMins" };
    static readonly string[] AttendanceFields = { "employee_code", "pay_month", "pay_year", "attn_code", "no_of_days", "PresentDays", "AbsentDays", "LeaveDays" };
    static readonly string[] LeaveSummaryFields = { "Employee_Code_Id", "NoOfDays" };
    static readonly string[] LeaveDailyFields = { "Employee_Code_Id", "Leave_FromDate", "Leave_Todate", "LeaveType", "NoOfDays", "TransactionType" };

    const string Summary = "select e.Employee_Code_Id as employee_code, e.Employee_Name as employee_name, m.MonthClosure_Month as pay_month, m.MonthClosure_Year as pay_year, " +
        "p.PresentDays, p.AbsentDays, p.LeaveDays, p.WeekOffDays, p.HolidayDays, p.WorkedHours, p.NormOTMins, p.WeekOffOTMins, p.HolidayOTMins, p.LateMins, p.EarlyMins " +
        "from TA_Tbl_PayrollSummary p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id join TA_Tbl_MonthClosure m on m.MonthClosure_Id=p.MonthClosure_Id " +
        "where p.MonthClosure_Id=@Id and find_in_set(e.Level_Id, @Nodes)";

    /// <summary>The company's month closures, newest first: MonthClosure_Id and Duration ("January 2025 (01-Jan-2025 - 31-Jan-2025)").</summary>
    public DataSet SelectPayrollDurtaion(int companyId)
    {
        return DBHelper.ExecuteDataSet("select MonthClosure_Id, concat(MonthClosure_Month, ' ', MonthClosure_Year, ' (', date_format(MonthClosure_StartDate, '%d-%b-%Y'), ' - ', " +
            "date_format(MonthClosure_EndDate, '%d-%b-%Y'), ')') as Duration from TA_Tbl_MonthClosure where OrgLevel_Id=@C order by MonthClosure_StartDate desc", "@C", companyId);
    }

    /// <summary>A month closure with its company's name (name); no row for an unknown id.</summary>
    public DataSet SelectMonthCloseDetailsByIDview(int monthClosureId)
    {
        return DBHelper.ExecuteDataSet("select m.*, o.Level_Name as name from TA_Tbl_MonthClosure m left join TA_Tbl_OrgLevel o on o.Level_Id=m.OrgLevel_Id where m.MonthClosure_Id=@Id",
            "@Id", monthClosureId);
    }

    /// <summary>The fields the export can give (D: per day, otherwise summarized), as FieldName with empty user-defined names and types.</summary>
    public DataSet GetPayrollFieldNames(string dataType, int companyId)
    {
        var ds = new DataSet();
        DataTable t = ds.Tables.Add();
        t.Columns.Add("FieldName");
        t.Columns.Add("UserDefinedFieldName");
        t.Columns.Add("FieldType");
        foreach (string f in dataType == "D" ? DailyFields : SummaryFields) t.Rows.Add(f, "", "");
        return ds;
    }

    /// <summary>The chosen fields (a comma list; names the source lacks are dropped; none left: the defaults) as quoted columns.</summary>
    public static string Columns(string fields, string[] allowed, string[] defaults)
    {
        List<string> chosen = (fields ?? "").Split(',').Select(f => f.Trim().Trim('[', ']', '`', '\'', '"', ' '))
            .Select(f => allowed.FirstOrDefault(a => string.Equals(a, f, StringComparison.OrdinalIgnoreCase))).Where(f => f != null).Distinct().ToList();
        return string.Join(", ", (chosen.Count > 0 ? chosen : defaults.ToList()).Select(f => "`" + f + "`"));
    }

    /// <summary>The payroll of the closure (summarized, or per day for "D") for the employees of the units (nodes): the chosen fields.</summary>
    public DataSet Payroll(string fields, string monthName, int year, int companyId, string nodes, string monthValue, int monthClosureId, string userGroupName,
        int levelId, string dataType)
    {
        string source = dataType == "D"
            ? "select e.Employee_Code_Id as employee_code, e.Employee_Name as employee_name, m.MonthClosure_Month as pay_month, m.MonthClosure_Year as pay_year, " +
              "date_format(d.Att_Date, '%Y-%m-%d') as Att_Date, d.Attn_Code, date_format(d.In_Time, '%H:%i:%s') as In_Time, date_format(d.Out_Time, '%H:%i:%s') as Out_Time, " +
              "d.WorkedHours, d.OTMins from TA_Tbl_PayrollDaily d join TA_Tbl_Employee e on e.Employee_Auto_Id=d.Employee_Auto_Id " +
              "join TA_Tbl_MonthClosure m on m.MonthClosure_Id=d.MonthClosure_Id where d.MonthClosure_Id=@Id and find_in_set(e.Level_Id, @Nodes)"
            : Summary;
        string[] allowed = dataType == "D" ? DailyFields : SummaryFields;
        return DBHelper.ExecuteDataSet("select " + Columns(fields, allowed, allowed) + " from (" + source + ") x order by x.employee_code" + (dataType == "D" ? ", x.Att_Date" : ""),
            "@Id", monthClosureId, "@Nodes", (nodes ?? "").Replace(" ", ""));
    }

    /// <summary>The closure's overtime per employee and type (Normal, WeekOff, Holiday; only those with minutes), ot_hours in hours.</summary>
    public DataSet PayrollByOverTime(string fields, string monthName, int year, int companyId, string nodes, string monthValue, int monthClosureId, string userGroupName, int levelId)
    {
        string source = "select s.employee_code, s.pay_month, s.pay_year, s.NormOTMins, s.WeekOffOTMins, s.HolidayOTMins, t.ot_type, " +
            "round(case t.ot_type when 'Normal' then s.NormOTMins when 'WeekOff' then s.WeekOffOTMins else s.HolidayOTMins end / 60, 2) as ot_hours " +
            "from (" + Summary + ") s join (select 'Normal' as ot_type union all select 'WeekOff' union all select 'Holiday') t " +
            "where case t.ot_type when 'Normal' then s.NormOTMins when 'WeekOff' then s.WeekOffOTMins else s.HolidayOTMins end > 0";
        return DBHelper.ExecuteDataSet("select distinct " + Columns(fields, OTFields, OTFields.Take(5).ToArray()) + " from (" + source + ") x order by 1",
            "@Id", monthClosureId, "@Nodes", (nodes ?? "").Replace(" ", ""));
    }

    /// <summary>The closure's attendance per employee and code (P, A, L, WO, H; only those with days): no_of_days.</summary>
    public DataSet PayrollByAttandance(string fields, string monthName, int year, int companyId, string nodes, string monthValue, int monthClosureId, string userGroupName, int levelId)
    {
        string days = "case t.attn_code when 'P' then s.PresentDays when 'A' then s.AbsentDays when 'L' then s.LeaveDays when 'WO' then s.WeekOffDays else s.HolidayDays end";
        string source = "select s.employee_code, s.pay_month, s.pay_year, s.PresentDays, s.AbsentDays, s.LeaveDays, t.attn_code, " + days + " as no_of_days from (" + Summary + ") s " +
            "join (select 'P' as attn_code union all select 'A' union all select 'L' union all select 'WO' union all select 'H') t where " + days + " > 0";
        return DBHelper.ExecuteDataSet("select distinct " + Columns(fields, AttendanceFields, AttendanceFields.Take(5).ToArray()) + " from (" + source + ") x order by 1",
            "@Id", monthClosureId, "@Nodes", (nodes ?? "").Replace(" ", ""));
    }

    /// <summary>The closure's leave of the company's employees: summarized (S: days per employee) or per leave (D; with the FTP flag "1" only those not uploaded yet).
    /// The second table holds every leave of the closure (Leave_Id), to mark uploaded.</summary>
    public DataSet PayrollByLeave(string fields, int monthClosureId, string userGroupName, int companyId, string summarizedOrDaily, string ftp)
    {
        string nodes = new Rpt_Common().getNodes(companyId, "0") ?? "";
        string from = " from TA_Tbl_PayrollLeave l join TA_Tbl_Employee e on e.Employee_Auto_Id=l.Employee_Auto_Id where l.MonthClosure_Id=@Id and find_in_set(e.Level_Id, @Nodes)";
        string source = summarizedOrDaily == "S"
            ? "select e.Employee_Code_Id, sum(l.NoOfDays) as NoOfDays" + from + " group by e.Employee_Code_Id"
            : "select e.Employee_Code_Id, date_format(l.Leave_FromDate, '%Y-%m-%d') as Leave_FromDate, date_format(l.Leave_Todate, '%Y-%m-%d') as Leave_Todate, l.LeaveType, " +
              "l.NoOfDays, l.TransactionType" + from + " and (@Ftp<>'1' or l.FTP_Uploaded=0)";
        string[] allowed = summarizedOrDaily == "S" ? LeaveSummaryFields : LeaveDailyFields;
        return DBHelper.ExecuteDataSet("select " + Columns(fields, allowed, allowed) + " from (" + source + ") x order by x.Employee_Code_Id; select l.Leave_Id" + from,
            "@Id", monthClosureId, "@Nodes", nodes, "@Ftp", ftp ?? "0");
    }

    /// <summary>Marks the leaves of the table's XML (its Leave_Id elements) uploaded.</summary>
    public void UpdateFlagFTPUpload(string leaveXml)
    {
        var doc = new System.Xml.XmlDocument();
        doc.LoadXml(leaveXml);
        string ids = string.Join(",", doc.GetElementsByTagName("Leave_Id").Cast<System.Xml.XmlNode>().Select(n => Convert.ToInt32(n.InnerText)));
        DBHelper.ExecuteNonQuery("update TA_Tbl_PayrollLeave set FTP_Uploaded=1 where find_in_set(Leave_Id, @Ids)", "@Ids", ids);
    }
}
