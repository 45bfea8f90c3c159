using System.Data;
using DataAccessLayer;

/// <summary>A unit's department mail ids as the multiple leave view reads them.</summary>
public partial class LeaveSettingsEventData_Angler
{
    /// <summary>The unit's department mail ids (ToMailIds, CCMailIds): no part keeps any, so one row of empty ids.</summary>
    public DataSet GetDepartmentMailIds(int levelId)
    {
        return DBHelper.ExecuteDataSet("select '' as ToMailIds, '' as CCMailIds");
    }
}
