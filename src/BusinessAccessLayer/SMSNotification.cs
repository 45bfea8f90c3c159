using System;
using System.Data;
using System.Globalization;
using DataAccessLayer;

/// <summary>SMS: the gateway's settings, the templates with their receivers and tags, sending through the gateway, and the log.</summary>
public partial class SMSNotification
{
    /// <summary>The gateway: ServiceUrl, DestinationKey (the name of the number's field), MessageKey (the text's), PhNo; no row before it is saved.</summary>
    public DataSet SelectGatewayDetails()
    {
        return DBHelper.ExecuteDataSet("select ServiceUrl, DestinationKey, MessageKey, PhNo from TA_Tbl_SMSGateway where Gateway_Id=1");
    }

    public void UpdatingGatewayDetails(string serviceUrl, string destinationKey, string messageKey, string phoneNumber, short modifiedBy)
    {
        DBHelper.ExecuteNonQuery(
            "insert into TA_Tbl_SMSGateway(Gateway_Id, ServiceUrl, DestinationKey, MessageKey, PhNo, Modified_By, Modified_Date) values(1, @Url, @Dest, @Msg, @Ph, @By, now()) " +
            "on duplicate key update ServiceUrl=@Url, DestinationKey=@Dest, MessageKey=@Msg, PhNo=@Ph, Modified_By=@By, Modified_Date=now()",
            "@Url", serviceUrl.Trim(), "@Dest", destinationKey.Trim(), "@Msg", messageKey.Trim(), "@Ph", phoneNumber.Trim(), "@By", modifiedBy);
    }

    /// <summary>One template (0: every one, by name) with its status as 'Enabled' or 'Disabled' and its last change.</summary>
    public DataSet SelectTemplateDetails(int templateId)
    {
        return DBHelper.ExecuteDataSet(
            "select TemplateId as Templateid, TemplateName, Message, if(Status=1, 'Enabled', 'Disabled') as Status, " +
            "ifnull(date_format(Modified_Date, '%d-%b-%Y %H:%i'), '') as LastModified, Receivers, Filters, ReportType, Tags, First_TriggeringTime, " +
            "Second_TriggeringTime, LessHrsLimitation, Continue_AbsentDays, ToEmployee from TA_Tbl_SMSTemplate where @Id=0 or TemplateId=@Id order by TemplateName",
            "@Id", templateId);
    }

