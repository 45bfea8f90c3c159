using System;
using DataAccessLayer;

/// <summary>The limits of the demo version (a site without a licence).</summary>
public partial class DemoVersion
{
    /// <summary>Whether the demo may create another year: it keeps at most two.</summary>
    public bool DVCheckYearSetting()
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_YearSettings")) < 2;
    }
}
