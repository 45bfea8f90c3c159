using System;
using System.Data;
using DataAccessLayer;

/// <summary>The notifications: the applications waiting for the user's sanction.</summary>
public partial class cls_Common
{
    /// <summary>How many leave, permission and on-duty applications are Pending and Forwarded in the lists of the sanction views that the notifications link,
    /// as those views list them for the user: in the months of the active year, of the employees who report to or are sanctioned by the user (everyone's for SuperAdmin
    /// and a group with special rights); leave and permissions of the user's unit and the units under it (every unit when the user has none), on duty of every unit.
    /// With their sum (TotalNotification) and the user's unit (LevelID).</summary>
    public DataSet GetNotification(int employeeId, string userGroupName)
    {
        string level = Convert.ToString(DBHelper.ExecuteScalar("select ifnull((select Level_Id from TA_Tbl_Employee where Employee_Auto_Id=@Emp),0)", "@Emp", employeeId));
        int authority = userGroupName == "SuperAdmin" || Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_UserGroup where GroupName=@Group and HasSpecialRights=1",
            "@Group", userGroupName ?? "")) > 0 ? 0 : employeeId;
        int[] counts = new int[6];
        DataTable year = new YearSettingsEventData().GetActiveYearSettings().Tables[0];
        if (year.Rows.Count > 0)
        {
            DateTime from = Convert.ToDateTime(year.Rows[0]["FromDate"]), to = Convert.ToDateTime(year.Rows[0]["ToDate"]);
            from = new DateTime(from.Year, from.Month, 1);
            to = new DateTime(to.Year, to.Month, DateTime.DaysInMonth(to.Year, to.Month));
            string[] statuses = { "Pending", "Forwarded" };
            for (int i = 0; i < 2; i++)
            {
                counts[i] = LeaveApplicationEventData.SanctionList(authority, level, statuses[i], from, to, "", "", "").Rows.Count;
                counts[2 + i] = PermissionEventData.SanctionList(authority, level, statuses[i], from.ToString("yyyy-MM-dd"), to.ToString("yyyy-MM-dd"), "", "", "").Rows.Count;
                counts[4 + i] = new ManualEntryEventData().GetOnDutySanctionForUser(authority, null, statuses[i], "", "", 0, 0, from.ToString("yyyy-MM-dd"), to.ToString("yyyy-MM-dd"), "",
                    userGroupName, 0).Rows.Count;
            }
        }
        DataTable table = new DataTable();
        foreach (string name in new[] { "PendingLeave", "ForwardLeave", "PendingPermission", "ForwardPermission", "PendingOnduty", "ForwardOnduty", "TotalNotification" })
            table.Columns.Add(name, typeof(int));
        table.Columns.Add("LevelID", typeof(string));
        table.Rows.Add(counts[0], counts[1], counts[2], counts[3], counts[4], counts[5], counts[0] + counts[1] + counts[2] + counts[3] + counts[4] + counts[5], level);
        DataSet ds = new DataSet();
        ds.Tables.Add(table);
        return ds;
    }
}
