using System;
using System.Data;
using DataAccessLayer;

/// <summary>Common business methods shared by the pages: user group, settings, year settings, error log, menus.</summary>
public partial class cls_Common
{
    public DataSet SelectGroupName(int userGroupId)
    {
        return DBHelper.ExecuteDataSet("select GroupName as groupName, if(HasSpecialRights=1,'True','False') as hasSpecialRights, if(IndividualUsers=1,'True','False') as IndividualUsers from TA_Tbl_UserGroup where UserGroup_Id=@Id", "@Id", userGroupId);
    }

    /// <summary>Whether mandatory pages are checked: one row with MandatoryChecking (also named MANDATORY, MANDENABLE), or none when never set.</summary>
    public DataSet GetCheckMandatory()
    {
        return DBHelper.ExecuteDataSet("select Setting_Value as MandatoryChecking, Setting_Value as MANDATORY, Setting_Value as MANDENABLE from TA_Tbl_Settings where Setting_Name='MandatoryChecking'");
    }

    /// <summary>The active year setting with its period split for display.</summary>
    public DataSet GetYearsetting()
    {
        return DBHelper.ExecuteDataSet(
            "select YearSettings_Id, date_format(From_Date,'%d-%b-%Y') as YearSettingFromDate, date_format(To_Date,'%d-%b-%Y') as YearSettingToDate, " +
            "year(From_Date) as StartYear, monthname(From_Date) as StartMonth, year(To_Date) as EndYear, monthname(To_Date) as EndMonth, From_Date as FromDate, " +
            // The holiday and temporary weekday pages' names: the period as shown, and its end.
            YearSettingsEventData.Period + " as YearSetting, To_Date as ToDate, " +
            // The transaction and report masters' names: the year kept, today's pay month, the server's date and the date formats.
            "(select count(*) from TA_Tbl_YearSettings) as NO_OF_YEARS_IN_HISTORY, monthname(To_Date) as CUTOFF_MONTH, year(From_Date) as Migrated_Year, " +
            "year(curdate()) as PAY_CYCLE_YEAR, month(curdate()) as PAY_CYCLE_MONTH, year(curdate()) as PAYROLL_YEAR, month(curdate()) as PAYROLL_MONTH, " +
            "date_format(now(),'%d-%b-%Y') as SERVER_DATE, date_format(now(),'%H:%i') as SERVER_TIME, curdate() as DAILY_SERVER_DATE, " +
            "curdate() - interval (dayofmonth(curdate()) - 1) day as PAYROLLPERIOD, 0 as EMP_ENABLE_IMG, '-' as DATE_SEPARATOR, '' as BIMETRIC_EDIT_LIMIT, " +
            "(select Setting_Value from TA_Tbl_Settings where Setting_Name='MDateFormat') as DATE_PATTERN, (select Setting_Value from TA_Tbl_Settings where Setting_Name='MTimeFormat') as TIME_PATTERN " +
            "from TA_Tbl_YearSettings where Is_Active=1 order by YearSettings_Id desc limit 1");
    }

    /// <summary>The first day of the current month (yyyy-MM-dd).</summary>
    public string CurrentMonthStartDate()
    {
        return System.Convert.ToString(DBHelper.ExecuteScalar("select date_format(curdate(), '%Y-%m-01')"));
    }

