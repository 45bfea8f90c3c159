using System.Data;
using DataAccessLayer;

/// <summary>Languages (TA_Tbl_Language) and the language each employee chose (TA_Tbl_EmployeeLingual).</summary>
public partial class MultiLingualEventData
{
    /// <summary>The employee's chosen language (Language_Id, Resource_File_Name such as Resource_EN); no row when none was chosen.</summary>
    public DataSet GetEmployeeLingual(int empAutoId)
    {
        return DBHelper.ExecuteDataSet("select l.Language_Id, l.Resource_File_Name from TA_Tbl_EmployeeLingual e join TA_Tbl_Language l on l.Language_Id=e.Language_Id " +
            "where e.Employee_Auto_Id=@Emp", "@Emp", empAutoId);
    }
    /// <summary>The languages offered (Language_Id, Language_Name), by name.</summary>
    public DataSet GetLanguageDetails()
    {
        return DBHelper.ExecuteDataSet("select Language_Id, Language_Name, Resource_File_Name from TA_Tbl_Language order by Language_Name");
    }

    /// <summary>The site's active language (Resource_File_Name).</summary>
    public DataSet GetActiveLanguageDetails()
    {
        return DBHelper.ExecuteDataSet("select Language_Id, Resource_File_Name from TA_Tbl_Language where Is_Active=1 order by Language_Id limit 1");
    }

    /// <summary>Keeps the employee's chosen language (replaces the one before); a language that doesn't exist is refused (0 rows).</summary>
    public int InsertorUpdateEmployeeLingual(int languageId, int empAutoId)
    {
        return DBHelper.ExecuteNonQuery("insert into TA_Tbl_EmployeeLingual(Employee_Auto_Id, Language_Id) select @Emp, Language_Id from TA_Tbl_Language where Language_Id=@Lang " +
            "on duplicate key update Language_Id=values(Language_Id)", "@Emp", empAutoId, "@Lang", languageId);
    }
}
