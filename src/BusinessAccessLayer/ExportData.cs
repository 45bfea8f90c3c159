/*
 * Reads and writes the data export's settings through DBHelper. There is one FTP row, always at id
 * 1, and for each option type, data type and company there is one format row and an ordered list
 * of custom fields. A null data type is both stored and looked up as an empty string, so a save
 * and a later read that both pass null reach the same rows. To save a new field list, first call
 * DeleteCustomDataBasedOnOptionType and then Insert_CustomFieldData; the insert order sets
 * Field_Id, and the field read sorts by it.
 */
using System.Data;
using DataAccessLayer;

/// <summary>The data export's settings: the FTP server, the custom formats and field names per option, data type and company.</summary>
public partial class ExportData
{
    /// <summary>
    /// Reads the FTP_Id 1 row, the same row the save writes; an empty table means nothing has been
    /// saved yet.
    /// </summary>
    public DataSet SelectFTPConfiguration()
    {
        return DBHelper.ExecuteDataSet("select Address, UserName, Password, Port from TA_Tbl_FTPConfiguration where FTP_Id=1");
    }

    /// <summary>Keeps the one FTP configuration (the password as given, already encrypted).</summary>
    public void InsertUpdateFTPConfiguration(string address, string userName, string password, string port)
    {
        // FTP_Id is always written as 1, the id the read asks for.
        DBHelper.ExecuteNonQuery("replace into TA_Tbl_FTPConfiguration(FTP_Id, Address, UserName, Password, Port) values(1, @A, @U, @P, @Port)",
            "@A", address, "@U", userName, "@P", password, "@Port", port);
    }

    /// <summary>The saved fields of the option: FieldName, UserDefinedFieldName, FieldType, and column_name (the name the export gives it).</summary>
    public DataSet GetCustomFieldNamesForExportData(string optionType, string dataType, int companyId)
    {
        // The if() falls back to FieldName when no user-defined name was given, so FieldName
        // "Code" with UserDefinedFieldName '' gives column_name "Code". Sorting by Field_Id keeps
        // the order in which Insert_CustomFieldData added the rows.
        return DBHelper.ExecuteDataSet("select FieldName, UserDefinedFieldName, FieldType, if(UserDefinedFieldName='', FieldName, UserDefinedFieldName) as column_name " +
            "from TA_Tbl_ExportCustomFields where OptionType=@O and DataType=@D and CompanyID=@C order by Field_Id", "@O", optionType, "@D", dataType ?? "", "@C", companyId);
    }

    /// <summary>
    /// No row means no custom format has been saved for this option, data type and company.
    /// </summary>
    public DataSet GetCustomFormatsForExportData(string optionType, string dataType, int companyId)
    {
        return DBHelper.ExecuteDataSet("select DateFormat, TimeFormat, DateTimeFormat, XML_RootTag, XML_FirstChildTag from TA_Tbl_ExportCustomFormat " +
            "where OptionType=@O and DataType=@D and CompanyID=@C", "@O", optionType, "@D", dataType ?? "", "@C", companyId);
    }

    /// <summary>
    /// Null formats and tags are saved as empty strings, and tags are trimmed, so " root " is
    /// stored as "root".
    /// </summary>
    public void InsertUpdateCustomFormatForExportData(string optionType, string dateFormat, string timeFormat, string dateTimeFormat, string rootTag, string firstChildTag,
        string dataType, int companyId)
    {
        DBHelper.ExecuteNonQuery("replace into TA_Tbl_ExportCustomFormat(OptionType, DataType, CompanyID, DateFormat, TimeFormat, DateTimeFormat, XML_RootTag, XML_FirstChildTag) " +
            "values(@O, @D, @C, @DF, @TF, @DTF, @Root, @Child)", "@O", optionType, "@D", dataType ?? "", "@C", companyId, "@DF", dateFormat ?? "", "@TF", timeFormat ?? "",
            "@DTF", dateTimeFormat ?? "", "@Root", (rootTag ?? "").Trim(), "@Child", (firstChildTag ?? "").Trim());
    }

    /// <summary>
    /// Removes every custom field of the option, data type and company; without this call before
    /// Insert_CustomFieldData, the old fields would remain next to the new ones.
    /// </summary>
    public void DeleteCustomDataBasedOnOptionType(string optionType, string dataType, int companyId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_ExportCustomFields where OptionType=@O and DataType=@D and CompanyID=@C", "@O", optionType, "@D", dataType ?? "", "@C", companyId);
    }

    /// <summary>Adds the rows (OptionType, FieldName, UserDefinedFieldName, FieldType, DataType, CompanyID) in their order.</summary>
    public void Insert_CustomFieldData(DataTable fields)
    {
        // Runs one insert per row, in row order, so a failure partway leaves the earlier rows
        // saved. An empty FieldType is stored as "Normal", and CompanyID must convert to int or
        // Convert.ToInt32 throws.
        foreach (DataRow r in fields.Rows)
            DBHelper.ExecuteNonQuery("insert into TA_Tbl_ExportCustomFields(OptionType, DataType, CompanyID, FieldName, UserDefinedFieldName, FieldType) values(@O, @D, @C, @F, @U, @T)",
                "@O", r["OptionType"].ToString(), "@D", r["DataType"].ToString(), "@C", System.Convert.ToInt32(r["CompanyID"]), "@F", r["FieldName"].ToString(),
                "@U", r["UserDefinedFieldName"].ToString().Trim(), "@T", r["FieldType"].ToString() == "" ? "Normal" : r["FieldType"].ToString());
    }
}
