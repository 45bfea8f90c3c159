using DataAccessLayer;

/// <summary>Shift exchange business methods, and the mail server settings that the settings pages save.</summary>
public partial class ShiftExchange
{
    /// <summary>Keeps the mail server settings (one row; the password as the caller encrypted it, empty when none).</summary>
    public void InsertMailConfiguration(string fromId, string host, string port, int sslEnable, int authentication, string userName, string password)
    {
        DBHelper.ExecuteNonQuery(
            "insert into TA_Tbl_MailConfiguration(Config_Id, From_Id, SMTP_Host, SMTP_Port, SSL_Enable, Authentication, User_Name, Password, Modified_Date) " +
            "values(1, @From, @Host, @Port, @Ssl, @Auth, @User, @Pw, now()) on duplicate key update From_Id=@From, SMTP_Host=@Host, SMTP_Port=@Port, " +
            "SSL_Enable=@Ssl, Authentication=@Auth, User_Name=@User, Password=@Pw, Modified_Date=now()",
            "@From", fromId, "@Host", host, "@Port", port, "@Ssl", sslEnable, "@Auth", authentication, "@User", authentication == 1 ? userName : "", "@Pw", password);
    }

    /// <summary>The date and time formats (shown and, through Web.config, typed) and the directory sign-in settings of My preferences; the next login reads them.</summary>
    public void InsertorUpdate_DateandTimeFormat(string dateFormat, string timeFormat, int modifiedBy, int isDomain, string domainName, string domainAdminUserName, string domainAdminPassword)
    {
        var settings = System.Configuration.ConfigurationManager.AppSettings;
        DBHelper.ExecuteNonQuery("replace into TA_Tbl_Settings(Setting_Name, Setting_Value) values('MDateFormat', @MD), ('MTimeFormat', @MT), ('IDateFormat', @ID), " +
            "('ITimeFormat', @IT), ('IsDomain', @IsDomain), ('DomainName', @Domain), ('DomainAdminUserName', @User), ('DomainAdminPassword', @Pw)",
            "@MD", dateFormat, "@MT", timeFormat, "@ID", settings[dateFormat] ?? dateFormat, "@IT", settings[timeFormat] ?? timeFormat, "@IsDomain", isDomain,
            "@Domain", domainName, "@User", domainAdminUserName, "@Pw", domainAdminPassword);
    }
}
