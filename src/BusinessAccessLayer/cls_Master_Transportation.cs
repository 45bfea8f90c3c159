using System.Data;
using DataAccessLayer;

/// <summary>Transport routes (the employees' bus routes).</summary>
public partial class cls_Master_Transportation
{
    /// <summary>The live routes (Id, Route_Name) whose name starts with the text given (empty: all).</summary>
    public DataSet SelectTransportationRouteDetails(string routeName)
    {
        return DBHelper.ExecuteDataSet("select Id, Route_Name from TA_Tbl_TransportRoute where Is_Deleted=0 and Route_Name like concat(@Name,'%') order by Route_Name", "@Name", routeName ?? "");
    }
}
