/*
 * Serves the bulk sanction page's permission lists. Each list calls
 * PermissionEventData.SanctionList with the dates as yyyy-MM-dd text, then passes the result
 * through AppliedDateAsText. The two checks go straight to the data member. The super admin list
 * asks with employee 0 and the other list with the employee's own id. The leave email trigger is
 * forwarded to a new LeaveApplicationEventData on each call.
 */
using System;
using System.Data;

/// <summary>The permission bulk sanction page's reads, through PermissionEventData.</summary>
public partial class PermissionEventData_Angler
{
    public DataSet CheckSanctioningPerson(int empAutoId) { return data.CheckSanctioningPerson(empAutoId); }

    public DataSet CheckReportingPerson(int empAutoId) { return data.CheckReportingPerson(empAutoId); }

    public DataTable GetPermissionSanctionDetailsForSuperAdmin(string levelId, string status, DateTime fromDate, DateTime toDate, string swipeCardNo, string employeeName, string employeeCodeId, string userGroupName, int parentLevelId)
    {
        // userGroupName and parentLevelId are not passed on to SanctionList.
        return AppliedDateAsText(PermissionEventData.SanctionList(0, levelId, status, fromDate.ToString("yyyy-MM-dd"), toDate.ToString("yyyy-MM-dd"), swipeCardNo, employeeName, employeeCodeId));
    }

    public DataTable GetPermissionSanctionDetails(int empAutoId, string levelId, string status, DateTime fromDate, DateTime toDate, string swipeCardNo, string employeeName, string employeeCodeId, string userGroupName, int parentLevelId)
    {
        return AppliedDateAsText(PermissionEventData.SanctionList(empAutoId, levelId, status, fromDate.ToString("yyyy-MM-dd"), toDate.ToString("yyyy-MM-dd"), swipeCardNo, employeeName, employeeCodeId));
    }

    /// <summary>The list with Permission_AppliedDate as 'dd-MMM-yyyy' text (the bulk page reads it as a string).</summary>
    internal static DataTable AppliedDateAsText(DataTable list)
    {
        // A new string column is filled, the date column is removed, and the new column takes its
        // name; the renamed column ends up last in column order.
        DataColumn text = list.Columns.Add("AppliedDateText", typeof(string));
        foreach (DataRow row in list.Rows) row[text] = Convert.ToDateTime(row["Permission_AppliedDate"]).ToString("dd-MMM-yyyy");
        list.Columns.Remove("Permission_AppliedDate");
        // Renaming only after the removal avoids two columns with the same name.
        text.ColumnName = "Permission_AppliedDate";
        return list;
    }
}

public partial class PermissionEventData
{
    /// <summary>The list of the permissions the employee sanctions, as the bulk sanction page asks it (unit level as int; applied date as text).</summary>
    public DataTable GetPermissionSanctionDetails(int empAutoId, string levelId, string status, string fromDate, string toDate, string swipeCardNo, string employeeName,
        string employeeCodeId, string userGroupName, int parentLevelId, int pageIndex, int pageSize)
    {
        // pageIndex and pageSize are not used; the whole list is returned.
        return PermissionEventData_Angler.AppliedDateAsText(SanctionList(empAutoId, levelId, status, fromDate, toDate, swipeCardNo, employeeName, employeeCodeId));
    }
}

public partial class LeaveApplicationEventData_Angler
{
    public void InsertLeaveApplicationDetailsInEmailTrigger(int applicationId, string fromId, string toId, string ccId, string subject, string body, string bccId, string applicationType)
    {
        new LeaveApplicationEventData().InsertLeaveApplicationDetailsInEmailTrigger(applicationId, fromId, toId, ccId, subject, body, bccId, applicationType);
    }
}
