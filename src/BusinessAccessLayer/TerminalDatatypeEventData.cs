using System.Data;
using DataAccessLayer;

/// <summary>Terminal data types (TA_Tbl_TerminalDatatype): how a terminal's punches are read (a file, or an RDBMS with its connection string).</summary>
public partial class TerminalDatatypeEventData
{
    /// <summary>The data types; deleted ones only for SuperAdmin.</summary>
    public DataSet Select_TerminalDatatype(string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select TerminalDatatype_ID, FileType, BrandId, ConnectionString, IsDeleted from TA_Tbl_TerminalDatatype " +
            "where IsDeleted=0 or @Group='SuperAdmin' order by TerminalDatatype_ID", "@Group", userGroupName ?? "");
    }
}
