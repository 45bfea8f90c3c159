using System;
using System.Data;
using System.IO;
using System.Linq;
using DataAccessLayer;

/// <summary>Which employees work flexible timings (TA_Tbl_Employee.Is_Flexible).</summary>
public partial class FlexiEventData
{
    /// <summary>The live employees of the units (a comma list; empty: none) that match the filters (empAutoID, Employee_Name, Employee_Code_Id, Designation,
    /// LevelName, FlexibleHours 'True'/'False'): code and name (parts), category and type (0: any), joined within the dates (empty: open); flexiFlag: their
    /// flexible timings (1 on, 0 off, 3 any); isFlexible: their category or type works flexible timings (1), neither does (2), any (0). A group of
    /// individual users sees only the user.</summary>
    public DataSet SelectEmployees(string fromDate, string toDate, string employeeCode, string employeeName, string levelIds, int categoryId, int typeId,
        int flexiFlag, string userGroupName, short parentLevelId, int isFlexible, int empAutoId)
    {
        return DBHelper.ExecuteDataSet(
            "select e.Employee_Auto_Id as empAutoID, concat_ws(' ', e.Employee_Name, nullif(e.Employee_MiddleName,''), nullif(e.Employee_LastName,'')) as Employee_Name, " +
            "e.Employee_Code_Id, t.TitleName as Designation, o.Level_Name as LevelName, if(e.Is_Flexible=1,'True','False') as FlexibleHours " +
            "from TA_Tbl_Employee e left join TA_Tbl_Title t on t.TitleId=e.Title_Id left join TA_Tbl_OrgLevel o on o.Level_Id=e.Level_Id " +
            "left join TA_Tbl_EmployeeCategory c on c.CategoryId=e.Category_Id left join TA_Tbl_EmployeeType ty on ty.TypeId=e.Type_Id " +
            "where e.Is_Deleted=0 and find_in_set(e.Level_Id, @Levels) and e.Employee_Code_Id like concat('%',@Code,'%') " +
            "and concat_ws(' ', e.Employee_Name, e.Employee_MiddleName, e.Employee_LastName) like concat('%',@Name,'%') " +
            "and (@Category<=0 or e.Category_Id=@Category) and (@Type<=0 or e.Type_Id=@Type) " +
            "and (@From='' or e.Date_Of_Joining>=@From) and (@To='' or e.Date_Of_Joining<=@To) and (@Flag=3 or e.Is_Flexible=@Flag) " +
            "and (@Eligible=0 or (ifnull(c.IsFlexible,0)=1 or ifnull(ty.IsFlexible,0)=1)=(@Eligible=1)) " +
            "and (ifnull((select IndividualUsers from TA_Tbl_UserGroup where GroupName=@Group limit 1),0)<>1 or e.Employee_Auto_Id=@Self) order by Employee_Name",
            "@Levels", (levelIds ?? "").Replace(" ", ""), "@Code", (employeeCode ?? "").Trim(), "@Name", (employeeName ?? "").Trim().Replace("''", "'"),
            "@Category", categoryId, "@Type", typeId, "@From", fromDate ?? "", "@To", toDate ?? "", "@Flag", flexiFlag, "@Eligible", isFlexible,
            "@Group", userGroupName ?? "", "@Self", empAutoId);
    }

    /// <summary>Sets whether the employee works flexible timings (1) or not (0).</summary>
    public void UpdateFlexi(int empAutoId, int flag)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Employee set Is_Flexible=@Flag, Modified_Date=now() where Employee_Auto_Id=@Id", "@Flag", flag, "@Id", empAutoId);
    }

    /// <summary>Sets the flag for every employee (empAutoID) of a table's XML.</summary>
    public void UpdateFlexi_All(int flag, string xml)
    {
        var ds = new DataSet();
        ds.ReadXml(new StringReader(xml));
        string ids = ds.Tables.Count == 0 ? "" : string.Join(",", ds.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["empAutoID"])));
        DBHelper.ExecuteNonQuery("update TA_Tbl_Employee set Is_Flexible=@Flag, Modified_Date=now() where find_in_set(Employee_Auto_Id, @Ids)", "@Flag", flag, "@Ids", ids);
    }
}
