using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DataAccessLayer;

/// <summary>The audit trail settings (which tables and fields are recorded on insert, update and delete) and the triggers that record them in TA_Tbl_AuditTrail.</summary>
public partial class AuditTrailEventData
{
    /// <summary>Whether the settings were saved before.</summary>
    public bool IsAuditTrailBeforeSaved()
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Audit_Table_Name")) > 0;
    }

    /// <summary>The tables offered (id, TableName, Description: the page's name).</summary>
    public DataSet SelectAllTableNames()
    {
        return DBHelper.ExecuteDataSet("select id, TableName, Description from TA_Tbl_Audit_TableList order by id");
    }

    /// <summary>The offered table's columns (id: the table's, ColumnName, Description), binary columns left out.</summary>
    public DataSet SelectAllColumnNames(decimal tableId)
    {
        return DBHelper.ExecuteDataSet("select t.id, c.COLUMN_NAME as ColumnName, replace(c.COLUMN_NAME, '_', ' ') as Description from TA_Tbl_Audit_TableList t " +
            "join information_schema.COLUMNS c on c.TABLE_SCHEMA=database() and c.TABLE_NAME=t.TableName where t.id=@Id and c.DATA_TYPE not like '%blob' " +
            "order by c.ORDINAL_POSITION", "@Id", (int)tableId);
    }

    /// <summary>The saved tables (TableID, TableName, Status: audited).</summary>
    public DataSet SelectAllAuditTableNames()
    {
        return DBHelper.ExecuteDataSet("select TableID, TableName, Status from TA_Tbl_Audit_Table_Name order by TableID");
    }

    /// <summary>The saved fields of a table (FieldID, TableID, FieldName, InsertBit, UpdateBit, DeleteBit, Status).</summary>
    public DataSet SelectAllAuditColumnNames(decimal tableId)
    {
        return DBHelper.ExecuteDataSet("select FieldID, TableID, FieldName, InsertBit, UpdateBit, DeleteBit, Status from TA_Tbl_Audit_Field where TableID=@Id order by FieldID",
            "@Id", (int)tableId);
    }

    /// <summary>Saves a table (again: its fields saved before are dropped, the fields follow); its TableID.</summary>
    public DataSet InsertAuditTable(string tableName, string pageName, bool status)
    {
        return DBHelper.ExecuteDataSet("insert into TA_Tbl_Audit_Table_Name(TableName, PageName, Status) values(@T, @P, @S) on duplicate key update PageName=@P, Status=@S; " +
            "delete f from TA_Tbl_Audit_Field f join TA_Tbl_Audit_Table_Name t on t.TableID=f.TableID where t.TableName=@T; " +
            "select TableID from TA_Tbl_Audit_Table_Name where TableName=@T", "@T", tableName, "@P", pageName, "@S", status);
    }

    /// <summary>Saves a field of a saved table with the actions recorded.</summary>
    public void InsertAuditField(decimal tableId, string fieldName, string labelName, bool insert, bool update, bool delete, bool status)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_Audit_Field(TableID, FieldName, LabelName, InsertBit, UpdateBit, DeleteBit, Status) values(@T, @F, @L, @I, @U, @D, @S)",
            "@T", (int)tableId, "@F", fieldName, "@L", labelName, "@I", insert, "@U", update, "@D", delete, "@S", status);
    }

    /// <summary>Rebuilds the table's three triggers from comma lists of its fields (empty: no trigger for that action); only tables offered and
    /// their real columns are used. How many triggers were made.</summary>
    public int TriggerCreation(string tableName, string insertFields, string updateFields, string deleteFields)
    {
        if (Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Audit_TableList where TableName=@T", "@T", tableName)) == 0)
            return 0;
        var columns = new HashSet<string>(DBHelper.ExecuteDataTable("select COLUMN_NAME from information_schema.COLUMNS where TABLE_SCHEMA=database() and TABLE_NAME=@T",
            "@T", tableName).Rows.Cast<DataRow>().Select(r => Convert.ToString(r[0])), StringComparer.OrdinalIgnoreCase);
        int made = 0;
        foreach (var action in new[] { Tuple.Create("Insert", insertFields), Tuple.Create("Update", updateFields), Tuple.Create("Delete", deleteFields) })
        {
            string trigger = "TA_Audit_" + tableName + "_" + action.Item1;
            DBHelper.ExecuteNonQuery("drop trigger if exists `" + trigger + "`");
            var fields = (action.Item2 ?? "").Split(',').Select(f => f.Trim()).Where(columns.Contains).Distinct().ToList();
            if (fields.Count == 0)
                continue;
            string body = string.Concat(fields.Select(f => "insert into TA_Tbl_AuditTrail(Table_Name, Operation, Field_Name, Old_Value, New_Value, Changed_Date) select '" +
                tableName + "', '" + action.Item1 + "', '" + f + "', " + (action.Item1 == "Insert" ? "null" : "OLD.`" + f + "`") + ", " +
                (action.Item1 == "Delete" ? "null" : "NEW.`" + f + "`") + ", now()" + (action.Item1 == "Update" ? " from dual where not (OLD.`" + f + "` <=> NEW.`" + f + "`)" : "") + "; "));
            DBHelper.ExecuteNonQuery("create trigger `" + trigger + "` after " + action.Item1.ToLower() + " on `" + tableName + "` for each row begin " + body + "end");
            made++;
        }
        return made;
    }
}
