/*
 * Builds and sends an HTML email for a leave modification or cancellation request. ApplicationMode
 * picks the template, and the session employee number and Level pick the sender, the To address
 * and the CC list. CC-group addresses and addresses typed into the approval To and CC boxes are
 * added next, then duplicates are removed. Finally the template placeholders are filled and the
 * message goes to the SMTP host named in configuration. The method reads Session and ViewState
 * (ReqID, dtCCEmails) and reports failure only by setting SendSucceeded to false.
 */
using System;
using System.Data;
using System.Collections;
using System.Net.Mail;
using System.Net.Mime;
using System.Configuration;
using StringLookup = ResourceStrings.StringLookup;

public partial class Transactions_TA_UI_Transactions_LeaveSanctionModify_Angler : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// The session EmpNo is compared first with i and then with intEmpNo, and the first match
    /// decides the routing branch. Every address string passed in must parse as a MailAddress, or
    /// the send is abandoned through the catch below.
    /// </summary>
    private void SendEmail(int intEmpNo, int i, string Mngr, string AppNAM, string MailCC, string Sanction, string ApplCode, string Level, string ReqType, string strReqDate, string strApprvNam, string strSta, string strReqDesc, string MailTo, string strReqID)
    {
        try
        {
            if (Request.UrlReferrer != null)
            {
                string url = Request.UrlReferrer.ToString();
                int i1 = url.LastIndexOf('/');
                url = url.Substring(0, i1 - 1);
                i1 = url.LastIndexOf('/');
                url = url.Substring(0, i1 + 1);
                string[] umm3 = url.Split('/');
                string kl = string.Empty;
                kl = System.Configuration.ConfigurationManager.AppSettings["clientname"].ToString();
                url = url.Replace(umm3[2].ToString(), kl);
            }

            MailMessage mailMessage = new MailMessage();
            SmtpClient host = new SmtpClient();
            ContentType mimeType1 = new ContentType("text/html");
            AlternateView alternate = null;
            DataTable dt = new DataTable();
            // A missing ReqID entry throws here, before any mail is built, and the catch turns
            // that into SendSucceeded = false.
            string reqid = this.ViewState["ReqID"].ToString();
            // The string "True" selects the cancellation template, and any other value selects the
            // modification template. The same test decides which placeholders are filled later.
            if (ApplicationMode == "True")
            {
                EmailScriptKey = "LEAVE" + " " + "Cancellation";
            }
            else
            {
                EmailScriptKey = "LEAVE" + " " + "Modification";
            }
            dt = wKRot4l4j2A.GetEmailScripts(EmailScriptKey);
            // Only the first returned row is read, so a template lookup with no rows throws and
            // the send is abandoned.
            string sanctmsg = dt.Rows[0]["Emailscript"].ToString();
            // This configured sender is the default. The branches below overwrite it, except when
            // the session user matches intEmpNo and Level matches none of its cases.
            mailMessage.From = new MailAddress(ConfigurationManager.AppSettings.Get("SMTPServerEmailFrom"));//adding from address
            int i2 = 0;
            string str2 = string.Empty;
            i2 = Convert.ToInt32(Session["EmpNo"]);
            // Session user equals i: the sender is AppNAM and the mail goes to MailCC. str2
            // gathers extra CC addresses, and Level "0" adds AppNAM to them as well as Mngr.
            if (i2 == i)
            {
                if (Level == "3")
                {
                    mailMessage.From = new MailAddress(AppNAM);
                    mailMessage.To.Add(new MailAddress(MailCC));
                    str2 = Mngr;
                }
                else if (Level == "2")
                {
                    mailMessage.From = new MailAddress(AppNAM);
                    mailMessage.To.Add(new MailAddress(MailCC));
                    str2 = Mngr;
                }
                else if (Level == "1")
                {
                    mailMessage.From = new MailAddress(AppNAM);
                    mailMessage.To.Add(new MailAddress(MailCC));
                    str2 = Mngr;
                }
                else if (Level == "0")
                {
                    mailMessage.From = new MailAddress(AppNAM);
                    mailMessage.To.Add(new MailAddress(MailCC));
                    str2 = AppNAM + "," + Mngr;
                }
            }
            else if (i2 == Convert.ToInt32(intEmpNo))
            {
                if (Level == StringLookup.q0U4TIatL9g(232084))
                {
                    mailMessage.From = new MailAddress(Mngr);
                    mailMessage.To.Add(new MailAddress(AppNAM));
                    str2 = MailCC;
                }
                else if (Level == "0")
                {
                    mailMessage.From = new MailAddress(Mngr);
                    mailMessage.To.Add(new MailAddress(MailCC));
                    str2 = Mngr;
                }
                else if (Level == "2")
                {
                    mailMessage.From = new MailAddress(Mngr);
                    mailMessage.To.Add(new MailAddress(MailCC));
                    str2 = Mngr;
                }
            }
            else
            {
                // Any other session user: the recipients depend on Level, and the sender is taken
                // from the session EmpEmail, or from the configured address when that is null or
                // empty.
                if (Level == "3" || Level == "2")
                {
                    mailMessage.To.Add(new MailAddress(MailCC));
                    str2 = Mngr;
                }
                else if (Level == StringLookup.q0U4TIatL9g(232084))
                {
                    mailMessage.To.Add(new MailAddress(AppNAM));
                    str2 = Mngr + "," + MailCC;
                }
                else if (Level == "1")
                {
                    mailMessage.To.Add(new MailAddress(MailCC));
                    str2 = AppNAM + "," + Mngr;
                }
                else if (Level == "0")
                {
                    mailMessage.To.Add(new MailAddress(MailCC));
                    str2 = AppNAM + "," + Mngr;
                }
                if (Session["EmpEmail"] != null && Session["EmpEmail"].ToString() != string.Empty)
                {
                    mailMessage.From = new MailAddress(Session["EmpEmail"].ToString());
                }
                else
                {
                    mailMessage.From = new MailAddress(ConfigurationManager.AppSettings.Get("SMTPServerEmailFrom"));
                }
            }
            // Only Level "1" pulls the CC group. It uses EmpNo and OrgID from the first row of the
            // ViewState table dtCCEmails.
            if (Level == "1")
            {
                DataSet dsCCGrp = new DataSet();
                ApprovalTable = (DataTable)ViewState["dtCCEmails"];
                // Convert.ToInt16 throws OverflowException for values above 32767, for example
                // EmpNo 40000, and the whole send then fails through the catch.
                dsCCGrp = CcGroupData.GetCCEmailIds(Convert.ToInt16(ApprovalTable.Rows[0]["EmpNo"].ToString()), Convert.ToInt16(ApprovalTable.Rows[0]["OrgID"].ToString()), "GetCCEmailIdsForTA");

                if (dsCCGrp != null && dsCCGrp.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drow in dsCCGrp.Tables[0].Rows)
                    {
                        MailAddressCollection col = mailMessage.CC;
                        // Rows with an empty Email are skipped, because new MailAddress("") would
                        // throw.
                        if (drow["Email"].ToString() != string.Empty)
                        {
                            MailAddress mlAddr = new MailAddress(drow["Email"].ToString());
                            col.Add(mlAddr);
                        }
                    }
                }
            }
            if (str2 != string.Empty)
            {
                // Each element SplitMail returns becomes its own CC entry, and an element that is
                // not a valid address aborts the send.
                string[] strArrmail = SplitMail(str2);
                MailAddressCollection coll = mailMessage.CC;

                for (int k = 0; k < strArrmail.Length; k++)
                {

                    MailAddress mladdr = new MailAddress(strArrmail[k]);
                    coll.Add(mladdr);
                }
            }
            MailMessage email;

            {
                string empDetails = string.Empty;
                if (Convert.ToString(reqid) != string.Empty)
                {
                    DataSet dsPreviousRequestDetails = wKRot4l4j2A.GetPreviousLeaveDetails(Convert.ToInt16(0), reqid, "GetRequestDetailsByRequestID");
                    // empDetails is the first cell of the first row of the first table, or empty
                    // when there is no table or no row.
                    empDetails = dsPreviousRequestDetails.Tables.Count > 0 ? (dsPreviousRequestDetails.Tables[0].Rows.Count > 0 ? Convert.ToString(dsPreviousRequestDetails.Tables[0].Rows[0][0]) : string.Empty) : string.Empty;

                }
                string strMailTo = txtApprovalTO.Text;
                string strCC = txtApprovalCC.Text;
                if (strMailTo != string.Empty)
                {
                    string[] strArrmailTo = SplitMail(strMailTo);
                    MailAddressCollection collTo = mailMessage.To;
                    for (int l = 0; l < strArrmailTo.Length; l++)
                    {
                        MailAddress mladdrTo = new MailAddress(strArrmailTo[l]);
                        collTo.Add(mladdrTo);
                    }
                }
                if (strCC != string.Empty)
                {
                    string[] strArrmailCC = SplitMail(strCC);
                    MailAddressCollection collCC = mailMessage.CC;
                    for (int j = 0; j < strArrmailCC.Length; j++)
                    {
                        MailAddress mladdrCC = new MailAddress(strArrmailCC[j]);
                        collCC.Add(mladdrCC);
                    }
                }
                // The Hashtables keep only the first copy of each address by MailAddress equality.
                // CC entries already in To are dropped, so with To = m@x and CC = m@x, c@y, CC
                // ends up holding only c@y.
                Hashtable htTo = new Hashtable();
                Hashtable htCC = new Hashtable();

                int hto = 0; int hcc = 0;

                foreach (MailAddress obj in mailMessage.To)
                {
                    if (!htTo.ContainsValue(obj))
                    {
                        htTo.Add(hto++, obj);
                    }
                }
                foreach (MailAddress obj in mailMessage.CC)
                {
                    if (!htCC.ContainsValue(obj) && !htTo.ContainsValue(obj))
                    {
                        htCC.Add(hcc++, obj);
                    }
                }
                // Both collections are rebuilt from the Hashtables, whose enumeration order is not
                // guaranteed to match the order in which entries were added.
                mailMessage.To.Clear();
                mailMessage.CC.Clear();

                foreach (DictionaryEntry dict in htTo)
                {
                    mailMessage.To.Add(dict.Value.ToString());
                }
                foreach (DictionaryEntry dict in htCC)
                {
                    mailMessage.CC.Add(dict.Value.ToString());
                }
                // email and mailMessage are the same object, so Body changes made through either
                // name affect the single message that is sent.
                email = mailMessage;
                // An empty strReqID shows as "New Request" in the subject, and the value is not
                // used after the subject.
                if (strReqID == "") strReqID = "New Request";
                email.Subject = StringLookup.q0U4TIatL9g(338986) + strReqDesc + " " + ApplCode + StringLookup.q0U4TIatL9g(14314) + reqid + StringLookup.q0U4TIatL9g(392508) + Level + " " + strReqID;
                // The placeholders are replaced one after another on the growing body, so inserted
                // text that itself contains a later placeholder would also be replaced.
                mailMessage.Body = sanctmsg.Replace("{Date}", resourceManager.GetString("lblTTReqDate", eRxotm5Rhys));
                mailMessage.Body = mailMessage.Body.Replace("{RequestID}", resourceManager.GetString("lblRequestID", eRxotm5Rhys));
                mailMessage.Body = mailMessage.Body.Replace("{ReqID}", reqid);
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(338148), resourceManager.GetString(StringLookup.q0U4TIatL9g(4884), eRxotm5Rhys));
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(338190), ApplCode);
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(339160), StringLookup.q0U4TIatL9g(339198));
                // strReqDesc, and Remarks below, are HTML-encoded because the body is sent as
                // text/html.
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(339222), System.Web.HttpUtility.HtmlEncode(strReqDesc));
                // The modification template receives only the employee name and number values. The
                // cancellation template also receives ApproverComments and ReviewerLinkId in the
                // manager fields.
                if (ApplicationMode != "True")
                {
                    mailMessage.Body = mailMessage.Body.Replace("{EmpNam}", ApproverEmail);
                    mailMessage.Body = mailMessage.Body.Replace("{EmpNo}", "," + " " + hSuotXpPqVe);
                }
                else
                {
                    mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(395622), ApproverEmail);
                    mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(392670), "," + " " + hSuotXpPqVe);
                    mailMessage.Body = mailMessage.Body.Replace("{MngrNAM}", ApproverComments);
                    mailMessage.Body = mailMessage.Body.Replace("{MngrNo}", "," + " " + ReviewerLinkId);
                }
                mailMessage.Body = mailMessage.Body.Replace("{Summary}", resourceManager.GetString("Summary", eRxotm5Rhys));
                // Convert.ToDateTime depends on strReqDate parsing under the current culture. The
                // date is then formatted with a format string taken from Session, and a parse
                // failure or missing session value ends in the catch.
                DateTime requestDate = Convert.ToDateTime(strReqDate);
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(339338), requestDate.ToString(Session[StringLookup.q0U4TIatL9g(4292)].ToString()));
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(358630), resourceManager.GetString(StringLookup.q0U4TIatL9g(161710), eRxotm5Rhys));
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(358600), strSta);
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(358764), resourceManager.GetString(StringLookup.q0U4TIatL9g(154816), eRxotm5Rhys));
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(357180), resourceManager.GetString(StringLookup.q0U4TIatL9g(4960), eRxotm5Rhys));
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(357242), resourceManager.GetString(StringLookup.q0U4TIatL9g(4992), eRxotm5Rhys));
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(358800), resourceManager.GetString(StringLookup.q0U4TIatL9g(155092), eRxotm5Rhys));
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(358866), resourceManager.GetString(StringLookup.q0U4TIatL9g(4960), eRxotm5Rhys));
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(358936), resourceManager.GetString(StringLookup.q0U4TIatL9g(4992), eRxotm5Rhys));
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(358712), resourceManager.GetString(StringLookup.q0U4TIatL9g(154850), eRxotm5Rhys));
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(358666), strApprvNam);
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(339380), resourceManager.GetString(StringLookup.q0U4TIatL9g(19358), eRxotm5Rhys));
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(339410), Level);
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(338576), StringLookup.q0U4TIatL9g(250602));
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(338606), this.ViewState[StringLookup.q0U4TIatL9g(361526)].ToString());
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(395690), BAsotVotAbG);
                mailMessage.Body = mailMessage.Body.Replace("{EmpDetails}", empDetails);
                mailMessage.Body = mailMessage.Body.Replace(StringLookup.q0U4TIatL9g(352956), System.Web.HttpUtility.HtmlEncode(Remarks));
                // For one particular Level, a message built from a session value and ReferenceId
                // is inserted. For every other Level, a different placeholder is removed by
                // replacing it with an empty string.
                if (Level == StringLookup.q0U4TIatL9g(232084))
                {
                    string strMsg = Convert.ToString(Session[StringLookup.q0U4TIatL9g(223674)]) + StringLookup.q0U4TIatL9g(363636) + ReferenceId.ToString() + StringLookup.q0U4TIatL9g(224052) + StringLookup.q0U4TIatL9g(9172) + StringLookup.q0U4TIatL9g(393098);
                    email.Body = email.Body.Replace(StringLookup.q0U4TIatL9g(338630), strMsg);
                }
                else
                {
                    email.Body = email.Body.Replace(StringLookup.q0U4TIatL9g(353230), string.Empty);

                }
                // The finished body is also attached as a text/html alternate view, using
                // mimeType1 created at the start.
                alternate = AlternateView.CreateAlternateViewFromString(email.Body, mimeType1);
                email.AlternateViews.Add(alternate);
                // The mail uses the configured server with the process's default credentials and
                // network delivery. Send is synchronous, so SMTP errors surface here.
                host.Host = ConfigurationManager.AppSettings.Get("SMTPServerMailServer");
                host.UseDefaultCredentials = true;
                host.DeliveryMethod = SmtpDeliveryMethod.Network;
                host.Send(email);
            }
        }
        catch
        {
            // Every exception in the method, from invalid addresses, missing rows, state or date
            // parsing to SMTP errors, ends here without being rethrown. This method never sets
            // SendSucceeded to true.
            SendSucceeded = false;
        }
    }
}
