using System;
using DataAccessLayer;

/// <summary>What the licence (or the demo) allows: employees activated and the edition's default grade.</summary>
public partial class Licensing
{
    /// <summary>Activates the first employees up to the licensed count and deactivates the rest.</summary>
    public void ActivateEmployeeBasedOnLicence(string noOfEmployees)
    {
        DBHelper.ExecuteNonQuery(
            "update TA_Tbl_Employee e left join (select Employee_Auto_Id from TA_Tbl_Employee order by Employee_Auto_Id limit " + Convert.ToInt32(noOfEmployees) + ") f " +
            "on f.Employee_Auto_Id=e.Employee_Auto_Id set e.Licence_Activated = (f.Employee_Auto_Id is not null)");
    }

    /// <summary>The enterprise edition has no default grade for the standard and express editions.</summary>
    public void EnterpriseGradeUpdation()
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_Settings where Setting_Name='SEGrade'");
    }

    public void UpdateDefaultGradeForSEFromDemo(string settingName, int grade, int empAutoId)
    {
        DBHelper.ExecuteNonQuery("replace into TA_Tbl_Settings(Setting_Name, Setting_Value) values(@Name, @Grade)", "@Name", settingName, "@Grade", grade);
        DBHelper.ExecuteNonQuery("update TA_Tbl_Employee set Grade_Level=@Grade where Employee_Auto_Id=@Emp", "@Grade", grade, "@Emp", empAutoId);
    }
}
