using System;
using System.Data;
using DataAccessLayer;

/// <summary>Leave business methods, and helpers the list pages share.</summary>
public partial class LeaveEventData
{
    /// <summary>The parts of a comma separated string ("3,7" gives "3", "7").</summary>
    public string[] commaStringToArray(string strComma)
    {
        return strComma.Split(',');
    }

    /// <summary>The live leave policies (Policy_Id, PolicyName), with an extra condition when one is given.</summary>
    public DataSet SelectAllLeavePolicy(string strWhere)
    {
        return DBHelper.ExecuteDataSet("select Policy_Id, PolicyName from TA_Tbl_LeavePolicy where Is_Deleted=0" +
            (string.IsNullOrEmpty(strWhere) ? "" : " and " + strWhere) + " order by PolicyName");
    }
}
