using System.Data;
using DataAccessLayer;

/// <summary>The manual time entry export.</summary>
public partial class GetReports
{
    /// <summary>The manual (type "Manual"), on-duty ("OnDuty") or both ("Both") entries of the employees asked for (name contains, code, dates yyyy-MM-dd, units; "": any;
    /// status All, Deleted or the entry's status), in exactly 15 columns: Employee Id, Employee Name, Company, Date, In Date, In Time, In Punch Type, Out Date, Out Time,
    /// Out Punch Type, Entrance, Reason, Status, Remarks, Entry Type.</summary>
    public DataSet SelectManualTimeEntryExport(int empAutoId, string employeeName, string employeeId, string from, string to, string levels, int pageNo, int pageSize,
        string userGroupName, string pageNotSelected, string status, string sort, short parentLevelId, int designation, string type)
    {
        return DBHelper.ExecuteDataSet(
            "select e.Employee_Code_Id as `Employee Id`, e.Employee_Name as `Employee Name`, ifnull(l.Level_Name,'') as Company, date_format(m.ManualTimeEntry_Date,'%d-%b-%Y') as `Date`, " +
            "ifnull(date_format(m.ManualTimeEntry_InDate,'%d-%b-%Y'),'') as `In Date`, m.ManualTimeEntry_InTime as `In Time`, m.ManualTimeEntry_InPunchType as `In Punch Type`, " +
            "ifnull(date_format(m.ManualTimeEntry_OutDate,'%d-%b-%Y'),'') as `Out Date`, m.ManualTimeEntry_OutTime as `Out Time`, m.ManualTimeEntry_OutPunchType as `Out Punch Type`, " +
            "ifnull(n.Entrance_Name,'') as Entrance, m.ManualTimeEntry_Reason as Reason, if(m.IsDeleted=1,'Deleted',m.ManualTimeEntry_Status) as Status, " +
            "ifnull(m.ManualTimeEntry_Remarks,'') as Remarks, if(m.IsOnDuty=1,'On Duty','Manual') as `Entry Type` " +
            "from TA_Tbl_ManualTimeEntry m join TA_Tbl_Employee e on e.Employee_Auto_Id=m.Employee_Auto_Id left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id " +
            "left join TA_Tbl_Entrance n on n.Entrance_Id=m.Entrance_Id " +
            "where (@Name='' or e.Employee_Name like concat('%', @Name, '%')) and (@Code='' or e.Employee_Code_Id=@Code) " +
            "and (@From='' or m.ManualTimeEntry_Date>=@From) and (@To='' or m.ManualTimeEntry_Date<=@To) and (@Levels='' or find_in_set(e.Level_Id, @Levels)) " +
            "and (@Status='All' or (@Status='Deleted' and m.IsDeleted=1) or (m.IsDeleted=0 and m.ManualTimeEntry_Status=@Status)) " +
            "and (@Type='Both' or m.IsOnDuty=(@Type='OnDuty')) " +
            "and (ifnull((select IndividualUsers from TA_Tbl_UserGroup where GroupName=@G limit 1),0)<>1 or e.Employee_Auto_Id=@Self) " +
            "order by e.Employee_Name, m.ManualTimeEntry_Date",
            "@Name", (employeeName ?? "").Replace("''", "'"), "@Code", employeeId ?? "", "@From", from ?? "", "@To", to ?? "", "@Levels", (levels ?? "").Replace(" ", ""),
            "@Status", status ?? "All", "@Type", type ?? "Both", "@G", userGroupName ?? "", "@Self", empAutoId);
    }
}
