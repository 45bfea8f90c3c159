using System.Data;
using DataAccessLayer;

/// <summary>The month's attendance typed per employee (TA_Tbl_AttendanceEntry).</summary>
public class AttendanceEntry
{
    /// <summary>Mode "Select": the live employees matching the filters (card, name part, code; category, type, designation: 0 any; gender "All"/"": any) with their
    /// typed days of the month (Employee_Auto_Id, Employee_Code_Id, Employee_Name, SwipeCardNo, PresentDays, OD, EL, CL, SL, LOP, OtherDays; 0 when none typed).
    /// Mode "Update": saves the present and other days of employee id for the month and answers one row "0".</summary>
    public DataSet GetAttendanceReport(string swipeCard, string employeeName, string employeeId, int category, int type, int designation, string gender, int month, int year,
        string userGroupName, string gradeLevel, short parentLevelId, string id, decimal presentDays, decimal otherDays, string mode)
    {
        if (mode == "Update")
            return DBHelper.ExecuteDataSet("insert into TA_Tbl_AttendanceEntry(Employee_Auto_Id, `Year`, `Month`, PresentDays, OtherDays) values(@Id, @Y, @M, @P, @O) " +
                "on duplicate key update PresentDays=@P, OtherDays=@O; select 0 as Result", "@Id", int.Parse(id), "@Y", year, "@M", month, "@P", presentDays, "@O", otherDays);
        return DBHelper.ExecuteDataSet(
            "select e.Employee_Auto_Id, e.Employee_Code_Id, e.Employee_Name, ifnull(e.SwipeCardNo,'') as SwipeCardNo, ifnull(a.PresentDays,0) as PresentDays, ifnull(a.OD,0) as OD, " +
            "ifnull(a.EL,0) as EL, ifnull(a.CL,0) as CL, ifnull(a.SL,0) as SL, ifnull(a.LOP,0) as LOP, ifnull(a.OtherDays,0) as OtherDays " +
            "from TA_Tbl_Employee e left join TA_Tbl_AttendanceEntry a on a.Employee_Auto_Id=e.Employee_Auto_Id and a.`Year`=@Y and a.`Month`=@M " +
            "where e.Is_Deleted=0 and e.Is_Active=1 and (@Card='' or e.SwipeCardNo like concat('%', @Card, '%')) and e.Employee_Name like concat('%', @Name, '%') " +
            "and (@Code='' or e.Employee_Code_Id=@Code) and (@Category<=0 or e.Category_Id=@Category) and (@Type<=0 or e.Type_Id=@Type) " +
            "and (@Designation<=0 or e.Title_Id=@Designation) and (@Gender in ('', 'All') or e.Gender=@Gender) order by e.Employee_Name",
            "@Y", year, "@M", month, "@Card", swipeCard ?? "", "@Name", employeeName ?? "", "@Code", employeeId ?? "", "@Category", category, "@Type", type,
            "@Designation", designation, "@Gender", gender ?? "");
    }
}
