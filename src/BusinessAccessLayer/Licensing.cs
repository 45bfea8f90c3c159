using System;
using DataAccessLayer;

/// <summary>What the licence (or the demo) allows: employees activated and the edition's default grade.</summary>
public partial class Licensing
{
    /// <summary>Activates the first employees up to the licensed count and deactivates the rest.</summary>
    public void ActivateEmployeeBasedOnLicence(string noOfEmployees)
    {
        // Without a licensed count (the session holds none) the employees stay as they are.
        if (string.IsNullOrEmpty(noOfEmployees)) return;
        DBHelper.ExecuteNonQuery(
            "update TA_Tbl_Employee e left join (select Employee_Auto_Id from TA_Tbl_Employee order by Employee_Auto_Id limit " + Convert.ToInt32(noOfEmployees) + ") f " +
            "on f.Employee_Auto_Id=e.Employee_Auto_Id set e.Licence_Activated = (f.Employee_Auto_Id is not null)");
    }

    /// <summary>The enterprise edition has no default grade for the standard and express editions.</summary>
    public void EnterpriseGradeUpdation()
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_Settings where Setting_Name='SEGrade'");
    }

    public void UpdateDefaultGradeForSEFromDemo(string settingName, int grade, int empAutoId)
    {
        DBHelper.ExecuteNonQuery("replace into TA_Tbl_Settings(Setting_Name, Setting_Value) values(@Name, @Grade)", "@Name", settingName, "@Grade", grade);
        DBHelper.ExecuteNonQuery("update TA_Tbl_Employee set Grade_Level=@Grade where Employee_Auto_Id=@Emp", "@Grade", grade, "@Emp", empAutoId);
    }

    // The licence requests sent, the installed licence's values and page list.

    /// <summary>The program's version (versionNumber), sent with a licence request.</summary>
    public System.Data.DataSet GettingVersionNumber()
    {
        return DBHelper.ExecuteDataSet("select Setting_Value as versionNumber from TA_Tbl_Settings where Setting_Name='Version'");
    }

    /// <summary>The newest licence request still waiting for its licence (RequestID), or no row.</summary>
    public System.Data.DataSet SelectLicenseRequestID()
    {
        return DBHelper.ExecuteDataSet("select RequestID from TA_Tbl_LicenseRequest where Is_Pending=1 order by Request_Date desc, RequestID desc limit 1");
    }

    /// <summary>The newest licence request, answered or not (RequestID), to fetch its licence again.</summary>
    public System.Data.DataSet SelectLicenseRequestIDReactivation()
    {
        return DBHelper.ExecuteDataSet("select RequestID from TA_Tbl_LicenseRequest order by Request_Date desc, RequestID desc limit 1");
    }

    /// <summary>Keeps a request as the licence server numbered it, for this machine, pending or not.</summary>
    public void InsertLicenseResponseData(long requestId, string macAddress, bool isPending)
    {
        DBHelper.ExecuteNonQuery("replace into TA_Tbl_LicenseRequest(RequestID, Mac_Address, Is_Pending, Request_Date) values(@Id, @Mac, @Pending, now())",
            "@Id", requestId, "@Mac", macAddress ?? "", "@Pending", isPending);
    }

    public void UpdateResponseDetails(long requestId, bool isPending)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_LicenseRequest set Is_Pending=@Pending where RequestID=@Id", "@Id", requestId, "@Pending", isPending);
    }

    /// <summary>The newest pending request with the server's answer on it (Result, empty when none came): a pending answer holds back a stand-alone licence.</summary>
    public System.Data.DataSet SelectLICPendingForwardedRecords()
    {
        return DBHelper.ExecuteDataSet("select ifnull(Result,'') as Result from TA_Tbl_LicenseRequest where Is_Pending=1 order by Request_Date desc, RequestID desc limit 1");
    }

    /// <summary>Replaces the installed licence's values (each already encrypted by the caller).</summary>
    public void InsertIntoProtectionTable(string noOfEmployee, string isModify, string noOfModule, string noOfTerminal, string noOfConcurrentUser, string versionType,
        string macAddress, string expiryDate, string dateOfIssue, string noOfSHR, string noOfLUD, string noOfRoster, string noOfSE, string noOfOT, string noOfPH, string excludedPageIds)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_Protection; insert into TA_Tbl_Protection(No_Of_Employee, Is_Modify, No_Of_Module, No_Of_Terminal, No_Of_Concurrent_User, " +
            "Version_Type, Mac_Address, Expiry_Date, Date_Of_Issue, No_Of_SHR, No_Of_LUD, No_Of_Roster, No_Of_SE, No_Of_OT, No_Of_PH, Excluded_Page_Ids) " +
            "values(@Emp, @Modify, @Module, @Terminal, @Users, @Version, @Mac, @Expiry, @Issue, @SHR, @LUD, @Roster, @SE, @OT, @PH, @Excluded)",
            "@Emp", noOfEmployee, "@Modify", isModify, "@Module", noOfModule, "@Terminal", noOfTerminal, "@Users", noOfConcurrentUser, "@Version", versionType,
            "@Mac", macAddress, "@Expiry", expiryDate, "@Issue", dateOfIssue, "@SHR", noOfSHR, "@LUD", noOfLUD, "@Roster", noOfRoster, "@SE", noOfSE, "@OT", noOfOT,
            "@PH", noOfPH, "@Excluded", excludedPageIds);
    }

    /// <summary>Replaces the page list (menu) by the licence's (pageId, displayName, path, parentId, orderBy and, where given, ParentIdForSubMenu as the parent).</summary>
    public void InsertIntoTATblPage(System.Data.DataTable pages)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_Page");
        bool subMenu = pages.Columns.Contains("ParentIdForSubMenu");
        foreach (System.Data.DataRow row in pages.Rows)
            DBHelper.ExecuteNonQuery("replace into TA_Tbl_Page(Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) values(@Id, @Parent, @Name, @Path, @Order)",
                "@Id", Convert.ToInt32(row["pageId"]), "@Parent", Convert.ToInt32(subMenu && row["ParentIdForSubMenu"] != DBNull.Value ? row["ParentIdForSubMenu"] : row["parentId"]),
                "@Name", Convert.ToString(row["displayName"]), "@Path", Convert.ToString(row["path"]), "@Order", Convert.ToInt32(row["orderBy"]));
    }

    /// <summary>The administrator group (1) gets every right on each page of the list.</summary>
    public void UpdateUserRightsDetails()
    {
        DBHelper.ExecuteNonQuery("insert ignore into TA_Tbl_UserRights(UserGroup_Id, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv) select 1, Page_Id, 1, 1, 1, 1 from TA_Tbl_Page");
    }

    public void UpdateDefaultGradeForSE(string settingName, int grade, int empAutoId)
    {
        UpdateDefaultGradeForSEFromDemo(settingName, grade, empAutoId);
    }

    /// <summary>The employee's login group gets every right on the listed pages and their parents (comma lists).</summary>
    public void UpdateDefaultRights(string pageIds, string parentIds, int empAutoId)
    {
        DBHelper.ExecuteNonQuery("insert ignore into TA_Tbl_UserRights(UserGroup_Id, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv) " +
            "select distinct l.UserGroup_Id, p.Page_Id, 1, 1, 1, 1 from TA_Tbl_Login l join TA_Tbl_Page p on find_in_set(p.Page_Id, @Ids) or find_in_set(p.Page_Id, @Parents) " +
            "where l.Employee_Auto_Id=@Emp", "@Ids", pageIds ?? "", "@Parents", parentIds ?? "", "@Emp", empAutoId);
    }
}
