/*
 * Connects the payslip page's Hashtable of "@"-named parameters to the report and payslip tables.
 * SelectEmployeePayrollReport converts the parameters into typed arguments for
 * GetReports.SelectPayslipRows. InsertPayslipReportData stores a payslip's figures by mapping each
 * parameter to a TA_Tbl_Payslip column through Fields. Every key is looked up both as given and
 * with a trailing space.
 */
using System;
using System.Collections;
using System.Data;
using DataAccessLayer;

/// <summary>The payslip report's payroll figures per employee and the saved payslips.</summary>
public partial class PayrollConfigurationEventData
{
    /// <summary>
    /// Falls back to the key with a trailing space; a key found under neither form gives "".
    /// </summary>
    static string Text(Hashtable p, string key) => Convert.ToString(p[key] ?? p[key + " "]);

    /// <summary>The payslip rows of the report's employees for the period (@Fromdate1, @Todate1) and filters the report page passes.</summary>
    public DataSet SelectEmployeePayrollReport(Hashtable param)
    {
        int n;
        // A missing or non-numeric number becomes 0.
        Func<string, int> num = k => int.TryParse(Text(param, k), out n) ? n : 0;
        // The dates go through DateTime.Parse, so a missing or unparsable @Fromdate1 or @Todate1
        // throws FormatException.
        return new GetReports().SelectPayslipRows(Text(param, "@EmployeeId"), Text(param, "@EmployeeName"), Text(param, "@LevelID"), num("@ParentId"), Text(param, "@UserGroupName"),
            num("@employeeCategory"), num("@employeeType"), num("@DesignationID"), Text(param, "@Gender"), DateTime.Parse(Text(param, "@Fromdate1")), DateTime.Parse(Text(param, "@Todate1")));
    }

    /// <summary>
    /// Each pair is a page parameter and its TA_Tbl_Payslip column; the insert's column list and
    /// its value parameters are both built from the second entries in this order.
    /// </summary>
    static readonly string[,] Fields = { { "@EmployeeName", "EmployeeName" }, { "@Designation", "Designation" }, { "@Gender", "Gender" }, { "@Calender_Days", "Calender_Days" },
        { "@PD", "Present_Days" }, { "@AD", "Absent_Days" }, { "@LD", "Leave_Days" }, { "@WOD", "Weekly_OFF_Days" }, { "@HD", "Holiday_Days" }, { "@LOPD", "LossofPay_Days" },
        { "@TotalOT", "TotalOTHrs" }, { "@CTC", "CostToCompany" }, { "@BasicSalary", "BasicSalary" }, { "@DA", "Dearness_Allowance" }, { "@HRA", "HouseRent_Allowance" },
        { "@EarnedAmount", "EarnedAmount" }, { "@CA", "Conveyance_Allowance" }, { "@MA", "Medical_Allowance" }, { "@CEA", "Children_Education_Allowance" }, { "@OA", "OA" },
        { "@Tds_PolicyId", "Tds_PolicyId" }, { "@PF", "ProvidentFund" }, { "@ESI", "ESI" }, { "@LoanCount", "LoanCount" }, { "@LoanDueAmount", "LoanDueAmount" },
        { "@TDSAmount", "TDSAmount" }, { "@Professional_Tax", "Professional_Tax" }, { "@TotalDeduction", "TotalDeduction" }, { "@TotalAddition", "TotalAdditions" }, { "@NetSalary", "NetSalary" } };

    /// <summary>Payslips of a month (@tag "S": the employee's saved payslip of @PayslipMonth/@year; "I": saves a new one; "U": replaces the saved one);
    /// "I" and "U" answer the month's saved payslips.</summary>
    public DataSet InsertPayslipReportData(Hashtable param)
    {
        string tag = Text(param, "@tag");
        object code = Text(param, "@EmployeeCodeID"), month = Text(param, "@PayslipMonth"), year = Text(param, "@year");
        // "U" first deletes the employee's payslip for that month and year in the same batch, then
        // inserts; "I" only inserts.
        if (tag == "I" || tag == "U")
        {
            var args = new System.Collections.Generic.List<object> { "@Code", code, "@Month", month, "@Year", year };
            var columns = new System.Collections.Generic.List<string>();
            for (int i = 0; i < Fields.GetLength(0); i++)
            {
                columns.Add(Fields[i, 1]);
                args.Add("@" + Fields[i, 1]);
                // A field missing under both key forms is stored as null.
                args.Add(param[Fields[i, 0]] ?? param[Fields[i, 0] + " "] ?? DBNull.Value);
            }
            string names = string.Join(", ", columns);
            // The value list turns "A, B" into "@A, @B", so each column binds to the parameter
            // added for it in the loop.
            DBHelper.ExecuteNonQuery((tag == "U" ? "delete from TA_Tbl_Payslip where Employee_Code_Id=@Code and PayslipMonth=@Month and PayslipYear=@Year; " : "") +
                "insert into TA_Tbl_Payslip(Employee_Code_Id, PayslipMonth, PayslipYear, " + names + ") values(@Code, @Month, @Year, @" + names.Replace(", ", ", @") + ")", args.ToArray());
            return DBHelper.ExecuteDataSet("select * from TA_Tbl_Payslip where PayslipMonth=@Month and PayslipYear=@Year order by Employee_Code_Id", "@Month", month, "@Year", year);
        }
        // Any other tag, "S" or empty included, only reads the employee's stored payslip.
        return DBHelper.ExecuteDataSet("select * from TA_Tbl_Payslip where Employee_Code_Id=@Code and PayslipMonth=@Month and PayslipYear=@Year", "@Code", code, "@Month", month, "@Year", year);
    }
}
