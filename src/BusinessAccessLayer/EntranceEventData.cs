using System;
using System.Data;
using System.Linq;
using DataAccessLayer;

/// <summary>Entrances (TA_Tbl_Entrance): a unit's door with its in and out terminals (TA_Tbl_EntranceTerminal).</summary>
public partial class EntranceEventData
{
    /// <summary>The live entrances of the unit with the name.</summary>
    public int CheckEntrance_Insert(string entranceName, int levelId)
    {
        return CheckEntrance_Update(0, entranceName, levelId);
    }

    /// <summary>The other live entrances of the unit with the name.</summary>
    public int CheckEntrance_Update(int entranceId, string entranceName, int levelId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Entrance where IsDeleted=0 and Entrance_Id<>@Id and Level_Id=@Level and Entrance_Name=@Name",
            "@Id", entranceId, "@Level", levelId, "@Name", (entranceName ?? "").Trim()));
    }

    /// <summary>Adds ('I') or changes ('U') an entrance with its terminals (comma lists of Terminal_Id, in order; entries that are no id are left out).</summary>
    public void InsertEntranceDetails(char mode, int entranceId, string entranceName, string entranceDescription, int levelId, int noOfInTerminals, int noOfOutTerminals,
        string inTerminals, string outTerminals, int userId)
    {
        if (mode == 'I')
            entranceId = Convert.ToInt32(DBHelper.ExecuteScalar("insert into TA_Tbl_Entrance(Entrance_Name, Entrance_Description, Level_Id, NoOfInTerminals, NoOfOutTerminals, Modified_By, Modified_Date) " +
                "values(@Name, @Desc, @Level, @In, @Out, @User, now()); select last_insert_id()",
                "@Name", (entranceName ?? "").Trim(), "@Desc", entranceDescription, "@Level", levelId, "@In", noOfInTerminals, "@Out", noOfOutTerminals, "@User", userId));
        else
            DBHelper.ExecuteNonQuery("update TA_Tbl_Entrance set Entrance_Name=@Name, Entrance_Description=@Desc, Level_Id=@Level, NoOfInTerminals=@In, NoOfOutTerminals=@Out, " +
                "Modified_By=@User, Modified_Date=now() where Entrance_Id=@Id; delete from TA_Tbl_EntranceTerminal where Entrance_Id=@Id",
                "@Id", entranceId, "@Name", (entranceName ?? "").Trim(), "@Desc", entranceDescription, "@Level", levelId, "@In", noOfInTerminals, "@Out", noOfOutTerminals, "@User", userId);
        AddTerminals(entranceId, "In", inTerminals);
        AddTerminals(entranceId, "Out", outTerminals);
    }

    static void AddTerminals(int entranceId, string direction, string terminalIds)
    {
        int position = 0, id;
        foreach (string item in (terminalIds ?? "").Split(',').Where(t => int.TryParse(t, out id)))
            DBHelper.ExecuteNonQuery("insert into TA_Tbl_EntranceTerminal(Entrance_Id, Direction, Position, Reader_Id) values(@Id, @Dir, @Pos, @Reader)",
                "@Id", entranceId, "@Dir", direction, "@Pos", ++position, "@Reader", int.Parse(item));
    }

    /// <summary>One entrance (its unit as ID); a deleted one only for SuperAdmin.</summary>
    public DataSet SelectEntranceDetailsByID(int entranceId, string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select Entrance_Id, Level_Id as ID, Entrance_Name, Entrance_Description, NoOfInTerminals, NoOfOutTerminals, IsDeleted from TA_Tbl_Entrance " +
            "where Entrance_Id=@Id and (IsDeleted=0 or @Group='SuperAdmin')", "@Id", entranceId, "@Group", userGroupName ?? "");
    }

    /// <summary>One entrance with its unit's name (Name), as SelectEntranceDetailsByID.</summary>
    public DataSet SelectEntranceDetailsByIDview(int entranceId, string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select e.Entrance_Id, o.Level_Name as Name, e.Entrance_Name, e.Entrance_Description, e.NoOfInTerminals, e.NoOfOutTerminals, e.IsDeleted " +
            "from TA_Tbl_Entrance e left join TA_Tbl_OrgLevel o on o.Level_Id=e.Level_Id where e.Entrance_Id=@Id", "@Id", entranceId);
    }

    /// <summary>The entrance's in ("In") or out ("Out") terminals in order (Reader_Id, Terminal_ReaderID).</summary>
    public DataSet SelectEntranceINOUTDetailsByIDview(int entranceId, string direction)
    {
        return DBHelper.ExecuteDataSet("select et.Reader_Id, t.Terminal_ReaderID, t.Terminal_Name from TA_Tbl_EntranceTerminal et left join TA_Tbl_Terminal t on t.Terminal_Id=et.Reader_Id " +
            "where et.Entrance_Id=@Id and et.Direction=@Dir order by et.Position", "@Id", entranceId, "@Dir", direction);
    }

    /// <summary>How many employees have one of the entrance's terminals as their entrance: the entrance stays while there is one.</summary>
    public int CheckEntrance_Delete(int entranceId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(distinct en.Employee_Code_Id) from TA_Tbl_EntranceTerminal et join TA_Tbl_Terminal t on t.Terminal_Id=et.Reader_Id " +
            "join TA_Tbl_EmployeeEntrance en on en.Terminal_ReaderID=t.Terminal_ReaderID where et.Entrance_Id=@Id", "@Id", entranceId));
    }

    /// <summary>Acts on the entrances of a comma list: "TemporaryDelete" marks them deleted, "Restore" brings them back, "PermanentDelete" removes them with their terminals.</summary>
    public void deleteEntrances(string mode, string entranceIds, int userId)
    {
        string ids = (entranceIds ?? "").Replace(" ", "");
        if (mode == "PermanentDelete")
            DBHelper.ExecuteNonQuery("delete from TA_Tbl_EntranceTerminal where find_in_set(Entrance_Id, @Ids); delete from TA_Tbl_Entrance where find_in_set(Entrance_Id, @Ids)", "@Ids", ids);
        else if (mode == "TemporaryDelete" || mode == "Restore")
            DBHelper.ExecuteNonQuery("update TA_Tbl_Entrance set IsDeleted=@Deleted, Modified_By=@User, Modified_Date=now() where find_in_set(Entrance_Id, @Ids)",
                "@Deleted", mode == "TemporaryDelete" ? 1 : 0, "@User", userId, "@Ids", ids);
    }

    /// <summary>The live entrances of the same unit with this one's name: a restore is refused while there is one.</summary>
    public int CheckRestoreEntrance(int entranceId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Entrance o join TA_Tbl_Entrance e on e.Entrance_Name=o.Entrance_Name and e.Level_Id=o.Level_Id " +
            "where o.Entrance_Id=@Id and e.Entrance_Id<>@Id and e.IsDeleted=0", "@Id", entranceId));
    }
}
