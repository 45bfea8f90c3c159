using System.Data;
using DataAccessLayer;

/// <summary>Monthly leave quotas. The group leave policy page only allocates yearly policies (its monthly path is never taken), so no monthly quota is kept: these answer "none".</summary>
public partial class MonthlyLeaveClosureEventData
{
    /// <summary>The organization's latest closed month of monthly quotas (MonthClosure_Month): none kept, no row.</summary>
    public DataSet SelectMaximunClosedMonthForOrg(int companyId)
    {
        return DBHelper.ExecuteDataSet("select curdate() as MonthClosure_Month from dual where false");
    }

    /// <summary>An employee's monthly quota row of a leave type and month: none kept, no row.</summary>
    public DataSet Select_MonthlyLeaveClosure(string id, string yearSettingsId, string levelId, string employeeId, string leaveTypeId, string month)
    {
        return DBHelper.ExecuteDataSet("select 0 as Id from dual where false");
    }

    /// <summary>Gives an employee a monthly policy; returns its id (the yearly employee policy row).</summary>
    public int InsertLeavePolicyMonthlyLeaveClosure(int employeeId, int policyId, string fromDate, string toDate, int modifiedBy, int yearSettingsId)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("insert into TA_Tbl_EmpLeavePolicy(Employee_Auto_Id, Policy_Id, From_Date, To_Date, Modified_By) values(@Emp, @Policy, @From, @To, @By); select last_insert_id()",
            "@Emp", employeeId, "@Policy", policyId, "@From", System.DateTime.Parse(fromDate).Date, "@To", System.DateTime.Parse(toDate).Date, "@By", modifiedBy));
    }
}
