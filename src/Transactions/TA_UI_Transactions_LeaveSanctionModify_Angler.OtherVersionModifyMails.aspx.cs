/*
 * Fills two e-mail templates and sets page captions, all text coming from resourceManager. Each
 * mail method fetches a template by script-type code ("LEAVACPT" or "LEARJCT") through
 * wKRot4l4j2A.GetEmailScripts and reads the first row's ScriptSubject. It swaps @-placeholders for
 * localized captions and HTML-encoded values, then hands the message to common.SendMail. Both
 * methods read ViewState["ESTDesc"], and the declining one also reads ViewState["Title"], so the
 * page must store these before calling. Failures are not thrown to the caller: they only set
 * SendSucceeded to false. LocalizeLabels sets control captions for a culture passed in by the
 * caller.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using System.Net.Mime;
using System.Configuration;
using System.Globalization;
using System.Resources;
using System.Web.SessionState;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data.SqlClient;

public partial class Transactions_TA_UI_Transactions_LeaveSanctionModify_Angler : Base.BasePage, IRequiresSessionState
    {

        #region Methods

        /// <summary>
        /// Any exception from template lookup, date parsing, address building or sending lands in
        /// the catch. This method never sets SendSucceeded to true, so a caller must reset it
        /// before sending and check it afterwards. No mail.Subject is assigned here.
        /// </summary>
        private void SendModifyApprovalMail(string strTo, string EmpName, string Reason, string Remarks, string FromDate, string LvCode, string ToDate)
        {
            try
            {
                
                MailMessage mail = new MailMessage();
                SmtpClient smtpclient = new SmtpClient();

                ContentType ConType = new ContentType("text/html");
                ContentType mimeType = new System.Net.Mime.ContentType("text/html");

                DataTable dt = new DataTable();

                string ScriptType = "LEAVACPT";

                dt = wKRot4l4j2A.GetEmailScripts(ScriptType);


                // If the lookup returns no rows, Rows[0] throws and no mail is sent.
                string Subject = dt.Rows[0]["ScriptSubject"].ToString();

                string ReqBy;

                // A missing ViewState entry makes ToString throw, which also ends in the catch.
                ReqBy = this.ViewState["ESTDesc"].ToString(); 



                // The sender comes from the appSettings key "From". If the key is missing,
                // MailAddress receives null and throws.
                mail.From = new MailAddress(ConfigurationManager.AppSettings.Get("From"));

                // strTo must parse as one mail address, otherwise MailAddress throws a
                // FormatException.
                mail.To.Add(new MailAddress(strTo));


                // The template's ScriptSubject text becomes the body, and each Replace works on
                // the result of the one before. "@Label1" is replaced after "@Label14" through
                // "@Label19", so their "@Label1" prefix is not taken by the employee-code caption.
                mail.Body = Subject.Replace("@Label19", resourceManager.GetString("lbl_LeaveType", eRxotm5Rhys));
                // User-supplied values are HTML-encoded before insertion, so "A & B" becomes "A
                // &amp; B". Resource captions are inserted as they are.
                mail.Body = mail.Body.Replace("@ESTDesc", HttpUtility.HtmlEncode(ReqBy));
                mail.Body = mail.Body.Replace("@Label5", resourceManager.GetString("lbl_EmpName", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@EmpName", HttpUtility.HtmlEncode(EmpName));

                mail.Body = mail.Body.Replace("@Label6", resourceManager.GetString("lbl_From", eRxotm5Rhys));
                // FromDate is re-parsed and printed in the current culture's short date pattern,
                // and unparsable text aborts the mail. ToDate is only encoded and keeps its
                // incoming format.
                mail.Body = mail.Body.Replace("@txt_FromDateMain", DateTime.Parse(FromDate).ToShortDateString());

                mail.Body = mail.Body.Replace("@Label7", resourceManager.GetString("lbl_To", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@txt_ToDateMain", HttpUtility.HtmlEncode(ToDate));

                mail.Body = mail.Body.Replace("@Label14", resourceManager.GetString("lbl_ApprovedBy", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@Label8", resourceManager.GetString("lbl_Session", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@Label9", resourceManager.GetString("lbl_Days", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@Label15", resourceManager.GetString("lbl_Status", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@Label16", resourceManager.GetString("lbl_Session", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@Label17", resourceManager.GetString("lbl_Days", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@Label1", resourceManager.GetString("lbl_EmpCode", eRxotm5Rhys));

                mail.Body = mail.Body.Replace("@Label73", resourceManager.GetString("lbl_Location", eRxotm5Rhys));
                // The LvCode argument is what fills the @LocationName placeholder.
                mail.Body = mail.Body.Replace("@LocationName", HttpUtility.HtmlEncode(LvCode));

                mail.Body = mail.Body.Replace("@RsnLabel", resourceManager.GetString("lbl_LeaveReason", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@RsnDesc", HttpUtility.HtmlEncode(Reason));

                mail.Body = mail.Body.Replace("@RemarksLabel", resourceManager.GetString("lbl_Remarks", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@RemarksDesc", HttpUtility.HtmlEncode(Remarks));

                // Reached only after every replacement succeeded, so a partly filled body is never
                // sent.
                common.SendMail(mail);

            }
            catch
            {
                SendSucceeded = false;
            }
        }


        /// <summary>
        /// Builds its body in the same order as SendModifyApprovalMail, but from the "LEARJCT"
        /// template, and it also builds the subject line itself.
        /// </summary>
        private void SendModifySubjectMail(string strTo, string Reason, int RequestID, string EmpName, string Remarks, string FromDate, string LvCode, string ToDate)
        {
            try
            {

                MailMessage mail = new MailMessage();
                SmtpClient smtpclient = new SmtpClient();
                new ContentType("text/html");
                ContentType mimeType = new System.Net.Mime.ContentType("text/html");

                DataTable dt = new DataTable();

                // ESTDesc is read before the template lookup, so if it is missing the method fails
                // without querying templates.
                string str_ReqBy = this.ViewState["ESTDesc"].ToString();
                string ScriptType = "LEARJCT";

                dt = wKRot4l4j2A.GetEmailScripts(ScriptType);
                string Subject = dt.Rows[0]["ScriptSubject"].ToString();
                mail.From = new MailAddress(ConfigurationManager.AppSettings.Get("From"));

                mail.To.Add(new MailAddress(strTo));

                // With Title "[HR] ", EmpName "E1", ESTDesc "M1" and Reason "R1", the subject is
                // "[HR] E1 Leave Declined By M1 for R1". No separator is added after Title, and
                // the values are not encoded here.
                mail.Subject = "" + this.ViewState["Title"].ToString() + "" + EmpName + " Leave Declined By " + str_ReqBy + " for " + Reason;

                mail.Body = Subject.Replace("@Label19", resourceManager.GetString("lbl_LeaveType", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@ESTDesc", HttpUtility.HtmlEncode(str_ReqBy));
                mail.Body = mail.Body.Replace("@Label5", resourceManager.GetString("lbl_EmpName", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@EmpName", HttpUtility.HtmlEncode(EmpName));

                mail.Body = mail.Body.Replace("@Label6", resourceManager.GetString("lbl_From", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@txt_FromDateMain", DateTime.Parse(FromDate).ToShortDateString());

                mail.Body = mail.Body.Replace("@Label7", resourceManager.GetString("lbl_To", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@txt_ToDateMain", HttpUtility.HtmlEncode(ToDate));

                mail.Body = mail.Body.Replace("@Label14", resourceManager.GetString("lbl_ApprovedBy", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@Label8", resourceManager.GetString("lbl_Session", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@Label9", resourceManager.GetString("lbl_Days", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@Label15", resourceManager.GetString("lbl_Status", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@Label16", resourceManager.GetString("lbl_Session", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@Label17", resourceManager.GetString("lbl_Days", eRxotm5Rhys));
                // This replacement must stay after @Label14 through @Label19 in this method as
                // well.
                mail.Body = mail.Body.Replace("@Label1", resourceManager.GetString("lbl_EmpCode", eRxotm5Rhys));

                mail.Body = mail.Body.Replace("@Label73", resourceManager.GetString("lbl_Location", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@LocationName", HttpUtility.HtmlEncode(LvCode));

                mail.Body = mail.Body.Replace("@RsnLabel", resourceManager.GetString("lbl_LeaveReason", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@RsnDesc", HttpUtility.HtmlEncode(Reason));

                mail.Body = mail.Body.Replace("@RemarksLabel", resourceManager.GetString("lbl_Remarks", eRxotm5Rhys));
                mail.Body = mail.Body.Replace("@RemarksDesc", HttpUtility.HtmlEncode(Remarks));

                common.SendMail(mail);

            }
            catch
            {
                // Same failure contract as the approval mail: the error is swallowed and only this
                // flag records it.
                SendSucceeded = false;
            }
        }

        /// <summary>
        /// Each caption is looked up with the given culture. ResourceManager returns null for a
        /// missing key, leaving the control without text.
        /// </summary>
        private void LocalizeLabels(CultureInfo ci)
        {
            lbl_Header.Text = resourceManager.GetString("lbl_Header", ci);
            lbl_EmpName.Text = resourceManager.GetString("lbl_EmpName", ci);
            lbl_Reason.Text = resourceManager.GetString("lbl_Reason", ci);
            lbl_Remarks.Text = resourceManager.GetString("lbl_Remarks", ci);
            lbl_IndicatesMandatoryFields.Text = resourceManager.GetString("lbl_IndicatesMandatoryFields", ci);
            // Four spaces precede each button caption, and a missing key leaves only those spaces.
            btn_Save.Text = "    " + resourceManager.GetString("btn_Save", ci);
            btn_Cancel.Text ="    "+ resourceManager.GetString("btn_Cancel", ci);
        }
        #endregion
    }