    /// <summary>Enables ("Enable") or disables (anything else) the templates of a comma list of ids.</summary>
    public void UpdatingSMSTemplateStaus(string templateIds, string status, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_SMSTemplate set Status=@Status, Modified_By=@By, Modified_Date=now() where find_in_set(TemplateId, replace(@Ids, ' ', ''))",
            "@Status", status == "Enable" ? 1 : 0, "@By", modifiedBy, "@Ids", templateIds ?? "");
    }

    public void UpdatingSMSTemplateDetails(int templateId, string receivers, string firstTriggeringTime, string secondTriggeringTime, string message, string modifiedBy,
        int toEmployee, string lessHoursLimitation, short continuousAbsentDays, string filters, string reportType, string tags)
    {
        DBHelper.ExecuteNonQuery(
            "update TA_Tbl_SMSTemplate set Receivers=@Rec, First_TriggeringTime=@First, Second_TriggeringTime=@Second, Message=@Msg, Modified_By=@By, ToEmployee=@ToEmp, " +
            "LessHrsLimitation=@Less, Continue_AbsentDays=@Days, Filters=@Filters, ReportType=@Type, Tags=@Tags, Modified_Date=now() where TemplateId=@Id",
            "@Rec", receivers, "@First", firstTriggeringTime, "@Second", secondTriggeringTime, "@Msg", message, "@By", Convert.ToInt32("0" + modifiedBy),
            "@ToEmp", toEmployee == 1 ? 1 : 0, "@Less", lessHoursLimitation, "@Days", continuousAbsentDays, "@Filters", filters, "@Type", reportType, "@Tags", tags, "@Id", templateId);
    }

    /// <summary>The tags (Tags) that a kind of template (LateEntry, LeaveApplication, ...) may use.</summary>
    public DataSet SelectTagDetailsUsingTemplate(string templateKind)
    {
        return DBHelper.ExecuteDataSet("select Tags from TA_Tbl_SMSTags where Template_Kind=@Kind order by Tags", "@Kind", templateKind);
    }

    // The user groups named in a template's receivers (names with ';' between).
    const string ReceiverGroup = "find_in_set(g.GroupName, replace(ifnull(t.Receivers, ''), ';', ','))";

    /// <summary>Every user group (groupId, groupName) with status 1 when it receives the template's SMS, else 0.</summary>
    public DataSet selectUserGroupForSMS(int templateId)
    {
        return DBHelper.ExecuteDataSet(
            "select g.UserGroup_Id as groupId, g.GroupName as groupName, if(" + ReceiverGroup + ", 1, 0) as status from TA_Tbl_UserGroup g " +
            "left join TA_Tbl_SMSTemplate t on t.TemplateId=@Id order by g.GroupName", "@Id", templateId);
    }

    /// <summary>The user groups (UsergroupId, GroupName, Status 1) that receive the template's SMS.</summary>
    public DataSet SelectReceiversDetails(int templateId)
    {
        return DBHelper.ExecuteDataSet(
            "select g.UserGroup_Id as UsergroupId, g.GroupName, 1 as Status from TA_Tbl_UserGroup g join TA_Tbl_SMSTemplate t on t.TemplateId=@Id and " + ReceiverGroup,
            "@Id", templateId);
    }

    /// <summary>A template by name: Status (enabled) and ToEmployee (the employee gets the SMS too); no row for an unknown name.</summary>
    public DataSet GetTemplateStauts(string templateName)
    {
        return DBHelper.ExecuteDataSet("select Status, ToEmployee from TA_Tbl_SMSTemplate where TemplateName=@Name", "@Name", templateName);
    }

    /// <summary>Table 0: the template's Message with the employee's tags filled ({User Name} stays for each receiver);
    /// table 1: the active employees in the receiving user groups (Receivers: the name, Mobile_Number, SwipeCardNo: the employee code).</summary>
    public DataSet GetReceiversDetails(string templateName, string employeeCodeId, string employeeName, string period, string leaveType, string count)
    {
        DataSet ds = DBHelper.ExecuteDataSet(
            "select Message from TA_Tbl_SMSTemplate where TemplateName=@Name; " +
            "select distinct e.Employee_Name as Receivers, ifnull(e.Mobile_Number, '') as Mobile_Number, e.Employee_Code_Id as SwipeCardNo " +
            "from TA_Tbl_SMSTemplate t join TA_Tbl_UserGroup g on " + ReceiverGroup + " join TA_Tbl_Employee e on e.Is_Active=1 and e.Is_Deleted=0 and " +
            "(find_in_set(g.UserGroup_Id, e.UserGroup_Ids) or exists(select 1 from TA_Tbl_Login l where l.Employee_Auto_Id=e.Employee_Auto_Id and l.UserGroup_Id=g.UserGroup_Id)) " +
            "where t.TemplateName=@Name order by e.Employee_Name", "@Name", templateName);
        foreach (DataRow row in ds.Tables[0].Rows)
            row["Message"] = Convert.ToString(row["Message"]).Replace("{Employee Name}", employeeName).Replace("{Employee Code}", employeeCodeId)
                .Replace("{Period}", period).Replace("{Date}", period).Replace("{Leave Type}", leaveType).Replace("{No Of Days}", count).Replace("{No Of Hours}", count);
        return ds;
    }

    /// <summary>Sends one SMS through the gateway (GET serviceUrl?destinationKey=number&amp;messageKey=text, {User Name} filled with the receiver's name)
    /// and logs it; true when the gateway answered with success.</summary>
    public bool SendSMSNotifications(string serviceUrl, string destinationKey, string messageKey, string receiverName, string message, string mobileNumber,
        string employeeCodeId, string templateName, string receiverCode)
    {
        string text = (message ?? "").Replace("{User Name}", receiverName ?? "");
        string reason;
        bool sent = false;
        try
        {
            if (string.IsNullOrEmpty(serviceUrl) || string.IsNullOrEmpty(destinationKey) || string.IsNullOrEmpty(messageKey))
                throw new InvalidOperationException("The SMS gateway is not configured");
            string url = serviceUrl.Trim() + (serviceUrl.Contains("?") ? "&" : "?") + Uri.EscapeDataString(destinationKey) + "=" + Uri.EscapeDataString(mobileNumber ?? "") +
                "&" + Uri.EscapeDataString(messageKey) + "=" + Uri.EscapeDataString(text);
            var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            request.Timeout = 15000;
            request.Proxy = null;
            using (var response = (System.Net.HttpWebResponse)request.GetResponse())
            using (var reader = new System.IO.StreamReader(response.GetResponseStream()))
            {
                reason = reader.ReadToEnd().Trim();
                sent = (int)response.StatusCode < 300;
            }
        }
        catch (Exception ex)
        {
            reason = ex.Message;
        }
        Log(templateName, receiverCode, receiverName, mobileNumber, employeeCodeId, sent, text, reason);
        return sent;
    }

    /// <summary>Logs an SMS that was not sent (or was), with the reason.</summary>
    public void InsertLogDetails(string templateName, string receiverCode, string employeeCodeId, bool status, string message, string reason)
    {
        Log(templateName, receiverCode, null, null, employeeCodeId, status, message, reason);
    }

    void Log(string templateName, string receiverCode, string receiverName, string mobileNumber, string employeeCodeId, bool status, string message, string reason)
    {
        DBHelper.ExecuteNonQuery(
            "insert into TA_Tbl_SMSLog(TemplateName, Receiver_Code, Receiver_Name, Mobile_Number, Employee_Code_Id, Message, Status, Reason, Triggered_Time) " +
            "values(@T, @Code, @Name, @Mobile, @Emp, @Msg, @Status, left(@Reason, 500), now())",
            "@T", templateName ?? "", "@Code", receiverCode, "@Name", receiverName, "@Mobile", mobileNumber, "@Emp", employeeCodeId, "@Msg", message, "@Status", status ? 1 : 0, "@Reason", reason);
    }

    /// <summary>The log, newest first, of a template (a name that no template has, such as 'All': every one), a receiver (name, code or number;
    /// empty: any), a period in the display date format (empty: open) and a status (1 sent, 0 not sent, other: both).
    /// The level, group and grade are not used: the log is the administrators'.</summary>
    public DataSet SelectLogDetails(int parentLevelId, string templateName, string receivers, string fromDate, string toDate, short status, string userGroupName, string gradeLevel)
    {
        return DBHelper.ExecuteDataSet(
            "select l.Log_Id, l.Employee_Code_Id, l.TemplateName, l.Message, date_format(l.Triggered_Time, '%d-%b-%Y %H:%i:%s') as TriggeredTimings, " +
            "trim(concat(coalesce(l.Receiver_Name, e.Employee_Name, l.Receiver_Code, ''), ' ', ifnull(l.Mobile_Number, ''))) as Receivers, " +
            "if(l.Status=1, 'Sent', 'Not sent') as Status, l.Reason from TA_Tbl_SMSLog l left join TA_Tbl_Employee e on e.Employee_Code_Id=l.Receiver_Code " +
            "where (l.TemplateName=@T or not exists(select 1 from TA_Tbl_SMSTemplate where TemplateName=@T)) " +
            "and (@R='' or concat_ws(' ', l.Receiver_Name, e.Employee_Name, l.Receiver_Code, l.Mobile_Number) like concat('%', @R, '%')) " +
            "and (@From is null or l.Triggered_Time>=@From) and (@To is null or l.Triggered_Time<@To + interval 1 day) and (@S not in (0, 1) or l.Status=@S) " +
            "order by l.Log_Id desc",
            "@T", templateName ?? "", "@R", (receivers ?? "").Trim(), "@From", ToDate(fromDate), "@To", ToDate(toDate), "@S", status);
    }

    /// <summary>A date typed in the display format (MDateFormat), or null when empty or not a date.</summary>
    static object ToDate(string text)
    {
        DateTime value;
        string format = Convert.ToString(DBHelper.ExecuteScalar("select Setting_Value from TA_Tbl_Settings where Setting_Name='MDateFormat'"));
        if (DateTime.TryParseExact((text ?? "").Trim(), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out value)
            || DateTime.TryParse((text ?? "").Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
            return value.Date;
        return null;
    }
}
