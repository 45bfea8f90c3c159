using System.Data;
using DataAccessLayer;

/// <summary>Employee types: a name and whether the type works flexible timings.</summary>
public partial class TypeEventData
{
    /// <summary>Names reach the business methods with their quotes doubled for SQL text; parameters take them plain.</summary>
    static string Plain(string name)
    {
        return (name ?? "").Trim().Replace("''", "'");
    }

    /// <summary>The types for the type list; deleted ones only for SuperAdmin.</summary>
    public DataSet SelectTypeList(string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select TypeId, TypeName, IsFlexible, Is_Deleted as IsDeleted from TA_Tbl_EmployeeType " +
            "where Is_Deleted=0 or @Group='SuperAdmin' order by TypeName", "@Group", userGroupName ?? "");
    }

    public DataSet SelectType(int typeId)
    {
        return DBHelper.ExecuteDataSet("select TypeName, IsFlexible from TA_Tbl_EmployeeType where TypeId=@Id", "@Id", typeId);
    }

    /// <summary>The live types that have the name of type typeId (other than itself): restoring it would repeat the name.</summary>
    public DataSet CheckDuplicate(string mode, int typeId)
    {
        return DBHelper.ExecuteDataSet("select d.TypeId from TA_Tbl_EmployeeType t join TA_Tbl_EmployeeType d on d.TypeName=t.TypeName and d.TypeId<>t.TypeId and d.Is_Deleted=0 " +
            "where t.TypeId=@Id", "@Id", typeId);
    }

    /// <summary>The live types with this name: any for a new one ("I"), others than typeId for a change ("U").</summary>
    public DataSet CheckDuplicate(string mode, string typeName, int typeId)
    {
        return DBHelper.ExecuteDataSet("select TypeId from TA_Tbl_EmployeeType where TypeName=@Name and Is_Deleted=0 and (@Mode='I' or TypeId<>@Id)",
            "@Name", Plain(typeName), "@Mode", mode, "@Id", typeId);
    }

    /// <summary>Adds a type ("I") or changes type typeId ("U").</summary>
    public void InsertUpdate(string mode, string typeName, string empId, int typeId, bool isFlexible)
    {
        DBHelper.ExecuteNonQuery(mode == "I"
            ? "insert into TA_Tbl_EmployeeType(TypeName, IsFlexible, Modified_By, Modified_Date) values(@Name, @Flexible, @Emp, now())"
            : "update TA_Tbl_EmployeeType set TypeName=@Name, IsFlexible=@Flexible, Modified_By=@Emp, Modified_Date=now() where TypeId=@Id",
            "@Name", Plain(typeName), "@Flexible", isFlexible, "@Emp", empId, "@Id", typeId);
    }

    /// <summary>Marks the comma separated types deleted.</summary>
    public void DeleteType(string typeIds, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_EmployeeType set Is_Deleted=1, Modified_By=@Emp, Modified_Date=now() where find_in_set(TypeId, @Ids)", "@Ids", typeIds.Replace(" ", ""), "@Emp", empId);
    }

    public void RestoreType(string typeIds, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_EmployeeType set Is_Deleted=0, Modified_By=@Emp, Modified_Date=now() where find_in_set(TypeId, @Ids)", "@Ids", typeIds.Replace(" ", ""), "@Emp", empId);
    }

    /// <summary>Removes the comma separated types.</summary>
    public void DeletePermanentType(string typeIds, int empId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_EmployeeType where find_in_set(TypeId, @Ids)", "@Ids", typeIds.Replace(" ", ""));
    }
}
