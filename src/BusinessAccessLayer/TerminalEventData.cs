using System.Data;
using DataAccessLayer;

/// <summary>Terminals (TA_Tbl_Terminal): the devices that record punches.</summary>
public partial class TerminalEventData
{
    /// <summary>The terminals; deleted ones only for SuperAdmin.</summary>
    public DataSet SelectTerminalDetails(string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select Terminal_Id, Terminal_ReaderID, Terminal_Name, Terminal_Description, TerminalDatatype_ID, IsDeleted from TA_Tbl_Terminal " +
            "where IsDeleted=0 or @Group='SuperAdmin' order by Terminal_ReaderID", "@Group", userGroupName ?? "");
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
}
