using System.Data;
using DataAccessLayer;

/// <summary>Report data for the report pages.</summary>
public partial class GetReports
{
    /// <summary>The live organization units (id, Name, parentid) for the organization tree.</summary>
    public DataSet SelectLevelDetails()
    {
        return DBHelper.ExecuteDataSet("select Level_Id as id, Level_Name as Name, Parent_Id as parentid from TA_Tbl_OrgLevel where Is_Deleted=0 order by Level_Name");
    }
}
