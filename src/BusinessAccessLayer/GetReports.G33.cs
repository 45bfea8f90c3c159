using System;
using System.Data;
using DataAccessLayer;

/// <summary>G33: the payroll report's closures and rows.</summary>
public partial class GetReports
{
    /// <summary>Every month closure (MonthClosure_Id) with its month, company and period as Duration, oldest first.</summary>
    public DataSet SelectPayrollDurtaion()
    {
        return DBHelper.ExecuteDataSet("select m.MonthClosure_Id, concat(m.MonthClosure_Month, ' ', m.MonthClosure_Year, ' ', ifnull(o.Level_Name, ''), ' (', " +
            "date_format(m.MonthClosure_StartDate, '%d-%b-%Y'), ' - ', date_format(m.MonthClosure_EndDate, '%d-%b-%Y'), ')') as Duration " +
            "from TA_Tbl_MonthClosure m left join TA_Tbl_OrgLevel o on o.Level_Id=m.OrgLevel_Id order by m.MonthClosure_StartDate, m.MonthClosure_Id");
    }

    /// <summary>The processed payroll of the closure (empty id: every closure) for the reports' employees: days, hours and overtime per employee.</summary>
    public DataSet SelectPayrollReport(string level, string employeeName, string monthClosureId, string empId, int category, int type, string userGroupName, string gradeLevel,
        string swipeCard, short parentLevelId, int designation, string gender, int empAutoId)
    {
        int closure;
        int.TryParse(monthClosureId, out closure);
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, t.TitleName as Designation, " +
            "concat(m.MonthClosure_Month, ' ', m.MonthClosure_Year) as Month, s.PresentDays, s.AbsentDays, s.LeaveDays, s.WeekOffDays, s.HolidayDays, s.WorkedHours, " +
            "s.NormOTMins, s.WeekOffOTMins, s.HolidayOTMins, s.LateMins, s.EarlyMins " +
            RptEmployees.Replace("from TA_Tbl_Employee e ", "from TA_Tbl_PayrollSummary s join TA_Tbl_MonthClosure m on m.MonthClosure_Id=s.MonthClosure_Id " +
            "join TA_Tbl_Employee e on e.Employee_Auto_Id=s.Employee_Auto_Id ") + "and (@M<=0 or s.MonthClosure_Id=@M) order by m.MonthClosure_StartDate, e.Employee_Code_Id",
            RptArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, 0, "@M", closure));
    }
}
