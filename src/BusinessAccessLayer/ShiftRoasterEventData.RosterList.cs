using System.Data;
using DataAccessLayer;

// The shift roster list that the roster view and modify pages return to.
public partial class ShiftRoasterEventData
{
    /// <summary>The live rosters the user's level rights allow ("0" or "": every company), as SelectShiftRoaster.</summary>
    public DataSet SelectLiveShiftRoasters(string levelRights)
    {
        return DBHelper.ExecuteDataSet("select r.* from TA_Tbl_ShiftRoaster r where r.IsDeleted=0 and " + Rights + " order by r.ShiftRoaster_Name", "@Rights", levelRights ?? "");
    }
}
