using System;
using System.Data;
using DataAccessLayer;

/// <summary>The mails that the program's events send.</summary>
public partial class Email_Triggering
{
    /// <summary>Mails an employee (by code) the notice of a module (the mail text named so in TA_Tbl_EmailScripts, &lt;&lt;employee&gt;&gt;: the name):
    /// 1 sent, 2 the mail server refused it, 0 the employee has no mail address, -1 the module sends no mail.</summary>
    public int PassingEmpDetailsAndModuleForEmailTriggering(string module, string employeeCode)
    {
        DataTable found = DBHelper.ExecuteDataTable("select e.Employee_Name, e.Email_Id, s.ScriptText from TA_Tbl_EmailScripts s " +
            "left join TA_Tbl_Employee e on e.Employee_Code_Id=@Code and e.Is_Deleted=0 where s.Script_Name=@Module limit 1", "@Module", module, "@Code", employeeCode ?? "");
        if (found.Rows.Count == 0) return -1;
        DataRow row = found.Rows[0];
        if (Convert.ToString(row["Email_Id"]).Trim() == "") return 0;
        try
        {
            using (var mail = new System.Net.Mail.MailMessage(System.Configuration.ConfigurationManager.AppSettings["FromId"], Convert.ToString(row["Email_Id"]).Trim()))
            {
                mail.Subject = System.Text.RegularExpressions.Regex.Replace(module, "(?<=[a-z])(?=[A-Z])", " ");
                mail.Body = Convert.ToString(row["ScriptText"]).Replace("<<employee>>", System.Net.WebUtility.HtmlEncode(Convert.ToString(row["Employee_Name"])));
                new cls_Common().SendMail(mail);
            }
            return 1;
        }
        catch (Exception ex) when (ex is System.Net.Mail.SmtpException || ex is FormatException)
        {
            return 2;
        }
    }
}
