using System;
using System.Data;
using DataAccessLayer;

/// <summary>Transport: the vehicles and the routes (the employees' bus routes), each on an organization level with a vehicle.</summary>
public partial class cls_Master_Transportation
{
    // The pages hand texts on with their quotes doubled (for text-built SQL); the values here go as parameters.
    static string Text(string value)
    {
        return (value ?? "").Trim().Replace("''", "'");
    }

    /// <summary>The live routes (Id, Route_Name) whose name starts with the text given (empty: all).</summary>
    public DataSet SelectTransportationRouteDetails(string routeName)
    {
        return DBHelper.ExecuteDataSet("select Id, Route_Name from TA_Tbl_TransportRoute where Is_Deleted=0 and Route_Name like concat(@Name,'%') order by Route_Name", "@Name", routeName ?? "");
    }

    // ---- Vehicles ----

    /// <summary>The vehicles (VehicleId, VehicleNo, VehicleDescription, IsDeleted 'True'/'False'): the SuperAdmin group also sees the deleted ones.</summary>
    public DataSet SelectTransportationVehicleDetails(string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select VehicleId, VehicleNo, VehicleDescription, if(Is_Deleted=1,'True','False') as IsDeleted from TA_Tbl_TransportVehicle " +
            "where Is_Deleted=0 or @Group='SuperAdmin' order by VehicleNo", "@Group", userGroupName ?? "");
    }

    /// <summary>One vehicle (VehicleNo, VehicleDescription, Isdeleted 'True'/'False'); no row for an unknown id.</summary>
    public DataSet SelectTransportationVehicleDetailsById(int vehicleId)
    {
        return DBHelper.ExecuteDataSet("select VehicleId, VehicleNo, VehicleDescription, if(Is_Deleted=1,'True','False') as Isdeleted from TA_Tbl_TransportVehicle where VehicleId=@Id", "@Id", vehicleId);
    }

    /// <summary>How many live vehicles already have this number.</summary>
    public int CheckVehicleNO_Insert(string vehicleNo)
    {
        return CheckVehicleNO_Update(vehicleNo, 0);
    }

    /// <summary>How many other live vehicles have this number.</summary>
    public int CheckVehicleNO_Update(string vehicleNo, int vehicleId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_TransportVehicle where Is_Deleted=0 and VehicleId<>@Id and VehicleNo=@No", "@Id", vehicleId, "@No", Text(vehicleNo)));
    }

    /// <summary>For a restore: how many live vehicles have the number of this (deleted) vehicle.</summary>
    public int CheckVehicleNO_Update(int vehicleId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_TransportVehicle v join TA_Tbl_TransportVehicle o on o.VehicleNo=v.VehicleNo and o.VehicleId<>v.VehicleId and o.Is_Deleted=0 where v.VehicleId=@Id", "@Id", vehicleId));
    }

    /// <summary>How many routes use the vehicles given (ids with commas between); a deleted route counts, as a restore brings it back.</summary>
    public int CheckVehicleNoBYVehicleID(string vehicleIds)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_TransportRoute where find_in_set(VehicleID, @Ids)", "@Ids", (vehicleIds ?? "").Replace(" ", "")));
    }

    public void InsertTransportationVehicleDetails(string vehicleNo, string description, int employeeId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_TransportVehicle(VehicleNo, VehicleDescription, Modified_By) values(@No, @Desc, @Emp)", "@No", Text(vehicleNo), "@Desc", Text(description), "@Emp", employeeId);
    }

    public void UpdateTransportationVehicleDetails(string vehicleNo, string description, int vehicleId, int employeeId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_TransportVehicle set VehicleNo=@No, VehicleDescription=@Desc, Modified_By=@Emp where VehicleId=@Id",
            "@No", Text(vehicleNo), "@Desc", Text(description), "@Emp", employeeId, "@Id", vehicleId);
    }

    /// <summary>TemporaryDelete marks the vehicles (ids with commas between) deleted, Restore unmarks them, PermanentDelete removes them.</summary>
    public void Delete_Vehicles(string mode, string vehicleIds, int employeeId)
    {
        DBHelper.ExecuteNonQuery(Delete("TA_Tbl_TransportVehicle", "VehicleId", mode), "@Ids", (vehicleIds ?? "").Replace(" ", ""), "@Emp", employeeId);
    }

    static string Delete(string table, string key, string mode)
    {
        switch (mode)
        {
            case "TemporaryDelete": return "update " + table + " set Is_Deleted=1, Modified_By=@Emp where find_in_set(" + key + ", @Ids)";
            case "Restore": return "update " + table + " set Is_Deleted=0, Modified_By=@Emp where find_in_set(" + key + ", @Ids)";
            case "PermanentDelete": return "delete from " + table + " where find_in_set(" + key + ", @Ids)";
            default: throw new ArgumentException("Unknown delete mode: " + mode);
        }
    }

    // ---- Routes ----

    /// <summary>The routes with their level and vehicle (Id, Route_Name, Route_Description, VehicleNo, Name, IsDeleted 'True'/'False'): the SuperAdmin group also sees the deleted ones.</summary>
    public DataSet SelectTransportationRouteMasterDetails(string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select r.Id, r.Route_Name, r.Route_Description, v.VehicleNo, l.Level_Name as Name, if(r.Is_Deleted=1,'True','False') as IsDeleted " +
            "from TA_Tbl_TransportRoute r left join TA_Tbl_TransportVehicle v on v.VehicleId=r.VehicleID left join TA_Tbl_OrgLevel l on l.Level_Id=r.Level_ID " +
            "where r.Is_Deleted=0 or @Group='SuperAdmin' order by r.Route_Name", "@Group", userGroupName ?? "");
    }

    /// <summary>One route for its view (Name: the level's, VehicleNo, Route_Name, Route_Description, Isdeleted 'True'/'False').</summary>
    public DataSet SelectTransportationRouteMasterDetailsById(int routeId)
    {
        return DBHelper.ExecuteDataSet("select l.Level_Name as Name, v.VehicleNo, r.Route_Name, r.Route_Description, if(r.Is_Deleted=1,'True','False') as Isdeleted " +
            "from TA_Tbl_TransportRoute r left join TA_Tbl_TransportVehicle v on v.VehicleId=r.VehicleID left join TA_Tbl_OrgLevel l on l.Level_Id=r.Level_ID where r.Id=@Id", "@Id", routeId);
    }

    /// <summary>One route for its modify page (Level_ID, VehicleID, Route_Name, Route_Description).</summary>
    public DataSet SelectTransportationRouteDetailsById(int routeId)
    {
        return DBHelper.ExecuteDataSet("select Level_ID, VehicleID, Route_Name, Route_Description from TA_Tbl_TransportRoute where Id=@Id", "@Id", routeId);
    }

    /// <summary>How many other live routes have this name.</summary>
    public int CheckRouteName_Update(string routeName, int routeId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_TransportRoute where Is_Deleted=0 and Id<>@Id and Route_Name=@Name", "@Id", routeId, "@Name", Text(routeName)));
    }

    /// <summary>For a restore: how many live routes have the name of this (deleted) route.</summary>
    public int CheckRouteName_Update(int routeId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_TransportRoute r join TA_Tbl_TransportRoute o on o.Route_Name=r.Route_Name and o.Id<>r.Id and o.Is_Deleted=0 where r.Id=@Id", "@Id", routeId));
    }

    public void UpdateTransportationRouteDetails(int levelId, int vehicleId, string routeName, string description, int employeeId, int routeId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_TransportRoute set Level_ID=@Level, VehicleID=@Vehicle, Route_Name=@Name, Route_Description=@Desc, Modified_By=@Emp where Id=@Id",
            "@Level", levelId, "@Vehicle", vehicleId, "@Name", Text(routeName), "@Desc", Text(description), "@Emp", employeeId, "@Id", routeId);
    }

    /// <summary>How many employees ride the route.</summary>
    public int GetRouteCountFromEmployee(int routeId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Employee where Bus_Id=@Id", "@Id", routeId));
    }

    /// <summary>TemporaryDelete marks the routes (ids with commas between) deleted, Restore unmarks them, PermanentDelete removes them.</summary>
    public void DeleteRouteDetails(string mode, string routeIds, int employeeId)
    {
        DBHelper.ExecuteNonQuery(Delete("TA_Tbl_TransportRoute", "Id", mode), "@Ids", (routeIds ?? "").Replace(" ", ""), "@Emp", employeeId);
    }
}