    /// <summary>A date typed in the given display format as yyyy-MM-dd; empty stays empty, text that isn't such a date comes back as it was.</summary>
    public string DateConvertion(string format, string date)
    {
        DateTime value;
        if (string.IsNullOrEmpty(date) || !DateTime.TryParseExact(date.Trim(), format, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out value))
            return date;
        return value.ToString("yyyy-MM-dd");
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

    // The levels from the top down to a level, kept by GetParentLevels_FromLevelID.
    DataSet parentLevels;

    /// <summary>Finds the levels from the top down to a level (LevelId, LevelName, ParentLevelId), for GetParentLevels.</summary>
    public void GetParentLevels_FromLevelID(int levelId)
    {
        parentLevels = DBHelper.ExecuteDataSet(
            "with recursive c as (select Level_Id, Level_Name, Parent_Level_Id, 0 as Depth from TA_Tbl_Level where Level_Id=@Id union all " +
            "select l.Level_Id, l.Level_Name, l.Parent_Level_Id, c.Depth+1 from TA_Tbl_Level l join c on l.Level_Id=c.Parent_Level_Id where c.Depth<50) " +
            "select Level_Id as LevelId, Level_Name as LevelName, Parent_Level_Id as ParentLevelId from c order by Depth desc", "@Id", levelId);
    }

    /// <summary>The levels that GetParentLevels_FromLevelID found, top first.</summary>
    public DataSet GetParentLevels()
    {
        return parentLevels;
    }

    /// <summary>A level's name (levelName); no row for an unknown level.</summary>
    public DataSet GetOrgLevel_FromLevelID(int levelId)
    {
        return DBHelper.ExecuteDataSet("select Level_Name as levelName from TA_Tbl_Level where Level_Id=@Id", "@Id", levelId);
    }

    /// <summary>The ids of the units from the top down to a unit.</summary>
    public DataTable GetParentLevelIdsForEmailScheduler(int unitId)
    {
        org_levelsEventData units = new org_levelsEventData();
        units.GetOrgParentLevels_FromID(unitId);
        return units.GetOrgParentLevels().Tables[0];
    }

    /// <summary>The menu rows under a parent page (0: the top groups) that the group holds a right on, in the edition given ("": every edition).</summary>
    public DataSet getUserMenu(int parentId, int userGroupId, string version)
    {
        return DBHelper.ExecuteDataSet(
            "select p.Page_Id as pageId, p.Display_Name as displayName, p.Page_Path as path from TA_Tbl_Page p " +
            "join TA_Tbl_UserRights r on r.Page_Id=p.Page_Id and r.UserGroup_Id=@Group and (r.viewPrv=1 or r.addPrv=1 or r.modifyPrv=1 or r.deletePrv=1) " +
            "where p.Parent_Id=@Parent and (ifnull(@Version,'')='' or ifnull(p.Edition,'')='' or find_in_set(@Version, p.Edition)) order by p.Page_Order, p.Page_Id",
            "@Parent", parentId, "@Group", userGroupId, "@Version", version ?? "");
    }

    /// <summary>"ReportsMenu": the pages that hold a third menu level (ParentIdForSubMenu); a page id: that level's rows.</summary>
    public DataSet getReportMenu(string menu, int userGroupId)
    {
        return getReportMenu(menu, userGroupId, "");
    }

    public DataSet getReportMenu(string menu, int userGroupId, string version)
    {
        if (menu != "ReportsMenu")
            return getUserMenu(Convert.ToInt32(menu), userGroupId, version);
        return DBHelper.ExecuteDataSet(
            "select distinct p.Parent_Id as ParentIdForSubMenu from TA_Tbl_Page p join TA_Tbl_Page s on s.Page_Id=p.Parent_Id and s.Parent_Id<>0 " +
            "join TA_Tbl_UserRights r on r.Page_Id=p.Page_Id and r.UserGroup_Id=@Group and (r.viewPrv=1 or r.addPrv=1 or r.modifyPrv=1 or r.deletePrv=1)",
            "@Group", userGroupId);
    }

    /// <summary>The active news of one side ("LeftNewsEvent" or "RightNewsEvent") whose period covers today.</summary>
    public DataSet getNewsBanner(string position)
    {
        return DBHelper.ExecuteDataSet(
            "select NewsEvent_Id, NewsEventTitle, NewsEventDescription from TA_Tbl_NewsEvents where NewsEventActive=1 and Is_Deleted=0 " +
            "and (case when @Position='RightNewsEvent' then Right_News else Left_News end)=1 " +
            "and curdate() between ifnull(NewsEventFromDate, curdate()) and ifnull(NewsEventToDate, curdate()) order by NewsEvent_Id desc",
            "@Position", position);
    }

    /// <summary>1 when the page is in the installed page list (TA_Tbl_Page, which a licence update rewrites), else 0.</summary>
    public int CheckPageExistsInLicense(int pageId)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Page where Page_Id=@Page", "@Page", pageId)) > 0 ? 1 : 0;
    }

