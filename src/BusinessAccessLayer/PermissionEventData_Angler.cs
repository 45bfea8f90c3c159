/*
 * Passes each permission-page call straight to one PermissionEventData instance without adding
 * checks or conversions, so results, deletes and mail-id lookups behave exactly as that class
 * does.
 */
using System;
using System.Data;
using DataAccessLayer;

/// <summary>The permission view page's reads, through PermissionEventData.</summary>
public partial class PermissionEventData_Angler
{
    /// <summary>
    /// Created with the wrapper and shared by all five calls.
    /// </summary>
    readonly PermissionEventData data = new PermissionEventData();

    public DataSet SelectLeavePermissionByPermissionId(int permissionId) { return data.SelectLeavePermissionByPermissionId(permissionId); }

    public DataSet GetPermissionConversation(int permissionId) { return data.GetPermissionConversation(permissionId); }

    public void Delete_PermissionApplication(int permissionId, int deletedBy) { data.Delete_PermissionApplication(permissionId, deletedBy); }

    public DataSet SelectMailIdOfReportingTo(int employeeId) { return data.SelectMailIdOfReportingTo(employeeId); }

    public DataSet SelectMailIdOfSanctionAuthority(int employeeId) { return data.SelectMailIdOfSanctionAuthority(employeeId); }
}
