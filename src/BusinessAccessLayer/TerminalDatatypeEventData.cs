/*
 * Reads and writes the terminal data type records through DBHelper with named parameters passed as
 * alternating name/value arguments, and lists the terminal makes. Deleted rows carry IsDeleted=1
 * and stay visible to SuperAdmin only, so duplicate and restore checks look at live rows alone.
 * Connection strings are compared in their encrypted form, both in the duplicate check and when
 * finding the data types whose punch tables are read for device sync. Two methods leave DBHelper:
 * one runs a make's set-up script through OLE DB, the other reads reader numbers from each
 * matching data type's own table through SqlClient.
 */
using System;
using System.Data;
using System.Data.OleDb;
using DataAccessLayer;

/// <summary>Terminal data types (TA_Tbl_TerminalDatatype): how a terminal's punches are read (a file, or an RDBMS with its connection string).</summary>
public partial class TerminalDatatypeEventData
{
    /// <summary>The data types (with the table and card columns the employee pages write new cards to); deleted ones only for SuperAdmin.</summary>
    public DataSet Select_TerminalDatatype(string userGroupName)
    {
        // A null group name becomes "", which never equals 'SuperAdmin', so callers without a
        // group see only live rows.
        return DBHelper.ExecuteDataSet("select TerminalDatatype_ID, Raw_Data_Format, FileType, BrandId, ConnectionString, IsDeleted, TableName, RDBMS_MDB_Flag, RDBMS_CardNo, MDB_CardNo from TA_Tbl_TerminalDatatype " +
            "where IsDeleted=0 or @Group='SuperAdmin' order by TerminalDatatype_ID", "@Group", userGroupName ?? "");
    }

