using System.Data;
using DataAccessLayer;

/// <summary>Terminals (TA_Tbl_Terminal): the devices that record punches.</summary>
public partial class TerminalEventData
{
    /// <summary>The terminals; deleted ones only for SuperAdmin.</summary>
    public DataSet SelectTerminalDetails(string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select t.Terminal_Id, t.Terminal_ReaderID, t.Terminal_Name, t.Terminal_Description, t.TerminalDatatype_ID, t.IsDeleted, d.Raw_Data_Format " +
            "from TA_Tbl_Terminal t left join TA_Tbl_TerminalDatatype d on d.TerminalDatatype_ID=t.TerminalDatatype_ID " +
            "where t.IsDeleted=0 or @Group='SuperAdmin' order by t.Terminal_ReaderID", "@Group", userGroupName ?? "");
    }

    /// <summary>The live terminals that read with the data type (the code is not used).</summary>
    public int GetCountTerminal(int terminalDatatypeId, string terminalCode)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Terminal where TerminalDatatype_ID=@Id and IsDeleted=0", "@Id", terminalDatatypeId));
    }

    /// <summary>Every terminal, deleted ones too, that names the data type: the data type stays while there is one.</summary>
    public int GetCountTerminalForPermanentDelete(int terminalDatatypeId, string terminalCode)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Terminal where TerminalDatatype_ID=@Id", "@Id", terminalDatatypeId));
    }

    // The terminal pages.

    /// <summary>The live data types a terminal can read with (TerminalDatatype_ID, Raw_Data_Format).</summary>
    public DataSet SelectRawDataFormats()
    {
        return DBHelper.ExecuteDataSet("select TerminalDatatype_ID, Raw_Data_Format from TA_Tbl_TerminalDatatype where IsDeleted=0 order by Raw_Data_Format");
    }

    /// <summary>1 when a live terminal has the reader id or the name, else 0.</summary>
    public int Check_duplicateTerminal(string readerId, string name)
    {
        return Check_duplicateTerminalupdate(0, readerId, name);
    }

    /// <summary>1 when another live terminal has the reader id or the name, else 0.</summary>
    public int Check_duplicateTerminalupdate(int terminalId, string readerId, string name)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Terminal where IsDeleted=0 and Terminal_Id<>@Id and (Terminal_ReaderID=@Reader or Terminal_Name=@Name)",
            "@Id", terminalId, "@Reader", readerId ?? "", "@Name", name ?? "")) > 0 ? 1 : 0;
    }

    /// <summary>Adds a terminal.</summary>
    public void InsertTerminalDetails(string readerId, string name, string description, int terminalDatatypeId, int userId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_Terminal(Terminal_ReaderID, Terminal_Name, Terminal_Description, TerminalDatatype_ID, Modified_By, Modified_Date) values(@Reader, @Name, @Desc, @Type, @User, now())",
            "@Reader", readerId, "@Name", name, "@Desc", description, "@Type", terminalDatatypeId, "@User", userId);
    }

    /// <summary>Changes a terminal.</summary>
    public void UpdateTerminalDetails(int terminalId, string readerId, string name, string description, int terminalDatatypeId, int userId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Terminal set Terminal_ReaderID=@Reader, Terminal_Name=@Name, Terminal_Description=@Desc, TerminalDatatype_ID=@Type, Modified_By=@User, Modified_Date=now() where Terminal_Id=@Id",
            "@Id", terminalId, "@Reader", readerId, "@Name", name, "@Desc", description, "@Type", terminalDatatypeId, "@User", userId);
    }

    /// <summary>One terminal; a deleted one only for SuperAdmin.</summary>
    public DataSet SelectTerminalDetailsBYId(int terminalId, string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select Terminal_Id, Terminal_ReaderID, Terminal_Name, Terminal_Description, TerminalDatatype_ID, IsDeleted from TA_Tbl_Terminal " +
            "where Terminal_Id=@Id and (IsDeleted=0 or @Group='SuperAdmin')", "@Id", terminalId, "@Group", userGroupName ?? "");
    }

    /// <summary>One terminal with its data type's name.</summary>
    public DataSet SelectTerminalDetailsBYIdView(int terminalId)
    {
        return DBHelper.ExecuteDataSet("select t.Terminal_Id, t.Terminal_ReaderID, t.Terminal_Name, t.Terminal_Description, d.Raw_Data_Format, " +
            "case when t.IsDeleted=1 then 'True' else 'False' end as IsDeleted from TA_Tbl_Terminal t left join TA_Tbl_TerminalDatatype d on d.TerminalDatatype_ID=t.TerminalDatatype_ID where t.Terminal_Id=@Id", "@Id", terminalId);
    }

    /// <summary>How often the terminal is in use: in a live entrance, a live punch type, an employee's entrance.</summary>
    public int GetTerminalMappingCount(int terminalId)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select (select count(*) from TA_Tbl_EntranceTerminal et join TA_Tbl_Entrance e on e.Entrance_Id=et.Entrance_Id where e.IsDeleted=0 and et.Reader_Id=@Id) + " +
            "(select count(*) from TA_Tbl_PunchTypes where IsDeleted=0 and Terminal_Id=@Id) + " +
            "(select count(*) from TA_Tbl_EmployeeEntrance en join TA_Tbl_Terminal t on t.Terminal_ReaderID=en.Terminal_ReaderID where t.Terminal_Id=@Id)", "@Id", terminalId));
    }

    /// <summary>Marks the terminals of a comma list deleted.</summary>
    public void DeleteTerminals(string terminalIds, int userId)
    {
        SetDeleted(terminalIds, 1, userId);
    }

    /// <summary>Brings the terminals of a comma list back.</summary>
    public void RestoreTerminals(string terminalIds, int userId)
    {
        SetDeleted(terminalIds, 0, userId);
    }

    void SetDeleted(string terminalIds, int deleted, int userId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Terminal set IsDeleted=@Deleted, Modified_By=@User, Modified_Date=now() where find_in_set(Terminal_Id, @Ids)",
            "@Deleted", deleted, "@User", userId, "@Ids", (terminalIds ?? "").Replace(" ", ""));
    }

    /// <summary>Removes the terminals of a comma list.</summary>
    public void PermanentDeleteTerminals(string terminalIds, int userId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_Terminal where find_in_set(Terminal_Id, @Ids)", "@Ids", (terminalIds ?? "").Replace(" ", ""));
    }

    /// <summary>The live terminals with this one's reader id or name: a restore is refused while there is one.</summary>
    public int CheckRestoreTerminal(int terminalId)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Terminal o join TA_Tbl_Terminal t on (t.Terminal_ReaderID=o.Terminal_ReaderID or t.Terminal_Name=o.Terminal_Name) " +
            "where o.Terminal_Id=@Id and t.Terminal_Id<>@Id and t.IsDeleted=0", "@Id", terminalId));
    }

    /// <summary>The live terminals an entrance can use: those in no other live entrance ("I": a new entrance; "U": the entrance's own count as free).</summary>
    public DataSet SelectTerminalDetailsForEntrance(string mode, int entranceId)
    {
        return DBHelper.ExecuteDataSet("select Terminal_Id, Terminal_ReaderID from TA_Tbl_Terminal t where IsDeleted=0 and not exists(select 1 from TA_Tbl_EntranceTerminal et " +
            "join TA_Tbl_Entrance e on e.Entrance_Id=et.Entrance_Id where e.IsDeleted=0 and et.Reader_Id=t.Terminal_Id and (@Mode<>'U' or e.Entrance_Id<>@Id)) order by Terminal_ReaderID",
            "@Mode", mode ?? "", "@Id", entranceId);
    }
}
