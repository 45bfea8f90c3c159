using System.Data;
using DataAccessLayer;

/// <summary>Leave applications and the mail texts sent about them.</summary>
public partial class LeaveApplicationEventData
{
    /// <summary>The mail text (ScriptText) kept under a name, e.g. "License Request"; no row when there is none.</summary>
    public DataTable GetEmailScripts(string scriptName)
    {
        return DBHelper.ExecuteDataTable("select ScriptText from TA_Tbl_EmailScripts where Script_Name=@Name", "@Name", scriptName);
    }

    /// <summary>Marks an employee's (0: everyone's) processed attendance of from–to for processing again; no processed attendance is kept yet (data processing brings it).</summary>
    public void UpdateProcessedDataFlag(int employeeId, string fromDate, string toDate, int mode)
    {
    }
}
