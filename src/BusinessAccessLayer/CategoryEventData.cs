using System.Data;
using DataAccessLayer;

/// <summary>Employee categories: a name, flexible timings and the minimum working hours.</summary>
public partial class CategoryEventData
{
    /// <summary>Names reach the business methods with their quotes doubled for SQL text; parameters take them plain.</summary>
    static string Plain(string name)
    {
        return (name ?? "").Trim().Replace("''", "'");
    }

    /// <summary>The categories for the category list; deleted ones only for SuperAdmin.</summary>
    public DataSet SelectCategoryList(string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select CategoryId, CategoryName, IsFlexible, Is_Deleted as IsDeleted from TA_Tbl_EmployeeCategory " +
            "where Is_Deleted=0 or @Group='SuperAdmin' order by CategoryName", "@Group", userGroupName ?? "");
    }

    public DataSet SelectCategory(int categoryId)
    {
        return DBHelper.ExecuteDataSet("select CategoryName, IsFlexible, MonToSat_WorkHrs, Sat_WorkHrs, WeekDay_WorkHrs, ARMIS_WorkHrs from TA_Tbl_EmployeeCategory where CategoryId=@Id",
            "@Id", categoryId);
    }

    /// <summary>The live categories that have the name of category categoryId (other than itself): restoring it would repeat the name.</summary>
    public DataSet CheckDuplicate(string mode, int categoryId)
    {
        return DBHelper.ExecuteDataSet("select d.CategoryId from TA_Tbl_EmployeeCategory c join TA_Tbl_EmployeeCategory d on d.CategoryName=c.CategoryName " +
            "and d.CategoryId<>c.CategoryId and d.Is_Deleted=0 where c.CategoryId=@Id", "@Id", categoryId);
    }

    /// <summary>The live categories with this name: any for a new one ("I"), others than categoryId for a change ("U").</summary>
    public DataSet CheckDuplicate(string mode, string categoryName, int categoryId)
    {
        return DBHelper.ExecuteDataSet("select CategoryId from TA_Tbl_EmployeeCategory where CategoryName=@Name and Is_Deleted=0 and (@Mode='I' or CategoryId<>@Id)",
            "@Name", Plain(categoryName), "@Mode", mode, "@Id", categoryId);
    }

    /// <summary>Adds a category ("I") or changes category categoryId ("U"), with its weekly, Saturday, daily and statutory weekly hours.</summary>
    public void InsertUpdate_Angler(string mode, string categoryName, string empId, int categoryId, bool isFlexible,
        decimal monToSatWorkHrs, decimal satWorkHrs, decimal weekDayWorkHrs, decimal armisWorkHrs)
    {
        DBHelper.ExecuteNonQuery(mode == "I"
            ? "insert into TA_Tbl_EmployeeCategory(CategoryName, IsFlexible, MonToSat_WorkHrs, Sat_WorkHrs, WeekDay_WorkHrs, ARMIS_WorkHrs, Modified_By, Modified_Date) " +
              "values(@Name, @Flexible, @MonSat, @Sat, @WeekDay, @Armis, @Emp, now())"
            : "update TA_Tbl_EmployeeCategory set CategoryName=@Name, IsFlexible=@Flexible, MonToSat_WorkHrs=@MonSat, Sat_WorkHrs=@Sat, WeekDay_WorkHrs=@WeekDay, " +
              "ARMIS_WorkHrs=@Armis, Modified_By=@Emp, Modified_Date=now() where CategoryId=@Id",
            "@Name", Plain(categoryName), "@Flexible", isFlexible, "@MonSat", monToSatWorkHrs, "@Sat", satWorkHrs, "@WeekDay", weekDayWorkHrs,
            "@Armis", armisWorkHrs, "@Emp", empId, "@Id", categoryId);
    }

    /// <summary>Marks the comma separated categories deleted.</summary>
    public void DeleteCategory(string categoryIds, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_EmployeeCategory set Is_Deleted=1, Modified_By=@Emp, Modified_Date=now() where find_in_set(CategoryId, @Ids)", "@Ids", categoryIds.Replace(" ", ""), "@Emp", empId);
    }

    public void RestoreCategory(string categoryIds, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_EmployeeCategory set Is_Deleted=0, Modified_By=@Emp, Modified_Date=now() where find_in_set(CategoryId, @Ids)", "@Ids", categoryIds.Replace(" ", ""), "@Emp", empId);
    }

    /// <summary>Removes the comma separated categories.</summary>
    public void DeletePermanentCategory(string categoryIds, int empId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_EmployeeCategory where find_in_set(CategoryId, @Ids)", "@Ids", categoryIds.Replace(" ", ""));
    }
}
