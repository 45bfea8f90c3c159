using System;
using System.Data;
using DataAccessLayer;

/// <summary>Attendance codes: a company's code for Absent, Present or Leave (TA_Tbl_AttandanceCode).</summary>
public partial class AttandanceCodeEventData
{
    /// <summary>The codes for the list, with the company name; deleted ones only for SuperAdmin.</summary>
    public DataSet SelectAttandance(string userGroupName)
    {
        return DBHelper.ExecuteDataSet(
            "select a.AttandanceID, a.AttandanceCode, a.AttandanceValue, a.CompanyID, c.Level_Name as CompanyName, a.IsDeleted " +
            "from TA_Tbl_AttandanceCode a left join TA_Tbl_OrgLevel c on c.Level_Id=a.CompanyID " +
            "where a.IsDeleted=0 or @Group='SuperAdmin' order by c.Level_Name, a.AttandanceCode", "@Group", userGroupName ?? "");
    }

    /// <summary>One code by id; deleted = "No" leaves a deleted one out.</summary>
    public DataSet SelectAttandanceByID(int id, string deleted, string userGroupName, string levelRights, short parentLevelId)
    {
        return DBHelper.ExecuteDataSet("select AttandanceID, AttandanceCode, AttandanceValue, CompanyID, IsDeleted from TA_Tbl_AttandanceCode " +
            "where AttandanceID=@Id and (@Deleted<>'No' or IsDeleted=0)", "@Id", id, "@Deleted", deleted ?? "");
    }

    /// <summary>RecCount: how many other live codes of the company have this code ("I": a new one, "U": record id). An empty code or company 0 stands for the record's own, as when it is restored.</summary>
    public DataSet CheckAttandance(int id, string code, string value, int companyId, string flag)
    {
        return DBHelper.ExecuteDataSet(
            "select count(*) as RecCount from TA_Tbl_AttandanceCode a left join TA_Tbl_AttandanceCode r on r.AttandanceID=@Id " +
            "where a.IsDeleted=0 and (@Flag='I' or a.AttandanceID<>@Id) " +
            "and a.AttandanceCode=if(@Code='', r.AttandanceCode, @Code) and a.CompanyID=if(@Company=0, r.CompanyID, @Company)",
            "@Id", id, "@Code", (code ?? "").Trim().Replace("''", "'"), "@Company", companyId, "@Flag", flag ?? "");
    }

    public void UpdateAttandance(int id, string code, string value, int companyId, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_AttandanceCode set AttandanceCode=@Code, AttandanceValue=@Value, CompanyID=@Company, Modified_By=@Emp, Modified_Date=now() where AttandanceID=@Id",
            "@Id", id, "@Code", (code ?? "").Trim().Replace("''", "'"), "@Value", value, "@Company", companyId, "@Emp", empId);
    }

    /// <summary>Marks the comma separated codes deleted.</summary>
    public void DeleteAttandance(string ids, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_AttandanceCode set IsDeleted=1, Modified_By=@Emp, Modified_Date=now() where find_in_set(AttandanceID, @Ids)", "@Ids", (ids ?? "").Replace(" ", ""), "@Emp", empId);
    }

    public void RestoreAttandance(int id, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_AttandanceCode set IsDeleted=0, Modified_By=@Emp, Modified_Date=now() where AttandanceID=@Id", "@Id", id, "@Emp", empId);
    }

    /// <summary>Removes the comma separated codes.</summary>
    public void PremanentDeleteAttandance(string ids, int empId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_AttandanceCode where find_in_set(AttandanceID, @Ids)", "@Ids", (ids ?? "").Replace(" ", ""));
    }
}
