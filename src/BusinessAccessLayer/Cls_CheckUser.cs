using System.Data;
using DataAccessLayer;

/// <summary>Users: log-in check and page rights.</summary>
public partial class Cls_CheckUser
{
    /// <summary>The user whose login name and password hash match, with the employee and group; no row when they don't.</summary>
    public DataSet CheckUser(string loginName, string passwordHash)
    {
        return DBHelper.ExecuteDataSet(
            "select l.Login_Name, l.UserGroup_Id, e.Employee_Auto_Id, e.Employee_Code_Id, e.Employee_Name, e.Email_Id, e.Grade_Level, g.GroupName " +
            "from TA_Tbl_Login l join TA_Tbl_Employee e on e.Employee_Auto_Id=l.Employee_Auto_Id join TA_Tbl_UserGroup g on g.UserGroup_Id=l.UserGroup_Id " +
            "where l.Login_Name=@Login and l.Password=@Password", "@Login", loginName, "@Password", passwordHash);
    }

    /// <summary>The group's rights row on a page (addPrv, modifyPrv, deletePrv, viewPrv); with a privilege named, only when the group holds it.</summary>
    public DataSet checkRights(int pageId, int userGroupId, string privilege)
    {
        string column = System.Array.Find(new[] { "addPrv", "modifyPrv", "deletePrv", "viewPrv" }, c => string.Equals(c, (privilege ?? "").Trim(), System.StringComparison.OrdinalIgnoreCase));
        return DBHelper.ExecuteDataSet(
            "select addPrv, modifyPrv, deletePrv, viewPrv from TA_Tbl_UserRights where Page_Id=@Page and UserGroup_Id=@Group" + (column != null ? " and " + column + "=1" : ""),
            "@Page", pageId, "@Group", userGroupId);
    }

    /// <summary>Whether the group sees only the user's own data: its IndividualUsers flag, 0 for an unknown group.</summary>
    public int CheckIndividualUser(string groupName)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select IndividualUsers from TA_Tbl_UserGroup where GroupName=@Name", "@Name", groupName ?? "") ?? 0);
    }
}
