/*
 * Mails a comp-off notice to the employee, copying the reporting and sanctioning addresses, and
 * returns whether it went out. The sender comes from the FromId app setting; the finished message
 * goes to cls_Common's SendMail.
 */
using System;
using System.Net.Mail;

public partial class Email_Triggering
{
    /// <summary>Mails the employee (copies to the reporting and sanctioning authorities) the sanction of a comp-off request; false when the employee has no address or the server refused it.</summary>
    public bool SendMailCompOff(string emailId, string reportingToEmailId, string sanctionEmailId, string employeeCode, string employeeName, string applicationDate, string compOffDate,
        string inTime, string outTime, string dayWorked, string workedHours, string reason, string status, string levelName, string mode)
    {
        if (string.IsNullOrWhiteSpace(emailId)) return false;
        try
        {
            // A malformed address in these MailMessage or CC calls raises FormatException, which
            // the filter below turns into false.
            using (var mail = new MailMessage(System.Configuration.ConfigurationManager.AppSettings["FromId"], emailId.Trim()))
            {
                // Blank authority addresses are skipped, so one missing address doesn't stop the
                // mail to the employee.
                foreach (string cc in new[] { reportingToEmailId, sanctionEmailId })
                    if (!string.IsNullOrWhiteSpace(cc)) mail.CC.Add(cc.Trim());
                mail.Subject = "Comp Off " + status;
                mail.Body = string.Format("{0} ({1}, {2}): comp-off for {3} ({4}, {5} - {6}, {7} hours), applied on {8}: {9}. Reason: {10}",
                    employeeName, employeeCode, levelName, compOffDate, dayWorked, inTime, outTime, workedHours, applicationDate, status, reason);
                new cls_Common().SendMail(mail);
            }
            return true;
        }
        catch (Exception ex) when (ex is SmtpException || ex is FormatException)
        {
            // Only SMTP and format errors give false; any other exception reaches the caller.
            return false;
        }
    }
}
