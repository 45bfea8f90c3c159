using System;
using System.Data;
using DataAccessLayer;

/// <summary>The CC mail ids of a company's designation.</summary>
public partial class CCGroupEventData_Angler
{
    /// <summary>The mail ids (EmailId) of the users in the designation's CC groups of a kind ("P" planned, "U" unplanned, "O" others), and (Tables[1]) the group's second level flags.</summary>
    public DataSet GetCCEmailIds(int levelId, int designationId, string kind)
    {
        string table = kind == "P" ? "Planned" : kind == "U" ? "UnPlanned" : "Others";
        return DBHelper.ExecuteDataSet("select distinct e.Email_Id as EmailId from TA_Tbl_CCGroup g join TA_Tbl_CCGroup_" + table + " c on c.CCGroupID=g.CCGroupID " +
            "join TA_Tbl_Login l on l.UserGroup_Id=c.CC_" + table + " join TA_Tbl_Employee e on e.Employee_Auto_Id=l.Employee_Auto_Id where g.LevelID=@Level and g.DesignationID=@Designation and ifnull(e.Email_Id,'')<>''; " +
            "select if(MailTo_SecondLevel_Planned<>0,'True','False') as MailTo_SecondLevel_Planned, if(MailTo_SecondLevel_UnPlanned<>0,'True','False') as MailTo_SecondLevel_UnPlanned from TA_Tbl_CCGroup where LevelID=@Level and DesignationID=@Designation",
            "@Level", levelId, "@Designation", designationId);
    }
}
