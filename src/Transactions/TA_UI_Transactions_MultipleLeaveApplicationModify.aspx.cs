/*
 * Builds and sends the notification email for a multiple-leave application or cancellation, and
 * provides two small helpers for splitting text and reading the host address. SendLeaveMail reads
 * its inputs from page fields, ViewState, Session and configuration, all of which must be
 * populated before it is called. It loads a script template from the database, picks sender, To
 * and CC addresses from session and view state, and adds CC-group addresses returned by a lookup.
 * It then removes duplicate recipients and fills the template's $...$ placeholders. Any exception
 * along the way is swallowed and recorded only by setting sendSucceeded to false.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Net;
using System.Net.Configuration;
using System.Net.Mail;
using System.Net.Mime;
using System.Web.Configuration;
using System.Web.Services;


public partial class Transactions_TA_UI_Transactions_MultipleLeaveApplicationModify : Base.BasePage
{
    /// <summary>
    /// Sends one HTML mail for the current application. firstId and secondId are written into the
    /// body, while firstOption and secondOption are not read. applicationCode "I" is treated as an
    /// application and picks the application CC lookup, and any other value picks the cancellation
    /// lookup.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void SendLeaveMail(long firstId, long secondId, int firstOption, int secondOption, string primaryEmail, string secondaryEmail, string applicationCode)
    {
        // These three locals keep their initial values, so their placeholders are filled with
        // empty text and "0".
        string employeeRemarks = string.Empty;
        string managerRemarks = string.Empty;
        double leaveBalance = 0.0;

        try
        {
            string referrerUrl = (Request.UrlReferrer ?? Request.Url).ToString();
            int slashIndex = referrerUrl.LastIndexOf('/');
            referrerUrl = referrerUrl.Substring(0, slashIndex - 1);
            slashIndex = referrerUrl.LastIndexOf('/');
            referrerUrl = referrerUrl.Substring(0, slashIndex + 1);

            string baseUrl = referrerUrl;

            string[] urlParts = baseUrl.Split('/');

            string serverIp = string.Empty;
            serverIp = (ConfigurationManager.AppSettings["ServerIP"]).ToString();
            referrerUrl = referrerUrl.Replace(urlParts[2].ToString(), serverIp);

            MailMessage mail = new MailMessage();
            SmtpClient smtpClient = new SmtpClient();
            ContentType htmlType = new ContentType("text/html");
            ContentType imageType = new ContentType("image/jpg");

            AlternateView alternateView = null;

            DataTable scriptTable = new DataTable();

            // leaveMode "I" selects the application template, and any other value selects the
            // cancellation template. The template must exist, because Rows[0] on an empty result
            // throws and ends in the catch.
            if (leaveMode == "I")
            {
                emailScriptKey = "MultipleLeaveApplication";
            }
            else
            {
                emailScriptKey = "MultipleLeaveCancellation";
            }

            scriptTable = leaveApplicationData.GetEmailScripts(emailScriptKey);

            string scriptBody = scriptTable.Rows[0]["op_Scripts"].ToString();
            string previousBalance = string.Empty;

            // The previous balance is the first cell of the first returned table, or empty text
            // when there are no tables or rows. Convert.ToInt16 throws for ids above 32767, which
            // is caught below.
            if (Convert.ToString(hdnEmployeeId.Value) != string.Empty)
            {
                DataSet previousLeaves = leaveApplicationData.GetPreviousLeaveDetails(Convert.ToInt16(hdnEmployeeId.Value), string.Empty, "D");
                previousBalance = previousLeaves.Tables.Count > 0 ? previousLeaves.Tables[0].Rows.Count > 0 ? Convert.ToString(previousLeaves.Tables[0].Rows[0][0]) : string.Empty : string.Empty;
            }

            // Sender choice: the session address when it is non-empty and differs from
            // senderEmail, otherwise senderEmail, and otherwise the configured FromEmail.
            if ((Session["UserEmail"] != null) && (Session["UserEmail"].ToString() != string.Empty))
            {
                if (Session["UserEmail"].ToString() != senderEmail)
                {
                    mail.From = new MailAddress(Session["UserEmail"].ToString());
                }
                else if (senderEmail != string.Empty)
                {
                    mail.From = new MailAddress(senderEmail);
                }
                else
                {
                    mail.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromEmail"));
                }
            }
            else
            {
                mail.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromEmail"));
            }

            // Normalising "I" to "LEVAPP" here is what steers the CC lookup below to the "I" query
            // and the employee flag toEmpFlg.
            if (applicationCode == "I")
            {
                applicationCode = "LEVAPP";
            }

            // The sender side is always copied: senderEmail when set, otherwise the From address.
            // If it duplicates a To address, the dedup step removes it.
            if (senderEmail != string.Empty)
            {
                mail.CC.Add(new MailAddress(senderEmail));
            }
            else
            {
                mail.CC.Add(new MailAddress(mail.From.ToString()));
            }

            string status;

            // When both addresses match, only the primary gets the mail.
            // ViewState["OperationMode"] must be set, otherwise ToString throws.
            if ((primaryEmail == secondaryEmail))
            {
                if (ViewState["OperationMode"].ToString() == "Save")
                {
                    status = "SAVE";
                }
                else
                {
                    status = "CONFIRM";
                }
                mail.To.Add(new MailAddress(primaryEmail));

                // SAVE and CONFIRM subjects differ only in the separator before the code, e.g.
                // "(A1-X)CL - SAVE-LEVAPP" versus "(A1-X)CL - CONFIRM LEVAPP".
                if (status == "SAVE")
                {
                    mail.Subject = "(" + applicationNumber + "-" + employeeName + ")" + leaveType + " - " + status + "-" + applicationCode;
                }
                else
                {
                    mail.Subject = "(" + applicationNumber + "-" + employeeName + ")" + leaveType + " - " + status + " " + applicationCode;
                }
            }
            else
            {
                if (ViewState["OperationMode"].ToString() == "Save")
                {
                    status = "SAVE";
                }
                else
                {
                    status = "CONFIRM";
                }
                // ChkValidation "S" sends to the secondary address and copies the primary. Any
                // other value, or no value, sends to the primary alone.
                if (ViewState["ChkValidation"] != null)
                {
                    if (ViewState["ChkValidation"].ToString() == "S")
                    {
                        mail.To.Add(new MailAddress(secondaryEmail));
                        mail.CC.Add(new MailAddress(primaryEmail));
                    }
                    else
                    {
                        mail.To.Add(new MailAddress(primaryEmail));
                    }
                }
                else
                {
                    mail.To.Add(new MailAddress(primaryEmail));
                }

                if (status == "SAVE")
                {
                    mail.Subject = "(" + applicationNumber + "-" + employeeName + ")" + leaveType + " - " + status + "-" + applicationCode;
                }
                else
                {
                    mail.Subject = "(" + applicationNumber + "-" + employeeName + ")" + leaveType + " - " + status + " " + applicationCode;
                }
            }

            DataSet ccData = new DataSet();

            bool notifyEmployee = false;

            if (applicationCode == "LEVAPP")
            {
                // Table 0 of the result holds CC rows in column CCEmailID. The first row of table
                // 1 holds the flag that decides whether the secondary address is also copied.
                ccData = ccGroupData.GetCCEmailIds(Convert.ToInt16(this.ViewState["EmployeeID"].ToString()), Convert.ToInt16(this.ViewState["CompanyID"].ToString()), "I");

                if ((ccData != null) && (ccData.Tables.Count > 0) && (ccData.Tables[1].Rows.Count > 0) && (Convert.ToBoolean(ccData.Tables[1].Rows[0]["toEmpFlg"].ToString())))
                {
                    notifyEmployee = true;
                }
            }
            else
            {
                ccData = ccGroupData.GetCCEmailIds(Convert.ToInt16(this.ViewState["EmployeeID"].ToString()), Convert.ToInt16(this.ViewState["CompanyID"].ToString()), "D");

                if ((ccData != null) && ((ccData.Tables.Count) > 0) && (ccData.Tables[1].Rows.Count > 0) && (Convert.ToBoolean(ccData.Tables[1].Rows[0]["toEmpCnlFlg"].ToString())))
                {
                    notifyEmployee = true;
                }
            }

            // Confirmed mails always get the CC group. Saved mails get it only when
            // ViewState["NotifyFromEmpFlg"] is true, and Convert.ToBoolean turns a missing value
            // into false. Blank CCEmailID rows are skipped.
            if (status != "SAVE")
            {
                if ((ccData != null) && ((ccData.Tables.Count) > 0) && ((ccData.Tables[0].Rows.Count) > 0))
                {
                    foreach (DataRow row in ccData.Tables[0].Rows)
                    {
                        MailAddressCollection ccList = mail.CC;

                        if (row["CCEmailID"].ToString() != string.Empty)
                        {
                            MailAddress ccAddress = new MailAddress(row["CCEmailID"].ToString());
                            ccList.Add(ccAddress);
                        }
                    }
                }

                if (status == "CONFIRM")
                {
                    if (notifyEmployee == true)
                    {
                        mail.CC.Add(new MailAddress(secondaryEmail));
                    }
                }
            }
            else if ((status == "SAVE") && (Convert.ToBoolean(this.ViewState["NotifyFromEmpFlg"])))
            {
                if ((ccData != null) && ((ccData.Tables.Count) > 0) && ((ccData.Tables[0].Rows.Count) > 0))
                {
                    foreach (DataRow row in ccData.Tables[0].Rows)
                    {
                        MailAddressCollection ccList = mail.CC;

                        if (row["CCEmailID"].ToString() != string.Empty)
                        {
                            MailAddress ccAddress = new MailAddress(row["CCEmailID"].ToString());
                            ccList.Add(ccAddress);
                        }
                    }
                }

                if (notifyEmployee == true)
                {
                    mail.CC.Add(new MailAddress(secondaryEmail));
                }
            }

            // Removes duplicates by rebuilding both lists through Hashtables keyed by a running
            // counter, with ContainsValue using MailAddress equality. CC entries that already
            // appear in To are dropped too: To {a} with CC {b, a, b} ends as To {a}, CC {b}.
            // Hashtable enumeration order is not guaranteed, so the rebuilt lists may come out in
            // a different order.
            Hashtable toAddresses = new Hashtable();
            Hashtable ccAddresses = new Hashtable();

            int toIndex = 0;

            int ccIndex = 0;

            foreach (MailAddress address in mail.To)
            {
                if (!toAddresses.ContainsValue(address))
                {
                    toAddresses.Add(toIndex++, address);
                }
            }

            foreach (MailAddress address in mail.CC)
            {
                if (!ccAddresses.ContainsValue(address) && !(toAddresses.ContainsValue(address)))
                {
                    ccAddresses.Add(ccIndex++, address);
                }
            }

            // Clear email id's
            mail.To.Clear();
            mail.CC.Clear();

            // Assign to Email . No duplicates
            foreach (DictionaryEntry entry in toAddresses)
            {
                mail.To.Add(entry.Value.ToString());
            }

            // Assign CC Email . No duplicates
            foreach (DictionaryEntry entry in ccAddresses)
            {
                mail.CC.Add(entry.Value.ToString());
            }

            // Now Send Mail
            mail.Body = scriptBody.Replace("$MgrName$", resourceManager.GetString(".$literalToText$", culture));
            mail.Body = mail.Body.Replace("$EmpName$", resourceManager.GetString(".$literalByText$", culture));
            mail.Body = mail.Body.Replace("$DivName$", resourceManager.GetString(".$literalRecordNoText$", culture));
            mail.Body = mail.Body.Replace("$EmployeeName$", HttpUtility.HtmlEncode(leaveType));
            mail.Body = mail.Body.Replace("$EmployeeNo$", HttpUtility.HtmlEncode(employeeName));
            mail.Body = mail.Body.Replace("$DOJ$", resourceManager.GetString(".$literalEmployeeNo$", culture));
            mail.Body = mail.Body.Replace("$Div$", HttpUtility.HtmlEncode(applicationNumber));
            mail.Body = mail.Body.Replace("$DivCode$", "008");
            // The two templates use different date/session tokens, so each mode fills only the
            // tokens its own template carries.
            if (leaveMode == "I")
            {
                mail.Body = mail.Body.Replace("$FromDt$", HttpUtility.HtmlEncode(leaveComments));
                mail.Body = mail.Body.Replace("$FromSess$", "/" + HttpUtility.HtmlEncode(reliefOfficerEmail));
                mail.Body = mail.Body.Replace("$ToDt$", HttpUtility.HtmlEncode(reliefOfficer));
                mail.Body = mail.Body.Replace("$ToSess$", "/" + HttpUtility.HtmlEncode(reliefOfficerPhone));
            }
            else
            {
                mail.Body = mail.Body.Replace("$Date$", HttpUtility.HtmlEncode(leaveComments));
                mail.Body = mail.Body.Replace("$Session$", "/" + HttpUtility.HtmlEncode(reliefOfficerEmail));
            }

            // ServerDate
            DateTime svrDateTime = System.DateTime.Now;
            // Round-tripping through the short date string drops the time of day. The date is then
            // printed with the session's DateFormat, which must be present.
            DateTime currDateTime = Convert.ToDateTime(svrDateTime.ToShortDateString());

            mail.Body = mail.Body.Replace("$Curdt$", currDateTime.ToString(Session["DateFormat"].ToString()));

            mail.Body = mail.Body.Replace("$Lt$", resourceManager.GetString(".$literalLoginTime$", culture));
            mail.Body = mail.Body.Replace("$LeaveBal$", Convert.ToString(leaveBalance));
            mail.Body = mail.Body.Replace("$EmployeeRemarks$", resourceManager.GetString(".$literalRemarksTerm$", culture));
            mail.Body = mail.Body.Replace("$ManagerRemarks$", resourceManager.GetString(".$literalRemarksTyp$", culture));
            mail.Body = mail.Body.Replace("$RemarksValue$", HttpUtility.HtmlEncode(employeeRemarks));
            mail.Body = mail.Body.Replace(ResourceStrings.StringLookup.q0U4TIatL9g(357180), resourceManager.GetString(ResourceStrings.StringLookup.q0U4TIatL9g(4960), culture));
            mail.Body = mail.Body.Replace("$Remarks$", HttpUtility.HtmlEncode(managerRemarks));
            mail.Body = mail.Body.Replace(ResourceStrings.StringLookup.q0U4TIatL9g(357242), resourceManager.GetString(ResourceStrings.StringLookup.q0U4TIatL9g(4992), culture));
            mail.Body = mail.Body.Replace("$AppStatus$", resourceManager.GetString(".$literalAttendRegNoText$", culture));
            mail.Body = mail.Body.Replace("$App$", "LEVAPP");
            mail.Body = mail.Body.Replace(ResourceStrings.StringLookup.q0U4TIatL9g(358866), resourceManager.GetString(ResourceStrings.StringLookup.q0U4TIatL9g(4960), culture));
            mail.Body = mail.Body.Replace(ResourceStrings.StringLookup.q0U4TIatL9g(358906), ResourceStrings.StringLookup.q0U4TIatL9g(339900));
            mail.Body = mail.Body.Replace(ResourceStrings.StringLookup.q0U4TIatL9g(358936), resourceManager.GetString(ResourceStrings.StringLookup.q0U4TIatL9g(4992), culture));
            mail.Body = mail.Body.Replace("$Appby$", resourceManager.GetString(".$literalAppByText$", culture));
            mail.Body = mail.Body.Replace("$Status$", status);
            mail.Body = mail.Body.Replace("$eMailSubject$", HttpUtility.HtmlEncode(this.ViewState["RecordNo"].ToString()));
            mail.Body = mail.Body.Replace("$InstructionToEmp$", resourceManager.GetString(".$literalEMailNoText$", culture));
            mail.Body = mail.Body.Replace("$Link$", approverFirstName + "?" + GITovo7t3PC);
            mail.Body = mail.Body.Replace("$PreviousBalance$", HttpUtility.HtmlEncode(previousBalance));

            string body = mail.Body;
            string closingTag = "</table>";

            // Every "</table>" in the body gets the encoded session employee name and both ids
            // inserted in front of it, so a template with several tables receives the text several
            // times.
            mail.Body = body.Replace(closingTag, HttpUtility.HtmlEncode(Convert.ToString(Session["EmpName"])) + ResourceStrings.StringLookup.q0U4TIatL9g(363636) + firstId + ResourceStrings.StringLookup.q0U4TIatL9g(224052) + secondId + ResourceStrings.StringLookup.q0U4TIatL9g(393098));

            // The finished body is attached as a text/html alternate view before sending.
            alternateView = AlternateView.CreateAlternateViewFromString(mail.Body, htmlType);
            mail.AlternateViews.Add(alternateView);
            UeaonRgEP47.SendMail(mail);
        }
        catch
        {
            sendSucceeded = false;
        }
    }

    /// <summary>
    /// Splits on every semicolon and keeps empty entries, e.g. "a;;b" gives ["a", "", "b"]. A null
    /// value throws.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private string[] SplitSemicolons(string value)
    {
        string[] parts = value.Split(';');
        return parts;
    }

    // Get IP Address
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public string GetIPAddress()
    {
        string hostName = Dns.GetHostName();
        IPHostEntry hostInfo = Dns.Resolve(Dns.GetHostName());
        IPAddress myAddress = hostInfo.AddressList[0];
        return myAddress.ToString();
    }
}
