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
}
