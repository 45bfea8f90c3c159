using System.Data;
using DataAccessLayer;

/// <summary>The punch types the movements report filters by.</summary>
public partial class PunchTypesEventdata
{
    /// <summary>The live punch type names, once each (PunchType, DataValueField).</summary>
    public DataSet SelectPunchTypeDetailsForMovementsEntry()
    {
        return DBHelper.ExecuteDataSet("select distinct PunchType, PunchType as DataValueField from TA_Tbl_PunchTypes where IsDeleted=0 order by PunchType");
    }
}
