using System.Data;
using DataAccessLayer;

/// <summary>The leave reports' data: leave applications of the reports' employees, by how they were intimated, and the leave analysis notes.</summary>
public partial class GetReports
{
    /// <summary>How a leave was intimated: Planned (applied before its first day), WI (unplanned, applied on its first day), WOI (unplanned, applied after it).</summary>
    public static string LeaveIntimation(System.DateTime applied, System.DateTime from)
    {
        return applied.Date < from.Date ? "Planned" : applied.Date == from.Date ? "WI" : "WOI";
    }

    /// <summary>The SQL form of LeaveIntimation for an application a.</summary>
    const string Intimation = "case when a.Application_Date<a.From_Date then 'Planned' when a.Application_Date=a.From_Date then 'WI' else 'WOI' end";

    /// <summary>The applications (not deleted) of the reports' employees whose period meets @From–@To.</summary>
    static readonly string RptLeaves = RptEmployees.Replace("where e.Is_Deleted=0", "join TA_Tbl_LeaveApplication a on a.Employee_Auto_Id=e.Employee_Auto_Id and a.Is_Deleted=0 " +
        "left join TA_Tbl_LeaveType lt on lt.LeaveType_Id=a.LeaveType_Id where e.Is_Deleted=0") + "and a.To_Date>=@From and a.From_Date<=@To ";

    /// <summary>Each employee's leaves (not rejected or cancelled) of the kinds chosen (Planned, WI, WOI; none chosen: none) in the period: the days of each kind and the leaves
    /// ("dd/MM/yyyy type", or "dd/MM/yyyy To dd/MM/yyyy type"); PermiDate and AbsentDate stay empty.</summary>
    public DataSet SelectLeaveAnalysis(string dtFrom, string dtTo, string empId, string employeeName, string level, string userGroupName, string gradeLevel, string planned, string withIntimation, string withoutIntimation, long empAutoId)
    {
        System.DateTime? from = RptDate(dtFrom), to = RptDate(dtTo);
        if (from == null && to == null) return NoRows();
        string kinds = string.Join(",", new[] { planned, withIntimation, withoutIntimation }).Trim(',');
        string type = "left(case a.Type_Of_Leave when 'Leave' then ifnull(lt.LeaveType,'') else a.Type_Of_Leave end, 9)";
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, " +
            "sum(if(" + Intimation + "='Planned', a.No_Of_Days, 0)) * 1e0 as Planned, sum(if(" + Intimation + "='WI', a.No_Of_Days, 0)) * 1e0 as WI, " +
            "sum(if(" + Intimation + "='WOI', a.No_Of_Days, 0)) * 1e0 as WOI, group_concat(if(a.From_Date=a.To_Date, concat(date_format(a.From_Date,'%d/%m/%Y'),' ', " + type + "), " +
            "concat(date_format(a.From_Date,'%d/%m/%Y'),' To ',date_format(a.To_Date,'%d/%m/%Y'),' ', " + type + ")) order by a.From_Date separator ',') as LeaveDate, " +
            "cast(null as char) as PermiDate, cast(null as char) as AbsentDate " + RptLeaves +
            "and a.Leave_Status not in ('Rejected','Cancelled','Canceled') and find_in_set(" + Intimation + ", @Kinds) group by e.Employee_Auto_Id order by Employee_Name",
            RptArgs(empId, employeeName, level, 0, userGroupName, 0, 0, "", 0, "", empAutoId, "@From", from ?? to, "@To", to ?? from, "@Kinds", kinds));
    }

    /// <summary>The applications in the period of the leave type (All; a type id; Restricted Holiday, Comp Off, ESI, LOP) and statuses ("A,B" or "A','B"; empty: any),
    /// unplanned ones only when unplanned &lt;&gt; 0; Table1: the months of the period.</summary>
    public DataSet SelectLeave_Angler(string dtFrom, string dtTo, string empId, int shft, string employeeName, string level, string leaveType, string status, int category, int type, string userGroupName, string gradeLevel, string swipeCard, long empAutoId, int unplanned, short parentLevelId, int designation, string gender)
    {
        System.DateTime? from = RptDate(dtFrom), to = RptDate(dtTo);
        if (from == null && to == null) return NoRows(2);
        int typeId;
        string kind = string.IsNullOrEmpty(leaveType) || leaveType == "All" || leaveType == "0" ? "" : leaveType;
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, " +
            "case a.Type_Of_Leave when 'Leave' then ifnull(lt.LeaveType,'') else a.Type_Of_Leave end as LeaveType, a.Application_Date as ApplicationDate, a.From_Date as FromDate, " +
            "a.To_Date as ToDate, a.No_Of_Days * 1e0 as NoOfDays, a.Leave_Status as Status, " + Intimation + " as Intimation, a.Reason " + RptLeaves +
            "and (@Kind='' or (@TypeId>0 and a.Type_Of_Leave='Leave' and a.LeaveType_Id=@TypeId) or (@TypeId=0 and a.Type_Of_Leave=@Kind)) " +
            "and (@Status='' or find_in_set(a.Leave_Status, @Status)) and (@Unplanned=0 or a.Application_Date>=a.From_Date) order by Employee_Name, a.From_Date; " +
            "select distinct date_format(d, '%M %Y') as MonthName from (select @From + interval n month as d from (select 0 n union select 1 union select 2 union select 3 union select 4 " +
            "union select 5 union select 6 union select 7 union select 8 union select 9 union select 10 union select 11) m) x where d<=@To",
            RptArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, "@From", from ?? to, "@To", to ?? from,
                "@Kind", kind, "@TypeId", int.TryParse(kind, out typeId) ? typeId : 0, "@Status", (status ?? "").Replace("'", "").Replace(" ", ""), "@Unplanned", unplanned));
    }

    /// <summary>The leave analysis notes (not deleted) of the month of the date (Notes_Id, Notes_Date as yyyy-MM-dd, Notes).</summary>
    public DataTable SelectLeaveAnalysisNotes_Angler(string date)
    {
        System.DateTime? day = RptDate(date);
        if (day == null) return NoRows().Tables[0];
        return DBHelper.ExecuteDataTable("select Notes_Id, date_format(Notes_Date,'%Y-%m-%d') as Notes_Date, Notes from TA_Tbl_LeaveAnalysisNotes where Is_Deleted=0 " +
            "and year(Notes_Date)=year(@Day) and month(Notes_Date)=month(@Day) order by Notes_Date, Notes_Id", "@Day", day);
    }

    /// <summary>Keeps a note (its quotes doubled by the page) on a day (today when not a date).</summary>
    public void InsertLeaveAnalysisNotes_Angler(string remarks, string date, string empAutoId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_LeaveAnalysisNotes(Notes_Date, Notes, Created_By) values(@Day, @Notes, @By)",
            "@Day", RptDate(date) ?? System.DateTime.Today, "@Notes", (remarks ?? "").Replace("''", "'"), "@By", System.Convert.ToInt32("0" + empAutoId));
    }

    /// <summary>Deletes (mode D) a note, or changes its text.</summary>
    public void UpdateLeaveAnalysisNotes_Angler(string mode, int notesId, string remarks, string empAutoId, string date)
    {
        DBHelper.ExecuteNonQuery(mode == "D" ? "update TA_Tbl_LeaveAnalysisNotes set Is_Deleted=1 where Notes_Id=@Id" : "update TA_Tbl_LeaveAnalysisNotes set Notes=@Notes where Notes_Id=@Id",
            "@Id", notesId, "@Notes", (remarks ?? "").Replace("''", "'"));
    }
}
