using System.Data;
using DataAccessLayer;

/// <summary>Shift business methods, and the company list that several pages share.</summary>
public partial class ShiftEvenData
{
    /// <summary>The live companies (organization units at level 1) that the user's level rights allow ("0" or "": every one).</summary>
    public DataSet SelectCompany(string userGroupName, string levelRights, int companyId)
    {
        return DBHelper.ExecuteDataSet(
            "select Level_Id as CompanyId, Level_Name as CompanyName from TA_Tbl_OrgLevel where Level_Type=1 and Is_Deleted=0 " +
            "and (@Rights='0' or @Rights='' or find_in_set(Level_Id, @Rights)) and (@Company=0 or Level_Id=@Company) order by Level_Name",
            "@Rights", levelRights ?? "", "@Company", companyId);
    }
}
