using System.Data;
using DataAccessLayer;

// What the manual time entry pages ask of the entrance, punch type and employee classes.
public partial class EntranceEventData
{
    /// <summary>The live entrances (Entrance_Id, Entrance_Name) by name.</summary>
    public DataSet SelectEntranceDetailsForManualTimeEntry()
    {
        return DBHelper.ExecuteDataSet("select Entrance_Id, Entrance_Name from TA_Tbl_Entrance where IsDeleted=0 order by Entrance_Name");
    }
}

public partial class PunchTypesEventdata
{
    /// <summary>The terminal's live punch types (PunchType_Id, PunchType, PunchType_Value) whose name starts with the direction's letter ("I": in, "O": out); all of them when none does.</summary>
    public DataSet Select_PunchTypeDetailsByTerminalId(int terminalId, string direction)
    {
        return DBHelper.ExecuteDataSet("select PunchType_Id, PunchType, `Value` as PunchType_Value from TA_Tbl_PunchTypes p where Terminal_Id=@T and IsDeleted=0 and (PunchType like concat(@D,'%') " +
            "or not exists(select 1 from TA_Tbl_PunchTypes q where q.Terminal_Id=@T and q.IsDeleted=0 and q.PunchType like concat(@D,'%'))) order by PunchType", "@T", terminalId, "@D", direction ?? "");
    }
}

public partial class EmployeeEventData
{
    /// <summary>The date of joining (DateOfJoining, yyyy-MM-dd) of the employee with this code; the other arguments don't narrow it.</summary>
    public DataSet GetEmployeeDateOfJoining(string employeeCode, string fromDate, string toDate, string mode)
    {
        return DBHelper.ExecuteDataSet("select date_format(Date_Of_Joining,'%Y-%m-%d') as DateOfJoining from TA_Tbl_Employee where Employee_Code_Id=@Code", "@Code", employeeCode ?? "");
    }
}
