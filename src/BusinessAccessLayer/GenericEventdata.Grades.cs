using System;
using DataAccessLayer;

/// <summary>The grade add and modify pages.</summary>
public partial class GenericEventdata
{
    /// <summary>How many live grades other than grade id (0: a new grade) have this name (0: the name is free).</summary>
    public int CheckGradeName(int id, string name)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Grade where Grade_Name=@Name and Grade_ID<>@Id and Is_Deleted=0", "@Name", Plain(name), "@Id", id));
    }

    public void InsertGrade(string name, int level, int empId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_Grade(Grade_Name, Grade_Level, Modified_By, Modified_Date) values(@Name, @Level, @Emp, now())", "@Name", Plain(name), "@Level", level, "@Emp", empId);
    }

    public void UpdateGrade(int id, string name, int level, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Grade set Grade_Name=@Name, Grade_Level=@Level, Modified_By=@Emp, Modified_Date=now() where Grade_ID=@Id",
            "@Id", id, "@Name", Plain(name), "@Level", level, "@Emp", empId);
    }
}
