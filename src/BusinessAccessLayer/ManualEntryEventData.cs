using System.Data;
using DataAccessLayer;

/// <summary>Manual time entries.</summary>
public partial class ManualEntryEventData
{
    /// <summary>The live employee with this code that the user may see (Employee_Id, Employee Name): in the units of the list (comma separated, "": any)
    /// and under the unit given (0: any); a group of individual users sees only the user. The grade and the calling page (isFrom) don't narrow it.</summary>
    public DataSet SelectEmpName(int empAutoId, string employeeCode, string userGroupName, string gradeLevel, string levels, int parentLevelId, string isFrom)
    {
        return DBHelper.ExecuteDataSet(
            "with recursive u as (select Level_Id, 0 as Depth from TA_Tbl_OrgLevel where Level_Id=@Parent union all " +
            "select o.Level_Id, u.Depth+1 from TA_Tbl_OrgLevel o join u on o.Parent_Id=u.Level_Id where u.Depth<50) " +
            "select e.Employee_Auto_Id as Employee_Id, e.Employee_Name as `Employee Name`, e.Employee_Code_Id, e.CompOff_Eligible from TA_Tbl_Employee e " +
            "where e.Employee_Code_Id=@Code and e.Is_Deleted=0 and (@Levels='' or find_in_set(e.Level_Id, @Levels)) and (@Parent<=0 or e.Level_Id in (select Level_Id from u)) " +
            "and (ifnull((select IndividualUsers from TA_Tbl_UserGroup where GroupName=@Group limit 1),0)<>1 or e.Employee_Auto_Id=@Self)",
            "@Code", (employeeCode ?? "").Trim(), "@Levels", (levels ?? "").Replace(" ", ""), "@Parent", parentLevelId, "@Group", userGroupName ?? "", "@Self", empAutoId);
    }
}
