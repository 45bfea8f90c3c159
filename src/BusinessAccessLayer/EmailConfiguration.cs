using System;
using System.Data;
using DataAccessLayer;

/// <summary>Mail configuration and scheduled report mails (the e-mail schedules).</summary>
public partial class EmailConfiguration
{
    const string ScheduleColumns =
        "s.ScheduleId, s.ScheduleName, s.ReportId, s.ReportName, s.Frequency, s.DayToSend, s.DayFrom, s.DayTo, s.DateToSend, s.DateFrom, s.DateTo, " +
        "s.TimeToSend, s.EmailSendType, s.Authentication, s.FileType, s.Status, ifnull(p.Display_Name, s.ReportName) as displayName, " +
        "t.Subject, t.EmailContent, f.Filters, f.ReportType, ifnull(f.CompanyId,0) as CompanyId, " +
        "ifnull((select group_concat(m.Email_Id order by m.Id separator ';') from TA_Tbl_EmailScheduleMailIds m where m.ScheduleId=s.ScheduleId and m.MailType='To'),'') as ToEmailList, " +
        "ifnull((select group_concat(m.Email_Id order by m.Id separator ';') from TA_Tbl_EmailScheduleMailIds m where m.ScheduleId=s.ScheduleId and m.MailType='CC'),'') as CCEmailList " +
        "from TA_Tbl_EmailSchedule s left join TA_Tbl_Page p on p.Page_Id=s.ReportId left join TA_Tbl_EmailScheduleTemplate t on t.ScheduleId=s.ScheduleId " +
        "left join TA_Tbl_EmailScheduleFilters f on f.ScheduleId=s.ScheduleId ";

    /// <summary>A report mail schedule with its template, filters and To/CC lists (';'-separated); no row for a deleted or unknown one.</summary>
    public DataSet SelectEmailScheduleBasedOnId(int scheduleId)
    {
        return DBHelper.ExecuteDataSet("select " + ScheduleColumns + "where s.ScheduleId=@Id and s.Status<>'Deleted'", "@Id", scheduleId);
    }

    /// <summary>The schedules that are not deleted, with their creator's name (the list page's grid).</summary>
    public DataSet SelectEmailScheduleList()
    {
        return DBHelper.ExecuteDataSet("select s.ScheduleId, s.ScheduleName, s.ReportName, s.Frequency, s.Status, ifnull(e.Employee_Name, l.Login_Name) as CreatedBy " +
            "from TA_Tbl_EmailSchedule s left join TA_Tbl_Employee e on e.Employee_Auto_Id=s.CreatedBy left join TA_Tbl_Login l on l.Employee_Auto_Id=s.CreatedBy " +
            "where s.Status<>'Deleted' group by s.ScheduleId order by s.ScheduleName");
    }

