using System.Data;
using DataAccessLayer;

// The CC mail group list that the CC group add and modify pages return to.
public partial class CCGroupEventData_Angler
{
    /// <summary>The CC groups with their company's and designation's names (CCGroupID, CompanyName, DesignationName).</summary>
    public DataSet SelectCCGroups()
    {
        return DBHelper.ExecuteDataSet("select g.CCGroupID, o.Level_Name as CompanyName, t.TitleName as DesignationName from TA_Tbl_CCGroup g " +
            "left join TA_Tbl_OrgLevel o on o.Level_Id=g.LevelID left join TA_Tbl_Title t on t.TitleId=g.DesignationID order by o.Level_Name, t.TitleName");
    }
}
