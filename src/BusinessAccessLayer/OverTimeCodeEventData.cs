using System;
using System.Data;
using DataAccessLayer;

/// <summary>Overtime types: a company's name for overtime on a working day, weekly off or holiday (TA_Tbl_OverTimeType).</summary>
public partial class OverTimeCodeEventData
{
    /// <summary>The types for the list, with the company name; deleted ones only for SuperAdmin.</summary>
    public DataSet SelectOtType(string userGroupName)
    {
        return DBHelper.ExecuteDataSet(
            "select o.OtTypeID, o.OtType, o.OtValue, o.CompanyID, c.Level_Name as CompanyName, o.IsDeleted " +
            "from TA_Tbl_OverTimeType o left join TA_Tbl_OrgLevel c on c.Level_Id=o.CompanyID " +
            "where o.IsDeleted=0 or @Group='SuperAdmin' order by c.Level_Name, o.OtType", "@Group", userGroupName ?? "");
    }

    /// <summary>One type by id; deleted = "No" leaves a deleted one out.</summary>
    public DataSet SelectOtTypeByID(int id, string deleted, string userGroupName, string levelRights, short parentLevelId)
    {
        return DBHelper.ExecuteDataSet("select OtTypeID, OtType, OtValue, CompanyID, IsDeleted from TA_Tbl_OverTimeType " +
            "where OtTypeID=@Id and (@Deleted<>'No' or IsDeleted=0)", "@Id", id, "@Deleted", deleted ?? "");
    }

    /// <summary>RecCount: how many other live types of the company have this name ("I": a new one, "U": record id).</summary>
    public DataSet CheckOtType(string otType, string otValue, int companyId, int id, string mode)
    {
        return DBHelper.ExecuteDataSet(
            "select count(*) as RecCount from TA_Tbl_OverTimeType where IsDeleted=0 and OtType=@Type and CompanyID=@Company and (@Mode='I' or OtTypeID<>@Id)",
            "@Type", (otType ?? "").Trim().Replace("''", "'"), "@Company", companyId, "@Mode", mode ?? "", "@Id", id);
    }

    public void InsertOtType(string otType, string otValue, int companyId, int empId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_OverTimeType(OtType, OtValue, CompanyID, Modified_By, Modified_Date) values(@Type, @Value, @Company, @Emp, now())",
            "@Type", (otType ?? "").Trim().Replace("''", "'"), "@Value", otValue, "@Company", companyId, "@Emp", empId);
    }

    public void UpdateOtType(int id, string otType, string otValue, int companyId, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_OverTimeType set OtType=@Type, OtValue=@Value, CompanyID=@Company, Modified_By=@Emp, Modified_Date=now() where OtTypeID=@Id",
            "@Id", id, "@Type", (otType ?? "").Trim().Replace("''", "'"), "@Value", otValue, "@Company", companyId, "@Emp", empId);
    }

    public void DeleteOtType(int id, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_OverTimeType set IsDeleted=1, Modified_By=@Emp, Modified_Date=now() where OtTypeID=@Id", "@Id", id, "@Emp", empId);
    }

    public void RestoreOtType(int id, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_OverTimeType set IsDeleted=0, Modified_By=@Emp, Modified_Date=now() where OtTypeID=@Id", "@Id", id, "@Emp", empId);
    }

    public void PremanentDeleteOtType(int id, int empId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_OverTimeType where OtTypeID=@Id", "@Id", id);
    }
}