    /// <summary>Adds ("I") or changes ("U") a schedule: its id, or 0 when another live schedule has the name.</summary>
    public int InsertUpdateEmailScheduleDetails(string scheduleName, int reportId, string frequency, string dayToSend, string dayFrom, string dayTo,
        int dateToSend, int dateFrom, int dateTo, string timeToSend, int createdBy, int emailSendType, int authentication, string fileType,
        int isActive, int scheduleId, string mode, string reportName)
    {
        string name = (scheduleName ?? "").Trim();
        if (name.Length == 0 || Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_EmailSchedule where ScheduleName=@Name and Status<>'Deleted' and ScheduleId<>@Id",
            "@Name", name, "@Id", mode == "U" ? scheduleId : 0)) > 0)
            return 0;
        object[] args = { "@Name", name, "@Report", reportId, "@ReportName", reportName, "@Freq", frequency, "@DaySend", dayToSend, "@DayFrom", dayFrom, "@DayTo", dayTo,
            "@DateSend", dateToSend, "@DateFrom", dateFrom, "@DateTo", dateTo, "@Time", timeToSend, "@By", createdBy, "@SendType", emailSendType,
            "@Auth", authentication, "@File", fileType, "@Status", isActive == 1 ? "Enabled" : "Disabled", "@Id", scheduleId };
        if (mode == "U")
        {
            DBHelper.ExecuteNonQuery("update TA_Tbl_EmailSchedule set ScheduleName=@Name, ReportId=@Report, ReportName=@ReportName, Frequency=@Freq, DayToSend=@DaySend, " +
                "DayFrom=@DayFrom, DayTo=@DayTo, DateToSend=@DateSend, DateFrom=@DateFrom, DateTo=@DateTo, TimeToSend=@Time, EmailSendType=@SendType, " +
                "Authentication=@Auth, FileType=@File where ScheduleId=@Id and Status<>'Deleted'", args);
            return scheduleId;
        }
        return Convert.ToInt32(DBHelper.ExecuteScalar("insert into TA_Tbl_EmailSchedule (ScheduleName, ReportId, ReportName, Frequency, DayToSend, DayFrom, DayTo, DateToSend, " +
            "DateFrom, DateTo, TimeToSend, CreatedBy, EmailSendType, Authentication, FileType, Status, Created_Date) values (@Name, @Report, @ReportName, @Freq, @DaySend, " +
            "@DayFrom, @DayTo, @DateSend, @DateFrom, @DateTo, @Time, @By, @SendType, @Auth, @File, @Status, now()); select last_insert_id();", args));
    }

    /// <summary>Keeps the schedule's mail subject and body.</summary>
    public void InsertUpdateEmailTemplate(int scheduleId, string subject, string content, string mode)
    {
        DBHelper.ExecuteNonQuery("replace into TA_Tbl_EmailScheduleTemplate (ScheduleId, Subject, EmailContent) values (@Id, @Subject, @Content)",
            "@Id", scheduleId, "@Subject", subject, "@Content", content);
    }

    /// <summary>Keeps the report filters chosen for the schedule, the report's type and the company they were chosen under.</summary>
    public void InsertUpdateEmailScheduleFilters(int scheduleId, string filters, string reportType, string mode, int companyId)
    {
        DBHelper.ExecuteNonQuery("replace into TA_Tbl_EmailScheduleFilters (ScheduleId, Filters, ReportType, CompanyId) values (@Id, @Filters, @Type, @Company)",
            "@Id", scheduleId, "@Filters", filters, "@Type", reportType, "@Company", companyId);
    }

    /// <summary>Drops the schedule's To and CC addresses (before a change stores them anew).</summary>
    public void DeleteMailIDBeforeInserting(int scheduleId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_EmailScheduleMailIds where ScheduleId=@Id", "@Id", scheduleId);
    }

    /// <summary>Adds one address ("To" or "CC") to the schedule.</summary>
    public void InsertMailIds(int scheduleId, string mailType, string emailId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_EmailScheduleMailIds (ScheduleId, MailType, Email_Id) values (@Id, @Type, @Mail)", "@Id", scheduleId, "@Type", mailType, "@Mail", emailId);
    }

    /// <summary>The report pages (menu rows under Reports) that the group may view: pageId, displayName (a resource key), path.</summary>
    public DataSet SelectReportsForEmailSchedule(string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select p.Page_Id as pageId, p.Display_Name as displayName, p.Page_Path as path from TA_Tbl_Page p " +
            "join TA_Tbl_UserRights r on r.Page_Id=p.Page_Id and r.viewPrv=1 join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id and g.GroupName=@Group " +
            "where p.Parent_Id=3 and p.Page_Path<>'' order by p.Page_Order, p.Page_Id", "@Group", userGroupName ?? "");
    }

    /// <summary>Enables, disables or deletes ("Enable", "Disable", "Delete") the schedules of a comma list of ids; the count changed.</summary>
    public int UpdateScheduleStatus(string scheduleIds, string action)
    {
        string status = action == "Enable" ? "Enabled" : action == "Disable" ? "Disabled" : action == "Delete" ? "Deleted" : null;
        if (status == null) return 0;
        return DBHelper.ExecuteNonQuery("update TA_Tbl_EmailSchedule set Status=@Status where find_in_set(ScheduleId, @Ids) and Status<>'Deleted'",
            "@Status", status, "@Ids", (scheduleIds ?? "").Replace(" ", ""));
    }

    /// <summary>The sample period a schedule would report on, seen from today: frequency 1 the last week's DayFrom to DayTo
    /// (weekday names), 2 the last month's DateFrom to DateTo (day numbers, kept within the month); one row Fromdate, Todate (dd/MM/yyyy), frequency.</summary>
    public DataSet GetSampleWeekDays(int frequency, string dayFrom, string dayTo, int dateFrom, int dateTo)
    {
        return GetSampleWeekDays(frequency, dayFrom, dayTo, dateFrom, dateTo, DateTime.Today);
    }

    public DataSet GetSampleWeekDays(int frequency, string dayFrom, string dayTo, int dateFrom, int dateTo, DateTime today)
    {
        var table = new DataTable("Table");
        table.Columns.Add("Fromdate"); table.Columns.Add("Todate"); table.Columns.Add("frequency");
        DateTime from, to;
        DayOfWeek first, last;
        if (frequency == 1 && Enum.TryParse(dayFrom, true, out first) && Enum.TryParse(dayTo, true, out last))
        {
            from = today.AddDays(-7);
            while (from.DayOfWeek != first) from = from.AddDays(-1);
            to = from;
            while (to.DayOfWeek != last) to = to.AddDays(1);
        }
        else if (frequency == 2 && dateFrom >= 1 && dateTo >= 1)
        {
            DateTime month = new DateTime(today.Year, today.Month, 1).AddMonths(-1);
            int days = DateTime.DaysInMonth(month.Year, month.Month);
            from = month.AddDays(Math.Min(dateFrom, days) - 1);
            to = month.AddDays(Math.Min(dateTo, days) - 1);
            if (to < from) to = to.AddMonths(1);
        }
        else
            return new DataSet { Tables = { table } };
        table.Rows.Add(from.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture), to.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture), frequency);
        var ds = new DataSet();
        ds.Tables.Add(table);
        return ds;
    }
}