    /// <summary>One data type with every column and its make's name (DisplayName); a deleted one only for SuperAdmin.</summary>
    public DataSet Select_TerminalDatatypebyId(int terminalDatatypeId, string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select d.*, b.DisplayName from TA_Tbl_TerminalDatatype d left join TA_Tbl_TerminalBrand b on b.KeyValue=d.BrandId " +
            "where d.TerminalDatatype_ID=@Id and (d.IsDeleted=0 or @Group='SuperAdmin')", "@Id", terminalDatatypeId, "@Group", userGroupName ?? "");
    }

    /// <summary>The terminal makes (KeyValue, DisplayName).</summary>
    public DataSet SelectBrandDetails()
    {
        return DBHelper.ExecuteDataSet("select KeyValue, DisplayName from TA_Tbl_TerminalBrand order by DisplayName");
    }

    /// <summary>1 when another live data type has the name, or reads the same source (the same folder, or the same database table); else 0.</summary>
    public int CheckTerminalDatatype(char mode, int terminalDatatypeId, string rawDataFormat, string fileType, string sourcePath, string backupPath, int noOfFields,
        string delimiter, string stringEnclosedBy, string delReaderNo, string delCardNo, int delDateTimeBit, string delDate, string delTime, string delDateTime, string delType,
        int flReaderNoFrom, int flReaderNoTo, int flCardNoFrom, int flCardNoTo, int flDateTimeBit, int flDateFrom, int flDateTo, int flTimeFrom, int flTimeTo,
        int flDateTimeFrom, int flDateTimeTo, int flTypeFrom, int flTypeTo, string connectionString, string tableName, string mdbReaderNo, string mdbCardNo,
        int mdbDateTimeBit, string mdbDate, string mdbTime, string mdbDateTime, string mdbType, string rdbmsReaderNo, string rdbmsCardNo, int rdbmsDateTimeBit,
        string rdbmsDate, string rdbmsTime, string rdbmsDateTime, string rdbmsType, string flag)
    {
        // SQL AND binds tighter than OR, so a clash is either the same trimmed name, or the same
        // file type with the same source path for Delimiter/Fixed Length, or the same encrypted
        // connection string and table for RDBMS/MDB. In mode 'U' the row being edited is left out;
        // in any other mode, e.g. 'I' with id 0, every live row counts.
        object count = DBHelper.ExecuteScalar("select count(*) from TA_Tbl_TerminalDatatype where IsDeleted=0 and (@Mode<>'U' or TerminalDatatype_ID<>@Id) and " +
            "(Raw_Data_Format=@Name or (FileType=@Type and (@Type in ('Delimiter','Fixed Length') and File_SourcePath=@Path or " +
            "@Type in ('RDBMS','MDB') and ConnectionString=@Conn and TableName=@Table)))",
            "@Mode", mode.ToString(), "@Id", terminalDatatypeId, "@Name", (rawDataFormat ?? "").Trim(), "@Type", fileType ?? "", "@Path", sourcePath ?? "",
            "@Conn", Encryption.Encrypt(connectionString ?? "", ""), "@Table", tableName ?? "");
        // Any positive count collapses to 1, e.g. three clashes give 1, none gives 0.
        return Convert.ToInt32(count) > 0 ? 1 : 0;
    }

    /// <summary>Adds ("I") or changes ("U") a data type; a change keeps the make.</summary>
    public void Update_TerminalDatatype(string mode, int terminalDatatypeId, string rawDataFormat, string fileType, string sourcePath, string backupPath, string backupType,
        int noOfFields, string delimiter, string stringEnclosedBy, string delReaderNo, string delCardNo, int delDateTimeBit, string delDate, string delTime,
        string delDateTime, string delType, string delTransactionIdentifier, int flReaderNoFrom, int flReaderNoTo, int flCardNoFrom, int flCardNoTo, int flDateTimeBit,
        int flDateFrom, int flDateTo, int flTimeFrom, int flTimeTo, int flDateTimeFrom, int flDateTimeTo, int flTypeFrom, int flTypeTo, int flTransactionIdentifierFrom,
        int flTransactionIdentifierTo, string connectionString, string tableName, string mdbReaderNo, string mdbCardNo, int mdbDateTimeBit, string mdbDate, string mdbTime,
        string mdbDateTime, string mdbType, string mdbTransactionIdentifier, string rdbmsReaderNo, string rdbmsCardNo, int rdbmsDateTimeBit, string rdbmsDate,
        string rdbmsTime, string rdbmsDateTime, string rdbmsType, string rdbmsTransactionIdentifier, string flag, int isEmployeeId, string dateTimeFormat,
        string dateFormat, string timeFormat, int isEncrypted, int transactionIdentifierBit, string transactionIdentifierValue, int userId, string brandId, int isFreeScan)
    {
        // Alternating column name and value; every column name must sit at an even index with its
        // value right after it, or the loop below pairs the wrong items.
        object[] values = {
            "Raw_Data_Format", (rawDataFormat ?? "").Trim(), "FileType", fileType, "File_SourcePath", sourcePath, "File_BackupPath", backupPath, "File_BackupType", backupType,
            "Delimiter_NoOfFields", noOfFields, "Delimiter_Delimiter", delimiter, "Delimiter_StringEnclosedBy", stringEnclosedBy, "Delimiter_ReaderNo", delReaderNo,
            "Delimiter_CardNo", delCardNo, "Delimiter_DateTimeBit", delDateTimeBit, "Delimiter_Date", delDate, "Delimiter_Time", delTime, "Delimiter_DateTime", delDateTime,
            "Delimiter_Type", delType, "Delimiter_TransactionIdentifier", delTransactionIdentifier, "FixedLength_ReaderNoFrom", flReaderNoFrom,
            "FixedLength_ReaderNoTo", flReaderNoTo, "FixedLength_CardNoFrom", flCardNoFrom, "FixedLength_CardNoTo", flCardNoTo, "FixedLength_DateTimeBit", flDateTimeBit,
            "FixedLength_DateFrom", flDateFrom, "FixedLength_DateTo", flDateTo, "FixedLength_TimeFrom", flTimeFrom, "FixedLength_TimeTo", flTimeTo,
            "FixedLength_DateTimeFrom", flDateTimeFrom, "FixedLength_DateTimeTo", flDateTimeTo, "FixedLength_TypeFrom", flTypeFrom, "FixedLength_TypeTo", flTypeTo,
            "FixedLength_TransactionIdentifierFrom", flTransactionIdentifierFrom, "FixedLength_TransactionIdentifierTo", flTransactionIdentifierTo,
            "ConnectionString", connectionString, "TableName", tableName, "MDB_ReaderNo", mdbReaderNo, "MDB_CardNo", mdbCardNo, "MDB_DateTimeBit", mdbDateTimeBit,
            "MDB_Date", mdbDate, "MDB_Time", mdbTime, "MDB_DateTime", mdbDateTime, "MDB_Type", mdbType, "MDB_TransactionIdentifier", mdbTransactionIdentifier,
            "RDBMS_ReaderNo", rdbmsReaderNo, "RDBMS_CardNo", rdbmsCardNo, "RDBMS_DateTimeBit", rdbmsDateTimeBit, "RDBMS_Date", rdbmsDate, "RDBMS_Time", rdbmsTime,
            "RDBMS_DateTime", rdbmsDateTime, "RDBMS_Type", rdbmsType, "RDBMS_TransactionIdentifier", rdbmsTransactionIdentifier, "RDBMS_MDB_Flag", flag,
            "IsEmployeeId", isEmployeeId, "DateTimeFormat", dateTimeFormat, "DateFormat", dateFormat, "TimeFormat", timeFormat, "IsEncrypted", isEncrypted,
            "TransactionIdentifierBit", transactionIdentifierBit, "TransactionIdentifierValue", transactionIdentifierValue, "IsFreeScan", isFreeScan, "Modified_By", userId };
        // @Id goes first and is only referenced by the update's where clause; the insert ignores
        // it.
        var args = new System.Collections.Generic.List<object> { "@Id", terminalDatatypeId };
        var columns = new System.Collections.Generic.List<string>();
        // Steps by two over the name/value pairs, so values must keep an even length.
        for (int i = 0; i < values.Length; i += 2)
        {
            columns.Add((string)values[i]);
            // The parameter name is "@" plus the column name, which is what both SQL forms below
            // refer to.
            args.Add("@" + values[i]);
            args.Add(values[i + 1]);
        }
        int brand;
        // Only the insert writes BrandId; the update leaves it out, which is how a change keeps
        // the make. Both set Modified_Date with now().
        string sql = mode == "I"
            ? "insert into TA_Tbl_TerminalDatatype(" + string.Join(", ", columns) + ", BrandId, Modified_Date) values(@" + string.Join(", @", columns) + ", @Brand, now())"
            : "update TA_Tbl_TerminalDatatype set " + string.Join(", ", columns.ConvertAll(c => c + "=@" + c)) + ", Modified_Date=now() where TerminalDatatype_ID=@Id";
        // @Brand is added for both modes; the update text does not refer to it.
        args.Add("@Brand");
        // A brandId that does not parse, null included, is stored as 0; "7" is stored as 7.
        args.Add(int.TryParse(brandId, out brand) ? brand : 0);
        // One statement per call: either a single insert or an update of the row with
        // TerminalDatatype_ID=@Id.
        DBHelper.ExecuteNonQuery(sql, args.ToArray());
    }

    /// <summary>Acts on the data types of a comma list: "TemporaryDelete" marks them deleted, "Restore" brings them back, "PermanentDelete" removes them.</summary>
    public void PermanentDeleteTerminalDataTypes(string terminalDatatypeIds, int userId, string mode)
    {
        // find_in_set matches exact comma separated items, so spaces are removed first: "3, 5"
        // becomes "3,5" and matches ids 3 and 5.
        string ids = (terminalDatatypeIds ?? "").Replace(" ", "");
        // Any mode other than the three named ones runs no statement.
        if (mode == "PermanentDelete")
            DBHelper.ExecuteNonQuery("delete from TA_Tbl_TerminalDatatype where find_in_set(TerminalDatatype_ID, @Ids)", "@Ids", ids);
        else if (mode == "TemporaryDelete" || mode == "Restore")
            DBHelper.ExecuteNonQuery("update TA_Tbl_TerminalDatatype set IsDeleted=@Deleted, Modified_By=@User, Modified_Date=now() where find_in_set(TerminalDatatype_ID, @Ids)",
                "@Deleted", mode == "TemporaryDelete" ? 1 : 0, "@User", userId, "@Ids", ids);
    }

    /// <summary>The live data types with the same name as this one: a restore is refused while there is one.</summary>
    public int CheckRestoreTerminalDataType(int terminalDatatypeId)
    {
        // Returns the number of other live rows sharing the name, not 0/1; callers treat any
        // non-zero count as a refusal.
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_TerminalDatatype o join TA_Tbl_TerminalDatatype d on d.Raw_Data_Format=o.Raw_Data_Format " +
            "where o.TerminalDatatype_ID=@Id and d.TerminalDatatype_ID<>@Id and d.IsDeleted=0", "@Id", terminalDatatypeId));
    }

    /// <summary>Runs a make's set-up script (its trigger and table) on the terminal's own database, through OLE DB.</summary>
    public void ExecuteTriggerAndTableScript(string script, string connectionString)
    {
        // The connection string is used as given, not encrypted, and the using block closes the
        // connection even when the script fails.
        using (var connection = new OleDbConnection(connectionString))
        {
            connection.Open();
            // The whole script runs as a single command; whatever ExecuteScalar returns is
            // discarded.
            new OleDbCommand(script, connection).ExecuteScalar();
        }
    }

    // The terminal list's count and device sync.

    /// <summary>How many live terminals there are.</summary>
    public int intTerminalCreationCount()
    {
        // Deleted terminals are not counted.
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Terminal where IsDeleted=0"));
    }

    /// <summary>The readers (nReaderIdn, sName, DataType) in the punch table of the RDBMS data types that use this database (read through SqlClient): each reader number once, with the data type's id.</summary>
    public DataSet Select_DeviceFromBiostar(string connectionString)
    {
        DataSet ds = new DataSet();
        // The DataTable is added to the DataSet first, so the single result table is at index 0.
        DataTable readers = ds.Tables.Add();
        // Columns added by name alone are string columns, so reader numbers and data type ids are
        // stored as text.
        foreach (string column in new[] { "nReaderIdn", "sName", "DataType" }) readers.Columns.Add(column);
        // Only live RDBMS data types match, and the stored ConnectionString is compared with the
        // encrypted form of the given string.
        foreach (DataRow type in DBHelper.ExecuteDataTable("select TerminalDatatype_ID, TableName, RDBMS_ReaderNo from TA_Tbl_TerminalDatatype where IsDeleted=0 and FileType='RDBMS' and ConnectionString=@Conn",
            "@Conn", Encryption.Encrypt(connectionString ?? "", "")).Rows)
        {
            DataTable found = new DataTable();
            // The column and table come from the data type's stored RDBMS_ReaderNo and TableName;
            // Fill opens and closes the SqlConnection itself.
            new System.Data.SqlClient.SqlDataAdapter("select distinct " + type["RDBMS_ReaderNo"] + " from " + type["TableName"], new System.Data.SqlClient.SqlConnection(connectionString)).Fill(found);
            // The reader number fills both nReaderIdn and sName. distinct applies per data type,
            // so a reader number read by two data types appears twice.
            foreach (DataRow reader in found.Rows) readers.Rows.Add(reader[0], reader[0], type["TerminalDatatype_ID"]);
        }
        // With no matching data type the table still has its three columns and no rows.
        return ds;
    }
}
