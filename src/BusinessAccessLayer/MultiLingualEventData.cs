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
}
