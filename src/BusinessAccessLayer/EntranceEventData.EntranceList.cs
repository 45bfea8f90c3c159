using System.Data;
using DataAccessLayer;

// The entrance list that the entrance add, view and modify pages return to.
public partial class EntranceEventData
{
    /// <summary>The live entrances with their unit's name (Entrance_Id, Entrance_Name, Name, Entrance_Description).</summary>
    public DataSet SelectEntrances()
    {
        return DBHelper.ExecuteDataSet("select e.Entrance_Id, e.Entrance_Name, o.Level_Name as Name, e.Entrance_Description from TA_Tbl_Entrance e " +
            "left join TA_Tbl_OrgLevel o on o.Level_Id=e.Level_Id where e.IsDeleted=0 order by e.Entrance_Name");
    }
}
