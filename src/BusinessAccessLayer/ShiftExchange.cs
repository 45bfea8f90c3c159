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
}
