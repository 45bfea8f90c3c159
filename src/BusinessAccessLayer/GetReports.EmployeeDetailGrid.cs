using System.Data;
using DataAccessLayer;

/// <summary>The employee detail grid report's data.</summary>
public partial class GetReports
{
    /// <summary>The employee detail grid's rows (code, name, status, birth date, nationality, designation, unit, joining date, gender), filtered as the
    /// employee report is; status "Active"/"InActive" (anything else: both), card option "Exists"/"NotExists" (anything else: any). The page passes the
    /// login's own employee whatever the reporting choice (an individual user's page asks for their own code), so that is not a filter here.</summary>
    public DataSet SelectEmployee(string dtFrom, string dtTo, string empId, int shft, string employeeName, string level, int category, int type, string empStatus, string userGroupName,
        string gradeLevel, string swipeOption, string swipeCard, int parentLevelId, int designation, string gender, int empAutoId)
    {
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, " + RptName + " as Employee_Name, if(e.Is_Active=1,'Active','InActive') as Status, " +
            "date_format(e.DateofBirth, '%d-%b-%Y') as DateofBirth, e.Nationality, t.TitleName as Designation, o.Level_Name as LevelName, " +
            "date_format(e.Date_Of_Joining, '%d-%b-%Y') as Date_Of_Joining, e.Gender " + RptEmployees +
            "and (@Status not in ('Active','InActive') or e.Is_Active=(@Status='Active')) " +
            "and (@Swipe<>'Exists' or ifnull(e.SwipeCardNo,'')<>'') and (@Swipe<>'NotExists' or ifnull(e.SwipeCardNo,'')='') order by Employee_Name",
            RptArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, 0, "@Status", empStatus ?? "", "@Swipe", swipeOption ?? ""));
    }
}
