using System;
using System.Data;

/// <summary>G24: the permission bulk sanction page's reads, through PermissionEventData.</summary>
public partial class PermissionEventData_Angler
{
    public DataSet CheckSanctioningPerson(int empAutoId) { return data.CheckSanctioningPerson(empAutoId); }

    public DataSet CheckReportingPerson(int empAutoId) { return data.CheckReportingPerson(empAutoId); }

    public DataTable GetPermissionSanctionDetailsForSuperAdmin(string levelId, string status, DateTime fromDate, DateTime toDate, string swipeCardNo, string employeeName, string employeeCodeId, string userGroupName, int parentLevelId)
    {
        return PermissionEventData.SanctionList(0, levelId, status, fromDate.ToString("yyyy-MM-dd"), toDate.ToString("yyyy-MM-dd"), swipeCardNo, employeeName, employeeCodeId);
    }

    public DataTable GetPermissionSanctionDetails(int empAutoId, string levelId, string status, DateTime fromDate, DateTime toDate, string swipeCardNo, string employeeName, string employeeCodeId, string userGroupName, int parentLevelId)
    {
        return PermissionEventData.SanctionList(empAutoId, levelId, status, fromDate.ToString("yyyy-MM-dd"), toDate.ToString("yyyy-MM-dd"), swipeCardNo, employeeName, employeeCodeId);
    }
}

public partial class LeaveApplicationEventData_Angler
{
    public void InsertLeaveApplicationDetailsInEmailTrigger(int applicationId, string fromId, string toId, string ccId, string subject, string body, string bccId, string applicationType)
    {
        new LeaveApplicationEventData().InsertLeaveApplicationDetailsInEmailTrigger(applicationId, fromId, toId, ccId, subject, body, bccId, applicationType);
    }
}
