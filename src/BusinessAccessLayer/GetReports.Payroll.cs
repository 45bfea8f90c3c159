/*
 * Builds the payroll and payslip report queries on top of the RptEmployees query text. Each method
 * replaces that text's "from TA_Tbl_Employee e " or "where e.Is_Deleted=0" fragment with extra
 * joins, appends its own conditions, and binds the filter values through RptArgs.
 * SelectPayrollDurtaion lists the closures to choose from, SelectPayrollReport reads the stored
 * payroll summaries, and SelectPayslipRows works out the payslip figures in SQL from processed
 * days and the salary structure. The Replace calls only take effect while RptEmployees contains
 * those exact fragments.
 */
using System;
using System.Data;
using DataAccessLayer;

/// <summary>The payroll report's closures and rows.</summary>
public partial class GetReports
{
    /// <summary>Every month closure (MonthClosure_Id) with its month, company and period as Duration, oldest first.</summary>
    public DataSet SelectPayrollDurtaion()
    {
        // Duration reads as month, year and level name, then the start and end dates as
        // dd-Mon-yyyy in brackets; a closure without a level leaves the name empty.
        return DBHelper.ExecuteDataSet("select m.MonthClosure_Id, concat(m.MonthClosure_Month, ' ', m.MonthClosure_Year, ' ', ifnull(o.Level_Name, ''), ' (', " +
            "date_format(m.MonthClosure_StartDate, '%d-%b-%Y'), ' - ', date_format(m.MonthClosure_EndDate, '%d-%b-%Y'), ')') as Duration " +
            "from TA_Tbl_MonthClosure m left join TA_Tbl_OrgLevel o on o.Level_Id=m.OrgLevel_Id order by m.MonthClosure_StartDate, m.MonthClosure_Id");
    }

    /// <summary>The processed payroll of the closure (empty id: every closure) for the reports' employees: days, hours and overtime per employee.</summary>
    public DataSet SelectPayrollReport(string level, string employeeName, string monthClosureId, string empId, int category, int type, string userGroupName, string gradeLevel,
        string swipeCard, short parentLevelId, int designation, string gender, int empAutoId)
    {
        int closure;
        // An empty or non-numeric id leaves closure at 0, and the @M<=0 condition then admits
        // every closure.
        int.TryParse(monthClosureId, out closure);
        // Employees are reached through their summary rows, so only employees with a payroll
        // summary appear, once for each closure they have.
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, t.TitleName as Designation, " +
            "concat(m.MonthClosure_Month, ' ', m.MonthClosure_Year) as Month, s.PresentDays, s.AbsentDays, s.LeaveDays, s.WeekOffDays, s.HolidayDays, s.WorkedHours, " +
            "s.NormOTMins, s.WeekOffOTMins, s.HolidayOTMins, s.LateMins, s.EarlyMins " +
            RptEmployees.Replace("from TA_Tbl_Employee e ", "from TA_Tbl_PayrollSummary s join TA_Tbl_MonthClosure m on m.MonthClosure_Id=s.MonthClosure_Id " +
            "join TA_Tbl_Employee e on e.Employee_Auto_Id=s.Employee_Auto_Id ") + "and (@M<=0 or s.MonthClosure_Id=@M) order by m.MonthClosure_StartDate, e.Employee_Code_Id",
            RptArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, 0, "@M", closure));
    }
}