    /// <summary>The startup script that selects a text box's text.</summary>
    public string SelectAll(System.Web.UI.WebControls.TextBox textBox)
    {
        return "<script language='javascript'>document.getElementById('" + textBox.ClientID + "').select();</script>";
    }

    /// <summary>Sends an HTML mail through the mail server of the Web.config settings (SMTPClientHost, SMTPPort, SSLEnable, MailAuthentication...).</summary>
    public void SendMail(System.Net.Mail.MailMessage message)
    {
        var settings = System.Configuration.ConfigurationManager.AppSettings;
        var client = new System.Net.Mail.SmtpClient(settings["SMTPClientHost"], Convert.ToInt32(settings["SMTPPort"]));
        client.EnableSsl = settings["SSLEnable"] == "1";
        if (settings["MailAuthentication"] == "1")
            client.Credentials = new System.Net.NetworkCredential(settings["MailAuthenticateUser"],
                Cryptographys.Cryptography.Decrypt(settings["MailAuthenticatePassword"], "ENCRYPTION_KEY_PLACEHOLDER"));
        message.IsBodyHtml = true;
        client.Send(message);
    }

    /// <summary>How many logins of the employee have this password hash (0: a wrong password); only the signed-in login when there is one.</summary>
    public int CheckPassword(string employeeId, string passwordHash)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Login where Employee_Auto_Id=@Emp and Password=@Password and (@Login='' or Login_Name=@Login)",
            "@Emp", employeeId, "@Password", passwordHash, "@Login", SignedInLogin()));
    }

    /// <summary>Sets the password hash of the employee's signed-in login, or of all the employee's logins when no one is signed in.</summary>
    public void UpdatePassword(string employeeId, string passwordHash)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Login set Password=@Password where Employee_Auto_Id=@Emp and (@Login='' or Login_Name=@Login)",
            "@Emp", employeeId, "@Password", passwordHash, "@Login", SignedInLogin());
    }

    static string SignedInLogin()
    {
        var context = System.Web.HttpContext.Current;
        return context != null && context.Session != null ? Convert.ToString(context.Session["UserID"]) : "";
    }

    /// <summary>A date ("D") typed in the display format as yyyy-MM-dd, as DateConvertion.</summary>
    public string DateTimeConvertion(string format, string date, string kind)
    {
        // With a time in the format ("B": both, "T": time), the time is kept.
        DateTime value;
        if (kind == "D" || string.IsNullOrEmpty(date) || !DateTime.TryParseExact(date.Trim(), format, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out value))
            return DateConvertion(format, date);
        return value.ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>One news item (not deleted).</summary>
    public DataSet getNewsByID(int newsId)
    {
        return DBHelper.ExecuteDataSet("select NewsEvent_Id, NewsEventTitle, NewsEventDescription from TA_Tbl_NewsEvents where NewsEvent_Id=@Id and Is_Deleted=0", "@Id", newsId);
    }

    /// <summary>The help topics in order: title, HTML body.</summary>
    public DataSet GetHelpContent()
    {
        return DBHelper.ExecuteDataSet("select Help_Title, Help_Content from TA_Tbl_HelpContent order by Help_Order, Help_Id");
    }

    /// <summary>The year setting after the active one (YearSettings_Id), no row when none is defined.</summary>
    public DataSet GetSuccessiveYearsetting()
    {
        return DBHelper.ExecuteDataSet("select n.YearSettings_Id from TA_Tbl_YearSettings n join TA_Tbl_YearSettings a on a.Is_Active=1 and n.From_Date>a.To_Date order by n.From_Date limit 1");
    }
}
