using System;
using System.Data;
using DataAccessLayer;

/// <summary>Titles (designations) of a company, with their grade and leave policy; the grades a title may take.</summary>
public partial class cls_Master_Title
{
    /// <summary>Names reach the business methods with their quotes doubled for SQL text; parameters take them plain.</summary>
    static string Plain(string name)
    {
        return (name ?? "").Trim().Replace("''", "'");
    }

    /// <summary>How many employees hold the title: while any do, it may not be deleted.</summary>
    public int CountTitle(int titleId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Employee where Title_Id=@Id", "@Id", titleId));
    }

    /// <summary>A title with its company (Name), grade and policy names; a deleted one too, so that it can be restored.</summary>
    public DataSet SelectTitleFirstDetailsById(int titleId, string userGroupName)
    {
        return DBHelper.ExecuteDataSet(
            "select o.Level_Name as Name, t.TitleName, t.TitleDescription, g.Grade_Name, p.PolicyName, t.Is_Deleted as IsDeleted " +
            "from TA_Tbl_Title t left join TA_Tbl_OrgLevel o on o.Level_Id=t.CompanyId left join TA_Tbl_Grade g on g.Grade_ID=t.Grade_Id " +
            "left join TA_Tbl_LeavePolicy p on p.Policy_Id=t.Policy_Id where t.TitleId=@Id", "@Id", titleId);
    }

    /// <summary>Marks the comma separated titles deleted.</summary>
    public void DeleteTitles(string titleIds, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Title set Is_Deleted=1, Modified_By=@Emp, Modified_Date=now() where find_in_set(TitleId, @Ids)", "@Ids", titleIds.Replace(" ", ""), "@Emp", empId);
    }

    public void RestoreTitles(string titleIds, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Title set Is_Deleted=0, Modified_By=@Emp, Modified_Date=now() where find_in_set(TitleId, @Ids)", "@Ids", titleIds.Replace(" ", ""), "@Emp", empId);
    }

    /// <summary>Removes the comma separated titles.</summary>
    public void PermanentDeleteTitles(string titleIds, int empId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_Title where find_in_set(TitleId, @Ids)", "@Ids", titleIds.Replace(" ", ""));
    }

    /// <summary>How many live titles of the same company have this title's name: restoring it would repeat the name.</summary>
    public int CheckTitleName_Update(int titleId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar(
            "select count(*) from TA_Tbl_Title t join TA_Tbl_Title d on d.TitleName=t.TitleName and d.CompanyId=t.CompanyId and d.TitleId<>t.TitleId and d.Is_Deleted=0 where t.TitleId=@Id",
            "@Id", titleId));
    }

    /// <summary>How many live titles of the company have this name.</summary>
    public int CheckTilteName_Insert(string titleName, int companyId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Title where TitleName=@Name and CompanyId=@Company and Is_Deleted=0",
            "@Name", Plain(titleName), "@Company", companyId));
    }

    public void InsertTitleFirstDetails(string titleName, string titleDescription, int companyId, int policyId, int gradeId, int empId)
    {
        DBHelper.ExecuteNonQuery(
            "insert into TA_Tbl_Title(TitleName, TitleDescription, CompanyId, Policy_Id, Grade_Id, Modified_By, Modified_Date) values(@Name, @Desc, @Company, @Policy, @Grade, @Emp, now())",
            "@Name", Plain(titleName), "@Desc", Plain(titleDescription), "@Company", companyId, "@Policy", policyId, "@Grade", gradeId, "@Emp", empId);
    }

    /// <summary>Without the grade master (not licensed) every title takes the standard grade: makes sure it exists.</summary>
    public void CheckGradeNamesStandard()
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_Grade(Grade_Name, Grade_Level) select 'Standard', 1 from dual " +
            "where not exists(select 1 from TA_Tbl_Grade where Grade_Name='Standard' and Is_Deleted=0)");
    }

    /// <summary>The standard grade (Grade_Id, Grade_Name), with an extra condition when one is given.</summary>
    public DataSet SelectGradesStandard(string strWhere)
    {
        return DBHelper.ExecuteDataSet("select Grade_ID as Grade_Id, Grade_Name from TA_Tbl_Grade where Grade_Name='Standard' and Is_Deleted=0" +
            (string.IsNullOrEmpty(strWhere) ? "" : " and " + strWhere) + " order by Grade_ID limit 1");
    }

    /// <summary>The live grades (Grade_Id, Grade_Name) by level, with an extra condition when one is given.</summary>
    public DataSet SelectGrades(string strWhere)
    {
        return DBHelper.ExecuteDataSet("select Grade_ID as Grade_Id, Grade_Name from TA_Tbl_Grade where Is_Deleted=0" +
            (string.IsNullOrEmpty(strWhere) ? "" : " and " + strWhere) + " order by Grade_Level, Grade_Name");
    }
}