public partial class GetReports
{
    /// <summary>The payslip report's rows: per report employee, the processed days between the dates (yyyy-MM-dd or the display format) and the salary structure
    /// prorated by the paid days (calendar days less absent and loss-of-pay days); other allowance and loan due start at 0.</summary>
    public DataSet SelectPayslipRows(string codes, string name, string levels, int parent, string group, int category, int type, int designation, string gender, DateTime from, DateTime to)
    {
        // The subquery counts each kind of day per card between the dates; a comparison yields 1
        // or 0, so its sum is a count. OT adds the minutes of the three overtime columns through
        // the MonthClosureEventData.Minutes format.
        string days = "(select p.Employee_Code_Id as Card, sum(p.LeaveType='P') as P, sum(p.LeaveType='A') as A, sum(p.LeaveType='L') as L, sum(p.LeaveType='WO') as WO, " +
            "sum(p.LeaveType='H') as H, sum(p.LeaveType='LOP') as LOP, sum(" + string.Format(MonthClosureEventData.Minutes, "p.NormOT") + " + " +
            string.Format(MonthClosureEventData.Minutes, "p.OffOT") + " + " + string.Format(MonthClosureEventData.Minutes, "p.HolOT") + ") as OT " +
            "from TA_Tbl_ProcessedData p where str_to_date(p.`Date`, '%d/%m/%Y') between @From and @To group by p.Employee_Code_Id)";
        // The paid fraction of the period: 30 calendar days with 2 absent and 1 loss-of-pay gives
        // 27/30 = 0.9. greatest keeps it at 0 or above when absences exceed the period.
        const string paid = "greatest(@Cal - ifnull(d.A,0) - ifnull(d.LOP,0), 0) / @Cal";
        // Each component is prorated and rounded to a whole number, so a basic of 10000 at 0.9
        // gives 9000; an employee without a salary row gets 0.
        Func<string, string> earned = c => "cast(round(ifnull(sa." + c + ",0) * " + paid + ") as signed)";
        string additions = earned("BasicSalary") + " + " + earned("Dearness_Allowance") + " + " + earned("HouseRent_Allowance") + " + " + earned("Conveyance_Allowance") +
            " + " + earned("Medical_Allowance") + " + " + earned("Children_Education_Allowance");
        // Deductions are taken in full and are not prorated.
        const string deductions = "ifnull(sa.ProvidentFund,0) + ifnull(sa.ESI,0) + ifnull(sa.Professional_Tax,0) + ifnull(sa.TDSAmount,0)";
        // TotalOTHrs is hh:mm, so 125 minutes gives "02:05". EarnedAmount prorates CostToCompany
        // itself rather than adding up the components. @Cal counts both end dates, so the 1st to
        // the 30th gives 30.
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, " + RptName + " as EmployeeName, ifnull(t.TitleName,'') as Designation, ifnull(e.Gender,'') as Gender, " +
            "@Cal as Calender_Days, ifnull(d.P,0) as Present_Days, ifnull(d.A,0) as Absent_Days, ifnull(d.L,0) as Leave_Days, ifnull(d.WO,0) as Weekly_OFF_Days, " +
            "ifnull(d.H,0) as Holiday_Days, ifnull(d.LOP,0) as LossofPay_Days, concat(lpad(floor(ifnull(d.OT,0)/60),2,'0'), ':', lpad(ifnull(d.OT,0) mod 60,2,'0')) as TotalOTHrs, " +
            "ifnull(sa.CostToCompany,0) as CostToCompany, " + earned("BasicSalary") + " as BasicSalary, " + earned("Dearness_Allowance") + " as Dearness_Allowance, " +
            earned("HouseRent_Allowance") + " as HouseRent_Allowance, " + earned("CostToCompany") + " as EarnedAmount, " + earned("Conveyance_Allowance") + " as Conveyance_Allowance, " +
            earned("Medical_Allowance") + " as Medical_Allowance, " + earned("Children_Education_Allowance") + " as Children_Education_Allowance, 0 as OA, ifnull(sa.Tds_PolicyId,0) as Tds_PolicyId, " +
            "ifnull(sa.ProvidentFund,0) as ProvidentFund, ifnull(sa.ESI,0) as ESI, 0 as LoanCount, 0 as LoanDueAmount, ifnull(sa.TDSAmount,0) as TDSAmount, " +
            "ifnull(sa.Professional_Tax,0) as Professional_Tax, " + deductions + " as TotalDeduction, " + additions + " as TotalAdditions, (" + additions + ") - (" + deductions + ") as NetSalary " +
            RptEmployees.Replace("where e.Is_Deleted=0", "left join TA_Tbl_EmployeeSalary sa on sa.Employee_Auto_Id=e.Employee_Auto_Id left join " + days +
            " d on d.Card=e.SwipeCardNo where e.Is_Deleted=0") + "order by e.Employee_Code_Id",
            RptArgs(codes, name, levels, parent, group, category, type, "", designation, gender, 0, "@From", from.Date, "@To", to.Date, "@Cal", (int)(to.Date - from.Date).TotalDays + 1));
    }
}
