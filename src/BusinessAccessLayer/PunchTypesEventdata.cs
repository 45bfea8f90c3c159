using System;
using System.Data;
using DataAccessLayer;

/// <summary>Punch types: which value a terminal sends for In, Out, Break In ... (TA_Tbl_PunchTypes).</summary>
public partial class PunchTypesEventdata
{
    const string Select = "select p.PunchType_Id, p.Terminal_Id, t.Terminal_ReaderID, p.PunchType, p.`Value`, p.IsDeleted " +
        "from TA_Tbl_PunchTypes p left join TA_Tbl_Terminal t on t.Terminal_Id=p.Terminal_Id ";

    /// <summary>The punch types for the list; deleted ones only for SuperAdmin.</summary>
    public DataSet Select_PunchTypeDetails(string userGroupName)
    {
        return DBHelper.ExecuteDataSet(Select + "where p.IsDeleted=0 or @Group='SuperAdmin' order by t.Terminal_ReaderID, p.`Value`", "@Group", userGroupName ?? "");
    }

    public DataSet Select_PunchTypeDetailsById(int id, string userGroupName)
    {
        return DBHelper.ExecuteDataSet(Select + "where p.PunchType_Id=@Id and (p.IsDeleted=0 or @Group='SuperAdmin')", "@Id", id, "@Group", userGroupName ?? "");
    }

    /// <summary>How many raw punches were recorded with this punch type (its terminal and value): while any are, it may not be changed or deleted.</summary>
    public int CheckPunchTypes_Delete(int id)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar(
            "select count(*) from TA_Tbl_RawData r join TA_Tbl_PunchTypes p on p.Terminal_Id=r.Terminal_Id and p.`Value`=r.PunchValue where p.PunchType_Id=@Id", "@Id", id));
    }

    /// <summary>How many live punch types hold the same terminal and value as this (deleted) one: while any do, it may not be restored.</summary>
    public int CheckRestorePunchTypes(int id)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar(
            "select count(*) from TA_Tbl_PunchTypes o join TA_Tbl_PunchTypes p on p.Terminal_Id=o.Terminal_Id and p.`Value`=o.`Value` " +
            "where p.PunchType_Id=@Id and o.PunchType_Id<>@Id and o.IsDeleted=0", "@Id", id));
    }

    /// <summary>"TemporaryDelete" marks the comma separated punch types deleted, "Restore" takes the mark off, "PermanentDelete" removes them.</summary>
    public void DeletePunchTypes(string mode, string ids, int empId)
    {
        string sql = mode == "PermanentDelete" ? "delete from TA_Tbl_PunchTypes where find_in_set(PunchType_Id, @Ids)"
            : "update TA_Tbl_PunchTypes set IsDeleted=@Deleted, Modified_By=@Emp, Modified_Date=now() where find_in_set(PunchType_Id, @Ids)";
        DBHelper.ExecuteNonQuery(sql, "@Ids", (ids ?? "").Replace(" ", ""), "@Deleted", mode == "TemporaryDelete" ? 1 : 0, "@Emp", empId);
    }

    /// <summary>Adds ('I') or changes ('U') a punch type: 0 when saved, 1 when another live one has the same terminal and value.</summary>
    public int Update_PunchTypeDetails(char flag, int id, int terminalId, string punchType, string value, int empId)
    {
        value = (value ?? "").Trim().Replace("''", "'");
        object[] args = { "@Id", id, "@Terminal", terminalId, "@Type", punchType, "@Value", value, "@Emp", empId };
        if (Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_PunchTypes where Terminal_Id=@Terminal and `Value`=@Value and IsDeleted=0 and " +
            (flag == 'I' ? "1=1" : "PunchType_Id<>@Id"), args)) > 0)
            return 1;
        DBHelper.ExecuteNonQuery(flag == 'I'
            ? "insert into TA_Tbl_PunchTypes(Terminal_Id, PunchType, `Value`, Modified_By, Modified_Date) values(@Terminal, @Type, @Value, @Emp, now())"
            : "update TA_Tbl_PunchTypes set Terminal_Id=@Terminal, PunchType=@Type, `Value`=@Value, Modified_By=@Emp, Modified_Date=now() where PunchType_Id=@Id", args);
        return 0;
    }

    /// <summary>Takes the punch type values in the type column (RDBMS_Type) of the table that the RDBMS data types of this database name (read through SqlClient),
    /// for the terminals known here by the row's reader column, that the terminal does not have yet: unnamed, to be named on the modify page.</summary>
    public void PunchTypeSync(string connectionString)
    {
        foreach (DataRow type in DBHelper.ExecuteDataTable("select TableName, RDBMS_ReaderNo, RDBMS_Type from TA_Tbl_TerminalDatatype where IsDeleted=0 and FileType='RDBMS' and ConnectionString=@Conn",
            "@Conn", Encryption.Encrypt(connectionString ?? "", "")).Rows)
        {
            DataTable external = new DataTable();
            new System.Data.SqlClient.SqlDataAdapter("select distinct " + type["RDBMS_ReaderNo"] + ", " + type["RDBMS_Type"] + " from " + type["TableName"], new System.Data.SqlClient.SqlConnection(connectionString)).Fill(external);
            foreach (DataRow row in external.Rows)
                DBHelper.ExecuteNonQuery(
                    "insert into TA_Tbl_PunchTypes(Terminal_Id, PunchType, `Value`, Modified_Date) select t.Terminal_Id, @Type, @Value, now() from TA_Tbl_Terminal t " +
                    "where t.Terminal_ReaderID=@Reader and not exists(select 1 from TA_Tbl_PunchTypes p where p.Terminal_Id=t.Terminal_Id and p.`Value`=@Value and p.IsDeleted=0)",
                    "@Reader", Convert.ToString(row[0]), "@Type", "", "@Value", Convert.ToString(row[1]));
        }
    }
}
