using System;
using System.Data;
using DataAccessLayer;

/// <summary>Common business methods shared by the pages: user group, settings, year settings, error log, menus.</summary>
public partial class cls_Common
{
    public DataSet SelectGroupName(int userGroupId)
    {
        return DBHelper.ExecuteDataSet("select GroupName as groupName, HasSpecialRights as hasSpecialRights, IndividualUsers from TA_Tbl_UserGroup where UserGroup_Id=@Id", "@Id", userGroupId);
    }

    /// <summary>Whether mandatory pages are checked: one row with MandatoryChecking, or none when never set.</summary>
    public DataSet GetCheckMandatory()
    {
        return DBHelper.ExecuteDataSet("select Setting_Value as MandatoryChecking from TA_Tbl_Settings where Setting_Name='MandatoryChecking'");
    }

    /// <summary>The active year setting with its period split for display.</summary>
    public DataSet GetYearsetting()
    {
        return DBHelper.ExecuteDataSet(
            "select YearSettings_Id, date_format(From_Date,'%d-%b-%Y') as YearSettingFromDate, date_format(To_Date,'%d-%b-%Y') as YearSettingToDate, " +
            "year(From_Date) as StartYear, monthname(From_Date) as StartMonth, year(To_Date) as EndYear, monthname(To_Date) as EndMonth, From_Date as FromDate " +
            "from TA_Tbl_YearSettings where Is_Active=1 order by YearSettings_Id desc limit 1");
    }

    /// <summary>Logs an error and returns its report row.</summary>
    public DataTable GetErrorVersionDetails(string pageName, string trackingPlatform, string errorMsg, string errorText)
    {
        return DBHelper.ExecuteDataTable(
            "insert into TA_Tbl_ErrorLog(Error_Time, Page_Name, Tracking_Platform, Error_Msg, Error_Text) values(now(), @Page, @Platform, @Msg, @Text); " +
            "select date_format(e.Error_Time,'%d-%b-%Y %r') as DateTime, v.Setting_Value as Version, c.Setting_Value as ClientName, concat('Bug No: ', lpad(e.Error_Id, 4, '0')) as BugId, " +
            "e.Error_Msg as BugHistory, e.Tracking_Platform as TrackingPlatform, e.Page_Name as PageName, e.Error_Msg as ErrorMsg, e.Error_Text as ErrorText " +
            "from TA_Tbl_ErrorLog e left join TA_Tbl_Settings v on v.Setting_Name='Version' left join TA_Tbl_Settings c on c.Setting_Name='ClientName' " +
            "where e.Error_Id=last_insert_id()",
            "@Page", pageName, "@Platform", trackingPlatform, "@Msg", errorMsg, "@Text", errorText);
    }

    /// <summary>Keeps the menu section and the page id the user is on.</summary>
    public void menu(string menuName, string pageId)
    {
        System.Web.HttpContext.Current.Session["MenuName"] = menuName;
        System.Web.HttpContext.Current.Session["MenuPageId"] = pageId;
    }
}
