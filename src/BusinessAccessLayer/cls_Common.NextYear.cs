using System;
using System.Data;
using DataAccessLayer;

/// <summary>The year after the active one.</summary>
public partial class cls_Common
{
    /// <summary>The year setting that follows the active one (YearSettings_Id, FromDate, ToDate); no row when none is set up.</summary>
    public DataSet GetNextYearsetting()
    {
        return DBHelper.ExecuteDataSet("select n.YearSettings_Id, n.From_Date as FromDate, n.To_Date as ToDate from TA_Tbl_YearSettings n join TA_Tbl_YearSettings a on a.Is_Active=1 " +
            "where n.From_Date>a.To_Date order by n.From_Date limit 1");
    }
}
