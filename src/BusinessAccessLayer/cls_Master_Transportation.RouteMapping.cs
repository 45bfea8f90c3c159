using DataAccessLayer;

/// <summary>The route add page's save, the mapping of employees to a route and the mapping list.</summary>
public partial class cls_Master_Transportation
{
    public void InsertTransportationRouteDetails(int levelId, int vehicleId, string routeName, string description, int employeeId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_TransportRoute(Level_ID, VehicleID, Route_Name, Route_Description, Modified_By) values(@Level, @Vehicle, @Name, @Desc, @Emp)",
            "@Level", levelId, "@Vehicle", vehicleId, "@Name", Text(routeName), "@Desc", Text(description), "@Emp", employeeId);
    }

    /// <summary>Puts the employees given (ids with commas between) on the route (their Bus_Id).</summary>
    public void MapEmployeesToRoute(int routeId, string employeeIds, int employeeId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Employee set Bus_Id=@Route, Modified_By=@Emp, Modified_Date=now() where find_in_set(Employee_Auto_Id, @Ids)",
            "@Route", routeId, "@Ids", (employeeIds ?? "").Replace(" ", ""), "@Emp", employeeId);
    }

    /// <summary>The live routes (Name: the level's, Route_Name, VehicleNo), each with the employees on it (Employee_Code_Id, Employee_Name; empty for a route without).</summary>
    public System.Data.DataSet SelectTransportationMappingDetails()
    {
        return DBHelper.ExecuteDataSet("select l.Level_Name as Name, r.Route_Name, v.VehicleNo, e.Employee_Code_Id, e.Employee_Name " +
            "from TA_Tbl_TransportRoute r left join TA_Tbl_TransportVehicle v on v.VehicleId=r.VehicleID left join TA_Tbl_OrgLevel l on l.Level_Id=r.Level_ID " +
            "left join TA_Tbl_Employee e on e.Bus_Id=r.Id and e.Is_Deleted=0 where r.Is_Deleted=0 order by r.Route_Name, e.Employee_Code_Id");
    }
}
