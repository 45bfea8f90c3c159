using System;
using System.Data;
using DataAccessLayer;

/// <summary>The designation list and modify page.</summary>
public partial class cls_Master_Title
{
    /// <summary>The titles for the designation list, with their company; deleted ones only for SuperAdmin.</summary>
    public DataSet SelectTitleList(string userGroupName)
    {
        return DBHelper.ExecuteDataSet(
            "select t.TitleId, t.TitleName, t.TitleDescription, o.Level_Name as CompanyName, t.Is_Deleted as IsDeleted " +
            "from TA_Tbl_Title t left join TA_Tbl_OrgLevel o on o.Level_Id=t.CompanyId where t.Is_Deleted=0 or @Group='SuperAdmin' order by t.TitleName",
            "@Group", userGroupName ?? "");
    }

    /// <summary>A title's fields as the modify page shows them.</summary>
    public DataSet SelectTitleForModify(int titleId)
    {
        return DBHelper.ExecuteDataSet("select TitleName, TitleDescription, CompanyId, Policy_Id, Grade_Id from TA_Tbl_Title where TitleId=@Id", "@Id", titleId);
    }

    /// <summary>How many other live titles of the company have this name.</summary>
    public int CheckTitleName_Modify(string titleName, int companyId, int titleId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Title where TitleName=@Name and CompanyId=@Company and Is_Deleted=0 and TitleId<>@Id",
            "@Name", Plain(titleName), "@Company", companyId, "@Id", titleId));
    }

    public void UpdateTitleFirstDetails(int titleId, string titleName, string titleDescription, int companyId, int policyId, int gradeId, int empId)
    {
        DBHelper.ExecuteNonQuery(
            "update TA_Tbl_Title set TitleName=@Name, TitleDescription=@Desc, CompanyId=@Company, Policy_Id=@Policy, Grade_Id=@Grade, Modified_By=@Emp, Modified_Date=now() where TitleId=@Id",
            "@Name", Plain(titleName), "@Desc", Plain(titleDescription), "@Company", companyId, "@Policy", policyId, "@Grade", gradeId, "@Emp", empId, "@Id", titleId);
    }
}
